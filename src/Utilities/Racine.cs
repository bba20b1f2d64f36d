using System.Collections.Generic;

namespace Coran_seul.Utilities
{
    /// <summary>
    /// Fiche d'une racine (racine.json)
    /// </summary>
    public class RacineCard
    {
        public int Id { get; set; }
        public string Racine { get; set; }
        public string RacinePhonetic { get; set; }
        public string Definition { get; set; }
        // chaque entrée : [nom du dictionnaire, lien]
        public List<string[]> Dictionnaires { get; set; }
        public string SensLié { get; set; }
        // références "sourate:verset"
        public List<string> Occurences { get; set; }
    }

    /// <summary>
    /// Formes d'apparition d'une racine (racine_occurence.json)
    /// </summary>
    public class RacineOccurence
    {
        public int RacineId { get; set; }
        public List<int> MotsId { get; set; }
    }

    /// <summary>
    /// Racines classées par première lettre (racine_repertoire.json)
    /// </summary>
    public class RacineRepertoire
    {
        public char Lettre { get; set; }
        public List<int> RacineCards { get; set; }
    }

    /// <summary>
    /// Fiche lemme d'une racine, de même Id que la racine (lemme.json)
    /// </summary>
    public class LemmeCard
    {
        public int Id { get; set; }
        public List<Object.Lemme_> Lemmes { get; set; }
    }

    /// <summary>
    /// Répertoire des lemmes (lemme_repertoire.json)
    /// </summary>
    public class LemmeRepertoire
    {
    }

    /// <summary>
    /// Fiche étymon d'une racine (Etymon.json) : trois traitements, lettres 1 et 2, 2 et 3, 1 et 3
    /// </summary>
    public class EtymonCard
    {
        public int RacineId { get; set; }
        public List<Traitement> Traitements { get; set; }
    }

    public class Traitement
    {
        public List<Object.RacineDeType> RacineDeTypes { get; set; }
    }
}
