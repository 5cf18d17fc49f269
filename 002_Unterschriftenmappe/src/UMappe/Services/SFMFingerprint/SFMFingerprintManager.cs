/*
 * Builds a JSON POST body holding a zero hash and a single host, sends it with Basic authorization
 * to a fixed path under the configured SFM mobile base URL, and returns the raw response text.
 * Failures while sending are traced instead of thrown, so the caller then gets an empty string
 * rather than an exception. The request message is disposed on every path.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UMappe.Configuration;
using UMappe.Diagnostics;
using UMappe.Helpers;

namespace UMappe.Services.SFMFingerprint
{
    public class SFMFingerprintManager : ISFMFingerprintManager
    {
        private readonly IConfigManager configManager;
        private readonly SFServicesHttpClient httpClient;
        /// <summary>
        /// This relative path is joined to the base URL. It carries no leading slash because the
        /// join inserts one.
        /// </summary>
        private const string REQUEST_URI = "secure/v2018.01/fingerprint/1670/1/4.0.3";

        public SFMFingerprintManager(
            IConfigManager configManager,
            SFServicesHttpClient httpClient)
        {
            this.configManager = configManager;
            this.httpClient = httpClient;
        }

        public async Task<string> FetchFingerprints()
        {
            SFMFingerprintRequestData data = new SFMFingerprintRequestData
            {
                hash = 0,
                urls = new List<string>()
                {
                    "facets.signing-service.example"
                }
            };


            var request = new HttpRequestMessage()
            {
                RequestUri = new Uri(this.configManager.SFMMobiBaseUrl.TrimEnd('/') + "/" + REQUEST_URI),
                Method = HttpMethod.Post,
                Content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json")
            };

            try
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic", "<BASIC_AUTH_CREDENTIALS>");

                // This stays null when SendAsync throws, which leads to the empty-string result
                // below.
                HttpResponseMessage response = null;

                try
                {
                    response = await httpClient.SendAsync(request);
                }
                catch (HttpRequestException hre)
                {
                    Trace.TraceInformation(StringLiterals.SFM_INF_API, new Dictionary<string, string>
                    {
                        { StringLiterals.DICTIONARY_MESSAGE, hre.Message },
                        { StringLiterals.DICTIONARY_SOURCE, hre.Source },
                        { StringLiterals.DICTIONARY_STACKTRACE, hre.StackTrace }
                    });
                }
                catch (Exception e)
                {
                    Trace.TraceError(StringLiterals.SFM_ERR, e, CustomExceptionTypes.SFMFINGERPRINT_ERROR);
                }

                // The status code is not checked, so whatever body the server sent is returned as
                // is.
                var responseString = (response != null) ? await response.Content.ReadAsStringAsync() : string.Empty;

                return responseString;
            }
            finally
            {
                request.Dispose();
            }
        }
    }
}
