/*
 * Reads the response to the key blocking request, accepting only status 200 and then copying the
 * JSON "Messages" array into Messages.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UMappe.Models;

namespace UMappe.Services.FKP.Models
{
    public class FKPSchluesselSperrenResult : FKPServiceRequestResultBase
    {
        public IEnumerable<FKPMessage> Messages { get; private set; }

        public override Task<bool> HandleServiceResponseAsync(int statusCode, Stream stream)
        {
            bool isSuccessStatusCode = statusCode == 200;

            // Unlike the key delivery results, 422 is not accepted here, so every code other than
            // 200 returns false and leaves Messages unset.
            if (isSuccessStatusCode == false)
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
