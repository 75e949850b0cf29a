/*
 * Cleans and filters the statement comparison results for a report, then flags transactions the
 * payment rule accepts, and returns the statements ordered by source start date. Filtering drops
 * the transaction lists of source and target statements and keeps only transaction results without
 * a source or dated within the filter range. When OnlyUnprocessed is set, it also keeps only
 * transactions with errors, and only statements that still have errors or transactions. Payment
 * checks run after filtering, so they only see transactions that survived it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Reconciliation;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;
using System.Linq;
using System.Collections.Generic;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Application.Services.CamtReports.Reports.Autoprocess;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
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
            // Filtering comes first, so PaymentNotCreated errors added by CheckPayments cannot
            // decide which transactions are kept.
            IList<StatementCompareResult> filteredStatement = FilterStatements(filter, result);
            await CheckPayments(filteredStatement, cancellationTocken);
            // Statements without a source get DateTime.MinValue and sort first.
            return filteredStatement.OrderBy(s => s.Source == null ? DateTime.MinValue : s.Source.DateFrom).ToArray();
        }

        private async Task CheckPayments(IList<StatementCompareResult> statementCompareResults, CancellationToken cancellationTocken)
        {
            foreach (var res in statementCompareResults)
            {
                if (res.TransactionCompareResults != null)
                {
                    foreach (var trans in res.TransactionCompareResults)
                    {
                        if (await _paymentRule.CanProcess(trans, cancellationTocken))
                        {
                            // This replaces any existing errors on the transaction with the single
                            // PaymentNotCreated error.
                            trans.Errors = new CompareError[] { new PaymentNotCreated() };
                        }
                    }
                }

            }
        }

        private static IList<StatementCompareResult> FilterStatements(ReportFilter filter, StatementCompareResult[] result)
        {
            IList<StatementCompareResult> filteredStatements = new List<StatementCompareResult>();
            foreach (var statement in result)
            {
                CleanUp(statement);
                if (filter.OnlyUnprocessed)
                {
                    // Because && binds tighter than ||, a transaction without a source is always
                    // kept. Any other transaction needs errors and a date within DateFrom to
                    // DateUntil inclusive. Sourceless ones sort last through DateTime.MaxValue.
                    if (statement.TransactionCompareResults != null)
                        statement.TransactionCompareResults = statement.TransactionCompareResults
                            .Where(t => t.Source == null /*Statements left on erp*/ || t.Errors.Length > 0 && t.Source.Date >= filter.DateFrom && t.Source.Date <= filter.DateUntil)
                            .OrderBy(o => o.Source == null ? DateTime.MaxValue : o.Source.Date).ToArray();
                    // A statement stays if it has errors of its own or any transaction survived. A
                    // statement with a null transaction list and no errors is dropped.
                    if (statement.Errors.Length > 0 || statement.TransactionCompareResults != null && statement.TransactionCompareResults.Length > 0)
                    {
                        filteredStatements.Add(statement);
                    }
                }
                else
                {
                    // This applies the same date filter without the error requirement, and every
                    // statement is kept.
                    if (statement.TransactionCompareResults != null)
                        statement.TransactionCompareResults = statement.TransactionCompareResults
                            .Where(t => t.Source == null || t.Source.Date >= filter.DateFrom && t.Source.Date <= filter.DateUntil)
                            .OrderBy(o => o.Source == null ? DateTime.MaxValue : o.Source.Date).ToArray();
                    filteredStatements.Add(statement);
                }
            }
            return filteredStatements;
        }

        private static void CleanUp(StatementCompareResult compareResult)
        {
            if (compareResult.Source != null)
            {
                compareResult.Source.Transactions = null; //Can receive a lot of memory, we don't need the transactions anymore
            }
            if (compareResult.Target != null)
            {
                compareResult.Target.Transactions = null; //Can receive a lot of memory, we don't need the transactions anymore
            }
        }
    }
}
