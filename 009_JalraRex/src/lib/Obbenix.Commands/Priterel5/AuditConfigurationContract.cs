namespace JalraRex.Priterel5
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AuditConfigurationContract", Namespace="http://www.priterel.com/InfoShare")]
    public partial class AuditConfigurationContract : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool LogAdministrativeChangesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LogAdministrativeChangesActivationDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool LogAuthenticationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LogAuthenticationActivationDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool LogDocumentOperationsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LogDocumentOperationsActivationDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ProtectFromDeleteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProtectFromDeleteActivationDateTimeField;
        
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
        public bool LogAdministrativeChanges {
            get {
                return this.LogAdministrativeChangesField;
            }
            set {
                if ((this.LogAdministrativeChangesField.Equals(value) != true)) {
                    this.LogAdministrativeChangesField = value;
                    this.RaisePropertyChanged("LogAdministrativeChanges");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LogAdministrativeChangesActivationDateTime {
            get {
                return this.LogAdministrativeChangesActivationDateTimeField;
            }
            set {
                if ((object.ReferenceEquals(this.LogAdministrativeChangesActivationDateTimeField, value) != true)) {
                    this.LogAdministrativeChangesActivationDateTimeField = value;
                    this.RaisePropertyChanged("LogAdministrativeChangesActivationDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool LogAuthentication {
            get {
                return this.LogAuthenticationField;
            }
            set {
                if ((this.LogAuthenticationField.Equals(value) != true)) {
                    this.LogAuthenticationField = value;
                    this.RaisePropertyChanged("LogAuthentication");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LogAuthenticationActivationDateTime {
            get {
                return this.LogAuthenticationActivationDateTimeField;
            }
            set {
                if ((object.ReferenceEquals(this.LogAuthenticationActivationDateTimeField, value) != true)) {
                    this.LogAuthenticationActivationDateTimeField = value;
                    this.RaisePropertyChanged("LogAuthenticationActivationDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool LogDocumentOperations {
            get {
                return this.LogDocumentOperationsField;
            }
            set {
                if ((this.LogDocumentOperationsField.Equals(value) != true)) {
                    this.LogDocumentOperationsField = value;
                    this.RaisePropertyChanged("LogDocumentOperations");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LogDocumentOperationsActivationDateTime {
            get {
                return this.LogDocumentOperationsActivationDateTimeField;
            }
            set {
                if ((object.ReferenceEquals(this.LogDocumentOperationsActivationDateTimeField, value) != true)) {
                    this.LogDocumentOperationsActivationDateTimeField = value;
                    this.RaisePropertyChanged("LogDocumentOperationsActivationDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ProtectFromDelete {
            get {
                return this.ProtectFromDeleteField;
            }
            set {
                if ((this.ProtectFromDeleteField.Equals(value) != true)) {
                    this.ProtectFromDeleteField = value;
                    this.RaisePropertyChanged("ProtectFromDelete");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProtectFromDeleteActivationDateTime {
            get {
                return this.ProtectFromDeleteActivationDateTimeField;
            }
            set {
                if ((object.ReferenceEquals(this.ProtectFromDeleteActivationDateTimeField, value) != true)) {
                    this.ProtectFromDeleteActivationDateTimeField = value;
                    this.RaisePropertyChanged("ProtectFromDeleteActivationDateTime");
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
