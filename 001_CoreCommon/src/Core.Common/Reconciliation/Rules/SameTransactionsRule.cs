/*
 * Decides that two transactions are the same if their ids match or, failing that, if their raw
 * ids, amounts and dates agree.
 */
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Extension;

namespace Obbenix.Core.Common.Reconciliation.Rules;

public class SameTransactionsRule : ISameTransactionsRule
{
    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, a WrongId error still passes only if RawId is
    /// non-blank and equal on both sides and there is no WrongAmount or WrongDate; a null or blank
    /// source RawId therefore fails.
    /// </summary>
    public bool Verify(CamtTransaction source, DbTransaction target, CompareError[] errors) => 
        !errors.ContainsError<WrongId>() || 
        !string.IsNullOrWhiteSpace(source.RawId) && source.RawId == target.RawId && 
        !errors.ContainsError<WrongAmount>() &&
        !errors.ContainsError<WrongDate>();
}
