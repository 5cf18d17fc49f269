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
    public class BranchAndFinancialInstitutionIdentificationSEPA2
    {
        private FinancialInstitutionIdentificationSEPA2 finInstnIdField;

        public FinancialInstitutionIdentificationSEPA2 FinInstnId
        {
            get
            {
                return this.finInstnIdField;
            }
            set
            {
                this.finInstnIdField = value;
            }
        }
    }
}
