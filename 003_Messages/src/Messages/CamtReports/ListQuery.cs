/*
 * Query typed to a ListResult, narrowed by inherited ReportFilter properties.
 */
using Obbenix.Core.Common.DTO.CamtReports;
using MediatR;

namespace Obbenix.Core.Messages.CamtReports
{
	public class ListQuery: ReportFilter, IRequestQuery<ListResult>
	{
	}
}
