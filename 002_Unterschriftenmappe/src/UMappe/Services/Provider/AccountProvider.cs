using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using UMappe.Entities;
using UMappe.Models;
using UMappe.Persistence.ContextMgmt;
using UMappe.Persistence.ContextMgmt.SQLite;
using UMappe.Persistence.Repositories;
using UMappe.Services.Security.SecureVaultStorage;

namespace UMappe.Services.Provider
{
    public class AccountProvider : IAccountProvider
    {
        #region Fields

        private readonly IPersistenceContextBase pC;
        private readonly IUMappeSecureStorage secureStorage;
        private readonly IAccountEntityRepository accountRepo;
        private readonly IContextRepository contextRepo;
        private readonly IBankCodeEntityRepository bankCodeRepo;

        #endregion

        #region Methods

        public AccountProvider(IPersistenceContextBase persistenceContext, IUMappeSecureStorage umappeSecureStorage,
                               IAccountEntityRepository accountRepository, IContextRepository contextRepository,
                               IBankCodeEntityRepository bankCodeRepository)
        {
            pC             = persistenceContext;
            secureStorage  = umappeSecureStorage;
            accountRepo    = accountRepository;
            contextRepo    = contextRepository;
            bankCodeRepo   = bankCodeRepository;
        }

        /// <summary>
        /// This Method is used to save a new account with its keys in the database and securestorage
        /// </summary>
        /// <param name="account">the account which should be stored (null is not allowed)</param>
        /// <param name="derivedAuthKey"></param>
        /// <param name="derivedSignKey"></param>
        public void Save(AccountEntity account, DerivedKey derivedAuthKey, DerivedKey derivedSignKey)
        {
            Contract.Requires(account != null, "account should not be null while saving");
            if (account == null)
            {
                return;
            }
            if (pC.Connection == null)
            {
                return;
            }
            else
            {
                pC.Connection.RunInTransaction(() =>
                {
                    accountRepo.AddOrUpdate(account);
                    if (account.Context != null)
                    {
                        account.Context.FkAccountEntity = account.Id;
                        contextRepo.AddOrUpdate(account.Context);
                    }
                    if (account.BankCodes != null && account.BankCodes.Count > 0)
                    {
                        foreach (string bankCode in account.BankCodes)
                        {
                            if (bankCodeRepo.Load(bankCodeEntity => bankCodeEntity.FkAccountEntity == account.Id)?.ToList().FindIndex(bankCodeEntity => bankCode == bankCodeEntity.BankCode) == -1)
                            {
                                BankCodeEntity bc = new BankCodeEntity() { FkAccountEntity = account.Id, BankCode = bankCode };
                                bankCodeRepo.AddOrUpdate(bc);
                            }
                        }
                    }
                });
            }

            //store the keys away
            if (derivedAuthKey?.Key != null && derivedAuthKey.Salt != null && derivedAuthKey.Tag != null)
            {
                secureStorage.SaveKey(account, KeyType.PrivateUserEncryptionKey, derivedAuthKey);
                secureStorage.SaveKey(account, KeyType.PrivateUserAuthenticationKey, derivedAuthKey);    
            }

            if (derivedSignKey?.Key != null && derivedSignKey.Salt != null && derivedSignKey.Tag != null)
            {
                secureStorage.SaveKey(account, KeyType.PrivateUserSignatureKey, derivedSignKey);
            }

            //null is a set value so that we confirm that we delete an old key.
            secureStorage.SaveKey(account, KeyType.PublicBankAuthenticationKey, null);
            secureStorage.SaveKey(account, KeyType.PublicBankEncryptionKey, null);
            secureStorage.SaveKeyHash(account, KeyType.PublicBankAuthenticationKey);
            secureStorage.SaveKeyHash(account, KeyType.PublicBankEncryptionKey);
        }

