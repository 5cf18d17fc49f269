namespace PlatformSpecific.Configuration
{
    /// <summary>
    /// Environments the application can be run against.
    /// </summary>
    public enum SupportedEnvironments
    {
        Production = 0,
        QualityAssurance = 1,
        Development = 2,
        LocalDevelopment = 3
    }
}
