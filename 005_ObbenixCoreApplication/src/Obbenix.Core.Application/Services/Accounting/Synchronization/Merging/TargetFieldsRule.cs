/*
 * Merge rule that copies the target posting's identifiers onto the result, and in some cases its
 * amount, rate and currency. It never reports errors.
 */
using Obbenix.Core.Application.Services.Accounting;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Merging
{
	public class TargetFieldsRule : IMergeRule
	{
		public Task<IEnumerable<IPostingError>> Merge(SyncContext synchronizationContext,
			ISourcePosting sourcePosting,
			ITargetPosting targetPosting,
			IResultPosting resultPosting,
			CancellationToken cancellationToken)
		{
			// With no target, the result keeps whatever earlier rules put there.
			if (targetPosting != null)
			{
				resultPosting.DocNum = targetPosting.DocNum;
				resultPosting.PostingId = targetPosting.PostingId;
				resultPosting.TransactionId = targetPosting.TransactionId;

				if(sourcePosting != null)
				{
					// A null or zero CalculatedFcAmount lets the target's Amount, ExchangeRate and
					// CurrencyCode win. Example: null becomes 0, so the target values are taken;
					// 12.5 keeps the values already on the result.
					if (sourcePosting.CalculatedFcAmount.GetValueOrDefault() == 0)
					{
						resultPosting.Amount = targetPosting.Amount;
						resultPosting.ExchangeRate = targetPosting.ExchangeRate;
						resultPosting.CurrencyCode = targetPosting.CurrencyCode;
					}
				}
			}
			
			return Task.FromResult(new IPostingError[0] as IEnumerable<IPostingError>);
		}
	}

}
