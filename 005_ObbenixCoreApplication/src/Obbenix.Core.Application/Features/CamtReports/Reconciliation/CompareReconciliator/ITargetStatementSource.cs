/*
 * Declares async building of an array of DbStatement values from one CamtStatement.
 */
using System.Threading;
using System.Threading.Tasks;

using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public interface ITargetStatementSource
    {
        Task<DbStatement[]> Parse(CamtStatement Source, CancellationToken cancellationToken);
    }
}
