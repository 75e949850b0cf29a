using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using ATM;
using IxtaVik;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using PelvaTor;
using TelbeNix;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// XML-Sicherung eines Mandanten mit dem Assistenten (026 TzXMLBackupWizard: Mandantenliste über CMD_XML_BACKUP_WIZARD,
	/// Sicherung über CMD_XML_BACKUP, die Datei kommt als Anhang und wird im Sicherungsordner abgelegt) und ihre
	/// Wiederherstellung über den Import der XML-Datei (TzXMLParser, TzCommand.UpdateData wie TzFormImport).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class XmlClientBackupTests : IDisposable
	{
		readonly TzServerFixture fixture;
		readonly string folder = Path.Combine(Path.GetTempPath(), "obbenix-xmlbackup-" + Guid.NewGuid().ToString("N"));

		public XmlClientBackupTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		TzClient Login() => ImportIntoClientTests.Login(fixture);

		object Scalar(string sql)
		{
			using (var db = fixture.OpenDatabase())
				return SqlStandInFixture.Exec(db, sql, null, new System.Data.SqlClient.SqlParameter("@n", TzServerFixture.ClientName));
		}

		[Fact]
		public void TheBackupOfAClientIsWrittenAndItsCostCentreRestoredFromIt()
		{
			int clientID = Convert.ToInt32(Scalar("SELECT [clientID] FROM [Client] WHERE [name] = @n"));
			using (var db = fixture.OpenDatabase())
			{
				var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
				var centre = new TzDBManager(info, TzTable.CostCenter);
				centre.DataRow[TzCostCenterFilter.clientFID].Value = clientID;
				centre.DataRow[TzCostCenterFilter.code].Value = "XB1";
				centre.DataRow[TzCostCenterFilter.name].Value = "Sicherung";
				Assert.True(centre.dbInsert() == TzCommandError.OK, info.LastError?.Message);
			}

			string backupFile;
			using (TzClient client = Login())
			{
				var wizard = new TzXMLBackupWizard(client, false);
				wizard.Settings = new TzXMLWizardSettings
				{
					BackupPath = folder,
					UseDateFolder = false,
					UseZIPArchive = false,
					LogManager = new TzLogManager(Path.Combine(folder, "wizard.log"), TzXMLWizard.ErrorSourceName, null, true),
				};

				// die Mandanten, die der Server zur Sicherung anbietet
				Assert.True(wizard.GetClientTable(), File.Exists(Path.Combine(folder, "wizard.log")) ? File.ReadAllText(Path.Combine(folder, "wizard.log")) : null);
				TzDataRow muster = wizard.ClientTable.Rows.Cast<TzDataRow>().Single(r => r[TzClientFilter.name].StringTrimValue == TzServerFixture.ClientName);

				Assert.Equal(TzCommandError.OK, wizard.ProcessClient(muster));
				backupFile = Path.Combine(folder, TzUtils.CreateClientXMLName(muster[TzClientFilter.code].StringTrimValue, TzServerFixture.ClientName) + ".xml");
				Assert.True(File.Exists(backupFile), string.Join(", ", Directory.GetFiles(folder)));
				client.Disconnect();
			}

			// die Sicherung enthält den Mandanten und seine Kostenstelle
			using (DataSet backup = new DataSet())
			{
				backup.ReadXml(backupFile);
				Assert.Equal(TzServerFixture.ClientName, ((string)backup.Tables[TzTableProvider.Instance[TzTable.Client].TableName].Rows[0]["name"]).Trim());
				Assert.Contains(backup.Tables[TzTableProvider.Instance[TzTable.CostCenter].TableName].Rows.Cast<DataRow>(), r => (string)r["code"] == "XB1");
			}
			// der Zeitpunkt der Sicherung steht beim Mandanten
			Assert.NotEqual(DBNull.Value, Scalar("SELECT [backupTS] FROM [Client] WHERE [name] = @n"));

			// verloren und aus der Sicherung wiederhergestellt (Import der XML-Datei wie TzFormImport, nur die Kostenstellen)
			Scalar($"DELETE FROM [CostCenter] WHERE [clientFID] = {clientID} AND [code] = 'XB1'");
			using (TzClient client = Login())
			{
				TzImportSettings settings = new TzImportSettings();
				settings.ImportKind = TzImportKind.CUSTOM;
				settings.TableFilter = TzFilter.EmptyFilter | TzTable.CostCenter;
				settings.CodePage = 65001;
				using (TzXMLParser parser = new TzXMLParser(settings, backupFile))
				{
					string breakMessage = null;
					using (ManualResetEvent done = new ManualResetEvent(false))
					{
						parser.DataParsed += delegate { done.Set(); };
						parser.BreakParsed += delegate(string text, bool byUser, Exception ex) { breakMessage = text; done.Set(); };
						parser.Start();
						Assert.True(done.WaitOne(30000), "Parser endet nicht");
					}
					Assert.Null(breakMessage);

					DataSet ds = parser.ResultDS;
					string costCentres = TzTableProvider.Instance[TzTable.CostCenter].TableName;
					for (int i = ds.Tables.Count - 1; i >= 0; i--)
						if (ds.Tables[i].TableName != costCentres)
							ds.Tables.RemoveAt(i);
					ds.Tables.Add(TzConfigManager.Serialize(settings, "ImportSettings"));
					using (TzQuery query = new TzQuery(null, TzCommand.UpdateData) { DS = ds, UseMemory = false })
					using (TzQuery answer = client.ProcessQuery(query, false))
						Assert.Equal(TzCommandError.OK, answer.Result);
				}
				client.Disconnect();
			}
			Assert.Equal("Sicherung", Scalar($"SELECT [name] FROM [CostCenter] WHERE [clientFID] = {clientID} AND [code] = 'XB1'"));
		}
		[Fact]
		public void TheWizardPageOfTheAgentWritesTheBackupOfTheCheckedClient()
		{
			using (TzClient client = Login())
			using (var control = new TzXMLWizardControl())
			{
				control.Init(new TzXMLWizardSettings { BackupPath = folder, UseDateFolder = false, UseZIPArchive = false }, client, null);
				// Art und Mandanten des Servers (CMD_XML_BACKUP_WIZARD), gesichert wird nur der Mandant der Testsammlung
				control.Start(new[] { TzXMLWizardAction.ChooseBackup, TzXMLWizardAction.Data });
				for (int i = 0; i < control.Items.Items.Count; i++)
					control.Items.SetItemChecked(i, control.Items.Items[i].ToString() == TzServerFixture.ClientName);
				control.Start(new[] { TzXMLWizardAction.Options, TzXMLWizardAction.Process });

				Assert.Contains(TzServerFixture.ClientName + ": OK", control.LogText);
				string file = Path.Combine(folder, TzServerFixture.ClientName + ".xml");
				Assert.True(File.Exists(file), control.LogText);
				using (DataSet backup = new DataSet())
				{
					backup.ReadXml(file);
					Assert.Equal(TzServerFixture.ClientName, ((string)backup.Tables[TzTableProvider.Instance[TzTable.Client].TableName].Rows[0]["name"]).Trim());
				}
				client.Disconnect();
			}
		}
	}
}
