using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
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

		TzClient Login() => Login(fixture);

		/// <summary>Anmeldung des PelvaTor-Clients als TopUser im Mandanten der Testsammlung</summary>
		internal static TzClient Login(TzServerFixture fixture)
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
				Assert.True(client.CmdError == TzCommandError.AccountLockedTryLater && i < 20, message);
				Thread.Sleep(1000);
			}
			// andere Tests wechseln den Mandanten des TopUser
			Assert.Equal(TzCommandError.OK, client.SetGlobalClientByName(TzServerFixture.ClientName));
			return client;
		}

		/// <summary>ID des Mandanten in der Firmendatenbank (der Client nummeriert seine Mandanten selbst)</summary>
		int ClientID()
		{
			using (var db = fixture.OpenDatabase())
				return Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [clientID] FROM [Client] WHERE [name] = @n", null,
					new System.Data.SqlClient.SqlParameter("@n", TzServerFixture.ClientName)));
		}

		/// <summary>Einstellungen wie TzFormImport für den Import von Bestandteilen in den offenen Mandanten</summary>
		internal static TzImportSettings Settings()
		{
			TzImportSettings settings = new TzImportSettings();
			settings.ImportKind = TzImportKind.CUSTOM;
			settings.TableFilter = TzTypesSettings.DefaultTableFilter ^ TzTable.Client;
			settings.CodePage = 65001;
			return settings;
		}

		/// <summary>Führt den Parser aus wie TzFormImport; die Tabellen des Mandanten, nach denen er fragt, kommen leer</summary>
		internal static string Parse(TzParser parser)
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
		internal static TzQuery Import(TzClient client, TzParser parser, TzImportSettings settings)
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
				"{FCur CurId=SEK Rate=0.082 Unit=1}",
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
				int clientID = ClientID();
				client.Disconnect();

				using (var db = fixture.OpenDatabase())
				{
					Assert.Equal(1, Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT COUNT(*) FROM [Currency] WHERE [clientFID] = {clientID} AND [isoCode] = 'SEK'")));
					Assert.Equal("Werkstatt", SqlStandInFixture.Exec(db, $"SELECT [name] FROM [CostCenter] WHERE [clientFID] = {clientID} AND [code] = 'K77'"));
				}
			}
		}

		/// <summary>
		/// Ein Benutzer der Sicherung (sie trägt kein Kennwort), den der Server nicht kennt, wird angelegt, kommt aber ohne
		/// Kennwort nicht herein (inaktiv: die Demolizenz zählt ihn nicht zu ihren zwei Benutzern; ein Inaktiver mit
		/// richtigem Kennwort bekäme AccountForbidden)
		/// </summary>
		[Fact]
		public void AnImportedUserUnknownToTheServerCannotLogInWithAnEmptyPassword()
		{
			string login = "imp" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DataTable users = new TzDataRow(TzTable.UserAccount).CreateTableSchema();
			DataRow user = users.NewRow();
			user[TzAttributProvider.GetShortName(TzUserAccountFilter.userID)] = 1;
			user[TzAttributProvider.GetShortName(TzUserAccountFilter.login)] = login;
			user[TzAttributProvider.GetShortName(TzUserAccountFilter.name)] = "Importiert";
			user[TzAttributProvider.GetShortName(TzUserAccountFilter.isInactive)] = true;
			users.Rows.Add(user);

			using (TzClient client = Login())
			{
				var ds = new DataSet("DS");
				ds.Tables.Add(users);
				ds.Tables.Add(TzConfigManager.Serialize(Settings(), "ImportSettings"));
				using (TzQuery query = new TzQuery(null, TzCommand.UpdateData) { DS = ds, UseMemory = false })
				using (TzQuery answer = client.ProcessQuery(query, false))
					Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
				client.Disconnect();
			}

			using (var db = fixture.OpenDatabase())
				Assert.Equal(1, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT COUNT(*) FROM [UserAccount] WHERE [login] = @l", null,
					new System.Data.SqlClient.SqlParameter("@l", login))));
			using (TzClient client = new TzClient())
			{
				client.UseSSL = false;
				Assert.True(client.Connect("127.0.0.1:" + fixture.Server.Port, out string message), message);
				client.LoginName = login;
				client.Password = string.Empty;
				Assert.False(client.Login(out message));
				Assert.Equal(TzCommandError.InvalidLoginOrPassword, client.CmdError);
			}
		}

		/// <summary>Nach dem Import stehen die Bäume (FRTree) des Mandanten in der Datenbank an den Positionen 0, 1, ...</summary>
		[Fact]
		public void ImportedTreesAreRenumberedInTheClientsDatabase()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
			DataTable trees = new TzDataRow(TzTable.FRTree).CreateTableSchema();
			using (TzClient client = Login())
			{
				foreach (int order in new[] { 50, 70 })
				{
					DataRow tree = trees.NewRow();
					tree[TzAttributProvider.GetShortName(TzFRTreeFilter.frTreeID)] = order;
					tree[TzAttributProvider.GetShortName(TzFRTreeFilter.clientFID)] = client.Client.ID;
					tree[TzAttributProvider.GetShortName(TzFRTreeFilter.treeOrder)] = order;
					tree[TzAttributProvider.GetShortName(TzFRTreeFilter.name)] = "Baum " + order + " " + suffix;
					tree[TzAttributProvider.GetShortName(TzFRTreeFilter.treeType)] = (int)TzFRTreeType.FinancialRatio;
					trees.Rows.Add(tree);
				}
				var ds = new DataSet("DS");
				ds.Tables.Add(trees);
				ds.Tables.Add(TzConfigManager.Serialize(Settings(), "ImportSettings"));
				using (TzQuery query = new TzQuery(null, TzCommand.UpdateData) { DS = ds, UseMemory = false })
				using (TzQuery answer = client.ProcessQuery(query, false))
					Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
				client.Disconnect();
			}

			int clientID = ClientID();
			using (var db = fixture.OpenDatabase())
			{
				int count = Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT COUNT(*) FROM [FRTree] WHERE [clientFID] = {clientID}"));
				Assert.Equal(count - 2, Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT [treeOrder] FROM [FRTree] WHERE [clientFID] = {clientID} AND [name] = 'Baum 50 {suffix}'")));
				Assert.Equal(count - 1, Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT [treeOrder] FROM [FRTree] WHERE [clientFID] = {clientID} AND [name] = 'Baum 70 {suffix}'")));
			}
		}

		/// <summary>TAF-Datei mit einem Kassen- und einem Ertragskonto und einem Beleg, der vom einen aufs andere bucht</summary>
		string TafWithAccountsAndBooking(string cash, string revenue, string text)
		{
			string path = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".taf");
			File.WriteAllLines(path, new[]
			{
				$"{{Acc AccId={cash} Text=\"Kasse Filiale\" Type=0}}",
				$"{{Acc AccId={revenue} Text=\"Ertrag Filiale\" Type=3}}",
				"{Blg BlgNr=7 Date=15.03.2026",
				$"  {{Bk AccId={cash} CAcc={revenue} Type=0 ValNt=80 Text=\"{text}\"}}",
				$"  {{Bk AccId={revenue} CAcc={cash} Type=1 ValNt=80 Text=\"{text}\"}}",
				"}",
			});
			return path;
		}

		/// <summary>
		/// Der Mandant der Testsammlung hat keinen Kontenplan: neue Konten kommen in den Hauptkontenplan (isMaster) und je
		/// nach Art in den Kontobereich der Bilanz oder der Erfolgsrechnung; fehlen sie, werden sie hier angelegt.
		/// </summary>
		void EnsureChartOfAccounts()
		{
			int clientID = ClientID();
			using (var db = fixture.OpenDatabase())
			{
				if (Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT COUNT(*) FROM [COA] WHERE [clientFID] = {clientID} AND [isMaster] = 1")) == 0)
					SqlStandInFixture.Exec(db, $"INSERT INTO [COA] ([clientFID], [name], [isMaster]) VALUES ({clientID}, 'Kontenplan', 1)");
				if (Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT COUNT(*) FROM [AccountArea] WHERE [clientFID] = {clientID}")) == 0)
				{
					SqlStandInFixture.Exec(db, $"INSERT INTO [AccountArea] ([clientFID], [name], [balanceOrNominal]) VALUES ({clientID}, 'Bilanz', 1)");
					SqlStandInFixture.Exec(db, $"INSERT INTO [AccountArea] ([clientFID], [name], [balanceOrNominal]) VALUES ({clientID}, 'Erfolgsrechnung', 0)");
				}
			}
		}

		void ImportTaf(string path)
		{
			EnsureChartOfAccounts();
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
				client.Disconnect();
			}
		}

		/// <summary>Konten des Mandanten mit dieser Nummer im Hauptkontenplan (Knoten und Konto)</summary>
		static string AccountsWithCode(int clientID, string code)
		{
			return "FROM [Account] a JOIN [COATreeView] n ON n.[coaTreeViewID] = a.[coaTreeViewFID] JOIN [COA] c ON c.[coaID] = n.[coaFID] " +
				$"WHERE c.[clientFID] = {clientID} AND c.[isMaster] = 1 AND n.[code] = '{code}'";
		}

		[Fact]
		public void TafAccountsLandInTheChartOfAccountsAndTheBookingPostsOnThem()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
			string cash = "KA" + suffix, revenue = "ER" + suffix;
			ImportTaf(TafWithAccountsAndBooking(cash, revenue, "TAF Barverkauf " + suffix));
			int clientID = ClientID();

			using (var db = fixture.OpenDatabase())
			{
				// je ein Konto mit Art, Bezeichnung und einem Kontoknoten, der auf das Konto zeigt
				Assert.Equal(1, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT COUNT(*) " + AccountsWithCode(clientID, cash))));
				int cashID = Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT a.[accountID] " + AccountsWithCode(clientID, cash)));
				int revenueID = Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT a.[accountID] " + AccountsWithCode(clientID, revenue)));
				Assert.Equal((int)TzAccountTypeEnum.Assets, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT a.[accTypeFID] " + AccountsWithCode(clientID, cash))));
				Assert.Equal((int)TzAccountTypeEnum.Revenue, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT a.[accTypeFID] " + AccountsWithCode(clientID, revenue))));
				Assert.Equal("Kasse Filiale", SqlStandInFixture.Exec(db, "SELECT n.[name] " + AccountsWithCode(clientID, cash)));
				Assert.Equal(cashID, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT n.[accountFID] " + AccountsWithCode(clientID, cash))));
				Assert.Equal((int)TzTreeItemType.Account, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT n.[type] " + AccountsWithCode(clientID, cash))));
				// eine Saldozeile je Geschäftsjahr des Mandanten
				Assert.Equal(Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT COUNT(*) FROM [FiscalYear] WHERE [clientFID] = {clientID}")),
					Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT COUNT(*) FROM [Balance] WHERE [accountFID] = {cashID}")));

				// die Buchungen des Belegs zeigen auf die neuen Konten, nicht auf die Nummern des Parsers
				string postings = $"FROM [Posting] WHERE [text] = 'TAF Barverkauf {suffix}'";
				Assert.Equal(cashID, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [accountFID] " + postings + " AND [isDebit] = 1")));
				Assert.Equal(revenueID, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [accountFID] " + postings + " AND [isDebit] = 0")));
			}
		}

		[Fact]
		public void ATafAccountWhoseNumberTheClientHasIsNotCreatedAgainAndItsBookingUsesTheExistingOne()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
			string cash = "KA" + suffix, revenue = "ER" + suffix;
			ImportTaf(TafWithAccountsAndBooking(cash, revenue, "TAF erster " + suffix));
			ImportTaf(TafWithAccountsAndBooking(cash, revenue, "TAF zweiter " + suffix));
			int clientID = ClientID();

			using (var db = fixture.OpenDatabase())
			{
				Assert.Equal(1, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT COUNT(*) " + AccountsWithCode(clientID, cash))));
				int cashID = Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT a.[accountID] " + AccountsWithCode(clientID, cash)));
				Assert.Equal(cashID, Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT [accountFID] FROM [Posting] WHERE [text] = 'TAF zweiter {suffix}' AND [isDebit] = 1")));
			}
		}

		// Ein Konto, dessen Art keine der vier Kontoarten ist (aus einer Datei eines anderen Programms), weist der Server ab:
		// der Import wird abgebrochen, vom Konto wird nichts geschrieben.
		[Fact]
		public void AnAccountOfUnknownTypeIsRefusedAndNothingOfItIsWritten()
		{
			EnsureChartOfAccounts();
			string code = "UA" + Guid.NewGuid().ToString("N").Substring(0, 6);
			string path = Path.Combine(folder, "unbekannt.taf");
			File.WriteAllLines(path, new[] { $"{{Acc AccId={code} Text=\"Unbekannte Art\" Type=0}}" });
			using (TzClient client = Login())
			{
				TzImportSettings settings = Settings();
				using (TAFParser parser = new TAFParser(settings, path, TAFParserSource.TAF))
				{
					parser.ClientFID = client.Client.ID;
					parser.ClientGuid = client.Client.GUID;
					Assert.Null(Parse(parser));
					DataTable accounts = parser.ResultDS.Tables[TzTableProvider.Instance[TzTable.Account].TableName];
					accounts.Rows[0][TzAttributProvider.GetShortName(TzAccountFilter.accTypeFID)] = 9;
					using (TzQuery answer = Import(client, parser, settings))
						Assert.Equal(TzCommandError.JS_ImportCanceled, answer.Result);
				}
				client.Disconnect();
			}
			int clientID = ClientID();
			using (var db = fixture.OpenDatabase())
			{
				Assert.Equal(0, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT COUNT(*) " + AccountsWithCode(clientID, code))));
				Assert.Equal(0, Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT COUNT(*) FROM [COATreeView] WHERE [code] = '{code}'")));
			}
		}

		/// <summary>Ein Abacus-Satz (56 Felder), belegt sind die, die der Parser liest</summary>
		static string AbacusRecord(string nr, string date, string account, string contraAccount, string text, string amount)
		{
			string[] f = new string[56];
			for (int i = 0; i < f.Length; i++) f[i] = string.Empty;
			f[0] = nr; f[2] = date; f[3] = account; f[4] = contraAccount; f[5] = "\"" + text + "\"";
			f[6] = amount; f[8] = "S"; f[15] = "B"; f[20] = "0"; f[23] = "CHF"; f[24] = "CHF";
			f[36] = "0"; f[43] = "0"; f[55] = "0";
			return string.Join(",", f);
		}

		// Eine Abacus-Buchung nennt ihre Konten nur mit der Nummer: ihre Buchungen bekommen die Konten des Mandanten mit diesen Nummern.
		[Fact]
		public void AnAbacusBookingPostsOnTheClientsAccountsOfItsNumbers()
		{
			string suffix = new Random().Next(10000, 99999).ToString();
			string cash = "8" + suffix, revenue = "9" + suffix;
			ImportTaf(TafWithAccountsAndBooking(cash, revenue, "TAF Vorlauf " + suffix));
			int clientID = ClientID();
			using (TzClient client = Login())
			{
				string path = Path.Combine(folder, "nummern.csv");
				File.WriteAllLines(path, new[] { AbacusRecord("1", "16.03.2026", cash, revenue, "Abacus Nummern " + suffix, "40.00") });
				TzImportSettings settings = Settings();
				using (TzAbacusCSVParser parser = new TzAbacusCSVParser(settings, path))
				{
					parser.ClientFID = client.Client.ID;
					parser.ClientGuid = client.Client.GUID;
					Assert.Null(Parse(parser));
					using (TzQuery answer = Import(client, parser, settings))
						Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
				}
				client.Disconnect();
			}
			using (var db = fixture.OpenDatabase())
			{
				int cashID = Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT a.[accountID] " + AccountsWithCode(clientID, cash)));
				int revenueID = Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT a.[accountID] " + AccountsWithCode(clientID, revenue)));
				string postings = $"FROM [Posting] WHERE [text] = 'Abacus Nummern {suffix}'";
				Assert.Equal(cashID, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [accountFID] " + postings + " AND [isDebit] = 1")));
				Assert.Equal(revenueID, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [accountFID] " + postings + " AND [isDebit] = 0")));
			}
		}

		[Fact]
		public void AbacusBookingLandsAsTransactionWithItsPostings()
		{
			using (TzClient client = Login())
			{
				int clientID = ClientID();
				string path = Path.Combine(folder, "journal.csv");
				File.WriteAllLines(path, new[] { AbacusRecord("1", "15.03.2026", "1091", "3291", "Abacus Barverkauf", "250.00") });
				TzImportSettings settings = Settings();
				using (TzAbacusCSVParser parser = new TzAbacusCSVParser(settings, path))
				{
					parser.ClientFID = client.Client.ID;
					parser.ClientGuid = client.Client.GUID;
					Assert.Null(Parse(parser));
					using (TzQuery answer = Import(client, parser, settings))
						Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
				}
				client.Disconnect();

				using (var db = fixture.OpenDatabase())
				{
					// ein Beleg im Geschäftsjahr 2026 des Mandanten mit der Soll- und der Habenbuchung über 250
					string postings = "FROM [Posting] p JOIN [Transaction] t ON t.[transactionID] = p.[transactionFID] " +
						$"JOIN [FiscalYear] f ON f.[fiscalYearID] = t.[fiscalYearFID] WHERE f.[clientFID] = {clientID} AND p.[text] = 'Abacus Barverkauf'";
					Assert.Equal(1, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT COUNT(DISTINCT p.[transactionFID]) " + postings)));
					Assert.Equal(250m, Convert.ToDecimal(SqlStandInFixture.Exec(db, "SELECT SUM(p.[amount]) " + postings + " AND p.[isDebit] = 1")));
					Assert.Equal(250m, Convert.ToDecimal(SqlStandInFixture.Exec(db, "SELECT SUM(p.[amount]) " + postings + " AND p.[isDebit] = 0")));
					Assert.Equal(new DateTime(2026, 3, 15), Convert.ToDateTime(SqlStandInFixture.Exec(db, "SELECT MAX(t.[docDate]) " + postings)));
				}
			}
		}

		// Abacus-Kontenplan mit Periodensalden (IFKPLAN): das Konto, das der Benutzer als Ergebnis wählt (TzFormResultAccount,
		// vorgeschlagen 2991), wird zum Ergebnis-Element des Hauptkontenplans; die übrigen werden Konten.
		[Fact]
		public void TheChosenResultAccountOfAnAbacusChartLandsAsResultNode()
		{
			EnsureChartOfAccounts();
			string suffix = new Random().Next(100, 999).ToString();
			string cash = "10" + suffix, bank = "11" + suffix, revenue = "30" + suffix;
			string path = Path.Combine(folder, "kontenplan.csv");
			File.WriteAllLines(path, new[] { "0,IFKPLAN,1", $"1,K,2,{cash},3,Kasse,1,CHF,A", $"1,K,2,{bank},3,Bank,1,CHF,A",
				"1,K,2,2991,3,Jahresgewinn,1,CHF,B", $"1,K,2,{revenue},3,Ertrag,1,CHF,C" });
			using (TzClient client = Login())
			{
				TzImportSettings settings = Settings();
				using (TzAbacusCSVParser parser = new TzAbacusCSVParser(settings, path))
				using (var chosen = new CancellationTokenSource())
				{
					parser.ClientFID = client.Client.ID;
					parser.ClientGuid = client.Client.GUID;
					// der Benutzer nimmt das vorgeschlagene Konto
					Task.Run(() =>
					{
						while (!chosen.IsCancellationRequested)
						{
							foreach (Form f in Application.OpenForms.OfType<TzFormResultAccount>().ToList())
								f.BeginInvoke((Action)(() => f.DialogResult = DialogResult.OK));
							Thread.Sleep(200);
						}
					});
					Assert.Null(Parse(parser));
					chosen.Cancel();
					using (TzQuery answer = Import(client, parser, settings))
						Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
				}
				client.Disconnect();
			}
			int clientID = ClientID();
			using (var db = fixture.OpenDatabase())
			{
				string nodes = $"FROM [COATreeView] n JOIN [COA] c ON c.[coaID] = n.[coaFID] WHERE c.[clientFID] = {clientID} AND c.[isMaster] = 1 AND n.[code] = '2991'";
				Assert.Equal((int)TzTreeItemType.Result, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT n.[type] " + nodes)));
				Assert.Equal("Jahresgewinn", SqlStandInFixture.Exec(db, "SELECT n.[name] " + nodes));
				Assert.Equal(0, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT COUNT(*) " + AccountsWithCode(clientID, "2991"))));
				foreach (string code in new[] { cash, bank, revenue })
					Assert.Equal(1, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT COUNT(*) " + AccountsWithCode(clientID, code))));
			}
		}
	}
}
