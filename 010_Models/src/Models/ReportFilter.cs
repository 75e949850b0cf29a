namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.ReportFilter: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class ReportFilter
    {
        public int id { get; set; }
        public bool printCurrentDate { get; set; }
        public string additionalTitle { get; set; }
        public int reportGroup { get; set; }
        public int reportType { get; set; }
    }
}
