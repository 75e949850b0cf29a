using System;
using System.IO;
using IxtaVik;
using Obbenix.Tests.Client;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using PelvaTor;
using TelbeNix;
using Xunit;

namespace Obbenix.Tests.Admin
{
	/// <summary>
	/// XML-Wiederherstellung eines Mandanten über die Seite "XML Restore" des Agenten (026 TzXMLWizardControl mit
	/// TzXMLRestoreWizard: Mandantenliste über CMD_XML_RESTORE_WIZARD, die Datei als Anhang an CMD_XML_RESTORE; der Server
	/// ersetzt den Mandanten durch den Inhalt der Datei, SafeReplaceClient).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class XmlRestoreTests : IDisposable
	{
		readonly TzServerFixture fixture;
		readonly string folder = Path.Combine(Path.GetTempPath(), "obbenix-xmlrestore-" + Guid.NewGuid().ToString("N"));

		public XmlRestoreTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		/// <summary>Ein eigener Mandant (CMD_CLIENT_NEW), die Wiederherstellung ersetzt ihn</summary>
		int NewClient(string name, string code)
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				// der neue Mandant kommt in die Datenbank des offenen (wie in PelvaTor); die Migration des Agenten (AgentSystemTests)
				// hat der Instanz eine zweite Datenbank gegeben
				Guid open = (Guid)Scalar("SELECT [GUID] FROM [Client] WHERE [name] = @n", TzServerFixture.ClientName);
				using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(open)))
					Assert.Equal(TzCommandError.OK, answer.Result);
				TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1)), out int clientID);
				return clientID;
			}
		}

		object Scalar(string sql, string name)
		{
			using (var db = fixture.OpenDatabase())
				return SqlStandInFixture.Exec(db, sql, null, new System.Data.SqlClient.SqlParameter("@n", name));
		}

		/// <summary>Die Seite mit der Art, ihren Einträgen (Mandanten oder Dateien) und nur dem gewählten abgehakt, ausgeführt</summary>
		string RunPage(TzClient client, TzXMLWizardAction kind, TzXMLWizardAction list, string item)
		{
			using (var control = new TzXMLWizardControl())
			{
				control.Init(new TzXMLWizardSettings { BackupPath = folder, UseDateFolder = false, UseZIPArchive = false }, client, null);
				control.Start(new[] { kind, list });
				for (int i = 0; i < control.Items.Items.Count; i++)
					control.Items.SetItemChecked(i, control.Items.Items[i].ToString() == item);
				control.Start(new[] { TzXMLWizardAction.Options, TzXMLWizardAction.Process });
				return control.LogText;
			}
		}

		[Fact]
		public void TheBackupOfAClientIsRestoredOverIt()
		{
			const string name = "Rueckspiel AG";
			int clientID = NewClient(name, "RS");
			using (var db = fixture.OpenDatabase())
			{
				var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
				var centre = new TzDBManager(info, TzTable.CostCenter);
				centre.DataRow[TzCostCenterFilter.clientFID].Value = clientID;
				centre.DataRow[TzCostCenterFilter.code].Value = "XR1";
				centre.DataRow[TzCostCenterFilter.name].Value = "Wiederherstellung";
				Assert.True(centre.dbInsert() == TzCommandError.OK, info.LastError?.Message);
			}

			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				Assert.Contains(name + ": OK", RunPage(client, TzXMLWizardAction.ChooseBackup, TzXMLWizardAction.Data, name));
				// die Kostenstelle geht verloren und kommt mit der Datei zurück
				Scalar($"DELETE FROM [CostCenter] WHERE [clientFID] = {clientID}", name);
				string log = RunPage(client, TzXMLWizardAction.ChooseRestore, TzXMLWizardAction.File, name + ".xml");
				Assert.Contains(name + ".xml: OK", log);
				client.Disconnect();
			}
			Assert.Equal("Wiederherstellung", Scalar("SELECT [CostCenter].[name] FROM [CostCenter] JOIN [Client] ON [clientID] = [clientFID] WHERE [Client].[name] = @n AND [CostCenter].[code] = 'XR1'", name));
			// der ersetzte Mandant steht wieder im Cache des Servers
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				Assert.Equal(TzCommandError.OK, client.SetGlobalClientByName(name));
				client.Disconnect();
			}
		}

		[Fact]
		public void AFileThatIsNoBackupIsRefused()
		{
			const string name = "Kaputt AG";
			NewClient(name, "KP");
			File.WriteAllText(Path.Combine(folder, name + ".xml"), "keine Sicherung");
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				string log = RunPage(client, TzXMLWizardAction.ChooseRestore, TzXMLWizardAction.File, name + ".xml");
				// die Seite meldet den Fehler, seine Meldung steht im Protokoll des Assistenten (TzXMLWizard.ShowError)
				Assert.Contains(name + ".xml: " + TzLocalization.GetEnumText(TzCommandError.ERROR_MESSAGE), log);
				Assert.Contains("Data at the root level is invalid", File.ReadAllText(TzXMLWizard.ErrorLogPath));
				client.Disconnect();
			}
			// der Mandant bleibt
			Assert.NotNull(Scalar("SELECT [clientID] FROM [Client] WHERE [name] = @n", name));
		}
	}
}
