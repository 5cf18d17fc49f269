namespace UMappe.Services.Localization
{
    /// <summary>
    /// Keys of the texts (AppResources) of the page that ends an import or a migration.
    /// </summary>
    public static class LocalizationKeys
    {
        public const string GeneralOk = "Ok";

        public const string MigrationFinishedPageTitle = "AccountMigratorFinishedTitle";
        public const string MigrationFinishedPageHeader = "AccountMigratorFinishedPageHeader";
        public const string MigrationFinishedText = "AccountMigratorFinishedText";

        public const string AccountImporterFinishedPageTitle = "AccountImporterFinishedPageTitle";
        public const string AccountImporterFinishedPageHeader = "AccountImporterFinishedPageHeader";
        public const string AccountImporterPublicKeyVerificationPageHeader = "AccountImporterPublicKeyVerificationPageHeader";
        public const string AccountImporterPublicKeyVerificationText = "AccountImporterPublicKeyVerificationText";
        public const string AccountImporterImportSummaryText = "AccountImporterFinishedPageAccountImportedText";
        public const string AccountImporterImportSummaryMultiText = "AccountImporterFinishedPageAccountsImportedText";
        public const string AccountImporterImportSummaryNote = "AccountImporterFinishedPageImportHint";
        public const string AccountImporterNoImportSummaryA004NotSupported = "A004NotSupportedMessage";
        public const string AccountImporterNoImportSummaryMessage = "AccountImporterFinishedPageErrorText";

        public const string AccountImporterImportSummaryFetchingAccounts = "ProcessFKPImportPleaseWait";
        public const string AccountImporterFKPImportSummaryTitle = "AccountImporterFKPImportSummaryTitle";
        public const string AccountImporterFKPImportSummaryText = "AccountImporterFKPImportSummaryText";
        public const string AccountImporterFKPImportSummaryMultiText = "AccountImporterFKPImportSummaryMultiText";
        public const string AccountImporterFKPImportSummaryNote = "ProcessFKPImportFetchBankKeysRequiredHeader";
        public const string AccountImporterFKPImportSummaryFinisherText = "ProcessFKPImportFinishedTextBottom";

        public const string AccountImporterImportSummaryErrorTitle = "AccountImporterImportSummaryErrorTitle";
        public const string AccountImporterImportSummaryErrorState = "AccountImporterFinishedErrorText";
        public const string AccountImporterImportSummaryErrorHIADProcessedKeys = "AccountImporterFinishedErrorText_FKPSendHIAFailed";
        public const string AccountImporterImportSummaryErrorINIToBank = "AccountImporterFinishedErrorText_FKPSendINIFailed";
        public const string AccountImporterImportSummaryErrorHPDProcessedKeys = "AccountImporterFinishedErrorText_FKPSendUserKeysFailed";
        public const string AccountImporterImportSummaryErrorHKDProcessedKeys = "AccountImporterFinishedErrorText_FKPSendBankKeysFailed";

        public const string LMSExecutionFailedTitle = "LicensingErrorTitle";
        public const string LMSExecutionFailedMessage = "LicensingErrorText";
        public const string LMSExecutionFailedOk = "Ok";
        public const string LMSTriallicenseTitle = "TrialLicensingExpiredTitle";
        public const string LMSTrialLicenseExpiredMessage = "TrialLicensingExpiredText";
    }
}
