namespace UMappe.Resources.Strings {
    public partial class AppResources {

        public static string AccountMigratorFinishedText {
            get {
                return ResourceManager.GetString("AccountMigratorFinishedText", b);
            }
        }
        
        public static string AccountMigratorFinishedTitle {
            get {
                return ResourceManager.GetString("AccountMigratorFinishedTitle", b);
            }
        }
        
        public static string AccountMigratorFurtherMoreInformation {
            get {
                return ResourceManager.GetString("AccountMigratorFurtherMoreInformation", b);
            }
        }
        
        public static string AccountMigratorFurtherMoreInformationLineEnd {
            get {
                return ResourceManager.GetString("AccountMigratorFurtherMoreInformationLineEnd", b);
            }
        }
        
        public static string AccountMigratorFurtherMoreInformationLink {
            get {
                return ResourceManager.GetString("AccountMigratorFurtherMoreInformationLink", b);
            }
        }
        
        public static string AccountMigratorFurtherMoreInformationUrl {
            get {
                return ResourceManager.GetString("AccountMigratorFurtherMoreInformationUrl", b);
            }
        }
        
        public static string AccountMigratorInfoText {
            get {
                return ResourceManager.GetString("AccountMigratorInfoText", b);
            }
        }
        
        public static string AccountMigratorPopupDontRemindMe {
            get {
                return ResourceManager.GetString("AccountMigratorPopupDontRemindMe", b);
            }
        }
        
        public static string AccountMigratorPopupRemindMe {
            get {
                return ResourceManager.GetString("AccountMigratorPopupRemindMe", b);
            }
        }
        
        public static string AccountMigratorPopupStartMigration {
            get {
                return ResourceManager.GetString("AccountMigratorPopupStartMigration", b);
            }
        }
        
        public static string AccountMigratorPopupText {
            get {
                return ResourceManager.GetString("AccountMigratorPopupText", b);
            }
        }
        
        public static string AccountMigratorStartMigration {
            get {
                return ResourceManager.GetString("AccountMigratorStartMigration", b);
            }
        }
        
        public static string AccountMigratorTitle {
            get {
                return ResourceManager.GetString("AccountMigratorTitle", b);
            }
        }
        
        public static string AccountMigratorTransportPassword {
            get {
                return ResourceManager.GetString("AccountMigratorTransportPassword", b);
            }
        }
        
        public static string AccountMigratorTransportPasswordPlaceholder {
            get {
                return ResourceManager.GetString("AccountMigratorTransportPasswordPlaceholder", b);
            }
        }
        
        public static string AccountMigratorTransportPasswordText {
            get {
                return ResourceManager.GetString("AccountMigratorTransportPasswordText", b);
            }
        }
        
        public static string AccountOrigin {
            get {
                return ResourceManager.GetString("AccountOrigin", b);
            }
        }
        
        public static string AccountOrigin_EBICS {
            get {
                return ResourceManager.GetString("AccountOrigin_EBICS", b);
            }
        }
        
        public static string AccountOrigin_FKP {
            get {
                return ResourceManager.GetString("AccountOrigin_FKP", b);
            }
        }
        
        public static string ActivateLicenseButtonText {
            get {
                return ResourceManager.GetString("ActivateLicenseButtonText", b);
            }
        }
        
        public static string AppPasswordDialogHeader {
            get {
                return ResourceManager.GetString("AppPasswordHeader", b);
            }
        }
        
        public static string AppRatingFeedbackCloseButtonTitle {
            get {
                return ResourceManager.GetString("AppRatingFeedbackCloseButtonTitle", b);
            }
        }
        
        public static string AppRatingFeedbackMessage {
            get {
                return ResourceManager.GetString("AppRatingFeedbackMessage", b);
            }
        }
        
        public static string AppRatingFeedbackTitle {
            get {
                return ResourceManager.GetString("AppRatingFeedbackTitle", b);
            }
        }
        
