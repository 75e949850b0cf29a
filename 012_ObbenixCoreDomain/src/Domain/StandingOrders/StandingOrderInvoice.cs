/*
 * Holds one scheduled invoice of a standing order: its id, person role, reference, date, text,
 * amount and paid flag. All properties except InvoiceId are read-only, so StandingOrder changes a
 * date or amount by building a replacement invoice. StandingOrder gives newly generated invoices
 * Guid.Empty as their id.
 */
using System;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.StandingOrders
{
    public class StandingOrderInvoice : ValueObject
    {
        public StandingOrderInvoice(Guid invoiceId, PersonRole personRole, string referenceNumber, Date date,
            InvoiceText text,
            AccountingAmount amount, bool paid)
        {
            InvoiceId = invoiceId;
            ReferenceNumber = referenceNumber;
            Date = date;
            Text = text;
            Amount = amount;
            PersonRole = personRole;
            Paid = paid;
        }

        public string ReferenceNumber { get; }

        public Date Date { get; }

        public InvoiceText Text { get; }

        public AccountingAmount Amount { get; }

        public PersonRole PersonRole { get; }

        public bool Paid { get; }

        public Guid InvoiceId { get; set; }
    }
}
