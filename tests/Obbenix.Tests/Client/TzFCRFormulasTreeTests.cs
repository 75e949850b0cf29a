using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Tests.Server;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Der Formelbaum der Formelseite (015 TzFCRFormulasTree, wie TzMISNavPane ihn nach der Wahl eines Baums füllt): er liest
	/// seinen Baum über die Datenansicht seiner Art (TzFinancialRatioDVManager: GetTreeData, TzCashFlowDVManager:
	/// cmdDV_CashFlowDataView) vom Server. Die Demo-Lizenz verbirgt die Seite (Reporting System); gefahren wird die Klasse.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzFCRFormulasTreeTests
	{
		readonly TzServerFixture fixture;

		public TzFCRFormulasTreeTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static int Save(Connection c, TzCommand command, params TzDataRow[] rows)
		{
			var ds = new DataSet("DS");
			foreach (TzDataRow row in rows)
				ds.Tables.Add(row.ExportToDataTable());
			using (TzQuery answer = c.Ask(command, ds))
			{
				Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				DataTable t = answer.DS.Tables[command == TzCommand.MisFormulasSave ? "FRTree" : "FRTreeView"];
				return (int)t.Rows[t.Rows.Count - 1][command == TzCommand.MisFormulasSave ? "frTreeID" : "frTreeViewID"];
			}
		}

		// ein Baum mit einer Gruppe und einer Formel darin, angelegt wie TzMISNavPane und TzFCRFormulasTree es tun
		static int NewTree(Connection c, TzFRTreeType type, string group, string formula)
		{
			var tree = new TzFRTreeDataRow();
			tree[TzFRTreeFilter.Type].Value = (int)type;
			tree[TzFRTreeFilter.Position].Value = 0;
			tree[TzFRTreeFilter.Name].Value = type.ToString();
			int treeID = Save(c, TzCommand.MisFormulasSave, tree);
			int parentID = -1;
			foreach (string name in new[] { group, formula })
			{
				var item = new TzFRTreeViewDataRow();
				item[TzFRTreeViewFilter.FRTreeFID].Value = treeID;
				item[TzFRTreeViewFilter.TreeType].Value = (int)(parentID == -1 ? TzFRFormulaItemTreeType.Group : TzFRFormulaItemTreeType.Formula);
				item[TzFRTreeViewFilter.ID].Value = -1;
				item[TzFRTreeViewFilter.Order].Value = 0;
				item[TzFRTreeViewFilter.ParentFID].Value = parentID;
				item[TzFRTreeViewFilter.Name].Value = name;
				parentID = Save(c, TzCommand.FRTreeView_InsertUpdate, item);
			}
			return treeID;
		}

		[Fact]
		public void TheTreeOfEachKindIsReadThroughItsDataView()
		{
			Guid clientGuid;
			int ratioID, cashFlowID;
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int id;
				clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Formelseite AG", "FR3", new DateTime(2026, 1, 1)), out id);
				using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
					Assert.Equal(TzCommandError.OK, answer.Result);
				ratioID = NewTree(c, TzFRTreeType.frtFR, "Liquidität", "Quick Ratio");
				cashFlowID = NewTree(c, TzFRTreeType.frtCF, "Betrieb", "Cash Flow");
			}
			using (var ui = new ThreadUiContext())
			using (TzClient client = new TzClient())
			{
				new TzFiscalYearDVManagerTests(fixture).Login(client, clientGuid);
				using (var tree = new TzFCRFormulasTree())
				{
					tree.FrTreeType = TzFRTreeType.frtFR;
					tree.FillTree(ratioID);
					Assert.Equal("Liquidität", tree.Nodes.Cast<TreeNode>().Single().Text);
					Assert.Equal("Quick Ratio", tree.Nodes[0].Nodes.Cast<TreeNode>().Single().Text);

					tree.FrTreeType = TzFRTreeType.frtCF;
					tree.FillTree(cashFlowID);
					Assert.Equal("Betrieb", tree.Nodes.Cast<TreeNode>().Single().Text);
					Assert.Equal("Cash Flow", tree.Nodes[0].Nodes.Cast<TreeNode>().Single().Text);
				}
			}
		}
	}
}
