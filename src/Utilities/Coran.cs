/*
 * Object model of the Coran JSON data: surahs hold verses, and verses hold their words. Each
 * word's WordID points to a WordCard, which carries the word's analysis and its root by RacineId.
 */
using System.Collections.Generic;

namespace Coran_seul.Utilities
{
    /// <summary>
    /// Le Coran (Coran-seul.json)
    /// </summary>
    public class Coran
    {
        public List<Sourate> Sourates { get; set; }
    }

    public class Sourate
    {
        public string Nom_phonetique { get; set; }
        /// <summary>
        /// 1-based; UserControl_Verset_Tab reads surah n at Sourates[n - 1].
        /// </summary>
        public int Position { get; set; }
        public List<Verset> Versets { get; set; }
    }

    public class Verset
    {
        public int Position_ds_sourate { get; set; }
        public string Text_arabe { get; set; }
        public string Text { get; set; }
        public List<WordInVerse> WordInVerses { get; set; }
    }

    public class WordInVerse
    {
        public int WordID { get; set; }
        /// <summary>
        /// 1-based order of the word in its verse.
        /// </summary>
        public int PositionInVerse { get; set; }
        public string Arabic { get; set; }
        public string Translation { get; set; }
        public string Phonetic { get; set; }
    }

    /// <summary>
    /// Fiche d'un mot (Coran-seul-mots.json)
    /// </summary>
    public class WordCard
    {
        public int WordID { get; set; }
        public string Word { get; set; }
        /// <summary>
        /// The tests expect this text to contain "Radical :".
        /// </summary>
        public string PréfixeEtRadicalEtSuffixe { get; set; }
        public string Décomposition { get; set; }
        public string Prononciation { get; set; }
        public string Racine { get; set; }
        /// <summary>
        /// 0 when the word has no root; otherwise the Id of a RacineCard and of the LemmeCard with
        /// the same Id, whose LemmeArabic entries must include Lemme.
        /// </summary>
        public int RacineId { get; set; }
        public string Lemme { get; set; }
        public string PrincipesActifs { get; set; }
        public string DictionnaireRacineMot { get; set; }
        // chaque entrée : [nom du dictionnaire, lien]
        public List<string[]> DictionnairesExternes { get; set; }
        // références "sourate:verset"
        public List<string> Occurences { get; set; }
    }
}
