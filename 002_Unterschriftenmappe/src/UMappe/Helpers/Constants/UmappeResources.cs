namespace UMappe.Helpers.Constants
{
    /// <summary>
    /// Keys of the texts (AppResources) shown after buying or restoring the licence subscription.
    /// </summary>
    public static class UmappeResources
    {
        public const string ThankyouTitle = "ThankyouTitle";
        public const string ThankyouMsg = "ThankyouMsg";
        public const string PurchaseSuccessTitle = "BuyLicensePageDialogSuccessTitle";
        public const string PurchaseSuccessMsg = "BuyLicensePageDialogPurchaseSuccessMessage";
        public const string PurchaseTitle = "BuyLicensePageDialogErrorTitle";
        public const string PurchaseFailed = "PurchaseFailed";
        public const string PurchaseFailedMsg = "BuyLicensePageDialogPurchaseErrorMessage";
        public const string PurchaseRestored = "PurchaseRestored";
        public const string PurchaseRestoredMessage = "BuyLicensePageDialogRestoreSuccessMessage";
        public const string PurchaseRestoredFailedMessage = "BuyLicensePageDialogRestoreErrorMessage";
    }
}
