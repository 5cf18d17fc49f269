/*
 * Entity for a signer entry tied to a bank order by FkBankOrderEntity, with the same fields as
 * OriginatorInfoEntity plus AuthorisationLevel.
 */
using System;

namespace UMappe.Entities
{
    public class SignerInfoEntity : EntityBase
    {
        public Guid FkBankOrderEntity { get; set; }
        public string PartnerID { get; set; }
        public string UserID { get; set; }
        public string Name { get; set; }
        public long Timestamp { get; set; }
        public string AuthorisationLevel { get; set; }

        /// <summary>
        /// All text fields start empty, not null.
        /// </summary>
        public SignerInfoEntity()
        {
            PartnerID = string.Empty;
            UserID = string.Empty;
            Name = string.Empty;
            Timestamp = 0;
            AuthorisationLevel = string.Empty;
        }
    }

}
