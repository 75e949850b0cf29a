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
    public class SPropertyTypeWithAttributes {
        
        private string typeIDField;
        
        private string nameField;
        
        private string pluginNameField;
        
        private string descriptionField;
        
        private bool isObsoleteField;
        
        private bool isActiveField;
        
        private bool isSearchableField;
        
        private bool isVisibleField;
        
        private bool isMultikeyField;
        
        private string categoryField;
        
        private SPropertyTypeAttribute propertyTypeAttrField;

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
        
        public string pluginName {
            get {
                return this.pluginNameField;
            }
            set {
                this.pluginNameField = value;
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
        
        public bool isObsolete {
            get {
                return this.isObsoleteField;
            }
            set {
                this.isObsoleteField = value;
            }
        }
        
        public bool isActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
        public bool isSearchable {
            get {
                return this.isSearchableField;
            }
            set {
                this.isSearchableField = value;
            }
        }
        
        public bool isVisible {
            get {
                return this.isVisibleField;
            }
            set {
                this.isVisibleField = value;
            }
        }
        
        public bool isMultikey {
            get {
                return this.isMultikeyField;
            }
            set {
                this.isMultikeyField = value;
            }
        }
        
        public string category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }
        
        public SPropertyTypeAttribute propertyTypeAttr {
            get {
                return this.propertyTypeAttrField;
            }
            set {
                this.propertyTypeAttrField = value;
            }
        }
    }
}
