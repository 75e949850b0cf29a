using System;
using System.Data;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Kennzahlen- und Geldflussbäume (009 TzNetClient.FRTree), geschickt wie 015 TzMISNavPane (MisFormulasGet/Save/Delete),
	/// TzFinancialRatioDVManager (GetTreeData) und TzFCRFormulasTree (FRTreeView_InsertUpdate/_Delete, FRTreeViewItem_Get),
	/// über TCP an den TzServer der Testsammlung.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class FRTreeCommandTests
	{
		readonly TzServerFixture fixture;

		public FRTreeCommandTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		void NewClient(Connection c, string name, string code)
		{
			using (TzQuery answer = c.Login("TopUser", string.Empty))
				Assert.Equal(TzCommandError.OK, answer.Result);
			int clientID;
			Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1)), out clientID);
			using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
				Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
		}

		static DataSet With(params TzDataRow[] rows)
		{
			var ds = new DataSet("DS");
			foreach (TzDataRow row in rows)
				ds.Tables.Add(row.ExportToDataTable());
			return ds;
		}

		// ein neuer Baum, wie TzMISNavPane.tree_AfterLabelEdit ihn speichert; zurück seine ID
		internal static int SaveTree(Connection c, string name, TzFRTreeType type, int position)
		{
			var tree = new TzFRTreeDataRow();
			tree[TzFRTreeFilter.Type].Value = (int)type;
			tree[TzFRTreeFilter.Position].Value = position;
			tree[TzFRTreeFilter.Name].Value = name;
			using (TzQuery answer = c.Ask(TzCommand.MisFormulasSave, With(tree)))
			{
				Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				return (int)answer.DS.Tables["FRTree"].Rows[0]["frTreeID"];
			}
		}

		// ein neuer Eintrag, wie TzFCRFormulasTree.NewStructure/NewSubStructure ihn speichert; zurück der Baum
		internal static DataTable SaveItem(Connection c, int treeID, int parentID, TzFRFormulaItemTreeType type, string name, string formula = null)
		{
			var item = new TzFRTreeViewDataRow();
			item[TzFRTreeViewFilter.FRTreeFID].Value = treeID;
			item[TzFRTreeViewFilter.TreeType].Value = (int)type;
			item[TzFRTreeViewFilter.ID].Value = -1;
			item[TzFRTreeViewFilter.Order].Value = 0;
			item[TzFRTreeViewFilter.ParentFID].Value = parentID;
			item[TzFRTreeViewFilter.Name].Value = name;
			DataSet ds = With(item);
			if (formula != null)
			{
				var f = new TzFRFormulaItemDataRow();
				f[TzFRFormulaItemFilter.Formula].Value = formula;
				f[TzFRFormulaItemFilter.FormulaType].Value = (int)TzFRFormulaType.Percent;
				f[TzFRFormulaItemFilter.IsDebit].Value = true;
				ds.Tables.Add(f.ExportToDataTable());
			}
			using (TzQuery answer = c.Ask(TzCommand.FRTreeView_InsertUpdate, ds))
			{
				Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				return answer.DS.Tables["FRTreeView"].Copy();
			}
		}

		static DataRow Item(DataTable tree, string name) => tree.Rows.Cast<DataRow>().Single(r => ((string)r["name"]).Trim() == name);

		[Fact]
		public void AnItemDraggedAboveItsPredecessor()
		{
			using (Connection c = fixture.Connect())
			{
				NewClient(c, "Formelfolge AG", "FR4");
				int treeID = SaveTree(c, "Kennzahlen", TzFRTreeType.frtFR, 0);
				SaveItem(c, treeID, -1, TzFRFormulaItemTreeType.Group, "Liquidität");
				DataTable items = SaveItem(c, treeID, -1, TzFRFormulaItemTreeType.Group, "Rentabilität");

				// wie TzFCRFormulasTree.OnDragDrop: die Zeile mit neuer Stelle (itemOrder) unter demselben Elternteil
				var item = new TzFRTreeViewDataRow();
				item.Import(Item(items, "Rentabilität"), false);
				item[TzFRTreeViewFilter.Order].Value = 0;
				using (TzQuery answer = c.Ask(TzCommand.FRTreeView_InsertUpdate, With(item)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal(new[] { "Rentabilität", "Liquidität" }, answer.DS.Tables["FRTreeView"].Rows.Cast<DataRow>()
						.OrderBy(r => (int)r["itemOrder"]).Select(r => ((string)r["name"]).Trim()));
				}
			}
		}

		[Fact]
		public void TreesAreSavedListedAndDeleted()
		{
			using (Connection c = fixture.Connect())
			{
				NewClient(c, "Kennzahlen AG", "FR1");
				int first = SaveTree(c, "Liquidität", TzFRTreeType.frtFR, 0);
				int second = SaveTree(c, "Rentabilität", TzFRTreeType.frtFR, 0);
				SaveTree(c, "Geldfluss", TzFRTreeType.frtCF, 0);
				SaveItem(c, second, -1, TzFRFormulaItemTreeType.Formula, "Marge", "1");

				using (TzQuery answer = c.Ask(TzCommand.MisFormulasGet, new DataSet("DS")))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal(new[] { "Rentabilität", "Liquidität", "Geldfluss" }, answer.DS.Tables["FRTree"].Rows.Cast<DataRow>()
						.OrderBy(r => (int)r["treeType"]).ThenBy(r => (int)r["treeOrder"]).Select(r => ((string)r["name"]).Trim()));
				}

				var tree = new TzFRTreeDataRow();
				tree[TzFRTreeFilter.ID].Value = second;
				using (TzQuery answer = c.Ask(TzCommand.MisFormulasDelete, With(tree)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (TzQuery answer = c.Ask(TzCommand.MisFormulasGet, new DataSet("DS")))
				{
					DataRow left = answer.DS.Tables["FRTree"].Rows.Cast<DataRow>().Single(r => (int)r["treeType"] == 0);
					Assert.Equal(first, (int)left["frTreeID"]);
					Assert.Equal(0, (int)left["treeOrder"]);
					Assert.Empty(answer.DS.Tables["FRTreeView"].Rows.Cast<DataRow>().Where(r => (int)r["frTreeFID"] == second));
				}
			}
		}

		[Fact]
		public void ItemsOfATreeAreSavedReadAndDeleted()
		{
			using (Connection c = fixture.Connect())
			{
				NewClient(c, "Formelbaum AG", "FR2");
				int treeID = SaveTree(c, "Kennzahlen", TzFRTreeType.frtFR, 0);
				DataTable items = SaveItem(c, treeID, -1, TzFRFormulaItemTreeType.Group, "Liquidität");
				int groupID = (int)Item(items, "Liquidität")["frTreeViewID"];
				items = SaveItem(c, treeID, groupID, TzFRFormulaItemTreeType.Formula, "Quick Ratio", "Balance(\"1000\") / 2");
				int formulaID = (int)Item(items, "Quick Ratio")["frTreeViewID"];
				Assert.Equal(groupID, (int)Item(items, "Quick Ratio")["parentItemFID"]);

				// die Formelseite liest den Baum als Datenansicht (TzFinancialRatioDVManager.GetQuery)
				var query = new DataSet("DS");
				query.Tables.Add("FRTreeView").Columns.Add("frTreeFID", typeof(int));
				query.Tables["FRTreeView"].Rows.Add(treeID);
				using (TzQuery answer = c.Ask(TzCommand.GetTreeData, query))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal(2, answer.DS.Tables["FRTreeView"].Rows.Count);
					Assert.Equal((int)TzDataViewEnum.FRTreeView, Convert.ToInt32(answer.DS.Tables["DataView"].Rows[0]["dataViewEnumFID"]));
				}

				// Eigenschaften der Formel (TzFCRFormulasTree.EditPropertiesFormula)
				var item = new TzFRTreeViewDataRow();
				item.Import(Item(items, "Quick Ratio"), false);
				using (TzQuery answer = c.Ask(TzCommand.FRTreeViewItem_Get, With(item)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal("Balance(\"1000\") / 2", ((string)answer.DS.Tables["FrFormulaItem"].Rows[0]["formulaString"]).Trim());
				}

				// die Gruppe löschen: die Formel darin geht mit
				item.Import(Item(items, "Liquidität"), false);
				using (TzQuery answer = c.Ask(TzCommand.FRTreeView_Delete, With(item)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal(0, answer.DS.Tables["FRTreeView"].Rows.Count);
				}
				item[TzFRTreeViewFilter.ID].Value = formulaID;
				using (TzQuery answer = c.Ask(TzCommand.FRTreeViewItem_Get, With(item)))
					Assert.Equal(TzCommandError.DataUnavailable, answer.Result);
			}
		}
	}
}
