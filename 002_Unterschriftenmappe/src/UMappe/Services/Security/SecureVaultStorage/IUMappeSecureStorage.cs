using UMappe.Entities;
using UMappe.Models;

namespace UMappe.Services.Security.SecureVaultStorage
{
    /// <summary>
    /// Keys and FKP credentials of the app in the secure storage.
    /// </summary>
    public interface IUMappeSecureStorage
    {
        DerivedKey LoadAesKey(KeyType keyType);
        void SaveAesKey(KeyType keyType, DerivedKey key);
        void DeleteAesKey(KeyType keyType);
        void SaveKey(AccountEntity account, KeyType keyType, DerivedKey derivedKey);
        void SaveKeyHash(AccountEntity account, KeyType keyType);
        Key LoadKey(AccountEntity account, KeyType keyType, DerivedKey derivedKey = null);
        byte[] LoadKeyHash(AccountEntity account, KeyType keyType);
        void SaveFKPUserID(string userId);
        string LoadFKPUserID();
        void DeleteFKPUserID();
        void SaveFKPPassword(string password);
        string LoadFKPPassword();
        void DeleteFKPPassword();
        void SaveFKPBankcode(string bankcode);
        string LoadFKPBankcode();
        void DeleteFKPBankcode();
        void SaveFKPUrl(string url);
        string LoadFKPUrl();
        void DeleteFKPUrl();
    }
}
