namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.CurrencyRate: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class CurrencyRate
    {
        public int id { get; set; }
        public int currencyFID { get; set; }
        public decimal rate { get; set; }
        public DateTime dateFrom { get; set; }
    }
}
