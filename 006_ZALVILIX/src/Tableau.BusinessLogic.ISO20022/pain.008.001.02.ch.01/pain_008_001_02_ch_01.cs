//------------------------------------------------------------------------------
// Schemaklassen pain_008_001_02_ch_01 (http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd), im Stil von xsd.exe erzeugt;
// nur die Elemente, welche die Manager lesen oder schreiben.
//------------------------------------------------------------------------------

namespace ZALVILIX.pain_008_001_02_ch_01 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("Document", Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd", IsNullable=false)]
    public partial class Document {
        
        private CustomerDirectDebitInitiationV02CH cstmrDrctDbtInitnField;
        
        public Document() {
            this.cstmrDrctDbtInitnField = new CustomerDirectDebitInitiationV02CH();
        }
        
        public CustomerDirectDebitInitiationV02CH CstmrDrctDbtInitn {
            get {
                return this.cstmrDrctDbtInitnField;
            }
            set {
                this.cstmrDrctDbtInitnField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class CustomerDirectDebitInitiationV02CH {
        
        private GroupHeader39CH grpHdrField;
        
        private System.Collections.Generic.List<PaymentInstructionInformation4CH> pmtInfField;
        
        public CustomerDirectDebitInitiationV02CH() {
            this.pmtInfField = new System.Collections.Generic.List<PaymentInstructionInformation4CH>();
            this.grpHdrField = new GroupHeader39CH();
        }
        
        public GroupHeader39CH GrpHdr {
            get {
                return this.grpHdrField;
            }
            set {
                this.grpHdrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PmtInf")]
        public System.Collections.Generic.List<PaymentInstructionInformation4CH> PmtInf {
            get {
                return this.pmtInfField;
            }
            set {
                this.pmtInfField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class GroupHeader39CH {
        
        private string msgIdField;
        
        private System.DateTime creDtTmField;
        
        private string nbOfTxsField;
        
        private decimal ctrlSumField;
        
        private bool ctrlSumFieldSpecified;
        
        private PartyIdentification32CH initgPtyField;
        
        public GroupHeader39CH() {
            this.initgPtyField = new PartyIdentification32CH();
        }
        
        public string MsgId {
            get {
                return this.msgIdField;
            }
            set {
                this.msgIdField = value;
            }
        }
        
        public System.DateTime CreDtTm {
            get {
                return this.creDtTmField;
            }
            set {
                this.creDtTmField = value;
            }
        }
        
        public string NbOfTxs {
            get {
                return this.nbOfTxsField;
            }
            set {
                this.nbOfTxsField = value;
            }
        }
        
        public decimal CtrlSum {
            get {
                return this.ctrlSumField;
            }
            set {
                this.ctrlSumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CtrlSumSpecified {
            get {
                return this.ctrlSumFieldSpecified;
            }
            set {
                this.ctrlSumFieldSpecified = value;
            }
        }
        
        public PartyIdentification32CH InitgPty {
            get {
                return this.initgPtyField;
            }
            set {
                this.initgPtyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class PartyIdentification32CH {
        
        private string nmField;
        
        private PostalAddress6CH pstlAdrField;
        
        private Party6ChoiceCH idField;
        
        private ContactDetails2 ctctDtlsField;
        
        public PartyIdentification32CH() {
            this.ctctDtlsField = new ContactDetails2();
            this.idField = new Party6ChoiceCH();
            this.pstlAdrField = new PostalAddress6CH();
        }
        
        public string Nm {
            get {
                return this.nmField;
            }
            set {
                this.nmField = value;
            }
        }
        
        public PostalAddress6CH PstlAdr {
            get {
                return this.pstlAdrField;
            }
            set {
                this.pstlAdrField = value;
            }
        }
        
        public Party6ChoiceCH Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public ContactDetails2 CtctDtls {
            get {
                return this.ctctDtlsField;
            }
            set {
                this.ctctDtlsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class ContactDetails2 {
        
        private string nmField;
        
        private string othrField;
        
        public string Nm {
            get {
                return this.nmField;
            }
            set {
                this.nmField = value;
            }
        }
        
        public string Othr {
            get {
                return this.othrField;
            }
            set {
                this.othrField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class PostalAddress6CH {
        
        private string strtNmField;
        
        private string bldgNbField;
        
        private string pstCdField;
        
        private string twnNmField;
        
        private string ctryField;
        
        private System.Collections.Generic.List<string> adrLineField;
        
        public PostalAddress6CH() {
            this.adrLineField = new System.Collections.Generic.List<string>();
        }
        
        public string StrtNm {
            get {
                return this.strtNmField;
            }
            set {
                this.strtNmField = value;
            }
        }
        
        public string BldgNb {
            get {
                return this.bldgNbField;
            }
            set {
                this.bldgNbField = value;
            }
        }
        
        public string PstCd {
            get {
                return this.pstCdField;
            }
            set {
                this.pstCdField = value;
            }
        }
        
        public string TwnNm {
            get {
                return this.twnNmField;
            }
            set {
                this.twnNmField = value;
            }
        }
        
        public string Ctry {
            get {
                return this.ctryField;
            }
            set {
                this.ctryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AdrLine")]
        public System.Collections.Generic.List<string> AdrLine {
            get {
                return this.adrLineField;
            }
            set {
                this.adrLineField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class Party6ChoiceCH {
        
        private OrganisationIdentification4CH2 orgIdField;
        
        public OrganisationIdentification4CH2 OrgId {
            get {
                return this.orgIdField;
            }
            set {
                this.orgIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class PartyCdtrSchmeIdCH {
        
        private PersonIdentification5CH prvtIdField;
        
        public PartyCdtrSchmeIdCH() {
            this.prvtIdField = new PersonIdentification5CH();
        }
        
        public PersonIdentification5CH PrvtId {
            get {
                return this.prvtIdField;
            }
            set {
                this.prvtIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class PartyIdentificationCdtrSchmeIdCH {
        
        private PartyCdtrSchmeIdCH idField;
        
        public PartyIdentificationCdtrSchmeIdCH() {
            this.idField = new PartyCdtrSchmeIdCH();
        }
        
        public PartyCdtrSchmeIdCH Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class OrganisationIdentification4CH2 {
        
        private GenericOrganisationIdentification1 othrField;
        
        public GenericOrganisationIdentification1 Othr {
            get {
                return this.othrField;
            }
            set {
                this.othrField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class GenericOrganisationIdentification1 {
        
        private string idField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class PersonIdentification5CH {
        
        private GenericPersonIdentification1 othrField;
        
        public PersonIdentification5CH() {
            this.othrField = new GenericPersonIdentification1();
        }
        
        public GenericPersonIdentification1 Othr {
            get {
                return this.othrField;
            }
            set {
                this.othrField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class GenericPersonIdentification1 {
        
        private string idField;
        
        private PersonIdentificationSchemeName1Choice schmeNmField;
        
        public GenericPersonIdentification1() {
            this.schmeNmField = new PersonIdentificationSchemeName1Choice();
        }
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public PersonIdentificationSchemeName1Choice SchmeNm {
            get {
                return this.schmeNmField;
            }
            set {
                this.schmeNmField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class PersonIdentificationSchemeName1Choice {
        
        private string itemField;
        
        private ItemChoiceType1 itemElementNameField;
        
        [System.Xml.Serialization.XmlElementAttribute("Cd", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Prtry", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType1 ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class PaymentInstructionInformation4CH {
        
        private string pmtInfIdField;
        
        private PaymentMethod2Code pmtMtdField;
        
        private PaymentTypeInformation20CH pmtTpInfField;
        
        private System.DateTime reqdColltnDtField;
        
        private PartyIdentification32CH cdtrField;
        
        private CashAccount16CH cdtrAcctField;
        
        private BranchAndFinancialInstitutionIdentification4CH cdtrAgtField;
        
        private PartyIdentificationCdtrSchmeIdCH cdtrSchmeIdField;
        
        private System.Collections.Generic.List<DirectDebitTransactionInformation9CH> drctDbtTxInfField;
        
        public PaymentInstructionInformation4CH() {
            this.drctDbtTxInfField = new System.Collections.Generic.List<DirectDebitTransactionInformation9CH>();
            this.cdtrSchmeIdField = new PartyIdentificationCdtrSchmeIdCH();
            this.cdtrAgtField = new BranchAndFinancialInstitutionIdentification4CH();
            this.cdtrAcctField = new CashAccount16CH();
            this.cdtrField = new PartyIdentification32CH();
            this.pmtTpInfField = new PaymentTypeInformation20CH();
        }
        
        public string PmtInfId {
            get {
                return this.pmtInfIdField;
            }
            set {
                this.pmtInfIdField = value;
            }
        }
        
        public PaymentMethod2Code PmtMtd {
            get {
                return this.pmtMtdField;
            }
            set {
                this.pmtMtdField = value;
            }
        }
        
        public PaymentTypeInformation20CH PmtTpInf {
            get {
                return this.pmtTpInfField;
            }
            set {
                this.pmtTpInfField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime ReqdColltnDt {
            get {
                return this.reqdColltnDtField;
            }
            set {
                this.reqdColltnDtField = value;
            }
        }
        
        public PartyIdentification32CH Cdtr {
            get {
                return this.cdtrField;
            }
            set {
                this.cdtrField = value;
            }
        }
        
        public CashAccount16CH CdtrAcct {
            get {
                return this.cdtrAcctField;
            }
            set {
                this.cdtrAcctField = value;
            }
        }
        
        public BranchAndFinancialInstitutionIdentification4CH CdtrAgt {
            get {
                return this.cdtrAgtField;
            }
            set {
                this.cdtrAgtField = value;
            }
        }
        
        public PartyIdentificationCdtrSchmeIdCH CdtrSchmeId {
            get {
                return this.cdtrSchmeIdField;
            }
            set {
                this.cdtrSchmeIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DrctDbtTxInf")]
        public System.Collections.Generic.List<DirectDebitTransactionInformation9CH> DrctDbtTxInf {
            get {
                return this.drctDbtTxInfField;
            }
            set {
                this.drctDbtTxInfField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class PaymentTypeInformation20CH {
        
        private ServiceLevel8Choice svcLvlField;
        
        private LocalInstrument2Choice lclInstrmField;
        
        public PaymentTypeInformation20CH() {
            this.lclInstrmField = new LocalInstrument2Choice();
            this.svcLvlField = new ServiceLevel8Choice();
        }
        
        public ServiceLevel8Choice SvcLvl {
            get {
                return this.svcLvlField;
            }
            set {
                this.svcLvlField = value;
            }
        }
        
        public LocalInstrument2Choice LclInstrm {
            get {
                return this.lclInstrmField;
            }
            set {
                this.lclInstrmField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class ServiceLevel8Choice {
        
        private string itemField;
        
        private ItemChoiceType2 itemElementNameField;
        
        [System.Xml.Serialization.XmlElementAttribute("Cd", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Prtry", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType2 ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class LocalInstrument2Choice {
        
        private string itemField;
        
        private ItemChoiceType3 itemElementNameField;
        
        [System.Xml.Serialization.XmlElementAttribute("Cd", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Prtry", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType3 ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class CashAccount16CH {
        
        private AccountIdentification4Choice idField;
        
        public CashAccount16CH() {
            this.idField = new AccountIdentification4Choice();
        }
        
        public AccountIdentification4Choice Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class AccountIdentification4Choice {
        
        private object itemField;
        
        [System.Xml.Serialization.XmlElementAttribute("IBAN", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Othr", typeof(GenericAccountIdentification1CH))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class GenericAccountIdentification1CH {
        
        private string idField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class BranchAndFinancialInstitutionIdentification4CH {
        
        private FinancialInstitutionIdentification7CH finInstnIdField;
        
        public BranchAndFinancialInstitutionIdentification4CH() {
            this.finInstnIdField = new FinancialInstitutionIdentification7CH();
        }
        
        public FinancialInstitutionIdentification7CH FinInstnId {
            get {
                return this.finInstnIdField;
            }
            set {
                this.finInstnIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class FinancialInstitutionIdentification7CH {
        
        private string bICField;
        
        private ClearingSystemMemberIdentification2 clrSysMmbIdField;
        
        private GenericFinancialIdentification1 othrField;
        
        public FinancialInstitutionIdentification7CH() {
            this.othrField = new GenericFinancialIdentification1();
            this.clrSysMmbIdField = new ClearingSystemMemberIdentification2();
        }
        
        public string BIC {
            get {
                return this.bICField;
            }
            set {
                this.bICField = value;
            }
        }
        
        public ClearingSystemMemberIdentification2 ClrSysMmbId {
            get {
                return this.clrSysMmbIdField;
            }
            set {
                this.clrSysMmbIdField = value;
            }
        }
        
        public GenericFinancialIdentification1 Othr {
            get {
                return this.othrField;
            }
            set {
                this.othrField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class ClearingSystemMemberIdentification2 {
        
        private string mmbIdField;
        
        public string MmbId {
            get {
                return this.mmbIdField;
            }
            set {
                this.mmbIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class GenericFinancialIdentification1 {
        
        private string idField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class DirectDebitTransactionInformation9CH {
        
        private PaymentIdentification1 pmtIdField;
        
        private ActiveOrHistoricCurrencyAndAmount instdAmtField;
        
        private DirectDebitTransaction6 drctDbtTxField;
        
        private BranchAndFinancialInstitutionIdentification4CH dbtrAgtField;
        
        private PartyIdentification32CH dbtrField;
        
        private CashAccount16CH dbtrAcctField;
        
        private RemittanceInformation5CH rmtInfField;
        
        public DirectDebitTransactionInformation9CH() {
            this.rmtInfField = new RemittanceInformation5CH();
            this.dbtrAcctField = new CashAccount16CH();
            this.dbtrField = new PartyIdentification32CH();
            this.dbtrAgtField = new BranchAndFinancialInstitutionIdentification4CH();
            this.drctDbtTxField = new DirectDebitTransaction6();
            this.instdAmtField = new ActiveOrHistoricCurrencyAndAmount();
            this.pmtIdField = new PaymentIdentification1();
        }
        
        public PaymentIdentification1 PmtId {
            get {
                return this.pmtIdField;
            }
            set {
                this.pmtIdField = value;
            }
        }
        
        public ActiveOrHistoricCurrencyAndAmount InstdAmt {
            get {
                return this.instdAmtField;
            }
            set {
                this.instdAmtField = value;
            }
        }
        
        public DirectDebitTransaction6 DrctDbtTx {
            get {
                return this.drctDbtTxField;
            }
            set {
                this.drctDbtTxField = value;
            }
        }
        
        public BranchAndFinancialInstitutionIdentification4CH DbtrAgt {
            get {
                return this.dbtrAgtField;
            }
            set {
                this.dbtrAgtField = value;
            }
        }
        
        public PartyIdentification32CH Dbtr {
            get {
                return this.dbtrField;
            }
            set {
                this.dbtrField = value;
            }
        }
        
        public CashAccount16CH DbtrAcct {
            get {
                return this.dbtrAcctField;
            }
            set {
                this.dbtrAcctField = value;
            }
        }
        
        public RemittanceInformation5CH RmtInf {
            get {
                return this.rmtInfField;
            }
            set {
                this.rmtInfField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class PaymentIdentification1 {
        
        private string instrIdField;
        
        private string endToEndIdField;
        
        public string InstrId {
            get {
                return this.instrIdField;
            }
            set {
                this.instrIdField = value;
            }
        }
        
        public string EndToEndId {
            get {
                return this.endToEndIdField;
            }
            set {
                this.endToEndIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class ActiveOrHistoricCurrencyAndAmount {
        
        private string ccyField;
        
        private decimal valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Ccy {
            get {
                return this.ccyField;
            }
            set {
                this.ccyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class DirectDebitTransaction6 {
        
        private MandateRelatedInformation6 mndtRltdInfField;
        
        public DirectDebitTransaction6() {
            this.mndtRltdInfField = new MandateRelatedInformation6();
        }
        
        public MandateRelatedInformation6 MndtRltdInf {
            get {
                return this.mndtRltdInfField;
            }
            set {
                this.mndtRltdInfField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class MandateRelatedInformation6 {
        
        private string mndtIdField;
        
        private System.DateTime dtOfSgntrField;
        
        public string MndtId {
            get {
                return this.mndtIdField;
            }
            set {
                this.mndtIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DtOfSgntr {
            get {
                return this.dtOfSgntrField;
            }
            set {
                this.dtOfSgntrField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class RemittanceInformation5CH {
        
        private string ustrdField;
        
        private StructuredRemittanceInformation7 strdField;
        
        public RemittanceInformation5CH() {
            this.strdField = new StructuredRemittanceInformation7();
        }
        
        public string Ustrd {
            get {
                return this.ustrdField;
            }
            set {
                this.ustrdField = value;
            }
        }
        
        public StructuredRemittanceInformation7 Strd {
            get {
                return this.strdField;
            }
            set {
                this.strdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class StructuredRemittanceInformation7 {
        
        private CreditorReferenceInformation2 cdtrRefInfField;
        
        public StructuredRemittanceInformation7() {
            this.cdtrRefInfField = new CreditorReferenceInformation2();
        }
        
        public CreditorReferenceInformation2 CdtrRefInf {
            get {
                return this.cdtrRefInfField;
            }
            set {
                this.cdtrRefInfField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class CreditorReferenceInformation2 {
        
        private CreditorReferenceType2 tpField;
        
        private string refField;
        
        public CreditorReferenceInformation2() {
            this.tpField = new CreditorReferenceType2();
        }
        
        public CreditorReferenceType2 Tp {
            get {
                return this.tpField;
            }
            set {
                this.tpField = value;
            }
        }
        
        public string Ref {
            get {
                return this.refField;
            }
            set {
                this.refField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class CreditorReferenceType2 {
        
        private CreditorReferenceType1Choice cdOrPrtryField;
        
        public CreditorReferenceType2() {
            this.cdOrPrtryField = new CreditorReferenceType1Choice();
        }
        
        public CreditorReferenceType1Choice CdOrPrtry {
            get {
                return this.cdOrPrtryField;
            }
            set {
                this.cdOrPrtryField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public partial class CreditorReferenceType1Choice {
        
        private object itemField;
        
        [System.Xml.Serialization.XmlElementAttribute("Cd", typeof(DocumentType3Code))]
        [System.Xml.Serialization.XmlElementAttribute("Prtry", typeof(string))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public enum PaymentMethod2Code {
        
        /// <remarks/>
        DD,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public enum DocumentType3Code {
        
        /// <remarks/>
        RADM,
        
        /// <remarks/>
        RPIN,
        
        /// <remarks/>
        FXDR,
        
        /// <remarks/>
        DISP,
        
        /// <remarks/>
        PUOR,
        
        /// <remarks/>
        SCOR,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public enum ItemChoiceType1 {
        
        /// <remarks/>
        Cd,
        
        /// <remarks/>
        Prtry,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public enum ItemChoiceType2 {
        
        /// <remarks/>
        Cd,
        
        /// <remarks/>
        Prtry,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd")]
    public enum ItemChoiceType3 {
        
        /// <remarks/>
        Cd,
        
        /// <remarks/>
        Prtry,
    }
    
}
