using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using JalraRex.Action.Reports.VAT;
using JalraRex.Action.Reports.VAT.VatCalulators;
using JalraRex.Action.Reports.VAT.VatCalulators.Model;
using Obbenix.Tests.Database;
using Obbenix.Tests.SqlServer;
using Xunit;

namespace Obbenix.Tests.Jobs
{
	/// <summary>
	/// MWST-Rechner des Servers (009) über einer Firmendatenbank aus dem Skript (014): Perioden, Sätze und Gruppen
	/// liest VatPeriodsFinder, Fremdwährungskurse CurrencyConverter.
	/// </summary>
	public class VatCalculatorTests : IClassFixture<SqlStandInFixture>
	{
		readonly SqlStandInFixture server;
		public VatCalculatorTests(SqlStandInFixture server) { this.server = server; }

		// Mandant mit zwei MWST-Perioden (2023: 7.7 %, 2024: 8.1 %), Umsatzsteuer USt in Ziffer 302, Vorsteuer VSt in 400,
		// CHF als Leitwährung und EUR mit Kurs 0.95 ab 1.1.2024
		sealed class Client
		{
			public int ClientID, Sales, Input, CHF, EUR;
		}

		static int Insert(SqlConnection c, string sql, params SqlParameter[] pars)
		{
			return Convert.ToInt32(SqlStandInFixture.Exec(c, sql + "; SELECT SCOPE_IDENTITY()", null, pars));
		}

