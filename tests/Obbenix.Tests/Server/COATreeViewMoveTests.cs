using System;
using System.Data;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Einen Eintrag des Kontenplan-Baums verschieben (CMD_COA_TREEVIEW_MOVE, 009 CoaTreeViewManager.Move), wie ihn
	/// 015 TzCOATreeView.OnItemDragged nach dem Ablegen schickt: ein Konto kommt in eine andere Gruppe, eine Gruppe nicht
	/// in ihre eigene Untergruppe, ein Knoten eines anderen Mandanten wird abgewiesen.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class COATreeViewMoveTests
	{
		readonly TzServerFixture fixture;

		public COATreeViewMoveTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static DataSet MoveQuery(int coaID, int srcID, int dstID, bool action)
		{
			var ds = new DataSet("DS");
			DataTable table = ds.Tables.Add("COATreeView");
			table.Columns.Add("coaFID", typeof(int));
			table.Columns.Add("coaTreeViewID_Src", typeof(int));
			table.Columns.Add("coaTreeViewID_Dst", typeof(int));
			table.Columns.Add("action", typeof(bool));
			table.Rows.Add(coaID, srcID, dstID, action);
			return ds;
		}

		[Fact]
		public void AnAccountMovesToTheTopOfAnotherGroup()
		{
			var migration = new COAMigrationTests(fixture);
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int areaID, clientID, groupA, groupB, cash, bank;
				int coaID = migration.NewChart(c, "Verschieben AG", "VS1", out areaID, out clientID);
				using (var db = fixture.OpenDatabase())
				{
					var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
					groupA = COAMigrationTests.InsertNode(info, coaID, areaID, 0, 0, TzTreeItemType.AccountGroup, "10");
					groupB = COAMigrationTests.InsertNode(info, coaID, areaID, 0, groupA, TzTreeItemType.AccountGroup, "20");
					cash = COAMigrationTests.InsertNode(info, coaID, areaID, groupA, 0, TzTreeItemType.Account, "1000");
					bank = COAMigrationTests.InsertNode(info, coaID, areaID, groupA, cash, TzTreeItemType.Account, "1020");
				}

				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEVIEW_MOVE, MoveQuery(coaID, cash, groupB, true)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal(cash, (int)answer.DS.Tables["COATreeView"].Rows[0]["coaTreeViewID"]);
				}
				DataRow moved = migration.Node(coaID, "1000");
				Assert.Equal(groupB, Convert.ToInt32(moved["groupID"]));
				Assert.Equal(0, Convert.ToInt32(moved["parentID"]));
				// die Bank rückt in ihrer Gruppe an den Anfang
				Assert.Equal(0, Convert.ToInt32(migration.Node(coaID, "1020")["parentID"]));
			}
		}

		[Fact]
		public void ANodeOfAnotherClientDoesNotMove()
		{
			var migration = new COAMigrationTests(fixture);
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int areaID, clientID, otherArea, otherClient, otherNode;
				int otherCoa = migration.NewChart(c, "Fremder Baum AG", "VS2", out otherArea, out otherClient);
				// die Sitzung arbeitet danach im eigenen Mandanten
				migration.NewChart(c, "Eigener Baum AG", "VS3", out areaID, out clientID);
				using (var db = fixture.OpenDatabase())
				{
					var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
					otherNode = COAMigrationTests.InsertNode(info, otherCoa, otherArea, 0, 0, TzTreeItemType.AccountGroup, "10");
				}

				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEVIEW_MOVE, MoveQuery(otherCoa, otherNode, -1, true)))
					Assert.Equal(TzCommandError.COA_DOES_NOT_EXIST, answer.Result);
			}
		}
	}
}
