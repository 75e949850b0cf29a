/*
 * Loads the CAMT reports that match a filter and passes them to an autoprocessor, which returns
 * the boolean result. The repository query runs first. Its full result then goes to the processor
 * together with the optional transaction ids and the same filter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.CamtReports.Reports.Autoprocess;
using Obbenix.Core.Common.DTO.CamtReports;

namespace Obbenix.Core.Application.Commands.CamtReports.AutoResolve
{
    public class AutoResolveUseCase : IAutoResolveUseCase
    {
        private readonly ICamtReportRepository _repository;
        private readonly IReportAutoprocessor _reportAutoProcessor;

        public AutoResolveUseCase(ICamtReportRepository repository, IReportAutoprocessor reportAutoProcessor)
        {
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
            _reportAutoProcessor = reportAutoProcessor ?? throw new ArgumentNullException(nameof(reportAutoProcessor));
        }

        public async Task<bool> Execute(ReportFilter reportFilter, Guid? transactionId, string camtTransactionId, CancellationToken cancellationToken)
        {
            // Each filter field is read separately, so a null filter throws a
            // NullReferenceException before the repository is called. The same filter object is
            // passed again to the processor below.
            var reports = await _repository.GetReports(
                 reportFilter.BankAccountNumber,
                 reportFilter.IBAN,
                 reportFilter.AltIBAN,
                 reportFilter.DateFrom,
                 reportFilter.DateUntil,
                 reportFilter.Type,
                 reportFilter.ReportIds,
                 cancellationToken);

            // The fifth argument is always null from this path. The processor's boolean is
            // returned unchanged.
            return await _reportAutoProcessor.Process(reports, transactionId, camtTransactionId, reportFilter, null, cancellationToken);
        }
    }
}
