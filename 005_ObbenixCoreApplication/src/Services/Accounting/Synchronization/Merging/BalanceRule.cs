/*
 * Checks balances stated in the source file against balances from the balance provider for the
 * context's money account. The first Merge call that has a balance scans all source postings once
 * to decide which checks each posting gets, and each call then runs its own posting's checks.
 * Postings with a balance and no target add their signed amount to a running total that later
 * checks include. The action map and the total live on the instance and are never reset, so
 * results depend on the order of Merge calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Services.Accounting.Balance;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Merging
{
    public class BalanceRule : IMergeRule
    {
        private readonly IBalanceProvider _balanceProvider;
        private enum PostingAction
        {
            balance_last,
            balance,
            balance_incl,
            balanceCF
        }
        /// <summary>
        /// Checks per source posting, built lazily by FillActions and looked up with the posting
        /// passed to Merge.
        /// </summary>
        private IDictionary<ISourcePosting, List<PostingAction>> _postingActions;
        /// <summary>
        /// Signed sum, debit positive, of the amounts of earlier merged postings that had no target
        /// posting.
        /// </summary>
        private decimal _newPostingsBalance;


        public BalanceRule(IBalanceProvider balanceProvider)
        {
            _balanceProvider = balanceProvider ?? throw new ArgumentNullException(nameof(balanceProvider));
        }


        public async Task<IEnumerable<IPostingError>> Merge(SyncContext synchronizationContext, ISourcePosting sourcePosting,
            ITargetPosting targetPosting, IResultPosting resultPosting, CancellationToken cancellationToken)
        {
            var result = new List<IPostingError>();
            if (!sourcePosting.Balance.HasValue && !sourcePosting.FcBalance.HasValue)
            {
                return result;
            }

            resultPosting.Balance = sourcePosting.Balance;
            resultPosting.FcBalance = sourcePosting.FcBalance;

            // Foreign currency takes precedence: when FcBalance is set, all amounts and balances
            // below use the Fc values.
            bool isFcBalance = sourcePosting.FcBalance.HasValue;

            if (_postingActions == null)
            {
                FillActions(synchronizationContext);
            }

            // A debit of 40 gives +40 and a credit of 40 gives -40.
            decimal sourceBalance = (sourcePosting.IsDebit ? 1 : -1) * GetAmount(isFcBalance, sourcePosting);

            if (_postingActions.TryGetValue(sourcePosting, out var actions))
            {
                foreach (var action in actions)
                {
                    switch (action)
                    {
                        case PostingAction.balance:
                        case PostingAction.balance_incl:
                        case PostingAction.balance_last:
                            {
                                var dateFrom = sourcePosting.Date;
                                if (action == PostingAction.balance_last)
                                {
                                    // With mixed date order, only the last posting is checked,
                                    // against the latest date in the file.
                                    dateFrom = synchronizationContext.SourcePostings.Max(p => p.Date);
                                }

                                var balance = await _balanceProvider.GetBalance(synchronizationContext.MoneyAccountCode, dateFrom, dateFrom, cancellationToken);
                                // The expected balance is the provider balance plus new postings
                                // so far, plus this one if it has no target. For example, provider
                                // 200, an earlier new debit of 30 and this new credit of 10 give
                                // 220.
                                var targetInitialbalance = GetBalance(isFcBalance, balance) + _newPostingsBalance;
                                if (targetPosting == null)
                                {
                                    targetInitialbalance += sourceBalance;
                                }

                                var sourceBalanceDecimal = GetBalance(isFcBalance, sourcePosting);
                                if (sourceBalanceDecimal != targetInitialbalance)
                                {
                                    result.Add(new DifferentBalance(sourceBalanceDecimal, targetInitialbalance));
                                }
                            }
                            break;
                        case PostingAction.balanceCF:
                            {
                                var bCf = await _balanceProvider.GetBalanceCf(synchronizationContext.MoneyAccountCode, sourcePosting.Date, cancellationToken);
                                var targetInitialbalance = GetBalance(isFcBalance, bCf) + _newPostingsBalance;
                                // The opening side is the stated balance minus this posting's own
                                // signed amount, compared with the carried-forward balance plus
                                // earlier new postings. For example, stated 150 after a debit of
                                // 50 gives 100.
                                var sourceBalanceDecimal = GetBalance(isFcBalance, sourcePosting) - sourceBalance;
                                if (targetInitialbalance != sourceBalanceDecimal)
                                {
                                    result.Add(new DifferentBalanceCF(sourceBalanceDecimal, targetInitialbalance));
                                }
                            }
                            break;
                    }
                }
            }

            // Added only after the checks, so this posting's checks see only earlier new postings
            // plus, for the balance checks, itself.
            if (targetPosting == null)
            {
                _newPostingsBalance += sourceBalance;
            }

            return result;
        }

        /// <summary>
        /// Debit minus credit; for example, debit 500 and credit 120 give 380.
        /// </summary>
        private decimal GetBalance(bool isFcBalance, BalanceValue balance)
        {
            if (!isFcBalance)
            {
                return balance.DebitAmount - balance.CreditAmount;
            }
            else
            {
                return balance.DebitAmountFc - balance.CreditAmountFc;
            }
        }

        /// <summary>
        /// The non-Fc branch runs only when FcBalance is empty, and Merge returned early unless one
        /// balance is set, so Balance has a value here.
        /// </summary>
        private decimal GetBalance(bool isFcBalance, ISourcePosting posting)
        {
            if (!isFcBalance)
            {
                return posting.Balance.Value;
            }
            else
            {
                return posting.FcBalance.Value;
            }
        }

        private decimal GetAmount(bool isFcBalance, ISourcePosting posting)
        {
            if (!isFcBalance)
            {
                return posting.Amount;
            }

            return posting.FcAmount.Value;
        }

        /// <summary>
        /// For dates D1, D1, D2 in that order, the first posting gets balanceCF, the second
        /// balance_incl, and the third balanceCF and then balance. A single posting gets both
        /// balanceCF and balance.
        /// </summary>
        private void FillActions(SyncContext synchronizationContext)
        {
            _postingActions = new Dictionary<ISourcePosting, List<PostingAction>>();
            ISourcePosting previous = null, prevPosting = null;
            bool? isDateDesc = null;
            foreach (var posting in synchronizationContext.SourcePostings)
            {
                if (prevPosting == null)
                {
                    prevPosting = posting;
                }
                else if (posting.Date != prevPosting.Date)
                {
                    if (!isDateDesc.HasValue)
                    {
                        // The first change of date fixes the direction; equal consecutive dates
                        // never count.
                        isDateDesc = posting.Date < prevPosting.Date;
                    }
                    else
                    {
                        // A change against that direction discards all planned checks, and only
                        // the last posting gets balance_last. Clearing previous stops balance from
                        // being added after the loop.
                        if (isDateDesc != (posting.Date <= prevPosting.Date))
                        {
                            previous = null;
                            _postingActions.Clear();
                            AddAction(synchronizationContext.SourcePostings.Last(), PostingAction.balance_last);
                            break;
                        }
                    }
                }
                prevPosting = posting;

                if (previous == null)
                {
                    AddAction(posting, PostingAction.balanceCF);
                }
                else if (previous.Date != posting.Date)
                {
                    AddAction(previous, PostingAction.balance_incl);
                    AddAction(posting, PostingAction.balanceCF);
                }

                previous = posting;
            }

            if (previous != null)
            {
                AddAction(previous, PostingAction.balance);
            }
        }

        private void AddAction(ISourcePosting posting, PostingAction action)
        {
            if (_postingActions.TryGetValue(posting, out var actions))
            {
                actions.Add(action);
            }
            else
            {
                _postingActions.Add(posting, new List<PostingAction>() { action });
            }
        }
    }
}
