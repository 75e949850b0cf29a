using System;
using System.Collections.Generic;
using System.Data;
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
	/// Einfache Buchung im Buchungsfenster (TzTransactionForm mit TzSimpleTransactionEditor), wie der Benutzer sie erfasst,
	/// gegen einen im Test gestarteten TzServer (unter Xvfb): die Maske holt ihre Daten mit CMD_TRANSACTION_GET und
	/// speichert mit CMD_TRANSACTION_SAVE; die Salden der Konten folgen.
	/// Wartet auf den Hauptfenster-Ring (TzTransactionEditor braucht TzNumRangeButtonEdit und TzDataViewManager,
	/// die Maske TzClient.ClientConfig): bis dahin in Obbenix.Tests.csproj ausgenommen.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzSimpleTransactionEditorTests
	{
		readonly TzServerFixture fixture;

		public TzSimpleTransactionEditorTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>Neuer Mandant mit Geschäftsjahr 2026 und den Konten Kasse (1000) und Bank (1020).</summary>
		internal Guid NewClientWithTwoAccounts(string name, string code)
		{
			Guid clientGuid;
			int clientID;
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1)), out clientID);
			}
			using (var db = fixture.OpenDatabase())
			{
				var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
				int coaID = TzBooksTests.InsertChart(info, clientID);
				TzBooksTests.InsertAccount(info, coaID, "1000", "Kasse", TzAccountTypeEnum.Assets, 0m);
				TzBooksTests.InsertAccount(info, coaID, "1020", "Bank", TzAccountTypeEnum.Assets, 0m);
			}
			return clientGuid;
		}

		/// <summary>Meldet den TopUser am Client an und öffnet den Mandanten.</summary>
		internal void Login(TzClient client, Guid clientGuid)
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

		/// <summary>Saldo eines Kontos aus der Ansicht des Geschäftsjahrs.</summary>
		static decimal BalanceOf(TzClient client, string code)
		{
			using (TzQuery query = new TzQuery(client, TzCommand.CMD_FISCALYEAR_LOAD))
			using (TzQuery answer = client.ProcessQuery(query))
			{
				Assert.Equal(TzCommandError.OK, answer.Result);
				object balance = answer.DS.Tables["Account"].Rows.Cast<DataRow>().Single(r => ((string)r["code"]).Trim() == code)["balance"];
				return balance == DBNull.Value ? 0m : Convert.ToDecimal(balance);
			}
		}

		/// <summary>
		/// Erfasst im Buchungsfenster eine einfache Buchung (Soll, Haben, Betrag, Text) und drückt Speichern; Meldungen
		/// (Meldungsfenster, Fehler des Servers) schliesst der Test wie der Benutzer und gibt ihre Zahl zurück.
		/// </summary>
		static int PostInEditor(string debit, string credit, decimal amount, string text, string docNum = "1")
		{
			int messages = 0;
			using (TzTransactionForm form = new TzTransactionForm())
			using (Timer closer = new Timer { Interval = 200 })
			{
				closer.Tick += (s, e) =>
				{
					foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f is TzFormException || f.GetType().Name == "MessageBoxForm").ToList())
					{
						messages++;
						dialog.Close();
					}
				};
				closer.Start();
				Assert.True(form.GetTransaction(TzTransactionEditorType.SimpleTransaction, TzTransactionType.Simple, Guid.Empty));
				TzTransactionEditor editor = form.TransactionEditor;
				Assert.IsType<TzSimpleTransactionEditor>(editor);
				((AccountButtonEdit)editor.Controls.Find("be_DebitAccount", true).Single()).EditText = debit;
				((AccountButtonEdit)editor.Controls.Find("be_CreditAccount", true).Single()).EditText = credit;
				((TzTextBox)editor.Controls.Find("edit_Amount", true).Single()).DecimalValue = amount;
				editor.Controls.Find("tb_Text", true).Single().Text = text;
				// der Mandant des Tests hat keine Nummernkreise: die Belegnummer tippt der Benutzer
				((TzNumRangeButtonEdit)typeof(TzTransactionEditor).GetField("be_NumberRange", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(editor)).EditText = docNum;
				form.tbtn_Save.PerformClick();
				Application.DoEvents();
				closer.Stop();
				form.CloseForm(true);
			}
			return messages;
		}

		[Fact]
		public void SimpleTransactionEnteredInTheEditorIsPostedToBothAccounts()
		{
			Guid clientGuid = NewClientWithTwoAccounts("Buchungsmaske AG", "BM1");
			using (TzClient client = new TzClient())
			{
				Login(client, clientGuid);
				Assert.Equal(0, PostInEditor("1000", "1020", 300m, "Einlage"));
				Assert.Equal(300m, BalanceOf(client, "1000"));
				Assert.Equal(-300m, BalanceOf(client, "1020"));
			}
		}

		/// <summary>Leere Belegnummer ohne Nummernkreis: die Maske speichert (früher FormatException beim Speichern).</summary>
		[Fact]
		public void AnEmptyDocumentNumberWithoutNumberRangeIsPosted()
		{
			Guid clientGuid = NewClientWithTwoAccounts("Buchungsmaske Leer AG", "BM3");
			using (TzClient client = new TzClient())
			{
				Login(client, clientGuid);
				Assert.Equal(0, PostInEditor("1000", "1020", 50m, "Ohne Nummer", ""));
				Assert.Equal(50m, BalanceOf(client, "1000"));
			}
		}

		/// <summary>
		/// Fremdwährung mit Einheit 100 und MWST inklusive im Soll: die Buchung der Maske (Vorlage, Wechsel zur Sammelbuchung)
		/// trägt die MWST in Fremdwährung pro Einheit umgerechnet und den Fremdwährungsbetrag netto wie den Betrag.
		/// </summary>
		[Fact]
		public void ForeignVatOfAnInclusivePostingIsConvertedPerUnitAndTakenFromTheForeignAmount()
		{
			Guid clientGuid = NewClientWithTwoAccounts("Buchungsmaske Yen AG", "BM4");
			using (TzClient client = new TzClient())
			{
				Login(client, clientGuid);
				using (TzTransactionForm form = new TzTransactionForm())
				{
					Assert.True(form.GetTransaction(TzTransactionEditorType.SimpleTransaction, TzTransactionType.Simple, Guid.Empty));
					TzTransactionEditor editor = form.TransactionEditor;
					((RadioButton)editor.Controls.Find("rb_DebitVAT", true).Single()).Checked = true;
					((RadioButton)editor.Controls.Find("rb_Inclusive", true).Single()).Checked = true;
					((CurrencyUnitControl)editor.Controls.Find("unitControl", true).Single()).Unit = 100m;
					((TzTextBox)editor.Controls.Find("edit_ExchangeRate", true).Single()).DecimalValue = 0.6m;
					((TzTextBox)editor.Controls.Find("edit_FCAmount", true).Single()).DecimalValue = 10000m;
					((TzTextBox)editor.Controls.Find("edit_Amount", true).Single()).DecimalValue = 60m;
					((TzTextBox)editor.Controls.Find("edit_VATAmount", true).Single()).DecimalValue = 4.5m;
					DradaVel.Posting debit = editor.Transaction.Postings.Single(p => p.IsDebit);
					Assert.Equal(750m, debit.VatFcAmount);
					Assert.Equal(9250m, debit.FcAmount);
					form.CloseForm(true);
				}
			}
		}

		[Fact]
		public void AnAccountCodeNotInTheChartOfAccountsPostsNothing()
		{
			Guid clientGuid = NewClientWithTwoAccounts("Buchungsmaske Fehler AG", "BM2");
			using (TzClient client = new TzClient())
			{
				Login(client, clientGuid);
				PostInEditor("1000", "9999", 120m, "Unbekanntes Konto");
				Assert.Equal(0m, BalanceOf(client, "1000"));
				Assert.Equal(0m, BalanceOf(client, "1020"));
			}
		}
	}
}
