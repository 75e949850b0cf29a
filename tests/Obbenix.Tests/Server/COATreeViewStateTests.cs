using System;
using System.Data;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Geöffnete Gruppen des Kontenplan-Baums speichern (CMD_COA_TREEVIEW_STATE, 009 CoaTreeViewManager.State), wie sie
	/// 015 TzCOATreeView.StateProcessing schickt: der Zustand einer Gruppe in der Ansicht wird angelegt und geändert, ein
	/// Knoten eines anderen Mandanten wird abgewiesen.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class COATreeViewStateTests
	{
		readonly TzServerFixture fixture;

		public COATreeViewStateTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static DataSet StateQuery(int viewID, int areaID, int nodeID, bool state)
		{
			var ds = new DataSet("DS");
			DataTable table = ds.Tables.Add("COATreeViewState");
			table.Columns.Add("coaViewFID", typeof(int));
			table.Columns.Add("coaTreeViewFID", typeof(int));
			table.Columns.Add("state", typeof(bool));
			table.Rows.Add(viewID, nodeID, state);
			ds.Tables.Add("COAView").Columns.Add("coaViewID", typeof(int));
			ds.Tables["COAView"].Rows.Add(viewID);
			ds.Tables.Add("AccountArea").Columns.Add("accAreaID", typeof(int));
			ds.Tables["AccountArea"].Rows.Add(areaID);
			return ds;
		}

		object Scalar(string sql)
		{
			using (var db = fixture.OpenDatabase())
			using (var cmd = db.CreateCommand())
			{
				cmd.CommandText = sql;
				return cmd.ExecuteScalar();
			}
		}

		[Fact]
		public void AnOpenedGroupIsSavedAndClosedAgain()
		{
			var migration = new COAMigrationTests(fixture);
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int areaID, clientID, otherArea, otherClient, otherNode, group, viewID;
				int otherCoa = migration.NewChart(c, "Fremde Ansicht AG", "ST1", out otherArea, out otherClient);
				int coaID = migration.NewChart(c, "Ansicht AG", "ST2", out areaID, out clientID);
				using (var db = fixture.OpenDatabase())
				{
					var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
					otherNode = COAMigrationTests.InsertNode(info, otherCoa, otherArea, 0, 0, TzTreeItemType.AccountGroup, "10");
					group = COAMigrationTests.InsertNode(info, coaID, areaID, 0, 0, TzTreeItemType.AccountGroup, "10");
					var view = new TzDBManager(info, TzTable.COAView);
					view.DataRow[TzCOAViewFilter.coaFID].Value = coaID;
					view.DataRow[TzCOAViewFilter.name].Value = "Standard";
					Assert.True(view.dbInsert() == TzCommandError.OK, info.LastError?.Message);
					viewID = view.DataRow.ID;
				}

				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEVIEW_STATE, StateQuery(viewID, areaID, group, true)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					DataRow state = answer.DS.Tables["COATreeViewState"].Rows[0];
					Assert.Equal(group, (int)state["coaTreeViewFID"]);
					Assert.True((bool)state["isExpanded"]);
				}
				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEVIEW_STATE, StateQuery(viewID, areaID, group, false)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [COATreeViewState] WHERE [isExpanded] = 1 AND [coaTreeViewFID] = " + group)));
				Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [COATreeViewState] WHERE [coaTreeViewFID] = " + group)));

				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEVIEW_STATE, StateQuery(viewID, areaID, otherNode, true)))
					Assert.Equal(TzCommandError.Doas, answer.Result);
			}
		}
	}
}
