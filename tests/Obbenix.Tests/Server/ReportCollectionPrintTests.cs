using System;
using System.Data;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>Die Berichte einer Berichtssammlung mit ihren Daten zum Druck (015 TzReportTotalControl.PrintCore, GetReportDataSet).</summary>
	[Collection(TzServerCollection.Name)]
	public class ReportCollectionPrintTests
	{
		readonly TzServerFixture fixture;

		public ReportCollectionPrintTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		// wie TzReportTotalControl.PrintCore für einen Bericht der Sammlung: Bericht und gespeicherter Filter
		static DataSet Request(Guid reportID)
		{
			var ds = new DataSet("DS");
			DataTable rp = ds.Tables.Add("Report");
			rp.Columns.Add("reportID", typeof(Guid));
			rp.Columns.Add("reportFilterID", typeof(int));
			rp.Rows.Add(reportID, -1);
			return ds;
		}

		[Fact]
		public void UnknownReportOfACollectionIsNotFound()
		{
			using (Connection c = fixture.Connect())
			{
				DataViewTests.LoginWithClient(c);
				// der Befehl der Sammlung erreicht den Berichtsmanager (vorher UNKNOWN_COMMAND)
				using (TzQuery answer = c.Ask(TzCommand.GetReportDataSet, Request(Guid.NewGuid())))
					Assert.Equal(TzCommandError.ReportNotFound, answer.Result);
			}
		}
	}
}
