using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using IxtaVik;
using Obbenix.Tests.Server;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Abgleich der Banken eines Mandanten mit dem Bankenstamm (CLib 026, IxtaVik/TzBankSyncWizardControl.cs): eine Bankenstamm-Datei
    /// im ASCII-Format liest TzASCIIBankSyncTable (030); die Mandanten zur Auswahl und der Abgleich laufen wie in 015
    /// mbi_SynchronizeBanks_Click über CMD_MD_BANK_SYNCHRONIZE gegen einen im Test gestarteten TzServer.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class BankSynchronizeTests
    {
        readonly TzServerFixture fixture;

        public BankSynchronizeTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>Eine Zeile des Bankenstamms mit festen Spalten, wie TzASCIIBankSyncTable.LoadBankTable sie liest</summary>
        static string BankLine(string code, string branch, string codeNew, string name, string address, string zip, string city,
            string country, string bankPC, string swift)
        {
            var line = new StringBuilder(new string(' ', 298));
            void Put(int pos, string value) { line.Remove(pos, value.Length); line.Insert(pos, value); }
            Put(2, code);
            Put(7, branch);
            Put(11, codeNew);
            Put(54, name);
            Put(114, address);
            Put(184, zip);
            Put(194, city);
            Put(270, country);
            Put(272, bankPC);
            Put(284, swift);
            return line.ToString();
        }

        // Die Banken der Datei (je Bank der Hauptsitz, Filiale 0000) kommen in die Banktabelle des gewählten Mandanten.
        [Fact]
        public void BankFileIsSynchronizedIntoTheClientsBanks()
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[]
            {
                BankLine("8390", "0000", "", "Alternative Bank Schweiz AG", "Amthausquai 21", "4601", "Olten", "CH", "46-110-7", "ABSOCH22XXX"),
                BankLine("8390", "0001", "", "Alternative Bank Schweiz AG Filiale", "Hauptgasse 1", "8001", "Zuerich", "CH", "", ""),
                BankLine("9000", "0000", "", "PostFinance AG", "Mingerstrasse 20", "3030", "Bern", "CH", "", "POFICHBEXXX"),
            }, Encoding.Default);
            DataTable source;
            try
            {
                var table = new TzASCIIBankSyncTable();
                table.FillBankTable(path);
                source = table.Bank;
            }
            finally
            {
                File.Delete(path);
            }
            Assert.Equal(3, source.Rows.Count);

            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                var ds = new DataSet("DS");
                var client = new TzDataRow(TzTable.Client);
                client[TzClientFilter.name].Value = "Bankenstamm AG";
                client[TzClientFilter.code].Value = "BKS";
                ds.Tables.Add(client.ExportToDataTable());
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_NEW, ds))
                    Assert.Equal(TzCommandError.OK, answer.Result);

                // erster Schritt: die Mandanten zur Auswahl; der Assistent schickt die gewählten Zeilen mit dem Bankenstamm zurück
                DataTable chosen;
                using (TzQuery answer = c.Ask(TzCommand.GetSynchronizeBanksParams))
                {
                    Assert.Equal(TzCommandError.OK, answer.Result);
                    DataTable clients = answer.DS.Tables["Client"];
                    chosen = clients.Clone();
                    chosen.ImportRow(clients.Rows.Cast<DataRow>().Single(r => (string)r["code"] == "BKS"));
                }
                var sync = new DataSet("DS");
                sync.Tables.Add(source.Copy());
                sync.Tables.Add(chosen);
                using (TzQuery answer = c.Ask(TzCommand.SynchronizeBanks, sync))
                    Assert.Equal(TzCommandError.OK, answer.Result);

                var read = new DataSet("DS");
                DataTable key = read.Tables.Add("Client");
                key.Columns.Add("clientGUID", typeof(Guid));
                key.Rows.Add(chosen.Rows[0]["GUID"]);
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_BANKS_BY_CLIENTFID_GET, read))
                {
                    Assert.Equal(TzCommandError.OK, answer.Result);
                    DataRow[] banks = answer.DS.Tables[0].Rows.Cast<DataRow>().OrderBy(r => r["code"].ToString()).ToArray();
                    Assert.Equal(new[] { "8390", "9000" }, banks.Select(r => r["code"].ToString().Trim()));
                    Assert.Equal("Alternative Bank Schweiz AG", banks[0]["name"].ToString().Trim());
                    Assert.Equal("Olten", banks[0]["city"].ToString().Trim());
                    Assert.Equal("ABSOCH22XXX", banks[0]["swift"].ToString().Trim());
                    Assert.Equal("POFICHBEXXX", banks[1]["swift"].ToString().Trim());
                }
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_LOGOUT))
                    Assert.Equal(TzCommandError.OK, answer.Result);
            }
        }

        // Ein Bankenstamm ohne eine seiner Spalten (swift) weist der Server ab, bevor er einen Mandanten anfasst.
        [Fact]
        public void BankTableWithoutAColumnIsRefused()
        {
            var sync = new DataSet("DS");
            DataTable source = new TzASCIIBankSyncTable().Bank.Clone();
            sync.Tables.Add(source);
            source.Columns.Remove("swift");
            source.Rows.Add("8390", "", "0", "Alternative Bank Schweiz AG", "Amthausquai 21", "", "Olten", "", "4601", "CH");
            DataTable chosen = sync.Tables.Add("Client");
            chosen.Columns.Add("GUID", typeof(Guid));
            chosen.Rows.Add(Guid.NewGuid());

            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.SynchronizeBanks, sync))
                    Assert.Equal(TzCommandError.INVALID_INPUT_FIELD_NAME, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_LOGOUT))
                    Assert.Equal(TzCommandError.OK, answer.Result);
            }
        }

        // Eine Zeile kürzer als die festen Spalten des Bankenstamms: das Lesen bricht ab, der Mandant bleibt unberührt.
        [Fact]
        public void MalformedBankFileIsRefused()
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[] { "  8390 0000 Alternative Bank" }, Encoding.Default);
            try
            {
                Assert.Throws<ArgumentOutOfRangeException>(() => new TzASCIIBankSyncTable().FillBankTable(path));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
