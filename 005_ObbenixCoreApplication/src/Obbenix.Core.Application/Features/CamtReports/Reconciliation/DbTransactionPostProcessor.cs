/*
 * Sets a DbTransaction's IsKeyCurrency after base processing. It is true or false when all
 * postings agree, and null when they differ or there are no postings.
 */
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public class DbTransactionPostProcessor : TransactionPostProcessor<DbTransaction, DbPosting>, IDbTransactionPostProcessor
    {
        public override void PostProcess(DbTransaction transaction)
        {
            base.PostProcess(transaction);
            bool? isKeyCurrency = null;
            foreach (var posting in transaction.Postings)
            {
                // The first posting seeds the value. For postings true, true, false, the third
                // mismatch resets it to null and the break stops it being set again.
                if (isKeyCurrency == null)
                {
                    isKeyCurrency = posting.IsKeyCurrency;
                }
                else if (isKeyCurrency != posting.IsKeyCurrency)
                {
                    isKeyCurrency = null;
                    break;
                }
            }
            transaction.IsKeyCurrency = isKeyCurrency;
        }
    }
}
