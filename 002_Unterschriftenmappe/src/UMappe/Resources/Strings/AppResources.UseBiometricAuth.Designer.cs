namespace UMappe.Resources.Strings {
    public partial class AppResources {
        
        public static string UseBiometricAuthTitle {
            get {
                return ResourceManager.GetString("UseBiometricAuthTitle", b);
            }
        }
        
        public static string UseBiometricAuthUnlockMessage {
            get {
                return ResourceManager.GetString("UseBiometricAuthUnlockMessage", b);
            }
        }
        
        public static string WeakPasswordDialogMessage {
            get {
                return ResourceManager.GetString("WeakPasswordDialogMessage", b);
            }
        }
        
        public static string WeakPasswordDialogTitle {
            get {
                return ResourceManager.GetString("WeakPasswordDialogTitle", b);
            }
        }
        
        public static string WelcomeHeadline {
            get {
                return ResourceManager.GetString("WelcomeHeadline", b);
            }
        }
        
        public static string WrongPasswordDialogMessage {
            get {
                return ResourceManager.GetString("WrongPasswordDialogMessage", b);
            }
        }
        
        public static string WrongPasswordDialogMessageFiveTimes {
            get {
                return ResourceManager.GetString("WrongPasswordDialogMessageFiveTimes", b);
            }
        }
        
        public static string WrongPasswordDialogMessageFourTimes {
            get {
                return ResourceManager.GetString("WrongPasswordDialogMessageFourTimes", b);
            }
        }
        
        public static string WrongPasswordDialogTitle {
            get {
                return ResourceManager.GetString("WrongPasswordDialogTitle", b);
            }
        }
        
        public static string Yesterday {
            get {
                return ResourceManager.GetString("Yesterday", b);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", b);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", b);
            }
        }
        
        public static string FkpRefreshOrdersError {
            get {
                return ResourceManager.GetString("FkpRefreshOrdersError", b);
            }
        }
        
        public static string ActualizedBankKeysTitle {
            get {
                return ResourceManager.GetString("ActualizedBankKeysTitle", b);
            }
        }
        
        public static string ActualizedBankKeysErrorTitle {
            get {
                return ResourceManager.GetString("ActualizedBankKeysErrorTitle", b);
            }
        }
        
        public static string ActualizedBankKeysMessage {
            get {
                return ResourceManager.GetString("ActualizedBankKeysMessage", b);
            }
        }
        
        public static string ActualizedBankKeysErrorMessage {
            get {
                return ResourceManager.GetString("ActualizedBankKeysErrorMessage", b);
            }
        }
        
        public static string AccountCreationAccountAlreadyExists {
            get {
                return ResourceManager.GetString("AccountCreationAccountAlreadyExists", b);
            }
        }
        
        public static string BankKeysRefreshNecessary {
            get {
                return ResourceManager.GetString("BankKeysRefreshNecessary", b);
            }
        }
        
        public static string BankKeysRefreshNotNecessary {
            get {
                return ResourceManager.GetString("BankKeysRefreshNotNecessary", b);
            }
        }
        
        public static string AccountNeedsBankKeysConfirmationNote {
            get {
                return ResourceManager.GetString("AccountNeedsBankKeysConfirmationNote", b);
            }
        }
        
        public static string BankKeysRefreshNotConfirmed {
            get {
                return ResourceManager.GetString("BankKeysRefreshNotConfirmed", b);
            }
        }
        
        public static string AccountCreatorRefreshBankKey {
            get {
                return ResourceManager.GetString("AccountCreatorRefreshBankKey", b);
            }
        }
        
        public static string A004NotSupportedMessage {
            get {
                return ResourceManager.GetString("A004NotSupportedMessage", b);
            }
        }
    }
}
