namespace UMappe.Resources.Strings {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    public partial class AppResources {
        
        public static string BuyLicensePageDialogPendingTitle {
            get {
                return ResourceManager.GetString("BuyLicensePageDialogPendingTitle", b);
            }
        }
        
        public static string BuyLicensePageDialogPurchaseErrorMessage {
            get {
                return ResourceManager.GetString("BuyLicensePageDialogPurchaseErrorMessage", b);
            }
        }
        
        public static string BuyLicensePageDialogPurchaseSuccessMessage {
            get {
                return ResourceManager.GetString("BuyLicensePageDialogPurchaseSuccessMessage", b);
            }
        }
        
        public static string BuyLicensePageDialogRestoreErrorMessage {
            get {
                return ResourceManager.GetString("BuyLicensePageDialogRestoreErrorMessage", b);
            }
        }
        
        public static string BuyLicensePageDialogRestoreSuccessMessage {
            get {
                return ResourceManager.GetString("BuyLicensePageDialogRestoreSuccessMessage", b);
            }
        }
        
        public static string BuyLicensePageDialogSuccessTitle {
            get {
                return ResourceManager.GetString("BuyLicensePageDialogSuccessTitle", b);
            }
        }
        
        public static string BuyLicensePageFooter {
            get {
                return ResourceManager.GetString("BuyLicensePageFooter", b);
            }
        }
        
        public static string BuyLicensePageFooterDroidBulletFive {
            get {
                return ResourceManager.GetString("BuyLicensePageFooterDroidBulletFive", b);
            }
        }
        
        public static string BuyLicensePageFooterDroidBulletFour {
            get {
                return ResourceManager.GetString("BuyLicensePageFooterDroidBulletFour", b);
            }
        }
        
        public static string BuyLicensePageFooterDroidBulletOne {
            get {
                return ResourceManager.GetString("BuyLicensePageFooterDroidBulletOne", b);
            }
        }
        
        public static string BuyLicensePageFooterDroidBulletThree {
            get {
                return ResourceManager.GetString("BuyLicensePageFooterDroidBulletThree", b);
            }
        }
        
        public static string BuyLicensePageFooterDroidBulletTwo {
            get {
                return ResourceManager.GetString("BuyLicensePageFooterDroidBulletTwo", b);
            }
        }
        
        public static string BuyLicensePageFooterIOSBulletFive {
            get {
                return ResourceManager.GetString("BuyLicensePageFooterIOSBulletFive", b);
            }
        }
        
        public static string BuyLicensePageFooterIOSBulletFour {
            get {
                return ResourceManager.GetString("BuyLicensePageFooterIOSBulletFour", b);
            }
        }
        
        public static string BuyLicensePageFooterIOSBulletOne {
            get {
                return ResourceManager.GetString("BuyLicensePageFooterIOSBulletOne", b);
            }
        }
        
        public static string BuyLicensePageFooterIOSBulletThree {
            get {
                return ResourceManager.GetString("BuyLicensePageFooterIOSBulletThree", b);
            }
        }
        
        public static string BuyLicensePageFooterIOSBulletTwo {
            get {
                return ResourceManager.GetString("BuyLicensePageFooterIOSBulletTwo", b);
            }
        }
        
        public static string BuyLicensePageHeader {
            get {
                return ResourceManager.GetString("BuyLicensePageHeader", b);
            }
        }
        
        public static string BuyLicensePageHeaderNeutral {
            get {
                return ResourceManager.GetString("BuyLicensePageHeaderNeutral", b);
            }
        }
        
        public static string BuyLicensePageHeaderRed {
            get {
                return ResourceManager.GetString("BuyLicensePageHeaderRed", b);
            }
        }
        
        public static string BuyLicensePageRestore {
            get {
                return ResourceManager.GetString("BuyLicensePageRestore", b);
            }
        }
        
