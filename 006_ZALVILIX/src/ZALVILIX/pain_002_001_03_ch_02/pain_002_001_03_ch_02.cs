//------------------------------------------------------------------------------
// Schemaklassen pain_002_001_03_ch_02 (http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd), im Stil von xsd.exe erzeugt;
// nur die Elemente, welche die Manager lesen oder schreiben.
//------------------------------------------------------------------------------

namespace ZALVILIX.pain_002_001_03_ch_02 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("Document", Namespace="http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd", IsNullable=false)]
    public partial class Document {
        
        private CustomerPaymentStatusReportV03 cstmrPmtStsRptField;
        
        public Document() {
            this.cstmrPmtStsRptField = new CustomerPaymentStatusReportV03();
        }
        
        public CustomerPaymentStatusReportV03 CstmrPmtStsRpt {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public partial class CustomerPaymentStatusReportV03 {
        
        private GroupHeader36 grpHdrField;
        
        private OriginalGroupInformation20 orgnlGrpInfAndStsField;
        
        private System.Collections.Generic.List<OriginalPaymentInformation1> orgnlPmtInfAndStsField;
        
        public CustomerPaymentStatusReportV03() {
            this.orgnlPmtInfAndStsField = new System.Collections.Generic.List<OriginalPaymentInformation1>();
            this.orgnlGrpInfAndStsField = new OriginalGroupInformation20();
            this.grpHdrField = new GroupHeader36();
        }
        
        public GroupHeader36 GrpHdr {
            get {
                return this.grpHdrField;
            }
            set {
                this.grpHdrField = value;
            }
        }
        
        public OriginalGroupInformation20 OrgnlGrpInfAndSts {
            get {
                return this.orgnlGrpInfAndStsField;
            }
            set {
                this.orgnlGrpInfAndStsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OrgnlPmtInfAndSts")]
        public System.Collections.Generic.List<OriginalPaymentInformation1> OrgnlPmtInfAndSts {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public partial class GroupHeader36 {
        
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public partial class OriginalGroupInformation20 {
        
        private string orgnlMsgIdField;
        
        private string orgnlMsgNmIdField;
        
        private TransactionGroupStatus3Code grpStsField;
        
        private bool grpStsFieldSpecified;
        
        private System.Collections.Generic.List<StatusReasonInformation8> stsRsnInfField;
        
        public OriginalGroupInformation20() {
            this.stsRsnInfField = new System.Collections.Generic.List<StatusReasonInformation8>();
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
        
        public TransactionGroupStatus3Code GrpSts {
            get {
                return this.grpStsField;
            }
            set {
                this.grpStsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GrpStsSpecified {
            get {
                return this.grpStsFieldSpecified;
            }
            set {
                this.grpStsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("StsRsnInf")]
        public System.Collections.Generic.List<StatusReasonInformation8> StsRsnInf {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public partial class OriginalPaymentInformation1 {
        
        private string orgnlPmtInfIdField;
        
        private TransactionGroupStatus3Code pmtInfStsField;
        
        private bool pmtInfStsFieldSpecified;
        
        private System.Collections.Generic.List<StatusReasonInformation8> stsRsnInfField;
        
        private System.Collections.Generic.List<PaymentTransaction25> txInfAndStsField;
        
        public OriginalPaymentInformation1() {
            this.txInfAndStsField = new System.Collections.Generic.List<PaymentTransaction25>();
            this.stsRsnInfField = new System.Collections.Generic.List<StatusReasonInformation8>();
        }
        
        public string OrgnlPmtInfId {
            get {
                return this.orgnlPmtInfIdField;
            }
            set {
                this.orgnlPmtInfIdField = value;
            }
        }
        
        public TransactionGroupStatus3Code PmtInfSts {
            get {
                return this.pmtInfStsField;
            }
            set {
                this.pmtInfStsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PmtInfStsSpecified {
            get {
                return this.pmtInfStsFieldSpecified;
            }
            set {
                this.pmtInfStsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("StsRsnInf")]
        public System.Collections.Generic.List<StatusReasonInformation8> StsRsnInf {
            get {
                return this.stsRsnInfField;
            }
            set {
                this.stsRsnInfField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TxInfAndSts")]
        public System.Collections.Generic.List<PaymentTransaction25> TxInfAndSts {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public partial class PaymentTransaction25 {
        
        private string orgnlEndToEndIdField;
        
        private TransactionIndividualStatus3Code txStsField;
        
        private bool txStsFieldSpecified;
        
        private System.Collections.Generic.List<StatusReasonInformation8> stsRsnInfField;
        
        public PaymentTransaction25() {
            this.stsRsnInfField = new System.Collections.Generic.List<StatusReasonInformation8>();
        }
        
        public string OrgnlEndToEndId {
            get {
                return this.orgnlEndToEndIdField;
            }
            set {
                this.orgnlEndToEndIdField = value;
            }
        }
        
        public TransactionIndividualStatus3Code TxSts {
            get {
                return this.txStsField;
            }
            set {
                this.txStsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TxStsSpecified {
            get {
                return this.txStsFieldSpecified;
            }
            set {
                this.txStsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("StsRsnInf")]
        public System.Collections.Generic.List<StatusReasonInformation8> StsRsnInf {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public partial class StatusReasonInformation8 {
        
        private StatusReason6Choice rsnField;
        
        private System.Collections.Generic.List<string> addtlInfField;
        
        public StatusReasonInformation8() {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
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
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public enum ItemChoiceType {
        
        /// <remarks/>
        Cd,
        
        /// <remarks/>
        Prtry,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public enum TransactionGroupStatus3Code {
        
        /// <remarks/>
        ACTC,
        
        /// <remarks/>
        RCVD,
        
        /// <remarks/>
        PART,
        
        /// <remarks/>
        RJCT,
        
        /// <remarks/>
        PDNG,
        
        /// <remarks/>
        ACCP,
        
        /// <remarks/>
        ACSP,
        
        /// <remarks/>
        ACSC,
        
        /// <remarks/>
        ACWC,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd")]
    public enum TransactionIndividualStatus3Code {
        
        /// <remarks/>
        ACTC,
        
        /// <remarks/>
        RJCT,
        
        /// <remarks/>
        PDNG,
        
        /// <remarks/>
        ACCP,
        
        /// <remarks/>
        ACSP,
        
        /// <remarks/>
        ACSC,
        
        /// <remarks/>
        ACWC,
    }
    
}
