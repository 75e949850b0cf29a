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
    public class SSignatureProfile {
        
        private string signatureProfileNameField;
        
        private string signatureProfileIDField;
        
        private bool isClientSigningField;
        
        public string signatureProfileName {
            get {
                return this.signatureProfileNameField;
            }
            set {
                this.signatureProfileNameField = value;
            }
        }
        
        public string signatureProfileID {
            get {
                return this.signatureProfileIDField;
            }
            set {
                this.signatureProfileIDField = value;
            }
        }
        
        public bool isClientSigning {
            get {
                return this.isClientSigningField;
            }
            set {
                this.isClientSigningField = value;
            }
        }
    }
}
