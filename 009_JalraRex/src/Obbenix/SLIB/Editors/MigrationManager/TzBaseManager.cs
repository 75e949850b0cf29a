/*
 * Provides the shared base for per-table import and export managers. A manager is attached to a
 * data manager, and from it draws its datasets, network client, database manager and settings,
 * while Init builds the manager's own error protocol. During a table's import,
 * StartManagerProtocol, ProgressManagerProtocol and StopManagerProtocol send start, progress and
 * stop messages through the network client; a failed send switches these messages off for the
 * whole data manager. AddError decides whether an error item ends processing, records it, and lets
 * the manager of the row's table react before queuing it for the next progress message.
 * CheckDataTable and AnonymizeData prepare incoming tables by checking required columns,
 * converting column types and masking marked values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TelbeNix;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Class that represent base migration manager logic and fields.
    /// </summary>
    internal abstract class TzBaseManager
    {
        protected NLogger m_logger = new NLogger("Importer");
        internal TzDataManager parent;

        /// <summary>
        /// Collects every item that AddError sees with IsError set.
        /// </summary>
        internal List<TzErrorItem> errors = new List<TzErrorItem>();

        internal TzDBManager dbm;

        /// <summary>
        /// Created by Init for each assigned data manager. The one-argument AddError writes into
        /// it.
        /// </summary>
        internal TzErrorProtocol errProtocol;
        /// <summary>
        /// Set by StartManagerProtocol and cleared by StopManagerProtocol. ProgressManagerProtocol
        /// sends nothing while it is false.
        /// </summary>
        internal bool started;
        /// <summary>
        /// Protocol generate period
        /// </summary>
        internal int period = 1000;
        /// <summary>
        /// Refreshed by StartManager, ProgressManager and StopManager.
        /// </summary>
        internal DateTime time = DateTime.Now;
        /// <summary>
        /// Once set, AddError queues later items in the data manager's notAlertedErrors while
        /// alerts are off.
        /// </summary>
        internal bool isExistErrors;
        /// <summary>
        /// Last import/export error
        /// </summary>
        internal TzCommandError lastErr;

        internal TzBaseManager()
        {
        }

        /// <summary>
        /// Table assosiated with manager
        /// </summary>
        internal abstract TzTable TableEnum { get; }

        /// <summary>
        /// Data manager
        /// </summary>
        internal TzDataManager DataManager
        {
            get { return parent; }
            set
            {
                // Each non-null assignment runs Init again, which replaces errProtocol with a
                // fresh one. Assigning null changes only the reference and leaves errProtocol and
                // dbm as they were.
                parent = value;
                if (parent != null)
                {
                    Init();
                }
            }
        }

        /// <summary>
        /// SaR interface
        /// </summary>
        internal SaR SaR
        {
            // This and the following pass-throughs dereference parent, so DataManager must be
            // assigned before they are read.
            get { return parent.SaR; }
        }

        /// <summary>
        /// Dataset with input data
        /// </summary>
        internal DataSet DS_IN
        {
            get { return parent.DS_IN; }
        }

        /// <summary>
        /// Dataset with output data
        /// </summary>
        internal DataSet DS_OUT
        {
            get { return parent.DS_OUT; }
        }

        /// <summary>
        /// Network client
        /// </summary>
        internal TzNetClient TZ_CI
        {
            get { return parent.TZ_CI; }
        }

        /// <summary>
        /// Protocol generate period
        /// </summary>
        internal int Period
        {
            get { return period; }
        }

        // check license on server for non local migration
        protected bool CheckLicense
        {
            get
            {
                // Local migrations always pass; otherwise the OnGetImportCheckLicense hook
                // decides, and it returns false unless overridden.
                if (parent.IsLocal)
                    return true;
                return OnGetImportCheckLicense();
            }
        }

        private bool AlertErrorProtocol
        {
            // Without a data manager, alerts count as enabled.
            get { return parent == null || parent.AlertErrorProtocol; }
        }

        /// <summary>
        /// Initialize manager, it's called each time a data manager is assigned
        /// </summary>
        internal virtual void Init()
        {
            errProtocol = new TzErrorProtocol(TableEnum);
            // dbm is copied only when a network client exists; PreImport uses dbm, so it depends
            // on a client being present when Init runs.
            if (TZ_CI != null)
            {
                dbm = parent.dbm;
            }
        }

        internal virtual bool OnGetImportCheckLicense()
        {
            return false;
        }

        /// <summary>
        /// Get related tables of the manager
        /// </summary>
        /// <returns></returns>
        internal virtual List<TzTable> GetTables()
        {
            return new List<TzTable>();
        }

        internal abstract TzCommandError Import();

        internal abstract TzCommandError Export();

        internal virtual void StartManager()
        {
            this.time = DateTime.Now;
        }

        internal virtual void ProgressManager()
        {
            this.time = DateTime.Now;
        }

        /// <summary>
        /// Calls ProgressManager so that an override of the progress hook also runs at stop.
        /// </summary>
        internal virtual void StopManager(TzCommandError err)
        {
            this.ProgressManager();
        }

        /// <summary>
        /// Alert client about start import manager
        /// </summary>
        /// <param name="tableEnum"></param>
        /// <param name="dt"></param>
        internal void StartManagerProtocol(TzTable tableEnum, DataTable dt)
        {
            // When the protocol is disabled, started stays false, so the later progress messages
            // are skipped as well.
            if (!parent.withErrorProtocol)
                return;

            started = true;
            // A null table is logged and reported as 0 rows.
            m_logger.LogInfo("Import table:{0} start, rows count:{1}", new object[] { tableEnum.ToString(), (dt != null) ? dt.Rows.Count : 0 });

            if (AlertErrorProtocol)
            {
                int rows = (dt != null) ? dt.Rows.Count : 0;
                // The query is created as Noop, then retyped as MigMgrStart. It carries a single
                // "Manager" row with the table and its row count.
                using (TzQuery q = TZ_CI.CreateQuery(TzCommand.Noop))
                {
                    q.QueryType = TzQueryType.Empty;
                    q.Cmd = TzCommand.MigMgrStart;
                    DataTable pt = q.DS.Tables.Add("Manager");
                    pt.Columns.Add("table", typeof(int));
                    pt.Columns.Add("rows", typeof(int));
                    DataRow row = pt.NewRow();
                    row["table"] = tableEnum;
                    row["rows"] = rows;
                    pt.Rows.Add(row);
                    // A failed send clears withErrorProtocol, so every later start, progress and
                    // stop call for this data manager returns at once.
                    if (!TZ_CI.SendQuery(q))
                    {
                        parent.withErrorProtocol = false;
                    }
                }
            }
        }

        /// <summary>
        /// Alert client about import progress
        /// </summary>
        /// <param name="protocol"></param>
        internal void ProgressManagerProtocol(TzErrorProtocol protocol)
        {
            if (!parent.withErrorProtocol)
                return;

            // skip progress for empty tables
            if (!started)
                return;

            if (AlertErrorProtocol)
            {
                // AddError takes the same lock before adding, so items cannot be added while a
                // batch is being counted, sent and cleared.
                lock (protocol)
                {
                    if (parent.validator != null)
                    {
                        // Validator errors are moved into the protocol first, so they are counted
                        // and sent in this batch.
                        parent.validator.MoveValidationErrors(protocol);
                    }

                    // ExistErrors is a sticky flag: the scan runs only until it is set once, and
                    // stops at the first item with IsError.
                    if (!parent.ExistErrors && protocol.Count > 0)
                    {
                        foreach (TzErrorItem item in protocol)
                        {
                            if (item.IsError)
                            {
                                parent.ExistErrors = true;
                                break;
                            }
                        }
                    }

                    using (TzQuery q = TZ_CI.CreateQuery(TzCommand.Noop))
                    {
                        q.QueryType = TzQueryType.Empty;
                        q.Cmd = TzCommand.MigMgrProgress;
                        DataTable pt = q.DS.Tables.Add("Manager");
                        pt.Columns.Add("table", typeof(int));
                        pt.Columns.Add("counter", typeof(int));
                        pt.Columns.Add("errors", typeof(int));
                        DataRow row = pt.NewRow();
                        row["table"] = protocol.TableEnum;
                        row["counter"] = protocol.counter;
                        // Only items with IsError are counted. For example, a batch of three items
                        // with two errors sends errors = 2, while all three travel in the attached
                        // detail table.
                        row["errors"] = ((IEnumerable<TzErrorItem>)protocol).Where(i => i.IsError).Count<TzErrorItem>();
                        pt.Rows.Add(row);
                        q.DS.Tables.Add(protocol.ToDataTable());

                        if (!TZ_CI.SendQuery(q))
                        {
                            parent.withErrorProtocol = false;
                        }
                    }
                    // Runs even when the send failed, so each batch is reported at most once and
                    // the next progress message carries only new items.
                    protocol.Clear();
                }
            }
        }

        /// <summary>
        /// Alert client about stop import manager
        /// </summary>
        /// <param name="tableEnum"></param>
        /// <param name="err"></param>
        internal void StopManagerProtocol(TzTable tableEnum, TzCommandError err)
        {
            if (!parent.withErrorProtocol)
                return;

            // Cleared before the alert check, so progress stops even when alerts are off.
            started = false;
            m_logger.LogInfo("Import table:{0} finished", new object[] { tableEnum.ToString() });

            if (AlertErrorProtocol)
            {
                using (TzQuery q = TZ_CI.CreateQuery(TzCommand.Noop))
                {
                    q.QueryType = TzQueryType.Empty;
                    q.Cmd = TzCommand.MigMgrStop;
                    DataTable pt = q.DS.Tables.Add("Manager");
                    pt.Columns.Add("table", typeof(int));
                    pt.Columns.Add("err", typeof(int));
                    DataRow row = pt.NewRow();
                    row["table"] = tableEnum;
                    row["err"] = (int)err;
                    pt.Rows.Add(row);
                    if (!TZ_CI.SendQuery(q))
                    {
                        parent.withErrorProtocol = false;
                    }
                }
            }
        }

        /// <summary>
        /// Collect errors
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        internal virtual TzCommandError AddError(TzErrorItem item)
        {
            return AddError(errProtocol, item);
        }

        /// <summary>
        /// Collect errors
        /// </summary>
        /// <param name="protocol"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        internal TzCommandError AddError(TzErrorProtocol protocol, TzErrorItem item)
        {
            TzCommandError err = item.Error;

            // Once the client is aborted, every item becomes eAbort. eAbort and eHalt return
            // before logging, collecting or queuing.
            if (TZ_CI.IsAborted)
                err = TzCommandError.eAbort;

            if (err == TzCommandError.eAbort || err == TzCommandError.eHalt)
                return err;

            m_logger.LogError("{0}:{1}", new object[] { item.Error, item.ErrorMessage });

            // Only error items are collected. Under Break handling, an error returns immediately
            // and never reaches the protocol or the row's manager.
            if (item.IsError)
            {
                errors.Add(item);
                isExistErrors = true;
                if (parent.errHandling == TzDataManager.ErrorHandling.Break)
                    return err;
            }

            // eFile returns without queuing. In a local migration any error item also returns
            // here, so only non-error items reach the protocol there.
            switch (err)
            {
                case TzCommandError.eAbort:
                case TzCommandError.eFile:
                    return err;

                default:
                    if (item.IsError && parent.IsLocal)
                    {
                        return err;
                    }
                    break;
            }

            // An item is queued as not alerted only after some error has been recorded and while
            // alerts are off.
            if (isExistErrors && !AlertErrorProtocol)
            {
                parent.notAlertedErrors.Add(item);
            }

            // The manager that owns the row's table handles the item, falling back to this one.
            // Its result replaces the item's error; the base ErrorProcessing returns eNone.
            TzBaseManager m = parent.GetManager((TzTable)(object)item.Row.TableEnum);
            if (m == null)
                err = this.ErrorProcessing(item.Row, item.Error);
            else
                err = m.ErrorProcessing(item.Row, item.Error);

            lock (protocol)
            {
                protocol.Add(item);
            }
            return err;
        }

        internal virtual TzCommandError PreImport()
        {
            // Auto-reset is turned off so that the license flag set here stays in effect for the
            // import.
            dbm.AutoResetCheckLicense = false;
            dbm.CheckLicense = CheckLicense;
            return TzCommandError.eNone;
        }

        internal virtual TzCommandError PostImport()
        {
            return TzCommandError.eNone;
        }

        internal virtual void EndImport()
        {
        }

        internal virtual TzCommandError ErrorProcessing(TzDataRow row, TzCommandError error)
        {
            return TzCommandError.eNone;
        }

        protected TzCommandError CheckDataTable(DataTable dt, TzTable tableEnum)
        {
            // Skipped entirely when the client verifies the data itself.
            if (parent.isClientVerify)
                return TzCommandError.eNone;

            TzTableInfo info = TzTableProvider.Instance[(Enum)tableEnum] as TzTableInfo;

            // With no table info or no rows, the table is returned unchanged with eNone.
            if (info != null && dt != null && dt.Rows.Count > 0)
            {
                TzFilter filter = TzFilter.EmptyFilter;
                // Builds a filter of required fields that have no matching column in the table.
                foreach (Enum e in info.FilterRequired)
                {
                    string s = info.AllEnumString[e];
                    if (!dt.Columns.Contains(s))
                    {
                        filter |= e;
                    }
                }
                if (filter.Count > 0)
                {
                    // Adds an ErrorFields table to the client's output dataset. Its first row
                    // holds the table name, followed by one row per missing column name.
                    DataTable ft = this.parent.TZ_CI.ds_out.Tables.Add("ErrorFields");
                    ft.Columns.Add("data", typeof(string));
                    DataRow frow = ft.NewRow();
                    frow["data"] = dt.TableName;
                    ft.Rows.Add(frow);
                    foreach (Enum e in filter)
                    {
                        frow = ft.NewRow();
                        frow["data"] = info.AllEnumString[e];
                        ft.Rows.Add(frow);
                    }
                    return TzCommandError.eFields;
                }
                else
                {
                    // i advances only when a column is kept. A converted column is removed, and
                    // its replacement is appended at the end, so index i then holds the next
                    // original column. When the loop reaches the replacement, its type already
                    // matches and i moves past it. Converted columns therefore end up last.
                    for (int i = 0; i < dt.Columns.Count; )
                    {
                        DataColumn column = dt.Columns[i];
                        string columnName = column.ColumnName;
                        TzDataColumn dcol = info[columnName] as TzDataColumn;
                        if (dcol != null && column.DataType != dcol.Type)
                        {
                            string newColumnName = columnName + "_New";
                            dt.Columns.Add(newColumnName, dcol.Type);
                            foreach (DataRow drow in dt.Rows)
                            {
                                // Null values stay DBNull in the new column.
                                if (!drow.IsNull(columnName))
                                {
                                    if (dcol.Type == typeof(Guid))
                                        drow[newColumnName] = new Guid(drow[columnName].ToString());
                                    else if (dcol.Type == typeof(decimal))
                                    {
                                        // Both comma and period become the current culture's
                                        // currency decimal separator before parsing; for example
                                        // "12,50" with separator "." becomes "12.50", which parses
                                        // as 12.5.
                                        string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
                                        drow[newColumnName] = decimal.Parse(drow[columnName].ToString().Replace(",", separator).Replace(".", separator));
                                    }
                                    else
                                        drow[newColumnName] = Convert.ChangeType(drow[columnName], dcol.Type);
                                }
                            }
                            // Removing the original first frees its name for the converted column.
                            dt.Columns.Remove(columnName);
                            dt.Columns[newColumnName].ColumnName = columnName;
                        }
                        else
                        {
                            i++;
                        }
                    }
                }
            }
            return TzCommandError.eNone;
        }

        internal virtual DataTable AnonymizeData(DataTable dt)
        {
            // Data passes through untouched unless anonymization is enabled. Otherwise the table
            // is modified in place and the same instance is returned.
            if (dt == null || !parent.isAnonymized)
                return dt;

            // Table info is looked up by the table's name.
            TzTableInfo info = TzTableProvider.Instance[dt.TableName];
            if (info.FilterAnomymized.Count == 0)
                return dt;

            foreach (Enum e in info.FilterAnomymized)
            {
                string s = info[e].Name;
                if (dt.Columns.Contains(s))
                {
                    foreach (DataRow drow in dt.Rows)
                    {
                        // Null and blank values are left as they are; any other value is replaced
                        // by the data manager's anonymized string.
                        if (!drow.IsNull(s) && drow[s].ToString().Trim().Length > 0)
                        {
                            drow[s] = parent.strAnonymized;
                        }
                    }
                }
            }
            return dt;
        }
    }
}
