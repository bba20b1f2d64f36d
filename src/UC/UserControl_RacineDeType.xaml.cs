/*
 * Shows a root type's label, with a toggle that reveals or hides its etymons. The list shown is
 * rebuilt from the stored RacineDeType on every click.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;

namespace Coran_seul.UC
{
    /// <summary>
    /// Logique d'interaction pour UserControl_RacineDeType.xaml
    /// </summary>
    public partial class UserControl_RacineDeType : UserControl
    {
        public UserControl_RacineDeType(Utilities.Object.RacineDeType racineDeType)
        {
            InitializeComponent();
            Run_racineDeType.Text = racineDeType.Type;
            RacineDeType = racineDeType;
        }

        public Utilities.Object.RacineDeType RacineDeType { get; }

        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The toggle state is read from the clicked text itself: if it contains "afficher",
            // that word becomes "cacher" and the list is shown; otherwise the swap goes back and
            // the list collapses. Text holding neither word falls into the hide branch.
            if ((sender as TextBlock).Text.Contains("afficher"))
            {
                (sender as TextBlock).Text = (sender as TextBlock).Text.Replace("afficher", "cacher");
                ItemControl_Etymons.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                (sender as TextBlock).Text = (sender as TextBlock).Text.Replace("cacher", "afficher");
                ItemControl_Etymons.Visibility = System.Windows.Visibility.Collapsed;
            }

            // The list is rebuilt and rebound on every click, including clicks that hide it.
            List<EtymonOfUC> listOfEtymon = new List<EtymonOfUC>();
            if (RacineDeType.Etymons.Count > 0)
            {
                foreach (var etymon in RacineDeType.Etymons)
                {
                    // Only etymons with a non-empty MatriceDeBase are kept. For example, with
                    // three etymons and one empty matrix, two items are bound.
                    if (!string.IsNullOrEmpty(etymon.MatriceDeBase))
                    {
                        listOfEtymon.Add(new EtymonOfUC
                        {
                            Arabic = etymon.Arabe,
                            Def = etymon.Definition,
                            Matrice = etymon.MatriceDeBase
                        });
                    }

                }
            }
            ItemControl_Etymons.ItemsSource = listOfEtymon;
        }
    }
}
