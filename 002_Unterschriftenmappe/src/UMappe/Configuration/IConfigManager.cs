using PlatformSpecific.Configuration;
using UMappe.Entities;

namespace UMappe.Configuration
{
    /// <summary>
    /// Configuration of the app: environment, server addresses, product data and device data.
    /// </summary>
    public interface IConfigManager
    {
        SupportedEnvironments Environment { get; }
        bool IsNeutralVersion { get; }
        string IOSAppSecret { get; }
        string AndroidAppSecret { get; }
        bool AndroidDevice { get; }
        bool IOSDevice { get; }
        string DeviceID { get; }
        string UserAgent { get; }
        string ChannelBaseUrl { get; }
        string SFMMobiBaseUrl { get; }
        string KillswitchBaseUrl { get; }
        string LMSBaseUrl { get; }
        string StatisticsBaseUrl { get; }
        int ProductId { get; }
        string PrivacyUrl { get; }
        string LicenseStatementUrl { get; }
        string ReleaseNotesUrl { get; }
        string VersionNumber { get; }
        bool IsInForeground { get; set; }
        string BuildNumber { get; }
        double DisplayScreenWidth { get; }
        double DisplayScreenHeight { get; }
        int TrialLicenseDays { get; }
        string NotificationHubConnectionString { get; }
        string NotificationHubName { get; }
        string FKPBaseUrl { get; }
        string FKPUrlAbfragenBaseUrl { get; }
        string FKPProductId { get; }
        string FKPProductVersion { get; }
        string FKPClientCertPfx { get; }
        string FKPClientCertPfxPassword { get; }
        License License { get; }
        bool UsePushMessages { get; }
    }
}
