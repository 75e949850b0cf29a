namespace NorteNix.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// REST-Modell zu DradaVel.AccountStatementBudgetReportFilter: dieselben Eigenschaften in camelCase (TelneZaMapperProfile bildet sie ab).
    /// </summary>
    public class AccountStatementBudgetReportFilter : AccountStatementBaseReportFilter
    {
        public int budgetFID { get; set; }
    }
}
