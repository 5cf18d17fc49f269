/*
 * Posts a JSON-serialized request to the multi-service path under the configured channel base URL
 * and deserializes the reply into IKEAResponseData. Transport and parse failures are traced rather
 * than thrown, so callers get null instead of an exception.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UMappe.Configuration;
using UMappe.Diagnostics;
using UMappe.Helpers;
using Newtonsoft.Json;

namespace UMappe.Services.IKEA.RestSharp
{
    public class IKEARestClient
    {
        const string IKEA = "v2014.01/service/multi";
        readonly IConfigManager configManager;
        readonly SFServicesHttpClient httpClient;
        public IKEARestClient(IConfigManager configManager, SFServicesHttpClient httpClient)
        {
            this.configManager = configManager;
            this.httpClient = httpClient;
        }

        public async Task<IKEAResponseData> GetIKEAData(IKEARequestData ikeaRequestData)
        {
            HttpRequestMessage request = new HttpRequestMessage();
            // TrimEnd ensures exactly one slash before the path, whether or not the base URL ends
            // in "/".
            request.RequestUri = new Uri(configManager.ChannelBaseUrl.TrimEnd('/') + "/" + IKEA);
            request.Method = HttpMethod.Post;
            request.Content = new StringContent(JsonConvert.SerializeObject(ikeaRequestData), Encoding.UTF8, "application/json");

            // Disposing the request also disposes its StringContent when the block is left.
            using (request)
            {
                HttpResponseMessage response = null;
                try
                {
                    response = await httpClient.SendAsync(request);
                }
                catch (HttpRequestException ex)
                {
                    // A network-level failure is logged only as information; response stays null.
                    Trace.TraceInformation(nameof(IKEARestClient), new System.Collections.Generic.Dictionary<string, string>
                    {
                        { "localizedMessage", ex.Message },
                        { "source", ex.Source },
                        { "stackTrace", ex.StackTrace }
                    });
                }
                catch (Exception ex)
                {
                    // Any other exception from SendAsync is traced as an error and likewise leaves
                    // response null.
                    Trace.TraceError(nameof(IKEARestClient), ex, CustomExceptionTypes.IKEA_RESTCLIENT_ERROR);
                }

                // Only a missing response ends early; the body is read and parsed whatever the
                // HTTP status.
                if (response == null)
                {
                    return null;
                }

                string responseString = await response.Content.ReadAsStringAsync();
                IKEAResponseData iKEAResponseData = null;
                try
                {
                    // An empty body deserializes to null; malformed JSON throws JsonException,
                    // which is traced below and also leaves null.
                    iKEAResponseData = JsonConvert.DeserializeObject<IKEAResponseData>(responseString);
                }
                catch (JsonException ex)
                {
                    Trace.TraceInformation(nameof(IKEARestClient), new System.Collections.Generic.Dictionary<string, string>
                    {
                        { "localizedMessage", ex.Message },
                        { "source", ex.Source },
                        { "stackTrace", ex.StackTrace }
                    });
                }

                return iKEAResponseData;
            }
        }
    }
}
