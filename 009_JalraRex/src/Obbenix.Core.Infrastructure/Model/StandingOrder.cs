using System;
using System.Collections.Generic;
using Obbenix.Core.Data.Model;

namespace Obbenix.Core.Infrastructure.Model
{
    public class StandingOrder
    {
        public int StandingOrderID { get; set; }
        public int ClientFID { get; set; }
        public string Name { get; set; }
        public int OrderType { get; set; }
        public int Periodicity { get; set; }
        public int Recurrence { get; set; }
        public DateTime StartDate { get; set; }
        public bool IsDebit { get; set; }
        public decimal Amount { get; set; }
        public decimal AmountFc { get; set; }
        public decimal ExchangeRate { get; set; }
        public int CurrencyFID { get; set; }

        public Currency Currency { get; set; }
        public ICollection<StandingOrderInvoice> StandingOrderInvoices { get; set; } = new List<StandingOrderInvoice>();
    }

    // Rechnung eines Dauerauftrags
    public class StandingOrderInvoice
    {
        public int StandingOrderInvoiceID { get; set; }
        public int StandingOrderFID { get; set; }
        public Guid InvoiceFID { get; set; }

        public StandingOrder StandingOrder { get; set; }
        public Invoice Invoice { get; set; }
    }
}
