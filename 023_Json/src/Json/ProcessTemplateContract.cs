/*
 * Defines a process template: names and description, protection domain, priority string,
 * properties and custom properties, flags for comments and document data exchange, a diagram, a
 * column setup, and the task templates, conditions and web services that make up its flow.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class ProcessTemplateContract{
        public string Id;
        public StringGlobalContract Name;
        public StringGlobalContract ProcessName;
        public StringGlobalContract Description;
        public string ProtectionDomainId;
        public string PriorityEnum;
        /// <summary>
        /// The due date offset is an int count of days.
        /// </summary>
        public int DueDateDays;
        public string ImportTemplateId;
        public PropertyContract[] Properties;
        public CustomPropertyContract[] CustomProperties;
        public bool ShowCommentWindow;
        public bool AssignToCreatorAfterCompletion;
        public bool AddProcessPropertiesToDocument;
        public bool AssumeDocumentProperties;
        /// <summary>
        /// Raw diagram bytes, held beside the structured DiagramData field.
        /// </summary>
        public byte[] Diagramm;
        public ColumnConfigurationContract ColumnConfiguration;
        public TaskTemplateWebServiceContract[] TaskTemplateWebServices;
        public TaskTemplateContract[] TaskTemplates;
        public TaskTemplateConditionContract[] TaskTemplateConditions;
        /// <summary>
        /// Id of the task template the process starts with.
        /// </summary>
        public string StartTaskTemplateId;
        public DiagramDataContract DiagramData;
    }
}
