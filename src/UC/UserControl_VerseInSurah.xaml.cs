/*
 * Builds one verse row: the verse number, then each word as a stacked pair of Arabic text over its
 * translation, taken from the shared Object.Coran data. Each Arabic word keeps its word ID and
 * position in its Tag. Clicks on a word read that Tag back to open a word tab or play audio. A
 * click on the number opens a verse tab. Sourate and Verset are stored at the end of the
 * constructor for the handlers to use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using Newtonsoft.Json;
using Coran_seul.Utilities;
using Object = Coran_seul.Utilities.Object;

namespace Coran_seul.UC
{
    /// <summary>
    /// Logique d'interaction pour UserControl_VerseInSurah.xaml
    /// </summary>
    public partial class UserControl_VerseInSurah : UserControl
    {
        /// <summary>
        /// Sourate and Verset are 1-based, so every lookup into Sourates and Versets subtracts 1.
        /// </summary>
        public int Sourate { get; }
        public int Verset { get; }
        public UserControl_VerseInSurah(int sourate, int verset, int vInCustomSurah = 0)
        {
            InitializeComponent();

            // Rows alternate shading. With vInCustomSurah at 0 the verse number's parity decides;
            // otherwise the row's position in the custom list does, so vInCustomSurah 2 shades
            // verse 7.
            if (vInCustomSurah == 0)
            {
                if (verset % 2 == 0) { Border_Verse.Background = (Brush)Object.Converter.ConvertFromString("#7FFFFBCE"); }
            }
            else
            {
                if (vInCustomSurah % 2 == 0) { Border_Verse.Background = (Brush)Object.Converter.ConvertFromString("#7FFFFBCE"); }
            }


            Label_VersetNum.Content = verset.ToString() + ". ";

            foreach (WordInVerse wordInVerse in Object.Coran.Sourates[sourate - 1].Versets[verset - 1].WordInVerses)
            {
                StackPanel sp_word = new StackPanel();

                // The Tag packs "WordID,PositionInVerse". For example "15,3" splits into the word
                // ID 15 at index 0 and the position 3 at index 1, which the mouse handler parses
                // back.
                TextBlock textBlock_arabic = new TextBlock() { Tag = wordInVerse.WordID.ToString() + "," + wordInVerse.PositionInVerse.ToString(), Text = wordInVerse.Arabic, FontSize = 20, HorizontalAlignment = HorizontalAlignment.Center, FontFamily= Label_VersetNum.FontFamily, Cursor = Cursors.Hand };

                textBlock_arabic.MouseDown += textBlock_arabic_MouseDown;
                // The underline on hover is cleared again on leave, so only the hovered word stays
                // underlined.
                textBlock_arabic.MouseEnter += (object sender, MouseEventArgs e) => { (sender as TextBlock).TextDecorations = TextDecorations.Underline; };
                textBlock_arabic.MouseLeave += (object sender, MouseEventArgs e) => { (sender as TextBlock).TextDecorations = null; };

                sp_word.Children.Add(textBlock_arabic);

                TextBlock textBlock_translation = new TextBlock() { Text = wordInVerse.Translation, FontSize = 20, FlowDirection = FlowDirection.LeftToRight, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };

                sp_word.Margin = new Thickness(5, 0, 5, 0);
                sp_word.Children.Add(textBlock_translation);

                WrapPanel_Mots.Children.Add(sp_word);
            }

            // Only verses 9:128 and 9:129 get an extra label holding the full Arabic text, a
            // newline, then the translation.
            if (sourate == 9)
            {
                if (verset == 128 | verset == 129)
                {
                    Label label_translation = new Label() { Content = Object.Coran.Sourates[sourate - 1].Versets[verset - 1].Text_arabe + "\n" + Object.Coran.Sourates[sourate - 1].Versets[verset - 1].Text, FontSize = 16 };
                    WrapPanel_Mots.Children.Add(label_translation);
                }
            }

            Sourate = sourate;
            Verset = verset;
        }

        #region Evenements
        private void textBlock_arabic_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A left or middle press opens a word tab; a right press plays audio instead.
            if (e.LeftButton == MouseButtonState.Pressed | e.MiddleButton == MouseButtonState.Pressed)
            {
                // The word list is read from the JSON file on the first click only. It is then
                // kept in the shared Object.Mots for every later click from any verse row.
                if (Object.Mots == null) { Object.Mots = JsonConvert.DeserializeObject<List<WordCard>>(System.IO.File.ReadAllText(Window_Downloader.DATAFOLDER + @"\Coran-seul-mots.json")); }

                ClosableTab wordTab = new ClosableTab();

                MainWindow._MainWindow.CurrentlySelectedTool = Tools.MOT;

                wordTab = Helper.ConfigureNewTab(e, wordTab);
                // The title uses the first WordCard whose WordID matches the ID stored in the Tag.
                wordTab.Title = "Mot - " + Object.Mots.FirstOrDefault(x => x.WordID == Convert.ToInt32((sender as TextBlock).Tag.ToString().Split(',')[0])).Word;

                wordTab.Content = new UserControl_Mot_Tab(Sourate, Verset, Convert.ToInt32((sender as TextBlock).Tag.ToString().Split(',')[1]), 0);

                wordTab.Tag = "Mot";
            }
            else if (e.RightButton == MouseButtonState.Pressed)
            {
                // Audio is chosen by surah, verse and the word's position in the verse, not by its
                // word ID.
                Helper.PlayAudio(Sourate, Verset, Convert.ToInt32((sender as TextBlock).Tag.ToString().Split(',')[1]));
            }
        }
        /// <summary>
        /// Only left or middle presses open a verse tab here; a right press does nothing.
        /// </summary>
        private void Label_VersetNum_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Nouvel onglet
            if (e.LeftButton == MouseButtonState.Pressed | e.MiddleButton == MouseButtonState.Pressed)
            {
                ClosableTab verseTab = new ClosableTab();

                MainWindow._MainWindow.CurrentlySelectedTool = Tools.VERSET;

                verseTab = Helper.ConfigureNewTab(e, verseTab);
                verseTab.Title = "Verset - " + Sourate.ToString() + ":" + Verset.ToString();
                
                verseTab.Content = new UserControl_Verset_Tab(Object.Coran.Sourates[Sourate - 1], Object.Coran.Sourates[Sourate - 1].Versets[Verset - 1]);

                verseTab.Tag = "Verset";
            }
        }
        #endregion

    }
}
