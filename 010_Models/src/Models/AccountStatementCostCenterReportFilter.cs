namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.AccountStatementCostCenterReportFilter: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class AccountStatementCostCenterReportFilter : AccountStatementBaseReportFilter
    {
        public string costCenterCode { get; set; }
    }
}
