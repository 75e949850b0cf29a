namespace JalraRex.Priterel4 {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.priterel.com/")]
    public class SDocument : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string nameField;
        
        private string documentIDField;
        
        private string versionIDField;
        
        private string exportPathField;
        
        private CheckOutStateEnum docCheckOutStateField;
        
        private string fileNameField;
        
        private bool hasSignatureField;
        
        private bool isProcessField;
        
        private PriorityEnum processPriorityField;
        
        private StatusEnum processStatusField;
        
        private string processEndDateField;
        
        private string storeIDField;
        
        private string originalFileNameField;
        
        private string protectionDomainField;
        
        private SDocumentProperty[] documentPropertiesField;
        
        private bool hasDocumentLinksField;
        
        private string lastImportTemplateIDField;
        
        private string processTemplateIDField;
        
        private bool hasReleasesField;
        
        private bool hasBlogField;
        
        private bool hasAnnotationField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("name");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string documentID {
            get {
                return this.documentIDField;
            }
            set {
                this.documentIDField = value;
                this.RaisePropertyChanged("documentID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string versionID {
            get {
                return this.versionIDField;
            }
            set {
                this.versionIDField = value;
                this.RaisePropertyChanged("versionID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string exportPath {
            get {
                return this.exportPathField;
            }
            set {
                this.exportPathField = value;
                this.RaisePropertyChanged("exportPath");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public CheckOutStateEnum docCheckOutState {
            get {
                return this.docCheckOutStateField;
            }
            set {
                this.docCheckOutStateField = value;
                this.RaisePropertyChanged("docCheckOutState");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string fileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
                this.RaisePropertyChanged("fileName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool hasSignature {
            get {
                return this.hasSignatureField;
            }
            set {
                this.hasSignatureField = value;
                this.RaisePropertyChanged("hasSignature");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool isProcess {
            get {
                return this.isProcessField;
            }
            set {
                this.isProcessField = value;
                this.RaisePropertyChanged("isProcess");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public PriorityEnum processPriority {
            get {
                return this.processPriorityField;
            }
            set {
                this.processPriorityField = value;
                this.RaisePropertyChanged("processPriority");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public StatusEnum processStatus {
            get {
                return this.processStatusField;
            }
            set {
                this.processStatusField = value;
                this.RaisePropertyChanged("processStatus");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string processEndDate {
            get {
                return this.processEndDateField;
            }
            set {
                this.processEndDateField = value;
                this.RaisePropertyChanged("processEndDate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string storeID {
            get {
                return this.storeIDField;
            }
            set {
                this.storeIDField = value;
                this.RaisePropertyChanged("storeID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string originalFileName {
            get {
                return this.originalFileNameField;
            }
            set {
                this.originalFileNameField = value;
                this.RaisePropertyChanged("originalFileName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string protectionDomain {
            get {
                return this.protectionDomainField;
            }
            set {
                this.protectionDomainField = value;
                this.RaisePropertyChanged("protectionDomain");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=14)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SDocumentProperty[] documentProperties {
            get {
                return this.documentPropertiesField;
            }
            set {
                this.documentPropertiesField = value;
                this.RaisePropertyChanged("documentProperties");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public bool HasDocumentLinks {
            get {
                return this.hasDocumentLinksField;
            }
            set {
                this.hasDocumentLinksField = value;
                this.RaisePropertyChanged("HasDocumentLinks");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string lastImportTemplateID {
            get {
                return this.lastImportTemplateIDField;
            }
            set {
                this.lastImportTemplateIDField = value;
                this.RaisePropertyChanged("lastImportTemplateID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string processTemplateID {
            get {
                return this.processTemplateIDField;
            }
            set {
                this.processTemplateIDField = value;
                this.RaisePropertyChanged("processTemplateID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public bool hasReleases {
            get {
                return this.hasReleasesField;
            }
            set {
                this.hasReleasesField = value;
                this.RaisePropertyChanged("hasReleases");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public bool hasBlog {
            get {
                return this.hasBlogField;
            }
            set {
                this.hasBlogField = value;
                this.RaisePropertyChanged("hasBlog");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public bool hasAnnotation {
            get {
                return this.hasAnnotationField;
            }
            set {
                this.hasAnnotationField = value;
                this.RaisePropertyChanged("hasAnnotation");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.priterel.com/")]
    public class SDocumentProperty : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string nameField;
        
        private string[] propertyValuesField;
        
        private string typeIDField;
        
        private SPropertyBarcode barcodeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("name");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        public string[] propertyValues {
            get {
                return this.propertyValuesField;
            }
            set {
                this.propertyValuesField = value;
                this.RaisePropertyChanged("propertyValues");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string typeID {
            get {
                return this.typeIDField;
            }
            set {
                this.typeIDField = value;
                this.RaisePropertyChanged("typeID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public SPropertyBarcode barcode {
            get {
                return this.barcodeField;
            }
            set {
                this.barcodeField = value;
                this.RaisePropertyChanged("barcode");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.priterel.com/")]
    public class SPropertyBarcode : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int cutFromField;
        
        private int cutToField;
        
        private string searchCriterionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int cutFrom {
            get {
                return this.cutFromField;
            }
            set {
                this.cutFromField = value;
                this.RaisePropertyChanged("cutFrom");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int cutTo {
            get {
                return this.cutToField;
            }
            set {
                this.cutToField = value;
                this.RaisePropertyChanged("cutTo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string searchCriterion {
            get {
                return this.searchCriterionField;
            }
            set {
                this.searchCriterionField = value;
                this.RaisePropertyChanged("searchCriterion");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.priterel.com/")]
    public class SPropertyTypeLanguages : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string typeIDField;
        
        private string[][] propertyTypeNamesField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string typeID {
            get {
                return this.typeIDField;
            }
            set {
                this.typeIDField = value;
                this.RaisePropertyChanged("typeID");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfString")]
        [System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel=1)]
        public string[][] propertyTypeNames {
            get {
                return this.propertyTypeNamesField;
            }
            set {
                this.propertyTypeNamesField = value;
                this.RaisePropertyChanged("propertyTypeNames");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.priterel.com/")]
    public class SOperation : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string operationField;
        
        private string displayNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
                this.RaisePropertyChanged("Operation");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
                this.RaisePropertyChanged("DisplayName");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
