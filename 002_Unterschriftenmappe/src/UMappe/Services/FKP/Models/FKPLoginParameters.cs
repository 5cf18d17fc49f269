/*
 * Carries the login data (bank code, user id and password) as strings with public setters. It
 * implements IFKPServiceRequestParameters directly instead of deriving from
 * FKPServiceRequestParametersBase, so Validate has no base checks to run and tests only these
 * three values.
 */
using System.Diagnostics;

namespace UMappe.Services.FKP.Models {
    /// <summary>
    /// Die Parameter für den Login.
    /// </summary>
    public class FKPLoginParameters : IFKPServiceRequestParameters
{
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string blz;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string userId;
        
        /// <summary>
        /// Hidden from the debugger view like the other fields.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string password;
        
        /// <summary>
        /// Die Bankleitzahl.
        /// </summary>
        public string BLZ {
            get {
                return this.blz;
            }
            set {
                this.blz = value;
            }
        }
        
        /// <summary>
        /// Die UserId.
        /// </summary>
        public string UserId {
            get {
                return this.userId;
            }
            set {
                this.userId = value;
            }
        }
        
        /// <summary>
        /// Das Passwort.
        /// </summary>
        public string Password {
            get {
                return password;
            }
            set {
                password = value;
            }
        }
        
        /// <summary>
        /// Checks run in order and the first empty or whitespace value throws: with BLZ set but
        /// UserId blank, the code is 1000060 whatever Password holds.
        /// </summary>
        public void Validate() {
            if (string.IsNullOrWhiteSpace(BLZ)) {
                throw new FKPException(1000010);
            }
            if (string.IsNullOrWhiteSpace(UserId)) {
                throw new FKPException(1000060);
            }
            if (!string.IsNullOrWhiteSpace(Password)) {
                return;
            }
            throw new FKPException(1000065);
        }
    }
}
