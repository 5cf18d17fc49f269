namespace UMappe.Services.Security
{
    using System;
    using Org.BouncyCastle.Asn1;
    using Org.BouncyCastle.Asn1.Pkcs;
    using Org.BouncyCastle.Asn1.X509;
    using Org.BouncyCastle.Crypto.Parameters;
    using Org.BouncyCastle.Math;
    using Org.BouncyCastle.X509;

    /// <summary>
    /// Converter for different key conformations and their modifications.
    /// </summary>
    public static class KeyConverter
    {
        /// <summary>
        /// Method to create a DER encoded version of a public key from components.
        /// </summary>
        /// <param name="modulus">Components modulus.</param>
        /// <param name="exponent">Components exponent.</param>
        /// <returns>Encoded public key.</returns>
        public static byte[] ConvertComponentsToPublicDer(byte[] modulus, byte[] exponent)
        {
            // Sign 1 reads the bytes as an unsigned big-endian magnitude, so a modulus whose first
            // byte is 0x80 or higher still stays positive.
            BigInteger mod = new BigInteger(1, modulus);
            BigInteger exp = new BigInteger(1, exponent);

            RsaKeyParameters publicKeyParameters = new RsaKeyParameters(false, mod, exp);
            SubjectPublicKeyInfo publicKeyInfo = SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(publicKeyParameters);
            // The result is only the inner PKCS#1 RSAPublicKey sequence (modulus, exponent),
            // without the algorithm identifier. GetPublicKeyParametersFromPublicKey expects
            // exactly this form.
            byte[] der = publicKeyInfo.ParsePublicKey().ToAsn1Object().GetDerEncoded();

            return der;
        }

        /// <summary>
        /// Method for extracting the RSAKeyParameters from an encoded public key.
        /// </summary>
        /// <param name="bytes">Encoded public key.</param>
        /// <returns>RSAKeyParameters instance representing the public key of the RSA keypair.</returns>
        public static RsaKeyParameters GetPublicKeyParametersFromPublicKey(byte[] bytes)
        {
            Asn1Object asn1Object = Asn1Object.FromByteArray(bytes);

            // The input must be a bare PKCS#1 RSAPublicKey, as ConvertComponentsToPublicDer
            // returns, not a SubjectPublicKeyInfo.
            RsaPublicKeyStructure publicKeyStructure = RsaPublicKeyStructure.GetInstance(asn1Object);
            RsaKeyParameters keyParameters = new RsaKeyParameters(false, publicKeyStructure.Modulus, publicKeyStructure.PublicExponent);
            return keyParameters;
        }

        /// <summary>
        /// Method for extracting the RSAKeyParameters from an encoded private key.
        /// </summary>
        /// <param name="bytes">Encoded private key.</param>
        /// <returns>RSAKeyParameters instance representing the public key of the RSA keypair.</returns>
        public static RsaKeyParameters GetPublicKeyParametersFromPrivateKey(byte[] bytes)
        {
            Asn1Object asn1Object = Asn1Object.FromByteArray(bytes);

            // The input must be a bare PKCS#1 RSAPrivateKey, as KeyCreator returns. The cast
            // throws InvalidCastException if the top-level object is not a sequence.
            RsaPrivateKeyStructure privateKeyStructure = RsaPrivateKeyStructure.GetInstance((Asn1Sequence)asn1Object);
            RsaKeyParameters keyParameters = new RsaKeyParameters(false, privateKeyStructure.Modulus, privateKeyStructure.PublicExponent);
            return keyParameters;
        }

        /// <summary>
        /// Method for extracting the encoded public key from the encoded private key.
        /// </summary>
        /// <param name="privateKey">Encoded private key.</param>
        /// <returns>Encoded public key.</returns>
        public static byte[] GetPublicDerFromPrivateKey(byte[] privateKey)
        {
            Asn1Object asn1Object = Asn1Object.FromByteArray(privateKey);

            RsaPrivateKeyStructure privateKeyStructure = new RsaPrivateKeyStructure((Asn1Sequence)asn1Object);
            RsaKeyParameters keyParameters = new RsaKeyParameters(false, privateKeyStructure.Modulus, privateKeyStructure.PublicExponent);
            // Unlike ConvertComponentsToPublicDer, this returns the full SubjectPublicKeyInfo with
            // algorithm identifier, so it is not accepted by GetPublicKeyParametersFromPublicKey.
            var der = SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(keyParameters).GetDerEncoded();
            return der;
        }

        /// <summary>
        /// Method for extracting the exponent from a RsaKeyParameters instance.
        /// </summary>
        /// <param name="publicParameters">RsaKeyParameter instance of the keypair.</param>
        /// <returns>PublicExponent.</returns>
        public static byte[] GetExponentFromPublicKeyParameters(RsaKeyParameters publicParameters)
        {
            // The unsigned form has no sign byte; exponent 65537 gives 01 00 01.
            return publicParameters.Exponent.ToByteArrayUnsigned();
        }

        /// <summary>
        /// Method for extracting the modulus from a RsaKeyParameters class.
        /// </summary>
        /// <param name="publicParameters">RsaKeyParameter instance of the keypair.</param>
        /// <returns>PublicModulus.</returns>
        public static byte[] GetModulusFromPublicKeyParameters(RsaKeyParameters publicParameters)
        {
            return publicParameters.Modulus.ToByteArrayUnsigned();
        }

        /// <summary>
        /// Method for generating the sha256 hash from a RsaKeyParameters class.
        /// </summary>
        /// <param name="publicParameters">RsaKeyParameter instance of the keypair.</param>
        /// <returns>Sha256 hash.</returns>
        public static byte[] GenerateSHA256Hash(RsaKeyParameters publicParameters)
        {
            string hash = string.Empty;
            // The hashed text is lowercase hex of the exponent without leading zeros, then the
            // literal "0A00000000", then the modulus hex. The literal is added after ToLower and
            // stays uppercase. For exponent 65537: "010001" becomes "10001", so the text starts
            // "100010A00000000". Any change to this layout changes the digest.
            hash += TrimLeadingCharacters(BitConverter.ToString(GetExponentFromPublicKeyParameters(publicParameters)).Replace("-", "").ToLower()) + "0A00000000";
            hash += TrimLeadingCharacters(BitConverter.ToString(GetModulusFromPublicKeyParameters(publicParameters)).Replace("-", "").ToLower());

            // The ASCII bytes of the hex text are hashed, not the raw key bytes.
            return CryptoHandler.SHA256Digest(System.Text.Encoding.ASCII.GetBytes(hash));
        }

        private static string TrimLeadingCharacters(string value)
        {
            // Zeros are trimmed per hex digit, not per byte, so "0a" becomes "a". An all-zero or
            // empty string yields an empty result.
            int? start = value.IndexOfFirstCharacterNotIn("0");

            if (!start.HasValue)
            {
                return string.Empty;
            }

            return value.Substring(start.Value, value.Length - start.Value);
        }

        /// <summary>
        /// Returns null when value is empty or every character is in the set, and 0 when the set is
        /// empty.
        /// </summary>
        private static int? IndexOfFirstCharacterNotIn(this string value, string characters)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            if (characters == null)
            {
                throw new ArgumentNullException(nameof(characters));
            }

            if (value.Length == 0)
            {
                return null;
            }

            if (characters.Length == 0)
            {
                return 0;
            }

            for (int i = 0; i < value.Length; i++)
            {
                if (characters.IndexOf(value[i]) == -1)
                {
                    return i;
                }
            }

            return null;
        }
    }
}
