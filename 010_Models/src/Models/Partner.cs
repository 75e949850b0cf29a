namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.Partner: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class Partner
    {
        public int id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public decimal participation { get; set; }
    }
}
