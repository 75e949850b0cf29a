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
    public class SProcessTemplateExt {
        
        private SStringGlobal nameField;
        
        private string internalIDField;
        
        private SStringGlobal processNameField;
        
        private SStringGlobal descriptionField;
        
        private string defaultLanguageField;
        
        private string protectionDomainIDField;
        
        private PriorityEnum priorityField;
        
        private int daysAfterCreationField;
        
        private string importTemplateIDField;
        
        private bool assumeDocumentPropertiesField;
        
        private bool addProcessPropertiesToDocumentField;
        
        private bool assignToCreatorAfterCompletionField;
        
        private bool showCommentWindowField;
        
        private STaskExt[] tasksField;
        
        private SPropertyValue[] propertiesField;
        
        private SCustomProperty[] customPropertiesField;
        
        private byte[] diagrammField;
        
        private SSearchFolderColumnsConfig columnConfigurationField;
        
        private string expirationDateField;

        public SStringGlobal name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string internalID {
            get {
                return this.internalIDField;
            }
            set {
                this.internalIDField = value;
            }
        }
        
        public SStringGlobal processName {
            get {
                return this.processNameField;
            }
            set {
                this.processNameField = value;
            }
        }
        
        public SStringGlobal description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string defaultLanguage {
            get {
                return this.defaultLanguageField;
            }
            set {
                this.defaultLanguageField = value;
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
        
        public PriorityEnum priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
        
        public int daysAfterCreation {
            get {
                return this.daysAfterCreationField;
            }
            set {
                this.daysAfterCreationField = value;
            }
        }
        
        public string importTemplateID {
            get {
                return this.importTemplateIDField;
            }
            set {
                this.importTemplateIDField = value;
            }
        }
        
        public bool assumeDocumentProperties {
            get {
                return this.assumeDocumentPropertiesField;
            }
            set {
                this.assumeDocumentPropertiesField = value;
            }
        }
        
        public bool addProcessPropertiesToDocument {
            get {
                return this.addProcessPropertiesToDocumentField;
            }
            set {
                this.addProcessPropertiesToDocumentField = value;
            }
        }
        
        public bool assignToCreatorAfterCompletion {
            get {
                return this.assignToCreatorAfterCompletionField;
            }
            set {
                this.assignToCreatorAfterCompletionField = value;
            }
        }
        
        public bool showCommentWindow {
            get {
                return this.showCommentWindowField;
            }
            set {
                this.showCommentWindowField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public STaskExt[] tasks {
            get {
                return this.tasksField;
            }
            set {
                this.tasksField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SPropertyValue[] properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SCustomProperty[] customProperties {
            get {
                return this.customPropertiesField;
            }
            set {
                this.customPropertiesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] diagramm {
            get {
                return this.diagrammField;
            }
            set {
                this.diagrammField = value;
            }
        }
        
        public SSearchFolderColumnsConfig columnConfiguration {
            get {
                return this.columnConfigurationField;
            }
            set {
                this.columnConfigurationField = value;
            }
        }
        
        public string expirationDate {
            get {
                return this.expirationDateField;
            }
            set {
                this.expirationDateField = value;
            }
        }
    }
}
