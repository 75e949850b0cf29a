/*
 * Declares fetching an array of database statements for one CAMT source statement.
 */
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public interface ITargetStatementSource
    {
        Task<DbStatement[]> Parse(CamtStatement Source, CancellationToken cancellationToken);
    }
}
