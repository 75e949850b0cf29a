/*
 * Keeps a per-user stored data view (column selection, sort order and filter criteria) for one
 * kind of list. It loads the view from the database, merges changes sent in the incoming data set,
 * saves or deletes it, and writes it back to the outgoing data set. Requests enter through the
 * static GetInstance overloads: CreateDVManagerByType builds the subclass for the requested enum,
 * the base constructor reuses or replaces the view cached in TZ_CI.CurrentView, and then either a
 * given view ID is loaded or the incoming tables are merged and the requested action runs. The
 * private helpers set a TzDBManager's table, select flags and criteria before each database call.
 * FillDBManager and FillDBTable later turn the view into query settings and fetch the rows,
 * optionally paging through a temporary table. m_dataView, TZ_CI.CurrentView and WasChanged are
 * the state these steps share.
 */
using System.Data;
using System;
using System.Collections.Generic;
using IxtaVik;

namespace JalraRex
{
    abstract partial class TzDBDataViewManager : SQLTransaction
    {
        /// <summary>
        /// Request context shared with every database call: its ds_in and ds_out data sets, user,
        /// client, fiscal-year and language IDs, and the CurrentView slot that carries the view
        /// between requests.
        /// </summary>
        protected TzNetClient TZ_CI;
        /// <summary>
        /// The view being edited. The constructor either shares the instance held in
        /// TZ_CI.CurrentView or creates a fresh one, and DeleteDataViewFromDB can replace it with a
        /// new object, so code must not keep a reference to it across those calls.
        /// </summary>
        protected TzDataView m_dataView;

        /// <summary>
        /// Set only in the Reset and Save branches of GetInstance; in Reset it holds DefaultID so
        /// the ID can be restored after the view and items have been reset.
        /// </summary>
        private Guid m_defaultID;

        // Must be implemeted in each child
        #region Abstract methods and properties
        protected abstract TzDataViewEnum DataViewType { get; }
        #endregion


        #region Protected virtual methods and properties
        /// <summary>
        /// DataViewType is abstract and is called from this base constructor, so the subclass
        /// override runs before the subclass constructor body and must not depend on subclass
        /// fields.
        /// </summary>
        protected TzDBDataViewManager(TzNetClient TZ_CI)
        {
            this.TZ_CI = TZ_CI;

            // A cached view of the same kind is reused so that settings from earlier requests
            // persist, and WasChanged stays false. Any other kind gets a new default view that
            // replaces the cached one, and WasChanged becomes true, which makes FillDBTable
            // rebuild its temporary table.
            if (TZ_CI.CurrentViewType == DataViewType)
            {
                m_dataView = TZ_CI.CurrentView;
                WasChanged = false;
            }
            else
            {
                m_dataView = TzAttributProvider.GetDataView(DataViewType);
                TZ_CI.CurrentView = m_dataView;
                WasChanged = true;
            }
        }

        /// <summary>
        /// Client ID stamped into every stored select, order and report row and used to filter them
        /// back; subclasses can override it to change which client the stored layout belongs to.
        /// </summary>
        protected virtual int ClientFID
        {
            get { return TZ_CI.ClientID; }
        }

        protected virtual bool UseFiscalYearFilerOnExport { get { return true; } }

        // if true fill Schema-part of data-set in anyway
        protected virtual bool AlwaysWithSchema { get { return false; } }

        /// <summary>
        /// Can DataView contains static DataView
        /// </summary>
        protected virtual bool HasStatic
        {
            // When a subclass returns true, SelectViewList also lists static views, and
            // RefreshViewsTableFromDB makes sure the list offers a Static entry.
            get { return false; }
        }
        /// <summary>
        /// Set by the constructor, overwritten in GetInstance with the result of
        /// RefreshDataViewFromDS, and read by the Save action (skip writing when false) and by
        /// FillDBTable (rebuild the temporary table when true).
        /// </summary>
        private bool WasChanged
        {
            get;
            set;
        }
        #endregion

        #region Public virtual methods and properties
        /// <summary>
        /// Built from TZ_CI by the static GetTempTableName; GetInstance drops a table of the same
        /// name when the request asks for a refresh.
        /// </summary>
        public string TempTableName
        {
            get { return GetTempTableName(TZ_CI); }
        }

        internal Guid ID
        {
            get { return m_dataView.ID; }
        }

        internal TzDataViewEnum DataViewEnum
        {
            get { return m_dataView.DataViewEnum; }
        }

        internal bool IsStatic
        {
            get { return (m_dataView.State == TzDataViewState.Static); }
        }


        internal TzDataView DataView
        {
            get { return m_dataView; }
        }

        internal bool WithSchema
        {
            get { return m_dataView.WithSchema; }
            set { m_dataView.WithSchema = true; }
        }
        #endregion



        #region Init methods
        /// <summary>
        /// Loads the header row for a non-empty ID, then criteria (non-static only), select fields
        /// (always) and order fields (non-static only), and pushes all three tables into
        /// m_dataView. With Guid.Empty the header and criteria are skipped, so only the select and
        /// order rows stored under the empty ID are read: the unsaved working layout. Returns at
        /// the first failing query without touching TZ_CI.CurrentView.
        /// </summary>
        private TzCommandError GetDataViewFromDB(Guid dataViewID)
        {
            TzCommandError _tmpCommandError = TzCommandError.OK;

            // One manager serves every query below; each Select* helper sets its own table and
            // flags before selecting.
            TzDBManager l_dbm = new TzDBManager(TZ_CI);
            DataTable dtSelect = null;
            DataTable dtCriteria = null;
            DataTable dtOrder = null;
            
            if (dataViewID != Guid.Empty)
            {
                // Select DataView
                DataTable dtDataView = null;

                l_dbm.Table = TzTable.DataView;
                l_dbm.SelFlt = l_dbm.SelFlt.All;
                l_dbm.FrnFlt = l_dbm.FrnFlt.Empty;

                l_dbm.Criteria.Add(TzDataViewFilter.ID,
                        TzSQLOperator.Equal, dataViewID, true);

                _tmpCommandError = l_dbm.dbSelect(out dtDataView);
                if (_tmpCommandError != TzCommandError.OK)
                    return _tmpCommandError;

                // An unknown ID returns DVDataViewNotFound and leaves m_dataView unchanged.
                if (dtDataView.Rows.Count == 0)
                {
                    return TzCommandError.DVDataViewNotFound;
                }
                else
                {
                    // The header is applied first so that State reflects the stored row before it
                    // decides whether criteria and order rows are loaded.
                    m_dataView.RefreshDataView(dtDataView, null, null, null);
                    if (m_dataView.State != TzDataViewState.Static)
                    {
                        _tmpCommandError = SelectCriteriaField(l_dbm, ref dtCriteria);
                        if (_tmpCommandError != TzCommandError.OK)
                            return _tmpCommandError;
                    }
                }
            }

            // Select fields are keyed by Guid.Empty unless the view is DataViewSaved (see
            // SelectSelectField), so unsaved and static views read the shared layout row set.
            _tmpCommandError = SelectSelectField(l_dbm, ref dtSelect);
            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;

            // Static views store no sort order or criteria, matching SaveDataViewToDB.
            if (m_dataView.State != TzDataViewState.Static)
            {
                _tmpCommandError = SelectOrderField(l_dbm, ref dtOrder);
                if (_tmpCommandError != TzCommandError.OK)
                    return _tmpCommandError;
            }

            // dtOrder and dtCriteria are still null here when their queries were skipped.
            m_dataView.RefreshFromTables(dtSelect, dtOrder, dtCriteria);
            // Publishes the loaded view so the next request of the same kind can reuse it through
            // the constructor.
            TZ_CI.CurrentView = m_dataView;

            return _tmpCommandError;
        }

        /// <summary>
        /// Loads the view and then rebuilds the list of available views. The order matters because
        /// RefreshViewsTableFromDB reads the State and may rewrite the ID that the first step set.
        /// </summary>
        protected virtual TzCommandError InitDataViewFromDB()
        {
            TzCommandError _tmpCommandError = TzCommandError.OK;

            // select current DataView from table
            _tmpCommandError = GetDataViewFromDB(m_dataView.ID);
            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;

            // inits ViewsTable
            _tmpCommandError = RefreshViewsTableFromDB();
            return _tmpCommandError;
        }

        /// <summary>
        /// Default export covers only the view's own table, added to an empty filter; subclasses
        /// add related tables.
        /// </summary>
        protected virtual TzFilter GetExportFilter()
        {
            return TzFilter.EmptyFilter | m_dataView.Table;
        }

