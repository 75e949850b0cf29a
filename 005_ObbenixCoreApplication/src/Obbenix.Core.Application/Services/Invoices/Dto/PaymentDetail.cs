/*
 * Result of matching one payment: the invoice, the amount paid, and the discount and write-off
 * covering any shortfall.
 */
using System;

namespace Obbenix.Core.Application.Services.Invoices.Dto
{
    public class PaymentDetail
    {
        public Guid InvoiceId { get; set; }
        public int PartyId { get; set; }
        public decimal ToPay { get; set; }
        public decimal Discount { get; set; }
        public decimal WriteOff { get; set; }
    }
}
