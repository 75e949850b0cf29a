/*
 * Data carrier for a standing order: an integer Id and an array of nested invoice entries holding
 * Guid id, date, text, reference and amount.
 */
using System;

namespace DradeRia.Types.DTO
{
    public class StandingOrderDto
    {
        public int Id { get; set; }

        public StandingOrderInvoiceDto[] StandingOrderInvoices { get; set; }

        public class StandingOrderInvoiceDto
        {
            public Guid Id { get; set; }

            public DateTime Date { get; set; }

            public string Text { get; set; }

            public string ReferenceNumber { get; set; }

            public decimal Amount { get; set; }
        }
    }
}
