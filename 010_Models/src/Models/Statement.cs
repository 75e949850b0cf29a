/*
 * Shapes results period by period: FormulaStatement lists PeriodFormula values, and Statement
 * lists PeriodBalance items, each with a period, its own name, code and amount, and nested
 * StatementItem entries.
 */
using System.Collections.Generic;

namespace NorteNix.Models
{
    using System;


    public class FormulaStatement
    {
        public FormulaStatement()
        {
            periods = new List<PeriodFormula>();
        }

        public List<PeriodFormula> periods { get; set; }
    }

    public class Statement
    {
        public Statement()
        {
            periodBalances = new List<PeriodBalance>();
        }

        public List<PeriodBalance> periodBalances { get; set; }
    }

    public class PeriodFormula
    {
        public Period period { get; set; }
        public decimal amount { get; set; }
        public decimal accumulatedAmount { get; set; }

        public string message { get; set; }
    }

    /// <summary>
    /// Inherits name, code and amount, so a period balance is itself a statement item with
    /// sub-items below it.
    /// </summary>
    public class PeriodBalance : StatementItem
    {
        public PeriodBalance()
        {
            subItems = new List<StatementItem>();
        }

        public Period period { get; set; }
        public IList<StatementItem> subItems { get; set; }
    }

    public class StatementItem
    {
        public string name { get; set; }
        public string code { get; set; }
        public decimal amount { get; set; }
    }

    /// <summary>
    /// A struct, so an unset period is never null; its dates are DateTime.MinValue and its number
    /// is 0.
    /// </summary>
    public struct Period
    {
        public DateTime dateFrom { get; set; }
        public DateTime dateUntil { get; set; }
        public int number { get; set; }

        /// <summary>
        /// Uses string.Format with the current culture for the dates; a period numbered 3 ends its
        /// text with "Number: 3".
        /// </summary>
        public override string ToString()
        {
            return string.Format("DateFrom: {0}, DateUntil: {1}, Number: {2}", dateFrom, dateUntil, number);
        }
    }
}
