/*
 * Reads the response to a signature submission. Only status 200 counts as handled: the stream is
 * parsed as JSON and its message list is turned into FKPMessage objects. The work is synchronous,
 * and the bool is wrapped in a completed task.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace UMappe.Services.FKP.Models {
    /// <summary>
    /// Die Ergebnisse der Einreichung der Unterschriften.
    /// </summary>
    public class FKPAuftragUnterschriftEinreichenResult : FKPServiceRequestResultBase
{
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.Generic.IEnumerable<FKPMessage> messages;
        
        public System.Collections.Generic.IEnumerable<FKPMessage> Messages {
            get {
                return this.messages;
            }
            private set {
                this.messages = value;
            }
        }
        
        public override Task<bool> HandleServiceResponseAsync(int statusCode, System.IO.Stream stream) {
            Task<bool> result;
            if ((statusCode == 200)) {
                JToken jToken = ParseJsonStream(stream);
                // A missing key yields null, which leaves Messages null rather than an empty list.
                JToken messagePayload = jToken[n.a(87523)];
                Messages = ((messagePayload == null) 
                            ? null
                            : messagePayload.ToObject<System.Collections.Generic.List<FKPMessage>>());
                result = Task.FromResult<bool>(true);
            }
            else {
                // For any other code, such as 404, the stream is not read and Messages keeps its
                // earlier value.
                result = Task.FromResult<bool>(false);
            }
            return result;
        }
    }
}
