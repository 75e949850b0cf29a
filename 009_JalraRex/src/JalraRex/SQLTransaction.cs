using System;
using System.IO;
using System.Data;
using System.Text.RegularExpressions;
using System.Collections;

using IxtaVik;
using IxtaVik.Shared.Helpers;

namespace JalraRex {
    public class SQLTransaction
    {
        #region Constants

        internal const int amountTrancate = 2;
        internal const int exchangeTrancate = 6;

        internal const int balanceCFstringID = 35068;
        internal const int postingsStringID = 520069;
        internal const int hiddenStringID = 520096;
     
        #endregion

        internal static TzCommandError IsEsrSupported(TzNetClient TZ_CI, out bool isSupported)
        {
            return IsEsrSupported(TZ_CI, TZ_CI.FiscalYearID, out isSupported);
        }

        /// <summary>
        /// Checks if ESR Payment is supported 
        /// </summary>
        /// <param name="TZ_CI">INetClient implementation</param>
        /// <param name="isSupported">ESR supported</param>
        /// <returns>Command Error</returns>
        internal static TzCommandError IsEsrSupported(TzNetClient TZ_CI, int fiscalYearId, out bool isSupported)
        {
            if(fiscalYearId == -1)
            {
                isSupported = true;
                return TzCommandError.W_NONE;
            }

            isSupported = false;
            DateTime dateFrom = DateTime.MinValue;
            DateTime dateUntil = DateTime.MaxValue;

            TzCommandError ret = GetDates(TZ_CI, ref dateFrom, ref dateUntil, fiscalYearId);
            if (ret != TzCommandError.W_NONE)
                return ret;

            isSupported = PaymentTypeHelper.IsEsrPaymethodSupported(dateFrom);
            return ret;
        }

        /// <summary>
        /// Get Dates
        /// </summary>
        /// <param name="TZ_CI">INetClient implementation</param>
        /// <param name="dateFrom">dateFrom</param>
        /// <param name="dateUntil">dateUntil</param>
        /// <returns>Command Error</returns>
        internal static TzCommandError GetDates(INetClient TZ_CI, ref DateTime dateFrom, ref DateTime dateUntil)
        {
            return GetDates(TZ_CI, ref dateFrom, ref dateUntil, TZ_CI.FiscalYearID);
        }

        internal static TzCommandError GetDates(INetClient TZ_CI, ref DateTime dateFrom, ref DateTime dateUntil, int intFYID)
        {
            DateTime docDateFrom = DateTime.MinValue;
            DateTime docDateUntil = DateTime.MinValue;
            return GetDates(TZ_CI, ref dateFrom, ref dateUntil, ref docDateFrom, ref docDateUntil, intFYID);
        }

        /// <summary>
        /// Get Doc Dates
        /// </summary>
        /// <param name="TZ_CI">INetClient implementation</param>
        /// <param name="docdateFrom">docdateFrom</param>
        /// <param name="docdateUntil">docdateUntil</param>
        /// <returns>Command Error</returns>
        internal static TzCommandError GetDocDates(INetClient TZ_CI, ref DateTime docdateFrom, ref DateTime docdateUntil)
        {
            return GetDocDates(TZ_CI, ref docdateFrom, ref docdateUntil, TZ_CI.FiscalYearID);
        }

        internal static TzCommandError GetDocDates(INetClient TZ_CI, ref DateTime docdateFrom, ref DateTime docdateUntil, int intFYID)
        {
            DateTime dateFrom = DateTime.MinValue;
            DateTime dateUntil = DateTime.MinValue;
            return GetDates(TZ_CI, ref dateFrom, ref dateUntil, ref docdateFrom, ref docdateUntil, intFYID);
        }

        /// <summary>
        /// Get Dates and Doc Dates
        /// </summary>
        /// <param name="TZ_CI">INetClient implementation</param>
        /// <param name="dateFrom">dateFrom</param>
        /// <param name="dateUntil">dateUntil</param>
        /// <param name="docdateFrom">docdateFrom</param>
        /// <param name="docdateUntil">docdateUntil</param>
        /// <returns>Command Error</returns>
        internal static TzCommandError GetDates(INetClient TZ_CI, ref DateTime dateFrom, ref DateTime dateUntil, ref DateTime docdateFrom, ref DateTime docdateUntil, int intFYID)
        {
            TzCommandError ret = TzCommandError.W_GENERAL;

            // if we are not logged in yet
            if (TZ_CI.FiscalYearID == -1)
            {
                return TzCommandError.W_NONE;
            }

            TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.FiscalYear);
            dbm.SelFlt = dbm.SelFlt.Empty |
                TzFiscalYearFilter.dateFrom |
                TzFiscalYearFilter.dateUntil |
                TzFiscalYearFilter.docDateFrom |
                TzFiscalYearFilter.docDateUntil;
            dbm.Criteria.Add(TzFiscalYearFilter.fiscalYearID, TzSQLOperator.EqualsTo, intFYID);

