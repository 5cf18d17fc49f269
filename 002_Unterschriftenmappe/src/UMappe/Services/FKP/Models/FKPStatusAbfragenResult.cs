/*
 * Reads a status query response, accepting only status 200 and taking the string value of the JSON
 * "payload" field into Payload.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UMappe.Models;

namespace UMappe.Services.FKP.Models
{
    public class FKPStatusAbfragenResult : FKPServiceRequestResultBase
    {
        public string Payload { get; set; }

        public override Task<bool> HandleServiceResponseAsync(int statusCode, Stream stream)
        {
            bool isSuccessStatusCode = statusCode == 200;

            if (isSuccessStatusCode == false)
            {
                return Task.FromResult(false);
            }

            var json = ParseJsonStream(stream);

            // The key is lowercase "payload", unlike the "Messages" key read by the other results.
            Payload = json["payload"].Value<string>();

            return Task.FromResult(true);
        }
    }
}
