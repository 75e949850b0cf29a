/*
 * Lists CAMT reports by passing the whole ListQuery to the injected report list query and
 * returning its ListResult.
 */
using AutoMapper;
using MediatR;
using Obbenix.Core.Application.Queries.CamtReports.List;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Messages.CamtReports;
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Repositories;

namespace Obbenix.Core.Server.Features.CamtReports
{
    public class ListQueryHandler : IRequestHandler<ListQuery, ListResult>
    {
        private readonly IReportListQuery _reportListQuery;

        public ListQueryHandler(
            IReportListQuery reportListQuery,
            ICamtReportRepository reportRepository,
            IMapper mapper
        )
        {
            // Throws ArgumentNullException here if the report list query is null.
            _reportListQuery = reportListQuery ?? throw new ArgumentNullException(nameof(reportListQuery));
        }

        public Task<ListResult> Handle(ListQuery request, CancellationToken cancellationToken)
        {
            // The handler reads no field of the request itself. The list query's task is returned
            // without awaiting.
            return _reportListQuery.GetReports(request, cancellationToken);
        }
    }
}
