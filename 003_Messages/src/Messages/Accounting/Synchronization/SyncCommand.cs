using System.Collections.Generic;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using MediatR;

namespace Obbenix.Core.Messages.Accounting.Synchronization
{
	public class SyncCommand : IRequestCommand<bool>
	{
		/// <summary>
		/// Money Account Code
		/// </summary>
		public string MoneyAccountCode { get; set; }

		/// <summary>
		/// Parsed Postings
		/// </summary>
		public IEnumerable<ParsedPosting> Postings { get; set; }

		/// <summary>
		/// Comit transaction values
		/// </summary>
		public bool CommitTransactions { get; set; } = true;

		/// <summary>
		/// Ignores any synchronization problems (wrong bank input, wrong item output etc.)
		/// </summary>
		public bool IgnoreErrors { get; set; }
	}
}
