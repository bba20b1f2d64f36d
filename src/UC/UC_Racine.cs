namespace Coran_seul.UC
{
    public static class UC_Racine
    {
        /// <summary>
        /// Type de fiche affichée par UserControl_RLE_Tab
        /// </summary>
        public enum Type
        {
            Racine,
            Lemme,
            Etymon
        }
    }
}
