/*
 * Reports whether login succeeded by passing the response to the base class and copying its
 * returned flag into Success.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace UMappe.Services.FKP.Models {
    /// <summary>
    /// Das Ergebnis des Logins.
    /// </summary>
    public class FKPLoginResult : FKPServiceRequestResultBase
{
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool success;
        
        public bool Success {
            get {
                return success;
            }
            private set {
                success = value;
            }
        }
        
        /// <summary>
        /// Success is set only after the awaited base call returns; if that call throws, Success
        /// keeps its earlier value.
        /// </summary>
        public override async Task<bool> HandleServiceResponseAsync(int statusCode, System.IO.Stream stream) {
            bool result = await base.HandleServiceResponseAsync(statusCode, stream);
            Success = result;
            return result;
        }
    }
}
