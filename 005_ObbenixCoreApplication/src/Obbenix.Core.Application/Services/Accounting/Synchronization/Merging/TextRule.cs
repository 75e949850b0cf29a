/*
 * Merge rule that sets the result's text, preferring the target posting's text over the source's.
 */
using Obbenix.Core.Application.Services.Accounting;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Merging
{
	public class TextRule : IMergeRule
	{
		public Task<IEnumerable<IPostingError>> Merge(SyncContext synchronizationContext,
			ISourcePosting sourcePosting,
			ITargetPosting targetPosting,
			IResultPosting resultPosting,
			CancellationToken cancellationToken)
		{
			var result = new List<IPostingError>();

			// Only null text falls through to the source, so an empty target text is kept. With no
			// target and a null source, this line throws.
			resultPosting.Text = targetPosting?.Text ?? sourcePosting.Text;

			return Task.FromResult(result.AsEnumerable());
		}
	}
}
