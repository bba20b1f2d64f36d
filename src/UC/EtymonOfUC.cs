namespace Coran_seul.UC
{
    /// <summary>
    /// Ligne de la liste des étymons de UserControl_RacineDeType
    /// </summary>
    public class EtymonOfUC
    {
        public string Arabic { get; set; }
        public string Def { get; set; }
        public string Matrice { get; set; }
    }
}
