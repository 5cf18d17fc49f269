namespace UMappe.Navigation
{
    /// <summary>
    /// Names of views opened by name: the page a page was navigated from, and the dialogs that ask for the passwords.
    /// </summary>
    public static class ViewName
    {
        public const string AccountCreatorDetailsPage = "AccountCreatorDetailsPage";

        // Dialogs registered in DialogInitializer
        public const string AuthenticationPasswordPage = "AuthPasswordDialog";
        public const string SignaturePasswordPage = "SignPasswordDialog";
    }
}
