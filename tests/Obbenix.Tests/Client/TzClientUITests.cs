using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using combit.Reporting;
using IxtaVik;
using Obbenix.Tests.Server;
using PelriDor;
using PelvaTor;
using PelvaTor.Action.ChartOfAccounts;
using PelvaTor.Action.OnClient;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Das Hauptfenster des PelvaTor (TzClientUI) gegen einen im Test gestarteten TzServer (unter Xvfb), aufgebaut wie
	/// build/programs/PelvaTor/Program.cs: anmelden, Rechte übernehmen (TzClient.UpdateAccess), Hauptfenster beim Client
	/// eintragen und zeigen. Seine erste Navigationsschaltfläche (Mandant) öffnet die Seite Mandanten mit der Liste der
	/// Mandanten des Servers; die Rechte der Benutzergruppe blenden Schaltflächen aus.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzClientUITests
	{
		readonly TzServerFixture fixture;

		public TzClientUITests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		string Address => "127.0.0.1:" + fixture.Server.Port;

		/// <summary>
		/// Zeigt das Hauptfenster wie Program.cs (Rechte übernehmen, Name, beim Client eintragen) und ruft check, solange es
		/// offen ist; Meldungen (Meldungsfenster, Fehlerdialog) schliesst der Test wie der Benutzer und zählt sie.
		/// </summary>
		static int WithMainWindow(TzClient client, Action<TzClientUI> check)
		{
			int messages = 0;
			client.UpdateAccess();
			try
			{
				using (TzClientUI mainForm = new TzClientUI())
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
					mainForm.Name = "TzClientUI";
					client.UI = mainForm;
					mainForm.Show();
					// wie Program.cs beim Anzeigen: die Mandantenliste lesen, das Fenster füllt seine Auswahllisten
					client.LoadClients();
					try
					{
						check(mainForm);
					}
					finally
					{
						closer.Stop();
						mainForm.Close();
						client.UI = null;
					}
				}
			}
			finally
			{
				TzAccessManager.Instance.UpdateAccess(new TzSarInfo[0]);
			}
			return messages;
		}

		/// <summary>Die Schaltfläche der Navigation, unter der die Seite T steht.</summary>
		static UINavigationBarButton ButtonOf<T>(TzClientUI mainForm)
		{
			return mainForm.NavigationPane.Buttons.Cast<UINavigationBarButton>().Single(b => b.Items.OfType<T>().Any());
		}

		/// <summary>Die Liste der Seite Mandanten (TzClientNavPane legt sie beim Wählen der Seite in den Datenbereich).</summary>
		static TzGridClients ClientsGrid(TzClientUI mainForm)
		{
			TzClientNavPane pane = Assert.IsType<TzClientNavPane>(mainForm.NavigationPane.SelectedItem);
			var gridPane = (TzClientGridPane)typeof(TzClientNavPane).GetField("grid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane);
			Assert.NotNull(gridPane);
			return gridPane.Grid;
		}

		static string[] ClientNames(TzGridClients grid)
		{
			return grid.Rows.Cast<TzRow>().Select(r => ((DradaVel.Client)r.Tag).Name.Trim()).ToArray();
		}

		/// <summary>Neuer Mandant mit einem Geschäftsjahr ab fyFrom über den Server (CMD_CLIENT_NEW).</summary>
		Guid NewClient(string name, string code, DateTime fyFrom)
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				return TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery(name, code, fyFrom), out int clientID);
			}
		}

		[Fact]
		public void TheLoginWindowLeadsToTheMainWindowWithTheClientsOfTheServer()
		{
			TzClient.ClientSettings.Ip = Address;
			TzClient.ClientSettings.Login = "TopUser";
			TzClient.ClientSettings.Password = string.Empty;
			TzClient.ClientSettings.PassKey = string.Empty;
			TzClient.ClientSettings.UseSSL = false;
			// ein falsches Passwort anderer Tests sperrt den TopUser einige Sekunden
			using (TzClient probe = new TzClient())
				TzFormClientSelectionTests.LoginTopUser(probe, Address);

			using (TzClient client = new TzClient())
			{
				using (TzFormLogin login = new TzFormLogin(client))
				{
					login.isAutoLogin = true;
					Assert.Equal(DialogResult.OK, login.ShowDialog());
					Assert.True(login.IsLogined);
				}

				int messages = WithMainWindow(client, mainForm =>
				{
					Assert.True(mainForm.IsReadyUI);
					// die Seiten erreichen das Hauptfenster über den Client
					Assert.Same(mainForm, TzClient.MainForm);
					// die erste Schaltfläche (Mandant) ist gewählt; ihre Seiten: Mandanten, Geschäftsjahre, Berichte
					UINavigationBarButton clientButton = ButtonOf<TzClientNavPane>(mainForm);
					Assert.True(clientButton.Visible);
					Assert.Same(clientButton, mainForm.NavigationPane.SelectedButton);
					Assert.Equal(3, mainForm.NavigationPane.Items.Count);
					// die Rechte des Administrators zeigen auch den Kontenplan (im Demo-Modus das Basispaket)
					Assert.True(ButtonOf<TzCOANavPane>(mainForm).Visible);
					// die Seite Mandanten listet den Mandanten, den der Server beim Start geladen hat
					Assert.Contains(TzServerFixture.ClientName, ClientNames(ClientsGrid(mainForm)));
				});
				Assert.Equal(0, messages);
				client.Disconnect();
			}
		}

		/// <summary>
		/// Die Gruppen, die die Rechte des Administrators und die Demo-Lizenz erlauben, stehen als grosse Schaltflächen in der
		/// Navigation: klein in der Leiste unten (ReCalculate vor dem ersten Anordnen) waren sie ohne Bild nicht zu sehen.
		/// </summary>
		[Fact]
		public void TheGroupsOfTheDemoLicenceStandAsLargeButtonsInTheNavigation()
		{
			using (TzClient client = new TzClient())
			{
				TzFormClientSelectionTests.LoginTopUser(client, Address);
				WithMainWindow(client, mainForm =>
				{
					Application.DoEvents();
					Assert.Equal(new[] { "Client", "MasterData", "COA", "PartyAddress", "GeneralLedger" },
						mainForm.NavigationPane.LargeButtons.Select(b => b.Name).ToArray());
				});
				client.Disconnect();
			}
		}

		/// <summary>
		/// Ein Fehler eines Befehls des Hauptfensters (Mandant prüfen ohne Verbindung: abgebrochen) wird mit dem Text seines Werts
		/// gemeldet; die Suche nach einem TzLocalizationString, das TzCommandError nicht hat, endete mit einer NullReferenceException.
		/// </summary>
		[Fact]
		public void AnErrorOfAMainWindowCommandIsShownWithTheTextOfItsValue()
		{
			string shown = null;
			using (TzClient client = new TzClient())
			using (Timer closer = new Timer { Interval = 200 })
			{
				closer.Tick += (s, e) =>
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						shown = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
						box.Close();
					}
				};
				closer.Start();
				client.VerifyClient();
			}
			Assert.Equal("Command aborted", shown);
		}

		[Fact]
		public void TheClientsPaneListsEveryClientOfTheServerAndMarksTheOpenOne()
		{
			NewClient("Seiten AG", "SE", new DateTime(2026, 1, 1));
			using (TzClient client = new TzClient())
			{
				// die Anmeldung bringt die Mandanten des Benutzers und den offenen Mandanten mit
				TzFormClientSelectionTests.LoginTopUser(client, Address);
				string[] onServer = client.Clients.Select(c => c.Name.Trim()).OrderBy(n => n).ToArray();
				Assert.Contains("Seiten AG", onServer);
				Guid open = client.Client.GUID;

				int messages = WithMainWindow(client, mainForm =>
				{
					TzGridClients grid = ClientsGrid(mainForm);
					Assert.Equal(onServer, ClientNames(grid).OrderBy(n => n).ToArray());
					// die Zeile des offenen Mandanten ist gewählt
					Assert.NotNull(grid.SelectedRow);
					Assert.Equal(open, ((DradaVel.Client)((TzRow)grid.SelectedRow).Tag).GUID);
				});
				Assert.Equal(0, messages);
				client.Disconnect();
			}
		}

		[Fact]
		public void AClientSetInTheClientsPaneBecomesTheOpenClientOfTheMainWindow()
		{
			Guid chosen = NewClient("Hauptfenster Wahl AG", "HW", new DateTime(2025, 1, 1));
			using (TzClient client = new TzClient())
			{
				TzFormClientSelectionTests.LoginTopUser(client, Address);
				// offen ist zuerst der Mandant des Servers (der neue Mandant wurde beim Anlegen der offene des TopUser)
				Assert.Equal(TzCommandError.OK, client.SetGlobalClientByName(TzServerFixture.ClientName));
				Assert.NotEqual(chosen, client.Client.GUID);

				// die Seiten (Listen, Navigationsseiten) lesen sich auf AfterChangeClient neu
				Guid afterChange = Guid.Empty;
				EventHandler onAfterChange = (s, e) => afterChange = client.Client.GUID;
				TzClient.AfterChangeClient += onAfterChange;
				int messages;
				try
				{
					messages = WithMainWindow(client, mainForm =>
					{
						// wie der Benutzer: die Zeile wählen und im Kontextmenü der Liste "Set Client"
						TzGridClients grid = ClientsGrid(mainForm);
						grid.SelectedRow = grid.Rows.Cast<TzRow>().Single(r => ((DradaVel.Client)r.Tag).GUID == chosen);
						var setClient = (TzMenuItem)typeof(TzGridClients).GetField("mi_SetClient", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
						setClient.PerformClick();

						// der Server hat den Mandanten geöffnet
						Assert.Equal(chosen, client.Client.GUID);
						// das Hauptfenster zeigt ihn in seiner Mandantenauswahl, in der Auswahl der Geschäftsjahre dessen Jahr
						DradaVel.Client shown = Assert.IsType<DradaVel.Client>(mainForm.tcb_Clients.SelectedItem);
						Assert.Equal(chosen, shown.GUID);
						var fiscalYears = (ToolStripComboBox)typeof(TzClientUI).GetField("tcb_FiscalYears", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mainForm);
						Assert.Equal(new[] { "2025" }, fiscalYears.Items.Cast<TzDataRow>().Select(fy => fy[TzFiscalYearFilter.name].StringTrimValue).ToArray());
					});
				}
				finally
				{
					TzClient.AfterChangeClient -= onAfterChange;
				}
				Assert.Equal(chosen, afterChange);
				Assert.Equal(0, messages);
				client.Disconnect();
			}
		}

		/// <summary>
		/// Die Stammdaten (TzMasterDataNavPane) legen ihre Liste selbst in DataSplitContainer.Panel1 und leeren es beim
		/// Verlassen: die erste Seite (Land) liegt frei, und danach zeigt Party Address seine Liste wieder im Fenster
		/// (vorher blieb der Datenbereich leer, es gab keine Zeile für den Doppelklick).
		/// </summary>
		[Fact]
		public void AfterTheMasterDataThePartyListIsShownInTheWindow()
		{
			using (TzClient client = new TzClient())
			{
				TzFormClientSelectionTests.LoginTopUser(client, Address);
				Assert.Equal(TzCommandError.OK, client.SetGlobalClientByName(TzServerFixture.ClientName));
				WithMainWindow(client, mainForm =>
				{
					mainForm.NavigationPane.SelectedButton = ButtonOf<TzMasterDataNavPane>(mainForm);
					Assert.IsType<TzGridPane>(mainForm.DataSplitContainer.Panel1.Controls.Cast<Control>().Single());
					// die Schaltfläche Party Address (Debitoren und Kreditoren haben auch eine Seite TzPartyNavPane)
					mainForm.NavigationPane.SelectedButton = mainForm.NavigationPane.Buttons.Cast<UINavigationBarButton>().First(b => b.Items.OfType<TzPartyNavPane>().Any());
					var parties = (TzDataViewManager)typeof(TzNavPane).GetField("dataViewManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mainForm.NavigationPane.SelectedItem);
					Assert.Same(mainForm, parties.Grid.FindForm());
				});
				client.Disconnect();
			}
		}

		/// <summary>
		/// Die Statusleiste zeigt in "Rows count" die Zeilen der Liste, die eine Seite beim Öffnen lädt (vorher 0: gezählt
		/// wurde, während das Raster noch in BeginUpdate stand).
		/// </summary>
		[Fact]
		public void TheStatusBarCountsTheRowsOfTheOpenedPartyList()
		{
			PartySearchServiceTests.SaveParties(Address, "Zeilenzahl Huber", "Zeilenzahl Keller");
			using (TzClient client = new TzClient())
			{
				TzFormClientSelectionTests.LoginTopUser(client, Address);
				Assert.Equal(TzCommandError.OK, client.SetGlobalClientByName(TzServerFixture.ClientName));
				WithMainWindow(client, mainForm =>
				{
					mainForm.NavigationPane.SelectedButton = mainForm.NavigationPane.Buttons.Cast<UINavigationBarButton>().First(b => b.Items.OfType<TzPartyNavPane>().Any());
					var parties = (TzDataViewManager)typeof(TzNavPane).GetField("dataViewManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mainForm.NavigationPane.SelectedItem);
					Assert.True(parties.Grid.RowsCount >= 2);
					var rows = (TzToolStripStatusItem)typeof(TzClientUI).GetField("sbi_Rows", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mainForm);
					Assert.Equal(parties.Grid.RowsCount.ToString(), rows.Value);
				});
				client.Disconnect();
			}
		}

		[Fact]
		public void AUserWhoseGroupLacksTheChartOfAccountsRightsDoesNotSeeItsPanes()
		{
			// die Gruppe "Erfasser" hat die Rechte der Administratoren ohne die des Kontenplans
			var sar = new SaR().SetAdminRights();
			foreach (TzSarInfo item in sar.Items.Where(i => i.groupArea.Equals(TzGroupAccessArea.COA)))
				item.access = TzAccessMethod.NONE;
			TzBooksTests.GroupAndUser(fixture, sar);

			using (TzClient client = new TzClient())
			{
				client.UseSSL = false;
				string message;
				Assert.True(client.Connect(Address, out message), message);
				client.LoginName = "erfasser";
				client.Password = "geheim";
				Assert.True(client.Login(out message), message);

				int messages = WithMainWindow(client, mainForm =>
				{
					// die Schaltfläche Kontenplan (mit den Seiten Kontenplan, Kostenstellen, Projekte) ist ausgeblendet,
					// die der Mandanten nicht
					UINavigationBarButton coaButton = ButtonOf<TzCOANavPane>(mainForm);
					Assert.False(coaButton.Visible);
					Assert.DoesNotContain(coaButton, mainForm.NavigationPane.ActiveButtons);
					Assert.True(ButtonOf<TzClientNavPane>(mainForm).Visible);
					Assert.False(coaButton.Items.OfType<TzCOANavPane>().Single().Accessed);
				});
				Assert.Equal(0, messages);
				client.Disconnect();
			}
		}

		/// <summary>
		/// Ein Benutzer, dessen Gruppe die Währungen nicht lesen darf: der neue Dauerauftrag (TzFormStandingOrder) schliesst sich,
		/// weil die Währungen nicht laden, auch beim zweiten Öffnen für denselben Mandanten.
		/// </summary>
		[Fact]
		public void WithoutTheCurrenciesTheStandingOrderClosesEachTimeItIsOpened()
		{
			var sar = new SaR().SetAdminRights();
			foreach (TzSarInfo item in sar.Items.Where(i => i.AccessArea == TzAccessArea.CURRENCY))
				item.access = TzAccessMethod.NONE;
			TzBooksTests.GroupAndUser(fixture, sar);

			int open = 0;
			using (TzClient client = new TzClient())
			{
				client.UseSSL = false;
				string message;
				Assert.True(client.Connect(Address, out message), message);
				client.LoginName = "erfasser";
				client.Password = "geheim";
				Assert.True(client.Login(out message), message);
				Assert.Equal(TzCommandError.OK, client.SetGlobalClientByName(TzServerFixture.ClientName));

				WithMainWindow(client, mainForm =>
				{
					for (int i = 0; i < 2; i++)
					{
						TzFormStandingOrder.GetStandingOrder(0);
						DateTime end = DateTime.Now.AddSeconds(10);
						while (Application.OpenForms.OfType<TzFormStandingOrder>().Any() && DateTime.Now < end)
							Application.DoEvents();
						open += Application.OpenForms.OfType<TzFormStandingOrder>().Count();
					}
				});
				client.Disconnect();
			}
			Assert.Equal(0, open);
		}

		/// <summary>
		/// "Schliessen" der Berichtsvorschau (TzReportSeparateWindow, Schaltfläche 114) schliesst nur die Vorschau: unter Mono
		/// fehlte PostMessage aus user32, und Mono beendete auf den unbehandelten Fehler hin alle Fenster, das Hauptfenster zuerst.
		/// </summary>
		[Fact]
		public void ClosingAReportPreviewLeavesTheMainWindowOpen()
		{
			// eine Vorschaudatei (das Fenster löscht sie beim Schliessen)
			string file = Path.Combine(Path.GetTempPath(), "Vorschau" + Guid.NewGuid().ToString("N") + ".ll");
			File.WriteAllText(file, "<html><body><h2>Bilanz</h2></body></html>");
			using (TzClient client = new TzClient())
			{
				TzFormClientSelectionTests.LoginTopUser(client, Address);
				WithMainWindow(client, mainForm =>
				{
					Exception failure = null;
					using (TzReportSeparateWindow preview = new TzReportSeparateWindow())
					using (Timer press = new Timer { Interval = 300 })
					{
						// wie der Benutzer: "Schliessen" in der Leiste der Vorschau; schliesst sie sich nicht, schliesst der Test sie
						int ticks = 0;
						press.Tick += (s, e) =>
						{
							if (ticks++ > 0)
							{
								preview.Close();
								return;
							}
							ToolStrip bar = preview.Controls.OfType<ListLabelPreviewControl>().Single().Controls.OfType<ToolStrip>().Single();
							try
							{
								bar.Items.Cast<ToolStripItem>().Single(i => Equals(i.Tag, ListLabelPreviewControl.ButtonClose)).PerformClick();
							}
							catch (Exception ex)
							{
								failure = ex;
							}
						};
						press.Start();
						preview.PreviewFile("Bilanz", file);
						Assert.Null(failure);
						Assert.Equal(1, ticks);
					}
					Assert.False(mainForm.IsDisposed);
					Assert.True(mainForm.Visible);
				});
				client.Disconnect();
			}
		}

		/// <summary>
		/// Datei ▸ Beenden (mbi_Exit: netClient.Close) mit dem Hauptfenster wie Program.cs (Disposed des Clients schliesst es):
		/// das Fenster schliesst sich, solange der Client noch gilt, und gibt seine Einstellungen in die Benutzerkonfiguration.
		/// </summary>
		[Fact]
		public void ExitClosesTheMainWindowWhichSavesItsSettingsIntoTheUserConfig()
		{
			using (TzClient client = new TzClient())
			{
				TzFormClientSelectionTests.LoginTopUser(client, Address);
				client.UserCfg.UISettings.ArrayOrder.Clear();
				WithMainWindow(client, mainForm =>
				{
					client.Disposed += mainForm.Close;
					typeof(TzClientUI).GetMethod("mbi_Exit_OnItemClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mainForm, new object[] { null, EventArgs.Empty });
					Assert.True(mainForm.IsDisposed);
				});
				// die Reihenfolge der Schaltflächen (TzUISettings.Save über TzClient.MainForm)
				Assert.NotEmpty(client.UserCfg.UISettings.ArrayOrder);
			}
		}
	}
}
