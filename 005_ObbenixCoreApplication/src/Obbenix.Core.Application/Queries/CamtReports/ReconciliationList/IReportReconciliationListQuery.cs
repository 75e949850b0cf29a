/*
 * Declares the contract for fetching reconciliation results as an array of statement compare
 * results for the reports a ReportFilter selects.
 */
using System.Threading.Tasks;
using System.Threading;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.DTO.CamtReports;

namespace Obbenix.Core.Application.Queries.CamtReports.ReconciliationList
{
    public interface IReportReconciliationListQuery
    {
        Task<StatementCompareResult[]> GetReconciliationList(ReportFilter reportFilter,
            CancellationToken cancellationToken);
    }
}
