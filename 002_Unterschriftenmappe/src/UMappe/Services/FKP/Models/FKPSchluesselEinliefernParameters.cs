/*
 * Carries the card serial number, three private user keys, one-time password data and a public
 * encryption key for the key delivery request, and validates the required parts before sending.
 */
using UMappe.Models;

namespace UMappe.Services.FKP.Models
{
    public class FKPSchluesselEinliefernParameters : FKPServiceRequestParametersBase
    {
        public string KartenSerienNummer { get; set; }
        public Key PrivateUserSignatureKey { get; set; }
        public Key PrivateUserEncryptionKey { get; set; }
        public Key PrivateUserAuthenticationKey { get; set; }
        public string OneTimePwd { get; set; }
        public string OtpId { get; set; }
        public byte[] PublicEncryptionKey { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// After the base checks, only the serial number and the three private keys are required; a
        /// key passes only if it, its Data and at least one byte are present, so an empty array
        /// fails like null.
        /// </summary>
        public override void Validate()
        {
            base.Validate();

            if (string.IsNullOrWhiteSpace(KartenSerienNummer))
            {
                throw new FKPException(1000070);
            }

            if (PrivateUserSignatureKey == null || PrivateUserSignatureKey.Data == null || PrivateUserSignatureKey.Data.Length < 1)
            {
                throw new FKPException(1000075);
            }

            if (PrivateUserEncryptionKey == null || PrivateUserEncryptionKey.Data == null || PrivateUserEncryptionKey.Data.Length < 1)
            {
                throw new FKPException(1000080);
            }

            if (PrivateUserAuthenticationKey == null || PrivateUserAuthenticationKey.Data == null || PrivateUserAuthenticationKey.Data.Length < 1)
            {
                throw new FKPException(1000085);
            }
        }
    }
}
