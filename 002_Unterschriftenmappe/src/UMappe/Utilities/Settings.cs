namespace UMappe.Utilities
{
    /// <summary>
    /// Fixed values of the EBICS result handling.
    /// </summary>
    public static class Settings
    {
        /// <summary>Mark of an EBICS bank order as it comes from the bank: an order for the electronic signature (EU).</summary>
        public const string DEFAULT_BANK_ORDER_MARK_LAUNCH_MARK = "EiUe-Auftrag";

        /// <summary>Shown instead of a bank code or description the order data do not give.</summary>
        public const string BANK_CODE_NOT_PROVIDED = "-";

        /// <summary>Put after each description line of an order info.</summary>
        public const string BANK_ORDER_DESCRIPTION_ERZ_BOUNDARY = "\n";

        public const string PAIN_001_001_02_NAMESPACE = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.02";
        public const string PAIN_001_001_03_NAMESPACE = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03";
        public const string PAIN_002_001_03_NAMESPACE = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03";
        public const string PAIN_007_001_02_NAMESPACE = "urn:iso:std:iso:20022:tech:xsd:pain.007.001.02";
        public const string PAIN_008_001_02_NAMESPACE = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02";
    }
}
