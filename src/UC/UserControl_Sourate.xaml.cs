/*
 * Shows one surah as a clickable tile with its number, phonetic name and verse count; a left or
 * middle click opens its verses in a Coran tab. That tab is a new one on a middle click or when no
 * tab is selected; otherwise it is the selected tab, whose content is replaced.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Coran_seul.Utilities;

namespace Coran_seul.UC
{
    /// <summary>
    /// Logique d'interaction pour UserControl_Sourate.xaml
    /// </summary>
    public partial class UserControl_Sourate : UserControl
    {
        public Sourate Sourate { get; }

        public UserControl_Sourate(Sourate sourate)
        {
            InitializeComponent();

            Sourate = sourate;
            TextBlock_Nom.Text = sourate.Position + ". " + sourate.Nom_phonetique;
            TextBlock_Versets.Text = sourate.Versets.Count + " versets";
        }

        /// <summary>
        /// Ouvre les versets de la sourate
        /// </summary>
        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed || e.MiddleButton == MouseButtonState.Pressed)
            {
                ClosableTab sourateTab = new ClosableTab();

                // Set before ConfigureNewTab, which applies the selection effect to the tool
                // chosen here.
                MainWindow._MainWindow.CurrentlySelectedTool = Tools.CORAN;

                sourateTab = Helper.ConfigureNewTab(e, sourateTab);
                sourateTab.Title = "Coran - " + Sourate.Nom_phonetique;
                // One "sourate:verset" reference per verse in list order, e.g. surah 3, verse 5
                // gives "3:5".
                sourateTab.Content = new UserControl_Quran_Tab(Sourate.Versets.Select(x => Sourate.Position + ":" + x.Position_ds_sourate).ToList());
                sourateTab.Tag = "Coran";
            }
        }
    }
}
