namespace UMappe.Resources.Strings {
    // Part of AppResources: the culture field the other parts read as "b", and the properties
    // that callers use and no other part holds (KeyManager, BankAccountsPageViewModel, RatingStars).
    public partial class AppResources {
        
        private static global::System.Globalization.CultureInfo b => resourceCulture;
        
        static AppResources() {
            // Texts are asked for by name as the code and the XAML write it ("back", "ok", "CLOSE", "Bankaccounts"),
            // and a .resx cannot hold two names that differ only in case.
            ResourceManager.IgnoreCase = true;
        }
        
        public static string PasswordManager_HasBeenInitialized_KeyCannotBeNull {
            get {
                return ResourceManager.GetString("PasswordManager_HasBeenInitialized_KeyCannotBeNull", b);
            }
        }
        
        public static string PasswordManager_HasBeenInitialized_SaltCannotBeNull {
            get {
                return ResourceManager.GetString("PasswordManager_HasBeenInitialized_SaltCannotBeNull", b);
            }
        }
        
        public static string BankAccounts_ActionSheetAuth_Title {
            get {
                return ResourceManager.GetString("BankAccounts_ActionSheetAuth_Title", b);
            }
        }
        
        public static string BankAccounts_ActionSheetAuth_Authenticate {
            get {
                return ResourceManager.GetString("BankAccounts_ActionSheetAuth_Authenticate", b);
            }
        }
        
        public static string BankAccounts_ActionSheetAuth_Sign {
            get {
                return ResourceManager.GetString("BankAccounts_ActionSheetAuth_Sign", b);
            }
        }
        
        public static string BankAccounts_ActionSheetMigrationNecessary_Title {
            get {
                return ResourceManager.GetString("BankAccounts_ActionSheetMigrationNecessary_Title", b);
            }
        }
        
        public static string BankAccounts_ActionSheetMigrationNecessary_EnoughMemory {
            get {
                return ResourceManager.GetString("BankAccounts_ActionSheetMigrationNecessary_EnoughMemory", b);
            }
        }
        
        public static string BankAccounts_ActionSheetMigrationNecessary_DisplayReminderAnotherDay {
            get {
                return ResourceManager.GetString("BankAccounts_ActionSheetMigrationNecessary_DisplayReminderAnotherDay", b);
            }
        }
        
        public static string BankAccounts_Dialog_Migration_Title {
            get {
                return ResourceManager.GetString("BankAccounts_Dialog_Migration_Title", b);
            }
        }
        
        public static string BankAccounts_Dialog_Migration_Message_SignatureAppStore {
            get {
                return ResourceManager.GetString("BankAccounts_Dialog_Migration_Message_SignatureAppStore", b);
            }
        }
        
        public static string BankAccounts_Dialog_Migration_Message_SignatureAppPlay {
            get {
                return ResourceManager.GetString("BankAccounts_Dialog_Migration_Message_SignatureAppPlay", b);
            }
        }
        
        public static string Generic_Cancel {
            get {
                return ResourceManager.GetString("Generic_Cancel", b);
            }
        }
        
        public static string Generic_Ok {
            get {
                return ResourceManager.GetString("Generic_Ok", b);
            }
        }
        
        public static string ProgressBtnFillForiOSImage {
            get {
                return ResourceManager.GetString("ProgressBtnFillForiOSImage", b);
            }
        }
        
        public static string ProgressBtnFillForDroidImage {
            get {
                return ResourceManager.GetString("ProgressBtnFillForDroidImage", b);
            }
        }
        
        public static string ProgressBtnNormalForiOSImage {
            get {
                return ResourceManager.GetString("ProgressBtnNormalForiOSImage", b);
            }
        }
        
        public static string ProgressBtnNormalForDroidImage {
            get {
                return ResourceManager.GetString("ProgressBtnNormalForDroidImage", b);
            }
        }
    }
}
