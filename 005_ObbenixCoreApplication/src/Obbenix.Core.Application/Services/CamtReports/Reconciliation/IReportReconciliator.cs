/*
 * Declares reconciling parsed CAMT statements against statements supplied by an
 * ITargetStatementSource, producing an array of statement compare results.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public interface IReportReconciliator
    {
        Task<StatementCompareResult[]> Reconcile(IEnumerable<CamtStatement> sourceStatements,
            ITargetStatementSource targetStatementsSource, CancellationToken cancellationToken);
    }
}
