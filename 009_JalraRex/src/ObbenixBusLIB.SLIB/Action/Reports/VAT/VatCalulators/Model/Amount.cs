/*
 * Net amount and VAT amount with a VAT rate. The +, - and scaling operators each build a new
 * instance and leave their operands unchanged.
 */
using System;

using Obbenix.Core.Domain.Shared.ValueObjects;

using IxtaVik;

namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class Amount : ValueObject
    {
        public Amount(decimal netAmount, decimal vatAmount, Rate rate)
        {
            NetAmount = netAmount;
            VatAmount = vatAmount;
            Rate = rate;
        }

        /// <summary>
        /// Builds a new instance on every read, with all amounts zero and Rate.Empty.
        /// </summary>
        public static Amount Empty => new Amount(decimal.Zero, decimal.Zero, Rate.Empty);

        public decimal NetAmount { get; }

        public decimal VatAmount { get; }

        public Rate Rate { get; }

        public decimal GetGrossAmount()
        {
            return NetAmount + VatAmount;
        }

        /// <summary>
        /// Folds the VAT into the net amount: net 100 with VAT 8 gives net 108, VAT 0 and an empty
        /// rate.
        /// </summary>
        public Amount GetNoVatAmount()
        {
            return new Amount(GetGrossAmount(), decimal.Zero, Rate.Empty);
        }

        /// <summary>
        /// Rounds to two decimals with midpoints away from zero, so 2.345 becomes 2.35 and -2.345
        /// becomes -2.35; the rate is kept.
        /// </summary>
        public Amount Round()
        {
            return new Amount(
                decimal.Round(NetAmount, 2, MidpointRounding.AwayFromZero),
                decimal.Round(VatAmount, 2, MidpointRounding.AwayFromZero),
                Rate);
        }

        public Amount Calculate()
        {
            decimal netAmount = NetAmount;
            decimal vatAmount = VatAmount;

            // The returned value overwrites whatever the ref argument wrote to vatAmount, so only
            // the net amount is taken from the ref outputs.
            vatAmount = TzFormat.CalcVATAmount(NetAmount, Rate.Value, Rate.Quote, false, ref netAmount, ref vatAmount);

            return new Amount(netAmount, vatAmount, Rate);
        }

        public static Amount operator +(Amount left, Amount right)
        {
            return new Amount(left.NetAmount + right.NetAmount, left.VatAmount + right.VatAmount, GetRate(left, right));
        }

        public static Amount operator -(Amount left, Amount right)
        {
            return new Amount(left.NetAmount - right.NetAmount, left.VatAmount - right.VatAmount, GetRate(left, right));
        }

        public static Amount operator *(Amount amount, decimal factor)
        {
            return new Amount(amount.NetAmount * factor, amount.VatAmount * factor, amount.Rate);
        }

        /// <summary>
        /// If one side equals Empty, the other side's rate is used; otherwise the two rates are
        /// averaged, so (8, 100) and (2, 100) give (5, 100).
        /// </summary>
        private static Rate GetRate(Amount left, Amount right)
        {
            return left == Empty ? right.Rate : right == Empty ? left.Rate : (left.Rate + right.Rate) / 2;
        }
    }
}
