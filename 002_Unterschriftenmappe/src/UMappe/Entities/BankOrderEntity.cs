/*
 * Holds one bank order as an SQLite row keyed by the Guid from EntityBase. Stored columns carry
 * order identifiers, digest, data availability, totals and signature counts. Properties marked
 * SQLite.Ignore are kept only in memory and have to be filled in again after a row is loaded.
 */
using System;
using System.Collections.Generic;

namespace UMappe.Entities
{
    public class BankOrderEntity : EntityBase
    {
        public Guid FkAccountEntity { get; set; }
        public string OrderType { get; set; }
        public string OrderID { get; set; }
        public string DataDigest { get; set; }
        public string DataDigestSignatureVersion { get; set; } 
        public bool OrderDataAvailable { get; set; }
        public bool OrderDetailsAvailable { get; set; }
        public long OrderDataSize { get; set; }
        public int TotalOrders { get; set; }
        /// <summary>
        /// Kept as text, not a number, so any sum or comparison has to parse it first.
        /// </summary>
        public string TotalAmount { get; set; }
        public string Currency { get; set; }
        public BankInterface InterfaceOrigin { get; set; }

        //Ignored in the Database
        [SQLite.Ignore] public int AnzahlSegmente { get; set; }
        [SQLite.Ignore] public string DateiID { get; set; }
        [SQLite.Ignore] public string Ablage { get; set; }
        [SQLite.Ignore] public string Markiert { get; set; }
        [SQLite.Ignore] public string Status { get; set; }
        /// <summary>
        /// Not persisted, so a loaded order has AccountInfo null until code attaches it.
        /// </summary>
        [SQLite.Ignore] public AccountInfoEntity AccountInfo { get; set; }

        //Aggregated Information
        public string FirstOrderOrderPartyInfo { get; set; }
        public int NumberOfDoneSignatures { get; set; }
        public int NumberOfRequiredSignatures { get; set; }
        public bool ReadyToBeSigned { get; set; }
        [SQLite.Ignore]public OriginatorInfoEntity OriginatorInfo { get; set; }
        /// <summary>
        /// Neither OriginatorInfo nor Signers is stored or created by the constructor, so both
        /// start null and Signers must be created before adding to it.
        /// </summary>
        [SQLite.Ignore]public List<SignerInfoEntity> Signers { get; set; }

        /// <summary>
        /// Sets every string column to an empty string, so a new order saved without further
        /// assignment stores empty strings rather than nulls, while FkAccountEntity stays
        /// Guid.Empty.
        /// </summary>
        public BankOrderEntity()
        {
            FirstOrderOrderPartyInfo = string.Empty;
            NumberOfDoneSignatures = 0;
            NumberOfRequiredSignatures = 0;
            ReadyToBeSigned = false;

            OrderType = string.Empty;
            OrderID = string.Empty;
            DataDigest = string.Empty;
            DataDigestSignatureVersion = string.Empty;
            OrderDataAvailable = false;
            OrderDetailsAvailable = false;
            OrderDataSize = 0;
            TotalOrders = 0;
            TotalAmount = string.Empty;
            Currency = string.Empty;
        }
    }
}
