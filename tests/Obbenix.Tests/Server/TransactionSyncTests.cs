using System;
using System.Data;
using System.Linq;
using System.Threading;
using IxtaVik;
using JalraRex;
using JalraRex.Core.Data.Repositories;
using Obbenix.Core.Domain.Shared.ValueObjects;
using Obbenix.Core.Domain.Transactions;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Buchungs-Synchronisation von Obbenix.Core (SyncronizeUseCase): der Beleg als Transaction-Aggregat, geschrieben über
    /// TransactionRepository (009) in der Sitzung eines Server-Clients, durch den Import wie CMD_TRANSACTION_SAVE.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class TransactionSyncTests
    {
        readonly TzServerFixture fixture;
        public TransactionSyncTests(TzServerFixture fixture) { this.fixture = fixture; }

        // Mandant mit Geschäftsjahr 2026 und den Konten Kasse (1000) und Bank (1020), als aktueller Mandant einer Sitzung
        TzNetClient OpenClient(string name, string code)
        {
            var client = (TzNetClient)fixture.Server.CreateNetClient();
            CommandSession.LoginTopUser(client);
            int clientID = CommandSession.NewCurrentClient(client, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1)));
            using (var db = fixture.OpenDatabase())
            {
                var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
                int coaID = TzBooksTests.InsertChart(info, clientID);
                TzBooksTests.InsertAccount(info, coaID, "1000", "Kasse", TzAccountTypeEnum.Assets, 0m);
                TzBooksTests.InsertAccount(info, coaID, "1020", "Bank", TzAccountTypeEnum.Assets, 0m);
            }
            return client;
        }

        static SimpleTransaction Simple(string debit, string credit, decimal amount, DateTime date)
        {
            var transaction = new SimpleTransaction();
            transaction.SetDate(date);
            transaction.SetDebitAccount(new Account(debit, Currency.Of("CHF")));
            transaction.SetCreditAccount(new Account(credit, Currency.Of("CHF")));
            transaction.SetAmount(AccountingAmountBuilder.Create().WithAmount(amount).OfCurrency("CHF").Build());
            transaction.SetText("Bankbezug");
            transaction.Confirm();
            return transaction;
        }

        // Saldo eines Kontos im Geschäftsjahr des Belegs
        static decimal Balance(TzNetClient client, Guid transaction, string code, string column) =>
            Convert.ToDecimal(CommandSession.Scalar(client, $"SELECT [b].[{column}] FROM [Balance] [b] JOIN [Account] [a] ON [a].[accountID] = [b].[accountFID] " +
                "JOIN [COATreeView] [t] ON [t].[coaTreeViewID] = [a].[coaTreeViewFID] WHERE [t].[code] = @c AND [b].[fiscalYearFID] = " +
                "(SELECT [fiscalYearFID] FROM [Transaction] WHERE [transactionID] = @t)",
                new System.Data.SqlClient.SqlParameter("@c", code), new System.Data.SqlClient.SqlParameter("@t", transaction)));

        [Fact]
        public void SynchronizedTransactionIsPostedWithItsPostingsAndReadBack()
        {
            TzNetClient client = OpenClient("Sync AG", "SY");
            try
            {
                var repository = new TransactionRepository(new NetClientProvider { TZ_CI = client });
                SimpleTransaction transaction = Simple("1000", "1020", 300m, new DateTime(2026, 4, 2));

                CommandSession.Open(client);
                repository.Add(transaction, CancellationToken.None).GetAwaiter().GetResult();
                CommandSession.Done(client);

                CommandSession.Open(client);
                // Beleg mit der ersten Nummer des Geschäftsjahres, Soll Kasse und Haben Bank, und die Salden
                Assert.Equal(1, Convert.ToInt32(CommandSession.Scalar(client, "SELECT [docNum] FROM [Transaction] WHERE [transactionID] = @t",
                    new System.Data.SqlClient.SqlParameter("@t", transaction.Id))));
                Assert.Equal(300m, Balance(client, transaction.Id, "1000", "amountDebit"));
                Assert.Equal(300m, Balance(client, transaction.Id, "1020", "amountCredit"));

                Transaction read = repository.Get(transaction.Id, CancellationToken.None).GetAwaiter().GetResult();
                CommandSession.Done(client);
                var simple = Assert.IsType<SimpleTransaction>(read);
                Assert.True(simple.Confirmed);
                Assert.Equal(new DateTime(2026, 4, 2), (DateTime)simple.Date);
                Assert.Equal("1000", simple.DebitAccount.Code);
                Assert.Equal("1020", simple.CreditAccount.Code);
                Assert.All(simple.GetPostings(), p => Assert.Equal(300m, p.Amount.Value));
            }
            finally
            {
                client.Close();
            }
        }

        [Fact]
        public void TransactionOnAnAccountOutsideTheChartIsRefused()
        {
            TzNetClient client = OpenClient("Fremdkonto AG", "FK");
            try
            {
                var repository = new TransactionRepository(new NetClientProvider { TZ_CI = client });
                CommandSession.Open(client);
                var e = Assert.Throws<ObbenixException>(() => repository.Add(Simple("1000", "9999", 50m, new DateTime(2026, 4, 3)), CancellationToken.None).GetAwaiter().GetResult());
                Assert.Equal(TzCommandError.AT_POSTING_LINK_ACCOUNT, e.CommandError);
                Assert.Equal(0, Convert.ToInt32(CommandSession.Scalar(client, "SELECT COUNT(*) FROM [Transaction] [t] JOIN [FiscalYear] [f] ON [f].[fiscalYearID] = [t].[fiscalYearFID] " +
                    "JOIN [Client] [c] ON [c].[clientID] = [f].[clientFID] WHERE [c].[code] = 'FK'")));
                CommandSession.Done(client);
            }
            finally
            {
                client.Close();
            }
        }
    }
}
