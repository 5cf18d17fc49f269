/*
 * Sends two kinds of statistics to the configured statistics server as JSON POST requests: a usage
 * report built from the stored license and device data, and a user satisfaction survey. Both
 * methods join the base URL and a fixed path, serialize a data object with Newtonsoft.Json and
 * send it through the injected HTTP client. Exceptions from sending are logged through the trace
 * helpers and not rethrown, so callers only ever get a bool. The product name and distribution
 * values are recomputed from the device on every read.
 */
using UMappe.Configuration;
using System;
using System.Net.Http;
using UMappe.Diagnostics;
using System.Threading.Tasks;
using UMappe.Entities;
using Xamarin.Essentials;
using Newtonsoft.Json;
using UMappe.Services.Provider;
using UMappe.Helpers;
using System.Collections.Generic;

namespace UMappe.Services.Statistics
{

    public class StatisticsManager : IStatisticsManager
    {
        readonly IConfigManager configManager;
        readonly IAccountProvider accountProvider;
        readonly TelreRelHttpClient httpClient;

        private const string STATISTICS_SURVEY_REQUEST_BASE_PATH = "rs/user/v2020.01/satisfaction";
        private const string STATISTICS_REQUEST_BASE_PATH = "rs/v2016.01/usage";

        /// <summary>
        /// Builds the name from two device checks: the prefix depends on the platform, and any
        /// platform other than iOS gets "and"; the suffix depends on the idiom, and any idiom other
        /// than Phone counts as "Tablet". Example: an iOS phone gives "iosUnterschmPhone", and an
        /// Android tablet gives "andUnterschmTablet".
        /// </summary>
        private static string PRODUCT_SHORT_NAME
        {
            get
            {
                string key = "andUnterschm";
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    key = "iosUnterschm";
                }

                if (DeviceInfo.Idiom == DeviceIdiom.Phone)
                {
                    key += "Phone";
                }
                else
                {
                    key += "Tablet";
                }

                return key;
            }
        }

