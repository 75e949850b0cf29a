/*
 * Normalises a transaction and its postings before comparison. Amounts and exchange rates are
 * rounded away from zero to the precision set in AmountConstants, the transaction currency is
 * taken from the postings, and the transaction amount becomes the net of its postings. Subclasses
 * can override PostProcess and call the base first, as the database variant does.
 */
using System;
using System.Linq;
using Obbenix.Core.Common.Constants;
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public abstract class TransactionPostProcessor<T, P> : ITransactionPostProcessor<T, P>
        where T : Transaction<P>
        where P : Posting
    {
        public virtual void PostProcess(T transaction)
        {
            decimal debitAmount = 0;
            decimal creditAmount = 0;
            decimal debitAmountFc = 0;
            decimal creditAmountFc = 0;
            // Distinct currency and rate pairs are counted on the posting values before they are
            // rounded below.
            var currencyCodesCount = transaction.Postings.Select(p => new { p.CurrencyCode, p.ExchangeRate }).Distinct().Count();
            transaction.Amount = Math.Round(transaction.Amount, AmountConstants.AmountDecimalNumbers, MidpointRounding.AwayFromZero);
            transaction.AmountFc = Math.Round(transaction.AmountFc, AmountConstants.AmountDecimalNumbers, MidpointRounding.AwayFromZero);
            transaction.ExchangeRate = Math.Round(transaction.ExchangeRate, AmountConstants.ExchageRateDecimalNumbers, MidpointRounding.AwayFromZero);
            foreach (var posting in transaction.Postings)
            {
                posting.Amount = Math.Round(posting.Amount, AmountConstants.AmountDecimalNumbers, MidpointRounding.AwayFromZero);
                posting.AmountFc = Math.Round(posting.AmountFc, AmountConstants.AmountDecimalNumbers, MidpointRounding.AwayFromZero);
                posting.ExchangeRate = Math.Round(posting.ExchangeRate, AmountConstants.ExchageRateDecimalNumbers, MidpointRounding.AwayFromZero);
                // When all postings share one pair, each iteration writes the same code and rate
                // to the transaction. Otherwise a blank transaction currency takes the first
                // non-blank posting currency, and the transaction rate keeps its own rounded
                // value.
                if (currencyCodesCount == 1)
                {
                    transaction.CurrencyCode = posting.CurrencyCode;
                    transaction.ExchangeRate = posting.ExchangeRate;
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(transaction.CurrencyCode) && !string.IsNullOrWhiteSpace(posting.CurrencyCode))
                        transaction.CurrencyCode = posting.CurrencyCode;
                }
                if (posting.IsDebit)
                {
                    debitAmount += posting.Amount;
                    debitAmountFc += posting.AmountFc;
                }
                else
                {
                    creditAmount += posting.Amount;
                    creditAmountFc += posting.AmountFc;
                }
            }
            // Ties count as debit. Debit 100 and credit 30 give IsDebit true with Amount 70, and
            // no postings give IsDebit true with Amount 0.
            transaction.IsDebit = debitAmount >= creditAmount;
            transaction.Amount = Math.Abs(debitAmount - creditAmount);
            transaction.AmountFc = Math.Abs(debitAmountFc - creditAmountFc);
        }
    }
}
