/*
 * Query typed to a ListResult, narrowed by inherited ReportFilter properties.
 */
using Obbenix.Core.Common.DTO.Reports;
using MediatR;

namespace Obbenix.Core.Messages.Reports
{
	public class ListQuery: ReportFilter, IRequestQuery<ListResult>
	{

	}
}
