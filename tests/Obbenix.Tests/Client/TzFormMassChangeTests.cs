using System;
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
	/// Massenänderung von Buchungen (015 TzFormMassChange) gegen einen im Test gestarteten TzServer: das Fenster zeigt die
	/// Buchungen der übergebenen Belege (FillData, Mandant des angemeldeten Clients für die Leitwährung) und setzt mit
	/// «Anwenden» den neuen Text auf die angekreuzten Buchungen; «Speichern» schickt die geänderten Belege
	/// (POSTINGS_UPDATE = CMD_TRANSACTIONS_MASS_CHANGE_SAVE, OnAT.bllSaveMassChangedTransactions) in die Datenbank.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzFormMassChangeTests
	{
		readonly TzServerFixture fixture;

		public TzFormMassChangeTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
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

		/// <summary>Konten der Kontenfelder des Fensters</summary>
		static DataTable Accounts(params (int id, string code, string name)[] accounts)
		{
			DataTable dt = new DataTable("Account");
			dt.Columns.Add("accountID", typeof(int));
			dt.Columns.Add("code", typeof(string));
			dt.Columns.Add("name", typeof(string));
			dt.Columns.Add("currencyCode", typeof(string));
			foreach (var a in accounts)
				dt.Rows.Add(a.id, a.code, a.name, "CHF");
			return dt;
		}

		[Fact]
		public void ApplyingANewTextChangesTheCheckedPostingsOnly()
		{
			using var ui = new ThreadUiContext();
			Guid clientGuid;
			int clientID;
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Massenänderung AG", "MA1", new DateTime(2026, 1, 1)), out clientID);
			}

			// zwei Belege mit je zwei Buchungen, wie die Buchungsliste sie übergibt
			DataSet ds = TzBooksTests.TransactionQuery(new DateTime(2026, 2, 3), (11, 300m, true), (12, 300m, false));
			DataSet second = TzBooksTests.TransactionQuery(new DateTime(2026, 2, 4), (12, 50m, true), (11, 50m, false));
			Guid first = Guid.NewGuid(), other = Guid.NewGuid();
			ds.Tables["Transaction"].Rows[0]["transactionID"] = first;
			second.Tables["Transaction"].Rows[0]["transactionID"] = other;
			foreach (DataRow r in ds.Tables["Posting"].Rows) r["transactionFID"] = first;
			foreach (DataRow r in second.Tables["Posting"].Rows) r["transactionFID"] = other;
			ds.Merge(second);
			ds.Tables.Add(Accounts((11, "1000", "Kasse"), (12, "1020", "Bank")));

			using (TzClient client = new TzClient())
			{
				Login(client, clientGuid);
				using (TzFormMassChange form = new TzFormMassChange())
				{
					form.FillData(client, ds);
					form.Show();
					TabControl tabs = (TabControl)form.Controls.Find("tabControl", true).Single();
					tabs.SelectedTab = (TabPage)form.Controls.Find("tabText", true).Single();
					Application.DoEvents();
					TzGrid grid = (TzGrid)form.Controls.Find("grid", true).Single();
					Assert.Equal(4, grid.Rows.Count);

					// die zweite Buchung des ersten Belegs nicht ankreuzen
					grid.Rows[1]["checked"].Value = false;
					form.Controls.Find("tb_Text", true).Single().Text = "Neuer Text ";
					((Button)form.Controls.Find("btn_ApplyText", true).Single()).PerformClick();

					Assert.Equal(new[] { "Neuer Text", "Einlage", "Neuer Text", "Neuer Text" },
						grid.Rows.Cast<TzRow>().Select(r => (string)r["text"].Value));
					form.Close();
				}
			}
		}

		/// <summary>
		/// Neuer Mandant mit Geschäftsjahr 2026, den Konten Kasse (1000), Bank (1020) und Post (1030) und zwei gebuchten
		/// Belegen: Kasse an Bank 300 (2026-02-03), Bank an Kasse 50 (2026-02-04), alle Buchungen mit dem Text «Einlage».
		/// </summary>
		(Guid clientGuid, int fiscalYearID, int cashID, int bankID, int postID) ClientWithTwoTransactions(string name, string code)
		{
			Guid clientGuid;
			int clientID, fiscalYearID, cashID, bankID, postID;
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
				cashID = TzBooksTests.InsertAccount(info, coaID, "1000", "Kasse", TzAccountTypeEnum.Assets, 0m);
				bankID = TzBooksTests.InsertAccount(info, coaID, "1020", "Bank", TzAccountTypeEnum.Assets, 0m);
				postID = TzBooksTests.InsertAccount(info, coaID, "1030", "Post", TzAccountTypeEnum.Assets, 0m);
			}
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
					fiscalYearID = (int)answer.DS.Tables["Current"].Rows[0]["currFiscalYearFID"];
				using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, TzBooksTests.TransactionQuery(new DateTime(2026, 2, 3), (cashID, 300m, true), (bankID, 300m, false))))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, TzBooksTests.TransactionQuery(new DateTime(2026, 2, 4), (bankID, 50m, true), (cashID, 50m, false))))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
			}
			return (clientGuid, fiscalYearID, cashID, bankID, postID);
		}

		/// <summary>Belege des Geschäftsjahrs mit ihren Buchungen (CMD_TRANSACTIONS_LOAD), nach Belegnummer und Zeile.</summary>
		static DataSet LoadTransactions(TzClient client)
		{
			using (TzQuery query = new TzQuery(client, TzCommand.CMD_TRANSACTIONS_LOAD))
			using (TzQuery answer = client.ProcessQuery(query))
			{
				Assert.Equal(TzCommandError.OK, answer.Result);
				return answer.DS.Copy();
			}
		}

		/// <summary>Konto und Text jeder Buchung, in der Reihenfolge der Belege.</summary>
		static (int account, string text)[] Postings(DataSet ds)
		{
			return ds.Tables["Posting"].Rows.Cast<DataRow>()
				.OrderBy(r => (int)r["docNum"]).ThenBy(r => (int)r["postingIndex"])
				.Select(r => ((int)r["accountFID"], ((string)r["text"]).Trim())).ToArray();
		}

		/// <summary>
		/// Öffnet das Fenster mit den Belegen, kreuzt die Buchung in der Zeile <paramref name="uncheckedRow"/> nicht an,
		/// setzt den Text und verschiebt Kasse auf Post, dann «Speichern»; Meldungen schliesst der Test wie der Benutzer.
		/// Gibt zurück, ob das Fenster nach dem Speichern zu ist.
		/// </summary>
		static bool ChangeAndSave(TzClient client, DataSet ds, int uncheckedRow, string text, bool moveAccount)
		{
			using (TzFormMassChange form = new TzFormMassChange())
			using (Timer closer = new Timer { Interval = 200 })
			{
				closer.Tick += (s, e) =>
				{
					foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f is TzFormException || f.GetType().Name == "MessageBoxForm").ToList())
						dialog.Close();
				};
				closer.Start();
				form.FillData(client, ds);
				form.Show();
				Application.DoEvents();
				TzGrid grid = (TzGrid)form.Controls.Find("grid", true).Single();
				grid.Rows[uncheckedRow]["checked"].Value = false;
				// «Anwenden» wirkt nur auf der sichtbaren Seite
				TabControl tabs = (TabControl)form.Controls.Find("tabControl", true).Single();
				tabs.SelectedTab = (TabPage)form.Controls.Find("tabText", true).Single();
				Application.DoEvents();
				form.Controls.Find("tb_Text", true).Single().Text = text;
				((Button)form.Controls.Find("btn_ApplyText", true).Single()).PerformClick();
				if (moveAccount)
				{
					tabs.SelectedTab = (TabPage)form.Controls.Find("tabAccount", true).Single();
					Application.DoEvents();
					((AccountButtonEdit)form.Controls.Find("be_OldAccount", true).Single()).EditText = "1000";
					((AccountButtonEdit)form.Controls.Find("be_NewAccount", true).Single()).EditText = "1030";
					((Button)form.Controls.Find("btn_ApplyAccounts", true).Single()).PerformClick();
				}
				((Button)form.Controls.Find("btn_Save", true).Single()).PerformClick();
				Application.DoEvents();
				closer.Stop();
				bool closed = form.IsDisposed || !form.Visible;
				if (!closed)
					form.Close();
				return closed;
			}
		}

		[Fact]
		public void SavedMassChangeLandsInTheDatabaseForTheCheckedPostingsOnly()
		{
			using var ui = new ThreadUiContext();
			var (clientGuid, fiscalYearID, cashID, bankID, postID) = ClientWithTwoTransactions("Massenänderung Speichern AG", "MA2");
			using (TzClient client = new TzClient())
			{
				Login(client, clientGuid);
				DataSet ds = LoadTransactions(client);
				ds.Tables.Add(Accounts((cashID, "1000", "Kasse"), (bankID, "1020", "Bank"), (postID, "1030", "Post")));

				// die Gegenbuchung des zweiten Belegs (Haben Kasse 50) bleibt, wie sie ist
				Assert.True(ChangeAndSave(client, ds, 3, "Umgebucht", true));

				Assert.Equal(new[] { (postID, "Umgebucht"), (bankID, "Umgebucht"), (bankID, "Umgebucht"), (cashID, "Einlage") },
					Postings(LoadTransactions(client)));
			}
		}

		[Fact]
		public void MassChangeInAClosedFiscalYearIsRefusedAndNothingChanges()
		{
			using var ui = new ThreadUiContext();
			var (clientGuid, fiscalYearID, cashID, bankID, postID) = ClientWithTwoTransactions("Massenänderung Abschluss AG", "MA3");
			using (TzClient client = new TzClient())
			{
				Login(client, clientGuid);
				DataSet ds = LoadTransactions(client);
				ds.Tables.Add(Accounts((cashID, "1000", "Kasse"), (bankID, "1020", "Bank"), (postID, "1030", "Post")));

				// das Geschäftsjahr wird abgeschlossen, während das Fenster die Belege hält
				using (var db = fixture.OpenDatabase())
				{
					var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
					var fy = new TzDBManager(info, TzTable.FiscalYear);
					fy.DataRow[TzFiscalYearFilter.closedFlag].Value = true;
					fy.UpdFlt = fy.UpdFlt.Empty | TzFiscalYearFilter.closedFlag;
					fy.Criteria.Add(TzFiscalYearFilter.fiscalYearID, TzSQLOperator.Equal, fiscalYearID);
					Assert.True(fy.dbUpdate() == TzCommandError.OK, info.LastError?.Message);
				}

				Assert.False(ChangeAndSave(client, ds, 1, "Umgebucht", false));

				Assert.All(Postings(LoadTransactions(client)), p => Assert.Equal("Einlage", p.text));
			}
		}
	}
}
