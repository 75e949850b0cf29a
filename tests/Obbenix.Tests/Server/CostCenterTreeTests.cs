using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Kostenstellen-Baum lesen, Eintrag löschen und verschieben (CMD_CC_TREEITEMS_GET/_DELETE/_MOVE, 009 CTZNetClient.CostCenter), wie sie
	/// 015 CCTreeView.GetCostCenters/DeleteTreeItem/OnNodeDragged schickt; speichern aus dem Formular (CMD_CC_TREEITEM_SAVE, OnTreeItemSaved).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class CostCenterTreeTests
	{
		readonly TzServerFixture fixture;

		public CostCenterTreeTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		// Mandant mit K1 und K2 (K2 folgt K1 im Baum, 0: oben bzw. ohne Vorgängerin, wie der Baum speichert); liefert die IDs
		int[] NewCostCenters(Connection c, string name, string code)
		{
			using (TzQuery answer = c.Login("TopUser", string.Empty))
				Assert.Equal(TzCommandError.OK, answer.Result);
			int areaID, clientID;
			new COAMigrationTests(fixture).NewChart(c, name, code, out areaID, out clientID);
			using (var db = fixture.OpenDatabase())
			{
				new SqlCommand("INSERT INTO [CostCenter] (clientFID, code, name, isProject, isGroup, isInactive, groupFID, parentFID) VALUES (" + clientID + ", 'K1', 'Verwaltung', 0, 0, 0, 0, 0)", db).ExecuteNonQuery();
				int k1 = Convert.ToInt32(new SqlCommand("SELECT costcenterID FROM [CostCenter] WHERE code = 'K1' AND clientFID = " + clientID, db).ExecuteScalar());
				new SqlCommand("INSERT INTO [CostCenter] (clientFID, code, name, isProject, isGroup, isInactive, groupFID, parentFID) VALUES (" + clientID + ", 'K2', 'Werkstatt', 0, 0, 0, 0, " + k1 + ")", db).ExecuteNonQuery();
				int k2 = Convert.ToInt32(new SqlCommand("SELECT costcenterID FROM [CostCenter] WHERE code = 'K2' AND clientFID = " + clientID, db).ExecuteScalar());
				return new[] { k1, k2 };
			}
		}

		static TzQuery Delete(Connection c, int id)
		{
			var ds = new DataSet("DS");
			ds.Tables.Add("CostCenter").Columns.Add("costcenterID", typeof(int));
			ds.Tables["CostCenter"].Rows.Add(id);
			return c.Ask(TzCommand.DeleteCC, ds);
		}

		[Fact]
		public void TheTreeIsReadAndAnItemDeleted()
		{
			using (Connection c = fixture.Connect())
			{
				int[] ids = NewCostCenters(c, "Kostenstellen AG", "CC1");
				using (TzQuery answer = c.Ask(TzCommand.GetCCs, new DataSet("DS")))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal(new[] { "K1", "K2" }, answer.DS.Tables["CostCenter"].Rows.Cast<DataRow>().Select(r => ((string)r["code"]).Trim()));
				}

				using (TzQuery answer = Delete(c, ids[0]))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal(new[] { ids[0] }, answer.DS.Tables["CostCenterRemoved"].Rows.Cast<DataRow>().Select(r => (int)r["costcenterID"]));
					Assert.Equal(new[] { ids[1] }, answer.DS.Tables["CostCenter"].Rows.Cast<DataRow>().Select(r => (int)r["costcenterID"]));
				}
				using (var db = fixture.OpenDatabase())
					Assert.Equal(0, (int)new SqlCommand("SELECT parentFID FROM [CostCenter] WHERE costcenterID = " + ids[1], db).ExecuteScalar());
			}
		}

		[Fact]
		public void AnItemMovedBeforeItsPredecessor()
		{
			using (Connection c = fixture.Connect())
			{
				int[] ids = NewCostCenters(c, "Kostenstellen Verschoben AG", "CC3");
				var ds = new DataSet("DS");
				DataTable t = ds.Tables.Add("CostCenter");
				t.Columns.Add("costcenterID", typeof(int)); t.Columns.Add("groupFID", typeof(int)); t.Columns.Add("parentFID", typeof(int));
				t.Rows.Add(ids[1], 0, 0);
				using (TzQuery answer = c.Ask(TzCommand.MoveCC, ds))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal(new[] { ids[1], ids[0] }, answer.DS.Tables["CostCenter"].Rows.Cast<DataRow>().Select(r => (int)r["costcenterID"]));
				}
				using (var db = fixture.OpenDatabase())
					Assert.Equal(ids[1], Convert.ToInt32(new SqlCommand("SELECT parentFID FROM [CostCenter] WHERE costcenterID = " + ids[0], db).ExecuteScalar()));
			}
		}

		[Fact]
		public void ACostCenterWithPostingsStays()
		{
			using (Connection c = fixture.Connect())
			{
				int[] ids = NewCostCenters(c, "Kostenstellen Gebucht AG", "CC2");
				using (var db = fixture.OpenDatabase())
					new SqlCommand("INSERT INTO [Posting] (postingID, costCenterFID, amount, isDebit) VALUES (NEWID(), " + ids[0] + ", 10, 1)", db).ExecuteNonQuery();

				using (TzQuery answer = Delete(c, ids[0]))
					Assert.True(answer.Result != TzCommandError.OK, TzBooksTests.Describe(answer));
				using (var db = fixture.OpenDatabase())
					Assert.Equal(ids[0], Convert.ToInt32(new SqlCommand("SELECT parentFID FROM [CostCenter] WHERE costcenterID = " + ids[1], db).ExecuteScalar()));
			}
		}

		[Fact]
		public void ANewItemSavedFromTheFormIsAnsweredAsTheTreeReadsIt()
		{
			using (Connection c = fixture.Connect())
			{
				int[] ids = NewCostCenters(c, "Kostenstellen Formular AG", "CC4");
				// wie CCTreeView.OnTreeItemSaved: die Zeile des neuen Eintrags hinter K1, dazu die Umlagen des Formulars (keine)
				var row = new TzDataRow(TzTable.CostCenter);
				row[TzCostCenterFilter.code].Value = "K3";
				row[TzCostCenterFilter.name].Value = "Lager";
				row[TzCostCenterFilter.groupFID].Value = 0;
				row[TzCostCenterFilter.parentFID].Value = ids[0];
				var ds = new DataSet("DS");
				ds.Tables.Add(row.ExportToDataTable());
				ds.Tables.Add(new TzDataTable(TzTable.CostCenterMethods).Export());
				int k3;
				using (TzQuery answer = c.Ask(TzCommand.UpdateCC, ds))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					DataRow saved = answer.DS.Tables["CostCenter"].Rows[0];
					Assert.Equal("K3", ((string)saved["code"]).Trim());
					k3 = (int)saved["costcenterID"];
					Assert.Equal(new[] { "K1", "K2", "K3" }, answer.DS.Tables["CostCenters"].Rows.Cast<DataRow>().Select(r => ((string)r["code"]).Trim()));
					Assert.NotNull(answer.DS.Tables["CostCenterMethod"]);
				}
				using (var db = fixture.OpenDatabase())
					Assert.Equal(k3, Convert.ToInt32(new SqlCommand("SELECT parentFID FROM [CostCenter] WHERE costcenterID = " + ids[1], db).ExecuteScalar()));

				// das Formular einer Kostenstelle (CCTreeView.ShowProperties): sie zuerst, alle in CostCenters
				var get = new DataSet("DS");
				get.Tables.Add("CostCenter").Columns.Add("costCenterID", typeof(int));
				get.Tables["CostCenter"].Rows.Add(ids[1]);
				using (TzQuery answer = c.Ask(TzCommand.GetCC, get))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal(ids[1], (int)answer.DS.Tables["CostCenter"].Rows[0]["costcenterID"]);
					Assert.Equal(3, answer.DS.Tables["CostCenters"].Rows.Count);
				}

				// derselbe Code ein zweites Mal
				using (TzQuery answer = c.Ask(TzCommand.UpdateCC, ds))
					Assert.Equal(TzCommandError.COST_CENTER_CODE_DUPLICATION, answer.Result);
			}
		}

		// der Baum ohne Fenster und Menüs, wie CCTreeView.OnGetCostCenters ihn aus der Antwort aufbaut
		sealed class Tree : PelvaTor.CCTreeView
		{
			public Tree(TzDataTable costCenters)
			{
				((PelvaTor.CCTreeBuilder)typeof(PelvaTor.CCTreeView).GetField("builder", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this)).Build(costCenters, this);
			}
		}

		[Fact]
		public void ACostCenterMadeInactiveElsewhereTurnsRedWhenTheTreeTakesTheAnswerOfASave()
		{
			using (Connection c = fixture.Connect())
			{
				int[] ids = NewCostCenters(c, "Kostenstellen Inaktiv AG", "CC5");
				TzDataTable costCenters;
				using (TzQuery answer = c.Ask(TzCommand.GetCCs, new DataSet("DS")))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					costCenters = new TzDataTable(TzTable.CostCenter, answer.DS);
				}
				using (var tree = new Tree(costCenters))
				{
					Assert.NotEqual(System.Drawing.Color.Red, tree.FindTreeItem(ids[1]).Node.ForeColor);
					// ein anderer Benutzer setzt K2 inaktiv
					using (var db = fixture.OpenDatabase())
						new SqlCommand("UPDATE [CostCenter] SET isInactive = 1 WHERE costcenterID = " + ids[1], db).ExecuteNonQuery();

					// K1 gespeichert (CCTreeView.OnTreeItemSaved): die Antwort bringt K2 mit, der Baum übernimmt sie (UpdateTreeItem)
					var ds = new DataSet("DS");
					ds.Tables.Add(tree.FindTreeItem(ids[0]).Row.ExportToDataTable());
					ds.Tables.Add(new TzDataTable(TzTable.CostCenterMethods).Export());
					using (TzQuery saved = c.Ask(TzCommand.UpdateCC, ds))
					{
						Assert.True(saved.Result == TzCommandError.OK, TzBooksTests.Describe(saved));
						var k2 = new TzDataTable(TzTable.CostCenter, saved.DS).Rows.Cast<TzDataRow>().Single(r => r.ID == ids[1]);
						typeof(PelvaTor.CCTreeView).GetMethod("UpdateTreeItem", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { k2 });
					}
					Assert.True(tree.FindTreeItem(ids[1]).Row[TzCostCenterFilter.IsActiv].BooleanValue);
					Assert.Equal(System.Drawing.Color.Red, tree.FindTreeItem(ids[1]).Node.ForeColor);
				}
			}
		}
	}
}
