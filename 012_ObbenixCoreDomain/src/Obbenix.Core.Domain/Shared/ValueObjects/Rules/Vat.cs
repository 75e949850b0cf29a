/*
 * Immutable VAT definition: code, booking account, rate and quota in percent, an inclusive flag, a
 * simplified flag, a rounding flag and a start date. PostingAmount divides rate and quota by 100
 * and treats a rate of exactly 100 as a special case through IsHandredPercent.
 */
using System;

namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class Vat : ValueObject
    {
        public static Vat Undefined { get; } = new UndefinedVat();

        /// <summary>
        /// Without a start date, DateFrom is set to DateTime.MinValue.
        /// </summary>
        public Vat(string code, Account account, decimal rate, decimal quota, bool inclusive, bool simplified, bool swissRouned)
            :this(code, account, DateTime.MinValue, rate, quota, inclusive, simplified, swissRouned)
        {
        }

        public Vat(string code, Account account, DateTime dateFrom, decimal rate, decimal quota, bool inclusive, bool simplified, bool swissRouned)
        {
            Code = code;
            Account = account;
            Rate = rate;
            Quota = quota;
            Inclusive = inclusive;
            Simplified = simplified;
            SwissRouned = swissRouned;
            DateFrom = dateFrom;
        }

        public Account Account { get; }

        public string Code { get; }

        public decimal Rate { get; }

        public decimal Quota { get; }

        public bool Inclusive { get; }

        public bool Simplified { get; }

        public bool SwissRouned { get; }

        public DateTime DateFrom { get; }

        internal bool IsHandredPercent => Rate == (decimal)100;

        private class UndefinedVat : Vat
        {
            /// <summary>
            /// Undefined has zero rate and quota and counts as inclusive, so GrossAmount never adds
            /// tax for it.
            /// </summary>
            public UndefinedVat() : base(string.Empty, Account.Undefined, DateTime.MinValue, decimal.Zero, decimal.Zero, true, false, false)
            {
            }
        }
    }
}
