/*
 * Mandatory first rule of the chain that matches on date, amount and debit/credit side only,
 * ignoring text, so it yields the broad candidate set that later rules narrow.
 */
using System.Collections.Generic;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.TargetSelection
{
    /// <summary>
    /// Om source posten har CalculatedFcAmount så ska CalculatedFcAmount användas
    /// </summary>
    public class GeneralSelectionRule : SelectionRuleBase
    {
        public override bool IsManadatory => true;

        public override bool Compare(ISourcePosting sourcePosting, ITargetPosting targetPosting)
        {
            // In the foreign-currency case the substitution applies to the source side only:
            // FcAmount 100 with CalculatedFcAmount 98 compares 98 against the target's FcAmount,
            // while CalculatedFcAmount 0 or null falls back to 100.
            decimal? sourceAmount = !targetPosting.IsKeyCurrency && sourcePosting.FcAmount.GetValueOrDefault() != 0
                ? sourcePosting.CalculatedFcAmount.GetValueOrDefault() != 0 ? sourcePosting.CalculatedFcAmount : sourcePosting.FcAmount
                : sourcePosting.Amount;

            decimal? targetAmount = !targetPosting.IsKeyCurrency && sourcePosting.FcAmount.GetValueOrDefault() != 0 ? targetPosting.FcAmount : (decimal?)targetPosting.Amount;

            if (sourcePosting.Date == targetPosting.Date && sourceAmount == targetAmount &&
                sourcePosting.IsDebit == targetPosting.IsDebit)
                return true;

            return false;
        }
    }
}
