using System;
using System.Data;
using System.Data.SqlClient;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Zählermodus des Kontenplan-Baums (CMD_COA_COUNTER_DETAILS_GET/_DETAIL_SET, 009 CoaTreeViewManager.Counter) und das
	/// Löschen von Kontenplan, Ansicht und Kontenbereich (CMD_COA_DELETE, CMD_COA_VIEW_DELETE, CMD_COA_ACCOUNTAREA_DELETE,
	/// 009 TzNetClient.COADelete), wie sie 015 TzCOATreeView und TzCOATree schicken.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class COACounterDeleteTests
	{
		readonly TzServerFixture fixture;

		public COACounterDeleteTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static DataSet Query(string table, params object[] columnsAndValues)
		{
			var ds = new DataSet("DS");
			DataTable t = ds.Tables.Add(table);
			DataRow row = t.NewRow();
			for (int i = 0; i < columnsAndValues.Length; i += 2)
			{
				t.Columns.Add((string)columnsAndValues[i], columnsAndValues[i + 1].GetType());
				row[(string)columnsAndValues[i]] = columnsAndValues[i + 1];
			}
			t.Rows.Add(row);
			return ds;
		}

		int Count(string sql)
		{
			using (var db = fixture.OpenDatabase())
				return Convert.ToInt32(new SqlCommand(sql, db).ExecuteScalar());
		}

		int Insert(string sql)
		{
			using (var db = fixture.OpenDatabase())
				return Convert.ToInt32(new SqlCommand(sql + "; SELECT SCOPE_IDENTITY()", db).ExecuteScalar());
		}

		[Fact]
		public void ACounterCountsAGroupAndForgetsItAgain()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int group, accountID, areaID;
				int coaID = COATreeItemDeleteTests.MasterChart(fixture, c, "Zähler AG", "ZA1", out group, out accountID, out areaID);
				int counter;
				using (var db = fixture.OpenDatabase())
				{
					counter = COAMigrationTests.InsertNode(new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser"), coaID, areaID, 0, 0, TzTreeItemType.Counter, "90");
					// Anfangsbestand 250 und die Saldozeile des Jahres, wie sie ein neues Konto bekommt
					new SqlCommand("UPDATE [Account] SET isInactiv = 0, startingBalance = 250, startingBalanceFC = 250 WHERE accountID = " + accountID, db).ExecuteNonQuery();
					new SqlCommand("INSERT INTO [Balance] (fiscalYearFID, accountFID, amountDebit, amountCredit, resultCFDebitAmount, resultCFCreditAmount, amountDebitFC, amountCreditFC, numDebit, numCredit) "
						+ "SELECT fiscalYearID, " + accountID + ", 0, 0, 0, 0, 0, 0, 0, 0 FROM [FiscalYear] f JOIN [COA] o ON o.clientFID = f.clientFID WHERE o.coaID = " + coaID, db).ExecuteNonQuery();
				}

				using (TzQuery answer = c.Ask(TzCommand.COASetCOACounter, Query("CounterDetail", "coaTreeViewFID", group, "counterFID", counter, "state", (int)TzTreeItemState.UserNotAllowed)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal(-250m, answer.DS.Tables["CounterDetail"].Rows[0]["balance"]);
				}
				using (TzQuery answer = c.Ask(TzCommand.COAViewCounterInfo, Query("CounterDetail", "counterFID", counter)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal(group, answer.DS.Tables["CounterDetail"].Rows[0]["coaTreeViewFID"]);
					Assert.Equal(false, answer.DS.Tables["CounterDetail"].Rows[0]["state"]);
				}
				using (TzQuery answer = c.Ask(TzCommand.COASetCOACounter, Query("CounterDetail", "coaTreeViewFID", group, "counterFID", counter, "state", (int)TzTreeItemState.UserIgnored)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				Assert.Equal(0, Count("SELECT COUNT(*) FROM [CounterDetail] WHERE counterFID = " + counter));

				// ein Zähler zählt sich nicht selbst
				using (TzQuery answer = c.Ask(TzCommand.COASetCOACounter, Query("CounterDetail", "coaTreeViewFID", counter, "counterFID", counter, "state", (int)TzTreeItemState.UserRequired)))
					Assert.Equal(TzCommandError.COA_SelfParent, answer.Result);
			}
		}

		[Fact]
		public void AnEmptyAccountAreaGoesAndOneInUseStays()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int group, accountID, areaID;
				COATreeItemDeleteTests.MasterChart(fixture, c, "Bereich AG", "BA1", out group, out accountID, out areaID);
				int clientID = Count("SELECT clientFID FROM [AccountArea] WHERE accAreaID = " + areaID);
				int empty = Insert("INSERT INTO [AccountArea] (clientFID, name, balanceOrNominal) VALUES (" + clientID + ", 'Leer', 0)");

				using (TzQuery answer = c.Ask(TzCommand.COARemoveAccountArea, Query("AccountArea", "accAreaID", empty)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal(empty, answer.DS.Tables["AccountArea"].Rows[0]["accAreaID"]);
				}
				Assert.Equal(0, Count("SELECT COUNT(*) FROM [AccountArea] WHERE accAreaID = " + empty));

				using (TzQuery answer = c.Ask(TzCommand.COARemoveAccountArea, Query("AccountArea", "accAreaID", areaID)))
					Assert.NotEqual(TzCommandError.OK, answer.Result);
				Assert.Equal(1, Count("SELECT COUNT(*) FROM [AccountArea] WHERE accAreaID = " + areaID));
			}
		}

		[Fact]
		public void AChartGoesWithItsViewsButNotItsLastViewAlone()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int group, accountID, areaID;
				int used = COATreeItemDeleteTests.MasterChart(fixture, c, "Plan AG", "PA1", out group, out accountID, out areaID);
				int clientID = Count("SELECT clientFID FROM [COA] WHERE coaID = " + used);
				int coaID = Insert("INSERT INTO [COA] (clientFID, name, isMaster) VALUES (" + clientID + ", 'Zweiter', 0)");
				int view1 = Insert("INSERT INTO [COAView] (coaFID, name) VALUES (" + coaID + ", 'A')");
				int view2 = Insert("INSERT INTO [COAView] (coaFID, name) VALUES (" + coaID + ", 'B')");

				using (TzQuery answer = c.Ask(TzCommand.DashboardCOA_ViewDelete, Query("COAView", "coaViewID", view1)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (TzQuery answer = c.Ask(TzCommand.DashboardCOA_ViewDelete, Query("COAView", "coaViewID", view2)))
					Assert.Equal(TzCommandError.LastCOAView, answer.Result);

				using (TzQuery answer = c.Ask(TzCommand.DashboardCOA_Delete, Query("COA", "coaID", coaID)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				Assert.Equal(0, Count("SELECT COUNT(*) FROM [COAView] WHERE coaFID = " + coaID));
				Assert.Equal(0, Count("SELECT COUNT(*) FROM [COA] WHERE coaID = " + coaID));

				// ein Kontenplan mit Knoten bleibt
				using (TzQuery answer = c.Ask(TzCommand.DashboardCOA_Delete, Query("COA", "coaID", used)))
					Assert.NotEqual(TzCommandError.OK, answer.Result);
				Assert.Equal(1, Count("SELECT COUNT(*) FROM [COA] WHERE coaID = " + used));
			}
		}
	}
}
