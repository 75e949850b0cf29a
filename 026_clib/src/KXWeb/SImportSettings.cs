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
    public class SImportSettings {
        
        private bool isImportTemplateRequiredField;
        
        private bool showImportOptionsDialogField;
        
        private ChangeImportTemplateOptionsEnum defaultChangeImportTemplateOptionField;
        
        public bool IsImportTemplateRequired {
            get {
                return this.isImportTemplateRequiredField;
            }
            set {
                this.isImportTemplateRequiredField = value;
            }
        }
        
        public bool ShowImportOptionsDialog {
            get {
                return this.showImportOptionsDialogField;
            }
            set {
                this.showImportOptionsDialogField = value;
            }
        }
        
        public ChangeImportTemplateOptionsEnum DefaultChangeImportTemplateOption {
            get {
                return this.defaultChangeImportTemplateOptionField;
            }
            set {
                this.defaultChangeImportTemplateOptionField = value;
            }
        }
    }
}
