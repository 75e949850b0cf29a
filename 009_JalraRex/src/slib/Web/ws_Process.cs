/*
 * Defines the message types that carry process, task, comment, start-result and database-parameter
 * data to and from a remote service. Each type is mapped to XML by the data contract serializer
 * under the contract name and namespace given in its attribute. Every class keeps its values in
 * private fields behind properties. A setter compares the new value with the stored one and, only
 * when they differ, stores it and then raises PropertyChanged through the class's own helper. The
 * types nest: a start result holds a process, a process holds its current task, completed tasks
 * and comments, and a task holds its own comments. No class here parses, validates or converts a
 * value, so dates and enum-like values stay plain strings.
 */
namespace JalraRex.Priterel5 {



    /// <summary>
    /// The Name and Namespace in the DataContract attribute decide the XML element names, not the
    /// CLR class name or namespace. Renaming the class therefore leaves the wire format unchanged,
    /// while editing either attribute value stops messages from matching the service. Serializable
    /// also lets the runtime's binary formatters handle instances, and DebuggerStepThrough makes
    /// the debugger step over these accessors.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ProcessContract", Namespace="http://www.priterel.com/InfoShare")]
    [global::System.SerializableAttribute()]
    public class ProcessContract : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Holds any received element that matches no member of this contract, so it is written
        /// back out when the same object is serialized again. NonSerialized keeps it out of binary
        /// formatting, which has no use for it.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] AccessRightsEnumListField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CheckOutStateEnumField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CheckOutUserIdField;
        
        /// <summary>
        /// Comments at process level are a separate array from the Comments on each TaskContract.
        /// Nothing here copies or merges entries between the two.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private CommentContract[] CommentsField;
        
        /// <summary>
        /// All dates in this class are raw strings. No format is checked, so whatever text the
        /// service sends or a caller assigns passes through unchanged, including an empty string.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CompletedDateField;
        
        /// <summary>
        /// Holds TaskContract objects by reference in an array. It is unrelated to CurrentTask, and
        /// the class does not keep a task from appearing in both.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private TaskContract[] CompletedTasksField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedDateField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private TaskContract CurrentTaskField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private CustomPropertyContract[] CustomPropertiesField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] DocumentIdsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DueDateField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private StringGlobalContract NameField;
        
        /// <summary>
        /// Carries binary content inside the message. As a byte array it is written as base64 text,
        /// so in the XML it takes about four thirds of its raw length; 300 bytes become 400
        /// characters.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] PluginStreamField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PriorityEnumField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProcessTemplateIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private PropertyContract[] PropertiesField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProtectionDomainIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StatusEnumField;
        
