using System;
using System.Windows.Forms;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Start des PelvaTor: Übersetzungen und Anmeldeeinstellungen laden, anmelden (TzFormLogin), die Anmeldung
	/// merken, die Rechte des Benutzers übernehmen und das Hauptfenster (TzClientUI) zeigen.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			TzLocalization.Load(TzTypesSettings.Language);
			TzClient.ClientSettings.Load();

			using (TzClient client = new TzClient())
			{
				using (TzFormLogin login = new TzFormLogin(client))
				{
					login.isAutoLogin = TzClient.ClientSettings.IsAutoLogin;
					if (login.ShowDialog() != DialogResult.OK || !login.IsLogined)
						return;
				}

				TzClient.ClientSettings.Save();
				client.UpdateAccess();
				// das Hauptfenster beim Client eintragen (TzClient.MainForm): die Seiten erreichen es darüber
				TzClientUI mainForm = new TzClientUI();
				// unter diesem Namen legt TzConfigManager die Einstellungen des Fensters ab (TzUISettings)
				mainForm.Name = "TzClientUI";
				client.UI = mainForm;
				// Datei ▸ Beenden entsorgt den Client (netClient.Close): dann schliesst sich das Hauptfenster
				client.Disposed += mainForm.Close;
				// nach dem Aufbau: Mandantenliste in die Auswahllisten, Mandantenwahl nach der Anmeldung
				mainForm.Shown += delegate { client.LoadClients(); mainForm.OnAfterLogined(); };
				Application.Run(mainForm);
				// das Hauptfenster hat beim Schliessen (DoneMode) seine Einstellungen in die Benutzerkonfiguration gegeben
				client.SaveUserConfig();
			}
		}
	}
}
