/*
 * Compares a source posting with a database posting and returns each mismatch as its own error, or
 * an empty array when they agree. A missing side short-circuits to a lone Unrecognized. Id, amount
 * with debit direction, and reference are checked independently, so one pair can yield up to three
 * errors.
 */
using System.Collections.Generic;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Interfaces;

namespace Obbenix.Core.Common.Reconciliation.Comparers;

public class PostingComparer : IEntityComparer<CamtPosting, DbPosting>
{
    public CompareError[] Compare(CamtPosting source, DbPosting target)
    {
        if (source == null || target == null) return new CompareError[] { new Unrecognized() };

        var resultErrors = new List<CompareError>();

        if ((string.IsNullOrWhiteSpace(source!.Id) && string.IsNullOrWhiteSpace(target!.Id)) || source.Id != target.Id) resultErrors.Add(new WrongId());

        // Example: a target with IsKeyCurrency false, AmountFc 100 and Amount 95 matches a source
        // Amount of 100.
        var compareAmount = !target.IsKeyCurrency ? target.AmountFc : target.Amount;

        if (source!.Amount != compareAmount || source.IsDebit != target!.IsDebit) resultErrors.Add(new WrongAmount());
        if (source.ReferenceNumber != target.ReferenceNumber) resultErrors.Add(new WrongReference());
        
        return resultErrors.ToArray();
    }
}
