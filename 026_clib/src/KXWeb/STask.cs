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
    public class STask {
        
        private string nameField;
        
        private string descriptionField;
        
        private int finalDaysField;
        
        private bool editionByAllField;
        
        private string[] userIDsField;
        
        private string[] groupIDsField;

        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public int finalDays {
            get {
                return this.finalDaysField;
            }
            set {
                this.finalDaysField = value;
            }
        }
        
        public bool editionByAll {
            get {
                return this.editionByAllField;
            }
            set {
                this.editionByAllField = value;
            }
        }
        
        public string[] userIDs {
            get {
                return this.userIDsField;
            }
            set {
                this.userIDsField = value;
            }
        }
        
        public string[] groupIDs {
            get {
                return this.groupIDsField;
            }
            set {
                this.groupIDsField = value;
            }
        }
    }
}
