using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using combit.Reporting;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;

namespace Obbenix.Tests.Jobs
{
	/// <summary>
	/// Die offizielle MWST-Abrechnung aus den Buchungen der Datenbank: Druck über den Befehl des Clients (CMD_REPORT_EXPORT_FILE,
	/// List &amp; Label-Stand-in schreibt die Berichtsdaten als XML) und die eidgenössische Abrechnung als XML
	/// (CMD_REPORT_GET_VAT_REPORT_XML), beide in-process auf einem TzNetClient des im Test gestarteten TzServer.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class VatReportTests
	{
		readonly TzServerFixture fixture;
		public VatReportTests(TzServerFixture fixture) { this.fixture = fixture; }

		sealed class Books : IDisposable
		{
			public TzNetClient Client;
			public void Dispose() => Client.Close();
			public int ClientID, FiscalYear, Sales, Input, Revenue, Material;
			public Guid OfficialReport, Declaration;
		}

		static TzQuery Ask(TzNetClient client, TzCommand command, DataSet ds) => AskWithFiles(client, command, ds);

		// Mandant mit Geschäftsjahr 2025 (Import wie 024 TzClientManager), MWST-Nummer, Leitwährung CHF, die Codes USt (Ziffer 302)
		// und VSt (Ziffer 400) zu 8.1 %, die Berichte (offizielle und eidgenössische Abrechnung) und die Buchungen des ersten Quartals
		Books CreateBooks(string name, string code)
		{
			var books = new Books { Client = (TzNetClient)fixture.Server.CreateNetClient() };
			LoginTopUser(books.Client);

			var ds = new DataSet("DS");
			var client = new TzDataRow(TzTable.Client);
			client[TzClientFilter.name].Value = name;
			client[TzClientFilter.code].Value = code;
			client[TzClientFilter.vatNumber].Value = "CHE-123.456.788 MWST";
			ds.Tables.Add(client.ExportToDataTable());
			var fy = new TzDataRow(TzTable.FiscalYear);
			fy[TzFiscalYearFilter.name].Value = "2025";
			fy[TzFiscalYearFilter.dateFrom].Value = new DateTime(2025, 1, 1);
			fy[TzFiscalYearFilter.dateUntil].Value = new DateTime(2025, 12, 31);
			fy[TzFiscalYearFilter.docdateFrom].Value = new DateTime(2025, 1, 1);
			fy[TzFiscalYearFilter.docdateUntil].Value = new DateTime(2025, 12, 31);
			ds.Tables.Add(fy.ExportToDataTable());
			Guid clientGuid;
			using (TzQuery answer = Ask(books.Client, TzCommand.CMD_CLIENT_NEW, ds))
			{
				Assert.Equal(TzCommandError.OK, answer.Result);
				clientGuid = (Guid)answer.DS.Tables["Client"].Rows[0]["GUID"];
				books.ClientID = (int)answer.DS.Tables["Client"].Rows[0]["clientID"];
			}
			ds = new DataSet("DS");
			DataTable current = ds.Tables.Add("Current");
			current.Columns.Add("currClientGUID", typeof(Guid));
			current.Rows.Add(clientGuid);
			using (TzQuery answer = Ask(books.Client, TzCommand.CMD_GLOBAL_CLIENT_SET, ds))
				Assert.Equal(TzCommandError.OK, answer.Result);

			// die Daten schreibt der Test in einer eigenen Sitzung des Mandanten; ihr Ende bestätigt sie für die Befehle
			CommandSession.Open(books.Client);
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
			int chf = Insert(c, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({cl}, 'CHF', 'Franken', 1, 1)");
			if (Convert.ToInt32(Scalar(c, $"SELECT COUNT(*) FROM [IsDefault] WHERE [clientFID] = {cl}")) == 0)
				Scalar(c, $"INSERT INTO [IsDefault] ([clientFID]) VALUES ({cl})");
			Scalar(c, $"UPDATE [IsDefault] SET [defCurrencyFID] = {chf} WHERE [clientFID] = {cl}");
			int coa = Insert(c, $"INSERT INTO [COA] ([clientFID], [name], [isMaster]) VALUES ({cl}, 'KMU', 1)");
			books.Revenue = Account(c, coa, chf, "3200", "Warenerlös");
			books.Material = Account(c, coa, chf, "4000", "Materialaufwand");

			books.OfficialReport = Report(c, cl, TzReportType.GL_VAT_OFFICIAL, "MWST-Abrechnung");
			books.Declaration = Report(c, cl, TzReportType.GL_VAT_OFFICIAL_SAVED, "Eidgenössische MWST-Abrechnung");

			Post(c, books, 1, new DateTime(2025, 2, 10), books.Revenue, books.Sales, 1000m, 81m, false);
			Post(c, books, 2, new DateTime(2025, 3, 5), books.Revenue, books.Sales, 500m, 40.5m, false);
			Post(c, books, 3, new DateTime(2025, 3, 20), books.Material, books.Input, 200m, 16.2m, true);
			// nach dem Quartal: zählt nicht
			Post(c, books, 4, new DateTime(2025, 4, 1), books.Revenue, books.Sales, 900m, 72.9m, false);
			CommandSession.Done(books.Client);
			return books;
		}

		internal static int Account(TzNetClient c, int coa, int currency, string code, string name)
		{
			int account = Insert(c, $"INSERT INTO [Account] ([currencyFID]) VALUES ({currency})");
			int node = Insert(c, $"INSERT INTO [COATreeView] ([coaFID], [accountFID], [code], [name]) VALUES ({coa}, {account}, @code, @name)",
				new SqlParameter("@code", code), new SqlParameter("@name", name));
			Scalar(c, $"UPDATE [Account] SET [coaTreeViewFID] = {node} WHERE [accountID] = {account}");
			return account;
		}

		// ein Bericht des Mandanten mit seinem Projekt in der Berichtssprache der Sitzung
		internal static Guid Report(TzNetClient c, int client, TzReportType type, string name)
		{
			Guid report = Guid.NewGuid();
			Scalar(c, "INSERT INTO [Report] ([reportID], [clientFID], [fiscalYearFID], [reportType]) VALUES (@r, @cl, -1, @type)",
				new SqlParameter("@r", report), new SqlParameter("@cl", client), new SqlParameter("@type", (int)type));
			Scalar(c, "INSERT INTO [ReportBody] ([reportFID], [repLanguageFID], [name], [reportBody], [isWithoutFrames], [isShowProperties]) " +
				"VALUES (@r, @lang, @name, @body, 0, 0)",
				new SqlParameter("@r", report), new SqlParameter("@lang", c.RepLanguageID), new SqlParameter("@name", name),
				new SqlParameter("@body", Encoding.UTF8.GetBytes("[Project]\nName=" + name)));
			return report;
		}

		static void Post(TzNetClient c, Books books, int docNum, DateTime date, int account, int vat, decimal net, decimal tax, bool isDebit)
		{
			Guid transaction = Guid.NewGuid();
			Scalar(c, "INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [docNum], [docDate], [isConfirmed], [isDeleted]) " +
				"VALUES (@t, @fy, @num, @date, 1, 0)",
				new SqlParameter("@t", transaction), new SqlParameter("@fy", books.FiscalYear), new SqlParameter("@num", docNum),
				new SqlParameter("@date", date));
			Scalar(c, "INSERT INTO [Posting] ([postingID], [transactionFID], [accountFID], [vatFID], [postingTypeFID], [amount], [fcAmount], " +
				"[exchangeRate], [vatAmount], [vatFcAmount], [vatPercent], [vatQuote], [text], [isDebit], [isInclusive], [isInvisible], [postingIndex]) " +
				"VALUES (@p, @t, @acc, @vat, @type, @net, @net, 1, @tax, @tax, 8.1, 100, 'Beleg', @debit, 0, 0, 0)",
				new SqlParameter("@p", Guid.NewGuid()), new SqlParameter("@t", transaction), new SqlParameter("@acc", account),
				new SqlParameter("@vat", vat), new SqlParameter("@net", net), new SqlParameter("@tax", tax), new SqlParameter("@debit", isDebit),
				new SqlParameter("@type", (int)TzPostingType.Compound));
		}

		// Anfrage wie 024 TzClientManager.PrintReport: Bericht, Ausgabeziel, Filter der Periode
		static DataSet ReportQuery(Guid report, LlExportTarget target, DateTime from, DateTime until)
		{
			var ds = new DataSet("DS");
			DataTable dtReport = ds.Tables.Add("Report");
			dtReport.Columns.Add("reportID", typeof(Guid));
			dtReport.Columns.Add("reportFilterFID", typeof(int));
			dtReport.Rows.Add(report, -1);
			DataTable settings = ds.Tables.Add("ReportSettings");
			settings.Columns.Add("exportTarget", typeof(int));
			settings.Columns.Add("saveFilter", typeof(bool));
			settings.Rows.Add((int)target, false);
			var filter = new TzReportFilter_VAT_Official(-1, string.Empty) { DateFrom = from, DateUntil = until };
			ds.Tables.Add(filter.GetReportFilter());
			return ds;
		}

		[Fact]
		public void PrintedVatReportHoldsTheFiguresOfTheQuartersPostings()
		{
			using (Books books = CreateBooks("Mwst Bericht AG", "MB"))
			{
				string file;
				using (TzQuery answer = Ask(books.Client, TzCommand.CMD_REPORT_EXPORT_FILE,
					ReportQuery(books.OfficialReport, LlExportTarget.Xml, new DateTime(2025, 1, 1), new DateTime(2025, 3, 31))))
				{
					Assert.Equal(TzCommandError.OK, answer.Result);
					file = books.Client.sendQuery.Attachments["report"].filePath;
				}
				try
				{
					var printed = new DataSet();
					printed.ReadXml(file);
					DataRow groups = printed.Tables["_Report_VatGroup"].Rows.Cast<DataRow>().Single();
					Assert.Equal(1500m, (decimal)groups["net_g_302"]);
					Assert.Equal(121.5m, (decimal)groups["g_302"]);
					Assert.Equal(8.1m, (decimal)groups["rate_g_302"]);
					Assert.Equal(-200m, (decimal)groups["net_g_400"]);
					Assert.Equal(-16.2m, (decimal)groups["g_400"]);
					Assert.Equal("CHF", (string)groups["currencyCode"]);
					Assert.Equal("Mwst Bericht AG", (string)printed.Tables["_Report_CurrentClient"].Rows[0]["name"]);
					// die Berichtsdefinition gehört nicht zu den Daten
					Assert.Null(printed.Tables["_Report_Report"]);
				}
				finally
				{
					File.Delete(file);
				}
			}
		}

		[Fact]
		public void VatDeclarationXmlOfThePeriodCarriesTheBoxesOfThePostings()
		{
			using (Books books = CreateBooks("Mwst Xml AG", "MX"))
			{
				string xml;
				using (TzQuery answer = Ask(books.Client, TzCommand.CMD_REPORT_GET_VAT_REPORT_XML,
					ReportQuery(books.Declaration, LlExportTarget.Xml, new DateTime(2025, 1, 1), new DateTime(2025, 3, 31))))
				{
					Assert.True(answer.Result == TzCommandError.OK, ErrorText(answer));
					DataRow row = answer.DS.Tables["ReportXml"].Rows[0];
					Assert.Equal(new DateTime(2025, 3, 31), (DateTime)row["dateUntil"]);
					xml = (string)row["xml"];
				}
				XDocument doc = XDocument.Parse(xml);
				string Value(string local) => doc.Descendants().First(e => e.Name.LocalName == local).Value;
				Assert.Equal("123456788", Value("uidOrganisationId"));
				Assert.Equal("2025-01-01", Value("reportingPeriodFrom"));
				Assert.Equal("2025-03-31", Value("reportingPeriodTill"));
				// Ziffer 302: Umsatz zum Normalsatz; 400: Vorsteuer auf Material und Dienstleistungen; zu bezahlen 121.50 - 16.20
				XElement supplies = doc.Descendants().First(e => e.Name.LocalName == "suppliesPerTaxRate");
				Assert.Equal(8.1m, decimal.Parse(supplies.Elements().First(e => e.Name.LocalName == "taxRate").Value));
				Assert.Equal(1500m, decimal.Parse(supplies.Elements().First(e => e.Name.LocalName == "turnover").Value));
				Assert.Equal(16.2m, decimal.Parse(Value("inputTaxMaterialAndServices")));
				Assert.Equal(105.3m, decimal.Parse(Value("payableTax")));
			}
		}

		[Fact]
		public void OnlyTheDeclarationGivesTheVatXmlAndAnUnknownReportIsNotFound()
		{
			using (Books books = CreateBooks("Mwst Fehler AG", "MF"))
			{
				// die offizielle Abrechnung selbst ist keine eidgenössische Abrechnung
				using (TzQuery answer = Ask(books.Client, TzCommand.CMD_REPORT_GET_VAT_REPORT_XML,
					ReportQuery(books.OfficialReport, LlExportTarget.Xml, new DateTime(2025, 1, 1), new DateTime(2025, 3, 31))))
					Assert.Equal(TzCommandError.IntegrityFailure, answer.Result);
				using (TzQuery answer = Ask(books.Client, TzCommand.CMD_REPORT_EXPORT_FILE,
					ReportQuery(Guid.NewGuid(), LlExportTarget.Xml, new DateTime(2025, 1, 1), new DateTime(2025, 3, 31))))
					Assert.Equal(TzCommandError.ReportNotFound, answer.Result);
				// PDF zeichnet der List & Label-Stand-in nicht: der Druck meldet es
				using (TzQuery answer = Ask(books.Client, TzCommand.CMD_REPORT_EXPORT_FILE,
					ReportQuery(books.OfficialReport, LlExportTarget.Pdf, new DateTime(2025, 1, 1), new DateTime(2025, 3, 31))))
				{
					Assert.Equal(TzCommandError.InternalError, answer.Result);
					Assert.Contains("Report was not generated", ErrorText(answer));
				}
			}
		}

		[Fact]
		public void SavedFilterOfTheReportListIsReadBackAndPrintedWithoutAFilterInTheQuery()
		{
			using (Books books = CreateBooks("Mwst Liste AG", "ML"))
			{
				// die Berichte des Mandanten wie 024 TzClientManager.LoadReports (alle Typen, Gruppe MANAGEMENT)
				var ds = new DataSet("DS");
				DataTable list = ds.Tables.Add("Report");
				list.Columns.Add("reportType", typeof(int));
				list.Columns.Add("reportGroup", typeof(int));
				list.Rows.Add((int)TzReportType.RST_UNKNOWN, (int)TzReport.MANAGEMENT);
				using (TzQuery answer = Ask(books.Client, TzCommand.CMD_REPORTS_GET, ds))
				{
					Assert.True(answer.Result == TzCommandError.OK, ErrorText(answer));
					DataRow official = answer.DS.Tables["Report"].Rows.Cast<DataRow>().Single(r => (Guid)r["reportID"] == books.OfficialReport);
					Assert.Equal("MWST-Abrechnung", ((string)official["name"]).Trim());
					Assert.Equal((int)TzReportType.GL_VAT_OFFICIAL, (int)official["reportType"]);
				}

				// Vorgabefilter speichern (das zweite Quartal), zurücklesen, dann ohne Filter in der Anfrage drucken
				ds = ReportQuery(books.OfficialReport, LlExportTarget.Xml, new DateTime(2025, 4, 1), new DateTime(2025, 6, 30));
				using (TzQuery answer = Ask(books.Client, TzCommand.CMD_REPORT_SETTINGS_SET, ds))
					Assert.True(answer.Result == TzCommandError.OK, ErrorText(answer));
				ds = ReportQuery(books.OfficialReport, LlExportTarget.Xml, DateTime.MinValue, DateTime.MinValue);
				ds.Tables.Remove("ReportFilter");
				using (TzQuery answer = Ask(books.Client, TzCommand.CMD_REPORT_SETTINGS_GET, ds))
				{
					Assert.True(answer.Result == TzCommandError.OK, ErrorText(answer));
					DataRow filter = answer.DS.Tables["ReportFilter"].Rows[0];
					Assert.Equal(new DateTime(2025, 4, 1), (DateTime)filter["dateFrom"]);
					Assert.Equal(new DateTime(2025, 6, 30), (DateTime)filter["dateUntil"]);
				}
				ds = ReportQuery(books.OfficialReport, LlExportTarget.Xml, DateTime.MinValue, DateTime.MinValue);
				ds.Tables.Remove("ReportFilter");
				using (TzQuery answer = Ask(books.Client, TzCommand.CMD_REPORT_EXPORT_FILE, ds))
				{
					Assert.True(answer.Result == TzCommandError.OK, ErrorText(answer));
					string file = books.Client.sendQuery.Attachments["report"].filePath;
					var printed = new DataSet();
					printed.ReadXml(file);
					File.Delete(file);
					DataRow groups = printed.Tables["_Report_VatGroup"].Rows[0];
					// im zweiten Quartal nur der Beleg vom 1. April
					Assert.Equal(900m, (decimal)groups["net_g_302"]);
					Assert.Equal(72.9m, (decimal)groups["g_302"]);
					Assert.Equal(0m, (decimal)groups["g_400"]);
				}
			}
		}

		[Fact]
		public void SavedDeclarationOfTheFirstQuarterStartsTheNextXmlAndIsDeductedFromTheHalfYear()
		{
			using (Books books = CreateBooks("Mwst Gespeichert AG", "MG"))
			{
				// die Abrechnung des ersten Quartals gespeichert (benannter Filter): ihre Ziffern werden mit ihr gespeichert
				DataSet ds = ReportQuery(books.Declaration, LlExportTarget.Xml, new DateTime(2025, 1, 1), new DateTime(2025, 3, 31));
				ds.Tables["ReportFilter"].Columns.Add("filterName", typeof(string));
				ds.Tables["ReportFilter"].Columns.Add("filterID", typeof(int));
				ds.Tables["ReportFilter"].Rows[0]["filterName"] = "Q1 2025";
				ds.Tables["ReportFilter"].Rows[0]["filterID"] = -1;
				using (TzQuery answer = Ask(books.Client, TzCommand.CMD_REPORT_SETTINGS_SET, ds))
					Assert.True(answer.Result == TzCommandError.OK, ErrorText(answer));

				// das XML des Halbjahres beginnt nach der gespeicherten Abrechnung
				using (TzQuery answer = Ask(books.Client, TzCommand.CMD_REPORT_GET_VAT_REPORT_XML,
					ReportQuery(books.Declaration, LlExportTarget.Xml, new DateTime(2025, 1, 1), new DateTime(2025, 6, 30))))
				{
					Assert.True(answer.Result == TzCommandError.OK, ErrorText(answer));
					XDocument doc = XDocument.Parse((string)answer.DS.Tables["ReportXml"].Rows[0]["xml"]);
					Assert.Equal("2025-04-01", doc.Descendants().First(e => e.Name.LocalName == "reportingPeriodFrom").Value);
				}

				// die offizielle Abrechnung des Halbjahres ohne das gespeicherte Quartal: nur der Beleg vom 1. April bleibt
				ds = ReportQuery(books.OfficialReport, LlExportTarget.Xml, new DateTime(2025, 1, 1), new DateTime(2025, 6, 30));
				ds.Tables["ReportFilter"].Rows[0]["deductPreviousReports"] = true;
				using (TzQuery answer = Ask(books.Client, TzCommand.CMD_REPORT_EXPORT_FILE, ds))
				{
					Assert.True(answer.Result == TzCommandError.OK, ErrorText(answer));
					string file = books.Client.sendQuery.Attachments["report"].filePath;
					var printed = new DataSet();
					printed.ReadXml(file);
					File.Delete(file);
					DataRow groups = printed.Tables["_Report_VatGroup"].Rows[0];
					Assert.Equal(900m, (decimal)groups["net_g_302"]);
					Assert.Equal(72.9m, (decimal)groups["g_302"]);
					Assert.Equal(0m, (decimal)groups["g_400"]);
				}
			}
		}

		[Fact]
		public void CollectionIsListedAndPrintsItsReportsIntoOneFileEachUnderItsNumber()
		{
			using (Books books = CreateBooks("Mwst Sammlung AG", "MS"))
			{
				// eine Berichtssammlung mit beiden Abrechnungen, je mit dem Vorgabefilter (das Geschäftsjahr)
				TzNetClient c = books.Client;
				CommandSession.Open(c);
				int collection = Insert(c, $"INSERT INTO [ReportCollection] ([clientFID], [reportLanguageFID], [name]) VALUES ({books.ClientID}, {c.RepLanguageID}, 'MWST')");
				int order = 0;
				foreach (Guid report in new[] { books.OfficialReport, books.Declaration })
					Scalar(c, "INSERT INTO [ReportCollectionItem] ([reportCollectionFID], [reportFID], [reportFilterFID], [reportOrder]) VALUES (@c, @r, -1, @o)",
						new SqlParameter("@c", collection), new SqlParameter("@r", report), new SqlParameter("@o", ++order));
				CommandSession.Done(c);

				// die Sammlungen des Mandanten wie 024 TzClientManager.LoadReportJobs; ein unbekannter Mandantenname wird abgewiesen
				using (TzQuery answer = Ask(c, TzCommand.CMD_REPORT_COLLECTIONS_GET, null))
				{
					Assert.True(answer.Result == TzCommandError.OK, ErrorText(answer));
					DataRow row = answer.DS.Tables["ReportCollection"].Rows.Cast<DataRow>().Single();
					Assert.Equal(collection, (int)row["reportCollectionID"]);
					Assert.Equal("MWST", ((string)row["name"]).Trim());
				}
				var other = new DataSet("DS");
				DataTable byName = other.Tables.Add("Report");
				byName.Columns.Add("clientName", typeof(string));
				byName.Rows.Add("Niemand AG");
				using (TzQuery answer = Ask(c, TzCommand.CMD_REPORT_COLLECTIONS_GET, other))
					Assert.Equal(TzCommandError.TZ_CLIENT_NOT_FOUND, answer.Result);

				var ds = new DataSet("DS");
				DataTable dtCollection = ds.Tables.Add("ReportCollection");
				dtCollection.Columns.Add("reportCollectionID", typeof(int));
				dtCollection.Rows.Add(collection);
				DataTable settings = ds.Tables.Add("ReportSettings");
				settings.Columns.Add("exportTarget", typeof(int));
				settings.Rows.Add((int)LlExportTarget.Xml);
				using (TzQuery answer = Ask(c, TzCommand.CMD_REPORT_EXPORT_FILE, ds))
				{
					Assert.True(answer.Result == TzCommandError.OK, ErrorText(answer));
					string file = c.sendQuery.Attachments["report"].filePath;
					var printed = new DataSet();
					printed.ReadXml(file);
					File.Delete(file);
					// das ganze Jahr: alle vier Belege (Umsatz 1000 + 500 + 900, Vorsteuer auf 200)
					foreach (string table in new[] { "1_Report_VatGroup", "2_Report_VatGroup" })
					{
						DataRow groups = printed.Tables[table].Rows[0];
						Assert.Equal(2400m, (decimal)groups["net_g_302"]);
						Assert.Equal(194.4m, (decimal)groups["g_302"]);
						Assert.Equal(-16.2m, (decimal)groups["g_400"]);
					}
				}
			}
		}

		static string ErrorText(TzQuery answer) =>
			answer.Result + " " + string.Join(" | ", answer.DS.Tables.Cast<DataTable>().Where(t => t.TableName.IndexOf("rror", StringComparison.Ordinal) >= 0)
				.SelectMany(t => t.Rows.Cast<DataRow>()).Select(r => string.Join("; ", r.ItemArray)));
	}
}