        /// <summary>
        /// This Method is used to save a new account with its keys in the database and securestorage
        /// </summary>
        /// <param name="account">the account which should be stored (null is not allowed)</param>
        public void Save(AccountEntity account)
        {
            Contract.Requires(account != null, "account should not be null while saving");
            if (account == null)
            {
                return;
            }
            if (pC.Connection == null)
            {
                return;
            }
            else
            {
                pC.Connection.RunInTransaction(() =>
                {
                    accountRepo.AddOrUpdate(account);
                    if (account.Context != null)
                    {
                        account.Context.FkAccountEntity = account.Id;
                        contextRepo.AddOrUpdate(account.Context);
                    }
                    if (account.BankCodes != null && account.BankCodes.Count > 0)
                    {
                        foreach (string bankCode in account.BankCodes)
                        {
                            if (bankCodeRepo.Load(bankCodeEntity => bankCodeEntity.FkAccountEntity == account.Id)?.ToList().FindIndex(bankCodeEntity => bankCode == bankCodeEntity.BankCode) == -1)
                            {
                                BankCodeEntity bc = new BankCodeEntity() { FkAccountEntity = account.Id, BankCode = bankCode };
                                bankCodeRepo.AddOrUpdate(bc);
                            }
                        }
                    }
                });
            }

            //null is a set value so that we confirm that we delete an old key.
            secureStorage.SaveKey(account, KeyType.PublicBankAuthenticationKey, null);
            secureStorage.SaveKey(account, KeyType.PublicBankEncryptionKey, null);
            secureStorage.SaveKeyHash(account, KeyType.PublicBankAuthenticationKey);
            secureStorage.SaveKeyHash(account, KeyType.PublicBankEncryptionKey);
        }

        /// <summary>
        /// Gets an account with specified id
        /// </summary>
        /// <param name="id">id of the account</param>
        /// <returns>the account with specified id or null if there is no account</returns>
        public AccountEntity GetAccountById(Guid id)
        {
            AccountEntity acc = accountRepo.Load(accountEntity => accountEntity.Id == id)?.FirstOrDefault();
            if (acc == null)
            {
                return null;
            }
            //load context
            acc.Context = contextRepo.Load(contextEntity => contextEntity.FkAccountEntity == acc.Id)?.FirstOrDefault();

            //load bankcodes
            var bankCodesList = bankCodeRepo.Load(bankCodeEntity => bankCodeEntity.FkAccountEntity == acc.Id)?.ToList();

            if (bankCodesList != null && bankCodesList.Count > 0)
            {
                acc.BankCodes = new List<string>();
                foreach (BankCodeEntity bankCodeEntity in bankCodesList)
                {
                    acc.BankCodes.Add(bankCodeEntity.BankCode);
                }
            }

            //load keys
            acc.SetKey(KeyType.PublicBankAuthenticationKey, secureStorage.LoadKey(acc, KeyType.PublicBankAuthenticationKey));
            acc.SetKeyHash(KeyType.PublicBankAuthenticationKey, secureStorage.LoadKeyHash(acc, KeyType.PublicBankAuthenticationKey));
            acc.SetKey(KeyType.PublicBankEncryptionKey, secureStorage.LoadKey(acc, KeyType.PublicBankEncryptionKey));
            acc.SetKeyHash(KeyType.PublicBankEncryptionKey, secureStorage.LoadKeyHash(acc, KeyType.PublicBankEncryptionKey));

            return acc;
        }

        /// <summary>
        /// Loads all accounts including their keys which have no user side keys 
        /// (this means only the bank side keys and all other data from the database)
        /// BankCodes are always going to be loaded
        /// </summary>
        /// <returns>A list of all accounts which have no user side keys</returns>
        public List<AccountEntity> GetAllAccountsWithNoUserKeys()
        {
            List<AccountEntity> accounts = accountRepo.Load(accountEntity => true)?.ToList();
            if (accounts == null)
            {
                return null;
            }
            //load all other info and keys needed
            foreach (AccountEntity account in accounts)
            {
                //load context
                account.Context = contextRepo.Load(contextEntity => contextEntity.FkAccountEntity == account.Id)?.FirstOrDefault();

                //load bankcodes
                var bankCodesList = bankCodeRepo.Load(bankCodeEntity => bankCodeEntity.FkAccountEntity == account.Id)?.ToList();

                if (bankCodesList != null && bankCodesList.Count > 0)
                {
                    account.BankCodes = new List<string>();
                    foreach (BankCodeEntity bankCodeEntity in bankCodesList)
                    {
                        account.BankCodes.Add(bankCodeEntity.BankCode);
                    }
                }

                //load bank keys
                account.SetKey(KeyType.PublicBankAuthenticationKey, secureStorage.LoadKey(account, KeyType.PublicBankAuthenticationKey));
                account.SetKeyHash(KeyType.PublicBankAuthenticationKey, secureStorage.LoadKeyHash(account, KeyType.PublicBankAuthenticationKey));
                account.SetKey(KeyType.PublicBankEncryptionKey, secureStorage.LoadKey(account, KeyType.PublicBankEncryptionKey));
                account.SetKeyHash(KeyType.PublicBankEncryptionKey, secureStorage.LoadKeyHash(account, KeyType.PublicBankEncryptionKey));
            }

            return accounts;
        }

