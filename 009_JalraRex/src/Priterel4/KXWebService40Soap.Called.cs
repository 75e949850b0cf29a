// Teile des SOAP-Dienstes KXWebService40 (InfoShare/Kendox v4), die Priterel4Client (Renriren) aufruft, so angelegt,
// wie der Generator (svcutil, XmlSerializer) sie anlegt. Die übrigen Vorgänge und Typen des Dienstes (gut 300) ruft
// nichts im Build auf; die generierten Dateien, die sie enthalten (KXWebService40Soap.cs, KXWebService40SoapClient.cs),
// bleiben draussen. Die Nachrichten von SaveFile und GetDocumentFile stehen in BaseFramework/WebServices/Priterel4WS.cs.
namespace JalraRex.Priterel4 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.priterel.com/")]
    public partial class SProtectionDomain : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string nameField;
        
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
    public partial class SPropertyTypeExt : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string nameField;
        
        private string typeIDField;
        
        private string categoryField;
        
        private PropertyValueFormatterExt editFormatterField;
        
        private bool isActiveField;
        
        private bool isSearchableField;
        
        private bool isObsoleteField;
        
        private bool isSystemPropertyField;
        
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
        public string typeID {
            get {
                return this.typeIDField;
            }
            set {
                this.typeIDField = value;
                this.RaisePropertyChanged("typeID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
                this.RaisePropertyChanged("category");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public PropertyValueFormatterExt editFormatter {
            get {
                return this.editFormatterField;
            }
            set {
                this.editFormatterField = value;
                this.RaisePropertyChanged("editFormatter");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool isActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
                this.RaisePropertyChanged("isActive");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool isSearchable {
            get {
                return this.isSearchableField;
            }
            set {
                this.isSearchableField = value;
                this.RaisePropertyChanged("isSearchable");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool isObsolete {
            get {
                return this.isObsoleteField;
            }
            set {
                this.isObsoleteField = value;
                this.RaisePropertyChanged("isObsolete");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool isSystemProperty {
            get {
                return this.isSystemPropertyField;
            }
            set {
                this.isSystemPropertyField = value;
                this.RaisePropertyChanged("isSystemProperty");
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
    public partial class SDocumentPropertyUpdate : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string propertyTypeNameField;
        
        private string[] propertyValuesField;
        
        private UpdateActions updateActionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string propertyTypeName {
            get {
                return this.propertyTypeNameField;
            }
            set {
                this.propertyTypeNameField = value;
                this.RaisePropertyChanged("propertyTypeName");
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
        public UpdateActions updateAction {
            get {
                return this.updateActionField;
            }
            set {
                this.updateActionField = value;
                this.RaisePropertyChanged("updateAction");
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
    public partial class SInfoStore : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string guidField;
        
        private string nameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
                this.RaisePropertyChanged("guid");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("name");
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
    public partial class SAnnotationSpecifier : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool AreasField;
        
        private bool CoveringAreasField;
        
        private bool OverlaysField;
        
        private bool StampsField;
        
        private bool StickyNotesField;
        
        private bool TextsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool Areas {
            get {
                return this.AreasField;
            }
            set {
                this.AreasField = value;
                this.RaisePropertyChanged("Areas");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool CoveringAreas {
            get {
                return this.CoveringAreasField;
            }
            set {
                this.CoveringAreasField = value;
                this.RaisePropertyChanged("CoveringAreas");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool Overlays {
            get {
                return this.OverlaysField;
            }
            set {
                this.OverlaysField = value;
                this.RaisePropertyChanged("Overlays");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool Stamps {
            get {
                return this.StampsField;
            }
            set {
                this.StampsField = value;
                this.RaisePropertyChanged("Stamps");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool StickyNotes {
            get {
                return this.StickyNotesField;
            }
            set {
                this.StickyNotesField = value;
                this.RaisePropertyChanged("StickyNotes");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool Texts {
            get {
                return this.TextsField;
            }
            set {
                this.TextsField = value;
                this.RaisePropertyChanged("Texts");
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
    public partial class SSignature : object, System.ComponentModel.INotifyPropertyChanged {
        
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
    public partial class SProfile : object, System.ComponentModel.INotifyPropertyChanged {
        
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
    public partial class SStringGlobal : object, System.ComponentModel.INotifyPropertyChanged {
        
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
    public partial class SColumnInformation : object, System.ComponentModel.INotifyPropertyChanged {
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.priterel.com/", ConfigurationName="Priterel4.KXWebService40Soap")]
    public interface KXWebService40Soap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/Logon", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string Logon(string serverName, int serverPort, string tenantName, string userName, string userPassword, string domain, string currentCulture, string currentUICulture);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/Logoff", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void Logoff(string userGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/Delete", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool Delete(string userGuid, string documentID, string storeID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/GetAllProtectionDomains", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetAllProtectionDomainsResponse GetAllProtectionDomains(GetAllProtectionDomainsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/GetPropertyTypes", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetPropertyTypesResponse GetPropertyTypes(GetPropertyTypesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/GetAllInfoStores", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetAllInfoStoresResponse GetAllInfoStores(GetAllInfoStoresRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/UpdateDocumentProperties", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UpdateDocumentPropertiesResponse UpdateDocumentProperties(UpdateDocumentPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/Search", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SearchResponse Search(SearchRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/SaveFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SaveFileResponse SaveFile(SaveFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/GetDocumentFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDocumentFileResponse GetDocumentFile(GetDocumentFileRequest request);
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllProtectionDomains", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetAllProtectionDomainsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string userGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public bool useReadMode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=2)]
        public string language;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=3)]
        public string logicalEntityLanguage;
        
        public GetAllProtectionDomainsRequest() {
        }
        
        public GetAllProtectionDomainsRequest(string userGuid, bool useReadMode, string language, string logicalEntityLanguage) {
            this.userGuid = userGuid;
            this.useReadMode = useReadMode;
            this.language = language;
            this.logicalEntityLanguage = logicalEntityLanguage;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllProtectionDomainsResponse", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetAllProtectionDomainsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SProtectionDomain[] GetAllProtectionDomainsResult;
        
        public GetAllProtectionDomainsResponse() {
        }
        
        public GetAllProtectionDomainsResponse(SProtectionDomain[] GetAllProtectionDomainsResult) {
            this.GetAllProtectionDomainsResult = GetAllProtectionDomainsResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPropertyTypes", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetPropertyTypesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string userGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public string language;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=2)]
        public string logicalEntityLanguage;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=3)]
        public PropertyTypeEditEnum editMode;
        
        public GetPropertyTypesRequest() {
        }
        
        public GetPropertyTypesRequest(string userGuid, string language, string logicalEntityLanguage, PropertyTypeEditEnum editMode) {
            this.userGuid = userGuid;
            this.language = language;
            this.logicalEntityLanguage = logicalEntityLanguage;
            this.editMode = editMode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPropertyTypesResponse", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetPropertyTypesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SPropertyTypeExt[] GetPropertyTypesResult;
        
        public GetPropertyTypesResponse() {
        }
        
        public GetPropertyTypesResponse(SPropertyTypeExt[] GetPropertyTypesResult) {
            this.GetPropertyTypesResult = GetPropertyTypesResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllInfoStores", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetAllInfoStoresRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string userGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public string languageDependend;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=2)]
        public string logicalEntityLanguage;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=3)]
        public bool useReadMode;
        
        public GetAllInfoStoresRequest() {
        }
        
        public GetAllInfoStoresRequest(string userGuid, string languageDependend, string logicalEntityLanguage, bool useReadMode) {
            this.userGuid = userGuid;
            this.languageDependend = languageDependend;
            this.logicalEntityLanguage = logicalEntityLanguage;
            this.useReadMode = useReadMode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllInfoStoresResponse", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetAllInfoStoresResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SInfoStore[] GetAllInfoStoresResult;
        
        public GetAllInfoStoresResponse() {
        }
        
        public GetAllInfoStoresResponse(SInfoStore[] GetAllInfoStoresResult) {
            this.GetAllInfoStoresResult = GetAllInfoStoresResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateDocumentProperties", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class UpdateDocumentPropertiesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string userGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public string currentCulture;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=2)]
        public string currentUICulture;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=3)]
        public string documentID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=4)]
        public string storeID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=5)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SDocumentPropertyUpdate[] propertiesToUpdate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=6)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public string[] folders;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=7)]
        public string protectionDomain;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=8)]
        public string lifeCycle;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=9)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SSignature[] signatures;
        
        public UpdateDocumentPropertiesRequest() {
        }
        
        public UpdateDocumentPropertiesRequest(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, SDocumentPropertyUpdate[] propertiesToUpdate, string[] folders, string protectionDomain, string lifeCycle, SSignature[] signatures) {
            this.userGuid = userGuid;
            this.currentCulture = currentCulture;
            this.currentUICulture = currentUICulture;
            this.documentID = documentID;
            this.storeID = storeID;
            this.propertiesToUpdate = propertiesToUpdate;
            this.folders = folders;
            this.protectionDomain = protectionDomain;
            this.lifeCycle = lifeCycle;
            this.signatures = signatures;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateDocumentPropertiesResponse", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class UpdateDocumentPropertiesResponse {
        
        public UpdateDocumentPropertiesResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Search", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SearchRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        public string userGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public string currentCulture;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=2)]
        public string currentUICulture;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=3)]
        public string logicalEntityLanguage;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SSearchCondition[] conditions;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=5)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SInfoStore[] infoStores;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=6)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public string[] columns;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=7)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public string[] fulltextWords;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=8)]
        public FulltextWordRelations fulltextWordRelation;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=9)]
        public int maxHits;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=10)]
        public bool onlyCount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=11)]
        public string queryID;
        
        public SearchRequest() {
        }
        
        public SearchRequest(string userGuid, string currentCulture, string currentUICulture, string logicalEntityLanguage, SSearchCondition[] conditions, SInfoStore[] infoStores, string[] columns, string[] fulltextWords, FulltextWordRelations fulltextWordRelation, int maxHits, bool onlyCount, string queryID) {
            this.userGuid = userGuid;
            this.currentCulture = currentCulture;
            this.currentUICulture = currentUICulture;
            this.logicalEntityLanguage = logicalEntityLanguage;
            this.conditions = conditions;
            this.infoStores = infoStores;
            this.columns = columns;
            this.fulltextWords = fulltextWords;
            this.fulltextWordRelation = fulltextWordRelation;
            this.maxHits = maxHits;
            this.onlyCount = onlyCount;
            this.queryID = queryID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SearchResponse", WrapperNamespace="http://www.priterel.com/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SearchResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SDocument[] SearchResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=1)]
        public string queryID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.priterel.com/", Order=2)]
        public bool moreResults;
        
        public SearchResponse() {
        }
        
        public SearchResponse(SDocument[] SearchResult, string queryID, bool moreResults) {
            this.SearchResult = SearchResult;
            this.queryID = queryID;
            this.moreResults = moreResults;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface KXWebService40SoapChannel : KXWebService40Soap, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class KXWebService40SoapClient : System.ServiceModel.ClientBase<KXWebService40Soap>, KXWebService40Soap {
        
        public KXWebService40SoapClient() {
        }
        
        public KXWebService40SoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Logon(string serverName, int serverPort, string tenantName, string userName, string userPassword, string domain, string currentCulture, string currentUICulture) {
            return base.Channel.Logon(serverName, serverPort, tenantName, userName, userPassword, domain, currentCulture, currentUICulture);
        }
        
        public void Logoff(string userGuid) {
            base.Channel.Logoff(userGuid);
        }
        
        public bool Delete(string userGuid, string documentID, string storeID) {
            return base.Channel.Delete(userGuid, documentID, storeID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllProtectionDomainsResponse KXWebService40Soap.GetAllProtectionDomains(GetAllProtectionDomainsRequest request) {
            return base.Channel.GetAllProtectionDomains(request);
        }
        
        public SProtectionDomain[] GetAllProtectionDomains(string userGuid, bool useReadMode, string language, string logicalEntityLanguage) {
            GetAllProtectionDomainsRequest inValue = new GetAllProtectionDomainsRequest();
            inValue.userGuid = userGuid;
            inValue.useReadMode = useReadMode;
            inValue.language = language;
            inValue.logicalEntityLanguage = logicalEntityLanguage;
            GetAllProtectionDomainsResponse retVal = ((KXWebService40Soap)(this)).GetAllProtectionDomains(inValue);
            return retVal.GetAllProtectionDomainsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPropertyTypesResponse KXWebService40Soap.GetPropertyTypes(GetPropertyTypesRequest request) {
            return base.Channel.GetPropertyTypes(request);
        }
        
        public SPropertyTypeExt[] GetPropertyTypes(string userGuid, string language, string logicalEntityLanguage, PropertyTypeEditEnum editMode) {
            GetPropertyTypesRequest inValue = new GetPropertyTypesRequest();
            inValue.userGuid = userGuid;
            inValue.language = language;
            inValue.logicalEntityLanguage = logicalEntityLanguage;
            inValue.editMode = editMode;
            GetPropertyTypesResponse retVal = ((KXWebService40Soap)(this)).GetPropertyTypes(inValue);
            return retVal.GetPropertyTypesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllInfoStoresResponse KXWebService40Soap.GetAllInfoStores(GetAllInfoStoresRequest request) {
            return base.Channel.GetAllInfoStores(request);
        }
        
        public SInfoStore[] GetAllInfoStores(string userGuid, string languageDependend, string logicalEntityLanguage, bool useReadMode) {
            GetAllInfoStoresRequest inValue = new GetAllInfoStoresRequest();
            inValue.userGuid = userGuid;
            inValue.languageDependend = languageDependend;
            inValue.logicalEntityLanguage = logicalEntityLanguage;
            inValue.useReadMode = useReadMode;
            GetAllInfoStoresResponse retVal = ((KXWebService40Soap)(this)).GetAllInfoStores(inValue);
            return retVal.GetAllInfoStoresResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateDocumentPropertiesResponse KXWebService40Soap.UpdateDocumentProperties(UpdateDocumentPropertiesRequest request) {
            return base.Channel.UpdateDocumentProperties(request);
        }
        
        public void UpdateDocumentProperties(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, SDocumentPropertyUpdate[] propertiesToUpdate, string[] folders, string protectionDomain, string lifeCycle, SSignature[] signatures) {
            UpdateDocumentPropertiesRequest inValue = new UpdateDocumentPropertiesRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.propertiesToUpdate = propertiesToUpdate;
            inValue.folders = folders;
            inValue.protectionDomain = protectionDomain;
            inValue.lifeCycle = lifeCycle;
            inValue.signatures = signatures;
            UpdateDocumentPropertiesResponse retVal = ((KXWebService40Soap)(this)).UpdateDocumentProperties(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SearchResponse KXWebService40Soap.Search(SearchRequest request) {
            return base.Channel.Search(request);
        }
        
        public SDocument[] Search(string userGuid, string currentCulture, string currentUICulture, string logicalEntityLanguage, SSearchCondition[] conditions, SInfoStore[] infoStores, string[] columns, string[] fulltextWords, FulltextWordRelations fulltextWordRelation, int maxHits, bool onlyCount, ref string queryID, out bool moreResults) {
            SearchRequest inValue = new SearchRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.logicalEntityLanguage = logicalEntityLanguage;
            inValue.conditions = conditions;
            inValue.infoStores = infoStores;
            inValue.columns = columns;
            inValue.fulltextWords = fulltextWords;
            inValue.fulltextWordRelation = fulltextWordRelation;
            inValue.maxHits = maxHits;
            inValue.onlyCount = onlyCount;
            inValue.queryID = queryID;
            SearchResponse retVal = ((KXWebService40Soap)(this)).Search(inValue);
            queryID = retVal.queryID;
            moreResults = retVal.moreResults;
            return retVal.SearchResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SaveFileResponse KXWebService40Soap.SaveFile(SaveFileRequest request) {
            return base.Channel.SaveFile(request);
        }
        
        public string SaveFile(string userGuid, byte[] fileAsByteArray, string fileName, string importTemplateName, SDocument document, string[] folders, string protectionDomain, string lifeCycle, string startDate, SSignature[] signatures, string currentCulture, string currentUICulture, string storeID, out string newStoreID) {
            SaveFileRequest inValue = new SaveFileRequest();
            inValue.userGuid = userGuid;
            inValue.fileAsByteArray = fileAsByteArray;
            inValue.fileName = fileName;
            inValue.importTemplateName = importTemplateName;
            inValue.document = document;
            inValue.folders = folders;
            inValue.protectionDomain = protectionDomain;
            inValue.lifeCycle = lifeCycle;
            inValue.startDate = startDate;
            inValue.signatures = signatures;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.storeID = storeID;
            SaveFileResponse retVal = ((KXWebService40Soap)(this)).SaveFile(inValue);
            newStoreID = retVal.newStoreID;
            return retVal.SaveFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDocumentFileResponse KXWebService40Soap.GetDocumentFile(GetDocumentFileRequest request) {
            return base.Channel.GetDocumentFile(request);
        }
        
        public byte[] GetDocumentFile(string userGuid, string currentCulture, string currentUICulture, string documentID, string storeID, SAnnotationSpecifier annotations, AccessTypesEnum accessType, out SDocument docInformation) {
            GetDocumentFileRequest inValue = new GetDocumentFileRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.documentID = documentID;
            inValue.storeID = storeID;
            inValue.annotations = annotations;
            inValue.accessType = accessType;
            GetDocumentFileResponse retVal = ((KXWebService40Soap)(this)).GetDocumentFile(inValue);
            docInformation = retVal.docInformation;
            return retVal.GetDocumentFileResult;
        }
    }
}
