/*
 * Holds the initialization data of the bank as four strings: customer id, bank access, a name and
 * the participant id. FKPInitialisierungAbfragenResult builds it by converting the payload JSON
 * with ToObject. The setters are private, so outside code can only read the values.
 */
using System.Diagnostics;

namespace UMappe.Services.FKP.Models {
    /// <summary>
    /// Die Abfrage-Ergebnisse der Initialisierungsdaten.
    /// </summary>
    public class FKPInitialisierungAbfragenResultPayload
{
        
        /// <summary>
        /// Backing fields are hidden from the debugger view.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string kundenId;
        
        /// <summary>
        /// Unlike FKPAuftragZuUnterschreiben.Bankzugang, this is a plain string, not an
        /// FKPBankzugang object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string bankzugang;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string bezeichnung;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string teilnehmerId;
        
        /// <summary>
        /// Die Kunden-ID.
        /// </summary>
        public string KundenId {
            get {
                return this.kundenId;
            }
            private set {
                this.kundenId = value;
            }
        }
        
        /// <summary>
        /// Der Bankzugang.
        /// </summary>
        public string Bankzugang {
            get {
                return this.bankzugang;
            }
            private set {
                this.bankzugang = value;
            }
        }
        
        /// <summary>
        /// Die Bezeichnung.
        /// </summary>
        public string Bezeichnung {
            get {
                return bezeichnung;
            }
            private set {
                bezeichnung = value;
            }
        }
        
        /// <summary>
        /// Die Teilnehmer-Id.
        /// </summary>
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
