using System;
using System.Globalization;
using System.Xml.Serialization;

namespace UMappe.Services.XML.DTO
{
    // Parts of the ISO 20022 / DK (GBIC) payment messages that several messages share. They declare no XML namespace:
    // they take the namespace of the message they stand in.

    /// <summary>A party: only its name is read.</summary>
    public class PartyIdentificationSEPA2
    {
        public string Nm { get; set; }
    }

    /// <summary>An account given by its IBAN.</summary>
    public class CashAccountSEPA1
    {
        public AccountIdentificationSEPA Id { get; set; }
    }

    public class AccountIdentificationSEPA
    {
        public string IBAN { get; set; }
    }

    /// <summary>An account given by its IBAN or another identification.</summary>
    public class CashAccount16
    {
        public AccountIdentification4Choice Id { get; set; }
    }

    public class AccountIdentification4Choice
    {
        [XmlElement("IBAN", typeof(string))]
        [XmlElement("Othr", typeof(OthrIdentification))]
        public object Item { get; set; }
    }

    /// <summary>A bank given by its BIC or, where no BIC is given, by "NOTPROVIDED".</summary>
    public class BranchAndFinancialInstitutionIdentificationSEPA3
    {
        public FinancialInstitutionIdentificationSEPA3 FinInstnId { get; set; }
    }

    public class FinancialInstitutionIdentificationSEPA3
    {
        [XmlElement("BIC", typeof(string))]
        [XmlElement("Othr", typeof(OthrIdentification))]
        public object Item { get; set; }
    }

    /// <summary>Another identification (e.g. &lt;Othr&gt;&lt;Id&gt;NOTPROVIDED&lt;/Id&gt;&lt;/Othr&gt;); its text is the id.</summary>
    public class OthrIdentification
    {
        public string Id { get; set; }

        public override string ToString() => Id ?? string.Empty;
    }

    /// <summary>A bank given by its BIC.</summary>
    public class BranchAndFinancialInstitutionIdentificationSEPA1
    {
        public FinancialInstitutionIdentificationSEPA1 FinInstnId { get; set; }
    }

    public class FinancialInstitutionIdentificationSEPA1
    {
        public string BIC { get; set; }
    }

    public class AmountTypeSEPA
    {
        public ActiveOrHistoricCurrencyAndAmountSEPA InstdAmt { get; set; }
    }

    /// <summary>An amount of the instructed or an equivalent amount.</summary>
    public class AmountType3Choice
    {
        [XmlElement("InstdAmt", typeof(ActiveOrHistoricCurrencyAndAmountSEPA))]
        [XmlElement("EqvtAmt", typeof(EquivalentAmount2))]
        public object Item { get; set; }
    }

    public class EquivalentAmount2
    {
        public ActiveOrHistoricCurrencyAndAmountSEPA Amt { get; set; }

        public override string ToString() => Amt?.ToString() ?? string.Empty;
    }

    /// <summary>An amount with its currency; its text is the amount.</summary>
    public class ActiveOrHistoricCurrencyAndAmountSEPA
    {
        [XmlAttribute]
        public string Ccy { get; set; }

        [XmlText]
        public decimal Value { get; set; }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    }

    public class PurposeSEPA
    {
        public string Cd { get; set; }
    }

    public class RemittanceInformationSEPA1Choice
    {
        [XmlElement("Ustrd", typeof(string))]
        public object Item { get; set; }
    }

    public class GroupHeader
    {
        public DateTime CreDtTm { get; set; }
    }

    /// <summary>Credit transfer initiation (pain.001): the part the app reads.</summary>
    public class PaymentInstructionInformationSCTBase<TTransaction>
    {
        [XmlElement(DataType = "date")]
        public DateTime ReqdExctnDt { get; set; }
        public PartyIdentificationSEPA2 Dbtr { get; set; }
        public CashAccountSEPA1 DbtrAcct { get; set; }
        public BranchAndFinancialInstitutionIdentificationSEPA3 DbtrAgt { get; set; }

        [XmlElement("CdtTrfTxInf")]
        public TTransaction[] CdtTrfTxInf { get; set; }
    }

    public class CreditTransferTransactionInformationSCTBase
    {
        public AmountTypeSEPA Amt { get; set; }
        public BranchAndFinancialInstitutionIdentificationSEPA1 CdtrAgt { get; set; }
        public PartyIdentificationSEPA2 Cdtr { get; set; }
        public CashAccountSEPA1 CdtrAcct { get; set; }
        public PurposeSEPA Purp { get; set; }
        public RemittanceInformationSEPA1Choice RmtInf { get; set; }
    }
}
