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
    public class SSearchFolderColumnsConfig {
        
        private bool inheritFromParentField;
        
        private bool saveSortField;
        
        private bool saveForAllUsersField;
        
        private SColumnInformation[] columnsField;

        public bool inheritFromParent {
            get {
                return this.inheritFromParentField;
            }
            set {
                this.inheritFromParentField = value;
            }
        }
        
        public bool saveSort {
            get {
                return this.saveSortField;
            }
            set {
                this.saveSortField = value;
            }
        }
        
        public bool saveForAllUsers {
            get {
                return this.saveForAllUsersField;
            }
            set {
                this.saveForAllUsersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SColumnInformation[] columns {
            get {
                return this.columnsField;
            }
            set {
                this.columnsField = value;
            }
        }
    }
}
