using System;
using System.Data;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Kontenplan-Migration beim Server (CMD_COA_MIGRATION, 009 CoaTreeViewManager.Migration): die Tabelle MigrationAction,
	/// wie sie 015 MigrationGrid.SaveMigrationFile schreibt, ändert den Baum des Kontenplans.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class COAMigrationTests
	{
		readonly TzServerFixture fixture;

		public COAMigrationTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>Die Anfrage des Migrations-Assistenten: MigrationAction (wie die Migrationsdatei) und Settings (coaFID).</summary>
		static DataSet MigrationQuery(int coaID, params object[][] rows)
		{
			var ds = new DataSet("DS");
			DataTable table = ds.Tables.Add("MigrationAction");
			table.Columns.Add("key", typeof(string));
			table.Columns.Add("action", typeof(string));
			table.Columns.Add("code", typeof(string));
			table.Columns.Add("name", typeof(string));
			table.Columns.Add("type", typeof(int));
			table.Columns.Add("group", typeof(string));
			table.Columns.Add("parent", typeof(string));
			foreach (object[] row in rows)
				table.Rows.Add(row);
			DataTable settings = ds.Tables.Add("Settings");
			settings.Columns.Add("coaFID", typeof(int));
			settings.Rows.Add(coaID);
			return ds;
		}

		internal static int InsertNode(Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo info, int coaID, int areaID, int groupID, int previousID, TzTreeItemType type, string code)
		{
			var tree = new TzDBManager(info, TzTable.COATreeView);
			tree.DataRow[TzCOATreeViewFilter.coaFID].Value = coaID;
			tree.DataRow[TzCOATreeViewFilter.accAreaFID].Value = areaID;
			tree.DataRow[TzCOATreeViewFilter.groupID].Value = groupID;
			tree.DataRow[TzCOATreeViewFilter.parentID].Value = previousID;
			tree.DataRow[TzCOATreeViewFilter.type].Value = (byte)type;
			tree.DataRow[TzCOATreeViewFilter.code].Value = code;
			tree.DataRow[TzCOATreeViewFilter.name].Value = "Position " + code;
			Assert.True(tree.dbInsert() == TzCommandError.OK, info.LastError?.Message);
			return tree.DataRow.ID;
		}

		/// <summary>Mandant mit Kontenplan und Kontenbereich; zurück coaID und areaID.</summary>
		internal int NewChart(Connection c, string name, string code, out int areaID, out int clientID)
		{
			Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1)), out clientID);
			using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
				Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
			using (var db = fixture.OpenDatabase())
			{
				var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
				int coaID = TzBooksTests.InsertChart(info, clientID);
				var area = new TzDBManager(info, TzTable.AccountArea);
				area.DataRow[TzAccountAreaFilter.clientFID].Value = clientID;
				area.DataRow[TzAccountAreaFilter.name].Value = "Bilanz";
				area.DataRow[TzAccountAreaFilter.balanceOrNominal].Value = true;
				Assert.True(area.dbInsert() == TzCommandError.OK, info.LastError?.Message);
				areaID = area.DataRow.ID;
				return coaID;
			}
		}

		internal DataRow Node(int coaID, string code)
		{
			using (var db = fixture.OpenDatabase())
			using (var cmd = db.CreateCommand())
			{
				cmd.CommandText = "SELECT * FROM [COATreeView] WHERE [coaFID] = " + coaID + " AND [code] = '" + code + "'";
				var table = new DataTable();
				using (var reader = cmd.ExecuteReader())
					table.Load(reader);
				return table.Rows.Count == 0 ? null : table.Rows[0];
			}
		}

		[Fact]
		public void TheMigrationFileAddsMovesDeletesAndRenamesPositions()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int areaID, clientID;
				int coaID = NewChart(c, "Migration AG", "MG1", out areaID, out clientID);

				// oben die Gruppen 10, 20, 30; in 10 die Konten 1000, 1020, 1030
				int g10, g20, a1000, a1020;
				using (var db = fixture.OpenDatabase())
				{
					var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
					g10 = InsertNode(info, coaID, areaID, 0, 0, TzTreeItemType.AccountGroup, "10");
					g20 = InsertNode(info, coaID, areaID, 0, g10, TzTreeItemType.AccountGroup, "20");
					InsertNode(info, coaID, areaID, 0, g20, TzTreeItemType.AccountGroup, "30");
					a1000 = InsertNode(info, coaID, areaID, g10, 0, TzTreeItemType.Account, "1000");
					a1020 = InsertNode(info, coaID, areaID, g10, a1000, TzTreeItemType.Account, "1020");
					InsertNode(info, coaID, areaID, g10, a1020, TzTreeItemType.Account, "1030");
				}

				// neues Konto 1010 hinter 1000, 1020 an den Anfang von 20, Gruppe 30 löschen, 1000 umbenennen
				DataSet ds = MigrationQuery(coaID,
					new object[] { null, "New", "1010", "Post", 1, "2.10", "1.1000" },
					new object[] { "1.1020", "Move", null, null, null, "2.20", null },
					new object[] { "2.30", "Delete", null, null, null, null, null },
					new object[] { "1.1000", "Change", null, "Kasse", null, null, null });
				using (TzQuery answer = c.Ask(TzCommand.ClientConfigMigrateCOAFromFile, ds))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

				DataRow post = Node(coaID, "1010");
				Assert.NotNull(post);
				Assert.Equal(g10, (int)post["groupID"]);
				Assert.Equal(a1000, (int)post["parentID"]);
				Assert.True(Convert.ToInt32(post["accountFID"]) > 0);
				// 1030 folgt nach dem Wegzug von 1020 dem neuen Konto
				Assert.Equal((int)post["coaTreeViewID"], (int)Node(coaID, "1030")["parentID"]);
				DataRow moved = Node(coaID, "1020");
				Assert.Equal(g20, (int)moved["groupID"]);
				Assert.Equal(0, (int)moved["parentID"]);
				Assert.Null(Node(coaID, "30"));
				Assert.Equal("Kasse", ((string)Node(coaID, "1000")["name"]).Trim());
			}
		}

		[Fact]
		public void AChartOfAnotherClientIsRefusedAndStaysUnchanged()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int areaID, clientID, otherArea, otherClient;
				int otherCoa = NewChart(c, "Fremde Migration AG", "MG2", out otherArea, out otherClient);
				using (var db = fixture.OpenDatabase())
					InsertNode(new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser"), otherCoa, otherArea, 0, 0, TzTreeItemType.AccountGroup, "10");
				NewChart(c, "Eigene Migration AG", "MG3", out areaID, out clientID);

				DataSet ds = MigrationQuery(otherCoa, new object[] { "2.10", "Change", null, "Fremd", null, null, null });
				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_MIGRATION, ds))
					Assert.Equal(TzCommandError.COA_DOES_NOT_EXIST, answer.Result);
				Assert.Equal("Position 10", ((string)Node(otherCoa, "10")["name"]).Trim());
			}
		}
	}
}
