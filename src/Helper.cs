using System;
using System.Windows.Input;
using System.Windows.Media;

namespace Coran_seul
{
    public static class Helper
    {
        // Adresse de base des enregistrements mot à mot
        public const string AUDIO_MOTS = "https://audio.example/wbw/";

        // gardé en vie le temps de la lecture
        private static readonly MediaPlayer mediaPlayer = new MediaPlayer();

        /// <summary>
        /// Renvoie l'onglet où afficher le nouvel outil : le clic molette (ou aucun onglet sélectionné) ajoute l'onglet donné, un autre clic renvoie l'onglet sélectionné pour en remplacer le contenu
        /// </summary>
        /// <param name="e">clic qui ouvre l'onglet</param>
        /// <param name="tab">nouvel onglet, créé s'il est null</param>
        public static ClosableTab ConfigureNewTab(MouseButtonEventArgs e, ClosableTab tab)
        {
            MainWindow mainWindow = MainWindow._MainWindow;

            // effet visuel sur l'outil choisi par l'appelant
            mainWindow.SelectionEffectOnATool();

            if (e.MiddleButton == MouseButtonState.Pressed || mainWindow.TabControl_MainSearch.SelectedItem == null)
            {
                if (tab == null)
                    tab = new ClosableTab();

                mainWindow.TabControl_MainSearch.Items.Add(tab);
                mainWindow.TabControl_MainSearch.SelectedItem = tab;
                return tab;
            }

            return mainWindow.TabControl_MainSearch.SelectedItem as ClosableTab;
        }

        /// <summary>
        /// Joue la prononciation d'un mot (numéros à partir de 1)
        /// </summary>
        public static void PlayAudio(int sourate, int verset, int mot)
        {
            mediaPlayer.Open(new Uri(AUDIO_MOTS + sourate.ToString("000") + "_" + verset.ToString("000") + "_" + mot.ToString("000") + ".mp3"));
            mediaPlayer.Play();
        }
    }
}
