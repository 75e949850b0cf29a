/*
 * Query carrying the integer IDs of the reports whose content is listed.
 */
using Obbenix.Core.Common.DTO.CamtReports;
using MediatR;

namespace Obbenix.Core.Messages.CamtReports
{
	public class ContentListQuery : IRequestQuery<ContentListResult>
	{
		public int[] ReportIds { get; set; }
	}
}
