using Obbenix.Core.Common.DTO.Reports;
using MediatR;

namespace Obbenix.Core.Messages.Reports
{
	public class SaveCommand: IRequestCommand<Report>
	{
		/// <summary>
		/// Report to be saved
		/// </summary>
		public Report Report { get; set; }
	}
}