        /// <summary>
        /// Builds the import filter from the tables that actually carry rows. Example: a data set
        /// with table X holding 3 rows and table Y holding none yields only the enum whose table
        /// name is X. Tables whose names match no entry in AvaliableTableFilter are ignored.
        /// </summary>
        protected virtual TzFilter GetImportFilter(DataSet ds)
        {
            TzFilter res = TzFilter.EmptyFilter;

            List<string> l_usedTables = new List<string>();
            foreach (DataTable dt in ds.Tables)
            {
                if (dt.Rows.Count > 0)
                {
                    l_usedTables.Add(dt.TableName);
                }
            }

            foreach (TzTable l_item in TzFilter.AvaliableTableFilter)
            {
                if (l_usedTables.Contains(TzTableProvider.Instance.GetTableName(l_item)))
                {
                    res |= l_item;
                }
            }


            return res;
        }
        #endregion




        #region Save methods
        /// <summary>
        /// Fills ViewsTable with the user's stored views and then inserts placeholder rows at index
        /// 0: UnSaved, then UnChanged, so the final order is UnChanged, UnSaved, then the stored
        /// views sorted by state descending and name ascending. With HasStatic, a stored static
        /// view lends its ID to a current static view; if no stored static view exists, a Static
        /// placeholder is put at the very top.
        /// </summary>
        private TzCommandError RefreshViewsTableFromDB()
        {
            // Replaced by the result of SelectViewList before it is returned.
            TzCommandError _tmpCommandError = TzCommandError.UnknownError;

            DataTable l_dtDataView = null;
            TzDBManager l_dbm = new TzDBManager(TZ_CI);

            _tmpCommandError = SelectViewList(l_dbm, ref l_dtDataView);
            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;

            m_dataView.SetViewsTable(l_dtDataView);
            m_dataView.ViewsTable.Rows.Insert(0, TzDataView.CreateRow(TzDataViewState.UnSaved));
            m_dataView.ViewsTable.Rows.Insert(0, TzDataView.CreateRow(TzDataViewState.UnChanged));

            if (HasStatic)
            {
                Boolean l_addStaticAsCurent = false;
                foreach (TzDataRow l_row in m_dataView.ViewsTable.Rows)
                {
                    if (l_row[TzDataViewFilter.State].IntValue == (int)TzDataViewState.Static)
                    {
                        l_addStaticAsCurent = true;
                        if (m_dataView.State == TzDataViewState.Static)
                            m_dataView.ID = l_row[TzDataViewFilter.ID].GuidValue;

                        break;
                    }
                }
                if (!l_addStaticAsCurent)
                    m_dataView.ViewsTable.Rows.Insert(0, TzDataView.CreateRow(TzDataViewState.Static));
            }
            return _tmpCommandError;
        }

        /// <summary>
        /// Writes the whole view in dependency order. The header is saved first because an insert
        /// assigns the new ID that the order and criteria rows are keyed on. Old rows are then
        /// deleted and the items are reinserted, the report choice is replaced, and the views list
        /// is reloaded. Only DataViewSaved and Static views get a header row; UnSaved and UnChanged
        /// views keep only their layout rows. The first failing step ends the method.
        /// </summary>
        private TzCommandError SaveDataViewToDB()
        {
            TzCommandError _tmpCommandError = TzCommandError.OK;
            TzDBManager l_dbm = new TzDBManager(TZ_CI);

            if (m_dataView.State == TzDataViewState.DataViewSaved || m_dataView.State == TzDataViewState.Static)
            {
                _tmpCommandError = SaveDataView(l_dbm);
                if (_tmpCommandError != TzCommandError.OK)
                    return _tmpCommandError;
            }

            // Static views keep neither sort order nor criteria, so their rows are neither deleted
            // nor written.
            if (m_dataView.State != TzDataViewState.Static)
            {
                _tmpCommandError = DeleteOrder(l_dbm);
                if (_tmpCommandError != TzCommandError.OK)
                    return _tmpCommandError;

                // Criteria are rewritten only when the filter is not temporary and the state is
                // not UnChanged; the same condition gates the inserts at the item loop, so deleted
                // criteria are always rewritten in the same pass. Only criteria that are global or
                // belong to the current client or fiscal year are removed; see
                // DeleteCurrentCriteria.
                if (!m_dataView.TempFilter && m_dataView.State != TzDataViewState.UnChanged)
                {
                    _tmpCommandError = DeleteCurrentCriteria(l_dbm);
                    if (_tmpCommandError != TzCommandError.OK)
                        return _tmpCommandError;
                }
            }

            // Select rows are replaced for every state, static included.
            _tmpCommandError = DeleteSelect(l_dbm);
            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;

            // Each item contributes at most one select row, one order row and one criteria row;
            // the Save*Item helpers skip items whose part is null, unordered or disabled.
            foreach (TzDataViewItem l_item in m_dataView)
            {
                _tmpCommandError = SaveSelectItem(l_dbm, l_item);
                if (_tmpCommandError != TzCommandError.OK)
                    return _tmpCommandError;

                if (m_dataView.State != TzDataViewState.Static)
                {
                    _tmpCommandError = SaveOrderItem(l_dbm, l_item);
                    if (_tmpCommandError != TzCommandError.OK)
                        return _tmpCommandError;

                    if (!m_dataView.TempFilter && m_dataView.State != TzDataViewState.UnChanged)
                    {
                        _tmpCommandError = SaveCriteriaItem(l_dbm, l_item);
                        if (_tmpCommandError != TzCommandError.OK)
                            return _tmpCommandError;
                    }
                }
            }

            // Report of dataview
            l_dbm.Table = TzTable.DataViewReport;
            // The report choice is replaced rather than updated: the existing row for this kind,
            // client, user and report language is deleted first, and a new one is inserted only
            // when ReportBodyFID is not -1. With -1 the stored choice is simply removed.
            l_dbm.Criteria.Add(TzDataViewReportFilter.FIELDdataViewEnumFID,
                TzSQLOperator.Equal, (int)m_dataView.DataViewEnum, true);
            l_dbm.Criteria.Add(TzDataViewReportFilter.FIELDclientFID,
                TzSQLOperator.Equal, ClientFID, true);
            l_dbm.Criteria.Add(TzDataViewReportFilter.FIELDuserFID,
                TzSQLOperator.Equal, TZ_CI.UserID, true);

            // The language criterion uses the Frn filter enum, and the row inserted below sets no
            // language column.
            l_dbm.Criteria.Add(TzDataViewReportFrnFilter.FIELDrepLanguageFID,
                TzSQLOperator.Equal, TZ_CI.RepLanguageID, true);
            _tmpCommandError = l_dbm.dbDelete();
            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;

            if (m_dataView.ReportBodyFID != -1)
            {
                // Reset runs before the insert so the delete's table, flags and criteria do not
                // carry over into the insert.
                l_dbm.Reset();
                l_dbm.Table = TzTable.DataViewReport;
                l_dbm.DataRow[TzDataViewReportFilter.FIELDdataViewEnumFID].Value = (int)m_dataView.DataViewEnum;
                l_dbm.DataRow[TzDataViewReportFilter.FIELDreportBodyFID].Value = m_dataView.ReportBodyFID;
                l_dbm.DataRow[TzDataViewReportFilter.FIELDclientFID].Value = ClientFID;
                l_dbm.DataRow[TzDataViewReportFilter.FIELDuserFID].Value = TZ_CI.UserID;

                _tmpCommandError = l_dbm.dbInsert();
                if (_tmpCommandError != TzCommandError.OK)
                    return _tmpCommandError;
            }

            // The views list is not reloaded for a Reset action. The Reset branch of GetInstance
            // calls InitDataViewFromDB, which rebuilds the list itself.
            if (m_dataView.Action != TzDVActionEnum.Reset)
            {
                _tmpCommandError = RefreshViewsTableFromDB();
                if (_tmpCommandError != TzCommandError.OK)
                    return _tmpCommandError;
            }
            return _tmpCommandError;
        }

