namespace UMappe.Entities
{
    /// <summary>
    /// Values of <see cref="License.Type"/> as the licence pages read them
    /// (0 no licence/trial, 2 full licence of a bank, 3 institute code, 5 subscription bought in the store: the page shows
    /// until when it is valid).
    /// </summary>
    public static class LicenseType
    {
        public const int Trial = 0;
        public const int Bank = 2;
        public const int Institute = 3;
        public const int Purchased = Premium;
        public const int Premium = 5;
    }
}
