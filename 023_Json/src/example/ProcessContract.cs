/*
 * Describes a full process as GetProcess, CreateProcess, UpdateProcess and the task calls send and
 * return it: template, properties, priority, dates as strings, comments, rights, status, current
 * and completed tasks, linked document ids and check-out state.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class ProcessContract{
        public StringGlobalContract Name;
        public string Id;
        public string ProtectionDomainId;
        public string ProcessTemplateId;
        public PropertyContract[] Properties;
        public string PriorityEnum;
        /// <summary>
        /// Plugin data is held as a raw byte array.
        /// </summary>
        public byte[] PluginStream;
        public string DueDate;
        public string CreatedDate;
        public string CompletedDate;
        public CommentContract[] Comments;
        public string[] AccessRightsEnumList;
        public string StatusEnum;
        public CustomPropertyContract[] CustomProperties;
        public TaskContract CurrentTask;
        public TaskContract[] CompletedTasks;
        public string[] DocumentIds;
        public string CheckOutStateEnum;
        public string CheckOutUserId;
        public long SessionCount;
    }
}
