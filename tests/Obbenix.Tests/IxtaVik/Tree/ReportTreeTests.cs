using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IxtaVik;
using Xunit;
using ZenveRa;

namespace Obbenix.Tests.IxtaVik.Tree
{
    // Berichtsbaum: TzTreeConfigManager füllt TzReportTree und merkt sich die Ordner des Benutzers in TzReportTreeConfig
    public class ReportTreeTests
    {
        static TzReportInfo Report(TzReportType type, string name)
        {
            var report = new TzReportInfo();
            report["reportID"].Value = System.Guid.NewGuid();
            report["reportType"].Value = (int)type;
            report["name"].Value = name;
            return report;
        }

        static TzTreeConfigManager Load(TzReportTree tree, TzReportTreeConfig config, List<TzReportInfo> reports)
        {
            var manager = new TzTreeConfigManager(config);
            tree.ConfigManager = manager;
            manager.Load(tree, TzReportGroup.GL, reports, reports, new List<TzDataRow>());
            return manager;
        }

        [Fact]
        public void FolderArrangementSurvivesSaveAndReload()
        {
            var balance = Report(TzReportType.GL_BALANCE_SHEET, "Bilanz");
            var journal = Report(TzReportType.GL_TRANSACTION_LIST, "Journal");
            var reports = new List<TzReportInfo> { balance, journal };
            var config = new TzReportTreeConfig();

            using (var tree = new TzReportTree())
            {
                var manager = Load(tree, config, reports);
                Assert.Equal(new[] { "Bilanz", "Journal" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));

                // neuer Ordner (nach dem Benennen: TzReportTreeBase.OnAfterLabelEdit -> SaveNode)
                var folder = new TreeNode("Abschluss");
                tree.Nodes.Add(folder);
                manager.SaveNode(folder, "Abschluss");
                // Bilanz in den Ordner gezogen (TzReportTreeBase.OnDragDrop -> DragAndDrop)
                TreeNode node = tree.Nodes[0];
                tree.Nodes.Remove(node);
                folder.Nodes.Add(node);
                manager.DragAndDrop(node, folder, true, false);
                manager.Save(tree);
            }

            using (var tree = new TzReportTree())
            {
                Load(tree, config, reports);
                Assert.Equal(new[] { "Journal", "Abschluss" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Same(balance, tree.Nodes[1].Nodes.Cast<TreeNode>().Single().Tag);
            }
        }

        [Fact]
        public void AllGroupsLoadWithoutTheReportsOfAHiddenGroup()
        {
            var balance = Report(TzReportType.GL_BALANCE_SHEET, "Bilanz");
            var journal = Report(TzReportType.RECEIVABLES_INVOICES_JOURNAL, "Rechnungsjournal");
            var reports = new List<TzReportInfo> { balance, journal };

            using (var tree = new TzReportTree())
            {
                var manager = new TzTreeConfigManager(new TzReportTreeConfig());
                tree.ConfigManager = manager;
                manager.Load(tree, TzReportGroup.ALL, reports, reports, new List<TzDataRow>(),
                    new List<TzReportGroup> { TzReportGroup.GL });

                var groups = tree.Nodes.Cast<TreeNode>().ToList();
                Assert.DoesNotContain(groups, g => Equals(g.Tag, TzReportGroup.GL));
                Assert.DoesNotContain(groups.SelectMany(g => g.Nodes.Cast<TreeNode>()), n => n.Tag == balance);
                var receivables = groups.Single(g => Equals(g.Tag, TzReportGroup.RECEIVABLES));
                Assert.Same(journal, receivables.Nodes.Cast<TreeNode>().Single().Tag);
            }
        }
    }
}
