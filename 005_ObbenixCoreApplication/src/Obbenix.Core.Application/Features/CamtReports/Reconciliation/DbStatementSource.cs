/*
 * Builds the database-side counterpart of a CAMT bank statement for reconciliation. Parse finds
 * the one bank account matching the statement's account number or IBAN, takes opening and closing
 * balances from the ledger, and turns that account's postings for the statement period into
 * transactions through MapTransactions. It then reads payment ids from the CAMT transactions,
 * finds the matching payment order detail, and stamps that id on the related ledger transaction,
 * appending the transaction when the period's postings did not already include it. The result is a
 * one-element array, or null when no account matches.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;

using Obbenix.Core.Domain.BankAccounts;
using Obbenix.Core.Server.Domain.Accounting.Balance;
using Obbenix.Core.Common.Extensions;
using Obbenix.Core.Common.Localization;
using Obbenix.Core.Common.Reconciliation.Entities;
using Posting = Obbenix.Core.Server.Domain.Transactions.DTO.Posting;
using Obbenix.Core.Server.Domain.Transactions;
using Obbenix.Core.Server.Domain.Transactions.DTO;
using Obbenix.Core.Server.Domain.PaymentOrders;
using Obbenix.Core.Server.Domain.PaymentOrders.DTO;
using Obbenix.Core.Server.Features.CamtReports.Reconciliation;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public class DbStatementSource : ITargetStatementSource
    {
        private readonly IBalanceProvider _balanceProvider;
        private readonly ITextLocalizer _localizer;
        private readonly IBankAccountSelector _bankAccountSelector;
        private readonly IPostingRepository _postingRepository;
        private readonly IPaymentOrderRepository _paymentOrderRepository;
        /// <summary>
        /// Created here rather than injected, and shared by every Parse call on this instance.
        /// </summary>
        private readonly IPaymentIdParser _paymentIdParser = new PaymentIdParser();

        public DbStatementSource(IBalanceProvider balanceProvider,
            ITextLocalizer localizer,
            IBankAccountSelector bankAccountSelector,
            IPostingRepository postingRepository,
            IPaymentOrderRepository paymentOrderRepository)
        {
            _balanceProvider = balanceProvider ?? throw new ArgumentNullException(nameof(balanceProvider));
            _localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
            _bankAccountSelector = bankAccountSelector ?? throw new ArgumentNullException(nameof(bankAccountSelector));
            _postingRepository = postingRepository ?? throw new ArgumentNullException(nameof(postingRepository));
            _paymentOrderRepository = paymentOrderRepository ?? throw new ArgumentNullException(nameof(paymentOrderRepository));
        }
        /// <summary>
        /// Returns null, not an empty array, when no bank account matches, so callers must handle
        /// null as well as the single-statement array.
        /// </summary>
        public async Task<DbStatement[]> Parse(CamtStatement Source, CancellationToken cancellationToken)
        {
            var bankAccounts = 
                await _bankAccountSelector.GetBankAccount(Source.AccountNumber, Source.IBAN, cancellationToken);

            // Zero matches yields null. More than one throws, and the message shows the IBAN, or
            // the account number when the IBAN is null.
            if (bankAccounts.Count == 0)
            {
                return null;
            }
            else if (bankAccounts.Count > 1)
                throw new Exception(_localizer.LocalizeFormatted("There are more than one bank account with the same accountNum or IBAN:{0}", Source.IBAN ?? Source.AccountNumber));
            var bankAccount = bankAccounts[0];
            var statement = new DbStatement()
            {
                DateFrom = Source.DateFrom,
                DateUntil = Source.DateUntil
            };

            // The opening balance comes from the carried-forward balance at DateFrom, and the
            // closing balance from the balance over DateFrom to DateUntil. Both use
            // foreign-currency amounts as debit minus credit, so debit 500 and credit 200 give
            // 300.
            var balanceCf = await _balanceProvider.GetBalanceCf(bankAccount.Account.Code, Source.DateFrom, cancellationToken);
            var currentPeriodBalance = await _balanceProvider.GetBalance(bankAccount.Account.Code, Source.DateFrom, Source.DateUntil, cancellationToken);
            statement.BalanceFrom = balanceCf.DebitAmountFc - balanceCf.CreditAmountFc;
            statement.BalanceUntil = currentPeriodBalance.DebitAmountFc - currentPeriodBalance.CreditAmountFc;

            var postings = await _postingRepository.GetTransactionByDatesAndAccountCode(Source.DateFrom, Source.DateUntil, bankAccount.Account.Code, cancellationToken);
            var allTransactions = MapTransactions(postings, bankAccount.Account.Code);
            // Keyed by TransactionID so later CAMT matches can find a transaction already in
            // allTransactions. MapTransactions emits one entry per TransactionId, so the Add calls
            // below cannot hit a duplicate key.
            var addedTransactions = new Dictionary<Guid, DbTransaction>();
            foreach(var trans in allTransactions)
            {
                addedTransactions.Add(trans.TransactionID, trans);
            }
            //Extracting payment id from camt statement
            if (Source.Transactions != null)
            {
                foreach (var transaction in Source.Transactions)
                {

                    // Only ids the parser can split into order id, order date and payment number
                    // are matched. Blank or unparsable ids are skipped.
                    if (!string.IsNullOrWhiteSpace(transaction.Id)
                        && _paymentIdParser.Parse(transaction.Id, out var orderId, out var orderDate, out var paymentNum))
                    {
                        //Get the paymentOrderDetail
                        PaymentOrderDetail paymentOrderDetail =
                            await _paymentOrderRepository.GetDetails(orderId, orderDate, paymentNum, cancellationToken);
                        if (paymentOrderDetail != null)
                        {
                            // The payment run id is used as the transaction id for the lookup.
                            // Only the first mapped transaction is used.
                            var dbPostings = await _postingRepository.GetByTransactionId(paymentOrderDetail.PaymentRunId, cancellationToken);
                            var dbTransaction = MapTransactions(dbPostings, bankAccount.Account.Code).FirstOrDefault();
                            if (dbTransaction != null)
                            {
                                // The dictionary and allTransactions hold the same DbTransaction
                                // object, so setting Id here also updates the list entry. If
                                // several CAMT entries resolve to one transaction, the last id
                                // wins.
                                if (addedTransactions.ContainsKey(dbTransaction.TransactionID))
                                {
                                    addedTransactions[dbTransaction.TransactionID].Id = transaction.Id;
                                    continue;
                                }
                                else
                                {
                                    // A transaction that was not among the period's postings is
                                    // appended. Its Postings contain only this account's legs,
                                    // which can leave the array empty.
                                    dbTransaction.Id = transaction.Id;
                                    addedTransactions.Add(dbTransaction.TransactionID, dbTransaction);
                                    allTransactions.Add(dbTransaction);
                                }
                            }
                        }
                    }
                }
            }
            statement.Transactions = allTransactions.ToArray();
            return new[]
            {
                statement
            };
        }

        /// <summary>
        /// Groups postings by TransactionId and builds one DbTransaction per group. Header fields
        /// come from the group's first posting, and Postings keeps only legs whose AccountCode
        /// equals accountCode. A transaction with no matching legs is still returned. Empty input
        /// gives an empty list.
        /// </summary>
        private List<DbTransaction> MapTransactions(IEnumerable<Posting> postings, string accountCode)
        {
            var transactions = new List<DbTransaction>();

            Dictionary<Guid, List<Posting>> trans = new Dictionary<Guid, List<Posting>>();
            foreach (var p in postings)
            {
                List<Posting> ps;
                // The first posting seen for a TransactionId creates its group, and later postings
                // with that id join the same list.
                if (!trans.TryGetValue(p.TransactionId, out ps))
                {
                    ps = new List<Posting>();
                    trans[p.TransactionId] = ps;
                }
                ps.Add(p);
            }
            foreach (var t in trans.Values)
            {
                // For example, postings A(T1, bank), B(T1, expense) and C(T2, bank) with
                // accountCode bank give T1 holding A only and T2 holding C.
                transactions.Add(new DbTransaction
                {
                    TransactionID = t[0].TransactionId,
                    TransactionType = t[0].TransactionType,
                    PaymentTransactionType = t[0].PaymentTransactionType,
                    DocNum = t[0].DocNum.ToString(),
                    Date = t[0].Date,
                    Confirmed = t[0].IsConfirmed,
                    Postings = t.Where(p => p.AccountCode == accountCode).Select(p =>
                        new DbPosting
                        {
                            TransactionFID = p.TransactionId,
                            TransactionType = p.TransactionType,
                            Amount = p.Amount,
                            CurrencyCode = p.CurrencyCode,
                            AmountFc = p.FcAmount,
                            Text = p.Text,
                            IsDebit = p.IsDebit,
                            ReferenceNumber = p.ReferenceNumber,
                            PartyName = p.PartyName,
                            IsKeyCurrency = p.IsKeyCurrency,
                        }).ToArray()
                });
            }
            // A List is returned so Parse can append matched transactions to it.
            return transactions;
        }
    }
}
