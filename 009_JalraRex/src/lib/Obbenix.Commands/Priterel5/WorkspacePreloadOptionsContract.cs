namespace JalraRex.Priterel5
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="WorkspacePreloadOptionsContract", Namespace="http://www.priterel.com/InfoShare")]
    public partial class WorkspacePreloadOptionsContract : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BlobStoreProvidersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CloudSchemaStoreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CurrentlyAllowedImportTemplatesForCreatingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CurrentlyAllowedInfoStoresForCreatingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CurrentlyAllowedProtectionDomainsForCreatingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DocumentConvertingSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool GlobalSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool InfoStoresField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PreloadAllField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SchemaStoreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SecurityStoreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ServerInfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UserAdminAccessRightsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UserStoreField;
        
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
        public bool BlobStoreProviders {
            get {
                return this.BlobStoreProvidersField;
            }
            set {
                if ((this.BlobStoreProvidersField.Equals(value) != true)) {
                    this.BlobStoreProvidersField = value;
                    this.RaisePropertyChanged("BlobStoreProviders");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CloudSchemaStore {
            get {
                return this.CloudSchemaStoreField;
            }
            set {
                if ((this.CloudSchemaStoreField.Equals(value) != true)) {
                    this.CloudSchemaStoreField = value;
                    this.RaisePropertyChanged("CloudSchemaStore");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CurrentlyAllowedImportTemplatesForCreating {
            get {
                return this.CurrentlyAllowedImportTemplatesForCreatingField;
            }
            set {
                if ((this.CurrentlyAllowedImportTemplatesForCreatingField.Equals(value) != true)) {
                    this.CurrentlyAllowedImportTemplatesForCreatingField = value;
                    this.RaisePropertyChanged("CurrentlyAllowedImportTemplatesForCreating");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CurrentlyAllowedInfoStoresForCreating {
            get {
                return this.CurrentlyAllowedInfoStoresForCreatingField;
            }
            set {
                if ((this.CurrentlyAllowedInfoStoresForCreatingField.Equals(value) != true)) {
                    this.CurrentlyAllowedInfoStoresForCreatingField = value;
                    this.RaisePropertyChanged("CurrentlyAllowedInfoStoresForCreating");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CurrentlyAllowedProtectionDomainsForCreating {
            get {
                return this.CurrentlyAllowedProtectionDomainsForCreatingField;
            }
            set {
                if ((this.CurrentlyAllowedProtectionDomainsForCreatingField.Equals(value) != true)) {
                    this.CurrentlyAllowedProtectionDomainsForCreatingField = value;
                    this.RaisePropertyChanged("CurrentlyAllowedProtectionDomainsForCreating");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DocumentConvertingSettings {
            get {
                return this.DocumentConvertingSettingsField;
            }
            set {
                if ((this.DocumentConvertingSettingsField.Equals(value) != true)) {
                    this.DocumentConvertingSettingsField = value;
                    this.RaisePropertyChanged("DocumentConvertingSettings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool GlobalSettings {
            get {
                return this.GlobalSettingsField;
            }
            set {
                if ((this.GlobalSettingsField.Equals(value) != true)) {
                    this.GlobalSettingsField = value;
                    this.RaisePropertyChanged("GlobalSettings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool InfoStores {
            get {
                return this.InfoStoresField;
            }
            set {
                if ((this.InfoStoresField.Equals(value) != true)) {
                    this.InfoStoresField = value;
                    this.RaisePropertyChanged("InfoStores");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PreloadAll {
            get {
                return this.PreloadAllField;
            }
            set {
                if ((this.PreloadAllField.Equals(value) != true)) {
                    this.PreloadAllField = value;
                    this.RaisePropertyChanged("PreloadAll");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SchemaStore {
            get {
                return this.SchemaStoreField;
            }
            set {
                if ((this.SchemaStoreField.Equals(value) != true)) {
                    this.SchemaStoreField = value;
                    this.RaisePropertyChanged("SchemaStore");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SecurityStore {
            get {
                return this.SecurityStoreField;
            }
            set {
                if ((this.SecurityStoreField.Equals(value) != true)) {
                    this.SecurityStoreField = value;
                    this.RaisePropertyChanged("SecurityStore");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ServerInfo {
            get {
                return this.ServerInfoField;
            }
            set {
                if ((this.ServerInfoField.Equals(value) != true)) {
                    this.ServerInfoField = value;
                    this.RaisePropertyChanged("ServerInfo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UserAdminAccessRights {
            get {
                return this.UserAdminAccessRightsField;
            }
            set {
                if ((this.UserAdminAccessRightsField.Equals(value) != true)) {
                    this.UserAdminAccessRightsField = value;
                    this.RaisePropertyChanged("UserAdminAccessRights");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UserStore {
            get {
                return this.UserStoreField;
            }
            set {
                if ((this.UserStoreField.Equals(value) != true)) {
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
