using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Projekte lesen und löschen (CMD_PROJECT_GET/_DELETE, 009 CTZNetClient.CostCenter), wie sie die Seite Projekte
	/// (015 TzCOANavPane.GetProjects, TzDataViewManager.RemoveRows) schickt.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class ProjectCommandTests
	{
		readonly TzServerFixture fixture;

		public ProjectCommandTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void AProjectIsListedAndDeleted()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int areaID, clientID, projectID;
				new COAMigrationTests(fixture).NewChart(c, "Projekt AG", "PR1", out areaID, out clientID);
				using (var db = fixture.OpenDatabase())
				{
					new SqlCommand("INSERT INTO [CostCenter] (clientFID, code, name, isProject, isGroup, isInactive) VALUES (" + clientID + ", 'P1', 'Umbau', 1, 0, 0)", db).ExecuteNonQuery();
					new SqlCommand("INSERT INTO [CostCenter] (clientFID, code, name, isProject, isGroup, isInactive) VALUES (" + clientID + ", 'K1', 'Verwaltung', 0, 0, 0)", db).ExecuteNonQuery();
					projectID = Convert.ToInt32(new SqlCommand("SELECT costcenterID FROM [CostCenter] WHERE code = 'P1' AND clientFID = " + clientID, db).ExecuteScalar());
				}

				using (TzQuery answer = c.Ask(TzCommand.CMD_PROJECT_GET, new DataSet("DS")))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal(new[] { "P1" }, answer.DS.Tables["CostCenter"].Rows.Cast<DataRow>().Select(r => ((string)r["code"]).Trim()));
				}

				var ds = new DataSet("DS");
				ds.Tables.Add("CostCenter").Columns.Add("costcenterID", typeof(int));
				ds.Tables["CostCenter"].Rows.Add(projectID);
				using (TzQuery answer = c.Ask(TzCommand.CMD_PROJECT_DELETE, ds))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (var db = fixture.OpenDatabase())
					Assert.Equal(0, Convert.ToInt32(new SqlCommand("SELECT COUNT(*) FROM [CostCenter] WHERE costcenterID = " + projectID, db).ExecuteScalar()));
			}
		}

		[Fact]
		public void AProjectWithPostingsStays()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int areaID, clientID, projectID;
				new COAMigrationTests(fixture).NewChart(c, "Projekt Gebucht AG", "PR2", out areaID, out clientID);
				using (var db = fixture.OpenDatabase())
				{
					new SqlCommand("INSERT INTO [CostCenter] (clientFID, code, name, isProject, isGroup, isInactive) VALUES (" + clientID + ", 'P2', 'Anbau', 1, 0, 0)", db).ExecuteNonQuery();
					projectID = Convert.ToInt32(new SqlCommand("SELECT costcenterID FROM [CostCenter] WHERE code = 'P2' AND clientFID = " + clientID, db).ExecuteScalar());
					new SqlCommand("INSERT INTO [Posting] (postingID, costCenterFID, amount, isDebit) VALUES (NEWID(), " + projectID + ", 10, 1)", db).ExecuteNonQuery();
				}

				var ds = new DataSet("DS");
				ds.Tables.Add("CostCenter").Columns.Add("costcenterID", typeof(int));
				ds.Tables["CostCenter"].Rows.Add(projectID);
				using (TzQuery answer = c.Ask(TzCommand.CMD_PROJECT_DELETE, ds))
					Assert.True(answer.Result != TzCommandError.OK, TzBooksTests.Describe(answer));
				using (var db = fixture.OpenDatabase())
					Assert.Equal(1, Convert.ToInt32(new SqlCommand("SELECT COUNT(*) FROM [CostCenter] WHERE costcenterID = " + projectID, db).ExecuteScalar()));
			}
		}
	}
}
