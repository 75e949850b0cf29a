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

        /// <summary>
        /// Das angesprochene Konto
        /// </summary>
        public Account Account { get; }

        /// <summary>
        /// Der Betrag, der auf das Konto (auf der Soll-Seite) gebucht werden soll.
        /// </summary>
        public PostingAmount Amount { get; }

        /// <summary>
        /// Der Text auf der Postingposition!
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// Kostenstellen-Verteilung der Postingposition.
        /// </summary>
        public CostCenterPosition[] CostCenterPositions { get; }

        /// <summary>
        /// Diese Methode hat den Zweck, die Buchung inkl, Kostenstellen-Verteilung auf einen triangulierten-Betrag
        /// anpassen zu können.
        /// </summary>
        /// <param name="newPostingGrossAmount">Der triangulierte Betrag</param>
        public InvoicePosition CreateCopyWithNewAmount(AccountingAmount newPostingGrossAmount)
        {
            var factor = Amount.Value == 0 ? 1.0m : newPostingGrossAmount.Value / Amount.Value;
            if (Amount.CurrencyAmount.Currency != newPostingGrossAmount.CurrencyAmount.Currency)
            {
                newPostingGrossAmount = AccountingAmountBuilder.Create()
                    .WithAmount(newPostingGrossAmount.Value)
                    .WithExchangeRate(
                        Amount.CurrencyAmount.ExchangeRate.Rate, 
                        Amount.CurrencyAmount.ExchangeRate.Unit)
                    .OfCurrency(Amount.CurrencyAmount.Currency.Code)
                        .Build();
            }

            return new InvoicePosition(
                Account,
                PostingAmount.OfGrossAmount(newPostingGrossAmount, Amount.VatAmount.Vat),
                Text,
                CostCenterPositions.Select(p =>
                    new CostCenterPosition(p.CostCenterCode, p.Amount * (factor), p.Text)
                ).ToArray());
        }
    }
}