            TzDataTable dt;
            ret = dbm.dbSelect(out dt);
            if (ret != TzCommandError.W_NONE)
                return ret;
            if (dt.Rows.Count == 0)
                return TzCommandError.E_INVALID_FQ_FYID;

            dateFrom = dt.Rows[0][TzFiscalYearFilter.dateFrom].DateValue;
            dateUntil = dt.Rows[0][TzFiscalYearFilter.dateUntil].DateValue;
            docdateFrom = dt.Rows[0][TzFiscalYearFilter.docDateFrom].DateValue;
            docdateUntil = dt.Rows[0][TzFiscalYearFilter.docDateUntil].DateValue;

            return TzCommandError.W_NONE;
        }

        /// <summary>
        /// Check if entity ID of the table exists.
        /// </summary>
        /// <param name="TZ_CI">INetClient implementation</param>
        /// <param name="dtIn">The table of entities</param>
        /// <returns>Command error</returns>
        internal static TzCommandError CheckIfEntitiesExists(INetClient TZ_CI, System.Data.DataTable dtIn)
        {
            // Datatable has no records
            if (dtIn.Rows.Count == 0)
                return TzCommandError.W_NONE;

            TzDataTable dt = new TzDataTable(dtIn);

            TzDBManager dbm = new TzDBManager(TZ_CI);
            dbm.Table = dt.TableInfo.Table;

            // FILTER
            dbm.SelFlt = dbm.SelFlt.Empty |
                dt.TableInfo.IDColumn;

            // WHERE
            dbm.Criteria.Add(dt.TableInfo.IDColumn, TzSQLOperator.IN, TableColumnToArray(dtIn, dt.TableInfo.IDColumn));

            // if the table has client FW_CLI_FID field set, we only search at the given client
            if (dt.TableInfo.enumClientFID != null)
            {
                dbm.Criteria.Add(dt.TableInfo.enumClientFID, TzSQLOperator.EqualsTo, TZ_CI.ClientID);
            }

            TzCommandError error = dbm.dbSelect(out DataTable dtOut);

            if (error != TzCommandError.W_NONE)
            {
                return error;
            }

            // Check if TableOut has records whith the same ID's
            if (dtOut.Rows.Count < new System.Collections.Generic.HashSet<object>(TableColumnToArray(dtIn, dt.TableInfo.IDColumn).ToArray()).Count)
            {
                return TzCommandError.S_INVALID_BINDING_INFO;
            }

            return TzCommandError.W_NONE; ;
        }


        /// <summary>
        /// Deserialize a file stream.
        /// </summary>
        /// <param name="btBody">The stream file serialized</param>
        /// <param name="strTableName">The table name to deserialize</param>
        /// <param name="dtDataTable">The output deserialized table</param>
        /// <returns>Command Error</returns>
        internal static TzCommandError GetTableFromBytes(byte[] btBody, string strTableName, ref DataTable dtDataTable)
        {
            using (MemoryStream msBody = new MemoryStream(btBody))
            {
                using (DataSet dsFile = new DataSet())
                {
                    try
                    {
                        using (StreamReader sr = new StreamReader(msBody))
                        {
                            string strInByte = sr.ReadToEnd();

                            // Hack the input file
                            strInByte = Regex.Replace(strInByte, "(\\>\\d{4}\\-\\d{2}\\-\\d{2})(T\\d{2}\\:\\d{2}\\:\\d{2})(\\+\\d{2}\\:\\d{2})(\\<)", "$1$4");

                            using (StringReader reader = new StringReader(strInByte))
                            {
                                // Deserialize the file in the given datatable
                                dsFile.ReadXml(reader, XmlReadMode.Auto);
                            }
                        }

                        if (!dsFile.Tables.Contains(strTableName))
                            return TzCommandError.S_INVALID_TABLE_NAME;

                        dtDataTable = dsFile.Tables[strTableName];
                        dsFile.Tables.Remove(dtDataTable);
                    }
                    // This is when the deserialization fails => invalid binding
                    catch
                    {
                        return TzCommandError.W_GENERAL;
                    }
                }
            }

            return TzCommandError.W_NONE;
        }

