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
    public class STaskExt {
        
        private string taskTypeField;
        
        private SStringGlobal nameField;
        
        private bool closeProcessAfterCompletionField;
        
        private string internalIDField;
        
        private SStringGlobal descriptionField;
        
        private string trueSuccessorIDField;
        
        private string falseSuccessorIDField;
        
        private int finalDaysField;
        
        private string[] taskUserIDsField;
        
        private string[] taskGroupIDsField;
        
        private string[] escalationUserIDsField;
        
        private string[] escalationGroupIDsField;
        
        private SApplicationLink[] applicationLinksField;
        
        private bool completionByAllNecessaryField;
        
        private bool showCommentWindowField;
        
        private bool allowToChangeUsersAndGroupsField;
        
        private bool selectionOnlyFromSelecteUsersField;
        
        private string mailDeliveryModeField;
        
        private string webServiceUrlField;
        
        private SCondition[] conditionsField;
        
        private string[] deactivatedTabsField;
        
        private string[] winFormsPluginClassesField;
        
        private string[] silverlightPluginClassesField;

        public string taskType {
            get {
                return this.taskTypeField;
            }
            set {
                this.taskTypeField = value;
            }
        }
        
        public SStringGlobal name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public bool closeProcessAfterCompletion {
            get {
                return this.closeProcessAfterCompletionField;
            }
            set {
                this.closeProcessAfterCompletionField = value;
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
        
        public SStringGlobal description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string trueSuccessorID {
            get {
                return this.trueSuccessorIDField;
            }
            set {
                this.trueSuccessorIDField = value;
            }
        }
        
        public string falseSuccessorID {
            get {
                return this.falseSuccessorIDField;
            }
            set {
                this.falseSuccessorIDField = value;
            }
        }
        
        public int finalDays {
            get {
                return this.finalDaysField;
            }
            set {
                this.finalDaysField = value;
            }
        }
        
        public string[] taskUserIDs {
            get {
                return this.taskUserIDsField;
            }
            set {
                this.taskUserIDsField = value;
            }
        }
        
        public string[] taskGroupIDs {
            get {
                return this.taskGroupIDsField;
            }
            set {
                this.taskGroupIDsField = value;
            }
        }
        
        public string[] escalationUserIDs {
            get {
                return this.escalationUserIDsField;
            }
            set {
                this.escalationUserIDsField = value;
            }
        }
        
        public string[] escalationGroupIDs {
            get {
                return this.escalationGroupIDsField;
            }
            set {
                this.escalationGroupIDsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SApplicationLink[] applicationLinks {
            get {
                return this.applicationLinksField;
            }
            set {
                this.applicationLinksField = value;
            }
        }
        
        public bool completionByAllNecessary {
            get {
                return this.completionByAllNecessaryField;
            }
            set {
                this.completionByAllNecessaryField = value;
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
        
        public bool allowToChangeUsersAndGroups {
            get {
                return this.allowToChangeUsersAndGroupsField;
            }
            set {
                this.allowToChangeUsersAndGroupsField = value;
            }
        }
        
        public bool selectionOnlyFromSelecteUsers {
            get {
                return this.selectionOnlyFromSelecteUsersField;
            }
            set {
                this.selectionOnlyFromSelecteUsersField = value;
            }
        }
        
        public string mailDeliveryMode {
            get {
                return this.mailDeliveryModeField;
            }
            set {
                this.mailDeliveryModeField = value;
            }
        }
        
        public string webServiceUrl {
            get {
                return this.webServiceUrlField;
            }
            set {
                this.webServiceUrlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SCondition[] conditions {
            get {
                return this.conditionsField;
            }
            set {
                this.conditionsField = value;
            }
        }
        
        public string[] deactivatedTabs {
            get {
                return this.deactivatedTabsField;
            }
            set {
                this.deactivatedTabsField = value;
            }
        }
        
        public string[] winFormsPluginClasses {
            get {
                return this.winFormsPluginClassesField;
            }
            set {
                this.winFormsPluginClassesField = value;
            }
        }
        
        public string[] silverlightPluginClasses {
            get {
                return this.silverlightPluginClassesField;
            }
            set {
                this.silverlightPluginClassesField = value;
            }
        }
    }
}
