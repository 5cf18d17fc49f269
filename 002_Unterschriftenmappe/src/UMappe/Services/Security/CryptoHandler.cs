/*
 * Wraps BouncyCastle primitives behind static helpers: PBKDF2 key derivation, HMAC-SHA256, AES in
 * CBC mode with selectable padding, random bytes, RSA block operations and SHA-256 hashing. Every
 * method builds its own digest, engine or cipher per call, so no state is shared between calls. A
 * key from DeriveKey can be passed to the AES methods, and decrypting needs the same key, IV and
 * PaddingType that were used to encrypt.
 */
using System;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Macs;

namespace UMappe.Services.Security {
    public static class CryptoHandler {
        /// <summary>
        /// Maps the enum to a new BouncyCastle digest instance; any value other than SHA1, SHA256
        /// or SHA512 throws ArgumentException.
        /// </summary>
        private static IDigest GetAlgorithm(DigestAlgorithm algorithm) {
            switch (algorithm) {
                case DigestAlgorithm.SHA1:
                    return new Sha1Digest();
                case DigestAlgorithm.SHA256:
                    return new Sha256Digest();
                case DigestAlgorithm.SHA512:
                    return new Sha512Digest();
                default:
                    throw new ArgumentException("No algorithm available");
            }
        }

        /// <summary>
        /// PBKDF2 with the chosen HMAC digest; the password is encoded as UTF-8 before use.
        /// </summary>
        public static byte[] DeriveKey(string password, byte[] salt, int iterations, int keyLength, DigestAlgorithm algorithm) {
            var gen = new Pkcs5S2ParametersGenerator(GetAlgorithm(algorithm));
            gen.Init(Encoding.UTF8.GetBytes(password), salt, iterations);
            // keyLength is given in bits, so 256 yields a 32-byte key; the "AES256" name only
            // labels the returned parameter.
            KeyParameter key = (KeyParameter)gen.GenerateDerivedParameters("AES256", keyLength);

            if(key != null) return key.GetKey();
            return null;
        }

        /// <summary>
        /// The result is always 32 bytes, the SHA-256 output size, whatever the key length.
        /// </summary>
        public static byte[] DeriveHMAC(byte[] data, byte[] key) {
            HMac hmac = new HMac(new Sha256Digest());
            byte[] hmacResult = new byte[hmac.GetMacSize()];

            hmac.Init(new KeyParameter(key));
            hmac.BlockUpdate(data, 0, data.Length);
            hmac.DoFinal(hmacResult, 0);

            return hmacResult;
        }

        public static byte[] AESEncrypt(byte[] encryptionKey, byte[] data, PaddingType paddingType) {
            byte[] iv = new byte[16];
            return AESEncrypt(encryptionKey, data, iv, paddingType);
        }


        //self defined IV
        public static byte[] AESEncrypt(byte[] encryptionKey, byte[] data, byte[] iv, PaddingType paddingType) {
            // PaddedBufferedBlockCipher without an explicit padding uses PKCS7; only ANSI_X9_23
            // swaps in X9.23 padding.
            var cipher = new AesEngine();
            var blockCipher = new CbcBlockCipher(cipher);
            PaddedBufferedBlockCipher pbbs = new PaddedBufferedBlockCipher(blockCipher);
            if(paddingType == PaddingType.ANSI_X9_23) {
                pbbs = new PaddedBufferedBlockCipher(blockCipher, new X923Padding());
            }

            KeyParameter keyParams = new KeyParameter(encryptionKey);
            ParametersWithIV pIV = new ParametersWithIV(keyParams, iv, 0, iv.Length);

            pbbs.Init(true, pIV);

            // GetOutputSize includes padding, so 20 bytes of data give 32 bytes of output and
            // exactly 32 bytes give 48, because a full padding block is added.
            byte[] dataEncrypted = new byte[pbbs.GetOutputSize(data.Length)];
            var len = pbbs.ProcessBytes(data, dataEncrypted, 0);
            pbbs.DoFinal(dataEncrypted, len);

            return dataEncrypted;
        }

        /// <summary>
        /// Must mirror the encrypt call, with the same key, IV and padding type.
        /// </summary>
        public static byte[] AESDecrypt(byte[] decryptionKey, byte[] encrypted, byte[] iv, PaddingType paddingType) {
            var cipher = new AesEngine();
            var blockCipher = new CbcBlockCipher(cipher);
            PaddedBufferedBlockCipher pbbs = new PaddedBufferedBlockCipher(blockCipher);
            if (paddingType == PaddingType.ANSI_X9_23) {
                pbbs = new PaddedBufferedBlockCipher(blockCipher, new X923Padding());
            }

            KeyParameter keyParams = new KeyParameter(decryptionKey);
            ParametersWithIV pIV = new ParametersWithIV(keyParams, iv, 0, iv.Length);

            pbbs.Init(false, pIV);

            // The buffer is sized for the padded length, which is an upper bound on the plaintext
            // size.
            var encryptedArray = new byte[pbbs.GetOutputSize(encrypted.Length)];
            var len1 = pbbs.ProcessBytes(encrypted, encryptedArray, 0);
            var len2 = pbbs.DoFinal(encryptedArray, len1);

            // ProcessBytes and DoFinal together report the real plaintext length after padding is
            // removed, e.g. 20 of a 32-byte buffer, and the copy drops the unused tail.
            var unencrypted = new byte[len1 + len2];
            Buffer.BlockCopy(encryptedArray, 0, unencrypted, 0, len1 + len2);

            return unencrypted;
        }

        public static byte[] CreateRandomBytes(int length) {
            byte[] bytes = new byte[length];

            SecureRandom rnd = new SecureRandom();
            rnd.NextBytes(bytes);

            return bytes;
        }

        public static RsaKeyParameters CreateKeyParametersFromPublicKeyInfo(byte[] publicKeyInfo) {
            // The cast assumes the encoded public key is RSA; other key types fail with
            // InvalidCastException.
            return (RsaKeyParameters)PublicKeyFactory.CreateKey(publicKeyInfo);
        }

        /// <summary>
        /// The encrypt flag selects the direction and the key parameters decide which RSA key is
        /// applied.
        /// </summary>
        public static byte[] RsaEncryptOrDecryptWithKeyParameters(bool encrypt, byte[] input, AsymmetricKeyParameter keyParameters) {
            RsaEngine engine = new RsaEngine();

            engine.Init(encrypt, keyParameters);
            return engine.ProcessBlock(input, 0, input.Length);
        }

        public static byte[] SHA256Digest(byte[] data) {
            var digestSHA = new Sha256Digest();
            var digest = new byte[digestSHA.GetDigestSize()];

            digestSHA.BlockUpdate(data, 0, data.Length);
            digestSHA.DoFinal(digest, 0);

            return digest;
        }
    }
}
