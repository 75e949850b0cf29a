/*
 * Merge rule that copies the source posting's fields onto the result posting. It reports no
 * errors. A null source posting is rejected.
 */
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
	public class SourceFieldsRule : IMergeRule
	{
		public Task<IEnumerable<IPostingError>> Merge(SyncContext synchronizationContext,
			ISourcePosting sourcePosting,
			ITargetPosting targetPosting,
			IResultPosting resultPosting,
			CancellationToken cancellationToken)
		{
			// Other rules, such as TextRule and VatRule, read sourcePosting without a null check;
			// when this rule runs first, its check stops a missing source first.
			if (sourcePosting == null)
			{
				throw new ArgumentNullException(nameof(sourcePosting));
			}

			// Text, VatCode, AccountCode, PostingId and DocNum are not copied here. Text and
			// VatCode are set by TextRule and VatRule.
			resultPosting.Amount = sourcePosting.Amount;
			resultPosting.Balance = sourcePosting.Balance;
			resultPosting.FcBalance = sourcePosting.FcBalance;
			resultPosting.ExchangeRate = sourcePosting.ExchangeRate;
			resultPosting.CurrencyCode = sourcePosting.CurrencyCode;
			resultPosting.Date = sourcePosting.Date;
			resultPosting.FcAmount = sourcePosting.FcAmount;
			resultPosting.IsDebit = sourcePosting.IsDebit;
			resultPosting.IsValid = sourcePosting.IsValid;
			// This TransactionId is replaced when TargetFieldsRule runs afterwards with a target
			// present.
			resultPosting.TransactionId = sourcePosting.TransactionId;
			resultPosting.PartyName = sourcePosting.PartyName;
			resultPosting.PersonRole = sourcePosting.PersonRole;
			resultPosting.ValueDate = sourcePosting.ValueDate;
			resultPosting.ReferenceNumber = sourcePosting.ReferenceNumber;
			resultPosting.AdditionalInfo = sourcePosting.AdditionalInfo;
			resultPosting.ReportId = sourcePosting.ReportId;
			resultPosting.RemittanceInfo = sourcePosting.RemittanceInfo;
			resultPosting.IsDebtorPayment = sourcePosting.IsDebtorPayment;
			resultPosting.CalculatedRate = sourcePosting.CalculatedRate;
			resultPosting.CalculatedAmount = sourcePosting.CalculatedAmount;
			resultPosting.CalculatedFcAmount = sourcePosting.CalculatedFcAmount;

			return Task.FromResult(Enumerable.Empty<IPostingError>());
		}
	}

}
