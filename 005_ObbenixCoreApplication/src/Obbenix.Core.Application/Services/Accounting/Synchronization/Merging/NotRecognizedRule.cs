/*
 * Merge rule that reports a NotRecognized error when no target posting matches the source posting.
 * It changes nothing on the result posting and finishes synchronously.
 */
using System.Collections.Generic;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Obbenix.Core.Application.Services.Accounting;
using Obbenix.Core.Application.Providers.Vats;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Merging
{
	public class NotRecognizedRule : IMergeRule
	{
		public Task<IEnumerable<IPostingError>> Merge(SyncContext synchronizationContext,
			ISourcePosting sourcePosting,
			ITargetPosting targetPosting,
			IResultPosting resultPosting,
			CancellationToken cancellationToken)
		{
			var result = new List<IPostingError>();

			// Only a missing target counts; when a target exists, the empty list means no error.
			if (targetPosting == null)
			{
				result.Add(new NotRecognized());
			}

			return Task.FromResult(result.AsEnumerable());
		}
	}

}
