using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Tests.Server;
using PelvaTor;
using PelvaTor.Encryption;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Mandanteneigenschaften des PelvaTor (Mandant > Eigenschaften: TzClient.ClientProperties mit dem Formular
	/// TzFormClientDetail) und das Masterpasswort der Bankverbindungen (TzHashStorage) gegen einen im Test gestarteten
	/// TzServer (unter Xvfb).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzFormClientDetailTests
	{
		readonly TzServerFixture fixture;

		public TzFormClientDetailTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		/// <summary>Angemeldet, mit einem neuen Mandanten name/code als offenem Mandanten</summary>
		TzClient Open(string name, string code)
		{
			TzClient client = new TzClient();
			TzFormClientSelectionTests.LoginTopUser(client, "127.0.0.1:" + fixture.Server.Port);
			DradaVel.Client created = new DradaVel.Client();
			created.Name = name;
			created.Code = code;
			Assert.Equal(TzCommandError.OK, client.NewClient(created));
			Assert.Equal(TzCommandError.OK, client.LoadClients());
			DradaVel.Client listed = client.Clients.Cast<DradaVel.Client>().Single(c => c.Name.Trim() == name);
			Assert.Equal(TzCommandError.OK, client.SetGlobalClient(listed));
			return client;
		}

		/// <summary>
		/// Wie der Benutzer: Eigenschaften öffnen, Ort eintippen, DocuWare einschalten und den Server eintragen, speichern.
		/// Danach liest der Server den Ort aus der Zeile des Mandanten und die DocuWare-Einstellungen aus seiner
		/// Konfiguration, und die Eigenschaften zeigen beides wieder.
		/// </summary>
		[Fact]
		public void ChangedPropertiesAreSavedAndShownAgain()
		{
			using (TzClient client = Open("Eigenschaften AG", "EG"))
			{
				var others = new List<string>();
				bool saved = false;
				string shownCity = null, shownServer = null;
				using (var timer = new Timer { Interval = 200 })
				{
					timer.Tick += (s, e) =>
					{
						foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
						{
							if (open is TzFormClientDetail form)
							{
								TzDWSettingsControl dw = Field<TzDWSettingsControl>(form, "dwControl");
								if (!saved)
								{
									saved = true;
									Field<TextBox>(form, "tb_City").Text = "Thun";
									Field<CheckBox>(form, "chb_UseDocuware").Checked = true;
									Field<TextBox>(dw, "tb_ServerName").Text = "dw.thun.ch";
									typeof(TzFormClientDetail).GetMethod("btn_Save_Click", BindingFlags.Instance | BindingFlags.NonPublic)
										.Invoke(form, new object[] { form, EventArgs.Empty });
								}
								else
								{
									shownCity = Field<TextBox>(form, "tb_City").Text;
									shownServer = Field<TextBox>(dw, "tb_ServerName").Text;
									form.Close();
								}
							}
							else if (!(open is TzFormClientDetail))
							{
								others.Add(open.Text);
								open.Close();
							}
						}
					};
					timer.Start();
					client.ClientProperties(null, ClientAction.MODAL, null, null);
					Assert.True(saved);
					// wieder geöffnet: die gespeicherten Werte stehen in den Feldern
					client.ClientProperties(null, ClientAction.MODAL, null, null);
					timer.Stop();
				}
				Assert.Empty(others);
				Assert.Equal("Thun", shownCity);
				Assert.Equal("dw.thun.ch", shownServer);
				Assert.Equal("Thun", client.Clients.Cast<DradaVel.Client>().Single(c => c.Name.Trim() == "Eigenschaften AG").City.Trim());
				// die Konfiguration des offenen Mandanten trägt die DocuWare-Einstellungen, die das Formular gespeichert hat
				Assert.Equal("dw.thun.ch", new TzDWIntegrationManager(client.ClientCfg.docuwareSettings).ServerName);
				client.Disconnect();
			}
		}

		/// <summary>
		/// Die Vorgaben des Mandanten (Tabelle IsDefault): Tageskurse und freie Debitoren-Rechnungsnummern einschalten,
		/// speichern; wieder geöffnet sind beide eingeschaltet (der Server schreibt sie in IsDefault, nicht in Client).
		/// </summary>
		[Fact]
		public void DefaultsAreKeptAfterSave()
		{
			using (TzClient client = Open("Vorgaben AG", "VG"))
			{
				bool saved = false, shownRates = false, shownFreeNum = false;
				using (var timer = new Timer { Interval = 200 })
				{
					timer.Tick += (s, e) =>
					{
						foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
						{
							if (!(open is TzFormClientDetail form))
								open.Close();
							else if (!saved)
							{
								saved = true;
								Field<CheckBox>(form, "chb_UpdateDailyRates").Checked = true;
								Field<CheckBox>(form, "chb_DUseFreeInvoiceNum").Checked = true;
								typeof(TzFormClientDetail).GetMethod("btn_Save_Click", BindingFlags.Instance | BindingFlags.NonPublic)
									.Invoke(form, new object[] { form, EventArgs.Empty });
							}
							else
							{
								shownRates = Field<CheckBox>(form, "chb_UpdateDailyRates").Checked;
								shownFreeNum = Field<CheckBox>(form, "chb_DUseFreeInvoiceNum").Checked;
								form.Close();
							}
						}
					};
					timer.Start();
					client.ClientProperties(null, ClientAction.MODAL, null, null);
					client.ClientProperties(null, ClientAction.MODAL, null, null);
					timer.Stop();
				}
				Assert.True(saved);
				Assert.True(shownRates);
				Assert.True(shownFreeNum);
				client.Disconnect();
			}
		}

		/// <summary>
		/// Das Masterpasswort der Bankverbindungen (TzHashStorage, wie TzSettingsManager es braucht): der gespeicherte
		/// Hash gilt nur für den Mandanten, in dem er gespeichert wurde; ein anderer Mandant hat noch keinen.
		/// </summary>
		[Fact]
		public void TheMasterHashBelongsToTheOpenClient()
		{
			using (TzClient client = Open("Hash Eins AG", "H1"))
			{
				Assert.Equal(string.Empty, new TzHashStorage(client).GetHash());
				Assert.True(new TzHashStorage(client).SaveHash("salz:hash"));
				Assert.Equal("salz:hash", new TzHashStorage(client).GetHash());

				DradaVel.Client created = new DradaVel.Client();
				created.Name = "Hash Zwei AG";
				created.Code = "H2";
				Assert.Equal(TzCommandError.OK, client.NewClient(created));
				Assert.Equal(TzCommandError.OK, client.LoadClients());
				Assert.Equal(TzCommandError.OK, client.SetGlobalClient(client.Clients.Cast<DradaVel.Client>().Single(c => c.Name.Trim() == "Hash Zwei AG")));
				Assert.Equal(string.Empty, new TzHashStorage(client).GetHash());
				client.Disconnect();
			}
		}

		/// <summary>Die Bankverbindungen des offenen Mandanten, gelesen wie BankCommunicator (Tabelle BankConnectionSettings)</summary>
		static TzDataTable ReadBankConnections(TzClient client)
		{
			using (TzQuery query = new TzQuery(client, TzCommand.cmdQueryBankConnectionSettings))
			using (TzQuery answer = client.ProcessQuery(query))
			{
				Assert.Equal(TzCommandError.OK, answer.Result);
				return new TzDataTable(answer.DS.Tables["BankConnectionSettings"]);
			}
		}

		/// <summary>
		/// Eine Bankverbindung, gespeichert wie BankCommunicator.SaveBankConnectionSettingsAsync sie schickt (neue Zeile
		/// mit Kennung -1, verschlüsselte Einstellungen): sie bekommt eine Kennung, steht in der Liste ihres Mandanten,
		/// nicht in der eines anderen, und ist nach dem Löschen weg.
		/// </summary>
		[Fact]
		public void ABankConnectionIsSavedListedForItsClientAndDeleted()
		{
			using (TzClient client = Open("Bankverbindung AG", "BV"))
			{
				TzDataTable table = new TzDataTable(TzTable.tbBankConnectionSettings);
				TzDataRow row = table.NewRow();
				table.Rows.Add(row);
				row.ID = -1;
				row[TzBankConnectionSettingsFilter.bbsColumn_EBICSSettings_Encrypted].Value = "verschluesselt";
				row[TzBankConnectionSettingsFilter.bbsColumn_Name].Value = "Hausbank";
				row[TzBankConnectionSettingsFilter.bbsColumn_Description].Value = "SFTP";
				int id;
				using (TzQuery query = new TzQuery(client, TzCommand.cmdInsertUpdateBankConnectionSettings))
				{
					query.DS.Tables.Add(table.Export());
					using (TzQuery answer = client.ProcessQuery(query))
					{
						Assert.Equal(TzCommandError.OK, answer.Result);
						id = new TzDataTable(answer.DS.Tables["BankConnectionSettings"]).Rows[0].ID;
					}
				}
				Assert.True(id > 0);

				TzDataRow listed = ReadBankConnections(client).Rows.Cast<TzDataRow>().Single();
				Assert.Equal(id, listed.ID);
				Assert.Equal("Hausbank", listed[TzBankConnectionSettingsFilter.bbsColumn_Name].StringTrimValue);
				Assert.Equal("verschluesselt", listed[TzBankConnectionSettingsFilter.bbsColumn_EBICSSettings_Encrypted].StringValue);

				// ein anderer Mandant sieht sie nicht
				Assert.Equal(TzCommandError.OK, client.SetGlobalClient(client.Clients.Cast<DradaVel.Client>().First(c => c.Name.Trim() != "Bankverbindung AG")));
				Assert.DoesNotContain(ReadBankConnections(client).Rows.Cast<TzDataRow>(), r => r.ID == id);
				Assert.Equal(TzCommandError.OK, client.SetGlobalClient(client.Clients.Cast<DradaVel.Client>().Single(c => c.Name.Trim() == "Bankverbindung AG")));

				System.Data.DataTable delete = new System.Data.DataTable("BankConnectionSettings");
				delete.Columns.Add("bankConnectionSettingsID", typeof(int));
				delete.Rows.Add(id);
				using (TzQuery query = new TzQuery(client, TzCommand.cmdDeleteBankConnectionSettings))
				{
					query.DS.Tables.Add(delete);
					using (TzQuery answer = client.ProcessQuery(query))
						Assert.Equal(TzCommandError.OK, answer.Result);
				}
				Assert.Empty(ReadBankConnections(client).Rows);
				client.Disconnect();
			}
		}
	}
}
