namespace UMappe
{
    /// <summary>
    /// Constants of the app. The UI constants are keys of the text resources (read through the LanguageUpdater),
    /// except the store names, the store id and the date format.
    /// </summary>
    public static class Constants
    {
        #region Import / FKP

        /// <summary>Version of the segments of an account export ("umap 1.2").</summary>
        public const string Umap1_2 = "UMAP1.2";

        /// <summary>The only signature key version an imported account may have.</summary>
        public const string A004 = "A004";

        /// <summary>Card serial number sent to the FKP for keys kept by the app.</summary>
        public const string BCA = "BCA";

        /// <summary>FKP key status: the user has verified the bank keys himself.</summary>
        public const string bankProposedOwnVerification = "1";

        /// <summary>FKP key status: the bank keys were taken over without the user's verification.</summary>
        public const string bankProposedAutomaticVerification = "0";

        /// <summary>Status values of a branding answer of the channel service.</summary>
        public static class RamStatus
        {
            public const string NotPresent = "NOTPRESENT";
            public const string Outdated = "OUTDATED";
        }

        #endregion

        #region Texts (resource keys)

        public const string BUTTON_OK = "DialogOk";
        public const string OKText = "Ok";
        public const string Info = "Info";

        public const string TITLE_AUTH_PASSWORD = "AccountImporterAuthPasswordPageTitle";
        public const string TITLE_AUTH_PASSWORD_IMPORTED = "AccountImporterAuthPasswordPageAlternateTitle";
        public const string PAGE_HEADER_AUTH_PASSWORD_FIRST = "AccountImporterAuthPasswordPageHeader";
        public const string PAGE_HEADER_AUTH_PASSWORD = "AccountImporterAuthPasswordPageHeaderAlternate";
        public const string TEXT_AUTH_PASSWORD_FIRST = "AccountImporterAuthPasswordPageHeaderText1";
        public const string TEXT_AUTH_PASSWORD = "AccountImporterAuthPasswordPageHeaderText2";
        public const string TEXT_ALERT_WRONG_PASSWORD_TITLE = "AccountImporterAuthPasswordPageWrongAuthPasswordTitle";
        public const string TEXT_SOMETHING_WENT_WRONG = "AccountImporterAuthPasswordPageWrongAuthPasswordText";
        public const string PAGE_HEADER_AUTH_PASSWORD_STRENGTH = "AccountImporterAuthPasswordPagePasswordTooWeakTitle";
        public const string TEXT_AUTH_PASSWORD_STRENGTH_INSUFFICIENT = "AccountImporterAuthPasswordPagePasswordTooWeakText";
        public const string TITLE_AUTH_PASSWORD_DOES_NOT_MATCH = "AccountImporterAuthPasswordPagePasswordsDontMatchTitle";
        public const string TEXT_AUTH_PASSWORD_DOES_NOT_MATCH = "AccountImporterAuthPasswordPagePasswordsDontMatchText";
        public const string TEXT_COUNTERPARTY_ERROR_TITLE = "TEXT_COUNTERPARTY_ERROR_TITLE";
        public const string TEXT_COUNTERPARTY_ERROR = "TEXT_COUNTERPARTY_ERROR";
        public const string PAGE_HEADER_ERROR_SENDING_KEYS = "PAGE_HEADER_ERROR_SENDING_KEYS";
        public const string TEXT_MORE_INFORMATION_LINK_BEFORE = "AccountMigratorFurtherMoreInformation";
        public const string TEXT_MORE_INFORMATION_LINK = "AccountMigratorFurtherMoreInformationLink";
        public const string TEXT_MORE_INFORMATION_LINK_AFTER = "AccountMigratorFurtherMoreInformationLineEnd";
        public const string URL_MORE_INFORMATION = "AccountMigratorFurtherMoreInformationUrl";

        public const string AppRatingDialogOkButtonPositiveText = "ButtonTextRateInAppStore";
        public const string AppRatingDialogOKButtonNegativeText = "AppRatingDialogOKButtonNegativeText";
        public const string InfoAppRatingDialogButtonNegativeText = "AppRatingFeedbackCloseButtonTitle";
        public const string RatingDescriptionOpenStore = "RatingDescriptionOpenStore";

        #endregion

        #region App rating

        /// <summary>Format of the time stamp sent with a rating.</summary>
        public const string AppRatingInfoDateFormat = "yyyy-MM-dd'T'HH:mm:ss'Z'";

        /// <summary>Id of the app in the Apple App Store.</summary>
        public const string AppRatingStoreID = "1234567890";

        /// <summary>Store names (Google Play: package name after "de.") of the branded and the neutral app.</summary>
        public const string StoreNameUnited = "orange.mappe";
        public const string StoreNameOther = "velroveldigitalesmappe";
        public const string AppleStoreNameUnited = "orange-mappe";
        public const string AppleStoreNameOther = "velrovel-digitale-mappe";

        #endregion
    }
}
