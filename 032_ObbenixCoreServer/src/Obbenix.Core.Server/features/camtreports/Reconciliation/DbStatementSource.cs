/*
 * Builds the ledger-side statement that a CAMT bank statement is reconciled against. Parse finds
 * the client's one active bank account matching the statement's account number or IBAN. It takes
 * opening and closing balances from the balance provider and loads the non-deleted transactions
 * dated in the statement range that post to that account. It then links CAMT entries whose payment
 * id resolves to a payment order detail with the matching payment-run transaction, adding that
 * transaction if the date range missed it. LoadTransactions does the projection for both queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Data;
using Obbenix.Core.Data.Model;
using Obbenix.Core.Server.Infrastructure;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Server.Accounting.Balance;
using Obbenix.Core.Common.Accounting.Balance;
using Obbenix.Core.Common.Localization;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public class DbStatementSource : ITargetStatementSource
    {        
        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;
        private readonly IBalanceProvider _balanceProvider;

        private readonly ITextLocalizer _localizer;

        /// <summary>
        /// Created here rather than injected, so every Parse call on this instance uses the same
        /// parser.
        /// </summary>
        private readonly IPaymentIdParser _paymentIdParser = new PaymentIdParser();

        public DbStatementSource(
            ObbenixContext context,
            IClientContextAccessor clientContext,
            IBalanceProvider balanceProvider,
            ITextLocalizer localizer)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
            _balanceProvider = balanceProvider ?? throw new ArgumentNullException(nameof(balanceProvider));
            _localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        }

        public async Task<DbStatement[]> Parse(CamtStatement Source, CancellationToken cancellationToken)
        {           
            var accountsToFetch = _context.BankAccounts.Where(ba => ba.ClientFID == _clientContext.ClientId && ba.IsInactive == false);

            // The account number takes precedence; the IBAN is matched only when the account
            // number is null or empty.
            if (!string.IsNullOrEmpty(Source.AccountNumber))
            {
                accountsToFetch = accountsToFetch.Where(ba => ba.AccountNum == Source.AccountNumber);
            } 
            else
            {
                accountsToFetch = accountsToFetch.Where(ba => ba.Iban == Source.IBAN);
            }

            var accounts = await accountsToFetch.ToListAsync(cancellationToken);
            if (accounts.Count == 0)
            {
                // Returns null rather than an empty array when no active account matches, so
                // callers must check for null.
                return null;
            }
            else if (accounts.Count > 1)
            {
                // An ambiguous match throws instead of picking one account, since balances and
                // postings would otherwise come from an arbitrary account.
                throw new Exception(_localizer.LocalizeFormatted("There are more than one bank account with the same accountNum or IBAN:{0}", Source.IBAN ?? Source.AccountNumber));
            }

            var bankAccount = accounts[0];

            var statement = new DbStatement
            {
                DateFrom = Source.DateFrom,
                DateUntil = Source.DateUntil
            };

            var balanceCf = await _balanceProvider.GetBalanceCf(bankAccount.AccountFID, Source.DateFrom, cancellationToken);
            var balanceUntil = await _balanceProvider.GetBalance(bankAccount.AccountFID, Source.DateFrom, Source.DateUntil, cancellationToken);

            // Balances are debit minus credit, so debits of 500 and credits of 200 give 300, and a
            // credit-heavy account gives a negative value.
            statement.BalanceFrom = balanceCf.DebitAmountFc - balanceCf.CreditAmountFc;
            statement.BalanceUntil = balanceUntil.DebitAmountFc - balanceUntil.CreditAmountFc;
            
            // Both ends of the date range are inclusive, and a transaction qualifies if any of its
            // postings hits the bank account's ledger account.
            var dbQuery = _context.Transactions.Where(t => !t.IsDeleted && (t.DocDate >= Source.DateFrom) && (t.DocDate <= Source.DateUntil) && (t.Postings.Any(p => p.AccountFID == bankAccount.AccountFID)));
            
            var dbTransactions = LoadTransactions(_context, dbQuery, bankAccount.AccountFID);
            // Keyed by TransactionID so the matching loop below can find an already loaded
            // transaction without scanning the list.
            var dbTransactionsDict = new Dictionary<Guid, DbTransaction>();
            foreach (var dbTrx in dbTransactions)
            {
                dbTransactionsDict.Add(dbTrx.TransactionID, dbTrx);
            }
            
            if (Source.Transactions != null)
            {
                foreach (var camtTrx in Source.Transactions)
                {
                    _paymentIdParser.Parse(camtTrx.Id, out var orderNumber, out var orderDate, out var paymentRunNum, out var _);
                    // The parser reports -1 for parts it could not read; both the order number and
                    // the payment run number must be present to look up an order detail.
                    if (orderNumber != -1 && paymentRunNum != -1)
                    {
                        // Runs one synchronous query per CAMT entry, scoped to the current client
                        // through the order's fiscal year.
                        var orderDetail = _context.PaymentOrderDetails
                            .FirstOrDefault(pod => pod.PaymentOrder.FiscalYear.ClientFID == _clientContext.ClientId && pod.PaymentNum == paymentRunNum && pod.PaymentOrder.OrderNum == orderNumber && pod.PaymentOrder.CreationDate == orderDate);

                        if (orderDetail != null)
                        {
                            // Not filtered by date, so a payment-run transaction posted outside
                            // the statement range can still be linked.
                            dbQuery = _context.Transactions.Where(t => t.TransactionID == orderDetail.PaymentRunFID && t.Postings.Any(p => p.AccountFID == bankAccount.AccountFID));
                            var payment = LoadTransactions(_context, dbQuery, bankAccount.AccountFID).FirstOrDefault();
                            if (payment != null)
                            {
                                // An already loaded transaction only gets the CAMT id. A new one
                                // is added to both the dictionary and the list, so a later CAMT
                                // entry for the same payment updates that object (the last id
                                // wins) instead of adding a duplicate.
                                if (dbTransactionsDict.ContainsKey(payment.TransactionID))
                                {
                                    dbTransactionsDict[payment.TransactionID].Id = camtTrx.Id;
                                }
                                else
                                {
                                    payment.Id = camtTrx.Id;
                                    dbTransactionsDict.Add(payment.TransactionID, payment);
                                    dbTransactions.Add(payment);
                                } 
                            }
                        }
                    }
                }
            }

            // Date-range transactions come first in query order, followed by payments appended by
            // the matching loop.
            statement.Transactions = dbTransactions.ToArray();

            return new DbStatement[] { statement };
        }

        /// <summary>
        /// The GroupJoin followed by SelectMany with DefaultIfEmpty forms a left join with
        /// Payments, so transactions without a payment row are kept and get PaymentTransactionType
        /// -1. Postings are narrowed to the given account, and ReferenceNumber is empty when a
        /// posting has no invoice.
        /// </summary>
        private List<DbTransaction> LoadTransactions(ObbenixContext context, IQueryable<Transaction> transaction, int accountId)
        {
            return transaction.Where(t => t.IsDeleted == false)
                .GroupJoin(context.Payments,
                    t => t.TransactionID,
                    pmt => pmt.PaymentID,
                    (t, pmt1) => new { t, pmt1 })
                .SelectMany(t => t.pmt1.DefaultIfEmpty(), (h0, pmt2) => new DbTransaction
                {
                    TransactionID = h0.t.TransactionID,
                    TransactionType = h0.t.TransactionTypeFID,
                    PaymentTransactionType = pmt2 == null ? -1 : pmt2.PaymentTransactionTypeFID,
                    DocNum = h0.t.DocNum.ToString(),
                    Date = h0.t.DocDate,
                    Confirmed = h0.t.IsConfirmed,
                    Postings = h0.t.Postings.Where(p => p.AccountFID == accountId && p.TransactionFID == h0.t.TransactionID)
                        .Select(p => new DbPosting
                        {
                            TransactionFID = h0.t.TransactionID,
                            TransactionType = h0.t.TransactionTypeFID,
                            Amount = p.FcAmount,
                            CurrencyCode = p.Account.Currency.IsoCode,
                            AmountFc = p.Amount,
                            Text = p.Text,
                            IsDebit = p.IsDebit,
                            ReferenceNumber = p.Invoice == null ? string.Empty : p.Invoice.PayslipCode,
                            PartyName = "TODO: partyName"
                        }).ToArray()
                }).ToList();
        }
    }
}
