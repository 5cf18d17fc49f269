using System.Xml.Serialization;
using UMappe.Services.XML.DTO.container_nnn_001_02_GBIC_3;

namespace UMappe.Services.XML.DTO.pain_002_001_03
{
    /// <summary>
    /// Customer payment status report (pain.002.001.03).
    /// </summary>
    [XmlRoot(Namespace = Utilities.Settings.PAIN_002_001_03_NAMESPACE, IsNullable = false)]
    [XmlType(Namespace = Utilities.Settings.PAIN_002_001_03_NAMESPACE)]
    public class Document
    {
        public CustomerPaymentStatusReportV03 CstmrPmtStsRpt { get; set; }
    }

    [XmlType(Namespace = Utilities.Settings.PAIN_002_001_03_NAMESPACE)]
    public class CustomerPaymentStatusReportV03
    {
        public GroupHeader GrpHdr { get; set; }

        [XmlElement("OrgnlPmtInfAndSts")]
        public OriginalPaymentInformationSEPA[] OrgnlPmtInfAndSts { get; set; }
    }

    [XmlType(Namespace = Utilities.Settings.PAIN_002_001_03_NAMESPACE)]
    public class OriginalPaymentInformationSEPA
    {
        public string OrgnlPmtInfId { get; set; }

        [XmlElement("TxInfAndSts")]
        public PaymentTransactionInformationSEPA[] TxInfAndSts { get; set; }
    }

    [XmlType(Namespace = Utilities.Settings.PAIN_002_001_03_NAMESPACE)]
    public class PaymentTransactionInformationSEPA
    {
        public string TxSts { get; set; }
        public OriginalTransactionReferenceSEPA OrgnlTxRef { get; set; }
    }

    [XmlType(Namespace = Utilities.Settings.PAIN_002_001_03_NAMESPACE)]
    public class OriginalTransactionReferenceSEPA
    {
        public AmountTypeSEPA Amt { get; set; }
        public PartyIdentificationSEPA11 Dbtr { get; set; }
        public CashAccountSEPA1 DbtrAcct { get; set; }
        public BranchAndFinancialInstitutionIdentificationSEPA3 DbtrAgt { get; set; }
        public BranchAndFinancialInstitutionIdentificationSEPA3 CdtrAgt { get; set; }
        public PartyIdentificationSEPA11 Cdtr { get; set; }
        public CashAccountSEPA1 CdtrAcct { get; set; }
    }
}
