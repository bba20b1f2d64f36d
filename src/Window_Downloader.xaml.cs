using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;

namespace Coran_seul
{
    /// <summary>
    /// Logique d'interaction pour Window_Downloader.xaml
    /// </summary>
    public partial class Window_Downloader : Window
    {
        // Dossier des données du logiciel
        public static readonly string DATAFOLDER = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Coran-seul";

        // Dossier du serveur de ressources, celui du fichier version.csf
        public const string RESSOURCES = "https://updates.example/Coran-seul-logiciel/Resources/";

        // Fichiers attendus dans le dossier des données
        private static readonly string[] fichiers =
        {
            "Etymon.json", "Coran-seul-mots.json", "Coran-seul.json", "racine.json", "lemme.json",
            "forme_grammaticale.json", "theme_coranique.json", "racine_occurence.json", "racine_repertoire.json",
            "UserData.json", "lemme_repertoire.json", "ConsoleApp_InstallateurMaj.exe"
        };

        private Queue<string> manquants;
        private int nombreManquants;

        public Window_Downloader()
        {
            InitializeComponent();
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            Directory.CreateDirectory(DATAFOLDER);

            manquants = new Queue<string>(fichiers.Where(x => !File.Exists(DATAFOLDER + "\\" + x)));
            nombreManquants = manquants.Count;

            WebClient wb = new WebClient();
            wb.DownloadProgressChanged += (d, n) =>
            {
                // avancement total : fichiers déjà téléchargés plus la part du fichier en cours
                ProgressBar_Downloading.Value = (nombreManquants - manquants.Count - 1 + n.ProgressPercentage / 100.0) * 100 / nombreManquants;
            };
            wb.DownloadFileCompleted += (o, p) => DownloadNext(wb);

            DownloadNext(wb);
        }

        /// <summary>
        /// Télécharge le prochain fichier manquant, ferme la fenêtre quand tous sont là
        /// </summary>
        private void DownloadNext(WebClient wb)
        {
            if (manquants.Count == 0)
            {
                Close();
                return;
            }

            string fichier = manquants.Dequeue();
            TextBlock_Fichier.Text = "Téléchargement de " + fichier + " (" + (nombreManquants - manquants.Count) + "/" + nombreManquants + ")";
            wb.DownloadFileAsync(new Uri(RESSOURCES + fichier), DATAFOLDER + "\\" + fichier);
        }
    }
}
