/*
 * Declares managing reports by Guid: list, fetch, save and delete report records, and read or
 * write the report file as a string; SaveReport returns the stored Report.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Services.Reports.DTO;

namespace Obbenix.Core.Application.Services.Reports
{
    public interface IReportManager
    {
        Task<IList<Report>> GetReports(CancellationToken cancellationToken);

        Task<Report> GetReport(Guid id, CancellationToken cancellationToken);

        Task<string> GetReportFile(Guid id, CancellationToken cancellationToken);

        Task<Report> SaveReport(Report report, CancellationToken cancellationToken);

        /// <summary>
        /// Takes file content as a string, whereas IReportRepository stores report files as bytes.
        /// </summary>
        Task SaveReportFile(Guid reportId, string content, CancellationToken cancellationToken);

        Task DeleteReport(Guid id, CancellationToken cancellationToken);
    }
}
