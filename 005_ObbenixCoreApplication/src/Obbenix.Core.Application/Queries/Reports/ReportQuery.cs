/*
 * Thin query layer over IReportManager. GetReports fetches every report from the manager and
 * filters by type in memory. GetReport fetches one report and maps it to the shared DTO through
 * ListMappingProfile. GetReportFile hands back the manager's task for the file directly.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Services.Reports;
using Obbenix.Core.Common.DTO.Reports;

namespace Obbenix.Core.Application.Queries.Reports
{
    public class ReportQuery : IReportQuery
    {
        private readonly IMapper _mapper;

        private readonly IReportManager _reportManager;

        public ReportQuery(IReportManager reportManager, IMapper mapper)
        {
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
            _reportManager = reportManager ?? throw new ArgumentNullException(nameof(reportManager));
        }

        public async Task<ListResult> GetReports(ReportFilter reportFilter, CancellationToken cancellationToken)
        {
            // All reports are loaded first; type filtering happens only afterwards.
            IList<Services.Reports.DTO.Report> reports = await _reportManager.GetReports(cancellationToken).ConfigureAwait(false);

            // An empty Types array means no type filter, so every report is returned. With Types
            // holding one type, only reports of that ReportType remain.
            if (reportFilter.Types.Length > 0)
            {
                reports = reports.Where(r => reportFilter.Types.Contains(r.ReportType)).ToList();
            }

            return new ListResult()
            {
                Reports = _mapper.Map<IEnumerable<Report>>(reports)
            };
        }

        public async Task<Report> GetReport(Guid reportId, CancellationToken cancellationToken)
        {
            Services.Reports.DTO.Report result = await _reportManager.GetReport(reportId, cancellationToken).ConfigureAwait(false);
            return _mapper.Map<Report>(result);
        }

        /// <summary>
        /// Not async: the manager's task is returned as is, without awaiting it here.
        /// </summary>
        public Task<string> GetReportFile(Guid reportId, CancellationToken cancellationToken)
        {
            return _reportManager.GetReportFile(reportId, cancellationToken);
        }
    }
}
