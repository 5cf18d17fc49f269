using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ComponentModel;

namespace UMappe.Services.XML.DTO.container_nnn_001_02_GBIC_3
{
    [XmlType(TypeName = "CreditorReferenceTypeSEPA", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
    [Serializable]
    [GeneratedCode("xsd", "4.8.3928.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CreditorReferenceTypeSEPA1
    {
        private CreditorReferenceTypeCodeSEPA1 cdOrPrtryField;

        private string issrField;

        public CreditorReferenceTypeCodeSEPA1 CdOrPrtry
        {
            get
            {
                return this.cdOrPrtryField;
            }
            set
            {
                this.cdOrPrtryField = value;
            }
        }

        public string Issr
        {
            get
            {
                return this.issrField;
            }
            set
            {
                this.issrField = value;
            }
        }
    }
}
