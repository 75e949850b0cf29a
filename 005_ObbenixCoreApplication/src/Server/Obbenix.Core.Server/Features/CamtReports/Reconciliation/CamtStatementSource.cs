/*
 * Turns a parsed CAMT document into an array of CamtStatement objects, one per B-level item, each
 * filled with CamtTransaction records that carry CamtPosting lines. For every item, Parse first
 * builds the statement header, either from its balances or from the booking dates of its entries.
 * It then maps each entry to a transaction and places the amounts at the finest level that carries
 * a currency: the entry itself, its entry details, or its transaction details. Charge postings are
 * added after that. GetTransaction and a per-item dictionary merge details that share an id into
 * one transaction when their dates and debtor flag match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Reconciliation.Entities;
using ZALVILIX.camt;
using ZALVILIX.camt_053_001;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public class CamtStatementSource : ISourceStatementSource
    {
        public Task<CamtStatement[]> Parse(int reportId, ICamtManager Source, CancellationToken cancellationToken)
        {
            List<CamtStatement> statements = new List<CamtStatement>();
            // Cleared at the start of each item, so merging by id only happens within a single
            // statement.
            Dictionary<string , CamtTransaction> dictTransaction = new Dictionary<string, CamtTransaction>();
            foreach (var blvl in Source.BLevelItems)
            {
                dictTransaction.Clear();
                var embed = blvl as Statement;
                var statement = new CamtStatement();
                // Balances exist only on the Statement type; any other B-level item gets dates
                // from its entries and zero balances.
                if (embed is Statement)
                {
                    // Balances must hold at least one element here, because First and Last throw
                    // on an empty sequence.
                    var fromBalance = (embed as Statement).Balances.First();
                    var untilBalance = (embed as Statement).Balances.Last();
                    // The swap keeps DateFrom no later than DateUntil whatever order the balances
                    // arrive in. For example, a first balance on the 31st and a last one on the
                    // 1st become from the 1st until the 31st.
                    if (fromBalance.Date > untilBalance.Date)
                    {
                        var swapBalance = fromBalance;
                        fromBalance = untilBalance;
                        untilBalance = swapBalance;
                    }
                    statement = new CamtStatement()
                    {
                        DateFrom = fromBalance.Date,
                        DateUntil = untilBalance.Date,
                        BalanceFrom = fromBalance.Amount,
                        BalanceUntil = untilBalance.Amount
                    };
                }
                else
                {
                    // With no entries, both dates are today's date. Otherwise they are the
                    // earliest and latest booking dates, and the balances stay zero.
                    statement = new CamtStatement()
                    {
                        DateFrom = blvl.Entries?.Count == 0 ? DateTime.Now.Date : blvl.Entries.Min(e => e.BookingDate),
                        DateUntil = blvl.Entries?.Count == 0 ? DateTime.Now.Date : blvl.Entries.Max(e => e.BookingDate),
                        BalanceFrom = 0.00m,
                        BalanceUntil = 0.00m
                    };
                }
                // CreationDate is left at its default when the document has no group header.
                if (Source.GrpHdr != null)
                {
                    statement.CreationDate = Source.GrpHdr.CreationDate;
                }
                statement.AccountNumber = blvl.AccounId;
                statement.IBAN = blvl.IBAN;
                // The statement is added now and gets its Transactions by reference once the entry
                // loop ends.
                statements.Add(statement);

                List<CamtTransaction> transactions = new List<CamtTransaction>();

                // mapping Entries
                foreach (var entry in blvl.Entries)
                {
                    CamtTransaction transaction = MapTransaction(entry, reportId);
                    // The entry becomes one posting when it has no details, or when no detail or
                    // transaction detail carries a currency, so the finer levels add nothing.
                    if (entry.EntryDetails.Count == 0 || entry.EntryDetails.All(ed => ed.Currency == null && ed.TransactionDetails.All(td => td.Currency == null)))
                    {
                        var posting = Map(entry);
                        transaction.Postings = new[] { posting };

                        if (entry.Charges != null)
                        {
                            foreach (var charge in entry.Charges)
                            {
                                if (charge.Included)
                                {
                                    // An included charge in the same direction as the entry
                                    // reduces the posting, and one in the opposite direction
                                    // raises it. For example, a CRDT entry of 100 with an included
                                    // CRDT charge of 2 gives a posting of 98.
                                    if (charge.CreditDebitCode == entry.CreditDebitCode)
                                    {
                                        posting.Amount -= charge.Amount;
                                        posting.AmountFc -= charge.Amount;
                                    }
                                    else
                                    {
                                        posting.Amount += charge.Amount;
                                        posting.AmountFc += charge.Amount;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Mapping Entrydetails
                        foreach (var entryDetail in entry.EntryDetails)
                        {
                            // Entry details are used when their own transaction details carry no
                            // currency. The id is PaymentID, or the entry's UniqueId when that is
                            // blank.
                            if (entryDetail.TransactionDetails.Count == 0 || entryDetail.TransactionDetails.All(td => td.Currency == null))
                            {
                                // GetTransaction may return an earlier transaction stored under
                                // the same id. From then on, transaction refers to it and postings
                                // accumulate there.
                                transaction = GetTransaction(dictTransaction, transaction, string.IsNullOrWhiteSpace(entryDetail.PaymentID) ? transaction.UniqueId : entryDetail.PaymentID);

                                transaction.Postings = Add(transaction.Postings, Map(entryDetail));
                            }
                            else
                            {
                                // Mapping Transactiondetails
                                foreach (var transactionDetail in entryDetail.TransactionDetails)
                                {
                                    // Each transaction detail becomes its own posting, grouped
                                    // under PaymentID, EndToEndID or UniqueId.
                                    transaction = GetTransaction(dictTransaction, transaction, GetTransactionId(transaction, transactionDetail));

                                    transaction.Postings = Add(transaction.Postings, Map(transactionDetail));
                                }
                            }
                        }
                    }
                    // Mapping Chargerecords
                    if (entry.Charges != null)
                    {
                        foreach (var charge in entry.Charges)
                        {
                            // Only nonzero included charges become separate Charges postings. In
                            // the single-posting branch, the same charges were already netted into
                            // the posting amount above.
                            if(charge.Amount != 0 && charge.Included )
                            transaction.Postings = Add(transaction.Postings, Map(charge));
                        }
                    }
                    // A transaction with a blank Id is always added. Otherwise it is added only if
                    // no transaction already in this statement has that Id, which stops a merged
                    // transaction returned by GetTransaction from being listed twice.
                    if (string.IsNullOrWhiteSpace(transaction.Id) || transactions.All(t => t.Id != transaction.Id))
                    {
                        transaction.AccountNumber = statement.AccountNumber;
                        transactions.Add(transaction);
                    }
                }


                statement.Transactions = transactions.ToArray();
            }
            // All work runs synchronously, and the result is wrapped in an already completed task.
            return Task.FromResult(statements.ToArray());
        }



        private static string GetTransactionId(CamtTransaction transaction, TransactionDetails transactionDetail)
        {
            // The ?? operator only skips a null PaymentID. An empty PaymentID fails the blank
            // check below and yields UniqueId even when EndToEndID is set.
            var id = transactionDetail.PaymentID ?? transactionDetail.EndToEndID;
            if (!string.IsNullOrWhiteSpace(id))
            {
                return id;
            }

            return transaction.UniqueId;
        }

        /// <summary>
        /// Builds a new array instead of changing the old one, treating null as empty, so each call
        /// copies every existing posting.
        /// </summary>
        private CamtPosting[] Add(CamtPosting[] postings, CamtPosting posting)
        {
            if (postings == null)
            {
                return new CamtPosting[] { posting };
            }
            else
            {
                return postings.Concat(new CamtPosting[] { posting }).ToArray();
            }
        }

        /// <summary>
        /// A blank Id falls back to the transaction's own Id. When the key is taken and Compare
        /// matches, the stored transaction is returned and currentTransaction is not registered.
        /// When it does not match, a new Guid is appended to make a fresh key.
        /// </summary>
        private CamtTransaction GetTransaction(Dictionary<string, CamtTransaction> dictTransaction, CamtTransaction currentTransaction, string Id = null)
        {
            if (string.IsNullOrWhiteSpace(Id))
            {
                Id = currentTransaction.Id;
            }
            if (dictTransaction.TryGetValue(Id, out CamtTransaction existingTransaction))
            {
                if (Compare(currentTransaction, existingTransaction))
                    return existingTransaction;
                else
                    Id = currentTransaction.Id + Guid.NewGuid().ToString();
            }
            // The chosen key is written back into the transaction's Id, so the duplicate check in
            // Parse sees the same value.
            currentTransaction.Id = Id;
            dictTransaction.Add(Id, currentTransaction);

            return currentTransaction;
        }

        // Mapping functions
        private CamtTransaction MapTransaction(Entry entry, int camtReportId)
        {
            // When AcctSvcrRef is null, UniqueId gets a new Guid while Id stays null. AmountFc
            // falls back to Amount when FcAmount is zero.
            var transaction = new CamtTransaction
            {
                UniqueId = entry.AcctSvcrRef ?? Guid.NewGuid().ToString(),
                CamtReportId = camtReportId,
                Date = entry.BookingDate,
                ValueDate = entry.ValueDate,
                Amount = entry.Amount,
                AmountFc = entry.FcAmount != 0 ? entry.FcAmount : entry.Amount,
                Confirmed = entry.Status == EntryStatus.BOOKED,
                CurrencyCode = entry.Currency,
                Id = entry.AcctSvcrRef,
                ExchangeRate = entry.ExchangeRate,
                IsDebit = entry.CreditDebitCode == CreditDebitCode.CRDT,
                Info = entry.AddtlNtryInf,
                BankTransactionCode = entry.SubFmlyCd,
                IsDebtorPayment = ((entry.CreditDebitCode == CreditDebitCode.CRDT) && (entry.SubFmlyCd != "RRTN") || ((entry.CreditDebitCode != CreditDebitCode.CRDT) && (entry.SubFmlyCd == "RRTN")))
            };
            return transaction;
        }

        /// <summary>
        /// Mirrors the entry-level fields of MapTransaction for the single posting used when no
        /// detail carries a currency.
        /// </summary>
        private CamtPosting Map(Entry entry)
        {
            return new CamtPosting
            {
                Amount = entry.Amount,
                AmountFc = entry.FcAmount != 0 ? entry.FcAmount : entry.Amount,
                CurrencyCode = entry.Currency,
                Id = entry.AcctSvcrRef,
                ExchangeRate = entry.ExchangeRate,
                IsDebit = entry.CreditDebitCode == CreditDebitCode.CRDT,
                PostingType = CamtPostingType.Transaction
            };
        }

        /// <summary>
        /// A charge has no foreign-currency amount, so AmountFc repeats Amount. No Id is set on the
        /// posting.
        /// </summary>
        private CamtPosting Map(ChargeRecord charge)
        {
            return new CamtPosting
            {
                Amount = charge.Amount,
                AmountFc = charge.Amount,
                CurrencyCode = charge.Currency,
                IsDebit = charge.CreditDebitCode == CreditDebitCode.CRDT,
                PostingType = CamtPostingType.Charges
            };
        }

        /// <summary>
        /// Entry-detail postings take their Id from PaymentID, which can be null.
        /// </summary>
        private CamtPosting Map(EntryDetails entryDetail)
        {
            return new CamtPosting
            {
                Amount = entryDetail.Amount,
                AmountFc = entryDetail.FcAmount != 0 ? entryDetail.FcAmount : entryDetail.Amount,
                CurrencyCode = entryDetail.Currency,
                Id = entryDetail.PaymentID,
                ExchangeRate = entryDetail.ExchangeRate,
                IsDebit = entryDetail.CreditDebitCode == CreditDebitCode.CRDT,
                PostingType = CamtPostingType.Transaction
            };
        }

        /// <summary>
        /// RltdPties itself must be non-null. Only Dbtr and Cdtr are null-checked, and the party
        /// named is the debtor for CRDT and the creditor otherwise.
        /// </summary>
        private CamtPosting Map(TransactionDetails transactionDetail)
        {
            return new CamtPosting
            {
                Amount = transactionDetail.Amount,
                AmountFc = transactionDetail.FcAmount != 0 ? transactionDetail.FcAmount : transactionDetail.Amount,
                CurrencyCode = transactionDetail.Currency,
                Id = transactionDetail.PaymentID,
                ExchangeRate = transactionDetail.ExchangeRate,
                IsDebit = transactionDetail.CreditDebitCode == CreditDebitCode.CRDT,
                ReferenceNumber = transactionDetail.Ref,
                PartyName = transactionDetail.CreditDebitCode == CreditDebitCode.CRDT ? transactionDetail.RltdPties.Dbtr?.Nm : transactionDetail.RltdPties.Cdtr?.Nm,
                Text = transactionDetail.RemmitanceText,
                PostingType = CamtPostingType.Transaction
            };
        }


        /// <summary>
        /// Two transactions count as the same when booking date, value date and debtor flag are
        /// equal. Amounts and currency are not compared.
        /// </summary>
        private bool Compare(CamtTransaction transaction1, CamtTransaction transaction2)
        {
            return transaction1.Date == transaction2.Date &&
                    transaction1.ValueDate == transaction2.ValueDate &&
                    transaction1.IsDebtorPayment == transaction2.IsDebtorPayment;
        }
    }
}
