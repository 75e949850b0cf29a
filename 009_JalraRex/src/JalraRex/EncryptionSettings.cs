/*
 * Reads and writes the client-specific columns of the tables that EncryptionHelper reports as
 * encrypted, and the client's encryption hash, for one network client request. Each method builds
 * a TzDBManager for the request and limits it by the request's ClientID. It then either appends
 * selected rows to the client's output tables or updates rows from the input dataset. Virtual
 * tables are skipped in both directions. Every method stops at, and returns, the first non-NoError
 * result from the database layer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using IxtaVik;
using IxtaVik.Encryption;

namespace JalraRex
{
    public static class EncryptionSettings
    {

        /// <summary>
        /// Delegates to the private overload, which appends one output table per non-virtual
        /// encrypted table, then adds the returned table when it is not null.
        /// </summary>
        internal static TzCommandError GetSettingsTables(TzNetClient TZ_CI)
        {
            TzDataTable settingsTable;
            TzCommandError outError = GetSettingsTables(TZ_CI, out settingsTable);
            if (outError != TzCommandError.NoError)
                return outError;

            if (settingsTable != null)
                TZ_CI.AddOutTable(settingsTable);
            return TzCommandError.NoError;
        }

        internal static TzCommandError SaveSettingsTables(TzNetClient TZ_CI)
        {
            TzCommandError outError = TzCommandError.NoError;
            IList<EncryptionTable> encryptedTables = EncryptionHelper.GetEncryptedTables();
            TzDBManager dbm = new TzDBManager(TZ_CI, false);

            // Input tables are matched to encrypted tables by name, ignoring case. Input tables
            // with no match, or that match a virtual table, are ignored. SingleOrDefault throws if
            // two encrypted tables resolve to the same name.
            foreach (DataTable dt in TZ_CI.ds_in.Tables)
            {
                var encTable = encryptedTables.SingleOrDefault(t => TzTableProvider.Instance.GetTableName(t.Table).ToLower() == dt.TableName.ToLower());
                if (encTable != null && !TzTableProvider.Instance.dictTablesByEnum[encTable.Table].Settings.IsVirtual)
                {
                    foreach (DataRow drItem in dt.Rows)
                    {
                        var row = new TzDataRow(drItem);
                        // && binds tighter than ||, so a row is rejected when it has an int key of
                        // -1 or a Guid key of Guid.Empty. The method then returns at once, and
                        // rows handled before it have already been updated.
                        if (row.IsInt && row.ID == -1 || row.IsGuid && row.Guid == Guid.Empty)
                            return TzCommandError.Error_InvalidValue;
                        dbm.DataRow = row;
                        // The update filter is rebuilt for each row to hold exactly the encrypted
                        // fields, so no other column of the row is written.
                        dbm.UpdFlt = dbm.UpdFlt.Empty;

                        foreach (var field in encTable.Fields)
                        {
                            dbm.UpdFlt |= field;
                        }

                        if (row.IsGuid)
                            dbm.Criteria.Add(row.PKeyEnum, TzSQLOperator.Equal, row.Guid, true);
                        else
                            dbm.Criteria.Add(row.PKeyEnum, TzSQLOperator.Equal, row.ID, true);
                        // The client criterion limits each update to rows that belong to the
                        // requesting client, in addition to the key match.
                        dbm.Criteria.Add(encTable.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
                        outError = dbm.dbUpdate();
                        if (outError != TzCommandError.NoError)
                            return outError;
                    }
                }
            }
            return TzCommandError.NoError;
        }

        internal static TzCommandError GetHash(TzNetClient TZ_CI)
        {
            TzDBManager dbm = new TzDBManager(TZ_CI, false)
            {
                Table = TzTable.tzClients
            };
            dbm.SelFlt = dbm.SelFlt.Empty | TzClientFilter.EncryptionHash;
            dbm.Criteria.Add(TzClientFilter.ID, TzSQLOperator.Equal, TZ_CI.ClientID, true);

            TzDataTable data;
            TzCommandError outError = dbm.dbSelect(out data);
            if (outError != TzCommandError.NoError)
                return outError;
            TZ_CI.AddOutTable(data);

            return TzCommandError.NoError;
        }
        internal static TzCommandError SaveHash(TzNetClient TZ_CI)
        {
            TzCommandError outError = TzDataManager.CheckInputValues(TZ_CI, TzTable.tzClients, 1, new TzFilter(typeof(TzClientFilter)).Empty | TzClientFilter.EncryptionHash);
            if (outError != TzCommandError.NoError)
                return outError;

            // Reads the first row of the Client input table, which CheckInputValues has just
            // checked for the EncryptionHash field.
            TzDataRow row = new TzDataRow(TZ_CI.ds_in.Tables["Client"].Rows[0]);
            TzDBManager dbm = new TzDBManager(TZ_CI, false) { DataRow = row };
            dbm.UpdFlt = dbm.UpdFlt.Empty | TzClientFilter.EncryptionHash;
            dbm.Criteria.Add(TzClientFilter.ID, TzSQLOperator.Equal, TZ_CI.ClientID, true);

            outError = dbm.dbUpdate();
            if (outError != TzCommandError.NoError)
                return outError;
            // Once the database update succeeds, the cached client entry for this ClientGUID gets
            // the new hash as well, so later cache reads match the stored value. On failure the
            // method returns before this line and the cache is not touched.
            TZ_CI.sqlHelper.ClientCache[TZ_CI.ClientGUID][TzClientFilter.EncryptionHash].Value = row[TzClientFilter.EncryptionHash].Value;

            return TzCommandError.NoError;
        }

        /// <summary>
        /// dt is set to null here and not reassigned. Results go straight to the output tables, one
        /// per encrypted table, each holding the primary key and the encrypted fields.
        /// </summary>
        static TzCommandError GetSettingsTables(TzNetClient TZ_CI, out TzDataTable dt)
        {
            dt = null;
            TzCommandError outError = TzCommandError.NoError;
            IList<EncryptionTable> encryptedTables = EncryptionHelper.GetEncryptedTables();
            TzDBManager dbm = new TzDBManager(TZ_CI, false);

            foreach (EncryptionTable encTable in encryptedTables)
            {
                if (!TzTableProvider.Instance.dictTablesByEnum[encTable.Table].Settings.IsVirtual)
                {
                    // A fresh manager for each table keeps the previous table's filter and
                    // criteria from carrying over.
                    dbm = new TzDBManager(TZ_CI, false);
                    var row = new TzDataRow(encTable.Table);
                    dbm.Table = encTable.Table;
                    dbm.SelFlt = dbm.SelFlt.Empty | row.PKeyEnum;
                    foreach (var field in encTable.Fields)
                    {
                        dbm.SelFlt |= field;
                    }
                    dbm.Criteria.Add(encTable.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);

                    TzDataTable tableData;
                    outError = dbm.dbSelect(out tableData);
                    if (outError != TzCommandError.NoError)
                        return outError;
                    if (tableData != null)
                        TZ_CI.AddOutTable(tableData);
                }
            }
            return TzCommandError.NoError;
        }
    }
}
