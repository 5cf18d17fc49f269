/*
 * Reads the response to the initialization query. On status 200 it parses the JSON body once and
 * takes two parts from it: a message list converted to FKPMessage objects and a payload converted
 * to FKPInitialisierungAbfragenResultPayload. Each part is null when its key is absent, so callers
 * must check both. Any other status returns false without reading the stream and leaves earlier
 * values in place.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace UMappe.Services.FKP.Models {
    /// <summary>
    /// Die Initialisierungsdaten der Bank.
    /// </summary>
    public class FKPInitialisierungAbfragenResult : FKPServiceRequestResultBase
{
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.Generic.IEnumerable<FKPMessage> messages;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FKPInitialisierungAbfragenResultPayload payload;
        
        /// <summary>
        /// Die Mitteilungen zum Request.
        /// </summary>
        public System.Collections.Generic.IEnumerable<FKPMessage> Messages {
            get {
                return messages;
            }
            private set {
                messages = value;
            }
        }
        
        /// <summary>
        /// Die eigentlichen Initialisierungsdaten.
        /// </summary>
        public FKPInitialisierungAbfragenResultPayload Payload {
            get {
                return this.payload;
            }
            private set {
                payload = value;
            }
        }
        
        /// <summary>
        /// Runs synchronously; Task.FromResult only wraps the bool to fit the asynchronous
        /// signature of the base class.
        /// </summary>
        public override Task<bool> HandleServiceResponseAsync(int statusCode, System.IO.Stream stream) {
            Task<bool> result;
            if ((statusCode == 200)) {
                JToken jToken = ParseJsonStream(stream);
                JToken messagesPayload = jToken[n.a(87508)];
                Messages = ((messagesPayload == null) 
                            ? null
                            : messagesPayload.ToObject<System.Collections.Generic.List<FKPMessage>>());
                // Looked up on the same parsed token, so the stream is read only once.
                JToken payloadPayload = jToken[n.a(87501)];
                Payload = ((payloadPayload == null) 
                            ? null
                            : payloadPayload.ToObject<FKPInitialisierungAbfragenResultPayload>());
                result = Task.FromResult<bool>(true);
            }
            else {
                result = Task.FromResult<bool>(false);
            }
            return result;
        }
    }
}
