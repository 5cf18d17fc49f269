/*
 * Sends a channel request as JSON in a POST to a fixed service path under the configured channel
 * base URL, and reads the reply as branding response data. Send failures and JSON parse failures
 * are traced and lead to a null result, so they do not reach the caller. The injected HTTP client
 * is shared and is not disposed here.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UMappe.Configuration;
using UMappe.Diagnostics;
using UMappe.Helpers;

namespace UMappe.Services.Channel.RestSharp
{
    public class ChannelRestClient
    {
        private const string CLASSIC_SERVICE_BASEURI = "v2018.03/service/multi";
        private readonly IConfigManager configManager;
        private readonly SFServicesHttpClient _httpClient;


        public ChannelRestClient(IConfigManager configManager, SFServicesHttpClient httpClient)
        {
            this.configManager = configManager;
            _httpClient = httpClient;
        }


        public async Task<ChannelResponseData> GetBrandingData(ChannelRequestData channelRequestData)
        {
            HttpRequestMessage httpRequestMessage;
            HttpResponseMessage httpResponse = null;
            string responseString;
            ChannelResponseData response;

            try
            {
                // TrimEnd removes every trailing slash from the base URL, so the base and the
                // service path are joined by exactly one slash: "host/api//" becomes
                // "host/api/v2018.03/service/multi".
                using (httpRequestMessage = new HttpRequestMessage
                {
                    RequestUri = new Uri(configManager.ChannelBaseUrl.TrimEnd('/') + "/" + CLASSIC_SERVICE_BASEURI),
                    Method = HttpMethod.Post,
                    Content = new StringContent(JsonConvert.SerializeObject(channelRequestData), Encoding.UTF8,
                        "application/json")
                })
                {
                    try
                    {
                        // A HttpRequestException is traced as information and any other exception
                        // as an error; in both cases httpResponse stays null.
                        httpResponse = await _httpClient.SendAsync(httpRequestMessage);
                    }
                    catch (HttpRequestException e)
                    {
                        Trace.TraceInformation("GetSfServicesFeatures - " + CustomExceptionTypes.CHANNELHTTPREQUEST_EXCEPTION, new Dictionary<string, string> { { "Message", e.Message },{ "Source",  e.Source }, { "StackTrace",  e.StackTrace } });
                    }
                    catch (Exception e)
                    {
                        Trace.TraceError("GetSfServicesFeatures - " + CustomExceptionTypes.CHANNEL_RESTCLIENT_ERROR, e, CustomExceptionTypes.CHANNEL_RESTCLIENT_ERROR);
                    }

                    // A null response here means the send threw.
                    if (httpResponse == null)
                    {
                        return null;
                    }

                    // The status code is not checked, so the body of any status is read and
                    // deserialized.
                    responseString = await httpResponse.Content.ReadAsStringAsync();

                    response = null;

                    try
                    {
                        // Malformed JSON is caught below, and response stays null.
                        response = JsonConvert.DeserializeObject<ChannelResponseData>(responseString);
                    }
                    catch (JsonException ex)
                    {
                        Trace.TraceInformation("GetSfServicesFeatures - " + CustomExceptionTypes.CHANNELRESPONSEJSON_EXCEPTION, new Dictionary<string, string> { { "Message", ex.Message },{ "Source",  ex.Source }, { "StackTrace",  ex.StackTrace } });
                    }

                    return response;
                }
            }
            finally
            {
                // The return value is already fixed, so clearing these locals does not change what
                // the caller receives.
                httpRequestMessage = null;
                httpResponse = null;
                responseString = null;
                response = null;
            }
        }
    }
}
