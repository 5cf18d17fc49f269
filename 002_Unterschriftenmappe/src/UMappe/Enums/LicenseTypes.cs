namespace UMappe.Enums
{
    /// <summary>
    /// Licence types the LMS answer is mapped to.
    /// </summary>
    public enum LicenseTypes
    {
        Privileged = 0,
        Full = 2,
        NMPaid = 3,
        Trial = 5
    }
}
