/*
 * Shows one root in a tab as a root sheet, a lemme sheet or an etymon sheet, with an Arabic letter
 * list and a list of that letter's roots beside it. The constructor picks the sheet type, selects
 * the root's letter and the root itself, and then calls the root selection handler once to fill
 * the sheet. After that, picking a letter refills the root list and picking a root redraws the
 * sheet. The isInit flag is shared by both selection handlers and keeps them quiet while the lists
 * are being filled from code. Clicks on words, verse references, the occurrence button and the
 * header labels each open a new tab through Helper.ConfigureNewTab.
 */
using Coran_seul.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using static Coran_seul.UC.UC_Racine;
using Object = Coran_seul.Utilities.Object;
using Type = Coran_seul.UC.UC_Racine.Type;

namespace Coran_seul.UC
{
    /// <summary>
    /// Logique d'interaction pour UserControl_RLE_Tab.xaml
    /// </summary>
    public partial class UserControl_RLE_Tab : UserControl
    {
        /// <summary>
        /// Root currently shown. It is replaced on every root selection and read by the click
        /// handlers to build new tabs.
        /// </summary>
        private RacineCard racineCard;
        /// <summary>
        /// Filled from Object.Lemmes by the current root's Id each time a root is selected while
        /// the sheet type is Lemme.
        /// </summary>
        private LemmeCard LemmeCard;
        /// <summary>
        /// Looked up by RacineId, first in the constructor and then again on each root selection
        /// while the sheet type is Etymon.
        /// </summary>
        private EtymonCard EtymonCard;
        /// <summary>
        /// Sheet type. It stays Lemme unless the constructor receives a racineId or an etymonId.
        /// </summary>
        private Type Type = Type.Lemme;

        /// <summary>
        /// Starts true so that selection events raised while the constructor fills the lists are
        /// ignored. Each handler only acts while it is false.
        /// </summary>
        private bool isInit = true;
        /// <summary>
        /// The letters are stored in reverse of their order in the literal. The same array fills
        /// the letter list, so an index into it is also an index into ListView_Alphabet.
        /// </summary>
        private char[] alphabet = "أبتثجحخدذرزسشصضطظعغفقكلمنهوي".Reverse().ToArray();

