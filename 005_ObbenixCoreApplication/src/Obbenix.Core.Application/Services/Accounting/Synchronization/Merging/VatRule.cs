/*
 * Merge rule that sets the result's VAT code, preferring a non-blank source code over the target's
 * code. It reports a DifferentVat error when the two differ.
 */
using Obbenix.Core.Application.Providers.Vats;
using Obbenix.Core.Application.Services.Accounting;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Merging
{
	public class VatRule : IMergeRule
	{
		private readonly IVatsProvider _vatsProvider;

		public VatRule(IVatsProvider vatsProvider)
		{
			_vatsProvider = vatsProvider ?? throw new ArgumentNullException(nameof(vatsProvider));
		}

		public Task<IEnumerable<IPostingError>> Merge(SyncContext synchronizationContext,
			ISourcePosting sourcePosting,
			ITargetPosting targetPosting,
			IResultPosting resultPosting,
			CancellationToken cancellationToken)
		{
			var result = new List<IPostingError>();

			// A null sourcePosting throws here, since its VatCode is read directly.
			if(!String.IsNullOrWhiteSpace(sourcePosting.VatCode))
			{
				resultPosting.VatCode = sourcePosting.VatCode;
				// The comparison ignores case, so "ab" and "AB" match. A null target code against
				// a source code counts as different and is reported.
				if(targetPosting != null && String.Compare(sourcePosting.VatCode, targetPosting.VatCode, ignoreCase: true) != 0)
				{
					result.Add(new DifferentVat(sourcePosting.VatCode, targetPosting.VatCode));
				}
			}
			else
			{
				// A blank source code takes the target's non-blank code. If both are blank,
				// VatCode is left as earlier rules set it.
				if(!String.IsNullOrWhiteSpace(targetPosting?.VatCode))
				{
					resultPosting.VatCode = targetPosting.VatCode;
				}
			}

			return Task.FromResult(result.AsEnumerable());
		}
	}
}
