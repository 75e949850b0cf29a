using MediatR;

namespace Obbenix.Core.Messages.CamtReports
{
	public class DeleteCommand : IRequestCommand
	{
		/// <summary>
		/// Report identificator
		/// </summary>
		public int ReportId;
	}
}
