/*
 * Builds XML order-data strings that carry a user's public RSA keys, derived from the private keys
 * held in Key.Data. Each public method turns a private key into public parameters through
 * KeyConverter, then takes the modulus and exponent bytes. It passes these, with the account
 * context's partner and user IDs, to one of three private string builders. HIA and INI read the
 * keys already stored on the account, while HCA and PUB use new keys passed in by the caller. The
 * output is plain string concatenation, with Base64 for the key bytes.
 */
using UMappe.Entities;
using UMappe.Models;
using UMappe.Services.Security;

namespace UMappe.Services.Provider
{
    public static class OrderDataProvider
    {
        /// <summary>
        /// Needs both an authentication and an encryption private key on the account, because each
        /// returned Key is dereferenced directly. Its output differs from GetHCAOrderData only in
        /// the root element.
        /// </summary>
        public static string GetHIAOrderData(AccountEntity account)
        {
            Key key = account.GetKey(KeyType.PrivateUserAuthenticationKey);
            Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters publicKeyParametersFromPrivateKey = KeyConverter.GetPublicKeyParametersFromPrivateKey(key.Data);
            byte[] authenticationModulus = KeyConverter.GetModulusFromPublicKeyParameters(publicKeyParametersFromPrivateKey);
            byte[] authenticationExponent = KeyConverter.GetExponentFromPublicKeyParameters(publicKeyParametersFromPrivateKey);
            Key privateCryptKey = account.GetKey(KeyType.PrivateUserEncryptionKey);
            Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters parametersFromPrivateKey = KeyConverter.GetPublicKeyParametersFromPrivateKey(privateCryptKey.Data);
            byte[] cryptoModulus = KeyConverter.GetModulusFromPublicKeyParameters(parametersFromPrivateKey);
            byte[] cryptoExponent = KeyConverter.GetExponentFromPublicKeyParameters(parametersFromPrivateKey);
            return GetStringForIni(authenticationModulus, authenticationExponent, cryptoModulus, cryptoExponent, account.Context.PartnerId, account.Context.UserId);
        }

        /// <summary>
        /// Same layout as GetHIAOrderData but built from the caller's replacement keys, so the
        /// account supplies only the partner and user IDs. Both keys must be non-null and hold RSA
        /// private key bytes in Data.
        /// </summary>
        public static string GetHCAOrderData(
          AccountEntity account,
          Key newAuthKey,
          Key newCryptKey)
        {
            Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters parametersFromPrivateKey1 = KeyConverter.GetPublicKeyParametersFromPrivateKey(newAuthKey.Data);
            byte[] authenticationModulus = KeyConverter.GetModulusFromPublicKeyParameters(parametersFromPrivateKey1);
            byte[] authenticationExponent = KeyConverter.GetExponentFromPublicKeyParameters(parametersFromPrivateKey1);
            Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters parametersFromPrivateKey2 = KeyConverter.GetPublicKeyParametersFromPrivateKey(newCryptKey.Data);
            byte[] cryptoModulus = KeyConverter.GetModulusFromPublicKeyParameters(parametersFromPrivateKey2);
            byte[] cryptoExponent = KeyConverter.GetExponentFromPublicKeyParameters(parametersFromPrivateKey2);
            return GetStringForHca(authenticationModulus, authenticationExponent, cryptoModulus, cryptoExponent, account.Context.PartnerId, account.Context.UserId);
        }

        /// <summary>
        /// Writes two KeyName blocks in a fixed order, authentication then encryption, each holding
        /// the Base64 modulus and exponent and a fixed version tag, followed by a Host block with
        /// the two IDs.
        /// </summary>
        private static string GetStringForIni(
          byte[] authenticationModulus,
          byte[] authenticationExponent,
          byte[] cryptoModulus,
          byte[] cryptoExponent,
          string partnerId,
          string userId)
        {
            return "<INIOrderData><KeyName><UserId>" + System.Convert.ToBase64String(authenticationModulus) + "</UserId><PartnerId>" + System.Convert.ToBase64String(authenticationExponent) + "</PartnerId><Version>S002</Version></KeyName><KeyName><UserId>" + System.Convert.ToBase64String(cryptoModulus) + "</UserId><PartnerId>" + System.Convert.ToBase64String(cryptoExponent) + "</PartnerId><Version>E003</Version></KeyName><Host><UserId>" + partnerId + "</UserId><PartnerId>" + userId + "</PartnerId></Host></INIOrderData>";
        }

        /// <summary>
        /// Identical to GetStringForIni except that the root element is HCAOrderData.
        /// </summary>
        private static string GetStringForHca(
          byte[] authenticationModulus,
          byte[] authenticationExponent,
          byte[] cryptoModulus,
          byte[] cryptoExponent,
          string partnerId,
          string userId)
        {
            return "<HCAOrderData><KeyName><UserId>" + System.Convert.ToBase64String(authenticationModulus) + "</UserId><PartnerId>" + System.Convert.ToBase64String(authenticationExponent) + "</PartnerId><Version>S002</Version></KeyName><KeyName><UserId>" + System.Convert.ToBase64String(cryptoModulus) + "</UserId><PartnerId>" + System.Convert.ToBase64String(cryptoExponent) + "</PartnerId><Version>E003</Version></KeyName><Host><UserId>" + partnerId + "</UserId><PartnerId>" + userId + "</PartnerId></Host></HCAOrderData>";
        }

        /// <summary>
        /// Uses only the signature private key. The result comes from GetStringForPubIni, so its
        /// root element is PUBOrderData, the same as the output of GetPUBOrderData.
        /// </summary>
        public static string GetINIOrderData(AccountEntity account)
        {
            Key key = account.GetKey(KeyType.PrivateUserSignatureKey);
            Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters publicKeyParametersFromPrivateKey = KeyConverter.GetPublicKeyParametersFromPrivateKey(key.Data);
            byte[] modulus = KeyConverter.GetModulusFromPublicKeyParameters(publicKeyParametersFromPrivateKey);
            byte[] exponent = KeyConverter.GetExponentFromPublicKeyParameters(publicKeyParametersFromPrivateKey);
            return GetStringForPubIni(modulus, exponent, account.Context.PartnerId, account.Context.UserId);
        }

        /// <summary>
        /// Same output shape as GetINIOrderData, but built from the new signature key the caller
        /// supplies instead of the one stored on the account.
        /// </summary>
        public static string GetPUBOrderData(AccountEntity account, Key newSignKey)
        {
            Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters publicKeyParametersFromPrivateKey = KeyConverter.GetPublicKeyParametersFromPrivateKey(newSignKey.Data);
            byte[] modulus = KeyConverter.GetModulusFromPublicKeyParameters(publicKeyParametersFromPrivateKey);
            byte[] exponent = KeyConverter.GetExponentFromPublicKeyParameters(publicKeyParametersFromPrivateKey);
            return GetStringForPubIni(modulus, exponent, account.Context.PartnerId, account.Context.UserId);
        }

        /// <summary>
        /// Writes a single KeyName block for one signature key with version tag S002, then the Host
        /// block; both the INI and PUB builders use it.
        /// </summary>
        private static string GetStringForPubIni(
          byte[] modulus,
          byte[] exponent,
          string partnerId,
          string userId)
        {
            return "<PUBOrderData><KeyName><UserId>" + System.Convert.ToBase64String(modulus) + "</UserId><PartnerId>" + System.Convert.ToBase64String(exponent) + "</PartnerId><Version>S002</Version></KeyName><Host><UserId>" + partnerId + "</UserId><PartnerId>" + userId + "</PartnerId></Host></PUBOrderData>";
        }
    }
}
