using System;

namespace UMappe.Models
{
    /// <summary>
    /// Helper class for public key data
    /// </summary>
    public class PublicKey
    {
        /// <summary>
        /// Date of key creation
        /// </summary>
        public string Timestamp { get; set; }

        /// <summary>
        /// Version of key algorithm
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Modulus
        /// </summary>
        public string Modulus { get; set; }

        /// <summary>
        /// Exponent
        /// </summary>
        public string Exponent { get; set; }
    }
}
