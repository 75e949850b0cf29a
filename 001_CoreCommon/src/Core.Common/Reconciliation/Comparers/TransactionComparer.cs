using System.Collections.Generic;
using System.Linq;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Interfaces;

namespace Obbenix.Core.Common.Reconciliation.Comparers;

public class TransactionComparer : IEntityComparer<CamtTransaction, DbTransaction>
{
    public CompareError[] Compare(CamtTransaction source, DbTransaction target)
    {
        if (source == null || target == null) return new CompareError[] { new Unrecognized() };

        var resultErrors = new List<CompareError>();

        if (string.IsNullOrWhiteSpace(source.Id) || source.Id != target.Id) resultErrors.Add(new WrongId());

        var compareAmount = target.IsKeyCurrency == false ? target.AmountFc : target.Amount;

        if (source.Amount != compareAmount || source.IsDebit != target.IsDebit) resultErrors.Add(new WrongAmount());
        if (source.Date.Date != target.Date.Date) resultErrors.Add(new WrongDate());
        if (source.Confirmed != target.Confirmed) resultErrors.Add(new WrongConfirmed());

        var references = (source.Postings ?? new CamtPosting[0]).Select(p => p.ReferenceNumber).Where(r => !string.IsNullOrWhiteSpace(r)).ToArray();
        if (references.Any(r => !(target.ReferenceNumbers ?? new string[0]).Contains(r))) resultErrors.Add(new WrongReference());

        return resultErrors.ToArray();
    }
}
