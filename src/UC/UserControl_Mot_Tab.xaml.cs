/*
 * Shows the details of one word of a verse inside a closable tab and lets the user move to another
 * sourate, verset or word from three linked lists. The constructor loads the shared root and
 * directory data if it is missing, fills the lists, and selects the requested word. Selection
 * changes cascade from sourate to verset to word. The isInit flag keeps each list's handler quiet
 * while another step fills it. The word handler resolves a WordCard and fills every detail field.
 * The other handlers open new tabs for a verse, root, lemme or search, toggle occurrence lists,
 * switch the word labels' language, or play audio.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using Newtonsoft.Json;
using System.Diagnostics;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Coran_seul.Utilities;

namespace Coran_seul.UC
{    public partial class UserControl_Mot_Tab : UserControl
    {
        /// <summary>
        /// While true, the three SelectionChanged handlers do nothing, so that filling or clearing
        /// a list in code does not start a rebuild partway through.
        /// </summary>
        private bool isInit;
        /// <summary>
        /// Chooses which text labels the word list: "AR", "PH" or "FR", as read by
        /// ChangeWordLanguage; it starts on "PH".
        /// </summary>
        private string showType = "PH";

        /// <summary>
        /// Sourate and Verset are 1-based and are used as index + 1 into Utilities.Object.Coran, so
        /// they must match the current list selections before ChangeWordLanguage or the word
        /// handler reads them.
        /// </summary>
        public int Sourate { get; set; }
        public int Verset { get; set; }
        public WordCard WordCard { get; set; }

        /// <summary>
        /// motPos is the 1-based position of the word in the verset; motId is not read in this
        /// constructor.
        /// </summary>
        public UserControl_Mot_Tab(int sourate, int verset, int motPos, int motId=0)
        {
            InitializeComponent();

            // The three lists are static and shared, so only the first instance reads the JSON
            // files and later tabs reuse what was loaded.
            if (Utilities.Object.Racines == null)
            {
                Utilities.Object.Racines = JsonConvert.DeserializeObject<List<RacineCard>>(File.ReadAllText(Window_Downloader.DATAFOLDER + "\\racine.json"));
            }
            if (Utilities.Object.RacineOccurences == null)
            {
                Utilities.Object.RacineOccurences = JsonConvert.DeserializeObject<List<RacineOccurence>>(File.ReadAllText(Window_Downloader.DATAFOLDER + "\\racine_occurence.json"));
            }
            if (Utilities.Object.Repertoire_Racines == null)
            {
                Utilities.Object.Repertoire_Racines = JsonConvert.DeserializeObject<List<RacineRepertoire>>(File.ReadAllText(Window_Downloader.DATAFOLDER + "\\racine_repertoire.json"));
            }
            // Set before any list is filled so that selecting the sourate and verset below does
            // not trigger their handlers, which would clear and rebuild the lists.
            isInit = true;


            Sourate = sourate;
            Verset = verset;

            // The range 1 to 114 must match the number of entries in Coran.Sourates, because each
            // entry is read at index i - 1.
            for (int i = 1; i <= 114; i++)
            {
                ListView_Sourates.Items.Add(new ListViewItem { Content = i + ". " + Utilities.Object.Coran.Sourates[i - 1].Nom_phonetique });
            }

            for (int i = 1; i <= Utilities.Object.Coran.Sourates[sourate - 1].Versets.Count; i++)
            {
                ListView_Versets.Items.Add(new ListViewItem { Content = i });
            }

            // The word labels built here are phonetic, which matches the initial showType of "PH".
            for (int i = 1; i <= Utilities.Object.Coran.Sourates[sourate - 1].Versets[verset - 1].WordInVerses.Count; i++)
            {
                ListView_Mots.Items.Add(new ListViewItem { Content = i + ". " + Utilities.Object.Coran.Sourates[sourate - 1].Versets[verset - 1].WordInVerses[i - 1].Phonetic });
            }

            ListView_Sourates.SelectedIndex = this.Sourate - 1;
            ListView_Sourates.ScrollIntoView(ListView_Sourates.SelectedItem);
            ListView_Versets.SelectedIndex = this.Verset - 1;
            ListView_Versets.ScrollIntoView(ListView_Versets.SelectedItem);
            // Cleared just before the word is selected so that only ListView_Mots_SelectionChanged
            // runs and fills the details for the requested word.
            isInit = false;
            ListView_Mots.SelectedIndex = motPos - 1;
            ListView_Mots.ScrollIntoView(ListView_Mots.SelectedItem);
        }

        private void ListView_Sourates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing ListView_Versets itself raises this chain of handlers, which is why isInit
            // is set before the Clear call.
            if (!isInit)
            {
                isInit = true;
                ListView_Versets.Items.Clear();
                this.Sourate = ListView_Sourates.SelectedIndex + 1;
                // Verset is reset because the old value may be past the end of the new sourate;
                // the verset handler sets it again from the list selection.
                this.Verset = 0;

                for (int i = 1; i <= Utilities.Object.Coran.Sourates[this.Sourate - 1].Versets.Count; i++)
                {
                    ListView_Versets.Items.Add(new ListViewItem { Content = i });
                }
                // Turning isInit off before selecting verset 1 lets
                // ListView_Versets_SelectionChanged run next, and that in turn selects word 1, so
                // one sourate change refreshes all three levels.
                isInit = false;
                ListView_Versets.SelectedIndex = 0;
                ListView_Versets.ScrollIntoView(ListView_Versets.SelectedItem);
            }
        }

        private void ListView_Versets_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isInit)
            {
                isInit = true;
                ListView_Mots.Items.Clear();
                this.Sourate = ListView_Sourates.SelectedIndex + 1;
                // Both values come from the list selections, because ChangeWordLanguage and the
                // word handler index with these properties.
                this.Verset = ListView_Versets.SelectedIndex + 1;

                // Items are first given only their number; ChangeWordLanguage then replaces each
                // with the label for the current showType, which must happen while isInit is still
                // true.
                for (int i = 1; i <= Utilities.Object.Coran.Sourates[this.Sourate - 1].Versets[this.Verset - 1].WordInVerses.Count; i++)
                {
                    ListView_Mots.Items.Add(new ListViewItem { Content = i });
                }
                ChangeWordLanguage();
                isInit = false;
                ListView_Mots.SelectedIndex = 0;
                ListView_Mots.ScrollIntoView(ListView_Mots.SelectedItem);
            }
        }

        private void ListView_Mots_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isInit)
            {
                Mouse.SetCursor(Cursors.Wait);
                // First throws if no entry in Mots has the WordID of the selected word, so every
                // word of every verset must have a matching WordCard.
                WordCard=Utilities.Object.Mots.First(x => x.WordID == Utilities.Object.Coran.Sourates[this.Sourate - 1].Versets[this.Verset - 1].WordInVerses[ListView_Mots.SelectedIndex].WordID);
                Run_WordTranslation.Text = Utilities.Object.Coran.Sourates[this.Sourate - 1].Versets[this.Verset - 1].WordInVerses[ListView_Mots.SelectedIndex].Phonetic;
                

                // Every field is reset to "Ø" first so nothing from the previously shown word
                // remains where the new card gives no value.
                Run_suffixe.Text = "Ø";
                Run_radical.Text = "Ø";
                Run_prefixe.Text = "Ø";
                textBlock_ArabicWord.Text = "Ø";
                Run_decomposition.Text = "Ø";
                Run_prononciation.Text = "Ø";
                Run_Racine.Text = "Ø";
                Run_Lemme.Text = "Ø";
                Run_PrincipeActif.Text = "Ø";
                Run_DictionnaireRacine.Text = "Ø";

                // The borders are made visible again here and collapsed further down only when
                // this word's text turns out empty.
                Border_PrincipeActif.Visibility = Visibility.Visible;
                Border_DictionnaireRacine.Visibility = Visibility.Visible;
                Border_DictionnaireExterne.Visibility = Visibility.Visible;

                // The occurrence lists start hidden for each new word, and the toggle labels are
                // reset to their "afficher" form to match.
                Run_OccurenceMot.Visibility = Visibility.Collapsed;
                Run_OccurenceRacine.Visibility = Visibility.Collapsed;
                textBlock_AfficherOccurenceRacine.Text = textBlock_AfficherOccurenceRacine.Text.Replace("cacher", "afficher");
                textBlock_AfficherOccurenceMot.Text = textBlock_AfficherOccurenceMot.Text.Replace("cacher", "afficher");

                textBlock_ArabicWord.Text = WordCard.Word;

                // Each '+'-separated piece is matched on its label; for example "Préfixe : A +
                // Radical : B" sets the prefix to "A" and the radical to "B", and the suffix stays
                // "Ø".
                foreach (string decomposition in WordCard.PréfixeEtRadicalEtSuffixe.Split('+'))
                {
                    if (decomposition.Contains("Radical :"))
                    {
                        Run_radical.Text = decomposition.Replace("Radical :", string.Empty).Trim();
                    }
                    if (decomposition.Contains("Suffixe :"))
                    {
                        Run_suffixe.Text = decomposition.Replace("Suffixe :", string.Empty).Trim();
                    }
                    if (decomposition.Contains("Préfixe :"))
                    {
                        Run_prefixe.Text = decomposition.Replace("Préfixe :", string.Empty).Trim();
                    }
                }
                Run_decomposition.Text = WordCard.Décomposition;
                Run_prononciation.Text = WordCard.Prononciation;
                // Only Racine and Lemme fall back to "Ø" when empty; the other fields take the
                // card's value as given.
                Run_Racine.Text = WordCard.Racine == string.Empty ? "Ø" : WordCard.Racine;
                Run_Lemme.Text = WordCard.Lemme == string.Empty ? "Ø" : WordCard.Lemme;
                Run_PrincipeActif.Text = WordCard.PrincipesActifs;
                Run_DictionnaireRacine.Text = WordCard.DictionnaireRacineMot;

                TextBlock_DictionnaireExterne.Inlines.Clear();
                // Each entry is read as a label at index 0 and a URI at index 1.
                foreach (string[] dicoExterne in WordCard.DictionnairesExternes)
                {
                    Run run = new Run(dicoExterne[0])
                    {
                        Cursor = Cursors.Hand
                    };
                    Hyperlink hyperlink = new Hyperlink(run)
                    {
                        NavigateUri = new Uri(dicoExterne[1])
                    };
                    // Opens the link through the shell so it launches the system's default
                    // handler; any failure to start is caught and nothing is shown.
                    hyperlink.RequestNavigate += delegate (object hyperSender, RequestNavigateEventArgs hyperE)
                    {
                        using Process process = new Process();
                        try
                        {
                            process.StartInfo.UseShellExecute = true;
                            process.StartInfo.FileName = hyperE.Uri.ToString();
                            process.Start();
                        }
                        catch
                        {

                        }
                    };
                    TextBlock_DictionnaireExterne.Inlines.Add(hyperlink);
                    // Adds " | " after every link except the one whose IndexOf is the last
                    // position, so the separators sit only between links.
                    if (WordCard.DictionnairesExternes.IndexOf(dicoExterne) != WordCard.DictionnairesExternes.Count - 1)
                    {
                        TextBlock_DictionnaireExterne.Inlines.Add(new Run(" | "));
                    }
                }

                // Emptying these runs makes the toggle handlers rebuild the occurrence links for
                // the new word the next time they are shown.
                Run_OccurenceMot.Inlines.Clear();
                Run_OccurenceRacine.Inlines.Clear();

                if (string.IsNullOrEmpty(Run_PrincipeActif.Text))
                {
                    Border_PrincipeActif.Visibility = Visibility.Collapsed;
                }
                if (string.IsNullOrEmpty(Run_DictionnaireRacine.Text))
                {
                    Border_DictionnaireRacine.Visibility = Visibility.Collapsed;
                }
                // The TextBlock's text is empty only when the card has no external dictionaries,
                // and in that case the whole border is hidden.
                if (string.IsNullOrEmpty(TextBlock_DictionnaireExterne.Text))
                {
                    Border_DictionnaireExterne.Visibility = Visibility.Collapsed;
                }

                (MainWindow._MainWindow.TabControl_MainSearch.SelectedItem as ClosableTab).Title="Mot - "+WordCard.Word;
                Mouse.SetCursor(Cursors.Arrow);
            }
        }

        /// <summary>
        /// The sender is a Run whose text is "sourate:verset, "; for example "2:255, " becomes
        /// "2:255" after the comma is replaced and the text trimmed, then splits into sourate index
        /// 1 and verset index 254 and the title "Verset - 2:255".
        /// </summary>
        private void OpenVerse(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed || e.MiddleButton == MouseButtonState.Pressed)
            {
                Mouse.SetCursor(Cursors.Wait);
                ClosableTab newClosableTab = new ClosableTab();
                MainWindow._MainWindow.CurrentlySelectedTool = Tools.VERSET;
                newClosableTab = Helper.ConfigureNewTab(e, newClosableTab);
                newClosableTab.Title = "Verset - " + (sender as Run).Text.Replace(',', ' ').Trim().Split(':')[0] + ":" + (sender as Run).Text.Replace(',', ' ').Trim().Split(':')[1];
                newClosableTab.Content = new UserControl_Verset_Tab(Utilities.Object.Coran.Sourates[Convert.ToInt32((sender as Run).Text.Replace(',', ' ').Trim().Split(':')[0]) - 1], Utilities.Object.Coran.Sourates[Convert.ToInt32((sender as Run).Text.Replace(',', ' ').Trim().Split(':')[0]) - 1].Versets[Convert.ToInt32((sender as Run).Text.Replace(',', ' ').Trim().Split(':')[1]) - 1]);
                newClosableTab.Tag = "Verset";
                Mouse.SetCursor(Cursors.Arrow);
            }
        }

        private void hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(e.Uri.OriginalString);
        }

        private void Label_LangueAfficher_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if(e.LeftButton==MouseButtonState.Pressed)
            {
                // All children of the panel are cast to Label, and every background is cleared so
                // that only the clicked label is highlighted.
                foreach (Label lb in StackPanel_ChooseLanguage.Children)
                {
                    lb.Background = null;
                }
                (sender as Label).Background = (Brush)Utilities.Object.Converter.ConvertFromString("#FFD0D077");
                // The label's content becomes showType, so the labels must read exactly "AR", "PH"
                // or "FR" to change anything.
                showType = (sender as Label).Content.ToString();
                ChangeWordLanguage();
            }
        }

        /// <summary>
        /// Relabels every item in ListView_Mots with a 1-based index and the chosen text for the
        /// word at that position; for any other showType the content is left as it was.
        /// </summary>
        private void ChangeWordLanguage()
        {
            int wordIndex = 1;
            foreach (ListViewItem listviewItem in ListView_Mots.Items)
            {
                // Back to the inherited font; only the Arabic labels set the root's font below.
                listviewItem.ClearValue(FontFamilyProperty);
                switch (showType)
                {
                    case "AR":
                        listviewItem.Content = wordIndex + ". " + Utilities.Object.Coran.Sourates[Sourate - 1].Versets[Verset - 1].WordInVerses[wordIndex - 1].Arabic;
                        // Takes the font of Run_Racine so the Arabic word labels use the same font
                        // as the root field.
                        listviewItem.FontFamily = Run_Racine.FontFamily;
                        break;
                    case "PH":
                        listviewItem.Content = wordIndex + ". " + Utilities.Object.Coran.Sourates[Sourate - 1].Versets[Verset - 1].WordInVerses[wordIndex - 1].Phonetic;
                        break;
                    case "FR":
                        listviewItem.Content = wordIndex + ". " + Utilities.Object.Coran.Sourates[Sourate - 1].Versets[Verset - 1].WordInVerses[wordIndex - 1].Translation;
                        break;
                    default:
                        break;
                }
                wordIndex++;
            }
        }

        private void Run_Racine_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed || e.MiddleButton == MouseButtonState.Pressed)
            {
                MainWindow._MainWindow.CurrentlySelectedTool = Tools.RACINE;
                ClosableTab newClosableTab = new ClosableTab();
                newClosableTab = Helper.ConfigureNewTab(e, newClosableTab);
                newClosableTab.Title = "Racine - " + WordCard.Racine;
                // The -1 arguments leave the lemme and third identifiers unset, so the tab opens
                // on the root only.
                newClosableTab.Content = new UserControl_RLE_Tab(WordCard.RacineId, -1, -1);
                newClosableTab.Tag = "Racine";
            }
        }

        private void TextBlock_OccurenceShow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed || e.MiddleButton == MouseButtonState.Pressed)
            {
                MainWindow._MainWindow.CurrentlySelectedTool = Tools.CORAN;
                ClosableTab newClosableTab = new ClosableTab();
                newClosableTab = Helper.ConfigureNewTab(e, newClosableTab);
                newClosableTab.Title = "Coran - Recherche : " + WordCard.Word;
                // The exact label text of the sender decides the source: that text gives this
                // word's occurrences, and any other text gives those of its root, found by
                // RacineId.
                if ((sender as TextBlock).Text == "Occurence de ce mot dans le Coran :")
                {
                    newClosableTab.Content = new UserControl_Quran_Tab(WordCard.Occurences);
                }
                else
                {
                    newClosableTab.Content = new UserControl_Quran_Tab(Utilities.Object.Racines.First(x => x.Id == WordCard.RacineId).Occurences);
                }
                newClosableTab.Tag = "Coran";
            }
        }

        private void textBlock_AfficherOccurenceMot_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Mouse.SetCursor(Cursors.Wait);
                // The label's wording holds the toggle state: "afficher" means the list is hidden
                // and should be shown, and the word is swapped each click.
                if ((sender as TextBlock).Text.Contains("afficher"))
                {
                    Run_OccurenceMot.Visibility = Visibility.Visible;
                    (sender as TextBlock).Text = (sender as TextBlock).Text.Replace("afficher", "cacher");

                    // The links are built only once per word, and hiding then showing the list
                    // reuses them until the word handler clears them.
                    if (!Run_OccurenceMot.Inlines.Any())
                    {                            
                        foreach (string occurence in WordCard.Occurences)
                        {
                            Run run = new Run(occurence + ", ")
                            {
                                Cursor = Cursors.Hand
                            };
                            // Each occurrence becomes a clickable Run whose text OpenVerse parses
                            // as "sourate:verset".
                            run.MouseDown += new MouseButtonEventHandler(OpenVerse);
                            Run_OccurenceMot.Inlines.Add(run);
                        }
                    }
                }
                else
                {
                    Run_OccurenceMot.Visibility = Visibility.Collapsed;
                    (sender as TextBlock).Text = (sender as TextBlock).Text.Replace("cacher", "afficher");
                }
                Mouse.SetCursor(Cursors.Arrow);
            }
        }

        private void textBlock_AfficherOccurenceRacine_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Mouse.SetCursor(Cursors.Wait);
                if ((sender as TextBlock).Text.Contains("afficher"))
                {
                    Run_OccurenceRacine.Visibility = Visibility.Visible;
                    (sender as TextBlock).Text = (sender as TextBlock).Text.Replace("afficher", "cacher");

                    if (!Run_OccurenceRacine.Inlines.Any())
                    {
                        // First throws if no root in Racines has the card's RacineId.
                        foreach (string occurence in Utilities.Object.Racines.First(x => x.Id == WordCard.RacineId).Occurences)
                        {
                            Run run = new Run(occurence + ", ")
                            {
                                Cursor = Cursors.Hand
                            };
                            run.MouseDown += new MouseButtonEventHandler(OpenVerse);
                            Run_OccurenceRacine.Inlines.Add(run);
                        }
                    }
                }
                else
                {
                    Run_OccurenceRacine.Visibility = Visibility.Collapsed;
                    (sender as TextBlock).Text = (sender as TextBlock).Text.Replace("cacher", "afficher");
                }
                Mouse.SetCursor(Cursors.Arrow);
            }
        }

        private void Run_Lemme_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // LoadLemme is called on every mouse press, before the button check, so
            // Utilities.Object.Lemmes is ready for the scan below.
            MainWindow._MainWindow.LoadLemme();
            if (e.LeftButton == MouseButtonState.Pressed || e.MiddleButton == MouseButtonState.Pressed)
            {
                int lemmeId = -1;
                // The scan does not stop at a match, so when several cards hold the same Arabic
                // lemme, the last one's Id is kept.
                foreach (LemmeCard lemmeCard in Utilities.Object.Lemmes)
                {
                    foreach(Utilities.Object.Lemme_ lemme in lemmeCard.Lemmes)
                    {
                        if(lemme.LemmeArabic==WordCard.Lemme)
                        {
                            lemmeId = lemmeCard.Id;
                        }
                    }
                }
                // If no card matches, lemmeId stays -1 and no tab is opened.
                if (lemmeId!= -1)
                {
                    MainWindow._MainWindow.CurrentlySelectedTool = Tools.LEMME;
                    ClosableTab newClosableTab = new ClosableTab();
                    newClosableTab = Helper.ConfigureNewTab(e, newClosableTab);
                    newClosableTab.Title = "Lemme - " + WordCard.Lemme;
                    newClosableTab.Content = new UserControl_RLE_Tab(-1, lemmeId, -1);
                    newClosableTab.Tag = "Lemme";
                }
            }
        }

        private void Run_prononciation_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Passes the 1-based sourate, verset and word positions taken directly from the three
            // list selections.
            Helper.PlayAudio(this.ListView_Sourates.SelectedIndex+1, this.ListView_Versets.SelectedIndex+1, this.ListView_Mots.SelectedIndex+1);
        }
    }
}
