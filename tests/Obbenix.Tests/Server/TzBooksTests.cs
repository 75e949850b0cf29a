using System;
using System.Data;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Buchhaltung am Server (issue 15): neuer Mandant mit Geschäftsjahr über den Import (TzDataManager), über TCP an
    /// den TzServer der Testsammlung, wie 024 TzClientManager die Befehle schickt.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class TzBooksTests
    {
        readonly TzServerFixture fixture;

        public TzBooksTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        static DataSet NewClientQuery(string name, string code, DateTime? fyFrom)
        {
            var ds = new DataSet("DS");
            var client = new TzDataRow(TzTable.Client);
            client[TzClientFilter.name].Value = name;
            client[TzClientFilter.code].Value = code;
            ds.Tables.Add(client.ExportToDataTable());
            if (fyFrom != null)
            {
                var fy = new TzDataRow(TzTable.FiscalYear);
                DateTime from = fyFrom.Value, until = from.AddYears(1).AddDays(-1);
                fy[TzFiscalYearFilter.name].Value = from.Year.ToString();
                fy[TzFiscalYearFilter.dateFrom].Value = from;
                fy[TzFiscalYearFilter.dateUntil].Value = until;
                fy[TzFiscalYearFilter.docdateFrom].Value = from;
                fy[TzFiscalYearFilter.docdateUntil].Value = until;
                ds.Tables.Add(fy.ExportToDataTable());
            }
            return ds;
        }

        /// <summary>Fehlercode und Meldungstabellen einer Antwort (für Fehlermeldungen der Tests)</summary>
        static string Describe(TzQuery answer)
        {
            var sb = new System.Text.StringBuilder(((int)answer.Result).ToString());
            foreach (DataTable t in answer.DS.Tables)
                foreach (DataRow r in t.Rows)
                    sb.Append(" | ").Append(t.TableName).Append(": ").Append(string.Join("; ", r.ItemArray));
            return sb.ToString();
        }

        static DataSet CurrentClient(Guid clientGuid)
        {
            var ds = new DataSet("DS");
            DataTable current = ds.Tables.Add("Current");
            current.Columns.Add("currClientGUID", typeof(Guid));
            current.Rows.Add(clientGuid);
            return ds;
        }

        [Fact]
        public void NewClientWithItsFiscalYearIsCreatedAndCanBeOpened()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);

                Guid clientGuid;
                int clientID;
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_NEW, NewClientQuery("Buchungen GmbH", "BU", new DateTime(2027, 1, 1))))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    DataRow client = Assert.Single(answer.DS.Tables["Client"].Rows.Cast<DataRow>());
                    Assert.Equal("Buchungen GmbH", ((string)client["name"]).Trim());
                    clientGuid = (Guid)client["GUID"];
                    clientID = (int)client["clientID"];
                    Assert.NotEqual(Guid.Empty, clientGuid);
                    Assert.True((bool)answer.DS.Tables["ImportInfo"].Rows[0]["isNewClient"]);
                }

                // der neue Mandant steht in der Liste des Benutzers und lässt sich mit seinem Geschäftsjahr öffnen
                using (TzQuery answer = c.Ask(TzCommand.C_READ_A_CLIENT_LIST))
                    Assert.Contains(answer.DS.Tables["Client"].Rows.Cast<DataRow>(), r => (Guid)r["GUID"] == clientGuid);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, CurrentClient(clientGuid)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    // die Antwort trägt die Geschäftsjahre aller Mandanten des Benutzers
                    DataRow fy = Assert.Single(answer.DS.Tables["FiscalYear"].Rows.Cast<DataRow>(), r => (int)r["clientFID"] == clientID);
                    Assert.Equal("2027", ((string)fy["name"]).Trim());
                    Assert.Equal(new DateTime(2027, 12, 31), ((DateTime)fy["dateUntil"]).Date);
                    Assert.Equal(answer.DS.Tables["Current"].Rows[0]["currFiscalYearFID"], fy["fiscalYearID"]);
                }
            }
        }
    }
}
