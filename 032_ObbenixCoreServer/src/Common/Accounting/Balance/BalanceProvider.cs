/*
 * Computes account balances for the current client by building, per account, an in-memory account
 * object for the fiscal year that contains a requested date, then caching it. Both public queries
 * first call CheckBalance, which rebuilds the cache entry when the account is missing or the date
 * lies outside the cached year, and then read from that object. A rebuild loads the account, the
 * fiscal year, the previous fiscal year and the balance rows, adds an opening carry-forward for
 * asset and liability accounts, and feeds in the year's grouped postings. Both dictionaries are
 * written together at the end of each rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Common;
using Obbenix.Core.Common.Accounting;
using Obbenix.Core.Common.Accounting.Balance;
using Obbenix.Core.Data;
using Obbenix.Core.Server.Infrastructure;

namespace Obbenix.Core.Server.Accounting.Balance
{
    public class BalanceProvider : IBalanceProvider
    {
        private ObbenixContext _context;
        private IClientContextAccessor _clientContext;

        /// <summary>
        /// Cached account object per account id, holding the data of one fiscal year only.
        /// </summary>
        private Dictionary<int, Account> _balances = new Dictionary<int, Account>();

        /// <summary>
        /// Inclusive start and end dates of the fiscal year each cached account was built for.
        /// </summary>
        private Dictionary<int, Tuple<DateTime, DateTime>> _balanceYears = new Dictionary<int, Tuple<DateTime, DateTime>>();

        public BalanceProvider(ObbenixContext context, IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException("context");
            _clientContext = clientContext ?? throw new ArgumentNullException("clientContext");
        }

        /// <summary>
        /// Only dateFrom decides which fiscal year is loaded; dateUntil is passed to the account
        /// unchecked.
        /// </summary>
        public async Task<BalanceValue> GetBalance(int accountId, DateTime dateFrom, DateTime dateUntil, CancellationToken cancellationToken)
        {
            await CheckBalance(accountId, dateFrom, cancellationToken);

            return _balances[accountId].GetBalance(dateFrom, dateUntil);
        }

        /// <summary>
        /// Returns the carry-forward balance at dateTime, read from the account built for the
        /// fiscal year that contains that date.
        /// </summary>
        public async Task<BalanceValue> GetBalanceCf(int accountId, DateTime dateTime, CancellationToken cancellationToken)
        {
            await CheckBalance(accountId, dateTime, cancellationToken);

            return _balances[accountId].GetBalanceCF(dateTime);
        }

        private async Task CheckBalance(int accountId, DateTime date, CancellationToken cancellationToken)
        {
            using (var locker = _context.SyncRoot)
            {
                // Rebuilds when either map lacks the account, or when the date falls before the
                // cached year's start or after its end, so a date in a later year replaces the
                // entry.
                if (!_balances.ContainsKey(accountId) || !_balanceYears.ContainsKey(accountId) ||
                    date < _balanceYears[accountId].Item1 || date > _balanceYears[accountId].Item2)
                {
                    // SingleAsync throws when no row matches or more than one does. The same holds
                    // for the fiscal year that covers the date and for the account's balance row
                    // in that year.
                    var account = await _context.Accounts.SingleAsync(a => a.AccountID == accountId, cancellationToken);

                    var fiscalYear = await _context.FiscalYears.SingleAsync(f => f.DateFrom <= date && f.DateUntil >= date && f.ClientFID == _clientContext.ClientId, cancellationToken);

                    // The latest year of this client that ends before the date; it is null for the
                    // client's first year.
                    var prevFiscalYear = await _context.FiscalYears.Where(f => f.DateUntil < date && f.ClientFID == _clientContext.ClientId).OrderByDescending(f => f.DateUntil).FirstOrDefaultAsync(cancellationToken);

                    var balance = await _context.Balances.SingleAsync(b => b.AccountFID == accountId && b.FiscalYearFID == fiscalYear.FiscalYearID, cancellationToken);

                    var prevBalance = default(Obbenix.Core.Data.Model.Balance);

                    if (prevFiscalYear != null)
                        prevBalance = await _context.Balances.SingleOrDefaultAsync(b => b.AccountFID == accountId && b.FiscalYearFID == prevFiscalYear.FiscalYearID, cancellationToken);

                    Account ac = null;

                    // Only asset and liability accounts get an opening carry-forward; all other
                    // types start empty as nominal accounts.
                    if (account.AccTypeFID == (int)AccountType.Asset || account.AccTypeFID == (int)AccountType.Liability)
                    {
                        var bacc = new BalanceAccount(new BalanceHistory());

                        Obbenix.Core.Common.Accounting.Balance.BalanceValue openValue = null;

                        if (account.AccTypeFID == (int)AccountType.Asset)
                        {
                            // For assets a positive starting balance counts as debit and a
                            // negative one is negated into credit, e.g. -150 gives debit 0 and
                            // credit 150.
                            var debitAmount = account.startingBalance >= decimal.Zero ? account.startingBalance : decimal.Zero;
                            var creditAmount = account.startingBalance < decimal.Zero ? -account.startingBalance : decimal.Zero;

                            var debitAmountFc = account.startingBalanceFC >= decimal.Zero ? account.startingBalanceFC : decimal.Zero;
                            var creditAmountFc = account.startingBalanceFC < decimal.Zero ? -account.startingBalanceFC : decimal.Zero;

                            openValue = CreateBalance(debitAmount, creditAmount, debitAmountFc, creditAmountFc, balance, prevBalance);

                        }
                        else
                        {
                            // Liabilities mirror this, e.g. 200 gives debit 0 and credit 200.
                            var debitAmount = account.startingBalance < decimal.Zero ? -account.startingBalance : decimal.Zero;
                            var creditAmount = account.startingBalance >= decimal.Zero ? account.startingBalance : decimal.Zero;

                            var debitAmountFc = account.startingBalanceFC < decimal.Zero ? -account.startingBalanceFC : decimal.Zero;
                            var creditAmountFc = account.startingBalanceFC >= decimal.Zero ? account.startingBalanceFC : decimal.Zero;

                            openValue = CreateBalance(debitAmount, creditAmount, debitAmountFc, creditAmountFc, balance, prevBalance);
                        }

                        // Registers the opening value as a carry-forward on the first day of the
                        // fiscal year.
                        bacc.AddBalanceCF(fiscalYear.DateFrom, openValue);

                        ac = bacc;


                    }
                    else
                    {
                        ac = new NominalAccount(new BalanceHistory());
                    }

                    // Takes the year's postings where the account is either the main or the VAT
                    // account, skipping deleted transactions and unconfirmed postings. Groups them
                    // by side and document date, so each date and side pair becomes one posting.
                    // The main amount is summed when the account is the main account, otherwise
                    // the VAT amount.
                    var postings = from p in _context.Postings
                                   where p.Transaction.IsDeleted == false && p.PostingTypeFID != (int)PostingType.NotConfirmed &&
                                   (p.AccountFID == accountId || p.VatAccountFID == accountId) &&
                                   p.Transaction.FiscalYearFID == fiscalYear.FiscalYearID
                                   group p by new { p.IsDebit, p.Transaction.DocDate } into g
                                   select new Posting
                                   {
                                       Date = g.Key.DocDate,
                                       IsDebit = g.Key.IsDebit,
                                       Amount = g.Sum(p => p.AccountFID == accountId ? p.Amount : p.VatAmount),
                                       AmountFc = g.Sum(p => p.AccountFID == accountId ? p.FcAmount : p.VatFcAmount),

                                   };

                    // ToList runs the query once before the postings are added.
                    foreach (var x in postings.ToList())
                    {
                        ac.AddPosting(x);
                    }

                    _balances[accountId] = ac;
                    _balanceYears[accountId] = Tuple.Create(fiscalYear.DateFrom, fiscalYear.DateUntil);
                }
            }
        }

        BalanceValue CreateBalance(decimal debitAmount, decimal creditAmount, decimal debitAmountFc, decimal creditAmountFc, Data.Model.Balance balance, Data.Model.Balance prevBalance)
        {
            // The domestic debit adds the starting debit, this year's result carry-forward debit
            // and the previous year's debit (zero without one), e.g. 100 + 20 + 30 = 150.
            return new BalanceValue(debitAmount + balance.ResultCFDebitAmount + (prevBalance != null ? prevBalance.AmountDebit : decimal.Zero),
                                creditAmount + balance.ResultCFCreditAmount + (prevBalance != null ? prevBalance.AmountCredit : decimal.Zero),
                                debitAmountFc + balance.ResultCFDebitAmount + (prevBalance != null ? prevBalance.AmountDebitFC : decimal.Zero),
                                creditAmountFc + balance.ResultCFCreditAmount + (prevBalance != null ? prevBalance.AmountCreditFC : decimal.Zero));
        }
    }
}
