/*
 * Converts a JSON array of exported account records into AccountEntity objects. Marshall and
 * MarshallMigration deserialize the text. A JsonException is logged through Trace and yields an
 * empty list instead of propagating. For each record, the user keys from its keychains are decoded
 * into one dictionary keyed by KeyType. Each bank entry of the record becomes its own
 * AccountEntity, which receives that dictionary plus the bank key hashes parsed from hex.
 * MarshallMigration reads the A-suffixed record types on iOS and the plain ones elsewhere, and
 * only Marshall also hands back license and FKP settings through its ref parameters.
 */
#pragma warning disable CS1591
#pragma warning disable CS1573
#pragma warning disable CS0465
#pragma warning disable CS0466
#pragma warning disable CS0612
namespace UMappe.Services.AccountImporter
{
    using Newtonsoft.Json;
    using Diagnostics;
    using Entities;
    using Models;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Xamarin.Forms;
    using XML.DTO.pain_007_001_02;

    public class AccountJsonMarshaller
    {
        public List<AccountEntity> Marshall(string value, ref License importedLicense, ref FKPSettings importedFKPSettings)
        {
            // Null or empty input throws ArgumentNullException rather than giving an empty list,
            // unlike malformed JSON, which is swallowed below.
            if (String.IsNullOrEmpty(value))
                throw new ArgumentNullException(value);

            var accounts = new List<AccountEntity>();
            AccountFromJSON[] accountsFromJSON = null;

            try
            {
                accountsFromJSON = JsonConvert.DeserializeObject<AccountFromJSON[]>(value);
            }
            catch (JsonException jsonException)
            {
                Trace.TraceInformation("Deserialization.Exception", new Dictionary<string, string>
                {
                    { "Exception.Message", jsonException.Message },
                    { "Exception.Source", jsonException.Source },
                    { "Exception.StackTrace", jsonException.StackTrace }
                });
            }

            // Both a swallowed deserialization failure and a JSON literal null end here with an
            // empty list.
            if (accountsFromJSON == null)
                return accounts;

            for (var i = 0; i < accountsFromJSON.Length; i++)
            {
                var account = accountsFromJSON[i];
                // The keys are decoded once per record and shared by every bank entry of that
                // record.
                var keys = Keychains(account.Keychain);

                // Each iteration overwrites the ref values, so with several records the caller
                // gets the settings and license of the last one. With an empty array, the caller's
                // values stay untouched.
                importedFKPSettings = account.FKPSettings;
                importedLicense = account.License;

                accounts.AddRange(Banks(account.BankData, keys));
            }

            return accounts;
        }

        public List<AccountEntity> MarshallMigration(string value)
        {
            if (String.IsNullOrEmpty(value))
                throw new ArgumentNullException(value);
            // The platform alone decides which DTO shape the text is read as. The two branches
            // differ only in the types they deserialize into.
            bool isApple = Device.RuntimePlatform == Device.iOS;
            var accounts = new List<AccountEntity>();
            if (isApple)
            {
                AccountFromJSONA[] accountsFromJSON = null;

                try
                {
                    accountsFromJSON = JsonConvert.DeserializeObject<AccountFromJSONA[]>(value);
                }
                catch (JsonException jsonException)
                {
                    Trace.TraceInformation("Deserialization.Exception", new Dictionary<string, string>
                    {
                        { "Exception.Message", jsonException.Message },
                        { "Exception.Source", jsonException.Source },
                        { "Exception.StackTrace", jsonException.StackTrace }
                    });
                }

                if (accountsFromJSON == null)
                    return accounts;

                foreach (var account in accountsFromJSON)
                {
                    var keys = Keychains(account.Keychain);
                    accounts.AddRange(Banks(account.BankData, keys));
                }
            }
            else
            {
                AccountFromJSON[] accountsFromJSON = null;

                try
                {
                    accountsFromJSON = JsonConvert.DeserializeObject<AccountFromJSON[]>(value);
                }
                catch (JsonException jsonException)
                {
                    Trace.TraceInformation("Deserialization.Exception", new Dictionary<string, string>
                    {
                        { "Exception.Message", jsonException.Message },
                        { "Exception.Source", jsonException.Source },
                        { "Exception.StackTrace", jsonException.StackTrace }
                    });
                }

                if (accountsFromJSON == null)
                    return accounts;

                foreach (var account in accountsFromJSON)
                {
                    var keys = Keychains(account.Keychain);
                    accounts.AddRange(Banks(account.BankData, keys));
                }
            }

            return accounts;
        }
        /// <summary>
        /// Looked up by the first character of a usage string. For example, a usage "S002" yields
        /// "S", which maps to PrivateUserSignatureKey.
        /// </summary>
        private static readonly Dictionary<string, KeyType> UserKeyTypes = new Dictionary<string, KeyType>
        {
            { "S", KeyType.PrivateUserSignatureKey },
            { "A", KeyType.PrivateUserAuthenticationKey },
            { "V", KeyType.PrivateUserEncryptionKey },
        };

