/*
 * Stands in as a target statement source that never finds anything: each call returns a completed
 * task holding an empty array and ignores its arguments.
 */
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    /// <summary>
    /// Fake-Source für Tipps - immer Leerergebnis
    /// </summary>
    public class FakeTargetStatementSource : ITargetStatementSource
    {
        public Task<DbStatement[]> Parse(CamtStatement Source, CancellationToken cancellationToken)
        {
            return Task.FromResult<DbStatement[]>(new DbStatement[] { });
        }
    }
}
