/*
 * Builds the database-side counterpart of a CAMT bank statement. It resolves the one bank account
 * that matches the statement's account number or IBAN and computes two balances from the balance
 * provider. It then loads that account's postings for the statement period, widened to cover every
 * value date in the statement, and groups them into transactions. For each statement transaction
 * whose id parses as a payment id, it follows the payment order to its payment run's postings and
 * attaches the mapped transaction, merging bank ids when several bank entries point at the same
 * one. MapTransactions is the shared grouping step for both the period postings and the per-order
 * postings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Providers.BankAccounts.DTO;
using Obbenix.Core.Application.Providers.PaymentOrders;
using Obbenix.Core.Application.Providers.PaymentOrders.DTO;
using Obbenix.Core.Application.Providers.Postings;
using Obbenix.Core.Application.Providers.Postings.DTO;
using Obbenix.Core.Application.Services.Accounting.Balance;
using Obbenix.Core.Common.Localization;
using Obbenix.Core.Common.Reconciliation.Entities;
using Posting = Obbenix.Core.Application.Providers.Postings.DTO.Posting;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    /// <summary>
    /// DbStatementSource is used to create a Database statement seed for a CamtStatement
    /// It contains all transactions of the listed bank account for a given camt period from the Obbenix DB
    /// </summary>
    public class DbStatementSource : ITargetStatementSource
    {
        readonly IBalanceProvider _balanceProvider;
        readonly ITextLocalizer _localizer;
        readonly IBankAccountSelector _bankAccountSelector;
        /// <summary>
        /// This is the only collaborator built here rather than passed in; Parse uses it to split a
        /// bank transaction id into order number, order date and payment number.
        /// </summary>
        readonly IPaymentIdParser _paymentIdParser = new PaymentIdParser();
        readonly IPaymentOrdersProvider _paymentOrdersProvider;
        readonly IPostingsProvider _postingProvider;

        public DbStatementSource(IBalanceProvider balanceProvider,
            ITextLocalizer localizer,
            IBankAccountSelector bankAccountSelector,
            IPostingsProvider postingaProvider,
            IPaymentOrdersProvider paymentOrdersProvider)
        {
            // Every dependency is required, so a null argument fails at construction with
            // ArgumentNullException rather than later inside Parse.
            _balanceProvider = balanceProvider ?? throw new ArgumentNullException(nameof(balanceProvider));
            _localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
            _bankAccountSelector = bankAccountSelector ?? throw new ArgumentNullException(nameof(bankAccountSelector));
            _postingProvider = postingaProvider ?? throw new ArgumentNullException(nameof(postingaProvider));
            _paymentOrdersProvider = paymentOrdersProvider ?? throw new ArgumentNullException(nameof(paymentOrdersProvider));
        }

        /// <summary>
        /// Creates the statement corresponding to the given source from the Obbenix DB
        /// </summary>
        public async Task<DbStatement[]> Parse(CamtStatement Source, CancellationToken cancellationToken)
        {
            var accountList = await _bankAccountSelector.GetBankAccount(Source.AccountNumber, Source.IBAN, cancellationToken);

            // No matching account means there is no database counterpart, so Parse returns null
            // instead of an empty array, and callers must handle that.
            if (accountList.Count == 0)
                return null;

            // Several matches are treated as an error; the message names the IBAN, or the account
            // number when the IBAN is null.
            if (accountList.Count > 1)
                throw new Exception(_localizer.LocalizeFormatted("There are more than one bank account with the same accountNum or IBAN:{0}", Source.IBAN ?? Source.AccountNumber));
           
            var bankAccount = accountList[0];

            #region create the result statement and calc the balance
            // The period comes from the bank statement, but the account identity, key-currency
            // flag and currency code come from the database record.
            var statement = new DbStatement
            {
                DateFrom = Source.DateFrom,
                DateUntil = Source.DateUntil,
                AccountNumber = bankAccount.AccountNum,
                IBAN = bankAccount.IBAN,
                IsKeyCurrency = bankAccount.IsKeyCurrency,
                CurrencyCode = bankAccount.Account.Currency.Code
            };

            // calculates the start saldo and the end saldo for the period of the CAMT-Statement
            var balanceCf = await _balanceProvider.GetBalanceCf(bankAccount.Account.Code, Source.DateFrom, cancellationToken);
            // Both balances are foreign-currency debit minus credit. For example, a
            // carried-forward debit of 1500 and credit of 400 gives a BalanceFrom of 1100.
            // BalanceUntil comes from GetBalance over DateFrom to DateUntil.
            var balanceFrom = await _balanceProvider.GetBalance(bankAccount.Account.Code, Source.DateFrom, Source.DateUntil, cancellationToken);
            statement.BalanceFrom = balanceCf.DebitAmountFc - balanceCf.CreditAmountFc;
            statement.BalanceUntil = balanceFrom.DebitAmountFc - balanceFrom.CreditAmountFc;

            // The posting window starts as the statement period and is only ever widened, never
            // narrowed.
            var startDate = Source.DateFrom;
            var endDate = Source.DateUntil;        
            // preload all postings in theird transactions for the given timeperiode from the obbenix db
            if (Source.Transactions != null && Source.Transactions.Length > 0)
            {
                // If the earliest value date lies two days before DateFrom, postings are loaded
                // from that earlier day, so bookings dated just outside the period can still be
                // matched.
                DateTime minDate = Source.Transactions.Select(t => t.ValueDate).Min();
                if (minDate < startDate)
                    startDate = minDate;

                DateTime maxDate = Source.Transactions.Select(t => t.ValueDate).Max();
                if (maxDate > endDate)
                    endDate = maxDate;
            }
            #endregion
            // map the postings to transactions ... a transaction can contain multiple postings
            var postings = await _postingProvider.GetPostingsByDatesAndAccountCode(startDate, endDate, bankAccount.Account.Code, cancellationToken);

            // A List is kept here because transactions found through payment orders are appended
            // to it further down.
            var allTransactions = MapTransactions(postings, bankAccount.Account.Code);

            // for faster access
            Dictionary<Guid, DbTransaction> addedTransactions = new Dictionary<Guid, DbTransaction>();
            // Dictionary.Add would throw on a duplicate key, but MapTransactions yields one
            // transaction per transaction id, so each key appears once.
            foreach (var t in allTransactions)
                addedTransactions.Add(t.TransactionID, t);

            // this loop is for merging different transactions in case the transaction in obbenix
            // is splitted but it is only one payment in bank statement
            if (Source.Transactions != null)
            {
                foreach (var transaction in Source.Transactions)
                {
                    // Statement transactions without an id, or whose id does not parse as a
                    // payment id, are skipped and never add anything.
                    if (String.IsNullOrWhiteSpace(transaction.Id) == false)
                    {
                        if (_paymentIdParser.Parse(transaction.Id,out int orderNumber, out DateTime orderDate, out int paymentNum))
                        {
                            PaymentOrderDetail orderDetails = await _paymentOrdersProvider.GetDetails(orderNumber, orderDate, paymentNum, cancellationToken);

                            // A payment id with no matching payment order is ignored.
                            if (orderDetails != null)
                            {
                                //Get the posting of the transaction based on the linked paymentrun
                                var orderPostings = await _postingProvider.GetByTransactionId(orderDetails.PaymentRunId, cancellationToken);
                                // Only the first grouped transaction built from the payment run's
                                // postings is used; any other groups are dropped.
                                var orderTransaction = MapTransactions(orderPostings, bankAccount.Account.Code).FirstOrDefault();
                                if(orderTransaction != null)
                                {
                                    // The role check decides whether the order's transaction fits
                                    // this bank entry. Role 1 is accepted whatever the direction,
                                    // role 2 only for a debtor payment, and role 3 only for a
                                    // non-debtor payment. Any other role is never attached.
                                    bool createTransaction = false;
                                    //valid for splitt and combined payments that create a seperate bank transactions for more than 1 invoice
                                    //check if the roleflows of the original payment and the new transaction are the same
                                    if (orderTransaction.PersonRole == 1)
                                    {
                                        //for outgoing this is not posible
                                        //because payment must be connected to the creditorAccountNumber and name
                                        createTransaction = true; 
                                    }
                                    else if (orderTransaction.PersonRole == 2 &&  transaction.IsDebtorPayment == true)
                                    {
                                        createTransaction = true;
                                    }
                                    else if (orderTransaction.PersonRole == 3 && transaction.IsDebtorPayment == false)
                                    {
                                        createTransaction = true;
                                    }
                                    if (createTransaction)
                                    {
                                        //Add to dictionary 
                                        if (addedTransactions.TryGetValue(orderTransaction.TransactionID, out var copiedTransaction))
                                        {
                                            // An empty Id marks a transaction already claimed by
                                            // different bank ids, so it stays empty. A non-null Id
                                            // that differs from this bank id is cleared to empty;
                                            // otherwise, when the Id is null or equal, it takes
                                            // this id. For example, bank ids A, B and C in turn
                                            // give A, then empty, then empty.
                                            if (copiedTransaction.Id != string.Empty)
                                            {
                                                if (copiedTransaction.Id != null && 
                                                        copiedTransaction.Id != transaction.Id)
                                                    copiedTransaction.Id = string.Empty; 
                                                else
                                                    addedTransactions[orderTransaction.TransactionID].Id = transaction.Id;
                                            }
                                        }
                                        else
                                        {
                                            // A new transaction is stored in both the dictionary
                                            // and the list, so a later bank entry that reaches the
                                            // same transaction id goes through the merge branch
                                            // instead of adding a duplicate.
                                            orderTransaction.Id = transaction.Id;
                                            addedTransactions.Add(orderTransaction.TransactionID, orderTransaction);
                                            allTransactions.Add(orderTransaction);
                                        }                                        
                                    }
                                }
                            }
                        }
                    }
                }
            }
       
            // The result holds the period transactions followed by any transactions appended
            // through payment orders.
            statement.Transactions = allTransactions.ToArray();

            // A successful parse always yields a single-element array.
            return new DbStatement[] { statement };            
        }
        /// <summary>
        /// Internal helper for preload. Mapes postings to transactions
        /// </summary>
        private List<DbTransaction> MapTransactions(IEnumerable<Posting> postings, string accountCode)
        {
            // Groups postings by transaction id and builds one DbTransaction per group. An empty
            // input gives an empty list, and a null input throws in the foreach.
            var allTransactions = new List<DbTransaction>();

            // convert the postings recieved from obbenix to DBTransaction and group the transaction by its transactionID
            var temp = new Dictionary<Guid, List<Posting>>();
            foreach (var p in postings)
            {
                List<Posting> tmpPostings;
                // The first posting seen for a transaction id creates its list; later postings
                // with the same id are appended to it.
                if (!temp.TryGetValue(p.TransactionId, out tmpPostings))
                {
                    tmpPostings = new List<Posting>();
                    temp[p.TransactionId] = tmpPostings;
                }
                tmpPostings.Add(p);
            }

            foreach (var g in temp.Values)
            {
                // Header fields come from the group's first posting. Postings keeps only entries
                // on the given account code that are not sub-postings, so it can be empty even
                // though ReferenceNumbers and HasFcInvoices look at every posting in the group.
                allTransactions.Add(new DbTransaction()
                {
                    TransactionID = g[0].TransactionId,
                    TransactionType = g[0].TransactionType,
                    PaymentTransactionType = g[0].PaymentTransactionType,
                    PersonRole = g[0].PersonRoleFID,
                    DocNum = g[0].DocNum.ToString(),
                    RawId = g[0].TransactionRawId,
                    Date = g[0].Date,
                    Confirmed = g[0].IsConfirmed,
                    Postings = g.Where(p => p.AccountCode == accountCode && (p.PostingType != (int)PostingType.SubPosting))
                                .Select(p => new DbPosting {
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
                                    IsInvoiceKeyCurrency = p.IsInvoiceKeyCurrency,
                                    InvoiceFID = p.InvoiceId.GetValueOrDefault()
                                }).ToArray(),
                    ReferenceNumbers = g.Select(p => p.ReferenceNumber).Where(r => !string.IsNullOrEmpty(r)).ToArray(),
                    HasFcInvoices = g.Any(p => p.InvoiceId.GetValueOrDefault() != Guid.Empty && !p.IsInvoiceKeyCurrency)
                });
            }

            return allTransactions;
        }        
    }
}
