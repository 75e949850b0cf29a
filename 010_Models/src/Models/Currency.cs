/*
 * Holds a currency's ids, ISO code, name, symbol, rate and unit values, three account references
 * with their codes, and a list of daily rates, with no behavior beyond creating that list.
 */
namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.Currency: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class Currency
    {
        public Currency()
        {
            // Starting with an empty list lets a new instance be enumerated or appended to without
            // a null check, though the public setter can still replace it with null.
            dailyRates = new List<CurrencyRate>();
        }

        public int id { get; set; }
        public int accountFID { get; set; }
        public int profitAccountFID { get; set; }
        public int lossAccountFID { get; set; }
        public string isoCode { get; set; }
        public string name { get; set; }
        public string symbol { get; set; }
        public decimal rate { get; set; }
        public decimal unit { get; set; }
        public string accountCode { get; set; }
        public string profitAccountCode { get; set; }
        public string lossAccountCode { get; set; }
        public List<CurrencyRate> dailyRates { get; set; }
    }
}
