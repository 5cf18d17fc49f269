using UMappe.Resources.Strings;

namespace UMappe.Helpers.Constants
{
    /// <summary>
    /// Keys of the texts (AppResources) of the page that buys the licence subscription.
    /// </summary>
    public static class TranslationKeys
    {
        public const string BuyLicensePageNeutralApp_HeaderString = "BuyLicensePageHeaderNeutral";
        public const string BuyLicensePageFkA_HeaderString = "BuyLicensePageHeader";
        public const string BuyLicensePage_HeaderAdditionalInformation = "BuyLicensePage_HeaderAdditionalInformation";
        public const string BuyLicensePageFooter_AppStoreBulletOne = "BuyLicensePageFooterIOSBulletOne";
        public const string BuyLicensePageFooter_AppStoreBulletTwo = "BuyLicensePageFooterIOSBulletTwo";
        public const string BuyLicensePageFooter_AppStoreBulletThree = "BuyLicensePageFooterIOSBulletThree";
        public const string BuyLicensePageFooter_AppStoreBulletFour = "BuyLicensePageFooterIOSBulletFour";
        public const string BuyLicensePageFooter_AppStoreBulletFive = "BuyLicensePageFooterIOSBulletFive";
        public const string BuyLicensePageFooter_GooglePlayBulletOne = "BuyLicensePageFooterDroidBulletOne";
        public const string BuyLicensePageFooter_GooglePlayBulletTwo = "BuyLicensePageFooterDroidBulletTwo";
        public const string BuyLicensePageFooter_GooglePlayBulletThree = "BuyLicensePageFooterDroidBulletThree";
        public const string BuyLicensePageFooter_GooglePlayBulletFour = "BuyLicensePageFooterDroidBulletFour";
        public const string BuyLicensePageFooter_GooglePlayBulletFive = "BuyLicensePageFooterDroidBulletFive";
        public const string PrufsignatureBuyLicense_SubscriptionPrice = "PrufsignatureBuyLicense_SubscriptionPrice";
        public const string PrufsignatureBuyLicense_SubscriptionInstalled = "BuyLicensePageSubActive";
        public const string PrufsignatureBuyLicense_NeuronalePrüfsignatureInstalled = "BuyLicensePageSubActive";

        // Inserted as text into BuyLicensePage_HeaderAdditionalInformation (branded version only)
        public static string BuyLicensePageFkA_PageAdditionalInformation => AppResources.BuyLicensePageHeaderRed;
    }
}
