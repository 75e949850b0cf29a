using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DradaVel;
using IxtaVik;
using Obbenix.Tests.Server;
using PelriDor;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Mandantenauswahl des PelvaTor (TzFormClientSelection) mit den Mandanten eines im Test gestarteten TzServer
	/// (unter Xvfb): der gewählte Mandant wird danach der offene Mandant des Clients.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzFormClientSelectionTests
	{
		readonly TzServerFixture fixture;

		public TzFormClientSelectionTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>Meldet den TopUser an; ein falsches Passwort anderer Tests sperrt ihn einige Sekunden.</summary>
		internal static void LoginTopUser(TzClient client, string address)
		{
			client.UseSSL = false;
			string message = null;
			for (int i = 0; i < 20; i++)
			{
				Assert.True(client.Connect(address, out message), message);
				client.LoginName = "TopUser";
				client.Password = string.Empty;
				if (client.Login(out message))
					return;
				TzCommandError error = client.CmdError;
				client.Disconnect();
				Assert.True(error == TzCommandError.AccountLockedTryLater, message);
				System.Threading.Thread.Sleep(1000);
			}
			Assert.True(false, message);
		}

		/// <summary>
		/// Das Hauptfenster liest die Mandantenliste nach der Anmeldung neu (TzClientManager.LoadClients): dabei bleibt der
		/// offene Mandant mit seinen Geschäftsjahren gewählt (die Antwort trägt die Tabellen Current und FiscalYear).
		/// </summary>
		[Fact]
		public void ReloadingTheClientListKeepsTheOpenClientAndItsFiscalYears()
		{
			using (TzClient client = new TzClient())
			{
				LoginTopUser(client, "127.0.0.1:" + fixture.Server.Port);
				Assert.Equal(TzCommandError.OK, client.SetGlobalClientByName(TzServerFixture.ClientName));
				Guid open = client.Client.GUID;
				Assert.NotEqual(Guid.Empty, open);

				Assert.Equal(TzCommandError.OK, client.LoadClients());
				Assert.Equal(open, client.Client.GUID);
				Assert.Contains(client.Clients, c => c.GUID == open);
				Assert.Equal(TzServerFixture.FiscalYearName, Assert.Single(client.FiscalYears)[TzFiscalYearFilter.name].StringTrimValue);
				client.Disconnect();
			}
		}

		[Fact]
		public void TheChosenClientOfTheSelectionBecomesTheOpenClient()
		{
			using (TzClient client = new TzClient())
			{
				LoginTopUser(client, "127.0.0.1:" + fixture.Server.Port);

				// ein zweiter Mandant, damit es etwas zu wählen gibt
				Guid chosenGuid;
				using (TzQuery query = new TzQuery(client, TzCommand.CMD_CLIENT_NEW))
				{
					var row = new TzDataRow(TzTable.Client);
					row[TzClientFilter.name].Value = "Auswahl AG";
					row[TzClientFilter.code].Value = "AW";
					query.DS.Tables.Add(row.ExportToDataTable());
					using (TzQuery answer = client.ProcessQuery(query))
					{
						Assert.Equal(TzCommandError.OK, answer.Result);
						chosenGuid = (Guid)answer.DS.Tables["Client"].Rows[0]["GUID"];
					}
				}
				Assert.Equal(TzCommandError.OK, client.LoadClients());
				Assert.True(client.Clients.Count >= 2);

				DradaVel.Client selected;
				int rowsShown = -1;
				bool okEnabled = false;
				Exception failure = null;
				using (TzFormClientSelection form = new TzFormClientSelection())
				{
					form.FillData(client.Clients);
					// wie der Benutzer: die Zeile des Mandanten wählen und OK drücken (ein Fehler schliesst das Fenster)
					form.Shown += (s, e) =>
					{
						try
						{
							TzGrid grid = form.Controls.OfType<TzGrid>().Single();
							rowsShown = grid.RowsCount;
							grid.SelectedRow = grid.Rows.Cast<TzRow>().Single(r => ((DradaVel.Client)r.Tag).GUID == chosenGuid);
							Button ok = (Button)form.AcceptButton;
							okEnabled = ok.Enabled;
							ok.PerformClick();
						}
						catch (Exception ex)
						{
							failure = ex;
						}
						if (form.DialogResult == DialogResult.None)
							form.DialogResult = DialogResult.Cancel;
					};
					DialogResult result = form.ShowDialog();
					Assert.Null(failure);
					Assert.Equal(DialogResult.OK, result);
					selected = form.SelectedClient;
				}
				Assert.Equal(client.Clients.Count, rowsShown);
				Assert.True(okEnabled);
				Assert.Equal(chosenGuid, selected.GUID);
				Assert.Equal("Auswahl AG", selected.Name.Trim());

				// der Client öffnet den gewählten Mandanten beim Server
				Assert.Equal(TzCommandError.OK, client.SetGlobalClient(selected));
				Assert.Equal(chosenGuid, client.Client.GUID);

				client.Disconnect();
			}
		}
	}
}
