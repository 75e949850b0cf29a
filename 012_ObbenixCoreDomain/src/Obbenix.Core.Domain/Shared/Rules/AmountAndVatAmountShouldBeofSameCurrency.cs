/*
 * Business rule that fails when a non-zero VAT amount has a different currency from the main
 * amount. A VAT currency value of zero passes whatever its currency, so an empty VAT amount never
 * conflicts. The message names both currency codes.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Shared.Rules
{
    public class AmountAndVatAmountShouldBeofSameCurrency : IBusinessRule
    {
        private AccountingAmount _amount;
        private VatAmount _vatAmount;

        public AmountAndVatAmountShouldBeofSameCurrency(AccountingAmount amount, VatAmount vatAmount)
        {
            _amount = amount;
            _vatAmount = vatAmount;
        }

        public string Message
        {
            get
            {
                return "Amounts and vatamount have different currencies  " + _amount.CurrencyAmount.Currency.Code 
                    + " and " + _vatAmount.CurrencyAmount.Currency.Code ;
            }
        }

        public bool IsBroken()
        {
            return _vatAmount.CurrencyAmount.Value != 0  &&  _amount.CurrencyAmount.Currency != _vatAmount.CurrencyAmount.Currency;
        }
    }
}
