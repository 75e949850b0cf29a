namespace JalraRex.Priterel5
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="StatisticCounterItemContract", Namespace="http://www.priterel.com/InfoShare")]
    public partial class StatisticCounterItemContract : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CounterDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CounterIntervalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CounterNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DataScopeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserScopeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ValueField;
        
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
        public string CounterDate {
            get {
                return this.CounterDateField;
            }
            set {
                if ((object.ReferenceEquals(this.CounterDateField, value) != true)) {
                    this.CounterDateField = value;
                    this.RaisePropertyChanged("CounterDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CounterInterval {
            get {
                return this.CounterIntervalField;
            }
            set {
                if ((object.ReferenceEquals(this.CounterIntervalField, value) != true)) {
                    this.CounterIntervalField = value;
                    this.RaisePropertyChanged("CounterInterval");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CounterName {
            get {
                return this.CounterNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CounterNameField, value) != true)) {
                    this.CounterNameField = value;
                    this.RaisePropertyChanged("CounterName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataScope {
            get {
                return this.DataScopeField;
            }
            set {
                if ((object.ReferenceEquals(this.DataScopeField, value) != true)) {
                    this.DataScopeField = value;
                    this.RaisePropertyChanged("DataScope");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserScope {
            get {
                return this.UserScopeField;
            }
            set {
                if ((object.ReferenceEquals(this.UserScopeField, value) != true)) {
                    this.UserScopeField = value;
                    this.RaisePropertyChanged("UserScope");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Value {
            get {
                return this.ValueField;
            }
            set {
                if ((this.ValueField.Equals(value) != true)) {
                    this.ValueField = value;
                    this.RaisePropertyChanged("Value");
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
