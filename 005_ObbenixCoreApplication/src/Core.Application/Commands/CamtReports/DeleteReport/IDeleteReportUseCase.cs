/*
 * Contract for deleting one Camt report, given its integer id.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Application.Commands.CamtReports.DeleteReport
{
    public interface IDeleteReportUseCase
    {
        Task Execute(int reportId, CancellationToken cancellationToken);
    }
}
