using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using IxtaVik;
using JalraRex;
using Newtonsoft.Json.Linq;
using Obbenix.Tests.SqlServer;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Obbenix.Core im Server mit den Diensten, die TzServer.Start aus Obbenix.Core.Server.Startup baut
    /// (TzServer.CreateCoreServices): ein Befehl an den Mediator über TCP in der Datenbank des gewählten Mandanten.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class CoreStartupTests
    {
        const string Iban = "CH3908704016075473007";
        readonly TzServerFixture fixture;

        public CoreStartupTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
            TzServer.CoreServices = TzServer.CreateCoreServices();
        }

        static DataSet Message(string type, object body)
        {
            var ds = new DataSet("DS");
            DataTable t = ds.Tables.Add("Message");
            t.Columns.Add("messageType", typeof(string));
            t.Columns.Add("messageBody", typeof(string));
            t.Rows.Add(type, JObject.FromObject(body).ToString());
            return ds;
        }

        [Fact]
        public void StatementsOfTheSelectedClientAreListedThroughTheStartupServices()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                Guid clientGuid;
                int clientID;
                clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Startup AG", "ST", new DateTime(2026, 1, 1)), out clientID);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
                    Assert.Equal(TzCommandError.OK, answer.Result);

                // ein gespeicherter Auszug des Mandanten (Inhalt unter seinem Hash in Files) und einer eines anderen Mandanten
                using (SqlConnection db = fixture.OpenDatabase())
                {
                    SqlStandInFixture.Exec(db, "INSERT INTO [Files] ([id], [content]) VALUES ('startup-file-1', @c)", null,
                        new SqlParameter("@c", Encoding.UTF8.GetBytes("<Document/>")));
                    foreach (int owner in new[] { clientID, clientID + 1000 })
                        SqlStandInFixture.Exec(db, "INSERT INTO [CamtReport] ([clientFID], [type], [iban], [accNumber], [dateFrom], [dateUntil], [ClientId], [BankAccountNumber], [AltIban], [FileId], [Processed]) " +
                            $"VALUES ({owner}, 53, '{Iban}', '', '2026-07-01', '2026-07-31', {owner}, '', '', 'startup-file-1', 0)");
                }

                using (TzQuery answer = c.Ask(TzCommand.CMD_SEND_MEDIATOR_QUERY,
                    Message("Obbenix.Core.Messages.CamtReports.ListQuery", new { IBAN = Iban, DateFrom = new DateTime(2026, 7, 1), DateUntil = new DateTime(2026, 7, 31) })))
                {
                    Assert.True(answer.Result == TzCommandError.OK, answer.Result + " " + answer.GetErrorMessage());
                    JToken report = Assert.Single(JObject.Parse((string)answer.DS.Tables["Result"].Rows[0]["resultBody"])["Reports"]);
                    Assert.Equal("<Document/>", (string)report["Content"]);
                }
                using (c.Ask(TzCommand.CMD_GLOBAL_LOGOUT)) { }
            }
        }
    }
}
