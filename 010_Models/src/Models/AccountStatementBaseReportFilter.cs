namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.AccountStatementBaseReportFilter: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class AccountStatementBaseReportFilter : ReportFilter
    {
        public AccountStatementBaseReportFilter()
        {
            accountRanges = new List<AccountRange>();
        }

        public DateTime dateFrom { get; set; }
        public DateTime dateUntil { get; set; }
        public bool newPagePerAccount { get; set; }
        public bool includeEmptyItem { get; set; }
        public bool suppressDetail { get; set; }
        public bool suppressInvisible { get; set; }
        public bool includeInactive { get; set; }
        public bool useDCPresentation { get; set; }
        public string accCodeFrom { get; set; }
        public string accCodeTo { get; set; }
        public int coaFID { get; set; }
        public List<AccountRange> accountRanges { get; set; }
    }
}
