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
    public class SReleaseHandler {
        
        private string securityDefinitionIDField;
        
        private string securityHandlerIDField;
        
        private string documentIDField;
        
        private string fileNameField;
        
        private string releaseForField;
        
        private string startDateField;
        
        private string endDateField;
        
        private string createdDateField;
        
        private string createdFromField;
        
        private string modifiedDateField;
        
        private string modifiedFromField;

        public string securityDefinitionID {
            get {
                return this.securityDefinitionIDField;
            }
            set {
                this.securityDefinitionIDField = value;
            }
        }
        
        public string securityHandlerID {
            get {
                return this.securityHandlerIDField;
            }
            set {
                this.securityHandlerIDField = value;
            }
        }
        
        public string documentID {
            get {
                return this.documentIDField;
            }
            set {
                this.documentIDField = value;
            }
        }
        
        public string fileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        public string releaseFor {
            get {
                return this.releaseForField;
            }
            set {
                this.releaseForField = value;
            }
        }
        
        public string startDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        public string endDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        public string createdDate {
            get {
                return this.createdDateField;
            }
            set {
                this.createdDateField = value;
            }
        }
        
        public string createdFrom {
            get {
                return this.createdFromField;
            }
            set {
                this.createdFromField = value;
            }
        }
        
        public string modifiedDate {
            get {
                return this.modifiedDateField;
            }
            set {
                this.modifiedDateField = value;
            }
        }
        
        public string modifiedFrom {
            get {
                return this.modifiedFromField;
            }
            set {
                this.modifiedFromField = value;
            }
        }
    }
}
