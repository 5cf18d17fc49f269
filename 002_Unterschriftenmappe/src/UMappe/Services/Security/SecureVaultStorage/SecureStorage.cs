namespace UMappe.Services.Security.SecureVaultStorage
{
    using System;
    using UMappe.Testing;

    /// <summary>
    /// Secure storage implementation containing all functions working with the secure storage.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SecureStorage : ISecureStorage
    {
        /// <summary>
        /// Get a value by its key.
        /// </summary>
        /// <param name="key">The key to look up the value</param>
        /// <returns>The value belonging to the given key or empty string if there is no value for the given key.</returns>
        public string GetValueForKey(string key)
        {
            // Only reading swallows platform errors: they are traced and an empty string is
            // returned. Save, HasKey and Delete let exceptions propagate.
            try
            {
                // A missing key and a stored empty value both yield an empty string. Use HasKey to
                // tell them apart.
                return Plugin.SecureStorage.CrossSecureStorage.Current.HasKey(key) ? Plugin.SecureStorage.CrossSecureStorage.Current.GetValue(key, string.Empty) : string.Empty;
            }
            catch (Exception ex)
            {
                Diagnostics.Trace.TraceError("Error getting value in SecureKeyStorage of the corresponding platform", ex, Diagnostics.CustomExceptionTypes.SECURESTORAGE_ERROR);
            }

            return string.Empty;
        }

        /// <summary>
        /// Save a value with a given key.
        /// </summary>
        /// <param name="key">The key to identify the value</param>
        /// <param name="value">The value to save</param>
        public void SaveValueWithKey(string key, string value)
        {
            Plugin.SecureStorage.CrossSecureStorage.Current.SetValue(key, value);
        }

        /// <summary>
        /// Check if a key is already existing in the secure storage.
        /// </summary>
        /// <param name="key">The key to check for</param>
        /// <returns>True if a value with the given key exists.</returns>
        public bool HasKey(string key)
        {
            return Plugin.SecureStorage.CrossSecureStorage.Current.HasKey(key);
        }

        /// <summary>
        /// Delete a value from secure storage
        /// </summary>
        /// <param name="key">The key for the value to delete</param>
        public void DeleteValueWithKey(string key)
        {
            Plugin.SecureStorage.CrossSecureStorage.Current.DeleteKey(key);
        }
    }
}
