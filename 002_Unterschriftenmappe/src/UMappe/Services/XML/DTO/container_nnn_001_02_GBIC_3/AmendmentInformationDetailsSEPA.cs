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
    public class AmendmentInformationDetailsSEPA
    {
        private string orgnlMndtIdField;

        private PartyIdentificationSEPA4 orgnlCdtrSchmeIdField;

        private CashAccountSEPAMandate orgnlDbtrAcctField;

        private BranchAndFinancialInstitutionIdentificationSEPA2 orgnlDbtrAgtField;

        public string OrgnlMndtId
        {
            get
            {
                return this.orgnlMndtIdField;
            }
            set
            {
                this.orgnlMndtIdField = value;
            }
        }

        public PartyIdentificationSEPA4 OrgnlCdtrSchmeId
        {
            get
            {
                return this.orgnlCdtrSchmeIdField;
            }
            set
            {
                this.orgnlCdtrSchmeIdField = value;
            }
        }

        public CashAccountSEPAMandate OrgnlDbtrAcct
        {
            get
            {
                return this.orgnlDbtrAcctField;
            }
            set
            {
                this.orgnlDbtrAcctField = value;
            }
        }

        public BranchAndFinancialInstitutionIdentificationSEPA2 OrgnlDbtrAgt
        {
            get
            {
                return this.orgnlDbtrAgtField;
            }
            set
            {
                this.orgnlDbtrAgtField = value;
            }
        }
    }
}
