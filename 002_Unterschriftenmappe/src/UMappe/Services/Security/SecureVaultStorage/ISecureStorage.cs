namespace UMappe.Services.Security.SecureVaultStorage
{
    /// <summary>
    /// Secure key/value storage of the platform.
    /// </summary>
    public interface ISecureStorage
    {
        string GetValueForKey(string key);
        void SaveValueWithKey(string key, string value);
        bool HasKey(string key);
        void DeleteValueWithKey(string key);
    }
}
