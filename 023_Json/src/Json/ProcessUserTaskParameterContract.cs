/*
 * Carries user and group choices for a user task: available, assigned and escalation id lists for
 * each, two flags limiting changes, and due dates as strings; CallWebServiceUserTask returns this
 * type.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class ProcessUserTaskParameterContract{
        public string[] AvailableUserIds;
        public string[] AssignedUserIds;
        public string[] EscalateUserIds;
        public string[] AvailableGroupIds;
        public string[] AssignedGroupIds;
        public string[] EscalateGroupIds;
        public bool IsChangeOfUsersAllowed;
        public bool AreOnlyUserGroupsFromAvailableUserGroupsAllowed;
        public string ProcessDueDate;
        public string TaskDueDate;
        public string RequestType;
    }
}
