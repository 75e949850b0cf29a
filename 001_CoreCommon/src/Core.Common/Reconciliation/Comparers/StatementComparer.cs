/*
 * Compares the opening and closing balances of two statements and returns one error per differing
 * balance. As nullable decimals, two nulls match while null and 0 do not, and 10.0 equals 10.00.
 * Both statements must be non-null.
 */
using System.Collections.Generic;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Interfaces;

namespace Obbenix.Core.Common.Reconciliation.Comparers;

public class StatementComparer : IEntityComparer<CamtStatement, DbStatement>
{
    public CompareError[] Compare(CamtStatement source, DbStatement target)
    {
        var resultErrors = new List<CompareError>();

        if (source.BalanceFrom != target.BalanceFrom) resultErrors.Add(new WrongBalanceFrom());
        if (source.BalanceUntil != target.BalanceUntil) resultErrors.Add(new WrongBalanceUntil());

        return resultErrors.ToArray();
    }
}
