namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.COABasedReportFilter: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class COABasedReportFilter : ReportFilter
    {
        public DateTime dateFrom { get; set; }
        public DateTime dateUntil { get; set; }
        public DateTime prevDateFrom { get; set; }
        public DateTime prevDateUntil { get; set; }
        public bool wholeProject { get; set; }
        public bool inclAccountCode { get; set; }
        public bool inclZeroGroup { get; set; }
        public bool inclEmptyItem { get; set; }
        public bool inclZeroAccount { get; set; }
        public bool inclZeroCounterResult { get; set; }
        public bool inclInvisibleItem { get; set; }
        public bool showAccPercentage { get; set; }
        public bool useForPreviousYear { get; set; }
        public bool includeInactive { get; set; }
        public bool titleBefore1 { get; set; }
        public bool titleBefore2 { get; set; }
        public bool titleBefore3 { get; set; }
        public bool titleBefore4 { get; set; }
        public bool titleBefore5 { get; set; }
        public bool titleAfter1 { get; set; }
        public bool titleAfter2 { get; set; }
        public bool titleAfter3 { get; set; }
        public bool titleAfter4 { get; set; }
        public bool titleAfter5 { get; set; }
        public int coaFID { get; set; }
        public int coaViewFID { get; set; }
        public int accAreaFID { get; set; }
        public DateTime budgetDateFrom { get; set; }
        public DateTime budgetDateUntil { get; set; }
        public int budgetFID { get; set; }
    }
}
