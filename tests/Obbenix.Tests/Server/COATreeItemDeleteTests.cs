using System;
using System.Data;
using System.Data.SqlClient;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Einen Eintrag des Kontenplan-Baums löschen (CMD_COA_TREEITEM_DELETE, 009 CoaTreeViewManager.ItemDelete), wie ihn
	/// 015 TzCOATreeView.DeleteTreeItem schickt: eine Gruppe geht mit ihrem Konto, ein bebuchtes Konto bleibt.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class COATreeItemDeleteTests
	{
		readonly TzServerFixture fixture;

		public COATreeItemDeleteTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static DataSet DeleteQuery(int nodeID)
		{
			var ds = new DataSet("DS");
			ds.Tables.Add("COATreeView").Columns.Add("coaTreeViewID", typeof(int));
			ds.Tables["COATreeView"].Rows.Add(nodeID);
			return ds;
		}

		/// <summary>Hauptkontenplan mit Gruppe 10 (darin Konto 1000) und Gruppe 20 dahinter; zurück coaID, Gruppe 10 und das Konto.</summary>
		internal static int MasterChart(TzServerFixture fixture, Connection c, string name, string code, out int group, out int accountID, out int areaID)
		{
			int clientID;
			int coaID = new COAMigrationTests(fixture).NewChart(c, name, code, out areaID, out clientID);
			using (var db = fixture.OpenDatabase())
			{
				var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
				group = COAMigrationTests.InsertNode(info, coaID, areaID, 0, 0, TzTreeItemType.AccountGroup, "10");
				COAMigrationTests.InsertNode(info, coaID, areaID, 0, group, TzTreeItemType.AccountGroup, "20");
				int node = COAMigrationTests.InsertNode(info, coaID, areaID, group, 0, TzTreeItemType.Account, "1000");
				new SqlCommand("UPDATE [COA] SET isMaster = 1 WHERE coaID = " + coaID, db).ExecuteNonQuery();
				new SqlCommand("INSERT INTO [Account] (coaTreeViewFID, accTypeFID, startingBalance) VALUES (" + node + ", 1, 0)", db).ExecuteNonQuery();
				accountID = Convert.ToInt32(new SqlCommand("SELECT accountID FROM [Account] WHERE coaTreeViewFID = " + node, db).ExecuteScalar());
				new SqlCommand("UPDATE [COATreeView] SET accountFID = " + accountID + " WHERE coaTreeViewID = " + node, db).ExecuteNonQuery();
			}
			return coaID;
		}

		int Count(string sql)
		{
			using (var db = fixture.OpenDatabase())
				return Convert.ToInt32(new SqlCommand(sql, db).ExecuteScalar());
		}

		[Fact]
		public void AGroupGoesWithItsAccountAndTheNextGroupMovesUp()
		{
			var migration = new COAMigrationTests(fixture);
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int group, accountID, areaID;
				int coaID = MasterChart(fixture, c, "Löschen AG", "LO1", out group, out accountID, out areaID);

				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEITEM_DELETE, DeleteQuery(group)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal(2, answer.DS.Tables["COATreeView"].Rows.Count);
				}
				Assert.Null(migration.Node(coaID, "10"));
				Assert.Null(migration.Node(coaID, "1000"));
				Assert.Equal(0, Count("SELECT COUNT(*) FROM [Account] WHERE accountID = " + accountID));
				Assert.Equal(0, Convert.ToInt32(migration.Node(coaID, "20")["parentID"]));
			}
		}

		[Fact]
		public void AnAccountWithPostingsIsNotDeleted()
		{
			var migration = new COAMigrationTests(fixture);
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int group, accountID, areaID;
				int coaID = MasterChart(fixture, c, "Gebucht AG", "LO2", out group, out accountID, out areaID);
				using (var db = fixture.OpenDatabase())
					new SqlCommand("INSERT INTO [Posting] (postingID, accountFID, amount, isDebit) VALUES (NEWID(), " + accountID + ", 10, 1)", db).ExecuteNonQuery();

				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEITEM_DELETE, DeleteQuery((int)migration.Node(coaID, "1000")["coaTreeViewID"])))
					Assert.Equal(TzCommandError.AccountHasBookings, answer.Result);
				Assert.NotNull(migration.Node(coaID, "1000"));
				Assert.Equal(1, Count("SELECT COUNT(*) FROM [Account] WHERE accountID = " + accountID));
			}
		}
	}
}
