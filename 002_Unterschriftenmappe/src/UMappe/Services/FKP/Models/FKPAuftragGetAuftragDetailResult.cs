/*
 * Converts the order-detail response into a list of server messages and a payload that wraps one
 * FKPAuftragDetail. Only status 200 leads to parsing. The body goes through ParseJsonStream, and
 * the "fkpMessages" and "payload" members are then read independently, so either one can be null
 * while the other is filled.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace UMappe.Services.FKP.Models
{
    public class FKPAuftragGetAuftragDetailResult : FKPServiceRequestResultBase
    {
        public IEnumerable<FKPMessage> Messages { get; private set; }

        public FKPAuftragGetAuftragDetailResultPayload Payload { get; private set; }

        public override Task<bool> HandleServiceResponseAsync(int statusCode, Stream stream)
        {
            // A non-200 status returns false and leaves the stream unread, so callers must not
            // rely on Messages or Payload in that case.
            if (statusCode != 200)
            {
                return Task.FromResult(false);
            }
            else
            {
                var root = ParseJsonStream(stream);

                {   // FKPMessages
                    var receivedObjects = root["fkpMessages"]; 
                    IEnumerable<FKPMessage> messages = (receivedObjects == null) ? null : receivedObjects.ToObject<List<FKPMessage>>();

                    Messages = messages;
                }

                {   // FKPAuftragGetAuftragDetailResultPayload
                    var receivedObjects = root["payload"];
                    // An absent "payload" member leaves Payload null even though the method still
                    // reports true.
                    FKPAuftragGetAuftragDetailResultPayload payload = (receivedObjects == null) ? null : receivedObjects.ToObject<FKPAuftragGetAuftragDetailResultPayload>();

                    Payload = payload;
                }

                return Task.FromResult(true);
            }
        }
    }
}
