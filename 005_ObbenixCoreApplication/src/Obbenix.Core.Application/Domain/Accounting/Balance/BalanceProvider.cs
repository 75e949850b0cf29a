/*
 * Answers balance queries for an account code by lazily building an in-memory Account per code.
 * The Account is built from fiscal years, account settings and postings loaded through the three
 * repositories. GetBalance and GetBalanceCf first call CheckBalance for each date they need, which
 * loads or extends the cached account so it covers that date, and only then read from it. The
 * three dictionaries share a key and are written together, with _firstDate and _lastDate marking
 * the span already loaded. Asset and liability accounts are seeded with a carried-forward opening
 * value built from the starting balance, the fiscal year's result and the previous year's totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;

using Obbenix.Core.Server.Domain.Transactions;
using Obbenix.Core.Server.Domain.FiscalYears;

namespace Obbenix.Core.Server.Domain.Accounting.Balance
{
    public class BalanceProvider : IBalanceProvider
    {
        /// <summary>
        /// Cached Account per account code; an entry is replaced as a whole when a date earlier
        /// than its covered span is requested.
        /// </summary>
        private Dictionary<string, Account> _balances = new Dictionary<string, Account>();
        /// <summary>
        /// Latest date each cached account covers; it is raised as later dates are requested.
        /// </summary>
        private Dictionary<string, DateTime> _lastDate = new Dictionary<string, DateTime>();
        /// <summary>
        /// Earliest covered date per code; it may lie before the fiscal year start so such dates
        /// don't trigger another rebuild.
        /// </summary>
        private Dictionary<string, DateTime> _firstDate = new Dictionary<string, DateTime>();
        private IPostingRepository _postingRepository;
        private IFiscalYearRepository _fiscalYearRepository;
        private IAccountRepository _accountRepository;

        public BalanceProvider(IPostingRepository postingRepository, IFiscalYearRepository fiscalYearRepository,
            IAccountRepository accountRepository)
        {
            _postingRepository = postingRepository ?? throw new ArgumentNullException(nameof(postingRepository));
            _fiscalYearRepository = fiscalYearRepository ?? throw new ArgumentNullException(nameof(fiscalYearRepository));
            _accountRepository = accountRepository ?? throw new ArgumentNullException(nameof(accountRepository));
        }

        public async Task<BalanceValue> GetBalance(string accountCode, DateTime dateFrom, DateTime dateUntil, CancellationToken cancellationToken)
        {
            // Both ends are checked so the cached account covers the whole range before it is
            // queried; the second call can extend what the first one loaded.
            await CheckBalance(accountCode, dateFrom, cancellationToken);
            await CheckBalance(accountCode, dateUntil, cancellationToken);
            return _balances[accountCode].GetBalance(dateFrom, dateUntil);
        }

        public async Task<BalanceValue> GetBalanceCf(string accountCode, DateTime dateTime, CancellationToken cancellationToken)
        {
            await CheckBalance(accountCode, dateTime, cancellationToken);
            return _balances[accountCode].GetBalanceCF(dateTime);
        }

        private async Task CheckBalance (string accountCode, DateTime date, CancellationToken cancellationToken)
        {
            // Work is done only when the code isn't cached yet or the date lies outside the span
            // between _firstDate and _lastDate.
            if (!_balances.ContainsKey(accountCode) || _lastDate[accountCode] < date || _firstDate[accountCode] > date)
            {
                var fiscalYears = await _fiscalYearRepository.GetAll(cancellationToken);

                Account accountBalance;
                DateTime dateFrom;
                DateTime dateUntil;
                // A missing entry or an earlier date rebuilds the account from scratch for a
                // single fiscal year; a later date only adds postings to the cached account.
                if (!_balances.ContainsKey(accountCode) || _firstDate[accountCode] > date)
                {
                    var account = await _accountRepository.GetByCode(accountCode, cancellationToken);
                    var fiscalYear = fiscalYears.Where(f => f.DateFrom <= date && f.DateUntil >= date).SingleOrDefault();
                    // When no fiscal year contains the date, one at an end of the repository's
                    // list is used, chosen by comparing the date with the first entry's start.
                    if (fiscalYear == null)
                    {
                        if (fiscalYears.First().DateFrom > date)
                        {
                            fiscalYear = fiscalYears.Last();
                        }
                        else
                        {
                            fiscalYear = fiscalYears.First();
                        }
                    }
                    // Latest fiscal year that ended before the date; its totals feed the
                    // carried-forward value, and it is null when there is none.
                    var prevFiscalYear = fiscalYears.Where(f => f.DateUntil < date).OrderByDescending(f => f.DateUntil).FirstOrDefault();
                    var balance = await _accountRepository.GetAccountBalance(accountCode, fiscalYear.Id, cancellationToken);
                    Domain.Accounting.DTO.AccountBalance prevBalance = null;
                    if (prevFiscalYear != null)
                    {
                        prevBalance = await _accountRepository.GetAccountBalance(accountCode, prevFiscalYear.Id, cancellationToken);
                    }
                    // Only asset and liability accounts get an opening carried-forward value;
                    // every other type starts as a NominalAccount.
                    if (account.Type == Common.DTO.Accounting.AccountType.Asset
                        || account.Type == Common.DTO.Accounting.AccountType.Liabilities)
                    {
                        var balanceAccount = new BalanceAccount(new BalanceHistory());
                        BalanceValue balanceCF = null;
                        if (account.Type == Common.DTO.Accounting.AccountType.Asset)
                        {
                            balanceCF =GetAssestBalanceCF(account, balance, prevBalance);


                        }
                        if (account.Type == Common.DTO.Accounting.AccountType.Liabilities)
                        {
                            balanceCF= GetLiabilitiesBalanceCF(account, balance, prevBalance);
                        }
                        balanceAccount.AddBalanceCF(fiscalYear.DateFrom, balanceCF);
                        accountBalance = balanceAccount;
                    }
                    else
                    {
                        accountBalance = new NominalAccount(new BalanceHistory());
                    }
                    _balances[accountCode] = accountBalance;
                    dateFrom = fiscalYear.DateFrom;
                    dateUntil = fiscalYear.DateUntil;
                    _lastDate[accountCode] = fiscalYear.DateUntil;
                    // Keeping the requested date when it precedes the fiscal year start marks it
                    // as covered, so repeating that query doesn't rebuild the account again.
                    _firstDate[accountCode] = date < fiscalYear.DateFrom ? date : fiscalYear.DateFrom;
                }
                else
                {
                    var lastDate = _lastDate[accountCode];
                    accountBalance = _balances[accountCode];

                    // Fiscal years starting after the covered span and no later than the date; the
                    // first and last matches in list order bound the postings to load, which is
                    // one year when only one matches.
                    var fiscalYearFrom = fiscalYears.FirstOrDefault(fy => fy.DateFrom > lastDate && fy.DateFrom <= date);
                    var fiscalYearUntil = fiscalYears.LastOrDefault(fy => fy.DateFrom > lastDate && fy.DateFrom <= date);
                    if (fiscalYearFrom != null && fiscalYearUntil != null)
                    {
                        dateFrom = fiscalYearFrom.DateFrom;
                        dateUntil = fiscalYearUntil.DateUntil;
                        // The span now ends at the later of the last loaded year's end and the
                        // requested date.
                        _lastDate[accountCode] = date > dateUntil ? date : dateUntil;
                    }
                    else
                    {
                        // No fiscal year begins in the gap, so nothing is loaded and the span is
                        // simply stretched to the date.
                        _lastDate[accountCode] = date;
                        return;
                    }
                }
                // Postings are loaded for the whole chosen fiscal year range, not only up to the
                // requested date.
                var postings = await _postingRepository.GetPostings(accountCode, dateFrom, dateUntil, true, cancellationToken);
                foreach (var posting in postings)
                {
                    // VAT postings are skipped; a posting on another account that reaches this one
                    // contributes its VAT amount and VAT Fc amount instead of its own.
                    if (posting.PostingType != Domain.Transactions.DTO.PostingType.Vat)
                    {
                        var newPosting = new Posting
                        {
                            Date = posting.Date,
                            IsDebit = posting.IsDebit,
                            Amount = posting.AccountCode == accountCode ? posting.Amount : posting.VatAmount,
                            AmountFc = posting.AccountCode == accountCode ? posting.FcAmount : posting.VatFcAmount,
                        };
                        accountBalance.AddPosting(newPosting);
                    }
                }
            }
        }

        private BalanceValue GetLiabilitiesBalanceCF(Domain.Accounting.DTO.Account account, Domain.Accounting.DTO.AccountBalance balance, Domain.Accounting.DTO.AccountBalance prevBalance)
        {
            // Liabilities read a non-negative starting balance as credit and a negative one as
            // debit, so -500 gives debit 500 and credit 0; assets do the opposite.
            var debitAmount = account.StartingBalance < 0 ? -account.StartingBalance : decimal.Zero;
            var creditAmount = account.StartingBalance >= 0 ? account.StartingBalance : decimal.Zero;
            var debitAmountFc = account.StartingBalanceFc < 0 ? -account.StartingBalanceFc : decimal.Zero;
            var creditAmountFc = account.StartingBalanceFc >= 0 ? account.StartingBalanceFc : decimal.Zero;
            return CreateBalance(debitAmount, creditAmount, debitAmountFc, creditAmountFc, balance, prevBalance);
        }

        private BalanceValue GetAssestBalanceCF(Domain.Accounting.DTO.Account account, Domain.Accounting.DTO.AccountBalance balance, Domain.Accounting.DTO.AccountBalance prevBalance)
        {
            var debitAmount = account.StartingBalance >= 0 ? account.StartingBalance : decimal.Zero;
            var creditAmount = account.StartingBalance < 0 ? -account.StartingBalance : decimal.Zero;
            var debitAmountFc = account.StartingBalanceFc >= 0 ? account.StartingBalanceFc : decimal.Zero;
            var creditAmountFc = account.StartingBalanceFc < 0 ? -account.StartingBalanceFc : decimal.Zero;
            return CreateBalance(debitAmount, creditAmount, debitAmountFc, creditAmountFc, balance, prevBalance);
        }

        private BalanceValue CreateBalance(decimal debitAmount, decimal creditAmount, decimal debitAmountFc, decimal creditAmountFc,
            Domain.Accounting.DTO.AccountBalance balance, Domain.Accounting.DTO.AccountBalance prevBalance)
        {
            // Each side sums the opening split, the fiscal year's ResultCF amount and, when a
            // previous fiscal year exists, that year's total on the same side.
            return new BalanceValue(debitAmount + balance.ResultCFDebitAmount + (prevBalance != null ? prevBalance.AmountDebit : 0), 
                creditAmount + balance.ResultCFCreditAmount + (prevBalance != null ? prevBalance.AmountCredit : 0),
                debitAmountFc + balance.ResultCFDebitAmount + (prevBalance != null ? prevBalance.AmountDebitFC : 0),
                creditAmountFc + balance.ResultCFCreditAmount + (prevBalance != null ? prevBalance.AmountCreditFC : 0)
                );

        }
    }
}
