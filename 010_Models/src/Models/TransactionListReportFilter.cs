namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.TransactionListReportFilter: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class TransactionListReportFilter : ReportFilter
    {
        public DateTime dateFrom { get; set; }
        public DateTime dateUntil { get; set; }
        public int transactionTypeFID { get; set; }
    }
}
