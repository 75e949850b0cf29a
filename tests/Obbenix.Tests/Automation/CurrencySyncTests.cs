using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using DradeRia.Types;
using IxtaVik;
using MelroVik.ClientLibrary.Services;
using Obbenix.Tests.Online;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using TzNetClient = JalraRex.TzNetClient;
using TzServer = JalraRex.TzServer;
using RenvaVex;
using TelbeNix.Core.Online;
using Xunit;
using static Obbenix.Tests.Server.DataViewTests;

namespace Obbenix.Tests.Automation
{
	/// <summary>
	/// Kurssynchronisation (CMD_MD_CURRENCY_RATE_SYNCHRONIZE) mit den Kursen des Kursdienstes (Cloud-Stand-in), wie 015
	/// TzFormSyncCurrency und SyncCurrencyAction sie schicken, gegen einen im Test gestarteten TzServer.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class CurrencySyncTests : IClassFixture<CloudStandIn>
	{
		readonly TzServerFixture fixture;
		readonly CloudStandIn cloud;

		public CurrencySyncTests(TzServerFixture fixture, CloudStandIn cloud)
		{
			this.fixture = fixture;
			this.cloud = cloud;
		}

		static DataSet SyncInput(Guid clientGuid, DataTable rates)
		{
			var ds = new DataSet("DS");
			DataTable clients = ds.Tables.Add("Client");
			clients.Columns.Add("GUID", typeof(Guid));
			clients.Rows.Add(clientGuid);
			ds.Tables.Add(rates.Copy());
			return ds;
		}

		[Fact]
		public void MonthlyRatesOfTheCloudAreStoredPerCurrencyOfTheClient()
		{
			var license = (TzLicenseInstance)FormatterServices.GetUninitializedObject(typeof(TzLicenseInstance));
			license.Company = "Muster AG";
			license.InstallCode = "INST-0815";
			license.LicenseCode = "LIC-4711";
			ServiceLocator.InitializeMelroVik("anna", cloud.Url, cloud.Url, license);
			DataTable rates = CurrencyTableRetreiver.GetCurrencyTable("CHF", true, new DateTime(2025, 3, 15), CancellationToken.None).GetAwaiter().GetResult();

			// die Währungen des Mandanten: Euro und Yen je Einheit 1 (der Dienst nennt den Yen je 100)
			int eur, jpy;
			using (SqlConnection db = fixture.OpenDatabase())
			{
				int client = Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [clientID] FROM [Client]"));
				eur = Convert.ToInt32(SqlStandInFixture.Exec(db, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({client}, 'EUR', 'Euro', 1, 1); SELECT SCOPE_IDENTITY()"));
				jpy = Convert.ToInt32(SqlStandInFixture.Exec(db, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({client}, 'JPY', 'Yen', 1, 1); SELECT SCOPE_IDENTITY()"));
			}

			using (Connection c = fixture.Connect())
			{
				Guid clientGuid = LoginWithClient(c);
				// zweimal: derselbe Tag ersetzt den Kurs, statt einen zweiten anzulegen
				for (int i = 0; i < 2; i++)
				{
					using (TzQuery answer = c.Ask(TzCommand.CMD_MD_CURRENCY_RATE_SYNCHRONIZE, SyncInput(clientGuid, rates)))
						Assert.Equal(TzCommandError.OK, answer.Result);
				}
			}

			using (SqlConnection db = fixture.OpenDatabase())
			{
				var stored = new DataTable();
				using (var read = new SqlCommand($"SELECT [currencyFID], [dateFrom], [rate] FROM [CurrencyRate] WHERE [currencyFID] IN ({eur}, {jpy}) ORDER BY [currencyFID], [dateFrom]", db))
					stored.Load(read.ExecuteReader());
				var rows = stored.Rows.Cast<DataRow>().Select(r => (Convert.ToInt32(r["currencyFID"]), Convert.ToDateTime(r["dateFrom"]), Convert.ToDecimal(r["rate"]))).ToList();
				Assert.Equal(new[]
				{
					(eur, new DateTime(2025, 3, 1), 0.9412m),
					(eur, new DateTime(2025, 4, 1), 0.9390m),
					(jpy, new DateTime(2025, 3, 1), 0.005921m),
				}, rows.Where(r => r.Item1 == eur || r.Item2.Month == 3).ToArray());
				Assert.Equal(2, rows.Count(r => r.Item1 == eur));
			}
		}

		/// <summary>
		/// Kursdienst des Cloud-Stand-ins; Leitwährung (IsDefault) des Mandanten Franken, dazu das Pfund ohne Kurse (beide nur
		/// einmal angelegt, auch wenn mehrere Tests sie brauchen); der Server liest den Mandanten neu in seinen Cache
		/// </summary>
		internal static void KeyCurrencyChfWithPound(TzServerFixture fixture, CloudStandIn cloud, out int gbp, out Guid clientGuid)
		{
			var license = (TzLicenseInstance)FormatterServices.GetUninitializedObject(typeof(TzLicenseInstance));
			license.Company = "Muster AG";
			license.InstallCode = "INST-0815";
			license.LicenseCode = "LIC-4711";
			ServiceLocator.InitializeMelroVik("anna", cloud.Url, cloud.Url, license);

			using (SqlConnection db = fixture.OpenDatabase())
			{
				int client = Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [clientID] FROM [Client]"));
				clientGuid = (Guid)SqlStandInFixture.Exec(db, "SELECT [GUID] FROM [Client]");
				int chf = CurrencyOf(db, client, "CHF", "Franken");
				gbp = CurrencyOf(db, client, "GBP", "Pfund");
				SqlStandInFixture.Exec(db, $"UPDATE [IsDefault] SET [defCurrencyFID] = {chf} WHERE [clientFID] = {client}");
				SqlStandInFixture.Exec(db, $"DELETE FROM [CurrencyRate] WHERE [currencyFID] = {gbp}");
			}
			DradeRen database = TzServer.Settings.Current.GetDatabases(true).Single();
			// der Server liest den geänderten Mandanten neu in seinen Cache (wie TzClientManager.EndImport)
			using (TzNetClient admin = NetClientOf(fixture, clientGuid))
			{
				// ausserhalb eines Befehls: die Sitzung des Mandanten, wie sie die Tabellenmanager im Import haben
				CommandSession.Open(admin);
				MethodInfo refresh = typeof(TzNetClient).Assembly.GetType("JalraRex.ClientHelper").GetMethod("RefreshClientCache",
					BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(TzNetClient), typeof(Guid), typeof(TzDataTable), typeof(TzDataTable), typeof(DradeRen) }, null);
				Assert.Equal(TzCommandError.OK, (TzCommandError)refresh.Invoke(null, new object[] { admin, clientGuid, null, null, database }));
			}
		}

		static int CurrencyOf(SqlConnection db, int client, string isoCode, string name)
		{
			object id = SqlStandInFixture.Exec(db, $"SELECT [currencyID] FROM [Currency] WHERE [clientFID] = {client} AND [isoCode] = '{isoCode}'");
			if (id == null || id is DBNull)
				id = SqlStandInFixture.Exec(db, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({client}, '{isoCode}', '{name}', 1, 1); SELECT SCOPE_IDENTITY()");
			return Convert.ToInt32(id);
		}

		/// <summary>Interner Client des Servers, mit dem Benutzer des Mandanten angemeldet und dem Mandanten der Aufgabe</summary>
		internal static TzNetClient NetClientOf(TzServerFixture fixture, Guid clientGuid)
		{
			var client = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				var row = new TzDataRow(TzTable.GlobalLogin);
				row[TzGlobalLoginFilter.login].Value = "TopUser";
				row[TzGlobalLoginFilter.password].Value = string.Empty;
				row[TzGlobalLoginFilter.isSysLogin].Value = false;
				row[TzGlobalLoginFilter.version].Value = TzTypesSettings.LoginVersion.ToString();
				using (var login = new TzQuery(null, TzCommand.CMD_GLOBAL_LOGIN) { DS = new DataSet("DS") })
				{
					login.DS.Tables.Add(row.ExportToDataTable());
					using (TzQuery answer = client.ProcessQuery(login, false))
						Assert.Equal(TzCommandError.OK, answer.Result);
				}
				var ds = new DataSet("DS");
				DataTable current = ds.Tables.Add("Current");
				current.Columns.Add("currClientGUID", typeof(Guid));
				current.Rows.Add(clientGuid);
				using (var set = new TzQuery(null, TzCommand.CMD_GLOBAL_CLIENT_SET) { DS = ds })
				using (TzQuery answer = client.ProcessQuery(set, false))
					Assert.Equal(TzCommandError.OK, answer.Result);
				return client;
			}
			catch
			{
				client.Dispose();
				throw;
			}
		}

		[Fact]
		public void ScheduledSyncTaskTakesTheDailyRatesForTheKeyCurrencyOfTheClient()
		{
			KeyCurrencyChfWithPound(fixture, cloud, out int gbp, out Guid clientGuid);

			var task = new AutomationTask(new SyncCurrencySettings { IsDailyRate = true }) { Name = "Kurse", Frequency = TaskFrequency.Daily, ValueDate = DateTime.Now.AddMinutes(-5) };
			var manager = new AutomationManager(() => NetClientOf(fixture, clientGuid));
			manager.Tasks.Add(task);

			Assert.Equal(1, manager.RunDueTasks(DateTime.Now, CancellationToken.None).GetAwaiter().GetResult());
			Assert.True(task.IsLastSuccessfull);
			using (SqlConnection db = fixture.OpenDatabase())
			{
				var stored = new DataTable();
				using (var read = new SqlCommand($"SELECT [dateFrom], [rate] FROM [CurrencyRate] WHERE [currencyFID] = {gbp}", db))
					stored.Load(read.ExecuteReader());
				DataRow rate = Assert.Single(stored.Rows.Cast<DataRow>());
				Assert.Equal(new DateTime(2025, 3, 17), Convert.ToDateTime(rate["dateFrom"]));
				Assert.Equal(1.1264m, Convert.ToDecimal(rate["rate"]));
			}
		}

		[Fact]
		public void SynchronisationForAnUnknownClientIsRefused()
		{
			var rates = new DataTable("Currency");
			rates.Columns.Add("isoCode", typeof(string));
			rates.Columns.Add("rate", typeof(decimal));
			rates.Columns.Add("unit", typeof(decimal));
			rates.Columns.Add("date", typeof(DateTime));
			rates.Rows.Add("EUR", 0.95m, 1m, new DateTime(2025, 3, 1));
			using (Connection c = fixture.Connect())
			{
				LoginWithClient(c);
				using (TzQuery answer = c.Ask(TzCommand.CMD_MD_CURRENCY_RATE_SYNCHRONIZE, SyncInput(Guid.NewGuid(), rates)))
					Assert.Equal(TzCommandError.ClientNotFound, answer.Result);
			}
		}
	}
}
