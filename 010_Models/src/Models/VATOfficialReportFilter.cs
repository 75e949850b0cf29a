namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.VATOfficialReportFilter: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class VATOfficialReportFilter : ReportFilter
    {
        public bool emptyBlank { get; set; }
        public bool isReconciliation { get; set; }
        public bool isRatePreprinted { get; set; }
        public bool deductPreviousReports { get; set; }
        public int offsetTop { get; set; }
        public int offsetLeft { get; set; }
        public int currencyFID { get; set; }
        public decimal exchangeRate { get; set; }
        public string creatorDetails { get; set; }
        public DateTime dateFrom { get; set; }
        public DateTime dateUntil { get; set; }
    }
}
