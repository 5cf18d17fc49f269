/*
 * Builds a request naming one IKEA service for the given blz and sends it through a new
 * IKEARestClient that shares the injected config and HTTP client. It then picks the first returned
 * service carrying an IKEA entry. That entry is returned only when it has ebics connection data;
 * every other outcome, including a failed or unparsable call, yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UMappe.Configuration;
using UMappe.Diagnostics;
using UMappe.Helpers;
using UMappe.Services.IKEA.RestSharp;
using Xamarin.Essentials;

namespace UMappe.Services.IKEA
{
    public class IKEAManager : IIKEAManager
    {
        readonly IConfigManager configManager;
        readonly SFServicesHttpClient httpClient;
        public IKEAManager(IConfigManager configManager, SFServicesHttpClient httpClient)
        {
            this.configManager = configManager;
            this.httpClient = httpClient;
        }

        public async Task<IKEA> FetchIKEAData(string blz)
        {
            // A fresh client per call is enough, since it holds nothing beyond the two injected
            // dependencies.
            var restClient = new IKEARestClient(configManager, httpClient);
            var productId = configManager.ProductId;
            var requestingData = new IKEARequestData
            {
                productId = productId,
                productVersion = AppInfo.VersionString,
                services = new List<Service>()
            };

            var ikeaData = new Service()
            {
                service = "IKEA",
                blz = blz
            };
            // The request always asks for exactly one protocol value, 32.
            ikeaData.comProtocolList = new List<int>()
            {
                32
            };
            requestingData.services.Add(ikeaData);
            var ikeaResponse = await restClient.GetIKEAData(requestingData);

            if (ikeaResponse != null)
            {
                // Services without an IKEA entry are skipped; a null list or no match leaves
                // ikeaService null.
                var ikeaService = ikeaResponse.services?.Where(service => service.IKEA != null).FirstOrDefault();
                var ikea = ikeaService?.IKEA;

                if (ikea != null && ikea.ebics != null)
                {
                    return ikea;
                }
            }

            return null;
        }
    }
}
