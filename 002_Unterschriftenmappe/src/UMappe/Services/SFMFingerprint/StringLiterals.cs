namespace UMappe.Services.SFMFingerprint
{
    public static class StringLiterals
    {
        public const string SFM_INF_API = "SFM fingerprint request failed";
        public const string SFM_ERR = "SFM fingerprint error";
        public const string DICTIONARY_MESSAGE = "Message";
        public const string DICTIONARY_SOURCE = "Source";
        public const string DICTIONARY_STACKTRACE = "StackTrace";
    }
}
