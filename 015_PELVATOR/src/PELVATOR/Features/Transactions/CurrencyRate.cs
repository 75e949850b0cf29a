/*
 * Pairs a rate with the date it applies from; both can be changed after construction.
 */
using System;

namespace PelvaTor.Features.Transactions
{
    public class CurrencyRate
    {
        public CurrencyRate(DateTime dateFrom, decimal rate)
        {
            DateFrom = dateFrom;
            Rate = rate;
        }

        public DateTime DateFrom { get; set; }
        public decimal Rate { get; set; }
    }

}
