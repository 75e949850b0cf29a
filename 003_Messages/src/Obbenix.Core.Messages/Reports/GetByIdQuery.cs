/*
 * Query typed to one Report, looked up by its GUID.
 */
using System;
using Obbenix.Core.Common.DTO.Reports;
using MediatR;

namespace Obbenix.Core.Messages.Reports
{
	public class GetByIdQuery: IRequestQuery<Report>
	{
		public Guid ReportId { get; set; }
	}
}
