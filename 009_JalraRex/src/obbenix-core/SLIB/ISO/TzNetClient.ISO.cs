/*
 * Renames or merges ISO-coded records of the currency, country or language table named in
 * ISOTable, for the session's client. For each ISOValues pair it looks up the record that has the
 * original code. If no record has the converted code, the original record is renamed. Otherwise
 * the original is deleted and every column linked to the table's primary key is pointed at the
 * record that already has the converted code. The list of linked columns is built once from
 * TzTableProvider before any pair is processed.
 */
using System;
using System.Data;
using System.Transactions;
using System.Collections.Generic;
using IxtaVik;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Microsoft.Extensions.Logging;


namespace JalraRex
{
    /// <summary>
    /// This class has all methods which called via
    /// service proxy and calls the server's methods
    /// </summary>
    public partial class TzNetClient : INetClient
    {
        /// <summary>
        /// Returns c_prtNeedEnumerations for an unsupported table or for an original code not found
        /// for this client. Pairs handled before that point are not undone by this method.
        /// </summary>
        internal TzCommandError ConvertISO()
        {
            TzCommandError returnValue = CheckOnInputValues(ds_in, "ISOValues", -1, "originalCode", "System.String", -1, "convertedCode", "System.String", -1);
            if (returnValue != TzCommandError.Success)
                return returnValue;

            returnValue = CheckOnInputValues(ds_in, "ISOTable", 1, "tableEnum", "System.Int32");
            if (returnValue != TzCommandError.Success)
                return returnValue;

            TzTable tzTable = (TzTable)ds_in.Tables["ISOTable"].Rows[0]["tableEnum"];
            // The switch overwrites these for each supported table and returns for any other
            // table.
            Enum pKeyEnum = (TzCurrencyFilter.CurrencyID);
            Enum idEnum = (TzCurrencyFilter.ISOCode);
            Enum clientIDEnum = (TzCurrencyFilter.ClientID);
            switch (tzTable)
            {
                case TzTable.Currency:
                    pKeyEnum = TzCurrencyFilter.CurrencyID;
                    idEnum = TzCurrencyFilter.ISOCode;
                    clientIDEnum = TzCurrencyFilter.ClientID;
                    break;
                case TzTable.Country:
                    pKeyEnum = TzCountryFilter.CountryID;
                    idEnum = TzCountryFilter.ISOCode;
                    clientIDEnum = TzCountryFilter.ClientID;
                    break;
                case TzTable.Language:
                    pKeyEnum = TzLanguageFilter.LanguageID;
                    idEnum = TzLanguageFilter.ISOCode;
                    clientIDEnum = TzLanguageFilter.ClientID;
                    break;
                default:
                    return TzCommandError.c_prtNeedEnumerations;
            }

            Dictionary<Enum, List<Enum>> enumsTable = new Dictionary<Enum, List<Enum>>();
            TzDBManager dbManager = new TzDBManager(this, false);

            // Maps each table to those of its primary-filter columns that are linked to the chosen
            // primary key. A table with several such columns gets all of them in its list.
            foreach (TzTableInfo tableInfo in TzTableProvider.Instance.tableInfoList)
            {
                //look if the PKey belongs to the Table
                foreach (Enum item in tableInfo.FilterPrimary.Enums)
                {
                    if (TzTableInfo.IsLinkedTo(item, pKeyEnum))
                    {
                        List<Enum> list = new List<Enum>();
                        if (enumsTable.ContainsKey(tableInfo.Table))
                        {
                            list = enumsTable[tableInfo.Table];
                        }
                        else
                        {
                            enumsTable.Add(tableInfo.Table, list);
                        }

                        list.Add(item);
                    }
                }
            }


            foreach (DataRow valuesRow in ds_in.Tables["ISOValues"].Rows)
            {
                //get PKey for the original entry
                TzDataTable originalDT = null;
                dbManager.Table = tzTable;
                dbManager.SelFlt = dbManager.SelFlt.Empty | pKeyEnum;
                dbManager.Criteria.Add(clientIDEnum, TzSQLOperator.IsEqual, ClientID);
                dbManager.Criteria.Add(idEnum, TzSQLOperator.IsEqual, valuesRow["originalCode"]);
                returnValue = dbManager.dbSelect(out originalDT);
                if (returnValue != TzCommandError.Success) return returnValue;

                if (originalDT.Rows.Count == 0)
                {
                    return TzCommandError.c_prtNeedEnumerations;
                }
                // Primary key of the record that has the original code; if several rows match, the
                // first is taken.
                int originalValue = originalDT.Rows[0][pKeyEnum].IntValue;

                TzDataTable convertedDT = null;
                dbManager.Table = tzTable;
                dbManager.SelFlt = dbManager.SelFlt.Empty | pKeyEnum;
                dbManager.Criteria.Add(clientIDEnum, TzSQLOperator.IsEqual, ClientID);
                dbManager.Criteria.Add(idEnum, TzSQLOperator.IsEqual, valuesRow["convertedCode"]);
                returnValue = dbManager.dbSelect(out convertedDT);
                if (returnValue != TzCommandError.Success) return returnValue;

                // No record has the converted code yet, so the original record keeps its key and
                // only its ISO code is changed.
                if (convertedDT.Rows.Count == 0)
                {
                    dbManager.Table = tzTable;
                    dbManager.UpdFlt = dbManager.SelFlt.Empty | idEnum;
                    dbManager.DataRow[idEnum].Value = valuesRow["convertedCode"];
                    dbManager.Criteria.Add(pKeyEnum, TzSQLOperator.IsEqual, originalValue);
                    returnValue = dbManager.dbUpdate();
                    if (returnValue != TzCommandError.Success) return returnValue;
                }
                else
                {
                    // The converted code already exists. The original record is deleted, and then
                    // each linked column that holds its key is set to the converted record's key,
                    // table by table.
                    int convertedValue = convertedDT.Rows[0][pKeyEnum].IntValue;

                    dbManager.Table = tzTable;
                    dbManager.Criteria.Add(pKeyEnum, TzSQLOperator.IsEqual, originalValue);
                    returnValue = dbManager.dbDelete();
                    if (returnValue != TzCommandError.Success) return returnValue;

                    foreach (Enum item in enumsTable.Keys)
                    {
                        foreach (Enum item2 in enumsTable[item])
                        {
                            dbManager.Table = item;
                            dbManager.UpdFlt = dbManager.UpdFlt.Empty | item2;
                            dbManager.DataRow[item2].Value = convertedValue;
                            dbManager.Criteria.Add(item2, TzSQLOperator.IsEqual, originalValue);
                            returnValue = dbManager.dbUpdate();
                            if (returnValue != TzCommandError.Success) return returnValue;
                        }
                    }
                }
            }

            return TzCommandError.Success;
        }
    }
}
