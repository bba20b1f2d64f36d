/*
 * Builds the panel for one lemma: its Arabic text, three external dictionary links, an optional
 * meaning, and one child row per occurrence group. Link clicks are handed to the operating
 * system's default handler.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Coran_seul.UC
{
    /// <summary>
    /// Logique d'interaction pour UserControl_Lemme.xaml
    /// </summary>
    public partial class UserControl_SubLemme : UserControl
    {
        /// <summary>
        /// Requires at least three entries in Dictionnaires, each holding at least two items with
        /// the URL at index 1; a missing entry or a malformed URL throws here.
        /// </summary>
        public UserControl_SubLemme(Utilities.Object.Lemme_ lemme)
        {
            InitializeComponent();
            Run_Lemme.Text = lemme.LemmeArabic;
            Lemme = lemme;
            dicoExterne.NavigateUri = new Uri(lemme.Dictionnaires[0][1]);
            arabicLexicon.NavigateUri = new Uri(lemme.Dictionnaires[1][1]);
            wikitionary.NavigateUri = new Uri(lemme.Dictionnaires[2][1]);
            // The meaning is made visible only when present, so a null or empty Signification
            // leaves the block as the XAML defines it.
            if (!string.IsNullOrEmpty(lemme.Signification))
            {
                TextBlock_Signification.Text = "Signification : " + lemme.Signification;
                TextBlock_Signification.Visibility = System.Windows.Visibility.Visible;
            }

            // Each list in Apparition is passed whole to a child row, which treats its first item
            // as a heading and the rest as verse references.
            foreach (List<string> item in lemme.Apparition)
            {
                StackPanel_Occurences.Children.Add(new UserControl_SubSubLemme(item));
            }
        }

        public Utilities.Object.Lemme_ Lemme { get;}

        /// <summary>
        /// Opens the link target through the shell. Any failure is swallowed, so a click that
        /// cannot open does nothing. Disposing the Process releases only the local handle, not the
        /// program it launched.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            using Process p = new Process();
            try
            {
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.FileName = e.Uri.ToString();
                p.Start();
            }
            catch { }
        }
    }
}