		Client CreateClient(SqlConnection c)
		{
			var cl = new Client();
			cl.ClientID = Insert(c, "INSERT INTO [Client] ([name], [code], [GUID]) VALUES ('Muster AG', 'MU', NEWID())");
			cl.Sales = Insert(c, $"INSERT INTO [VAT] ([clientFID], [code], [description], [isInclusive]) VALUES ({cl.ClientID}, 'USt', 'Umsatzsteuer', 0)");
			cl.Input = Insert(c, $"INSERT INTO [VAT] ([clientFID], [code], [description], [isInclusive]) VALUES ({cl.ClientID}, 'VSt', 'Vorsteuer', 0)");
			Guid g302 = Guid.NewGuid(), g400 = Guid.NewGuid();
			SqlStandInFixture.Exec(c, "INSERT INTO [VATGroup] ([vatGroupID], [code], [description]) VALUES (@g, '302', 'Leistungen zum Normalsatz')", null, new SqlParameter("@g", g302));
			SqlStandInFixture.Exec(c, "INSERT INTO [VATGroup] ([vatGroupID], [code], [description]) VALUES (@g, '400', 'Vorsteuer')", null, new SqlParameter("@g", g400));
			foreach (var (from, rate) in new[] { (new DateTime(2023, 1, 1), 7.7m), (new DateTime(2024, 1, 1), 8.1m) })
			{
				int period = Insert(c, $"INSERT INTO [VATPeriod] ([clientFID], [dateFrom]) VALUES ({cl.ClientID}, @d)", new SqlParameter("@d", from));
				SqlStandInFixture.Exec(c, $"INSERT INTO [VATRate] ([vatFID], [vatPeriodFID], [isInputTax], [rate], [quote]) VALUES ({cl.Sales}, {period}, 0, @r, 100)", null, new SqlParameter("@r", rate));
				SqlStandInFixture.Exec(c, $"INSERT INTO [VATRate] ([vatFID], [vatPeriodFID], [isInputTax], [rate], [quote]) VALUES ({cl.Input}, {period}, 1, @r, 100)", null, new SqlParameter("@r", rate));
				int pg302 = Insert(c, $"INSERT INTO [VATPeriodGroup] ([vatPeriodFID], [vatGroupFID], [useInReportTransaction]) VALUES ({period}, @g, 0)", new SqlParameter("@g", g302));
				int pg400 = Insert(c, $"INSERT INTO [VATPeriodGroup] ([vatPeriodFID], [vatGroupFID], [useInReportTransaction]) VALUES ({period}, @g, 0)", new SqlParameter("@g", g400));
				SqlStandInFixture.Exec(c, $"INSERT INTO [VATGroupDetail] ([vatPeriodGroupFID], [vatFID]) VALUES ({pg302}, {cl.Sales})");
				SqlStandInFixture.Exec(c, $"INSERT INTO [VATGroupDetail] ([vatPeriodGroupFID], [vatFID]) VALUES ({pg400}, {cl.Input})");
			}
			cl.CHF = Insert(c, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({cl.ClientID}, 'CHF', 'Franken', 1, 1)");
			cl.EUR = Insert(c, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({cl.ClientID}, 'EUR', 'Euro', 1, 1)");
			SqlStandInFixture.Exec(c, $"INSERT INTO [CurrencyRate] ([currencyFID], [dateFrom], [rate]) VALUES ({cl.EUR}, @d, 0.95)", null, new SqlParameter("@d", new DateTime(2024, 1, 1)));
			return cl;
		}

		SqlConnection NewCompany(string name)
		{
			using (var manager = new TzSQLManager())
			{
				Assert.Null(manager.Connect("127.0.0.1," + server.Port, false, "sa", "sa"));
				Assert.Null(manager.CreateDradeRen(name, true, true, null, null, true));
				manager.Disconnect();
			}
			return server.Open(name);
		}

		static TzDBManager Dbm(SqlConnection c) => new TzDBManager(new CompanyDatabaseTests.OpenDBInfo(c, "TopUser")) { CheckLicense = false };

		static Posting VatPosting(Vat vat, DateTime date, decimal net, decimal tax, bool isDebit, Account account = null, decimal rate = 0m)
		{
			var amount = new Amount(net, tax, rate == 0m ? Rate.Empty : new Rate(rate, 100m));
			return new Posting(account ?? new Account(1, "2200", "MWST"), amount, amount, Currency.Empty, ExchangeRate.Empty, isDebit, "MWST",
				vat, date, Invoice.Empty, TzPostingType.None, 0);
		}

		// Buchungsquelle der Rechner: die Buchungen, die der Server aus der Datenbank liest, hier als Liste
		sealed class Postings : IVatPostingSource, IVatOffcialSavedReportSource
		{
			readonly Posting[] postings;
			public Postings(params Posting[] postings) { this.postings = postings; }
			public IReadOnlyCollection<Posting> GetVatPostings(IEnumerable<Vat> vats, DateRange dateRange) =>
				postings.Where(p => dateRange.Contains(p.Date) && vats.Contains(p.Vat)).ToList();
			public IReadOnlyCollection<VatOfficialReport> Get() => new VatOfficialReport[0];
		}

		// Buchungen nach Art, Datum, Rechnung und MWST, wie PostingFinder sie der Datenbank entnimmt (Sicht des Debitorenkontos:
		// Rechnung im Soll, Zahlung im Haben)
		sealed class PostingList : IPostingFinder
		{
			readonly Posting[] postings;
			public PostingList(params Posting[] postings) { this.postings = postings; }
			public IReadOnlyCollection<Posting> FindPostings(PostingFilter filter) =>
				postings.Where(p => filter.PostingTypes.Contains(p.PostingType) && filter.DateRange.Contains(p.Date)
					&& (!filter.InvoiceIds.Any() || filter.InvoiceIds.Contains(p.Invoice.Id))
					&& (!filter.Vats.Any() || filter.Vats.Contains(p.Vat))).ToList();
		}

		static Invoice SalesInvoice(Vat vat, DateTime date, decimal gross) =>
			new Invoice(Guid.NewGuid(), 1, "1", "Rechnung", TzPersonRole.Client, new Party(1000, "1000"), date, gross, gross,
				Currency.Empty, ExchangeRate.Empty, vat);

		static Posting InvoicePosting(Invoice invoice, decimal net, decimal tax, TzPostingType type, DateTime date, bool isDebit)
		{
			var amount = new Amount(net, tax, Rate.Empty);
			return new Posting(new Account(1, "3200", "Erlös"), amount, amount, Currency.Empty, ExchangeRate.Empty, isDebit, "Rechnung",
				invoice.Vat, date, invoice, type, 0);
		}

		[Fact]
		public void PaymentBasedVatCountsThePaidShareOfEachInvoice()
		{
			using (SqlConnection c = NewCompany("MwstVereinnahmt"))
			{
				Client cl = CreateClient(c);
				var periods = new VatPeriodsCollection(new VatPeriodsFinder(Dbm(c), cl.ClientID));
				var sales = new Vat(cl.Sales, "USt");
				var half = SalesInvoice(sales, new DateTime(2023, 12, 15), 1081m);
				var full = SalesInvoice(sales, new DateTime(2024, 1, 20), 540.5m);
				var finder = new PostingList(
					// Rechnung vom Dezember mit ihrer MWST-Buchung (Betrag der Buchung gilt, nicht der Satz der Periode)
					InvoicePosting(half, 1000m, 81m, TzPostingType.Invoice, half.Date, true),
					// die Hälfte im Quartal bezahlt
					InvoicePosting(half, 540.5m, 0m, TzPostingType.Payment, new DateTime(2024, 2, 1), false),
					// Rechnung ohne MWST-Buchung: Steuer aus dem Satz der Periode (8.1 % inkl.)
					InvoicePosting(full, 540.5m, 0m, TzPostingType.Payment, new DateTime(2024, 3, 1), false),
					// Zahlung nach dem Quartal zählt nicht
					InvoicePosting(half, 540.5m, 0m, TzPostingType.Payment, new DateTime(2024, 4, 2), false),
					// MWST einer gewöhnlichen Buchung im Quartal
					VatPosting(sales, new DateTime(2024, 3, 10), 200m, 16.2m, false));
				var quarter = new DateRange(new DateTime(2024, 1, 1), new DateTime(2024, 3, 31));
				var chf = new Currency(cl.CHF, "CHF", 1m);
				var noSaved = new Postings();

				VatOfficialReport report = new VatOfficialReportCalculator(periods, new VatPaymentBasedPostingSource(finder, periods),
					new CurrencyConverter(Dbm(c), cl.ClientID, cl.CHF), noSaved).Calculate(new[] { sales }, quarter, chf, false);
				Amount g302 = report.GroupAmounts.Single(g => g.VatGroup.Code == "302").Amount;
				Assert.Equal(1200m, g302.NetAmount);
				Assert.Equal(97.2m, g302.VatAmount);
			}
		}

		[Fact]
		public void ControlReportSumsPerVatAccountAndRateWithInputTaxPositive()
		{
			using (SqlConnection c = NewCompany("MwstKontrolle"))
			{
				Client cl = CreateClient(c);
				var periods = new VatPeriodsCollection(new VatPeriodsFinder(Dbm(c), cl.ClientID));
				var sales = new Vat(cl.Sales, "USt");
				var input = new Vat(cl.Input, "VSt");
				var revenue = new Account(10, "3200", "Warenerlös");
				var material = new Account(11, "4000", "Materialaufwand");
				var postings = new Postings(
					VatPosting(sales, new DateTime(2024, 1, 10), 1000m, 81m, false, revenue, 8.1m),
					// Gutschrift im Soll mindert den Erlös
					VatPosting(sales, new DateTime(2024, 2, 10), 100m, 8.1m, true, revenue, 8.1m),
					// alter Satz auf demselben Konto: eigene Zeile
					VatPosting(sales, new DateTime(2024, 2, 11), 300m, 23.1m, false, revenue, 7.7m),
					// Vorsteuer im Soll erscheint positiv
					VatPosting(input, new DateTime(2024, 3, 1), 200m, 16.2m, true, material, 8.1m));

				VatControlReport report = new VatControlReportCalculator(periods, postings)
					.Calculate(new[] { sales, input }, new DateRange(new DateTime(2024, 1, 1), new DateTime(2024, 3, 31)));

				Assert.Equal(new[] { "USt", "VSt" }, report.VatAmountDetails.Select(d => d.Vat.Code));
				AccountVatAmount[] salesLines = report.VatAmountDetails[0].AccountAmounts.ToArray();
				Assert.Equal(2, salesLines.Length);
				AccountVatAmount at81 = salesLines.Single(a => a.Amount.Rate == new Rate(8.1m, 100m));
				Assert.Equal(900m, at81.Amount.NetAmount);
				Assert.Equal(72.9m, at81.Amount.VatAmount);
				Assert.False(at81.IsInputTax);
				Assert.Equal(23.1m, salesLines.Single(a => a.Amount.Rate == new Rate(7.7m, 100m)).Amount.VatAmount);
				AccountVatAmount inputLine = Assert.Single(report.VatAmountDetails[1].AccountAmounts);
				Assert.True(inputLine.IsInputTax);
				Assert.Equal("4000", inputLine.Account.Code);
				Assert.Equal(200m, inputLine.Amount.NetAmount);
				Assert.Equal(16.2m, inputLine.Amount.VatAmount);
				Assert.Equal(4, report.VatPostings.Length);
			}
		}

		[Fact]
		public void VatPeriodsFromTheDatabaseGiveEachDateItsRateAndGroup()
		{
			using (SqlConnection c = NewCompany("MwstPerioden"))
			{
				Client cl = CreateClient(c);
				var periods = new VatPeriodsCollection(new VatPeriodsFinder(Dbm(c), cl.ClientID));
				var sales = new Vat(cl.Sales, "USt");
				var input = new Vat(cl.Input, "VSt");

				VatRate rate2023 = periods.GetVatRate(new DateTime(2023, 12, 31), sales);
				Assert.Equal(7.7m, rate2023.Rate.Value);
				Assert.False(rate2023.IsInputTax);
				VatRate rate2024 = periods.GetVatRate(new DateTime(2024, 1, 1), input);
				Assert.Equal(8.1m, rate2024.Rate.Value);
				Assert.True(rate2024.IsInputTax);

				Assert.Equal("302", Assert.Single(periods.GetVatGroups(new DateTime(2024, 6, 30), sales)).Code);
				Assert.Equal("400", Assert.Single(periods.GetVatGroups(new DateTime(2023, 6, 30), input)).Code);
				Assert.Equal(new[] { "302", "400" }, periods.GetVatGroups(new DateTime(2024, 6, 30)).Select(g => g.Code).OrderBy(s => s));
				// eine MWST, die keiner Gruppe zugeordnet ist, zählt in keiner Ziffer
				Assert.Empty(periods.GetVatGroups(new DateTime(2024, 6, 30), new Vat(cl.Input + 100, "XX")));
			}
		}

		[Fact]
		public void OfficialReportSumsTheQuarterPerGroupInTheReportCurrency()
		{
			using (SqlConnection c = NewCompany("MwstBericht"))
			{
				Client cl = CreateClient(c);
				var periods = new VatPeriodsCollection(new VatPeriodsFinder(Dbm(c), cl.ClientID));
				var sales = new Vat(cl.Sales, "USt");
				var input = new Vat(cl.Input, "VSt");
				var postings = new Postings(
					VatPosting(sales, new DateTime(2024, 2, 10), 1000m, 81m, false),
					VatPosting(sales, new DateTime(2024, 3, 5), 500m, 40.5m, false),
					VatPosting(input, new DateTime(2024, 3, 20), 200m, 16.2m, true),
					// ausserhalb des Quartals
					VatPosting(sales, new DateTime(2024, 4, 1), 900m, 72.9m, false));
				var quarter = new DateRange(new DateTime(2024, 1, 1), new DateTime(2024, 3, 31));
				var chf = new Currency(cl.CHF, "CHF", 1m);
				var eur = new Currency(cl.EUR, "EUR", 1m);

				var calculator = new VatOfficialReportCalculator(periods, postings, new CurrencyConverter(Dbm(c), cl.ClientID, cl.CHF), postings);
				VatOfficialReport report = calculator.Calculate(new[] { sales, input }, quarter, chf, false);
				Amount g302 = report.GroupAmounts.Single(g => g.VatGroup.Code == "302").Amount;
				Amount g400 = report.GroupAmounts.Single(g => g.VatGroup.Code == "400").Amount;
				Assert.Equal(1500m, g302.NetAmount);
				Assert.Equal(121.5m, g302.VatAmount);
				// Vorsteuer im Soll: abgezogen
				Assert.Equal(-200m, g400.NetAmount);
				Assert.Equal(-16.2m, g400.VatAmount);

				// in EUR zum Kurs 0.95 (Kurstabelle der Datenbank): 1500 / 0.95 = 1578.95, Steuer 121.5 / 0.95 = 127.89
				report = new VatOfficialReportCalculator(periods, postings, new CurrencyConverter(Dbm(c), cl.ClientID, cl.CHF), postings)
					.Calculate(new[] { sales }, quarter, eur, false);
				g302 = report.GroupAmounts.Single(g => g.VatGroup.Code == "302").Amount;
				Assert.Equal(1578.95m, Math.Round(g302.NetAmount, 2));
				Assert.Equal(127.89m, Math.Round(g302.VatAmount, 2));
			}
		}
	}
}
