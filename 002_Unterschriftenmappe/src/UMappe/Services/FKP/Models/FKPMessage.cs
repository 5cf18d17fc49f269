/*
 * Represents one service message as code, text and type strings, filled by Json.NET through the
 * private setters marked JsonProperty. Result classes collect these objects into their Messages
 * lists.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace UMappe.Services.FKP.Models {
    /// <summary>
    /// Eine Meldung der FKP.
    /// </summary>
    public class FKPMessage
{
        
        /// <summary>
        /// Backing fields stay hidden in the debugger; the properties are what shows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string code;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string message;
        
        /// <summary>
        /// The type is kept as free text, and no set of allowed values is enforced here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string messageType;
        
        /// <summary>
        /// Der Code der Meldung.
        /// </summary>
        [JsonProperty]
        public string Code {
            get {
                return this.code;
            }
            private set {
                this.code = value;
            }
        }
        
        /// <summary>
        /// Die Meldung an sich.
        /// </summary>
        [JsonProperty]
        public string Message {
            get {
                return this.message;
            }
            private set {
                this.message = value;
            }
        }
        
        /// <summary>
        /// Der Typ der Message.
        /// </summary>
        [JsonProperty]
        public string MessageType {
            get {
                return messageType;
            }
            private set {
                messageType = value;
            }
        }
    }
}
