/*
 * Declares async saving of string content with an autoProcess flag. It returns a nullable int.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Server.Features.CamtReports.Reports
{
    public interface IReportSaver
    {
        Task<int?> Save( string content , bool autoProcess, CancellationToken cancellationToken);
    }
}
