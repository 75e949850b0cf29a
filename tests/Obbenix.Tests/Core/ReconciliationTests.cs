using System;
using System.Linq;
using System.Threading;
using Obbenix.Core.Common.Reconciliation;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Obbenix.Core.Application.Services.DocumentService;
using Obbenix.Core.Messages.CamtReports;
using Xunit;

namespace Obbenix.Tests.Core
{
    // Abgleich eines CAMT-Auszugs mit den Buchungen, über MediatR wie im Server
    public class ReconciliationTests
    {
        private const string Iban = "CH9300762011623852957";

        private static CamtTransaction Camt(string id, string uniqueId, int day, decimal amount, string reference) => new CamtTransaction
        {
            Id = id, UniqueId = uniqueId, Date = new DateTime(2024, 3, day), ValueDate = new DateTime(2024, 3, day), Confirmed = true,
            Postings = new[] { new CamtPosting { Id = id, Amount = amount, IsDebit = true, ReferenceNumber = reference, PostingType = CamtPostingType.MainPosting } }
        };

        private static DbTransaction Db(string id, int day, decimal amount, string reference) => new DbTransaction
        {
            Id = id, TransactionID = Guid.NewGuid(), Date = new DateTime(2024, 3, day), Confirmed = true, ReferenceNumbers = new[] { reference },
            Postings = new[] { new DbPosting { Id = id, Amount = amount, IsDebit = true, ReferenceNumber = reference } }
        };

        // camt.053 wie von der Bank: Gutschriften ohne Details, Eröffnungs- und Schlusssaldo
        private static string Camt053(params (string reference, int day, decimal amount)[] entries) =>
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Document xmlns=\"urn:iso:std:iso:20022:tech:xsd:camt.053.001.04\"><BkToCstmrStmt>" +
            "<GrpHdr><MsgId>STMT-2024-03</MsgId><CreDtTm>2024-04-01T06:00:00</CreDtTm></GrpHdr><Stmt><Id>STMT-1</Id><CreDtTm>2024-04-01T06:00:00</CreDtTm>" +
            $"<Acct><Id><IBAN>{Iban}</IBAN></Id></Acct>" +
            "<Bal><Tp><CdOrPrtry><Cd>OPBD</Cd></CdOrPrtry></Tp><Amt Ccy=\"CHF\">1000.00</Amt><CdtDbtInd>CRDT</CdtDbtInd><Dt><Dt>2024-03-01</Dt></Dt></Bal>" +
            "<Bal><Tp><CdOrPrtry><Cd>CLBD</Cd></CdOrPrtry></Tp><Amt Ccy=\"CHF\">1430.00</Amt><CdtDbtInd>CRDT</CdtDbtInd><Dt><Dt>2024-03-31</Dt></Dt></Bal>" +
            string.Concat(entries.Select(e =>
                $"<Ntry><Amt Ccy=\"CHF\">{e.amount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)}</Amt><CdtDbtInd>CRDT</CdtDbtInd><Sts>BOOK</Sts>" +
                $"<BookgDt><Dt>2024-03-{e.day:00}</Dt></BookgDt><ValDt><Dt>2024-03-{e.day:00}</Dt></ValDt><AcctSvcrRef>{e.reference}</AcctSvcrRef></Ntry>")) +
            "</Stmt></BkToCstmrStmt></Document>";

        private static DbTransaction Booked(string id, int day, decimal amount) => new DbTransaction
        {
            Id = id, TransactionID = Guid.NewGuid(), Date = new DateTime(2024, 3, day), Confirmed = true,
            Postings = new[] { new DbPosting { Id = id, Amount = amount, IsDebit = true } }
        };

        private static StatementCompareResult Reconcile(bool onlyUnprocessed)
        {
            var data = new TestData
            {
                DbStatement = new DbStatement
                {
                    IBAN = Iban, BalanceFrom = 1000m, BalanceUntil = 1430m,
                    Transactions = new[] { Booked("A1", 5, 100m), Booked("A2", 8, 205m), Booked("A3", 12, 40m) }
                }
            };
            var services = CoreServices.CreateProvider(data.Register);
            // Auszug mit passender Zahlung (A1), abweichendem Betrag (A2) und Doppelzahlung derselben Rechnung (A3, A4)
            var camt = Camt053(("A1", 5, 100m), ("A2", 8, 250m), ("A3", 12, 40m), ("A4", 13, 40m));
            data.Report.FileId = services.GetRequiredService<IFileServer>()
                .SaveFromStreamAsync(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(camt)), CancellationToken.None).GetAwaiter().GetResult();

