namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.Report: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class Report
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public int type { get; set; }
        public int group { get; set; }
    }
}
