/*
 * Asynchronously builds the statements for a report, identified by its id, from the given
 * ICamtManager, with cancellation support.
 */
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{




    public interface ISourceStatementSource
    {
        Task<CamtStatement[]> Parse(int reportId, ZALVILIX.camt.ICamtManager Source, CancellationToken cancellationToken);
    }
}
