/*
 * Asynchronously processes a batch of CamtReport records with cancellation; it returns no value,
 * so any outcome is a side effect.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Data.Model;

namespace Obbenix.Core.Server.Features.CamtReports.Reports
{
    public interface IReportAutoprocessor
    {
        Task Process(IEnumerable<CamtReport> reports, CancellationToken cancellationToken);
    }
}
