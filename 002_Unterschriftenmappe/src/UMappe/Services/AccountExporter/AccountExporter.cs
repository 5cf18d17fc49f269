using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Models;
using UMappe.Services.AccountImporter;
using UMappe.Services.Provider;
using UMappe.Services.Security;
using UMappe.Services.Security.SecureVaultStorage;

namespace UMappe.Services.AccountExporter

{
    /// <summary>
    /// Exports all bank account data in encrypted segments to be transferred to another device running UMappe
    /// </summary>
    public class AccountExporter : IAccountExporter
    {
        private readonly IAccountProvider _accountProvider;
        private readonly IAuthenticator _authenticator;
        private readonly IUMappeSecureStorage _secureStorage;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="accountProvider">An object to get all bank accounts and keys from</param>
        /// <param name="authenticator">An object to authenticate the user with</param>
        /// <param name="secureStorage">An object to get the FKP account data from</param>
        public AccountExporter(IAccountProvider accountProvider, IAuthenticator authenticator, IUMappeSecureStorage secureStorage)
        {
            _accountProvider = accountProvider;
            _authenticator = authenticator;
            _secureStorage = secureStorage;
        }

        /// <summary>
        /// Returns the exported and encrypted accounts in multiple segments of up to 1000 characters of encrypted data each
        /// </summary>
        /// <param name="authPassword">The password to authenticate the user with</param>
        /// <param name="signPassword">The password to create a signature with over the data</param>
        /// <param name="cryptPassword">The password to encrypt the data with</param>
        /// <returns>An array of JSON serialized objects containing the IV, salt and encrypted account data, one object per segment</returns>
        public string[] ExportAllAccountsToJSONSegments(string authPassword, string signPassword, string cryptPassword)
        {
            // The non-short-circuit & runs both authentications every time. Accounts are read only
            // when both succeed, and they are read with both resulting keys.
            if (_authenticator.Authenticate(authPassword, KeyType.AuthenticationPasswordKey, out var authenticationKey) & _authenticator.Authenticate(signPassword, KeyType.SignaturePasswordKey, out var signatureKey))
            {
                // Get all accounts
                var accounts = _accountProvider.GetAllAccounts(authenticationKey, signatureKey);
                // A null or empty account list falls through to the empty result. If accounts
                // exist but none has FKP origin, the empty list is still serialized, encrypted and
                // exported.
                if (accounts != null && accounts.Count > 0)
                {
                    // Get the FKP accounts from accounts
                    accounts = accounts.Where(x => x.Origin == Origin.FKP).ToList();

                    var accountValues = new List<AccountFromJSON>();
                    foreach (var account in accounts)
                    {
                        // get the keys of the account
                        var privateUserAuthenticationKey = account.GetKey(KeyType.PrivateUserAuthenticationKey);
                        var privateUserEncryptionKey = account.GetKey(KeyType.PrivateUserEncryptionKey);
                        var privateUserSignatureKey = account.GetKey(KeyType.PrivateUserSignatureKey);
                        
                        var accountFromJSON = new AccountFromJSON();

                        // fill the account data object with entries from account
                        var bankData = new BankData
                        {
                            BIC = account.BIC,
                            BLZ = account.BankCodes,
                            Url = account.Context.Url,
                            Host = account.Context.HostId,
                            Customer = account.Context.PartnerId,
                            User = account.Context.UserId,
                            Origin = (int)account.Origin,
                            HiaHasBeenSentToBankServer = account.HiaHasBeenSentToBankServer,
                            IniHasBeenSentToBankServer = account.IniHasBeenSentToBankServer,
                            BankKeysConfirmedByUser = account.BankKeysConfirmedByUser
                        };

                        // Keys are added in the order encryption, authentication, signature. A key
                        // that is missing or has no data is skipped, so the keychain can hold zero
                        // to three entries and position does not identify the key type.
                        var keychain = new List<Keychain>();

                        // create a keychain object for the encryption key
                        if (privateUserEncryptionKey != null && privateUserEncryptionKey.Data != null && privateUserEncryptionKey.Data.Length > 0)
                        {
                            var privateUserEncryptionKeychainObject = new Keychain
                            {
                                ASN1KEY = Convert.ToBase64String(privateUserEncryptionKey.Data),
                                Usage = new List<string>
                                {
                                    privateUserEncryptionKey.Version
                                }
                            };

                            keychain.Add(privateUserEncryptionKeychainObject);
                        }
                        
                        // create a keychain object for the authentication key
                        if (privateUserAuthenticationKey != null && privateUserAuthenticationKey.Data != null && privateUserAuthenticationKey.Data.Length > 0)
                        {
                            var privateUserAuthenticationKeychainObject = new Keychain
                            {
                                ASN1KEY = Convert.ToBase64String(privateUserAuthenticationKey.Data),
                                Usage = new List<string>
                                {
                                    privateUserAuthenticationKey.Version
                                }
                            };

                            keychain.Add(privateUserAuthenticationKeychainObject);
                        }

                        // create a keychain object for the signature key
                        if (privateUserSignatureKey != null && privateUserSignatureKey.Data != null && privateUserSignatureKey.Data.Length > 0)
                        {
                            var privateUserSignatureKeychainObject = new Keychain
                            {
                                ASN1KEY = Convert.ToBase64String(privateUserSignatureKey.Data),
                                Usage = new List<string>
                                {
                                    privateUserSignatureKey.Version
                                }
                            };
                            keychain.Add(privateUserSignatureKeychainObject);
                        }

                        accountFromJSON.BankData = new List<BankData>
                        {
                            bankData
                        };

                        accountFromJSON.Keychain = keychain;

                        // When no license is set, the property keeps its default value.
                        if (Settings.License != null)
                        {
                            accountFromJSON.License = Settings.License;
                        }

                        // get fkp account data from secure storage
                        accountFromJSON.FKPSettings = new FKPSettings
                        {
                            FKPLogin = _secureStorage.LoadFKPUserID(),
                            FKPPassword = _secureStorage.LoadFKPPassword(),
                            FKPBankcode = _secureStorage.LoadFKPBankcode(),
                            FKPUrl = _secureStorage.LoadFKPUrl()
                        };
                        
                        // The license and FKP settings come from global settings and secure
                        // storage rather than from the account. Every exported entry therefore
                        // carries identical values for them.
                        accountValues.Add(accountFromJSON);
                    }
                    
                    var json = JsonConvert.SerializeObject(accountValues);

                    // create random IV
                    var iv = CryptoHandler.CreateRandomBytes(0x10);

                    // create random salt
                    var salt = CryptoHandler.CreateRandomBytes(0x8);

                    // get the raw encrypted data
                    byte[] encryptedAccounts = null;
                    // Encrypt returns its result through the ref parameter. The UTF-8 bytes of the
                    // JSON are encrypted with a key derived from cryptPassword and the random
                    // salt.
                    AccountDataDecrypter.Encrypt(cryptPassword, salt, iv, ref encryptedAccounts, Encoding.UTF8.GetBytes(json));
                    
                    // convert encryped data to Base64
                    var data = Convert.ToBase64String(encryptedAccounts);
                    
                    // split the Base64 encoded data into segments of 1000 characters each
                    var segments = ChunksUpto(data, 1000).ToList();

                    // Every segment repeats the same IV and salt, because the whole payload is
                    // encrypted once. Segments must be joined in page order and Base64-decoded as
                    // one string before decrypting. For example, 2500 Base64 characters give three
                    // segments of 1000, 1000 and 500 characters, each with NumPages 3 and Page 1,
                    // 2 and 3.
                    var page = 0;
                    var segmentsJSONObjects = new List<AccountSegmentJsonData>();

                    foreach (var segment in segments)
                    {
                        // Pages are numbered from 1, so the counter is incremented before it is
                        // used.
                        page++;
                        var segmentJSONObject = new AccountSegmentJsonData
                        {
                            Data = segment,
                            IV = Convert.ToBase64String(iv),
                            Salt = Convert.ToBase64String(salt),
                            NumPages = segments.Count,
                            Page = page,
                            Version = ImportConstants.SegmentVersion
                        };
                        
                        segmentsJSONObjects.Add(segmentJSONObject);
                    }

                    var resultList = new List<string>();

                    foreach (var segmentJSONObject in segmentsJSONObjects)
                    {
                        resultList.Add(JsonConvert.SerializeObject(segmentJSONObject));
                    }

                    return resultList.ToArray();
                }
            }

            // This is returned when either authentication fails or no accounts could be read.
            return Array.Empty<string>();
        }

        /// <summary>
        /// Splits nr into pieces of at most ns characters, and only the last piece can be shorter.
        /// An empty nr yields no pieces. ns must be positive, because zero would never advance i.
        /// </summary>
        private IEnumerable<string> ChunksUpto(string nr, int ns)
        {
            for (var i = 0; i < nr.Length; i += ns)
                yield return nr.Substring(i, Math.Min(ns, nr.Length - i));
        }
    }
}
