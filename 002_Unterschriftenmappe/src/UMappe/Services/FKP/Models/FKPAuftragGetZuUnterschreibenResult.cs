/*
 * Turns the response for orders awaiting signature into server messages and a payload holding the
 * order list. On status 200 the body is parsed once with ParseJsonStream, and its "fkpMessages"
 * and "payload" members are converted with ToObject. A missing member becomes null instead of
 * failing.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace UMappe.Services.FKP.Models
{
    public class FKPAuftragGetZuUnterschreibenResult : FKPServiceRequestResultBase
    {
        public IEnumerable<FKPMessage> Messages { get; private set; }

        public FKPAuftragGetZuUnterschreibenResultPayload Payload { get; private set; }

        public override Task<bool> HandleServiceResponseAsync(int statusCode, Stream stream)
        {
            // Non-200 responses return false at once; the result object is left unchanged and the
            // stream is not consumed.
            if (statusCode != 200)
            {
                return Task.FromResult(false);
            }
            else
            {
                var root = ParseJsonStream(stream);

                {   // FKPMessages
                    var receivedObjects = root["fkpMessages"];
                    var messages = (receivedObjects == null) ? null : receivedObjects.ToObject<List<FKPMessage>>();

                    Messages = messages;
                }

                {   // FKPAuftragGetZuUnterschreibenResultPayload
                    var receivedObjects = root["payload"];
                    var payload = (receivedObjects == null) ? null : receivedObjects.ToObject<FKPAuftragGetZuUnterschreibenResultPayload>();

                    Payload = payload;
                }

                // Returns true even when both members were absent, so a successful result can
                // still have null Messages and Payload.
                return Task.FromResult(true);
            }
        }
    }
}
