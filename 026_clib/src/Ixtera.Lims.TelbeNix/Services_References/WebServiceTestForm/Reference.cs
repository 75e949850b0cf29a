namespace WebServiceTestForm.KXWebService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.priterel.com/")]
    public partial class SDocument {
        
        private string nameField;
        
        private string documentIDField;
        
        private string versionIDField;
        
        private string exportPathField;
        
        private CheckOutStateEnum docCheckOutStateField;
        
        private string fileNameField;
        
        private bool hasSignatureField;
        
        private bool isProcessField;
        
        private PriorityEnum processPriorityField;
        
        private StatusEnum processStatusField;
        
        private string processEndDateField;
        
        private string storeIDField;
        
        private string originalFileNameField;
        
        private string protectionDomainField;
        
        private SDocumentProperty[] documentPropertiesField;

        private bool hasDocumentLinksField;
        
        private string lastImportTemplateIDField;
        
        private string processTemplateIDField;
        
        private bool hasReleasesField;
        
        private bool hasBlogField;
        
        private bool hasAnnotationField;

        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public string documentID {
            get {
                return this.documentIDField;
            }
            set {
                this.documentIDField = value;
            }
        }

        /// <remarks/>
        public string versionID {
            get {
                return this.versionIDField;
            }
            set {
                this.versionIDField = value;
            }
        }

        /// <remarks/>
        public string exportPath {
            get {
                return this.exportPathField;
            }
            set {
                this.exportPathField = value;
            }
        }

        /// <remarks/>
        public CheckOutStateEnum docCheckOutState {
            get {
                return this.docCheckOutStateField;
            }
            set {
                this.docCheckOutStateField = value;
            }
        }

        /// <remarks/>
        public string fileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }

        /// <remarks/>
        public bool hasSignature {
            get {
                return this.hasSignatureField;
            }
            set {
                this.hasSignatureField = value;
            }
        }

        /// <remarks/>
        public bool isProcess {
            get {
                return this.isProcessField;
            }
            set {
                this.isProcessField = value;
            }
        }

        /// <remarks/>
        public PriorityEnum processPriority {
            get {
                return this.processPriorityField;
            }
            set {
                this.processPriorityField = value;
            }
        }

        /// <remarks/>
        public StatusEnum processStatus {
            get {
                return this.processStatusField;
            }
            set {
                this.processStatusField = value;
            }
        }

        /// <remarks/>
        public string processEndDate {
            get {
                return this.processEndDateField;
            }
            set {
                this.processEndDateField = value;
            }
        }

        /// <remarks/>
        public string storeID {
            get {
                return this.storeIDField;
            }
            set {
                this.storeIDField = value;
            }
        }

        /// <remarks/>
        public string originalFileName {
            get {
                return this.originalFileNameField;
            }
            set {
                this.originalFileNameField = value;
            }
        }

        /// <remarks/>
        public string protectionDomain {
            get {
                return this.protectionDomainField;
            }
            set {
                this.protectionDomainField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SDocumentProperty[] documentProperties {
            get {
                return this.documentPropertiesField;
            }
            set {
                this.documentPropertiesField = value;
            }
        }

        /// <remarks/>
        public bool HasDocumentLinks {
            get {
                return this.hasDocumentLinksField;
            }
            set {
                this.hasDocumentLinksField = value;
            }
        }

        /// <remarks/>
        public string lastImportTemplateID {
            get {
                return this.lastImportTemplateIDField;
            }
            set {
                this.lastImportTemplateIDField = value;
            }
        }

        /// <remarks/>
        public string processTemplateID {
            get {
                return this.processTemplateIDField;
            }
            set {
                this.processTemplateIDField = value;
            }
        }

        /// <remarks/>
        public bool hasReleases {
            get {
                return this.hasReleasesField;
            }
            set {
                this.hasReleasesField = value;
            }
        }

        /// <remarks/>
        public bool hasBlog {
            get {
                return this.hasBlogField;
            }
            set {
                this.hasBlogField = value;
            }
        }

        /// <remarks/>
        public bool hasAnnotation {
            get {
                return this.hasAnnotationField;
            }
            set {
                this.hasAnnotationField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.priterel.com/")]
    public partial class SDocumentProperty {
        
        private string nameField;
        
        private string[] propertyValuesField;
        
        private string typeIDField;

        private SPropertyBarcode barcodeField;

        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public string[] propertyValues {
            get {
                return this.propertyValuesField;
            }
            set {
                this.propertyValuesField = value;
            }
        }

        /// <remarks/>
        public string typeID {
            get {
                return this.typeIDField;
            }
            set {
                this.typeIDField = value;
            }
        }

        /// <remarks/>
        public SPropertyBarcode barcode {
            get {
                return this.barcodeField;
            }
            set {
                this.barcodeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.priterel.com/")]
    public partial class SPropertyBarcode {
        
        private int cutFromField;
        
        private int cutToField;

        private string searchCriterionField;

        /// <remarks/>
        public int cutFrom {
            get {
                return this.cutFromField;
            }
            set {
                this.cutFromField = value;
            }
        }

        /// <remarks/>
        public int cutTo {
            get {
                return this.cutToField;
            }
            set {
                this.cutToField = value;
            }
        }

        /// <remarks/>
        public string searchCriterion {
            get {
                return this.searchCriterionField;
            }
            set {
                this.searchCriterionField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.priterel.com/")]
    public partial class SProfile {
        
        private string profileNameField;
        
        private string inputExtensionField;
        
        private string outputExtensionField;

        private bool isSinglePagePossibleField;

        /// <remarks/>
        public string profileName {
            get {
                return this.profileNameField;
            }
            set {
                this.profileNameField = value;
            }
        }

        /// <remarks/>
        public string inputExtension {
            get {
                return this.inputExtensionField;
            }
            set {
                this.inputExtensionField = value;
            }
        }

        /// <remarks/>
        public string outputExtension {
            get {
                return this.outputExtensionField;
            }
            set {
                this.outputExtensionField = value;
            }
        }

        /// <remarks/>
        public bool isSinglePagePossible {
            get {
                return this.isSinglePagePossibleField;
            }
            set {
                this.isSinglePagePossibleField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.priterel.com/")]
    public partial class SAnnotationSpecifier {
        
        private bool areasField;
        
        private bool coveringAreasField;
        
        private bool stickyNotesField;
        
        private bool stampsField;
        
        private bool textsField;

        private bool overlaysField;

        /// <remarks/>
        public bool Areas {
            get {
                return this.areasField;
            }
            set {
                this.areasField = value;
            }
        }

        /// <remarks/>
        public bool CoveringAreas {
            get {
                return this.coveringAreasField;
            }
            set {
                this.coveringAreasField = value;
            }
        }

        /// <remarks/>
        public bool StickyNotes {
            get {
                return this.stickyNotesField;
            }
            set {
                this.stickyNotesField = value;
            }
        }

        /// <remarks/>
        public bool Stamps {
            get {
                return this.stampsField;
            }
            set {
                this.stampsField = value;
            }
        }

        /// <remarks/>
        public bool Texts {
            get {
                return this.textsField;
            }
            set {
                this.textsField = value;
            }
        }

        /// <remarks/>
        public bool Overlays {
            get {
                return this.overlaysField;
            }
            set {
                this.overlaysField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.priterel.com/")]
    public partial class SFulltextSearchCondition {
        
        private string fullTextWordsField;
        
        private FulltextWordRelations fulltextWordRelationField;

        private bool isFulltextActivatedField;

        /// <remarks/>
        public string fullTextWords {
            get {
                return this.fullTextWordsField;
            }
            set {
                this.fullTextWordsField = value;
            }
        }

        /// <remarks/>
        public FulltextWordRelations fulltextWordRelation {
            get {
                return this.fulltextWordRelationField;
            }
            set {
                this.fulltextWordRelationField = value;
            }
        }

        /// <remarks/>
        public bool isFulltextActivated {
            get {
                return this.isFulltextActivatedField;
            }
            set {
                this.isFulltextActivatedField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.priterel.com/")]
    public partial class SSearchConditionSimple {
        
        private string propertyTypeIDField;
        
        private string propertyTypeSimpleDescriptionField;
        
        private bool isEditableField;

        private bool isVisibleField;

        /// <remarks/>
        public string propertyTypeID {
            get {
                return this.propertyTypeIDField;
            }
            set {
                this.propertyTypeIDField = value;
            }
        }

        /// <remarks/>
        public string propertyTypeSimpleDescription {
            get {
                return this.propertyTypeSimpleDescriptionField;
            }
            set {
                this.propertyTypeSimpleDescriptionField = value;
            }
        }

        /// <remarks/>
        public bool isEditable {
            get {
                return this.isEditableField;
            }
            set {
                this.isEditableField = value;
            }
        }

        /// <remarks/>
        public bool isVisible {
            get {
                return this.isVisibleField;
            }
            set {
                this.isVisibleField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.priterel.com/")]
    public partial class SSearchFolderData {
        
        private string titleField;
        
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

        private bool useWildCardField;

        /// <remarks/>
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }

        /// <remarks/>
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        /// <remarks/>
        public string comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SColumnInformation[] columnInfoArray {
            get {
                return this.columnInfoArrayField;
            }
            set {
                this.columnInfoArrayField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SSearchCondition[] searchConditionsArray {
            get {
                return this.searchConditionsArrayField;
            }
            set {
                this.searchConditionsArrayField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SSearchConditionSimple[] searchConditionsSimpleArray {
            get {
                return this.searchConditionsSimpleArrayField;
            }
            set {
                this.searchConditionsSimpleArrayField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SInfoStore[] infoStoreArray {
            get {
                return this.infoStoreArrayField;
            }
            set {
                this.infoStoreArrayField = value;
            }
        }

        /// <remarks/>
        public SFulltextSearchCondition fulltextSearchCond {
            get {
                return this.fulltextSearchCondField;
            }
            set {
                this.fulltextSearchCondField = value;
            }
        }

        /// <remarks/>
        public int pageSize {
            get {
                return this.pageSizeField;
            }
            set {
                this.pageSizeField = value;
            }
        }

        /// <remarks/>
        public string absoluteSearchFolderPath {
            get {
                return this.absoluteSearchFolderPathField;
            }
            set {
                this.absoluteSearchFolderPathField = value;
            }
        }

        /// <remarks/>
        public bool isSimpleSearch {
            get {
                return this.isSimpleSearchField;
            }
            set {
                this.isSimpleSearchField = value;
            }
        }

        /// <remarks/>
        public bool inheritFromParent {
            get {
                return this.inheritFromParentField;
            }
            set {
                this.inheritFromParentField = value;
            }
        }

        /// <remarks/>
        public bool useWebDataProvider {
            get {
                return this.useWebDataProviderField;
            }
            set {
                this.useWebDataProviderField = value;
            }
        }

        /// <remarks/>
        public bool useWildCard {
            get {
                return this.useWildCardField;
            }
            set {
                this.useWildCardField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.priterel.com/")]
    public partial class SColumnInformation {
        
        private string nameField;
        
        private string pluginnameField;
        
        private string typeIDField;
        
        private bool isGroupedField;
        
        private ColumnAlignEnum columnAlignField;
        
        private bool isSortedField;
        
        private int columnWidthField;

        private SortOrderEnum sortOrderField;

        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public string pluginname {
            get {
                return this.pluginnameField;
            }
            set {
                this.pluginnameField = value;
            }
        }

        /// <remarks/>
        public string typeID {
            get {
                return this.typeIDField;
            }
            set {
                this.typeIDField = value;
            }
        }

        /// <remarks/>
        public bool isGrouped {
            get {
                return this.isGroupedField;
            }
            set {
                this.isGroupedField = value;
            }
        }

        /// <remarks/>
        public ColumnAlignEnum columnAlign {
            get {
                return this.columnAlignField;
            }
            set {
                this.columnAlignField = value;
            }
        }

        /// <remarks/>
        public bool isSorted {
            get {
                return this.isSortedField;
            }
            set {
                this.isSortedField = value;
            }
        }

        /// <remarks/>
        public int columnWidth {
            get {
                return this.columnWidthField;
            }
            set {
                this.columnWidthField = value;
            }
        }

        /// <remarks/>
        public SortOrderEnum sortOrder {
            get {
                return this.sortOrderField;
            }
            set {
                this.sortOrderField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.priterel.com/")]
    public partial class SSearchCondition {
        
        private string propertyTypeNameField;
        
        private string propertyTypeIDField;
        
        private string propertyTypePluginNameField;
        
        private string operationField;
        
        private string[] propertyValueArrayField;

        private Relations relationField;

        /// <remarks/>
        public string propertyTypeName {
            get {
                return this.propertyTypeNameField;
            }
            set {
                this.propertyTypeNameField = value;
            }
        }

        /// <remarks/>
        public string propertyTypeID {
            get {
                return this.propertyTypeIDField;
            }
            set {
                this.propertyTypeIDField = value;
            }
        }

        /// <remarks/>
        public string PropertyTypePluginName {
            get {
                return this.propertyTypePluginNameField;
            }
            set {
                this.propertyTypePluginNameField = value;
            }
        }

        /// <remarks/>
        public string operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
            }
        }

        /// <remarks/>
        public string[] propertyValueArray {
            get {
                return this.propertyValueArrayField;
            }
            set {
                this.propertyValueArrayField = value;
            }
        }

        /// <remarks/>
        public Relations relation {
            get {
                return this.relationField;
            }
            set {
                this.relationField = value;
            }
        }
    }
}
