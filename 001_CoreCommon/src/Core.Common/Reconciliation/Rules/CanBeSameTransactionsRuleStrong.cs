/*
 * Strict transaction check that reads only the errors array.
 */
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Extension;

namespace Obbenix.Core.Common.Reconciliation.Rules;

public class CanBeSameTransactionsRuleStrong : ICanBeSameTransactionsRuleStrong
{
    /// <summary>
    /// Adds WrongReference to the soft rule's conditions, so a reference mismatch on its own
    /// rejects the pair.
    /// </summary>
    public bool Verify(CamtTransaction source, DbTransaction target, CompareError[] errors) =>
        !errors.ContainsError<WrongAmount>() &&
        !errors.ContainsError<WrongDate>() &&
        !errors.ContainsError<WrongReference>();
}
