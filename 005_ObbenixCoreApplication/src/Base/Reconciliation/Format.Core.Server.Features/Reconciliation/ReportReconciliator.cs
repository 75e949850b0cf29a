/*
 * Reconciles parsed CAMT statements with their stored counterparts. Source statements are first
 * merged. For each merged statement, the target source is asked for matching stored statements,
 * and the transactions on both sides are post-processed in place. The reconciliator then compares
 * the pair, and all compare results are collected into one array in statement order.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Interfaces;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public class ReportReconciliator : IReportReconciliator
    {
        private readonly IStatementMerger _statementMerger = new StatementMerger(); // for now here, may be improved for Dependency injection and seperating into its own bounded context
        private readonly IReconciliator<CamtStatement, DbStatement, StatementCompareResult> _reconciliator;
        private readonly IDbTransactionPostProcessor _dbPostProcessor;
        private readonly ICamtTransactionPostProcessor _camtPostProcessor;

        public ReportReconciliator(IReconciliator<CamtStatement, DbStatement, StatementCompareResult> reconciliator, ICamtTransactionPostProcessor camtPostProcessor, IDbTransactionPostProcessor dbPostProcessor)
        {
            _reconciliator = reconciliator ?? throw new ArgumentNullException(nameof(reconciliator));
            _camtPostProcessor = camtPostProcessor ?? throw new ArgumentNullException(nameof(camtPostProcessor));
            _dbPostProcessor = dbPostProcessor ?? throw new ArgumentNullException(nameof(dbPostProcessor));
        }

        public async Task<StatementCompareResult[]> Reconcile(IEnumerable<CamtStatement> sourceStatements, ITargetStatementSource targetStatementsSource, CancellationToken cancellationToken)
        {
            var result = new List<StatementCompareResult>();

            // Firstly, statements are merged into more complex ones
            var mergedStatements = _statementMerger.Merge(sourceStatements);

            // Each merged statement awaits its own target lookup, so the lookups run one after
            // another.
            foreach (var statement in mergedStatements)
            {
                var targetStatements = await targetStatementsSource.Parse(statement, cancellationToken);
                // Only the first returned statement is used. A null or empty answer leaves target
                // null, and the CAMT statement is then reconciled against null.
                var target = targetStatements == null || targetStatements.Length == 0 ? null : targetStatements[0];

                // STEP 1. Apply post-processing on CAMT statement's transactions
                foreach (var transaction in statement.Transactions)
                {
                    // Post-processing changes the transactions themselves, so it has to run before
                    // Reconcile reads them.
                    this._camtPostProcessor.PostProcess(transaction);
                }

                // STEP 2. Apply post-processingon DB statement's transactions
                if (target != null)
                {
                    foreach (var transaction in target.Transactions)
                    {
                        this._dbPostProcessor.PostProcess(transaction);
                    }
                }

                // STEP 3. Perform statement reconciliation
                result.AddRange(this._reconciliator.Reconcile(statement, target));
            }

            // Results from every merged statement are flattened into one array; the reconciliator
            // may return any number of results per statement.
            return result.ToArray();
        }
    }
}
