/*
 * Merge rule that copies the amounts, balances, currency fields, date, direction and validity from
 * the source posting onto the result, and never reports errors. Account code, VAT code and text
 * are set by AccountRule, VatRule and TextRule.
 */
using System;
using System.Collections.Generic;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using System.Threading.Tasks;
using System.Linq;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;
using System.Threading;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.Merging
{
    public class SourceFieldsRule : IMergeRule
    {
        public Task<IEnumerable<IPostingError>> Merge(SyncContext synchronizationContext, ISourcePosting sourcePosting, ITargetPosting targetPosting, IResultPosting resultPosting, CancellationToken cancellationToken)
        {
            // A null source fails here with ArgumentNullException, whereas rules that dereference
            // the source directly would throw NullReferenceException instead.
            if (sourcePosting == null)
            {
                throw new ArgumentNullException(nameof(sourcePosting));
            }

            resultPosting.Amount = sourcePosting.Amount;
            resultPosting.Balance = sourcePosting.Balance;
            resultPosting.FcBalance = sourcePosting.FcBalance;
            resultPosting.ExchangeRate = sourcePosting.ExchangeRate;
            resultPosting.CurrencyCode = sourcePosting.CurrencyCode;
            resultPosting.Date = sourcePosting.Date;
            resultPosting.FcAmount = sourcePosting.FcAmount;
            resultPosting.IsDebit = sourcePosting.IsDebit;
            resultPosting.IsValid = sourcePosting.IsValid;

            return Task.FromResult(Enumerable.Empty<IPostingError>());
        }
    }
}
