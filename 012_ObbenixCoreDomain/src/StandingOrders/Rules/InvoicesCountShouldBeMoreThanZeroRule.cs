/*
 * Business rule that fails when an invoice list is empty. The count is captured in the
 * constructor, so later changes to the list do not affect IsBroken.
 */
using System.Collections.Generic;

namespace Obbenix.Core.Domain.StandingOrders.Rules
{
    public class InvoicesCountShouldBeMoreThanZeroRule : IBusinessRule
    {
        private readonly int _invoiceCount;

        public InvoicesCountShouldBeMoreThanZeroRule(List<StandingOrderInvoice> invoices)
        {
            _invoiceCount = invoices.Count;
        }

        public string Message
        {
            get { return "Invoice count should be higher than one"; }
        }

        public bool IsBroken()
        {
            return _invoiceCount < 1;
        }
    }
}
