/*
 * Narrows reconciliation results to a report filter, flags transactions that a payment rule
 * accepts, and orders the statements for output. PostProcess filters first, so the payment rule
 * only sees transactions that survived the date and unprocessed filters. It then sorts the
 * statements by source start date. The StatementCompareResult objects in the input array are
 * changed in place: their transaction compare lists are replaced and the Source and Target
 * transaction lists are cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Services.CamtReports.Reports.Autoprocess;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Common.Reconciliation;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public class CompareResultPostProcessor : ICompareResultPostProcessor
    {
        private readonly ICreatePaymentRule _paymentRule;
        public CompareResultPostProcessor(ICreatePaymentRule paymentRule)
        {
            _paymentRule = paymentRule ?? throw new ArgumentNullException(nameof(paymentRule));
        }
        public async Task<StatementCompareResult[]> PostProcess(ReportFilter filter, StatementCompareResult[] result, CancellationToken cancellationTocken)
        {
            var filteredStatement = FilterStatements(filter, result);
            await CheckPayments(filteredStatement, cancellationTocken);
            // Statements without a source sort first, because they take DateTime.MinValue.
            return filteredStatement.OrderBy(s => s.Source == null ? DateTime.MinValue : s.Source.DateFrom).ToArray();
        }
        private async Task CheckPayments(IList<StatementCompareResult> statementCompareResults, CancellationToken cancellationTocken)
        {
            // When the rule accepts a transaction, any errors it had are replaced by a single
            // PaymentNotCreated error.
            foreach (var statement in statementCompareResults)
                if (statement.TransactionCompareResults != null)
                    foreach (var transactionCompareResult in statement.TransactionCompareResults)
                        if (await _paymentRule.CanProcess(statement, transactionCompareResult, cancellationTocken))
                            transactionCompareResult.Errors = new CompareError[] { new PaymentNotCreated() };
        }
        private static IList<StatementCompareResult> FilterStatements(ReportFilter filter, StatementCompareResult[] result)
        {
            var res = new List<StatementCompareResult>();
            foreach (var i in result)
            {
                CleanUp(i);
                // With OnlyUnprocessed, a transaction with a source is kept only if it has errors
                // and its date lies within DateFrom..DateUntil, both ends inclusive. Transactions
                // without a source are always kept and sort last, because they take
                // DateTime.MaxValue.
                if (filter.OnlyUnprocessed)
                {
                    if (i.TransactionCompareResults != null)
                        i.TransactionCompareResults = i.TransactionCompareResults
                            .Where(t => t.Source == null || (t.Errors.Length > 0 && t.Source.Date >= filter.DateFrom && t.Source.Date <= filter.DateUntil))
                            .OrderBy(o =>o.Source == null ? DateTime.MaxValue : o.Source.Date)
                            .ToArray();
                    // Only this mode drops statements, and only those with no errors of their own
                    // and no transactions left after filtering.
                    if (i.Errors.Length > 0 || (i.TransactionCompareResults != null && i.TransactionCompareResults.Length > 0))
                        res.Add(i);
                }
                else
                {
                    if (i.TransactionCompareResults != null)
                        i.TransactionCompareResults = i.TransactionCompareResults
                            .Where(t => t.Source == null || (t.Source.Date >= filter.DateFrom && t.Source.Date <= filter.DateUntil))
                            .OrderBy(o => o.Source == null ? DateTime.MaxValue : o.Source.Date)
                            .ToArray();
                    res.Add(i);
                }
            }
            return res;
        }
        /// <summary>
        /// Clears the raw transaction lists on both sides, so returned statements carry their
        /// transactions only through TransactionCompareResults.
        /// </summary>
        private static void CleanUp(StatementCompareResult compareResult)
        {
            if (compareResult.Source != null)
                compareResult.Source.Transactions = null;
            if (compareResult.Target != null)
                compareResult.Target.Transactions = null;
        }
    }
}
