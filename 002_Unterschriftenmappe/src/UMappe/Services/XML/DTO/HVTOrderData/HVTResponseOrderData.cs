using System.Xml.Serialization;

namespace UMappe.Services.XML.DTO.HVTOrderData
{
    /// <summary>
    /// Order data of HVT (EBICS H004): the single transactions of an order waiting for signatures.
    /// </summary>
    [XmlRoot(Namespace = "urn:org:ebics:H004", IsNullable = false)]
    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class HVTResponseOrderData
    {
        public string NumOrderInfos { get; set; }

        [XmlElement("OrderInfo")]
        public HVTResponseOrderDataOrderInfo[] OrderInfo { get; set; }
    }

    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class HVTResponseOrderDataOrderInfo
    {
        [XmlElement("AccountInfo")]
        public HVTResponseOrderDataOrderInfoAccountInfo[] AccountInfo { get; set; }
        public string ExecutionDate { get; set; }
        public HVTResponseOrderDataOrderInfoAmount Amount { get; set; }

        [XmlElement("Description")]
        public HVTResponseOrderDataOrderInfoDescription[] Description { get; set; }
    }

    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class HVTResponseOrderDataOrderInfoAccountInfo
    {
        public HVTAccountNumber AccountNumber { get; set; }
        public HVTAccountNumber NationalAccountNumber { get; set; }
        public HVTAccountNumber BankCode { get; set; }
        public HVTAccountHolder AccountHolder { get; set; }
    }

    /// <summary>An account number or bank code; Role A = originator, B = recipient, C = charges.</summary>
    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class HVTAccountNumber
    {
        [XmlAttribute]
        public string international { get; set; }

        [XmlAttribute]
        public string Role { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class HVTAccountHolder
    {
        [XmlAttribute]
        public string Role { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class HVTResponseOrderDataOrderInfoAmount
    {
        [XmlAttribute]
        public string isCredit { get; set; }

        [XmlAttribute]
        public string Currency { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class HVTResponseOrderDataOrderInfoDescription
    {
        [XmlAttribute]
        public string Type { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
