/*
 * Deletes a CAMT report by its integer id by forwarding the call to the repository. The
 * constructor rejects a null repository, so a missing dependency fails when the object is built
 * rather than on the first delete.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Repositories;

namespace Obbenix.Core.Application.Commands.CamtReports.DeleteReport
{
    public class DeleteReportUseCase : IDeleteReportUseCase
    {
        private readonly ICamtReportRepository _repository;

        public DeleteReportUseCase(ICamtReportRepository repository)
        {
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
        }

        public async Task Execute(int reportId, CancellationToken cancellationToken)
        {
            await _repository.Delete(reportId, cancellationToken);
        }
    }
}
