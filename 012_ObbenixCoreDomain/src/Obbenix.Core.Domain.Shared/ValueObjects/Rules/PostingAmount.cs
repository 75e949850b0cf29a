/*
 * Accounting amount that carries a VatAmount and derives gross and net views from it. For
 * inclusive VAT the stored value already contains the tax, so NetAmount subtracts it; for
 * exclusive VAT, GrossAmount adds it. A 100 percent rate leaves both views equal to the stored
 * value. Instances come from OfGrossAmount, which computes the tax from a Vat, or from
 * OfNetAmount, which takes a ready VatAmount; the constructors check that amount and tax share a
 * currency.
 */
using Obbenix.Core.Domain.Shared.Rules;

namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class PostingAmount : AccountingAmount
    {
        public static PostingAmount Undefined { get; } = new UndefinedPostingAmount();

        private PostingAmount(decimal amount, CurrencyAmount currencyAmount, VatAmount vatAmount)
            : base (amount, currencyAmount)
        {
            // The rule runs before VatAmount is assigned, so it is given the parameter rather than
            // the property.
            CheckRule(new AmountAndVatAmountShouldBeofSameCurrency(this, vatAmount));
            VatAmount = vatAmount;
        }

        private PostingAmount(AccountingAmount accountingAmount, VatAmount vatAmount)
           : this(accountingAmount.Value, accountingAmount.CurrencyAmount, vatAmount)
        {
            CheckRule(new AmountAndVatAmountShouldBeofSameCurrency(accountingAmount, vatAmount));
        }

        [IgnoreMember]
        public AccountingAmount GrossAmount
        {
            get
            {
                if (VatAmount.Vat.IsHandredPercent) return this;
                if (!VatAmount.Vat.Inclusive && VatAmount.Value != decimal.Zero) return this + VatAmount;

                return this;
            }
        }
          
        [IgnoreMember]
        public AccountingAmount NetAmount
        {
            get
            {
                if (VatAmount.Vat.IsHandredPercent) return this;
                if (VatAmount.Vat.Inclusive && VatAmount.Value != decimal.Zero) return this - VatAmount;

                return this;
            }
        }

        public VatAmount VatAmount { get; }

        public static PostingAmount OfGrossAmount(AccountingAmount amount, Vat vat)
        {
            if (vat == Vat.Undefined) return new PostingAmount(amount, VatAmount.Undefined);

            var rate = vat.Rate / (decimal)100;
            var quota = vat.Quota / (decimal)100;
            AccountingAmount vatAmount = AccountingAmount.Undefined;

            // Simplified VAT skips both formulas and leaves the tax as AccountingAmount.Undefined.
            if (!vat.Simplified)
            {
                if (vat.Inclusive)
                {
                    // Tax contained in an inclusive amount, scaled by the quota. 107.70 at rate
                    // 7.7 gives 107.70 - 107.70 / 1.077 = 7.70, and a quota of 100 percent keeps
                    // it at 7.70.
                    vatAmount = ((amount - amount / (rate + decimal.One)) * quota).Round(vat.SwissRouned);
                }
                else
                {
                    // With a quota of 100 percent the divisor is 1, so 100 at rate 7.7 gives 100 *
                    // 0.077 = 7.70.
                    vatAmount = ((amount / (rate * (decimal.One - quota) + decimal.One)) * rate * quota).Round(vat.SwissRouned);
                }
            }
            
            return new PostingAmount(amount, new VatAmount(vat, vatAmount));
        }

        public static PostingAmount OfNetAmount(AccountingAmount amount, VatAmount vatAmount)
        {
            if(vatAmount.Vat.IsHandredPercent) return new PostingAmount(amount, vatAmount); 

            // Inclusive tax is added back so the stored value is gross, matching NetAmount, which
            // subtracts it again; exclusive amounts are stored unchanged.
            var grossAmount = vatAmount.Vat.Inclusive ? 
                amount + (AccountingAmount) vatAmount :
                amount;

            return new PostingAmount(grossAmount, vatAmount);
        }

        private class UndefinedPostingAmount : PostingAmount
        {

            public UndefinedPostingAmount()
                :base(decimal.Zero, CurrencyAmount.Undefined, VatAmount.Undefined)
            {
            }
        }
    }
}
