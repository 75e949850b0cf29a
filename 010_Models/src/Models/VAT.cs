namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.VAT: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class VAT
    {
        public int id { get; set; }
        public int accountFID { get; set; }
        public string code { get; set; }
        public string description { get; set; }
        public bool isInclusive { get; set; }
        public bool isInputTax { get; set; }
        public decimal quote { get; set; }
        public decimal rate { get; set; }
        public int vatPeriodFID { get; set; }
        public string accountCode { get; set; }
    }
}
