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
    public class SSignature {
        
        private string signatureFileNameField;
        
        private byte[] signatureFileField;
        
        private string cryptoClassNameField;
        
        private string certIDField;
        
        private bool isTimeStampField;
        
        private string hashAlgField;
        
        private byte[] reportFileField;
        
        private string reportFileNameField;
        
        public string signatureFileName {
            get {
                return this.signatureFileNameField;
            }
            set {
                this.signatureFileNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] signatureFile {
            get {
                return this.signatureFileField;
            }
            set {
                this.signatureFileField = value;
            }
        }
        
        public string cryptoClassName {
            get {
                return this.cryptoClassNameField;
            }
            set {
                this.cryptoClassNameField = value;
            }
        }
        
        public string certID {
            get {
                return this.certIDField;
            }
            set {
                this.certIDField = value;
            }
        }
        
        public bool isTimeStamp {
            get {
                return this.isTimeStampField;
            }
            set {
                this.isTimeStampField = value;
            }
        }
        
        public string hashAlg {
            get {
                return this.hashAlgField;
            }
            set {
                this.hashAlgField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] reportFile {
            get {
                return this.reportFileField;
            }
            set {
                this.reportFileField = value;
            }
        }
        
        public string reportFileName {
            get {
                return this.reportFileNameField;
            }
            set {
                this.reportFileNameField = value;
            }
        }
    }
}
