/*
 * Finishes a CAMT transaction after base processing. It totals the fee postings into Fee, sets the
 * transaction text, and relabels fee postings with a localized "Fee Posting" text.
 */
using System;
using System.Linq;
using Obbenix.Core.Common.Localization;
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public class CamtTransactionPostProcessor : TransactionPostProcessor<CamtTransaction, CamtPosting>, ICamtTransactionPostProcessor
    {
        private ITextLocalizer _localizer;

        public CamtTransactionPostProcessor(ITextLocalizer localizer)
        {
            _localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        }

        public override void PostProcess(CamtTransaction transaction)
        {
            base.PostProcess(transaction);
            // Debits count negative and credits positive. For example, a fee debit of 5 and a fee
            // credit of 2 give Fee = -3.
            transaction.Fee = transaction.Postings.Where(p => p.PostingType == CamtPostingType.Fee).Sum(p => p.IsDebit ? -p.Amount : p.Amount);
            // The text is taken before fee postings are relabeled, so a transaction with one fee
            // posting keeps that posting's original text. With several postings it becomes the
            // localized "Contains {0} entries" filled with the count.
            transaction.Text = transaction.Postings.Length == 1 ? transaction.Postings[0].Text : string.Format(_localizer.Localize("Contains {0} entries"), transaction.Postings.Length);
            foreach (var posting in transaction.Postings)
            {
                if (posting.PostingType == CamtPostingType.Fee)
                {
                    posting.Text = _localizer.Localize("Fee Posting");
                }
            }
        }
    }
}
