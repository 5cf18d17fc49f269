namespace UMappe.Resources.Strings {
    public partial class AppResources {
        
        public static string PasswordCurrentPlaceholder {
            get {
                return ResourceManager.GetString("PasswordCurrentPlaceholder", b);
            }
        }
        
        public static string PasswordHeadline {
            get {
                return ResourceManager.GetString("PasswordHeadline", b);
            }
        }
        
        public static string PasswordPlaceholder {
            get {
                return ResourceManager.GetString("PasswordPlaceholder", b);
            }
        }
        
        public static string PasswordStrengthControlLowercaseLetters {
            get {
                return ResourceManager.GetString("PasswordStrengthControlLowercaseLetters", b);
            }
        }
        
        public static string PasswordStrengthControlMinCharacter {
            get {
                return ResourceManager.GetString("PasswordStrengthControlMinCharacter", b);
            }
        }
        
        public static string PasswordStrengthControlNumbers {
            get {
                return ResourceManager.GetString("PasswordStrengthControlNumbers", b);
            }
        }
        
        public static string PasswordStrengthControlSpecialCharacters {
            get {
                return ResourceManager.GetString("PasswordStrengthControlSpecialCharacters", b);
            }
        }
        
        public static string PasswordStrengthControlUppercaseLetters {
            get {
                return ResourceManager.GetString("PasswordStrengthControlUppercaseLetters", b);
            }
        }

        public static string PrivacyPageEnableMatomo {
            get {
                return ResourceManager.GetString("PrivacyPageEnableMatomo", b);
            }
        }
        
        public static string PrivacyPageEnableMatomoNote {
            get {
                return ResourceManager.GetString("PrivacyPageEnableMatomoNote", b);
            }
        }
        
        public static string PrivacyPageTitle {
            get {
                return ResourceManager.GetString("PrivacyPageTitle", b);
            }
        }
        
        public static string ProcessFKPImportFetchBankKeysRequiredHeader {
            get {
                return ResourceManager.GetString("ProcessFKPImportFetchBankKeysRequiredHeader", b);
            }
        }
        
        public static string ProcessFKPImportFinishedTextBottom {
            get {
                return ResourceManager.GetString("ProcessFKPImportFinishedTextBottom", b);
            }
        }
        
        public static string ProcessFKPImportPleaseWait {
            get {
                return ResourceManager.GetString("ProcessFKPImportPleaseWait", b);
            }
        }
        
        public static string PushSettingsInfoMessage {
            get {
                return ResourceManager.GetString("PushSettingsInfoMessage", b);
            }
        }
        
        public static string PushSettingsInfoTitle {
            get {
                return ResourceManager.GetString("PushSettingsInfoTitle", b);
            }
        }
        
        public static string QueryFKPFetchBankKeysMessage1 {
            get {
                return ResourceManager.GetString("QueryFKPFetchBankKeysMessage1", b);
            }
        }
        
        public static string QueryFKPFetchBankKeysMessage2 {
            get {
                return ResourceManager.GetString("QueryFKPFetchBankKeysMessage2", b);
            }
        }
        
        public static string QueryFKPFetchBankKeysNotActivatedMessage {
            get {
                return ResourceManager.GetString("QueryFKPFetchBankKeysNotActivatedMessage", b);
            }
        }
        
        public static string QueryFKPFetchBankKeysNotActivatedTitle {
            get {
                return ResourceManager.GetString("QueryFKPFetchBankKeysNotActivatedTitle", b);
            }
        }
        
        public static string QueryFKPFetchBankKeysTitle {
            get {
                return ResourceManager.GetString("QueryFKPFetchBankKeysTitle", b);
            }
        }
        
        public static string ResetAppDialogText {
            get {
                return ResourceManager.GetString("ResetAppDialogText", b);
            }
        }
        
        public static string ResetAppDialogTitle {
            get {
                return ResourceManager.GetString("ResetAppDialogTitle", b);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", b);
            }
        }
        
        public static string SavedPasswordDialogMessage {
            get {
                return ResourceManager.GetString("SavedPasswordDialogMessage", b);
            }
        }

        public static string SavedPasswordDialogTitle {
            get {
                return ResourceManager.GetString("SavedPasswordDialogTitle", b);
            }
        }
        
        public static string SendBankKeysToFKPFailedMessage {
            get {
                return ResourceManager.GetString("SendBankKeysToFKPFailedMessage", b);
            }
        }
        
        public static string SettingsIAPPerYear {
            get {
                return ResourceManager.GetString("SettingsIAPPerYear", b);
            }
        }
        
        public static string SettingsPageAppPassword {
            get {
                return ResourceManager.GetString("SettingsPageAppPassword", b);
            }
        }
        
        public static string SettingsPageAuthPassword {
            get {
                return ResourceManager.GetString("SettingsPageAuthPassword", b);
            }
        }
        
        public static string SettingsPageAutomaticLogout {
            get {
                return ResourceManager.GetString("SettingsPageAutomaticLogout", b);
            }
        }
        
        public static string SettingsPageBroadcast {
            get {
                return ResourceManager.GetString("SettingsPageBroadcast", b);
            }
        }
        
        public static string SettingsPageLanguage {
            get {
                return ResourceManager.GetString("SettingsPageLanguage", b);
            }
        }
        
        public static string SettingsPageLicense {
            get {
                return ResourceManager.GetString("SettingsPageLicense", b);
            }
        }
        
        public static string SettingsPagePush {
            get {
                return ResourceManager.GetString("SettingsPagePush", b);
            }
        }
        
        public static string SettingsPageReset {
            get {
                return ResourceManager.GetString("SettingsPageReset", b);
            }
        }
        
        public static string SettingsPageTitle {
            get {
                return ResourceManager.GetString("SettingsPageTitle", b);
            }
        }
        
        public static string SFirmVideoPageTitle {
            get {
                return ResourceManager.GetString("SFirmVideoPageTitle", b);
            }
        }
        
        public static string SigningCancelingError {
            get {
                return ResourceManager.GetString("SigningCancelingError", b);
            }
        }
        
        public static string SigningSuccessful {
            get {
                return ResourceManager.GetString("SigningSuccessful", b);
            }
        }
        
        public static string SMBVideoPageTitle {
            get {
                return ResourceManager.GetString("SMBVideoPageTitle", b);
            }
        }
        
        public static string Today {
            get {
                return ResourceManager.GetString("Today", b);
            }
        }
        
        public static string TouchID {
            get {
                return ResourceManager.GetString("TouchID", b);
            }
        }
        
        public static string TrialLicensingExpiredText {
            get {
                return ResourceManager.GetString("TrialLicensingExpiredText", b);
            }
        }
        
        public static string TrialLicensingExpiredTitle {
            get {
                return ResourceManager.GetString("TrialLicensingExpiredTitle", b);
            }
        }
        
        public static string UnknownInstitute {
            get {
                return ResourceManager.GetString("UnknownInstitute", b);
            }
        }
        
        public static string UnknownUser {
            get {
                return ResourceManager.GetString("UnknownUser", b);
            }
        }
        
        public static string UseBiometricAuthCancel {
            get {
                return ResourceManager.GetString("UseBiometricAuthCancel", b);
            }
        }
        
        public static string UseBiometricAuthText {
            get {
                return ResourceManager.GetString("UseBiometricAuthText", b);
            }
        }
        
        public static string UseBiometricAuthTextAndroid {
            get {
                return ResourceManager.GetString("UseBiometricAuthTextAndroid", b);
            }
        }
    }
}
