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
    public class SImportTemplate {
        
        private string templateNameField;
        
        private string templateIDField;
        
        private string protectionDomainField;
        
        private string protectionDomainIDField;
        
        private bool canChangeProtectionDomainField;
        
        private SInfoStore storeField;
        
        private bool canChangeStoreField;
        
        private string signingProfileField;
        
        private string signingProfileIDField;
        
        private bool canChangeSigningProfileField;
        
        private string lifeCycleField;
        
        private string lifeCycleIDField;
        
        private bool canChangeLifeCycleField;
        
        private string processTemplateField;
        
        private string processTemplateIDField;
        
        private bool canChangeProcessTemplateField;
        
        private bool startProcessField;
        
        private SPropertyTypeTemplate propTypeTemplateField;
        
        private bool canAddPropertiesToTemplateField;

        public string templateName {
            get {
                return this.templateNameField;
            }
            set {
                this.templateNameField = value;
            }
        }
        
        public string templateID {
            get {
                return this.templateIDField;
            }
            set {
                this.templateIDField = value;
            }
        }
        
        public string protectionDomain {
            get {
                return this.protectionDomainField;
            }
            set {
                this.protectionDomainField = value;
            }
        }
        
        public string protectionDomainID {
            get {
                return this.protectionDomainIDField;
            }
            set {
                this.protectionDomainIDField = value;
            }
        }
        
        public bool canChangeProtectionDomain {
            get {
                return this.canChangeProtectionDomainField;
            }
            set {
                this.canChangeProtectionDomainField = value;
            }
        }
        
        public SInfoStore store {
            get {
                return this.storeField;
            }
            set {
                this.storeField = value;
            }
        }
        
        public bool canChangeStore {
            get {
                return this.canChangeStoreField;
            }
            set {
                this.canChangeStoreField = value;
            }
        }
        
        public string signingProfile {
            get {
                return this.signingProfileField;
            }
            set {
                this.signingProfileField = value;
            }
        }
        
        public string signingProfileID {
            get {
                return this.signingProfileIDField;
            }
            set {
                this.signingProfileIDField = value;
            }
        }
        
        public bool canChangeSigningProfile {
            get {
                return this.canChangeSigningProfileField;
            }
            set {
                this.canChangeSigningProfileField = value;
            }
        }
        
        public string lifeCycle {
            get {
                return this.lifeCycleField;
            }
            set {
                this.lifeCycleField = value;
            }
        }
        
        public string lifeCycleID {
            get {
                return this.lifeCycleIDField;
            }
            set {
                this.lifeCycleIDField = value;
            }
        }
        
        public bool canChangeLifeCycle {
            get {
                return this.canChangeLifeCycleField;
            }
            set {
                this.canChangeLifeCycleField = value;
            }
        }
        
        public string processTemplate {
            get {
                return this.processTemplateField;
            }
            set {
                this.processTemplateField = value;
            }
        }
        
        public string processTemplateID {
            get {
                return this.processTemplateIDField;
            }
            set {
                this.processTemplateIDField = value;
            }
        }
        
        public bool canChangeProcessTemplate {
            get {
                return this.canChangeProcessTemplateField;
            }
            set {
                this.canChangeProcessTemplateField = value;
            }
        }
        
        public bool startProcess {
            get {
                return this.startProcessField;
            }
            set {
                this.startProcessField = value;
            }
        }
        
        public SPropertyTypeTemplate propTypeTemplate {
            get {
                return this.propTypeTemplateField;
            }
            set {
                this.propTypeTemplateField = value;
            }
        }
        
        public bool canAddPropertiesToTemplate {
            get {
                return this.canAddPropertiesToTemplateField;
            }
            set {
                this.canAddPropertiesToTemplateField = value;
            }
        }
    }
}
