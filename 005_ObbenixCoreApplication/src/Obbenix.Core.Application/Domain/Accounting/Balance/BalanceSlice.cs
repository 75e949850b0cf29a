/*
 * A dated pair of balances, closing and carried-forward, which both start at zero and are ordered
 * by date.
 */
using System;

namespace Obbenix.Core.Server.Domain.Accounting.Balance
{
    public class BalanceSlice: IComparable<BalanceSlice>
    {
        public BalanceSlice(DateTime date)
        {
            Balance = new BalanceValue(0, 0, 0, 0);
            BalanceCF= new BalanceValue(0, 0, 0, 0);
            Date = date;
        }
        public DateTime Date { get; }
        public BalanceValue Balance { get; set; }
        public BalanceValue BalanceCF { get; set; }

        /// <summary>
        /// Slices with the same date compare equal, and a null other throws.
        /// </summary>
        public int CompareTo(BalanceSlice other)
        {
            return Date.CompareTo(other.Date);
        }
    }
}
