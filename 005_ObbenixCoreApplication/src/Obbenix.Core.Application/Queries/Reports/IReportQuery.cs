/*
 * Declares read access to reports by Guid: the report record, its file content as a string, and a
 * filtered list wrapped in a ListResult.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.Reports;

namespace Obbenix.Core.Application.Queries.Reports
{
    public interface IReportQuery
    {
        Task<string> GetReportFile(Guid reportId,
            CancellationToken cancellationToken);

        Task<Report> GetReport(Guid reportId,
            CancellationToken cancellationToken);

        Task<ListResult> GetReports(
            ReportFilter reportFilter,
            CancellationToken cancellationToken);
    }
}
