using Obbenix.Core.Common.DTO.CamtReports;
using MediatR;

namespace Obbenix.Core.Messages.Accounting.Synchronization
{
	public class ParseCamtReportQuery : IRequestQuery<SynchronizationResult>
	{
		/// <summary>
		/// Report filter
		/// </summary>
		public ReportFilter ReportFilter { get; set; } = new ReportFilter();

		/// <summary>
		/// When true parser will display error for CRE (invoice amount - overpayment) and DBT (invoice amount - paid) entries
		/// </summary>
		public bool ShowBalanceErrors { get; set; } = true;
	}
}
