using System;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using RenvaVex;
using Xunit;

namespace Obbenix.Tests.Automation
{
	/// <summary>Aufgabe "Backup DB Settings" der Automatisierung (BackupDBSettingsAction) gegen einen im Test gestarteten TzServer.</summary>
	[Collection(TzServerCollection.Name)]
	public class SystemActionTests
	{
		readonly TzServerFixture fixture;

		public SystemActionTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void BackupDBSettingsTaskWritesTheInstanceSettingsToItsFile()
		{
			string file = Path.Combine(Path.GetTempPath(), "obbenix-dbsettings-" + Guid.NewGuid().ToString("N") + ".xml");
			try
			{
				var task = new AutomationTask(new BackupDBSettingsSettings { BackupFilePath = file }) { Name = "Einstellungen", Frequency = TaskFrequency.Once, ValueDate = DateTime.Now.AddMinutes(-1) };
				var manager = new AutomationManager(() => (TzNetClient)fixture.Server.CreateNetClient());
				manager.Tasks.Add(task);

				Assert.Equal(1, manager.RunDueTasks(DateTime.Now, CancellationToken.None).GetAwaiter().GetResult());
				Assert.True(task.IsLastSuccessfull, task.LastError);
				Assert.Equal(TzServer.Settings.Current.DBSettings.ToXML(new TzSettingsKey[1]), File.ReadAllText(file));
			}
			finally
			{
				File.Delete(file);
			}
		}

		// eine Aktion in der SQL-Sitzung des Mandanten (InitSQL), die nach dem Schreiben mit einer Ausnahme abbricht
		sealed class AbortingAction : RemoteAutomationAction
		{
			public override string ActionName => "Abbruch";
			protected override bool InitSQL => true;
			public override TzCommandError OnExecute(TzNetClient TZ_CI, IActionSettings settings)
			{
				CommandSession.Scalar(TZ_CI, $"INSERT INTO [CostCenter] ([clientFID], [code], [name]) VALUES ({TZ_CI.ClientID}, 'ABR1', 'Abbruch')");
				throw new InvalidOperationException("Abbruch");
			}
		}

		[Fact]
		public async Task TaskThatFailsInTheClientsSessionLeavesNothingWritten()
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				CommandSession.LoginTopUser(c);
				using (SqlConnection db = fixture.OpenDatabase())
				using (TzQuery answer = CommandSession.Ask(c, TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient((Guid)SqlStandInFixture.Exec(db, "SELECT [GUID] FROM [Client]"))))
					Assert.Equal(TzCommandError.OK, answer.Result);

				// die Ausnahme kommt bei der Aufgabe an; was die Aktion geschrieben hat, ist zurückgenommen
				await Assert.ThrowsAsync<InvalidOperationException>(() => new AbortingAction().Execute(null, null, c, CancellationToken.None));
				using (SqlConnection db = fixture.OpenDatabase())
					Assert.Equal(0, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT COUNT(*) FROM [CostCenter] WHERE [code] = 'ABR1'")));
			}
			finally
			{
				c.Close();
			}
		}
	}
}
