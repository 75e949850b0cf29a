namespace WebServiceTestForm.KXWebService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.priterel.com/")]
    public class SCondition {
        
        private string typeIDField;
        
        private string nameField;
        
        private string operationField;
        
        private Relations relationField;
        
        private string comparisonValueField;
        
        private string comparisonPropertyNameField;
        
        private string comparisonPropertyIDField;

        public string typeID {
            get {
                return this.typeIDField;
            }
            set {
                this.typeIDField = value;
            }
        }
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
            }
        }
        
        public Relations relation {
            get {
                return this.relationField;
            }
            set {
                this.relationField = value;
            }
        }
        
        public string comparisonValue {
            get {
                return this.comparisonValueField;
            }
            set {
                this.comparisonValueField = value;
            }
        }
        
        public string comparisonPropertyName {
            get {
                return this.comparisonPropertyNameField;
            }
            set {
                this.comparisonPropertyNameField = value;
            }
        }
        
        public string comparisonPropertyID {
            get {
                return this.comparisonPropertyIDField;
            }
            set {
                this.comparisonPropertyIDField = value;
            }
        }
    }
}
