/*
 * Target statement source that ignores the CAMT statement and always returns an empty DbStatement
 * array, so comparisons have no target statements.
 */
using System.Threading;
using System.Threading.Tasks;

using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public class FakeTargetStatementSource : ITargetStatementSource
    {
        public Task<DbStatement[]> Parse(CamtStatement Source, CancellationToken cancellationToken)
        {
            return Task.FromResult(new DbStatement[0]);
        }
    }
}
