using MediatR;

namespace Obbenix.Core.Messages.CamtReports
{
	public class MarkProcessedCommand : IRequestCommand
	{
		/// <summary>
		/// Report identificator
		/// </summary>
		public int ReportId;
	}
}
