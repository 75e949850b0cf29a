/*
 * Immutable invoice line made of an account, a posting amount, a text and a cost center split.
 * CreateCopyWithNewAmount builds a position for a new gross amount and keeps the account, text and
 * VAT. When the currencies differ, it expresses the new amount in this position's currency and
 * exchange rate. It scales each cost center amount by the ratio of new to old value.
 */
using System.Linq;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Invoices
{
    public class InvoicePosition : ValueObject
    {
        public InvoicePosition(Account account, PostingAmount postingAmount, string text, CostCenterPosition[] costCenterPosiiotns)
        {
            Account = account;
            Amount = postingAmount;
            Text = text;
            CostCenterPositions = costCenterPosiiotns;
        }

        public Account Account { get; }
        public PostingAmount Amount { get; }
        public string Text { get; }
        public CostCenterPosition[] CostCenterPositions { get; }

        public InvoicePosition CreateCopyWithNewAmount(AccountingAmount newPostingGrossAmount)
        {
            // For example, 50 over 200 gives 0.25, so a cost center amount of 80 becomes 20. An
            // old value of zero leaves cost center amounts unchanged.
            var factor = Amount.Value == decimal.Zero ? decimal.One : newPostingGrossAmount.Value / Amount.Value;

            if(Amount.CurrencyAmount.Currency != newPostingGrossAmount.CurrencyAmount.Currency)
            {
                newPostingGrossAmount = AccountingAmountBuilder.Create()
                    .WithAmount(newPostingGrossAmount.Value)
                    .WithExchangeRate(Amount.CurrencyAmount.ExchangeRate.Rate, Amount.CurrencyAmount.ExchangeRate.Unit)
                    .OfCurrency(Amount.CurrencyAmount.Currency.Code)
                    .Build();
            }

            return new InvoicePosition(Account, PostingAmount.OfGrossAmount(newPostingGrossAmount, Amount.VatAmount.Vat), Text, 
                CostCenterPositions.Select(p => new CostCenterPosition(p.CostCenterCode, p.Amount * factor, p.Text)).ToArray());
        }
    }
}
