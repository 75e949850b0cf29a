using System;
using System.Data;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Einen Eintrag des Kontenplan-Baums speichern (CMD_COA_TREEITEM_SAVE, 009 CoaTreeViewManager.ItemSave), wie ihn
	/// der Editor des Eigenschaften-Fensters (015 TzCOAElementEditor) schickt: Name und Code eines Kontos, ein Code, den
	/// ein anderes Konto des Kontenplans schon trägt, wird abgewiesen.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class COATreeItemSaveTests
	{
		readonly TzServerFixture fixture;

		public COATreeItemSaveTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static DataSet SaveQuery(int coaTreeViewID, string code, string name)
		{
			var ds = new DataSet("DS");
			DataTable table = ds.Tables.Add("COATreeView");
			table.Columns.Add("coaTreeViewID", typeof(int));
			table.Columns.Add("code", typeof(string));
			table.Columns.Add("name", typeof(string));
			table.Rows.Add(coaTreeViewID, code, name);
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
		public void AnAccountIsRenamedAndACodeOfAnotherAccountIsRefused()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int clientID;
				Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Umbenennen AG", "UB1", new DateTime(2026, 1, 1)), out clientID);
				using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

				int cashID;
				using (var db = fixture.OpenDatabase())
				{
					var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
					int coaID = TzBooksTests.InsertChart(info, clientID);
					cashID = TzBooksTests.InsertAccount(info, coaID, "1000", "Kasse", TzAccountTypeEnum.Assets, 0m);
					TzBooksTests.InsertAccount(info, coaID, "1020", "Bank", TzAccountTypeEnum.Assets, 0m);
				}
				int cashNodeID = Convert.ToInt32(Scalar("SELECT [coaTreeViewFID] FROM [Account] WHERE [accountID] = " + cashID));

				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEITEM_SAVE, SaveQuery(cashNodeID, "1001", "Hauptkasse")))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal("Hauptkasse", (string)answer.DS.Tables["COATreeView"].Rows[0]["name"]);
				}
				Assert.Equal("Hauptkasse", Scalar("SELECT [name] FROM [COATreeView] WHERE [coaTreeViewID] = " + cashNodeID));
				Assert.Equal("1001", Scalar("SELECT [code] FROM [COATreeView] WHERE [coaTreeViewID] = " + cashNodeID));

				// der Code der Bank gehört schon einem Konto dieses Kontenplans
				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEITEM_SAVE, SaveQuery(cashNodeID, "1020", "Kasse")))
					Assert.Equal(TzCommandError.COA_TREE_CANT_DUPLICATE_ACC_CODE, answer.Result);
				Assert.Equal("1001", Scalar("SELECT [code] FROM [COATreeView] WHERE [coaTreeViewID] = " + cashNodeID));
			}
		}

		/// <summary>Die Zuordnung einer Gruppe (TzCOATreeViewAssignmentControl.Save) mit den Verweisen, -1: keiner.</summary>
		static DataSet GroupQuery(int coaTreeViewID, int capitalPartnerFID)
		{
			DataSet ds = SaveQuery(coaTreeViewID, "10", "Flüssige Mittel");
			DataTable table = ds.Tables.Add("Assignment");
			foreach (string column in new[] { "capitalPartnerFID", "privatePartnerFID", "liquidityGroupFID", "depreciationFID", "interestFID" })
				table.Columns.Add(column, typeof(int));
			table.Rows.Add(capitalPartnerFID, -1, -1, -1, -1);
			return ds;
		}

		[Fact]
		public void AGroupKeepsItsAssignmentAndLosesItWhenNothingIsChosen()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int clientID;
				Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Zuordnung AG", "ZU1", new DateTime(2026, 1, 1)), out clientID);
				using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

				int groupID, partnerID;
				using (var db = fixture.OpenDatabase())
				{
					var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
					int coaID = TzBooksTests.InsertChart(info, clientID);
					var group = new TzDBManager(info, TzTable.COATreeView);
					group.DataRow[TzCOATreeViewFilter.coaFID].Value = coaID;
					group.DataRow[TzCOATreeViewFilter.type].Value = (byte)TzTreeItemType.AccountGroup;
					group.DataRow[TzCOATreeViewFilter.code].Value = "10";
					group.DataRow[TzCOATreeViewFilter.name].Value = "Flüssige Mittel";
					Assert.True(group.dbInsert() == TzCommandError.OK, info.LastError?.Message);
					groupID = group.DataRow.ID;
					var partner = new TzDBManager(info, TzTable.Partner);
					partner.DataRow[TzPartnerFilter.clientFID].Value = clientID;
					partner.DataRow[TzPartnerFilter.name].Value = "Muster";
					partner.DataRow[TzPartnerFilter.participation].Value = 50m;
					Assert.True(partner.dbInsert() == TzCommandError.OK, info.LastError?.Message);
					partnerID = partner.DataRow.ID;
				}

				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEITEM_SAVE, GroupQuery(groupID, partnerID)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				Assert.Equal(partnerID, Convert.ToInt32(Scalar("SELECT [capitalPartnerFID] FROM [Assignment] WHERE [coaTreeViewFID] = " + groupID)));

				// das Eigenschaften-Fenster liest die Zuordnung mit ihren Auswahllisten
				DataSet get = new DataSet("DS");
				get.Tables.Add("COATreeView").Columns.Add("coaTreeViewID", typeof(int));
				get.Tables[0].Columns.Add("withElements", typeof(bool));
				get.Tables[0].Rows.Add(groupID, false);
				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEITEM_GET, get))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					DataRow assignment = answer.DS.Tables["Assignment"].Rows[0];
					Assert.Equal(partnerID, Convert.ToInt32(assignment["capitalPartnerFID"]));
					Assert.Equal(-1, Convert.ToInt32(assignment["depreciationFID"]));
					Assert.Equal("Muster", ((string)answer.DS.Tables["Partner"].Rows[0]["name"]).Trim());
					Assert.NotNull(answer.DS.Tables["Interest"]);
					Assert.NotNull(answer.DS.Tables["Depreciation"]);
					Assert.NotNull(answer.DS.Tables["LiquidityGroupType"]);
				}

				// nichts mehr gewählt: die Zuordnung fällt weg
				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEITEM_SAVE, GroupQuery(groupID, -1)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [Assignment] WHERE [coaTreeViewFID] = " + groupID)));
			}
		}

		[Fact]
		public void AUserWithoutTheRightToChangeTheChartIsRefused()
		{
			// Gruppe "Erfasser": den Kontenplan nur lesen
			var sar = new SaR().SetAdminRights();
			sar[TzAccessArea.COA].access = TzAccessMethod.SELECT;
			TzBooksTests.GroupAndUser(fixture, sar);

			int clientID;
			Guid clientGuid;
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Nur Lesen AG", "NL1", new DateTime(2026, 1, 1)), out clientID);
			}
			int cashID;
			using (var db = fixture.OpenDatabase())
			{
				var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
				int coaID = TzBooksTests.InsertChart(info, clientID);
				cashID = TzBooksTests.InsertAccount(info, coaID, "1000", "Kasse", TzAccountTypeEnum.Assets, 0m);
			}
			int cashNodeID = Convert.ToInt32(Scalar("SELECT [coaTreeViewFID] FROM [Account] WHERE [accountID] = " + cashID));

			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("erfasser", "geheim"))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEITEM_SAVE, SaveQuery(cashNodeID, "1000", "Hauptkasse")))
					Assert.Equal(TzCommandError.SECURITY_OPERATION_NOT_ALLOWED, answer.Result);
			}
			Assert.Equal("Kasse", Convert.ToString(Scalar("SELECT [name] FROM [COATreeView] WHERE [coaTreeViewID] = " + cashNodeID)).Trim());
		}
	}
}
