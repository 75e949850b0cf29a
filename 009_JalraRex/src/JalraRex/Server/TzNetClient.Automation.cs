using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;
using RenvaVex;

namespace JalraRex
{
	/// <summary>
	/// Automatisierungs-Aufgaben über den Server (026 AutomationControl: AUTOMATION_GET_TASKS, _SAVE_TASK, _DELETE_TASKS,
	/// _START_TASK, _ABORT_TASK); die Aufgaben hält TzServer.Automation
	/// </summary>
	public partial class TzNetClient
	{
		/// <summary>
		/// Settings(id, taskType) -> Tasks(id, tasks): alle Aufgaben als XML (AutomationHelper.SaveTasks), id wie angefragt
		/// </summary>
		internal TzCommandError bllAutomationGetTasks()
		{
			DataTable settings = ds_in?.Tables["Settings"];
			object id = settings != null && settings.Rows.Count > 0 && settings.Columns.Contains("id") ? settings.Rows[0]["id"] : DBNull.Value;

			DataTable tasks = ds_out.Tables.Add("Tasks");
			tasks.Columns.Add("id", typeof(Guid));
			tasks.Columns.Add("tasks", typeof(string));
			tasks.Rows.Add(id, TzServer.Automation.GetTasks());
			// die Liste ist damit angemeldet: sie bekommt jede Änderung der Aufgaben, bis CMD_AUTOMATION_END sie abmeldet
			if (id is Guid listId && listId != Guid.Empty)
			{
				lock (automationLists)
					automationLists.Add(listId);
			}
			return TzCommandError.OK;
		}

		/// <summary>Aufgaben-Listen dieser Verbindung, die Änderungen der Aufgaben bekommen (id der Liste)</summary>
		readonly HashSet<Guid> automationLists = new HashSet<Guid>();

		/// <summary>
		/// CMD_AUTOMATION_END (026 AutomationControl beim Schliessen, AUTOMATION_UNREGISTER): meldet die Aufgaben-Listen dieser
		/// Verbindung ab; mit Settings(id) nur diese Liste
		/// </summary>
		internal TzCommandError bllAutomationEnd()
		{
			DataTable settings = ds_in?.Tables["Settings"];
			lock (automationLists)
			{
				if (settings != null && settings.Rows.Count > 0 && settings.Columns.Contains("id") && settings.Rows[0]["id"] is Guid id)
					automationLists.Remove(id);
				else
					automationLists.Clear();
			}
			return TzCommandError.OK;
		}

		/// <summary>
		/// Schickt jeder angemeldeten Aufgaben-Liste dieser Verbindung die Aufgaben als Systemabfrage AUTOMATION_GET_TASKS
		/// (Tasks(id, tasks), wie die Antwort auf ihre Anfrage)
		/// </summary>
		internal void SendAutomationTasks(string tasksXml)
		{
			Guid[] ids;
			lock (automationLists)
				ids = automationLists.ToArray();
			foreach (Guid id in ids)
			{
				using (var query = new TzQuery(TzCommand.AUTOMATION_GET_TASKS))
				{
					query.QueryType = TzQueryType.System;
					DataTable tasks = query.DS.Tables.Add("Tasks");
					tasks.Columns.Add("id", typeof(Guid));
					tasks.Columns.Add("tasks", typeof(string));
					tasks.Rows.Add(id, tasksXml);
					SendQuery(query);
				}
			}
		}

		/// <summary>
		/// Tasks(task): neue oder geänderte Aufgabe (AutomationTask.Serialize)
		/// </summary>
		internal TzCommandError bllAutomationSaveTask()
		{
			AutomationTask task = ReadAutomationTask("task");
			if (task?.Settings == null)
			{
				AddErrorMessage("Task without action");
				return TzCommandError.INVALID_INPUT_PARAMETR;
			}

			TzServer.Automation.SaveTask(task);
			return TzCommandError.OK;
		}

