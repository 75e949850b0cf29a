using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Tests.Server;
using PelriDor;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Der Kontenplan-Baum der Kontenplan-Seite (TzCOATreeView, wie TzCOANavPane ihn anlegt) gegen einen im Test
	/// gestarteten TzServer (unter Xvfb): er liest Kontenpläne und Kontenbereiche (CMD_COA_LIST_GET) und die Knoten des
	/// Kontenbereichs (CMD_COA_TREEVIEWS_GET); "Neu / Konto" im Kontextmenü legt beim Server einen Knoten mit Konto hinter
	/// dem gewählten an (CMD_COA_TREEITEM_NEW), der Baum liest neu und wählt ihn. Die Seite selbst prüft vorher die Lizenz
	/// (Kontenplan), die der Demo-Lizenz fehlt: der Test beginnt hinter dieser Prüfung mit dem Baum.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzCOATreeViewTests
	{
		readonly TzServerFixture fixture;

		public TzCOATreeViewTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>Ein Knoten mit Konto im Kontenbereich, hinter previousID (0: der erste); zurück die ID des Knotens.</summary>
		static int InsertAccountNode(Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo info, int coaID, int areaID, int previousID, string code, string name)
		{
			var tree = new TzDBManager(info, TzTable.COATreeView);
			tree.DataRow[TzCOATreeViewFilter.coaFID].Value = coaID;
			tree.DataRow[TzCOATreeViewFilter.accAreaFID].Value = areaID;
			tree.DataRow[TzCOATreeViewFilter.groupID].Value = 0;
			tree.DataRow[TzCOATreeViewFilter.parentID].Value = previousID;
			tree.DataRow[TzCOATreeViewFilter.type].Value = (byte)TzTreeItemType.Account;
			tree.DataRow[TzCOATreeViewFilter.code].Value = code;
			tree.DataRow[TzCOATreeViewFilter.name].Value = name;
			Assert.True(tree.dbInsert() == TzCommandError.OK, info.LastError?.Message);
			int nodeID = tree.DataRow.ID;
			var account = new TzDBManager(info, TzTable.Account);
			account.DataRow[TzAccountFilter.coaTreeViewFID].Value = nodeID;
			account.DataRow[TzAccountFilter.accTypeFID].Value = (int)TzAccountTypeEnum.Assets;
			Assert.True(account.dbInsert() == TzCommandError.OK, info.LastError?.Message);
			return nodeID;
		}

		[Fact]
		public void NewAccountFromTheContextMenuIsAddedBehindTheSelectedNode()
		{
			Guid clientGuid;
			int clientID, bankNodeID;
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Kontenbaum AG", "KB1", new DateTime(2026, 1, 1)), out clientID);
			}
			using (var db = fixture.OpenDatabase())
			{
				var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
				var coa = new TzDBManager(info, TzTable.COA);
				coa.DataRow[TzCOAFilter.clientFID].Value = clientID;
				coa.DataRow[TzCOAFilter.name].Value = "KMU";
				coa.DataRow[TzCOAFilter.isMaster].Value = true;
				Assert.True(coa.dbInsert() == TzCommandError.OK, info.LastError?.Message);
				// ohne Ansicht wählt der Kontenplan-Baum den Kontenplan nicht (TzCOATree)
				var view = new TzDBManager(info, TzTable.COAView);
				view.DataRow[TzCOAViewFilter.coaFID].Value = coa.DataRow.ID;
				view.DataRow[TzCOAViewFilter.name].Value = "Standard";
				Assert.True(view.dbInsert() == TzCommandError.OK, info.LastError?.Message);
				var area = new TzDBManager(info, TzTable.AccountArea);
				area.DataRow[TzAccountAreaFilter.clientFID].Value = clientID;
				area.DataRow[TzAccountAreaFilter.name].Value = "Bilanz";
				area.DataRow[TzAccountAreaFilter.balanceOrNominal].Value = true;
				Assert.True(area.dbInsert() == TzCommandError.OK, info.LastError?.Message);
				int cashNodeID = InsertAccountNode(info, coa.DataRow.ID, area.DataRow.ID, 0, "1000", "Kasse");
				bankNodeID = InsertAccountNode(info, coa.DataRow.ID, area.DataRow.ID, cashNodeID, "1020", "Bank");
				InsertAccountNode(info, coa.DataRow.ID, area.DataRow.ID, bankNodeID, "1100", "Debitoren");
			}

			using (Form form = new Form())
			using (TzClient client = new TzClient())
			using (var dvManager = new TzCOATreeViewDVManager())
			{
				client.UseSSL = false;
				string message;
				for (int i = 0; ; i++)
				{
					Assert.True(client.Connect("127.0.0.1:" + fixture.Server.Port, out message), message);
					client.LoginName = "TopUser";
					client.Password = string.Empty;
					if (client.Login(out message))
						break;
					TzCommandError error = client.CmdError;
					client.Disconnect();
					Assert.True(error == TzCommandError.AccountLockedTryLater && i < 20, message);
					System.Threading.Thread.Sleep(1000);
				}
				Assert.Equal(TzCommandError.OK, client.LoadClients());
				Assert.Equal(TzCommandError.OK, client.SetGlobalClient(client.Clients.Single(c => c.GUID == clientGuid)));

				// wie TzCOANavPane.InitMode
				TzCOATreeView tree = new TzCOATreeView { Dock = DockStyle.Fill, DataViewManager = dvManager };
				form.Controls.Add(tree);
				form.Controls.Add(tree.COATree);
				form.Show();
				Assert.Equal(TzCommandError.OK, tree.GetData());
				Assert.Equal(new[] { "1000", "1020", "1100" }, tree.Nodes.Cast<TreeNode>().Select(n => ((TreeItem)n.Tag).Code).ToArray());

				// "Neu / Konto" auf Bank: der Server antwortet später, der Baum liest dann neu
				tree.SelectedNode = tree.FindTreeNode(bankNodeID);
				tree.cmTree_NewAccount_Click(null, EventArgs.Empty);
				for (int i = 0; i < 100 && tree.Nodes.Count < 4; i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(100);
				}
				Assert.Equal(new[] { "1000", "1020", "1021", "1100" }, tree.Nodes.Cast<TreeNode>().Select(n => ((TreeItem)n.Tag).Code).ToArray());
				TreeItem added = (TreeItem)tree.SelectedNode.Tag;
				Assert.Equal("1021", added.Code);
				Assert.True(added.IsAccount);
			}

			// beim Server: Knoten hinter Bank (Debitoren folgt ihm) mit seinem Konto
			using (var db = fixture.OpenDatabase())
			using (var cmd = db.CreateCommand())
			{
				cmd.CommandText = "SELECT t.[parentID], a.[accountID] FROM [COATreeView] t JOIN [Account] a ON a.[coaTreeViewFID] = t.[coaTreeViewID] WHERE t.[code] = '1021' AND t.[accountFID] = a.[accountID]";
				using (var reader = cmd.ExecuteReader())
				{
					Assert.True(reader.Read());
					Assert.Equal(bankNodeID, Convert.ToInt32(reader[0]));
				}
				cmd.CommandText = "SELECT t.[parentID] FROM [COATreeView] t WHERE t.[code] = '1100' AND t.[coaFID] = (SELECT [coaFID] FROM [COATreeView] WHERE [coaTreeViewID] = " + bankNodeID + ")";
				Assert.NotEqual(bankNodeID, Convert.ToInt32(cmd.ExecuteScalar()));
			}
		}

		[Fact]
		public void AnAccountWithABalanceStaysWhenTheUserDeclinesToDeleteIt()
		{
			Guid clientGuid;
			int clientID, cashNodeID;
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Kontenloeschung AG", "KL1", new DateTime(2026, 1, 1)), out clientID);
			}
			using (var db = fixture.OpenDatabase())
			{
				var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
				var coa = new TzDBManager(info, TzTable.COA);
				coa.DataRow[TzCOAFilter.clientFID].Value = clientID;
				coa.DataRow[TzCOAFilter.name].Value = "KMU";
				coa.DataRow[TzCOAFilter.isMaster].Value = true;
				Assert.True(coa.dbInsert() == TzCommandError.OK, info.LastError?.Message);
				var view = new TzDBManager(info, TzTable.COAView);
				view.DataRow[TzCOAViewFilter.coaFID].Value = coa.DataRow.ID;
				view.DataRow[TzCOAViewFilter.name].Value = "Standard";
				Assert.True(view.dbInsert() == TzCommandError.OK, info.LastError?.Message);
				var area = new TzDBManager(info, TzTable.AccountArea);
				area.DataRow[TzAccountAreaFilter.clientFID].Value = clientID;
				area.DataRow[TzAccountAreaFilter.name].Value = "Bilanz";
				area.DataRow[TzAccountAreaFilter.balanceOrNominal].Value = true;
				Assert.True(area.dbInsert() == TzCommandError.OK, info.LastError?.Message);
				cashNodeID = InsertAccountNode(info, coa.DataRow.ID, area.DataRow.ID, 0, "1000", "Kasse");
			}

			using (Form form = new Form())
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			using (var dvManager = new TzCOATreeViewDVManager())
			using (Timer closer = new Timer { Interval = 100 })
			{
				Assert.Equal(TzCommandError.OK, client.LoadClients());
				Assert.Equal(TzCommandError.OK, client.SetGlobalClient(client.Clients.Single(c => c.GUID == clientGuid)));
				TzCOATreeView tree = new TzCOATreeView { Dock = DockStyle.Fill, DataViewManager = dvManager };
				form.Controls.Add(tree);
				form.Controls.Add(tree.COATree);
				form.Show();
				Assert.Equal(TzCommandError.OK, tree.GetData());
				tree.SelectedNode = tree.FindTreeNode(cashNodeID);
				// die Kasse hat einen Saldo: der Baum fragt dazu ein zweites Mal
				((TreeItem)tree.SelectedNode.Tag).Info[TzCOATreeViewFrnFilter.Balance].Value = 100m;

				// der Benutzer bricht "Löschen?" ab und bestätigt jede weitere Frage
				var asked = new System.Collections.Generic.List<Form>();
				closer.Tick += (s, e) =>
				{
					foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && !asked.Contains(f)).ToList())
					{
						asked.Add(dialog);
						dialog.DialogResult = asked.Count == 1 ? DialogResult.Cancel : DialogResult.OK;
					}
				};
				closer.Start();
				tree.cmTree_Delete(null, EventArgs.Empty);
				closer.Stop();
				Assert.Single(asked);
				Assert.NotNull(tree.FindTreeNode(cashNodeID));
			}
			using (var db = fixture.OpenDatabase())
				Assert.Equal(1, Convert.ToInt32(Obbenix.Tests.SqlServer.SqlStandInFixture.Exec(db, "SELECT COUNT(*) FROM [COATreeView] WHERE [coaTreeViewID] = " + cashNodeID)));
		}
	}
}
