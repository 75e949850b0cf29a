namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.AccountStatementReportFilter: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class AccountStatementReportFilter : AccountStatementBaseReportFilter
    {
        public bool includeCCPostings { get; set; }
    }
}
