namespace UMappe.Resources.Strings {
    public partial class AppResources {
        
        public static string DisableAccountButtonTitle {
            get {
                return ResourceManager.GetString("DisableAccountButtonTitle", b);
            }
        }
        
        public static string DisableAccountQuery {
            get {
                return ResourceManager.GetString("DisableAccountQuery", b);
            }
        }
        
        public static string DisableFKPAccountQuery {
            get {
                return ResourceManager.GetString("DisableFKPAccountQuery", b);
            }
        }
        
        public static string DisableSFirmSMBAccountImportantHint {
            get {
                return ResourceManager.GetString("DisableSFirmSMBAccountImportantHint", b);
            }
        }
        
        public static string DisableSFirmSMBAccountQuery {
            get {
                return ResourceManager.GetString("DisableSFirmSMBAccountQuery", b);
            }
        }
        
        public static string EbicsVersionNotSupportedError {
            get {
                return ResourceManager.GetString("EbicsVersionNotSupportedError", b);
            }
        }
        
        public static string English {
            get {
                return ResourceManager.GetString("English", b);
            }
        }
        
        public static string ExportPageButtonFinishExport {
            get {
                return ResourceManager.GetString("ExportPageButtonFinishExport", b);
            }
        }
        
        public static string ExportPageButtonStartExport {
            get {
                return ResourceManager.GetString("ExportPageButtonStartExport", b);
            }
        }
        
        public static string ExportPageText1 {
            get {
                return ResourceManager.GetString("ExportPageText1", b);
            }
        }
        
        public static string ExportPageText2 {
            get {
                return ResourceManager.GetString("ExportPageText2", b);
            }
        }
        
        public static string ExportPageText3 {
            get {
                return ResourceManager.GetString("ExportPageText3", b);
            }
        }
        
        public static string ExportPageTitle {
            get {
                return ResourceManager.GetString("ExportPageTitle", b);
            }
        }
        
        public static string ExportPageTransportPassword {
            get {
                return ResourceManager.GetString("ExportPageTransportPassword", b);
            }
        }
        
        public static string ExportPageTransportPasswordRepeat {
            get {
                return ResourceManager.GetString("ExportPageTransportPasswordRepeat", b);
            }
        }
        
        public static string FaceID {
            get {
                return ResourceManager.GetString("FaceID", b);
            }
        }
        
        public static string FalseEUPasswordCounterResetText {
            get {
                return ResourceManager.GetString("FalseEUPasswordCounterResetText", b);
            }
        }
        
        public static string FalseEUPasswordCounterTitle {
            get {
                return ResourceManager.GetString("FalseEUPasswordCounterTitle", b);
            }
        }
        
        public static string FalseEUPasswordCounterWarningText {
            get {
                return ResourceManager.GetString("FalseEUPasswordCounterWarningText", b);
            }
        }
        
        public static string Fingerprint {
            get {
                return ResourceManager.GetString("Fingerprint", b);
            }
        }
        
        public static string Finish {
            get {
                return ResourceManager.GetString("Finish", b);
            }
        }
        
        public static string FirmenkundenportalBottomHint {
            get {
                return ResourceManager.GetString("FirmenkundenportalBottomHint", b);
            }
        }
        
        public static string FirmenkundenportalBottomHintText {
            get {
                return ResourceManager.GetString("FirmenkundenportalBottomHintText", b);
            }
        }
        
        public static string FirmenkundenportalDescriptionText {
            get {
                return ResourceManager.GetString("FirmenkundenportalDescriptionText", b);
            }
        }
        
        public static string FirmenkundenportalPageBankcode {
            get {
                return ResourceManager.GetString("FirmenkundenportalPageBankcode", b);
            }
        }
        
        public static string FirmenkundenportalPageHeader {
            get {
                return ResourceManager.GetString("FirmenkundenportalPageHeader", b);
            }
        }
        
        public static string FirmenkundenportalPagePassword {
            get {
                return ResourceManager.GetString("FirmenkundenportalPagePassword", b);
            }
        }
        
        public static string FirmenkundenportalPagePush {
            get {
                return ResourceManager.GetString("FirmenkundenportalPagePush", b);
            }
        }
        
        public static string FirmenkundenportalPageTitle {
            get {
                return ResourceManager.GetString("FirmenkundenportalPageTitle", b);
            }
        }
        
        public static string FirmenkundenportalPageUsername {
            get {
                return ResourceManager.GetString("FirmenkundenportalPageUsername", b);
            }
        }
        
        public static string FirmenkundenportalSafeButtonTitle {
            get {
                return ResourceManager.GetString("FirmenkundenportalSafeButtonTitle", b);
            }
        }
        
        public static string FKPImportBankKeysConfirmationNeededDetailsPageHeader {
            get {
                return ResourceManager.GetString("FKPImportBankKeysConfirmationNeededDetailsPageHeader", b);
            }
        }
        
        public static string FKPImportBankKeysConfirmationNeededDetailsPageText {
            get {
                return ResourceManager.GetString("FKPImportBankKeysConfirmationNeededDetailsPageText", b);
            }
        }
        
        public static string French {
            get {
                return ResourceManager.GetString("French", b);
            }
        }
        
        public static string German {
            get {
                return ResourceManager.GetString("German", b);
            }
        }
        
        public static string Iban {
            get {
                return ResourceManager.GetString("Iban", b);
            }
        }
        
        public static string InfoText {
            get {
                return ResourceManager.GetString("InfoText", b);
            }
        }
        
        public static string KeyManagementCancel {
            get {
                return ResourceManager.GetString("KeyManagementCancel", b);
            }
        }
        
        public static string KeyManagementContinue {
            get {
                return ResourceManager.GetString("KeyManagementContinue", b);
            }
        }
        
        public static string KeyManagementErrorMessage {
            get {
                return ResourceManager.GetString("KeyManagementErrorMessage", b);
            }
        }
        
        public static string KeyManagementErrorTitle {
            get {
                return ResourceManager.GetString("KeyManagementErrorTitle", b);
            }
        }
        
        public static string KillswitchLockHeader {
            get {
                return ResourceManager.GetString("KillswitchLockHeader", b);
            }
        }
        
        public static string KillswitchLockText {
            get {
                return ResourceManager.GetString("KillswitchLockText", b);
            }
        }
        
        public static string KillswitchNoteHeader {
            get {
                return ResourceManager.GetString("KillswitchNoteHeader", b);
            }
        }
        
        public static string LicenseHelperText {
            get {
                return ResourceManager.GetString("LicenseHelperText", b);
            }
        }
        
        public static string LicensePageHintTextExpiredTrialPeriod {
            get {
                return ResourceManager.GetString("LicensePageHintTextExpiredTrialPeriod", b);
            }
        }
        
        public static string LicensePageHintTextIAP {
            get {
                return ResourceManager.GetString("LicensePageHintTextIAP", b);
            }
        }
        
        public static string LicensePageHintTextIAPStoreNotAccessible {
            get {
                return ResourceManager.GetString("LicensePageHintTextIAPStoreNotAccessible", b);
            }
        }
        
        public static string LicensePageHintTextLicensecode {
            get {
                return ResourceManager.GetString("LicensePageHintTextLicensecode", b);
            }
        }
        
        public static string LicensePageAdditionalHintTextIAP {
            get {
                return ResourceManager.GetString("LicensePageAdditionalHintTextIAP", b);
            }
        }
    }
}
