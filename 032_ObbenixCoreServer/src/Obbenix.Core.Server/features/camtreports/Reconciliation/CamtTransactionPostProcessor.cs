/*
 * Finishes a CAMT transaction after the shared base step has set its currency and totals. It sums
 * the fee postings into a signed fee, sets a summary text and relabels each fee posting with
 * localized text.
 */
using System;
using System.Linq;


namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    using Obbenix.Core.Common.Localization;
    using Obbenix.Core.Common.Reconciliation.Entities;


    

    public class CamtTransactionPostProcessor : TransactionPostProcessor<CamtTransaction, CamtPosting>, ICamtTransactionPostProcessor
    {
        private ITextLocalizer _localizer;

        public CamtTransactionPostProcessor(ITextLocalizer localizer)
        {
            this._localizer = localizer ?? throw new ArgumentNullException("localizer");
        }

        public override void PostProcess(CamtTransaction transaction)
        {
            base.PostProcess(transaction);

            // Debit fees count negative and credit fees positive, so a debit fee of 2.50 and a
            // credit fee of 1.00 give -1.50.
            transaction.Fee = transaction.Postings.Where(p => p.PostingType == CamtPostingType.FeePosting).Sum(p => p.IsDebit ? -p.Amount : p.Amount);
            // This runs before the fee relabel, so a lone fee posting passes on its original text,
            // not "Fee Posting".
            transaction.Text = transaction.Postings.Length == 1 ? transaction.Postings[0].Text : string.Format(_localizer.Localize("Contains {0} entries"), transaction.Postings.Length);

            foreach(var post in transaction.Postings)
            {
                if(post.PostingType == CamtPostingType.FeePosting)
                {
                    post.Text = _localizer.Localize("Fee Posting");
                }
            }
        }
    }
}
