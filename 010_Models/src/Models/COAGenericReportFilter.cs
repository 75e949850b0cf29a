namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.COAGenericReportFilter: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class COAGenericReportFilter : COABasedReportFilter
    {
        public bool useForBudget { get; set; }
        public bool useForDifference { get; set; }
        public bool useForFC { get; set; }
    }
}
