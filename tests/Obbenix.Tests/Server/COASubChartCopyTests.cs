using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Neuer Kontenplan als Kopie eines bestehenden (015 TzFormCOAWizard "Kopie von": CMD_COA_SAVE mit templateFID, 009
	/// TzNetClient.COASave CopyCOA): der neue bekommt Baum, Zählerdetails, Ansichten mit Zuständen und Zuordnungen, die
	/// Verweise auf die Kopien umgestellt; die Antwort trägt COA und COAView, wie TzCOATree.NewCOA sie liest.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class COASubChartCopyTests
	{
		readonly TzServerFixture fixture;
		public COASubChartCopyTests(TzServerFixture fixture) { this.fixture = fixture; }

		object Scalar(string sql)
		{
			using (var db = fixture.OpenDatabase())
				return new SqlCommand(sql, db).ExecuteScalar();
		}

		/// <summary>Die Zeile, die TzFormCOAWizard schickt (TzCOADataRow: coaID -1, Name, Vorlage)</summary>
		static DataSet WizardQuery(string name, int templateID)
		{
			var row = new TzCOADataRow();
			row.PKey.Value = -1;
			row[TzCOAFilter.NAME].Value = name;
			row[TzCOAFrnFilter.FRN_COA_ID].Value = templateID;
			var ds = new DataSet("DS");
			ds.Tables.Add(row.ExportToDataTable());
			return ds;
		}

		[Fact]
		public void ACopyGetsTheTreeViewsAndCountersOfItsTemplate()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int group, accountID, areaID;
				int template = COATreeItemDeleteTests.MasterChart(fixture, c, "Kopie AG", "KO1", out group, out accountID, out areaID);
				int counter, view;
				using (var db = fixture.OpenDatabase())
				{
					counter = COAMigrationTests.InsertNode(new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser"), template, areaID, 0, group, TzTreeItemType.Counter, "90");
					new SqlCommand($"INSERT INTO [CounterDetail] (counterFID, coaTreeViewFID, state) VALUES ({counter}, {group}, 1)", db).ExecuteNonQuery();
					view = Convert.ToInt32(new SqlCommand($"INSERT INTO [COAView] (coaFID, name) VALUES ({template}, 'Lang'); SELECT SCOPE_IDENTITY()", db).ExecuteScalar());
					new SqlCommand($"INSERT INTO [COATreeViewState] (coaTreeViewFID, coaViewFID, isExpanded) VALUES ({group}, {view}, 0)", db).ExecuteNonQuery();
				}

				int copy;
				using (TzQuery answer = c.Ask(TzCommand.USR_ADD_COA, WizardQuery("Kopie", template)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					copy = (int)answer.DS.Tables["COA"].Rows[0]["coaID"];
					DataRow[] views = answer.DS.Tables["COAView"].Rows.Cast<DataRow>().ToArray();
					Assert.Equal(Convert.ToInt32(Scalar($"SELECT COUNT(*) FROM [COAView] WHERE coaFID = {template}")), views.Length);
					Assert.Contains(views, v => ((string)v["name"]).Trim() == "Lang" && (int)v["coaFID"] != template);
				}
				Assert.NotEqual(template, copy);

				// die Kopie des Kontoknotens in der Kopie der Gruppe, mit demselben Konto
				int copiedGroup = Convert.ToInt32(Scalar($"SELECT coaTreeViewID FROM [COATreeView] WHERE coaFID = {copy} AND code = '10'"));
				Assert.NotEqual(group, copiedGroup);
				Assert.Equal(copiedGroup, Convert.ToInt32(Scalar($"SELECT groupID FROM [COATreeView] WHERE coaFID = {copy} AND code = '1000'")));
				Assert.Equal(accountID, Convert.ToInt32(Scalar($"SELECT accountFID FROM [COATreeView] WHERE coaFID = {copy} AND code = '1000'")));
				// der Zähler folgt in der Kopie der kopierten Gruppe 10 und zählt sie
				int copiedCounter = Convert.ToInt32(Scalar($"SELECT coaTreeViewID FROM [COATreeView] WHERE coaFID = {copy} AND code = '90'"));
				Assert.Equal(copiedGroup, Convert.ToInt32(Scalar($"SELECT parentID FROM [COATreeView] WHERE coaTreeViewID = {copiedCounter}")));
				Assert.Equal(copiedGroup, Convert.ToInt32(Scalar($"SELECT coaTreeViewFID FROM [CounterDetail] WHERE counterFID = {copiedCounter}")));
				// der Zustand der Gruppe in der kopierten Ansicht
				Assert.Equal(1, Convert.ToInt32(Scalar($"SELECT COUNT(*) FROM [COATreeViewState] s JOIN [COAView] v ON v.coaViewID = s.coaViewFID WHERE v.coaFID = {copy} AND s.coaTreeViewFID = {copiedGroup}")));
				// die Vorlage bleibt, wie sie war
				Assert.Equal(4, Convert.ToInt32(Scalar($"SELECT COUNT(*) FROM [COATreeView] WHERE coaFID = {template}")));

				// ein Kontenplan eines anderen Mandanten ist keine Vorlage
				using (TzQuery answer = c.Ask(TzCommand.USR_ADD_COA, WizardQuery("Fremd", 987654)))
					Assert.Equal(TzCommandError.COA_DOES_NOT_EXIST, answer.Result);
			}
		}
	}
}