        /// <summary>
        /// Writes the header row and sets m_dataView.ID when a row is inserted. Default is cleared
        /// on every save. For a static view, the user's existing static view for this client is
        /// looked up first and its ID is adopted, so the save updates that row instead of inserting
        /// a second static view.
        /// </summary>
        private TzCommandError SaveDataView(TzDBManager dbm)
        {
            TzCommandError _tmpCommandError = TzCommandError.OK;
            DataTable dtInsert = null;

            m_dataView.Default = false;
            if (m_dataView.State == TzDataViewState.Static)
            {
                DataTable dtView = null;
                dbm.Table = TzTable.DataView;

                dbm.SelFlt = dbm.SelFlt.Empty;
                dbm.SelFlt |= TzDataViewFilter.ID;

                dbm.Criteria.Add(TzDataViewFilter.FIELDuserFID,
                    TzSQLOperator.Equal, TZ_CI.UserID, true);
                dbm.Criteria.Add(TzDataViewFilter.FIELDclientFID,
                    TzSQLOperator.Equal, ClientFID, true);
                dbm.Criteria.Add(TzDataViewFilter.FIELDstate,
                    TzSQLOperator.Equal, (int)TzDataViewState.Static, true);

                _tmpCommandError = dbm.dbSelect(out dtView);
                if (_tmpCommandError != TzCommandError.OK)
                    return _tmpCommandError;

                if (dtView.Rows.Count > 0)
                {
                    // Only the first match is used when several static rows exist.
                    m_dataView.ID = (Guid)dtView.Rows[0]["dataViewID"];
                }
            }
            // Owner columns are taken from the current request, not from the incoming view data.
            m_dataView.UserFID = TZ_CI.UserID;
            m_dataView.ClientFID = ClientFID;

            dbm.DataRow = m_dataView.GetDataRow();

            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty;
            // An empty ID means the view has never been stored: insert it and read the generated
            // key back from the returned row's dataViewID column.
            if (m_dataView.ID == Guid.Empty)
            {
                _tmpCommandError = dbm.dbInsert(out dtInsert);
                m_dataView.ID = (Guid)dtInsert.Rows[0]["dataViewID"];
            }
            else
            {
                // Starting from All, XOR turns off the client, ID, user and state bits, so an
                // update never changes a view's owner, key or state. Each field must appear once
                // here, because a second XOR would set its bit again.
                dbm.UpdFlt = dbm.UpdFlt.All;
                dbm.UpdFlt ^= TzDataViewFilter.FIELDclientFID;
                dbm.UpdFlt ^= TzDataViewFilter.ID;
                dbm.UpdFlt ^= TzDataViewFilter.UserFID;
                dbm.UpdFlt ^= TzDataViewFilter.State;

                dbm.Criteria.Add(TzDataViewFilter.ID,
                    TzSQLOperator.Equal, m_dataView.ID, true);

                _tmpCommandError = dbm.dbUpdate(out dtInsert);
            }
            return _tmpCommandError;
        }

        /// <summary>
        /// Stamps owner, kind and view key into the item's own DataRow, which it modifies in place,
        /// and inserts it. The view key is Guid.Empty unless the view is DataViewSaved, matching
        /// DeleteSelect and SelectSelectField, so unsaved and static layouts share one row set per
        /// user, client and kind. Items without a SelectField return OK and write nothing.
        /// </summary>
        private TzCommandError SaveSelectItem(TzDBManager dbm, TzDataViewItem item)
        {
            TzCommandError _tmpCommandError = TzCommandError.OK;


            if (item.SelectField != null)
            {
                dbm.Table = TzTable.SelectField;

                item.SelectField.DataRow[TzSelectFieldFilter.FIELDclientFID].Value = ClientFID;
                item.SelectField.DataRow[TzSelectFieldFilter.FIELDuserFID].Value = TZ_CI.UserID;
                item.SelectField.DataRow[TzSelectFieldFilter.FIELDdataViewEnumFID].Value = (int)DataViewType;
                item.SelectField.DataRow[TzSelectFieldFilter.FIELDdataViewID].Value =
                    (m_dataView.State != TzDataViewState.DataViewSaved) ? Guid.Empty : m_dataView.ID;

                dbm.DataRow = item.SelectField.DataRow;
                _tmpCommandError = dbm.dbInsert();
                return _tmpCommandError;
            }
            else
                return _tmpCommandError;
        }

        /// <summary>
        /// Writes only items marked as ordered. Unlike select rows, the key is m_dataView.ID as it
        /// stands, so DeleteOrder and SelectOrderField must use the same value.
        /// </summary>
        private TzCommandError SaveOrderItem(TzDBManager dbm, TzDataViewItem item)
        {
            TzCommandError _tmpCommandError = TzCommandError.OK;


            if (item.OrderField != null && item.OrderField.IsOrdered == true)
            {
                dbm.Table = TzTable.OrderField;
                item.OrderField.DataRow[TzOrderFieldFilter.FIELDclientFID].Value = ClientFID;
                item.OrderField.DataRow[TzOrderFieldFilter.FIELDuserFID].Value = TZ_CI.UserID;
                item.OrderField.DataRow[TzOrderFieldFilter.FIELDdataViewEnumFID].Value = (int)DataViewType;
                item.OrderField.DataRow[TzOrderFieldFilter.FIELDdataViewID].Value = m_dataView.ID;

                dbm.DataRow = item.OrderField.DataRow;
                _tmpCommandError = dbm.dbInsert();
                return _tmpCommandError;
            }
            else
                return _tmpCommandError;
        }

        /// <summary>
        /// Writes only enabled criteria. The client or fiscal-year column is filled according to
        /// DependentType; other rows keep whatever those columns already hold, and
        /// DeleteCurrentCriteria and SelectCriteriaField treat the pair -1, -1 as global.
        /// </summary>
        private TzCommandError SaveCriteriaItem(TzDBManager dbm, TzDataViewItem item)
        {
            TzCommandError _tmpCommandError = TzCommandError.OK;


            if (item.CriteriaField != null && item.CriteriaField.Enabled == true)
            {
                dbm.Table = TzTable.CriteriaField;
                item.CriteriaField.DataRow[TzCriteriaFieldFilter.FIELDdataViewID].Value = m_dataView.ID;
                if (item.CriteriaField.DependentType == TzFilterDependentType.Client)
                {
                    item.CriteriaField.DataRow[TzCriteriaFieldFilter.FIELDclientFID].Value = ClientFID;
                }
                if (item.CriteriaField.DependentType == TzFilterDependentType.FiscalYear)
                {
                    item.CriteriaField.DataRow[TzCriteriaFieldFilter.FIELDfiscalYearFID].Value = TZ_CI.FiscalYearID;
                }

                dbm.DataRow = item.CriteriaField.DataRow;
                _tmpCommandError = dbm.dbInsert();
                return _tmpCommandError;
            }
            else
                return _tmpCommandError;
        }
        #endregion




        #region Delete methods
        /// <summary>
        /// Deletes the header and every criteria row of the current ID, then picks a replacement.
        /// If the user still has views, the first one in list order is flagged Default and loaded.
        /// Otherwise a new default view object is created and loaded from the Guid.Empty layout.
        /// TZ_CI.CurrentView is cleared meanwhile and set to the resulting view at the end.
        /// </summary>
        private TzCommandError DeleteDataViewFromDB()
        {
            TzCommandError _tmpCommandError = TzCommandError.OK;
            TzDBManager l_dbm = new TzDBManager(TZ_CI);

            _tmpCommandError = DeleteDataView(l_dbm);
            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;

            _tmpCommandError = DeleteCriteria(l_dbm);
            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;

            DataTable l_dtDataView = null;
            _tmpCommandError = SelectViewList(l_dbm, ref l_dtDataView);
            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;
            TZ_CI.CurrentView = null;

            if (l_dtDataView.Rows.Count > 0)
            {
                // The list is sorted by state descending and then name, so the view with the
                // highest state value becomes the new default, with ties broken by name.
                l_dbm.DataRow[TzDataViewFilter.Default].Value = true;
                l_dbm.UpdFlt = l_dbm.UpdFlt.Empty | TzDataViewFilter.Default;

                l_dbm.Criteria.Add(TzDataViewFilter.ID, TzSQLOperator.Equal,
                   (Guid)l_dtDataView.Rows[0]["dataViewID"], true);
                _tmpCommandError = l_dbm.dbUpdate(out l_dtDataView);
                if (_tmpCommandError != TzCommandError.OK)
                    return _tmpCommandError;

                // The new current ID is taken from the manager's DataRow after the update, not
                // from the selected list table.
                m_dataView.ID = l_dbm.DataRow[TzDataViewFilter.ID].GuidValue;
                _tmpCommandError = InitDataViewFromDB();
                if (_tmpCommandError != TzCommandError.OK)
                    return _tmpCommandError;
            }
            else
            {
                // A brand-new view object replaces m_dataView, so any earlier reference to the old
                // one no longer reflects the current view.
                m_dataView = TzAttributProvider.GetDataView(DataViewType);
                _tmpCommandError = InitDataViewFromDB();
                if (_tmpCommandError != TzCommandError.OK)
                    return _tmpCommandError;
            }
            TZ_CI.CurrentView = m_dataView;
            return _tmpCommandError;
        }

