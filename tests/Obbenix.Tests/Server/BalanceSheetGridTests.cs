using System;
using System.Data;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Hauptbuch, Seite "Bilanz" (015 TzBalanceSheet): Standardspalten anlegen (CMD_CREATE_DEFAULT_COA_GRID_COLUMN) und den
	/// Kontenplan-Baum mit den Spalten lesen (CMD_GET_COA_GRID, 009 OnAT.GetCOAGrid); ohne Kontenplan abgewiesen. Eine Spalte
	/// anlegen und lesen, ihre Formel und Reihenfolge ändern, löschen, wie TzBalanceSheet sie schickt.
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

		static DataSet ColumnQuery(Action<TzDataRow> fill)
		{
			var row = new TzDataRow(TzTable.COAGridColumn);
			fill(row);
			var ds = new DataSet("DS");
			ds.Tables.Add(row.ExportToDataTable());
			return ds;
		}

		[Fact]
		public void AColumnIsAddedChangedAndDeleted()
		{
			using (Connection c = fixture.Connect())
			{
				TzChartOfAccountsTests.OpenNewClient(c, "Bilanzspalten AG", "BSS", out int clientID);
				using (TzQuery answer = c.Ask(TzCommand.COA_GL_BALANCE_SHEET_RESET_COLUMN, new DataSet("DS")))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				// neue Formelspalte: hinter die drei Standardspalten
				using (TzQuery answer = c.Ask(TzCommand.COA_BALANCESHEET_COLUMN_UPDATE, ColumnQuery(r =>
				{
					r[TzCOAGridColumnFilter.columnType].Value = (int)TzAmountReportColumnType.Calculation;
					r[TzCOAGridColumnFilter.columnOrder].Value = 0;
					r[TzCOAGridColumnFilter.value].Value = "[amount2]";
				})))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				int id;
				using (var db = fixture.OpenDatabase())
				using (var cmd = db.CreateCommand())
				{
					cmd.CommandText = "SELECT MAX([coaGridColumnID]) FROM [COAGridColumn] WHERE [clientFID] = " + clientID;
					id = Convert.ToInt32(cmd.ExecuteScalar());
				}
				using (TzQuery answer = c.Ask(TzCommand.COA_BALANCESHEET_COLUMN_SELECT, ColumnQuery(r => r[TzCOAGridColumnFilter.coaGridColumnID].Value = id)))
				{
					DataRow column = Assert.Single(answer.DS.Tables["COAGridColumn"].Rows.Cast<DataRow>());
					Assert.Equal(4, (int)column["columnOrder"]);
					Assert.Equal("[amount2]", column["value"]);
				}

				// Formel ändern und ans Ende (wie TzBalanceSheet nach dem Löschen einer Spalte)
				var fill = new DataSet("DS");
				DataTable t = fill.Tables.Add("COAGridColumn");
				t.Columns.Add("coaGridColumnID", typeof(int));
				t.Columns.Add("columnOrder", typeof(int));
				t.Columns.Add("value", typeof(string));
				t.Rows.Add(id, 9, "[amount1]");
				using (TzQuery answer = c.Ask(TzCommand.COA_BALANCESHEET_COLUMN_FILL, fill))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (TzQuery answer = c.Ask(TzCommand.COA_BALANCESHEET_COLUMN_SELECT, ColumnQuery(r => r[TzCOAGridColumnFilter.coaGridColumnID].Value = id)))
					Assert.Equal("[amount1]", answer.DS.Tables["COAGridColumn"].Rows[0]["value"]);

				using (TzQuery answer = c.Ask(TzCommand.COA_BALANCESHEET_COLUMN_DELETE, ColumnQuery(r => r[TzCOAGridColumnFilter.coaGridColumnID].Value = id)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (TzQuery answer = c.Ask(TzCommand.COA_BALANCESHEET_COLUMN_SELECT, ColumnQuery(r => r[TzCOAGridColumnFilter.coaGridColumnID].Value = id)))
					Assert.Empty(answer.DS.Tables["COAGridColumn"].Rows);

				// ohne Tabelle COAGridColumn abgewiesen
				using (TzQuery answer = c.Ask(TzCommand.COA_BALANCESHEET_COLUMN_DELETE, new DataSet("DS")))
					Assert.NotEqual(TzCommandError.OK, answer.Result);
			}
		}
	}
}
