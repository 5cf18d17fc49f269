namespace UMappe.Navigation
{
    /// <summary>
    /// Navigation paths (Prism URIs) of the pages registered in <see cref="Bootstrapping.NavigationInitializer"/>,
    /// used by <see cref="NavigationServiceExtensionMethods"/>. A path starting with "/" replaces the main page;
    /// the others are pushed onto the NavigationPage of the page that navigates.
    /// </summary>
    public static class Pages
    {
        // Start: the login page, then the burger menu (Android: MasterDetailPage, its Detail is the next segment) or the tab bar (iOS)
        public const string Login = "/LoginPage";
        public const string Start = "/MenuPage/NavigationPage/OrdersPage";
        public const string StartIOS = "/MenuPageIOS/OrdersPage";
        public const string BankAccount = "/MenuPage/NavigationPage/BankAccountsPage";
        public const string BankAccountIOS = "/MenuPageIOS/BankAccountsPage";

        // Einstellungen, Kontakt und Informationen
        public const string ContactAndInformation = "ContactAndInformationPage";
        public const string Settings = "SettingsPage";
        public const string ContactPage = "ContactPage";
        public const string PrivacyPage = "PrivacyPage";
        public const string PrivacyStatementPage = "PrivacyStatementPage";
        public const string LicenseTermsPage = "LicenseTermsPage";
        public const string VersionHistoryPage = "VersionHistoryPage";
        public const string ImprintPage = "ImprintPage";
        public const string Firmenkundenportal = "FirmenkundenportalPage";
        public const string AppPasswordPage = "ChangePasswordPage";
        public const string AutomaticLogoutPage = "AutomaticLogoutPage";
        public const string AuthenticationPasswordPage = "AuthenticationPasswordPage";
        public const string LanguagePage = "LanguagePage"; // no page of this name is registered (the language is chosen on the settings page)
        public const string LicensePage = "LicensePage";
        public const string ExportPage = "ExportPage";
        public const string BuyLicensePage = "BuyLicensePage";
        public const string OrderDetailsPage = "OrderDetailsPage";

        // Kontenimport, -eröffnung und -migration
        public const string AccountImporter = "AccountImporterStartPage";
        public const string AccountImporterQRCodeScan = "AccountImporterQRCodeScanPage";
        public const string AccountImporterImportPassword = "AccountImporterImportPasswordPage";
        public const string AccountImporterSignPassword = "AccountImporterSignPasswordPage";
        public const string AccountImporterFinished = "AccountImporterFinishedPage";
        public const string SFirmVideoPage = "SFirmVideoPage";
        public const string SMBVideoPage = "SMBVideoPage";
        public const string AccountCreatorAccessParametersPage = "AccountCreatorAccessParametersPage";
        public const string AccountCreatorDetailsPage = "AccountCreatorDetailsPage";
        public const string AuthPasswordPage = "AuthPasswordPage";
        public const string SignPasswordPage = "AccountImporterSignPasswordPage";
        public const string AccountCreatorInitPage = "AccountCreatorInitPage";
        public const string AccountMigratorStartPage = "AccountMigratorStartPage";
        public const string FKPImportBankKeysConfiramtionNeededPage = "FKPImportBankKeysConfirmationNeededDetailsPage";

        // Tracking name of the FKP import (no page of its own: the accounts come through the QR code scan page)
        public const string FKPInitialImport = "FKPInitialImport";
    }
}
