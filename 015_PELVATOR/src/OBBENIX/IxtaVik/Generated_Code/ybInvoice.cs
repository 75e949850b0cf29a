using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class BillHeaderTypePaymentInformation {
        
        private System.DateTime paymentDueDateField;
        
        private BillHeaderTypePaymentInformationPaymentType paymentTypeField;
        
        private BillHeaderTypePaymentInformationFixAmount fixAmountField;
        
        private BillHeaderTypePaymentInformationESR eSRField;
        
        private BillHeaderTypePaymentInformationIBAN iBANField;
        
        private BillHeaderTypePaymentInformationInstalment[] instalmentsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime PaymentDueDate {
            get {
                return this.paymentDueDateField;
            }
            set {
                this.paymentDueDateField = value;
            }
        }
        
        /// <remarks/>
        public BillHeaderTypePaymentInformationPaymentType PaymentType {
            get {
                return this.paymentTypeField;
            }
            set {
                this.paymentTypeField = value;
            }
        }
        
        /// <remarks/>
        public BillHeaderTypePaymentInformationFixAmount fixAmount {
            get {
                return this.fixAmountField;
            }
            set {
                this.fixAmountField = value;
            }
        }
        
        /// <remarks/>
        public BillHeaderTypePaymentInformationESR ESR {
            get {
                return this.eSRField;
            }
            set {
                this.eSRField = value;
            }
        }
        
        /// <remarks/>
        public BillHeaderTypePaymentInformationIBAN IBAN {
            get {
                return this.iBANField;
            }
            set {
                this.iBANField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Instalment", IsNullable=false)]
        public BillHeaderTypePaymentInformationInstalment[] Instalments {
            get {
                return this.instalmentsField;
            }
            set {
                this.instalmentsField = value;
            }
        }
    }

    // 
    // Dieser Quellcode wurde automatisch generiert von xsd, Version=4.0.30319.17929.
    // 


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class BillHeaderTypePaymentInformationESR
    {

        private string eSRCustomerNumberField;

        private string eSRReferenceNumberField;

        /// <remarks/>
        public string ESRCustomerNumber
        {
            get
            {
                return this.eSRCustomerNumberField;
            }
            set
            {
                this.eSRCustomerNumberField = value;
            }
        }

        /// <remarks/>
        public string ESRReferenceNumber
        {
            get
            {
                return this.eSRReferenceNumberField;
            }
            set
            {
                this.eSRReferenceNumberField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class BillHeaderTypePaymentInformationIBAN
    {

        private string bICField;

        private string bankNameField;

        private string iBANField;

        private string creditorNameField;

        private string creditorReferenceField;

        private BillHeaderTypePaymentInformationIBANChargingOption chargingOptionField;

        private bool chargingOptionFieldSpecified;

        /// <remarks/>
        public string BIC
        {
            get
            {
                return this.bICField;
            }
            set
            {
                this.bICField = value;
            }
        }

        /// <remarks/>
        public string BankName
        {
            get
            {
                return this.bankNameField;
            }
            set
            {
                this.bankNameField = value;
            }
        }

        /// <remarks/>
        public string IBAN
        {
            get
            {
                return this.iBANField;
            }
            set
            {
                this.iBANField = value;
            }
        }

        /// <remarks/>
        public string CreditorName
        {
            get
            {
                return this.creditorNameField;
            }
            set
            {
                this.creditorNameField = value;
            }
        }

        /// <remarks/>
        public string CreditorReference
        {
            get
            {
                return this.creditorReferenceField;
            }
            set
            {
                this.creditorReferenceField = value;
            }
        }

        /// <remarks/>
        public BillHeaderTypePaymentInformationIBANChargingOption ChargingOption
        {
            get
            {
                return this.chargingOptionField;
            }
            set
            {
                this.chargingOptionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChargingOptionSpecified
        {
            get
            {
                return this.chargingOptionFieldSpecified;
            }
            set
            {
                this.chargingOptionFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class BillHeaderTypePaymentInformationInstalment : InstalmentType
    {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class BillType
    {

        private BillTypeHeader headerField;

        private LineItemType[] lineItemsField;

        private SummaryType summaryField;

        /// <remarks/>
        public BillTypeHeader Header
        {
            get
            {
                return this.headerField;
            }
            set
            {
                this.headerField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("LineItem", IsNullable = false)]
        public LineItemType[] LineItems
        {
            get
            {
                return this.lineItemsField;
            }
            set
            {
                this.lineItemsField = value;
            }
        }

        /// <remarks/>
        public SummaryType Summary
        {
            get
            {
                return this.summaryField;
            }
            set
            {
                this.summaryField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class BillTypeHeader : BillHeaderType
    {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DeliveryType
    {

        private long billerIDField;

        private long eBillAccountIDField;

        private string deliveryIDField;

        private System.DateTime deliveryDateField;

        private string transactionIDField;

        private DeliveryTypeBillDetailsType billDetailsTypeField;

        private string uRLBillDetailsField;

        /// <remarks/>
        public long BillerID
        {
            get
            {
                return this.billerIDField;
            }
            set
            {
                this.billerIDField = value;
            }
        }

        /// <remarks/>
        public long eBillAccountID
        {
            get
            {
                return this.eBillAccountIDField;
            }
            set
            {
                this.eBillAccountIDField = value;
            }
        }

        /// <remarks/>
        public string DeliveryID
        {
            get
            {
                return this.deliveryIDField;
            }
            set
            {
                this.deliveryIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime DeliveryDate
        {
            get
            {
                return this.deliveryDateField;
            }
            set
            {
                this.deliveryDateField = value;
            }
        }

        /// <remarks/>
        public string TransactionID
        {
            get
            {
                return this.transactionIDField;
            }
            set
            {
                this.transactionIDField = value;
            }
        }

        /// <remarks/>
        public DeliveryTypeBillDetailsType BillDetailsType
        {
            get
            {
                return this.billDetailsTypeField;
            }
            set
            {
                this.billDetailsTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string URLBillDetails
        {
            get
            {
                return this.uRLBillDetailsField;
            }
            set
            {
                this.uRLBillDetailsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ybInvoiceType
    {

        private DeliveryType deliveryInfoField;

        private BillType billField;

        private AppendixType appendixField;

        /// <remarks/>
        public DeliveryType DeliveryInfo
        {
            get
            {
                return this.deliveryInfoField;
            }
            set
            {
                this.deliveryInfoField = value;
            }
        }

        /// <remarks/>
        public BillType Bill
        {
            get
            {
                return this.billField;
            }
            set
            {
                this.billField = value;
            }
        }

        /// <remarks/>
        public AppendixType Appendix
        {
            get
            {
                return this.appendixField;
            }
            set
            {
                this.appendixField = value;
            }
        }
    }
