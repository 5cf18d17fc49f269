/*
 * Base for FKP request parameters that carries the customer, participant, bank and push-device
 * fields shared by the requests and checks that each one is filled in. Subclasses call
 * base.Validate before their own checks.
 */
using System.Diagnostics.CodeAnalysis;
using UMappe.Models;

namespace UMappe.Services.FKP.Models
{
    public abstract class FKPServiceRequestParametersBase : IFKPServiceRequestParameters
    {
        public string KundenId { get; set; }
        public string TeilnehmerId { get; set; }
        public string BLZ { get; set; }
        public string LoginBLZ { get; set; }
        public string BIC { get; set; }
        public string PushToken { get; set; }
        public string PushAktiv { get; set; }
        public string OS { get; set; }
        /// <summary>
        /// Checks run in a fixed order starting with LoginBLZ, and the first null, empty or
        /// whitespace-only value throws; PushToken, PushAktiv and OS all raise the same code
        /// 1000030, so that code covers any of those three fields.
        /// </summary>
        public virtual void Validate()
        {
            if(string.IsNullOrWhiteSpace(LoginBLZ))
            {
                throw new FKPException(1000110);
            }

            if(string.IsNullOrWhiteSpace(BLZ))
            {
                throw new FKPException(1000010);
            }

            if (string.IsNullOrWhiteSpace(BIC))
            {
                throw new FKPException(1000015);
            }

            if (string.IsNullOrWhiteSpace(KundenId))
            {
                throw new FKPException(1000020);
            }

            if (string.IsNullOrWhiteSpace(PushToken))
            {
                throw new FKPException(1000030);
            }

            if (string.IsNullOrWhiteSpace(TeilnehmerId))
            {
                throw new FKPException(1000025);
            }

            if (string.IsNullOrWhiteSpace(PushAktiv))
            {
                throw new FKPException(1000030);
            }

            if (string.IsNullOrWhiteSpace(OS))
            {
                throw new FKPException(1000030);
            }
        }
    }
}
