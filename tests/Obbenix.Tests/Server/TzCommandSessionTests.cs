using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Die SQL-Sitzung des Servers je Befehl (TzNetClient.Execute): sie öffnet sich vor dem Handler, wenn das
    /// [TzCommand]-Attribut des Befehls IsSqlConnection trägt, und endet mit seinem Ergebnis.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class TzCommandSessionTests
    {
        readonly TzServerFixture fixture;

        public TzCommandSessionTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        static DataSet Query(TzDataRow row)
        {
            var ds = new DataSet("DS");
            ds.Tables.Add(row.ExportToDataTable(TzFilter.EmptyFilter | row.TableInfo.FilterPrimary | row.TableInfo.FilterSecondary));
            return ds;
        }

        [Fact]
        public void WriteOfASessionIsCommittedAndDoesNotHoldTheDatabaseForAnotherConnection()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                Guid clientGuid;
                using (TzQuery answer = c.Ask(TzCommand.C_READ_A_CLIENT_LIST))
                    clientGuid = (Guid)answer.DS.Tables["Client"].Rows.Cast<DataRow>().Single(r => ((string)r["name"]).Trim() == TzServerFixture.ClientName)["GUID"];
                var ds = new DataSet("DS");
                DataTable current = ds.Tables.Add("Current");
                current.Columns.Add("currClientGUID", typeof(Guid));
                current.Rows.Add(clientGuid);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, ds))
                    Assert.Equal(TzCommandError.OK, answer.Result);

                var project = new TzDataRow(TzTable.CostCenter);
                project[TzCostCenterFilter.code].Value = "S100";
                project[TzCostCenterFilter.name].Value = "Sitzung";
                using (TzQuery answer = c.Ask(TzCommand.CMD_PROJECT_SET, Query(project)))
                    Assert.Equal(TzCommandError.OK, answer.Result);

                // die Sitzung bleibt angemeldet; eine andere Verbindung sieht das Projekt und schreibt sofort
                using (SqlConnection db = fixture.OpenDatabase())
                using (var cmd = new SqlCommand("UPDATE [CostCenter] SET [name] = 'Fremd' WHERE [code] = 'S100'", db) { CommandTimeout = 10 })
                    Assert.Equal(1, cmd.ExecuteNonQuery());

                // und die Sitzung arbeitet danach weiter
                using (TzQuery answer = c.Ask(TzCommand.CMD_FISCALYEAR_LOAD))
                    Assert.Equal(TzCommandError.OK, answer.Result);
            }
        }

        [Fact]
        public void SessionWithoutAClientGetsAnEmptyListOfFiscalYears()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                // kein Mandant gewählt (Guid.Empty setzt die Sitzung ohne Mandant zurück): die Sitzung des Befehls öffnet
                // die Datenbank des Benutzers
                var ds = new DataSet("DS");
                DataTable current = ds.Tables.Add("Current");
                current.Columns.Add("currClientGUID", typeof(Guid));
                current.Rows.Add(Guid.Empty);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, ds))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_FISCALYEAR_LOAD))
                {
                    Assert.Equal(TzCommandError.OK, answer.Result);
                    Assert.Empty(answer.DS.Tables["FiscalYear"].Rows);
                }
            }
        }
    }
}
