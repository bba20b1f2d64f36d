namespace Coran_seul.Utilities
{
    /// <summary>
    /// Outils de la barre, nommés comme le Tag de leur Border
    /// </summary>
    public enum Tools
    {
        CORAN,
        VERSET,
        MOT,
        RACINE,
        LEMME,
        ETYMON,
        MATHEMATIQUES,
        FORMESGRAMMATICALE,
        THEMESCORANIQUE,
        OCCURENCE
    }
}
