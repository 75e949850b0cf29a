using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using IxtaVik;
using Obbenix.Tests.Online;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using RenvaVex;
using Xunit;
using TzServer = JalraRex.TzServer;

namespace Obbenix.Tests.Automation
{
	/// <summary>
	/// Aufgaben über die Befehle der Aufgaben-Maske (026 AutomationControl: AUTOMATION_*) an einen im Test gestarteten TzServer;
	/// ausgeführt werden sie vom Zeitplan des Servers (TzServer.Automation).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class AutomationTaskCommandTests : IClassFixture<CloudStandIn>
	{
		readonly TzServerFixture fixture;
		readonly CloudStandIn cloud;

		public AutomationTaskCommandTests(TzServerFixture fixture, CloudStandIn cloud)
		{
			this.fixture = fixture;
			this.cloud = cloud;
		}

		sealed class LogLines : TraceListener
		{
			public readonly List<string> Lines = new List<string>();
			public override void Write(string message) { }
			public override void WriteLine(string message) { lock (Lines) Lines.Add(message); }
			public bool Has(string text) { lock (Lines) return Lines.Any(l => l.Contains(text)); }
		}

		static DataSet TaskInput(string column, string value)
		{
			var ds = new DataSet("DS");
			DataTable settings = ds.Tables.Add("Settings");
			settings.Columns.Add("id", typeof(Guid));
			settings.Columns.Add("taskType", typeof(int));
			settings.Rows.Add(Guid.NewGuid(), (int)AutomationTaskType.All);
			DataTable tasks = ds.Tables.Add("Tasks");
			tasks.Columns.Add(column, typeof(string));
			tasks.Rows.Add(value);
			return ds;
		}

		static List<AutomationTask> GetTasks(Connection c)
		{
			var ds = TaskInput("task", string.Empty);
			Guid id = (Guid)ds.Tables["Settings"].Rows[0]["id"];
			using (TzQuery answer = c.Ask(TzCommand.AUTOMATION_GET_TASKS, ds))
			{
				Assert.Equal(TzCommandError.OK, answer.Result);
				DataRow row = answer.DS.Tables["Tasks"].Rows[0];
				Assert.Equal(id, (Guid)row["id"]);
				return AutomationHelper.LoadTasks(row["tasks"].ToString());
			}
		}

		[Fact]
		public void SavedTasksRunByTheirScheduleBackUpTheDatabaseAndSyncTheRatesAndLogTheResult()
		{
			CurrencySyncTests.KeyCurrencyChfWithPound(fixture, cloud, out int gbp, out Guid clientGuid);
			ObbenixInstance instance = TzServer.Settings.Current;
			DradeRen db = instance.GetDatabases(true).Single();
			string folder = Path.Combine(Path.GetTempPath(), "obbenix-autobackup-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			instance.DBSettings.GetServer(db.Instance).BackupPath = folder;
			var log = new LogLines();
			Trace.Listeners.Add(log);
			var backup = new AutomationTask(new DBBackupSettings()) { Name = "Nachtsicherung", Frequency = TaskFrequency.Daily, ValueDate = DateTime.Now.AddMinutes(-2) };
			var rates = new AutomationTask(new SyncCurrencySettings { IsDailyRate = true }) { Name = "Tageskurse", Frequency = TaskFrequency.Once, ValueDate = DateTime.Now.AddMinutes(-1) };
			rates.Clients.Add(TzServerFixture.ClientName);
			try
			{
				using (Connection c = fixture.Connect())
				{
					using (TzQuery answer = c.Login("TopUser", string.Empty))
						Assert.Equal(TzCommandError.OK, answer.Result);
					foreach (var task in new[] { backup, rates })
						using (TzQuery answer = c.Ask(TzCommand.AUTOMATION_SAVE_TASK, TaskInput("task", task.Serialize())))
							Assert.Equal(TzCommandError.OK, answer.Result);

					// der Zeitplan des Servers führt beide aus, das Ergebnis steht in den gelesenen Aufgaben
					List<AutomationTask> tasks = null;
					var until = DateTime.Now.AddSeconds(90);
					while (DateTime.Now < until)
					{
						tasks = GetTasks(c).Where(t => t.ID == backup.ID || t.ID == rates.ID).ToList();
						if (tasks.Count == 2 && tasks.All(t => t.LastExecution > DateTime.MinValue && !t.IsExecuting))
							break;
						Thread.Sleep(1000);
					}
					Assert.Equal(2, tasks.Count);
					AutomationTask done = tasks.Single(t => t.ID == backup.ID);
					Assert.True(done.IsLastSuccessfull, done.LastError);
					Assert.True(done.ExecutionDate > DateTime.Now);
					done = tasks.Single(t => t.ID == rates.ID);
					Assert.True(done.IsLastSuccessfull, done.LastError);
					Assert.Equal(DateTime.MaxValue, done.ExecutionDate);

					Assert.True(File.Exists(instance.DBSettings.GetBackupPath(db)));
					Assert.True(log.Has("Nachtsicherung: Backup Databases done"));
					Assert.True(log.Has("Tageskurse: Sync currencies done"));
					using (SqlConnection sql = fixture.OpenDatabase())
						Assert.Equal(1.1264m, Convert.ToDecimal(SqlStandInFixture.Exec(sql, $"SELECT [rate] FROM [CurrencyRate] WHERE [currencyFID] = {gbp}")));

					// gespeichert: ein neu gestarteter Dienst liest die Aufgaben mit ihrem Ergebnis
					var reloaded = AutomationHelper.LoadTasks(File.ReadAllText(TzAutomationService.TasksFilePath));
					Assert.True(reloaded.Single(t => t.ID == backup.ID).IsLastSuccessfull);

					using (TzQuery answer = c.Ask(TzCommand.AUTOMATION_DELETE_TASKS, TaskInput("tasks", AutomationHelper.SaveTasks(new List<AutomationTask> { backup, rates }))))
						Assert.Equal(TzCommandError.OK, answer.Result);
					Assert.DoesNotContain(GetTasks(c), t => t.ID == backup.ID || t.ID == rates.ID);
				}
			}
			finally
			{
				// auch nach einem Fehlschlag: keine Aufgabe bleibt für spätere Server stehen
				fixture.Server.Automation.DeleteTasks(new[] { backup, rates });
				Trace.Listeners.Remove(log);
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void TaskWithoutActionAndStartOfAnUnknownTaskAreRefused()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				var empty = new AutomationTask { ID = Guid.NewGuid(), Name = "leer" };
				using (TzQuery answer = c.Ask(TzCommand.AUTOMATION_SAVE_TASK, TaskInput("task", empty.Serialize())))
					Assert.Equal(TzCommandError.INVALID_INPUT_PARAMETR, answer.Result);
				Assert.DoesNotContain(GetTasks(c), t => t.ID == empty.ID);

				var unknown = new AutomationTask(new DBBackupSettings()) { Name = "nie gespeichert" };
				using (TzQuery answer = c.Ask(TzCommand.AUTOMATION_START_TASK, TaskInput("task", unknown.Serialize())))
					Assert.Equal(TzCommandError.INVALID_INPUT_PARAMETR, answer.Result);
			}
		}
	}
}
