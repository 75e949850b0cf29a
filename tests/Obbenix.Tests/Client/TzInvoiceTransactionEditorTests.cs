using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Tests.Server;
using PelriDor;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Eine bestehende Kreditorenrechnung im Buchungsfenster (TzTransactionForm mit TzInvoiceTransactionEditor), gegen
	/// einen im Test gestarteten TzServer (unter Xvfb): die Maske holt den Beleg mit CMD_TRANSACTION_GET, der Server
	/// schickt zur Rechnung ihre Tabellen (Invoice, PayMethod, PayTerm, DefaultText). Die Demo-Lizenz sperrt das Schreiben
	/// der Rechnungen: die Rechnung steht hinter dieser Prüfung in der Datenbank (SQL des Tests).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzInvoiceTransactionEditorTests
	{
		readonly TzServerFixture fixture;

		public TzInvoiceTransactionEditorTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>Neuer Mandant (2026) mit Aufwandkonto, Lieferant mit Zahlungsweg und seiner Rechnung mit einer Buchung.</summary>
		Guid NewClientWithPurchaseInvoice(string name, string code, out Guid invoice)
		{
			Guid clientGuid;
			int clientID;
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1)), out clientID);
			}
			Guid id = invoice = Guid.NewGuid();
			using (SqlConnection db = fixture.OpenDatabase())
			{
				var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
				int coaID = TzBooksTests.InsertChart(info, clientID);
				int expense = TzBooksTests.InsertAccount(info, coaID, "4000", "Materialaufwand", TzAccountTypeEnum.Expense, 0m);
				Func<string, object> scalar = sql =>
				{
					using (var cmd = new SqlCommand(sql, db))
					{
						cmd.Parameters.AddWithValue("@i", id);
						return cmd.ExecuteScalar();
					}
				};
				int fiscalYear = Convert.ToInt32(scalar($"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {clientID}"));
				int supplier = Convert.ToInt32(scalar($"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name]) VALUES ({clientID}, 100, 'Muster', 'Muster Holz AG'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
				int payMethod = Convert.ToInt32(scalar("INSERT INTO [PayMethod] ([partyFID], [payTypeFID], [accountFID], [personRole], [accountNum], [name]) " +
					$"VALUES ({supplier}, {(int)TzPaymentType.IBAN}, {expense}, 3, 'CH44 3199 9123 0008 8901 2', 'Muster Holz AG'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
				scalar("INSERT INTO [Invoice] ([invoiceID], [clientFID], [partyFID], [personRoleFID], [payMethodFID], [invoiceNum], [freeInvoiceNum], " +
					"[text], [invoiceDate], [dueDate], [totalAmount], [totalAmountFC], [exchangeRate], [payslipCode], [isDeleted]) " +
					$"VALUES (@i, {clientID}, {supplier}, 3, {payMethod}, 7, 'R-2026-15', 'Holz März', '2026-03-01', '2026-03-31', 1081, 1081, 1, '', 0)");
				scalar("INSERT INTO [Transaction] ([transactionID], [fiscalYearFID], [transactionTypeFID], [docNum], [docDate], [isConfirmed], [isDeleted]) " +
					$"VALUES (@i, {fiscalYear}, {(int)TzTransactionType.Invoice}, 5, '2026-03-01', 1, 0)");
				scalar("INSERT INTO [Posting] ([postingID], [transactionFID], [invoiceFID], [accountFID], [postingTypeFID], [amount], [fcAmount], [exchangeRate], " +
					$"[vatAmount], [vatFcAmount], [isDebit], [postingIndex], [costCenterFID], [vatFID]) VALUES (NEWID(), @i, @i, {expense}, {(int)TzPostingType.Invoice}, 1081, 1081, 1, 0, 0, 1, 0, -1, -1)");
			}
			return clientGuid;
		}

		/// <summary>Meldet den TopUser am Client an und öffnet den Mandanten.</summary>
		void Login(TzClient client, Guid clientGuid)
		{
			client.UseSSL = false;
			string message = null;
			for (int i = 0; ; i++)
			{
				Assert.True(client.Connect("127.0.0.1:" + fixture.Server.Port, out message), message);
				client.LoginName = "TopUser";
				client.Password = string.Empty;
				if (client.Login(out message))
					break;
				TzCommandError error = client.CmdError;
				client.Disconnect();
				Assert.True(error == TzCommandError.AccountLockedTryLater && i < 20, message);
				System.Threading.Thread.Sleep(1000);
			}
			Assert.Equal(TzCommandError.OK, client.LoadClients());
			Assert.Equal(TzCommandError.OK, client.SetGlobalClient(client.Clients.Single(c => c.GUID == clientGuid)));
		}

		[Fact]
		public void PurchaseInvoiceOpenedInTheEditorShowsItsNumbersAndText()
		{
			using var ui = new ThreadUiContext();
			Guid invoice;
			Guid clientGuid = NewClientWithPurchaseInvoice("Rechnungsmaske AG", "RM1", out invoice);
			var messages = new System.Collections.Generic.List<string>();
			using (TzClient client = new TzClient())
			using (TzTransactionForm form = new TzTransactionForm())
			using (Timer closer = new Timer { Interval = 200 })
			{
				Login(client, clientGuid);
				// Meldungen schliesst der Test wie der Benutzer und merkt sich ihren Text
				closer.Tick += (s, e) =>
				{
					foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f is TzFormException || f.GetType().Name == "MessageBoxForm").ToList())
					{
						messages.Add(dialog.Text + ": " + string.Join(" ", dialog.Controls.Cast<Control>().Select(c => c.Text)));
						dialog.Close();
					}
				};
				closer.Start();
				Assert.True(form.GetTransaction(TzTransactionEditorType.PurchaseInvoice, TzTransactionType.Invoice, invoice, null, FillAction.None), string.Join("; ", messages));
				closer.Stop();
				Assert.Empty(messages);
				TzTransactionEditor editor = form.TransactionEditor;
				Assert.IsType<TzInvoiceTransactionEditor>(editor);
				Assert.Equal("7", editor.Controls.Find("de_InvoiceNum", true).Single().Text);
				Assert.Equal("R-2026-15", editor.Controls.Find("tb_FreeInvoiceNum", true).Single().Text);
				Assert.Equal("Holz März", editor.Controls.Find("tb_InvoiceText", true).Single().Text);
				form.CloseForm(true);
			}
		}

		/// <summary>Kopie einer Rechnung (Liste der Rechnungen): die Maske zeigt sie als neue Rechnung, ohne den Schlüssel des Originals.</summary>
		[Fact]
		public void ACopiedInvoiceIsOpenedWithoutTheKeyOfTheOriginal()
		{
			using var ui = new ThreadUiContext();
			Guid invoice;
			Guid clientGuid = NewClientWithPurchaseInvoice("Rechnungskopie AG", "RM4", out invoice);
			using (TzClient client = new TzClient())
			using (TzTransactionForm form = new TzTransactionForm())
			using (Timer closer = new Timer { Interval = 200 })
			{
				Login(client, clientGuid);
				closer.Tick += (s, e) =>
				{
					foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f is TzFormException || f.GetType().Name == "MessageBoxForm").ToList())
						dialog.Close();
				};
				closer.Start();
				Assert.True(form.CloneTransaction(invoice, TzTransactionType.Invoice));
				closer.Stop();
				TzInvoiceTransactionEditor editor = Assert.IsType<TzInvoiceTransactionEditor>(form.TransactionEditor);
				Assert.Equal(Guid.Empty, editor.InvoiceRow.Guid);
				form.CloseForm(true);
			}
		}

		[Fact]
		public void AnInvoiceTransactionWithoutItsInvoiceIsRefused()
		{
			using var ui = new ThreadUiContext();
			Guid invoice;
			Guid clientGuid = NewClientWithPurchaseInvoice("Rechnungsmaske Ohne AG", "RM2", out invoice);
			using (SqlConnection db = fixture.OpenDatabase())
			using (var cmd = new SqlCommand("DELETE FROM [Invoice] WHERE [invoiceID] = @i", db))
			{
				cmd.Parameters.AddWithValue("@i", invoice);
				Assert.Equal(1, cmd.ExecuteNonQuery());
			}
			using (TzClient client = new TzClient())
			{
				Login(client, clientGuid);
				using (TzQuery query = new TzQuery(client, TzCommand.CMD_TRANSACTION_GET))
				{
					System.Data.DataTable filter = query.DS.Tables.Add("Transaction");
					filter.Columns.Add("transactionID", typeof(Guid));
					filter.Columns.Add("transactionTypeFID", typeof(int));
					filter.Rows.Add(invoice, (int)TzTransactionType.Invoice);
					using (TzQuery answer = client.ProcessQuery(query))
						Assert.Equal(TzCommandError.INVOICE_NOT_FOUND, answer.Result);
				}
			}
		}

		[Fact]
		public void ANewPurchaseInvoiceOfThePayablesPaneOpensTheInvoiceEditor()
		{
			using var ui = new ThreadUiContext();
			Guid invoice;
			Guid clientGuid = NewClientWithPurchaseInvoice("Neue Kreditorenrechnung AG", "RM3", out invoice);
			using (TzClient client = new TzClient())
			{
				Login(client, clientGuid);
				// "Create Purchase Invoice" der Seite Kreditorenrechnungen, hinter der Lizenzprüfung (die Demo-Lizenz blendet die Seite aus)
				// die Seite wird freigegeben: ihre Knöpfe hängen sonst am TzAccessManager und rufen später Invoke auf diesen Thread
				using (var pane = new PelvaTor.Action.TzInvoiceNavPane(null, TzDataViewEnum.CreditorInvoice, TzLicenseItemType.PayablesInvoicing,
					TzAccessArea.StreamingEngineInvoicingPayables, TzHelpTopic.CreditorInvoices))
				{
					typeof(PelvaTor.Action.TzInvoiceNavPane).GetMethod("NewInvoice", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(pane, null);
					TzTransactionForm form = client.FormTransaction;
					Assert.IsType<TzInvoiceTransactionEditor>(form.TransactionEditor);
					Assert.True(form.Visible);
					form.CloseForm(true);
				}
			}
		}
	}
}
