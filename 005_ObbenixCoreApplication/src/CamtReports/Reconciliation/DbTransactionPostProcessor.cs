/*
 * After the shared rounding and netting, sets a database transaction's key-currency flag to the
 * IsKeyCurrency value all its postings agree on, or to null.
 */
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public class DbTransactionPostProcessor : TransactionPostProcessor<DbTransaction, DbPosting>, IDbTransactionPostProcessor
    {
        public override void PostProcess(DbTransaction transaction)
        {
            base.PostProcess(transaction);
            bool? k = null;
            foreach (var posting in transaction.Postings)
            {
                if (k == null)
                    k = posting.IsKeyCurrency;
                else
                {
                    // For example, postings true, true give true; postings true, false give null;
                    // and no postings leave null.
                    if (k != posting.IsKeyCurrency)
                    {
                        k = null;
                        break;
                    }
                }
            }
            transaction.IsKeyCurrency = k;
        }
    }
}
