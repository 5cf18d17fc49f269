using System;
using System.Collections.Generic;
using UMappe.Entities;
using UMappe.Models;

namespace UMappe.Services.Provider
{
    /// <summary>
    /// Stores and loads the accounts with their keys.
    /// </summary>
    public interface IAccountProvider
    {
        void Save(AccountEntity account, DerivedKey derivedAuthKey, DerivedKey derivedSignKey);
        void Save(AccountEntity account);
        AccountEntity GetAccountById(Guid id);
        List<AccountEntity> GetAllAccountsWithNoUserKeys();
        List<AccountEntity> GetAllAccounts(DerivedKey derivedAuthKey);
        List<AccountEntity> GetAllAccounts(DerivedKey derivedAuthKey, DerivedKey derivedSignKey);
        List<AccountEntity> GetAllAccounts();
        bool FullInitializedAccountsAvailable();
        bool DeleteAccount(AccountEntity account);
    }
}
