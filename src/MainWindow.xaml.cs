using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using Newtonsoft.Json;
using Coran_seul.Utilities;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using System.Text;
using System.Diagnostics;
using Coran_seul.UC;
using System.Net;
using System.Windows.Navigation;
using System.Windows.Documents;
using Object = Coran_seul.Utilities.Object;

namespace Coran_seul
{
    /// <summary>
    /// Logique d'interaction pour MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Compared as an exact string with the first line of version.csf, and also used as the
        /// "version:" prefix to find the old-version link.
        /// </summary>
        public const string VERSION_LOGICIEL = "1.0.5";
        public static UserData UserData { get; internal set; }

        public static MainWindow _MainWindow; // instance de la fenêtre

        // outil actuellement sélectionné
        internal Tools CurrentlySelectedTool;

        // Lien si une nouvelle version est disponible
        string linkToNewVersion = String.Empty;
        /// <summary>
        /// The download link for the uninstaller of this version, filled only when version.csf
        /// lists this version.
        /// </summary>
        string linkToOldVersion = String.Empty;

        // Constructeur
        public MainWindow()
        {
            // initialisation des composants
            InitializeComponent();

            // attribution de la variable statique permettant d'accéder à la fenêtre principale
            _MainWindow = this;
            
            // vérifie que le coran est téléchargé
            if (System.IO.File.Exists(Window_Downloader.DATAFOLDER + "\\Coran-seul.json")) // si existe
            {
                // On first run these files are absent, and Window_ContentRendered loads them once
                // the downloader has finished.
                Object.Coran = JsonConvert.DeserializeObject<Coran>(System.IO.File.ReadAllText(Window_Downloader.DATAFOLDER + "\\Coran-seul.json")); // désérialisation du Coran en object.
            }

            // vérifie que les mots ont été téléchargé
            if (System.IO.File.Exists(Window_Downloader.DATAFOLDER + "\\Coran-seul-mots.json")) // si existe
            {
                Object.Mots = JsonConvert.DeserializeObject<List<WordCard>>(System.IO.File.ReadAllText(Window_Downloader.DATAFOLDER + "\\Coran-seul-mots.json")); // désérialisation des mots en object.
            }

            // change la version du logiciel dans le TextBlock
            TextBlock_version.Text = "version " + VERSION_LOGICIEL;
        }

        /// <summary>
        /// Permet d'afficher le contenu du logiciel une fois la fenêtre affichée
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // vérification si une des données n'a pas encore été téléchargée
            if (!System.IO.File.Exists(Window_Downloader.DATAFOLDER + "\\Etymon.json") ||
                !System.IO.File.Exists(Window_Downloader.DATAFOLDER + "\\Coran-seul-mots.json") ||
                !System.IO.File.Exists(Window_Downloader.DATAFOLDER + "\\Coran-seul.json") ||
                !System.IO.File.Exists(Window_Downloader.DATAFOLDER + "\\racine.json") ||
                !System.IO.File.Exists(Window_Downloader.DATAFOLDER + "\\lemme.json") ||
                !System.IO.File.Exists(Window_Downloader.DATAFOLDER + "\\forme_grammaticale.json") ||
                !System.IO.File.Exists(Window_Downloader.DATAFOLDER + "\\theme_coranique.json") ||
                !System.IO.File.Exists(Window_Downloader.DATAFOLDER + "\\racine_occurence.json") ||
                !System.IO.File.Exists(Window_Downloader.DATAFOLDER + "\\racine_repertoire.json") ||
                !System.IO.File.Exists(Window_Downloader.DATAFOLDER + "\\UserData.json") ||
                !System.IO.File.Exists(Window_Downloader.DATAFOLDER + "\\lemme_repertoire.json") ||
                !System.IO.File.Exists(Window_Downloader.DATAFOLDER + "\\ConsoleApp_InstallateurMaj.exe"))
            {
                // ShowDialog blocks until the downloader closes, and the Coran and the words are
                // then read again, because the constructor skipped them when the files were
                // absent.
                new Window_Downloader().ShowDialog(); // téléchargement avec la fenêtre Downloader
                Object.Coran = JsonConvert.DeserializeObject<Coran>(System.IO.File.ReadAllText(Window_Downloader.DATAFOLDER + "\\Coran-seul.json"));
                Object.Mots = JsonConvert.DeserializeObject<List<WordCard>>(System.IO.File.ReadAllText(Window_Downloader.DATAFOLDER + "\\Coran-seul-mots.json"));
            }


