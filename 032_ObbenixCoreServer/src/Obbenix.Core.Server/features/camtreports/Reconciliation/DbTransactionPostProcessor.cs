using Obbenix.Core.Common.Reconciliation.Entities;


namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public class DbTransactionPostProcessor : TransactionPostProcessor<DbTransaction, DbPosting>, IDbTransactionPostProcessor
    {
    }
}
