/*
 * Returns the file of the report with the request's id as a string, fetched by the injected report
 * query.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Queries.Reports;
using Obbenix.Core.Messages.Reports;

namespace Obbenix.Core.Server.Features.Reports
{
    public class GetFileQueryHandler : IRequestHandler<GetFile, string>
    {
        private readonly IReportQuery _reportQuery;

        public GetFileQueryHandler(
            IReportQuery reportListQuery
        )
        {
            // The parameter named reportListQuery fills _reportQuery; a null value throws here.
            _reportQuery = reportListQuery ?? throw new ArgumentNullException(nameof(reportListQuery));
        }

        public Task<string> Handle(GetFile request, CancellationToken cancellationToken)
        {
            return _reportQuery.GetReportFile(request.ReportId, cancellationToken);
        }
    }
}