        /// <summary>
        /// Deletes by ID alone; the user and client are not part of the criteria.
        /// </summary>
        private TzCommandError DeleteDataView(TzDBManager dbm)
        {
            dbm.Table = TzTable.DataView;

            dbm.Criteria.Add(TzDataViewFilter.ID,
                TzSQLOperator.Equal, m_dataView.ID, true);

            return dbm.dbDelete();
        }

        /// <summary>
        /// Uses the same four keys as SelectSelectField and SaveSelectItem, including Guid.Empty
        /// for views that are not DataViewSaved, so exactly the row set that is read back is the
        /// one cleared before the items are reinserted.
        /// </summary>
        private TzCommandError DeleteSelect(TzDBManager dbm)
        {
            dbm.Table = TzTable.SelectField;
            dbm.Criteria.Add(TzSelectFieldFilter.FIELDdataViewEnumFID,
                TzSQLOperator.Equal, (int)DataViewType, true);
            dbm.Criteria.Add(TzSelectFieldFilter.FIELDuserFID,
                TzSQLOperator.Equal, TZ_CI.UserID, true);
            dbm.Criteria.Add(TzSelectFieldFilter.FIELDclientFID,
                TzSQLOperator.Equal, ClientFID, true);

            dbm.Criteria.Add(TzSelectFieldFilter.FIELDdataViewID,
                TzSQLOperator.Equal,
                (m_dataView.State != TzDataViewState.DataViewSaved) ? Guid.Empty : m_dataView.ID,
                true);

            return dbm.dbDelete();
        }

        /// <summary>
        /// Keyed on the current ID, like SaveOrderItem and SelectOrderField.
        /// </summary>
        private TzCommandError DeleteOrder(TzDBManager dbm)
        {

            dbm.Table = TzTable.OrderField;
            dbm.Criteria.Add(TzOrderFieldFilter.FIELDdataViewEnumFID,
                TzSQLOperator.Equal, (int)DataViewType, true);
            dbm.Criteria.Add(TzOrderFieldFilter.FIELDuserFID,
                TzSQLOperator.Equal, TZ_CI.UserID, true);
            dbm.Criteria.Add(TzOrderFieldFilter.FIELDclientFID,
                TzSQLOperator.Equal, ClientFID, true);
            dbm.Criteria.Add(TzOrderFieldFilter.FIELDdataViewID,
                TzSQLOperator.Equal, m_dataView.ID, true);

            return dbm.dbDelete();
        }

        /// <summary>
        /// Removes all criteria of the view for every client and fiscal year; used when the whole
        /// view is deleted.
        /// </summary>
        private TzCommandError DeleteCriteria(TzDBManager dbm)
        {
            dbm.Table = TzTable.CriteriaField;
            dbm.Criteria.Add(TzCriteriaFieldFilter.FIELDdataViewID,
                TzSQLOperator.Equal, m_dataView.ID, true);

            return dbm.dbDelete();
        }
        /// <summary>
        /// The group calls build: ID = view AND ((client = -1 AND year = -1) OR client = current OR
        /// year = current). Example with client 7 and year 3: rows (-1,-1), (7,5) and (2,3) are
        /// deleted, while (2,5) and (-1,5) are kept, so criteria stored for other clients or years
        /// survive a save.
        /// </summary>
        private TzCommandError DeleteCurrentCriteria(TzDBManager dbm)
        {
            dbm.Table = TzTable.CriteriaField;
            dbm.Criteria.Add(TzCriteriaFieldFilter.FIELDdataViewID,
                TzSQLOperator.Equal, m_dataView.ID, true);

            dbm.Criteria.GroupOperator(TzSQLGroupOperator.And);
            dbm.Criteria.BeginGroup();

            dbm.Criteria.BeginGroup();
            dbm.Criteria.GroupOperator(TzSQLGroupOperator.And);
            dbm.Criteria.Add(TzCriteriaFieldFilter.FIELDclientFID,
                TzSQLOperator.Equal, -1, true);
            dbm.Criteria.Add(TzCriteriaFieldFilter.FIELDfiscalYearFID,
                TzSQLOperator.Equal, -1, true);
            dbm.Criteria.EndGroup();

            dbm.Criteria.GroupOperator(TzSQLGroupOperator.Or);
            dbm.Criteria.Add(TzCriteriaFieldFilter.FIELDclientFID,
                TzSQLOperator.Equal, ClientFID, true);

            dbm.Criteria.GroupOperator(TzSQLGroupOperator.Or);
            dbm.Criteria.Add(TzCriteriaFieldFilter.FIELDfiscalYearFID,
                TzSQLOperator.Equal, TZ_CI.FiscalYearID, true);

            dbm.Criteria.EndGroup();

            return dbm.dbDelete();
        }
        #endregion






        /// <summary>
        /// Lists the user's views of this kind that are global (client -1) or belong to the current
        /// client, excluding static views unless HasStatic is set. Sorting by state descending and
        /// then name sets the order that RefreshViewsTableFromDB builds on and that
        /// DeleteDataViewFromDB uses to pick the new default.
        /// </summary>
        private TzCommandError SelectViewList(TzDBManager dbm, ref DataTable dtDataView)
        {
            TzCommandError _tmpCommandError = TzCommandError.UnknownError;
            dtDataView = null;

            dbm.Table = TzTable.DataView;
            dbm.SelFlt = dbm.SelFlt.All;
            // The user column is dropped from the selected columns; it is fixed by the criteria
            // anyway.
            dbm.SelFlt ^= TzDataViewFilter.UserFID;
            dbm.FrnFlt = dbm.FrnFlt.Empty;

            dbm.Criteria.Add(TzDataViewFilter.UserFID,
                TzSQLOperator.Equal, TZ_CI.UserID, true);
            dbm.Criteria.Add(TzDataViewFilter.FIELDdataViewEnumFID,
                TzSQLOperator.Equal, Convert.ToInt32(m_dataView.DataViewEnum), true);

            if (!HasStatic)
                dbm.Criteria.Add(TzDataViewFilter.State,
                    TzSQLOperator.NotEqual, (int)TzDataViewState.Static, true);

            dbm.Criteria.GroupOperator(TzSQLGroupOperator.And);
            dbm.Criteria.BeginGroup();
            dbm.Criteria.Add(TzDataViewFilter.FIELDclientFID,
                TzSQLOperator.Equal, ClientFID, true);
            dbm.Criteria.GroupOperator(TzSQLGroupOperator.Or);
            dbm.Criteria.Add(TzDataViewFilter.FIELDclientFID,
                TzSQLOperator.Equal, -1, true);
            dbm.Criteria.EndGroup();

            dbm.Order.Add(TzDataViewFilter.State, SortOrder.Descending);
            dbm.Order.Add(TzDataViewFilter.Name, SortOrder.Ascending);

            _tmpCommandError = dbm.dbSelect(out dtDataView);
            return _tmpCommandError;
        }

        /// <summary>
        /// Mirror of DeleteSelect: the same keys, so unsaved and static views read the Guid.Empty
        /// layout.
        /// </summary>
        private TzCommandError SelectSelectField(TzDBManager dbm, ref DataTable dtSelectField)
        {
            dbm.Table = TzTable.SelectField;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty;

            dbm.Criteria.Add(TzSelectFieldFilter.FIELDdataViewEnumFID,
                TzSQLOperator.Equal, (int)DataViewType, true);
            dbm.Criteria.Add(TzSelectFieldFilter.FIELDuserFID,
                TzSQLOperator.Equal, TZ_CI.UserID, true);
            dbm.Criteria.Add(TzSelectFieldFilter.FIELDclientFID,
                TzSQLOperator.Equal, ClientFID, true);
            dbm.Criteria.Add(TzSelectFieldFilter.FIELDdataViewID,
                TzSQLOperator.Equal, (m_dataView.State != TzDataViewState.DataViewSaved) ? Guid.Empty : m_dataView.ID, true);

            return (dbm.dbSelect(out dtSelectField));
        }

        /// <summary>
        /// Mirror of DeleteOrder, keyed on the current ID.
        /// </summary>
        private TzCommandError SelectOrderField(TzDBManager dbm, ref DataTable dtOrderField)
        {
            dbm.Table = TzTable.OrderField;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty;

            dbm.Criteria.Add(TzOrderFieldFilter.FIELDdataViewEnumFID,
                TzSQLOperator.Equal, (int)DataViewType, true);
            dbm.Criteria.Add(TzOrderFieldFilter.FIELDuserFID,
                TzSQLOperator.Equal, TZ_CI.UserID, true);
            dbm.Criteria.Add(TzOrderFieldFilter.FIELDclientFID,
                TzSQLOperator.Equal, ClientFID, true);
            dbm.Criteria.Add(TzOrderFieldFilter.FIELDdataViewID,
                TzSQLOperator.Equal, m_dataView.ID, true);

            return dbm.dbSelect(out dtOrderField);
        }