        public static string BuyLicensePageSubActive {
            get {
                return ResourceManager.GetString("BuyLicensePageSubActive", b);
            }
        }
        
        public static string BuyLicensePageText {
            get {
                return ResourceManager.GetString("BuyLicensePageText", b);
            }
        }
        
        public static string BuyLicensePageTitle {
            get {
                return ResourceManager.GetString("BuyLicensePageTitle", b);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", b);
            }
        }
        
        public static string CancelingSuccessful {
            get {
                return ResourceManager.GetString("CancelingSuccessful", b);
            }
        }
        
        public static string ChangedKeysForAccountMessage {
            get {
                return ResourceManager.GetString("ChangedKeysForAccountMessage", b);
            }
        }
        
        public static string ChangedKeysForAccountTitle {
            get {
                return ResourceManager.GetString("ChangedKeysForAccountTitle", b);
            }
        }
        
        public static string ChangeKeysForAccountButtonTitle {
            get {
                return ResourceManager.GetString("ChangeKeysForAccountButtonTitle", b);
            }
        }
        
        public static string ChangeKeysForAccountQuery {
            get {
                return ResourceManager.GetString("ChangeKeysForAccountQuery", b);
            }
        }
        
        public static string ChangePasswordPageEntryTitle {
            get {
                return ResourceManager.GetString("ChangePasswordPageEntryTitle", b);
            }
        }
        
        public static string ChangePasswordPageTitle {
            get {
                return ResourceManager.GetString("ChangePasswordPageTitle", b);
            }
        }
        
        public static string ContactAndInformationContact {
            get {
                return ResourceManager.GetString("ContactAndInformationContact", b);
            }
        }
        
        public static string ContactAndInformationImprint {
            get {
                return ResourceManager.GetString("ContactAndInformationImprint", b);
            }
        }
        
        public static string ContactAndInformationLicenseTerms {
            get {
                return ResourceManager.GetString("ContactAndInformationLicenseTerms", b);
            }
        }
        
        public static string ContactAndInformationPrivacyStatement {
            get {
                return ResourceManager.GetString("ContactAndInformationPrivacyStatement", b);
            }
        }
        
        public static string ContactAndInformationTitle {
            get {
                return ResourceManager.GetString("ContactAndInformationTitle", b);
            }
        }
        
        public static string ContactAndInformationVersionHistory {
            get {
                return ResourceManager.GetString("ContactAndInformationVersionHistory", b);
            }
        }
        
        public static string ContactPageText1 {
            get {
                return ResourceManager.GetString("ContactPageText1", b);
            }
        }
        
        public static string ContactPageText2 {
            get {
                return ResourceManager.GetString("ContactPageText2", b);
            }
        }
        
        public static string ContactPageText3 {
            get {
                return ResourceManager.GetString("ContactPageText3", b);
            }
        }
        
        public static string ContactPageTextFooter {
            get {
                return ResourceManager.GetString("ContactPageTextFooter", b);
            }
        }
        
        public static string Continue {
            get {
                return ResourceManager.GetString("Continue", b);
            }
        }
        
        public static string Details {
            get {
                return ResourceManager.GetString("Details", b);
            }
        }
        
        public static string DialogFKPLoginFailed {
            get {
                return ResourceManager.GetString("DialogFKPLoginFailed", b);
            }
        }
        
        public static string DialogFKPLoginSucceded {
            get {
                return ResourceManager.GetString("DialogFKPLoginSucceded", b);
            }
        }
        
        public static string DialogFKPLoginSuccededBut910 {
            get {
                return ResourceManager.GetString("DialogFKPLoginSuccededBut910", b);
            }
        }
        
        public static string DialogFKPLoginTitle {
            get {
                return ResourceManager.GetString("DialogFKPLoginTitle", b);
            }
        }
        
        public static string DialogOk {
            get {
                return ResourceManager.GetString("DialogOk", b);
            }
        }
    }
}
