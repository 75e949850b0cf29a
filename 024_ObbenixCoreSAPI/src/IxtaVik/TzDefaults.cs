/*
 * Copies a source client's default field values into a DataSet and checks them before they are
 * imported for another client. PrepareDefaults looks up the source database manager.
 * SelectDefaults then walks every TzTable value, and for each one FillDBMDefaultFieldsFilter sets
 * up the shared manager with the table's default-marked fields and a client ID criterion before
 * the select runs. Tables that return results are merged into the DataSet and their bits collected
 * in a filter. CustomizeDataSet adds chart-of-accounts codes to the Account table, and
 * TzPreValidator then checks the set against the destination client, limited to the collected
 * tables. The first non-OK error code ends the chain and is returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik.Interfaces;

namespace IxtaVik
{
    public class TzDefaultsManager
    {
        #region Local Members

        /// <summary>
        /// Resolves client GUIDs to database managers and client IDs, and is also handed to the
        /// validator.
        /// </summary>
        private IDBInfoProvider m_dbInfoProvider;

        #endregion Local Members

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="dbInfoProvider">IDBInfoProvider</param>
        public TzDefaultsManager(IDBInfoProvider dbInfoProvider)
        {
            m_dbInfoProvider = dbInfoProvider;
        }

        public TzCommandError PrepareDefaults(Guid sourceClientGuid, Guid destClientGuid)
        {
            // Passes a null DataSet, so a new one is built inside and only the error code reaches
            // the caller; the source client is also offered for validation.
            return PrepareDefaults(sourceClientGuid, destClientGuid, null);
        }

        public TzCommandError PrepareDefaults(Guid sourceClientGuid, Guid destClientGuid, DataSet ds)
        {
            return PrepareDefaults(sourceClientGuid, destClientGuid, true, ds);
        }

        /// <summary>
        /// Prepare defaults and validate some values
        /// </summary>
        /// <param name="sourceClientGuid">Guid</param>
        /// <param name="destClientGuid">Guid</param>
        /// <param name="ds">DataSet</param>
        /// <returns>TzCommandError</returns>
        public TzCommandError PrepareDefaults(Guid sourceClientGuid, Guid destClientGuid, Boolean createNonExisting, DataSet ds)
        {
            TzCommandError tzce = TzCommandError.OK;

            if (ds == null)
            {
                ds = new DataSet();
            }

            IDBManager source;

            // Check source
            tzce = m_dbInfoProvider.GetDBMByClientGuid(sourceClientGuid, out source);
            if (tzce != TzCommandError.OK)
            {
                return tzce;
            }

            // Select defaults
            TzFilter tableFilter = new TzFilter(typeof(TzTable));
            // tableFilter goes in by ref and comes back holding only the tables SelectDefaults
            // actually added, so validation skips tables without default fields.
            tzce = this.SelectDefaults(source, m_dbInfoProvider.GetClientIDByGuid(sourceClientGuid), ds, ref tableFilter);
            if (tzce != TzCommandError.OK)
            {
                return tzce;
            }

            // Customize some tables in the passed (exported) dataset b4 importing
            this.CustomizeDataSet(ds);

            // Check destination
            List<TzValidationSource> valSrc = new List<TzValidationSource>();
            valSrc.Add(new TzValidationSource(destClientGuid, -1, -1));

            // Add exported client (non existing) to the validation source
            if (createNonExisting)
            {
                valSrc.Add(new TzValidationSource(sourceClientGuid, -1, -1));
            }

            // Validate exported data
            TzPreValidator v = new TzPreValidator(m_dbInfoProvider, valSrc, tableFilter);
            // Runs after CustomizeDataSet, so the added Account code column is part of what gets
            // validated.
            tzce = v.Validate(ds);

            if (tzce != TzCommandError.OK)
            {
                return tzce;
            }

            // Everything is ok
            return TzCommandError.OK;
        }

        /// <summary>
        /// Select defaults
        /// </summary>
        /// <param name="dbm">DBManager</param>
        /// <param name="sourceClientFID">int</param>
        /// <param name="ds">DataSet</param>
        /// <returns>TzCommandError</returns>
        public TzCommandError SelectDefaults(IDBManager dbm, Int32 sourceClientFID, DataSet ds, ref TzFilter tableFilter)
        {
            TzCommandError tce = TzCommandError.OK;
            // Starts from an empty filter whatever was passed in, so only tables selected by this
            // call are marked.
            tableFilter = tableFilter.Empty;

            // Alias-Member von TzTable nur einmal (GetEnums)
            foreach (var tableEnum in TzAttributProvider.GetEnums(typeof(TzTable)))
            {
                var table = (TzTable)tableEnum;
                // The same dbm is reconfigured for each table; a false return means no default
                // fields, and the table is skipped without a select.
                if (this.FillDBMDefaultFieldsFilter(table, dbm, sourceClientFID))
                {
                    DataTable dt = null;
                    tce = dbm.dbSelect(out dt);
                    if (tce != TzCommandError.OK)
                    {
                        // A failing select stops the whole loop; tables already added stay in ds.
                        return tce;
                    }

                    // remove DAtaTable if no row was selected
                    if (dt.Rows.Count != 1)
                    {
                        // With zero or several rows, the earlier table of that name is dropped and
                        // the new result replaces it outright below.
                        if (ds.Tables.Contains(dt.TableName))
                        {
                            ds.Tables.Remove(dt.TableName);
                        }
                    }
                    else if (ds.Tables.Contains(dt.TableName)) // otherwise keep columns imported before
                    {
                        // With exactly one row, columns that only the earlier table had are
                        // carried over, keeping their type, and row 0 gets the earlier row 0
                        // value.
                        var oldDt = ds.Tables[dt.TableName];
                        ds.Tables.Remove(oldDt);

                        if (oldDt.Rows.Count > 0)
                        {
                            foreach (DataColumn column in oldDt.Columns)
                            {
                                if (!dt.Columns.Contains(column.ColumnName))
                                {
                                    dt.Columns.Add(column.ColumnName, column.DataType);
                                    dt.Rows[0][column.ColumnName] = oldDt.Rows[0][column.ColumnName];
                                }
                            }
                        }
                    }
                    // Added in every branch, which is why any same-named table was removed first,
                    // since DataTableCollection rejects a duplicate name.
                    ds.Tables.Add(dt);

                    // update filter for validation
                    tableFilter = tableFilter | table;
                }
            }

            return TzCommandError.OK;
        }

        /// <summary>
        /// Fill DBM
        /// </summary>
        /// <param name="table">TzTable</param>
        /// <param name="dbm">DBManager</param>
        /// <param name="sourceClientFID">int</param>
        private Boolean FillDBMDefaultFieldsFilter(TzTable table, IDBManager dbm, Int32 sourceClientFID)
        {
            TzTableInfo ti = TzTableProvider.Instance[table];

            Boolean hasDefaultFields = false;

            // Reset must come before Table is set, clearing the filters and criteria left on this
            // shared manager from the previous table.
            dbm.Reset();
            dbm.Table = table;

            Enum clientIDField = null;

            // Default fields in the primary filter become selected columns, and those in the
            // secondary filter go to the foreign filter. Any field linked to the client ID is
            // remembered, the last one found winning, so a secondary field wins over a primary
            // one.
            foreach (Enum field in ti.FilterPrimary)
            {
                if (IsDefaultField(field))
                {
                    hasDefaultFields = true;
                    dbm.SelFlt |= field;
                }

                if (TzTableInfo.IsLinkedTo(field, TzClientFilter.clientID))
                {
                    clientIDField = field;
                }
            }
            foreach (Enum field in ti.FilterSecondary)
            {
                if (IsDefaultField(field))
                {
                    hasDefaultFields = true;
                    dbm.FrnFlt |= field;
                }

                if (TzTableInfo.IsLinkedTo(field, TzClientFilter.clientID))
                {
                    clientIDField = field;
                }
            }

            if (clientIDField != null)
            {
                // Restricts the select to rows of the source client.
                dbm.Criteria.Add(clientIDField, TzSQLOperator.EQUAL, sourceClientFID, true);
            }

            // Without default fields the manager is reset again, so no table or client criterion
            // is left set for the next caller.
            if (!hasDefaultFields)
            {
                dbm.Reset();
            }
            return hasDefaultFields;
        }

        /// <summary>
        /// A field counts as a default field only when it carries TzDefaultFieldAttribute.
        /// </summary>
        private Boolean IsDefaultField(Enum field)
        {
            return TzAttributProvider.GetAttribute(field, typeof(TzDefaultFieldAttribute)) != null;
        }

        private void CustomizeDataSet(DataSet ds)
        {
            // Tabellennamen aus den Tabelleneinstellungen: ToString() kann unter Mono den Namen eines Alias-Members liefern
            string account = TzTableProvider.Instance.GetTableName(TzTable.Account);
            string coaTreeView = TzTableProvider.Instance.GetTableName(TzTable.COATreeView);
            // Acts only while Account lacks the code column and both tables hold the link and ID
            // columns; otherwise the set is left unchanged.
            if (ds.Tables.Contains(account) && !ds.Tables[account].Columns.Contains(TzAccountFrnFilter.code.ToString()) &&
                ds.Tables.Contains(coaTreeView) &&
                ds.Tables[account].Columns.Contains(TzAccountFilter.coaTreeViewFID.ToString()) &&
                ds.Tables[coaTreeView].Columns.Contains(TzCOATreeViewFilter.code.ToString()) &&
                ds.Tables[coaTreeView].Columns.Contains(TzCOATreeViewFilter.coaTreeViewID.ToString()))
            {
                ds.Tables[account].Columns.Add(TzAccountFrnFilter.code.ToString(), typeof(String));
                DataTable dt = ds.Tables[coaTreeView];

                foreach (DataRow row in ds.Tables[account].Rows)
                {
                    // Accounts without a tree-view link keep DBNull in the new code column.
                    if (row.IsNull(TzAccountFilter.coaTreeViewFID.ToString()))
                    {
                        continue;
                    }
                    // Builds a filter expression such as coaTreeViewID = 42 from the account's
                    // link value and copies the code of the first matching row; with no match the
                    // code stays DBNull.
                    DataRow[] found = dt.Select(TzCOATreeViewFilter.coaTreeViewID.ToString() + " = " + row[TzAccountFilter.coaTreeViewFID.ToString()]?.ToString());
                    if (found.Length != 0)
                    {
                        row[TzAccountFrnFilter.code.ToString()] = found[0][TzCOATreeViewFilter.code.ToString()];
                    }
                }
            }
        }
    }
}
