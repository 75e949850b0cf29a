using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using IxtaVik.PaymentOrder;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;

namespace Obbenix.Tests.Jobs
{
	/// <summary>
	/// Zahlungslauf einer Kreditorenrechnung und sein Zahlungsauftrag. Die Demo-Lizenz sperrt das Schreiben der Rechnungen
	/// und Zahlungen (TzDBManager): der Lauf beginnt hinter dieser Prüfung, Rechnung, Zahlungslauf und Auftrag stehen so in
	/// der Datenbank, wie der Server sie schreibt (SQL über die Sitzung des Tests); die Statusmeldung der Bank (pain.002)
	/// geht über den Befehl des Servers (CMD_PAYMENTORDER_SYNC, wie 015 FormBankCommunicator ihn sendet).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class PaymentRunTests
	{
		readonly TzServerFixture fixture;
		public PaymentRunTests(TzServerFixture fixture) { this.fixture = fixture; }

		const string Pain002 = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""urn:iso:std:iso:20022:tech:xsd:pain.002.001.03"">
  <CstmrPmtStsRpt>
    <GrpHdr><MsgId>STATUS-1</MsgId><CreDtTm>2025-03-12T08:00:00</CreDtTm></GrpHdr>
    <OrgnlGrpInfAndSts>
      <OrgnlMsgId>{0}</OrgnlMsgId>
      <OrgnlMsgNmId>pain.001.001.09</OrgnlMsgNmId>
      <GrpSts>ACCP</GrpSts>
    </OrgnlGrpInfAndSts>
    <OrgnlPmtInfAndSts>
      <OrgnlPmtInfId>{1}</OrgnlPmtInfId>
      <PmtInfSts>RJCT</PmtInfSts>
      <StsRsnInf><Rsn><Cd>AC01</Cd></Rsn></StsRsnInf>
    </OrgnlPmtInfAndSts>
  </CstmrPmtStsRpt>
</Document>";

		// Mandant mit Geschäftsjahr 2025, Lieferant mit IBAN, offene Kreditorenrechnung, Zahlungslauf über das Bankkonto
		// des Mandanten, gesendeter pain.001-Auftrag mit einer Position (Lauf) und einer Transaktion (Rechnung)
		sealed class Books : IDisposable
		{
			public TzNetClient Client;
			public void Dispose() => Client.Close();
			public int ClientID, FiscalYear, Supplier, BankAccount, PayMethod;
			public Guid Invoice, PaymentRun, Order, Detail;
			public DateTime OrderDate = new DateTime(2025, 3, 11, 9, 30, 0);
			public const int OrderNum = 7;
		}

		Books CreateBooks(string name, string code, TzPaymentType payType = TzPaymentType.IBAN, string reference = null)
		{
			var books = new Books { Client = (TzNetClient)fixture.Server.CreateNetClient() };
			LoginTopUser(books.Client);

			books.ClientID = NewCurrentClient(books.Client, TzBooksTests.NewClientQuery(name, code, new DateTime(2025, 1, 1)));

			CommandSession.Open(books.Client);
			TzNetClient c = books.Client;
			int cl = books.ClientID;
			books.FiscalYear = Convert.ToInt32(Scalar(c, $"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {cl}"));
			int country = Insert(c, $"INSERT INTO [Country] ([clientFID], [code], [name]) VALUES ({cl}, 'CH', 'Schweiz')");
			int chf = Insert(c, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({cl}, 'CHF', 'Franken', 1, 1)");
			int account = Insert(c, $"INSERT INTO [Account] ([currencyFID]) VALUES ({chf})");
			int ourBank = Insert(c, $"INSERT INTO [Bank] ([clientFID], [code], [name], [swift], [city], [countryFID]) VALUES ({cl}, '00700', 'Zürcher Kantonalbank', 'ZKBKCHZZ80A', 'Zürich', {country})");
			books.BankAccount = Insert(c, $"INSERT INTO [BankAccount] ([clientFID], [accountFID], [bankFID], [name], [iban], [isInactive]) " +
				$"VALUES ({cl}, {account}, {ourBank}, 'Geschäftskonto', 'CH93 0076 2011 6238 5295 7', 0)");
			books.Supplier = Insert(c, $"INSERT INTO [Party] ([clientFID], [countryFID], [partyNum], [shortName], [name], [zip], [city], [address1]) " +
				$"VALUES ({cl}, {country}, 100, 'Muster', 'Muster Holz AG', '8000', 'Zürich', 'Sägestrasse 1')");
			int supplierBank = Insert(c, $"INSERT INTO [Bank] ([clientFID], [code], [name], [swift], [city], [countryFID]) VALUES ({cl}, '00230', 'UBS', 'UBSWCHZH80A', 'Zürich', {country})");
			books.PayMethod = Insert(c, $"INSERT INTO [PayMethod] ([partyFID], [payTypeFID], [accountFID], [bankFID], [personRole], [accountNum], [name]) " +
				$"VALUES ({books.Supplier}, {(int)payType}, {account}, {supplierBank}, 3, 'CH44 3199 9123 0008 8901 2', 'Muster Holz AG')");
			int payMethod = books.PayMethod;
			Scalar(c, $"UPDATE [IsDefault] SET [defCountryFID] = {country} WHERE [clientFID] = {cl}");
			Scalar(c, $"UPDATE [Client] SET [street] = 'Bahnhofstrasse 10', [zip] = '8001', [city] = 'Zürich' WHERE [clientID] = {cl}");

			// die Kreditorenrechnung (Rolle 3) über 1081.00, mit dem Zahlungsweg des Lieferanten
			books.Invoice = Guid.NewGuid();
			Scalar(c, "INSERT INTO [Invoice] ([invoiceID], [clientFID], [partyFID], [personRoleFID], [payMethodFID], [invoiceNum], [invoiceDate], " +
				"[dueDate], [totalAmount], [totalAmountFC], [exchangeRate], [payslipCode], [isDeleted]) " +
				$"VALUES (@id, {cl}, {books.Supplier}, 3, {payMethod}, 1, '2025-03-01', '2025-03-31', 1081, 1081, 1, @ref, 0)",
				new SqlParameter("@id", books.Invoice), new SqlParameter("@ref", (object)reference ?? DBNull.Value));
			// der Zahlungslauf: Beleg, Zahlung und Lauf mit derselben ID, eine Buchung auf die Rechnung
			books.PaymentRun = Guid.NewGuid();
			Scalar(c, "INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [docNum], [docDate], [isConfirmed], [isDeleted]) " +
				"VALUES (@t, @fy, 1, '2025-03-10', 0, 0)", new SqlParameter("@t", books.PaymentRun), new SqlParameter("@fy", books.FiscalYear));
			Scalar(c, "INSERT INTO [Payment] ([paymentID], [accountFID], [personRoleFID], [partyFID], [paymentTransactionTypeFID], [amount], [fcAmount], [paymentRate]) " +
				$"VALUES (@t, {account}, 3, -1, 3, 1081, 1081, 1)", new SqlParameter("@t", books.PaymentRun));
			Scalar(c, "INSERT INTO [PaymentRun] ([paymentRunID], [bankAccountFID], [valueDate], [isPrinted], [isSent], [isInFile], [isInstant]) " +
				$"VALUES (@t, {books.BankAccount}, '2025-03-12', 0, 0, 0, 0)", new SqlParameter("@t", books.PaymentRun));
			Scalar(c, "INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [docNum], [docDate], [isConfirmed], [isDeleted]) " +
				"VALUES (@t, @fy, 5, '2025-03-01', 1, 0)", new SqlParameter("@t", books.Invoice), new SqlParameter("@fy", books.FiscalYear));
			Scalar(c, "INSERT INTO [Posting] ([postingID], [transactionFID], [invoiceFID], [accountFID], [postingTypeFID], [amount], [fcAmount], [exchangeRate], " +
				$"[vatAmount], [vatFcAmount], [isDebit], [postingIndex]) VALUES (@p, @t, @i, {account}, {(int)TzPostingType.Payment}, 1081, 1081, 1, 0, 0, 1, 0)",
				new SqlParameter("@p", Guid.NewGuid()), new SqlParameter("@t", books.PaymentRun), new SqlParameter("@i", books.Invoice));
			return books;
		}

		// der gesendete Auftrag (pain.001, Nummer 7) mit dem Lauf als Position 1 und der Rechnung als Transaktion 1
		static void SentOrder(Books books)
		{
			TzNetClient c = books.Client;
			books.Order = Guid.NewGuid();
			books.Detail = Guid.NewGuid();
			Guid transaction = Guid.NewGuid();
			Scalar(c, "INSERT INTO [PaymentOrder] ([paymentOrderID], [fiscalYearFID], [userFID], [creationDate], [sendDate], [orderNum], [orderType], [state], [text]) " +
				$"VALUES (@o, {books.FiscalYear}, -1, @date, @date, {Books.OrderNum}, {(int)TzPaymentOrderType.PAIN_001}, {(int)TzPaymentOrderState.SENT}, 'März')",
				new SqlParameter("@o", books.Order), new SqlParameter("@date", books.OrderDate));
			Scalar(c, "INSERT INTO [PaymentOrderDetail] ([paymentOrderDetailID], [paymentOrderFID], [paymentRunFID], [paymentNum], [state]) " +
				$"VALUES (@d, @o, @r, 1, {(int)TzPaymentOrderState.SENT})",
				new SqlParameter("@d", books.Detail), new SqlParameter("@o", books.Order), new SqlParameter("@r", books.PaymentRun));
			Scalar(c, "INSERT INTO [PaymentOrderTransaction] ([paymentOrderTransactionID], [paymentOrderDetailFID], [transactionNum], [state]) " +
				$"VALUES (@t, @d, 1, {(int)TzPaymentOrderState.SENT})", new SqlParameter("@t", transaction), new SqlParameter("@d", books.Detail));
			Scalar(c, "INSERT INTO [PaymentOrderInvoice] ([paymentOrderInvoiceID], [paymentOrderTransactionFID], [invoiceFID]) VALUES (@x, @t, @i)",
				new SqlParameter("@x", Guid.NewGuid()), new SqlParameter("@t", transaction), new SqlParameter("@i", books.Invoice));
		}

		static DataSet BankReport(string pain002)
		{
			var ds = new DataSet("DS");
			DataTable dt = ds.Tables.Add("DocumentManager");
			dt.Columns.Add("manager", typeof(string));
			dt.Rows.Add(pain002);
			return ds;
		}

		[Fact]
		public void RejectionFromTheBankIsReadBackOntoTheOrder()
		{
			using (Books books = CreateBooks("Zahlungslauf Ablehnung AG", "ZA"))
			{
				Done(books.Client);
				// der Auftrag des Laufs als pain.001; die Bank meldet seine Zahlung mit den IDs der Datei als abgelehnt
				XDocument pain;
				using (TzQuery answer = SaveOrder(books))
				{
					Assert.Equal(TzCommandError.OK, answer.Result);
					pain = XDocument.Parse((string)answer.DS.Tables["PaymentOrder"].Rows[0]["orderString"]);
				}
				XNamespace ns = pain.Root.Name.Namespace;
				string report = string.Format(Pain002, (string)pain.Descendants(ns + "MsgId").Single(), (string)pain.Descendants(ns + "PmtInfId").Single());
				using (TzQuery answer = Ask(books.Client, TzCommand.CMD_PAYMENTORDER_SYNC, BankReport(report)))
					Assert.Equal(TzCommandError.OK, answer.Result);

				CommandSession.Open(books.Client);
				TzNetClient c = books.Client;
				var run = new SqlParameter("@r", books.PaymentRun);
				Guid order = (Guid)Scalar(c, "SELECT [paymentOrderFID] FROM [PaymentOrderDetail] WHERE [paymentRunFID] = @r", run);
				Assert.Equal((int)TzPaymentOrderState.RJCT, Convert.ToInt32(Scalar(c, "SELECT [state] FROM [PaymentOrder] WHERE [paymentOrderID] = @o", new SqlParameter("@o", order))));
				using (var cmd = new SqlCommand("SELECT [paymentRunFID], [paymentNum], [state], [bankMessage] FROM [PaymentOrderDetail] WHERE [paymentOrderFID] = @o",
					c.SQLConnection, c.SQLTransaction))
				{
					cmd.Parameters.AddWithValue("@o", order);
					var details = new DataTable();
					new SqlDataAdapter(cmd).Fill(details);
					// die Position bleibt beim Lauf, abgelehnt mit dem Grund der Bank
					Assert.Equal(1, details.Rows.Count);
					DataRow detail = details.Rows[0];
					Assert.Equal(books.PaymentRun, (Guid)detail["paymentRunFID"]);
					Assert.Equal(1, Convert.ToInt32(detail["paymentNum"]));
					Assert.Equal((int)TzPaymentOrderState.RJCT, Convert.ToInt32(detail["state"]));
					Assert.Contains("AC01", Convert.ToString(detail["bankMessage"]));
				}
				// die Transaktion der Position übernimmt den Zustand, ihre Rechnung bleibt zugeordnet
				Assert.Equal((int)TzPaymentOrderState.RJCT, Convert.ToInt32(Scalar(c,
					"SELECT [t].[state] FROM [PaymentOrderTransaction] [t] INNER JOIN [PaymentOrderDetail] [d] ON [d].[paymentOrderDetailID] = [t].[paymentOrderDetailFID] WHERE [d].[paymentOrderFID] = @o",
					new SqlParameter("@o", order))));
				Assert.Equal(books.Invoice, (Guid)Scalar(c,
					"SELECT [i].[invoiceFID] FROM [PaymentOrderInvoice] [i] INNER JOIN [PaymentOrderTransaction] [t] ON [t].[paymentOrderTransactionID] = [i].[paymentOrderTransactionFID] " +
					"INNER JOIN [PaymentOrderDetail] [d] ON [d].[paymentOrderDetailID] = [t].[paymentOrderDetailFID] WHERE [d].[paymentOrderFID] = @o",
					new SqlParameter("@o", order)));
			}
		}

		static TzCommandError DeleteOrder(Books books)
		{
			var ds = new DataSet("DS");
			DataTable dt = ds.Tables.Add("PaymentOrder");
			dt.Columns.Add("paymentOrderID", typeof(Guid));
			dt.Rows.Add(books.Order);
			using (TzQuery answer = Ask(books.Client, TzCommand.CMD_PAYMENTORDER_DELETE, ds))
				return answer.Result;
		}

		static int RowsOfTheOrder(Books books)
		{
			CommandSession.Open(books.Client);
			int rows = Convert.ToInt32(Scalar(books.Client, "SELECT COUNT(*) FROM [PaymentOrder] WHERE [paymentOrderID] = @o", new SqlParameter("@o", books.Order))) +
				Convert.ToInt32(Scalar(books.Client, "SELECT COUNT(*) FROM [PaymentOrderDetail] WHERE [paymentOrderFID] = @o", new SqlParameter("@o", books.Order))) +
				Convert.ToInt32(Scalar(books.Client, "SELECT COUNT(*) FROM [PaymentOrderTransaction] WHERE [paymentOrderDetailFID] = @d", new SqlParameter("@d", books.Detail))) +
				Convert.ToInt32(Scalar(books.Client, "SELECT COUNT(*) FROM [PaymentOrderInvoice] WHERE [invoiceFID] = @i", new SqlParameter("@i", books.Invoice)));
			Done(books.Client);
			return rows;
		}

		[Fact]
		public void SentOrderIsListedInThePayablesPaymentOrderView()
		{
			using (Books books = CreateBooks("Zahlungslauf Liste AG", "ZL"))
			{
				SentOrder(books);
				Done(books.Client);
				// wie 015 TzPayablesPaymentOrderDVManager: die Ansicht der Kreditoren-Zahlungsaufträge
				var ds = new DataSet("DS");
				DataTable view = ds.Tables.Add("DataView");
				view.Columns.Add("dataViewEnumFID", typeof(int));
				view.Rows.Add((int)TzDataViewEnum.PayablesPaymentOrder);
				using (TzQuery answer = Ask(books.Client, TzCommand.CustomPaymentOrderGetDataView, ds))
				{
					Assert.Equal(TzCommandError.OK, answer.Result);
					DataRow order = Assert.Single(answer.DS.Tables["PaymentOrder"].Rows.Cast<DataRow>());
					Assert.Equal(books.Order, (Guid)order["paymentOrderID"]);
					Assert.Equal(Books.OrderNum, Convert.ToInt32(order["orderNum"]));
				}
			}
		}

		// wie 015 FormPaymentOrder.GetPaymentOrder: Auftrag (leer = neuer Auftrag) mit den Zahlungsläufen seiner Rolle
		static DataSet OrderQuery(TzPaymentOrderType orderType, Guid orderID)
		{
			var ds = new DataSet("DS");
			DataTable dt = ds.Tables.Add("PaymentOrder");
			dt.Columns.Add("orderType", typeof(int));
			dt.Columns.Add("paymentOrderID", typeof(Guid));
			dt.Columns.Add("showAll", typeof(bool));
			dt.Rows.Add((int)orderType, orderID, false);
			return ds;
		}

		[Fact]
		public void OrderWindowGetsTheOrderWithItsPositionAndTheBankAccounts()
		{
			using (Books books = CreateBooks("Zahlungslauf Fenster AG", "ZF"))
			{
				SentOrder(books);
				Done(books.Client);
				using (TzQuery answer = Ask(books.Client, TzCommand.COMMAND_GET_PAYMENT_ORDER, OrderQuery(TzPaymentOrderType.PAIN_001, books.Order)))
				{
					Assert.Equal(TzCommandError.OK, answer.Result);
					Assert.Equal(Books.OrderNum, Convert.ToInt32(Assert.Single(answer.DS.Tables["PaymentOrder"].Rows.Cast<DataRow>())["orderNum"]));
					Assert.Equal(books.PaymentRun, (Guid)Assert.Single(answer.DS.Tables["PaymentOrderDetail"].Rows.Cast<DataRow>())["paymentRunFID"]);
					Assert.Equal(books.BankAccount, Convert.ToInt32(Assert.Single(answer.DS.Tables["BankAccount"].Rows.Cast<DataRow>())["bankAccountID"]));
					// die Zahlungsläufe liest die Demo-Lizenz nicht (wie die manuellen Zahlungen): die Tabelle kommt leer
					Assert.Empty(answer.DS.Tables["Payment"].Rows);
				}
				// ein neuer DTA-Auftrag der Kreditoren: ohne die Positionen des gesendeten pain.001-Auftrags
				using (TzQuery answer = Ask(books.Client, TzCommand.COMMAND_GET_PAYMENT_ORDER, OrderQuery(TzPaymentOrderType.DTA, Guid.Empty)))
				{
					Assert.Equal(TzCommandError.OK, answer.Result);
					Assert.Null(answer.DS.Tables["PaymentOrder"]);
					Assert.Empty(answer.DS.Tables["PaymentOrderDetail"].Rows);
				}
				using (TzQuery answer = Ask(books.Client, TzCommand.COMMAND_GET_PAYMENT_ORDER, OrderQuery(TzPaymentOrderType.DTA, Guid.NewGuid())))
					Assert.Equal(TzCommandError.PaymentOrderNotFound, answer.Result);
			}
		}

		[Fact]
		public void ManualPaymentViewOfThePayablesStaysEmptyUnderTheDemoLicence()
		{
			using (Books books = CreateBooks("Zahlungslauf Manuell AG", "ZM"))
			{
				// eine manuelle Zahlung an den Lieferanten neben dem Zahlungslauf
				Guid manual = Guid.NewGuid();
				Scalar(books.Client, "INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [docNum], [docDate], [isConfirmed], [isDeleted]) " +
					"VALUES (@t, @fy, 2, '2025-03-05', 1, 0)", new SqlParameter("@t", manual), new SqlParameter("@fy", books.FiscalYear));
				Scalar(books.Client, "INSERT INTO [Payment] ([paymentID], [accountFID], [personRoleFID], [partyFID], [paymentTransactionTypeFID], [amount], [fcAmount], [paymentRate]) " +
					$"VALUES (@t, -1, 3, {books.Supplier}, {(int)TzPaymentTransactionType.Manual}, 500, 500, 1)", new SqlParameter("@t", manual));
				Done(books.Client);
				// wie 015 TzManualPaymentDVManager: die Ansicht der manuellen Kreditorenzahlungen
				var ds = new DataSet("DS");
				DataTable view = ds.Tables.Add("DataView");
				view.Columns.Add("dataViewEnumFID", typeof(int));
				view.Rows.Add((int)TzDataViewEnum.PayablesManualPayment);
				using (TzQuery answer = Ask(books.Client, TzCommand.GetManualPaymentsDV, ds))
				{
					Assert.Equal(TzCommandError.OK, answer.Result);
					// die Zahlungen der Kreditoren liest die Demo-Lizenz nicht (TzPaymentTableLicense, ohne Meldung)
					Assert.Empty(answer.DS.Tables["Payment"].Rows);
				}
			}
		}

		[Fact]
		public void OrderOfABookedPaymentRunIsNotDeleted()
		{
			using (Books books = CreateBooks("Zahlungslauf Gebucht AG", "ZG"))
			{
				SentOrder(books);
				// der Zahlungslauf ist bestätigt (verbucht)
				Scalar(books.Client, "UPDATE [Transaction] SET [isConfirmed] = 1 WHERE [transactionID] = @t", new SqlParameter("@t", books.PaymentRun));
				Done(books.Client);

				Assert.Equal(TzCommandError.CannotDeletePostedPaymentOrderDetails, DeleteOrder(books));
				Assert.Equal(4, RowsOfTheOrder(books));
			}
		}

		[Fact]
		public void OrderOfAnOpenPaymentRunIsDeletedWithItsPositions()
		{
			using (Books books = CreateBooks("Zahlungslauf Offen AG", "ZO"))
			{
				SentOrder(books);
				Done(books.Client);

				Assert.Equal(TzCommandError.OK, DeleteOrder(books));
				Assert.Equal(0, RowsOfTheOrder(books));
				// ein zweites Mal: der Auftrag ist nicht mehr da
				Assert.Equal(TzCommandError.PaymentOrderNotFound, DeleteOrder(books));
			}
		}

		// wie 015 TzPaymentRunDVManager/TzManualPaymentDVManager.DeleteRows: Tabelle Payment mit den IDs der Zeilen
		static TzCommandError DeletePayment(Books books, TzCommand command, Guid payment)
		{
			var ds = new DataSet("DS");
			DataTable dt = ds.Tables.Add("Payment");
			dt.Columns.Add("paymentID", typeof(Guid));
			dt.Rows.Add(payment);
			using (TzQuery answer = Ask(books.Client, command, ds))
				return answer.Result;
		}

		// das Konto der Bank im Kontenplan des Mandanten: der Import eines Belegs nimmt nur Konten des Mandanten an
		static int AccountInChart(Books books)
		{
			TzNetClient c = books.Client;
			int account = Convert.ToInt32(Scalar(c, $"SELECT [accountFID] FROM [BankAccount] WHERE [bankAccountID] = {books.BankAccount}"));
			int coa = Insert(c, $"INSERT INTO [COA] ([clientFID], [name]) VALUES ({books.ClientID}, 'Kontenplan')");
			int tree = Insert(c, $"INSERT INTO [COATreeView] ([coaFID], [type], [code], [name]) VALUES ({coa}, {(int)TzTreeItemType.Account}, '1020', 'Bank')");
			Scalar(c, $"UPDATE [Account] SET [coaTreeViewFID] = {tree} WHERE [accountID] = {account}");
			return account;
		}

		// eine Buchung (Haben, sonst Soll) eines Belegs, wie der Server einen Beleg schreibt (Soll gleich Haben)
		static void Posting(Books books, Guid transaction, int account, decimal amount, int index, int isDebit = 0)
		{
			Scalar(books.Client, "INSERT INTO [Posting] ([postingID], [transactionFID], [invoiceFID], [accountFID], [postingTypeFID], [amount], [fcAmount], [exchangeRate], " +
				$"[vatAmount], [vatFcAmount], [isDebit], [postingIndex]) VALUES (@p, @t, @i, {account}, {(int)TzPostingType.Payment}, {amount}, {amount}, 1, 0, 0, {isDebit}, {index})",
				new SqlParameter("@p", Guid.NewGuid()), new SqlParameter("@t", transaction), new SqlParameter("@i", Guid.Empty));
		}

		static int Count(Books books, string sql, Guid id)
		{
			CommandSession.Open(books.Client);
			int count = Convert.ToInt32(Scalar(books.Client, sql, new SqlParameter("@id", id)));
			Done(books.Client);
			return count;
		}

		[Fact]
		public void PaymentRunIsDeletedAsItsTransactionThenPhysically()
		{
			using (Books books = CreateBooks("Zahlungslauf Löschen AG", "ZX"))
			{
				Posting(books, books.PaymentRun, AccountInChart(books), 1081, 1);
				Done(books.Client);
				// der Beleg des Laufs wird als gelöscht markiert, Zahlung und Lauf bleiben stehen
				Assert.Equal(TzCommandError.OK, DeletePayment(books, TzCommand.CMD_PAYMENT_RUN_DELETE, books.PaymentRun));
				Assert.Equal(1, Count(books, "SELECT COUNT(*) FROM [Transaction] WHERE [transactionID] = @id AND [isDeleted] = 1", books.PaymentRun));
				Assert.Equal(1, Count(books, "SELECT COUNT(*) FROM [PaymentRun] WHERE [paymentRunID] = @id", books.PaymentRun));
				// ein gelöschter Lauf geht mit Beleg, Buchungen, Zahlung und Lauf aus der Datenbank
				Assert.Equal(TzCommandError.OK, DeletePayment(books, TzCommand.CMD_PAYMENT_RUN_DELETE, books.PaymentRun));
				Assert.Equal(0, Count(books, "SELECT COUNT(*) FROM [Payment] WHERE [paymentID] = @id", books.PaymentRun) +
					Count(books, "SELECT COUNT(*) FROM [PaymentRun] WHERE [paymentRunID] = @id", books.PaymentRun) +
					Count(books, "SELECT COUNT(*) FROM [Transaction] WHERE [transactionID] = @id", books.PaymentRun));
			}
		}

		[Fact]
		public void SentPaymentRunIsNotDeleted()
		{
			using (Books books = CreateBooks("Zahlungslauf Gesendet AG", "ZS"))
			{
				SentOrder(books);
				Done(books.Client);
				Assert.Equal(TzCommandError.PaymentleavePaymentIsLockedForDeletion, DeletePayment(books, TzCommand.CMD_PAYMENT_RUN_DELETE, books.PaymentRun));
				Assert.Equal(0, Count(books, "SELECT COUNT(*) FROM [Transaction] WHERE [transactionID] = @id AND [isDeleted] = 1", books.PaymentRun));
			}
		}

		[Fact]
		public void ManualPaymentIsDeletedAsItsTransaction()
		{
			using (Books books = CreateBooks("Zahlung Löschen AG", "ZY"))
			{
				Guid manual = Guid.NewGuid();
				Scalar(books.Client, "INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [docNum], [docDate], [isConfirmed], [isDeleted]) " +
					"VALUES (@t, @fy, 2, '2025-03-05', 1, 0)", new SqlParameter("@t", manual), new SqlParameter("@fy", books.FiscalYear));
				Scalar(books.Client, "INSERT INTO [Payment] ([paymentID], [accountFID], [personRoleFID], [partyFID], [paymentTransactionTypeFID], [amount], [fcAmount], [paymentRate]) " +
					$"VALUES (@t, -1, 3, {books.Supplier}, {(int)TzPaymentTransactionType.Manual}, 500, 500, 1)", new SqlParameter("@t", manual));
				int account = AccountInChart(books);
				Posting(books, manual, account, 500, 0, 1);
				Posting(books, manual, account, 500, 1);
				Done(books.Client);
				Assert.Equal(TzCommandError.OK, DeletePayment(books, TzCommand.CMD_MANUAL_PAYMENT_DELETE, manual));
				Assert.Equal(1, Count(books, "SELECT COUNT(*) FROM [Transaction] WHERE [transactionID] = @id AND [isDeleted] = 1", manual));
			}
		}

		// wie 024 TzClientManager.DeleteInvoices (015 TzInvoiceDVManager.DeleteRows): Invoice mit invoiceID, Settings mit withWarning
		static TzQuery DeleteInvoice(Books books)
		{
			var ds = new DataSet("DS");
			DataTable dt = ds.Tables.Add("Invoice");
			dt.Columns.Add("invoiceID", typeof(Guid));
			dt.Rows.Add(books.Invoice);
			DataTable settings = ds.Tables.Add("Settings");
			settings.Columns.Add("withWarning", typeof(bool));
			settings.Rows.Add(true);
			return Ask(books.Client, TzCommand.CMD_INVOICE_DELETE, ds);
		}

		[Fact]
		public void InvoiceIsDeletedWithItsTransaction()
		{
			using (Books books = CreateBooks("Rechnung Löschen AG", "RL"))
			{
				// ohne den Zahlungslauf, mit den Buchungen der Rechnung
				Scalar(books.Client, "DELETE FROM [Posting] WHERE [transactionFID] = @t", new SqlParameter("@t", books.PaymentRun));
				int account = AccountInChart(books);
				Posting(books, books.Invoice, account, 1081, 0, 1);
				Posting(books, books.Invoice, account, 1081, 1);
				Done(books.Client);
				using (TzQuery answer = DeleteInvoice(books))
					Assert.Equal(TzCommandError.OK, answer.Result);
				Assert.Equal(1, Count(books, "SELECT COUNT(*) FROM [Invoice] WHERE [invoiceID] = @id AND [isDeleted] = 1", books.Invoice));
				Assert.Equal(1, Count(books, "SELECT COUNT(*) FROM [Transaction] WHERE [transactionID] = @id AND [isDeleted] = 1", books.Invoice));
			}
		}

		[Fact]
		public void InvoiceWithAPaymentIsNotDeleted()
		{
			using (Books books = CreateBooks("Rechnung Bezahlt AG", "RB"))
			{
				Done(books.Client);
				using (TzQuery answer = DeleteInvoice(books))
				{
					Assert.Equal(TzCommandError.ErrorNegativeInfo, answer.Result);
					// das Protokoll nennt die Rechnung mit ihren Kennfeldern
					DataRow[] errors = answer.DS.Tables["ErrorProtocol"].Rows.Cast<DataRow>().ToArray();
					Assert.NotEmpty(errors);
					Assert.All(errors, e => Assert.Equal((int)TzCommandError.ErrorPaymentInvoiceDoesNotExist, (int)e["err"]));
				}
				Assert.Equal(0, Count(books, "SELECT COUNT(*) FROM [Invoice] WHERE [invoiceID] = @id AND [isDeleted] = 1", books.Invoice));
			}
		}

		// Auftrag aus dem Zahlungslauf speichern und seine Datei erzeugen, wie 015 FormPaymentOrder (CMD_PAYMENT_ORDER_SAVE)
		static TzQuery SaveOrder(Books books)
		{
			var ds = new DataSet("DS");
			DataTable order = ds.Tables.Add("PaymentOrder");
			order.Columns.Add("paymentOrderID", typeof(Guid));
			order.Columns.Add("text", typeof(string));
			order.Columns.Add("orderSettings", typeof(string));
			order.Rows.Add(Guid.Empty, "März", PaymentOrderSettingsManager.SettingsToString(new PayblesOrderSettings_Pain001 { IsBatchBooking = false }));
			DataTable payments = ds.Tables.Add("Payment");
			payments.Columns.Add("paymentID", typeof(Guid));
			payments.Rows.Add(books.PaymentRun);
			return Ask(books.Client, TzCommand.CMD_PAYMENT_ORDER_SAVE, ds);
		}

		[Fact]
		public void PaymentRunWritesPain001WithTheAmountAndIbanOfTheInvoice()
		{
			using (Books books = CreateBooks("Zahlungslauf pain.001 AG", "ZP"))
			{
				Done(books.Client);
				string xml;
				using (TzQuery answer = SaveOrder(books))
				{
					Assert.Equal(TzCommandError.OK, answer.Result);
					xml = (string)answer.DS.Tables["PaymentOrder"].Rows[0]["orderString"];
				}
				XDocument pain = XDocument.Parse(xml);
				XNamespace ns = pain.Root.Name.Namespace;
				Assert.StartsWith("urn:iso:std:iso:20022:tech:xsd:pain.001", ns.NamespaceName);
				XElement payment = pain.Descendants(ns + "PmtInf").Single();
				// Auftraggeber: der Mandant mit seinem Bankkonto
				Assert.Equal("Zahlungslauf pain.001 AG", (string)payment.Element(ns + "Dbtr").Element(ns + "Nm"));
				Assert.Equal("CH9300762011623852957", (string)payment.Element(ns + "DbtrAcct").Descendants(ns + "IBAN").Single());
				Assert.Equal("2025-03-10", (string)payment.Descendants(ns + "ReqdExctnDt").Single().DescendantsAndSelf().Last());
				// die Zahlung: Betrag, Gläubiger und IBAN der Rechnung
				XElement transfer = payment.Descendants(ns + "CdtTrfTxInf").Single();
				XElement amount = transfer.Descendants(ns + "InstdAmt").Single();
				Assert.Equal("CHF", (string)amount.Attribute("Ccy"));
				Assert.Equal(1081m, decimal.Parse(amount.Value, System.Globalization.CultureInfo.InvariantCulture));
				Assert.Equal("Muster Holz AG", (string)transfer.Element(ns + "Cdtr").Element(ns + "Nm"));
				Assert.Equal("CH4431999123000889012", (string)transfer.Element(ns + "CdtrAcct").Descendants(ns + "IBAN").Single());

				// der Auftrag steht mit dem Lauf als Position in der Datenbank; die Nachrichten-ID der Datei nennt seine Nummer und Zeit
				CommandSession.Open(books.Client);
				TzNetClient c = books.Client;
				var row = new DataTable();
				using (var cmd = new SqlCommand("SELECT [o].[paymentOrderID], [o].[orderNum], [o].[creationDate], [o].[orderType] FROM [PaymentOrder] [o] " +
					"INNER JOIN [PaymentOrderDetail] [d] ON [d].[paymentOrderFID] = [o].[paymentOrderID] WHERE [d].[paymentRunFID] = @r", c.SQLConnection, c.SQLTransaction))
				{
					cmd.Parameters.AddWithValue("@r", books.PaymentRun);
					new SqlDataAdapter(cmd).Fill(row);
				}
				Assert.Equal(1, row.Rows.Count);
				Assert.Equal((int)TzPaymentOrderType.PAIN_001, Convert.ToInt32(row.Rows[0]["orderType"]));
				Assert.Equal(TzPaymentOrderHelper.GetOrderID(Convert.ToInt32(row.Rows[0]["orderNum"]), (DateTime)row.Rows[0]["creationDate"]),
					(string)pain.Descendants(ns + "GrpHdr").Single().Element(ns + "MsgId"));
			}
		}

		// QR-Zahlung an eine QR-IBAN: die Referenz der Rechnung kommt als strukturierte Gläubigerreferenz (QRR) in die Datei
		[Fact]
		public void QrPaymentCarriesTheQrReferenceOfTheInvoice()
		{
			using (Books books = CreateBooks("Zahlungslauf QR AG", "ZQ", TzPaymentType.QR, "210000000003139471430009017"))
			{
				Done(books.Client);
				XDocument pain;
				using (TzQuery answer = SaveOrder(books))
				{
					Assert.Equal(TzCommandError.OK, answer.Result);
					pain = XDocument.Parse((string)answer.DS.Tables["PaymentOrder"].Rows[0]["orderString"]);
				}
				XNamespace ns = pain.Root.Name.Namespace;
				XElement reference = pain.Descendants(ns + "CdtrRefInf").Single();
				Assert.Equal("QRR", (string)reference.Descendants(ns + "Prtry").Single());
				Assert.Equal("210000000003139471430009017", (string)reference.Element(ns + "Ref"));
			}
		}

		// QR-IBAN ohne QR-Referenz auf der Rechnung: der Auftrag wird nicht erzeugt, das Protokoll nennt die Rechnung
		[Fact]
		public void QrIbanWithoutQrReferenceIsRefused()
		{
			using (Books books = CreateBooks("Zahlungslauf ohne Referenz AG", "ZR", TzPaymentType.QR))
			{
				Done(books.Client);
				using (TzQuery answer = SaveOrder(books))
				{
					Assert.Equal(TzCommandError.TableError, answer.Result);
					// ein Fehler der Rechnung, im Protokoll mit ihren Kennfeldern (Nummer, Beleg, Partei ...)
					DataRow[] errors = answer.DS.Tables["ErrorProtocol"].Rows.Cast<DataRow>().ToArray();
					Assert.NotEmpty(errors);
					Assert.All(errors, e => Assert.Equal((int)TzCommandError.PAYMENT_ORDER_INVOICE_REFERENCE_NUM, (int)e["err"]));
					Assert.Equal("1", (string)errors.Single(e => (string)e["fieldName"] == TzInvoiceFilter.invoiceNum.ToString())["value"]);
					Assert.Equal("100", (string)errors.Single(e => (string)e["fieldName"] == TzInvoiceFrnFilter.partyNum.ToString())["value"]);
					Assert.Null(answer.DS.Tables["PaymentOrder"]);
				}
			}
		}
	}
}
