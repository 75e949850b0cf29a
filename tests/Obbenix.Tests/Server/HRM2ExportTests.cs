using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DradeRia.Types.DTO;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// HRM2-Export des Kontenplans (015 TzClient.ExportHRM2: CMD_COA_EXPORT_HRM2_PREPARE, dann CMD_COA_EXPORT_HRM2 mit dem
	/// gewählten ExportHRM2Dto; 009 PellaRexService/Platform/TzNetClient.cs): die Vorschläge nennen je Kontenplan und
	/// Kontobereich einen Bereich, die Datei (Anhang "hrm2", Schema HRM2_XML_SCHEMA) führt Bereiche, Gruppen und Konten mit Saldo.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class HRM2ExportTests
	{
		readonly TzServerFixture fixture;
		public HRM2ExportTests(TzServerFixture fixture) { this.fixture = fixture; }

		static int Node(Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo info, SqlConnection db, int coa, int area, int group, TzTreeItemType type, string code, string name, TzAccountTypeEnum accountType = TzAccountTypeEnum.None)
		{
			int node = COAMigrationTests.InsertNode(info, coa, area, group, 0, type, code);
			new SqlCommand($"UPDATE [COATreeView] SET name = '{name}' WHERE coaTreeViewID = {node}", db).ExecuteNonQuery();
			if (type != TzTreeItemType.Account)
				return node;
			int account = Convert.ToInt32(new SqlCommand($"INSERT INTO [Account] (coaTreeViewFID, accTypeFID, startingBalance, startingBalanceFC, isInactiv) VALUES ({node}, {(int)accountType}, 0, 0, 0); SELECT SCOPE_IDENTITY()", db).ExecuteScalar());
			new SqlCommand($"UPDATE [COATreeView] SET accountFID = {account} WHERE coaTreeViewID = {node}", db).ExecuteNonQuery();
			return account;
		}

		[Fact]
		public void TheFileHoldsAreasGroupsAndAccountsWithTheirBalances()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int clientID, cash, revenue;
				Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Gemeinde AG", "HRM", new DateTime(2026, 1, 1)), out clientID);
				using (var db = fixture.OpenDatabase())
				{
					var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
					int master = TzBooksTests.InsertChart(info, clientID);
					new SqlCommand("UPDATE [COA] SET isMaster = 1 WHERE coaID = " + master, db).ExecuteNonQuery();
					new SqlCommand("UPDATE [COA] SET isMaster = 0, name = 'AG' WHERE coaID = " + TzBooksTests.InsertChart(info, clientID), db).ExecuteNonQuery();
					int[] areas = new[] { ("Bilanz", 1), ("Erfolgsrechnung", 0), ("Investitionsrechnung", 0) }.Select(a =>
						Convert.ToInt32(new SqlCommand($"INSERT INTO [AccountArea] (clientFID, name, balanceOrNominal) VALUES ({clientID}, '{a.Item1}', {a.Item2}); SELECT SCOPE_IDENTITY()", db).ExecuteScalar())).ToArray();
					int assets = Node(info, db, master, areas[0], 0, TzTreeItemType.AccountGroup, "1", "Aktiven");
					cash = Node(info, db, master, areas[0], assets, TzTreeItemType.Account, "1000", "Kasse", TzAccountTypeEnum.Assets);
					int income = Node(info, db, master, areas[1], 0, TzTreeItemType.AccountGroup, "4", "Ertrag");
					revenue = Node(info, db, master, areas[1], income, TzTreeItemType.Account, "4000", "Steuern", TzAccountTypeEnum.Revenue);
				}
				using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, TzBooksTests.TransactionQuery(new DateTime(2026, 5, 1), (cash, 500m, true), (revenue, 500m, false))))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

				ExportHRM2Dto dto;
				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_EXPORT_HRM2_PREPARE))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					dto = answer.DS.GetObject<ExportHRM2Dto>();
				}
				// zwei Kontenpläne mal drei Bereiche; die Vorschläge: Bilanz, ER, IR des Hauptkontenplans, AG ER und AG IR des andern
				Assert.Equal(6, dto.Areas.Length);
				Assert.True(dto.Settings.IsValid());
				Assert.Equal("Kontenplan / Bilanz", dto.Areas.Single(a => a.ID == dto.Settings.BilanzAreaID).Name);
				Assert.True(dto.Areas.Single(a => a.ID == dto.Settings.AGERAreaID).IsMaster == false);

				var ds = new DataSet("DS");
				ds.AddObject(dto);
				using (TzQuery answer = c.Ask(TzCommand.CMD_COA_EXPORT_HRM2, ds))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					var file = new DataSet();
					file.ReadXml(answer.Attachments["hrm2"].filePath);
					DataRow[] rows = file.Tables["tblStrukturHK"].Rows.Cast<DataRow>().ToArray();
					DataRow cashRow = rows.Single(r => (string)r["KontoNr"] == "1000");
					Assert.Equal("Konto", cashRow["Typ"]);
					Assert.Equal("Bilanz", cashRow["Bereich"]);
					Assert.Equal(500m, Convert.ToDecimal(cashRow["SaldoA"]));
					Assert.Equal(3, Convert.ToInt32(cashRow["Stufe"]));
					Assert.Equal(500m, Convert.ToDecimal(rows.Single(r => (string)r["KontoNr"] == "4000")["SaldoE"]));
					// die Gruppe summiert ihr Konto, der Bereich (Stufe 1) seine Gruppen
					Assert.Equal(500m, Convert.ToDecimal(rows.Single(r => (string)r["KontoNr"] == "1")["SaldoA"]));
					Assert.Equal(500m, Convert.ToDecimal(rows.Single(r => Convert.ToInt32(r["Stufe"]) == 1 && (string)r["Bezeichnung"] == "Erfolgsrechnung")["SaldoE"]));
					// der Bereich steht vor seinen Gruppen; ein Ertragskonto trägt sein Budget (hier keins), nicht seinen Umsatz
					Assert.True(Array.FindIndex(rows, r => Convert.ToInt32(r["Stufe"]) == 1 && (string)r["Bezeichnung"] == "Erfolgsrechnung") < Array.FindIndex(rows, r => (string)r["KontoNr"] == "4"));
					Assert.Equal(0m, Convert.ToDecimal(rows.Single(r => (string)r["KontoNr"] == "4000")["BudgetA"]));
				}
			}
		}
	}
}