		/// <summary>
		/// Tasks(tasks): die zu löschenden Aufgaben (AutomationHelper.SaveTasks)
		/// </summary>
		internal TzCommandError bllAutomationDeleteTasks()
		{
			DataTable table = ds_in?.Tables["Tasks"];
			if (table == null || table.Rows.Count == 0 || !table.Columns.Contains("tasks"))
			{
				return TzCommandError.INVALID_INPUT_PARAMETR;
			}

			TzServer.Automation.DeleteTasks(AutomationHelper.LoadTasks(table.Rows[0]["tasks"].ToString()));
			return TzCommandError.OK;
		}

		/// <summary>
		/// Tasks(task): startet die gespeicherte Aufgabe mit dieser ID sofort
		/// </summary>
		internal TzCommandError bllAutomationStartTask()
		{
			AutomationTask task = ReadAutomationTask("task");
			if (task == null || !TzServer.Automation.StartTask(task.ID))
			{
				AddErrorMessage("Task not found or already running");
				return TzCommandError.INVALID_INPUT_PARAMETR;
			}

			return TzCommandError.OK;
		}

		/// <summary>
		/// Tasks(task): bricht die laufende Aufgabe mit dieser ID ab
		/// </summary>
		internal TzCommandError bllAutomationAbortTask()
		{
			AutomationTask task = ReadAutomationTask("task");
			if (task == null || !TzServer.Automation.AbortTask(task.ID))
			{
				AddErrorMessage("Task is not running");
				return TzCommandError.INVALID_INPUT_PARAMETR;
			}

			return TzCommandError.OK;
		}

		/// <summary>
		/// Protokoll der Automatisierung (026 AutomationLogControl): Log(taskName, clientName, execution, successful, error),
		/// die letzte Ausführung jeder Aufgabe, wie der Server sie führt; nie ausgeführte Aufgaben fehlen
		/// </summary>
		internal TzCommandError bllAutomationGetLog()
		{
			DataTable log = ds_out.Tables.Add("Log");
			log.Columns.Add("taskName", typeof(string));
			log.Columns.Add("clientName", typeof(string));
			log.Columns.Add("execution", typeof(DateTime));
			log.Columns.Add("successful", typeof(bool));
			log.Columns.Add("error", typeof(string));

			foreach (AutomationTask task in AutomationHelper.LoadTasks(TzServer.Automation.GetTasks()))
			{
				if (task.LastExecution == DateTime.MinValue)
				{
					continue;
				}

				string clients = task.IsAllClients ? "*" : string.Join(", ", task.GetClientNames());
				log.Rows.Add(task.Name, clients, task.LastExecution, task.IsLastSuccessfull, (object)task.LastError ?? DBNull.Value);
			}

			return TzCommandError.OK;
		}

		/// <summary>
		/// Daten der Aufgaben-Masken (026 AutomationControl.GetData): Client (die Mandanten des Benutzers, beim Systembenutzer
		/// alle), FiscalYear (deren Geschäftsjahre), DataBase (die IDs der Datenbanken der Instanz, für Datenbank-Aufgaben)
		/// </summary>
		internal TzCommandError bllGetClientsAndOtherData()
		{
			TzDataTable clients = IsSysLogin ? TzDataTable.FromList(sqlHelper.ClientCache.Clients, "Client") : GetUserClients();
			HashSet<Guid> clientGuids = new HashSet<Guid>(clients.Rows.Cast<TzDataRow>().Select(c => c[TzClientFilter.ClientGUID].GuidValue));
			AddOutTable(clients);
			AddOutTable(TzDataTable.FromList(sqlHelper.ClientCache.FiscalYears.Where(fy => clientGuids.Contains(fy[TzFiscalYearFrnFilter.ClientGUID].GuidValue)).ToList(), "FiscalYear"));

			DataTable dbs = ds_out.Tables.Add("DataBase");
			dbs.Columns.Add("id", typeof(string));
			if (IsSysLogin)
			{
				foreach (DradeRen db in InstanceSettings.GetDatabases(true))
				{
					dbs.Rows.Add(db.ID);
				}
			}

			return TzCommandError.OK;
		}

		private AutomationTask ReadAutomationTask(string column)
		{
			DataTable table = ds_in?.Tables["Tasks"];
			if (table == null || table.Rows.Count == 0 || !table.Columns.Contains(column))
			{
				return null;
			}

			return AutomationTask.Deserialize(table.Rows[0][column].ToString());
		}
	}
}