            var query = new ReconciliationListQuery { IBAN = Iban, DateFrom = new DateTime(2024, 3, 1), DateUntil = new DateTime(2024, 3, 31), OnlyUnprocessed = onlyUnprocessed };
            return services.GetRequiredService<IMediator>().Send(query, CancellationToken.None).GetAwaiter().GetResult().Single();
        }

        [Fact]
        public void Statement_against_postings_finds_match_wrong_amount_and_double_payment()
        {
            var result = Reconcile(onlyUnprocessed: false);

            Assert.Empty(result.Errors);
            var byId = result.TransactionCompareResults.ToDictionary(t => t.Source.Id);
            Assert.Equal(4, byId.Count);
            Assert.Equal("A1", byId["A1"].Target.Id);
            Assert.Empty(byId["A1"].Errors);
            Assert.Equal("A2", byId["A2"].Target.Id);
            Assert.IsType<WrongAmount>(Assert.Single(byId["A2"].Errors));
            Assert.Equal("A3", byId["A3"].Target.Id);
            Assert.Null(byId["A4"].Target);
            Assert.IsType<Unrecognized>(Assert.Single(byId["A4"].Errors));
        }

        [Fact]
        public void Created_statement_is_stored_once_with_its_period_and_account()
        {
            var data = new TestData();
            var mediator = CoreServices.Create(data.Register);
            var create = new CreateCommand { Content = new[] { Camt053(("A1", 5, 100m)) } };

            var first = mediator.Send(create, CancellationToken.None).GetAwaiter().GetResult();
            var again = mediator.Send(create, CancellationToken.None).GetAwaiter().GetResult();

            Assert.Equal(first, again);
            var report = Assert.Single(data.InsertedReports);
            Assert.Equal(new[] { report.Id }, first);
            Assert.Equal((new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), Iban), (report.DateFrom, report.DateUntil, report.IBAN));
            Assert.Equal(Camt053(("A1", 5, 100m)), System.Text.Encoding.UTF8.GetString(data.Files[report.FileId]));
        }

        [Fact]
        public void Statement_of_an_account_without_bank_account_is_skipped_and_the_next_one_stored()
        {
            var data = new TestData();
            string camt = Camt053(("A1", 5, 100m));
            string statement = camt.Substring(camt.IndexOf("<Stmt>"), camt.IndexOf("</Stmt>") + "</Stmt>".Length - camt.IndexOf("<Stmt>"));
            var create = new CreateCommand { Content = new[] { camt.Replace(statement, statement.Replace(Iban, "CH5604835012345678009") + statement) } };

            var ids = CoreServices.Create(data.Register).Send(create, CancellationToken.None).GetAwaiter().GetResult();

            var report = Assert.Single(data.InsertedReports);
            Assert.Equal(new[] { report.Id }, ids);
            Assert.Equal(Iban, report.IBAN);
        }

        [Fact]
        public void Booking_without_the_bank_reference_is_matched_by_amount_date_and_reference()
        {
            var data = new TestData
            {
                CamtStatement = new CamtStatement { IBAN = Iban, DateFrom = new DateTime(2024, 3, 1), DateUntil = new DateTime(2024, 3, 31), Transactions = new[] { Camt("A1", "U1", 5, 100m, "RF01") } },
                DbStatement = new DbStatement { IBAN = Iban, Transactions = new[] { Db("", 5, 100m, "RF01") } }
            };

            var result = CoreServices.Create(data.Register).Send(new ReconciliationListQuery { IBAN = Iban, DateFrom = new DateTime(2024, 3, 1), DateUntil = new DateTime(2024, 3, 31) }, CancellationToken.None)
                .GetAwaiter().GetResult().Single().TransactionCompareResults.Single();

            Assert.NotNull(result.Target);
            Assert.Empty(result.Errors);
        }

        [Fact]
        public void Postings_of_equal_amount_are_paired_by_their_references()
        {
            var camt = Camt("A1", "U1", 5, 100m, "RF01");
            camt.Postings = new[] { new CamtPosting { Amount = 50m, IsDebit = true, ReferenceNumber = "RF01" }, new CamtPosting { Amount = 50m, IsDebit = true, ReferenceNumber = "RF02" } };
            var db = Db("A1", 5, 100m, "RF01");
            db.ReferenceNumbers = new[] { "RF01", "RF02" };
            db.Postings = new[] { new DbPosting { Amount = 50m, IsDebit = true, ReferenceNumber = "RF02" }, new DbPosting { Amount = 50m, IsDebit = true, ReferenceNumber = "RF01" } };
            var data = new TestData
            {
                CamtStatement = new CamtStatement { IBAN = Iban, DateFrom = new DateTime(2024, 3, 1), DateUntil = new DateTime(2024, 3, 31), Transactions = new[] { camt } },
                DbStatement = new DbStatement { IBAN = Iban, Transactions = new[] { db } }
            };

            var result = CoreServices.Create(data.Register).Send(new ReconciliationListQuery { IBAN = Iban, DateFrom = new DateTime(2024, 3, 1), DateUntil = new DateTime(2024, 3, 31) }, CancellationToken.None)
                .GetAwaiter().GetResult().Single().TransactionCompareResults.Single();

            Assert.Equal(2, result.PostingCompareResults.Length);
            Assert.All(result.PostingCompareResults, p => Assert.Equal(p.Source.ReferenceNumber, p.Target.ReferenceNumber));
        }

        [Fact]
        public void Entry_in_two_overlapping_statements_counts_once()
        {
            var march = new CamtStatement { IBAN = Iban, DateFrom = new DateTime(2024, 3, 1), DateUntil = new DateTime(2024, 3, 15), CreationDate = new DateTime(2024, 3, 16), BalanceFrom = 0m, BalanceUntil = 100m, Transactions = new[] { Camt("A1", "U1", 5, 100m, "RF01") } };
            var again = new CamtStatement { IBAN = Iban, DateFrom = new DateTime(2024, 3, 1), DateUntil = new DateTime(2024, 3, 31), CreationDate = new DateTime(2024, 4, 1), BalanceFrom = 0m, BalanceUntil = 150m, Transactions = new[] { Camt("A1", "U1", 5, 100m, "RF01"), Camt("A5", "U5", 20, 50m, "RF05") } };
            var data = new TestData { CamtStatements = new[] { march, again }, DbStatement = new DbStatement { IBAN = Iban, Transactions = new DbTransaction[0] } };

            var results = CoreServices.Create(data.Register).Send(new ReconciliationListQuery { IBAN = Iban, DateFrom = new DateTime(2024, 3, 1), DateUntil = new DateTime(2024, 3, 31) }, CancellationToken.None)
                .GetAwaiter().GetResult();

            Assert.Equal(new[] { "A1", "A5" }, results.SelectMany(r => r.TransactionCompareResults).Select(t => t.Source.Id).OrderBy(id => id).ToArray());
        }

        [Fact]
        public void Entry_in_an_earlier_and_a_newer_statement_stays_in_the_newer_one()
        {
            var first = new CamtStatement { IBAN = Iban, DateFrom = new DateTime(2024, 3, 1), DateUntil = new DateTime(2024, 3, 10), CreationDate = new DateTime(2024, 3, 11), BalanceFrom = 0m, BalanceUntil = 10m, Transactions = new[] { Camt("A0", "U0", 2, 10m, "RF00") } };
            var second = new CamtStatement { IBAN = Iban, DateFrom = new DateTime(2024, 3, 1), DateUntil = new DateTime(2024, 3, 15), CreationDate = new DateTime(2024, 3, 16), BalanceFrom = 0m, BalanceUntil = 110m, Transactions = new[] { Camt("A1", "U1", 12, 100m, "RF01") } };
            var newer = new CamtStatement { IBAN = Iban, DateFrom = new DateTime(2024, 3, 12), DateUntil = new DateTime(2024, 3, 31), CreationDate = new DateTime(2024, 4, 1), BalanceFrom = 10m, BalanceUntil = 160m, Transactions = new[] { Camt("A1", "U1", 12, 100m, "RF01"), Camt("A5", "U5", 20, 50m, "RF05") } };
            var data = new TestData { CamtStatements = new[] { first, second, newer }, DbStatement = new DbStatement { IBAN = Iban, Transactions = new DbTransaction[0] } };

            var results = CoreServices.Create(data.Register).Send(new ReconciliationListQuery { IBAN = Iban, DateFrom = new DateTime(2024, 3, 1), DateUntil = new DateTime(2024, 3, 31) }, CancellationToken.None)
                .GetAwaiter().GetResult();

            Assert.Equal(new[] { "A0" }, results.Single(r => r.Source.DateFrom == new DateTime(2024, 3, 1)).TransactionCompareResults.Select(t => t.Source.Id).ToArray());
            Assert.Equal(new[] { "A1", "A5" }, results.Single(r => r.Source.DateFrom == new DateTime(2024, 3, 12)).TransactionCompareResults.Select(t => t.Source.Id).OrderBy(id => id).ToArray());
        }

        [Fact]
        public void Only_unprocessed_keeps_the_transactions_with_errors()
        {
            var result = Reconcile(onlyUnprocessed: true);

            Assert.Equal(new[] { "A2", "A4" }, result.TransactionCompareResults.Select(t => t.Source.Id).ToArray());
        }
    }
}
