using System;
using System.Data;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Hauptbuch, Seite "Bilanz" (015 TzBalanceSheet): Standardspalten anlegen (CMD_CREATE_DEFAULT_COA_GRID_COLUMN) und den
	/// Kontenplan-Baum mit den Spalten lesen (CMD_GET_COA_GRID, 009 OnAT.GetCOAGrid); ohne Kontenplan abgewiesen.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class BalanceSheetGridTests
	{
		readonly TzServerFixture fixture;

		public BalanceSheetGridTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static DataSet GridQuery(int coaID, int viewID, int areaID)
		{
			var ds = new DataSet("DS");
			DataTable t = ds.Tables.Add("COATreeView");
			t.Columns.Add("coaFID", typeof(int));
			t.Columns.Add("coaViewFID", typeof(int));
			t.Columns.Add("accAreaFID", typeof(int));
			t.Rows.Add(coaID, viewID, areaID);
			return ds;
		}

		[Fact]
		public void TheDefaultColumnsShowTheBalanceOfTheYear()
		{
			using (Connection c = fixture.Connect())
			{
				TzChartOfAccountsTests.OpenNewClient(c, "Bilanzseite AG", "BSG", out int clientID);
				DataRow node;
				using (TzQuery answer = c.Ask(TzCommand.CMD_ACCOUNT_NEW, TzChartOfAccountsTests.NewAccountQuery("1020", "Bank", TzAccountTypeEnum.Assets, 1500m, null)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					node = answer.DS.Tables["COATreeView"].Rows[0];
				}
				using (TzQuery answer = c.Ask(TzCommand.COA_GL_BALANCE_SHEET_RESET_COLUMN, new DataSet("DS")))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

				using (TzQuery answer = c.Ask(TzCommand.COA_GL_BALANCE_SHEET_SELECT, GridQuery((int)node["coaFID"], 0, (int)node["accAreaFID"])))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal(3, answer.DS.Tables["COAGridSchema"].Rows.Count);
					DataRow bank = Assert.Single(answer.DS.Tables["COATreeView"].Rows.Cast<DataRow>());
					Assert.Equal(1500m, (decimal)bank["balance"]);
					Assert.Equal(1500m, (decimal)bank["amount1"]);
					Assert.Equal((decimal)bank["amount1"] - (decimal)bank["amount2"], (decimal)bank["amount3"]);
					Assert.Single(answer.DS.Tables["AllFiscalYears"].Rows.Cast<DataRow>());
				}

				using (TzQuery answer = c.Ask(TzCommand.COA_GL_BALANCE_SHEET_SELECT, GridQuery(-1, 0, (int)node["accAreaFID"])))
					Assert.Equal(TzCommandError._cErr_COA_BadArgs, answer.Result);
			}
		}
	}
}
