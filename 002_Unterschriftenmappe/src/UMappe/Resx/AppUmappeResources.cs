using UMappe.Resources.Strings;

namespace UMappe.Resx
{
    /// <summary>
    /// Texts of the FKP bank keys pages.
    /// </summary>
    public static class AppUmappeResources
    {
        public static string ButtonTextBack => AppResources.Back;
    }
}
