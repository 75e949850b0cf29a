namespace JalraRex.Priterel5
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LogonResultContract", Namespace="http://www.priterel.com/InfoShare")]
    public class LogonResultContract : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ConnectionIdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int ConnectionTimeoutSecondsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool IsApplicationLicenceField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool IsConcurrentLicenceField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool IsNamedLicenceField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool IsVerificationCodeNeededField;

        [System.Runtime.Serialization.OptionalField()]
        private string PossibleTwoWayAuthenticationTypeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string TwoWayAuthenticationTargetMailField;
        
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
        public string ConnectionId {
            get {
                return this.ConnectionIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ConnectionIdField, value) != true)) {
                    this.ConnectionIdField = value;
                    this.RaisePropertyChanged("ConnectionId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ConnectionTimeoutSeconds {
            get {
                return this.ConnectionTimeoutSecondsField;
            }
            set {
                if ((this.ConnectionTimeoutSecondsField.Equals(value) != true)) {
                    this.ConnectionTimeoutSecondsField = value;
                    this.RaisePropertyChanged("ConnectionTimeoutSeconds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsApplicationLicence {
            get {
                return this.IsApplicationLicenceField;
            }
            set {
                if ((this.IsApplicationLicenceField.Equals(value) != true)) {
                    this.IsApplicationLicenceField = value;
                    this.RaisePropertyChanged("IsApplicationLicence");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsConcurrentLicence {
            get {
                return this.IsConcurrentLicenceField;
            }
            set {
                if ((this.IsConcurrentLicenceField.Equals(value) != true)) {
                    this.IsConcurrentLicenceField = value;
                    this.RaisePropertyChanged("IsConcurrentLicence");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsNamedLicence {
            get {
                return this.IsNamedLicenceField;
            }
            set {
                if ((this.IsNamedLicenceField.Equals(value) != true)) {
                    this.IsNamedLicenceField = value;
                    this.RaisePropertyChanged("IsNamedLicence");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsVerificationCodeNeeded {
            get {
                return this.IsVerificationCodeNeededField;
            }
            set {
                if ((this.IsVerificationCodeNeededField.Equals(value) != true)) {
                    this.IsVerificationCodeNeededField = value;
                    this.RaisePropertyChanged("IsVerificationCodeNeeded");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PossibleTwoWayAuthenticationType {
            get {
                return this.PossibleTwoWayAuthenticationTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.PossibleTwoWayAuthenticationTypeField, value) != true)) {
                    this.PossibleTwoWayAuthenticationTypeField = value;
                    this.RaisePropertyChanged("PossibleTwoWayAuthenticationType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TwoWayAuthenticationTargetMail {
            get {
                return this.TwoWayAuthenticationTargetMailField;
            }
            set {
                if ((object.ReferenceEquals(this.TwoWayAuthenticationTargetMailField, value) != true)) {
                    this.TwoWayAuthenticationTargetMailField = value;
                    this.RaisePropertyChanged("TwoWayAuthenticationTargetMail");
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault" +
        "")]
    public class ServiceException : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int ErrorNumberField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string MessageField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string StackTraceField;
        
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
        public int ErrorNumber {
            get {
                return this.ErrorNumberField;
            }
            set {
                if ((this.ErrorNumberField.Equals(value) != true)) {
                    this.ErrorNumberField = value;
                    this.RaisePropertyChanged("ErrorNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StackTrace {
            get {
                return this.StackTraceField;
            }
            set {
                if ((object.ReferenceEquals(this.StackTraceField, value) != true)) {
                    this.StackTraceField = value;
                    this.RaisePropertyChanged("StackTrace");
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
