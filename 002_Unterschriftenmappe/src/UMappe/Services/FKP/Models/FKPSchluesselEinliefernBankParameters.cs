/*
 * Holds the card serial number and the two public bank keys sent when delivering bank keys, and
 * checks them before the request goes out.
 */
using UMappe.Models;

namespace UMappe.Services.FKP.Models
{
    public class FKPSchluesselEinliefernBankParameters : FKPServiceRequestParametersBase
    {
        public string KartenSerienNummer { get; set; }
        public Key PublicBankAuthenticationKey { get; set; }
        public Key PublicBankEncryptionKey { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// Runs the shared base checks first, then each field in turn, so the first missing value
        /// decides which FKPException code is thrown.
        /// </summary>
        public override void Validate()
        {
            base.Validate();

            if (string.IsNullOrWhiteSpace(KartenSerienNummer))
            {
                throw new FKPException(1000070);
            }

            if (PublicBankAuthenticationKey == null || PublicBankAuthenticationKey.Data == null || PublicBankAuthenticationKey.Data.Length < 1)
            {
                throw new FKPException(1000090);
            }

            if (PublicBankEncryptionKey == null || PublicBankEncryptionKey.Data == null || PublicBankEncryptionKey.Data.Length < 1)
            {
                throw new FKPException(1000095);
            }
        }
    }
}
