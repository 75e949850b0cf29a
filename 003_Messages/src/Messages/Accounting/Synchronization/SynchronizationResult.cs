/*
 * Carries synchronization postings together with the money account code they belong to.
 */
using System.Collections.Generic;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Messages.Accounting.Synchronization
{
	public class SynchronizationResult
	{
		public IList<SynchronizationPosting> Postings { get; set; }

		public string AccountCode { get; set; }
	}
}
