using System.Xml.Serialization;

namespace UMappe.Services.XML.DTO.HVZOrderData
{
    /// <summary>
    /// Order data of HVZ (EBICS H004): the orders waiting for signatures (VEU overview with details).
    /// </summary>
    [XmlRoot(Namespace = "urn:org:ebics:H004", IsNullable = false)]
    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class HVZResponseOrderData
    {
        [XmlElement("OrderDetails")]
        public HVZResponseOrderDataOrderDetails[] Items { get; set; }
    }

    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class HVZResponseOrderDataOrderDetails
    {
        public string OrderType { get; set; }
        public string OrderID { get; set; }

        [XmlElement("DataDigest")]
        public DataDigestType[] DataDigest { get; set; }
        public string OrderDataAvailable { get; set; }
        public string OrderDataSize { get; set; }
        public string OrderDetailsAvailable { get; set; }
        public string TotalOrders { get; set; }
        public decimal? TotalAmount { get; set; }
        public string Currency { get; set; }
        public HVZResponseOrderDataOrderDetailsFirstOrderInfo FirstOrderInfo { get; set; }
        public HVZResponseOrderDataOrderDetailsSigningInfo SigningInfo { get; set; }

        [XmlElement("SignerInfo")]
        public HVZResponseOrderDataOrderDetailsSignerInfo[] SignerInfo { get; set; }
        public HVZResponseOrderDataOrderDetailsOriginatorInfo OriginatorInfo { get; set; }
    }

    /// <summary>Hash of the order data (hex) with the version of the signature it is signed with.</summary>
    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class DataDigestType
    {
        [XmlAttribute]
        public string SignatureVersion { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class HVZResponseOrderDataOrderDetailsFirstOrderInfo
    {
        public string OrderPartyInfo { get; set; }
        public HVZResponseOrderDataOrderDetailsFirstOrderInfoAccountInfo AccountInfo { get; set; }
        public string ExecutionDate { get; set; }
    }

    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class HVZResponseOrderDataOrderDetailsFirstOrderInfoAccountInfo
    {
        public AccountNumberType AccountNumber { get; set; }
        public AccountNumberType BankCode { get; set; }
    }

    /// <summary>An account number or bank code; international = IBAN/BIC.</summary>
    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class AccountNumberType
    {
        [XmlAttribute]
        public string international { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class HVZResponseOrderDataOrderDetailsSigningInfo
    {
        [XmlAttribute]
        public string readyToBeSigned { get; set; }

        [XmlAttribute]
        public string NumSigRequired { get; set; }

        [XmlAttribute]
        public string NumSigDone { get; set; }
    }

    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class HVZResponseOrderDataOrderDetailsSignerInfo
    {
        public string PartnerID { get; set; }
        public string UserID { get; set; }
        public string Name { get; set; }
        public string Timestamp { get; set; }

        [XmlElement("Permission")]
        public HVZResponseOrderDataOrderDetailsSignerInfoPermission[] Permission { get; set; }
    }

    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class HVZResponseOrderDataOrderDetailsSignerInfoPermission
    {
        [XmlAttribute]
        public string AuthorisationLevel { get; set; }
    }

    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class HVZResponseOrderDataOrderDetailsOriginatorInfo
    {
        public string PartnerID { get; set; }
        public string UserID { get; set; }
        public string Name { get; set; }
        public string Timestamp { get; set; }
    }
}
