/*
 * Turns the service response for delivering bank keys into a success flag and the list of
 * FKPMessage entries read from the JSON body.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UMappe.Models;

namespace UMappe.Services.FKP.Models
{
    public class FKPSchluesselEinliefernBankResult : FKPServiceRequestResultBase
    {
        public bool IsSuccess { get; set; }

        public IEnumerable<FKPMessage> Messages { get; private set; }

        public override Task<bool> HandleServiceResponseAsync(int statusCode, Stream stream)
        {
            bool isSuccessStatusCode = statusCode == 200;

            // A 422 response counts as success here, so its body is still parsed for messages; any
            // other code except 200 returns false without reading the stream.
            if (statusCode == 422)
            {
                isSuccessStatusCode = true;
            }

            IsSuccess = isSuccessStatusCode;

            if (IsSuccess == false)
            {
                return Task.FromResult(false);
            }

            var json = ParseJsonStream(stream);
            var messages = json["Messages"];

            Messages = messages == null ? null : messages.ToObject<List<FKPMessage>>();

            return Task.FromResult(true);
        }
    }
}
