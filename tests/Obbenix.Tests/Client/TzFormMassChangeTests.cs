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
	/// «Anwenden» den neuen Text auf die angekreuzten Buchungen.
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
				Assert.True(error == TzCommandError.NotCompatibleLogin && i < 20, message);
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
	}
}
