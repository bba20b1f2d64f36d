namespace Coran_seul.Utilities
{
    /// <summary>
    /// Données de l'utilisateur (UserData.json), lues au démarrage et sauvegardées à la fermeture
    /// </summary>
    public class UserData
    {
    }
}
