using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Web;
using Prism.Ioc;
using UMappe.Diagnostics;
using UMappe.Configuration;
using PlatformSpecific.Configuration;

namespace UMappe.Helpers
{
    /// <summary>
    /// class to realize usage tracking with Matomo on UMappe
    /// </summary>
    public static class MatomoTracker
    {
        #region URL Parameter

        /// <summary>
        /// constant Matomo tracking URL
        /// </summary>
        private const string MatomoTrackingURL = "https://appstats.example:9013/piwik.php?rec=1";

        #endregion

        /// <summary>
        /// page currently visited in the app
        /// </summary>
        public static string CurrentVisitedPage;

        /// <summary>
        /// HttpClient to send the Matomo request with
        /// </summary>
        private static readonly System.Net.Http.HttpClient tracker = new System.Net.Http.HttpClient();

        /// <summary>
        /// visits the page of the main screen / start screen
        /// </summary>
        /// <returns>task eligible for waiting with "await"</returns>
        public static async Task TrackVisitAsync()
        {
            try
            {
                if (Settings.IsImproveAppEnabled)
                {
                    var configManager = Prism.PrismApplicationBase.Current.Container.Resolve<IConfigManager>();

                    // set version, if environment is real and bank is neutral, because version should be installed for monitoring better
                    int umappeVersion = 7;
                    if (configManager.Environment == SupportedEnvironments.Production)
                        umappeVersion = 8;
                    if (configManager.IsNeutralVersion)
                        umappeVersion += 2;

                    string userAgent = await Device.InvokeOnMainThreadAsync(() => configManager.UserAgent);

                    #region since v1
                    tracker.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.ASCII.GetBytes("TRACKING_USER:TRACKING_PASSWORD")));
                    string encodedDeviceID = HttpUtility.UrlEncode(configManager.DeviceID);
                    string sha1VisitorID = ToHexString(System.Security.Cryptography.SHA1.Create().ComputeHash(new UTF8Encoding().GetBytes(encodedDeviceID))).Substring(0, 16);
                    #endregion

                    string displayScreenSize = await GetDisplayScreenSizeAsync(configManager);

                    // call the tracking URL
                    string trackerUrl = $"{ConfigManager.ServerUrl(MatomoTrackingURL)}&_id={sha1VisitorID}&h={DateTime.Now.Hour}&vc={umappeVersion}&ua={userAgent}&action_name={HttpUtility.UrlEncode("index")}{displayScreenSize}" +
                        BuildCustomValues(configManager) +
                        $"&url={HttpUtility.UrlEncode("index")}";
                    await tracker.GetStringAsync(trackerUrl);
                }
            }
            catch (System.Net.Http.HttpRequestException httpRequestEx)
            {
                Trace.TraceInformation("Matomo", new Dictionary<string, string> { { "Message", httpRequestEx.Message }, { "Source", httpRequestEx.Source }, { "StackTrace", httpRequestEx.StackTrace } });
            }
            catch (Exception ex)
            {
                Trace.TraceError("Matomo", ex, CustomExceptionTypes.MATOMO_ERROR, null);
            }
        }

        /// <summary>
        /// reads language and display size on the main thread
        /// </summary>
        /// <param name="configManager">configuration manager of the app</param>
        /// <returns>screen resolution parameter of the tracking URL</returns>
        private static Task<string> GetDisplayScreenSizeAsync(IConfigManager configManager)
        {
            return Device.InvokeOnMainThreadAsync(() => $"&sr={Settings.Language}:{configManager.DisplayScreenWidth}x{configManager.DisplayScreenHeight}");
        }

        private static string ToHexString(IEnumerable<byte> input)
        {
            var sb = new StringBuilder();
            if (input == null)
                return sb.ToString();

            // convert byte array to hex string
            foreach (byte b in input)
            {
                string hex = b.ToString("x2");
                sb.Append(hex);
            }
            return sb.ToString();
        }

        /// <summary>
        /// build the custom variables from app and license
        /// </summary>
        private static string BuildCustomValues(IConfigManager confMgr)
        {
            int? lcnsTyp = (int?)Settings.License?.Type;
            return string.Format("&cvar={{\"1\":[\"app version\",\"{0}\"],\"2\":[\"installation date\",\"{1}\"],\"3\":[\"first license date\",\"{2}\"],\"4\":[\"bank code\",\"{3}\"],\"5\":[\"license type\",\"{4}\"]}}",
                confMgr.VersionNumber, Settings.InstallationDate, Settings.FirstLicenseDate, Settings.BrandingBLZ, lcnsTyp);
        }

        /// <summary>
        /// visits a page in the UMappe app
        /// </summary>
        /// <param name="page">page name of the current page</param>
        /// <returns>task eligible for waiting with "await"</returns>
        public static async Task TrackPageViewAsync(string page)
        {
            CurrentVisitedPage = page;
            var trackingUrl = string.Empty;
            try
            {
                if (Settings.IsImproveAppEnabled)
                {
                    var configManager = Prism.PrismApplicationBase.Current.Container.Resolve<IConfigManager>();

                    // set version, if environment is real and bank is neutral, because version should be installed for monitoring better
                    int umappeVersion = 7;
                    if (configManager.Environment == SupportedEnvironments.Production)
                        umappeVersion = 8;
                    if (configManager.IsNeutralVersion)
                        umappeVersion += 2;

                    string userAgent = await Device.InvokeOnMainThreadAsync(() => configManager.UserAgent);

                    #region since v1
                    tracker.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.ASCII.GetBytes("TRACKING_USER:TRACKING_PASSWORD")));
                    string encodedDeviceID = HttpUtility.UrlEncode(configManager.DeviceID);
                    string sha1VisitorID = ToHexString(System.Security.Cryptography.SHA1.Create().ComputeHash(new UTF8Encoding().GetBytes(encodedDeviceID))).Substring(0, 16);
                    #endregion

                    trackingUrl = ConfigManager.ServerUrl(MatomoTrackingURL) + $"&_id={sha1VisitorID}&h={DateTime.Now.Hour}" +
                        $"&vc={umappeVersion}" +
                        $"&ua={userAgent}" +
                        $"&action_name={HttpUtility.UrlEncode(page)}&cs={Settings.Language}" +
                        $"&url={HttpUtility.UrlEncode(page)}";
                    await tracker.GetStringAsync(trackingUrl);
                }
            }
            catch (System.Net.Http.HttpRequestException httpRequestEx)
            {
                Trace.TraceInformation("Matomo", new Dictionary<string, string> { { "Message", httpRequestEx.Message }, { "Source", httpRequestEx.Source }, { "StackTrace", httpRequestEx.StackTrace }, {"Current Page", page}, {"Last Licensee Page", trackingUrl } });
            }
            catch (Exception ex)
            {
                Trace.TraceError("Matomo", ex, CustomExceptionTypes.MATOMO_ERROR, new Dictionary<string, string> { { "Current Page", page }, { "Last Licensee Page", trackingUrl } });
            }
        }
    }
}
