namespace UMappe.Services.Security
{
    using Org.BouncyCastle.Asn1.Pkcs;
    using Org.BouncyCastle.Crypto;
    using Org.BouncyCastle.Crypto.Generators;
    using Org.BouncyCastle.Pkcs;
    using Org.BouncyCastle.Security;

    /// <summary>
    /// Key creator class. Used for creating user keypairs.
    /// </summary>
    public static class KeyCreator
    {
        /// <summary>
        /// Creates a DER-encoded private key.
        /// </summary>
        /// <param name="size">Size of the key in bit. Must be a multiple of 1024. Must be smaller than 7680.</param>
        /// <returns>The private key encoded in DER format.</returns>
        public static byte[] CreateDEREncodedPrivateKey(int size)
        {
            RsaKeyPairGenerator keyPairGenerator = new RsaKeyPairGenerator();
            // Size goes to the generator unchecked, so the documented limits are up to the caller.
            KeyGenerationParameters rsaKeyParameters = new KeyGenerationParameters(new SecureRandom(), size);
            keyPairGenerator.Init(rsaKeyParameters);

            AsymmetricCipherKeyPair keyPair = keyPairGenerator.GenerateKeyPair();
            PrivateKeyInfo privateKeyInfo = PrivateKeyInfoFactory.CreatePrivateKeyInfo(keyPair.Private);
            // ParsePrivateKey removes the PKCS#8 wrapper, leaving the bare PKCS#1 RSAPrivateKey
            // that KeyConverter's private-key methods cast to a sequence.
            byte[] privateKeyDER = privateKeyInfo.ParsePrivateKey().ToAsn1Object().GetDerEncoded();

            return privateKeyDER;
        }
    }
}
