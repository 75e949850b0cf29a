/*
 * Converts source postings into contra postings for the account given by accountCode. It drops
 * open-stock-item and deleted postings, folds VAT into the amount, flips each posting's side and
 * groups the rest by TransactionId. For each transaction, a helper merges postings of one invoice
 * into the first one seen. It keeps the posting on the given account as the main posting and the
 * others as contra postings, and re-splits the main posting's foreign amount across them after
 * every addition. Only unmerged postings on other accounts are returned, ordered by date, and
 * every kept posting is changed in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AutoMapper;

using Microsoft.Extensions.Logging;

using Obbenix.Core.Application.Providers.Postings;
using Obbenix.Core.Application.Providers.Postings.DTO;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using Obbenix.Core.Common.Localization;
using Obbenix.Core.Domain.Shared.ValueObjects;
using Posting = Obbenix.Core.Application.Providers.Postings.DTO.Posting;
using PostingType = Obbenix.Core.Application.Providers.Postings.DTO.PostingType;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization
{
    public class TargetPostingPreprocessor
    {
        /// <summary>
        /// Later postings can be merged into earlier ones, so a posting already in the result list
        /// may still change until the loop ends.
        /// </summary>
        public IReadOnlyList<Posting> GetContraPostings(IEnumerable<Posting> sourcePostings, string accountCode)
        {
            var filteredPostings = new List<Posting>();

            // There is one helper per TransactionId, so merging and foreign-amount splitting never
            // cross transactions.
            IDictionary<Guid, Transaction> transactions = new Dictionary<Guid, Transaction>();

            foreach (var posting in sourcePostings)
            {
                if (posting.PostingType == (int)PostingType.OpenStockItem || posting.IsDeleted)
                {
                    continue;
                }

                // A posting on the VAT account keeps its amount, and any other posting adds its
                // VAT. For example, Amount 100 with VatAmount 19 becomes 119. VAT is then zeroed
                // so it is not counted twice.
                posting.Amount = posting.AccountCode == posting.VatAccountCode
                                     ? posting.Amount
                                     : posting.Amount + posting.VatAmount;

                posting.VatAmount = decimal.Zero;
                posting.FcAmount = posting.AccountCode == posting.VatAccountCode
                                       ? posting.FcAmount
                                       : posting.FcAmount + posting.VatFcAmount;

                posting.VatFcAmount = decimal.Zero;

                // The contra view books each amount on the opposite side.
                posting.IsDebit = !posting.IsDebit;

                if (!transactions.TryGetValue(posting.TransactionId, out var transaction))
                {
                    transaction = new Transaction(accountCode);
                    transactions.Add(posting.TransactionId, transaction);
                }

                if (transaction.AddPosting(posting))
                {
                    filteredPostings.Add(posting);
                }
            }

            // OrderBy is stable, so postings with equal dates keep their input order.
            return filteredPostings.OrderBy(p => p.Date).ToList();
        }

        /// <summary>
        /// Holds one transaction's main posting on the given account, its contra postings on other
        /// accounts, and the first posting seen for each invoice id.
        /// </summary>
        private class Transaction
        {
            private string _accountCode;
            private Posting _mainPosting;
            private List<Posting> _contraPostings;
            private IDictionary<Guid, Posting> _invoicePostings;

            public Transaction(string accountCode)
            {
                _accountCode = accountCode;
            }

            public bool AddPosting(Posting posting)
            {
                // A missing InvoiceId becomes Guid.Empty, which skips invoice grouping, so such a
                // posting is never merged here.
                var invoiceId = posting.InvoiceId.GetValueOrDefault();

                var merged = false;

                if (invoiceId != Guid.Empty)
                {
                    if (_invoicePostings == null)
                    {
                        _invoicePostings = new Dictionary<Guid, Posting>();
                    }

                    // A later posting of the same invoice is folded into the first one, even when
                    // the two are on different accounts.
                    if (_invoicePostings.TryGetValue(invoiceId, out var existingInvoicePosting))
                    {
                        MergePosting(existingInvoicePosting, posting);

                        merged = true;
                    }
                    else
                    {
                        _invoicePostings.Add(invoiceId, posting);
                    }
                }

                RefreshPostings(posting, merged);
                RecalculateFcAmount();

                // True only for a posting that was not merged and is not on the given account, so
                // it is returned as a new contra posting.
                return !merged && posting.AccountCode != _accountCode;
            }

            private void RecalculateFcAmount()
            {
                // The split runs only when a main posting and contra postings both exist and the
                // main posting is in a foreign currency with a usable rate (neither 1 nor 0).
                if (_mainPosting != null && _contraPostings != null && _mainPosting.ExchangeRate != decimal.One
                    && _mainPosting.ExchangeRate != decimal.Zero && !_mainPosting.IsKeyCurrency)
                {
                    var totalAmount = AccountingAmountBuilder.Create()
                        .OfCurrency(_mainPosting.CurrencyCode)
                        .WithForeignAmount(_mainPosting.FcAmount)
                        .WithAmount(_mainPosting.Amount)
                        .WithExchangeRate(_mainPosting.ExchangeRate)
                        .Build();

                    // This starts the running sum at zero in the same type as the total.
                    var rest = totalAmount - totalAmount;

                    for (var i = 0; i < _contraPostings.Count; i++)
                    {
                        var contraPosting = _contraPostings[i];

                        AccountingAmount currentAccountingAmount;

                        if (i < _contraPostings.Count - 1)
                        {
                            var amountBuilder = AccountingAmountBuilder.Create()
                                .OfCurrency(_mainPosting.CurrencyCode)
                                .WithAmount(contraPosting.Amount)
                                .WithExchangeRate(_mainPosting.ExchangeRate);

                            // The contra's own foreign amount is used only when it shares the main
                            // posting's rate; otherwise the builder gets just the amount and the
                            // main rate.
                            if (contraPosting.ExchangeRate == _mainPosting.ExchangeRate)
                            {
                                amountBuilder.WithForeignAmount(contraPosting.FcAmount);
                            }

                            currentAccountingAmount = amountBuilder
                                                          .Build().Round();

                            rest += currentAccountingAmount;
                        }
                        else
                        {
                            // The last contra posting takes the remainder, so the contras add up
                            // exactly to the total. For example, with a total of 100.00 and
                            // rounded shares of 33.33 and 33.33, the last one gets 33.34.
                            currentAccountingAmount = totalAmount - rest;
                        }

                        contraPosting.CurrencyCode = currentAccountingAmount.CurrencyAmount.Currency.Code;
                        contraPosting.FcAmount = currentAccountingAmount.CurrencyAmount.Value;
                        contraPosting.ExchangeRate = currentAccountingAmount.CurrencyAmount.ExchangeRate.Rate;
                        contraPosting.IsKeyCurrency = _mainPosting.IsKeyCurrency;
                    }
                }
            }

            private void RefreshPostings(Posting posting, bool wasMerged)
            {
                if (posting.AccountCode == _accountCode)
                {
                    if (_mainPosting == null)
                    {
                        _mainPosting = posting;
                    }
                    else if (!wasMerged || _invoicePostings[posting.InvoiceId.Value] != _mainPosting)
                    {
                        MergePosting(_mainPosting, posting);
                    }
                }
                else
                {
                    // A merged posting's amount already sits in its invoice posting, so it does
                    // not become a contra posting of its own.
                    if (!wasMerged)
                    {
                        if (_contraPostings == null)
                        {
                            _contraPostings = new List<Posting>();
                        }

                        _contraPostings.Add(posting);
                    }
                }
            }

            private void MergePosting(Posting firstPosting, Posting secondPosting)
            {
                // Postings on the same side add up and postings on opposite sides net out.
                var multiplier = firstPosting.IsDebit == secondPosting.IsDebit ? 1 : -1;

                firstPosting.Amount += secondPosting.Amount * multiplier;
                firstPosting.FcAmount += secondPosting.FcAmount * multiplier;

                // The result is kept non-negative by flipping the side. For example, a debit of
                // 100 merged with a credit of 150 gives -50, which becomes a credit of 50.
                if (firstPosting.Amount < decimal.Zero)
                {
                    firstPosting.Amount = -firstPosting.Amount;
                    firstPosting.FcAmount = -firstPosting.FcAmount;
                    firstPosting.IsDebit = !firstPosting.IsDebit;
                }
            }
        }
    }
}
