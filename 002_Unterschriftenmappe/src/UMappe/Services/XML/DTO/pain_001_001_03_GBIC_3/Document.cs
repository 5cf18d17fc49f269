using System.Xml.Serialization;

namespace UMappe.Services.XML.DTO.pain_001_001_03_GBIC_3
{
    /// <summary>
    /// SEPA credit transfer initiation (pain.001.001.03, DK GBIC_3).
    /// </summary>
    [XmlRoot(Namespace = Utilities.Settings.PAIN_001_001_03_NAMESPACE, IsNullable = false)]
    [XmlType(Namespace = Utilities.Settings.PAIN_001_001_03_NAMESPACE)]
    public class Document
    {
        public CustomerCreditTransferInitiationV03 CstmrCdtTrfInitn { get; set; }
    }

    [XmlType(Namespace = Utilities.Settings.PAIN_001_001_03_NAMESPACE)]
    public class CustomerCreditTransferInitiationV03
    {
        public GroupHeader GrpHdr { get; set; }

        [XmlElement("PmtInf")]
        public PaymentInstructionInformationSCT[] PmtInf { get; set; }
    }

    [XmlType(Namespace = Utilities.Settings.PAIN_001_001_03_NAMESPACE)]
    public class PaymentInstructionInformationSCT : PaymentInstructionInformationSCTBase<CreditTransferTransactionInformationSCT>
    {
    }

    [XmlType(Namespace = Utilities.Settings.PAIN_001_001_03_NAMESPACE)]
    public class CreditTransferTransactionInformationSCT : CreditTransferTransactionInformationSCTBase
    {
    }
}
