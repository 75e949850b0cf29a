/*
 * Decides whether a compared transaction pair can be corrected automatically, and corrects it by
 * copying the confirmation flag, the date, or both from the source transaction onto the target
 * transaction's ID. CanProcess accepts a pair only when both sides are present and its errors are
 * exactly a WrongConfirmed, exactly a WrongDate, or exactly those two. Process applies the same
 * three predicates to each result and sends all resulting modifications in one batch. Process does
 * not repeat the null check on Source and Target.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Obbenix.Core.Common.Reconciliation;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Extension;
using System.Threading.Tasks;

namespace Obbenix.Core.Application.Services.CamtReports.Reports.Autoprocess
{
    public class AutoConfirmationRule : IAutoprocessorRule
    {
        private readonly ITransactionModifier _tansactionConfirmer;
        /// <summary>
        /// Each predicate demands an exact error count, so any extra error rejects the pair: for
        /// example, [WrongDate, WrongConfirmed] matches bothSpec, but adding a third error matches
        /// none.
        /// </summary>
        private readonly Func<CompareError[], bool> wrongConfirmedSpec = (CompareError[] errors) => errors.Length == 1 && errors.ContainsError<WrongConfirmed>();
        private readonly Func<CompareError[], bool> wrongDateSpec = (CompareError[] errors) => errors.Length == 1 && errors.ContainsError<WrongDate>();
        private readonly Func<CompareError[], bool> bothSpec = (CompareError[] errors) => errors.Length == 2 && errors.ContainsError<WrongConfirmed>() && errors.ContainsError<WrongDate>();
      
        public AutoConfirmationRule(ITransactionModifier tansactionConfirmer)
        {
            _tansactionConfirmer = tansactionConfirmer ?? throw new ArgumentNullException(nameof(tansactionConfirmer));
        }
        
        public Task<bool> CanProcess(StatementCompareResult statementCompareResult, TransactionCompareResult transactionCompareResult, CancellationToken cancellationToken)
        {
            // A pair with a missing side falls through to false even if its errors would match.
            if (transactionCompareResult.Source != null && transactionCompareResult.Target != null)
            {
                if (wrongConfirmedSpec(transactionCompareResult.Errors))
                {
                    return Task.FromResult(true);
                }
                else if (wrongDateSpec(transactionCompareResult.Errors))
                {
                    return Task.FromResult(true);
                }
                else if (bothSpec(transactionCompareResult.Errors))
                {
                    return Task.FromResult(true);
                }
            }

            return Task.FromResult(false);
        }

        public async Task Process(StatementCompareResult statementCompareResult, IEnumerable<TransactionCompareResult> results, CancellationToken cancellationToken)
        {
            var items = new List<TransactionModify>();
            foreach (var item in results)
            {
                // Stays null for results matching no predicate, so they are skipped.
                TransactionModify transactionModify = null;

                if (wrongConfirmedSpec(item.Errors))
                {
                    // Only Confirmed is assigned, leaving Date unset on this modification.
                    transactionModify = new TransactionModify
                    {
                        TransactionId = item.Target.TransactionID,
                        Confirmed = item.Source.Confirmed,
                    };

                }
                else if (wrongDateSpec(item.Errors))
                {
                    transactionModify = new TransactionModify
                    {
                        TransactionId = item.Target.TransactionID,
                        Date = item.Source.Date,
                    };
                }
                else if (bothSpec(item.Errors))
                {
                    transactionModify = new TransactionModify
                    {
                        TransactionId = item.Target.TransactionID,
                        Date = item.Source.Date,
                        Confirmed = item.Source.Confirmed,
                    };
                }

                if (transactionModify != null)
                {
                    items.Add(transactionModify);
                }
            }

            // The modifier is called once with the whole batch, even when no result matched and
            // the list is empty.
            await _tansactionConfirmer.Modify(items, cancellationToken);
        }
    }
}
