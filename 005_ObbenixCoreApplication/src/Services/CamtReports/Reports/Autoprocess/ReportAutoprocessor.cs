/*
 * Auto-processes CAMT reports. Their statements are extracted, reconciled against the database
 * statement source, and optionally post-processed by the report filter. Within each statement,
 * each transaction compare result goes to the first rule that accepts it. Each rule then processes
 * its batch in a single call. The method returns whether any rule ran.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Services.CamtReports.Reconciliation;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Server.Domain.CamtReports.DTO;

namespace Obbenix.Core.Application.Services.CamtReports.Reports.Autoprocess
{
    public class ReportAutoprocessor : IReportAutoprocessor
    {
        private readonly IEnumerable<IAutoprocessorRule> _rules;

        private readonly IReportStatementProvider _statementProvider;

        private readonly ITargetStatementSource _dbStatementSource;

        private readonly IReportReconciliator _reportReconciliator;

        private readonly ICompareResultPostProcessor _compareResultPostProcessor;

        public ReportAutoprocessor(IEnumerable<IAutoprocessorRule> rules,
            IReportStatementProvider statementProvider,
            ITargetStatementSource dbStatementSource,
            IReportReconciliator reportReconciliator,
            ICompareResultPostProcessor compareResultPostProcessor)
        {
            _dbStatementSource = dbStatementSource ?? throw new ArgumentNullException(nameof(dbStatementSource));

            _statementProvider = statementProvider ?? throw new ArgumentNullException(nameof(statementProvider));

            _reportReconciliator = reportReconciliator ?? throw new ArgumentNullException(nameof(reportReconciliator));

            _rules = rules ?? throw new ArgumentNullException(nameof(rules));

            _compareResultPostProcessor = compareResultPostProcessor;
        }

        public async Task<bool> Process(IEnumerable<CamtReport> reports,
            Guid? transactionId,
            string camtTransactionId,
            ReportFilter reportFilter,
            CamtParsingSettings camtParsingSettings,
            CancellationToken cancellationToken)
        {
            // Explicitly passed parsing settings take precedence over the filter's. If both are
            // null, null is passed on.
            if (camtParsingSettings == null)
                camtParsingSettings = reportFilter?.ParsingSettings;

            // 1. Extract report statements
            var reportStatements = await _statementProvider.GetReportStatements(reports, camtParsingSettings, cancellationToken);

            // 2. Reconcile compares reports and database journal
            var compareResults = await _reportReconciliator.Reconcile(reportStatements, _dbStatementSource, cancellationToken);

            if (reportFilter != null)
            {
                // Post-processing runs only when a filter is given, and its output replaces the
                // reconciled results.
                compareResults = await _compareResultPostProcessor.PostProcess(reportFilter, compareResults, cancellationToken);
            }

            // One reusable batch list per rule, keyed by the rule instance. Dictionary.Add throws
            // if the same instance appears twice in _rules.
            var processedResult = new Dictionary<IAutoprocessorRule, IList<TransactionCompareResult>>();

            foreach (var rule in _rules)
            {
                processedResult.Add(rule, new List<TransactionCompareResult>());
            }

            var processed = false;

            foreach (var statementCompareResult in compareResults)
            {
                // Batches are emptied per statement, so each rule only sees transactions of the
                // statement it is given.
                foreach (var transactionCompareResultsByRule in processedResult.Values)
                {
                    transactionCompareResultsByRule.Clear();
                }

                if (statementCompareResult.TransactionCompareResults != null)
                {
                    foreach (var transactionCompareResult in statementCompareResult.TransactionCompareResults)
                    {
                        // apply filter it is set from the client
                        if (transactionId.HasValue && transactionCompareResult.Target?.TransactionID != transactionId)
                        {
                            continue;
                        }

                        // apply filter it is set from the client
                        if (!string.IsNullOrEmpty(camtTransactionId) &&
                            transactionCompareResult.Source?.UniqueId != camtTransactionId)
                        {
                            continue;
                        }

                        foreach (var rule in _rules)
                        {
                            // Cancellation is checked before every rule check, so a long statement
                            // can be stopped between rules.
                            cancellationToken.ThrowIfCancellationRequested();

                            // Rule order sets priority. The first rule whose CanProcess returns
                            // true claims the transaction, and a transaction no rule accepts is
                            // left untouched.
                            if (await rule.CanProcess(statementCompareResult, transactionCompareResult, cancellationToken))
                            {
                                // collect transactions by a rule to improve performance, cause many autoprocessor operations may require connection to database
                                processedResult[rule].Add(transactionCompareResult);

                                break;
                            }
                        }
                    }
                }

                // execute each rule
                // some rules may modify source and target, this is the reason why it is called in the separated loop
                // the idea to avoid source/target conflicts - execute a rule sequence
                foreach (var rule in _rules)
                {
                    // Rules run in their registration order, each only after all transactions of
                    // the statement have been assigned.
                    var transactionCompareResultsByRule = processedResult[rule];

                    // Rules with an empty batch are not called, and only a call sets the result
                    // flag.
                    if (transactionCompareResultsByRule.Count > 0)
                    {
                        await rule.Process(statementCompareResult, transactionCompareResultsByRule, cancellationToken);

                        processed = true;
                    }
                }
            }

            // False when there were no compare results, or every transaction was filtered out or
            // left unclaimed.
            return processed;
        }
    }
}
