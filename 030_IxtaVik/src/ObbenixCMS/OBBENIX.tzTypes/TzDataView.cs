/*
 * Keeps the settings of one data view and moves them in and out of a DataSet. The persisted
 * properties sit in a TzDataRow of the DataView layout. Paging and transfer state sits in a
 * one-row info DataTable. Last entries, previous entries, selected items, saved views and reports
 * each have their own side table. Per-field settings live in TzDataViewItem objects, one per
 * member of the enum type, keyed by its integer value. PrepareDataSet writes all of this out, and
 * FillData or Create read it back through RefreshDataView and RefreshFromTables, which report
 * whether anything changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace IxtaVik
{
    /// <summary>
    /// As an Attribute, an instance is what Create gets back from TzAttributProvider.GetAttribute
    /// for a view enum. Enumerating it yields the TzDataViewItem values of the item dictionary.
    /// </summary>
    public class TzDataView : Attribute, IEnumerable
    {
        /// <summary>
        /// Keyed by Convert.ToInt32 of the item enum. Add ignores a second member with the same
        /// integer value, so such members share one item.
        /// </summary>
        private Dictionary<int, TzDataViewItem> m_itemHashTable;
        /// <summary>
        /// Row of the TzTable.DataView layout behind ID, Name, State, TopValue and the other column
        /// properties. It is created in Init before any of those properties is used.
        /// </summary>
        private TzDataRow m_dataRow;
        private string tableName;
        /// <summary>
        /// Saved views, replaced as a whole by SetViewsTable and exported by PrepareDataSet under
        /// the name "DataViews".
        /// </summary>
        private TzDataTable m_viewsTable;
        private TzTable m_table;
        /// <summary>
        /// Enum whose members FillFields turns into items.
        /// </summary>
        private Type m_enumType;
        /// <summary>
        /// Has exactly one row, added in Init, so every Rows[0] property below can index it without
        /// an empty check.
        /// </summary>
        private DataTable m_infoTable;
        /// <summary>
        /// The entryID column is typed object, unlike the Guid column of the previous entries, so
        /// any key type can be held. IsLastEntriesMode is true while this has rows.
        /// </summary>
        private DataTable m_lastEnties;
        private DataTable m_previousEnties;
        /// <summary>
        /// One itemNum per row, appended by AddSelectedItem and replaced as a whole by
        /// RefreshDataView.
        /// </summary>
        private DataTable m_selectedItems;
        private bool m_saveRequired;
        /// <summary>
        /// Written directly into new STATIC rows by CreateRow, so it bypasses the TopValue setter's
        /// clamping.
        /// </summary>
        public const int DefaultTopValue = 100;
        /// <summary>
        /// Floor applied by the TopValue setter to any positive value.
        /// </summary>
        public const int MinimumTopValue = 10;
        /// <summary>
        /// Initial bufferSize of the info row, used as the half-width of the window in
        /// GetSelectIndexes.
        /// </summary>
        public const int DefaultBufferSize = 100;
        public TzDataViewMode m_mode;
        public TzReportType[] m_reportType;
        public DataTable m_reportsTable;
        /// <summary>
        /// Null unless the second constructor set it. While null, FilterView falls back to whether
        /// any items exist.
        /// </summary>
        private bool? m_filteredView;
        private bool m_hold;
        protected TzHelpTopic helpID;

        /// <summary>
        /// Both dates start at construction time. SetCriteriaField overwrites them with the range
        /// it is given.
        /// </summary>
        public DateTime m_beginDate = DateTime.Now;
        public DateTime m_endDate = DateTime.Now;
        /// <summary>
        /// Fields are assigned before Init, because Init reads helpID and m_enumType.
        /// </summary>
        public TzDataView(TzTable table, TzDataViewEnum dvEnum, Type enumType, TzHelpTopic helpID)
        {
            m_table = table;
            m_enumType = enumType;
            this.helpID = helpID;
            Init(dvEnum);
        }

        /// <summary>
        /// Same as the first constructor, but it also fixes the FilterView result to the given
        /// flag.
        /// </summary>
        public TzDataView(TzTable table, TzDataViewEnum dvEnum, Type enumType, bool filteredView, TzHelpTopic helpID)
        {
            this.m_table = table;
            this.m_enumType = enumType;
            this.m_filteredView = filteredView;
            this.helpID = helpID;
            this.Init(dvEnum);
        }
        public bool Hold
        {
            set
            {
                m_hold = value;
            }
            get
            {
                return m_hold;
            }
        }
        public TzTable Table
        {
            get
            {
                return m_table;
            }
        }
        public string TableName
        {
            get
            {
                return tableName;
            }
        }
        public DataTable LastEntriesTable
        {
            get
            {
                return m_lastEnties;
            }
        }
        public DataTable PreviousEntriesTable
        {
            get
            {
                return m_previousEnties;
            }
        }
        public DataTable SelectedItems
        {
            get
            {
                return m_selectedItems;
            }
        }
        /// <summary>
        /// Reads the row count of the last entries table, which RefreshDataView replaces whenever
        /// that table is supplied.
        /// </summary>
        public bool IsLastEntriesMode
        {
            get
            {
                return m_lastEnties.Rows.Count > 0;
            }
        }
        public TzDataTable ViewsTable
        {
            get
            {
                return m_viewsTable;
            }
        }
        public DataTable ReportsTable
        {
            get
            {
                return m_reportsTable;
            }
        }
        private TzDataRow DataRow
        {
            get
            {
                return this.m_dataRow;
            }
        }
        /// <summary>
        /// The TopValue setter stores 0 for any non-positive value, so this is false exactly when
        /// no top limit is stored.
        /// </summary>
        public bool TopSelectionMode
        {
            get
            {
                return this.TopValue > 0;
            }
        }
        public TzReportType[] ReportTypes
        {
            get
            {
                return m_reportType;
            }
        }

        public DataTable Info
        {
            get
            {
                return m_infoTable;
            }
        }
        public bool SaveRequired
        {
            set
            {
                this.m_saveRequired = value;
            }
            get
            {
                return this.m_saveRequired;
            }
        }
        public bool TempFilter
        {
            get
            {
                return State == TzDataViewState.TEMP;
            }
        }
        public DateTime BeginDate
        {
            set
            {
                this.m_beginDate = value;
            }
            get
            {
                return this.m_beginDate;
            }
        }
        public DateTime EndDate
        {
            set
            {
                this.m_endDate = value;
            }
            get
            {
                return this.m_endDate;
            }
        }
        /// <summary>
        /// Null whenever UseImmediate is off. Otherwise the result comes from the virtual
        /// OnGetImmediateField, whose base version also returns null.
        /// </summary>
        public Enum ImmediateCriteriaField
        {
            get
            {
                if (!UseImmediate)
                    return null;
                return OnGetImmediateField();
            }
        }
        /// <summary>
        /// Without an explicit flag, any view that has at least one item counts as filtered.
        /// </summary>
        public bool FilterView
        {
            get
            {
                if (m_filteredView != null)
                    return m_filteredView.Value;
                return Count > 0;
            }
        }
        public TzHelpTopic HelpID
        {
            get
            {
                return helpID;
            }
        }
        /// <summary>
        /// This and the following properties up to State read and write columns of m_dataRow,
        /// picked by their TzDataViewFilter member. IsNotVirtualrequest uses TzDataViewFrnFilter
        /// instead.
        /// </summary>
        public Guid ID
        {
            get
            {
                return this.m_dataRow[(Enum)TzDataViewFilter.dataViewID].GuidValue;
            }
            set
            {
                this.m_dataRow[(Enum)TzDataViewFilter.dataViewID].Value = value;
            }
        }
        public int UserFID
        {
            get
            {
                return this.m_dataRow[(Enum)TzDataViewFilter.userFID].IntValue;
            }
            set
            {
                this.m_dataRow[(Enum)TzDataViewFilter.userFID].Value = value;
            }
        }
        public int ClientFID
        {
            get
            {
                return this.m_dataRow[(Enum)TzDataViewFilter.clientFID].IntValue;
            }
            set
            {
                this.m_dataRow[(Enum)TzDataViewFilter.clientFID].Value = value;
            }
        }
        /// <summary>
        /// The setter clamps its input before storing it. For example, 5 becomes 10, 50 stays 50,
        /// and 0 or -3 become 0. Because RefreshDataView assigns through this setter, incoming
        /// values are clamped the same way.
        /// </summary>
        public int TopValue
        {
            get
            {
                return this.m_dataRow[(Enum)TzDataViewFilter.topValue].IntValue;
            }
            set
            {
                int topValue = value;
                if (topValue > 0)
                {
                    if (topValue < MinimumTopValue)
                        topValue = MinimumTopValue;
                }
                else
                    topValue = 0;

                this.m_dataRow[(Enum)TzDataViewFilter.topValue].Value = topValue;
            }
        }
        public bool UseImmediate
        {
            get
            {
                return this.m_dataRow[(Enum)TzDataViewFilter.useImmediate].BooleanValue;
            }
            set
            {
                this.m_dataRow[(Enum)TzDataViewFilter.useImmediate].Value = value;
            }
        }
        public bool IsNotVirtualrequest
        {
            get
            {
                return this.m_dataRow[(Enum)TzDataViewFrnFilter.isVirtualNotRequest].BooleanValue;
            }
            set
            {
                this.m_dataRow[(Enum)TzDataViewFrnFilter.isVirtualNotRequest].Value = value;
            }
        }
        public string Name
        {
            get
            {
                return this.m_dataRow[(Enum)TzDataViewFilter.name].StringTrimValue;
            }
            set
            {
                this.m_dataRow[(Enum)TzDataViewFilter.name].Value = value;
            }
        }
        public string Comment
        {
            get
            {
                return this.m_dataRow[(Enum)TzDataViewFilter.comment].StringTrimValue;
            }
            set
            {
                this.m_dataRow[(Enum)TzDataViewFilter.comment].Value = value;
            }
        }
        public bool Default
        {
            get
            {
                return this.m_dataRow[(Enum)TzDataViewFilter.isDefault].BooleanValue;
            }
            set
            {
                this.m_dataRow[(Enum)TzDataViewFilter.isDefault].Value = value;
            }
        }
        /// <summary>
        /// The enum is stored as Int32 and is unboxed straight back to TzDataViewEnum on read.
        /// </summary>
        public TzDataViewEnum DataViewEnum
        {
            get
            {
                return (TzDataViewEnum)m_dataRow[(Enum)TzDataViewFilter.dataViewEnumFID].Value;
            }
            set
            {
                m_dataRow[(Enum)TzDataViewFilter.dataViewEnumFID].Value = Convert.ToInt32(value);
            }
        }
        /// <summary>
        /// Does nothing when the value is unchanged. A change into or out of STATIC is wrapped in
        /// the two virtual hooks, which get true when the new state is STATIC. In the base class,
        /// entering STATIC clears every criteria field before the new state is written. Changes
        /// between other states are stored without hooks.
        /// </summary>
        public TzDataViewState State
        {
            get
            {
                return (TzDataViewState)this.m_dataRow[(Enum)TzDataViewFilter.state].IntValue;
            }
            set
            {
                if (this.m_dataRow[(Enum)TzDataViewFilter.state].IntValue != (int)value)
                {
                    if (this.State == TzDataViewState.STATIC || value == TzDataViewState.STATIC)
                    {
                        this.OnBeforeStaticValueChanged(value == TzDataViewState.STATIC);
                        this.m_dataRow[(Enum)TzDataViewFilter.state].Value = value;
                        this.OnStaticValueChanged(value == TzDataViewState.STATIC);
                    }
                    else
                        this.m_dataRow[(Enum)TzDataViewFilter.state].Value = value;
                }
            }
        }

        /// <summary>
        /// This property and those below up to ReportBodyFID read and write the single info row.
        /// Init leaves defaultID as DBNull, so reading it before a value is set or copied in fails
        /// on the Guid cast.
        /// </summary>
        public Guid DefaultID
        {
            get
            {
                return (Guid)this.m_infoTable.Rows[0]["defaultID"];
            }
            set
            {
                this.m_infoTable.Rows[0]["defaultID"] = value;
            }
        }
        public int StartIndex
        {
            get
            {
                return (int)this.m_infoTable.Rows[0]["startIndex"];
            }
            set
            {
                this.m_infoTable.Rows[0]["startIndex"] = value;
            }
        }
        public int BufferSize
        {
            get
            {
                return (int)this.m_infoTable.Rows[0]["bufferSize"];
            }
            set
            {
                this.m_infoTable.Rows[0]["bufferSize"] = value;
            }
        }
        /// <summary>
        /// Starts at -1. RefreshDataView overwrites it only when the incoming
        /// ignoreIncomingRowItemCount is false.
        /// </summary>
        public int RowsCount
        {
            get
            {
                return (int)this.m_infoTable.Rows[0]["rowsCount"];
            }
            set
            {
                this.m_infoTable.Rows[0]["rowsCount"] = value;
            }
        }
        public bool IgnoreIncomingRowItemCount
        {
            get
            {
                return (bool)this.m_infoTable.Rows[0]["ignoreIncomingRowItemCount"];
            }
            set
            {
                this.m_infoTable.Rows[0]["ignoreIncomingRowItemCount"] = value;
            }
        }
        public object EntryId
        {
            get
            {
                return this.m_infoTable.Rows[0]["entryID"] == null ? DBNull.Value : this.m_infoTable.Rows[0]["entryID"];
            }
            set
            {
                this.m_infoTable.Rows[0]["entryID"] = value;
            }
        }
        /// <summary>
        /// Stored as int in the info row and cast back to the enum on read.
        /// </summary>
        public TzDataViewMode Mode
        {
            get
            {
                return (TzDataViewMode)(int)this.m_infoTable.Rows[0]["mode"];
            }
            set
            {
                this.m_infoTable.Rows[0]["mode"] = (int)value;
            }
        }
        public TzDVActionEnum Action
        {
            get
            {
                return (TzDVActionEnum)(int)this.m_infoTable.Rows[0]["action"];
            }
            set
            {
                this.m_infoTable.Rows[0]["action"] = (int)value;
            }
        }
        public bool WithSchema
        {
            get
            {
                return (bool)this.m_infoTable.Rows[0]["withSchema"];
            }
            set
            {
                this.m_infoTable.Rows[0]["withSchema"] = value;
            }
        }
        public bool VirtualModeOn
        {
            get
            {
                return (bool)this.m_infoTable.Rows[0]["virtualModeOn"];
            }
            set
            {
                this.m_infoTable.Rows[0]["virtualModeOn"] = value;
            }
        }
        /// <summary>
        /// Starts at -1. GetReportDataRow treats -1 as no report and returns null.
        /// </summary>
        public int ReportBodyFID
        {
            get
            {
                return (int)this.m_infoTable.Rows[0]["reportBodyFID"];
            }
            set
            {
                this.m_infoTable.Rows[0]["reportBodyFID"] = value;
            }
        }

        public Type EnumType
        {
            get
            {
                return this.m_enumType;
            }
        }
        /// <summary>
        /// Order matters here. m_dataRow must exist before the DataViewEnum setter writes into it,
        /// the report types are looked up from that enum value, and the items are filled last.
        /// </summary>
        private void Init(TzDataViewEnum dvEnum)
        {
            // A help topic of 0 falls back to the shared default from TzTypesSettings.
            if (helpID == 0)
                helpID = TzTypesSettings.HelpTopic;
            //NOTE; IMPORTANT consider this columns also in TzDataView.RefreshDataView
            this.m_infoTable = new DataTable("DataViewInfo");
            this.m_infoTable.Columns.Add("defaultID", typeof(Guid));
            this.m_infoTable.Columns.Add("action", typeof(int));
            //Brojenje redova i promena indeksa poceta i kraja buffer-a
            this.m_infoTable.Columns.Add("startIndex", typeof(int));
            this.m_infoTable.Columns.Add("bufferSize", typeof(int));
            this.m_infoTable.Columns.Add("rowsCount", typeof(int));
            this.m_infoTable.Columns.Add("ignoreIncomingRowItemCount", typeof(bool));
            //used to mark statistic mode 
            this.m_infoTable.Columns.Add("mode", typeof(int));
            //used to mark report body pattern
            this.m_infoTable.Columns.Add("reportBodyFID", typeof(int));
            this.m_infoTable.Columns.Add("entryID", typeof(object));
            this.m_infoTable.Columns.Add("withSchema", typeof(bool));
            this.m_infoTable.Columns.Add("virtualModeOn", typeof(bool));

            //better to have one row then to check for empty everywhere 
            this.m_infoTable.Rows.Add(this.m_infoTable.NewRow());
            // Initial values are startIndex 0, bufferSize 100, rowsCount -1, reportBodyFID -1,
            // entryID DBNull, action GET_DATA_WITH_SCHEMA, mode NONE, and virtualModeOn true. The
            // defaultID column stays DBNull.
            this.m_infoTable.Rows[0]["startIndex"] = 0;
            this.m_infoTable.Rows[0]["bufferSize"] = TzDataView.DefaultBufferSize;
            this.m_infoTable.Rows[0]["rowsCount"] = -1;
            this.m_infoTable.Rows[0]["ignoreIncomingRowItemCount"] = false;
            this.m_infoTable.Rows[0]["action"] = (int)TzDVActionEnum.GET_DATA_WITH_SCHEMA;
            this.m_infoTable.Rows[0]["mode"] = (int)TzDataViewMode.NONE;
            this.m_infoTable.Rows[0]["reportBodyFID"] = -1;
            this.m_infoTable.Rows[0]["entryID"] = DBNull.Value;
            this.m_infoTable.Rows[0]["withSchema"] = false;
            this.m_infoTable.Rows[0]["virtualModeOn"] = true;

            //ova dva tabela nisu deo dataviewa vec se salju kao deo data seta dok za 
            //saljanje dataviewa se koristi samo GUID
            m_lastEnties = new DataTable("LastEntries");
            m_lastEnties.Columns.Add("entryID", typeof(object));

            m_previousEnties = new DataTable("PreviousEntries");
            m_previousEnties.Columns.Add("entryID", typeof(Guid));

            m_selectedItems = new DataTable("SelectedItems");
            m_selectedItems.Columns.Add("itemNum", typeof(int));


            this.m_itemHashTable = new Dictionary<int, TzDataViewItem>();

            this.m_dataRow = new TzDataRow(TzTable.DataView);
            // The name is taken from m_table, which the constructor assigned before calling Init.
            this.tableName = TzAttributProvider.GetName(this.Table);
            this.m_viewsTable = new TzDataTable(TzTable.DataView);
            this.DataViewEnum = dvEnum;
            // Must follow the DataViewEnum assignment, because it reads that property back from
            // the row.
            this.m_reportType = TzReportUtils.GetDataViewReportTypes(DataViewEnum).ToArray();

            this.m_reportsTable = new TzDataTable(TzTable.Report).Export();


            this.FillFields();
        }

        /// <summary>
        /// Builds one item per enum member, then brings the lists into a consistent state. The
        /// visible select fields are renumbered from 0, and CheckOrdering leaves at most one order
        /// field marked as ordered.
        /// </summary>
        private void FillFields()
        {
            foreach (Enum viewItem in TzAttributProvider.GetEnums(this.m_enumType))
            {
                this.Add(viewItem);
            }

            //ordering lists
            this.GetOrderedSelectList();
            this.CheckOrdering();
        }
        /// <summary>
        /// Clears IsOrdered on every item that has an order field, then marks one item again. Among
        /// the items that were ordered, it picks the one with the lowest SelectField.Order. If none
        /// was ordered, it picks the item with the lowest non-negative SelectField.Order. For
        /// example, if A (order 2) and B (order 0) were both ordered, only B stays ordered. If none
        /// was ordered and the orders are A 3, B -1 and C 1, then C becomes ordered. Any item with
        /// an OrderField is expected to have a SelectField too.
        /// </summary>
        public void CheckOrdering()
        {
            int countOrders = 0;
            TzDataViewItem minItem = null;
            TzDataViewItem orderedItem = null;
            foreach (TzDataViewItem item in this)
            {
                if (item.OrderField != null)
                {
                    if (item.OrderField.IsOrdered)
                    {
                        if (orderedItem == null || orderedItem.SelectField.Order > item.SelectField.Order)
                            orderedItem = item;
                        countOrders++;
                    }
                    item.OrderField.IsOrdered = false;
                    if (minItem == null || minItem.SelectField.Order > item.SelectField.Order)
                    {
                        if (item.SelectField.Order >= 0)
                        {
                            minItem = item;
                        }
                    }
                }
            }
            if (orderedItem != null)
            {
                orderedItem.OrderField.IsOrdered = true;
                return;
            }
            if (minItem != null)
            {
                minItem.OrderField.IsOrdered = true;
            }
        }
        /// <summary>
        /// An override that does not call the base method loses the criteria reset on entering
        /// STATIC.
        /// </summary>
        protected virtual void OnBeforeStaticValueChanged(bool isStatic)
        {
            if (isStatic)
            {
                this.ResetCriteria();
            }
        }

        /// <summary>
        /// Runs after the new state has been written. The base version does nothing.
        /// </summary>
        protected virtual void OnStaticValueChanged(bool isStatic)
        {
        }

        protected virtual Enum OnGetImmediateField()
        {
            return null;
        }

        /// <summary>
        /// Adds an empty row, then fills in the newest row, which is the last one.
        /// </summary>
        public void AddSelectedItem(int itemNum)
        {
            m_selectedItems.Rows.Add(m_selectedItems.NewRow());
            m_selectedItems.Rows[m_selectedItems.Rows.Count - 1]["itemNum"] = itemNum;
        }
        /// <summary>
        /// Returns the entryID values in row order, boxed as stored.
        /// </summary>
        public ArrayList GetLastEntriesList()
        {
            ArrayList retVal = new ArrayList();
            foreach (DataRow row in m_lastEnties.Rows)
            {
                retVal.Add(row["entryID"]);
            }
            return retVal;
        }
        /// <summary>
        /// Each value is cast to Guid, so a DBNull entry makes the cast fail.
        /// </summary>
        public ArrayList GetPreviousEntriesList()
        {
            ArrayList retVal = new ArrayList();
            foreach (DataRow row in m_previousEnties.Rows)
            {
                retVal.Add((Guid)row["entryID"]);
            }
            return retVal;
        }
        /// <summary>
        /// Row 0 of the DataView table supplies tableFID, which is cast to TzDataViewEnum to find
        /// the matching attribute. The instance GetAttribute returns is filled in place and
        /// returned. If that instance is not a TzDataView, the cast gives null and the FillData
        /// call fails.
        /// </summary>
        public static TzDataView Create(DataSet ds_in)
        {
            object attribute = TzAttributProvider.GetAttribute((Enum)(TzDataViewEnum)(int)ds_in.Tables["DataView"].Rows[0]["tableFID"], typeof(TzDataView));
            TzDataView TzDataView = attribute as TzDataView;

            TzDataView.FillData(ds_in);
            return TzDataView;
        }
        /// <summary>
        /// Gathers the row of each item's select field into a table of the SelectField layout,
        /// skipping items without one. The criteria and order versions below do the same for their
        /// own field kinds.
        /// </summary>
        public DataTable GetSelectFieldTable()
        {
            TzDataTable td = new TzDataTable(TzTable.SelectField);
            foreach (TzDataViewItem item in this)
            {
                if (item.SelectField != null)
                    td.Rows.Add(item.SelectField.DataRow);
            }
            return td.Export();
        }
        public DataTable GetCriteriaFieldTable()
        {
            TzDataTable td = new TzDataTable(TzTable.CriteriaField);
            foreach (TzDataViewItem item in this)
            {
                if (item.CriteriaField != null)
                    td.Rows.Add(item.CriteriaField.DataRow);
            }
            return td.Export();
        }
        public DataTable GetOrderFieldTable()
        {
            TzDataTable td = new TzDataTable(TzTable.OrderField);
            foreach (TzDataViewItem item in this)
            {
                if (item.OrderField != null)
                    td.Rows.Add(item.OrderField.DataRow);
            }
            return td.Export();
        }

        /// <summary>
        /// Convenience overload that keeps the STATIC protection on order and criteria.
        /// </summary>
        public void RefreshFromTables(DataTable dtSelect, DataTable dtOrder, DataTable dtCriteria)
        {
            RefreshFromTables(dtSelect, dtOrder, dtCriteria, false);
        }
        /// <summary>
        /// Select settings are always applied. Order and criteria are left alone in the STATIC
        /// state unless refreshAll is set. A null table is skipped. The change flags returned by
        /// the Refresh methods are dropped here.
        /// </summary>
        public void RefreshFromTables(DataTable dtSelect, DataTable dtOrder, DataTable dtCriteria, bool refreshAll)
        {
            if (dtSelect != null)
                RefreshSelectFiled(dtSelect);
            if (State != TzDataViewState.STATIC || refreshAll)
            {
                if (dtOrder != null)
                    RefreshOrderFiled(dtOrder);
                if (dtCriteria != null)
                    RefreshCriteriaField(dtCriteria);
            }
        }
        /// <summary>
        /// Applies the incoming visibility, order and width per itemFID. Unknown ids are logged and
        /// skipped, as are items without a select field. Returns true if any of those three values
        /// differed before they were overwritten.
        /// </summary>
        public bool RefreshSelectFiled(DataTable dtSelect)
        {
            bool retVal = false;

            foreach (DataRow rItem in dtSelect.Rows)
            {
                int itemfid = (int)rItem["itemFID"];

                TzDataViewItem item;
                if (!m_itemHashTable.TryGetValue(itemfid, out item))
                {
                    TzTypesSettings.LogMessage("RefreshSelectFiled", string.Format("DataView item ignored: {0} dataview: {1}", itemfid, this.DataViewEnum));
                    continue;
                }
                if (item.SelectField == null)
                    continue;
                if (item.SelectField.Visible != (bool)rItem["isVisible"] ||
                    item.SelectField.Order != (int)rItem["fieldOrder"] ||
                    item.SelectField.ColumnWidth != (int)rItem["columnWidth"])
                {
                    retVal = true;
                }

                item.SelectField.Visible = (bool)rItem["isVisible"];
                item.SelectField.Order = (int)rItem["fieldOrder"];
                item.SelectField.ColumnWidth = (int)rItem["columnWidth"];
                if (rItem.Table.Columns.Contains("visibleOnInit"))
                    item.SelectField.VisibleOnInit = (bool)rItem["visibleOnInit"];
                // When the incoming table has no visibleOnInit column and the field's
                // VisibleOnInit is true, the field is forced visible and the flag is cleared. A
                // later refresh therefore does not force it again. This only counts as a change if
                // the field was hidden.
                if (item.SelectField.VisibleOnInit && !rItem.Table.Columns.Contains("visibleOnInit") && item.SelectField.VisibleOnInit)
                {
                    //logika koja forsira prikaz kolona koje su VisibleOnInit=TRUE
                    if (!item.SelectField.Visible)
                        retVal = true;
                    item.SelectField.Visible = true;
                    item.SelectField.VisibleOnInit = false;
                }
            }
            return retVal;
        }
        /// <summary>
        /// Each text value is read with an empty default and trimmed. It is then compared with the
        /// stored trimmed value, together with the three flags, to build the change result.
        /// </summary>
        public bool RefreshCriteriaField(DataTable dtCriteria)
        {
            bool retVal = false;
            foreach (DataRow rItem in dtCriteria.Rows)
            {
                int itemfid = (int)rItem["itemFID"];

                TzDataViewItem item;
                if (!m_itemHashTable.TryGetValue(itemfid, out item))
                {
                    TzTypesSettings.LogMessage("RefreshCriteriaField", string.Format("DataView item ignored: {0} dataview: {1}", itemfid, this.DataViewEnum));
                    continue;
                }

                if (item.CriteriaField == null)
                    continue;
                string multipleValues = DataRowHelper.GetSafeValue<string>(rItem, "multipleValues", string.Empty).Trim();
                string singleValue = DataRowHelper.GetSafeValue<string>(rItem, "singleValue", string.Empty).ToString().Trim();
                string firstValue = DataRowHelper.GetSafeValue<string>(rItem, "firstValue", string.Empty).ToString().Trim();
                string lastValue = DataRowHelper.GetSafeValue<string>(rItem, "lastValue", string.Empty).ToString().Trim();
                if (item.CriteriaField.DataRow[(Enum)TzCriteriaFieldFilter.firstValue].StringTrimValue != firstValue ||
                    item.CriteriaField.DataRow[(Enum)TzCriteriaFieldFilter.lastValue].StringTrimValue != lastValue ||
                    item.CriteriaField.DataRow[(Enum)TzCriteriaFieldFilter.singleValue].StringTrimValue != singleValue ||
                    item.CriteriaField.DataRow[(Enum)TzCriteriaFieldFrnFilter.multipleValues].StringTrimValue != multipleValues ||
                    item.CriteriaField.DataRow[(Enum)TzCriteriaFieldFilter.isEqual].BooleanValue != (bool)rItem["isEqual"] ||
                    item.CriteriaField.DataRow[(Enum)TzCriteriaFieldFilter.isInverted].BooleanValue != (bool)rItem["isInverted"] ||
                    item.CriteriaField.DataRow[(Enum)TzCriteriaFieldFilter.isEmpty].BooleanValue != (bool)rItem["isEmpty"])
                {
                    retVal = true;
                }
                // Precedence rule: a non-empty multipleValues is written alone. Otherwise an empty
                // singleValue means a range, so first and last are written. Otherwise the single
                // value is written. For example, multiple "", single "5" sets only SingleValue to
                // "5". The values not chosen keep their previous contents.
                if (multipleValues != string.Empty)
                    item.CriteriaField.DataRow[(Enum)TzCriteriaFieldFrnFilter.multipleValues].Value = multipleValues;
                else if (singleValue == string.Empty)
                {
                    item.CriteriaField.FirstValue = firstValue;
                    item.CriteriaField.LastValue = lastValue;
                }
                else
                {
                    item.CriteriaField.SingleValue = singleValue;
                }

                // DataTable looks up column names case-insensitively when there is no exact match,
                // so "IsEqual" here finds the same column as "isEqual" above.
                item.CriteriaField.IsEqual = (bool)rItem["IsEqual"];
                item.CriteriaField.IsInverted = (bool)rItem["IsInverted"];
                item.CriteriaField.IsEmpty = (bool)rItem["IsEmpty"];
                // GroupID is optional in the incoming table. When it is absent, the item keeps its
                // current group.
                if (dtCriteria.Columns.Contains("GroupID"))
                    item.CriteriaField.GroupID = (int)rItem["GroupID"];
            }
            return retVal;
        }
        /// <summary>
        /// Incoming rows marked as ordered go through SetOrdering, which clears other flags.
        /// Unordered rows just get their two flags. CheckOrdering runs once at the end, so at most
        /// one item is left ordered even if several rows claimed it. Returns true if isASC or
        /// isOrdered differed for any known item.
        /// </summary>
        public bool RefreshOrderFiled(DataTable dtOrder)
        {
            bool retVal = false;
            foreach (DataRow rItem in dtOrder.Rows)
            {
                int itemfid = (int)rItem["itemFID"];

                TzDataViewItem item;
                if (!m_itemHashTable.TryGetValue(itemfid, out item))
                {
                    TzTypesSettings.LogMessage("RefreshOrderFiled", string.Format("DataView item ignored: {0} dataview: {1}", itemfid, this.DataViewEnum));
                    continue;
                }


                if (item.OrderField == null)
                    continue;

                if (item.OrderField.IsASC != (bool)rItem["isASC"] ||
                    item.OrderField.IsOrdered != (bool)rItem["isOrdered"])
                {
                    retVal = true;
                }

                if ((bool)rItem["isOrdered"])
                {
                    SetOrdering(item.ItemEnum, (bool)rItem["isASC"]);
                }
                else
                {
                    item.OrderField.IsOrdered = (bool)rItem["isOrdered"];
                    item.OrderField.IsASC = (bool)rItem["isASC"];
                }
            }
            CheckOrdering();
            return retVal;
        }
        /// <summary>
        /// Takes row 0 of the imported DataView table as the incoming state. Only defaultID, mode
        /// and the DataView row columns feed the change result. Paging values such as startIndex
        /// and bufferSize are copied without counting as a change.
        /// </summary>
        public bool RefreshDataView(DataTable table, DataTable infoTable, DataTable lastEntiesTable, DataTable selectedItems)
        {
            bool retVal = false;

            TzDataTable newTable = new TzDataTable(TzTable.DataView);

            newTable.Import(table);
            if (infoTable != null)
            {
                // Both sides must be non-null before comparing, because casting DBNull to Guid or
                // int would fail.
                if (!m_infoTable.Rows[0].IsNull("defaultID") && !infoTable.Rows[0].IsNull("defaultID"))
                {
                    retVal = retVal || (Guid)m_infoTable.Rows[0]["defaultID"] != (Guid)infoTable.Rows[0]["defaultID"];
                }
                if (!m_infoTable.Rows[0].IsNull("mode") && !infoTable.Rows[0].IsNull("mode"))
                {
                    retVal = retVal || ((int)m_infoTable.Rows[0]["mode"] != (int)infoTable.Rows[0]["mode"]);
                }

                m_infoTable.Rows[0]["defaultID"] = infoTable.Rows[0]["defaultID"];
                m_infoTable.Rows[0]["action"] = infoTable.Rows[0]["action"];
                m_infoTable.Rows[0]["startIndex"] = infoTable.Rows[0]["startIndex"];
                m_infoTable.Rows[0]["bufferSize"] = infoTable.Rows[0]["bufferSize"];
                // When the incoming flag is set, the local rowsCount is kept. The flag itself is
                // not copied into the local info row.
                if (!(bool)infoTable.Rows[0]["ignoreIncomingRowItemCount"])
                    m_infoTable.Rows[0]["rowsCount"] = infoTable.Rows[0]["rowsCount"];
                m_infoTable.Rows[0]["mode"] = infoTable.Rows[0]["mode"];
                m_infoTable.Rows[0]["reportBodyFID"] = infoTable.Rows[0]["reportBodyFID"];
                m_infoTable.Rows[0]["entryID"] = infoTable.Rows[0]["entryID"];
                m_infoTable.Rows[0]["withSchema"] = infoTable.Rows[0]["withSchema"];
                m_infoTable.Rows[0]["virtualModeOn"] = infoTable.Rows[0]["virtualModeOn"];
            }
            if (lastEntiesTable != null)
            {
                // Replaces the local rows rather than merging. A null table leaves the current
                // contents untouched.
                m_lastEnties.Clear();
                foreach (DataRow rItem in lastEntiesTable.Rows)
                {
                    m_lastEnties.ImportRow(rItem);
                }
            }
            if (selectedItems != null)
            {
                m_selectedItems.Clear();
                foreach (DataRow rItem in selectedItems.Rows)
                {
                    m_selectedItems.ImportRow(rItem);
                }
            }

            // Each differing column is assigned through its property, so TopValue clamping and the
            // State STATIC hooks apply. For example, an incoming STATIC state while the view is
            // TEMP resets all criteria here.
            if (this.m_dataRow[(Enum)TzDataViewFilter.dataViewID].GuidValue != newTable.Rows[0][(Enum)TzDataViewFilter.dataViewID].GuidValue)
            {
                retVal = true;
                this.ID = (Guid)newTable.Rows[0][(Enum)TzDataViewFilter.dataViewID].GuidValue;
            }
            if (this.m_dataRow[(Enum)TzDataViewFilter.name].StringTrimValue != newTable.Rows[0][(Enum)TzDataViewFilter.name].StringTrimValue)
            {
                retVal = true;
                this.Name = (string)newTable.Rows[0][(Enum)TzDataViewFilter.name].StringTrimValue;
            }
            if (this.m_dataRow[(Enum)TzDataViewFilter.comment].StringTrimValue != newTable.Rows[0][(Enum)TzDataViewFilter.comment].StringTrimValue)
            {
                retVal = true;
                this.Comment = (string)newTable.Rows[0][(Enum)TzDataViewFilter.comment].StringTrimValue;
            }
            if (this.m_dataRow[(Enum)TzDataViewFilter.topValue].IntValue != newTable.Rows[0][(Enum)TzDataViewFilter.topValue].IntValue)
            {
                retVal = true;
                this.TopValue = (int)newTable.Rows[0][(Enum)TzDataViewFilter.topValue].IntValue;
            }
            if (this.m_dataRow[(Enum)TzDataViewFilter.state].IntValue != newTable.Rows[0][(Enum)TzDataViewFilter.state].IntValue)
            {
                retVal = true;
                this.State = (TzDataViewState)newTable.Rows[0][(Enum)TzDataViewFilter.state].IntValue;
            }
            if (this.m_dataRow[(Enum)TzDataViewFilter.useImmediate].BooleanValue != newTable.Rows[0][(Enum)TzDataViewFilter.useImmediate].BooleanValue)
            {
                retVal = true;
                this.UseImmediate = (bool)newTable.Rows[0][(Enum)TzDataViewFilter.useImmediate].BooleanValue;
            }
            if (this.m_dataRow[(Enum)TzDataViewFrnFilter.isVirtualNotRequest].BooleanValue != newTable.Rows[0][(Enum)TzDataViewFrnFilter.isVirtualNotRequest].BooleanValue)
            {
                retVal = true;
                this.IsNotVirtualrequest = (bool)newTable.Rows[0][(Enum)TzDataViewFrnFilter.isVirtualNotRequest].BooleanValue;
            }
            return retVal;

        }
        /// <summary>
        /// Stores a copy, so the DataSet never holds the live info table. An existing table with
        /// the same name is removed first.
        /// </summary>
        public void MergeInfo(DataSet ds_out)
        {
            if (ds_out.Tables.Contains(m_infoTable.TableName))
                ds_out.Tables.Remove(m_infoTable.TableName);
            ds_out.Tables.Add(m_infoTable.Copy());
        }
        /// <summary>
        /// One-row table built from the view's own data row.
        /// </summary>
        public DataTable GetViewTable()
        {

            TzDataTable tpDT = new TzDataTable(TzTable.DataView);
            tpDT.Rows.Add(m_dataRow);
            return tpDT.Export();
        }
        /// <summary>
        /// Writes every part of the view under fixed table names. The saved views and reports are
        /// renamed to "DataViews" and "DataViewReports", the names FillData reads back. The last
        /// entries and selected items are added as copies.
        /// </summary>
        public void PrepareDataSet(DataSet ds_out)
        {
            this.MergeInfo(ds_out);
            this.AddDSTable(ds_out, this.GetSelectFieldTable());
            this.AddDSTable(ds_out, this.GetCriteriaFieldTable());
            this.AddDSTable(ds_out, this.GetOrderFieldTable());

            this.AddDSTable(ds_out, this.GetViewTable());

            this.AddDSTable(ds_out, this.LastEntriesTable.Copy());
            this.AddDSTable(ds_out, this.SelectedItems.Copy());

            DataTable dt = this.m_viewsTable.Export();
            dt.TableName = "DataViews";
            this.AddDSTable(ds_out, dt);

            DataTable drt = this.m_reportsTable.Copy();
            drt.TableName = "DataViewReports";
            this.AddDSTable(ds_out, drt);
        }

        /// <summary>
        /// DataSet.Tables.Add rejects a duplicate table name, so any existing table with this name
        /// is removed first.
        /// </summary>
        private void AddDSTable(DataSet ds, DataTable dtTable)
        {
            if (ds.Tables.Contains(dtTable.TableName))
                ds.Tables.Remove(dtTable.TableName);
            ds.Tables.Add(dtTable);
        }

        public void FillData(DataSet ds_in)
        {
            this.FillData(ds_in, false);
        }
        /// <summary>
        /// RefreshDataView runs first so that the incoming State is already in place when
        /// RefreshFromTables checks for STATIC. Missing tables are passed on as null and skipped,
        /// but DataViewReports must be present, because SetReportsTable enumerates its rows.
        /// </summary>
        public void FillData(DataSet ds_in, bool refreshAll)
        {
            RefreshDataView(ds_in.Tables["DataView"], ds_in.Tables["DataViewInfo"], ds_in.Tables["LastEntries"], ds_in.Tables["SelectedItems"]);
            RefreshFromTables(ds_in.Tables["SelectField"], ds_in.Tables["OrderField"], ds_in.Tables["CriteriaField"], refreshAll);

            if (ds_in.Tables.Contains("DataViews"))
            {
                DataTable table = ds_in.Tables["DataViews"].Copy();
                // Renamed back to "DataView" before it is imported into the views table.
                table.TableName = "DataView";
                this.SetViewsTable(table);
            }
            this.SetReportsTable(ds_in.Tables["DataViewReports"]);
        }
        /// <summary>
        /// Sorts the visible select fields with ArrayList.Sort, which uses the fields' own
        /// comparison. It then numbers them 0, 1, 2 and so on in sorted order. Hidden fields keep
        /// their old Order. Three visible fields always end up with orders 0 to 2, whatever their
        /// previous values were.
        /// </summary>
        public ArrayList GetOrderedSelectList()
        {
            ArrayList orderedList = new ArrayList();
            foreach (TzDataViewItem item in this)
            {
                if (item.SelectField != null && item.SelectField.Visible)
                {
                    orderedList.Add(item.SelectField);
                }
            }
            orderedList.Sort();
            int n = 0;
            foreach (TzSelectFieldAttribute fieldAttribute in orderedList)
            {
                fieldAttribute.Order = n++;
            }
            return orderedList;
        }

        /// <summary>
        /// Clears IsOrdered on each order field until it meets the target already ordered, where
        /// the loop stops early. It then marks the target with the given direction. allOther stays
        /// true when nothing was ordered before or the target has no order field, and in that case
        /// CheckOrdering settles which item ends up ordered.
        /// </summary>
        public void SetOrdering(Enum enumItem, bool isASC)
        {
            bool allOther = true;
            foreach (TzDataViewItem item in this)
            {
                if (item.OrderField != null)
                {
                    if (item.ItemEnum.Equals(enumItem) && item.OrderField.IsOrdered)
                    {
                        allOther = false;
                        break;
                    }
                    else if (item.OrderField.IsOrdered)
                        allOther = false;
                    item.OrderField.IsOrdered = false;
                }
            }
            if (this[enumItem] != null && this[enumItem].OrderField != null)
            {
                this[enumItem].OrderField.IsOrdered = true;
                this[enumItem].OrderField.IsASC = isASC;
            }
            else
                allOther = true;
            if (allOther)
                this.CheckOrdering();
        }
        /// <summary>
        /// Clears and re-imports, so the views table afterwards holds only the given rows.
        /// </summary>
        public void SetViewsTable(DataTable table)
        {
            m_viewsTable.Clear();
            m_viewsTable.Import(table);
        }

        /// <summary>
        /// Copies row by row into the existing reports table, which keeps its own columns.
        /// </summary>
        public void SetReportsTable(DataTable table)
        {
            this.m_reportsTable.Clear();
            foreach (DataRow row in table.Rows)
            {
                this.m_reportsTable.ImportRow(row);
            }
        }
        /// <summary>
        /// Computes a window of BufferSize rows on each side of StartIndex, clipped to
        /// 0..RowsCount, and moves StartIndex back first if it lies past the end. With RowsCount
        /// 1000 and BufferSize 100: StartIndex 50 gives 0..200, StartIndex 980 gives 800..1000, and
        /// StartIndex 1200 is reset to 900, giving 800..1000. With fewer than 200 rows the window
        /// is 0..RowsCount. The initial rowsCount of -1 yields from 0, until -1.
        /// </summary>
        public void GetSelectIndexes(out int from, out int until)
        {
            if (StartIndex > RowsCount)
            {
                // This writes back into the info row, so the clipped StartIndex persists after the
                // call.
                StartIndex = RowsCount - this.BufferSize;
                if (StartIndex < 0)
                    StartIndex = 0;
            }

            from = StartIndex - BufferSize;
            until = StartIndex + BufferSize;
            if (RowsCount < BufferSize * 2)
            {
                from = 0; until = RowsCount;
            }
            else
            {
                // Shifts the window right while keeping its width of 2 * BufferSize.
                if (from < 0)
                {
                    until = until - from;
                    from = 0;
                }
                // Shifts the window left so it ends at RowsCount. The earlier branch guarantees
                // that from stays at or above 0 here.
                if (until > RowsCount)
                {
                    from = from - (until - RowsCount);
                    until = RowsCount;
                }
            }
        }
        /// <summary>
        /// In the STATIC state nothing is reset. Otherwise every item resets all of its parts.
        /// </summary>
        public void ResetItems()
        {
            if (this.State == TzDataViewState.STATIC)
                return;
            foreach (object item in this)
            {
                ((TzDataViewItem)item).Reset();
            }
        }
        /// <summary>
        /// Only the name, the comment and the immediate flag change. State, top value and the items
        /// are left untouched.
        /// </summary>
        public void ResetView()
        {
            Name = string.Empty;
            Comment = string.Empty;
            UseImmediate = true;
        }
        /// <summary>
        /// Also called from OnBeforeStaticValueChanged when the view enters STATIC.
        /// </summary>
        public void ResetCriteria()
        {
            foreach (TzDataViewItem item in this)
            {
                if (item.CriteriaField != null)
                    item.CriteriaField.Reset();
            }
        }
        public void ResetSelect()
        {
            foreach (TzDataViewItem item in this)
            {
                if (item.SelectField != null)
                    item.SelectField.Reset();
            }
        }
        public void ResetOder()
        {
            foreach (TzDataViewItem item in this)
            {
                if (item.OrderField != null)
                    item.OrderField.Reset();
            }
        }
        public TzReportDataRow GetReportDataRow()
        {
            //metoda vraca matrican red reporta, tj, samo na first level-u. Za podatke rednog reporta koje prosledjuje GUI na zahtev GET/PUT reporta
            if (ReportBodyFID == -1)
                return null;
            // Returns the first report row whose reportBodyFID matches. If there is no match, the
            // result is null.
            foreach (DataRow row in m_reportsTable.Rows)
            {
                if ((int)row["reportBodyFID"] == this.ReportBodyFID)
                {
                    TzReportDataRow rRow = new TzReportDataRow();
                    rRow.Import(row, false);
                    return rRow;
                }
            }
            return null;
        }

        public TzDataRow GetDataRow()
        {
            // Returns the result of Clone on the held row rather than the row itself.
            return (TzDataRow)this.DataRow.Clone();
        }
        /// <summary>
        /// Builds a DataView row for the given state, named after the state in lower case, for
        /// example "static". STATIC rows also get a top value of 100.
        /// </summary>
        public static TzDataRow CreateRow(TzDataViewState state)
        {
            TzDataRow row = new TzDataRow(TzTable.DataView);
            row[(Enum)TzDataViewFilter.state].Value = (int)state;
            if (state == TzDataViewState.STATIC)
                row[(Enum)TzDataViewFilter.topValue].Value = TzDataView.DefaultTopValue;
            row[(Enum)TzDataViewFilter.name].Value = state.ToString().ToLower();
            return row;
        }

        /// <summary>
        /// Passes the filters to every item that has a select field.
        /// </summary>
        public void SetSelectField(TzFilter flt, TzFilter frnFlt)
        {
            foreach (TzDataViewItem item in this)
            {
                if (item.SelectField != null)
                    item.SelectField.SetSelectFiled(flt, frnFlt);
            }
        }
        /// <summary>
        /// When onlyVisble is true, only select fields whose Selectable is true are applied. When
        /// it is false, this delegates to the two-argument overload.
        /// </summary>
        public void SetSelectField(TzFilter flt, TzFilter frnFlt, bool onlyVisble)
        {
            if (!onlyVisble)
            {
                SetSelectField(flt, frnFlt);
                return;
            }
            foreach (TzDataViewItem item in this)
            {
                if (item.SelectField != null && item.SelectField.Selectable)
                    item.SelectField.SetSelectFiled(flt, frnFlt);
            }
        }

        /// <summary>
        /// Only enabled criteria take part. Items with GroupID above 0 are gathered per group and
        /// enclosed in BeginGroup/EndGroup. The first member is preceded by AND and each later
        /// member by OR. The rest then follow, each preceded by AND. For example, group 1 holding a
        /// and b plus an inverted ungrouped c emits: BeginGroup, AND, a, OR, b, EndGroup, AND,
        /// AND_NOT, BeginGroup, c, EndGroup.
        /// </summary>
        public virtual void SetCriteriaField(TzCriteria criteria, DateTime dateFrom, DateTime dateUntil)
        {
            this.BeginDate = dateFrom;
            this.EndDate = dateUntil;
            // GroupBy keeps the order in which each group id is first met among the dictionary
            // values.
            var groupedItems =
                m_itemHashTable.Values.Where(i => i.CriteriaField != null && i.CriteriaField.Enabled)
                .GroupBy(i => i.CriteriaField.GroupID, i => i, (key, g) => new { GroupID = key, Items = g.ToList() });

            var grouped = groupedItems.Where(g => g.GroupID > 0).ToList();
            var nonGrouped = groupedItems.Where(g => g.GroupID <= 0).SelectMany(g => g.Items).ToList();
            foreach (var g in grouped)
            {
                bool groupStarted = false;
                foreach (var gi in g.Items)
                {
                    if (gi.CriteriaField != null)
                    {
                        if (gi.CriteriaField.Enabled && !groupStarted)
                        {
                            groupStarted = true;
                            criteria.BeginGroup();
                            criteria.GroupOperator(TzSQLGroupOperator.AND);
                        }
                        else
                            criteria.GroupOperator(TzSQLGroupOperator.OR);
                        gi.CriteriaField.SetCriteriaField(criteria);
                    }
                }
                if (groupStarted)
                    criteria.EndGroup();
            }

            // Joins the ungrouped criteria to whatever the groups emitted.
            criteria.GroupOperator(TzSQLGroupOperator.AND);
            foreach (TzDataViewItem item in nonGrouped)
            {
                if (item.CriteriaField != null && item.CriteriaField.GroupID <= 0 && item.CriteriaField.Enabled)
                {
                    // An inverted criterion gets its own group after AND_NOT, so the negation
                    // covers everything that SetCriteriaField emits for it.
                    if (item.CriteriaField.Enabled && item.CriteriaField.IsInverted)
                    {
                        criteria.GroupOperator(TzSQLGroupOperator.AND_NOT);
                        criteria.BeginGroup();
                    }
                    else
                        criteria.GroupOperator(TzSQLGroupOperator.AND);
                    item.CriteriaField.SetCriteriaField(criteria);
                    if (item.CriteriaField.Enabled && item.CriteriaField.IsInverted)
                        criteria.EndGroup();
                }
            }
        }
        /// <summary>
        /// Hands the order object to every order field. Whether a field adds itself is decided in
        /// AddOrder.
        /// </summary>
        public void SetOrderField(TzOrder order)
        {
            foreach (TzDataViewItem item in this)
            {
                if (item.OrderField != null)
                    item.OrderField.AddOrder(order);
            }
        }


        /// <summary>
        /// Looks the item up by the enum's integer value. An enum value with no item throws
        /// KeyNotFoundException from the dictionary.
        /// </summary>
        public TzDataViewItem this[Enum itemEnum]
        {
            get
            {
                return m_itemHashTable[Convert.ToInt32(itemEnum)];
            }
        }
        /// <summary>
        /// A member whose integer value is already a key is ignored, so the first such member keeps
        /// the item.
        /// </summary>
        void Add(Enum itemEnum)
        {
            if (m_itemHashTable.ContainsKey(Convert.ToInt32(itemEnum)))
                return;
            TzDataViewItem n = new TzDataViewItem(this, itemEnum);
            m_itemHashTable.Add(Convert.ToInt32(itemEnum), n);
        }
        void Clear()
        {
            m_itemHashTable.Clear();
        }
        /// <summary>
        /// FilterView falls back to this when no explicit flag was given.
        /// </summary>
        int Count { get { return m_itemHashTable.Keys.Count; } }
        /// <summary>
        /// Enumerates the dictionary values directly, so adding or removing items during a foreach
        /// over the view throws InvalidOperationException.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_itemHashTable.Values.GetEnumerator();
        }
    }
}
