/*
 * Builds reconciliation results for stored CAMT reports that match a filter. The repository finds
 * the reports. The statement provider parses their statements with the filter's parsing settings.
 * Statements are kept only if their IBAN is null or equals the filter's IBAN or AltIBAN. The
 * reconciliator compares the rest against the injected target statement source, and the
 * post-processor adjusts the results using the same filter. Each step consumes the previous step's
 * output, so the order is fixed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.CamtReports.Reconciliation;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Application.Queries.CamtReports.ReconciliationList
{
    /// <summary>
    /// See <see cref="IReportReconciliationListQuery"/>
    /// </summary>
    public class ReportReconciliationListQuery : IReportReconciliationListQuery
    {
        /// <summary>
        /// Compares parsed source statements against target statements.
        /// </summary>
        private readonly IReportReconciliator _reportReconciliator;

        /// <summary>
        /// Applies filter-dependent adjustments to the compare results as the last step.
        /// </summary>
        private readonly ICompareResultPostProcessor _compareResultPostProcessor;

        private readonly ICamtReportRepository _repository;

        private readonly IReportStatementProvider _statementProvider;

        /// <summary>
        /// The target side of reconciliation.
        /// </summary>
        private readonly ITargetStatementSource _dbStatementSource;

        public ReportReconciliationListQuery(IReportStatementProvider statementProvider, ITargetStatementSource dbStatementSource,
            IReportReconciliator reportReconciliator, ICompareResultPostProcessor compareResultPostProcessor, ICamtReportRepository repository)
        {
            _dbStatementSource = dbStatementSource ?? throw new ArgumentNullException(nameof(dbStatementSource));
            _statementProvider = statementProvider ?? throw new ArgumentNullException(nameof(statementProvider));
            _reportReconciliator = reportReconciliator ?? throw new ArgumentNullException(nameof(reportReconciliator));
            _compareResultPostProcessor = compareResultPostProcessor ?? throw new ArgumentNullException(nameof(compareResultPostProcessor));
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
        }

        public async Task<StatementCompareResult[]> GetReconciliationList(ReportFilter reportFilter, CancellationToken cancellationToken)
        {
            IEnumerable<Server.Domain.CamtReports.DTO.CamtReport> searchedReports = await _repository.GetReports(
                reportFilter.BankAccountNumber,
                reportFilter.IBAN,
                reportFilter.AltIBAN,
                reportFilter.DateFrom,
                reportFilter.DateUntil,
                reportFilter.Type,
                reportFilter.ReportIds,
                cancellationToken);

            // Statements come from the reports found above and are parsed with the filter's
            // parsing settings.
            IEnumerable<CamtStatement> sourceStatements = await _statementProvider.GetReportStatements(
                searchedReports,
                reportFilter.ParsingSettings,
                cancellationToken);

            // If account is not defined we have to filter cured statements
            sourceStatements = sourceStatements.Where(s => s.IBAN == null || s.IBAN == reportFilter.IBAN || s.IBAN == reportFilter.AltIBAN);

            // Where is lazy, so the IBAN filter runs only when the reconciliator enumerates the
            // sequence. Example with filter IBAN "A" and AltIBAN null: statements with IBAN null
            // or "A" are reconciled, and "B" is dropped. With both filter IBANs null, only
            // statements without an IBAN remain.
            StatementCompareResult[] result = await _reportReconciliator.Reconcile(sourceStatements, _dbStatementSource, cancellationToken);

            // The post-processor receives the same filter that selected the reports.
            return await _compareResultPostProcessor.PostProcess(reportFilter, result, cancellationToken);
        }
    }
}
