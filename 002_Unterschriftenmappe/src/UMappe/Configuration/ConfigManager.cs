/*
 * Derives the app's runtime configuration from the installed app identifier. Environment maps that
 * identifier to Development, QualityAssurance or Production, and IsNeutralVersion splits neutral
 * builds from branded ones. Most other properties switch on these two values to pick a base URL, a
 * notification hub setting, a certificate name or a product id. The service base URLs pass through
 * ServerUrl, so setting UMAPPE_SERVER_URL redirects them to another host while keeping path and
 * query. Device and version data come from the injected IAppInfos, the FKP base URL comes from
 * secure storage, and language, license and push values come from the static Settings.
 */
using PlatformSpecific.Configuration;
using System;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Services.Security.SecureVaultStorage;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace UMappe.Configuration
{
    public class ConfigManager : IConfigManager
    {
        /// <summary>
        /// Supplies identifier, version, build number, device id, screen size, user agent and
        /// runtime platform; the properties below query it again on every access instead of
        /// caching.
        /// </summary>
        private readonly IAppInfos appInfos;
        /// <summary>
        /// Backing field for IsInForeground; it starts as false, and nothing in this class writes
        /// it except that property's setter.
        /// </summary>
        private bool isInForeground;
        /// <summary>
        /// Read only by FKPBaseUrl.
        /// </summary>
        private readonly IUMappeSecureStorage secureStorage;

        /// <summary>
        /// Stores both dependencies without null checks, so a null argument surfaces only when a
        /// property that uses it is read.
        /// </summary>
        public ConfigManager(IAppInfos appInfos, IUMappeSecureStorage secureStorage)
        {
            this.appInfos = appInfos;
            this.secureStorage = secureStorage;
        }

        public SupportedEnvironments Environment
        {
            get
            {
                // The match is exact and case-sensitive against the listed identifiers. Any
                // identifier not listed falls to Production, so only these strings can select
                // Development or QualityAssurance.
                switch (AppIdentifier)
                {
                    // The three branded identifiers have one spelling per environment, while the
                    // neutral identifiers below also accept .ios and .android suffixes.
                    case "Orange.Mappe.de.dev":
                        return SupportedEnvironments.Development;
                    case "Orange.Mappe.de.uat":
                        return SupportedEnvironments.QualityAssurance;
                    case "Orange.Mappe.de":
                        return SupportedEnvironments.Production;
                    case "Velroveldigitalesmappe.dev":
                    case "Velroveldigitalesmappe.dev.ios":
                    case "Velroveldigitalesmappe.dev.android":
                        return SupportedEnvironments.Development;
                    case "Velroveldigitalesmappe.uat":
                    case "Velroveldigitalesmappe.uat.ios":
                    case "Velroveldigitalesmappe.uat.android":
                        return SupportedEnvironments.QualityAssurance;
                    case "Velroveldigitalesmappe":
                    case "Velroveldigitalesmappe.ios":
                    case "Velroveldigitalesmappe.android":
                        return SupportedEnvironments.Production;
                    default:
                        return SupportedEnvironments.Production;
                }
            }
        }
        public string AppIdentifier => appInfos.Identifier;

        /// <summary>
        /// Ist UMAPPE_SERVER_URL gesetzt, ersetzt sie den Host der URL eines Servers (in jeder Umgebung); sonst bleibt die URL unverändert.
        /// </summary>
        internal static string ServerUrl(string url)
        {
            // Read on every call, so a change to the variable at runtime affects the next URL
            // built.
            var server = System.Environment.GetEnvironmentVariable("UMAPPE_SERVER_URL");
            return string.IsNullOrEmpty(server) ? url : server.TrimEnd('/') + new Uri(url).PathAndQuery;
        }

        /// <summary>
        /// Ordinal, case-sensitive substring test, so the neutral identifier and each of its
        /// suffixed variants count as neutral, and every other identifier counts as branded.
        /// </summary>
        public bool IsNeutralVersion => AppIdentifier.Contains("Velroveldigitalesmappe");

        public string IOSAppSecret
        {
            get
            {
              // Each of the three enum values returns inside the switch. Because Environment
              // yields only these three, the fallback after the switch is not reached.
              switch (Environment)
              {
                    case SupportedEnvironments.Development:
                    return IsNeutralVersion ? "IOS_APP_SECRET_NEUTRAL_DEV" : "IOS_APP_SECRET_BRANDED_DEV";
                    case SupportedEnvironments.QualityAssurance:
                    return IsNeutralVersion ? "IOS_APP_SECRET_NEUTRAL_UAT" : "IOS_APP_SECRET_BRANDED_UAT";
                    case SupportedEnvironments.Production:
                    return IsNeutralVersion ? "IOS_APP_SECRET_NEUTRAL_PROD" : "IOS_APP_SECRET_BRANDED_PROD";
              }
              return IsNeutralVersion ? "IOS_APP_SECRET_NEUTRAL_DEV" : "IOS_APP_SECRET_BRANDED_DEV";
            }
        }

        public string AndroidAppSecret
        {
            get
            {
                // Same selection as IOSAppSecret: environment first, then neutral versus branded.
                switch (Environment)
                {
                    case SupportedEnvironments.Development:
                        return IsNeutralVersion ? "ANDROID_APP_SECRET_NEUTRAL_DEV" : "ANDROID_APP_SECRET_BRANDED_DEV";
                    case SupportedEnvironments.QualityAssurance:
                        return IsNeutralVersion ? "ANDROID_APP_SECRET_NEUTRAL_UAT" : "ANDROID_APP_SECRET_BRANDED_UAT";
                    case SupportedEnvironments.Production:
                        return IsNeutralVersion ? "ANDROID_APP_SECRET_NEUTRAL_PROD" : "ANDROID_APP_SECRET_BRANDED_PROD";
                }
                return IsNeutralVersion ? "ANDROID_APP_SECRET_NEUTRAL_DEV" : "ANDROID_APP_SECRET_BRANDED_DEV";
            }
        }

        /// <summary>
        /// Reads the Xamarin.Forms Device directly, whereas FKPOSId takes the platform from
        /// appInfos.
        /// </summary>
        public bool AndroidDevice => Device.RuntimePlatform == Device.Android;

        public bool IOSDevice => Device.RuntimePlatform == Device.iOS;

        public string DeviceID => appInfos.DeviceID;

        public string UserAgent => appInfos.GetUserAgent();

        /// <summary>
        /// The environment-specific host is chosen first, then ServerUrl may replace the host.
        /// </summary>
        public string ChannelBaseUrl => ServerUrl(ChannelUrl);

        private string ChannelUrl
        {
            get
            {
                // The default branch returns the dev host, but Environment never yields a value
                // outside the three cases.
                switch (Environment)
                {
                    case SupportedEnvironments.Development:
                        return "https://messenger.dev.signing-app.example";
                    case SupportedEnvironments.QualityAssurance:
                        return "https://messenger.uat.signing-app.example";
                    case SupportedEnvironments.Production:
                        return "https://data.signing-app.example";
                    default:
                        return "https://messenger.dev.signing-app.example";
                }
            }
        }

        /// <summary>
        /// The same URL is used in every environment; it still passes through ServerUrl, so the
        /// override applies here too.
        /// </summary>
        public string SFMMobiBaseUrl => ServerUrl("https://mobile.bank-portal.example");

        /// <summary>
        /// Built the same way as ChannelBaseUrl, from the environment-specific host below.
        /// </summary>
        public string KillswitchBaseUrl => ServerUrl(KillswitchUrl);

        private string KillswitchUrl
        {
            get
            {
                switch (Environment)
                {
                    case SupportedEnvironments.Development:
                        return "https://killswitch.dev.signing-app.example";
                    case SupportedEnvironments.QualityAssurance:
                        return "https://killswitch.uat.signing-app.example";
                    case SupportedEnvironments.Production:
                        return "https://killswitch.signing-app.example";
                    default:
                        return "https://killswitch.dev.signing-app.example";
                }
            }
        }

        /// <summary>
        /// Same environment switch and ServerUrl override as the other service base URLs.
        /// </summary>
        public string LMSBaseUrl => ServerUrl(LMSUrl);

        private string LMSUrl
        {
            get
            {
                switch (Environment)
                {
                    case SupportedEnvironments.Development:
                        return "https://lms.dev.signing-app.example";
                    case SupportedEnvironments.QualityAssurance:
                        return "https://lms.uat.signing-app.example";
                    case SupportedEnvironments.Production:
                        return "https://lms.signing-app.example";
                    default:
                        return "https://lms.dev.signing-app.example";
                }
            }
        }

        /// <summary>
        /// Points at a separate statistics host family, chosen per environment like the other base
        /// URLs.
        /// </summary>
        public string StatisticsBaseUrl => ServerUrl(StatisticsUrl);

        private string StatisticsUrl
        {
            get
            {
                switch (Environment)
                {
                    case SupportedEnvironments.Development:
                        return "https://mobile.dev.stats-provider.example";
                    case SupportedEnvironments.QualityAssurance:
                        return "https://mobile.uat.stats-provider.example";
                    case SupportedEnvironments.Production:
                        return "https://mobile.stats-provider.example";
                    default:
                        return "https://mobile.dev.stats-provider.example";
                }
            }
        }

        /// <summary>
        /// Gives 1002 for neutral builds and 1001 for branded ones.
        /// </summary>
        public int ProductId => IsNeutralVersion ? 1002 : 1001;

        /// <summary>
        /// Uses the first two characters of Settings.Language, so "de-DE" gives .../de. A language
        /// string shorter than two characters makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public string PrivacyUrl => IOSDevice ? "https://www.signing-app.example/" + Settings.Language.Substring(0, 2) : "https://www.signing-app.example/" + Settings.Language.Substring(0, 2);

        public string LicenseStatementUrl => IOSDevice ? "https://www.signing-app.example/lizenz/" : "https://www.signing-app.example/lizenz/";

        /// <summary>
        /// Example: on iOS with language "en-US" and version "2.4.1", the URL ends in
        /// /store/app/ios/en/version.php?id=2_4_1. On other platforms the ios path segment is left
        /// out, and in both cases the dots of the version become underscores.
        /// </summary>
        public string ReleaseNotesUrl => IOSDevice ? "https://id.signing-app.example/store/app/ios/" + Settings.Language.Substring(0, 2) + "/version.php?id=" + VersionNumber.Replace('.', '_') : "https://id.signing-app.example/store/app/" + Settings.Language.Substring(0, 2) + "/version.php?id=" + VersionNumber.Replace('.', '_');

        public string VersionNumber => appInfos.Version;

        /// <summary>
        /// A plain flag with no locking or change notification; readers see whatever the last
        /// setter wrote.
        /// </summary>
        public bool IsInForeground { get => isInForeground; set => isInForeground = value; }

        public string BuildNumber => appInfos.BuildNumber;

        public double DisplayScreenWidth => appInfos.ScreenWidth;

        public double DisplayScreenHeight => appInfos.ScreenHeight;

        /// <summary>
        /// Fixed at 10 for every environment and build variant.
        /// </summary>
        public int TrialLicenseDays => 10;

        public string NotificationHubConnectionString
        {
            get
            {
                string uploadAction;
                // QualityAssurance and Production share the production hub, and only Development
                // gets its own. The empty-string default is not reached, because Environment
                // returns only the three enum values.
                switch (Environment)
                {
                    case SupportedEnvironments.QualityAssurance:
                    case SupportedEnvironments.Production:
                        uploadAction = IsNeutralVersion ? "Endpoint=sb://notifications-neutral-prod.example/;SharedAccessKeyName=CoreUploadAccess;SharedAccessKey=YOUR_SHARED_ACCESS_KEY;EntityPath=nh-smartnotification-neutral-prod" :
                                                                   "Endpoint=sb://notifications-branded-prod.example/;SharedAccessKeyName=CoreUploadAccess;SharedAccessKey=YOUR_SHARED_ACCESS_KEY;EntityPath=nh-smartnotification-orange-prod";
                        break;
                    case SupportedEnvironments.Development:
                        uploadAction = IsNeutralVersion ? "Endpoint=sb://notifications-neutral-dev.example/;SharedAccessKeyName=CoreUploadAccess;SharedAccessKey=YOUR_SHARED_ACCESS_KEY;EntityPath=nh-smartnotification-neutral-dev" :
                                                             "Endpoint=sb://notifications-branded-dev.example/;SharedAccessKeyName=CoreUploadAccess;SharedAccessKey=YOUR_SHARED_ACCESS_KEY;EntityPath=nh-smartnotification-orange-dev";
                        break;
                    default:
                        uploadAction = string.Empty;
                        break;
                }

                return uploadAction;
            }
        }

        public string NotificationHubName
        {
            get
            {
                string uploadAction;
                // The name here matches the EntityPath in NotificationHubConnectionString for the
                // same environment and variant, so the two properties must change together.
                switch (Environment)
                {
                    case SupportedEnvironments.QualityAssurance:
                    case SupportedEnvironments.Production:
                        uploadAction = IsNeutralVersion ? "nh-smartnotification-neutral-prod" : "nh-smartnotification-orange-prod";
                        break;
                    case SupportedEnvironments.Development:
                        uploadAction = IsNeutralVersion ? "nh-smartnotification-neutral-dev" : "nh-smartnotification-orange-dev";
                        break;
                    default:
                        uploadAction = string.Empty;
                        break;
                }

                return uploadAction;
            }
        }

        public string FKPBaseUrl
        {
            get
            {
                // Loaded from secure storage on each read, not built in code. Unlike the other
                // base URLs, it does not pass through ServerUrl.
                var baseUrl = secureStorage.LoadFKPUrl();

                if (!baseUrl.EndsWith("/"))
                {
                    baseUrl = baseUrl + "/";
                }

                return baseUrl;
            }
        }

        /// <summary>
        /// Every environment resolves to the same initialization host, and it can still be
        /// overridden through ServerUrl.
        /// </summary>
        public string FKPUrlAbfragenBaseUrl => ServerUrl(FKPUrlAbfragenUrl);

        private string FKPUrlAbfragenUrl
        {
            get
            {
                switch (Environment)
                {
                    case SupportedEnvironments.QualityAssurance:
                    case SupportedEnvironments.Production:
                    case SupportedEnvironments.Development:
                        return "https://initialization.signing-app.example/";
                    default:
                        return "https://initialization.signing-app.example/";
                }
            }
        }

        /// <summary>
        /// Product id and version are constants, independent of environment and build variant.
        /// </summary>
        public string FKPProductId => "eAuth";

        public string FKPProductVersion => "1.2.2";

        public string FKPClientCertPfx
        {
            get
            {
                // Every environment returns the same certificate file name.
                switch (Environment)
                {
                    case SupportedEnvironments.QualityAssurance:
                    case SupportedEnvironments.Production:
                    case SupportedEnvironments.Development:
                        return "eAC2ClientCertProdSigned.pfx";
                    default:
                        return "eAC2ClientCertProdSigned.pfx";
                }
            }
        }

        public string FKPClientCertPfxPassword
        {
            get
            {
                switch (Environment)
                {
                    case SupportedEnvironments.QualityAssurance:
                    case SupportedEnvironments.Production:
                    case SupportedEnvironments.Development:
                        return "CLIENT_CERT_PASSWORD_PLACEHOLDER";
                    default:
                        return "CLIENT_CERT_PASSWORD_PLACEHOLDER";
                }
            }
        }

        public string FKPOSId
        {
            get
            {
                // Any platform other than iOS, including an unrecognised one, is treated as
                // Android.
                var iOS = appInfos.RuntimePlatform == Device.iOS;
                var platform = iOS ? "iOS" : "Android";

                var osid = "eAC2." + platform;

                // Every environment appends ".aab", so only platform and variant change the
                // result. For example, a neutral iOS build gives eAC2.iOS.aab.NB and a branded
                // Android build gives eAC2.Android.aab.OB.
                switch (Environment)
                {
                    case SupportedEnvironments.QualityAssurance:
                    case SupportedEnvironments.Production:
                    case SupportedEnvironments.Development:
                        osid += ".aab";
                        break;
                    default:
                        osid += ".aab";
                        break;
                }

                if (IsNeutralVersion)
                {
                    osid += ".NB";
                }
                else
                {
                    osid += ".OB";
                }
                return osid;
            }
        }
        /// <summary>
        /// License and the push setting are read from the static Settings on each access, not from
        /// the injected dependencies.
        /// </summary>
        public License License => Settings.License;
        public bool UsePushMessages => Settings.UsePushMessages;
    }
}