        /// <summary>
        /// There is no "S" entry, so a bank usage starting with "S", or any other unlisted letter,
        /// resolves to default(KeyType).
        /// </summary>
        private static readonly Dictionary<string, KeyType> BankKeyTypes = new Dictionary<string, KeyType>
        {
            { "A", KeyType.PublicBankAuthenticationKey },
            { "V", KeyType.PublicBankEncryptionKey },
        };

        /// <summary>
        /// Every usage string of a keychain produces its own Key. The Key's Version is the whole
        /// usage string, and its Data is the base64-decoded ASN1KEY. A keychain with two usages is
        /// therefore decoded twice into two separate Key objects.
        /// </summary>
        private static Dictionary<KeyType, Key> Keychains(IEnumerable<Keychain> keychains)
        {
            var keys = new Dictionary<KeyType, Key>();

            foreach (var keychain in keychains ?? new List<Keychain>())
            {
                foreach (var usage in keychain.Usage ?? new List<string>())
                {
                    var key = new Key
                    {
                        Version = usage,
                        Data = Convert.FromBase64String(keychain.ASN1KEY)
                    };

                    var keyType = AccountJsonMarshaller.Keytype(usage, UserKeyTypes);

                    // Add throws ArgumentException when two usages resolve to the same KeyType.
                    // This happens with two "A…" usages, or with two unknown letters that both
                    // fall back to default(KeyType).
                    keys.Add(keyType, key);
                }
            }

            return keys;
        }

        /// <summary>
        /// Same decoding as the overload above, for the KeychainA shape read on iOS during
        /// migration.
        /// </summary>
        private static Dictionary<KeyType, Key> Keychains(IEnumerable<KeychainA> keychains)
        {
            var keys = new Dictionary<KeyType, Key>();

            foreach (var keychain in keychains ?? new List<KeychainA>())
            {
                foreach (var usage in keychain.Usage ?? new List<string>())
                {
                    var key = new Key
                    {
                        Version = usage,
                        Data = Convert.FromBase64String(keychain.ASN1KEY)
                    };

                    var keyType = AccountJsonMarshaller.Keytype(usage, UserKeyTypes);

                    keys.Add(keyType, key);
                }
            }

            return keys;
        }