        /// <summary>
        /// Display mode for the root list. ChangeWordLanguage only knows "AR" and "PH", and it is
        /// replaced by the text of the clicked language label.
        /// </summary>
        private string showType = "AR";
        /// <summary>
        /// All ids default to -1, meaning "not given". The lemme and etymon ids are the Id of a
        /// root in Object.Racines.
        /// </summary>
        public UserControl_RLE_Tab(int racineId = -1, int lemmeId = -1, int etymonId = -1)
        {
            InitializeComponent();

            #region DefinitionTypeInformation

            if (racineId != -1)
            {
                // The etymon test comes second, so if both racineId and etymonId are given, the
                // sheet type is Etymon.
                Type = Type.Racine;
            }

            if (etymonId != -1)
            {
                Type = Type.Etymon;
            }

            #endregion DefinitionTypeInformation

            #region Initialization

            #region ListView à Gauche

            #region Alphabet

            foreach (char lettre in alphabet)
            {
                // Each item's Content is the char itself. ListView_Alphabet_SelectionChanged turns
                // it back into a char to find the letter's roots.
                ListView_Alphabet.Items.Add(new ListViewItem() { Content = lettre });
            }

            #endregion Alphabet

            #endregion ListView à Gauche

            #region Thème à afficher

            // Placeholder only. Every case below replaces it, and First throws if no root has the
            // requested id.
            racineCard = new RacineCard();

            switch (Type)
            {
                case Type.Racine:
                    // Récupère la racine
                    racineCard = Object.Racines.First(x => x.Id == racineId);

                    ScrollViewer_Racine.Visibility = System.Windows.Visibility.Visible;

                    #region Labels du header

                    // These exact texts are matched by substring in label_voirX1_MouseDown, so
                    // changing them changes which tab a click opens.
                    label_voirX1.Content = "Voir la lemme de cette racine";
                    label_voirX2.Content = "Voir l'étymon de cette racine";

                    #endregion Labels du header

                    break;

                case Type.Lemme:
                    // Récupère la racine
                    racineCard = Object.Racines.First(x => x.Id == lemmeId);

                    // A lemme id is looked up among roots. The later lemme lookup reuses this
                    // root's Id, so roots and lemmes share ids.
                    ScrollViewer_Lemme.Visibility = System.Windows.Visibility.Visible;

                    #region Labels du header

                    label_voirX1.Content = "Voir la fiche racine";
                    label_voirX2.Content = "Voir l'étymon de cette racine";

                    #endregion Labels du header

                    break;

                case Type.Etymon:
                    // Récupère l'étymon et la racine
                    EtymonCard = Object.Etymons.First(x => x.RacineId == etymonId);

                    // etymonId is a root id, used both for the etymon's RacineId and for the root
                    // itself.
                    racineCard = Object.Racines.First(x => x.Id == etymonId);

                    ScrollViewer_Etymon.Visibility = System.Windows.Visibility.Visible;

                    #region Labels du header

                    label_voirX1.Content = "Voir la fiche racine";
                    label_voirX2.Content = "Voir la lemme de cette racine";

                    #endregion Labels du header

                    break;
            }

            #region Sélection de première lettre de la racine dans l'alphabet (pour afficher colonne des radicaux)

            // Exception si la racine commence par un caractère inconnu (un chiffre, un point, etc...)
            char selectedLetter = ' ';

            try
            {
                // IndexOf returns -1 when the first character is not in the alphabet. alphabet[-1]
                // then throws, and the catch falls back to the letter whose list holds the root.
                selectedLetter = alphabet[alphabet.ToList().IndexOf(racineCard.Racine[0])];
            }
            catch
            {
                selectedLetter = Object.Repertoire_Racines.First(x => x.RacineCards.Contains(racineCard.Id)).Lettre;
            }

            // Marks the root's letter as selected. Its selection event is ignored here because
            // isInit is still true.
            ListView_Alphabet.SelectedIndex = alphabet.ToList().IndexOf(selectedLetter);

            #endregion Sélection de première lettre de la racine dans l'alphabet (pour afficher colonne des radicaux)

            #region Colonne des Radicaux

            // Fills the middle list with the letter's roots in directory order. Tag keeps the root
            // id for the handlers, whatever text Content later shows.
            foreach (int racine in Object.Repertoire_Racines.First(x => x.Lettre == selectedLetter).RacineCards)
            {
                ListView_Racines.Items.Add(new ListViewItem() { Content = Object.Racines.First(x => x.Id == racine).Racine, Tag = racine });
            }

            // Récupère l'id de la racine actuelle dans la liste des racines
            int id = racineCard.Id;
            // Same list, in the same order, as the one used to fill ListView_Racines, so an index
            // in it is also an item index.
            List<int> racines = Object.Repertoire_Racines.First(x => x.Lettre == selectedLetter).RacineCards;

            // Sélectionne la racine actuelle dans la liste des racines et scroll vers cette racine
            ListView_Racines.SelectedIndex = racines.IndexOf(id);

            // Brings the preselected root into view when the letter has many roots.
            ListView_Racines.ScrollIntoView(ListView_Racines.SelectedItem);

            #endregion Colonne des Radicaux

            // Cleared before the direct call below, which would otherwise return at once without
            // drawing the sheet.
            isInit = false;

            #endregion Thème à afficher

            #endregion Initialization

            // Draws the sheet for the preselected root. The event args are null, which is fine
            // because the handler never reads them.
            ListView_Racines_SelectionChanged(this, null);
        }

