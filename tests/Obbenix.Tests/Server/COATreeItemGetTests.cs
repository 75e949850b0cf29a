using System;
using System.Data;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Ein Eintrag des Kontenplan-Baums beim Server (CMD_COA_TREEITEM_GET, 009 CoaTreeViewManager.ItemGet), wie ihn die
	/// Eigenschaften und die Vorschau von 015 TzCOATreeView abfragen: Konto mit Salden des Jahres, Gruppe mit der Summe
	/// ihrer Konten.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class COATreeItemGetTests
	{
		readonly TzServerFixture fixture;

		public COATreeItemGetTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static DataSet ItemQuery(int coaTreeViewID)
		{
			var ds = new DataSet("DS");
			DataTable table = ds.Tables.Add("COATreeView");
			table.Columns.Add("coaTreeViewID", typeof(int));
			table.Columns.Add("withElements", typeof(bool));
			table.Rows.Add(coaTreeViewID, true);
			return ds;
		}

		/// <summary>Der Knoten des Kontos kommt in die Gruppe und verweist auf sein Konto; zurück seine ID.</summary>
		static int IntoGroup(TzServerFixture fixture, int accountID, int groupID)
		{
			using (var db = fixture.OpenDatabase())
			using (var cmd = db.CreateCommand())
			{
				cmd.CommandText = "SELECT [coaTreeViewFID] FROM [Account] WHERE [accountID] = " + accountID;
				int nodeID = Convert.ToInt32(cmd.ExecuteScalar());
				cmd.CommandText = "UPDATE [COATreeView] SET [groupID] = " + groupID + ", [accountFID] = " + accountID + " WHERE [coaTreeViewID] = " + nodeID;
				cmd.ExecuteNonQuery();
				return nodeID;
			}
		}

		[Fact]
		public void AnAccountShowsItsPostingsAndAGroupTheSumOfItsAccounts()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int clientID;
				Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Eigenschaften AG", "EG1", new DateTime(2026, 1, 1)), out clientID);
				using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

				// Gruppe "Flüssige Mittel" mit Kasse und Bank
				int groupID, cashID, bankID;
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
					cashID = TzBooksTests.InsertAccount(info, coaID, "1000", "Kasse", TzAccountTypeEnum.Assets, 0m);
					bankID = TzBooksTests.InsertAccount(info, coaID, "1020", "Bank", TzAccountTypeEnum.Assets, 0m);
				}
				IntoGroup(fixture, cashID, groupID);
				int bankNodeID = IntoGroup(fixture, bankID, groupID);

				// 300 von der Kasse auf die Bank
				using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, TzBooksTests.TransactionQuery(new DateTime(2026, 2, 3),
					(bankID, 300m, true), (cashID, 300m, false))))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEITEM_GET, ItemQuery(bankNodeID)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal(bankID, (int)answer.DS.Tables["Account"].Rows[0]["accountID"]);
					// die Vorschau zeigt die Kontoart mit ihrem Namen
					Assert.Contains(answer.DS.Tables["AccountType"].Rows.Cast<DataRow>(), r => (int)r["accTypeID"] == (int)TzAccountTypeEnum.Assets
						&& (string)r["locName"] == TzLocalization.GetEnumText(TzAccountTypeEnum.Assets, true));
					DataRow balance = answer.DS.Tables["Balance"].Rows[0];
					Assert.Equal(300m, Convert.ToDecimal(balance["balance"]));
					Assert.Equal(300m, Convert.ToDecimal(balance["amountDebit"]));
					Assert.Equal(1, Convert.ToInt32(balance["numDebit"]));
					// ein bebuchtes Konto ist nicht mehr frei zu ändern
					TzCOATreeViewSettingsConfig settings = new TzCOATreeViewSettingsConfig();
					TzConfigManager.Deserialize(settings, answer.DS.Tables["Settings"]);
					Assert.False(settings.isModifiable);
				}

				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEITEM_GET, ItemQuery(groupID)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Null(answer.DS.Tables["Account"]);
					DataRow balance = answer.DS.Tables["Balance"].Rows[0];
					Assert.Equal(0m, Convert.ToDecimal(balance["balance"]));
					Assert.Equal(300m, Convert.ToDecimal(balance["amountDebit"]));
					Assert.Equal(300m, Convert.ToDecimal(balance["amountCredit"]));
					Assert.Equal(2, answer.DS.Tables["COATreeView2"].Rows.Count);
				}

				// ein Knoten, den es nicht gibt
				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEITEM_GET, ItemQuery(int.MaxValue)))
					Assert.NotEqual(TzCommandError.OK, answer.Result);
			}
		}

		[Fact]
		public void AnAccountsInfoPrefillsACopyOrMirror()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int clientID;
				Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Spiegel AG", "SP1", new DateTime(2026, 1, 1)), out clientID);
				using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				int cashID;
				using (var db = fixture.OpenDatabase())
				{
					var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
					cashID = TzBooksTests.InsertAccount(info, TzBooksTests.InsertChart(info, clientID), "1000", "Kasse", TzAccountTypeEnum.Assets, 0m);
				}

				// wie 024 TzBaseClientManager.Query_COAAccountInfoGet
				Func<int, DataSet> query = accountID =>
				{
					var ds = new DataSet("DS");
					ds.Tables.Add("AccountInfo").Columns.Add("accountID", typeof(int));
					ds.Tables[0].Rows.Add(accountID);
					return ds;
				};
				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_ACCOUNTINFO_GET, query(cashID)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal(cashID, (int)answer.DS.Tables["Account"].Rows[0]["accountID"]);
					Assert.Equal("Kasse", ((string)answer.DS.Tables["COATreeView"].Rows[0]["name"]).Trim());
				}
				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_ACCOUNTINFO_GET, query(int.MaxValue)))
					Assert.Equal(TzCommandError.RecordNotFound, answer.Result);
			}
		}
	}
}
