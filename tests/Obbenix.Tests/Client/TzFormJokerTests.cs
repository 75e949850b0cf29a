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
	/// Default-Texte mit Jokern (TzFormJoker, aus dem Zahlungsauftrag geöffnet) gegen einen im Test gestarteten TzServer
	/// (unter Xvfb): Texte kommen mit CMD_JOKERS_GET, OK speichert sie mit CMD_JOKERS_SAVE für den offenen Mandanten.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzFormJokerTests
	{
		readonly TzServerFixture fixture;

		public TzFormJokerTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>Meldet den TopUser an und öffnet einen neuen Mandanten (die Texte gelten je Mandant).</summary>
		static void LoginWithNewClient(TzClient client, string address, string code)
		{
			client.UseSSL = false;
			string message = null;
			for (int i = 0; ; i++)
			{
				Assert.True(client.Connect(address, out message), message);
				client.LoginName = "TopUser";
				client.Password = string.Empty;
				if (client.Login(out message))
					break;
				TzCommandError error = client.CmdError;
				client.Disconnect();
				Assert.True(error == TzCommandError.AccountLockedTryLater && i < 20, message);
				System.Threading.Thread.Sleep(1000);
			}
			Guid guid;
			using (TzQuery query = new TzQuery(client, TzCommand.CMD_CLIENT_NEW))
			{
				var row = new TzDataRow(TzTable.Client);
				row[TzClientFilter.name].Value = "Joker " + code;
				row[TzClientFilter.code].Value = code;
				query.DS.Tables.Add(row.ExportToDataTable());
				using (TzQuery answer = client.ProcessQuery(query))
				{
					Assert.Equal(TzCommandError.OK, answer.Result);
					guid = (Guid)answer.DS.Tables["Client"].Rows[0]["GUID"];
				}
			}
			Assert.Equal(TzCommandError.OK, client.LoadClients());
			Assert.Equal(TzCommandError.OK, client.SetGlobalClient(client.Clients.Single(c => c.GUID == guid)));
		}

		static DataSet GetJokers(TzClient client)
		{
			using (TzQuery query = new TzQuery(client, TzCommand.CheckJoker))
			using (TzQuery answer = client.ProcessQuery(query))
			{
				Assert.Equal(TzCommandError.OK, answer.Result);
				return answer.DS.Copy();
			}
		}

		/// <summary>
		/// Öffnet das Fenster mit den Texten des Servers im Bereich LSV, schreibt wie der Benutzer einen Text
		/// und drückt OK; gibt das Ergebnis des Fensters zurück.
		/// </summary>
		static DialogResult EditLsvText(DataSet jokers, string text, out string panelShown, out string messageShown)
		{
			string shown = null, message = null;
			Exception failure = null;
			DialogResult result;
			using (TzFormJoker form = new TzFormJoker())
			using (Timer closer = new Timer { Interval = 200 })
			{
				// die Meldung des Servers (TzFormException) lesen und schliessen wie der Benutzer
				closer.Tick += (s, e) =>
				{
					foreach (TzFormException dialog in Application.OpenForms.OfType<TzFormException>().ToList())
					{
						message = dialog.Controls.OfType<TextBox>().Single().Text;
						dialog.Close();
					}
				};
				closer.Start();
				form.FillData(jokers, PelvaTor.TzJokerFormType.LSV);
				form.Shown += (s, e) =>
				{
					try
					{
						var panel = (TelbeNix.TreeViewPanel)form.Controls.Find("treeViewPanel", true).Single();
						shown = panel.SelectedPanel.Name;
						form.Controls.Find("tb_LSV_2", true).Single().Text = text;
						((Button)form.Controls.Find("btn_OK", true).Single()).PerformClick();
					}
					catch (Exception ex)
					{
						failure = ex;
					}
					if (!form.IsDisposed && form.Visible)
						form.Close();
				};
				form.ShowDialog();
				result = form.DialogResult;
			}
			Assert.Null(failure);
			panelShown = shown;
			messageShown = message;
			return result;
		}

		[Fact]
		public void TheTextWrittenInTheLsvAreaIsSavedForTheOpenClient()
		{
			using (TzClient client = new TzClient())
			{
				LoginWithNewClient(client, "127.0.0.1:" + fixture.Server.Port, "JK1");

				string panelShown, message;
				DialogResult result = EditLsvText(GetJokers(client), "Gutschrift [1]", out panelShown, out message);
				Assert.Equal("lsv_payment", panelShown);
				Assert.Null(message);
				Assert.Equal(DialogResult.OK, result);

				// der Server hält den Text unter Typ LSV, Nummer 2 (Gutschriftsanzeige)
				DataTable texts = GetJokers(client).Tables["DefaultText"];
				DataRow saved = texts.Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["jokerTypeFID"]) == (int)TzJokerType.LSV && Convert.ToInt32(r["textIndex"]) == 2);
				Assert.Equal("Gutschrift [1]", Convert.ToString(saved["text"]).Trim());

				// beim nächsten Öffnen steht er wieder im Feld
				string textShown = null;
				using (TzFormJoker form = new TzFormJoker())
				{
					form.FillData(GetJokers(client), PelvaTor.TzJokerFormType.LSV);
					form.Shown += (s, e) =>
					{
						textShown = form.Controls.Find("tb_LSV_2", true).Single().Text;
						form.Close();
					};
					form.ShowDialog();
				}
				Assert.Equal("Gutschrift [1]", textShown);
				client.Disconnect();
			}
		}

		[Fact]
		public void ATextLongerThanTheColumnIsRefusedAndTheWindowStaysOpen()
		{
			using (TzClient client = new TzClient())
			{
				LoginWithNewClient(client, "127.0.0.1:" + fixture.Server.Port, "JK2");

				string panelShown, message;
				DialogResult result = EditLsvText(GetJokers(client), new string('x', 65), out panelShown, out message);
				// OK hat die Meldung des Servers gezeigt und das Fenster nicht geschlossen (geschlossen hat es erst der Test)
				Assert.False(string.IsNullOrWhiteSpace(message));
				Assert.NotEqual(DialogResult.OK, result);
				DataTable texts = GetJokers(client).Tables["DefaultText"];
				Assert.True(texts == null || texts.Rows.Cast<DataRow>().All(r => Convert.ToString(r["text"]).Length <= 64));
				client.Disconnect();
			}
		}
	}
}
