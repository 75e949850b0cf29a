/*
 * Contract for marking one Camt report, given its integer id, as processed.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Application.Commands.CamtReports.MarkProcessed
{
    public interface IMarkProcessedUseCase
    {
        Task Execute(int reportId, CancellationToken cancellationToken);
    }
}
