namespace UMappe.Configuration
{
    public static class ApplicationConfig
    {
        /// <summary>Product ids of the yearly subscription in the stores (branded app and neutral reference version).</summary>
        public const string IAP_PRODUCT_ID_iOS = "de.orange.mappe.subscription.yearly";
        public const string IAP_PRODUCT_ID_ANDROID = "orange_mappe_subscription_yearly";
        public const string IAP_ReferenceVersion_PRODUCT_ID_iOS = "de.velroveldigitalesmappe.subscription.yearly";
        public const string IAP_ReferenceVersion_PRODUCT_ID_ANDROID = "velroveldigitalesmappe_subscription_yearly";
    }
}
