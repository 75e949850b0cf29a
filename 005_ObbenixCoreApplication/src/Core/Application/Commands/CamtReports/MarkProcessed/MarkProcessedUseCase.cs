using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Repositories;

namespace Obbenix.Core.Application.Commands.CamtReports.MarkProcessed
{
    public class MarkProcessedUseCase : IMarkProcessedUseCase
    {
        private readonly ICamtReportRepository _repository;

        public MarkProcessedUseCase(ICamtReportRepository repository)
        {
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
        }

        public async Task Execute(int reportId, CancellationToken cancellationToken)
        {
            // Uses a read-modify-write sequence: load the report by id, set the flag, and save it
            // back through the same repository. The load must come first so that Update receives
            // the full stored report, not just the flag.
            var report = await _repository.GetById(reportId, cancellationToken);
            // The flag is set on the loaded instance, so only passing that same object to Update
            // persists it.
            report.Processed = true;

            await _repository.Update(report, cancellationToken);
        }
    }
}
