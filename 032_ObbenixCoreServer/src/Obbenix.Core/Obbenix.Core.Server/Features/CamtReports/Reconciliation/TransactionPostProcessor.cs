/*
 * Derives a transaction's currency, direction and amounts from its postings, and subclasses run
 * this before setting their own fields.
 */
using System;
using System.Linq;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    using Obbenix.Core.Common.Reconciliation.Entities;

   

    public abstract class TransactionPostProcessor<T, P> : ITransactionPostProcessor<T, P> where T : Transaction<P> where P : Posting
    {

        public virtual void PostProcess(T transaction)
        {
            decimal incomeA = 0, profitA = 0, incomeB = 0, profitB = 0;
            // The exchange rate is copied only when all postings share one currency-rate pair.
            // Otherwise a blank transaction currency takes the first non-blank posting currency.
            int count = transaction.Postings.Select(p => new { p.CurrencyCode, p.ExchangeRate }).Distinct().Count();

            foreach (P post in transaction.Postings)
            {
                if (count == 1)
                {
                    transaction.CurrencyCode = post.CurrencyCode;
                    transaction.ExchangeRate = post.ExchangeRate;
                }
                else if (string.IsNullOrWhiteSpace(transaction.CurrencyCode) && !string.IsNullOrWhiteSpace(post.CurrencyCode))
                {
                    transaction.CurrencyCode = post.CurrencyCode;
                }
                

                if (post.IsDebit)
                {
                    incomeA += post.Amount;
                    profitB += post.AmountFc;
                }
                else
                {
                    profitA += post.Amount;
                    incomeB += post.AmountFc;
                }
            }

            // Debits and credits are netted, so debits of 100 and credits of 30 give a debit of
            // 70. Equal sums, or no postings at all, give a debit of 0.
            transaction.IsDebit = incomeA >= profitA;
            transaction.Amount = Math.Abs(incomeA - profitA);
            // The foreign amount is netted the same way, and only its absolute value is kept.
            transaction.AmountFc = Math.Abs(profitB - incomeB);
        }
    }
}
