/*
 * Amount or debit-direction mismatch from PostingComparer; auto-resolvable.
 */
namespace Obbenix.Core.Common.Reconciliation;

public class WrongAmount:CompareError
{
    public override bool AutoResolvable => true;
}
