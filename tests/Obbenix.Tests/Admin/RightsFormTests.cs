using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Die Rechtemaske der Benutzergruppen (026 TzFormRights, geöffnet von UserGroupsListControl im Agenten): ihr Baum
    /// über das gebaute Rechtemodell (SaR) und das Setzen der Rechte eines Menüknotens.
    /// </summary>
    public class RightsFormTests
    {
        static T Field<T>(TzFormRights form, string name)
        {
            return (T)typeof(TzFormRights).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode c in All(n.Nodes))
                    yield return c;
            }
        }

        // Der Baum entsteht ohne die Endmarke EndOfGroups; die Modulgruppe ist der dritte Knoten (btn_GoToModule sucht sie
        // dort), die Symbolleiste hängt unter den allgemeinen Rechten. Alle Rechte des Menüs gesetzt: jeder Bereich unter
        // dem Menü ist zugänglich, ein Bereich der Mandantenrechte nicht.
        [Fact]
        public void MenuRightsAreSetForTheMenuAreasOnly()
        {
            var ug = new TzDataRow(TzTable.USER_GROUP);
            ug[TzUserGroupFilter.Name].Value = "Buchhaltung";
            ug[TzUserGroupFilter.Query_Access].Value = new SaR().SarToString();
            var ds = new DataSet("DS");
            ds.Tables.Add(ug.ExportToDataTable(TzFilter.EmptyFilter | TzUserGroupFilter.Name | TzUserGroupFilter.Query_Access));

            using (var form = new TzFormRights(null))
            {
                form.FillData(ds);
                TreeView tree = Field<TreeView>(form, "tv_Rights");
                Assert.IsType<TzAccessModule>(tree.Nodes[2].Tag);
                Assert.Contains(tree.Nodes[0].Nodes.Cast<TreeNode>(), n => TzSarKind.TOOLBAR.Equals(n.Tag));
                TreeNode menu = All(tree.Nodes).Single(n => TzSarKind.CATALOG.Equals(n.Tag));

                typeof(TzFormRights).GetMethod("tv_Rights_AfterSelect", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { tree, new TreeViewEventArgs(menu) });
                tree.SelectedNode = menu;
                foreach (string box in new[] { "chb_Select", "chb_Insert", "chb_Update", "chb_Delete" })
                    Field<CheckBox>(form, box).Checked = true;

                var saved = new SaR(Field<SaR>(form, "sar").SarToString());
                Assert.True(saved.Access(TzAccessArea.EXPORT, TzAccessMethod.ALLOWED));
                Assert.False(saved.Access(TzAccessArea.ACCOUNT));
            }
        }
    }
}
