using System;
using System.Xml;
using System.Xml.Serialization;

namespace JalraRex.Priterel4
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.priterel.com/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SFolderData : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string absoluteFolderPathField;

        private SDocument[] documentArrayField;

        private SFolderInfo[] folderInfoArrayField;

        private SFolderInfo[] searchFolderInfoArrayField;

        private SColumnInformation[] columnInfoArrayField;

        private SDocument[] processArrayField;

        private bool inheritFromParentField;

        private bool includeSubFoldersField;

        private string idField;

        private bool showAggregateFunctionsField;

        private bool showColumnFiltersField;

        private bool showGroupsExpandedField;

        private string titleField;

        private SStringGlobal titelGlobalField;

        private string importTemplateIDField;

        private string protectionDomainIDField;

        private SDocumentProperty[] propertiesField;

        private bool saveForAllUsersField;

        private bool canSaveAsMasterField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string absoluteFolderPath
        {
            get
            {
                return this.absoluteFolderPathField;
            }
            set
            {
                this.absoluteFolderPathField = value;
                this.RaisePropertyChanged("absoluteFolderPath");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 1)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public SDocument[] documentArray
        {
            get
            {
                return this.documentArrayField;
            }
            set
            {
                this.documentArrayField = value;
                this.RaisePropertyChanged("documentArray");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 2)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public SFolderInfo[] folderInfoArray
        {
            get
            {
                return this.folderInfoArrayField;
            }
            set
            {
                this.folderInfoArrayField = value;
                this.RaisePropertyChanged("folderInfoArray");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 3)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public SFolderInfo[] searchFolderInfoArray
        {
            get
            {
                return this.searchFolderInfoArrayField;
            }
            set
            {
                this.searchFolderInfoArrayField = value;
                this.RaisePropertyChanged("searchFolderInfoArray");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 4)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public SColumnInformation[] columnInfoArray
        {
            get
            {
                return this.columnInfoArrayField;
            }
            set
            {
                this.columnInfoArrayField = value;
                this.RaisePropertyChanged("columnInfoArray");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 5)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public SDocument[] processArray
        {
            get
            {
                return this.processArrayField;
            }
            set
            {
                this.processArrayField = value;
                this.RaisePropertyChanged("processArray");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public bool inheritFromParent
        {
            get
            {
                return this.inheritFromParentField;
            }
            set
            {
                this.inheritFromParentField = value;
                this.RaisePropertyChanged("inheritFromParent");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public bool includeSubFolders
        {
            get
            {
                return this.includeSubFoldersField;
            }
            set
            {
                this.includeSubFoldersField = value;
                this.RaisePropertyChanged("includeSubFolders");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
                this.RaisePropertyChanged("id");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public bool showAggregateFunctions
        {
            get
            {
                return this.showAggregateFunctionsField;
            }
            set
            {
                this.showAggregateFunctionsField = value;
                this.RaisePropertyChanged("showAggregateFunctions");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public bool showColumnFilters
        {
            get
            {
                return this.showColumnFiltersField;
            }
            set
            {
                this.showColumnFiltersField = value;
                this.RaisePropertyChanged("showColumnFilters");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        public bool showGroupsExpanded
        {
            get
            {
                return this.showGroupsExpandedField;
            }
            set
            {
                this.showGroupsExpandedField = value;
                this.RaisePropertyChanged("showGroupsExpanded");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 12)]
        public string title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
                this.RaisePropertyChanged("title");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 13)]
        public SStringGlobal titelGlobal
        {
            get
            {
                return this.titelGlobalField;
            }
            set
            {
                this.titelGlobalField = value;
                this.RaisePropertyChanged("titelGlobal");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 14)]
        public string importTemplateID
        {
            get
            {
                return this.importTemplateIDField;
            }
            set
            {
                this.importTemplateIDField = value;
                this.RaisePropertyChanged("importTemplateID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 15)]
        public string protectionDomainID
        {
            get
            {
                return this.protectionDomainIDField;
            }
            set
            {
                this.protectionDomainIDField = value;
                this.RaisePropertyChanged("protectionDomainID");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 16)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public SDocumentProperty[] properties
        {
            get
            {
                return this.propertiesField;
            }
            set
            {
                this.propertiesField = value;
                this.RaisePropertyChanged("properties");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 17)]
        public bool saveForAllUsers
        {
            get
            {
                return this.saveForAllUsersField;
            }
            set
            {
                this.saveForAllUsersField = value;
                this.RaisePropertyChanged("saveForAllUsers");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 18)]
        public bool canSaveAsMaster
        {
            get
            {
                return this.canSaveAsMasterField;
            }
            set
            {
                this.canSaveAsMasterField = value;
                this.RaisePropertyChanged("canSaveAsMaster");
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.priterel.com/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SFolderInfo : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string folderNameField;

        private string absoluteFolderPathField;

        private SFolderInfo[] subFoldersField;

        private bool isSearchFolderField;

        private bool isPrivateField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string folderName
        {
            get
            {
                return this.folderNameField;
            }
            set
            {
                this.folderNameField = value;
                this.RaisePropertyChanged("folderName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string absoluteFolderPath
        {
            get
            {
                return this.absoluteFolderPathField;
            }
            set
            {
                this.absoluteFolderPathField = value;
                this.RaisePropertyChanged("absoluteFolderPath");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 2)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public SFolderInfo[] subFolders
        {
            get
            {
                return this.subFoldersField;
            }
            set
            {
                this.subFoldersField = value;
                this.RaisePropertyChanged("subFolders");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public bool isSearchFolder
        {
            get
            {
                return this.isSearchFolderField;
            }
            set
            {
                this.isSearchFolderField = value;
                this.RaisePropertyChanged("isSearchFolder");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public bool isPrivate
        {
            get
            {
                return this.isPrivateField;
            }
            set
            {
                this.isPrivateField = value;
                this.RaisePropertyChanged("isPrivate");
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.priterel.com/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SFulltextSearchCondition : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string fullTextWordsField;

        private FulltextWordRelations fulltextWordRelationField;

        private bool isFulltextActivatedField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string fullTextWords
        {
            get
            {
                return this.fullTextWordsField;
            }
            set
            {
                this.fullTextWordsField = value;
                this.RaisePropertyChanged("fullTextWords");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public FulltextWordRelations fulltextWordRelation
        {
            get
            {
                return this.fulltextWordRelationField;
            }
            set
            {
                this.fulltextWordRelationField = value;
                this.RaisePropertyChanged("fulltextWordRelation");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public bool isFulltextActivated
        {
            get
            {
                return this.isFulltextActivatedField;
            }
            set
            {
                this.isFulltextActivatedField = value;
                this.RaisePropertyChanged("isFulltextActivated");
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.priterel.com/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SSearchConditionSimple : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string propertyTypeIDField;

        private string propertyTypeSimpleDescriptionField;

        private bool isEditableField;

        private bool isVisibleField;

        private SStringGlobal propertyTypeSimpleDescriptionGlobalField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string propertyTypeID
        {
            get
            {
                return this.propertyTypeIDField;
            }
            set
            {
                this.propertyTypeIDField = value;
                this.RaisePropertyChanged("propertyTypeID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string propertyTypeSimpleDescription
        {
            get
            {
                return this.propertyTypeSimpleDescriptionField;
            }
            set
            {
                this.propertyTypeSimpleDescriptionField = value;
                this.RaisePropertyChanged("propertyTypeSimpleDescription");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public bool isEditable
        {
            get
            {
                return this.isEditableField;
            }
            set
            {
                this.isEditableField = value;
                this.RaisePropertyChanged("isEditable");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public bool isVisible
        {
            get
            {
                return this.isVisibleField;
            }
            set
            {
                this.isVisibleField = value;
                this.RaisePropertyChanged("isVisible");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public SStringGlobal propertyTypeSimpleDescriptionGlobal
        {
            get
            {
                return this.propertyTypeSimpleDescriptionGlobalField;
            }
            set
            {
                this.propertyTypeSimpleDescriptionGlobalField = value;
                this.RaisePropertyChanged("propertyTypeSimpleDescriptionGlobal");
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.priterel.com/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SSearchCondition : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string propertyTypeNameField;

        private string propertyTypeIDField;

        private string propertyTypePluginNameField;

        private string operationField;

        private string[] propertyValueArrayField;

        private string placeholderField;

        private Relations relationField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string propertyTypeName
        {
            get
            {
                return this.propertyTypeNameField;
            }
            set
            {
                this.propertyTypeNameField = value;
                this.RaisePropertyChanged("propertyTypeName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string propertyTypeID
        {
            get
            {
                return this.propertyTypeIDField;
            }
            set
            {
                this.propertyTypeIDField = value;
                this.RaisePropertyChanged("propertyTypeID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string PropertyTypePluginName
        {
            get
            {
                return this.propertyTypePluginNameField;
            }
            set
            {
                this.propertyTypePluginNameField = value;
                this.RaisePropertyChanged("PropertyTypePluginName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string operation
        {
            get
            {
                return this.operationField;
            }
            set
            {
                this.operationField = value;
                this.RaisePropertyChanged("operation");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 4)]
        public string[] propertyValueArray
        {
            get
            {
                return this.propertyValueArrayField;
            }
            set
            {
                this.propertyValueArrayField = value;
                this.RaisePropertyChanged("propertyValueArray");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public string placeholder
        {
            get
            {
                return this.placeholderField;
            }
            set
            {
                this.placeholderField = value;
                this.RaisePropertyChanged("placeholder");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public Relations relation
        {
            get
            {
                return this.relationField;
            }
            set
            {
                this.relationField = value;
                this.RaisePropertyChanged("relation");
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.priterel.com/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SSearchFolderData : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string titleField;

        private SStringGlobal titelGlobalField;

        private string idField;

        private string commentField;

        private SColumnInformation[] columnInfoArrayField;

        private SSearchCondition[] searchConditionsArrayField;

        private SSearchConditionSimple[] searchConditionsSimpleArrayField;

        private SInfoStore[] infoStoreArrayField;

        private SFulltextSearchCondition fulltextSearchCondField;

        private int pageSizeField;

        private string absoluteSearchFolderPathField;

        private bool isSimpleSearchField;

        private bool inheritFromParentField;

        private bool useWebDataProviderField;

        private SStringGlobal commentGlobalField;

        private bool useWildCardField;

        private bool saveSortField;

        private bool saveForAllUsersField;

        private bool canSaveAsMasterField;

        private bool showInfoStoresField;

        private string protectionDomainIDField;

        private bool showAggregateFunctionsField;

        private bool showColumnFiltersField;

        private bool showGroupsExpandedField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
                this.RaisePropertyChanged("title");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public SStringGlobal titelGlobal
        {
            get
            {
                return this.titelGlobalField;
            }
            set
            {
                this.titelGlobalField = value;
                this.RaisePropertyChanged("titelGlobal");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
                this.RaisePropertyChanged("id");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string comment
        {
            get
            {
                return this.commentField;
            }
            set
            {
                this.commentField = value;
                this.RaisePropertyChanged("comment");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 4)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public SColumnInformation[] columnInfoArray
        {
            get
            {
                return this.columnInfoArrayField;
            }
            set
            {
                this.columnInfoArrayField = value;
                this.RaisePropertyChanged("columnInfoArray");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 5)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public SSearchCondition[] searchConditionsArray
        {
            get
            {
                return this.searchConditionsArrayField;
            }
            set
            {
                this.searchConditionsArrayField = value;
                this.RaisePropertyChanged("searchConditionsArray");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 6)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public SSearchConditionSimple[] searchConditionsSimpleArray
        {
            get
            {
                return this.searchConditionsSimpleArrayField;
            }
            set
            {
                this.searchConditionsSimpleArrayField = value;
                this.RaisePropertyChanged("searchConditionsSimpleArray");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 7)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public SInfoStore[] infoStoreArray
        {
            get
            {
                return this.infoStoreArrayField;
            }
            set
            {
                this.infoStoreArrayField = value;
                this.RaisePropertyChanged("infoStoreArray");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public SFulltextSearchCondition fulltextSearchCond
        {
            get
            {
                return this.fulltextSearchCondField;
            }
            set
            {
                this.fulltextSearchCondField = value;
                this.RaisePropertyChanged("fulltextSearchCond");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public int pageSize
        {
            get
            {
                return this.pageSizeField;
            }
            set
            {
                this.pageSizeField = value;
                this.RaisePropertyChanged("pageSize");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public string absoluteSearchFolderPath
        {
            get
            {
                return this.absoluteSearchFolderPathField;
            }
            set
            {
                this.absoluteSearchFolderPathField = value;
                this.RaisePropertyChanged("absoluteSearchFolderPath");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        public bool isSimpleSearch
        {
            get
            {
                return this.isSimpleSearchField;
            }
            set
            {
                this.isSimpleSearchField = value;
                this.RaisePropertyChanged("isSimpleSearch");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 12)]
        public bool inheritFromParent
        {
            get
            {
                return this.inheritFromParentField;
            }
            set
            {
                this.inheritFromParentField = value;
                this.RaisePropertyChanged("inheritFromParent");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 13)]
        public bool useWebDataProvider
        {
            get
            {
                return this.useWebDataProviderField;
            }
            set
            {
                this.useWebDataProviderField = value;
                this.RaisePropertyChanged("useWebDataProvider");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 14)]
        public SStringGlobal commentGlobal
        {
            get
            {
                return this.commentGlobalField;
            }
            set
            {
                this.commentGlobalField = value;
                this.RaisePropertyChanged("commentGlobal");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 15)]
        public bool useWildCard
        {
            get
            {
                return this.useWildCardField;
            }
            set
            {
                this.useWildCardField = value;
                this.RaisePropertyChanged("useWildCard");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 16)]
        public bool saveSort
        {
            get
            {
                return this.saveSortField;
            }
            set
            {
                this.saveSortField = value;
                this.RaisePropertyChanged("saveSort");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 17)]
        public bool saveForAllUsers
        {
            get
            {
                return this.saveForAllUsersField;
            }
            set
            {
                this.saveForAllUsersField = value;
                this.RaisePropertyChanged("saveForAllUsers");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 18)]
        public bool canSaveAsMaster
        {
            get
            {
                return this.canSaveAsMasterField;
            }
            set
            {
                this.canSaveAsMasterField = value;
                this.RaisePropertyChanged("canSaveAsMaster");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 19)]
        public bool showInfoStores
        {
            get
            {
                return this.showInfoStoresField;
            }
            set
            {
                this.showInfoStoresField = value;
                this.RaisePropertyChanged("showInfoStores");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 20)]
        public string protectionDomainID
        {
            get
            {
                return this.protectionDomainIDField;
            }
            set
            {
                this.protectionDomainIDField = value;
                this.RaisePropertyChanged("protectionDomainID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 21)]
        public bool showAggregateFunctions
        {
            get
            {
                return this.showAggregateFunctionsField;
            }
            set
            {
                this.showAggregateFunctionsField = value;
                this.RaisePropertyChanged("showAggregateFunctions");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 22)]
        public bool showColumnFilters
        {
            get
            {
                return this.showColumnFiltersField;
            }
            set
            {
                this.showColumnFiltersField = value;
                this.RaisePropertyChanged("showColumnFilters");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 23)]
        public bool showGroupsExpanded
        {
            get
            {
                return this.showGroupsExpandedField;
            }
            set
            {
                this.showGroupsExpandedField = value;
                this.RaisePropertyChanged("showGroupsExpanded");
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.priterel.com/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SSignatureCheck : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string signatureIDField;

        private bool isValidField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string signatureID
        {
            get
            {
                return this.signatureIDField;
            }
            set
            {
                this.signatureIDField = value;
                this.RaisePropertyChanged("signatureID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public bool isValid
        {
            get
            {
                return this.isValidField;
            }
            set
            {
                this.isValidField = value;
                this.RaisePropertyChanged("isValid");
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.priterel.com/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SSubscription : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string userGuidField;

        private string userDisplayNameField;

        private SubscriptionTypesEnum subscriptionTypesField;

        private string subscriptionTypesHumanReadableNameField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string userGuid
        {
            get
            {
                return this.userGuidField;
            }
            set
            {
                this.userGuidField = value;
                this.RaisePropertyChanged("userGuid");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string userDisplayName
        {
            get
            {
                return this.userDisplayNameField;
            }
            set
            {
                this.userDisplayNameField = value;
                this.RaisePropertyChanged("userDisplayName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public SubscriptionTypesEnum subscriptionTypes
        {
            get
            {
                return this.subscriptionTypesField;
            }
            set
            {
                this.subscriptionTypesField = value;
                this.RaisePropertyChanged("subscriptionTypes");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string subscriptionTypesHumanReadableName
        {
            get
            {
                return this.subscriptionTypesHumanReadableNameField;
            }
            set
            {
                this.subscriptionTypesHumanReadableNameField = value;
                this.RaisePropertyChanged("subscriptionTypesHumanReadableName");
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.priterel.com/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SDocumentHistoryLog : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string versionIDField;

        private string dateField;

        private string userField;

        private string nameField;

        private string versionField;

        private ModificationTypesEnum[] modificationTypesField;

        private string modificationTypesHumanReadableNameField;

        private string modificationCountField;

        private bool hasSignatureField;

        private string commentField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string versionID
        {
            get
            {
                return this.versionIDField;
            }
            set
            {
                this.versionIDField = value;
                this.RaisePropertyChanged("versionID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateField = value;
                this.RaisePropertyChanged("date");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string user
        {
            get
            {
                return this.userField;
            }
            set
            {
                this.userField = value;
                this.RaisePropertyChanged("user");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
                this.RaisePropertyChanged("name");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
                this.RaisePropertyChanged("version");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 5)]
        public ModificationTypesEnum[] modificationTypes
        {
            get
            {
                return this.modificationTypesField;
            }
            set
            {
                this.modificationTypesField = value;
                this.RaisePropertyChanged("modificationTypes");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public string modificationTypesHumanReadableName
        {
            get
            {
                return this.modificationTypesHumanReadableNameField;
            }
            set
            {
                this.modificationTypesHumanReadableNameField = value;
                this.RaisePropertyChanged("modificationTypesHumanReadableName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public string modificationCount
        {
            get
            {
                return this.modificationCountField;
            }
            set
            {
                this.modificationCountField = value;
                this.RaisePropertyChanged("modificationCount");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public bool hasSignature
        {
            get
            {
                return this.hasSignatureField;
            }
            set
            {
                this.hasSignatureField = value;
                this.RaisePropertyChanged("hasSignature");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public string comment
        {
            get
            {
                return this.commentField;
            }
            set
            {
                this.commentField = value;
                this.RaisePropertyChanged("comment");
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
