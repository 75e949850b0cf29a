/*
 * Contract for deleting a report by its Guid id; the Camt report commands use integer ids instead.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Application.Commands.Reports.Delete
{
    public interface IDeleteReportUseCase
    {
        Task DeleteReport(Guid id, CancellationToken cancellationToken);
    }
}
