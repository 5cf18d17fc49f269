namespace UMappe.Resources.Strings {
    using System.Resources;
    
    
    public partial class AppResources {
        
        public static string AccountImporterAuthPasswordPageWrongAuthPasswordText {
            get {
                return ResourceManager.GetString("AccountImporterAuthPasswordPageWrongAuthPasswordText", b);
            }
        }
        
        public static string AccountImporterAuthPasswordPageWrongAuthPasswordTitle {
            get {
                return ResourceManager.GetString("AccountImporterAuthPasswordPageWrongAuthPasswordTitle", b);
            }
        }
        
        public static string AccountImporterFinishedErrorText {
            get {
                return ResourceManager.GetString("AccountImporterFinishedErrorText", b);
            }
        }
        
        public static string AccountImporterFinishedErrorText_FKPSendBankKeysFailed {
            get {
                return ResourceManager.GetString("AccountImporterFinishedErrorText_FKPSendBankKeysFailed", b);
            }
        }
        
        public static string AccountImporterFinishedErrorText_FKPSendHIAFailed {
            get {
                return ResourceManager.GetString("AccountImporterFinishedErrorText_FKPSendHIAFailed", b);
            }
        }
        
        public static string AccountImporterFinishedErrorText_FKPSendINIFailed {
            get {
                return ResourceManager.GetString("AccountImporterFinishedErrorText_FKPSendINIFailed", b);
            }
        }
        
        public static string AccountImporterFinishedErrorText_FKPSendUserKeysFailed {
            get {
                return ResourceManager.GetString("AccountImporterFinishedErrorText_FKPSendUserKeysFailed", b);
            }
        }
        
        public static string AccountImporterFinishedPageAccountImportedText {
            get {
                return ResourceManager.GetString("AccountImporterFinishedPageAccountImportedText", b);
            }
        }
        
        public static string AccountImporterFinishedPageAccountsImportedText {
            get {
                return ResourceManager.GetString("AccountImporterFinishedPageAccountsImportedText", b);
            }
        }
        
        public static string AccountImporterFinishedPageErrorText {
            get {
                return ResourceManager.GetString("AccountImporterFinishedPageErrorText", b);
            }
        }
        
        public static string AccountImporterFinishedPageHeader {
            get {
                return ResourceManager.GetString("AccountImporterFinishedPageHeader", b);
            }
        }
        
        public static string AccountImporterFinishedPageImportHint {
            get {
                return ResourceManager.GetString("AccountImporterFinishedPageImportHint", b);
            }
        }
        
        public static string AccountImporterFinishedPageTitle {
            get {
                return ResourceManager.GetString("AccountImporterFinishedPageTitle", b);
            }
        }
        
        public static string AccountImporterFinishedPageWaitText {
            get {
                return ResourceManager.GetString("AccountImporterFinishedPageWaitText", b);
            }
        }
        
        public static string AccountImporterFKPCredentialsNotProvided {
            get {
                return ResourceManager.GetString("AccountImporterFKPCredentialsNotProvided", b);
            }
        }
        
        public static string AccountImporterIconTextDeviceChange {
            get {
                return ResourceManager.GetString("AccountImporterIconTextDeviceChange", b);
            }
        }
        
        public static string AccountImporterIconTextFkp {
            get {
                return ResourceManager.GetString("AccountImporterIconTextFkp", b);
            }
        }
        
        public static string AccountImporterIconTextSfirm {
            get {
                return ResourceManager.GetString("AccountImporterIconTextSfirm", b);
            }
        }
        
        public static string AccountImporterIconTextStarmoneyBusiness {
            get {
                return ResourceManager.GetString("AccountImporterIconTextStarmoneyBusiness", b);
            }
        }
        
        public static string AccountImporterImportPasswordPageHeader {
            get {
                return ResourceManager.GetString("AccountImporterImportPasswordPageHeader", b);
            }
        }
        
        public static string AccountImporterImportPasswordPageHeaderText {
            get {
                return ResourceManager.GetString("AccountImporterImportPasswordPageHeaderText", b);
            }
        }
        
        public static string AccountImporterImportPasswordPagePlaceholder {
            get {
                return ResourceManager.GetString("AccountImporterImportPasswordPagePlaceholder", b);
            }
        }
        
        public static string AccountImporterImportPasswordPageTitle {
            get {
                return ResourceManager.GetString("AccountImporterImportPasswordPageTitle", b);
            }
        }
        
        public static string AccountImporterImportPasswordPageWrongImportPasswordText {
            get {
                return ResourceManager.GetString("AccountImporterImportPasswordPageWrongImportPasswordText", b);
            }
        }
        
        public static string AccountImporterImportPasswordPageWrongImportPasswordTitle {
            get {
                return ResourceManager.GetString("AccountImporterImportPasswordPageWrongImportPasswordTitle", b);
            }
        }
        
        public static string AccountImporterQRCodeScanPageCameraAccessDenied {
            get {
                return ResourceManager.GetString("AccountImporterQRCodeScanPageCameraAccessDenied", b);
            }
        }
        
        public static string AccountImporterQRCodeScanPageHeader {
            get {
                return ResourceManager.GetString("AccountImporterQRCodeScanPageHeader", b);
            }
        }
        
        public static string AccountImporterQRCodeScanPageRemainingSegmentsPart1 {
            get {
                return ResourceManager.GetString("AccountImporterQRCodeScanPageRemainingSegmentsPart1", b);
            }
        }
        
        public static string AccountImporterQRCodeScanPageRemainingSegmentsPart2 {
            get {
                return ResourceManager.GetString("AccountImporterQRCodeScanPageRemainingSegmentsPart2", b);
            }
        }
        
        public static string AccountImporterQRCodeScanPageRemainingSegmentsPart3 {
            get {
                return ResourceManager.GetString("AccountImporterQRCodeScanPageRemainingSegmentsPart3", b);
            }
        }
        
        public static string AccountImporterQRCodeScanPageTitle {
            get {
                return ResourceManager.GetString("AccountImporterQRCodeScanPageTitle", b);
            }
        }
        
        public static string AccountImporterSignPasswordPageHeader {
            get {
                return ResourceManager.GetString("AccountImporterSignPasswordPageHeader", b);
            }
        }
        
        public static string AccountImporterSignPasswordPageHeaderAlternate {
            get {
                return ResourceManager.GetString("AccountImporterSignPasswordPageHeaderAlternate", b);
            }
        }
        
        public static string AccountImporterSignPasswordPageHeaderText1 {
            get {
                return ResourceManager.GetString("AccountImporterSignPasswordPageHeaderText1", b);
            }
        }
        
        public static string AccountImporterSignPasswordPageHeaderText2 {
            get {
                return ResourceManager.GetString("AccountImporterSignPasswordPageHeaderText2", b);
            }
        }
        
        public static string AccountImporterSignPasswordPagePasswordsDontMatchText {
            get {
                return ResourceManager.GetString("AccountImporterSignPasswordPagePasswordsDontMatchText", b);
            }
        }
        
        public static string AccountImporterSignPasswordPagePasswordsDontMatchTitle {
            get {
                return ResourceManager.GetString("AccountImporterSignPasswordPagePasswordsDontMatchTitle", b);
            }
        }
        
        public static string AccountImporterSignPasswordPageSignEntryPlaceholder {
            get {
                return ResourceManager.GetString("AccountImporterSignPasswordPageSignEntryPlaceholder", b);
            }
        }
        
        public static string AccountImporterSignPasswordPageSignEntryRepeatPlaceholder {
            get {
                return ResourceManager.GetString("AccountImporterSignPasswordPageSignEntryRepeatPlaceholder", b);
            }
        }
        
        public static string AccountImporterSignPasswordPageTitle {
            get {
                return ResourceManager.GetString("AccountImporterSignPasswordPageTitle", b);
            }
        }
        
        public static string AccountImporterSignPasswordPageWrongSignPasswordText {
            get {
                return ResourceManager.GetString("AccountImporterSignPasswordPageWrongSignPasswordText", b);
            }
        }
        
        public static string AccountImporterSignPasswordPageWrongSignPasswordTitle {
            get {
                return ResourceManager.GetString("AccountImporterSignPasswordPageWrongSignPasswordTitle", b);
            }
        }
        
        public static string AccountImporterStartPageFooter {
            get {
                return ResourceManager.GetString("AccountImporterStartPageFooter", b);
            }
        }
        
        public static string AccountImporterStartPageHeadline {
            get {
                return ResourceManager.GetString("AccountImporterStartPageHeadline", b);
            }
        }
        
        public static string AccountImporterStartPageScanQRCode {
            get {
                return ResourceManager.GetString("AccountImporterStartPageScanQRCode", b);
            }
        }
        
        public static string AccountImporterStartPageTitle {
            get {
                return ResourceManager.GetString("AccountImporterStartPageTitle", b);
            }
        }
        
        public static string AccountMigratorFinishedPageHeader {
            get {
                return ResourceManager.GetString("AccountMigratorFinishedPageHeader", b);
            }
        }
    }
}
