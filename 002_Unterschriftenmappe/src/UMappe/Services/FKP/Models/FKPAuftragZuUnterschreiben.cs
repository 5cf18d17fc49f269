/*
 * Describes an order handed out for signing: its kind, the chip card serial number, the order data
 * as FKPAuftrag and the bank access as FKPBankzugang. Every setter is private and every property
 * is marked JsonProperty, so Json.NET can fill the values during deserialization while other code
 * can only read them.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace UMappe.Services.FKP.Models {
    /// <summary>
    /// Ein FKP-Auftrag, der zur Unterschrift herausgegeben wird.
    /// </summary>
    public class FKPAuftragZuUnterschreiben
{
        
        /// <summary>
        /// Backing fields are hidden from the debugger; the JSON-visible members are the properties
        /// below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string auftragsart;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string chipkarteSerienNr;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FKPAuftrag auftragsdaten;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FKPBankzugang bankzugang;
        
        /// <summary>
        /// Der Auftragstyp.
        /// </summary>
        [JsonProperty]
        public string Auftragsart {
            get {
                return this.auftragsart;
            }
            // The JsonProperty attribute above is what lets Json.NET use this private setter;
            // without it the default settings would leave the value unset.
            private set {
                this.auftragsart = value;
            }
        }
        
        /// <summary>
        /// Die ChipkarteSerienNr.
        /// </summary>
        [JsonProperty]
        public string ChipkarteSerienNr {
            get {
                return this.chipkarteSerienNr;
            }
            private set {
                this.chipkarteSerienNr = value;
            }
        }
        
        /// <summary>
        /// Der Auftrags-Payload.
        /// </summary>
        [JsonProperty]
        public FKPAuftrag Auftragsdaten {
            // Nested object, built from its own JSON part as an FKPAuftrag.
            get {
                return auftragsdaten;
            }
            private set {
                auftragsdaten = value;
            }
        }
        
        /// <summary>
        /// Der Bankzugang.
        /// </summary>
        [JsonProperty]
        public FKPBankzugang Bankzugang {
            get {
                return bankzugang;
            }
            private set {
                bankzugang = value;
            }
        }
    }
}
