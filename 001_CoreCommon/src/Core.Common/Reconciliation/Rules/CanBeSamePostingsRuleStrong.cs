/*
 * Stricter posting check: a possible match only when the errors contain neither WrongAmount nor
 * WrongReference.
 */
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Extension;

namespace Obbenix.Core.Common.Reconciliation.Rules;

public class CanBeSamePostingsRuleStrong : ICanBeSamePostingsRuleStrong
{
    public bool Verify(CamtPosting source, DbPosting target, CompareError[] errors) => !errors.ContainsError<WrongAmount>() && !errors.ContainsError<WrongReference>();
}
