/*
 * Holds one account's stored settings and status flags, together with keys and key hashes per
 * KeyType kept in private dictionaries. The SQLite attribute marks Context and BankCodes as
 * ignored, so they are not stored with the row and other code must fill them. Keys and hashes are
 * reached only through the set and get methods. These replace an entry when the same type is set
 * again, and return a default instead of throwing when nothing is stored.
 */
using SQLite;
using System;
using System.Collections.Generic;
using UMappe.Models;

namespace UMappe.Entities
{
    public class AccountEntity : EntityBase
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IniHasBeenSentToBankServer { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool HiaHasBeenSentToBankServer { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool BankKeysConfirmedByUser { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public string AlternateUrl { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public string AlternateHostID { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public string AlternateMemberID { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public string AlternateCustomerID { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool EnabledFetchingInfos { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool Disabled { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool NeedsNewBankKeysConfirmation { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool BankKeysHaveChanged { get; set; }

        /// <summary>
        /// The constructor does not set this, so it stays null until assigned.
        /// </summary>
        [SQLite.Ignore]
        public ContextEntity Context { get; set; }

        /// <summary>
        /// This is also skipped by SQLite and not created by the constructor, so it is null until
        /// set.
        /// </summary>
        [SQLite.Ignore]
        public List<string> BankCodes { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public string BIC { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public string Name { get; set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public string Description { get; set; }

        Dictionary<KeyType, Key> _keys;
        Dictionary<KeyType, byte[]> _hashValues;

        /// <summary>
        /// Strings start empty and flags start false, except EnabledFetchingInfos, which starts
        /// true; AlternateMemberID and AlternateCustomerID are not assigned and start null, and
        /// Origin starts as Local.
        /// </summary>
        public AccountEntity()
        {
            BIC = String.Empty;
            Name = String.Empty;
            Description = String.Empty;
            EnabledFetchingInfos = true;
            _keys = new Dictionary<KeyType, Key>();
            IniHasBeenSentToBankServer = false;
            BankKeysHaveChanged = false;
            AlternateUrl = String.Empty;
            NeedsNewBankKeysConfirmation = false;
            AlternateHostID = String.Empty;
            HiaHasBeenSentToBankServer = false;
            Disabled = false;
            BankKeysConfirmedByUser = false;
            _hashValues = new Dictionary<KeyType, byte[]>();
            Origin = Origin.Local;
        }

        /// <summary>
        /// Stores the given dictionary itself, not a copy, so the caller's later changes show up
        /// here; it replaces every key set before.
        /// </summary>
        public void SetKeys(Dictionary<KeyType, Key> keys)
        {
            _keys = keys;
        }

        /// <summary>
        /// Removing first lets Add succeed when the type is already present, so a second call for
        /// the same type replaces the first key.
        /// </summary>
        public void SetKey(KeyType keyType, Key key)
        {
            if (_keys.ContainsKey(keyType))
            {
                _keys.Remove(keyType);
            }

            _keys.Add(keyType, key);
        }

        /// <summary>
        /// TryGetValue leaves key at its default when the type is missing, so callers get that
        /// default rather than an exception.
        /// </summary>
        public Key GetKey(KeyType keyType)
        {
            Key key;
            _keys.TryGetValue(keyType, out key);

            return key;
        }

        /// <summary>
        /// Same replace-on-repeat rule as SetKey; the array reference is stored as given.
        /// </summary>
        public void SetKeyHash(KeyType keyType, byte[] hashValue)
        {
            if (_hashValues.ContainsKey(keyType))
            {
                _hashValues.Remove(keyType);
            }

            _hashValues.Add(keyType, hashValue);
        }

        /// <summary>
        /// Returns null when no hash was stored for the type.
        /// </summary>
        public byte[] GetKeyHash(KeyType keyType)
        {
            byte[] hashValue;
            _hashValues.TryGetValue(keyType, out hashValue);

            return hashValue;
        }

        public Origin Origin { get; set; }
    }
}
