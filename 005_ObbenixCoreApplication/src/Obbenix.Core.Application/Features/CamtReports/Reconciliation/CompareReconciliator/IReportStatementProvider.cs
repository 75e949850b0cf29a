/*
 * Declares an asynchronous mapping from CamtReport DTOs to CamtStatement entities. Its result
 * matches the source statements that IReportReconciliator.Reconcile accepts.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Obbenix.Core.Server.Domain.CamtReports.DTO;
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public interface IReportStatementProvider
    {
        Task<IEnumerable<CamtStatement>> GetReportStatements(IEnumerable<CamtReport> reports, CancellationToken cancellationToken);
    }
}
