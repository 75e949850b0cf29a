/*
 * Command pairing a report GUID with file contents held as a string.
 */
using System;
using MediatR;

namespace Obbenix.Core.Messages.Reports
{
	public class SaveFileCommand: IRequestCommand
	{
		public Guid ReportId { get; set; }

		/// <summary>
		/// File contents
		/// </summary>
		public string Content { get; set; }
	}
}
