/*
 * Task template settings: localized name and description, a next-template id, a due-date offset in
 * days, and user and group id arrays for assignment and escalation. It also holds application
 * execution infos, UI plugin control lists for each client kind, and boolean switches for
 * recipients, response, escalation, notification timing and closing the process.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TaskTemplateContract
	{
		public string Id;
		public StringGlobalContract Name;
		public StringGlobalContract Description;
		public string NextTemplateId;
		public int DueDateDays;
		public string[] DeactivatedTabs;
		public string[] AssignedUserIds;
		public string[] AssignedGroupIds;
		public string[] EscalateUserIds;
		public string[] EscalateGroupIds;
		public ApplicationExecutionInfoContract[] ApplicationExecuteInfos;
		public string[] UIPluginControlFAT;
		public string[] UIPluginControlWeb;
		public string[] UIPluginControlSilverlight;
		public bool RequiresAllRecipients;
		public bool RequiresResponse;
		public bool DoEscalate;
		public bool ShowCloseTaskDialog;
		public bool CanOverrideAssignedUsers;
		public bool FreeSelectAssignedUsers;
		public bool NoNotification;
		public bool DelayedNotification;
		public bool CloseProcessAfterCompletion;
	}
}