        /// <summary>
        /// Picks one of four distribution constants from the platform and the neutral-version flag,
        /// and treats every platform other than iOS as Android.
        /// </summary>
        private string Distribution
        {
            get
            {
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    if (configManager.IsNeutralVersion)
                    {
                        return StatisticsConstants.DISTRIBUTION_TYPE_IOS_NEUTRAL;
                    }
                    else
                    {
                        return StatisticsConstants.DISTRIBUTION_TYPE_IOS_BLZ;
                    }
                }
                else if (configManager.IsNeutralVersion)
                {
                    return StatisticsConstants.DISTRIBUTION_TYPE_ANDROID_NEUTRAL;
                }
                else
                {
                    return StatisticsConstants.DISTRIBUTION_TYPE_ANDROID_BLZ;
                }
            }
        }

        public StatisticsManager(IConfigManager configManager, IAccountProvider accountProvider, TelreRelHttpClient httpClient)
        {
            this.configManager = configManager;
            this.accountProvider = accountProvider;
            this.httpClient = httpClient;
        }

        /// <summary>
        /// Sends the usage report and returns true only on a success status code. If no license is
        /// stored, it sends nothing and returns false.
        /// </summary>
        public async Task<bool> ExecuteStatisticsRequest()
        {
            // TrimEnd('/') makes sure exactly one slash joins the parts, so a base of "base/" or
            // "base" both become "base/rs/v2016.01/usage".
            using (HttpRequestMessage request = new HttpRequestMessage
            {
                RequestUri = new Uri(configManager.StatisticsBaseUrl.TrimEnd('/') + "/" + STATISTICS_REQUEST_BASE_PATH),
                Method = HttpMethod.Post
            })
            {
                License license = Helpers.Settings.License;
                // This check must come before the payload is built, because the uid and the
                // license key are both read from the license.
                if (license == null)
                {
                    Diagnostics.Trace.TraceWarning("Document usage statistics aborted due 'Licence == null'!");
                    return false;
                }

                // Anonymous Usage Statistics
                StatisticsRequestData data = new StatisticsRequestData
                {
                    productShortName = PRODUCT_SHORT_NAME,
                    uid = license.Uuid,
                    licenseKey = GetLicenseKey(license),
                    branding = Helpers.Settings.BrandingBLZ,
                    clientOsVersion = DeviceInfo.VersionString,
                    distribution = Distribution
                };

                request.Content = new StringContent(JsonConvert.SerializeObject(data), System.Text.Encoding.UTF8, "application/json");

                // The response stays null when SendAsync throws, so the final check turns any
                // caught exception into false.
                HttpResponseMessage response = null;
                try
                {
                    response = await httpClient.SendAsync(request);
                }
                catch (HttpRequestException httpRequestException)
                {
                    // A failed HTTP request is logged as information with its message, source and
                    // stack trace. Any other exception is logged as an error with the statistics
                    // error type.
                    Trace.TraceInformation("Anonymous Usage Statistics => Status: Cancelled",
                        new Dictionary<string, string>
                        {
                            {"Message", httpRequestException.Message},
                            {"Source",  httpRequestException.Source},
                            {"StackTrace", httpRequestException.StackTrace}
                        });
                }
                catch (Exception exception)
                {
                    Trace.TraceError("", exception, CustomExceptionTypes.STATISTICS_ERROR, null);
                }

                // A response that arrives with a non-success status also yields false.
                return response != null && response.IsSuccessStatusCode;
            }
        }

        /// <summary>
        /// Starts from the institute code. For license types 4 and 5, it replaces that with the
        /// purchase ID behind a fixed prefix, using "v2:" on iOS and "v3:" elsewhere. Example: a
        /// type 5 license on Android with purchase ID "X1" gives "v3:CD_ID_DE_BD_X1".
        /// </summary>
        private static string GetLicenseKey(License license)
        {
            string licenseKey = string.Empty;

            if (license != null)
            {
                licenseKey = license.InstituteCode;

                if (license.Type == 4 || license.Type == 5)
                    licenseKey = (DeviceInfo.Platform == DevicePlatform.iOS) ? "v2:CD_ID_DE_BD_" + Settings.PurchaseID :
                        "v3:CD_ID_DE_BD_" + Settings.PurchaseID;
            }

            // Turns a null institute code, or a null license, into an empty string, so the payload
            // never carries null for the key.
            if (string.IsNullOrEmpty(licenseKey))
            {
                licenseKey = "";
            }

            return licenseKey;
        }

        /// <summary>
        /// Sends the survey without checking for a license. The arguments go into the payload
        /// unchanged, next to the same product short name that the usage report uses.
        /// </summary>
        public async Task<bool> ExecuteSurveyRequest(string timpstamp, int rating, string feedback, string ratedTask, string visitid)
        {
            using (HttpRequestMessage request = new HttpRequestMessage
            {
                RequestUri = new Uri(configManager.StatisticsBaseUrl.TrimEnd('/') + "/" + STATISTICS_SURVEY_REQUEST_BASE_PATH),
                Method = HttpMethod.Post
            })
            {
                SurveyRequestData data = new SurveyRequestData
                {
                    timestamp = timpstamp,
                    rating = rating,
                    feedback = feedback,
                    product = PRODUCT_SHORT_NAME,
                    rated_task = ratedTask,
                    visitid = visitid
                };

                request.Content = new StringContent(JsonConvert.SerializeObject(data), System.Text.Encoding.UTF8, "application/json");

                // Error handling and the result work as in the usage request. Caught exceptions
                // are logged and give false, and so does a non-success status.
                HttpResponseMessage response = null;
                try
                {
                    response = await httpClient.SendAsync(request);
                }
                catch (HttpRequestException httpRequestException)
                {
                    Trace.TraceInformation("User satisfaction statistics => Status: Cancelled",
                        new Dictionary<string, string>
                        {
                            {"Message", httpRequestException.Message},
                            {"Source",  httpRequestException.Source},
                            {"StackTrace", httpRequestException.StackTrace}
                        });
                }
                catch (Exception exception)
                {
                    Trace.TraceError("", exception, CustomExceptionTypes.STATISTICS_ERROR, null);
                }

                return response != null && response.IsSuccessStatusCode;
            }
        }

    }

}
