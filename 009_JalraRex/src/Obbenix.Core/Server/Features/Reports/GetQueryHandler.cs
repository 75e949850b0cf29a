/*
 * Loads a single report by the request's id through the injected report query and returns it as a
 * Report.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Queries.Reports;
using Obbenix.Core.Common.DTO.Reports;
using Obbenix.Core.Messages.Reports;

namespace Obbenix.Core.Server.Features.Reports
{
    public class GetQueryHandler : IRequestHandler<GetByIdQuery, Report>
    {
        private readonly IReportQuery _reportQuery;

        public GetQueryHandler(
            IReportQuery reportListQuery
        )
        {
            _reportQuery = reportListQuery ?? throw new ArgumentNullException(nameof(reportListQuery));
        }

        public Task<Report> Handle(GetByIdQuery request, CancellationToken cancellationToken)
        {
            // The task is returned without awaiting, so any exception from GetReport reaches the
            // caller directly.
            return _reportQuery.GetReport(request.ReportId, cancellationToken);
        }
    }
}
