/*
 * Builds the reconciliation list for a CAMT report query. The whole request goes to the injected
 * reconciliation list query, and its array of statement compare results is returned.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Queries.CamtReports.ReconciliationList;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Messages.CamtReports;

namespace Obbenix.Core.Server.Features.CamtReports
{
    public class ReconciliationListQueryHandler : IRequestHandler<ReconciliationListQuery, StatementCompareResult[]>
    {
        private readonly IReportReconciliationListQuery _reportReconciliationListQuery;

        public ReconciliationListQueryHandler(
            IReportReconciliationListQuery reportReconciliationListQuery)
        {
            _reportReconciliationListQuery = reportReconciliationListQuery ??
                                             throw new ArgumentNullException(nameof(reportReconciliationListQuery));
        }

        public Task<StatementCompareResult[]> Handle(ReconciliationListQuery request,
            CancellationToken cancellationToken)
        {
            // The whole request is passed on, so the reconciliation query decides which fields it
            // uses; the handler reads none of them itself.
            return _reportReconciliationListQuery.GetReconciliationList(request, cancellationToken);
        }
    }
}