        /// <summary>
        /// Same client and fiscal-year grouping as DeleteCurrentCriteria, so a load returns exactly
        /// the criteria a save would replace.
        /// </summary>
        private TzCommandError SelectCriteriaField(TzDBManager dbm, ref DataTable dtCriteriaField)
        {
            dbm.Table = TzTable.CriteriaField;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty;

            dbm.Criteria.Add(TzCriteriaFieldFilter.FIELDdataViewID,
                TzSQLOperator.Equal, m_dataView.ID, true);

            dbm.Criteria.GroupOperator(TzSQLGroupOperator.And);
            dbm.Criteria.BeginGroup();

            dbm.Criteria.BeginGroup();
            dbm.Criteria.GroupOperator(TzSQLGroupOperator.And);
            dbm.Criteria.Add(TzCriteriaFieldFilter.FIELDclientFID,
                TzSQLOperator.Equal, -1, true);
            dbm.Criteria.Add(TzCriteriaFieldFilter.FIELDfiscalYearFID,
                TzSQLOperator.Equal, -1, true);
            dbm.Criteria.EndGroup();

            dbm.Criteria.GroupOperator(TzSQLGroupOperator.Or);
            dbm.Criteria.Add(TzCriteriaFieldFilter.FIELDclientFID,
                TzSQLOperator.Equal, ClientFID, true);

            dbm.Criteria.GroupOperator(TzSQLGroupOperator.Or);
            dbm.Criteria.Add(TzCriteriaFieldFilter.FIELDfiscalYearFID,
                TzSQLOperator.Equal, TZ_CI.FiscalYearID, true);

            dbm.Criteria.EndGroup();

            return dbm.dbSelect(out dtCriteriaField);
        }




        #region Utility
        /// <summary>
        /// Checks the incoming tables with their column types and string length limits (name 32,
        /// comment 128, criteria values 256) and returns the first failure.
        /// </summary>
        private TzCommandError CheckDataSet()
        {
            TzCommandError l_result = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "DataView", 1,
                "dataViewID", typeof(Guid),
                "dataViewEnumFID", typeof(int),
                "name", typeof(string), 32,
                "topValue", typeof(int),
                "comment", typeof(string), 128,
                "isDefault", typeof(bool));
            if (l_result != TzCommandError.OK)
                return l_result;

            l_result = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "SelectField", -1,
                "itemFID", typeof(int),
                "isVisible", typeof(bool),
                "fieldOrder", typeof(int));
            if (l_result != TzCommandError.OK)
                return l_result;

