using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Coran_seul
{
    /// <summary>
    /// Onglet de TabControl_MainSearch dont le header affiche un titre et une croix de fermeture
    /// </summary>
    public class ClosableTab : TabItem
    {
        private readonly TextBlock textBlock_Title = new TextBlock { VerticalAlignment = VerticalAlignment.Center };

        public ClosableTab()
        {
            TextBlock textBlock_Close = new TextBlock { Text = "✕", Margin = new Thickness(8, 0, 0, 0), Cursor = Cursors.Hand, VerticalAlignment = VerticalAlignment.Center };

            // retire l'onglet du TabControl
            textBlock_Close.MouseDown += (sender, e) =>
            {
                (Parent as TabControl)?.Items.Remove(this);
            };

            StackPanel header = new StackPanel { Orientation = Orientation.Horizontal };
            header.Children.Add(textBlock_Title);
            header.Children.Add(textBlock_Close);
            Header = header;
        }

        /// <summary>
        /// Texte affiché dans le header de l'onglet
        /// </summary>
        public string Title
        {
            get { return textBlock_Title.Text; }
            set { textBlock_Title.Text = value; }
        }
    }
}
