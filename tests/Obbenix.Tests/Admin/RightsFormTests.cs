using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Tests.Server;
using PelriDor;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Die Rechtemaske der Benutzergruppen (026 TzFormRights, geöffnet von UserGroupsListControl im Agenten): ihr Baum
    /// über das gebaute Rechtemodell (SaR), das Setzen der Rechte eines Menüknotens und das Speichern über den Server.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class RightsFormTests
    {
        readonly TzServerFixture fixture;

        public RightsFormTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        // Die Gruppe mit ihren Rechten, wie UserGroupsListControl.GetSaR sie für die Maske liest
        static DataSet ReadGroup(TzClientManager manager, string name)
        {
            using (TzQuery query = new TzQuery(TzCommand.GetUserGroupData))
            {
                TzDataRow row = new TzUserGroupDataRow();
                row[TzUserGroupFilter.name].Value = name;
                query.DS.Tables.Add(row.ExportToDataTable(TzFilter.EmptyFilter | TzUserGroupFilter.name));
                using (TzQuery result = manager.ProcessQuery(query))
                {
                    Assert.Equal(TzCommandError.OK, result.Result);
                    return result.DS.Copy();
                }
            }
        }

        static void SetMenuRights(TzFormRights form)
        {
            TreeView tree = Field<TreeView>(form, "tv_Rights");
            TreeNode menu = All(tree.Nodes).Single(n => TzSarKind.CATALOG.Equals(n.Tag));
            typeof(TzFormRights).GetMethod("tv_Rights_AfterSelect", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { tree, new TreeViewEventArgs(menu) });
            tree.SelectedNode = menu;
            foreach (string box in new[] { "chb_Select", "chb_Insert", "chb_Update", "chb_Delete" })
                Field<CheckBox>(form, box).Checked = true;
        }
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
                SetMenuRights(form);

                var saved = new SaR(Field<SaR>(form, "sar").SarToString());
                Assert.True(saved.Access(TzAccessArea.EXPORT, TzAccessMethod.ALLOWED));
                Assert.False(saved.Access(TzAccessArea.ACCOUNT));
            }
        }

        // Die Rechte des Menüs, in der Maske gesetzt und mit "Fertig" gespeichert (SET_GROUP_RIGHTS), liest der Server der
        // Gruppe danach zurück; die übrigen Bereiche bleiben, wie sie waren.
        [Fact]
        public void RightsSavedByTheFormAreReadBackFromTheServer()
        {
            using (var manager = new TzClientManager(true, false))
            {
                UserListScreenTests.LoginTopUser(manager, fixture);

                DataSet before = ReadGroup(manager, "Guest");
                string original = new TzDataTable(TzTable.USER_GROUP, before).Rows[0][TzUserGroupFilter.Query_Access].StringValue;
                try
                {
                    using (var form = new TzFormRights(manager))
                    {
                        form.FillData(before);
                        SetMenuRights(form);
                        typeof(TzFormRights).GetMethod("btn_Finish_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(form, new object[] { form, System.EventArgs.Empty });
                    }
                    var saved = new SaR(new TzDataTable(TzTable.USER_GROUP, ReadGroup(manager, "Guest")).Rows[0][TzUserGroupFilter.Query_Access].StringValue);
                    Assert.True(saved.Access(TzAccessArea.EXPORT, TzAccessMethod.ALLOWED));
                    Assert.Equal(new SaR(original).Access(TzAccessArea.ACCOUNT), saved.Access(TzAccessArea.ACCOUNT));
                }
                finally
                {
                    using (TzQuery query = new TzQuery(TzCommand.SET_GROUP_RIGHTS))
                    {
                        var ug = new TzDataRow(TzTable.USER_GROUP);
                        ug[TzUserGroupFilter.Name].Value = "Guest";
                        ug[TzUserGroupFilter.Query_Access].Value = original;
                        query.DS.Tables.Add(ug.ExportToDataTable(TzFilter.EmptyFilter | TzUserGroupFilter.Name | TzUserGroupFilter.Query_Access));
                        using (TzQuery result = manager.ProcessQuery(query))
                            Assert.Equal(TzCommandError.OK, result.Result);
                    }
                }
            }
        }
    }
}
