namespace UMappe.ViewModels.AccountCreator
{
    /// <summary>
    /// Texts looked for in the messages of the EBICS kernel.
    /// </summary>
    public static class Localization
    {
        // Bank answer: the user is not known to the bank (EBICS return code 091003)
        public const string NOTICE_USER_UNKNOWN = "EBICS_USER_UNKNOWN";
    }
}
