/*
 * Holds the BLZ for a URL query request and refuses the request when the BLZ is absent.
 */
#region Using Directives


using UMappe.FKP;

#endregion

namespace UMappe.Services.FKP.Models
{
    public class FKPUrlAbfragenParameters : IFKPServiceRequestParameters
    {
        public string BLZ { get; set; }


        public void Validate()
        {
            // Whitespace-only strings count as missing.
            if (string.IsNullOrWhiteSpace(this.BLZ))
            {
                throw new FKPException(MessageCode.INVALID_CALL_INSERT_BLZ);
            }
        }
    }
}
