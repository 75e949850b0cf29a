using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using RenvaVex;
using Xunit;

namespace Obbenix.Tests.Automation
{
	/// <summary>Automatisierungs-Aufgaben des Servers (AutomationManager) gegen einen im Test gestarteten TzServer.</summary>
	[Collection(TzServerCollection.Name)]
	public class DBBackupTaskTests
	{
		readonly TzServerFixture fixture;

		public DBBackupTaskTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>Sammelt die Protokollzeilen (TzServer.LogMessage schreibt über Trace)</summary>
		sealed class LogLines : TraceListener
		{
			public readonly List<string> Lines = new List<string>();
			public override void Write(string message) { }
			public override void WriteLine(string message) { lock (Lines) Lines.Add(message); }
		}

		/// <summary>Interner Client des Servers, als Systembenutzer angemeldet (wie der Automatisierungsdienst)</summary>
		TzNetClient SystemClient()
		{
			var client = (TzNetClient)fixture.Server.CreateNetClient();
			var row = new TzDataRow(TzTable.GlobalLogin);
			row[TzGlobalLoginFilter.login].Value = TzTypesSettings.SysLogin;
			row[TzGlobalLoginFilter.password].Value = TzTypesSettings.SysPassword;
			row[TzGlobalLoginFilter.isSysLogin].Value = true;
			row[TzGlobalLoginFilter.version].Value = TzTypesSettings.LoginVersion.ToString();
			using (var login = new TzQuery(null, TzCommand.CMD_GLOBAL_LOGIN) { DS = new DataSet("DS") })
			{
				login.DS.Tables.Add(row.ExportToDataTable());
				using (TzQuery answer = client.ProcessQuery(login, false))
					Assert.Equal(TzCommandError.OK, answer.Result);
			}
			return client;
		}

		[Fact]
		public void DailyBackupTaskDueTodayBacksUpTheDatabaseAndLogsItsResult()
		{
			ObbenixInstance instance = TzServer.Settings.Current;
			DradeRen db = instance.GetDatabases(true).Single();
			string folder = Path.Combine(Path.GetTempPath(), "obbenix-backup-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			instance.DBSettings.GetServer(db.Instance).BackupPath = folder;
			var log = new LogLines();
			Trace.Listeners.Add(log);
			try
			{
				// täglich zur Zeit des Stichtags: heute schon fällig, noch nie gelaufen
				var task = new AutomationTask(new DBBackupSettings()) { Name = "Sicherung", Frequency = TaskFrequency.Daily, ValueDate = DateTime.Now.AddMinutes(-5) };
				var manager = new AutomationManager(SystemClient);
				manager.Tasks.Add(task);

				int done = manager.RunDueTasks(DateTime.Now, CancellationToken.None).GetAwaiter().GetResult();

				Assert.Equal(1, done);
				Assert.True(task.IsLastSuccessfull);
				Assert.True(File.Exists(instance.DBSettings.GetBackupPath(db)));
				Assert.Contains(log.Lines, l => l.Contains($"Backup Databases - DB: '{db.ID}' Result: 'SUCCEEDED'"));
				Assert.Contains(log.Lines, l => l.Contains("Sicherung: Backup Databases done"));
				// die nächste Ausführung ist morgen, heute ist nichts mehr fällig
				Assert.True(task.ExecutionDate > DateTime.Now);
				Assert.Empty(manager.GetDueTasks(DateTime.Now));

				// eine zweite Sicherung in dieselbe Datei ohne Überschreiben wird verweigert: die Aufgabe gilt als fehlgeschlagen
				instance.DBSettings.AllowOverwrite = false;
				var again = new AutomationTask(new DBBackupSettings()) { Name = "Nochmals", Frequency = TaskFrequency.Once, ValueDate = DateTime.Now.AddMinutes(-1) };
				manager.Tasks.Add(again);

				Assert.Equal(0, manager.RunDueTasks(DateTime.Now, CancellationToken.None).GetAwaiter().GetResult());
				Assert.False(again.IsLastSuccessfull);
				Assert.Contains(log.Lines, l => l.Contains("Nochmals: Backup Databases failed"));
			}
			finally
			{
				Trace.Listeners.Remove(log);
				instance.DBSettings.AllowOverwrite = true;
				Directory.Delete(folder, true);
			}
		}
	}
}
