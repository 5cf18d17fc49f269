using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ComponentModel;

namespace UMappe.Services.XML.DTO.container_nnn_001_02_GBIC_3
{
    [XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
    [Serializable]
    [GeneratedCode("xsd", "4.8.3928.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class AccountIdentificationSEPAMandate
    {
        private object itemField;

        [XmlElement("IBAN", typeof(string))]
        [XmlElement("Othr", typeof(GenericAccountIdentificationSEPA))]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }
}
