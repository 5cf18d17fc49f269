using UMappe.Entities;
using UMappe.Models;

namespace UMappe.Services.Validator
{
    /// <summary>
    /// Checks whether an account already has all its private user keys.
    /// </summary>
    public static class AccountUserKeysExistenceValidator
    {
        public static bool Validate(AccountEntity account)
        {
            return account != null &&
                   account.GetKey(KeyType.PrivateUserAuthenticationKey) != null &&
                   account.GetKey(KeyType.PrivateUserEncryptionKey) != null &&
                   account.GetKey(KeyType.PrivateUserSignatureKey) != null;
        }
    }

    /// <summary>
    /// Checks whether the EBICS access data (context) of an account is complete.
    /// </summary>
    public static class AccountContextValidator
    {
        public static bool Validate(AccountEntity account)
        {
            return account?.Context != null &&
                   !string.IsNullOrWhiteSpace(account.Context.Url) &&
                   !string.IsNullOrWhiteSpace(account.Context.HostId) &&
                   !string.IsNullOrWhiteSpace(account.Context.PartnerId) &&
                   !string.IsNullOrWhiteSpace(account.Context.UserId);
        }
    }
}
