/*
 * Shows one occurrence group: a heading and a clickable run for each verse reference. Left- or
 * middle-clicking a reference opens a new verse tab.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Coran_seul.UC
{
    /// <summary>
    /// Logique d'interaction pour UserControl_SubSubLemme.xaml
    /// </summary>
    public partial class UserControl_SubSubLemme : UserControl
    {

        public UserControl_SubSubLemme(List<string> occ)
        {
            InitializeComponent();
            // The first item is the heading, so an empty list throws here. The list is copied
            // before the first item is removed, leaving the caller's list unchanged.
            Run_Lemme.Text = occ[0];
            List<string> endOfList = new List<string>(occ);
            endOfList.RemoveAt(0);
            foreach (string item in endOfList)
            {
                // A ", " is appended for display, so OpenVerse has to strip it again before
                // parsing.
                Run occLink = new Run(item + ", ");
                occLink.Cursor = Cursors.Hand;
                occLink.MouseDown += OpenVerse;
                TextBlock_Occurences.Inlines.Add(occLink);
            }
        }

        private void OpenVerse(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed || e.MiddleButton == MouseButtonState.Pressed)
            {
                Mouse.SetCursor(Cursors.Wait);
                ClosableTab tabItem = new ClosableTab();
                // The current tool is set before ConfigureNewTab, which receives the click event.
                MainWindow._MainWindow.CurrentlySelectedTool = Utilities.Tools.VERSET;
                tabItem = Helper.ConfigureNewTab(e, tabItem);
                // The reference is parsed by turning commas into spaces, trimming, and splitting
                // on ':'. For example, "2:255, " becomes "2:255", which splits into "2" and "255",
                // giving the title "Verset - 2:255".
                tabItem.Title = "Verset - " + (sender as Run).Text.Replace(',', ' ').Trim().Split(':')[0] + ":" + (sender as Run).Text.Replace(',', ' ').Trim().Split(':')[1];
                // Both numbers are 1-based. For "2:255", the code takes sourate index 1 and verse
                // index 254; text that is not numeric or is out of range throws.
                tabItem.Content = new UserControl_Verset_Tab(Utilities.Object.Coran.Sourates[Convert.ToInt32((sender as Run).Text.Replace(',', ' ').Trim().Split(':')[0]) - 1], Utilities.Object.Coran.Sourates[Convert.ToInt32((sender as Run).Text.Replace(',', ' ').Trim().Split(':')[0]) - 1].Versets[Convert.ToInt32((sender as Run).Text.Replace(',', ' ').Trim().Split(':')[1]) - 1]);
                tabItem.Tag = "Verset";
                Mouse.SetCursor(Cursors.Arrow);
            }
        }
    }
}
