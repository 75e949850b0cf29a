/*
 * Reconciles CAMT statements against target statements fetched one merged statement at a time.
 * Incoming statements are merged first. For each merged statement the target source is awaited,
 * and only its first result is used, or none if it returns nothing. Transactions on both sides are
 * post-processed before the reconciliator compares them, so their totals, currency and texts are
 * already set when matching runs. All compare results are concatenated in merged-statement order.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;


namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    using Obbenix.Core.Common.Reconciliation.CompareResults;
    using Obbenix.Core.Common.Reconciliation.Entities;
    using Obbenix.Core.Common.Reconciliation.Interfaces;


    public class ReportReconciliator : IReportReconciliator
    {
        private readonly IReconciliator<CamtStatement, DbStatement, StatementCompareResult> _reconciliator;
        private readonly IDbTransactionPostProcessor _dbPostProcessor;
        private readonly ICamtTransactionPostProcessor _camtPostProcessor;
        /// <summary>
        /// The merger is created here, not injected, so it cannot be swapped through the
        /// constructor.
        /// </summary>
        private readonly IStatementMerger _statementMerger = new StatementMerger();

        public ReportReconciliator(IReconciliator<CamtStatement, DbStatement, StatementCompareResult> reconciliator, ICamtTransactionPostProcessor camtPostProcessor, IDbTransactionPostProcessor dbPostProcessor)
        {
            this._reconciliator = reconciliator ?? throw new ArgumentNullException("reconciliator");
            this._camtPostProcessor = camtPostProcessor ?? throw new ArgumentNullException("camtPostProcessor");
            this._dbPostProcessor = dbPostProcessor ?? throw new ArgumentNullException("dbPostProcessor");
        }
        public async Task<StatementCompareResult[]> Reconcile(IEnumerable<CamtStatement> sourceStatements, ITargetStatementSource targetStatementsSource, CancellationToken cancellationToken)
        {
            List<StatementCompareResult> result = new List<StatementCompareResult>();

            IEnumerable<CamtStatement> mergedStatements = this._statementMerger.Merge(sourceStatements);

            foreach (var statement in mergedStatements)
            {
                // Each target lookup is awaited before the next statement is handled, so the
                // lookups run one after another.
                DbStatement[] dbStatements =  await targetStatementsSource.Parse(statement, cancellationToken);
                // Any target statements after the first are ignored, and a null target is still
                // handed to the reconciliator.
                DbStatement targetStatement = dbStatements == null || dbStatements.Length == 0 ?  null : dbStatements[0];

                foreach (var transaction in statement.Transactions)
                {
                    this._camtPostProcessor.PostProcess(transaction);
                }

                if (targetStatement != null)
                {
                    foreach (var transaction in targetStatement.Transactions)
                    {
                        this._dbPostProcessor.PostProcess(transaction);
                    }
                }

                result.AddRange(this._reconciliator.Reconcile(statement, targetStatement));
            }

            return result.ToArray();
        }
    }
}
