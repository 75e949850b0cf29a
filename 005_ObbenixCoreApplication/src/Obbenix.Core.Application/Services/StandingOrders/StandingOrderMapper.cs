/*
 * Converts standing orders between domain objects and DTOs. The order mapping flattens the domain
 * order. A domain Id of -1 becomes null, and order type and periodicity are cast from their Ids.
 * The amount is split into local value, foreign value, exchange rate and currency code, and only
 * the recurrence count is kept. Invoice mapping works in both directions and swaps the localized
 * placeholder text with InvoiceText.PlaceHolder.
 */
using System.Linq;
using Obbenix.Core.Common.DTO.StandingOrders;
using Obbenix.Core.Common.Localization;
using Obbenix.Core.Domain.Shared.ValueObjects;
using Obbenix.Core.Domain.StandingOrders;
using StandingOrder = Obbenix.Core.Common.DTO.StandingOrders.StandingOrder;
using StandingOrderInvoice = Obbenix.Core.Common.DTO.StandingOrders.StandingOrderInvoice;
using OrderType = Obbenix.Core.Common.DTO.StandingOrders.OrderType;
using Periodicity = Obbenix.Core.Common.DTO.StandingOrders.Periodicity;

namespace Obbenix.Core.Application.Services.StandingOrders
{
    public static class StandingOrderMapper
    {
        public static StandingOrder Map(Domain.StandingOrders.StandingOrder standingOrder, ITextLocalizer localizer)
        {
            // The enum casts require the DTO enum values to match the domain Ids. The template
            // invoice may be null, and the nullable overload then returns null.
            var result = new StandingOrder
            {
                Id = standingOrder.Id == -1 ? (int?)null : standingOrder.Id,
                OrderType = (OrderType)standingOrder.OrderType.Id,
                Amount = standingOrder.Amount.Value,
                ForeignAmount = standingOrder.Amount.CurrencyAmount.Value,
                ExchangeRate = standingOrder.Amount.CurrencyAmount.ExchangeRate.Rate,
                StartDate = standingOrder.StartDate,
                IsDebit = standingOrder.PersonRole.IsDebit,
                Name = standingOrder.Name,
                Periodicity = (Periodicity)standingOrder.Periodicity.Id,
                Recurrences = standingOrder.Recurrences.Count,
                Invoices = standingOrder.GetInvoiceItems().Select(i => Map(i, localizer)).ToArray(),
                InvoiceTemplate = Map(standingOrder.GetTemplateInvoice(), localizer),
                CurrencyCode = standingOrder.Amount.CurrencyAmount.Currency.Code
            };

            return result;
        }

        /// <summary>
        /// There is no null check here, so a null invoice or a null Text throws.
        /// </summary>
        public static Domain.StandingOrders.StandingOrderInvoice Map(
            Common.DTO.StandingOrders.StandingOrderInvoice invoice,
            ITextLocalizer localizer)
        {
            // The placeholder is localized on every call. With a localized marker "P", the text
            // "Rent P" becomes "Rent " followed by InvoiceText.PlaceHolder.
            var placeholder = localizer.Localize("ID_STANDING_ORDER_PLACEHOLDER");

            // Date goes through an explicit conversion, and the amount is rebuilt from its four
            // DTO parts through the builder.
            return new Domain.StandingOrders.StandingOrderInvoice(
                    invoice.InvoiceId,
                    PersonRole.OfIsDebit(invoice.IsDebit),
                    invoice.ReferenceNumber,
                    (Date)invoice.Date,
                    InvoiceText.Of(invoice.Text.Replace(placeholder, InvoiceText.PlaceHolder)),
                    AccountingAmountBuilder.Create()
                        .WithAmount(invoice.Amount)
                        .WithForeignAmount(invoice.ForeignAmount)
                        .OfCurrency(invoice.CurrencyCode)
                        .WithExchangeRate(invoice.ExchangeRate)
                        .Build(),
                    invoice.Paid);
        }

        public static StandingOrderInvoice Map(
            Domain.StandingOrders.StandingOrderInvoice invoice,
            ITextLocalizer localizer)
        {
            // Null in, null out, which covers orders without a template invoice.
            if (invoice == null)
            {
                return null;
            }

            var placeholder = localizer.Localize("ID_STANDING_ORDER_PLACEHOLDER");

            return new StandingOrderInvoice()
            {
                IsDebit = invoice.PersonRole.IsDebit,
                Amount = invoice.Amount.Value,
                Date = invoice.Date,
                ExchangeRate = invoice.Amount.CurrencyAmount.ExchangeRate.Rate,
                ForeignAmount = invoice.Amount.CurrencyAmount.Value,
                InvoiceId = invoice.InvoiceId,
                ReferenceNumber = invoice.ReferenceNumber,
                Text = invoice.Text.Value.Replace(InvoiceText.PlaceHolder, placeholder),
                Paid = invoice.Paid,
                CurrencyCode = invoice.Amount.CurrencyAmount.Currency.Code
            };
        }
    }
}
