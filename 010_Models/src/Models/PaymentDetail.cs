namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.PaymentDetail: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class PaymentDetail
    {
        public Guid id { get; set; }
        public Guid paymentFID { get; set; }
        public Guid invoiceFID { get; set; }
        public string text { get; set; }
        public decimal payAmount { get; set; }
        public decimal payAmountFC { get; set; }
        public decimal discount { get; set; }
        public decimal writeOff { get; set; }
        public decimal paymentRate { get; set; }
        public Invoice invoiceRow { get; set; }
    }
}
