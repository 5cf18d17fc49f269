using System;

namespace UMappe.Models
{
    /// <summary>
    /// Types of the keys of the app. The names are part of the secure storage key names.
    /// </summary>
    [Flags]
    public enum KeyType
    {
        SignaturePasswordKey = 1,
        AuthenticationPasswordKey = 2,
        PrivateUserSignatureKey = 4,
        PrivateUserAuthenticationKey = 8,
        PrivateUserEncryptionKey = 16,
        PublicUserSignatureKey = 32,
        PublicUserAuthenticationKey = 64,
        PublicUserEncryptionKey = 128,
        PublicBankAuthenticationKey = 256,
        PublicBankEncryptionKey = 512
    }
}
