using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.Threading;
using DradeRia.PaymentOrder;
using IxtaVik;
using Obbenix.Tests.Online;
using Obbenix.Tests.Server;
using PelvaTor;
using PelvaTor.Classes;
using PelvaTor.Features.BankPublicSettings;
using TelbeNix.Core.Online;
using Xunit;
using static Obbenix.Tests.Client.TzFormClientSelectionTests;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Öffentliche Einstellungen eines Bankkontos mit der Cloud abgleichen (015 PublicSettingsHelper.Synchronize, wie
	/// FormPaymentOrder und TzPaymentRunEditor es rufen): weichen sie von denen der Bank in stubs/MelroVikCloud ab, speichert
	/// INSERTORUPDATE (Alias von CMD_MD_BANK_ACCOUNT_PUBLIC_SETTINGS_SAVE) sie beim im Test gestarteten TzServer.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class PublicSettingsHelperTests : IClassFixture<CloudStandIn>
	{
		readonly TzServerFixture fixture;
		readonly CloudStandIn cloud;

		public PublicSettingsHelperTests(TzServerFixture fixture, CloudStandIn cloud)
		{
			this.fixture = fixture;
			this.cloud = cloud;
		}

		[Fact]
		public void SettingsOfTheBankInTheCloudAreSavedToTheBankAccount()
		{
			var license = (TzLicenseInstance)FormatterServices.GetUninitializedObject(typeof(TzLicenseInstance));
			license.Company = "Muster AG";
			license.InstallCode = "INST-0815";
			license.LicenseCode = "LIC-4711";

			// gespeichert: die Vorgaben (Limit der Sofortzahlung 20000), Abgleich eingeschaltet
			string stored = PublicSettingsSerializer.Serialize(PublicSettingsSerializer.Deserialize(string.Empty));
			string name = "Bankabgleich " + Guid.NewGuid().ToString("N").Substring(0, 6);
			int clientID, bankAccountID;
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery(name, "BS", new DateTime(2026, 1, 1)), out clientID);
			}
			using (SqlConnection db = fixture.OpenDatabase())
			{
				var insert = new SqlCommand("INSERT INTO [BankAccount] (clientFID, bankFID, name, iban, isInactive, publicSettings) VALUES (" + clientID + ", -1, 'Konto Sync', 'CH9300762011623852957', 0, @s); SELECT SCOPE_IDENTITY()", db);
				insert.Parameters.AddWithValue("@s", stored);
				bankAccountID = Convert.ToInt32(insert.ExecuteScalar());
			}

			using (TzClient client = new TzClient())
			{
				LoginTopUser(client, "127.0.0.1:" + fixture.Server.Port);
				Assert.Equal(TzCommandError.OK, client.SetGlobalClientByName(name));
				// die Cloud des Tests statt der eingestellten Adressen, nach der Anmeldung
				ServiceLocator.InitializeMelroVik("anna", cloud.Url, cloud.Url, license);
				Assert.True(MelroVikManager.CheckIsAvailable().GetAwaiter().GetResult());
				var account = new TzDataRow(TzTable.BankAccount);
				account[TzBankAccountFilter.ID].Value = bankAccountID;
				account[TzBankAccountFilter.PUBLICSETTINGS].Value = stored;
				account[TzBankAccountFrnFilter.BANKNAME].Value = "Testbank Sync";

				PublicSettingsHelper.Synchronize(null, account, CancellationToken.None).GetAwaiter().GetResult();
				client.Disconnect();
			}

			using (SqlConnection db = fixture.OpenDatabase())
			{
				string saved = (string)new SqlCommand("SELECT publicSettings FROM [BankAccount] WHERE bankAccountID = " + bankAccountID, db).ExecuteScalar();
				Assert.Equal(12345m, PublicSettingsSerializer.Deserialize(saved).InstantPaymentSettings.AmountLimit);
			}
		}
	}
}