        /// <summary>
        /// Validate the dataset 
        /// </summary>
        internal static TzCommandError CheckInputValues(DataSet ds, string tableName, int rowsCount, params TzParameter[] parameters)
        {
            if(ds == null)
            {
                return TzCommandError.W_GENERAL;
            }

            DataTable dt = ds.Tables[tableName];

            if (dt == null)
            {
                return ErrorHelper.InvalidInputTableName(tableName, true);
            }

            // -1 is valid value
            if (rowsCount != -1 && dt.Rows.Count == 0)
            {
                return ErrorHelper.InvalidInputRowsCount(dt, rowsCount, true);
            }

            if (rowsCount != -1 && dt.Rows.Count != rowsCount)
            {
                return ErrorHelper.InvalidInputRowsCount(dt, rowsCount, true);
            }

            foreach (TzParameter parameter in parameters)
            {
                if (!dt.Columns.Contains(parameter.name))
                {
                    return ErrorHelper.InvalidInputFieldName(dt, parameter.name, true);
                }

                DataColumn column = dt.Columns[parameter.name];

                if (column.DataType != parameter.type)
                {
                    return ErrorHelper.InvalidInputFieldType(dt, parameter.name, parameter.type, true);
                }

                if (parameter.type == typeof(string))
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string strText = String.Empty;
                        // Is not Empty, get the value
                        if (!dr.IsNull(column))
                            // Older implementation returns null values as empty strings
                            strText = (string)dr[column];

                        if (parameter.length > 0 && strText.Length > parameter.length)
                        {
                            return ErrorHelper.InvalidInputFieldLength(dt, strText, parameter.name, 0, parameter.length, strText.Length, true);
                        }
                    }
                }
            }

            return TzCommandError.W_NONE;
        }


        ///<summary>
        /// Test the input DataSet for a given DataTable, bytRecordsNumber and the DataColumn properties.
        /// </summary>
        internal static TzCommandError CheckOnInputValues(DataSet ds_in
                                                        , string strTableName
                                                        , int intRecordsNumber
                                                        , params object[] fields) {

            return CheckOnInputValues(true, ds_in, strTableName, intRecordsNumber, fields);
        }

        ///<summary>
        /// Test the input DataSet for a given DataTable, bytRecordsNumber and the DataColumn properties.
        ///<remarks>
        /// An error will not be thrown if the table does not exist.
        /// </remarks>
        /// </summary>
        internal static TzCommandError CheckOnOptionalInputValues(DataSet ds_in
                                                        , string strTableName
                                                        , int intRecordsNumber
                                                        , params object[] fields) {

            return CheckOnInputValues(false, ds_in, strTableName, intRecordsNumber, fields);
        }

        ///<summary>
        /// Test the input DataSet for a given DataTable, records number and the DataColumn properties.
        /// </summary>
        /// <param name="ds_in">DataSet to be tested.</param>
        /// <param name="strTableName">The name of the DataTable within DataSet.</param>
        /// <param name="intRecordsNumber">The number of records expected.</param>
        /// <param name="fields">A list of fields to be checked.</param>
        private static TzCommandError CheckOnInputValues(bool required, DataSet ds_in
                                                        , string strTableName
                                                        , int intRecordsNumber
                                                        , params object[] fields) {

            #region Check input
            if (ds_in == null) {
                throw new ArgumentNullException("ds_in");
            }

            DataTable dtInTable = ds_in.Tables[strTableName];
            if (dtInTable == null) {
                return ErrorHelper.InvalidInputTableName(strTableName, required);
            }

            // -1 is a valid value passed as a records number
            if (intRecordsNumber != -1 && dtInTable.Rows.Count != intRecordsNumber) {
                return ErrorHelper.InvalidInputRowsCount(dtInTable, intRecordsNumber, required);
            }

            for (int i = 0; i < fields.Length; i++, i++) {
                string strColumnName = (string)fields[i];
                if (!dtInTable.Columns.Contains(strColumnName)) {
                    return ErrorHelper.InvalidInputFieldName(dtInTable, strColumnName, required);
                }

                Type type = Type.GetType(fields[i + 1].ToString());
                if (dtInTable.Columns[strColumnName].DataType == type) {
                    if (type == typeof(string)) {
                        int iMaxStringLength = Convert.ToInt32(fields[i + 2]);
                        int iMinStringLenth = 0;
                        bool isSetMinStringLength = false;
                        if (fields.Length >= i + 4 && fields[i + 3].GetType() == typeof(int)) {
                            iMinStringLenth = Convert.ToInt32(fields[i + 3]);
                            isSetMinStringLength = true;
                        }

                        if (iMaxStringLength >= 0) {
                            for (int j = 0; j < dtInTable.Rows.Count; j++) {
                                // Testing the string length
                                string strText = String.Empty;
                                // Is not Empty, get the value
                                if (!dtInTable.Rows[j].IsNull(strColumnName))
                                    // Older implementation returns null values as empty strings
                                    strText = (string)dtInTable.Rows[j][strColumnName];

                                if (strText.Length > iMaxStringLength
                                || strText.Length < iMinStringLenth) {
                                    return ErrorHelper.InvalidInputFieldLength(dtInTable, strText, strColumnName, iMinStringLenth, iMaxStringLength, strText.Length, required);
                                }
                            }
                        }
                        i++;
                        if (isSetMinStringLength) {
                            i++;
                        }
                    }
                } else {
                    return ErrorHelper.InvalidInputFieldType(dtInTable, strColumnName, type, required);
                }
            }
            #endregion

            return TzCommandError.W_NONE;
        }

        internal static int FindRowByFieldNameAndValue(System.Data.DataTable dt, string strField, object obj)
        {
            if (dt != null && strField != null)
            {
                try
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Rows[i][strField].Equals(obj))
                        {
                            return i;
                        }
                    }
                }
                catch { }
            }
            return -1;
        }

        /// <summary>
        /// This function creates and return a string with comma separated primary keys existing rows
        /// </summary>
        /// <param name="dt">The passed DataTable</param>
        /// <param name="strRowName">The row name</param>
        /// <returns></returns>
        internal static string TableRowsToList(System.Data.DataTable dt, string strRowName)
        {
            // If table is not valid or the row name is empty return empty string
            if (dt == null || strRowName.Length == 0)
                return "";

            string strArray = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Append comma if the iterator is > 0
                if (i > 0)
                    strArray += ", ";

                // Ensure that the data type is Guid -> make formatting to the string
                if (dt.Columns[strRowName].DataType == typeof(Guid))
                {
                    strArray += "'" + dt.Rows[i][strRowName].ToString() + "'";
                }
                else
                {
                    strArray += dt.Rows[i][strRowName].ToString();
                }
            }
            return strArray;
        }


        /// <summary>
        /// This function creates and returns an ArrayList using DataTable 
        /// </summary>
        /// <param name="dt">The passed DataTable</param>
        /// <param name="strColumnName">The column name</param>
        /// <returns></returns>
        internal static System.Collections.ArrayList TableColumnToArray(System.Data.DataTable dt, string strColumnName)
        {
            // If table is not valid or the column name is empty return null
            if (dt == null || strColumnName.Length == 0)
                return null;

            ArrayList arrReturn = new ArrayList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                arrReturn.Add(dt.Rows[i][strColumnName]);
            }
            return arrReturn;
        }


        /// <summary>
        /// This function creates and returns an ArrayList using DataTable 
        /// </summary>
        /// <param name="dt">The passed DataTable</param>
        /// <param name="filedEnum">The column field</param>
        /// <returns></returns>
        internal static System.Collections.ArrayList TableColumnToArray(System.Data.DataTable dt, Enum filedEnum)
        {
            var filedName = TzAttributProvider.GetShortName(filedEnum);
            return TableColumnToArray(dt, filedName);
        }

        /// <summary>
        /// This function creates a HashTable using DataTable filled with int as key
        /// </summary>
        /// <param name="dt">The passed DataTable</param>
        /// <param name="strColumnName">The passed column name to be used as key - should be int</param>
        /// <returns></returns>
        internal static System.Collections.Hashtable TableToIntHash(System.Data.DataTable dt, string strColumnName)
        {
            System.Collections.Hashtable htReturn = new Hashtable();
            foreach (DataRow dr in dt.Rows)
            {
                htReturn.Add((int)dr[strColumnName], dr);
            }
            return htReturn;
        }
    }


    /// <summary>
    /// Helper for testing dataset input.
    /// </summary>
    internal class TzParameter
    {
        internal readonly string name;
        internal readonly Type type;
        internal readonly int length;

        internal TzParameter(string name, Type type)
        {
            this.name = name;
            this.type = type;
            this.length = 0;
        }

        internal TzParameter(string name, Type type, int length)
        {
            this.name = name;
            this.type = type;
            this.length = length;
        }
    }
}
