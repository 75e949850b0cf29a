namespace JalraRex.Priterel5
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="WorkspaceContract", Namespace="http://www.priterel.com/InfoShare")]
    public partial class WorkspaceContract : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BlobStoreProviderContract[] BlobStoreProvidersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CloudSchemaStoreContract CloudSchemaStoreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ImportTemplateContract[] CurrentlyAllowedImportTemplatesForCreatingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private InfoStoreContract[] CurrentlyAllowedInfoStoresForCreatingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ProtectionDomainContract[] CurrentlyAllowedProtectionDomainsForCreatingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DocumentConvertingContract[] DocumentConvertingSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private GlobalSettingsContract GlobalSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private InfoStoreContract[] InfoStoresField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SchemaStoreContract SchemaStoreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SecurityStoreContract SecurityStoreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ServerInfoContract ServerInfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] UserAdminAccessRightsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private UserStoreContract UserStoreField;
        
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
        public BlobStoreProviderContract[] BlobStoreProviders {
            get {
                return this.BlobStoreProvidersField;
            }
            set {
                if ((object.ReferenceEquals(this.BlobStoreProvidersField, value) != true)) {
                    this.BlobStoreProvidersField = value;
                    this.RaisePropertyChanged("BlobStoreProviders");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CloudSchemaStoreContract CloudSchemaStore {
            get {
                return this.CloudSchemaStoreField;
            }
            set {
                if ((object.ReferenceEquals(this.CloudSchemaStoreField, value) != true)) {
                    this.CloudSchemaStoreField = value;
                    this.RaisePropertyChanged("CloudSchemaStore");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ImportTemplateContract[] CurrentlyAllowedImportTemplatesForCreating {
            get {
                return this.CurrentlyAllowedImportTemplatesForCreatingField;
            }
            set {
                if ((object.ReferenceEquals(this.CurrentlyAllowedImportTemplatesForCreatingField, value) != true)) {
                    this.CurrentlyAllowedImportTemplatesForCreatingField = value;
                    this.RaisePropertyChanged("CurrentlyAllowedImportTemplatesForCreating");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InfoStoreContract[] CurrentlyAllowedInfoStoresForCreating {
            get {
                return this.CurrentlyAllowedInfoStoresForCreatingField;
            }
            set {
                if ((object.ReferenceEquals(this.CurrentlyAllowedInfoStoresForCreatingField, value) != true)) {
                    this.CurrentlyAllowedInfoStoresForCreatingField = value;
                    this.RaisePropertyChanged("CurrentlyAllowedInfoStoresForCreating");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ProtectionDomainContract[] CurrentlyAllowedProtectionDomainsForCreating {
            get {
                return this.CurrentlyAllowedProtectionDomainsForCreatingField;
            }
            set {
                if ((object.ReferenceEquals(this.CurrentlyAllowedProtectionDomainsForCreatingField, value) != true)) {
                    this.CurrentlyAllowedProtectionDomainsForCreatingField = value;
                    this.RaisePropertyChanged("CurrentlyAllowedProtectionDomainsForCreating");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentConvertingContract[] DocumentConvertingSettings {
            get {
                return this.DocumentConvertingSettingsField;
            }
            set {
                if ((object.ReferenceEquals(this.DocumentConvertingSettingsField, value) != true)) {
                    this.DocumentConvertingSettingsField = value;
                    this.RaisePropertyChanged("DocumentConvertingSettings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GlobalSettingsContract GlobalSettings {
            get {
                return this.GlobalSettingsField;
            }
            set {
                if ((object.ReferenceEquals(this.GlobalSettingsField, value) != true)) {
                    this.GlobalSettingsField = value;
                    this.RaisePropertyChanged("GlobalSettings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InfoStoreContract[] InfoStores {
            get {
                return this.InfoStoresField;
            }
            set {
                if ((object.ReferenceEquals(this.InfoStoresField, value) != true)) {
                    this.InfoStoresField = value;
                    this.RaisePropertyChanged("InfoStores");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SchemaStoreContract SchemaStore {
            get {
                return this.SchemaStoreField;
            }
            set {
                if ((object.ReferenceEquals(this.SchemaStoreField, value) != true)) {
                    this.SchemaStoreField = value;
                    this.RaisePropertyChanged("SchemaStore");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SecurityStoreContract SecurityStore {
            get {
                return this.SecurityStoreField;
            }
            set {
                if ((object.ReferenceEquals(this.SecurityStoreField, value) != true)) {
                    this.SecurityStoreField = value;
                    this.RaisePropertyChanged("SecurityStore");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ServerInfoContract ServerInfo {
            get {
                return this.ServerInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.ServerInfoField, value) != true)) {
                    this.ServerInfoField = value;
                    this.RaisePropertyChanged("ServerInfo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] UserAdminAccessRights {
            get {
                return this.UserAdminAccessRightsField;
            }
            set {
                if ((object.ReferenceEquals(this.UserAdminAccessRightsField, value) != true)) {
                    this.UserAdminAccessRightsField = value;
                    this.RaisePropertyChanged("UserAdminAccessRights");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserStoreContract UserStore {
            get {
                return this.UserStoreField;
            }
            set {
                if ((object.ReferenceEquals(this.UserStoreField, value) != true)) {
                    this.UserStoreField = value;
                    this.RaisePropertyChanged("UserStore");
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
