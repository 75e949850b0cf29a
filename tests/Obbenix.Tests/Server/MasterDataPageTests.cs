using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Seiten des Stammdaten-Bereichs von 015, über TCP an den TzServer der Testsammlung: Banken (009 bllGetBanks, bllSaveBank,
    /// bllDeleteBank), geschickt wie TzBankDVManager: neue Bank (cmdAdd_Bank), Liste (cmdDV_Bank), löschen (cmdDel_Bank); die Frage
    /// nach der Prüfung der ISO-Codes der Seiten Land und Sprache (cmdControlISOCode, 009 SetControlISO); die Bankkonten
    /// (ListBankAccounts wie BankAccountsLoader, BankPublicSettings wie TzBankAccountDVManager).
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class MasterDataPageTests
    {
        readonly TzServerFixture fixture;

        public MasterDataPageTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void BankIsSavedListedAndDeleted()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Banken AG", "BK", new DateTime(2026, 1, 1)), out _);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

                // wie TzBankDVManager.NewRow
                TzDataRow bank = new TzBankDataRow();
                bank["code"].Value = "700";
                bank["name"].Value = "Zürcher Kantonalbank";
                bank["city"].Value = "Zürich";
                bank["swift"].Value = "ZKBKCHZZ80A";
                var save = new DataSet("DS");
                save.Tables.Add(bank.ExportToDataTable());
                int bankID;
                using (TzQuery answer = c.Ask(TzCommand.cmdAdd_Bank, save))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    bankID = Convert.ToInt32(answer.DS.Tables["Bank"].Rows[0]["bankID"]);
                }

                using (TzQuery answer = c.Ask(TzCommand.cmdDV_Bank))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    DataRow row = Assert.Single(answer.DS.Tables["Bank"].Rows.Cast<DataRow>());
                    Assert.Equal("Zürcher Kantonalbank", row["name"]);
                }

                var del = new DataSet("DS");
                del.Tables.Add("Bank").Columns.Add("bankID", typeof(int));
                del.Tables["Bank"].Rows.Add(bankID);
                using (TzQuery answer = c.Ask(TzCommand.cmdDel_Bank, del))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                using (TzQuery answer = c.Ask(TzCommand.cmdDV_Bank))
                    Assert.Empty(answer.DS.Tables["Bank"].Rows);

                // eine Bank, die es nicht (mehr) gibt, wird nicht gelöscht
                using (TzQuery answer = c.Ask(TzCommand.cmdDel_Bank, del))
                    Assert.NotEqual(TzCommandError.OK, answer.Result);
            }
        }
    
        [Fact]
        public void ControlOfIsoCodesIsKeptInTheClientDefaults()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("ISO Codes AG", "IS", new DateTime(2026, 1, 1)), out _);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

                // wie TzCountryDVManager.FillData nach "Yes"
                var ds = new DataSet("DS");
                ds.Tables.Add("Client").Columns.Add("controlMDISO", typeof(bool));
                ds.Tables["Client"].Rows.Add(true);
                using (TzQuery answer = c.Ask(TzCommand.cmdControlISOCode, ds))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                using (TzQuery answer = c.Ask(TzCommand.COMCMD_LOAD_DEFAULTS))
                    Assert.True(Convert.ToBoolean(answer.DS.Tables["IsDefault"].Rows[0]["controlMDISO"]));

                // ohne die Tabelle Client
                using (TzQuery answer = c.Ask(TzCommand.cmdControlISOCode, new DataSet("DS")))
                    Assert.NotEqual(TzCommandError.OK, answer.Result);
            }
        }
    
        [Fact]
        public void BankAccountsAreListedAndTheirPublicSettingsSaved()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Bankkonto AG", "BA", new DateTime(2026, 1, 1)), out int clientID);
                int bankAccountID;
                using (var db = fixture.OpenDatabase())
                {
                    new SqlCommand("INSERT INTO [BankAccount] (clientFID, bankFID, name, iban, isInactive) VALUES (" + clientID + ", -1, 'Konto ZKB', 'CH9300762011623852957', 0)", db).ExecuteNonQuery();
                    bankAccountID = Convert.ToInt32(new SqlCommand("SELECT bankAccountID FROM [BankAccount] WHERE clientFID = " + clientID, db).ExecuteScalar());
                }
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));

                using (TzQuery answer = c.Ask(TzCommand.ListBankAccounts))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Equal("Konto ZKB", Assert.Single(answer.DS.Tables["BankAccount"].Rows.Cast<DataRow>())["name"]);
                }

                TzDataRow account = new TzDataRow(TzTable.BankAccount);
                account[TzBankAccountFilter.BankAccountID].Value = bankAccountID;
                account[TzBankAccountFilter.PublicSettings].Value = "<PublicSettings />";
                var ds = new DataSet("DS");
                ds.Tables.Add(account.ExportToDataTable());
                using (TzQuery answer = c.Ask(TzCommand.BankPublicSettings, ds))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                using (var db = fixture.OpenDatabase())
                    Assert.Equal("<PublicSettings />", new SqlCommand("SELECT publicSettings FROM [BankAccount] WHERE bankAccountID = " + bankAccountID, db).ExecuteScalar());
            }
        }
    }
}
