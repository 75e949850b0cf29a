//------------------------------------------------------------------------------
// Schemaklassen pain_002_001_10 (urn:iso:std:iso:20022:tech:xsd:pain.002.001.10), im Stil von xsd.exe erzeugt;
// nur die Elemente, welche die Manager lesen oder schreiben.
//------------------------------------------------------------------------------

namespace ZALVILIX.pain_002_001_10 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    [System.Xml.Serialization.XmlRootAttribute("Document", Namespace="urn:iso:std:iso:20022:tech:xsd:pain.002.001.10", IsNullable=false)]
    public partial class Document {
        
        private CustomerPaymentStatusReportV10 cstmrPmtStsRptField;
        
        public Document() {
            this.cstmrPmtStsRptField = new CustomerPaymentStatusReportV10();
        }
        
        public CustomerPaymentStatusReportV10 CstmrPmtStsRpt {
            get {
                return this.cstmrPmtStsRptField;
            }
            set {
                this.cstmrPmtStsRptField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class CustomerPaymentStatusReportV10 {
        
        private GroupHeader86 grpHdrField;
        
        private OriginalGroupHeader17 orgnlGrpInfAndStsField;
        
        private System.Collections.Generic.List<OriginalPaymentInstruction32> orgnlPmtInfAndStsField;
        
        public CustomerPaymentStatusReportV10() {
            this.orgnlPmtInfAndStsField = new System.Collections.Generic.List<OriginalPaymentInstruction32>();
            this.orgnlGrpInfAndStsField = new OriginalGroupHeader17();
            this.grpHdrField = new GroupHeader86();
        }
        
        public GroupHeader86 GrpHdr {
            get {
                return this.grpHdrField;
            }
            set {
                this.grpHdrField = value;
            }
        }
        
        public OriginalGroupHeader17 OrgnlGrpInfAndSts {
            get {
                return this.orgnlGrpInfAndStsField;
            }
            set {
                this.orgnlGrpInfAndStsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OrgnlPmtInfAndSts")]
        public System.Collections.Generic.List<OriginalPaymentInstruction32> OrgnlPmtInfAndSts {
            get {
                return this.orgnlPmtInfAndStsField;
            }
            set {
                this.orgnlPmtInfAndStsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class GroupHeader86 {
        
        private string msgIdField;
        
        private System.DateTime creDtTmField;
        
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class OriginalGroupHeader17 {
        
        private string orgnlMsgIdField;
        
        private string orgnlMsgNmIdField;
        
        private string grpStsField;
        
        private System.Collections.Generic.List<StatusReasonInformation12> stsRsnInfField;
        
        public OriginalGroupHeader17() {
            this.stsRsnInfField = new System.Collections.Generic.List<StatusReasonInformation12>();
        }
        
        public string OrgnlMsgId {
            get {
                return this.orgnlMsgIdField;
            }
            set {
                this.orgnlMsgIdField = value;
            }
        }
        
        public string OrgnlMsgNmId {
            get {
                return this.orgnlMsgNmIdField;
            }
            set {
                this.orgnlMsgNmIdField = value;
            }
        }
        
        public string GrpSts {
            get {
                return this.grpStsField;
            }
            set {
                this.grpStsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("StsRsnInf")]
        public System.Collections.Generic.List<StatusReasonInformation12> StsRsnInf {
            get {
                return this.stsRsnInfField;
            }
            set {
                this.stsRsnInfField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class OriginalPaymentInstruction32 {
        
        private string orgnlPmtInfIdField;
        
        private string pmtInfStsField;
        
        private System.Collections.Generic.List<StatusReasonInformation12> stsRsnInfField;
        
        private System.Collections.Generic.List<PaymentTransaction105> txInfAndStsField;
        
        public OriginalPaymentInstruction32() {
            this.txInfAndStsField = new System.Collections.Generic.List<PaymentTransaction105>();
            this.stsRsnInfField = new System.Collections.Generic.List<StatusReasonInformation12>();
        }
        
        public string OrgnlPmtInfId {
            get {
                return this.orgnlPmtInfIdField;
            }
            set {
                this.orgnlPmtInfIdField = value;
            }
        }
        
        public string PmtInfSts {
            get {
                return this.pmtInfStsField;
            }
            set {
                this.pmtInfStsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("StsRsnInf")]
        public System.Collections.Generic.List<StatusReasonInformation12> StsRsnInf {
            get {
                return this.stsRsnInfField;
            }
            set {
                this.stsRsnInfField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TxInfAndSts")]
        public System.Collections.Generic.List<PaymentTransaction105> TxInfAndSts {
            get {
                return this.txInfAndStsField;
            }
            set {
                this.txInfAndStsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class PaymentTransaction105 {
        
        private string orgnlEndToEndIdField;
        
        private string txStsField;
        
        private System.Collections.Generic.List<StatusReasonInformation12> stsRsnInfField;
        
        public PaymentTransaction105() {
            this.stsRsnInfField = new System.Collections.Generic.List<StatusReasonInformation12>();
        }
        
        public string OrgnlEndToEndId {
            get {
                return this.orgnlEndToEndIdField;
            }
            set {
                this.orgnlEndToEndIdField = value;
            }
        }
        
        public string TxSts {
            get {
                return this.txStsField;
            }
            set {
                this.txStsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("StsRsnInf")]
        public System.Collections.Generic.List<StatusReasonInformation12> StsRsnInf {
            get {
                return this.stsRsnInfField;
            }
            set {
                this.stsRsnInfField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class StatusReasonInformation12 {
        
        private StatusReason6Choice rsnField;
        
        private System.Collections.Generic.List<string> addtlInfField;
        
        public StatusReasonInformation12() {
            this.addtlInfField = new System.Collections.Generic.List<string>();
        }
        
        public StatusReason6Choice Rsn {
            get {
                return this.rsnField;
            }
            set {
                this.rsnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AddtlInf")]
        public System.Collections.Generic.List<string> AddtlInf {
            get {
                return this.addtlInfField;
            }
            set {
                this.addtlInfField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public partial class StatusReason6Choice {
        
        private string itemField;
        
        private ItemChoiceType itemElementNameField;
        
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
        public ItemChoiceType ItemElementName {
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
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="urn:iso:std:iso:20022:tech:xsd:pain.002.001.10")]
    public enum ItemChoiceType {
        
        /// <remarks/>
        Cd,
        
        /// <remarks/>
        Prtry,
    }
    
}
