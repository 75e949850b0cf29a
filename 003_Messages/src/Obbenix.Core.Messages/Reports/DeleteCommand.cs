/*
 * Command naming by GUID the report to delete.
 */
using System;
using MediatR;

namespace Obbenix.Core.Messages.Reports
{
	public class DeleteCommand: IRequestCommand
	{
		public Guid ReportId { get; set; }
	}
}
