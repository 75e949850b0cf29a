using System;
using Obbenix.Core.Common.DTO.CamtReports;
using MediatR;

namespace Obbenix.Core.Messages.CamtReports
{
	public class AutoResolveCommand : ReportFilter, IRequestCommand<bool>
	{
		/// <summary>
		/// trancache guid to be resolved
		/// </summary>
		public Guid? TargetTransactionId { get; set; }

		/// <summary>
		/// Camt05XX primary key
		/// </summary>
		public string CamtTransactionId { get; set; }
	}
}
