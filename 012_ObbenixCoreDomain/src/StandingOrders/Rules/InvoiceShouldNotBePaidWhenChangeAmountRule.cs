/*
 * Business rule that blocks re-pricing a paid invoice: it is broken only when the invoice is paid
 * and the new amount differs from its current one. A paid invoice given the amount it already has
 * passes, so RecalcAmount can rewrite it as long as its share stays the same.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.StandingOrders.Rules
{
    public class InvoiceShouldNotBePaidWhenChangeAmountRule : IBusinessRule
    {
        private AccountingAmount _newInvoiceAmount;
        private StandingOrderInvoice _invoice;

        public InvoiceShouldNotBePaidWhenChangeAmountRule(
            StandingOrderInvoice invoice, AccountingAmount newInvoiceAmount)
        {
            _invoice = invoice;
            _newInvoiceAmount = newInvoiceAmount;
        }

        public string Message
        {
            get { return "Can't change amount of paid invoice"; }
        }

        public bool IsBroken()
        {
            return (_newInvoiceAmount != _invoice.Amount) && _invoice.Paid;
        }
    }
}
