using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Tests.Ebics;
using Obbenix.Tests.Server;
using PelvaTor;
using SelviRel;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// EBICS-Seite der Bankverbindung (015 EBICSManagerSettingsControl, unter Xvfb) gegen stubs/EbicsBank: der erste
	/// Schritt der Einrichtung, INI senden, mit Server-Adresse und Port aus den Feldern der Seite.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class EbicsManagerSettingsControlTests : IClassFixture<EbicsBankStandIn>
	{
		readonly TzServerFixture fixture;
		readonly EbicsBankStandIn bank;

		public EbicsManagerSettingsControlTests(TzServerFixture fixture, EbicsBankStandIn bank)
		{
			this.fixture = fixture;
			this.bank = bank;
		}

		/// <summary>Client-Manager mit einem neuen Mandanten (die Seite nimmt den Mandantennamen als Benutzer des Briefs).</summary>
		TzClientManager Manager(string code)
		{
			var manager = new TzClientManager(true, false);
			manager.Settings.IsReadOnly = true;
			manager.ServerAddress = "127.0.0.1:" + fixture.Server.Port;
			manager.LoginName = "TopUser";
			manager.Password = string.Empty;
			string message;
			Assert.True(manager.Connect(out message), message);
			Assert.True(manager.Login(out message), message);
			Guid guid;
			using (TzQuery query = new TzQuery(manager, TzCommand.CMD_CLIENT_NEW))
			{
				var row = new TzDataRow(TzTable.Client);
				row[TzClientFilter.name].Value = "EBICS " + code;
				row[TzClientFilter.code].Value = code;
				query.DS.Tables.Add(row.ExportToDataTable());
				using (TzQuery answer = manager.ProcessQuery(query))
				{
					Assert.Equal(TzCommandError.OK, answer.Result);
					guid = (Guid)answer.DS.Tables["Client"].Rows[0]["GUID"];
				}
			}
			Assert.Equal(TzCommandError.OK, manager.LoadClients());
			Assert.Equal(TzCommandError.OK, manager.SetGlobalClient(manager.Clients.Single(c => c.GUID == guid)));
			return manager;
		}

		[Fact]
		public void SendIni_ReachesTheBankOnThePortOfThePage()
		{
			using var ui = new ThreadUiContext();
			var ebics = bank.CreateSettings("USER7");
			var bankUri = new Uri(bank.Url);
			ebics.Url = "http://127.0.0.1/";
			ebics.Port = bankUri.Port;
			ebics.BankName = "Obbenix Bank";

			using (var manager = Manager("EB1"))
			using (var form = new Form())
			using (var control = new EBICSManagerSettingsControl(manager, () => Task.FromResult(true)))
			{
				control.Settings = new BankConnectionSettings(-1, ebics, new PublicSettings(), "Obbenix Bank", string.Empty);
				form.Controls.Add(control);
				form.Show();
				Assert.Equal(bankUri.Port.ToString(), ((TextBox)typeof(EBICSManagerSettingsControl).GetField("tb_Port", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control)).Text);

				// die Meldung "INI gesendet" schliesst der Zeitgeber, sobald sie offen ist
				string shown = null;
				var timer = new Timer { Interval = 100 };
				timer.Tick += (s, e) =>
				{
					foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
						if (open != form && open.Modal)
						{
							shown = open.Text;
							open.Close();
						}
				};
				timer.Start();

				typeof(EBICSManagerSettingsControl).GetMethod("btn_SendINI_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { control, EventArgs.Empty });
				DateTime end = DateTime.Now.AddSeconds(30);
				while (shown == null && DateTime.Now < end)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(20);
				}
				timer.Dispose();

				Assert.Contains("INI", shown);
				string subscriber = Path.Combine(bank.DataDir, "subscribers", "PARTNER1_USER7");
				Assert.Contains(Convert.ToBase64String(ebics.SignKey.Modulus), File.ReadAllText(Path.Combine(subscriber, "signature.xml")));
			}
		}

		/// <summary>
		/// Die EBICS-Einstellungen einer bestehenden Bankverbindung im Modell (BankSettingsViewModel): "Authentifizierung auch
		/// für Verschlüsselung" erzeugt neue Schlüssel (selbst erzeugen ist vorgegeben), bis H004 RSA-Schlüssel mit 2048 Bit.
		/// </summary>
		[Fact]
		public void KeysOfAnExistingConnectionAreGeneratedWith2048Bits()
		{
			var model = new PelvaTor.Classes.BC.ViewModel.BankSettingsViewModel(new BankConnectionSettings(-1,
				new EBICSServerSettings { Version = LanviRa.EBICS.EbicsVersion.H004 }, new PublicSettings(), "Obbenix Bank", string.Empty));

			model.UseAuthenticationSerfForEncryption = true;

			Assert.True(model.KeysValid);
			Assert.Equal(2048 / 8, model.SignKey.Modulus.Length);
			Assert.Equal(2048 / 8, model.AuthenticationKey.Modulus.Length);
		}
	}
}
