using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Obbenix.Tests.SqlServer;
using Xunit;
using static Obbenix.Tests.Server.DataViewTests;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Stammdaten über einen im Test gestarteten TzServer: Devisenkurse (OnMDCurrencyRate mit TzCurrencyRateManager) und
    /// MWST-Codes (OnMDVat mit TzVATManager/TzVATRateManager), mit den Befehlen, die 015 und die Client-APIs schicken.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class MasterDataTests
    {
        readonly TzServerFixture fixture;

        public MasterDataTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>Eine Währung des Mandanten direkt in der Datenbank (einen Befehl zum Anlegen einer Währung hat der Server nicht)</summary>
        int AddCurrency(string isoCode)
        {
            using (SqlConnection db = fixture.OpenDatabase())
            {
                int client = Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT [clientID] FROM [Client] WHERE [name] = '{TzServerFixture.ClientName}'"));
                return Convert.ToInt32(SqlStandInFixture.Exec(db, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({client}, '{isoCode}', '{isoCode}', 1, 1); SELECT SCOPE_IDENTITY()"));
            }
        }

        /// <summary>Ein neuer Kurs, wie 015 TzMasterDataNavPane ihn mit SetCurrencyRate schickt</summary>
        static DataTable RateRow(int currencyID, DateTime date, decimal rate)
        {
            var row = new TzDataRow(TzTable.CurrencyRate);
            row[TzCurrencyRateFilter.currencyRateID].Value = -1;
            row[TzCurrencyRateFilter.currencyFID].Value = currencyID;
            row[TzCurrencyRateFilter.dateFrom].Value = date;
            row[TzCurrencyRateFilter.rate].Value = rate;
            row[TzCurrencyRateFilter.userFID].Value = -1;
            row[TzCurrencyRateFilter.modifyDate].Value = DateTime.Now;
            return row.ExportToDataTable();
        }

        /// <summary>Ein neuer MWST-Code mit seinem Satz, wie 015 TZVATDVManager ihn mit NewVAT schickt</summary>
        internal static DataTable VatRow(int vatID, string code, decimal rate)
        {
            var table = new DataTable("VAT");
            table.Columns.Add("vatID", typeof(int));
            table.Columns.Add("vatPeriodFID", typeof(int));
            table.Columns.Add("code", typeof(string));
            table.Columns.Add("description", typeof(string));
            table.Columns.Add("accountFID", typeof(int));
            table.Columns.Add("isInclusive", typeof(bool));
            table.Columns.Add("isInputTax", typeof(bool));
            table.Columns.Add("rate", typeof(decimal));
            table.Columns.Add("quote", typeof(decimal));
            table.Rows.Add(vatID, -1, code, "Normalsatz " + code, -1, false, false, rate, 100m);
            return table;
        }

        [Fact]
        public void CurrencyRateIsSavedAndReadBack()
        {
            int nok = AddCurrency("NOK");
            using (Connection c = fixture.Connect())
            {
                LoginWithClient(c);
                int id;
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_CURRENCY_RATE_SAVE, In(RateRow(nok, new DateTime(2026, 3, 2), 1.1234m))))
                {
                    Assert.Equal(TzCommandError.OK, answer.Result);
                    DataRow saved = Assert.Single(answer.DS.Tables["CurrencyRate"].Rows.Cast<DataRow>());
                    id = (int)saved["currencyRateID"];
                    Assert.True(id > 0);
                    Assert.Equal(nok, (int)saved["currencyFID"]);
                }
                // die Kurse der Währung im Geschäftsjahr (015 CountryType mit D_RECORD_GET_CURRENCY_RATE)
                var ask = new DataTable("CurrencyRate");
                ask.Columns.Add("currencyFID", typeof(int));
                ask.Rows.Add(nok);
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_CURRENCY_RATE_GET, In(ask)))
                {
                    Assert.Equal(TzCommandError.OK, answer.Result);
                    DataRow row = Assert.Single(answer.DS.Tables["CurrencyRate"].Rows.Cast<DataRow>());
                    Assert.Equal(id, (int)row["currencyRateID"]);
                    Assert.Equal(1.1234m, Convert.ToDecimal(row["rate"]));
                    Assert.Equal(new DateTime(2026, 3, 2), Convert.ToDateTime(row["dateFrom"]).Date);
                }
                // wie 020/024/025 TzClientManager.LoadCurrencies: die Währungen mit ihren Tageskursen
                var settings = new DataTable("Settings");
                settings.Columns.Add("withDailyRates", typeof(bool));
                settings.Rows.Add(true);
                using (TzQuery answer = c.Ask(TzCommand.CMD_CURRENCY_GET, In(settings)))
                {
                    Assert.Equal(TzCommandError.OK, answer.Result);
                    Assert.Single(answer.DS.Tables["Currency"].Rows.Cast<DataRow>(), r => (int)r["currencyID"] == nok && ((string)r["isoCode"]).Trim() == "NOK");
                    DataRow rate = Assert.Single(answer.DS.Tables["CurrencyRate"].Select("currencyFID = " + nok));
                    Assert.Equal(1.1234m, Convert.ToDecimal(rate["rate"]));
                }
            }
        }

        [Fact]
        public void CurrencyRateOfAnUnknownCurrencyIsRefused()
        {
            using (Connection c = fixture.Connect())
            {
                LoginWithClient(c);
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_CURRENCY_RATE_SAVE, In(RateRow(987654, new DateTime(2026, 3, 2), 1m))))
                {
                    // TzCurrencyRateManager findet die Währung nicht (ecCurrencyRateCouldNotFindReferencedCurrencyFID im
                    // Fehlerprotokoll), der Import bricht ab
                    Assert.Equal(TzCommandError.JS_ImportCanceled, answer.Result);
                    Assert.False(answer.DS.Tables.Contains("CurrencyRate"));
                }
            }
            using (SqlConnection db = fixture.OpenDatabase())
                Assert.Equal(0, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT COUNT(*) FROM [CurrencyRate] WHERE [currencyFID] = 987654")));
        }

        [Fact]
        public void VatCodeIsSavedAndReadBack()
        {
            using (Connection c = fixture.Connect())
            {
                LoginWithClient(c);
                int id;
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_VATCODE_SAVE, In(VatRow(-1, "N81", 8.1m))))
                {
                    Assert.Equal(TzCommandError.OK, answer.Result);
                    DataRow saved = Assert.Single(answer.DS.Tables["VAT"].Rows.Cast<DataRow>());
                    id = (int)saved["vatID"];
                    Assert.Equal(8.1m, Convert.ToDecimal(saved["rate"]));
                }
                // wie 024 TzClientManager.LoadVATCodes (VATLoadAll): die Codes der MWST-Periode der Sitzung
                using (TzQuery answer = c.Ask(TzCommand.VATLoadAll))
                {
                    Assert.Equal(TzCommandError.OK, answer.Result);
                    DataRow row = Assert.Single(answer.DS.Tables["VAT"].Rows.Cast<DataRow>(), r => (int)r["vatID"] == id);
                    Assert.Equal("N81", ((string)row["code"]).Trim());
                    Assert.Equal(8.1m, Convert.ToDecimal(row["rate"]));
                }
            }
        }

        [Fact]
        public void VatCodeWithoutARateOfThePeriodIsRefused()
        {
            using (Connection c = fixture.Connect())
            {
                LoginWithClient(c);
                // ein bestehender Code (ID) ohne Satz in der Periode der Sitzung: nichts zu ändern
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_VATCODE_SAVE, In(VatRow(876543, "X1", 1m))))
                    Assert.Equal(TzCommandError.RM_VATPeriodRulenotOrMultipleExist, answer.Result);
            }
        }
        [Fact]
        public void VatCodeWithoutAccountIsRefusedWhenTheClientRequiresOne()
        {
            using (SqlConnection db = fixture.OpenDatabase())
                SqlStandInFixture.Exec(db, $"UPDATE [Client] SET [vatRequired] = 1 WHERE [name] = '{TzServerFixture.ClientName}'");
            try
            {
                using (Connection c = fixture.Connect())
                {
                    LoginWithClient(c);
                    // TzVATRateManager: der Mandant verlangt zu jedem Satz ein Konto (E2204FileInvalidValue), der Import bricht ab
                    using (TzQuery answer = c.Ask(TzCommand.CMD_MD_VATCODE_SAVE, In(VatRow(-1, "OHNEKTO", 2.6m))))
                        Assert.Equal(TzCommandError.JS_ImportCanceled, answer.Result);
                }
                using (SqlConnection db = fixture.OpenDatabase())
                    Assert.Equal(0, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT COUNT(*) FROM [VAT] WHERE [code] = 'OHNEKTO'")));
            }
            finally
            {
                using (SqlConnection db = fixture.OpenDatabase())
                    SqlStandInFixture.Exec(db, $"UPDATE [Client] SET [vatRequired] = 0 WHERE [name] = '{TzServerFixture.ClientName}'");
            }
        }

        [Fact]
        public void VatCodeWhoseCodeExistsIsRefused()
        {
            using (Connection c = fixture.Connect())
            {
                LoginWithClient(c);
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_VATCODE_SAVE, In(VatRow(-1, "DUP", 2.6m))))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                // ein zweiter neuer Code gleichen Namens im Mandanten: der Import findet die Übereinstimmung (Code und Mandant)
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_VATCODE_SAVE, In(VatRow(-1, "DUP", 3.8m))))
                    Assert.Equal(TzCommandError.ERROR_SL_CoincedenceDataTable, answer.Result);
            }
        }

        /// <summary>Eine Währung, wie 015 CountryType (TzCurrencyDVManager.NewRow) sie mit D_RECORD_SAVE_CURRENCY schickt</summary>
        static DataTable CurrencyRow(int currencyID, string isoCode)
        {
            var row = new TzDataRow(TzTable.Currency);
            row[TzCurrencyFilter.currencyID].Value = currencyID;
            row[TzCurrencyFilter.isoCode].Value = isoCode;
            row[TzCurrencyFilter.symbol].Value = isoCode;
            row[TzCurrencyFilter.name].Value = "Test " + isoCode;
            row[TzCurrencyFilter.rate].Value = 1.25m;
            row[TzCurrencyFilter.unit].Value = 1m;
            return row.ExportToDataTable();
        }

        [Fact]
        public void CurrencyIsSavedAndDeleted()
        {
            using (Connection c = fixture.Connect())
            {
                LoginWithClient(c);
                int id;
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_CURRENCY_SAVE, In(CurrencyRow(-1, "SEK"))))
                {
                    Assert.Equal(TzCommandError.OK, answer.Result);
                    DataRow saved = Assert.Single(answer.DS.Tables["Currency"].Rows.Cast<DataRow>());
                    id = (int)saved["currencyID"];
                    Assert.Equal("SEK", ((string)saved["isoCode"]).Trim());
                }
                var remove = new DataTable("Currency");
                remove.Columns.Add("currencyID", typeof(int));
                remove.Rows.Add(id);
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_CURRENCY_DELETE, In(remove)))
                    Assert.Equal(TzCommandError.OK, answer.Result);
            }
            using (SqlConnection db = fixture.OpenDatabase())
                Assert.Equal(0, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT COUNT(*) FROM [Currency] WHERE [isoCode] = 'SEK'")));
        }

        /// <summary>"Als Standard setzen", wie 015 CountryType.DefaultRow es mit D_SERVER_SET_DEFAULT schickt</summary>
        static DataTable DefaultRow(int defEnum, int defTable, int defValue)
        {
            var table = new DataTable("IsDefault");
            table.Columns.Add("defEnum", typeof(int));
            table.Columns.Add("defTable", typeof(int));
            table.Columns.Add("defValue", typeof(int));
            table.Rows.Add(defEnum, defTable, defValue);
            return table;
        }

        [Fact]
        public void DefaultCurrencyIsSet()
        {
            int dkk = AddCurrency("DKK");
            string ofClient = $"FROM [IsDefault] JOIN [Client] ON [clientID] = [clientFID] WHERE [name] = '{TzServerFixture.ClientName}'";
            object before;
            using (SqlConnection db = fixture.OpenDatabase())
                before = SqlStandInFixture.Exec(db, "SELECT [defCurrencyFID] " + ofClient);
            using (Connection c = fixture.Connect())
            {
                LoginWithClient(c);
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_DEFAULT_SAVE, In(DefaultRow((int)TzCurrencyFrnFilter.d_Default, 47, dkk))))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                // eine andere Tabelle als IsDefault kennt der Handler nicht
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_DEFAULT_SAVE, In(DefaultRow(3, 12, dkk))))
                    Assert.Equal(TzCommandError.INVALID_INPUT_FIELDNAME, answer.Result);
                // die Standardwährung des Mandanten löscht der Remover nicht
                var remove = new DataTable("Currency");
                remove.Columns.Add("currencyID", typeof(int));
                remove.Rows.Add(dkk);
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_CURRENCY_DELETE, In(remove)))
                    Assert.Equal(TzCommandError.ItemRemovedButProtocol, answer.Result);
            }
            using (SqlConnection db = fixture.OpenDatabase())
            {
                Assert.Equal(1, Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT COUNT(*) FROM [Currency] WHERE [currencyID] = {dkk}")));
                Assert.Equal(dkk, Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [defCurrencyFID] " + ofClient)));
                SqlStandInFixture.Exec(db, $"UPDATE [IsDefault] SET [defCurrencyFID] = {(before is DBNull ? "NULL" : before)} WHERE [clientFID] = (SELECT [clientID] FROM [Client] WHERE [name] = '{TzServerFixture.ClientName}')");
            }
        }
    }
}
