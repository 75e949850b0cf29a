using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Obbenix.Tests.SqlServer;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>Export einer Datenansicht (CMD_DATAVIEW_EXPORT, TzDBDataViewManager.Export) wie 015 TzDataViewManager.Export.</summary>
	[Collection(TzServerCollection.Name)]
	public class DataViewExportTests
	{
		readonly TzServerFixture fixture;

		public DataViewExportTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static DataSet ExportQuery(bool withSettings)
		{
			var table = new DataTable("DataView");
			table.Columns.Add("dataViewEnumFID", typeof(int));
			table.Rows.Add((int)TzDataViewEnum.Currency);
			DataSet ds = DataViewTests.In(table);
			if (withSettings)
			{
				DataTable s = ds.Tables.Add("ImportSettings");
				s.Columns.Add("GUID", typeof(Guid));
				s.Columns.Add("action", typeof(int));
				s.Columns.Add("ignoreFilter", typeof(string));
				s.Columns.Add("checkExportedDS", typeof(bool));
				s.Columns.Add("docHandlingKind", typeof(int));
				// Export in eine Datei: kein Zielmandant
				s.Rows.Add(Guid.Empty, (int)TzImporterActionEnum.Import, TzFilter.EmptyFilter.String, true, (int)TzDocHandlingKind.TakeToDeal);
			}
			return ds;
		}

		[Fact]
		public void CurrencyListIsExportedForTheFile()
		{
			using (Connection c = fixture.Connect())
			{
				DataViewTests.LoginWithClient(c);
				// eine Währung des Mandanten direkt in der Datenbank (wie MasterDataTests)
				using (SqlConnection db = fixture.OpenDatabase())
					SqlStandInFixture.Exec(db, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) SELECT [clientID], 'XEX', 'Export', 1, 1 FROM [Client] WHERE [name] = '{TzServerFixture.ClientName}'");
				using (TzQuery answer = c.Ask(TzCommand.CMD_DATAVIEW_EXPORT, ExportQuery(true)))
				{
					Assert.Equal(TzCommandError.OK, answer.Result);
					Assert.Contains(answer.DS.Tables["Currency"].Rows.Cast<DataRow>(), r => ((string)r["isoCode"]).Trim() == "XEX");
				}
			}
		}

		[Fact]
		public void ExportWithoutImportSettingsIsRefused()
		{
			using (Connection c = fixture.Connect())
			{
				DataViewTests.LoginWithClient(c);
				using (TzQuery answer = c.Ask(TzCommand.CMD_DATAVIEW_EXPORT, ExportQuery(false)))
					Assert.Equal(TzCommandError.INVALID_INPUT_TABLENAME, answer.Result);
			}
		}
	}
}
