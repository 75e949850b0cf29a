/*
 * Merge rule that checks the stated running balance on source postings against IBalanceProvider
 * figures for the context's money account. On the first call it builds a map from
 * SyncContext.SourcePostings that says which postings start or end a date group and which check
 * each one gets. Later calls reuse that map even if a different context is passed. It also keeps a
 * running total of merged postings that had no target and adds it to the provider figures, so
 * results depend on the order in which Merge is called. An instance starts clean only when newly
 * constructed.
 */
using System;
using System.Collections.Generic;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using System.Threading.Tasks;
using System.Linq;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;
using Obbenix.Core.Server.Domain.Accounting.Balance;
using System.Threading;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.Merging
{
    public class BalanceRule : IMergeRule
    {
        /// <summary>
        /// These are the checks a posting can carry. balance and balance_incl compare the balance
        /// at the posting's date, balance_last compares it at the latest source date, and balanceCF
        /// compares the balance before the posting.
        /// </summary>
        enum PostingAction
        {
            balance_last,
            balance,
            balance_incl,
            balanceCF
        }

        readonly IBalanceProvider _balanceProvider;
        /// <summary>
        /// Built lazily by FillActions and keyed by the posting objects from SourcePostings; a
        /// posting without an entry gets no balance check.
        /// </summary>
        IDictionary<ISourcePosting, List<PostingAction>> _postingActions;
        /// <summary>
        /// Signed sum, with debits positive and credits negative, of the postings merged so far
        /// that had no target posting.
        /// </summary>
        decimal _newPostingsBalance = 0;

        public BalanceRule(IBalanceProvider balanceProvider)
        {
            _balanceProvider = balanceProvider ?? throw new ArgumentNullException(nameof(balanceProvider));
        }

        public async Task<IEnumerable<IPostingError>> Merge(SyncContext synchronizationContext, ISourcePosting sourcePosting, ITargetPosting targetPosting, IResultPosting resultPosting, CancellationToken cancellationToken)
        {
            var result = new List<IPostingError>();

            // Without a stated balance there is nothing to check, so this rule sets no result
            // Balance.
            if (sourcePosting.Balance == null)
            {
                return result;
            }

            resultPosting.Balance = sourcePosting.Balance;

            if (_postingActions == null)
            {
                FillActions(synchronizationContext);
            }

            // Signs the amount by its direction, so a credit of 30 gives -30.
            var sourceBalance = (sourcePosting.IsDebit ? 1 : -1) * sourcePosting.Amount;

            if (_postingActions.TryGetValue(sourcePosting, out var actions))
            {
                foreach (var action in actions)
                {
                    DateTime balanceDate = sourcePosting.Date;

                    switch (action)
                    {
                        case PostingAction.balance_last:
                            // When the dates are in mixed order, the single check on the last
                            // posting uses the latest date among all source postings and then
                            // shares the balance branch.
                            balanceDate = synchronizationContext.SourcePostings.Max(p => p.Date);
                            goto case PostingAction.balance;
                        case PostingAction.balance:
                        case PostingAction.balance_incl:
                            {
                                // Asks the provider for the balance from balanceDate to
                                // balanceDate. Debit minus credit, plus the postings merged so far
                                // without a target, gives the expected closing figure.
                                var balance = await _balanceProvider.GetBalance(synchronizationContext.MoneyAccountCode, balanceDate, balanceDate, cancellationToken);
                                var resultBalance = balance.DebitAmount - balance.CreditAmount + _newPostingsBalance;

                                // A posting with no target is not yet in _newPostingsBalance, so
                                // its own signed amount is added here. Example: debit 1000, credit
                                // 400, earlier unmatched 50 and this credit of 30 without a target
                                // give 1000 - 400 + 50 - 30 = 620, which must equal the stated
                                // Balance.
                                if (targetPosting == null)
                                {
                                    resultBalance += sourceBalance;
                                }

                                if (resultBalance != sourcePosting.Balance)
                                {
                                    result.Add(new DifferentBalance((decimal)sourcePosting.Balance, resultBalance));
                                }
                                break;
                            }
                        case PostingAction.balanceCF:
                            {
                                // Opening check: the carried-forward balance at the posting date
                                // plus the unmatched postings must equal the stated balance minus
                                // this posting's signed amount. With a stated 620 and a credit of
                                // 30, the expected figure is 650.
                                var balanceCF = await _balanceProvider.GetBalanceCf(synchronizationContext.MoneyAccountCode, sourcePosting.Date, cancellationToken);

                                decimal balanceWithoutPosting = balanceCF.DebitAmount - balanceCF.CreditAmount + _newPostingsBalance;
                                decimal sourceCfBalance = (decimal)sourcePosting.Balance - sourceBalance;

                                if (balanceWithoutPosting != sourceCfBalance)
                                {
                                    result.Add(new DifferentBalanceCF(sourceCfBalance, balanceWithoutPosting));
                                }

                                break;
                            }
                    }
                }
            }

            // Accumulated only after the checks, so the current posting is counted once, through
            // sourceBalance, in its own comparison.
            if (targetPosting == null)
            {
                _newPostingsBalance += sourceBalance;
            }

            return result;
        }

        /// <summary>
        /// Walks the source postings in order and learns the date direction from the first change
        /// of date. Each date group gets balanceCF on its first posting and balance_incl on its
        /// last, and the final posting gets balance instead. Dates D1, D1, D2 give p1 balanceCF, p2
        /// balance_incl, and p3 both balanceCF and balance. A single posting gets balanceCF and
        /// balance.
        /// </summary>
        void FillActions(SyncContext synchronizationContext)
        {
            _postingActions = new Dictionary<ISourcePosting, List<PostingAction>>();

            ISourcePosting prevPosting = null;
            ISourcePosting prevDatePosting = null;
            bool? directionAsc = null;
            foreach (var posting in synchronizationContext.SourcePostings)
            {
                if (prevDatePosting == null)
                {
                    prevDatePosting = posting;
                }
                else
                {
                    if (posting.Date != prevDatePosting.Date)
                    {
                        // The first change of date fixes the direction, which is true when the
                        // dates go down.
                        if (directionAsc == null)
                        {
                            directionAsc = posting.Date < prevDatePosting.Date;
                        }
                        else if (directionAsc != posting.Date <= prevDatePosting.Date)
                        {
                            // A later date change against that direction means the list is not
                            // ordered by date. All group checks are dropped and only a
                            // balance_last check on the last posting remains; clearing prevPosting
                            // stops the closing balance check after the loop.
                            prevPosting = null;
                            _postingActions.Clear();
                            AddAction(synchronizationContext.SourcePostings.Last(), PostingAction.balance_last);
                            break;
                        }
                    }
                }

                prevDatePosting = posting;

                if (prevPosting == null)
                {
                    AddAction(posting, PostingAction.balanceCF);
                }
                else if (prevPosting.Date != posting.Date)
                {
                    AddAction(prevPosting, PostingAction.balance_incl);
                    AddAction(posting, PostingAction.balanceCF);
                }

                prevPosting = posting;
            }

            if (prevPosting != null)
            {
                AddAction(prevPosting, PostingAction.balance);
            }
        }

        /// <summary>
        /// Appends to the posting's action list and creates the list on first use, so one posting
        /// can carry several checks.
        /// </summary>
        void AddAction(ISourcePosting posting, PostingAction action)
        {
            if (_postingActions.TryGetValue(posting, out var actions))
            {
                actions.Add(action);
            }
            else
            {
                _postingActions.Add(posting, new List<PostingAction> { action });
            }
        }
    }
}
