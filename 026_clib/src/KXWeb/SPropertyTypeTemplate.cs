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
    public class SPropertyTypeTemplate {
        
        private string nameField;
        
        private string propertyTypeTemplateIDField;
        
        private SPropertyTypeWithAttributes[] propertyTypeWithAttrField;
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string propertyTypeTemplateID {
            get {
                return this.propertyTypeTemplateIDField;
            }
            set {
                this.propertyTypeTemplateIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SPropertyTypeWithAttributes[] propertyTypeWithAttr {
            get {
                return this.propertyTypeWithAttrField;
            }
            set {
                this.propertyTypeWithAttrField = value;
            }
        }
    }
}
