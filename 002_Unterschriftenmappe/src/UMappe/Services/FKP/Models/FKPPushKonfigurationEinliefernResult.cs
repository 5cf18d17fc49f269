/*
 * Reads the response to delivering the push configuration and, unlike the other result types, also
 * parses status 422. Bodies with status 200 and 422 are both read as JSON with an optional message
 * list, and IsSuccess tells the two apart. The returned bool therefore means the body could be
 * parsed, not that delivery worked.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace UMappe.Services.FKP.Models {
    /// <summary>
    /// Die Ergebnisse der Einlieferung der Push-Konfiguration.
    /// </summary>
    public class FKPPushKonfigurationEinliefernResult : FKPServiceRequestResultBase
{
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isSuccess;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.Generic.IEnumerable<FKPMessage> messages;
        
        /// <summary>
        /// Gibt an, ob das Einliefern erfolgreich war.
        /// </summary>
        public bool IsSuccess {
            get {
                return isSuccess;
            }
            // The setter is public, so outside code can overwrite the value taken from the status
            // code.
            set {
                isSuccess = value;
            }
        }
        
        /// <summary>
        /// Die Mitteilungen zur Einlieferung.
        /// </summary>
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
            bool isResponseParsable = ((statusCode == 200) 
                        || (statusCode == 422));
            if (isResponseParsable) {
                JToken jToken = ParseJsonStream(stream);
                // Example: status 422 sets IsSuccess false, fills Messages from the body and still
                // returns true.
                IsSuccess = (statusCode == 200);
                JToken messagePayload = jToken[n.a(87493)];
                Messages = ((messagePayload == null) 
                            ? null
                            : messagePayload.ToObject<System.Collections.Generic.List<FKPMessage>>());
                result = Task.FromResult<bool>(true);
            }
            else {
                // Other codes, such as 500, leave IsSuccess and Messages at their earlier values
                // and skip the stream.
                result = Task.FromResult<bool>(false);
            }
            return result;
        }
    }
}
