using System.Xml.Serialization;

namespace UMappe.Services.XML.DTO.pain_008_001_02_GBIC_3
{
    // Parts of the SEPA direct debit initiation (pain.008.001.02, DK GBIC_3) read by the app;
    // Document and CustomerDirectDebitInitiationV02 are in src/_old/xml/dto/pain_007_001_02_GBIC_3.cs.

    [XmlType(Namespace = Utilities.Settings.PAIN_008_001_02_NAMESPACE)]
    public class GroupHeaderSDD : GroupHeader
    {
    }

    [XmlType(Namespace = Utilities.Settings.PAIN_008_001_02_NAMESPACE)]
    public class PaymentInstructionInformationSDD
    {
        [XmlElement(DataType = "date")]
        public System.DateTime ReqdColltnDt { get; set; }
        public PartyIdentificationSEPA2 Cdtr { get; set; }
        public CashAccountSEPA1 CdtrAcct { get; set; }
        public BranchAndFinancialInstitutionIdentificationSEPA3 CdtrAgt { get; set; }

        [XmlElement("DrctDbtTxInf")]
        public DirectDebitTransactionInformationSDD[] DrctDbtTxInf { get; set; }
    }

    [XmlType(Namespace = Utilities.Settings.PAIN_008_001_02_NAMESPACE)]
    public class DirectDebitTransactionInformationSDD
    {
        public ActiveOrHistoricCurrencyAndAmountSEPA InstdAmt { get; set; }
        public BranchAndFinancialInstitutionIdentificationSEPA3 DbtrAgt { get; set; }
        public PartyIdentificationSEPA2 Dbtr { get; set; }
        public CashAccountSEPA1 DbtrAcct { get; set; }
        public PurposeSEPA Purp { get; set; }
        public RemittanceInformationSEPA1Choice RmtInf { get; set; }
    }
}
