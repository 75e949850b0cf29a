using System;
using System.Data;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Anfangsbestände eines Kontenbereichs (CMD_COA_ACCOUNT_STARTING_BALANCE_SAVE/_GET, 009 CoaTreeViewManager.StartBalance),
	/// wie sie 015 TzFormAccountStartBalance speichert und TzCOATreeView.btn_EditStartBalance_Click liest.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class COAStartBalanceTests
	{
		readonly TzServerFixture fixture;

		public COAStartBalanceTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void ASavedStartingBalanceIsReadBack()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int group, accountID, areaID;
				COATreeItemDeleteTests.MasterChart(fixture, c, "Anfangsbestand AG", "AB1", out group, out accountID, out areaID);

				var ds = new DataSet("DS");
				DataTable account = ds.Tables.Add("Account");
				account.Columns.Add("accountID", typeof(int));
				account.Columns.Add("startingBalance", typeof(decimal));
				account.Columns.Add("startingBalanceFC", typeof(decimal));
				account.Rows.Add(accountID, 1500m, 1500m);
				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_ACCOUNT_STARTING_BALANCE_SAVE, ds))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

				ds = new DataSet("DS");
				ds.Tables.Add("AccountArea").Columns.Add("accAreaID", typeof(int));
				ds.Tables["AccountArea"].Rows.Add(areaID);
				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_ACCOUNT_STARTING_BALANCE_GET, ds))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					DataRow row = answer.DS.Tables["Account"].Rows[0];
					Assert.Equal("1000", row["code"]);
					Assert.Equal(1500m, Convert.ToDecimal(row["startingBalance"]));
					Assert.Equal(1500m, Convert.ToDecimal(row["startingBalanceFC"]));
				}
			}
		}
	}
}
