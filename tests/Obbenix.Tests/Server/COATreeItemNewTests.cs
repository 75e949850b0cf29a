using System;
using System.Data;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Neuer Eintrag im Kontenplan-Baum beim Server (CMD_COA_TREEITEM_NEW, 009 CoaTreeViewManager.ItemNew): Code und
	/// Platz des neuen Knotens.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class COATreeItemNewTests
	{
		readonly TzServerFixture fixture;

		public COATreeItemNewTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static DataSet NewItemQuery(int coaID, int areaID, int previousID, TzTreeItemType type)
		{
			var ds = new DataSet("DS");
			DataTable table = ds.Tables.Add("COATreeView");
			table.Columns.Add("coaFID", typeof(int));
			table.Columns.Add("accAreaFID", typeof(int));
			table.Columns.Add("coaTreeViewID", typeof(int));
			table.Columns.Add("type", typeof(byte));
			table.Rows.Add(coaID, areaID, previousID, (byte)type);
			return ds;
		}

		/// <summary>Knoten ohne Konto im Kontenbereich hinter previousID; zurück seine ID.</summary>
		static int InsertNode(Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo info, int coaID, int areaID, int previousID, string code)
		{
			var tree = new TzDBManager(info, TzTable.COATreeView);
			tree.DataRow[TzCOATreeViewFilter.coaFID].Value = coaID;
			tree.DataRow[TzCOATreeViewFilter.accAreaFID].Value = areaID;
			tree.DataRow[TzCOATreeViewFilter.groupID].Value = 0;
			tree.DataRow[TzCOATreeViewFilter.parentID].Value = previousID;
			tree.DataRow[TzCOATreeViewFilter.type].Value = (byte)TzTreeItemType.Account;
			tree.DataRow[TzCOATreeViewFilter.code].Value = code;
			tree.DataRow[TzCOATreeViewFilter.name].Value = "Konto " + code;
			Assert.True(tree.dbInsert() == TzCommandError.OK, info.LastError?.Message);
			return tree.DataRow.ID;
		}

		[Fact]
		public void ANewItemTakesTheNextFreeCodeAndGoesFirstWithoutSelection()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int clientID;
				Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Neuer Knoten AG", "NK1", new DateTime(2026, 1, 1)), out clientID);
				using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

				int coaID, areaID, bankID, firstID;
				using (var db = fixture.OpenDatabase())
				{
					var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
					coaID = TzBooksTests.InsertChart(info, clientID);
					var area = new TzDBManager(info, TzTable.AccountArea);
					area.DataRow[TzAccountAreaFilter.clientFID].Value = clientID;
					area.DataRow[TzAccountAreaFilter.name].Value = "Erfolgsrechnung";
					area.DataRow[TzAccountAreaFilter.balanceOrNominal].Value = false;
					Assert.True(area.dbInsert() == TzCommandError.OK, info.LastError?.Message);
					areaID = area.DataRow.ID;
					firstID = InsertNode(info, coaID, areaID, 0, "1000");
					bankID = InsertNode(info, coaID, areaID, firstID, "1020");
					InsertNode(info, coaID, areaID, bankID, "1021");
				}

				// hinter 1020: 1021 ist belegt, also 1022; ein Konto der Erfolgsrechnung ist ein Aufwandkonto
				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEITEM_NEW, NewItemQuery(coaID, areaID, bankID, TzTreeItemType.Account)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					DataRow row = answer.DS.Tables["COATreeView"].Rows[0];
					Assert.Equal("1022", ((string)row["code"]).Trim());
					Assert.Equal(bankID, (int)row["parentID"]);
					using (var db = fixture.OpenDatabase())
					using (var cmd = db.CreateCommand())
					{
						cmd.CommandText = "SELECT [accTypeFID] FROM [Account] WHERE [accountID] = " + (int)row["accountFID"];
						Assert.Equal((int)TzAccountTypeEnum.Cost, Convert.ToInt32(cmd.ExecuteScalar()));
					}
				}

				// ohne gewählten Knoten: eine Gruppe an den Anfang, der bisher erste folgt ihr
				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEITEM_NEW, NewItemQuery(coaID, areaID, -1, TzTreeItemType.Group)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					DataRow row = answer.DS.Tables["COATreeView"].Rows[0];
					Assert.Equal(0, (int)row["parentID"]);
					// eine Gruppe hat kein Konto
					Assert.True(row["accountFID"] == DBNull.Value || Convert.ToInt32(row["accountFID"]) <= 0);
					using (var db = fixture.OpenDatabase())
					using (var cmd = db.CreateCommand())
					{
						cmd.CommandText = "SELECT [parentID] FROM [COATreeView] WHERE [coaTreeViewID] = " + firstID;
						Assert.Equal((int)row["coaTreeViewID"], Convert.ToInt32(cmd.ExecuteScalar()));
					}
				}
			}
		}

		[Fact]
		public void AChartOfAnotherClientGetsNoNewItem()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int otherID, clientID;
				TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Fremder Plan AG", "FP1", new DateTime(2026, 1, 1)), out otherID);
				Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Eigener Plan AG", "EP1", new DateTime(2026, 1, 1)), out clientID);
				using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

				int otherCoaID, areaID, firstID;
				using (var db = fixture.OpenDatabase())
				{
					var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
					otherCoaID = TzBooksTests.InsertChart(info, otherID);
					var area = new TzDBManager(info, TzTable.AccountArea);
					area.DataRow[TzAccountAreaFilter.clientFID].Value = otherID;
					area.DataRow[TzAccountAreaFilter.name].Value = "Bilanz";
					area.DataRow[TzAccountAreaFilter.balanceOrNominal].Value = true;
					Assert.True(area.dbInsert() == TzCommandError.OK, info.LastError?.Message);
					areaID = area.DataRow.ID;
					firstID = InsertNode(info, otherCoaID, areaID, 0, "1000");
				}

				// der Kontenplan gehört dem anderen Mandanten: kein neuer Knoten
				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEITEM_NEW, NewItemQuery(otherCoaID, areaID, firstID, TzTreeItemType.Account)))
					Assert.Equal(TzCommandError.COA_DOES_NOT_EXIST, answer.Result);
				using (var db = fixture.OpenDatabase())
				using (var cmd = db.CreateCommand())
				{
					cmd.CommandText = "SELECT COUNT(*) FROM [COATreeView] WHERE [coaFID] = " + otherCoaID;
					Assert.Equal(1, Convert.ToInt32(cmd.ExecuteScalar()));
				}
			}
		}
	}
}
