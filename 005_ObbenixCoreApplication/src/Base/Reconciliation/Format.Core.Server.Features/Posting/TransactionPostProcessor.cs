/*
 * Normalizes a transaction and its postings: every amount and exchange rate is rounded half away
 * from zero, and the transaction currency is derived from the postings. The transaction's
 * direction and amounts are then recomputed from totals over the postings. Subclasses bind the
 * transaction and posting types and may override PostProcess.
 */
using System.Linq;
using Obbenix.Core.Common.Constants;
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public abstract class TransactionPostProcessor<T, P> : ITransactionPostProcessor<T, P>
        where T : Transaction<P>
        where P : Posting
    {
        public virtual void PostProcess(T transaction)
        {
            decimal credit = 0;
            decimal debit = 0;
            decimal creditFc = 0;
            decimal debitFc = 0;

            // Counted before rounding, on distinct currency and rate pairs. Two postings in the
            // same currency whose rates differ only past the rounding precision therefore count as
            // two.
            var currencyCount = transaction.Postings.Select(p => new { Currency = p.CurrencyCode, p.ExchangeRate }).Distinct().Count();

            transaction.Amount = decimal.Round(transaction.Amount, AmountConstants.AmountDecimalNumbers, System.MidpointRounding.AwayFromZero);
            transaction.AmountFc = decimal.Round(transaction.AmountFc, AmountConstants.AmountDecimalNumbers, System.MidpointRounding.AwayFromZero);
            transaction.ExchangeRate = decimal.Round(transaction.ExchangeRate, AmountConstants.ExchageRateDecimalNumbers, System.MidpointRounding.AwayFromZero);
            foreach (var posting in transaction.Postings)
            {
                posting.Amount = decimal.Round(posting.Amount, AmountConstants.AmountDecimalNumbers, System.MidpointRounding.AwayFromZero);
                posting.AmountFc = decimal.Round(posting.AmountFc, AmountConstants.AmountDecimalNumbers, System.MidpointRounding.AwayFromZero);
                posting.ExchangeRate = decimal.Round(posting.ExchangeRate, AmountConstants.ExchageRateDecimalNumbers, System.MidpointRounding.AwayFromZero);

                // With a single pair, every posting writes the same values, and the transaction
                // rate rounded above is replaced by the posting's rounded rate.
                if (currencyCount == 1)
                {
                    // IF all postings are in one same currency (home or foreign) transaction curreny should be set to that currency
                    transaction.CurrencyCode = posting.CurrencyCode;
                    transaction.ExchangeRate = posting.ExchangeRate;
                }
                else if (string.IsNullOrWhiteSpace(transaction.CurrencyCode) && !string.IsNullOrWhiteSpace(posting.CurrencyCode))
                {
                    // IF multiple currencies, set home currency of transaction to first posting's currency.
                    transaction.CurrencyCode = posting.CurrencyCode;
                }

                if (posting.IsDebit)
                {
                    credit += posting.Amount;
                    debitFc += posting.AmountFc;
                }
                else
                {
                    debit += posting.Amount;
                    creditFc += posting.AmountFc;
                }
            }
            // Two running totals are compared and their absolute difference is kept; for example,
            // totals of 100 and 40 give IsDebit true and Amount 60. With no postings, both totals
            // stay 0, so IsDebit becomes true and both amounts become 0.
            transaction.IsDebit = credit >= debit;
            transaction.Amount = System.Math.Abs(credit - debit);
            transaction.AmountFc = System.Math.Abs(debitFc - creditFc);
        }
    }
}
