namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.NumRange: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class NumRange
    {
        public int id { get; set; }
        public string code { get; set; }
        public string name { get; set; }
        public int fiscalYearFID { get; set; }
        public int startNum { get; set; }
        public int currNum { get; set; }
        public bool isDefault { get; set; }
    }
}
