namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.VATControlReportFilter: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class VATControlReportFilter : ReportFilter
    {
        public DateTime dateFrom { get; set; }
        public DateTime dateUntil { get; set; }
        public bool withDetails { get; set; }
    }
}
