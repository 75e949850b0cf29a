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
    public class SDocumentPropertyUpdate {
        
        private string propertyTypeNameField;
        
        private string propertyTypeIDField;
        
        private string[] propertyValuesField;
        
        private string categoryField;
        
        private SPropertyBarcode barcodeField;
        
        private UpdateActions updateActionField;
        
        private bool executeAutoActionsField;
        
        public string propertyTypeName {
            get {
                return this.propertyTypeNameField;
            }
            set {
                this.propertyTypeNameField = value;
            }
        }
        
        public string propertyTypeID {
            get {
                return this.propertyTypeIDField;
            }
            set {
                this.propertyTypeIDField = value;
            }
        }
        
        public string[] propertyValues {
            get {
                return this.propertyValuesField;
            }
            set {
                this.propertyValuesField = value;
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
        
        public SPropertyBarcode barcode {
            get {
                return this.barcodeField;
            }
            set {
                this.barcodeField = value;
            }
        }
        
        public UpdateActions updateAction {
            get {
                return this.updateActionField;
            }
            set {
                this.updateActionField = value;
            }
        }
        
        public bool executeAutoActions {
            get {
                return this.executeAutoActionsField;
            }
            set {
                this.executeAutoActionsField = value;
            }
        }
    }
}