        /// <summary>
        /// Builds one AccountEntity per bank entry, filling connection context, bank codes, BIC,
        /// origin flags, bank key hashes and the shared user keys.
        /// </summary>
        private static IEnumerable<AccountEntity> Banks(IEnumerable<BankData> banks, Dictionary<KeyType, Key> keys)
        {
            var accounts = new List<AccountEntity>();

            foreach (var bank in banks ?? new List<BankData>())
            {
                var account = new AccountEntity
                {
                    EnabledFetchingInfos = true,
                    Context = new ContextEntity(bank.Url, bank.Host, bank.Customer, bank.User),
                    BankCodes = bank.BLZ ?? new List<string>(),
                    BIC = bank.BIC
                };

                // Origin 3 maps to Origin.FKP and keeps the INI, HIA and confirmation flags from
                // the data. Any other value is stored as SFirmSMB with all three flags forced to
                // true.
                if (bank.Origin == 3)
                {
                    account.Origin = Origin.FKP;
                    account.IniHasBeenSentToBankServer = bank.IniHasBeenSentToBankServer;
                    account.HiaHasBeenSentToBankServer = bank.HiaHasBeenSentToBankServer;
                    account.BankKeysConfirmedByUser = bank.BankKeysConfirmedByUser;
                }
                else
                {
                    account.Origin = Origin.SFirmSMB;
                    account.IniHasBeenSentToBankServer = true;
                    account.HiaHasBeenSentToBankServer = true;
                    account.BankKeysConfirmedByUser = true;
                }

                foreach (var bankkey in bank.Bankkeys ?? new List<Bankkey>())
                {
                    // The hex hash is parsed once per bank key and then assigned to each KeyType
                    // its usages resolve to.
                    var hash = AccountJsonMarshaller.Hash(bankkey.Hash);

                    foreach (var key in bankkey.Usage ?? new List<string>())
                    {
                        var keyType = AccountJsonMarshaller.Keytype(key, BankKeyTypes);

                        account.SetKeyHash(keyType, hash);
                    }
                }

                // Every account built from one record receives the same dictionary instance passed
                // in by the caller.
                account.SetKeys(keys);

                accounts.Add(account);
            }

            return accounts;
        }

        /// <summary>
        /// Migration variant for the A-shaped data. Every account is always SFirmSMB with the three
        /// flags set to true, and no BIC is assigned.
        /// </summary>
        private static IEnumerable<AccountEntity> Banks(IEnumerable<BankDataA> banks, Dictionary<KeyType, Key> keys)
        {
            var accounts = new List<AccountEntity>();

            foreach (var bank in banks ?? new List<BankDataA>())
            {
                var account = new AccountEntity
                {
                    IniHasBeenSentToBankServer = true,
                    HiaHasBeenSentToBankServer = true,
                    BankKeysConfirmedByUser = true,
                    EnabledFetchingInfos = true,
                    Origin = Origin.SFirmSMB,
                    Context = new ContextEntity(bank.Url, bank.Host, bank.Customer, bank.User),
                    BankCodes = bank.BLZ ?? new List<string>()
                };

                // The null check and the ?? fallback both guard the same case. Without bank keys,
                // the account just gets no key hashes.
                if (bank.Bankkeys != null)
                {
                    foreach (var bankkey in bank.Bankkeys ?? new List<BankkeyA>())
                    {
                        var hash = AccountJsonMarshaller.Hash(bankkey.Hash);

                        foreach (var key in bankkey.Usage ?? new List<string>())
                        {
                            var keyType = AccountJsonMarshaller.Keytype(key, BankKeyTypes);

                            account.SetKeyHash(keyType, hash);
                        }
                    }
                }


                account.SetKeys(keys);

                accounts.Add(account);
            }

            return accounts;
        }

        /// <summary>
        /// Only the first character of the usage is looked up. An empty usage string makes
        /// Substring throw ArgumentOutOfRangeException. An unmatched letter leaves kt at
        /// default(KeyType), and the failed TryGetValue result is ignored.
        /// </summary>
        private static KeyType Keytype(string usage, IReadOnlyDictionary<string, KeyType> keyTypes)
        {
            var key = usage.Substring(0, 1);

            keyTypes.TryGetValue(key, out KeyType kt);

            return kt;
        }

        /// <summary>
        /// Reads the string as pairs of hex digits taken from even offsets. For example, "0AFF"
        /// gives offsets 0 and 2, so "0A" becomes 10 and "FF" becomes 255, producing {10, 255}. An
        /// odd length makes the last Substring throw, and a null string throws on hex.Length.
        /// </summary>
        private static byte[] Hash(string hexHash)
        {
            var hex = hexHash;

            return Enumerable.Range(0, hex.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(hex.Substring(x, 2), 16)).ToArray();
        }
    }
}
