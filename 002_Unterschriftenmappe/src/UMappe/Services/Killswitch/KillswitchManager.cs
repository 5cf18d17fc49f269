/*
 * Asks a remote killswitch service about this app installation and stores the answer in the app
 * settings. A request body is built from the platform, the device idiom, the language setting, the
 * OS version and the app version, then posted as JSON to a URL formed from the configured base
 * URL. A 200 answer is mapped to a Killswitch entity and saved in Settings.Killswitch, and a 204
 * answer clears that setting. The result is true only in those two cases; failures are logged and
 * return false.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UMappe.Configuration;
using UMappe.Diagnostics;
using UMappe.Helpers;
using Xamarin.Essentials;

namespace UMappe.Services.Killswitch
{
    /// <summary>
    /// Needs an IConfigManager for the base URL and version number, and a SFServicesHttpClient that
    /// does the actual sending.
    /// </summary>
    public class KillswitchManager : IKillswitchManager
    {
        #region Members

        /// <summary>
        /// Der Config-Manager.
        /// </summary>
        private readonly IConfigManager app;

        /// <summary>
        /// Der Http-Client für die Services-Aufrufe.
        /// </summary>
        private readonly SFServicesHttpClient httpClient;

        /// <summary>
        /// Relative Uri für den Killswitch-Service.
        /// </summary>
        private const string RelativeServiceUrl = "v2020.01/ks/query";

        /// <summary>
        /// Die ProduktId.
        /// </summary>
        private static string productId
        {
            get
            {
                // The id is built from four pieces in a fixed order: base, platform piece, idiom
                // piece, suffix. An iOS phone gets base + PRODUCT_ID_IOS + PRODUCT_ID_PHONE +
                // PRODUCT_ID_SUFFIX.
                string id = "PRODUCT_ID_BASE";

                // Only iOS is tested here, so Android and every other platform share the same
                // piece.
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    id += "PRODUCT_ID_IOS";
                }
                else
                {
                    id += "PRODUCT_ID_OTHER_OS";
                }

                // Tablets, desktops and unknown idioms all get the non-phone piece.
                if (DeviceInfo.Idiom == DeviceIdiom.Phone)
                {
                    id += "PRODUCT_ID_PHONE";
                }
                else
                {
                    id += "PRODUCT_ID_OTHER_IDIOM";
                }

                id += "PRODUCT_ID_SUFFIX";

                return id;
            }
        }

        /// <summary>
        /// Die Gerätesprache.
        /// </summary>
        private static string deviceLanguage
            => Settings.Language == "LANGUAGE_CODE"
            ? "LANG_MATCH" : "LANG_DEFAULT";

        #endregion

        #region Lifecycle

        /// <summary>
        /// Standard-Konstruktor.
        /// </summary>
        /// <param name="configManager">Der Config-Manager.</param>
        /// <param name="httpClient">Der SF-Service-HttpClient.</param>
        public KillswitchManager(IConfigManager configManager, SFServicesHttpClient httpClient)
        {
            app = configManager;
            this.httpClient = httpClient;
        }

        #endregion

        #region IKillswitchManager Implementierung

        /// <summary>
        /// Führt die Killswitch-Anfrage durch.
        /// </summary>
        public async Task<bool> ExecuteKillswitchRequest()
        {
            // deviceOS tests for Android, while productId tests for iOS. An iOS device therefore
            // sends OS_OTHER here but gets the iOS piece in its product id.
            KillswitchRequestData body = new KillswitchRequestData()
            {
                productId = productId,
                deviceOS = DeviceInfo.Platform == DevicePlatform.Android ? "OS_ANDROID" : "OS_OTHER",
                lang = deviceLanguage,
                osVersion = DeviceInfo.VersionString,
                productVersion = app.VersionNumber
            };

            // TrimEnd removes any trailing slashes before exactly one slash is added, so "base/"
            // and "base" both give "base/v2020.01/ks/query".
            using (HttpRequestMessage httpRequestMessage = new HttpRequestMessage()
            {
                RequestUri = new Uri(app.KillswitchBaseUrl.TrimEnd('/') + "/" + RelativeServiceUrl),
                Method = HttpMethod.Post,
                Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "placeholder/content-type")
            })
            {
                // Stays null if either catch block runs, which leads to the early false return
                // below.
                HttpResponseMessage httpResponse = null;

                // A failed send is logged, not rethrown. HttpRequestException is traced as
                // information, and any other exception is traced as an error.
                try
                {
                    httpResponse = await httpClient.SendAsync(httpRequestMessage);
                }
                catch (HttpRequestException httpRequestException)
                {
                    Trace.TraceInformation("KILLSWITCH_REQUEST_FAILED",
                        new Dictionary<string, string>
                        {
                            { "KEY_MESSAGE", httpRequestException.Message },
                            { "KEY_SOURCE", httpRequestException.Source },
                            { "KEY_STACKTRACE", httpRequestException.StackTrace }
                        });
                }
                catch (Exception exception)
                {
                    Trace.TraceError("KILLSWITCH_ERROR", exception, CustomExceptionTypes.KILLSWITCH_ERROR);
                }

                // When sending failed, the stored killswitch is left as it was.
                if (httpResponse == null)
                {
                    return false;
                }

                HttpStatusCode statusCode = httpResponse.StatusCode;

                switch (statusCode)
                {
                    case HttpStatusCode.OK:
                        {
                            // The body is read only for 200. A read failure here is not caught by
                            // the surrounding code.
                            string result = await httpResponse.Content.ReadAsStringAsync();

                            try
                            {
                                // Malformed JSON raises JsonException, which leads to a false
                                // return with Settings unchanged.
                                KillswitchResponseData responseData = JsonConvert.DeserializeObject<KillswitchResponseData>(result);

                                UMappe.Entities.Killswitch responseEntity = new UMappe.Entities.Killswitch()
                                {
                                    Action = responseData.action,
                                    ExpDuration = responseData.expDuration,
                                    Text = responseData.text
                                };

                                // Replaces any previously stored entity with the fields of the new
                                // answer.
                                Settings.Killswitch = responseEntity;

                                return true;
                            }
                            catch (JsonException e)
                            {
                                Trace.TraceInformation("KILLSWITCH_RESPONSE_INVALID", new Dictionary<string, string>
                                {
                                    { "KEY_MESSAGE", e.Message },
                                    { "KEY_SOURCE", e.Source },
                                    { "KEY_STACKTRACE", e.StackTrace }
                                });

                                return false;
                            }
                        }
                    // 204 clears the stored killswitch and still counts as a successful request.
                    case HttpStatusCode.NoContent:
                        {
                            Settings.Killswitch = null;
                            return true;
                        }
                    default:
                        {
                            // Every other status code, for example 404 or 500, returns false and
                            // leaves the setting untouched.
                            return false;
                        }
                }
            }
        }

        #endregion
    }
}
