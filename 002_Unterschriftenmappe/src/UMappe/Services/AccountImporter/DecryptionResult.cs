namespace UMappe.Services.AccountImporter
{
    public enum DecryptionResult
    {
        Success,
        DecryptionFailure,
        KeyDerivationFailure,
        HMACVerificationFailure
    }

    public enum EncryptionResult
    {
        Success,
        EncryptionFailure
    }
}
