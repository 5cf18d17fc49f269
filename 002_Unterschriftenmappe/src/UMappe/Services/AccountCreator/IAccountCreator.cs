using UMappe.Entities;

namespace UMappe.Services.AccountCreator
{
    /// <summary>
    /// Creates accounts and their user keys.
    /// </summary>
    public interface IAccountCreator
    {
        void SetSigningPassword(string pwd);
        void SetAuthenticationPassword(string pwd);
        void Save(AccountEntity account);
        void GenerateAuthCryptKeysForAccount(ref AccountEntity account);
        void GenerateSignKeyForAccount(ref AccountEntity account);
        AccountEntity CreateEmptyAccount(string customerID, string userID, string hostID, string url, string blz);
        void Reset();
    }
}
