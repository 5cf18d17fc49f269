namespace UMappe.Models
{
    /// <summary>
    /// DTO for derived key data
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
    public class DerivedKey
    {
        /// <summary>
        /// Derived key itself
        /// </summary>
        public byte[] Key { get; set; }
        /// <summary>
        /// Salt
        /// </summary>
        public byte[] Salt { get; set; }
        /// <summary>
        /// Tag, for encryption/decryption. Not used for key derivation.
        /// </summary>
        public byte[] Tag { get; set; }

        /// <summary>
        /// Creates a default object
        /// </summary>
        public DerivedKey() { }

        /// <summary>
        /// Creates a filled object
        /// </summary>
        /// <param name="key">Derived key</param>
        /// <param name="salt">Salt</param>
        /// <param name="tag">Tag</param>
        public DerivedKey(byte[] key, byte[] salt, byte[] tag)
        {
            // The arrays are stored by reference, not copied. Later changes to the caller's arrays
            // show through here. None of the arguments is checked, so any of them may be null.
            Key = key;
            Salt = salt;
            Tag = tag;
        }
    }
}
