namespace UMappe.Services.Security
{
    public enum PaddingType
    {
        ANSI_X9_23,
        PKCS7
    }
}
