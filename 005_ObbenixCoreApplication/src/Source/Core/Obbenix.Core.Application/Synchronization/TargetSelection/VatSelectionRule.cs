/*
 * Optional rule that keeps target postings whose VAT code equals the source posting's VAT code,
 * compared with ==.
 */
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.TargetSelection
{
    public class VatSelectionRule : SelectionRuleBase
    {
        public override bool Compare(ISourcePosting sourcePosting, ITargetPosting targetPosting)
        {
            return sourcePosting.VatCode == targetPosting.VatCode;
        }
    }
}
