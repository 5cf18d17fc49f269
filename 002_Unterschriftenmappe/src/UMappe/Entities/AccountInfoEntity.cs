/*
 * Plain record of one party's account details: a raw and a formatted account number, a bank code,
 * a holder name and a Role, each code with a flag for international form, linked by a Guid to a
 * bank order entity.
 */
using System;

namespace UMappe.Entities
{
    public class AccountInfoEntity : EntityBase
    {
        /// <summary>
        /// The constructor does not set this Guid, so it stays Guid.Empty until assigned.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Guid FkBankOrderEntity { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool AccountNumberIsInternational { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public string AccountNumber { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public string FormattedAccountNumber { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool BankCodeIsInternational { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public string BankCode { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public string AccountHolder { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Role Role { get; set; }

        /// <summary>
        /// Strings start empty rather than null, both international flags start false, and Role
        /// starts as Other.
        /// </summary>
        public AccountInfoEntity()
        {
            AccountNumber = string.Empty;
            FormattedAccountNumber = string.Empty;
            AccountNumberIsInternational = false;
            BankCodeIsInternational = false;
            BankCode = string.Empty;
            AccountHolder = string.Empty;
            Role = Role.Other;
        }
    }
}
