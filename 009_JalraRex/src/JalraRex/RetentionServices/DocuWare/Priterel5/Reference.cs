namespace JalraRex.Priterel5 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoStoreContract", Namespace="http://www.priterel.com/InfoShare")]
    public partial class InfoStoreContract : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JalraRex.Priterel5.InfoStoreConfigurationContract ConfigurationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JalraRex.Priterel5.StringGlobalContract NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long SessionCountField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JalraRex.Priterel5.InfoStoreConfigurationContract Configuration {
            get {
                return this.ConfigurationField;
            }
            set {
                if ((object.ReferenceEquals(this.ConfigurationField, value) != true)) {
                    this.ConfigurationField = value;
                    this.RaisePropertyChanged("Configuration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                if ((object.ReferenceEquals(this.IdField, value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JalraRex.Priterel5.StringGlobalContract Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SessionCount {
            get {
                return this.SessionCountField;
            }
            set {
                if ((this.SessionCountField.Equals(value) != true)) {
                    this.SessionCountField = value;
                    this.RaisePropertyChanged("SessionCount");
                }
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InfoStoreConfigurationContract", Namespace="http://www.priterel.com/InfoShare")]
    public partial class InfoStoreConfigurationContract : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AccessLogEnumField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AutoSuggestField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] BlobStoreIdsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] BlobStoreProviderIdsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BuildThumbnailsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DBCompressionEnumField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EncryptedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileCompressionEnumField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FulltextField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FulltextWithPropertiesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IntegrityTestOnReadField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IntegrityTestOnWriteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PageCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProtectionDomainIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ThumbnailBlobStoreIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ThumbnailBlobStoreProviderIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ThumbnailSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VersioningEnumField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AccessLogEnum {
            get {
                return this.AccessLogEnumField;
            }
            set {
                if ((object.ReferenceEquals(this.AccessLogEnumField, value) != true)) {
                    this.AccessLogEnumField = value;
                    this.RaisePropertyChanged("AccessLogEnum");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AutoSuggest {
            get {
                return this.AutoSuggestField;
            }
            set {
                if ((this.AutoSuggestField.Equals(value) != true)) {
                    this.AutoSuggestField = value;
                    this.RaisePropertyChanged("AutoSuggest");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] BlobStoreIds {
            get {
                return this.BlobStoreIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.BlobStoreIdsField, value) != true)) {
                    this.BlobStoreIdsField = value;
                    this.RaisePropertyChanged("BlobStoreIds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] BlobStoreProviderIds {
            get {
                return this.BlobStoreProviderIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.BlobStoreProviderIdsField, value) != true)) {
                    this.BlobStoreProviderIdsField = value;
                    this.RaisePropertyChanged("BlobStoreProviderIds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BuildThumbnails {
            get {
                return this.BuildThumbnailsField;
            }
            set {
                if ((this.BuildThumbnailsField.Equals(value) != true)) {
                    this.BuildThumbnailsField = value;
                    this.RaisePropertyChanged("BuildThumbnails");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DBCompressionEnum {
            get {
                return this.DBCompressionEnumField;
            }
            set {
                if ((object.ReferenceEquals(this.DBCompressionEnumField, value) != true)) {
                    this.DBCompressionEnumField = value;
                    this.RaisePropertyChanged("DBCompressionEnum");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Encrypted {
            get {
                return this.EncryptedField;
            }
            set {
                if ((this.EncryptedField.Equals(value) != true)) {
                    this.EncryptedField = value;
                    this.RaisePropertyChanged("Encrypted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileCompressionEnum {
            get {
                return this.FileCompressionEnumField;
            }
            set {
                if ((object.ReferenceEquals(this.FileCompressionEnumField, value) != true)) {
                    this.FileCompressionEnumField = value;
                    this.RaisePropertyChanged("FileCompressionEnum");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Fulltext {
            get {
                return this.FulltextField;
            }
            set {
                if ((this.FulltextField.Equals(value) != true)) {
                    this.FulltextField = value;
                    this.RaisePropertyChanged("Fulltext");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FulltextWithProperties {
            get {
                return this.FulltextWithPropertiesField;
            }
            set {
                if ((this.FulltextWithPropertiesField.Equals(value) != true)) {
                    this.FulltextWithPropertiesField = value;
                    this.RaisePropertyChanged("FulltextWithProperties");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IntegrityTestOnRead {
            get {
                return this.IntegrityTestOnReadField;
            }
            set {
                if ((this.IntegrityTestOnReadField.Equals(value) != true)) {
                    this.IntegrityTestOnReadField = value;
                    this.RaisePropertyChanged("IntegrityTestOnRead");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IntegrityTestOnWrite {
            get {
                return this.IntegrityTestOnWriteField;
            }
            set {
                if ((this.IntegrityTestOnWriteField.Equals(value) != true)) {
                    this.IntegrityTestOnWriteField = value;
                    this.RaisePropertyChanged("IntegrityTestOnWrite");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PageCount {
            get {
                return this.PageCountField;
            }
            set {
                if ((this.PageCountField.Equals(value) != true)) {
                    this.PageCountField = value;
                    this.RaisePropertyChanged("PageCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProtectionDomainId {
            get {
                return this.ProtectionDomainIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ProtectionDomainIdField, value) != true)) {
                    this.ProtectionDomainIdField = value;
                    this.RaisePropertyChanged("ProtectionDomainId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ThumbnailBlobStoreId {
            get {
                return this.ThumbnailBlobStoreIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ThumbnailBlobStoreIdField, value) != true)) {
                    this.ThumbnailBlobStoreIdField = value;
                    this.RaisePropertyChanged("ThumbnailBlobStoreId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ThumbnailBlobStoreProviderId {
            get {
                return this.ThumbnailBlobStoreProviderIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ThumbnailBlobStoreProviderIdField, value) != true)) {
                    this.ThumbnailBlobStoreProviderIdField = value;
                    this.RaisePropertyChanged("ThumbnailBlobStoreProviderId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ThumbnailSize {
            get {
                return this.ThumbnailSizeField;
            }
            set {
                if ((this.ThumbnailSizeField.Equals(value) != true)) {
                    this.ThumbnailSizeField = value;
                    this.RaisePropertyChanged("ThumbnailSize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VersioningEnum {
            get {
                return this.VersioningEnumField;
            }
            set {
                if ((object.ReferenceEquals(this.VersioningEnumField, value) != true)) {
                    this.VersioningEnumField = value;
                    this.RaisePropertyChanged("VersioningEnum");
                }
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SchemaStoreContract", Namespace="http://www.priterel.com/InfoShare")]
    public partial class SchemaStoreContract : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AbonnementMailTemplateIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JalraRex.Priterel5.GlobalImportSettingsContract GlobalImportSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JalraRex.Priterel5.ImportTemplateContract[] ImportTemplatesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JalraRex.Priterel5.LanguageCodeContract[] LanguageCodesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JalraRex.Priterel5.LifeCycleStateContract[] LifeCycleStatesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JalraRex.Priterel5.LifeCycleStartContract[] LifeCyclesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JalraRex.Priterel5.MailTemplateContract[] MailTemplatesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JalraRex.Priterel5.ProcessSettingsContract ProcessSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JalraRex.Priterel5.ProcessTemplateContract[] ProcessTemplatesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JalraRex.Priterel5.PropertyFillerPluginContract[] PropertyFillerPluginsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JalraRex.Priterel5.PropertyFillerContract[] PropertyFillersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JalraRex.Priterel5.PropertyPageTemplateContract[] PropertyPageTemplatesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JalraRex.Priterel5.PropertyTypeCategoryContract[] PropertyTypeCategoriesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JalraRex.Priterel5.PropertyTypeContract[] PropertyTypesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JalraRex.Priterel5.SearchSettingsContract SearchSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long SessionCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JalraRex.Priterel5.SigningProfileContract[] SigningProfilesField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AbonnementMailTemplateId {
            get {
                return this.AbonnementMailTemplateIdField;
            }
            set {
                if ((object.ReferenceEquals(this.AbonnementMailTemplateIdField, value) != true)) {
                    this.AbonnementMailTemplateIdField = value;
                    this.RaisePropertyChanged("AbonnementMailTemplateId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JalraRex.Priterel5.GlobalImportSettingsContract GlobalImportSettings {
            get {
                return this.GlobalImportSettingsField;
            }
            set {
                if ((object.ReferenceEquals(this.GlobalImportSettingsField, value) != true)) {
                    this.GlobalImportSettingsField = value;
                    this.RaisePropertyChanged("GlobalImportSettings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JalraRex.Priterel5.ImportTemplateContract[] ImportTemplates {
            get {
                return this.ImportTemplatesField;
            }
            set {
                if ((object.ReferenceEquals(this.ImportTemplatesField, value) != true)) {
                    this.ImportTemplatesField = value;
                    this.RaisePropertyChanged("ImportTemplates");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JalraRex.Priterel5.LanguageCodeContract[] LanguageCodes {
            get {
                return this.LanguageCodesField;
            }
            set {
                if ((object.ReferenceEquals(this.LanguageCodesField, value) != true)) {
                    this.LanguageCodesField = value;
                    this.RaisePropertyChanged("LanguageCodes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JalraRex.Priterel5.LifeCycleStateContract[] LifeCycleStates {
            get {
                return this.LifeCycleStatesField;
            }
            set {
                if ((object.ReferenceEquals(this.LifeCycleStatesField, value) != true)) {
                    this.LifeCycleStatesField = value;
                    this.RaisePropertyChanged("LifeCycleStates");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JalraRex.Priterel5.LifeCycleStartContract[] LifeCycles {
            get {
                return this.LifeCyclesField;
            }
            set {
                if ((object.ReferenceEquals(this.LifeCyclesField, value) != true)) {
                    this.LifeCyclesField = value;
                    this.RaisePropertyChanged("LifeCycles");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JalraRex.Priterel5.MailTemplateContract[] MailTemplates {
            get {
                return this.MailTemplatesField;
            }
            set {
                if ((object.ReferenceEquals(this.MailTemplatesField, value) != true)) {
                    this.MailTemplatesField = value;
                    this.RaisePropertyChanged("MailTemplates");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JalraRex.Priterel5.ProcessSettingsContract ProcessSettings {
            get {
                return this.ProcessSettingsField;
            }
            set {
                if ((object.ReferenceEquals(this.ProcessSettingsField, value) != true)) {
                    this.ProcessSettingsField = value;
                    this.RaisePropertyChanged("ProcessSettings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JalraRex.Priterel5.ProcessTemplateContract[] ProcessTemplates {
            get {
                return this.ProcessTemplatesField;
            }
            set {
                if ((object.ReferenceEquals(this.ProcessTemplatesField, value) != true)) {
                    this.ProcessTemplatesField = value;
                    this.RaisePropertyChanged("ProcessTemplates");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JalraRex.Priterel5.PropertyFillerPluginContract[] PropertyFillerPlugins {
            get {
                return this.PropertyFillerPluginsField;
            }
            set {
                if ((object.ReferenceEquals(this.PropertyFillerPluginsField, value) != true)) {
                    this.PropertyFillerPluginsField = value;
                    this.RaisePropertyChanged("PropertyFillerPlugins");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JalraRex.Priterel5.PropertyFillerContract[] PropertyFillers {
            get {
                return this.PropertyFillersField;
            }
            set {
                if ((object.ReferenceEquals(this.PropertyFillersField, value) != true)) {
                    this.PropertyFillersField = value;
                    this.RaisePropertyChanged("PropertyFillers");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JalraRex.Priterel5.PropertyPageTemplateContract[] PropertyPageTemplates {
            get {
                return this.PropertyPageTemplatesField;
            }
            set {
                if ((object.ReferenceEquals(this.PropertyPageTemplatesField, value) != true)) {
                    this.PropertyPageTemplatesField = value;
                    this.RaisePropertyChanged("PropertyPageTemplates");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JalraRex.Priterel5.PropertyTypeCategoryContract[] PropertyTypeCategories {
            get {
                return this.PropertyTypeCategoriesField;
            }
            set {
                if ((object.ReferenceEquals(this.PropertyTypeCategoriesField, value) != true)) {
                    this.PropertyTypeCategoriesField = value;
                    this.RaisePropertyChanged("PropertyTypeCategories");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JalraRex.Priterel5.PropertyTypeContract[] PropertyTypes {
            get {
                return this.PropertyTypesField;
            }
            set {
                if ((object.ReferenceEquals(this.PropertyTypesField, value) != true)) {
                    this.PropertyTypesField = value;
                    this.RaisePropertyChanged("PropertyTypes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JalraRex.Priterel5.SearchSettingsContract SearchSettings {
            get {
                return this.SearchSettingsField;
            }
            set {
                if ((object.ReferenceEquals(this.SearchSettingsField, value) != true)) {
                    this.SearchSettingsField = value;
                    this.RaisePropertyChanged("SearchSettings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SessionCount {
            get {
                return this.SessionCountField;
            }
            set {
                if ((this.SessionCountField.Equals(value) != true)) {
                    this.SessionCountField = value;
                    this.RaisePropertyChanged("SessionCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JalraRex.Priterel5.SigningProfileContract[] SigningProfiles {
            get {
                return this.SigningProfilesField;
            }
            set {
                if ((object.ReferenceEquals(this.SigningProfilesField, value) != true)) {
                    this.SigningProfilesField = value;
                    this.RaisePropertyChanged("SigningProfiles");
                }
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GlobalImportSettingsContract", Namespace="http://www.priterel.com/InfoShare")]
    public partial class GlobalImportSettingsContract : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ImportTemplateRequiredField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool NeedsClientSideSigningField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ImportTemplateRequired {
            get {
                return this.ImportTemplateRequiredField;
            }
            set {
                if ((this.ImportTemplateRequiredField.Equals(value) != true)) {
                    this.ImportTemplateRequiredField = value;
                    this.RaisePropertyChanged("ImportTemplateRequired");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NeedsClientSideSigning {
            get {
                return this.NeedsClientSideSigningField;
            }
            set {
                if ((this.NeedsClientSideSigningField.Equals(value) != true)) {
                    this.NeedsClientSideSigningField = value;
                    this.RaisePropertyChanged("NeedsClientSideSigning");
                }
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProcessSettingsContract", Namespace="http://www.priterel.com/InfoShare")]
    public partial class ProcessSettingsContract : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EscalationMailTemplateIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EscalationManagerTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MailTemplateIdField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EscalationMailTemplateId {
            get {
                return this.EscalationMailTemplateIdField;
            }
            set {
                if ((object.ReferenceEquals(this.EscalationMailTemplateIdField, value) != true)) {
                    this.EscalationMailTemplateIdField = value;
                    this.RaisePropertyChanged("EscalationMailTemplateId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EscalationManagerTime {
            get {
                return this.EscalationManagerTimeField;
            }
            set {
                if ((object.ReferenceEquals(this.EscalationManagerTimeField, value) != true)) {
                    this.EscalationManagerTimeField = value;
                    this.RaisePropertyChanged("EscalationManagerTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MailTemplateId {
            get {
                return this.MailTemplateIdField;
            }
            set {
                if ((object.ReferenceEquals(this.MailTemplateIdField, value) != true)) {
                    this.MailTemplateIdField = value;
                    this.RaisePropertyChanged("MailTemplateId");
                }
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchSettingsContract", Namespace="http://www.priterel.com/InfoShare")]
    public partial class SearchSettingsContract : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CopySearchCriterionValuesField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CopySearchCriterionValues {
            get {
                return this.CopySearchCriterionValuesField;
            }
            set {
                if ((this.CopySearchCriterionValuesField.Equals(value) != true)) {
                    this.CopySearchCriterionValuesField = value;
                    this.RaisePropertyChanged("CopySearchCriterionValues");
                }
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
