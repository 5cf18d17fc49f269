/*
 * Maps the HTTP response of the order-type request onto Messages and Payload.
 * HandleServiceResponseAsync works synchronously and returns a completed task. For status 200 it
 * parses the body with the base class's ParseJsonStream and converts the "fkpMessages" and
 * "payload" members with Newtonsoft's ToObject.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace UMappe.Services.FKP.Models
{
    public class FKPAuftragGetArtResult : FKPServiceRequestResultBase
    {
        public IEnumerable<FKPMessage> Messages { get; private set; }

        public FKPAuftragGetArtResultPayload Payload { get; private set; }

        public override Task<bool> HandleServiceResponseAsync(int statusCode, Stream stream)
        {
            // Any status other than 200, including other 2xx codes, returns false without reading
            // the stream, so Messages and Payload keep their previous values.
            if (statusCode != 200)
            {
                return Task.FromResult(false);
            }
            else
            {
                var root = ParseJsonStream(stream);

                {   // FKPMessages
                    var receivedObjects = root["fkpMessages"];
                    // A missing member gives null rather than an empty list, so callers must
                    // null-check Messages.
                    IEnumerable<FKPMessage> messages = (receivedObjects == null) ? null : receivedObjects.ToObject<List<FKPMessage>>();

                    Messages = messages;
                }

                {   // FKPAuftragGetArtResultPayload
                    var receivedObjects = root["payload"];
                    FKPAuftragGetArtResultPayload payload = (receivedObjects == null) ? null : receivedObjects.ToObject<FKPAuftragGetArtResultPayload>();

                    Payload = payload;
                }

                return Task.FromResult(true);
            }
        }
    }
}
