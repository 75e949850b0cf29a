/*
 * Deletes a batch of rows from one table after checking every other table that references its key
 * through a join attribute. Construction splits the rows' primary keys into chunks of at most 500
 * and sorts the referencing tables into Abort, Auto and Resolve buckets by the join's constraint.
 * Remove then runs the buckets in order: any referencing row in an Abort table stops the removal,
 * and Auto tables are removed recursively by a nested remover that shares the set of tables
 * already on the chain. When committing, Resolve fields are then updated and the rows deleted.
 * Failures are recorded in an error protocol, which Remove can append to an output DataSet.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;

namespace IxtaVik
{
    public class TzRemover
    {
        /// <summary>
        /// Upper bound on the values in one IN list: Init splits keys into chunks of this size and
        /// AddNativeItems stops collecting ids at it. For example, 1200 rows give chunks of 500,
        /// 500 and 200.
        /// </summary>
        private const int maxValuesCount = 500;

        private List<TzDataRow> m_rows;
        private TzTableSettingsAttribute m_settings;
        /// <summary>
        /// Maps each TzRemoveConstraint (Resolve, Auto, Abort) to a Hashtable from table enum to
        /// its TzRemoveItem; Init creates all three inner tables, so the item properties never hit
        /// a missing bucket.
        /// </summary>
        private Hashtable m_constraintHash;
        /// <summary>
        /// List of key chunks, each an IList of primary key values; it always holds at least one
        /// chunk because Init adds the first before reading rows.
        /// </summary>
        private IList values;
        /// <summary>
        /// Tables already being removed along this chain, meaning this table plus those of every
        /// parent remover; only the keys are used, and the values are null.
        /// </summary>
        private Hashtable m_rootTables;
        private TzErrorProtocol m_errorProtocol;
        /// <summary>
        /// Table or field enums that FillDependecies skips; null means nothing is skipped.
        /// </summary>
        private List<Enum> m_ignoreFilters;
        /// <summary>
        /// When true, AddNativeItems also records the rows of this table that the blocking rows
        /// point to.
        /// </summary>
        private bool m_showTopItem = true;

        public TzRemover(DataTable dataTable)
        {
            Init(dataTable, null);
        }

        /// <summary>
        /// m_ignoreFilters is set before Init because Init calls FillDependecies, which reads it.
        /// </summary>
        public TzRemover(DataTable dataTable, List<Enum> ignoreFilters)
        {
            m_ignoreFilters = ignoreFilters;
            Init(dataTable, null);
        }

        /// <summary>
        /// Used by CheckAutoDelete for nested removers; it passes the parent's root tables and
        /// leaves the ignore list null.
        /// </summary>
        private TzRemover(DataTable dataTable, Hashtable rootTables)
        {
            Init(dataTable, rootTables);
        }

        public bool ShowTopItem
        {
            get { return this.m_showTopItem; }
            set { this.m_showTopItem = value; }
        }

        public TzErrorProtocol ErrorProtocol
        {
            get { return m_errorProtocol; }
        }

        public ICollection AbortItems
        {
            get { return ((Hashtable)this.m_constraintHash[TzRemoveConstraint.Abort]).Values; }
        }

        public ICollection ResolveItems
        {
            get { return ((Hashtable)this.m_constraintHash[TzRemoveConstraint.Resolve]).Values; }
        }

        public ICollection AutoItems
        {
            get { return ((Hashtable)this.m_constraintHash[TzRemoveConstraint.Auto]).Values; }
        }

        public TzCommandError Remove(IDBInfo dbInfo, DataSet ds_out)
        {
            return Remove(dbInfo, ds_out, true);
        }

        /// <summary>
        /// Steps run in a fixed order and stop at the first failure: the abort check, the
        /// auto-delete cascade, then, only when commitRemove is true, the resolve updates and the
        /// delete itself. With commitRemove false the method only checks and reports, and errors
        /// use the NOT_COMMITED codes.
        /// </summary>
        public TzCommandError Remove(IDBInfo dbInfo, DataSet ds_out, bool commitRemove)
        {
            TzCommandError err = TzCommandError.OK;
            TzDBManager dbm = new TzDBManager(dbInfo, false);
            dbm.CheckLicense = false;
            dbm.AutoResetCheckLicense = false;
            TzDataTable dtLinkedItems;
            TzRemoveItem linkedRemoveItem;
            err = CheckForAbort(dbm, out dtLinkedItems, out linkedRemoveItem, commitRemove);
            if (err != TzCommandError.OK)
            {
                // Before the protocol is exported, the blocking rows and, if ShowTopItem is set,
                // the affected rows of this table are added to it.
                AddNativeItems(dbm, dtLinkedItems, linkedRemoveItem, commitRemove);
                if (ds_out != null)
                    ds_out.Tables.Add(this.ErrorProtocol.ToDataTable(true));
                return err;
            }

            TzDataTable autodtLinkedItems;
            TzRemoveItem autoLinkedRemoveItem;
            err = CheckAutoDelete(dbm, out autodtLinkedItems, out autoLinkedRemoveItem, commitRemove);
            if (err != TzCommandError.OK)
            {
                AddNativeItems(dbm, autodtLinkedItems, autoLinkedRemoveItem, commitRemove);
                if (ds_out != null)
                    ds_out.Tables.Add(this.ErrorProtocol.ToDataTable(true));
                return err;
            }

            if (commitRemove)
            {
                err = CheckResolve(dbm);
                if (err != TzCommandError.OK)
                {
                    if (ds_out != null)
                        ds_out.Tables.Add(this.ErrorProtocol.ToDataTable(true));
                    return err;
                }
            }

            if (commitRemove)
            {
                err = Delete(dbm);
                if (err != TzCommandError.OK)
                {
                    if (ds_out != null)
                        ds_out.Tables.Add(this.ErrorProtocol.ToDataTable(true));
                    return err;
                }
            }
            return TzCommandError.OK;
        }

        /// <summary>
        /// Maps the commit flag to an error code; a dry run (false) gets the NOT_COMMITED variant,
        /// and GetLinkedItemError below follows the same rule.
        /// </summary>
        private TzCommandError GetRemoverProtocolError(bool commitable)
        {
            return commitable == false ? TzCommandError.REMOVER_PROTOCOL_NOT_COMMITED_ERROR : TzCommandError.REMOVER_PROTOCOL_ERROR;
        }

        private TzCommandError GetLinkedItemError(bool commitable)
        {
            return commitable == false ? TzCommandError.REMOVER_NOT_COMMITED_LINKED_ITEM : TzCommandError.REMOVER_LINKED_ITEM;
        }

        /// <summary>
        /// Records one protocol entry per linked row and returns the protocol error, or OK when the
        /// table is empty.
        /// </summary>
        private TzCommandError GetError(TzDataTable itemTable, TzRemoveItem removeItem, bool commitRemove)
        {
            if (itemTable.Rows.Count == 0)
                return TzCommandError.OK;
            foreach (TzDataRow row in itemTable.Rows)
            {
                m_errorProtocol.Add(new TzErrorItem(GetLinkedItemError(commitRemove), row));
            }
            TzTable table = (TzTable)removeItem.tableEnum;
            return GetRemoverProtocolError(commitRemove);
        }

        /// <summary>
        /// Reports which removed rows are referenced: for each linked row it collects the distinct
        /// values of the item's dependent fields, up to maxValuesCount, then selects the matching
        /// rows of this table by key along with their identifying fields. Linked rows holding 7, 7
        /// and 9 in the dependent field yield ids {7, 9}. Does nothing and returns OK when no
        /// blocking item was passed.
        /// </summary>
        private TzCommandError AddNativeItems(TzDBManager dbm, TzDataTable itemTable, TzRemoveItem removeItem, bool commitRemove)
        {
            if (itemTable == null || removeItem == null)
                return TzCommandError.OK;

            IList ids = new ArrayList();

            foreach (TzDataRow row in itemTable.Rows)
            {
                foreach (Enum field in removeItem.dependentFields)
                {
                    if (!ids.Contains(row[field].Value) && ids.Count < maxValuesCount)
                        ids.Add(row[field].Value);
                }
                m_errorProtocol.Add(new TzErrorItem(GetLinkedItemError(commitRemove), row));
            }
            dbm.Table = TzTableProvider.Instance.GetTableEnum(m_settings.Name);
            dbm.SelFlt = dbm.SelFlt.Empty;
            foreach (Enum _enum in m_settings.IdentFields)
            {
                // Identifying fields listed as secondary filters are selected through FrnFlt, and
                // the rest through SelFlt.
                if (!TzTableProvider.Instance[dbm.Table].FilterSecondary.Contains(_enum))
                    dbm.SelFlt |= _enum;
                else dbm.FrnFlt |= _enum;
            }
            TzDataTable dt = null;

            dbm.Criteria.Add(m_settings.KeyEnum, TzSQLOperator.IN, ids, true);

            TzCommandError err = dbm.dbSelectDistinct(out dt);
            if (err != TzCommandError.OK)
                return err;
            if (ShowTopItem)
            {
                foreach (TzDataRow row in dt.Rows)
                    m_errorProtocol.Add(new TzErrorItem(GetLinkedItemError(commitRemove), row));
            }
            return TzCommandError.OK;
        }

        /// <summary>
        /// Builds an OR of IN conditions, one per dependent field per key chunk, so a referencing
        /// row matches if any of its fields holds any removed key. Two fields and three chunks give
        /// six IN terms.
        /// </summary>
        private void AddCriteria(TzCriteria criteria, TzRemoveItem item)
        {
            foreach (Enum _enum in item.dependentFields)
            {
                foreach (IList valueTable in values)
                {
                    criteria.GroupOperator(TzSQLGroupOperator.OR);
                    criteria.Add(_enum, TzSQLOperator.IN, valueTable, true);
                }
            }
        }

        private void FillDBManager(TzDBManager dbm, TzRemoveItem removeItem)
        {
            dbm.Table = removeItem.tableEnum;
            // Only the primary key is selected here; CheckForAbort and CheckAutoDelete widen
            // SelFlt to All afterwards.
            dbm.SelFlt = dbm.SelFlt.Empty | dbm.DataRow.PKeyEnum;
            AddCriteria(dbm.Criteria, removeItem);
        }

        private void Init(DataTable dataTable, Hashtable rootTables)
        {
            // Empty input is rejected, which is also why CheckAutoDelete builds a nested remover
            // only when rows were found.
            if (dataTable.Rows.Count == 0)
                throw new ArgumentException("Count of deleted items must be at list one");
            this.m_errorProtocol = new TzErrorProtocol((TzTable)TzTableProvider.Instance.GetTableEnum(dataTable.TableName));
            m_rootTables = new Hashtable();
            if (rootTables != null)
            {
                // The parent's root tables are copied into a fresh Hashtable, so this remover's
                // own addition does not enter the parent's set.
                foreach (TzTable rootTable in rootTables.Keys)
                    m_rootTables.Add(rootTable, null);
            }
            m_rows = new List<TzDataRow>();
            values = new ArrayList();
            IList valueTable = new ArrayList();
            values.Add(valueTable);
            foreach (DataRow currentRow in dataTable.Rows)
            {
                // A new chunk starts once the current one holds maxValuesCount keys, so no IN list
                // exceeds that size.
                if (valueTable.Count >= maxValuesCount)
                {
                    valueTable = new ArrayList();
                    values.Add(valueTable);
                }
                TzDataRow row = new TzDataRow(currentRow);
                m_rows.Add(row);
                valueTable.Add(row.PKey.Value);
            }
            m_settings = TzTableProvider.Instance[dataTable.TableName].Settings;
            // This table is added to the root set so that FillDependecies skips it when scanning
            // for referencing tables.
            m_rootTables.Add(TzTableProvider.Instance.GetTableEnum(dataTable.TableName), null);
            m_constraintHash = new Hashtable();
            m_constraintHash.Add(TzRemoveConstraint.Resolve, new Hashtable());
            m_constraintHash.Add(TzRemoveConstraint.Auto, new Hashtable());
            m_constraintHash.Add(TzRemoveConstraint.Abort, new Hashtable());
            FillDependecies();
        }

        /// <summary>
        /// Scans every known table except ignored and root tables. For each filter field whose join
        /// attribute points at this table's KeyEnum, it files the field under the join's
        /// constraint, creating one TzRemoveItem per table and bucket, so a table with two such
        /// fields gets one item holding both. Skipping root tables keeps the recursion in
        /// CheckAutoDelete from returning to a table already being removed.
        /// </summary>
        protected virtual void FillDependecies()
        {
            foreach (TzTableInfo ti in TzTableProvider.Instance.tableInfoList)
            {
                if (m_ignoreFilters == null || !m_ignoreFilters.Contains(ti.Table))
                {
                    if (!this.m_rootTables.Contains(ti.Table))
                    {
                        foreach (Enum _enum in ti.filterStringEnum.Values)
                        {
                            if (m_ignoreFilters == null || !m_ignoreFilters.Contains(_enum))
                            {
                                TzJoinAttribute ja = TzAttributProvider.GetJoinAttribute(_enum);
                                if (ja != null)
                                {
                                    if (ja.GetInfo(m_settings.KeyEnum) != null)
                                    {
                                        if (ja.GetInfo(m_settings.KeyEnum).keyEnum.Equals(m_settings.KeyEnum))
                                        {
                                            // Constraints other than the three buckets created in
                                            // Init are ignored.
                                            if (m_constraintHash.Contains(ja.Constraint))
                                            {
                                                TzRemoveItem item = ((Hashtable)m_constraintHash[ja.Constraint])[ti.Table] as TzRemoveItem;
                                                if (item == null)
                                                {
                                                    item = new TzRemoveItem(ti.Table);
                                                    ((Hashtable)m_constraintHash[ja.Constraint]).Add(ti.Table, item);
                                                }
                                                item.dependentFields.Add(_enum);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks for rows in each Abort table that reference the removed keys. The first table with
        /// such rows, or the first database error, ends the check and is handed back through the
        /// out parameters for reporting: found rows yield the protocol error, and a failed select
        /// returns its own error.
        /// </summary>
        protected virtual TzCommandError CheckForAbort(TzDBManager dbm, out TzDataTable dtLinkedItems, out TzRemoveItem linkedRemoveItem, bool commitRemove)
        {
            dtLinkedItems = null;
            linkedRemoveItem = null;
            TzCommandError err = TzCommandError.OK;
            foreach (TzRemoveItem item in this.AbortItems)
            {
                FillDBManager(dbm, item);
                TzTableInfo infoTable = TzTableProvider.Instance[item.tableEnum];
                TzTableSettingsAttribute settings = TzTableProvider.Instance[item.tableEnum].Settings;
                // All columns are selected, plus secondary identifying fields through FrnFlt, so
                // the protocol can show the blocking rows.
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.FrnFlt = dbm.FrnFlt.Empty;
                foreach (Enum _enum in settings.IdentFields)
                {
                    if (infoTable.FilterSecondary.Contains(_enum))
                        dbm.FrnFlt |= _enum;
                }

                err = dbm.dbSelect(out dtLinkedItems);
                if (err != TzCommandError.OK || dtLinkedItems.Rows.Count > 0)
                {
                    linkedRemoveItem = item;
                    return err == TzCommandError.OK ? GetRemoverProtocolError(commitRemove) : err;
                }
            }
            return TzCommandError.OK;
        }

        /// <summary>
        /// Each Auto table's referencing rows are removed by a nested TzRemover that gets
        /// m_rootTables and the same commit flag. The cascade therefore runs that table's own
        /// abort, auto, resolve and delete steps before this remover reaches its own.
        /// </summary>
        protected virtual TzCommandError CheckAutoDelete(TzDBManager dbm, out TzDataTable dtLinkedItems, out TzRemoveItem linkedRemoveItem, bool commitRemove)
        {
            dtLinkedItems = null;
            linkedRemoveItem = null;
            TzCommandError err = TzCommandError.OK;
            foreach (TzRemoveItem item in this.AutoItems)
            {
                FillDBManager(dbm, item);
                TzTableInfo infoTable = TzTableProvider.Instance[item.tableEnum];
                TzTableSettingsAttribute settings = TzTableProvider.Instance[item.tableEnum].Settings;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.FrnFlt = dbm.FrnFlt.Empty;
                foreach (Enum _enum in settings.IdentFields)
                {
                    if (infoTable.FilterSecondary.Contains(_enum))
                        dbm.FrnFlt |= _enum;
                }

                err = dbm.dbSelect(out dtLinkedItems);
                if (err != TzCommandError.OK)
                    return err;

                // The nested remover is built only when rows exist, since Init throws on an empty
                // table.
                if (dtLinkedItems.Rows.Count > 0)
                {
                    TzRemover remover = new TzRemover(dtLinkedItems.Export(), m_rootTables);
                    // No output DataSet is passed; the nested protocol is copied into this one
                    // below and exported by the top-level Remove.
                    err = remover.Remove(dbm.DBInfo, null, commitRemove);
                    if (err != TzCommandError.OK)
                    {
                        foreach (TzErrorItem _item in remover.ErrorProtocol)
                        {
                            m_errorProtocol.Add(_item);
                        }
                        linkedRemoveItem = item;
                        return err;
                    }
                }
            }
            return TzCommandError.OK;
        }

        /// <summary>
        /// For each Resolve table and each of its dependent fields, updates that field on rows
        /// whose value is in any key chunk. It runs only when committing and returns on the first
        /// failed update.
        /// </summary>
        protected virtual TzCommandError CheckResolve(TzDBManager dbm)
        {
            TzCommandError err = TzCommandError.OK;
            foreach (TzRemoveItem item in this.ResolveItems)
            {
                foreach (Enum _enum in item.dependentFields)
                {
                    dbm.Table = item.tableEnum;
                    dbm.SelFlt = dbm.SelFlt.Empty;
                    foreach (IList valueTable in values)
                    {
                        dbm.Criteria.GroupOperator(TzSQLGroupOperator.OR);
                        dbm.Criteria.Add(_enum, TzSQLOperator.IN, valueTable, true);
                    }
                    dbm.UpdFlt |= _enum;
                    err = dbm.dbUpdate();
                    if (err != TzCommandError.OK)
                        return err;
                }
            }
            return TzCommandError.OK;
        }

        /// <summary>
        /// Deletes this table's rows by building a TzRemoveItem for this table with KeyEnum as its
        /// only dependent field, so the criteria become KeyEnum IN chunk, ORed over all chunks.
        /// </summary>
        protected virtual TzCommandError Delete(TzDBManager dbm)
        {
            TzCommandError err = TzCommandError.OK;
            TzRemoveItem item = new TzRemoveItem(TzTableProvider.Instance.GetTableEnum(m_settings.Name));
            item.dependentFields.Add(m_settings.KeyEnum);
            FillDBManager(dbm, item);
            err = dbm.dbDelete();
            if (err != TzCommandError.OK)
                return err;
            return TzCommandError.OK;
        }
    }

    /// <summary>
    /// One referencing table and the fields in it that point at the removed table's key.
    /// </summary>
    public class TzRemoveItem
    {
        public readonly Enum tableEnum;
        public List<Enum> dependentFields;
        public TzRemoveItem(Enum tableEnum)
        {
            this.tableEnum = tableEnum;
            dependentFields = new List<Enum>();
        }

        public override string ToString()
        {
            // Yields the type name, a dash and the table enum's name.
            return base.ToString() + "-" + this.tableEnum.ToString();
        }
    }
}
