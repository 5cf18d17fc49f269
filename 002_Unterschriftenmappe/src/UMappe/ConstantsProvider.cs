namespace UMappe
{
    /// <summary>
    /// Keys of the texts (AppResources) of the account details page, the placeholders in its bank key message
    /// and the EBICS version the app speaks.
    /// </summary>
    public static class ConstantsProvider
    {
        // HEV answers the version numbers of the protocols a bank speaks (EBICS 2.5 = H004 is "02.50")
        public const string SupportedEbicsVersion = "02.50";

        public const string PlaceholderAuthenticationKeyVersion = "{AuthenticationKeyVersion}";
        public const string PlaceholderEncryptionKeyVersion = "{EncryptionKeyVersion}";
        public const string PlaceholderAuthenticationKeyHash = "{AuthenticationKeyHash}";
        public const string PlaceholderEncryptionKeyHash = "{EncryptionKeyHash}";

        public const string ButtonOk = "Ok";
        public const string ButtonSave = "Save";
        public const string ButtonModify = "ButtonModify";
        public const string ButtonAccept = "Confirm";
        public const string ButtonDecline = "Reject";
        public const string ButtonAllow = "Allow";
        public const string CancelButtonSpecial = "Cancel";

        public const string MessageEbicsVersionNotSupported = "EbicsVersionNotSupportedError";
        public const string TitleConfirmNewBankKeys = "BankKeys";
        public const string MessageConfirmNewBankKeys = "BankKeysHashes";
        public const string TitleBankKeysAccepted = "ActualizedBankKeysTitle";
        public const string MessageBankKeysAccepted = "ActualizedBankKeysMessage";
        public const string MessageBankKeysRejected = "BankKeysRejected";
        public const string MessageSubmitKeysSentCompleteTitle = "MessageSubmitKeysSentCompleteTitle";
        public const string MessageSubmitKeysSentCompleteMessage = "MessageSubmitKeysSentCompleteMessage";
        public const string TitleEbicsError = "TitleEbicsError";
        public const string MessageSubmitKeysSentFailedMessage = "MessageSubmitKeysSentFailedMessage";
        public const string MessageAuthenticationIsMissing = "MessageAuthenticationIsMissing";
        public const string MessagePasswordMissing = "MessagePasswordMissing";

        public const string TitlePermissionToStoreBank = "TitlePermissionToStoreBank";
        public const string VerifyBankOnlineAccessParametersPermissionMessage = "VerifyBankOnlineAccessParametersPermissionMessage";
        public const string MessageOriginSFirmSMBAccount = "MessageOriginSFirmSMBAccount";
        public const string MessageOriginSFirmSMBChoice = "MessageOriginSFirmSMBChoice";
        public const string MessageOriginFKPChoice = "MessageOriginFKPChoice";

        public const string MessageKeyChangeSentCompleteTitle = "ChangedKeysForAccountTitle";
        public const string MessageKeyChangeSentCompleteMessage = "ChangedKeysForAccountMessage";
        public const string MessageNotChangeKeys = "KeyManagementErrorTitle";
        public const string MessageChangeKeyError = "KeyManagementErrorMessage";
        public const string MessageKeyChangeSentFailed = "MessageKeyChangeSentFailed";
        public const string MessageSuccessfulLocalKeyChange = "MessageSuccessfulLocalKeyChange";
        public const string MessageUnknownUserId = "UnknownUser";
        public const string MessageUserIdTitle = "MessageUserIdTitle";
        public const string ErrorWrongPassword = "WrongPasswordDialogTitle";
        public const string MessageOldPasswordNotCorrect = "WrongPasswordDialogMessage";

        public const string TitleAreYouSure = "TitleAreYouSure";
        public const string MessageAccountWillSelfDestruct = "DisableAccountQuery";
        public const string MessageAccountSendSDeactivSkeySent = "AccountDisabledTitle";
        public const string MessageAccountSendSDeactivSkey = "AccountDisabledMessage";
        public const string MessageNotDeactivateKeys = "MessageNotDeactivateKeys";
        public const string MessageDeactivKeyError = "MessageDeactivKeyError";
        public const string MessageSDeactivSkeyConnFailed = "MessageSDeactivSkeyConnFailed";
        public const string MessageSuccessfulLocalKeyDeactiv = "MessageSuccessfulLocalKeyDeactiv";
    }
}
