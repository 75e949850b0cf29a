using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Common.Reconciliation.CompareResults;

public class StatementCompareResult : CompareResult<CamtStatement, DbStatement>
{
    public TransactionCompareResult[] TransactionCompareResults { get; set; }
}
