/*
 * Stores one bank code string tied by a Guid to an account, starting as an empty code.
 */
using System;

namespace UMappe.Entities
{
    public class BankCodeEntity : EntityBase
    {
        public Guid FkAccountEntity { get; set; }

        public string BankCode { get; set; }

        public BankCodeEntity()
        {
            BankCode = string.Empty;
        }
    }
}
