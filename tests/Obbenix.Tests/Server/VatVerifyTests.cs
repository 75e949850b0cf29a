using System.Data;
using System.Data.SqlClient;
using IxtaVik;
using Obbenix.Tests.SqlServer;
using Xunit;
using static Obbenix.Tests.Server.DataViewTests;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// MWST-Prüfung (CMD_MD_VAT_VERIFY, 009 OnMDVat.bllVATVerify, wie 015 TzFormImportProtocol sie als VerifyVAT schickt): die
	/// MWST-Perioden, Codes, Sätze, Konten und Währungen des Mandanten gehen durch die Prüfungen des Imports; ein Konto trägt
	/// dazu Nummer und Bezeichnung seines Knotens (TzAccountManager.OnAfterExport).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class VatVerifyTests
	{
		readonly TzServerFixture fixture;
		public VatVerifyTests(TzServerFixture fixture) { this.fixture = fixture; }

		[Fact]
		public void RateOfAPeriodThatDoesNotExistFailsTheCheck()
		{
			using (Connection c = fixture.Connect())
			{
				int clientID, account;
				TzChartOfAccountsTests.OpenNewClient(c, "Prüfung AG", "PRU", out clientID);
				using (TzQuery answer = c.Ask(TzCommand.CMD_ACCOUNT_NEW, TzChartOfAccountsTests.NewAccountQuery("2200", "Umsatzsteuer", TzAccountTypeEnum.Liabilities, 0m, null)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					account = (int)answer.DS.Tables["Account"].Rows[0]["accountID"];
				}
				DataTable vat = MasterDataTests.VatRow(-1, "PRUEF", 8.1m);
				vat.Rows[0]["accountFID"] = account;
				using (TzQuery answer = c.Ask(TzCommand.CMD_MD_VATCODE_SAVE, In(vat)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (TzQuery answer = c.Ask(TzCommand.VerifyVAT))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

				// ein Satz des Codes in einer Periode, die es nicht gibt (an den Handlern vorbei geschrieben): die Prüfung bricht ab
				using (SqlConnection db = fixture.OpenDatabase())
					SqlStandInFixture.Exec(db, "INSERT INTO [VATRate] ([vatFID], [vatPeriodFID], [isInputTax], [rate], [quote]) " +
						$"SELECT [vatID], 987654, 0, 2.6, 100 FROM [VAT] WHERE [code] = 'PRUEF' AND [clientFID] = {clientID}");
				using (TzQuery answer = c.Ask(TzCommand.VerifyVAT))
					Assert.True(answer.Result == TzCommandError.JS_ImportCanceled, TzBooksTests.Describe(answer));
			}
		}
	}
}
