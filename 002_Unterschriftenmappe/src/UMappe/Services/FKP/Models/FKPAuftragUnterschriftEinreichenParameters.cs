/*
 * Carries the four strings sent when a signature is submitted for an order, with public setters so
 * callers fill them before sending. Validate runs the base class checks first, then requires
 * AuftragId and SignaturStatus to hold non-whitespace text, throwing an FKPException with a
 * separate code for each; Signatur and AuftragHash are not checked here.
 */
using System.Diagnostics;

namespace UMappe.Services.FKP.Models {
    /// <summary>
    /// Die Parameter für die Einreichung der Unterschriften.
    /// </summary>
    public class FKPAuftragUnterschriftEinreichenParameters : FKPServiceRequestParametersBase
{
        
        /// <summary>
        /// Backing fields are hidden from the debugger view, so only the properties show.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string auftragId;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string signatur;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string auftragHash;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string signaturStatus;
        
        /// <summary>
        /// Die für die Unterschrift zu nutzende AuftragId.
        /// </summary>
        public string AuftragId {
            get {
                return this.auftragId;
            }
            set {
                this.auftragId = value;
            }
        }
        
        /// <summary>
        /// Die Signatur.
        /// </summary>
        public string Signatur {
            get {
                return signatur;
            }
            set {
                signatur = value;
            }
        }
        
        /// <summary>
        /// Der Hash des zu unterschreibenden Auftrags.
        /// </summary>
        public string AuftragHash {
            get {
                return auftragHash;
            }
            set {
                auftragHash = value;
            }
        }
        
        /// <summary>
        /// Der Status der Signatur.
        /// </summary>
        public string SignaturStatus {
            get {
                return signaturStatus;
            }
            set {
                signaturStatus = value;
            }
        }
        
        /// <summary>
        /// Checks run in order and the first failure decides the code: an empty AuftragId gives
        /// 1000035 even when SignaturStatus is also empty.
        /// </summary>
        public override void Validate() {
            base.Validate();
            if (string.IsNullOrWhiteSpace(AuftragId)) {
                throw new FKPException(1000035);
            }
            if (!string.IsNullOrWhiteSpace(SignaturStatus)) {
                return;
            }
            throw new FKPException(1000105);
        }
    }
}