        /// <summary>
        /// Rebuilds the root list for the chosen letter and selects its first entry.
        /// </summary>
        private void ListView_Alphabet_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isInit)
            {
                // Raised again while Items.Clear() and the refill run, because each of them would
                // fire ListView_Racines_SelectionChanged before the list is complete.
                isInit = true;
                ListView_Racines.Items.Clear();

                foreach (var racine in Object.Repertoire_Racines.First(x => x.Lettre == Convert.ToChar((ListView_Alphabet.SelectedItem as ListViewItem).Content)).RacineCards)
                {
                    ListView_Racines.Items.Add(new ListViewItem() { Content = Object.Racines.First(x => x.Id == racine).Racine, Tag = racine });
                }

                isInit = false;

                // After Clear the selection is -1, so setting index 0 fires the root handler, now
                // active, which draws the first root's sheet.
                ListView_Racines.SelectedIndex = 0;

                ListView_Racines.ScrollIntoView(ListView_Racines.SelectedItem);

                // New items were built with Arabic text, so the phonetic mode, if chosen, is
                // applied again here.
                ChangeWordLanguage();
            }
        }

        /// <summary>
        /// Loads the selected root from its Tag id and redraws the header and the part of the sheet
        /// that matches Type.
        /// </summary>
        private void ListView_Racines_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isInit)
            {
                int id = Convert.ToInt32((ListView_Racines.SelectedItem as ListViewItem).Tag);

                racineCard = Object.Racines.First(x => x.Id == id);

                // Ajoute un espace entre chaque lettre
                var word = racineCard.Racine.RemoveArabicAccent();

                // Inserts a space at each odd index while the string grows. For a three-letter
                // word such as "كتب": at i=1 it becomes "ك تب", and at i=3 it becomes "ك ت ب". The
                // new spaces land on odd positions, so every letter ends up separated.
                for (int i = 0; i < word.Length; i++)
                {
                    try
                    {
                        if (i % 2 != 0)
                        {
                            word = word.Insert(i, " ").Trim();
                        }
                    }
                    catch
                    {
                    }
                }

                Run_FicheDetaille.Text = word;

                switch (Type)
                {
                    default:

                        break;

                    case Type.Racine:

                        #region Racine

                        ScrollViewer_Racine.ScrollToHome();

                        // Shown again on every root change, because a previous root with no word
                        // data may have collapsed it in the catch below.
                        Border_FormatApparition.Visibility = System.Windows.Visibility.Visible;

                        #region HEADER

                        Run_FicheDetailleType.Text = "Fiche détaillée de la racine :";

                        #endregion HEADER

                        #region Définition

                        if (!string.IsNullOrEmpty(racineCard.Definition))
                        {
                            Border_Definition.Visibility = System.Windows.Visibility.Visible;
                            Run_Definition.Text = racineCard.Definition;
                            // The dictionary block's top margin depends on whether the definition
                            // box above it is shown: 15 with a definition, 40 without.
                            Border_DictionnaireExterne.Margin = new System.Windows.Thickness(0, 15, 20, 0);
                        }
                        else
                        {
                            Border_Definition.Visibility = System.Windows.Visibility.Collapsed;
                            Border_DictionnaireExterne.Margin = new System.Windows.Thickness(0, 40, 20, 0);
                        }

                        #endregion Définition

                        #region Dictionnaire extérieur cité

                        TextBlock_DictionnaireExterne.Inlines.Clear();

                        // Each entry is a pair: index 0 is the link text and index 1 is the URI.
                        // new Uri throws if the second element is not an absolute URI.
                        foreach (string[] dictionnaire in racineCard.Dictionnaires)
                        {
                            Hyperlink hyperLink = new Hyperlink(new Run(dictionnaire[0])
                            {
                                Cursor = Cursors.Hand,
                            })
                            { NavigateUri = new Uri(dictionnaire[1]) };

                            // Opens the link through the shell, so the system's default handler
                            // for the URI is used. Any failure to start is ignored.
                            hyperLink.RequestNavigate += (s, ee) =>
                            {
                                using Process p = new Process();
                                try
                                {
                                    p.StartInfo.UseShellExecute = true;
                                    p.StartInfo.FileName = ee.Uri.ToString();
                                    p.Start();
                                }
                                catch
                                { }
                            };

                            TextBlock_DictionnaireExterne.Inlines.Add(hyperLink);

                            // Puts a " | " separator after every link except the one found at the
                            // last position of the list.
                            if (racineCard.Dictionnaires.IndexOf(dictionnaire) != racineCard.Dictionnaires.Count - 1)
                            {
                                TextBlock_DictionnaireExterne.Inlines.Add(new Run(" | "));
                            }
                        }

                        #endregion Dictionnaire extérieur cité

                        #region Autre sens dans les racines , sinon accolé à dictionnaire extérieur

                        // The related meaning is hidden when empty or when it contains the phrase
                        // "venir inch'Allah".
                        if (!string.IsNullOrEmpty(racineCard.SensLié) && !racineCard.SensLié.Contains("venir inch'Allah"))
                        {
                            Border_SensLié.Visibility = System.Windows.Visibility.Visible;
                            Run_AutreSensDivers.Text = racineCard.SensLié;
                        }
                        else
                        {
                            Border_SensLié.Visibility = System.Windows.Visibility.Collapsed;
                        }

                        #endregion Autre sens dans les racines , sinon accolé à dictionnaire extérieur

                        #region Bonton pour afficher les racines dans le coran

                        // The occurrence runs are built lazily by
                        // textBlock_AfficherOccurenceRacine_MouseDown only while this list is
                        // empty. Clearing it here makes the next show rebuild it for the new root.
                        Run_OccurencesCoranDeCetteRacine.Inlines.Clear();
                        Run_OccurencesCoranDeCetteRacine.Visibility = System.Windows.Visibility.Collapsed;
                        // Puts the toggle text back into its "afficher" state so that the next
                        // click shows the now collapsed list.
                        Run_AfficherOccurence.Text = Run_AfficherOccurence.Text.Replace("cacher", "afficher");
                        Run_NombreApparitionRacine.Text = racineCard.Occurences.Count.ToString();

                        #endregion Bonton pour afficher les racines dans le coran

                        #region Apparition des racines

                        Run_FormatApparition.Inlines.Clear();
                        // If no RacineOccurences entry matches, FirstOrDefault returns null and
                        // reading MotsId throws. The catch then hides the whole word block.
                        try
                        {
                            foreach (var wordId in Object.RacineOccurences.FirstOrDefault(x => x.RacineId == racineCard.Id).MotsId)
                            {
                                // Each run shows the word and its pronunciation, followed by " |
                                // ". Tag holds the WordID that OpenWord uses to find the word in
                                // the text.
                                Run r = new Run(Object.Mots.First(x => x.WordID == wordId).Word + " (" + Object.Mots.First(x => x.WordID == wordId).Prononciation + ") | ")
                                {
                                    Cursor = Cursors.Hand,
                                    Tag = wordId
                                };

                                r.MouseDown += OpenWord;
                                Run_FormatApparition.Inlines.Add(r);
                            }
                        }
                        catch
                        {
                            Border_FormatApparition.Visibility = System.Windows.Visibility.Collapsed;
                        }

                        #endregion Apparition des racines

                        #endregion Racine
                        break;

                    case Type.Lemme:

                        // Reuses the root's Id as the lemme Id. First throws if no lemme has it.
                        this.LemmeCard = Object.Lemmes.First(x => x.Id == racineCard.Id);

                        #region Lemme

                        ScrollViewer_Lemme.ScrollToHome();

                        #region Header

                        // Removes the previous root's sub-lemme controls before adding this
                        // root's.
                        StackPanel_Lemme.Children.Clear();
                        Run_FicheDetailleType.Text = "Fiche détaillée de la lemme :";

                        #endregion Header

                        #region Sub Lemme(1, 2, 3...)

                        foreach (var lemme in LemmeCard.Lemmes)
                        {
                            StackPanel_Lemme.Children.Add(new UserControl_SubLemme(lemme));
                        }

                        #region Afficher "Aucune lemme trouvé" si cette racine n'a pas de lemme

                        // Zero children after the loop means LemmeCard.Lemmes was empty.
                        if (StackPanel_Lemme.Children.Count == 0)
                        {
                            StackPanel_Lemme.Children.Add(new Label
                            {
                                Content = "Aucune lemme trouvé",
                                Margin = new System.Windows.Thickness(0, 50, 0, 0),
                                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center,
                                FontSize = 30
                            });
                        }

                        #endregion Afficher "Aucune lemme trouvé" si cette racine n'a pas de lemme

                        #endregion Sub Lemme(1, 2, 3...)

                        #endregion Lemme

                        break;

                    case Type.Etymon:

                        #region Etymon

                        // Uses the id taken from the selected item, which equals racineCard.Id.
                        this.EtymonCard = Object.Etymons.First(x => x.RacineId == id);

                        ScrollViewer_Etymon.ScrollToHome();

                        Run_FicheDetailleType.Text = "Fiche détaillée de l'étymon :";

                        #region Affiche Traitements

                        #region Traitement 1 et 2

                        // Treatment 1 pairs the first two letters of the stripped root. For "كتب"
                        // the header becomes "كت", and Traitements[0] supplies its entries.
                        Run_TraitementPremiereEtDeuxiemeLettre.Text = racineCard.Racine.RemoveArabicAccent()[0].ToString() + racineCard.Racine.RemoveArabicAccent()[1].ToString();

                        AddEtymons(StackPanel_TraitementPremiereEtDeuxieme, EtymonCard.Traitements[0]);

                        #endregion Traitement 1 et 2

                        #region Traitement 2 et 3

                        // Pairs the second letter with the last one, not the third index, so a
                        // four-letter root uses its final letter. For "كتب" this gives "تب".
                        Run_TraitementDeuxiemeEtTroisiemeLettre.Text = racineCard.Racine.RemoveArabicAccent()[1].ToString() + racineCard.Racine.RemoveArabicAccent()[racineCard.Racine.RemoveArabicAccent().Length - 1].ToString();

                        AddEtymons(StackPanel_TraitementDeuxiemeEtTroisieme, EtymonCard.Traitements[1]);

                        #endregion Traitement 2 et 3

                        #region Traitement 1 et 3

                        // First and last letters, giving "كب" for "كتب". Traitements[2] holds this
                        // pair's entries.
                        Run_TraitementPremiereEtTroisiemeLettre.Text = racineCard.Racine.RemoveArabicAccent()[0].ToString() + racineCard.Racine.RemoveArabicAccent()[racineCard.Racine.RemoveArabicAccent().Length - 1].ToString();
                        AddEtymons(StackPanel_TraitementPremiereEtTroisieme, EtymonCard.Traitements[2]);

                        #endregion Traitement 1 et 3

                        #endregion Affiche Traitements

                        #endregion Etymon
                        break;
                }
            }
        }

        /// <summary>
        /// Replaces the panel's content with one control per root type of the treatment. If none of
        /// them ends up visible, a "no etymon" label is added instead.
        /// </summary>
        private void AddEtymons(StackPanel stackPanel, Traitement traitement)
        {
            stackPanel.Children.Clear();

            Boolean visible = false;

            foreach (var racineDeType in traitement.RacineDeTypes)
            {
                stackPanel.Children.Add(new UserControl_RacineDeType(racineDeType));

                // Checks the control just added. Visibility is read right after construction, so
                // any control that is not Visible at that point does not count.
                if (stackPanel.Children[stackPanel.Children.Count - 1].Visibility == System.Windows.Visibility.Visible)
                    visible = true;
            }

            // Also true when traitement.RacineDeTypes is empty.
            if (!visible)
            {
                stackPanel.Children.Add(new Label { Content = "Aucun étymon trouvé", Margin = new System.Windows.Thickness(0, 15, 0, 15), FontSize = 20 });
            }
        }

        /// <summary>
        /// Opens a word tab on a left or middle click on a word run in the apparition list.
        /// </summary>
        private void OpenWord(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed || e.MiddleButton == MouseButtonState.Pressed)
            {
                ClosableTab CT = new ClosableTab();

                MainWindow._MainWindow.CurrentlySelectedTool = Tools.MOT;

                // The tab object returned by ConfigureNewTab is the one used from here on,
                // replacing the one created above.
                CT = Helper.ConfigureNewTab(e, CT);

                CT.Title = "Mot - " + Object.Mots.FirstOrDefault(x => x.WordID == Convert.ToInt32((sender as Run).Tag)).Word;

                #region Load WordOfUser

                bool wordFound = false;

                // Scans every verse of every sourate for the first word with this WordID. The
                // three breaks stop all loops at the first match. If nothing matches, CT.Content
                // is left unset.
                foreach (var sourate in Object.Coran.Sourates)
                {
                    foreach (var verset in sourate.Versets)
                    {
                        foreach (var word in verset.WordInVerses)
                        {
                            if (word.WordID == Convert.ToInt32((sender as Run).Tag))
                            {
                                CT.Content = new UserControl_Mot_Tab(sourate.Position, verset.Position_ds_sourate, word.PositionInVerse, 0);

                                wordFound = true;
                                break;
                            }
                        }

                        if (wordFound)
                            break;
                    }

                    if (wordFound)
                        break;
                }

                #endregion Load WordOfUser

                CT.Tag = "Mot";
            }
        }

        /// <summary>
        /// Highlights the clicked language label, clears the highlight on the others and redraws
        /// the root list in that mode.
        /// </summary>
        private void Label_LangueAfficher_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // The cast assumes every child of StackPanel_ChooseLanguage is a Label.
                foreach (Label l in StackPanel_ChooseLanguage.Children)
                {
                    l.Background = null;
                }

                (sender as Label).Background = (Brush)Object.Converter.ConvertFromString("#FFD0D077");

                // The label text becomes the mode key, so it has to be exactly "AR" or "PH" to
                // have any effect.
                showType = (sender as Label).Content.ToString();

                ChangeWordLanguage();
            }
        }

        /// <summary>
        /// Rewrites the Content of each root item from its Tag id. Any showType other than "AR" or
        /// "PH" leaves the items unchanged.
        /// </summary>
        private void ChangeWordLanguage()
        {
            foreach (ListViewItem word in ListView_Racines.Items)
            {
                switch (showType)
                {
                    case "AR":

                        word.Content = Object.Racines.First(x => x.Id == Convert.ToInt32(word.Tag)).Racine;
                        break;

                    case "PH":

                        word.Content = Object.Racines.First(x => x.Id == Convert.ToInt32(word.Tag)).RacinePhonetic;

                        break;
                }
            }
        }

        /// <summary>
        /// Toggles the list of Quran references for the current root. The run's own text switches
        /// between "afficher" and "cacher" to record the state.
        /// </summary>
        private void textBlock_AfficherOccurenceRacine_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Mouse.SetCursor(Cursors.Wait);

                if ((sender as Run).Text.Contains("afficher"))
                {
                    Run_OccurencesCoranDeCetteRacine.Visibility = System.Windows.Visibility.Visible;

                    (sender as Run).Text = (sender as Run).Text.Replace("afficher", "cacher");

                    // The runs are built only the first time they are shown for a root. Hiding
                    // only collapses them, so showing them again reuses the same runs.
                    if (!Run_OccurencesCoranDeCetteRacine.Inlines.Any())
                    {
                        foreach (string occurence in racineCard.Occurences)
                        {
                            // The text keeps the ", " suffix, and OpenVerse strips it before
                            // parsing the reference.
                            Run r = new Run()
                            {
                                Text = occurence + ", ",
                                Cursor = Cursors.Hand
                            };

                            r.MouseDown += OpenVerse;
                            Run_OccurencesCoranDeCetteRacine.Inlines.Add(r);
                        }
                    }
                }
                else
                {
                    Run_OccurencesCoranDeCetteRacine.Visibility = System.Windows.Visibility.Collapsed;
                    (sender as Run).Text = (sender as Run).Text.Replace("cacher", "afficher");
                }

                Mouse.SetCursor(Cursors.Arrow);
            }
        }

        /// <summary>
        /// Opens the verse named by the clicked reference run.
        /// </summary>
        private void OpenVerse(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed || e.MiddleButton == MouseButtonState.Pressed)
            {
                Mouse.SetCursor(Cursors.Wait);

                ClosableTab CT = new ClosableTab();

                MainWindow._MainWindow.CurrentlySelectedTool = Tools.VERSET;

                CT = Helper.ConfigureNewTab(e, CT);

                // Définis tabName en fonction du titre cliqué : Ex : 8:7
                CT.Title = "Verset - " + (sender as Run).Text.Replace(',', ' ').Trim().Split(':')[0] + ":" + (sender as Run).Text.Replace(',', ' ').Trim().Split(':')[1];
                // The numbers are 1-based. For a run reading "8:7, ", the comma becomes a space
                // and Trim gives "8:7", so the tab shows Sourates[7].Versets[6].
                CT.Content = new UserControl_Verset_Tab(Object.Coran.Sourates[Convert.ToInt32((sender as Run).Text.Replace(',', ' ').Trim().Split(':')[0]) - 1], Object.Coran.Sourates[Convert.ToInt32((sender as Run).Text.Replace(',', ' ').Trim().Split(':')[0]) - 1].Versets[Convert.ToInt32((sender as Run).Text.Replace(',', ' ').Trim().Split(':')[1]) - 1]);

                CT.Tag = "Verset";

                Mouse.SetCursor(Cursors.Arrow);
            }
        }

        /// <summary>
        /// Opens a Quran tab built from the current root's occurrence list.
        /// </summary>
        private void ShowOccurencesInCoranTab(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed || e.MiddleButton == MouseButtonState.Pressed)
            {
                MainWindow._MainWindow.CurrentlySelectedTool = Tools.CORAN;

                ClosableTab CT = new ClosableTab();

                CT = Helper.ConfigureNewTab(e, CT);

                CT.Title = "Coran - Recherche : " + racineCard.Racine;

                CT.Content = new UserControl_Quran_Tab(racineCard.Occurences);

                CT.Tag = "Coran";
            }
        }

        /// <summary>
        /// Chooses the target sheet by the text of the clicked label, as set in the constructor.
        /// The new tab is built for the same root, with the id passed in the parameter that selects
        /// the sheet type.
        /// </summary>
        private void label_voirX1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //Pour charger une nouvelle fiche dans autre tab
            ClosableTab CT = Helper.ConfigureNewTab(e, null);

            // The substring tests cover every header text the constructor sets: "fiche racine",
            // "l'étymon" and "lemme" each match only their own label.
            if ((sender as Label).Content.ToString().Contains("fiche racine"))
            {
                MainWindow._MainWindow.CurrentlySelectedTool = Tools.RACINE;
                MainWindow._MainWindow.SelectionEffectOnATool();

                MainWindow._MainWindow.ConfigureTab("Racine", CT, new UserControl_RLE_Tab(racineId: racineCard.Id));
            }
            else if ((sender as Label).Content.ToString().Contains("l'étymon"))
            {
                MainWindow._MainWindow.CurrentlySelectedTool = Tools.ETYMON;
                MainWindow._MainWindow.SelectionEffectOnATool();
                MainWindow._MainWindow.LoadEtymon();

                MainWindow._MainWindow.ConfigureTab("Étymon", CT, new UserControl_RLE_Tab(etymonId: racineCard.Id));
            }
            else if ((sender as Label).Content.ToString().Contains("lemme"))
            {
                MainWindow._MainWindow.CurrentlySelectedTool = Tools.LEMME;
                MainWindow._MainWindow.SelectionEffectOnATool();
                MainWindow._MainWindow.LoadLemme();

                // Passing -1 as racineId and no etymonId keeps the new tab's Type at its Lemme
                // default.
                MainWindow._MainWindow.ConfigureTab("Lemme", CT, new UserControl_RLE_Tab(-1, lemmeId: racineCard.Id));
            }
        }
    }

}
