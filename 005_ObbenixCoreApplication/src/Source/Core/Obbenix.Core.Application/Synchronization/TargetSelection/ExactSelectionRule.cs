/*
 * Mandatory rule that requires text, date, amount and debit/credit side to match;
 * TargetPostingSelector applies it on its own to find one exact counterpart.
 */
using System.Collections.Generic;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using Obbenix.Core.Common.Helpers;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.TargetSelection
{
    public class ExactSelectionRule : SelectionRuleBase
    {
        public override bool IsManadatory => true;

        public override bool Compare(ISourcePosting sourcePosting, ITargetPosting targetPosting)
        {
            // Foreign amounts are compared only when the target is not in key currency and the
            // source has a non-zero FcAmount (null counts as zero); otherwise base Amounts are
            // compared. For example, source FcAmount 100 against target FcAmount 100 matches even
            // when the Amounts differ.
            decimal? sourceAmount = !targetPosting.IsKeyCurrency && sourcePosting.FcAmount.GetValueOrDefault() != 0 ? sourcePosting.FcAmount : (decimal?)sourcePosting.Amount;
            decimal? targetAmount = !targetPosting.IsKeyCurrency && sourcePosting.FcAmount.GetValueOrDefault() != 0 ? targetPosting.FcAmount : (decimal?)targetPosting.Amount;

            if (StringHelper.EqualNoCase(sourcePosting.Text, targetPosting.Text, false) &&
                sourcePosting.Date == targetPosting.Date &&
                sourceAmount == targetAmount &&
                sourcePosting.IsDebit == targetPosting.IsDebit)
                return true;

            return false;
        }
    }
}
