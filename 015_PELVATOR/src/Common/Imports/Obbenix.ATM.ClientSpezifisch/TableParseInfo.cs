using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace ATM
{
    #region class TableParseInfo

    /// <summary>
    /// Zustand einer Zieltabelle während des Parsens (TzParser.Data): gezählte Zeilen,
    /// Fehler und Warnungen, sowie die Spalten, die vor dem Import entfernt werden.
    /// </summary>
    public class TableParseInfo
    {
        #region Felder
        public readonly TzTable TableEnum;
        public readonly string TableName;
        private readonly TzFilter validationFilter;
        private readonly List<string> errors = new List<string>();
        private readonly List<string> warnings = new List<string>();
        private readonly List<Enum> removeColumnFilter = new List<Enum>();
        private int countRows;
        #endregion

        #region Konstruktor
        /// <param name="table">Zieltabelle</param>
        /// <param name="filter">Spalten der Tabelle im Ergebnis-DataSet</param>
        /// <param name="validationFilter">Spalten, die jede Zeile gesetzt haben muss</param>
        /// <param name="tableName">Name der Tabelle im Ergebnis-DataSet</param>
        /// <param name="countRows">Anzahl bereits vorhandener Zeilen</param>
        public TableParseInfo(TzTable table, TzFilter filter, TzFilter validationFilter, string tableName, int countRows)
        {
            this.TableEnum = table;
            this.validationFilter = validationFilter ?? TzFilter.EmptyFilter;
            this.TableName = tableName;
            this.countRows = countRows;
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Prüft eine Zeile vor dem Einfügen: fehlt ein Wert einer Prüfspalte, wird ein Fehler
        /// notiert und die Zeile nicht übernommen.
        /// </summary>
        public bool AddRow(TzDataRow row)
        {
            foreach (Enum field in validationFilter)
            {
                TzDataCell cell = row[field];
                if (cell != null && (cell.Value == null || cell.Value == DBNull.Value))
                {
                    AddError(String.Format("{0}: {1} {2}", TableName, TzLocalization.CreateText(156510, "Missing value of field"), TzAttributProvider.GetShortName(field)));
                    return false;
                }
            }
            countRows++;
            return true;
        }

        /// <summary>
        /// Übernimmt eine ganze Tabelle (XML-Import): die Zeilen werden gezählt.
        /// </summary>
        public void AddTable(DataTable table)
        {
            if (table != null)
                countRows += table.Rows.Count;
        }

        public void AddError(string message)
        {
            errors.Add(message);
        }

        public void AddWarning(string message)
        {
            warnings.Add(message);
        }
        #endregion

        #region Eigenschaften
        public int CountRows { get { return countRows; } }
        public int CountErrors { get { return errors.Count; } }
        public int CountWarnings { get { return warnings.Count; } }
        public IEnumerable<string> Errors { get { return errors; } }
        public List<Enum> RemoveColumnFilter { get { return removeColumnFilter; } }
        #endregion
    }

    #endregion
}
