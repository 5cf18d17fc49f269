/*
 * Holds one order item's amount and currency as text, a credit flag, an execution date as a long
 * and a description, stored through SQLite.
 */
using System;
using System.Collections.Generic;

namespace UMappe.Entities
{
    public class BankOrderInfoEntity : EntityBase
    {
        public Guid FkBankOrderEntity { get; set; }
        public string Amount { get; set; }
        public string Currency { get; set; }
        public bool Credit { get; set; }
        public long ExecutionDate { get; set; }
        public string Description { get; set; }

        //Ignored in the Database
        [SQLite.Ignore] public List<AccountInfoEntity> AccountInfos { get; set; }

        /// <summary>
        /// AccountInfos is neither persisted nor created here, so it stays null until assigned.
        /// </summary>
        public BankOrderInfoEntity()
        {
            Amount = string.Empty;
            Currency = string.Empty;
            Credit = false;
            ExecutionDate = 0;
            Description = string.Empty;
        }
    }
}
