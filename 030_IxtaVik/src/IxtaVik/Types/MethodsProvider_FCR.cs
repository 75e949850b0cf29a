using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace IxtaVik
{
    /// <summary>
    /// Methoden der FCR-Formeln (Kennzahlen und Geldflussrechnung) für <see cref="TzScriptManagerPolish"/>.
    /// Grundlage ist die Saldentabelle "COATreeView" des Servers (TzNetClient.GetMonthlyAccountBalances): je Konto
    /// "code", "name", "name2" und die Zahlenspalten "balance", "balanceCF", "average", "average2", "difference" sowie
    /// eine Spalte je Monat ("Jahr.Monat"). Jede Zahlenspalte ist eine Methode gleichen Namens; ihre Parameter sind
    /// Kontonummern, ihr Wert die Summe der Spalte über diese Konten, z.B. <c>balance[1000] - balanceCF[2000,2010]</c>.
    /// </summary>
    public class MethodsProvider_FCR : IMethodsProvider
    {
        private const string CodeColumn = "code";

        //Zeilen der Saldentabelle nach Kontonummer
        private Dictionary<string, List<DataRow>> m_rowsByCode = new Dictionary<string, List<DataRow>>(StringComparer.OrdinalIgnoreCase);

        //Kontonummern in der Reihenfolge der Tabelle (die Parameter der Methoden)
        private List<object> m_variables = new List<object>();

        private List<IMethod> m_methods = new List<IMethod>();

        public MethodsProvider_FCR(DataTable dtBalance)
        {
            if (dtBalance == null || !dtBalance.Columns.Contains(CodeColumn))
                return;

            foreach (DataRow row in dtBalance.Rows)
            {
                if (row.IsNull(CodeColumn))
                    continue;

                string code = row[CodeColumn].ToString().Trim();
                List<DataRow> rows;
                if (!m_rowsByCode.TryGetValue(code, out rows))
                {
                    rows = new List<DataRow>();
                    m_rowsByCode.Add(code, rows);
                    m_variables.Add(code);
                }
                rows.Add(row);
            }

            foreach (DataColumn column in dtBalance.Columns)
            {
                if (IsNumeric(column.DataType))
                    m_methods.Add(new ColumnMethod(this, column));
            }
        }

        private static bool IsNumeric(Type type)
        {
            return type == typeof(decimal) || type == typeof(double) || type == typeof(float)
                || type == typeof(int) || type == typeof(long) || type == typeof(short);
        }

        #region IMethodsProvider Members

        public IMethod[] GetMethods()
        {
            return m_methods.ToArray();
        }

        public List<object> Variables
        {
            get { return m_variables; }
        }

        public void Dispose()
        {
            m_methods.Clear();
            m_rowsByCode.Clear();
            m_variables.Clear();
        }

        #endregion

        /// <summary>
        /// Summe einer Spalte über die angegebenen Konten
        /// </summary>
        private decimal Sum(DataColumn column, object[] parameters)
        {
            if (parameters == null || parameters.Length == 0)
                throw new RPN_Exception(string.Format("{0}: Kontonummer fehlt", column.ColumnName));

            decimal sum = 0M;
            foreach (object parameter in parameters)
            {
                string code = (parameter == null) ? string.Empty : parameter.ToString().Trim();
                if (code.Length == 0)
                    throw new RPN_Exception(string.Format("{0}: Kontonummer fehlt", column.ColumnName));

                List<DataRow> rows;
                if (!m_rowsByCode.TryGetValue(code, out rows))
                    throw new RPN_Exception(string.Format("{0}: Konto {1} nicht gefunden", column.ColumnName, code));

                foreach (DataRow row in rows)
                {
                    if (!row.IsNull(column))
                        sum += Convert.ToDecimal(row[column], CultureInfo.InvariantCulture);
                }
            }
            return sum;
        }

        /// <summary>
        /// Methode einer Zahlenspalte der Saldentabelle
        /// </summary>
        private class ColumnMethod : IMethod
        {
            private readonly MethodsProvider_FCR m_provider;
            private readonly DataColumn m_column;

            public ColumnMethod(MethodsProvider_FCR provider, DataColumn column)
            {
                m_provider = provider;
                m_column = column;
            }

            public List<object> Variables
            {
                get { return m_provider.Variables; }
            }

            public string Name
            {
                get { return m_column.ColumnName; }
            }

            public object Execute(params object[] parameters)
            {
                return m_provider.Sum(m_column, parameters);
            }
        }
    }
}
