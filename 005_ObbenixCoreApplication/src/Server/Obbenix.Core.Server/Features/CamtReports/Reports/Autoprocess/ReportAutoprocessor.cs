/*
 * Runs automatic processing over CAMT reports. The statement provider turns the reports into
 * statements, and the reconciliator compares them with the database statement source. For each
 * reconciled statement, every transaction goes to the first injected rule whose CanProcess accepts
 * it. Each rule that collected transactions then processes them as one batch against that
 * statement. The result is true when any rule ran.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Server.Domain.CamtReports.DTO;
using Obbenix.Core.Server.Features.CamtReports.Reconciliation;

namespace Obbenix.Core.Server.Features.CamtReports.Reports.Autoprocess
{
    public class ReportAutoprocessor : IReportAutoprocessor
    {
        private readonly IReportStatementProvider _statementProvider;
        private readonly ITargetStatementSource _dbStatementSource;
        private readonly IReportReconciliator _reportReconciliator;

        /// <summary>
        /// Rule order sets priority: a transaction goes to the earliest rule that accepts it.
        /// </summary>
        private IEnumerable<IAutoprocessorRule> _rules;

        public ReportAutoprocessor(IEnumerable<IAutoprocessorRule> rules,
                                                IReportStatementProvider statementProvider,
                                                ITargetStatementSource dbStatementSource,
                                                IReportReconciliator reportReconciliator)
        {
            _dbStatementSource = dbStatementSource ?? throw new ArgumentNullException(nameof(dbStatementSource));
            _statementProvider = statementProvider ?? throw new ArgumentNullException(nameof(statementProvider));
            _reportReconciliator = reportReconciliator ?? throw new ArgumentNullException(nameof(reportReconciliator));

            _rules = rules ?? throw new ArgumentNullException(nameof(rules));
        }

        public async Task<bool> Process(IEnumerable<CamtReport> reports, Guid? transactionId, string camtTransactionId, CancellationToken cancellationToken)
        {
            var camtStatements = await this._statementProvider.GetReportStatements(reports, cancellationToken);

            var reconResult = await _reportReconciliator.Reconcile(camtStatements, _dbStatementSource, cancellationToken);

            var processResult = false;

            foreach (var result in reconResult)
            {
                // Fresh buckets for each statement keep transactions of different statements
                // apart. Seeding a bucket for every rule lets the later indexing find each key.
                var ruleResults = new Dictionary<IAutoprocessorRule, IList<TransactionCompareResult>>();

                foreach (var rule in this._rules)
                {
                    ruleResults.Add(rule, new List<TransactionCompareResult>());
                }

                if (result.TransactionCompareResults != null)
                {
                    foreach (var transactionResult in result.TransactionCompareResults)
                    {
                        // With no transaction ID and an empty CAMT ID, every transaction passes.
                        // When a filter is set, a transaction whose target or source is null fails
                        // it, because the null-conditional gives null.
                        if ((transactionId.HasValue && transactionResult.Target?.TransactionID != transactionId)
                            || (!string.IsNullOrEmpty(camtTransactionId) && transactionResult.Source?.UniqueId != camtTransactionId))
                        {
                            continue;
                        }

                        foreach (var rule in this._rules)
                        {
                            cancellationToken.ThrowIfCancellationRequested();

                            if (!(await rule.CanProcess(transactionResult, cancellationToken)))
                            {
                                continue;
                            }

                            ruleResults[rule].Add(transactionResult);

                            // The break stops after the first accepting rule, so each transaction
                            // lands in at most one bucket.
                            break;
                        }
                    }
                }

                // Rules run in injection order, and a rule with an empty bucket is skipped, so
                // Process never gets an empty batch.
                foreach (var rule in this._rules)
                {
                    var ruleResult = ruleResults[rule];
                    if (ruleResult.Count == 0)
                    {
                        continue;
                    }

                    await rule.Process(result.Source, ruleResult, cancellationToken);

                    // Set once any rule has processed a batch in any statement. Exceptions thrown
                    // by Process propagate.
                    processResult = true;
                }
            }

            return processResult;
        }
    }
}