        public static string AuthenticationPasswordInfoText {
            get {
                return ResourceManager.GetString("AuthenticationPasswordInfoText", b);
            }
        }
        
        public static string AuthenticationPasswordSavePassword {
            get {
                return ResourceManager.GetString("AuthenticationPasswordSavePassword", b);
            }
        }
        
        public static string AutomaticLogoutFifteenMinutes {
            get {
                return ResourceManager.GetString("AutomaticLogoutFifteenMinutes", b);
            }
        }
        
        public static string AutomaticLogoutFiveMinutes {
            get {
                return ResourceManager.GetString("AutomaticLogoutFiveMinutes", b);
            }
        }
        
        public static string AutomaticLogoutImmediately {
            get {
                return ResourceManager.GetString("AutomaticLogoutImmediately", b);
            }
        }
        
        public static string AutomaticLogoutOneMinute {
            get {
                return ResourceManager.GetString("AutomaticLogoutOneMinute", b);
            }
        }
        
        public static string AutomaticLogoutTenMinutes {
            get {
                return ResourceManager.GetString("AutomaticLogoutTenMinutes", b);
            }
        }
        
        public static string AutomaticLogoutText {
            get {
                return ResourceManager.GetString("AutomaticLogoutText", b);
            }
        }
        
        public static string AutomaticLogoutTwoMinutes {
            get {
                return ResourceManager.GetString("AutomaticLogoutTwoMinutes", b);
            }
        }
        
        public static string Back {
            get {
                return ResourceManager.GetString("Back", b);
            }
        }
        
        public static string BackupResetDialogText {
            get {
                return ResourceManager.GetString("BackupResetDialogText", b);
            }
        }
        
        public static string BackupResetDialogTitle {
            get {
                return ResourceManager.GetString("BackupResetDialogTitle", b);
            }
        }
        
        public static string BankAccountsCreate {
            get {
                return ResourceManager.GetString("BankAccountsCreate", b);
            }
        }
        
        public static string BankAccountsCustomerID {
            get {
                return ResourceManager.GetString("BankAccountsCustomerID", b);
            }
        }
        
        public static string BankAccountsFirstStartMessageAndroid {
            get {
                return ResourceManager.GetString("BankAccountsFirstStartMessageAndroid", b);
            }
        }
        
        public static string BankAccountsFirstStartMessageiOS {
            get {
                return ResourceManager.GetString("BankAccountsFirstStartMessageiOS", b);
            }
        }
        
        public static string BankAccountsFirstStartOkButton {
            get {
                return ResourceManager.GetString("BankAccountsFirstStartOkButton", b);
            }
        }
        
        public static string BankAccountsFirstStartTitle {
            get {
                return ResourceManager.GetString("BankAccountsFirstStartTitle", b);
            }
        }
        
        public static string BankAccountsImport {
            get {
                return ResourceManager.GetString("BankAccountsImport", b);
            }
        }
        
        public static string BankAccountsMemberID {
            get {
                return ResourceManager.GetString("BankAccountsMemberID", b);
            }
        }
        
        public static string BankAccountsTitle {
            get {
                return ResourceManager.GetString("BankAccountsTitle", b);
            }
        }
        
        public static string Bankcode {
            get {
                return ResourceManager.GetString("Bankcode", b);
            }
        }
        
        public static string ButtonTextRateInAppStore {
            get {
                return ResourceManager.GetString("ButtonTextRateInAppStore", b);
            }
        }
        
        public static string ButtonTextSend {
            get {
                return ResourceManager.GetString("ButtonTextSend", b);
            }
        }
        
        public static string BuyLicensePageDialogErrorTitle {
            get {
                return ResourceManager.GetString("BuyLicensePageDialogErrorTitle", b);
            }
        }
        
        public static string BuyLicensePageDialogPendingMessage {
            get {
                return ResourceManager.GetString("BuyLicensePageDialogPendingMessage", b);
            }
        }
    }
}
