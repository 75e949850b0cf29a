namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.PayTerm: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class PayTerm
    {
        public PayTerm()
        {
            details = new List<PayTermDetail>();
        }

        public int id { get; set; }
        public string code { get; set; }
        public string description { get; set; }
        public int dueDays { get; set; }
        public List<PayTermDetail> details { get; set; }
    }
}
