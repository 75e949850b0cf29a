/*
 * Answers a MediatR ParseCamtReportQuery by handing its report filter and balance-error flag to
 * the injected parse query, and returns that query's SynchronizationResult unchanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Queries.AccountSynchronization.ParseCamtReport;
using Obbenix.Core.Messages.Accounting.Synchronization;
using ParseCamtReportQuery = Obbenix.Core.Messages.Accounting.Synchronization.ParseCamtReportQuery;

namespace Obbenix.Core.Server.Features.AccountSynchronization
{
    public class ParseCamtReportQueryHandler : IRequestHandler<ParseCamtReportQuery, SynchronizationResult>
    {
        private readonly IParseCamtReportQuery _parseQuery;

        public ParseCamtReportQueryHandler(IParseCamtReportQuery parseQuery)
        {
            // A missing parse query fails here when the handler is built, not later when a request
            // arrives.
            _parseQuery = parseQuery ?? throw new ArgumentNullException(nameof(parseQuery));
        }

        public Task<SynchronizationResult> Handle(ParseCamtReportQuery request, CancellationToken cancellationToken)
        {
            // The inner task is returned without awaiting, so its exceptions and cancellation
            // reach the caller as raised.
            return _parseQuery.Parse(request.ReportFilter, request.ShowBalanceErrors, cancellationToken);
        }
    }
}
