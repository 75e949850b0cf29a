/*
 * Contract for listing Camt reports that match a ReportFilter, wrapped in a ListResult DTO.
 */
using System.Threading.Tasks;

using System.Threading;
using DTO = Obbenix.Core.Common.DTO.CamtReports;

namespace Obbenix.Core.Application.Queries.CamtReports.List
{
    public interface IReportListQuery
    {
        Task<DTO.ListResult> GetReports(DTO.ReportFilter reportFilter, CancellationToken cancellationToken);
    }
}
