using UMappe.Resources.Strings;

namespace UMappe.Localisation
{
    /// <summary>
    /// Texts of the import start page.
    /// </summary>
    public static class Startpage
    {
        // Back button title
        public static string BackButtonTitle => AppResources.Back;
    }
}
