using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using JalraRex;
using JalraRex.Action.Reports.VAT;
using JalraRex.Action.Reports.VAT.VatCalulators;
using JalraRex.Action.Reports.VAT.VatCalulators.Model;
using Obbenix.Tests.Server;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;

namespace Obbenix.Tests.Jobs
{
	/// <summary>
	/// MWST aus den Buchungen der Datenbank: PostingFinder liest über den Server-Client (TzNetClient des im Test gestarteten
	/// TzServer, Mandant aus dem Import) die Buchungen einer Periode, die MWST-Rechner summieren sie je Ziffer.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class VatPostingFinderTests
	{
		readonly TzServerFixture fixture;
		public VatPostingFinderTests(TzServerFixture fixture) { this.fixture = fixture; }

		// eigener Mandant (Geschäftsjahr 2025, MWST-Periode ab 1.1.2025 aus dem Import), die MWST-Codes USt (Ziffer 302)
		// und VSt (Ziffer 400) zu 8.1 %, Konten 3200 Erlös und 4000 Material
		sealed class Books : IDisposable
		{
			public TzNetClient Client;
			// die Sitzung endet: ihre offene Transaktion (CommandSession.Open) gibt die Tabellen frei
			public void Dispose() => Client.Close();
			public int ClientID, FiscalYear, Sales, Input, CHF, Revenue, Material;
		}

		Books CreateBooks(string name, string code)
		{
			var books = new Books { Client = (TzNetClient)fixture.Server.CreateNetClient() };
			LoginTopUser(books.Client);

			// neuer Mandant mit Geschäftsjahr über den Import (wie 024 TzClientManager)
			books.ClientID = NewCurrentClient(books.Client, TzBooksTests.NewClientQuery(name, code, new DateTime(2025, 1, 1)));
			Assert.Equal(books.ClientID, books.Client.ClientID);
			// die Arbeit unten läuft ausserhalb eines Befehls: sie braucht die Sitzung des Mandanten
			CommandSession.Open(books.Client);

			{
				TzNetClient c = books.Client;
				int cl = books.ClientID;
				books.FiscalYear = Convert.ToInt32(Scalar(c, $"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {cl}"));
				int period = Convert.ToInt32(Scalar(c, $"SELECT [vatPeriodID] FROM [VATPeriod] WHERE [clientFID] = {cl}"));
				books.Sales = Insert(c, $"INSERT INTO [VAT] ([clientFID], [code], [description], [isInclusive]) VALUES ({cl}, 'USt', 'Umsatzsteuer', 0)");
				books.Input = Insert(c, $"INSERT INTO [VAT] ([clientFID], [code], [description], [isInclusive]) VALUES ({cl}, 'VSt', 'Vorsteuer', 0)");
				foreach (var (vat, groupCode, isInput) in new[] { (books.Sales, "302", 0), (books.Input, "400", 1) })
				{
					Scalar(c, $"INSERT INTO [VATRate] ([vatFID], [vatPeriodFID], [isInputTax], [rate], [quote]) VALUES ({vat}, {period}, {isInput}, 8.1, 100)");
					Guid group = Guid.NewGuid();
					Scalar(c, "INSERT INTO [VATGroup] ([vatGroupID], [code], [description]) VALUES (@g, @code, @code)",
						new SqlParameter("@g", group), new SqlParameter("@code", groupCode));
					int pg = Insert(c, $"INSERT INTO [VATPeriodGroup] ([vatPeriodFID], [vatGroupFID], [useInReportTransaction]) VALUES ({period}, @g, 0)",
						new SqlParameter("@g", group));
					Scalar(c, $"INSERT INTO [VATGroupDetail] ([vatPeriodGroupFID], [vatFID]) VALUES ({pg}, {vat})");
				}
				books.CHF = Insert(c, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({cl}, 'CHF', 'Franken', 1, 1)");
				int coa = Insert(c, $"INSERT INTO [COA] ([clientFID], [name], [isMaster]) VALUES ({cl}, 'KMU', 1)");
				books.Revenue = Account(c, coa, books.CHF, "3200", "Warenerlös");
				books.Material = Account(c, coa, books.CHF, "4000", "Materialaufwand");
			}
			return books;
		}

		static int Account(TzNetClient c, int coa, int currency, string code, string name)
		{
			int account = Insert(c, $"INSERT INTO [Account] ([currencyFID]) VALUES ({currency})");
			int node = Insert(c, $"INSERT INTO [COATreeView] ([coaFID], [accountFID], [code], [name]) VALUES ({coa}, {account}, @code, @name)",
				new SqlParameter("@code", code), new SqlParameter("@name", name));
			Scalar(c, $"UPDATE [Account] SET [coaTreeViewFID] = {node} WHERE [accountID] = {account}");
			return account;
		}

		// ein Beleg mit einer MWST-Buchung (Betrag netto, Steuer, Satz 8.1 % zu 100 %)
		static void Post(TzNetClient c, Books books, int docNum, DateTime date, int account, int vat, decimal net, decimal tax, bool isDebit,
			bool isDeleted = false, TzPostingType type = TzPostingType.Compound, Guid? invoice = null)
		{
			Guid transaction = Guid.NewGuid();
			Scalar(c, "INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [docNum], [docDate], [isConfirmed], [isDeleted]) " +
				"VALUES (@t, @fy, @num, @date, 1, @deleted)",
				new SqlParameter("@t", transaction), new SqlParameter("@fy", books.FiscalYear), new SqlParameter("@num", docNum),
				new SqlParameter("@date", date), new SqlParameter("@deleted", isDeleted));
			Scalar(c, "INSERT INTO [Posting] ([postingID], [transactionFID], [accountFID], [vatFID], [postingTypeFID], [amount], [fcAmount], " +
				"[exchangeRate], [vatAmount], [vatFcAmount], [vatPercent], [vatQuote], [text], [isDebit], [isInclusive], [isInvisible], [postingIndex], [invoiceFID]) " +
				"VALUES (@p, @t, @acc, @vat, @type, @net, @net, 1, @tax, @tax, 8.1, 100, 'Beleg', @debit, 0, 0, 0, @inv)",
				new SqlParameter("@p", Guid.NewGuid()), new SqlParameter("@t", transaction), new SqlParameter("@acc", account),
				new SqlParameter("@vat", vat == 0 ? (object)DBNull.Value : vat), new SqlParameter("@net", net), new SqlParameter("@tax", tax), new SqlParameter("@debit", isDebit),
				new SqlParameter("@type", (int)type), new SqlParameter("@inv", (object)invoice ?? DBNull.Value));
		}

		[Fact]
		public void OfficialReportOfTheQuarterSumsThePostingsOfTheDatabase()
		{
			using (Books books = CreateBooks("Mwst Quartal AG", "MQ"))
			{
				{
					TzNetClient c = books.Client;
					Post(c, books, 1, new DateTime(2025, 2, 10), books.Revenue, books.Sales, 1000m, 81m, false);
					Post(c, books, 2, new DateTime(2025, 3, 5), books.Revenue, books.Sales, 500m, 40.5m, false);
					Post(c, books, 3, new DateTime(2025, 3, 20), books.Material, books.Input, 200m, 16.2m, true);
					// ausserhalb des Quartals und ein gelöschter Beleg: zählen nicht
					Post(c, books, 4, new DateTime(2025, 4, 1), books.Revenue, books.Sales, 900m, 72.9m, false);
					Post(c, books, 5, new DateTime(2025, 3, 25), books.Revenue, books.Sales, 300m, 24.3m, false, isDeleted: true);
				}

				var finder = new PostingFinder(books.Client);
				var quarter = new DateRange(new DateTime(2025, 1, 1), new DateTime(2025, 3, 31));
				var sales = new Vat(books.Sales, "USt");
				var input = new Vat(books.Input, "VSt");

				// die Buchungen, wie die Rechner sie sehen: Konto, Beträge, Satz und Quote, Soll/Haben, Beleg
				Posting[] found = new VatPostingSource(finder).GetVatPostings(new[] { sales, input }, quarter).ToArray();
				Assert.Equal(new[] { 1, 2, 3 }, found.Select(p => p.DocNum));
				Posting material = found[2];
				Assert.Equal("4000", material.Account.Code);
				Assert.Equal("Materialaufwand", material.Account.Name);
				Assert.Equal(200m, material.Amount.NetAmount);
				Assert.Equal(16.2m, material.Amount.VatAmount);
				Assert.Equal(new Rate(8.1m, 100m), material.Amount.Rate);
				Assert.True(material.IsDebit);
				Assert.Equal("VSt", material.Vat.Code);
				Assert.Equal("CHF", material.Currency.Code);
				Assert.Equal(Invoice.Empty.Id, material.Invoice.Id);

				var dbm = new TzDBManager(books.Client, false);
				var periods = new VatPeriodsCollection(new VatPeriodsFinder(dbm, books.ClientID));
				VatOfficialReport report = new VatOfficialReportCalculator(periods, new VatPostingSource(finder),
						new CurrencyConverter(dbm, books.ClientID, books.CHF), new NoSavedReports())
					.Calculate(new[] { sales, input }, quarter, new Currency(books.CHF, "CHF", 1m), false);
				Amount g302 = report.GroupAmounts.Single(g => g.VatGroup.Code == "302").Amount;
				Amount g400 = report.GroupAmounts.Single(g => g.VatGroup.Code == "400").Amount;
				Assert.Equal(1500m, g302.NetAmount);
				Assert.Equal(121.5m, g302.VatAmount);
				Assert.Equal(-200m, g400.NetAmount);
				Assert.Equal(-16.2m, g400.VatAmount);
			}
		}

		[Fact]
		public void PaymentBasedVatTakesThePaidShareOfTheInvoiceFromTheDatabase()
		{
			using (Books books = CreateBooks("Mwst Vereinnahmt AG", "MV"))
			{
				Guid invoice = Guid.NewGuid();
				{
					TzNetClient c = books.Client;
					// Debitorenrechnung Nr. 17 über 1081.00 inkl. 8.1 % (gebucht im Januar), zur Hälfte bezahlt im Februar
					Scalar(c, "INSERT INTO [Invoice] ([invoiceID], [clientFID], [personRoleFID], [vatFID], [invoiceNum], [freeInvoiceNum], [text], " +
						"[invoiceDate], [totalAmount], [totalAmountFC], [exchangeRate], [isDeleted]) " +
						"VALUES (@i, @cl, @role, @vat, 17, 'R-17', 'Beratung', @date, 1081, 1081, 1, 0)",
						new SqlParameter("@i", invoice), new SqlParameter("@cl", books.ClientID), new SqlParameter("@role", (int)TzPersonRole.Client),
						new SqlParameter("@vat", books.Sales), new SqlParameter("@date", new DateTime(2025, 1, 20)));
					Post(c, books, 1, new DateTime(2025, 1, 20), books.Revenue, books.Sales, 1000m, 81m, true, type: TzPostingType.Invoice, invoice: invoice);
					Post(c, books, 2, new DateTime(2025, 2, 14), books.Revenue, 0, 540.5m, 0m, false, type: TzPostingType.Payment, invoice: invoice);
					// Zahlung nach der Periode zählt nicht
					Post(c, books, 3, new DateTime(2025, 4, 2), books.Revenue, 0, 540.5m, 0m, false, type: TzPostingType.Payment, invoice: invoice);
				}

				var finder = new PostingFinder(books.Client);
				// die Rechnungsbuchungen über die Rechnungsnummern (ohne Datenansicht, dbSelectSplit)
				Posting invoicePosting = Assert.Single(finder.FindPostings(
					PostingFilter.CreateInvoicePostingFilter(new[] { invoice }, new[] { new Vat(books.Sales, "USt") })));
				Assert.Equal(invoice, invoicePosting.Invoice.Id);
				Assert.Equal(17, invoicePosting.Invoice.Num);
				Assert.Equal("R-17", invoicePosting.Invoice.FreeNum);
				Assert.Equal("Beratung", invoicePosting.Invoice.Text);
				Assert.Equal(TzPersonRole.Client, invoicePosting.Invoice.PersonRole);
				Assert.Equal(1081m, invoicePosting.Invoice.TotalAmount);
				Assert.Equal(books.Sales, invoicePosting.Invoice.Vat.Id);
				Assert.Equal("USt", invoicePosting.Invoice.Vat.Code);

				var dbm = new TzDBManager(books.Client, false);
				var periods = new VatPeriodsCollection(new VatPeriodsFinder(dbm, books.ClientID));
				var sales = new Vat(books.Sales, "USt");
				VatOfficialReport report = new VatOfficialReportCalculator(periods, new VatPaymentBasedPostingSource(finder, periods),
						new CurrencyConverter(dbm, books.ClientID, books.CHF), new NoSavedReports())
					.Calculate(new[] { sales }, new DateRange(new DateTime(2025, 2, 1), new DateTime(2025, 3, 31)), new Currency(books.CHF, "CHF", 1m), false);
				Amount g302 = report.GroupAmounts.Single(g => g.VatGroup.Code == "302").Amount;
				Assert.Equal(500m, g302.NetAmount);
				Assert.Equal(40.5m, g302.VatAmount);
			}
		}

		sealed class NoSavedReports : IVatOffcialSavedReportSource
		{
			public System.Collections.Generic.IReadOnlyCollection<VatOfficialReport> Get() => new VatOfficialReport[0];
		}
	}
}
