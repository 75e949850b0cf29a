/*
 * Builds a result posting by running each injected merge rule in turn on one shared ResultPosting.
 * The errors from all rules are gathered into its PostingErrors.
 */
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Merging
{
	public class ResultPostingFactory : IResultPostingFactory
	{
		#region Ctor

		public ResultPostingFactory(IEnumerable<IMergeRule> rules)
		{
			_rules = rules ?? throw new ArgumentNullException(nameof(rules));		
		}

		#endregion
		private IEnumerable<IMergeRule> _rules;
		#region IResultPostingFactory

		public async Task<IResultPosting> Merge(SyncContext synchronizationContext,
			ISourcePosting sourcePosting,
			ITargetPosting targetPosting,
			CancellationToken cancellationToken)
		{
			var resultPosting = new ResultPosting();

			var errors = new List<IPostingError>();
			// Rules run one after another, each awaited, in the order the sequence yields them.
			// Later rules can overwrite fields set by earlier ones, so the order decides which
			// value is kept. A rule that throws stops the merge, and no result is returned.
			foreach (var rule in _rules)
			{
				var ruleErrors = await rule.Merge(synchronizationContext, sourcePosting, targetPosting, resultPosting, cancellationToken);
				errors.AddRange(ruleErrors);
			}
			// The errors from all rules are stored together, in the order the rules ran.
			resultPosting.PostingErrors = errors.ToArray();

			return resultPosting;
		}

		#endregion
	}
}
