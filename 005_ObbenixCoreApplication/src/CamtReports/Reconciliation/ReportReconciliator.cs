/*
 * Reconciles CAMT statements against matching database statements and gathers every compare
 * result. Incoming statements are merged first, and each merged statement is looked up through the
 * target source. Both sides' transactions then go through their post-processors before the
 * reconciliator compares them, so amounts are rounded and netted on both sides. Results are
 * concatenated in merge order.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Interfaces;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public class ReportReconciliator : IReportReconciliator
    {
        private readonly IReconciliator<CamtStatement, DbStatement, StatementCompareResult> _reconciliator;
        private readonly IDbTransactionPostProcessor _dbPostProcessor;
        private readonly ICamtTransactionPostProcessor _camtPostProcessor;
        /// <summary>
        /// The merger is created here rather than passed in, so it cannot be replaced through the
        /// constructor.
        /// </summary>
        private readonly IStatementMerger _statementMerger = new StatementMerger();
        public ReportReconciliator(IReconciliator<CamtStatement, DbStatement, StatementCompareResult> reconciliator, ICamtTransactionPostProcessor camtPostProcessor, IDbTransactionPostProcessor dbPostProcessor)
        {
            _reconciliator = reconciliator ?? throw new ArgumentNullException(nameof(reconciliator));
            _camtPostProcessor = camtPostProcessor ?? throw new ArgumentNullException(nameof(camtPostProcessor));
            _dbPostProcessor = dbPostProcessor ?? throw new ArgumentNullException(nameof(dbPostProcessor));
        }
        public async Task<StatementCompareResult[]> Reconcile(IEnumerable<CamtStatement> sourceStatements, ITargetStatementSource targetStatementsSource, CancellationToken cancellationToken)
        {
            var result = new List<StatementCompareResult>();
            var mergedStatements = _statementMerger.Merge(sourceStatements);
            foreach (var statement in mergedStatements)
            {
                var dbStatements = await targetStatementsSource.Parse(statement, cancellationToken);
                // Only the first database statement returned is used; a null or empty result
                // reconciles the CAMT statement against null.
                var dbStatement = dbStatements == null || dbStatements.Length == 0 ? null : dbStatements[0];
                foreach (var transaction in statement.Transactions)
                    _camtPostProcessor.PostProcess(transaction);
                if (dbStatement != null)
                    foreach(var dbTransaction in dbStatement.Transactions)
                        _dbPostProcessor.PostProcess(dbTransaction);
                var reconciliatorResults = _reconciliator.Reconcile(statement, dbStatement);
                result.AddRange(reconciliatorResults);
            }
            return result.ToArray();
        }
    }
}
