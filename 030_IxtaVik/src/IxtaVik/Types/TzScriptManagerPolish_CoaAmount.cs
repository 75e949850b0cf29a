using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;

namespace IxtaVik
{
    /// <summary>
    /// Formel einer Betragsspalte über den anderen Spalten derselben Zeile (Formelspalte der Berichte mit mehreren Beträgen,
    /// 009 TzMultiAmountReport): der Client schreibt eine Spalte als [n] (015 TzBalanceSheet.GetSearchString), z.B.
    /// <c>[1] - [2]</c>; ihr Wert ist der Betrag amountN der Zeile.
    /// </summary>
    public class TzScriptManagerPolish_CoaAmount : TzScriptManagerPolish
    {
        public decimal GetAmount(DataRow row, string script, out string error)
        {
            MethodsProvider = new RowAmounts(row);
            return Execute(Regex.Replace(script, @"\[\s*(\d+)\s*\]", "amount[$1]"), out error);
        }

        /// <summary>Die Methode amount[n]: der Betrag amountN der Zeile</summary>
        private class RowAmounts : IMethodsProvider, IMethod
        {
            private readonly DataRow m_row;
            private readonly List<object> m_variables = new List<object>();

            public RowAmounts(DataRow row)
            {
                m_row = row;
            }

            public IMethod[] GetMethods()
            {
                return new IMethod[] { this };
            }

            public List<object> Variables
            {
                get { return m_variables; }
            }

            public string Name
            {
                get { return "amount"; }
            }

            public object Execute(params object[] parameters)
            {
                string column = "amount" + System.Convert.ToString(parameters[0], CultureInfo.InvariantCulture).Trim();
                if (!m_row.Table.Columns.Contains(column))
                    throw new RPN_Exception(string.Format("Spalte {0} nicht gefunden", column));
                return m_row.IsNull(column) ? 0M : System.Convert.ToDecimal(m_row[column], CultureInfo.InvariantCulture);
            }

            public void Dispose()
            {
            }
        }
    }
}
