namespace UMappe.Services.Localization
{
    /// <summary>
    /// Keys of the texts (AppResources) of the page that changes the app password.
    /// </summary>
    public static class LocalizationResourceNames
    {
        public const string UseBiometricAuth = "UseBiometricAuthText";
        public const string OK = "Ok";
        public const string Error = "Error";
        public const string Done = "Done";
        public const string WrongOldPassword = "WrongOldPassword";
        public const string PasswordsDontMatch = "NotMatchingPasswordDialogMessage";
        public const string PasswordTooSimple = "WeakPasswordDialogTitle";
        public const string PasswordMustBeShorter = "WeakPasswordDialogMessage";
        public const string NotPossibleToChangePassword = "NotPossibleToChangePassword";
        public const string PasswordChanged = "PasswordChanged";
    }
}
