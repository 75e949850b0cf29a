/*
 * Query typed to a string result, keyed by report GUID.
 */
using System;
using MediatR;

namespace Obbenix.Core.Messages.Reports
{
	public class GetFile: IRequestQuery<string>
	{
		public Guid ReportId { get; set; }
	}
}
