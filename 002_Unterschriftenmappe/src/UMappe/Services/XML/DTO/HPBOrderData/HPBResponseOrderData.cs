using System.Xml.Serialization;

namespace UMappe.Services.XML.DTO.HPBOrderData
{
    /// <summary>
    /// Order data of HPB (EBICS H004): the public authentication and encryption keys of the bank.
    /// </summary>
    [XmlRoot(Namespace = "urn:org:ebics:H004", IsNullable = false)]
    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class HPBResponseOrderData
    {
        public HPBResponseOrderDataAuthenticationPubKeyInfo AuthenticationPubKeyInfo { get; set; }
        public HPBResponseOrderDataEncryptionPubKeyInfo EncryptionPubKeyInfo { get; set; }
        public string HostID { get; set; }
    }

    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class HPBResponseOrderDataAuthenticationPubKeyInfo
    {
        public PubKeyValueType PubKeyValue { get; set; }
        public string AuthenticationVersion { get; set; }
    }

    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class HPBResponseOrderDataEncryptionPubKeyInfo
    {
        public PubKeyValueType PubKeyValue { get; set; }
        public string EncryptionVersion { get; set; }
    }

    [XmlType(Namespace = "urn:org:ebics:H004")]
    public class PubKeyValueType
    {
        [XmlElement(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public RSAKeyValueType RSAKeyValue { get; set; }
        public string TimeStamp { get; set; }
    }

    /// <summary>RSA public key (XML signature): modulus and exponent in base64.</summary>
    [XmlType(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
    public class RSAKeyValueType
    {
        public string Modulus { get; set; }
        public string Exponent { get; set; }
    }
}
