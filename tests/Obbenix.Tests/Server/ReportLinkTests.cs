using System;
using System.Data;
using System.Data.SqlClient;
using IxtaVik;
using Obbenix.Tests.SqlServer;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Der Berichtsknopf der Schnellstartleiste (015 TzReportLink.Go) fragt Typ und isShowProperties des Berichts
	/// (ReportInfoLast = CMD_REPORT_ATTRIBUTES_GET, 009 TzReportsManager.GetReportAttributes), beim Filter dessen Wert.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class ReportLinkTests
	{
		readonly TzServerFixture fixture;

		public ReportLinkTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		// wie TzReportLink.Go
		static DataSet Request(Guid reportID, int reportFilterID)
		{
			var ds = new DataSet("DS");
			DataTable rp = ds.Tables.Add("Report");
			rp.Columns.Add("reportID", typeof(Guid));
			rp.Columns.Add("reportFilterID", typeof(int));
			rp.Rows.Add(reportID, reportFilterID);
			return ds;
		}

		[Fact]
		public void ReportLinkGetsTypeAndShowPropertiesOfReportAndFilter()
		{
			Guid report = Guid.NewGuid();
			int filterID;
			using (var db = fixture.OpenDatabase())
			{
				SqlStandInFixture.Exec(db, "INSERT INTO [Report] ([reportID], [clientFID], [fiscalYearFID], [reportType]) VALUES (@r, -1, -1, @t)", null,
					new SqlParameter("@r", report), new SqlParameter("@t", (int)TzReportType.GL_BALANCE_SHEET));
				SqlStandInFixture.Exec(db, "INSERT INTO [ReportBody] ([reportFID], [repLanguageFID], [name], [isWithoutFrames], [isShowProperties]) " +
					"SELECT @r, [repLanguageID], N'Bilanz Link', 0, 0 FROM [RepLanguage] UNION ALL SELECT @r, -1, N'Bilanz Link', 0, 0", null, new SqlParameter("@r", report));
				filterID = Convert.ToInt32(SqlStandInFixture.Exec(db, "INSERT INTO [ReportFilter] ([reportFID], [clientFID], [name], [isDefault], [isShowProperties]) " +
					"VALUES (@r, -1, N'Mit Filter', 0, 1); SELECT SCOPE_IDENTITY()", null, new SqlParameter("@r", report)));
			}

			using (Connection c = fixture.Connect())
			{
				DataViewTests.LoginWithClient(c);
				using (TzQuery answer = c.Ask(TzCommand.ReportInfoLast, Request(report, -1)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					DataRow row = answer.DS.Tables["Report"].Rows[0];
					Assert.Equal((int)TzReportType.GL_BALANCE_SHEET, (int)row["reportType"]);
					Assert.False((bool)row["isShowProperties"]);
				}
				using (TzQuery answer = c.Ask(TzCommand.ReportInfoLast, Request(report, filterID)))
					Assert.True((bool)answer.DS.Tables["Report"].Rows[0]["isShowProperties"]);
				using (TzQuery answer = c.Ask(TzCommand.ReportInfoLast, Request(Guid.NewGuid(), -1)))
					Assert.Equal(TzCommandError.ReportNotFound, answer.Result);
			}
		}
	}
}
