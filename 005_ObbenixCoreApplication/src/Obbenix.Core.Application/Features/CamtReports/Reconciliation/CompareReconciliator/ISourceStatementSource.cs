/*
 * Declares async parsing of an ICamtManager source into an array of CamtStatement values for a
 * given report id.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALVILIX.camt;
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public interface ISourceStatementSource
    {
        Task<CamtStatement[]> Parse( int reportId, ICamtManager Source, CancellationToken cancellationToken);
    }
}
