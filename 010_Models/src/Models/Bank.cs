namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.Bank: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class Bank
    {
        public int id { get; set; }
        public string code { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string bankPC { get; set; }
        public string city { get; set; }
        public string postAddress { get; set; }
        public string swift { get; set; }
        public string zipCode { get; set; }
        public string countryCode { get; set; }
        public int countryFID { get; set; }
    }
}
