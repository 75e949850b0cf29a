using System;

namespace Obbenix.Core.Common.DTO.StandingOrders
{
    public class StandingOrder
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public OrderType OrderType { get; set; }
        public Periodicity Periodicity { get; set; }
        public int Recurrences { get; set; }
        public DateTime StartDate { get; set; }
        public bool IsDebit { get; set; }
        public decimal Amount { get; set; }
        public decimal? ForeignAmount { get; set; }
        public decimal? ExchangeRate { get; set; }
        public string CurrencyCode { get; set; }
        public StandingOrderInvoice InvoiceTemplate { get; set; }
        public StandingOrderInvoice[] Invoices { get; set; }
    }

    public class StandingOrderInvoice
    {
        public Guid InvoiceId { get; set; }
        public DateTime Date { get; set; }
        public string ReferenceNumber { get; set; }
        public string Text { get; set; }
        public bool IsDebit { get; set; }
        public decimal Amount { get; set; }
        public decimal? ForeignAmount { get; set; }
        public decimal? ExchangeRate { get; set; }
        public string CurrencyCode { get; set; }
        public bool Paid { get; set; }
        // Rechnung in der Leitwährung des Mandanten (der Client setzt es nach dem Laden; ohne Fremdwährung und Kurs)
        public bool IsKeyCurrency { get; set; }
    }

    public class StandinOrderListItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime Date { get; set; }
        public bool IsDebit { get; set; }
        public decimal Amount { get; set; }
        public Periodicity Periodicity { get; set; }
        public int Recurrences { get; set; }
    }

    // Werte wie Domain.StandingOrders.OrderType/Periodicity.Id
    public enum OrderType
    {
        StandingOrder = 0,
        Payoff = 1,
        PayOff = Payoff,
    }

    public enum Periodicity
    {
        Undefined = 0,
        P_1W = 1,
        P_2W = 2,
        P_1M = 3,
        P_2M = 4,
        P_3M = 5,
        P_6M = 6,
        P_1Y = 7,
    }
}
