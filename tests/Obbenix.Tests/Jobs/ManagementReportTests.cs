using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;
using Books = Obbenix.Tests.Server.BalanceSheetReportTests.Books;

namespace Obbenix.Tests.Jobs
{
	/// <summary>
	/// Führungsberichte in den Büchern der Bilanz (BalanceSheetReportTests): die Geldflussrechnung (TzCashFlowReport über
	/// TzFRBaseReport, die Formeln ihres Baums über den Salden je Monat), die Liquiditätsplanung und die Berichte über die
	/// Zuordnungen des Kontenplans (Liquiditätsstufen, Zinsen, Abschreibungen). Die Demo-Lizenz hat die Gruppe Reporting (wie
	/// Budgeting) nicht: gedruckt über den Befehl des Clients antwortet der Server mit dem Fehler der Lizenz; die Daten des
	/// Berichts rechnet der Test dahinter im Prozess (Filter und Datenbereich wie TzReportBase.GetDataSet nach der Prüfung).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class ManagementReportTests
	{
		readonly TzServerFixture fixture;
		public ManagementReportTests(TzServerFixture fixture) { this.fixture = fixture; }

		// Datenbereich des Berichts, wie ihn GetDataSet hinter der Lizenzprüfung bildet (Filter mit den Werten der Anfrage)
		internal static DataTable BehindTheCheck(TzNetClient c, TzReportType type, DataTable filter)
		{
			const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
			object report = typeof(TzNetClient).Assembly.GetType("JalraRex.TzReportsManager").GetMethod("GetReportByType", flags).Invoke(null, new object[] { type });
			CommandSession.Open(c);
			try
			{
				Assert.Equal(TzCommandError.OK, report.GetType().GetMethod("GetFilter", flags).Invoke(report, new object[] { c, filter }));
				Assert.Equal(TzCommandError.OK, report.GetType().GetMethod("GetDataMember", flags).Invoke(report, new object[] { c }));
				return (DataTable)report.GetType().GetProperty("DataMember", flags).GetValue(report);
			}
			finally
			{
				CommandSession.Done(c);
			}
		}

		// Filter mit den Werten der Anfrage (die übrigen gibt der Bericht vor)
		internal static DataTable Filter(params (string column, object value)[] values)
		{
			var filter = new DataTable("ReportFilter");
			foreach (var v in values)
				filter.Columns.Add(v.column, v.value.GetType());
			filter.Rows.Add(values.Select(v => v.value).ToArray());
			return filter;
		}

		// Geldflussbaum: Gruppe "Flüssige Mittel" mit den Veränderungen von Kasse und Bank im Zeitraum
		static void CashFlowTree(TzNetClient c, int client)
		{
			CommandSession.Open(c);
			int tree = Insert(c, $"INSERT INTO [FRTree] ([clientFID], [treeOrder], [name], [treeType]) VALUES ({client}, 0, 'Geldfluss', {(int)TzFRTreeType.CashFlow})");
			int group = Insert(c, $"INSERT INTO [FRTreeView] ([frTreeFID], [parentItemFID], [itemOrder], [name], [itemType]) VALUES ({tree}, -1, 0, 'Flüssige Mittel', 0)");
			Scalar(c, $"INSERT INTO [FRGroupItem] ([frTreeViewFID], [isFound], [increase], [decrease], [total]) VALUES ({group}, 1, 'Zunahme', 'Abnahme', 'Total')");
			int order = 0;
			foreach (var (name, formula) in new[] { ("Kasse", "balance[1000] - balanceCF[1000]"), ("Bank", "balance[1020] - balanceCF[1020]") })
			{
				int item = Insert(c, "INSERT INTO [FRTreeView] ([frTreeFID], [parentItemFID], [itemOrder], [name], [itemType]) VALUES (@t, @g, @o, @n, 1)",
					new SqlParameter("@t", tree), new SqlParameter("@g", group), new SqlParameter("@o", ++order), new SqlParameter("@n", name));
				Scalar(c, "INSERT INTO [FRFormulaItem] ([frTreeViewFID], [formulaString], [formulaType], [isDebit]) VALUES (@i, @f, 0, 1)",
					new SqlParameter("@i", item), new SqlParameter("@f", formula));
			}
			CommandSession.Done(c);
		}

		// ein Knoten des Hauptkontenplans nach Code
		static int Node(TzNetClient c, Books books, string code) =>
			Convert.ToInt32(Scalar(c, $"SELECT [coaTreeViewID] FROM [COATreeView] WHERE [coaFID] = {books.Coa} AND [code] = '{code}'"));

		[Fact]
		public void ManagementReportsComputeTheirFiguresFromThePostingsBehindTheLicenceCheck()
		{
			using (Books books = new BalanceSheetReportTests(fixture).CreateBooks("Geldfluss AG", "GF"))
			{
				TzNetClient c = books.Client;
				CashFlowTree(c, books.ClientID);
				DataTable filter = Filter(("dateFrom", new DateTime(2025, 1, 1)), ("dateUntil", new DateTime(2025, 12, 31)));
				// das Jahr 2025: Kasse 0 → 800, Bank 5000 → 5400; die Gruppe summiert ihre Formeln
				DataRow[] rows = BehindTheCheck(c, TzReportType.CASH_FLOW, filter).Rows.Cast<DataRow>().ToArray();
				decimal Result(string name) => Convert.ToDecimal(rows.Single(r => (string)r["name"] == name)["result"]);
				Assert.Equal(BalanceSheetReportTests.PostedBalance(c, books.Cash, new DateTime(2025, 12, 31)), Result("Kasse"));
				Assert.Equal(800m, Result("Kasse"));
				Assert.Equal(400m, Result("Bank"));
				Assert.Equal(1200m, Result("Flüssige Mittel"));
				// die Formeln unter ihrer Gruppe (TzCashFlowReport): Ebene, Name und Fonds-Angaben der Gruppe
				DataRow bank = rows.Single(r => (string)r["name"] == "Bank");
				Assert.Equal(1, (int)bank["groupLevel"]);
				Assert.Equal("Flüssige Mittel", (string)bank["parentName"]);
				Assert.Equal("Zunahme", (string)bank["parentIncrease"]);

				// nur der Januar: vor den Belegen (10.2., 5.3.) verändern sich die flüssigen Mittel nicht
				filter.Rows[0]["dateUntil"] = new DateTime(2025, 1, 31);
				rows = BehindTheCheck(c, TzReportType.CASH_FLOW, filter).Rows.Cast<DataRow>().ToArray();
				Assert.Equal(0m, Result("Kasse"));
				Assert.Equal(0m, Result("Flüssige Mittel"));

				// Liquiditätsplanung am 30. Juni: die Konten mit ihrem Saldo, die Miete (monatlich ab 15. Januar) in den Spalten
				// "fällig in 10, 20 ... 60 Tagen" mit den Terminen bis dahin
				CommandSession.Open(c);
				Scalar(c, "INSERT INTO [StandingOrder] ([clientFID], [orderType], [startDate], [periodicity], [isDebit], [amount], [amountFc], [exchangeRate], " +
					$"[currencyFID], [recurrence], [name]) VALUES ({books.ClientID}, 0, '2025-01-15', {(int)TzStandingOrderPeriod.Month}, 0, 250, 250, 1, -1, 12, 'Miete')");
				CommandSession.Done(c);
				rows = BehindTheCheck(c, TzReportType.LIQUIDITY_PLANING, Filter(("valueDate", new DateTime(2025, 6, 30)))).Rows.Cast<DataRow>().ToArray();
				Assert.Equal(5400m, Convert.ToDecimal(rows.Single(r => (string)r["name"] == "Bank")["balance"]));
				DataRow rent = rows.Single(r => (string)r["name"] == "Miete");
				Assert.Equal(new[] { 0m, 250m, 250m, 250m, 500m, 500m }, Enumerable.Range(0, 6).Select(i => Convert.ToDecimal(rent["DueWithnDays" + i])));

				// Zuordnungen des Kontenplans (Assignment): die Gruppe Aktiven (Kasse, Bank) ist flüssiges Mittel und trägt den Zins
				// "Kontokorrent" (Soll 2 %, Haben 1 % ab 1.1.2025)
				CommandSession.Open(c);
				int interest = Insert(c, $"INSERT INTO [Interest] ([clientFID], [name]) VALUES ({books.ClientID}, 'Kontokorrent')");
				Scalar(c, $"INSERT INTO [InterestRate] ([interestFID], [debitInterest], [creditInterest], [fromDate]) VALUES ({interest}, 2, 1, '2025-01-01')");
				int assets = Node(c, books, "A");
				Scalar(c, $"INSERT INTO [Assignment] ([coaTreeViewFID], [liquidityGroupFID], [interestFID]) VALUES ({assets}, {(int)TzLiquidityGroup.LiquidAssets}, {interest})");
				CommandSession.Done(c);
				DataTable yearFilter = Filter(("dateFrom", new DateTime(2025, 1, 1)), ("dateUntil", new DateTime(2025, 12, 31)), ("coaFID", books.Coa), ("accountFID", books.Bank));
				// Liquiditätsstufen: die vier Stufen, unter den flüssigen Mitteln die Konten der Gruppe mit ihrem Saldo
				Assert.Equal(4, BehindTheCheck(c, TzReportType.LIQUIDITY_LEVELS, yearFilter).Rows.Count);
				DataRow[] liquid = c.ds_out.Tables["_Report_COAItem"].Rows.Cast<DataRow>().ToArray();
				Assert.Equal(new[] { "1000", "1020" }, liquid.Select(r => ((string)r["code"]).Trim()));
				Assert.Equal(new[] { 800m, 5400m }, liquid.Select(r => Convert.ToDecimal(r["balance"])));
				Assert.All(liquid, r => Assert.Equal((int)TzLiquidityGroup.LiquidAssets, (int)r["liquidityGroupRel"]));
				// Zinsen der Bank (30/360, ab dem Vortag des Beginns): 5000 für 40 Tage bis 10.2., 4200 für 25 Tage bis 5.3., 5400
				// für 295 Tage bis Jahresende; Zinszahlen zu 2 % Soll
				DataRow bankInterest = Assert.Single(BehindTheCheck(c, TzReportType.INTEREST, yearFilter).Rows.Cast<DataRow>());
				Assert.Equal("Kontokorrent", (string)bankInterest["interestName"]);
				DataRow[] interestRows = c.ds_out.Tables["_Report_InterestPosting"].Rows.Cast<DataRow>().ToArray();
				Assert.Equal(new[] { 5000m, 4200m, 5400m }, interestRows.Select(r => Convert.ToDecimal(r["balance"])));
				Assert.Equal(new[] { 40, 25, 295 }, interestRows.Select(r => (int)r["days"]));
				Assert.Equal(new[] { 4000m, 2100m, 31860m }, interestRows.Select(r => Convert.ToDecimal(r["numbers"])));
				// Kreditoren (Passiven, derselbe Zins über die Gruppe P): das Haben 1200 am 5.3. erhöht den Saldo wie im Vortrag
				CommandSession.Open(c);
				Scalar(c, $"INSERT INTO [Assignment] ([coaTreeViewFID], [interestFID]) VALUES ({Node(c, books, "P")}, {interest})");
				CommandSession.Done(c);
				yearFilter.Rows[0]["accountFID"] = books.Creditors;
				BehindTheCheck(c, TzReportType.INTEREST, yearFilter);
				Assert.Equal(new[] { 0m, 1200m }, c.ds_out.Tables["_Report_InterestPosting"].Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["balance"])));

				// Abschreibungen "Maschinen" der Gruppen Anlagevermögen (Maschinen) und Abschreibungen (Aufwand): Kauf Maschinen an Bank
				// 3000 (15.4.), Abschreibung an Maschinen 600 (31.12., Gegenkonto der Maschinen die Abschreibungen)
				CommandSession.Open(c);
				int depreciation = Insert(c, $"INSERT INTO [Depreciation] ([clientFID], [name], [rate]) VALUES ({books.ClientID}, 'Maschinen', 20)");
				int fixedAssets = BalanceSheetReportTests.Group(c, books, "AV", "Anlagevermögen", false, Node(c, books, "P"));
				int writeOffs = BalanceSheetReportTests.Group(c, books, "AB", "Abschreibungen", false, fixedAssets);
				foreach (int node in new[] { fixedAssets, writeOffs })
					Scalar(c, $"INSERT INTO [Assignment] ([coaTreeViewFID], [depreciationFID]) VALUES ({node}, {depreciation})");
				CommandSession.Done(c);
				int machines = BalanceSheetReportTests.NewAccount(c, "1500", "Maschinen", TzAccountTypeEnum.Assets, 0m, "AV", false);
				int writeOff = BalanceSheetReportTests.NewAccount(c, "6800", "Abschreibungen", TzAccountTypeEnum.Cost, 0m, "AB", false);
				BalanceSheetReportTests.Post(c, new DateTime(2025, 4, 15), (machines, 3000m, true), (books.Bank, 3000m, false));
				BalanceSheetReportTests.Post(c, new DateTime(2025, 12, 31), (writeOff, 600m, true), (machines, 600m, false));
				CommandSession.Open(c);
				Scalar(c, $"UPDATE [Posting] SET [contraAccountFID] = {writeOff} WHERE [accountFID] = {machines} AND [isDebit] = 0");
				CommandSession.Done(c);
				Assert.Equal("Maschinen", (string)Assert.Single(BehindTheCheck(c, TzReportType.DEPRECIATION_TABLE, Filter(("depreciationFID", depreciation))).Rows.Cast<DataRow>())["name"]);
				DataRow machine = Assert.Single(c.ds_out.Tables["_Report_DepreciationAccount"].Rows.Cast<DataRow>());
				Assert.Equal("1500", ((string)machine["code"]).Trim());
				Assert.Equal(new[] { 0m, 3000m, 0m, 0m, 600m }, new[] { "balanceCF", "purchases", "purchasesDepreciation", "sales", "salesDepreciation" }
					.Select(column => Convert.ToDecimal(machine[column])));
			}
		}

		[Fact]
		public void ReportsOfTheGroupsReportingAndBudgetingAreRefusedByTheDemoLicence()
		{
			using (Books books = new BalanceSheetReportTests(fixture).CreateBooks("Lizenz Bericht AG", "LB"))
			{
				TzNetClient c = books.Client;
				CommandSession.Open(c);
				Guid cashFlow = VatReportTests.Report(c, books.ClientID, TzReportType.CASH_FLOW, "Geldflussrechnung");
				Guid budget = VatReportTests.Report(c, books.ClientID, TzReportType.BUDGET, "Budget");
				Guid managment = VatReportTests.Report(c, books.ClientID, TzReportType.MANADGMENT, "Führungsbericht");
				CommandSession.Done(c);
				// Reporting (Geldflussrechnung) und Budgeting (Budget) nicht, der Führungsbericht (Kontenplan) schon
				foreach (Guid report in new[] { cashFlow, budget })
					using (TzQuery answer = AskWithFiles(c, TzCommand.CMD_REPORT_EXPORT_FILE, BalanceSheetReportTests.ReportQuery(report, new DateTime(2025, 1, 1), new DateTime(2025, 12, 31))))
						Assert.Equal(TzCommandError.ActionNotLicensed, answer.Result);
				using (TzQuery answer = AskWithFiles(c, TzCommand.CMD_REPORT_EXPORT_FILE, BalanceSheetReportTests.ReportQuery(managment, new DateTime(2025, 1, 1), new DateTime(2025, 12, 31))))
					Assert.True(answer.Result == TzCommandError.OK, BalanceSheetReportTests.ErrorText(answer));
			}
		}
	}
}
