using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Coran_seul.Utilities;
using Object = Coran_seul.Utilities.Object;

namespace Coran_seul.UC
{
    /// <summary>
    /// Logique d'interaction pour UserControl_Quran_Tab.xaml
    /// </summary>
    public partial class UserControl_Quran_Tab : UserControl
    {
        /// <param name="occurences">null : toutes les sourates ; sinon les versets "sourate:verset" à afficher, dans cet ordre</param>
        public UserControl_Quran_Tab(List<string> occurences)
        {
            InitializeComponent();

            if (occurences == null)
            {
                #region Sourates

                foreach (Sourate sourate in Object.Coran.Sourates)
                {
                    WrapPanel_Sourates.Children.Add(new UserControl_Sourate(sourate));
                }

                #endregion
            }
            else
            {
                #region Versets recherchés

                // la position dans la liste alterne la couleur des versets
                int vInCustomSurah = 1;
                foreach (string occurence in occurences)
                {
                    StackPanel_Versets.Children.Add(new UserControl_VerseInSurah(Convert.ToInt32(occurence.Split(':')[0]), Convert.ToInt32(occurence.Split(':')[1]), vInCustomSurah));
                    vInCustomSurah++;
                }

                #endregion
            }
        }
    }
}