        /// <summary>
        /// Method to load all accounts from the database (Id, banking data, bankContext, BankCode(s), keys of the account, but only auth and encryption user keys will be loaded) 
        /// </summary>
        /// <returns></returns>
        public List<AccountEntity> GetAllAccounts(DerivedKey derivedAuthKey)
        {
            List<AccountEntity> accounts = accountRepo.Load(accountEntity => true)?.ToList();
            if (accounts == null)
            {
                return null;
            }
            //load all other info and keys needed
            foreach (AccountEntity account in accounts)
            {
                //load context
                account.Context = contextRepo.Load(contextEntity => contextEntity.FkAccountEntity == account.Id)?.FirstOrDefault();

                //load bankcodes
                var bankCodesList = bankCodeRepo.Load(bankCodeEntity => bankCodeEntity.FkAccountEntity == account.Id)?.ToList();

                if (bankCodesList != null && bankCodesList.Count > 0)
                {
                    account.BankCodes = new List<string>();
                    foreach (BankCodeEntity bankCodeEntity in bankCodesList)
                    {
                        account.BankCodes.Add(bankCodeEntity.BankCode);
                    }
                }

                //load needed keys of user and bank to check if login is possible
                //private keys checks are elsewhere --> load only hashes of bank keys! (in case of administrative jobs which do not need the authorization key)
                account.SetKey(KeyType.PrivateUserAuthenticationKey, secureStorage.LoadKey(account, KeyType.PrivateUserAuthenticationKey, derivedAuthKey));
                account.SetKey(KeyType.PrivateUserEncryptionKey, secureStorage.LoadKey(account, KeyType.PrivateUserEncryptionKey, derivedAuthKey));
                account.SetKeyHash(KeyType.PublicBankAuthenticationKey, secureStorage.LoadKeyHash(account, KeyType.PublicBankAuthenticationKey));
                account.SetKey(KeyType.PublicBankAuthenticationKey, secureStorage.LoadKey(account, KeyType.PublicBankAuthenticationKey));
                account.SetKeyHash(KeyType.PublicBankEncryptionKey, secureStorage.LoadKeyHash(account, KeyType.PublicBankEncryptionKey));
                account.SetKey(KeyType.PublicBankEncryptionKey, secureStorage.LoadKey(account, KeyType.PublicBankEncryptionKey));
            }

            return accounts;
        }

        /// <summary>
        /// Method to load all accounts from the database (Id, banking data, bankContext, BankCode(s), keys of the account, auth and sign user keys)
        /// </summary>
        /// <param name="derivedAuthKey"></param>
        /// <param name="derivedSignKey"></param>
        /// <returns></returns>
        public List<AccountEntity> GetAllAccounts(DerivedKey derivedAuthKey, DerivedKey derivedSignKey)
        {
            List<AccountEntity> accounts = accountRepo.Load(accountEntity => true)?.ToList();
            if (accounts == null)
            {
                return null;
            }
            //load all other info and keys needed
            foreach (AccountEntity account in accounts)
            {
                //load context
                account.Context = contextRepo.Load(contextEntity => contextEntity.FkAccountEntity == account.Id)?.FirstOrDefault();

                //load bankcodes
                var bankCodesList = bankCodeRepo.Load(bankCodeEntity => bankCodeEntity.FkAccountEntity == account.Id)?.ToList();

                if (bankCodesList != null && bankCodesList.Count > 0)
                {
                    account.BankCodes = new List<string>();
                    foreach (BankCodeEntity bankCodeEntity in bankCodesList)
                    {
                        account.BankCodes.Add(bankCodeEntity.BankCode);
                    }
                }

                //load needed keys of user and bank to check if login is possible
                //private keys checks are elsewhere --> load only hashes of bank keys! (in case of administrative jobs which do not need the authorization key)
                account.SetKey(KeyType.PrivateUserAuthenticationKey, secureStorage.LoadKey(account, KeyType.PrivateUserAuthenticationKey, derivedAuthKey));
                account.SetKey(KeyType.PrivateUserEncryptionKey, secureStorage.LoadKey(account, KeyType.PrivateUserEncryptionKey, derivedAuthKey));
                account.SetKey(KeyType.PrivateUserSignatureKey, secureStorage.LoadKey(account, KeyType.PrivateUserSignatureKey, derivedSignKey));
                account.SetKeyHash(KeyType.PublicBankAuthenticationKey, secureStorage.LoadKeyHash(account, KeyType.PublicBankAuthenticationKey));
                account.SetKey(KeyType.PublicBankAuthenticationKey, secureStorage.LoadKey(account, KeyType.PublicBankAuthenticationKey));
                account.SetKeyHash(KeyType.PublicBankEncryptionKey, secureStorage.LoadKeyHash(account, KeyType.PublicBankEncryptionKey));
                account.SetKey(KeyType.PublicBankEncryptionKey, secureStorage.LoadKey(account, KeyType.PublicBankEncryptionKey));
            }

            return accounts;
        }

