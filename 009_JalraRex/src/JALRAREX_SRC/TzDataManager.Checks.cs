#region using directives

using System;
using System.Data;
using IxtaVik;

#endregion

namespace JalraRex
{
    /// <summary>
    /// Prüfung der Eingabetabellen eines Befehls (ds_in), aus TzDataManager.cs hierher geteilt: die Handler
    /// rufen sie auf, der übrige TzDataManager (Import/Export) braucht noch die Tabellenmanager
    /// (TzBaseManager, TzTableManager, Tz*Manager) und ist noch nicht im Build.
    /// </summary>
    partial class TzDataManager
    {
        #region Eingabeprüfung

        public static TzCommandError CheckInputValues(INetClient TZ_CI, Enum table, int rowsCount, TzFilter fieldFilter)
        {
            string tableName = TzTableProvider.Instance.GetTableName(table);
            return CheckInputValues(TZ_CI, table, tableName, rowsCount, fieldFilter);
        }

        public static TzCommandError CheckOptionalInputValues(INetClient TZ_CI, Enum table, int rowsCount, TzFilter fieldFilter)
        {
            string tableName = TzTableProvider.Instance.GetTableName(table);
            return CheckInputValues(TZ_CI, table, tableName, rowsCount, fieldFilter, false);
        }

        private static TzCommandError CheckInputValues(INetClient TZ_CI, Enum table, string tableName, int rowsCount, TzFilter fieldFilter, bool required = true)
        {
            DataTable dataTable = TZ_CI.ds_in.Tables[tableName];
            if (dataTable == null)
                return ErrorHelper.InvalidInputTableName(tableName, required);

            if (rowsCount > 0)
                if (dataTable.Rows.Count != rowsCount)
                    return ErrorHelper.InvalidInputRowsCount(dataTable, rowsCount, required);

            TzDataRow dataRow = new TzDataRow(table);
            foreach (Enum fieldEnum in fieldFilter)
            {
                string fieldName = dataRow[fieldEnum].Name;
                Type fieldType = dataRow[fieldEnum].Type;

                if (!dataTable.Columns.Contains(fieldName))
                    return ErrorHelper.InvalidInputFieldName(dataTable, fieldName, required);

                if (dataTable.Columns[fieldName].DataType != fieldType)
                    return ErrorHelper.InvalidInputFieldType(dataTable, fieldName, fieldType, required);
            }
            foreach (DataRow row in dataTable.Rows)
            {
                foreach (Enum fieldEnum in fieldFilter)
                {
                    string fieldName = dataRow[fieldEnum].Name;
                    if (dataRow[fieldEnum].Type == typeof(String))
                    {
                        int minSymbols = dataRow[fieldEnum].minSymbols;
                        int maxSymbols = dataRow[fieldEnum].maxSymbols;
                        String value = String.Empty;
                        if (!row.IsNull(fieldName))
                        {
                            value = ((String)row[fieldName]).Trim();
                        }
                        int length = value.Length;
                        if ((minSymbols <= 0 || length >= minSymbols) &&
                            (maxSymbols <= 0 || length <= maxSymbols))
                            continue;
                        return ErrorHelper.InvalidInputFieldLength(dataTable, value, fieldName, minSymbols, maxSymbols, length, required);
                    }
                    if (row.IsNull(fieldName))
                        return TzCommandError.JS_InvalidInputValue;
                }
            }
            return TzCommandError.JS_NoError;
        }

        public static TzCommandError CheckInputValues(INetClient TZ_CI, String tableName, int rowsCount, params string[] columns)
        {
            return CheckInputValues(true, TZ_CI, tableName, rowsCount, columns);
        }

        public static TzCommandError CheckOptionalInputValues(INetClient TZ_CI, String tableName, int rowsCount, params string[] columns)
        {
            return CheckInputValues(false, TZ_CI, tableName, rowsCount, columns);
        }

        private static TzCommandError CheckInputValues(bool required, INetClient TZ_CI, String tableName, int rowsCount, params string[] columns)
        {
            DataTable dataTable = TZ_CI.ds_in.Tables[tableName];
            if (dataTable == null)
                return ErrorHelper.InvalidInputTableName(tableName, required);

            if (rowsCount > 0)
                if (dataTable.Rows.Count != rowsCount)
                    return ErrorHelper.InvalidInputRowsCount(dataTable, rowsCount, required);

            foreach (string columnName in columns)
                if (!dataTable.Columns.Contains(columnName))
                    return ErrorHelper.InvalidInputFieldName(dataTable, columnName, required);

            foreach (DataRow row in dataTable.Rows)
                foreach (string columnName in columns)
                    if (row.IsNull(columnName))
                        return TzCommandError.JS_InvalidInputValue;

            return TzCommandError.JS_NoError;
        }

        #endregion
    }
}
