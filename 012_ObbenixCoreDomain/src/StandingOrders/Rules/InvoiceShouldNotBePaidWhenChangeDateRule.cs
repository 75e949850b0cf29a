/*
 * Business rule that blocks moving a paid invoice: it is broken only when the invoice is paid and
 * the new date differs from its current one. Unpaid invoices, and paid ones kept on the same date,
 * pass.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.StandingOrders.Rules
{
    public class InvoiceShouldNotBePaidWhenChangeDateRule : IBusinessRule
    {
        private Date _newInvoiceDate;
        private StandingOrderInvoice _invoice;

        public InvoiceShouldNotBePaidWhenChangeDateRule(
            StandingOrderInvoice invoice, Date newInvoiceDate)
        {
            _invoice = invoice;
            _newInvoiceDate = newInvoiceDate;
        }

        public string Message
        {
            get { return "Can't change date of paid invoice"; }
        }

        public bool IsBroken()
        {
            return (_newInvoiceDate != _invoice.Date) && _invoice.Paid;
        }
    }
}
