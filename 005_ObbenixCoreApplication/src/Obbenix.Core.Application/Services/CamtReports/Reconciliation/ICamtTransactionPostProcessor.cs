using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public interface ICamtTransactionPostProcessor : ITransactionPostProcessor<CamtTransaction, CamtPosting> { }

    public interface IDbTransactionPostProcessor : ITransactionPostProcessor<DbTransaction, DbPosting> { }
}
