using System.Xml.Serialization;

namespace UMappe.Services.XML.DTO.pain_007_001_02
{
    /// <summary>
    /// Customer payment reversal (pain.007.001.02).
    /// </summary>
    [XmlRoot(Namespace = Utilities.Settings.PAIN_007_001_02_NAMESPACE, IsNullable = false)]
    [XmlType(Namespace = Utilities.Settings.PAIN_007_001_02_NAMESPACE)]
    public class Document
    {
        public CustomerPaymentReversalV02 CstmrPmtRvsl { get; set; }
    }

    [XmlType(Namespace = Utilities.Settings.PAIN_007_001_02_NAMESPACE)]
    public class CustomerPaymentReversalV02
    {
        public GroupHeader GrpHdr { get; set; }

        [XmlElement("OrgnlPmtInfAndRvsl")]
        public OriginalPaymentInformation2[] OrgnlPmtInfAndRvsl { get; set; }
    }

    [XmlType(Namespace = Utilities.Settings.PAIN_007_001_02_NAMESPACE)]
    public class OriginalPaymentInformation2
    {
        public string OrgnlPmtInfId { get; set; }

        [XmlElement("TxInf")]
        public PaymentTransactionInformation28[] TxInf { get; set; }
    }

    [XmlType(Namespace = Utilities.Settings.PAIN_007_001_02_NAMESPACE)]
    public class PaymentTransactionInformation28
    {
        public string RvslId { get; set; }
        public OriginalTransactionReference13 OrgnlTxRef { get; set; }
    }

    [XmlType(Namespace = Utilities.Settings.PAIN_007_001_02_NAMESPACE)]
    public class OriginalTransactionReference13
    {
        public AmountType3Choice Amt { get; set; }
        public PartyIdentificationSEPA2 Cdtr { get; set; }
        public CashAccount16 CdtrAcct { get; set; }
        public BranchAndFinancialInstitutionIdentificationSEPA1 CdtrAgt { get; set; }
        public PartyIdentificationSEPA2 Dbtr { get; set; }
        public CashAccount16 DbtrAcct { get; set; }
        public BranchAndFinancialInstitutionIdentificationSEPA1 DbtrAgt { get; set; }
    }
}
