using System;
using System.Collections.Generic;
using ZALVILIX.camt;

namespace ZALVILIX.camt_053_001
{
    /// <summary>
    /// Kontoauszug (Stmt) eines camt.053-Dokuments mit seinen Salden
    /// </summary>
    public class Statement : BLevelItem
    {
        public Statement()
        {
            Balances = new List<Balance>();
        }

        public List<Balance> Balances { get; set; }
    }

    public class Balance
    {
        public decimal Amount { get; set; }
        public string Currency { get; set; }
        public CreditDebitCode CreditDebitCode { get; set; }
        public DateTime Date { get; set; }
        // Bal/Tp/CdOrPrtry/Cd: OPBD, CLBD, ...
        public string Type { get; set; }
    }
}
