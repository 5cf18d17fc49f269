using System;
using System.Xml.Serialization;

namespace UMappe.Services.XML.DTO.container_nnn_001_02_GBIC_3
{
    /// <summary>
    /// DK container (container.nnn.001.02) of credit transfer messages (pain.001.001.02).
    /// </summary>
    [XmlRoot("conxml", Namespace = "urn:conxml:xsd:container.nnn.001.02", IsNullable = false)]
    [XmlType(Namespace = "urn:conxml:xsd:container.nnn.001.02")]
    public class conxml
    {
        public DateTime CreDtTm { get; set; }

        [XmlElement("MsgPain001", typeof(MsgPain001))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = "urn:conxml:xsd:container.nnn.001.02")]
    public class MsgPain001
    {
        public string HashValue { get; set; }
        public string HashAlgorithm { get; set; }

        [XmlElement(Namespace = Utilities.Settings.PAIN_001_001_02_NAMESPACE)]
        public Document Document { get; set; }
    }

    [XmlType(Namespace = Utilities.Settings.PAIN_001_001_02_NAMESPACE)]
    public class Document
    {
        public CustomerCreditTransferInitiation CstmrCdtTrfInitn { get; set; }
    }

    [XmlType(Namespace = Utilities.Settings.PAIN_001_001_02_NAMESPACE)]
    public class CustomerCreditTransferInitiation
    {
        public GroupHeader GrpHdr { get; set; }

        [XmlElement("PmtInf")]
        public PaymentInstructionInformationSCT[] PmtInf { get; set; }
    }

    [XmlType(Namespace = Utilities.Settings.PAIN_001_001_02_NAMESPACE)]
    public class PaymentInstructionInformationSCT : PaymentInstructionInformationSCTBase<CreditTransferTransactionInformationSCT>
    {
    }

    [XmlType(Namespace = Utilities.Settings.PAIN_001_001_02_NAMESPACE)]
    public class CreditTransferTransactionInformationSCT : CreditTransferTransactionInformationSCTBase
    {
    }

    // Types named by the pain.002 parts of this folder.

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
    public class PartySEPAChoice1
    {
        [XmlElement("PrvtId", typeof(PersonIdentificationSEPA2))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
    public enum DocumentType3CodeSEPA1
    {
        SCOR
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
    public enum RestrictedSMNDACode
    {
        SMNDA
    }

    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
    public enum IdentificationSchemeNameSEPA
    {
        SEPA
    }
}
