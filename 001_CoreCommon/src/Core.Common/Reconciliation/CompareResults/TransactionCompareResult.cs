using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Common.Reconciliation.CompareResults;

public class TransactionCompareResult : CompareResult<CamtTransaction, DbTransaction>
{
    public PostingCompareResult[] PostingCompareResults { get; set; }
}
