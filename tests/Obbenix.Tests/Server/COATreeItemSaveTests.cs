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
	}
}
