using System;
using System.Data;
using System.IO;
using System.Threading;
using ATM;
using IxtaVik;
using Obbenix.Tests.SqlServer;
using Obbenix.Tests.Server;
using PelvaTor;
using TelbeNix;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Import in den Mandanten am Server: der Parser liest die Datei, der PelvaTor-Client schickt dessen DataSet wie
	/// TzFormImport.ImportData (TzCommand.UpdateData mit den Tabellen des Tabellenfilters und "ImportSettings"), der
	/// Server (bllImportClient, TzDataManager) schreibt die Zeilen in die Firmendatenbank.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class ImportIntoClientTests : IDisposable
	{
		readonly TzServerFixture fixture;
		readonly string folder = Path.Combine(Path.GetTempPath(), "obbenix-import-" + Guid.NewGuid().ToString("N"));

		public ImportIntoClientTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		/// <summary>Anmeldung des PelvaTor-Clients als TopUser im Mandanten der Testsammlung</summary>
		TzClient Login()
		{
			TzClient client = new TzClient();
			client.UseSSL = false;
			string message;
			Assert.True(client.Connect("127.0.0.1:" + fixture.Server.Port, out message), message);
			client.LoginName = "TopUser";
			client.Password = string.Empty;
			for (int i = 0; !client.Login(out message); i++)
			{
				// nach einem falschen Passwort anderer Tests sperrt der Server den TopUser einige Sekunden
				Assert.True(client.CmdError == TzCommandError.NotCompatibleLogin && i < 20, message);
				Thread.Sleep(1000);
			}
			return client;
		}

		/// <summary>Einstellungen wie TzFormImport für den Import von Bestandteilen in den offenen Mandanten</summary>
		static TzImportSettings Settings()
		{
			TzImportSettings settings = new TzImportSettings();
			settings.ImportKind = TzImportKind.CUSTOM;
			settings.TableFilter = TzTypesSettings.DefaultTableFilter ^ TzTable.Client;
			settings.CodePage = 65001;
			return settings;
		}

		/// <summary>Führt den Parser aus wie TzFormImport; die Tabellen des Mandanten, nach denen er fragt, kommen leer</summary>
		static string Parse(TzParser parser)
		{
			string breakMessage = null;
			using (ManualResetEvent done = new ManualResetEvent(false))
			{
				parser.NeedData += delegate(TzParserEventArgs e)
				{
					e.DataTable = new TzDataRow(e.TableEnum).CreateTableSchema();
				};
				parser.DataParsed += delegate { done.Set(); };
				parser.BreakParsed += delegate(string message, bool byUser, Exception ex) { breakMessage = message; done.Set(); };
				parser.Start();
				Assert.True(done.WaitOne(30000), "Parser endet nicht");
			}
			return breakMessage;
		}

		/// <summary>
		/// Schickt das Ergebnis des Parsers wie TzFormImport.ImportData: nur Tabellen mit Zeilen, die der Tabellenfilter
		/// nennt, dazu die Einstellungen als Tabelle "ImportSettings"
		/// </summary>
		static TzQuery Import(TzClient client, TzParser parser, TzImportSettings settings)
		{
			DataSet ds = parser.ResultDS;
			using (TzQuery query = new TzQuery(null, TzCommand.UpdateData))
			{
				query.DS = ds;
				query.UseMemory = false;
				var tables = new System.Collections.Generic.List<string>();
				foreach (TzTable tableEnum in settings.TableFilter)
					tables.Add(TzTableProvider.Instance[tableEnum].TableName);
				for (int i = 0; i < ds.Tables.Count; )
				{
					DataTable t = ds.Tables[i];
					if (t.Rows.Count == 0 || !tables.Contains(t.TableName))
						ds.Tables.RemoveAt(i);
					else
						i++;
				}
				if (ds.Tables.Contains("ImportSettings"))
					ds.Tables.Remove("ImportSettings");
				ds.Tables.Add(TzConfigManager.Serialize(settings, "ImportSettings"));
				return client.ProcessQuery(query, false);
			}
		}

		static string Describe(TzQuery answer)
		{
			var sb = new System.Text.StringBuilder(answer.Result.ToString());
			foreach (DataTable t in answer.DS.Tables)
				foreach (DataRow r in t.Rows)
					sb.Append(" | ").Append(t.TableName).Append(": ").Append(string.Join("; ", r.ItemArray));
			return sb.ToString();
		}

		[Fact]
		public void TafCurrencyAndCostCentreLandInTheClientsDatabase()
		{
			string path = Path.Combine(folder, "mandant.taf");
			File.WriteAllLines(path, new[]
			{
				"{FCur CurId=JPY Rate=0.0061 Unit=100}",
				"{Acc AccId=K77 Text=\"Werkstatt\" Type=4}",
			});

			using (TzClient client = Login())
			{
				TzImportSettings settings = Settings();
				using (TAFParser parser = new TAFParser(settings, path, TAFParserSource.TAF))
				{
					parser.ClientFID = client.Client.ID;
					parser.ClientGuid = client.Client.GUID;
					Assert.Null(Parse(parser));
					using (TzQuery answer = Import(client, parser, settings))
						Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
				}
				int clientID = client.Client.ID;
				client.Disconnect();

				using (var db = fixture.OpenDatabase())
				{
					Assert.Equal(1, Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT COUNT(*) FROM [Currency] WHERE [clientFID] = {clientID} AND [isoCode] = 'JPY'")));
					Assert.Equal("Werkstatt", SqlStandInFixture.Exec(db, $"SELECT [name] FROM [CostCenter] WHERE [clientFID] = {clientID} AND [code] = 'K77'"));
				}
			}
		}
	}
}
