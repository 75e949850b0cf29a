using System;
using System.Data;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>Datenansichten des Servers (TzDBDataViewManager) und Stammdaten (OnMD*) über einen im Test gestarteten TzServer.</summary>
    [Collection(TzServerCollection.Name)]
    public class DataViewTests
    {
        readonly TzServerFixture fixture;

        public DataViewTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>Anmelden und den Mandanten des Servers wählen (wie 024 SetGlobalClientQuery); liefert seine GUID</summary>
        internal static Guid LoginWithClient(Connection c)
        {
            using (TzQuery answer = c.Login("TopUser", string.Empty))
                Assert.Equal(TzCommandError.OK, answer.Result);
            Guid clientGuid;
            using (TzQuery answer = c.Ask(TzCommand.C_READ_A_CLIENT_LIST))
                clientGuid = (Guid)answer.DS.Tables["Client"].Rows.Cast<DataRow>()
                    .First(r => ((string)r["name"]).Trim() == TzServerFixture.ClientName)["GUID"];
            var ds = new DataSet("DS");
            DataTable current = ds.Tables.Add("Current");
            current.Columns.Add("currClientGUID", typeof(Guid));
            current.Rows.Add(clientGuid);
            using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, ds))
                Assert.Equal(TzCommandError.OK, answer.Result);
            return clientGuid;
        }

        internal static DataSet In(DataTable table)
        {
            var ds = new DataSet("DS");
            ds.Tables.Add(table);
            return ds;
        }

        [Fact]
        public void FiscalYearListOfTheClientComesThroughItsDataView()
        {
            using (Connection c = fixture.Connect())
            {
                LoginWithClient(c);
                // wie 024 TzClientManager.LoadFiscalYears: Tabelle FiscalYear in der Antwort
                using (TzQuery answer = c.Ask(TzCommand.CMD_FISCALYEAR_LOAD))
                {
                    Assert.Equal(TzCommandError.OK, answer.Result);
                    DataRow fy = Assert.Single(answer.DS.Tables["FiscalYear"].Rows.Cast<DataRow>());
                    Assert.Equal(TzServerFixture.FiscalYearName, ((string)fy["name"]).Trim());
                    // die Ansicht der Geschäftsjahre schickt ihr Schema immer mit: die Beschreibung der Ansicht
                    Assert.Equal((int)TzDataViewEnum.FiscalYear, (int)answer.DS.Tables["DataView"].Rows[0]["dataViewEnumFID"]);
                }
            }
        }

        [Fact]
        public void ZipCodeIsSavedAndReadBackThroughItsDataView()
        {
            using (Connection c = fixture.Connect())
            {
                LoginWithClient(c);
                var zip = new TzDataRow(TzTable.ZipCode);
                zip[TzZipCodeFilter.zipcodeID].Value = -1;
                zip[TzZipCodeFilter.country].Value = "CH";
                zip[TzZipCodeFilter.zip].Value = "3011";
                zip[TzZipCodeFilter.city].Value = "Bern";
                int id;
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_ZIPCODE_SAVE, In(zip.ExportToDataTable())))
                {
                    Assert.Equal(TzCommandError.OK, answer.Result);
                    id = (int)answer.DS.Tables["ZipCode"].Rows[0]["zipcodeID"];
                    Assert.True(id > 0);
                }
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_ZIPCODES_GET))
                {
                    Assert.Equal(TzCommandError.OK, answer.Result);
                    DataRow row = Assert.Single(answer.DS.Tables["ZipCode"].Rows.Cast<DataRow>(), r => (int)r["zipcodeID"] == id);
                    Assert.Equal("3011", ((string)row["zip"]).Trim());
                    Assert.Equal("Bern", ((string)row["city"]).Trim());
                }
            }
        }

        [Fact]
        public void MasterDataRowWithoutItsFieldsIsRefused()
        {
            using (Connection c = fixture.Connect())
            {
                LoginWithClient(c);
                // nur die Postleitzahl, ohne Land und Ort: die Eingabeprüfung (TzDataManager.CheckInputValues) lehnt ab
                var table = new DataTable("ZipCode");
                table.Columns.Add("zip", typeof(string));
                table.Rows.Add("3012");
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_ZIPCODE_SAVE, In(table)))
                    Assert.Equal(TzCommandError.INVALID_INPUT_FIELDNAME, answer.Result);
            }
        }

        [Fact]
        public void CurrencyRatesWithoutTheirCurrencyAreRefused()
        {
            using (Connection c = fixture.Connect())
            {
                LoginWithClient(c);
                // ohne Tabelle CurrencyRate (die Währung, deren Kurse gemeint sind)
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_CURRENCY_RATE_GET))
                    Assert.Equal(TzCommandError.INVALID_INPUT_TABLENAME, answer.Result);
            }
        }

        [Fact]
        public void DataViewOfAnUnknownKindIsRefused()
        {
            using (Connection c = fixture.Connect())
            {
                LoginWithClient(c);
                var table = new DataTable("DataView");
                table.Columns.Add("dataViewEnumFID", typeof(int));
                table.Rows.Add(12345);
                using (TzQuery answer = c.Ask(TzCommand.CMD_DATAVIEW_GET, In(table)))
                    Assert.Equal(TzCommandError.UnknownError, answer.Result);
            }
        }
    }
}