            // ouverture de l'onglet Coran
            #region Ouverture de l'onglet Coran, tab par défaut
            ClosableTab tabItem = new ClosableTab();

            ConfigureTab("Coran", tabItem, new UserControl_Quran_Tab(null));

            TabControl_MainSearch.Items.Add(tabItem);
            #endregion


            // Called with a null event so that e.NewSize throws and the separator keeps its size,
            // while the sourate widths are worked out from ActualWidth instead.
            Window_SizeChanged(this, null); // Permet de redimensionner les sourates si l'écran est assez gros

            // Récupération des données de l'utilisateur
            UserData = JsonConvert.DeserializeObject<UserData>(System.IO.File.ReadAllText(Window_Downloader.DATAFOLDER + "\\UserData.json"));

            // Vérification de si il y a des mises à jour disponible
            try
            {
                // Téléchargement du fichier de version
                string[] versionsInformation = new WebClient() { Encoding = Encoding.UTF8 }.DownloadString(Window_Downloader.RESSOURCES + "version.csf").Split('\n');


                // Version différente ?
                if (!versionsInformation[0].Equals(VERSION_LOGICIEL))
                {
                    Grid_version.Visibility = Visibility.Visible;

                    linkToNewVersion = versionsInformation[1];

                    for (int i = 3; i < versionsInformation.Count(); i++)
                    {
                        if (versionsInformation[i].Contains(VERSION_LOGICIEL + ":"))
                            linkToOldVersion = versionsInformation[i].Replace(VERSION_LOGICIEL + ":", String.Empty);
                    }

                    // nouveautés
                    try
                    {
                        // Reset du doc existants
                        TextBlock_nouveautés.Document.Blocks.Clear();

                        // Nouveau Paragraphe
                        Paragraph paragraph = new Paragraph(new Run(versionsInformation[2].Replace("\\n", "\n")));

                        // This has its own try so that missing release notes do not hide the
                        // update banner, which is already visible.
                        TextBlock_nouveautés.Document.Blocks.Add(paragraph);
                    }
                    catch { }

                }
            }
            catch { }
        }

        /// <summary>
        /// Permet de configurer un onglet
        /// </summary>
        /// <param name="name">Nom du header de l'onglet</param>
        /// <param name="tabItem">Onglet concerné</param>
        /// <param name="uiElement">le document à afficher dans l'onglet</param>
        internal void ConfigureTab(string name, ClosableTab tabItem, UIElement uiElement)
        {
            // nom du header
            tabItem.Title = name;

            // taille du texte
            tabItem.FontSize = 16;
            // The title also becomes the Tag, so names passed here must match the strings in
            // TabControl_MainSearch_SelectionChanged exactly, e.g. "Étymon" with its accent.
            tabItem.Content = uiElement;
            tabItem.IsSelected = true; // lui permet lorsqu'il est nouvellement cliqué de rester comme tel et de ne pas revenir à l'onglet coran par défaut

            // Tag de l'onglet, auquel sera comparé le Tag des outils au-dessus
            tabItem.Tag = name;
        }

        /// <summary>
        /// Permet de colorier le background des outils lorsqu'on les mets en surbrillance avec la souris
        /// </summary>
        private void Icon_MouseEnter(object sender, MouseEventArgs e)
        {
            // vérification si l'outil qu'on entre pas n'est pas actuellement modifié
            if (CurrentlySelectedTool.ToString() != (sender as Border).Tag.ToString())
            {
                (sender as Border).Background = (Brush)Object.Converter.ConvertFromString("#19000000");
            }
        }

        /// <summary>
        /// Same rule as Icon_MouseEnter: leaving never clears the highlight of the selected tool.
        /// </summary>
        private void Icon_MouseLeave(object sender, MouseEventArgs e)
        {
            // vérification si l'outil qu'on entre pas n'est pas actuellement modifié
            if (CurrentlySelectedTool.ToString() != (sender as Border).Tag.ToString())
            {
                (sender as Border).Background = (Brush)Object.Converter.ConvertFromString("#00000000");
            }
        }

        /// <summary>
        /// Event lorsque la taille de la fenêtre est changée
        /// </summary>
        internal void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // arrangement du separateur entre les outils pour qu'ils soient séparer par cette séparateur de la moitié de l'onglet
            try
            {
                var borderWidth = 160 * (WrapPanel_Tools.Children.Count - 1);
                // Worked example: with 5 children, borderWidth is 160 * 4 = 640, and a window 1200
                // wide gives (1200 - 40 - 640) / 2 + 15.3 = 275.3.
                Separator_Tools.Width = (e.NewSize.Width - 40 - borderWidth) / 2 + 15.3;
                // The scroll bar is hidden while the separator arrangement fits.
                ScrollViewer_Tools.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
            }
            catch
            {
                // la méthode a été appelée dans un type différent, la taille de la fenêtre est trop petite pour les outils qui défilent de droite à gauche, il y a donc un DL qui je l'ai pas encore géré, les outils seront donc où ils seront, il peuvent prendre la totalité de la fenetre, j'aime bien de cette fonctionnalité, peut etre je l'enleverai
                if (e != null) // si il ne s'agit pas du passage dans le constructeur
                {
                    // Only during a real resize: the tools stop sharing the width and scroll
                    // horizontally instead.
                    Separator_Tools.Width = 0; // réinitialisation du width du séparateur
                    ScrollViewer_Tools.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible; // mise en locks du scroll horizontal
                }
            }


            // redimensionne tous les onglets Coran pour les agrandirs si l'écran le permet
            foreach (ClosableTab Tab in TabControl_MainSearch.Items)
            {
                try
                {
                    if (Tab.Tag.Equals("Coran")) // le tab ouvert est de type Coran
                    {
                        try
                        {
                            double width = 0;

                            if (e == null)
                            {
                                try
                                {
                                    // 85 and 250 are subtracted from the window width to get the
                                    // room left for the sourates. Example: a window 1185 wide
                                    // leaves 850.
                                    width = ActualWidth - 85 - 250;
                                }
                                catch
                                {
                                }
                            } // dans le cas où la méthode a été appelée pas dans le changement de SizeChanged car e = RelativeSource, pas de capacité à récupérer la taille de la fenêtre dans le Relative Source

                            if (e != null)
                                width = e.NewSize.Width - 85 - 250;

                            // The count per line is taken from the first sourate's width only,
                            // which assumes every sourate in the panel has the same width.
                            // Example: with a width of 850 and sourates 200 wide, 4 fit per line
                            // and the leftover of 50 adds 12.5 to each, giving 212.5.
                            int nombreSouratePerLine = (int)(width / ((Tab.Content as UserControl_Quran_Tab).WrapPanel_Sourates.Children[0] as UserControl_Sourate).Width); // récupère le nombre de sourate que y'a par lignes
                            int newNombreSourateParLigne = (int)(width / 200);
                            foreach (UserControl_Sourate uc in (Tab.Content as UserControl_Quran_Tab).WrapPanel_Sourates.Children)
                            {
                                double newWidthOfEachSourate = width - (uc.Width * nombreSouratePerLine);

                                // Sourates only grow while no more columns of 200 would fit.
                                // Example: with a width of 1100 and sourates 250 wide, 4 fit but 5
                                // columns of 200 would, so every sourate goes back to 200 and the
                                // wrap panel adds a column.
                                if (newNombreSourateParLigne <= nombreSouratePerLine)
                                {
                                    uc.Width += (newWidthOfEachSourate / nombreSouratePerLine);
                                }
                                else
                                {
                                    uc.Width = 200;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Changement d'outil lors du clique
        /// </summary>
        private void Border_Selected_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The middle button is accepted as well as the left one, and the event is passed on to
            // ConfigureNewTab.
            if (e.LeftButton == MouseButtonState.Pressed || e.MiddleButton == MouseButtonState.Pressed)
            {
                // Récupération du clique sur le Border
                Enum.TryParse((sender as Border).Tag.ToString(), out CurrentlySelectedTool);

                // Effet visuel de sélection
                SelectionEffectOnATool();

                ClosableTab Newtab = Helper.ConfigureNewTab(e, null);

                // Tools without a case here leave Newtab as ConfigureNewTab returned it.
                switch (CurrentlySelectedTool)
                {
                    case Tools.CORAN:
                        ConfigureTab("Coran", Newtab, new UserControl_Quran_Tab(null));
                        break;

                    case Tools.VERSET:
                        // Opens on the first verse of the first sourate, so Object.Coran must
                        // already be loaded.
                        ConfigureTab("Verset", Newtab, new UserControl_Verset_Tab(Object.Coran.Sourates[0], Object.Coran.Sourates[0].Versets[0]));
                        break;

                    case Tools.MOT:
                        ConfigureTab("Mot", Newtab, new UserControl_Mot_Tab(1, 1, 1, 0));
                        break;

                    // Each Load method reads its files only on first use, while the list is still
                    // null. Lemme loads Racine first and Étymon loads both, in that order.
                    case Tools.RACINE:
                        LoadRacine();
                        // The 1 marks the tool among the three arguments: first for Racine, second
                        // for Lemme, third for Étymon. The other two are -1.
                        ConfigureTab("Racine", Newtab, new UserControl_RLE_Tab(1, -1, -1));
                        break;

                    case Tools.LEMME:
                        LoadRacine();
                        LoadLemme();
                        ConfigureTab("Lemme", Newtab, new UserControl_RLE_Tab(-1, 1, -1));
                        break;

                    case Tools.ETYMON:
                        LoadRacine();
                        LoadLemme();
                        LoadEtymon();
                        ConfigureTab("Étymon", Newtab, new UserControl_RLE_Tab(-1, -1, 1));
                        break;

                    default:
                        break;
                }
            }
        }



        internal void LoadEtymon()
        {
            if (Object.Etymons == null)
                Object.Etymons = JsonConvert.DeserializeObject<List<EtymonCard>>(System.IO.File.ReadAllText(Window_Downloader.DATAFOLDER + "\\Etymon.json"));
        }

        internal void LoadLemme()
        {
            if (Object.Lemmes == null)
                Object.Lemmes = JsonConvert.DeserializeObject<List<LemmeCard>>(System.IO.File.ReadAllText(Window_Downloader.DATAFOLDER + "\\lemme.json"));

            if (Object.Repertoire_Lemmes == null)
                Object.Repertoire_Lemmes = JsonConvert.DeserializeObject<List<LemmeRepertoire>>(System.IO.File.ReadAllText(Window_Downloader.DATAFOLDER + "\\lemme_repertoire.json"));
        }

        internal void LoadRacine()
        {
            if (Object.Racines == null)
                Object.Racines = JsonConvert.DeserializeObject<List<RacineCard>>(System.IO.File.ReadAllText(Window_Downloader.DATAFOLDER + "\\racine.json"));
            if (Object.RacineOccurences == null)
                Object.RacineOccurences = JsonConvert.DeserializeObject<List<RacineOccurence>>(System.IO.File.ReadAllText(Window_Downloader.DATAFOLDER + "\\racine_occurence.json"));
            if (Object.Repertoire_Racines == null)
                Object.Repertoire_Racines = JsonConvert.DeserializeObject<List<RacineRepertoire>>(System.IO.File.ReadAllText(Window_Downloader.DATAFOLDER + "\\racine_repertoire.json"));
        }

        /// <summary>
        /// Permet d'appliquer un effet visuel de clique sur l'outil ainsi qu'à tout les autres outils
        /// </summary>
        internal void SelectionEffectOnATool()
        {
            foreach (UIElement uie in WrapPanel_Tools.Children)
            {
                if (uie is Border)
                {
                    // vérifie si l'outil concerné est différent de l'outil actuel
                    if ((uie as Border).Tag.ToString() != CurrentlySelectedTool.ToString())
                    {
                        (uie as Border).Background = (Brush)Object.Converter.ConvertFromString("#00000000");
                    }
                    else
                    {
                        (uie as Border).Background = (Brush)Object.Converter.ConvertFromString("#FFE8E7D2");
                    }
                }
            }
        }

        /// <summary>
        /// Un nouvel onglet a été sélectionner
        /// </summary>
        private void TabControl_MainSearch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // récupération de l'onglet sélectionner
                ClosableTab SelectedTab = (sender as TabControl).SelectedItem as ClosableTab;

                // Unknown tags leave CurrentlySelectedTool unchanged. When no tab is selected,
                // SelectedTab is null and the exception ends the handler without changing the
                // highlight.
                switch (SelectedTab.Tag.ToString())
                {
                    case "Coran":
                        CurrentlySelectedTool = Tools.CORAN;
                        break;

                    case "Verset":
                        CurrentlySelectedTool = Tools.VERSET;
                        break;

                    case "Mot":
                        CurrentlySelectedTool = Tools.MOT;
                        break;

                    case "Racine":
                        CurrentlySelectedTool = Tools.RACINE;
                        break;

                    case "Lemme":
                        CurrentlySelectedTool = Tools.LEMME;
                        break;

                    case "Mathématiques":
                        CurrentlySelectedTool = Tools.MATHEMATIQUES;
                        break;

                    case "Étymon":
                        CurrentlySelectedTool = Tools.ETYMON;
                        break;
                    case "Formes Grammaticale":
                        CurrentlySelectedTool = Tools.FORMESGRAMMATICALE;
                        break;

                    case "Thèmes Coranique":
                        CurrentlySelectedTool = Tools.THEMESCORANIQUE;
                        break;
                    case "Occurence":
                        CurrentlySelectedTool = Tools.OCCURENCE;
                        break;

                    default: break;
                }

                // selection sur l'outil
                SelectionEffectOnATool();
            }
            catch
            {
            }
        }


        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process p = new Process();

            try
            {
                // UseShellExecute must be true so the URI opens in the default handler rather than
                // being run as a file path.
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.FileName = e.Uri.ToString();
                p.Start();
            }
            catch { }
        }

        private void Image_Close_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The one close image hides all three panels at once.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Grid_information.Visibility = Visibility.Hidden;
                grid_settings.Visibility = Visibility.Hidden;
                Grid_version.Visibility = Visibility.Hidden;
            }
        }

        private void Image_Info_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Grid_information.Visibility = Visibility.Visible;
            }
        }

        private async void Border_DownloadNewVersion_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                int i = 0;

                // Affichage de la grid de téléchargement
                Grid_Downloading.Visibility = Visibility.Visible;

                // Téléchargement du setup de l'uninstaller
                WebClient wb = new WebClient();
                wb.Encoding = Encoding.UTF8;
                wb.DownloadProgressChanged += (d, n) =>
                {
                    // Changement de la valeur du ProgressBar
                    ProgressBar_Downloading.Value = n.ProgressPercentage;
                };
                // The same WebClient runs both downloads, so this handler fires twice, and i tells
                // them apart: 0 after setup.msi, 1 after uninstaller.msi.
                wb.DownloadFileCompleted += async (o, p) =>
                {
                    // Téléchargement échoué ou annulé : ni désinstallation ni mise à jour, le bouton réapparaît
                    if (p.Error != null || p.Cancelled)
                    {
                        Grid_Downloading.Visibility = Visibility.Hidden;
                        return;
                    }

                    // The second download needs linkToOldVersion, which Window_ContentRendered
                    // fills.
                    if (i == 0)
                    {
                        // téléchargement du setup
                        wb.DownloadFileAsync(new Uri(linkToOldVersion), Window_Downloader.DATAFOLDER + "\\versions\\uninstaller.msi");
                    }
                    else if (i == 1)
                    {
                        // Lancement de l'exe et ferme l'app
                        Process.Start(Window_Downloader.DATAFOLDER + "\\ConsoleApp_InstallateurMaj.exe");
                        // Closing raises Window_Closing, so UserData is still saved before the
                        // installer takes over.
                        Close();
                    }
                    i++;    
                };

                // DownloadFileAsync does not create missing folders. This call does nothing if the
                // folder already exists.
                Directory.CreateDirectory(Window_Downloader.DATAFOLDER + "\\versions");

                wb.DownloadFileAsync(new Uri(linkToNewVersion), Window_Downloader.DATAFOLDER + "\\versions\\setup.msi");
            }
        }

        private void Border_Tool_Settings_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // affichage de la grid settings
            grid_settings.Visibility = Visibility.Visible;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Sauvegarde des données de l'utilisateur
            System.IO.File.WriteAllText(Window_Downloader.DATAFOLDER + "\\UserData.json", JsonConvert.SerializeObject(UserData));
        }
    }
}
