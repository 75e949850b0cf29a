/*
 * Task record in which every date is kept as a string. It holds a localized name and description
 * beside a plain Description, a list of comments, and separate id arrays for assigned, completed
 * and intended users. RequiresAllRecipients and ShowCloseTaskDialog are stored as plain flags.
 */
using System;

namespace Com.Priterel.InfoShareService.Json
{
	public class TaskContract
	{
		public string Id;
		public string Action;
		public string CreatorId;
		public string DueDate;
		public string CreatedDate;
		public string CompletedDate;
		public string TaskTemplateId;
		public CommentContract[] Comments;
		public string ReminderDate;
		public string StatusEnum;
		public string Description;
		public bool RequiresAllRecipients;
		public string[] AssignedUserIds;
		public string[] CompletedUserIds;
		public bool ShowCloseTaskDialog;
		public string[] IntendedUserIds;
		public StringGlobalContract NameGlobal;
		public StringGlobalContract DescriptionGlobal;
	}
}
