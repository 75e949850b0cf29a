/*
 * Post-processes a CAMT transaction after the base processing. It sums the commission postings
 * into a signed fee, sets the transaction text and then relabels the commission postings. The text
 * is chosen before the relabeling, so a lone commission posting still passes its original text to
 * the transaction.
 */
using System;
using System.Data;
using System.Linq;
using Obbenix.Core.Common.Localization;
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    /// <summary>
    /// Post Processor for CamtTransactions transactions is responsible to calculate the fee 
    /// and normalize the posiing text in case there are multiple postings
    /// </summary>
    public class CamtTransactionPostProcessor : TransactionPostProcessor<CamtTransaction, CamtPosting>, ICamtTransactionPostProcessor, ITransactionPostProcessor<CamtTransaction, CamtPosting>
    {
        ITextLocalizer _localizer;

        public CamtTransactionPostProcessor(ITextLocalizer localizer)
        {
            _localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        }

        public override void PostProcess(CamtTransaction transaction)
        {
            base.PostProcess(transaction);

            // Debits count negative and credits positive, so a 2.50 commission debit plus a 0.50
            // commission credit gives -2.00. With no commission postings the fee is 0.
            transaction.Fee = transaction.Postings.
                Where(p => p.PostingType == CamtPostingType.Commission).
                Sum(p => p.IsDebit ? -p.Amount : p.Amount);           

            // With three postings the text becomes the localized "Contains 3 entries". An empty
            // Postings array also takes this branch and shows 0.
            transaction.Text = transaction.Postings.Length == 1 ? transaction.Postings[0].Text : string.Format(_localizer.Localize("Contains {0} entries"), transaction.Postings.Length);
            foreach (var p in transaction.Postings)
            {
                //Normalize Fee Text
                if (p.PostingType == CamtPostingType.Commission)
                    p.Text = _localizer.Localize("Fee Posting");
            }
        }      
    }
}
