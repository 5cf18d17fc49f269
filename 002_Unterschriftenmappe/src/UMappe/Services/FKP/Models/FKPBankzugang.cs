/*
 * Holds the bank access data that comes with an order to sign: bank code, BIC, a display name and
 * the customer and participant ids. All properties are read-only from outside and marked
 * JsonProperty, so Json.NET sets them through their private setters. The bank code is an int here,
 * while FKPLoginParameters keeps it as a string, so values move between the two only by
 * conversion.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace UMappe.Services.FKP.Models {
    /// <summary>
    /// Ein Bankzugang.
    /// </summary>
    public class FKPBankzugang
{
        
        /// <summary>
        /// As an int, the JSON bank code must be a number or a numeric string, and a leading zero
        /// would not survive.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int blz;
        
        /// <summary>
        /// Hidden from the debugger like the other backing fields.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string bic;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zugangName;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string kundenId;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string teilnehmerId;
        
        /// <summary>
        /// Die Bankleitzahl des Bankzugangs.
        /// </summary>
        [JsonProperty]
        public int BLZ {
            get {
                return this.blz;
            }
            private set {
                this.blz = value;
            }
        }
        
        /// <summary>
        /// Der Bank Identifier Code des Bankzugangs.
        /// </summary>
        [JsonProperty]
        public string BIC {
            get {
                return this.bic;
            }
            private set {
                this.bic = value;
            }
        }
        
        /// <summary>
        /// Die Benennung des Bankzugangs.
        /// </summary>
        [JsonProperty]
        public string ZugangName {
            get {
                return zugangName;
            }
            private set {
                zugangName = value;
            }
        }
        
        /// <summary>
        /// Die Kunden-ID des Bankzugangs.
        /// </summary>
        [JsonProperty]
        public string KundenId {
            get {
                return kundenId;
            }
            private set {
                kundenId = value;
            }
        }
        
        /// <summary>
        /// Die Teilnehmer-ID des Bankzugangs.
        /// </summary>
        [JsonProperty]
        public string TeilnehmerId {
            get {
                return teilnehmerId;
            }
            private set {
                teilnehmerId = value;
            }
        }
    }
}
