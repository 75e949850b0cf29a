using System;
using System.IO;
using System.Threading;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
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
	}
}
