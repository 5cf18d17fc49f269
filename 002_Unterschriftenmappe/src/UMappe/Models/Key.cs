using System;
using System.Diagnostics.CodeAnalysis;
using UMappe.Services.Security;

namespace UMappe.Models
{
    /// <summary>
    /// Stores public key data
    /// </summary>
    public class Key
    {
        /// <summary>
        /// Date of key creation
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        public string Timestamp { get; set; }
        /// <summary>
        /// Algorithm used for key creation
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        public string Version { get; set; }
        /// <summary>
        /// Key as byte array
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        public byte[] Data { get; set; }

        /// <summary>
        /// Public key creation from DTO
        /// </summary>
        /// <param name="keyDto">Public key DTO</param>
        /// <param name="type">Type of public key</param>
        public Key(PublicKey keyDto, KeyType type)
        {
            Version = keyDto.Version;
            // Modulus and Exponent must both be Base64. Convert.FromBase64String throws
            // FormatException on malformed text and ArgumentNullException on null, so the
            // constructor fails and no Key is created.
            Data = KeyConverter.ConvertComponentsToPublicDer(Convert.FromBase64String(keyDto.Modulus), Convert.FromBase64String(keyDto.Exponent));
        }

        /// <summary>
        /// Public key - copy constructor
        /// </summary>
        /// <param name="other">Public key object that should be copied</param>
        public Key(Key other)
        {
            Version = other.Version;
            // This copies the array reference only, so both Key objects share one byte buffer.
            // Changing its contents affects both.
            Data = other.Data;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public Key() { }

        /// <summary>
        /// Resets all attributes of the object to defaults
        /// </summary>
        public void Reset()
        {
            // Version becomes an empty string rather than null, so code reading Version after
            // Reset sees "" while Data is null.
            Version = string.Empty;
            Data = null;
        }
    }
}
