/*
 * Plain data holder for one balance posting: Date, Amount, AmountFc and IsDebit.
 */
using System;

namespace Obbenix.Core.Application.Services.Accounting.Balance
{
    public class Posting
    {
        public DateTime Date { get; set; }

        public decimal Amount { get; set; }

        public decimal AmountFc { get; set; }

        public bool IsDebit { get; set; }
    }
}
