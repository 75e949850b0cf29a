/*
 * A lighter process view than ProcessContract: name, ids, check-out state, properties, priority,
 * status, due date, a HasLinks flag and access rights, but no tasks or comments.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class ProcessSimpleContract{
        public StringGlobalContract Name;
        public string Id;
        public string FolderElementId;
        public string CheckOutStateEnum;
        public PropertyContract[] Properties;
        public string PriorityEnum;
        public string StatusEnum;
        public string DueDate;
        public bool HasLinks;
        public string[] AccessRightsEnumList;
    }
}
