using System;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using IxtaVik.PaymentOrder;
using Obbenix.Tests.Server;
using PelvaTor;
using PelvaTor.Classes.PaymentOrder;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Fenster der Zahlungsaufträge (015 FormPaymentOrder) gegen einen im Test gestarteten TzServer (unter Xvfb): ein
	/// DTA-Auftrag der Kreditoren, wie die Liste der Zahlungsaufträge ihn öffnet (TzPaymentOrderDVManager.ShowProperties:
	/// GetPaymentOrder mit Art und ID der Zeile), bekommt die DTA-Einstellungen (und mit ihnen im Dialog Einstellungen
	/// das Steuerelement PaymentOrderSettingsControl_Payables_DTA). Die Demo-Lizenz blendet das Modul Kreditoren aus:
	/// der Test beginnt hinter dieser Prüfung, der Auftrag steht so in der Datenbank, wie der Server ihn schreibt.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class FormPaymentOrderTests
	{
		readonly TzServerFixture fixture;

		public FormPaymentOrderTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void DtaOrderFromTheListOpensWithItsDtaSettings()
		{
			Guid clientGuid;
			int clientID;
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Zahlungsauftrag DTA AG", "ZD1", new DateTime(2026, 1, 1)), out clientID);
			}
			Guid order = Guid.NewGuid();
			using (SqlConnection db = fixture.OpenDatabase())
			{
				int fiscalYear = Convert.ToInt32(new SqlCommand($"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {clientID}", db).ExecuteScalar());
				var insert = new SqlCommand("INSERT INTO [PaymentOrder] ([paymentOrderID], [fiscalYearFID], [userFID], [creationDate], [sendDate], [orderNum], [orderType], [state], [text]) " +
					$"VALUES (@o, {fiscalYear}, -1, '2026-03-11', '2026-03-11', 1, {(int)TzPaymentOrderType.DTA}, -1, 'Lieferanten März')", db);
				insert.Parameters.AddWithValue("@o", order);
				insert.ExecuteNonQuery();
			}

			using (TzClient client = new TzClient())
			{
				client.UseSSL = false;
				string message;
				Assert.True(client.Connect("127.0.0.1:" + fixture.Server.Port, out message), message);
				client.LoginName = "TopUser";
				client.Password = string.Empty;
				Assert.True(client.Login(out message), message);
				Assert.Equal(TzCommandError.OK, client.LoadClients());
				Assert.Equal(TzCommandError.OK, client.SetGlobalClient(client.Clients.Single(c => c.GUID == clientGuid)));

				FormPaymentOrder form = client.FormPaymentOrder;
				try
				{
					Assert.True(form.GetPaymentOrder(TzPaymentOrderType.DTA, order));
					var settings = Assert.IsType<PayblesOrderSettings_DTA>(form.Settings);
					Assert.Equal("DTAFile.dta", settings.FilePath);
					Assert.Equal(TzPersonRole.CreditorPerson, form.PersonRole);
					using (PaymentOrderSettingsControl control = settings.GetControlBySettings())
						Assert.IsType<PaymentOrderSettingsControl_Payables_DTA>(control);
				}
				finally
				{
					form.Close();
					form.Dispose();
				}
			}
		}
	}
}