            l_result = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "CriteriaField", -1,
                "itemFID", typeof(int),
                "firstValue", typeof(string), 256,
                "lastValue", typeof(string), 256,
                "singleValue", typeof(string), 256);
            if (l_result != TzCommandError.OK)
                return l_result;

            l_result = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "OrderField", -1,
                "itemFID", typeof(int),
                "isASC", typeof(bool),
                "isOrdered", typeof(bool));
            if (l_result != TzCommandError.OK)
                return l_result;

            return TzCommandError.OK;
        }
        /// <summary>
        /// Merges each incoming table that passes its optional check. The header comes first so
        /// that the State used below is the one the client sent. Order fields are merged only for
        /// non-static views. Criteria are merged only when the state is not UnChanged; for
        /// UnChanged they are reset. Returns true if any part reports a change. WasChanged is
        /// overwritten only when the DataView table is accepted; otherwise it keeps the
        /// constructor's value.
        /// </summary>
        private bool RefreshDataViewFromDS()
        {
            bool _DVWasChanged = false;
            bool _OfWasChanged = false;
            bool _ItemWasChanged = false;
            if (SQLTransaction.CheckOnOptionalInputValues(TZ_CI.ds_in, "DataView", 1,
                 "dataViewID", typeof(Guid),
                 "dataViewEnumFID", typeof(int),
                 "name", typeof(string), 32,
                 "topValue", typeof(int),
                 "comment", typeof(string), 128,
                 "isDefault", typeof(bool),
                 "state", typeof(int),
                 "useImmediate", typeof(bool)) == TzCommandError.OK)
            {
                WasChanged = m_dataView.RefreshDataView(
                    TZ_CI.ds_in.Tables["DataView"],
                    TZ_CI.ds_in.Tables["DataViewInfo"], 
                    TZ_CI.ds_in.Tables["LastEntries"],
                    TZ_CI.ds_in.Tables["SelectedItems"]);

            }

            // A valid DataViewReports table replaces the view's reports table.
            if (SQLTransaction.CheckOnOptionalInputValues(TZ_CI.ds_in, "DataViewReports", -1,
                "reportID", typeof(Guid),
                "reportBodyFID", typeof(int)) == TzCommandError.OK)
            {
                m_dataView.SetReportsTable(TZ_CI.ds_in.Tables["DataViewReports"]);
            }

            if (SQLTransaction.CheckOnOptionalInputValues(TZ_CI.ds_in, "SelectField", -1,
                "itemFID", typeof(int),
                "isVisible", typeof(bool),
                "fieldOrder", typeof(int)) == TzCommandError.OK)
            {
                _ItemWasChanged = m_dataView.RefreshSelectFiled(TZ_CI.ds_in.Tables["SelectField"]);
            }

            if (m_dataView.State != TzDataViewState.Static)
            {
                // Order Field
                if (SQLTransaction.CheckOnOptionalInputValues(TZ_CI.ds_in, "OrderField", -1,
                    "itemFID", typeof(int),
                    "isASC", typeof(bool),
                    "isOrdered", typeof(bool)) == TzCommandError.OK)
                {
                    _OfWasChanged = m_dataView.RefreshOrderFiled(TZ_CI.ds_in.Tables["OrderField"]);
                }

                if (m_dataView.State != TzDataViewState.UnChanged)
                {
                    // Criteria Field
                    if (SQLTransaction.CheckOnOptionalInputValues(TZ_CI.ds_in, "CriteriaField", -1,
                        "itemFID", typeof(int),
                        "firstValue", typeof(string), 256,
                        "lastValue", typeof(string), 256,
                        "singleValue", typeof(string), 256,
                        "isEqual", typeof(bool),
                        "isEmpty", typeof(bool),
                        "isInverted", typeof(bool)) == TzCommandError.OK)
                    {
                        _DVWasChanged = m_dataView.RefreshCriteriaField(TZ_CI.ds_in.Tables["CriteriaField"]);
                    }
                }
                else
                {
                    m_dataView.ResetCriteria();
                }
            }

            return (_ItemWasChanged || _OfWasChanged || _DVWasChanged || WasChanged);
        }

        /// <summary>
        /// Serializes the current view into the outgoing data set; GetInstance calls it last when
        /// fillSchema is set.
        /// </summary>
        internal void PrepareToSend()
        {
            m_dataView.PrepareDataSet(TZ_CI.ds_out);
        }

        /// <summary>
        /// A held view keeps its ID: the next GetInstance for the same kind ignores any requested
        /// ID and reloads the held one.
        /// </summary>
        public void Hold()
        {
            m_dataView.Hold = true;
        }

        public void Unhold()
        {
            m_dataView.Hold = false;
        }

        /// <summary>
        /// Resolves the date range first, then copies select flags, criteria (bounded by those
        /// dates) and sort order into the caller's manager. Unlike the overload below, it does not
        /// set the table or TopValue and lets a FormatException from the criteria propagate.
        /// </summary>
        internal TzCommandError FillDBManager(TzDBManager dbm)
        {
            // Date selection filter
            DateTime _dtFrom = DateTime.Now;
            DateTime _dtTill = DateTime.Now;
            TzCommandError l_tmpCE = TzCommandError.OK;

            l_tmpCE = SQLTransaction.GetDates(TZ_CI, ref _dtFrom, ref _dtTill);
            if (l_tmpCE != TzCommandError.OK)
                return l_tmpCE;

            m_dataView.SetSelectField(dbm.SelFlt, dbm.FrnFlt);
            m_dataView.SetCriteriaField(dbm.Criteria, _dtFrom, _dtTill);
            m_dataView.SetOrderField(dbm.Order);

            return TzCommandError.OK;
        }


        /// <summary>
        /// Sets the view's table only when the manager has no DataRow yet. It applies select flags
        /// (optionally only visible columns), date-bounded criteria and order, and copies TopValue.
        /// Select flags are already applied when GetDates fails.
        /// </summary>
        internal virtual TzCommandError FillDBManager(TzDBManager dbm, bool onlyVisible)
        {
            // Date selection filter
            DateTime _dtFrom = DateTime.Now;
            DateTime _dtTill = DateTime.Now;
            TzCommandError _tmpCommandError = TzCommandError.OK;

            if (dbm.DataRow == null)
            {
                dbm.Table = m_dataView.Table;
            }

            m_dataView.SetSelectField(dbm.SelFlt, dbm.FrnFlt,onlyVisible);

            // Date selection filter
            _tmpCommandError = SQLTransaction.GetDates(TZ_CI, ref _dtFrom, ref _dtTill);
            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;

            // A criteria value that cannot be parsed surfaces as DataFilterNotCorrect instead of
            // an exception.
            try
            {
                m_dataView.SetCriteriaField(dbm.Criteria, _dtFrom, _dtTill);
            }
            catch (FormatException)
            {
                return TzCommandError.DataFilterNotCorrect;
            }

            m_dataView.SetOrderField(dbm.Order);

            dbm.TopValue = m_dataView.TopValue;

            return TzCommandError.OK;
        }


        /// <summary>
        /// Applies only the date-bounded criteria, leaving the select flags and order of dbm as
        /// they are.
        /// </summary>
        internal TzCommandError FillDBManagerCriteria(TzDBManager dbm)
        {
            // Date selection filter
            DateTime _dtFrom = DateTime.Now;
            DateTime _dtTill = DateTime.Now;
            TzCommandError _tmpCommandError = TzCommandError.OK;


            // Date selection filter
            _tmpCommandError = SQLTransaction.GetDates(TZ_CI, ref _dtFrom, ref _dtTill);
            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;

            m_dataView.SetCriteriaField(dbm.Criteria, _dtFrom, _dtTill);

            return TzCommandError.OK;
        }
        /// <summary>
        /// Defaults to reading only the current page window.
        /// </summary>
        internal virtual TzCommandError FillDBTable(TzDBManager dbm, ref DataTable dtTable)
        {
            return FillDBTable(dbm, ref dtTable, true);
        }
        /// <summary>
        /// Fills table for visual presentation accoring to data-view filter
        /// </summary>
        internal virtual TzCommandError FillDBTable(TzDBManager dbm, ref DataTable dtTable, bool selectRange)
        {
            TzCommandError _tmpCommandError = TzCommandError.OK;

            // Two paths fetch the rows. The direct path selects straight from the manager. The
            // temporary-table path copies the filtered result into TempTableName once and then
            // reads a window of ranked rows, which avoids repeating the full query on each page.
            dbm.TopValue = m_dataView.TopValue;
            // The direct path is used for top selection, static views, requests marked as not
            // virtual, and subclasses that do not enable IsVirtualView. RowsCount is then simply
            // the number of fetched rows.
            if (m_dataView.TopSelectionMode ||
                (m_dataView.State == TzDataViewState.Static) || m_dataView.IsNotVirtualrequest || !IsVirtualView)
            {

                _tmpCommandError = dbm.dbSelect(out dtTable);
                if (_tmpCommandError != TzCommandError.OK)
                    return _tmpCommandError;

                // Set row count
                m_dataView.RowsCount = dtTable.Rows.Count;
                m_dataView.LastEntriesTable.Rows.Clear();
            }
            else
            {
                bool tmpTableExists;
                _tmpCommandError = dbm.dbCheckTableOnExisting(TempTableName, out tmpTableExists);
                if (_tmpCommandError != TzCommandError.OK)
                    return _tmpCommandError;

                // The temporary table is rebuilt when the view changed, when it does not exist
                // (for example after a refresh dropped it in GetInstance), or when RowsCount is
                // -1. The rebuild drops, creates and fills it with the immediate criteria and
                // stores the inserted row count.
                if (WasChanged || !tmpTableExists || m_dataView.RowsCount == -1)
                {
                    _tmpCommandError = dbm.dbCheckAndDeleteTable(TempTableName);
                    if (_tmpCommandError != TzCommandError.OK)
                        return _tmpCommandError;

                    _tmpCommandError = dbm.dbCreateTemporary(TempTableName);
                    if (_tmpCommandError != TzCommandError.OK)
                        return _tmpCommandError;

                    int rows;
                    _tmpCommandError = dbm.dbInsertIntoTable(TempTableName, m_dataView.ImmediateCriteriaField, out rows);
                    if (_tmpCommandError != TzCommandError.OK)
                        return _tmpCommandError;

                    m_dataView.RowsCount = rows;
                }

                // With virtual mode off, the full range is read even if the caller asked for a
                // window.
                if (!m_dataView.VirtualModeOn)
                    selectRange = false;

                int fromRow;
                int tillRow;
                m_dataView.GetSelectIndexes(out fromRow, out tillRow);
                // The full range runs from 0 to RowsCount + 1 and is read as ranks fromRow + 1
                // through tillRow. Example: RowsCount 50 requests ranks 1 to 51, which covers all
                // 50 rows.
                if (!selectRange)
                {
                    fromRow = 0;
                    tillRow = (m_dataView.RowsCount + 1);
                }

                // Last-entries mode bypasses the temporary table and selects directly; only the
                // LastEntries mode replaces RowsCount with the fetched count.
                if (m_dataView.IsLastEntriesMode)
                {
                    _tmpCommandError = dbm.dbSelect(out dtTable);
                    if (_tmpCommandError != TzCommandError.OK)
                        return _tmpCommandError;

                    if (m_dataView.Mode == TzDataViewMode.LastEntries)
                        m_dataView.RowsCount = dtTable.Rows.Count;
                }
                else
                {
                    // When an entry is given, the window is moved so that it starts at that
                    // entry's rank while keeping its width. Example: window 0 to 25 with the entry
                    // at rank 120 gives fromRow 119 and tillRow 144, so ranks 120 to 144 are read.
                    // If the entry is not found, the window stays as computed.
                    if (m_dataView.EntryId != DBNull.Value)
                    {
                        TzTableInfo tableinfo = TzTableProvider.Instance.dictTablesByEnum[m_dataView.Table];
                        DataTable dt;
                        _tmpCommandError = dbm.dbSelectAllById(TempTableName, tableinfo.IDColumnName, m_dataView.EntryId, out dt);
                        if (dt.Rows.Count == 1) // found
                        {
                            int rankDiff = tillRow - fromRow;
                            fromRow = ((int)dt.Rows[0]["rank"]) - 1;
                            tillRow = fromRow + rankDiff;
                        }

                    }
                    _tmpCommandError = dbm.dbSelectAll(TempTableName, fromRow + 1, tillRow, out dtTable);
                }


                if (_tmpCommandError != TzCommandError.OK)
                    return _tmpCommandError;

                // Both paths clear LastEntriesTable after a successful read.
                m_dataView.LastEntriesTable.Rows.Clear();
            }
            return _tmpCommandError;
        }

        /// <summary>
        /// Subclasses return true to enable the temporary-table paging path in FillDBTable.
        /// </summary>
        internal virtual bool IsVirtualView
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Does nothing when the view has no report types. Otherwise it loads the reports allowed
        /// for this client, year, VAT period and language into the view, then reads the user's
        /// stored report choice. If no choice is stored, ReportBodyFID keeps its current value.
        /// </summary>
        internal virtual TzCommandError FillSchema()
        {
            TzCommandError _tmpCommandError = TzCommandError.OK;

            if (m_dataView.ReportTypes.Length == 0)
                return TzCommandError.OK;

            DataTable l_repDT = null;
            TzDBManager l_dbm = new TzDBManager(TZ_CI);

            _tmpCommandError = TzReportsManager.SelectReportList(TZ_CI, true, l_dbm,
                                         TzReportGroup.All,
                                         m_dataView.ReportTypes,
                                         TZ_CI.ClientID,
                                         TZ_CI.FiscalYearID,
                                         TZ_CI.VatPeriodID,
                                         TZ_CI.RepLanguageID,
                                         TzReportHelper.GetNotAllowedGroups(TZ_CI),
                                         TzReportHelper.GetNotAllowedTypes(TZ_CI),
                                         ref l_repDT, 
                                         false);
            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;

            m_dataView.SetReportsTable(l_repDT);

            TzDataTable l_dt = null;
            l_dbm.Table = TzTable.DataViewReport;
            l_dbm.SelFlt = l_dbm.SelFlt.Empty | TzDataViewReportFilter.FIELDreportBodyFID;
            l_dbm.Criteria.Add(TzDataViewReportFilter.FIELDdataViewEnumFID,
                TzSQLOperator.Equal, (int)m_dataView.DataViewEnum, true);
            l_dbm.Criteria.Add(TzDataViewReportFilter.FIELDclientFID,
                TzSQLOperator.Equal, ClientFID, true);
            l_dbm.Criteria.Add(TzDataViewReportFilter.FIELDuserFID,
                TzSQLOperator.Equal, TZ_CI.UserID, true);

            l_dbm.Criteria.Add(TzDataViewReportFrnFilter.FIELDrepLanguageFID,
                TzSQLOperator.Equal, TZ_CI.RepLanguageID, true);

            _tmpCommandError = l_dbm.dbSelect(out l_dt);
            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;

            if (l_dt.Rows.Count > 0)
            {
                m_dataView.ReportBodyFID = l_dt.Rows[0][TzDataViewReportFilter.FIELDreportBodyFID].IntValue;
            }

            return TzCommandError.OK;
        }

        /// <summary>
        /// Hook for subclasses to adjust an exported data set; the base does nothing.
        /// </summary>
        protected virtual void OnPrepareExportedDS(TzNetClient TZ_CI, DataRow drImportSettings, DataSet ds, bool isForImport)
        {
        }

        /// <summary>
        /// Hook for subclasses to validate an imported data set; the base accepts everything.
        /// </summary>
        protected virtual TzCommandError OnCheckImportedDS(TzNetClient TZ_CI, DataSet ds, Guid clientGuid)
        {
            return TzCommandError.OK;
        }

        #endregion


        #region Abstract static helper methods

        /// <summary>
        /// Building the manager runs the requested action and fills ds_out as a side effect; the
        /// manager itself is discarded and only the error code is returned. bllOnSave and
        /// bllOnDelete below do the same.
        /// </summary>
        internal static TzCommandError bllGet(TzNetClient TZ_CI)
        {
            TzCommandError _tmpCommandError = TzCommandError.OK;

            TzDBDataViewManager dvm = null;
            _tmpCommandError = TzDBDataViewManager.GetInstance(TZ_CI, ref dvm);

            return _tmpCommandError;
        }

        internal static TzCommandError bllOnSave(TzNetClient TZ_CI)
        {
            TzCommandError _tmpCommandError = TzCommandError.OK;

            TzDBDataViewManager dvm = null;
            _tmpCommandError = TzDBDataViewManager.GetInstance(TZ_CI, ref dvm);

            return _tmpCommandError;
        }

        internal static TzCommandError bllOnDelete(TzNetClient TZ_CI)
        {
            TzCommandError _tmpCommandError = TzCommandError.OK;

            TzDBDataViewManager dvm = null;
            _tmpCommandError = TzDBDataViewManager.GetInstance(TZ_CI, ref dvm);

            return _tmpCommandError;
        }
        #endregion

        #region Factory
        /// <summary>
        /// The kind comes from the first DataView row; the call goes on to the enum overload, which
        /// also honours the Settings refresh flag.
        /// </summary>
        internal static TzCommandError GetInstance(TzNetClient TZ_CI, ref TzDBDataViewManager dvm)
        {
            TzCommandError _tmpCommandError = CheckOnInputValues(TZ_CI.ds_in, "DataView", 1,
                 "dataViewEnumFID", typeof(int));

            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;

            TzDataViewEnum l_dve = (TzDataViewEnum)(int)TZ_CI.ds_in.Tables["DataView"].Rows[0]["dataViewEnumFID"];

            return GetInstance(TZ_CI, l_dve, ref dvm);
        }

        /// <summary>
        /// Same as above but passes fillShema through and skips the Settings refresh handling.
        /// </summary>
        internal static TzCommandError GetInstance(TzNetClient TZ_CI, ref TzDBDataViewManager dvm, bool fillShema)
        {
            TzCommandError _tmpCommandError = CheckOnInputValues(TZ_CI.ds_in, "DataView", 1,
                                 "dataViewEnumFID", typeof(int));

            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;

            TzDataViewEnum l_dve = (TzDataViewEnum)(int)TZ_CI.ds_in.Tables["DataView"].Rows[0]["dataViewEnumFID"];

            return GetInstance(TZ_CI, l_dve, fillShema, Guid.Empty, ref dvm);
        }

        /// <summary>
        /// Looks up the kind of a stored view and loads it without filling the schema. An empty or
        /// unknown ID returns OK with dvm null, so callers must check dvm before use.
        /// </summary>
        internal static TzCommandError GetInstance(TzNetClient TZ_CI, Guid dataViewID, ref TzDBDataViewManager dvm)
        {
            dvm = null;
            if (dataViewID != Guid.Empty)
            {
                TzCommandError _tmpCommandError;
                // Select DataView
                TzDataTable dtDataView = null;
                TzDBManager l_dbm = new TzDBManager(TZ_CI);
                l_dbm.Table = TzTable.DataView;
                l_dbm.SelFlt = l_dbm.SelFlt.All;

                l_dbm.Criteria.Add(TzDataViewFilter.ID,
                        TzSQLOperator.Equal, dataViewID, true);

                _tmpCommandError = l_dbm.dbSelect(out dtDataView);
                if (_tmpCommandError != TzCommandError.OK)
                    return _tmpCommandError;
                if (dtDataView.Rows.Count > 0)
                {
                    return GetInstance(TZ_CI, (TzDataViewEnum)dtDataView.Rows[0][TzDataViewFilter.FIELDdataViewEnumFID].IntValue,
                        false, dataViewID, ref dvm);
                }
            }

            return TzCommandError.OK;
        }

        /// <summary>
        /// A true refresh value in the Settings table drops the temporary table, so the next
        /// FillDBTable sees it missing and rebuilds it. The schema is always filled on this path.
        /// </summary>
        internal static TzCommandError GetInstance(TzNetClient TZ_CI, TzDataViewEnum dvEnum, ref TzDBDataViewManager dvm)
        {
            bool refresh = false;
            DataTable dt = TZ_CI.ds_in.Tables["Settings"];
            if (dt != null && dt.Rows.Count > 0 && dt.Columns.Contains("refresh"))
            {
                refresh = (bool)dt.Rows[0]["refresh"];
            }

            if (refresh)
            {
                TzDBManager l_dbm = new TzDBManager(TZ_CI);
                TzCommandError l_tzCE = l_dbm.dbCheckAndDeleteTable(TzDBDataViewManager.GetTempTableName(TZ_CI));
                if (l_tzCE != TzCommandError.OK)
                    return l_tzCE;
            }

            return GetInstance(TZ_CI, dvEnum, true, Guid.Empty, ref dvm);
        }

        internal static TzCommandError GetInstance(TzNetClient TZ_CI, TzDataViewEnum dvEnum, bool fillSchema, ref TzDBDataViewManager dvm)
        {
            return GetInstance(TZ_CI, dvEnum, fillSchema, Guid.Empty, ref dvm);
        }

        /// <summary>
        /// Core factory. It creates the subclass (which may replace TZ_CI.CurrentView), then
        /// chooses between loading a given or held view from the database and merging ds_in and
        /// running the requested action. It then fills the schema part and writes the view to
        /// ds_out when fillSchema is true.
        /// </summary>
        internal static TzCommandError GetInstance(TzNetClient TZ_CI, TzDataViewEnum dvEnum, bool fillSchema, Guid dataViewID, ref TzDBDataViewManager dvm)
        {
            TzCommandError _tmpCommandError = TzCommandError.OK;
            // Create DV manager by type
            _tmpCommandError = TzDBDataViewManager.CreateDVManagerByType(TZ_CI, dvEnum, out dvm);
            if (_tmpCommandError != TzCommandError.OK)
                return _tmpCommandError;

            // A held view of the same kind overrides any ID the caller passed.
            if (TZ_CI.CurrentView != null && TZ_CI.CurrentView.DataViewEnum == dvm.DataViewEnum && TZ_CI.CurrentView.Hold)
            {
                dataViewID = TZ_CI.CurrentView.ID;
            }

            // On the ID path mode stays OnlyData, and it is written back to the view before
            // sending when fillSchema is true.
            TzDataViewMode mode = TzDataViewMode.OnlyData;
            if (dataViewID != Guid.Empty)
            {
                dvm.m_dataView.ID = dataViewID;

                _tmpCommandError = dvm.InitDataViewFromDB();
                if (_tmpCommandError != TzCommandError.OK)
                    return _tmpCommandError;
            }
            else
            {
                // The mode is captured right after the merge, before the action runs, and restored
                // before PrepareToSend, so the mode the client requested is the one sent back even
                // if a later reload changes it.
                dvm.WasChanged = dvm.RefreshDataViewFromDS();
                mode = dvm.m_dataView.Mode;
                // Actions without a case here leave the merged view as it is and return OK.
                switch (dvm.m_dataView.Action)
                {
                    case TzDVActionEnum.Delete:
                        {
                            _tmpCommandError = dvm.DeleteDataViewFromDB();
                        }
                        break;

                    case TzDVActionEnum.Reset:
                        {
                            // A stored view (a non-empty ID that is not UnSaved, or any
                            // DataViewSaved) resets its header and all items. Any other non-static
                            // view resets its header, select and order but keeps its criteria.
                            // Static views reset nothing. In every case the view then reloads
                            // under DefaultID.
                            dvm.m_defaultID = dvm.m_dataView.DefaultID;
                            if ((dvm.m_dataView.ID != Guid.Empty &&
                                dvm.m_dataView.State != TzDataViewState.UnSaved) ||
                                dvm.m_dataView.State == TzDataViewState.DataViewSaved)
                            {
                                dvm.m_dataView.ResetView();
                                dvm.m_dataView.ResetItems();
                            }
                            else if (dvm.m_dataView.State != TzDataViewState.Static)
                            {
                                dvm.m_dataView.ResetView();
                                dvm.m_dataView.ResetSelect();
                                dvm.m_dataView.ResetOder();
                            }
                            dvm.m_dataView.ID = dvm.m_defaultID;
                            _tmpCommandError = dvm.InitDataViewFromDB();
                        }
                        break;

                    case TzDVActionEnum.Save:
                        {
                            dvm.m_defaultID = dvm.m_dataView.ID;
                            // Nothing is written when the merge reported no change, including when
                            // the incoming DataView table failed its check and the constructor
                            // found the same kind already cached.
                            if (dvm.WasChanged)
                            {
                                _tmpCommandError = dvm.SaveDataViewToDB();
                            }
                        }
                        break;

                    case TzDVActionEnum.Refresh:
                        {
                            // For a stored view the items are cleared first so the reload replaces
                            // them with the database state.
                            if (dvm.m_dataView.ID != Guid.Empty)
                            {
                                dvm.m_dataView.ResetItems();
                            }
                            _tmpCommandError = dvm.InitDataViewFromDB();
                        }
                        break;

                    case TzDVActionEnum.Select:
                        {
                            // erste Abfrage des Clients (Datenansicht mit Schema): gespeicherte Ansicht und die Liste
                            // der Ansichten (DataViews, Auswahl der Werkzeugleiste) aus der Datenbank lesen
                            if (TZ_CI.ds_in.Tables.Contains("DataView"))
                                _tmpCommandError = dvm.InitDataViewFromDB();
                        }
                        break;
                }

                if (_tmpCommandError != TzCommandError.OK)
                    return _tmpCommandError;
            }

            // fill shcema-part of the data-set
            if ((fillSchema && dvm.m_dataView.WithSchema && dvm.m_dataView.Mode != TzDataViewMode.OnlyData) ||
                dvm.AlwaysWithSchema)
            {
                // The schema part is filled when the caller wants it, the view asks for it and the
                // mode is not OnlyData, or whenever AlwaysWithSchema is true, even if fillSchema
                // is false.
                _tmpCommandError = dvm.FillSchema();
                if (_tmpCommandError != TzCommandError.OK)
                    return _tmpCommandError;
            }

            if (fillSchema)
            {
                // The view is sent back only when fillSchema is true; with false the caller
                // receives the manager and ds_out is left untouched by this method.
                dvm.m_dataView.Mode = mode;
                dvm.PrepareToSend();
            }

            return _tmpCommandError;
        }

        /// <summary>
        /// Maps each supported kind to its subclass; any other value sets dvm to null and returns
        /// UnknownError. Constructing a manager already swaps TZ_CI.CurrentView when the cached
        /// view is of a different kind.
        /// </summary>
        internal static TzCommandError CreateDVManagerByType(TzNetClient TZ_CI, TzDataViewEnum dvEnum, out TzDBDataViewManager dvm)
        {
            TzCommandError _TmpCE = TzCommandError.OK;

            switch (dvEnum)
            {
                // Company - Reference
                case TzDataViewEnum.Bank:
                    dvm = new TzBankDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.BankAccount:
                    dvm = new TzBankAccountDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.Country:
                    dvm = new TzCountryDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.Currency:
                    dvm = new TzCurrencyDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.Depreciation:
                    dvm = new TzDepreciationDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.Language:
                    dvm = new TzLanguageDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.NumRange:
                    dvm = new TzNumRangeDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.Partner:
                    dvm = new TzPartnerDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.ReminderFee:
                    dvm = new TzReminderFeeDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.VAT:
                    dvm = new TzVATDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.ZipCode:
                    dvm = new TzZipCodeDVManager(TZ_CI);
                    break;
                case TzDataViewEnum.Interest:
                    dvm = new TzInterestDVManager(TZ_CI);
                    break;
                case TzDataViewEnum.PayType:
                    dvm = new TzPayTypeDVManager(TZ_CI);
                    break;
                case TzDataViewEnum.PayTerm:
                    dvm = new TzPayTermDVManager(TZ_CI);
                    break;

                // Company - Posting
                case TzDataViewEnum.FiscalYear:
                    dvm = new TzFiscalYearDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.Posting:
                    dvm = new TzPostingDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.RecurrentPosting:
                    dvm = new TzRecurrentPostingDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.StandingOrder:
                    dvm = new TzStandingOrderDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.Valuation:
                    dvm = new TzValuationDVManager(TZ_CI);
                    break;
                
                // Company - Business
                case TzDataViewEnum.Account:
                    dvm = new TzAccountDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.Party:
                    dvm = new TzPartyDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.Debtor:
                    dvm = new TzDebtorDVManager(TZ_CI);
                    break;
                case TzDataViewEnum.Creditor:
                    dvm = new TzCreditorDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.ReceivablesInvoice:
                    dvm = new TzReceivablesInvoiceDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.PayablesInvoice:
                    dvm = new TzPayablesInvoiceDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.Reminder:
                    dvm = new TzReminderDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.ReceivablesManualPayments:
                    dvm = new TzReceivablesManualPaymentsDVManager(TZ_CI);
                    break;
                case TzDataViewEnum.PayablesManualPayments:
                    dvm = new TzPayablesManualPaymentsDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.ReceivablesPaymentRuns:
                    dvm = new TzReceivablesPaymentRunsDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.ReceivablesPaymentOrder:
                    dvm = new TzReceivablesPaymentOrderDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.ReceivablesESRPayments:
                    dvm = new TzReceivablesESRPaymentsDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.PayablesPaymentRuns:
                    dvm = new TzPayablesPaymentRunsDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.PayablesPaymentOrder:
                    dvm = new TzPayablesPaymentOrderDVManager(TZ_CI);
                    break;

             
                // Company - Chart of accounts
                case TzDataViewEnum.FRTreeView:
                    dvm = new TzFRTreeViewDVManager(TZ_CI);
                    break;

                case TzDataViewEnum.CashFlow:
                    dvm = new TzCashFlowDVManager(TZ_CI);
                    break;
                
                case TzDataViewEnum.COATreeView:
                    dvm = new TzCOATreeViewDVManager(TZ_CI);
                    break;

                default:
                    dvm = null;
                    return TzCommandError.UnknownError;
            }

            return _TmpCE;
        }

        /// <summary>
        /// For each filter field of the manager's table, adds an equality criterion for the fields
        /// linked to the client, VAT period and, when useFiscalYear is true, fiscal year.
        /// </summary>
        private static void FillCriteria(TzDBManager dbm, int clientFID, int fiscalYearFID, int vatPeriodFID, bool useFiscalYear)
        {
            foreach (Enum l_enum in TzTableProvider.Instance[dbm.Table].Filter)
            {
                CheckCriteriaEnum(dbm.Criteria, l_enum, TzClientFilter.FIELDclientFID, clientFID);
                if (useFiscalYear)
                {
                    CheckCriteriaEnum(dbm.Criteria, l_enum, TzFiscalYearFilter.FIELDfiscalYearFID, fiscalYearFID);
                }
                CheckCriteriaEnum(dbm.Criteria, l_enum, TzVATPeriodFilter.FIELDvatPeriodFID, vatPeriodFID);
            }
        }

        /// <summary>
        /// Adds field = value only when TzTableInfo.IsLinkedTo reports a link between the two
        /// fields; fields without a link add nothing.
        /// </summary>
        private static void CheckCriteriaEnum(TzCriteria criteria, Enum field, Enum valueField, object value)
        {
            if (TzTableInfo.IsLinkedTo(field, valueField))
            {
                criteria.Add(field, TzSQLOperator.Equal, value, true);
            }
        }
        #endregion
    }
}
