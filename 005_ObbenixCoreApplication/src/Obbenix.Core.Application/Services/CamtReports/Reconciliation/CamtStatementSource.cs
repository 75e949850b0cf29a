/*
 * Turns a parsed camt report into statements: each B-level item becomes one CamtStatement, and
 * each of its entries becomes a CamtTransaction holding CamtPosting items. Parse walks every entry
 * and builds the transaction with MapTransaction. It picks postings from the entry, its entry
 * details or its transaction details through the Map overloads, and GetTransaction merges details
 * that share an id through a dictionary kept per statement. Included charges are netted out of a
 * lone posting and added as separate charge postings, and transactions that are duplicates or all
 * zero are dropped. The work runs synchronously and the returned task is already complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Common.Reconciliation.Entities;
using ZALVILIX.camt;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public class CamtStatementSource : ISourceStatementSource
    {
        /// <summary>
        /// Used only by GetTransactionId, where an EndToEndID can become a grouping id only when
        /// this parser accepts it.
        /// </summary>
        private readonly IPaymentIdParser _paymentIdParser = new PaymentIdParser();

        /// <summary>
        /// Statements come back in the order of source.BLevelItems, and their transactions come
        /// back in entry order.
        /// </summary>
        public Task<CamtStatement[]> Parse(int reportId, CamtParsingSettings settings, ICamtManager source, CancellationToken cancellationToken)
        {
            var statements = new List<CamtStatement>();

            foreach (var bLevel in source.BLevelItems)
            {
                // Created anew for each B-level item, so transactions from different statements
                // are never merged.
                var transactionDict = new Dictionary<string, CamtTransaction>();
                var statement = GetStatement(source, bLevel);
                statements.Add(statement);
                var transactions = new List<CamtTransaction>();

                foreach (var entry in bLevel.Entries)
                {
                    // Built before the posting shape is chosen; in the detail branches this
                    // variable may be swapped for an earlier transaction returned by
                    // GetTransaction.
                    var transaction = MapTransaction(entry, reportId, settings.ValueDateAsDocDate);

                    // The entry itself becomes the only posting when it has no details, or when no
                    // detail or transaction detail carries a currency. For example, two details
                    // with null currency still give one entry-level posting, and their own amounts
                    // are ignored.
                    if (entry.EntryDetails.Count == 0 || entry.EntryDetails.All(ed => ed.Currency == null && ed.TransactionDetails.All(td => td.Currency == null))) // main posting
                    {
                        var posting = Map(settings, entry);
                        transaction.Postings = new[] { posting };
                    }
                    else
                    {
                        foreach (var entryDetail in entry.EntryDetails)
                        {
                            // A detail without any transaction detail that has a currency posts
                            // its own amounts, grouped under its PaymentID or else the entry's
                            // UniqueId.
                            if (entryDetail.TransactionDetails.Count == 0 || entryDetail.TransactionDetails.All(td => td.Currency == null)) // main posting
                            {
                                transaction = GetTransaction(transactionDict, transaction, string.IsNullOrWhiteSpace(entryDetail.PaymentID) ? transaction.UniqueId : entryDetail.PaymentID);
                                transaction.Postings = Add(transaction.Postings, Map(settings, entry, entryDetail));
                            }
                            else
                            {
                                // The id comes from the first transaction detail only, so every
                                // transaction detail of this entry detail lands in the same
                                // transaction.
                                var id = GetTransactionId(transaction, entryDetail.TransactionDetails.First());
                                transaction = GetTransaction(transactionDict, transaction, id);

                                foreach (var transactionDetail in entryDetail.TransactionDetails)
                                {
                                    transaction.Postings = Add(transaction.Postings, Map(settings, entry, transactionDetail));
                                }
                            }
                        }
                    }

                    if (entry.Charges != null)
                    {
                        // Adjusting only a lone posting avoids deciding how to split a charge
                        // across several postings.
                        if (transaction.Postings.Length == 1)
                        {
                            foreach (var charge in entry.Charges)
                            {
                                AdjustCharge(entry, transaction.Postings[0], charge);
                            }
                        }

                        // Runs whatever the posting count, so every included charge that is not
                        // zero also shows up as its own charge posting.
                        AddCharges(entry, transaction);
                    }

                    // When GetTransaction handed back a transaction added for an earlier entry,
                    // its id is already in the list, so the new postings reach it by reference
                    // without adding it twice.
                    if (string.IsNullOrWhiteSpace(transaction.Id) ||
                        transactions.All(t => t.Id != transaction.Id))
                    {
                        transaction.AccountNumber = statement.AccountNumber;

                        // A transaction whose amounts and postings are all zero is not added to
                        // the statement.
                        if (!IsEmptyTransaction(transaction))
                        {
                            transactions.Add(transaction);
                        }
                    }
                }

                statement.Transactions = transactions.ToArray();
            }

            return Task.FromResult(statements.ToArray());
        }

        /// <summary>
        /// Empty means Amount, AmountFc and Fee are all zero and every posting has both Amount and
        /// AmountFc at zero; any non-zero value keeps the transaction.
        /// </summary>
        private bool IsEmptyTransaction(CamtTransaction transaction)
        {
            if (transaction.Amount == 0 && transaction.AmountFc == 0 && transaction.Fee == 0)
            {
                return transaction.Postings.All(x => x.Amount == 0 && x.AmountFc == 0);
            }

            return false;
        }

        /// <summary>
        /// Charges that are not included, or that are zero, add no posting. For example, included
        /// charges of 2 and 0 add a single posting of 2.
        /// </summary>
        private void AddCharges(Entry entry, CamtTransaction transaction)
        {
            foreach (var charge in entry.Charges)
            {
                if (charge.Amount != 0 && charge.Included)
                {
                    transaction.Postings = Add(transaction.Postings, Map(charge));
                }
            }
        }

        /// <summary>
        /// An included charge in the same direction as the entry is subtracted from both amounts,
        /// and one in the other direction is added. For example, a debit entry of 100 with an
        /// included debit charge of 2 leaves a posting of 98, and AddCharges then adds a separate
        /// charge posting of 2.
        /// </summary>
        private static void AdjustCharge(Entry entry, CamtPosting posting, ChargeRecord charge)
        {
            if (charge.Included)
            {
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

        /// <summary>
        /// Statement dates and balances come from the balances for camt.053 items and from entry
        /// booking dates for the other kinds.
        /// </summary>
        private static CamtStatement GetStatement(ICamtManager source, IBLevelItem blevel)
        {
            CamtStatement statement;

            if (blevel is ZALVILIX.camt_053_001.Statement)
            {
                // The opening balance is the first OPBD entry, or else the first balance, and the
                // closing balance is the last CLBD entry, or else the last balance.
                var balanceFrom = (blevel as ZALVILIX.camt_053_001.Statement).Balances.Where(b => b.Type == "OPBD").FirstOrDefault() ??
                    (blevel as ZALVILIX.camt_053_001.Statement).Balances.First();
                var balanceTo = (blevel as ZALVILIX.camt_053_001.Statement).Balances.Where(b => b.Type == "CLBD").LastOrDefault() ??
                    (blevel as ZALVILIX.camt_053_001.Statement).Balances.Last();

                // The swap keeps DateFrom no later than DateUntil even when the chosen balances
                // are out of order.
                if (balanceFrom.Date > balanceTo.Date)
                {
                    var temp = balanceFrom;
                    balanceFrom = balanceTo;
                    balanceTo = temp;
                }

                statement = new CamtStatement
                {
                    DateFrom = balanceFrom.Date,
                    DateUntil = balanceTo.Date,
                    BalanceFrom = balanceFrom.Amount,
                    BalanceUntil = balanceTo.Amount
                };
            }
            else
            {
                // Items without balances span their earliest to latest booking date, use today's
                // date when there are no entries, and leave both balances null.
                statement = new CamtStatement
                {
                    DateFrom = blevel.Entries?.Count == 0 ? DateTime.Now.Date : blevel.Entries.Min(e => e.BookingDate),
                    DateUntil = blevel.Entries?.Count == 0 ? DateTime.Now.Date : blevel.Entries.Max(e => e.BookingDate),
                    BalanceFrom = null,
                    BalanceUntil = null
                };
            }

            // CreationDate keeps its default when the report has no group header.
            if (source.GrpHdr != null)
            {
                statement.CreationDate = source.GrpHdr.CreationDate;
            }

            statement.AccountNumber = blevel.AccounId;
            statement.IBAN = blevel.IBAN;

            return statement;
        }

        /// <summary>
        /// Prefers PaymentID, then an EndToEndID the parser accepts, and otherwise falls back to
        /// the entry's UniqueId, so the result is never blank. The parser's out values are
        /// discarded.
        /// </summary>
        private string GetTransactionId(CamtTransaction transaction, TransactionDetails transactionDetail)
        {
            var endToEndId = !string.IsNullOrWhiteSpace(transactionDetail.EndToEndID) && _paymentIdParser.Parse(transactionDetail.EndToEndID, out var customerId, out var date, out var number) ? transactionDetail.EndToEndID : null;
            var paymentId = transactionDetail.PaymentID ?? endToEndId;

            if (!string.IsNullOrWhiteSpace(paymentId))
            {
                return paymentId;
            }

            return transaction.UniqueId;
        }

        /// <summary>
        /// Builds a new array each time instead of changing the one passed in; null is treated as
        /// empty.
        /// </summary>
        private CamtPosting[] Add(CamtPosting[] postings, CamtPosting posting)
        {
            if (postings == null)
            {
                return new[] { posting };
            }

            return postings.Concat(new[] { posting }).ToArray();
        }

        /// <summary>
        /// A blank id falls back to the current transaction's Id. When the id is already taken by a
        /// transaction that Compare accepts, that existing one is returned so postings pile up on
        /// it. Otherwise the current Id plus a new GUID becomes the key, so an unrelated
        /// transaction that reuses a reference stays separate. The current transaction then takes
        /// the chosen id and is registered under it.
        /// </summary>
        private CamtTransaction GetTransaction(Dictionary<string, CamtTransaction> dictTransaction, CamtTransaction currentTransaction, string Id = null)
        {
            if(string.IsNullOrWhiteSpace(Id))
            {
                Id = currentTransaction.Id;
            }            

            if (dictTransaction.TryGetValue(Id, out var existingTransaction))
            {
                if (Compare(currentTransaction, existingTransaction))
                {
                    return existingTransaction;
                }
                else
                {
                    Id = currentTransaction.Id + Guid.NewGuid().ToString();
                }
            }

            currentTransaction.Id = Id;
            dictTransaction.Add(Id, currentTransaction);

            return currentTransaction;
        }

        /// <summary>
        /// UniqueId is AcctSvcrRef when it is not null, else Hash when it is not blank, else a new
        /// GUID, while Id stays AcctSvcrRef and may be null. AmountFc falls back to Amount when
        /// FcAmount is zero. IsDebtorPayment flips for RRTN entries, so a credit RRTN counts as a
        /// debtor payment and a debit RRTN does not.
        /// </summary>
        private CamtTransaction MapTransaction(Entry entry, int camtReportId, bool valueAsDocDate) =>
            new CamtTransaction
            {
                UniqueId = entry.AcctSvcrRef ?? (string.IsNullOrWhiteSpace(entry.Hash) ? Guid.NewGuid().ToString() : entry.Hash),
                RawId = entry.Hash,
                Date = valueAsDocDate ? entry.ValueDate : entry.BookingDate,
                ValueDate = entry.ValueDate,
                Amount = entry.Amount,
                AmountFc = entry.FcAmount == 0 ? entry.Amount : entry.FcAmount,
                Confirmed = entry.Status == EntryStatus.Booked,
                CurrencyCode = entry.Currency,
                CamtReportId = camtReportId,
                Id = entry.AcctSvcrRef,
                ExchangeRate = entry.ExchangeRate,
                IsDebit = entry.CreditDebitCode == CreditDebitCode.Debit,
                Info = entry.AddtlNtryInf,
                BankTransactionCode = entry.SubFmlyCd,
                IsDebtorPayment = (entry.CreditDebitCode == CreditDebitCode.Debit && entry.SubFmlyCd != "RRTN") || 
                                  (entry.CreditDebitCode != CreditDebitCode.Debit && entry.SubFmlyCd == "RRTN")
            };

        /// <summary>
        /// Gets no transaction detail for its text, so of the text fields only AdditionalInfo can
        /// contribute.
        /// </summary>
        private CamtPosting Map(CamtParsingSettings camtParsingSettings, Entry entry) =>
            new CamtPosting
            {
                Amount = entry.Amount,
                AmountFc = entry.FcAmount == 0 ? entry.Amount : entry.FcAmount,
                CurrencyCode = entry.Currency,
                Id = entry.AcctSvcrRef,
                ExchangeRate = entry.ExchangeRate,
                IsDebit = entry.CreditDebitCode == CreditDebitCode.Debit,
                PostingType = CamtPostingType.MainPosting,
                Text = GetText(camtParsingSettings, entry, null)
            };

        /// <summary>
        /// A charge posting uses the charge amount for both Amount and AmountFc and has no Id or
        /// text.
        /// </summary>
        private CamtPosting Map(ChargeRecord charge) =>
            new CamtPosting
            {
                Amount = charge.Amount,
                AmountFc = charge.Amount,
                CurrencyCode = charge.Currency,
                IsDebit = charge.CreditDebitCode == CreditDebitCode.Debit,
                PostingType = CamtPostingType.Charge
            };

        /// <summary>
        /// The text is built at entry level, as in the entry-only overload, so the detail adds
        /// nothing to it.
        /// </summary>
        private CamtPosting Map(CamtParsingSettings camtParsingSettings, Entry entry, EntryDetails entryDetail) =>
            new CamtPosting
            {
                Amount = entryDetail.Amount,
                AmountFc = entryDetail.FcAmount == 0 ? entryDetail.Amount : entryDetail.FcAmount,
                CurrencyCode = entryDetail.Currency,
                Id = entryDetail.PaymentID,
                ExchangeRate = entryDetail.ExchangeRate,
                IsDebit = entryDetail.CreditDebitCode == CreditDebitCode.Debit,
                PostingType = CamtPostingType.MainPosting,
                Text = GetText(camtParsingSettings, entry, null)
            };

        /// <summary>
        /// The only posting kind that carries a reference, a party name and remittance info taken
        /// from the transaction detail.
        /// </summary>
        private CamtPosting Map(CamtParsingSettings camtParsingSettings, Entry entry, TransactionDetails transactionDetail)
        {
            var amount = transactionDetail.Amount;
            var amountFc = transactionDetail.FcAmount == 0 ? transactionDetail.Amount : transactionDetail.FcAmount;
            var currencyCode = transactionDetail.Currency;
            var exchangeRate = transactionDetail.ExchangeRate;

            return new CamtPosting
            {
                Amount = amount,
                AmountFc = amountFc,
                CurrencyCode = currencyCode,
                Id = transactionDetail.PaymentID,
                ExchangeRate = exchangeRate,
                IsDebit = transactionDetail.CreditDebitCode == CreditDebitCode.Debit,
                ReferenceNumber = transactionDetail.Ref,
                PartyName = GetPartyName(transactionDetail),
                Text = GetText(camtParsingSettings, entry, transactionDetail),
                RemittanceInfo = transactionDetail.RemittanceInfo,
                PostingType = CamtPostingType.MainPosting
            };
        }

        /// <summary>
        /// Any code other than Debit returns the creditor's name and Debit returns the debtor's
        /// name; either is null when that party is missing.
        /// </summary>
        private string GetPartyName(TransactionDetails transactionDetail)
        {
            if (transactionDetail.CreditDebitCode != CreditDebitCode.Debit)
            {
                return transactionDetail.RltdPties.Cdtr?.Nm;
            }

            return transactionDetail.RltdPties.Dbtr?.Nm;
        }

        /// <summary>
        /// Joins the non-blank texts of the configured fields with ", " in settings order. For
        /// example, RemittanceInfo "Invoice 7" plus a blank AdditionalInfo gives "Invoice 7". If
        /// every field is blank, the transaction detail's Ref is used when a detail is present.
        /// </summary>
        private string GetText(CamtParsingSettings settings, Entry entry, TransactionDetails transactionDetail)
        {
            var texts = settings.TextFields.Select(x => GetTextFromField(x, entry, transactionDetail)).Where(x => !string.IsNullOrWhiteSpace(x)).ToArray();
            var text = string.Join(", ", texts);

            if (string.IsNullOrWhiteSpace(text) && transactionDetail != null)
            {
                return transactionDetail.Ref;
            }

            return text;
        }

        private string GetTextFromField(TextField textField, Entry entry, TransactionDetails transactionDetail)
        {
            switch (textField)
            {
                // The EndToEndId setting yields the party name chosen by GetPartyName.
                case TextField.EndToEndId: return transactionDetail != null ? GetPartyName(transactionDetail) : string.Empty;
                case TextField.RemittanceInfo: return transactionDetail != null ? transactionDetail.RemittanceInfo : string.Empty;
                case TextField.Refence: return transactionDetail != null ? transactionDetail.Ref : string.Empty;
                // The only field that still yields text when no transaction detail is given.
                case TextField.AdditionalInfo: return entry.AddtlNtryInf;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Only Date, ValueDate and IsDebtorPayment are compared; amounts, currency and direction
        /// are not, so transactions that differ only in those still merge.
        /// </summary>
        private bool Compare(CamtTransaction transaction1, CamtTransaction transaction2)
        {
            return transaction1.Date == transaction2.Date &&
                    transaction1.ValueDate == transaction2.ValueDate &&
                    transaction1.IsDebtorPayment == transaction2.IsDebtorPayment;
        }
    }
}
