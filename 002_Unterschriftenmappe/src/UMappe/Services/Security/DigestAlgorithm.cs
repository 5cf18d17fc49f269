namespace UMappe.Services.Security
{
    public enum DigestAlgorithm
    {
        SHA1,
        SHA256,
        SHA512
    }
}