        /// <summary>
        /// Required by IExtensibleDataObject and filled and read by the serializer itself. Unlike
        /// the data properties, its setter does no comparison and raises no event. Browsable(false)
        /// hides it from property grids.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// No Name, Order or IsRequired is given. The element is therefore named after the
        /// property, members are written in alphabetical order (which the declarations already
        /// follow), and a message without this element still deserializes with the property left
        /// null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string[] AccessRightsEnumList {
            get {
                return this.AccessRightsEnumListField;
            }
            set {
                // The test compares references, not contents. Assigning the same array instance
                // again raises nothing, while a new array with identical items counts as a change.
                // Replacing an element inside the stored array raises no event at all, because the
                // setter is never called.
                if ((object.ReferenceEquals(this.AccessRightsEnumListField, value) != true)) {
                    this.AccessRightsEnumListField = value;
                    this.RaisePropertyChanged("AccessRightsEnumList");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CheckOutStateEnum {
            get {
                return this.CheckOutStateEnumField;
            }
            set {
                // Worked case for strings: assigning the literal "A" twice passes the same
                // interned instance, so the second assignment raises nothing. A string built at
                // run time with the same characters is a different instance and raises
                // CheckOutStateEnum again. Null to null raises nothing, since
                // ReferenceEquals(null, null) is true.
                if ((object.ReferenceEquals(this.CheckOutStateEnumField, value) != true)) {
                    this.CheckOutStateEnumField = value;
                    // The name passed must match the property exactly, because listeners use it to
                    // tell which value changed. A mismatched string still compiles, but listeners
                    // bound to CheckOutStateEnum would not refresh.
                    this.RaisePropertyChanged("CheckOutStateEnum");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CheckOutUserId {
            get {
                return this.CheckOutUserIdField;
            }
            set {
                // The field is assigned before the event is raised, so handlers that read
                // CheckOutUserId inside PropertyChanged already see the new value.
                if ((object.ReferenceEquals(this.CheckOutUserIdField, value) != true)) {
                    this.CheckOutUserIdField = value;
                    this.RaisePropertyChanged("CheckOutUserId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public CommentContract[] Comments {
            get {
                return this.CommentsField;
            }
            set {
                if ((object.ReferenceEquals(this.CommentsField, value) != true)) {
                    this.CommentsField = value;
                    this.RaisePropertyChanged("Comments");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CompletedDate {
            get {
                return this.CompletedDateField;
            }
            set {
                if ((object.ReferenceEquals(this.CompletedDateField, value) != true)) {
                    this.CompletedDateField = value;
                    this.RaisePropertyChanged("CompletedDate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TaskContract[] CompletedTasks {
            get {
                return this.CompletedTasksField;
            }
            set {
                // Only swapping the whole array raises CompletedTasks. Appending a task means
                // building a new array and assigning it; changing a task inside the array raises
                // only that task's own event.
                if ((object.ReferenceEquals(this.CompletedTasksField, value) != true)) {
                    this.CompletedTasksField = value;
                    this.RaisePropertyChanged("CompletedTasks");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedDate {
            get {
                return this.CreatedDateField;
            }
            set {
                if ((object.ReferenceEquals(this.CreatedDateField, value) != true)) {
                    this.CreatedDateField = value;
                    this.RaisePropertyChanged("CreatedDate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TaskContract CurrentTask {
            get {
                return this.CurrentTaskField;
            }
            set {
                if ((object.ReferenceEquals(this.CurrentTaskField, value) != true)) {
                    this.CurrentTaskField = value;
                    this.RaisePropertyChanged("CurrentTask");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public CustomPropertyContract[] CustomProperties {
            get {
                return this.CustomPropertiesField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomPropertiesField, value) != true)) {
                    this.CustomPropertiesField = value;
                    this.RaisePropertyChanged("CustomProperties");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string[] DocumentIds {
            get {
                return this.DocumentIdsField;
            }
            set {
                // The document identifiers are plain strings. Duplicates and empty entries are
                // kept as they are, since the setter only checks whether the array reference
                // changed.
                if ((object.ReferenceEquals(this.DocumentIdsField, value) != true)) {
                    this.DocumentIdsField = value;
                    this.RaisePropertyChanged("DocumentIds");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DueDate {
            get {
                return this.DueDateField;
            }
            set {
                if ((object.ReferenceEquals(this.DueDateField, value) != true)) {
                    this.DueDateField = value;
                    this.RaisePropertyChanged("DueDate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                if ((object.ReferenceEquals(this.IdField, value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public StringGlobalContract Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] PluginStream {
            get {
                return this.PluginStreamField;
            }
            set {
                if ((object.ReferenceEquals(this.PluginStreamField, value) != true)) {
                    // A large array is held, not copied, so later writes into it by the caller
                    // show through this property without any event.
                    this.PluginStreamField = value;
                    this.RaisePropertyChanged("PluginStream");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PriorityEnum {
            get {
                return this.PriorityEnumField;
            }
            set {
                if ((object.ReferenceEquals(this.PriorityEnumField, value) != true)) {
                    this.PriorityEnumField = value;
                    this.RaisePropertyChanged("PriorityEnum");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProcessTemplateId {
            get {
                return this.ProcessTemplateIdField;
            }
            set {
                // A template identifier stored as text. The class makes no link between it and
                // CurrentTask or the task list.
                if ((object.ReferenceEquals(this.ProcessTemplateIdField, value) != true)) {
                    this.ProcessTemplateIdField = value;
                    this.RaisePropertyChanged("ProcessTemplateId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public PropertyContract[] Properties {
            get {
                return this.PropertiesField;
            }
            set {
                if ((object.ReferenceEquals(this.PropertiesField, value) != true)) {
                    this.PropertiesField = value;
                    this.RaisePropertyChanged("Properties");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProtectionDomainId {
            get {
                return this.ProtectionDomainIdField;
            }
            set {
                // Stored like every other identifier, with no lookup or check; null when the reply
                // omits it.
                if ((object.ReferenceEquals(this.ProtectionDomainIdField, value) != true)) {
                    this.ProtectionDomainIdField = value;
                    this.RaisePropertyChanged("ProtectionDomainId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string StatusEnum {
            get {
                return this.StatusEnumField;
            }
            set {
                if ((object.ReferenceEquals(this.StatusEnumField, value) != true)) {
                    this.StatusEnumField = value;
                    this.RaisePropertyChanged("StatusEnum");
                }
            }
        }
        
        /// <summary>
        /// Handlers run synchronously, on the thread that runs the setter, in the order they
        /// subscribed. An exception from a handler leaves the setter after the field has already
        /// been changed.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Copying the event field into a local before the null check means a handler removed on
        /// another thread between the check and the call cannot make the delegate null under it.
        /// With no subscribers the method does nothing. Being protected, it can be called only from
        /// this class or a subclass.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }



    /// <summary>
    /// Same contract mechanics for a single task: string identifiers, arrays of user ids, dates as
    /// text and two boolean flags. Instances appear as a process's CurrentTask and inside its
    /// CompletedTasks.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="TaskContract", Namespace="http://www.priterel.com/InfoShare")]
    [global::System.SerializableAttribute()]
    public class TaskContract : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ActionField;
        
        /// <summary>
        /// The three user-id arrays (assigned, completed and intended) are independent. The class
        /// does not keep them consistent with each other, so a completed id need not also appear as
        /// assigned.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] AssignedUserIdsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private CommentContract[] CommentsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CompletedDateField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] CompletedUserIdsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedDateField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatorIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DueDateField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] IntendedUserIdsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReminderDateField;
        
        /// <summary>
        /// A value type: when the element is missing from a message, the field stays false. Callers
        /// cannot tell a received false from an absent value.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool RequiresAllRecipientsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ShowCloseTaskDialogField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StatusEnumField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaskTemplateIdField;
        
        /// <summary>
        /// Keeps unknown task elements so that a task read from the service and sent back loses
        /// none of the data this type does not model.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Action {
            get {
                return this.ActionField;
            }
            set {
                // Action is free text with no check against any list of values; the reference test
                // raises an event for every new string instance.
                if ((object.ReferenceEquals(this.ActionField, value) != true)) {
                    this.ActionField = value;
                    this.RaisePropertyChanged("Action");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string[] AssignedUserIds {
            get {
                return this.AssignedUserIdsField;
            }
            set {
                // Replacing AssignedUserIds raises its own event only. Listeners on the owning
                // ProcessContract receive nothing, because the contracts do not forward each
                // other's events.
                if ((object.ReferenceEquals(this.AssignedUserIdsField, value) != true)) {
                    this.AssignedUserIdsField = value;
                    this.RaisePropertyChanged("AssignedUserIds");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public CommentContract[] Comments {
            get {
                return this.CommentsField;
            }
            set {
                if ((object.ReferenceEquals(this.CommentsField, value) != true)) {
                    this.CommentsField = value;
                    this.RaisePropertyChanged("Comments");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CompletedDate {
            get {
                return this.CompletedDateField;
            }
            set {
                if ((object.ReferenceEquals(this.CompletedDateField, value) != true)) {
                    this.CompletedDateField = value;
                    this.RaisePropertyChanged("CompletedDate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string[] CompletedUserIds {
            get {
                return this.CompletedUserIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.CompletedUserIdsField, value) != true)) {
                    this.CompletedUserIdsField = value;
                    this.RaisePropertyChanged("CompletedUserIds");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedDate {
            get {
                return this.CreatedDateField;
            }
            set {
                // The format of CreatedDate is not checked, so the class does not compare it with
                // DueDate or CompletedDate.
                if ((object.ReferenceEquals(this.CreatedDateField, value) != true)) {
                    this.CreatedDateField = value;
                    this.RaisePropertyChanged("CreatedDate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatorId {
            get {
                return this.CreatorIdField;
            }
            set {
                if ((object.ReferenceEquals(this.CreatorIdField, value) != true)) {
                    this.CreatorIdField = value;
                    this.RaisePropertyChanged("CreatorId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DueDate {
            get {
                return this.DueDateField;
            }
            set {
                if ((object.ReferenceEquals(this.DueDateField, value) != true)) {
                    this.DueDateField = value;
                    this.RaisePropertyChanged("DueDate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                if ((object.ReferenceEquals(this.IdField, value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string[] IntendedUserIds {
            get {
                return this.IntendedUserIdsField;
            }
            set {
                // IntendedUserIds is stored independently of AssignedUserIds; setting one never
                // alters the other.
                if ((object.ReferenceEquals(this.IntendedUserIdsField, value) != true)) {
                    this.IntendedUserIdsField = value;
                    this.RaisePropertyChanged("IntendedUserIds");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ReminderDate {
            get {
                return this.ReminderDateField;
            }
            set {
                // ReminderDate is text like the other dates. An empty string and null are both
                // stored as given and are distinct values for the change test.
                if ((object.ReferenceEquals(this.ReminderDateField, value) != true)) {
                    this.ReminderDateField = value;
                    this.RaisePropertyChanged("ReminderDate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool RequiresAllRecipients {
            get {
                return this.RequiresAllRecipientsField;
            }
            set {
                // Booleans are compared by value through Equals. Setting true twice raises
                // RequiresAllRecipients only the first time, and setting false on a fresh instance
                // raises nothing because the field already defaults to false.
                if ((this.RequiresAllRecipientsField.Equals(value) != true)) {
                    this.RequiresAllRecipientsField = value;
                    this.RaisePropertyChanged("RequiresAllRecipients");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool ShowCloseTaskDialog {
            get {
                return this.ShowCloseTaskDialogField;
            }
            set {
                // Same value comparison: a toggle from false to true and back raises
                // ShowCloseTaskDialog twice, once for each real change.
                if ((this.ShowCloseTaskDialogField.Equals(value) != true)) {
                    this.ShowCloseTaskDialogField = value;
                    this.RaisePropertyChanged("ShowCloseTaskDialog");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string StatusEnum {
            get {
                return this.StatusEnumField;
            }
            set {
                // StatusEnum on a task is separate from StatusEnum on its process. The class does
                // not update either one when the other changes.
                if ((object.ReferenceEquals(this.StatusEnumField, value) != true)) {
                    this.StatusEnumField = value;
                    this.RaisePropertyChanged("StatusEnum");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TaskTemplateId {
            get {
                return this.TaskTemplateIdField;
            }
            set {
                if ((object.ReferenceEquals(this.TaskTemplateIdField, value) != true)) {
                    this.TaskTemplateIdField = value;
                    this.RaisePropertyChanged("TaskTemplateId");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Identical to the helper in ProcessContract. Each class has its own copy and its own
        /// event, so subscribing to one object never delivers events from another.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }



    /// <summary>
    /// The smallest contract: one comment's identifier, text, author id and date, all as strings.
    /// Instances sit in the Comments arrays of both processes and tasks.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="CommentContract", Namespace="http://www.priterel.com/InfoShare")]
    [global::System.SerializableAttribute()]
    public class CommentContract : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// The date is held as text, so ordering comments by date needs parsing outside this class.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DateField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TextField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserIdField;
        
        /// <summary>
        /// Keeps unknown comment elements so that a comment passed back to the service still
        /// carries them.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Date {
            get {
                return this.DateField;
            }
            set {
                if ((object.ReferenceEquals(this.DateField, value) != true)) {
                    this.DateField = value;
                    this.RaisePropertyChanged("Date");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                if ((object.ReferenceEquals(this.IdField, value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Text {
            get {
                return this.TextField;
            }
            set {
                // The text is stored exactly as given, with no trimming or length limit. Null and
                // empty strings are both accepted.
                if ((object.ReferenceEquals(this.TextField, value) != true)) {
                    this.TextField = value;
                    this.RaisePropertyChanged("Text");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string UserId {
            get {
                return this.UserIdField;
            }
            set {
                // The author identifier is a plain string and is not checked against any list of
                // users.
                if ((object.ReferenceEquals(this.UserIdField, value) != true)) {
                    this.UserIdField = value;
                    this.RaisePropertyChanged("UserId");
                }
            }
        }
        
        /// <summary>
        /// Raised only from the setters of this class, never by ExtensionData.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }



    /// <summary>
    /// Carries the user and group choices and due dates for a process step: assigned, available and
    /// escalation id lists for both users and groups, two permission flags and two date strings.
    /// The class itself does not check that assigned ids lie within the available ones.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ProcessUserTaskParameterContract", Namespace="http://www.priterel.com/InfoShare")]
    [global::System.SerializableAttribute()]
    public class ProcessUserTaskParameterContract : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Defaults to false when the element is absent, just like IsChangeOfUsersAllowed, so both
        /// flags read as false on a message that omits them.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AreOnlyUserGroupsFromAvailableUserGroupsAllowedField;
        
        /// <summary>
        /// Group and user id lists are separate arrays. An assigned group is not expanded into user
        /// ids here.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] AssignedGroupIdsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] AssignedUserIdsField;
        
        /// <summary>
        /// The available lists are stored as given. The flag above is only a value carried in the
        /// message, and no code in this class enforces it against these arrays.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] AvailableGroupIdsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] AvailableUserIdsField;
        
        /// <summary>
        /// The escalation lists follow the same reference-based change test; an empty array and
        /// null are different references and both trigger an event when they replace each other.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] EscalateGroupIdsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] EscalateUserIdsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsChangeOfUsersAllowedField;
        
        /// <summary>
        /// ProcessDueDate and TaskDueDate are independent strings. Nothing orders or compares them,
        /// so a task date later than the process date is accepted.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProcessDueDateField;
        
        /// <summary>
        /// RequestType is free text. Its meaning is left to the consumer, and any string, including
        /// null, is stored.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RequestTypeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaskDueDateField;
        
        /// <summary>
        /// As in the other contracts, the serializer fills this itself, and assigning it raises no
        /// event.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool AreOnlyUserGroupsFromAvailableUserGroupsAllowed {
            get {
                return this.AreOnlyUserGroupsFromAvailableUserGroupsAllowedField;
            }
            set {
                // Worked case: on a new instance the field is false, so assigning false raises
                // nothing, assigning true raises one event, and assigning true again raises
                // nothing more.
                if ((this.AreOnlyUserGroupsFromAvailableUserGroupsAllowedField.Equals(value) != true)) {
                    this.AreOnlyUserGroupsFromAvailableUserGroupsAllowedField = value;
                    this.RaisePropertyChanged("AreOnlyUserGroupsFromAvailableUserGroupsAllowed");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string[] AssignedGroupIds {
            get {
                return this.AssignedGroupIdsField;
            }
            set {
                // Swapping the array raises AssignedGroupIds once. Editing items of the current
                // array raises nothing.
                if ((object.ReferenceEquals(this.AssignedGroupIdsField, value) != true)) {
                    this.AssignedGroupIdsField = value;
                    this.RaisePropertyChanged("AssignedGroupIds");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string[] AssignedUserIds {
            get {
                return this.AssignedUserIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.AssignedUserIdsField, value) != true)) {
                    this.AssignedUserIdsField = value;
                    this.RaisePropertyChanged("AssignedUserIds");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string[] AvailableGroupIds {
            get {
                return this.AvailableGroupIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.AvailableGroupIdsField, value) != true)) {
                    this.AvailableGroupIdsField = value;
                    this.RaisePropertyChanged("AvailableGroupIds");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string[] AvailableUserIds {
            get {
                return this.AvailableUserIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.AvailableUserIdsField, value) != true)) {
                    this.AvailableUserIdsField = value;
                    this.RaisePropertyChanged("AvailableUserIds");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string[] EscalateGroupIds {
            get {
                return this.EscalateGroupIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.EscalateGroupIdsField, value) != true)) {
                    this.EscalateGroupIdsField = value;
                    this.RaisePropertyChanged("EscalateGroupIds");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string[] EscalateUserIds {
            get {
                return this.EscalateUserIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.EscalateUserIdsField, value) != true)) {
                    this.EscalateUserIdsField = value;
                    this.RaisePropertyChanged("EscalateUserIds");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsChangeOfUsersAllowed {
            get {
                return this.IsChangeOfUsersAllowedField;
            }
            set {
                // Compared by value like every boolean here; only an actual flip of the flag
                // notifies listeners.
                if ((this.IsChangeOfUsersAllowedField.Equals(value) != true)) {
                    this.IsChangeOfUsersAllowedField = value;
                    this.RaisePropertyChanged("IsChangeOfUsersAllowed");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProcessDueDate {
            get {
                return this.ProcessDueDateField;
            }
            set {
                if ((object.ReferenceEquals(this.ProcessDueDateField, value) != true)) {
                    this.ProcessDueDateField = value;
                    this.RaisePropertyChanged("ProcessDueDate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string RequestType {
            get {
                return this.RequestTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.RequestTypeField, value) != true)) {
                    this.RequestTypeField = value;
                    this.RaisePropertyChanged("RequestType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TaskDueDate {
            get {
                return this.TaskDueDateField;
            }
            set {
                if ((object.ReferenceEquals(this.TaskDueDateField, value) != true)) {
                    this.TaskDueDateField = value;
                    this.RaisePropertyChanged("TaskDueDate");
                }
            }
        }
        
        /// <summary>
        /// Listeners are called synchronously inside the setter that changed the value.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }



    /// <summary>
    /// Result wrapper that returns the started process together with a list of subject ids. Both
    /// stay null when absent from the reply, so readers must check Process for null before using
    /// it.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="StartProcessResultContract", Namespace="http://www.priterel.com/InfoShare")]
    [global::System.SerializableAttribute()]
    public class StartProcessResultContract : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// References a ProcessContract. Its nested tasks and comments come with it when the result
        /// is serialized or deserialized.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private ProcessContract ProcessField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] SubjectIdListField;
        
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// Replacing the process raises Process. Changes inside the held ProcessContract raise only
        /// that object's own event, not this one.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ProcessContract Process {
            get {
                return this.ProcessField;
            }
            set {
                if ((object.ReferenceEquals(this.ProcessField, value) != true)) {
                    this.ProcessField = value;
                    this.RaisePropertyChanged("Process");
                }
            }
        }
        
        /// <summary>
        /// The subject ids are strings kept in the order received, and duplicates are not removed.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string[] SubjectIdList {
            get {
                return this.SubjectIdListField;
            }
            set {
                if ((object.ReferenceEquals(this.SubjectIdListField, value) != true)) {
                    this.SubjectIdListField = value;
                    this.RaisePropertyChanged("SubjectIdList");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Same null-safe raise pattern as the other contracts: it does nothing when no handler is
        /// attached.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }



    /// <summary>
    /// Describes one database parameter by name, data type, direction, size, precision, scale and
    /// value. Only Precision and Scale are numbers; the rest are strings, so turning them into
    /// typed values is left to whoever consumes the contract.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="DBParameterContract", Namespace="http://www.priterel.com/InfoShare")]
    [global::System.SerializableAttribute()]
    public class DBParameterContract : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// DataType and Direction are free strings. No mapping to a database type or parameter
        /// direction happens in this class.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DataTypeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DirectionField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        /// <summary>
        /// Integer fields default to 0 when the element is missing, so an absent precision and an
        /// explicit 0 look the same.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PrecisionField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ScaleField;
        
        /// <summary>
        /// Size is text rather than a number, so a size such as "50" arrives as a string and must
        /// be parsed by the consumer. Null and empty are stored unchanged.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SizeField;
        
        /// <summary>
        /// Every parameter value travels as text whatever DataType says; the two are not checked
        /// against each other.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ValueField;
        
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DataType {
            get {
                return this.DataTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.DataTypeField, value) != true)) {
                    this.DataTypeField = value;
                    this.RaisePropertyChanged("DataType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Direction {
            get {
                return this.DirectionField;
            }
            set {
                if ((object.ReferenceEquals(this.DirectionField, value) != true)) {
                    this.DirectionField = value;
                    this.RaisePropertyChanged("Direction");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                // Name is compared by reference like the other strings, so the same parameter name
                // supplied as a fresh string instance still raises Name.
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Precision {
            get {
                return this.PrecisionField;
            }
            set {
                // Worked case: Precision changing from 0 to 10 raises one event, and setting 10
                // again is equal by value and raises nothing. There is no range check, so a
                // negative number is stored as given.
                if ((this.PrecisionField.Equals(value) != true)) {
                    this.PrecisionField = value;
                    this.RaisePropertyChanged("Precision");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Scale {
            get {
                return this.ScaleField;
            }
            set {
                // Scale is not compared with Precision, so a scale larger than the precision is
                // accepted.
                if ((this.ScaleField.Equals(value) != true)) {
                    this.ScaleField = value;
                    this.RaisePropertyChanged("Scale");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Size {
            get {
                return this.SizeField;
            }
            set {
                // A change from "50" to a separately built "50" raises Size, because the test
                // looks at references, not characters.
                if ((object.ReferenceEquals(this.SizeField, value) != true)) {
                    this.SizeField = value;
                    this.RaisePropertyChanged("Size");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                // Value is stored exactly as given, with no conversion by DataType and no length
                // check against Size.
                if ((object.ReferenceEquals(this.ValueField, value) != true)) {
                    this.ValueField = value;
                    this.RaisePropertyChanged("Value");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Same helper as in the other contracts. It passes this object as the sender, so one
        /// handler can serve several parameters and tell them apart.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
