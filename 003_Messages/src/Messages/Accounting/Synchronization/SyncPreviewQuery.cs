using System.Collections.Generic;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using MediatR;

namespace Obbenix.Core.Messages.Accounting.Synchronization
{
	public class SyncPreviewQuery : IRequestQuery<IList<SynchronizationPosting>>
	{
		/// <summary>
		/// Money Account Code
		/// </summary>
		public string MoneyAccountCode { get; set; }

		/// <summary>
		/// Parsed Postings
		/// </summary>
		public IEnumerable<ParsedPosting> Postings { get; set; }
	}
}
