/*
 * Computes an account's balance for a date range or its carry-forward balance at a date, keeping a
 * per-account balance object that is filled with postings on demand. GetBalance and GetBalanceCf
 * first call CheckBalance so the cached window from _firstDate to _lastDate covers the requested
 * dates. A first request, or a date before the cached start, builds a new object. Account types 1
 * and 2 get a BalanceAccount seeded with a carry-forward, and other types get a NominalAccount. A
 * date after the cached end only adds postings of fiscal years starting after that end.
 */
using Obbenix.Core.Application.Providers.FiscalYears;
using Obbenix.Core.Application.Providers.FiscalYears.DTO;
using Obbenix.Core.Application.Providers.Postings;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.Accounting.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Application.Services.Accounting.Balance
{
	public class BalanceProvider : IBalanceProvider
	{
		private readonly IPostingsProvider _postingsProvider;
		private readonly IFiscalYearsProvider _fiscalYearsProvider;
		private readonly IAccountRepository _accountRepository;
		/// <summary>
		/// Cache keyed by account code; the three dictionaries are written together, so once
		/// _balances holds a code, CheckBalance can index _lastDate and _firstDate for it directly.
		/// </summary>
		private readonly Dictionary<string, Account> _balances = new Dictionary<string, Account>();
		private readonly Dictionary<string, DateTime> _lastDate = new Dictionary<string, DateTime>();
		private readonly Dictionary<string, DateTime> _firstDate = new Dictionary<string, DateTime>();
		public BalanceProvider(IPostingsProvider postingProvier,
			IFiscalYearsProvider fiscalYearsProvider,
			IAccountRepository accountRepository)
		{
			_postingsProvider = postingProvier ?? throw new ArgumentNullException(nameof(postingProvier));
			_fiscalYearsProvider = fiscalYearsProvider ?? throw new ArgumentNullException(nameof(fiscalYearsProvider));
			_accountRepository = accountRepository ?? throw new ArgumentNullException(nameof(accountRepository));
		}

		public async Task<BalanceValue> GetBalance(string accountCode, DateTime dateFrom, DateTime dateUntil, CancellationToken cancellationToken)
		{
			// Both ends are checked so the cached window covers the whole range before it is read.
			await CheckBalance(accountCode, dateFrom, cancellationToken);
			await CheckBalance(accountCode, dateUntil, cancellationToken);
			return _balances[accountCode].GetBalance(dateFrom, dateUntil);
		}

		public async Task<BalanceValue> GetBalanceCf(string accountCode, DateTime dateTime, CancellationToken cancellationToken)
		{
			await CheckBalance(accountCode, dateTime, cancellationToken);

			return _balances[accountCode].GetBalanceCF(dateTime);
		}

		private async Task CheckBalance(string accountCode, DateTime date, CancellationToken cancellationToken)
		{
			// Work is needed only when the account is not cached yet or the date lies outside the
			// cached window.
			if(!_balances.ContainsKey(accountCode) || _lastDate[accountCode] < date || _firstDate[accountCode] > date)
			{
				var fiscalYears = await _fiscalYearsProvider.GetAll(cancellationToken);

				Account accountBalance;
				DateTime from;
				DateTime until;

				// A missing account or an earlier date rebuilds the object from the date's fiscal
				// year and replaces the cached one.
				if (!_balances.ContainsKey(accountCode) || _firstDate[accountCode] > date)
				{
					var account = await _accountRepository.GetByCode(accountCode, cancellationToken);
					// SingleOrDefault throws if more than one fiscal year contains the date.
					var fiscalYear = fiscalYears.Where(f => f.DateFrom <= date && f.DateUntil >= date).SingleOrDefault();
					if(fiscalYear is null)
					{
						if(fiscalYears.First().DateFrom > date)
						{
							fiscalYear = fiscalYears.Last();
						}
						else
						{
							fiscalYear = fiscalYears.First();
						}
					}
					// The previous year is the one ending latest before the date; its totals feed
					// the carry-forward, and they count as zero when there is none.
					var prevFiscalYear = fiscalYears.Where(f => f.DateUntil < date).OrderByDescending(f => f.DateUntil).FirstOrDefault();

					var balance = await _accountRepository.GetAccountBalance(accountCode, fiscalYear.Id, cancellationToken);
					AccountBalance prevBalance = null;
					if (prevFiscalYear != null)
					{
						prevBalance = await _accountRepository.GetAccountBalance(accountCode, prevFiscalYear.Id, cancellationToken);
					}

					// Type 1 is seeded through the asset rule and type 2 through the liabilities
					// rule.
					if(account.Type == 1 || account.Type == 2)
					{
						var balanceAccount = new BalanceAccount(new BalanceHistory());

						BalanceValue balanceCF = null; 

						if (account.Type == 1)
						{
							balanceCF = GetAssestBalanceCF(account, balance, prevBalance);
						}
						else
						{
							balanceCF = GetLiabilitiesBalanceCF(account, balance, prevBalance);
						}

						balanceAccount.AddBalanceCF(fiscalYear.DateFrom, balanceCF);

						accountBalance = balanceAccount;
					}
					else
					{
						accountBalance = new NominalAccount(new BalanceHistory());
					}

					_balances[accountCode] = accountBalance;
					from = fiscalYear.DateFrom;
					until = fiscalYear.DateUntil;

					_lastDate[accountCode] = fiscalYear.DateUntil;
					// The window start may precede the fiscal year; for a date of 2019-06-01 and a
					// year starting 2020-01-01, _firstDate becomes 2019-06-01.
					_firstDate[accountCode] = date < fiscalYear.DateFrom ? date : fiscalYear.DateFrom;
				}
				else
				{
					var lastDate = _lastDate[accountCode];
					accountBalance = _balances[accountCode];

					
					// Takes the first and the last fiscal year, in the order GetAll returns them,
					// that start after the cached end and no later than the date. With the cache
					// ending 2020-12-31, a date of 2022-03-01 and calendar years 2021 and 2022,
					// postings load from 2021-01-01 to 2022-12-31.
					var fiscalYear = fiscalYears.FirstOrDefault(fy => fy.DateFrom > lastDate && fy.DateFrom <= date);
					var secondFiscalYear = fiscalYears.LastOrDefault(fy => fy.DateFrom > lastDate && fy.DateFrom <= date);
					if (fiscalYear != null && secondFiscalYear != null)
					{
						from = fiscalYear.DateFrom;
						until = secondFiscalYear.DateUntil;

						// The window end moves to whichever is later: the date or the last loaded
						// year's end.
						_lastDate[accountCode] = date > until ? date : until;
					}
					else
					{
						// No fiscal year starts in the gap, so the window is widened without
						// loading postings.
						_lastDate[accountCode] = date;

						return;
					}
				}


				var postings = await _postingsProvider.GetPostings(accountCode, from, until, true, cancellationToken);

				foreach (var posting in postings)
				{
					// Sub-postings are left out of the balance.
					if (posting.PostingType != (int)Providers.Postings.DTO.PostingType.SubPosting)
					{
						var balancePosting = new Posting
						{
							Date = posting.Date,
							IsDebit = posting.IsDebit,
							Amount = posting.AccountCode == accountCode ? posting.Amount : posting.VatAmount,
							AmountFc = posting.AccountCode == accountCode ? posting.FcAmount : posting.VatFcAmount
						};
						accountBalance.AddPosting(balancePosting);
					}
				}
			}
		}

		private BalanceValue GetLiabilitiesBalanceCF(DTO.Account account, DTO.AccountBalance balance, DTO.AccountBalance prevBalance)
		{
			// For liabilities a positive starting balance is a credit; a StartingBalance of -50
			// gives debit 50 and credit 0.
			var debitAmount = account.StartingBalance < 0 ? -account.StartingBalance : 0;
			var creditAmount = account.StartingBalance >= 0 ? account.StartingBalance : 0;
			var debitAmountFc = account.StartingBalanceFc < 0 ? -account.StartingBalanceFc : 0;
			var creditAmountFc = account.StartingBalanceFc >= 0 ? account.StartingBalanceFc : 0;

			return CreateBalance(debitAmount, creditAmount, debitAmountFc, creditAmountFc, balance, prevBalance);
		}

		private BalanceValue GetAssestBalanceCF(DTO.Account account, DTO.AccountBalance balance, DTO.AccountBalance prevBalance)
		{
			// Assets use the opposite sign rule, so a positive starting balance is a debit.
			var debitAmount = account.StartingBalance >= 0 ? account.StartingBalance : 0;
			var creditAmount = account.StartingBalance < 0 ? -account.StartingBalance : 0;
			var debitAmountFc = account.StartingBalanceFc >= 0 ? account.StartingBalanceFc : 0;
			var creditAmountFc = account.StartingBalanceFc < 0 ? -account.StartingBalanceFc : 0;

			return CreateBalance(debitAmount, creditAmount, debitAmountFc, creditAmountFc, balance, prevBalance);
		}

		private BalanceValue CreateBalance(decimal debitAmount, decimal creditAmount, decimal debitAmountFc, decimal creditAmountFc, DTO.AccountBalance balance, DTO.AccountBalance prevBalance)
		{
			// Each side adds the starting amount, the fiscal year's ResultCF amount and the
			// previous year's total for that side.
			return new BalanceValue(
					debitAmount + balance.ResultCFDebitAmount + (prevBalance != null ? prevBalance.AmountDebit : 0),
					creditAmount + balance.ResultCFCreditAmount + (prevBalance != null ? prevBalance.AmountCredit : 0),
					debitAmountFc + balance.ResultCFDebitAmount + (prevBalance != null ? prevBalance.AmountDebitFC : 0),
					creditAmountFc + balance.ResultCFCreditAmount + (prevBalance != null ? prevBalance.AmountCreditFC : 0));
		}
	}
}
