/*
 * Decides which transaction comparison results can be corrected automatically, and applies those
 * corrections. CanProcess accepts a result only when it has both a source and a target, and its
 * errors are exactly one WrongConfirmed, exactly one WrongDate, or exactly those two together.
 * Process runs the same three predicates on each result. It builds a TransactionModify that
 * carries the source's values under the target's transaction id, then passes the whole list to the
 * injected ITransactionModifier in a single call.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Reconciliation;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Extension;

namespace Obbenix.Core.Server.Features.CamtReports.Reports.Autoprocess
{
    public class AutoConfirmationRule : IAutoprocessorRule
    {
        private readonly ITransactionModifier _tansactionConfirmer;


        /// <summary>
        /// Matches only when WrongConfirmed is the sole error; any second error makes Length differ
        /// from 1, so this is false.
        /// </summary>
        private readonly Func<CompareError[], bool> wrongConfirmedSpec = (errors) =>
            errors.Length == 1 && errors.ContainsError<WrongConfirmed>();

        private readonly Func<CompareError[], bool> wrongDateSpec
            = (errors) => errors.Length == 1 && errors.ContainsError<WrongDate>();

        /// <summary>
        /// Each predicate fixes a different error count or mix, so at most one of the three holds
        /// for a given array. For example, errors {WrongConfirmed, WrongDate} fail the first two on
        /// Length and pass only this one.
        /// </summary>
        private readonly Func<CompareError[], bool> bothSpec
            = (errors) => errors.Length == 2 
                          && errors.ContainsError<WrongConfirmed>() 
                          && errors.ContainsError<WrongDate>();

        public AutoConfirmationRule(ITransactionModifier tansactionConfirmer)
        {
            _tansactionConfirmer = tansactionConfirmer?? throw new ArgumentNullException(nameof(tansactionConfirmer));
        }

        public Task<bool> CanProcess(TransactionCompareResult transactionCompareResult, CancellationToken cancellationToken)
        {
            // A result missing either side yields false, because a correction needs the source's
            // values and the target's TransactionID.
            if (transactionCompareResult.Source != null && transactionCompareResult.Target !=null)
            {
                
                if (wrongConfirmedSpec(transactionCompareResult.Errors))
                    return Task.FromResult(true);
                
                if (wrongDateSpec(transactionCompareResult.Errors))
                    return Task.FromResult(true);

                if (bothSpec(transactionCompareResult.Errors))
                    return Task.FromResult(true);
            }
            return Task.FromResult(false);
        }

        /// <summary>
        /// Does not call CanProcess. A result that matches none of the predicates leaves modify
        /// null and is skipped.
        /// </summary>
        public async Task Process(CamtStatement statement, IEnumerable<TransactionCompareResult> results, CancellationToken cancellationToken)
        {
            List<TransactionModify> modifies = new List<TransactionModify>();
            foreach (var compareError in results)
            {
                TransactionModify modify = null;
                
                if (wrongConfirmedSpec(compareError.Errors))
                    modify = new TransactionModify()
                        {TransactionId = compareError.Target.TransactionID, Confirmed = compareError.Source.Confirmed};

                if (wrongDateSpec(compareError.Errors))
                    modify = new TransactionModify()
                        {TransactionId = compareError.Target.TransactionID, Date = compareError.Source.Date};

                // Copies both the date and the confirmed flag. The single-error cases above copy
                // only the one field their error names.
                if (bothSpec(compareError.Errors))
                    modify = new TransactionModify()
                    {
                        TransactionId = compareError.Target.TransactionID, 
                        Date = compareError.Source.Date,
                        Confirmed = compareError.Source.Confirmed
                    };

                if (modify!=null)
                    modifies.Add(modify);
            }
            // The list goes out in one call, even when no result matched and it is empty.
            await _tansactionConfirmer.Modify(modifies, cancellationToken);
        }
    }
}