        /// <summary>
        /// Method to load all accounts from the database (Id, banking data, bankContext, BankCode(s), keys of the account, but only hashes of auth bank key will be loaded !!) 
        /// </summary>
        /// <returns></returns>
        public List<AccountEntity> GetAllAccounts()
        {
            List<AccountEntity> accounts = accountRepo.Load(accountEntity => true)?.ToList();
            if (accounts == null)
            {
                return null;
            }
            //load all other info and keys needed
            foreach (AccountEntity account in accounts)
            {
                //load context
                account.Context = contextRepo.Load(contextEntity => contextEntity.FkAccountEntity == account.Id)?.FirstOrDefault();

                //load bankcodes
                var bankCodesList = bankCodeRepo.Load(bankCodeEntity => bankCodeEntity.FkAccountEntity == account.Id)?.ToList();

                if (bankCodesList != null && bankCodesList.Count > 0)
                {
                    account.BankCodes = new List<string>();
                    foreach (BankCodeEntity bankCodeEntity in bankCodesList)
                    {
                        account.BankCodes.Add(bankCodeEntity.BankCode);
                    }
                }

                //only hashes of bank keys are needed for the login proceedure. Sometimes only the hash is used (in administrative jobs which do not need the authorization key)
                account.SetKeyHash(KeyType.PublicBankAuthenticationKey, secureStorage.LoadKeyHash(account, KeyType.PublicBankAuthenticationKey));
            }

            return accounts;
        }

        /// <summary>
        /// Checks for the first account with banking keys which have been sent to the bank.
        /// </summary>
        /// <returns>true if there is one account existing which has been prepared</returns>
        public bool FullInitializedAccountsAvailable()
        {
            IEnumerable<AccountEntity> iniedAccounts = accountRepo.Load(accountEntity => accountEntity.HiaHasBeenSentToBankServer &&
                                                                              accountEntity.IniHasBeenSentToBankServer &&
                                                                              accountEntity.BankKeysConfirmedByUser);
            return iniedAccounts?.Any() == true;
        }

        /// <summary>
        /// Deletes an Account from the database (cascades context), the keys are deleted through the events of the add and delete functions given through the securestorage interface
        /// Get AccountEntity list, find the AccountEntity with the same id
        /// </summary>
        /// <param name="account">the account which should be deleted</param>
        public bool DeleteAccount(AccountEntity account)
        {
            bool deleted = false;
            bool contextWasDeleted;

            if (account != null)
            {
                AccountEntity acc = GetAllAccounts()?.Find(accountEntity => accountEntity.Id == account.Id);
                if (acc == null)
                {
                    return false;
                }
                else
                {
                    // delete context (card etc)
                    contextWasDeleted = acc.Context != null;
                    if (contextWasDeleted)
                    {
                        contextRepo.Remove(acc.Context);
                    }
                    // delete bank codes
                    if (acc.BankCodes != null)
                    {
                        bankCodeRepo.RemoveAllThat(bankCodeEntity => bankCodeEntity.FkAccountEntity == acc.Id);
                    }

                    //delete account itself
                    accountRepo.Remove(acc);
                    deleted = true;
                }
            }

            return deleted;
        }
        #endregion
    }
}
