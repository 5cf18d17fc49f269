namespace UMappe.Localization
{
    /// <summary>
    /// Keys of the texts (AppResources) read through the LanguageUpdater on the order details page.
    /// </summary>
    public static class LocalizedStrings
    {
        public const string Orders = "OrdersPageOrder";
        public const string Details = "OrdersPageDetails";
        public const string Transaction = "OrdersPageTransaction";
        public const string Transactions = "OrdersPageTransactions";
        public const string Anonymous = "UnknownUser";
        public const string Ok = "Ok";
        public const string Attention = "Attention";
        public const string LicenseErrorTitle = "TrialExpiredTitle";
        public const string TrialLicenseExpiredErrorMessageSigning = "TrialExpired";
        public const string TrialLicenseExpiredErrorMessageMarking = "TrialLicenseExpiredErrorMessageMarking";
        public const string TooManyFalseAuthenticationAttemptsMessage = "LastPasswordAttempt";
        public const string NoMoreAttemptForAuthentication = "PasswordAttemptsExceeded";
        public const string Signature = "Signature";
        public const string SignatureFailedMessage = "SignatureFailedMessage";
        public const string SmallProcedureConfirmation = "SmallProcedureConfirmation";
        public const string FkpProcedure = "AccountOrigin_FKP";
        public const string EuProcedure = "AccountOrigin_EBICS";
    }
}
