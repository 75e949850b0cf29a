/*
 * Maps the automation log entries used by callers to and from rows of the automation log database
 * context, opening a new context for each read or write.
 */
using System.Collections.Generic;
using RenvaVex.DB;

namespace RenvaVex
{
	public class AutomationLogManager
	{
		#region Public Methods
		/// <summary>
		/// As an iterator, this opens the context only when enumeration starts and disposes it when
		/// enumeration ends. FileSettings is not copied into the returned entries.
		/// </summary>
		public IEnumerable<AutomationLogEntry> GetLogs(string clientName)
		{
			using (var dbContext = AutomationLogContext.Create())
			{
				foreach (var e in dbContext.LoadAllEntries(clientName))
				{
					yield return new AutomationLogEntry
					{
						StartDate = e.StartDate,
						FinishDate = e.FinishDate,
						IsSuccessful = e.IsSuccessful,
						ErrorMessage = e.ErrorMessage,
						TaskName = e.TaskName,
						ClientName = e.ClientName
					};
				}
			}
		}
		#endregion


		#region Public Methods

		public void SaveLogEntry(AutomationLogEntry entry)
		{
			// ------
			using (var dbContext = AutomationLogContext.Create())
			{
				// FileSettings is stored serialized, or as null when the entry has none.
				dbContext.InsertEntry(new DB.AutomationLogEntry
				{
					StartDate = entry.StartDate,
					FinishDate = entry.FinishDate,
					IsSuccessful = entry.IsSuccessful,
					ErrorMessage = entry.ErrorMessage,
					TaskName = entry.TaskName,
					ClientName = entry.ClientName,
					FileSettings = entry.FileSettings == null ? null : Settings.Serialize(entry.FileSettings)
				});
			}
		}

		#endregion

	}
}
