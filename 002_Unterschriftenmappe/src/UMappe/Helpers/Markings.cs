namespace UMappe.Helpers
{
    /// <summary>
    /// Markings of an order (<see cref="Entities.BankOrderEntity.Markiert"/>) that decide how the orders list signs the selected
    /// orders: urgent transfer (UT) payments are signed as such, EU payments as ordinary ones; an order with the default mark
    /// of a new EBICS order (<see cref="Utilities.Settings.DEFAULT_BANK_ORDER_MARK_LAUNCH_MARK"/>) may be signed either way.
    /// The UT markings are compared in upper case.
    /// </summary>
    public static class Markings
    {
        public const string UTPayment = "UNTERSCHRIEBEN";
        public const string UTPaymentWithWarning = "EIUE-AUFTRAG";
        public const string EUPayment = "Markiert";
    }

    /// <summary>
    /// Secure storage names of the passwords whose presence spares asking for the app password again (see ICredentialService).
    /// </summary>
    public static class Keys
    {
        public const string AuthenticationPasswordKey = Services.Security.Authentication.ICredentialService.CREDENTIAL_HEADER_AUTHENTICATION;
        public const string KeyPasswordKey = Services.Security.Authentication.ICredentialService.CREDENTIAL_HEADER_SESSION_AUTHENTICATION;
    }

    /// <summary>
    /// Values a push notification leaves in <see cref="StartParams.OrdersPageViewModelSelectedOriginByNotification"/>.
    /// </summary>
    public static class Notifications
    {
        public static class BankInterface
        {
            public const string Fkp = "FKP";
            public const string Ebics = "EBICS";
        }
    }

    /// <summary>
    /// Names of values kept in the app's preferences (<see cref="Settings"/>) outside its properties.
    /// </summary>
    public static class LocalStorageKeys
    {
        /// <summary>Key that encrypted the account secrets taken over from the old app; dropped once the migration is done.</summary>
        public const string AccountSecretsEncryptionKey = nameof(AccountSecretsEncryptionKey);
    }
}
