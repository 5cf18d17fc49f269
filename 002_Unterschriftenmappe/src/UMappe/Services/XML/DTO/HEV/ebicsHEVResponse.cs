using System.Xml.Serialization;

namespace UMappe.Services.XML.DTO.HEV
{
    /// <summary>
    /// Answer of HEV (EBICS H000): the EBICS versions the bank supports.
    /// </summary>
    [XmlRoot(Namespace = "http://www.ebics.org/H000", IsNullable = false)]
    [XmlType(Namespace = "http://www.ebics.org/H000")]
    public class ebicsHEVResponse
    {
        [XmlElement("VersionNumber", typeof(ebicsHEVResponseVersionNumber))]
        public object[] Items { get; set; }
    }

    /// <summary>A supported version (e.g. "02.50") with its protocol version (e.g. "H004").</summary>
    [XmlType(Namespace = "http://www.ebics.org/H000")]
    public class ebicsHEVResponseVersionNumber
    {
        [XmlAttribute]
        public string ProtocolVersion { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
