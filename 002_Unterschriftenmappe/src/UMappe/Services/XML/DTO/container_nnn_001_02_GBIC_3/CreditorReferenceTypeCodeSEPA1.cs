using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ComponentModel;

namespace UMappe.Services.XML.DTO.container_nnn_001_02_GBIC_3
{
    [XmlType(TypeName = "CreditorReferenceTypeCodeSEPA", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
    [Serializable]
    [GeneratedCode("xsd", "4.8.3928.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CreditorReferenceTypeCodeSEPA1
    {
        private DocumentType3CodeSEPA1 cdField;

        public DocumentType3CodeSEPA1 Cd
        {
            get
            {
                return this.cdField;
            }
            set
            {
                this.cdField = value;
            }
        }
    }
}
