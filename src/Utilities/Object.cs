using System.Collections.Generic;

namespace Coran_seul.Utilities
{
    /// <summary>
    /// Données chargées une seule fois depuis le dossier de données et partagées par tous les onglets
    /// </summary>
    public static partial class Object
    {
        #region Données

        public static Coran Coran { get; set; }
        public static List<WordCard> Mots { get; set; }
        public static List<RacineCard> Racines { get; set; }
        public static List<RacineOccurence> RacineOccurences { get; set; }
        public static List<RacineRepertoire> Repertoire_Racines { get; set; }
        public static List<LemmeCard> Lemmes { get; set; }
        public static List<LemmeRepertoire> Repertoire_Lemmes { get; set; }
        public static List<EtymonCard> Etymons { get; set; }

        #endregion

        #region Classes imbriquées

        /// <summary>
        /// Une lemme d'une fiche lemme (lemme.json)
        /// </summary>
        public class Lemme_
        {
            public string LemmeArabic { get; set; }
            // chaque entrée : [nom du dictionnaire, lien]
            public List<string[]> Dictionnaires { get; set; }
            public string Signification { get; set; }
            // chaque liste : le titre puis les références "sourate:verset"
            public List<List<string>> Apparition { get; set; }
        }

        /// <summary>
        /// Un type de racine d'un traitement d'étymon (Etymon.json)
        /// </summary>
        public class RacineDeType
        {
            public string Type { get; set; }
            public List<Etymon> Etymons { get; set; }
        }

        public class Etymon
        {
            public string MatriceDeBase { get; set; }
            public string Arabe { get; set; }
            public string Definition { get; set; }
        }

        #endregion
    }
}
