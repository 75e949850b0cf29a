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
    public class SProcessSettings {
        
        private string processSearchFoldersPathField;
        
        public string processSearchFoldersPath {
            get {
                return this.processSearchFoldersPathField;
            }
            set {
                this.processSearchFoldersPathField = value;
            }
        }
    }
}
