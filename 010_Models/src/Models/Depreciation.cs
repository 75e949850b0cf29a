namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.Depreciation: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class Depreciation
    {
        public int id { get; set; }
        public string name { get; set; }
        public decimal rate { get; set; }
    }
}
