/*
 * Lists reports by handing the whole ListQuery to the injected report query and returning its
 * ListResult.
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
    public class ListQueryHandler : IRequestHandler<ListQuery, ListResult>
    {
        private readonly IReportQuery _reportListQuery;

        public ListQueryHandler(
            IReportQuery reportListQuery
        )
        {
            _reportListQuery = reportListQuery ?? throw new ArgumentNullException(nameof(reportListQuery));
        }

        public Task<ListResult> Handle(ListQuery request, CancellationToken cancellationToken)
        {
            // These are the Reports ListQuery and ListResult types, not the CAMT report types with
            // the same names.
            return _reportListQuery.GetReports(request, cancellationToken);
        }
    }
}
