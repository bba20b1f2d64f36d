/*
 * Shows one verse with a surah list and a verse list for moving to another verse. isInit keeps the
 * selection handlers quiet while code fills or selects the lists. The verse handler both redraws
 * the verse and renames the selected tab.
 */
using System.Windows.Controls;
using Coran_seul.Utilities;
using Object = Coran_seul.Utilities.Object;

namespace Coran_seul.UC
{
    /// <summary>
    /// Logique d'interaction pour UserControl_Verset_Tab.xaml
    /// </summary>
    public partial class UserControl_Verset_Tab : UserControl
    {
        private bool isInit;

        public Sourate Sourate { get; set; }
        public Verset Verset { get; set; }

        public UserControl_Verset_Tab(Sourate sourate, Verset verset)
        {
            InitializeComponent();

            // les SelectionChanged ne font rien pendant le remplissage des listes
            isInit = true;

            Sourate = sourate;
            Verset = verset;

            // Assumes Object.Coran.Sourates holds 114 surahs ordered by position, so entry i maps
            // to Sourates[i - 1].
            for (int i = 1; i <= 114; i++)
            {
                ListView_Sourates.Items.Add(new ListViewItem { Content = i + ". " + Object.Coran.Sourates[i - 1].Nom_phonetique });
            }

            for (int i = 1; i <= sourate.Versets.Count; i++)
            {
                ListView_Versets.Items.Add(new ListViewItem { Content = i });
            }

            // Positions are 1-based and list indexes 0-based, so verse 5 becomes index 4.
            // Selection events raised here are ignored, hence the explicit ShowVerse below.
            ListView_Sourates.SelectedIndex = sourate.Position - 1;
            ListView_Sourates.ScrollIntoView(ListView_Sourates.SelectedItem);
            ListView_Versets.SelectedIndex = verset.Position_ds_sourate - 1;
            ListView_Versets.ScrollIntoView(ListView_Versets.SelectedItem);

            ShowVerse();
            isInit = false;
        }

        private void ListView_Sourates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isInit)
            {
                isInit = true;
                // Cleared with the guard up, so the verse handler does not run while the list is
                // empty and its index is -1.
                ListView_Versets.Items.Clear();
                Sourate = Object.Coran.Sourates[ListView_Sourates.SelectedIndex];

                for (int i = 1; i <= Sourate.Versets.Count; i++)
                {
                    ListView_Versets.Items.Add(new ListViewItem { Content = i });
                }

                // le handler des versets affiche le premier verset de la nouvelle sourate
                isInit = false;
                // After Clear the index is -1, so setting 0 raises SelectionChanged and the verse
                // handler shows verse 1 and renames the tab.
                ListView_Versets.SelectedIndex = 0;
                ListView_Versets.ScrollIntoView(ListView_Versets.SelectedItem);
            }
        }

        private void ListView_Versets_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isInit)
            {
                // Index i is read as verse i + 1, which relies on Versets being ordered by
                // position.
                Verset = Sourate.Versets[ListView_Versets.SelectedIndex];
                ShowVerse();

                (MainWindow._MainWindow.TabControl_MainSearch.SelectedItem as ClosableTab).Title = "Verset - " + Sourate.Position + ":" + Verset.Position_ds_sourate;
            }
        }

        /// <summary>
        /// Affiche le verset : ses mots sous leur traduction, son texte arabe et sa traduction
        /// </summary>
        private void ShowVerse()
        {
            ContentControl_Verset.Content = new UserControl_VerseInSurah(Sourate.Position, Verset.Position_ds_sourate);
            TextBlock_TextArabe.Text = Verset.Text_arabe;
            TextBlock_Text.Text = Verset.Text;
        }
    }
}
