/*
 * Query typed to StatementCompareResult arrays, selected by the inherited ReportFilter criteria.
 */
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using MediatR;

namespace Obbenix.Core.Messages.CamtReports
{
	public class ReconciliationListQuery: ReportFilter, IRequestQuery<StatementCompareResult[]>
	{
	}
}
