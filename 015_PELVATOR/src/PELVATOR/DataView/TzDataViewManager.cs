/*
 * Connects a server-side data view to a grid pane and its toolbar. A data view holds column
 * selection, filter criteria and sort order. The constructor picks a toolbar, runs an optional
 * configure callback, then calls InitControl. InitControl creates the data view from the enum,
 * builds a grid pane for the grid modes, subscribes to client, fiscal-year, localization and debug
 * events, builds and lays out the grid, and can load the view. GetDataView and the save and delete
 * methods send the view to the server with an action and feed any successful reply into
 * RefreshDataView, which refills the view, toolbar, schema and grid. Dispose runs DoneControl,
 * which unsubscribes, saves the layout and pending view changes, and releases the grid and
 * toolbar.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using PelriDor;
using IxtaVik;
using SortOrder = System.Windows.Forms.SortOrder;
using TelbeNix;

namespace PelvaTor
{
    /// <summary>
    /// DataViewManager.
    /// </summary>
    [TzCustomConfigClassAttribute]
    public class TzDataViewManager : IDisposable
    {
        /// <summary>
        /// DataViewChanged event.
        /// </summary>
        public event EventHandler DataViewChanged;

        /// <summary>
        /// DataViewInstanceChanged event.
        /// </summary>
        public event EventHandler DataViewInstanceChanged;

        /// <summary>
        /// Method called instead of reloading the dataview when the client changes.
        /// </summary>
        public NullEventHandler OnClientChangedMethod;

        /// <summary>
        /// PropertiesClicked event.
        /// </summary>
        public event BoolEventHandler PropertiesClicked;

        /// <summary>
        /// Get None Filter String.
        /// </summary>
        public string NoneFilterString
        {
            get { return TzLocalization.CreateText(255721, "None"); }
        }

        /// <summary>
        /// Get Temp Filter String.
        /// </summary>
        public string TempFilterString
        {
            get { return TzLocalization.CreateText(255722, "Temporary"); }
        }

        /// <summary>
        /// Get Static Filter String.
        /// </summary>
        public string StaticFilterString
        {
            get
            {
                // The id comes from the virtual StaticViewLocalizationFID, which is 0 in this
                // class, so a subclass overrides it to supply its own text for "Static".
                string res = TzLocalization.CreateText(StaticViewLocalizationFID, "Static");
                return res;
            }
        }

        /// <summary>
        /// Flag indicating if manager is refreshing data.
        /// </summary>
        public bool IsRefreshing { get { return refreschLocker.Locked; } }

        /// <summary>
        /// Can save DataView
        /// </summary>
        public bool CanSaveDataView { get; set; } = true;

        /// <summary>
        /// Get mode.
        /// </summary>
        public TzDataViewMode DataViewMode { get { return m_initMode; } }

        /// <summary>
        /// Get tool bar.
        /// </summary>
        public TzDataViewToolBar ToolBar { get { return toolBar; } }

        /// <summary>
        /// Event action when data in manager was changed.
        /// </summary>
        public event Action<TzDataViewManager> OnFillData;

        /// <summary>
        /// A,event called after grid initialization.
        /// </summary>
        public event Action<TzDataViewManager> OnInitGrid;

        /// <summary>
        /// dv locker.
        /// </summary>
        protected TzEventLocker refreschLocker = new TzEventLocker(true);

        /// <summary>
        /// Save locker.
        /// </summary>
        protected TzEventLocker saveLocker = new TzEventLocker(true);

        /// <summary>
        /// Config flag.
        /// </summary>
        protected bool m_configActive = true;

        /// <summary>
        /// True if no toolbar.
        /// </summary>
        protected bool noToolBar = true;

        /// <summary>
        /// Client locker.
        /// </summary>
        protected bool withClientChanged = true;

        /// <summary>
        /// FY locker.
        /// </summary>
        protected bool withFYChanged = true;

        /// <summary>
        /// Lock GetDataView
        /// </summary>
        public TzEventLocker GetLocker = new TzEventLocker(true);

        /// <summary>
        /// Backs IsExportToOtherClientEnabled. It starts as true and nothing in this class assigns
        /// it again.
        /// </summary>
        private bool isExportToOtherClientEnabled = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ui">Top part of manager.</param>
        /// <param name="dvEnum">DV enumerator.</param>
        /// <param name="mode">Mode.</param>
        /// <param name="state">State.</param>
        /// <param name="hasPreviewPane">True for PreviewPane.</param>
        /// <param name="autoGetDataView">True for autoGetDataView.</param>
        /// <param name="noToolBar">True for created npoToolBar.</param>
        public TzDataViewManager(TzGUI.UI ui, TzDataViewEnum dvEnum, TzDataViewMode mode,
            TzDVStateEnum initState = TzDVStateEnum.None, bool hasPreviewPane = false,
            bool autoGetDataView = true, bool noToolBar = false, 
            Action<TzDataViewManager> configureHandler = null)
        {
            // The client singleton is taken first because choosing the toolbar below and
            // everything InitControl does read netClient.
            netClient = (TzClient)TzClient.Instance;
            m_UI = ui;
            m_dvEnum = dvEnum;
            m_initMode = mode;
            m_initMode = mode;
            this.hasPreviewPane = hasPreviewPane;
            this.noToolBar = noToolBar;
            // With noToolBar the manager gets a private toolbar, which DoneControl disposes.
            // Otherwise it shares the client's toolbar, or a sub toolbar while the static
            // IsCreatingManagerForReportPropertiesForm flag is set, and DoneControl only detaches
            // from it.
            if (noToolBar)
            {
                toolBar = new TzDataViewToolBar();
            }
            else
            {
                toolBar = IsCreatingManagerForReportPropertiesForm ?
                    netClient.DataViewToolBar.GetSubToolBar() : netClient.DataViewToolBar;
            }

            // useState is true for any initial state except None, and m_state keeps that state for
            // subclasses.
            m_state = initState;
            useState = initState != TzDVStateEnum.None;

            // The callback runs before InitControl. Settings it changes, such as CanSaveDataView
            // or ConfigActive, are therefore already in place when the grid is built and the view
            // is first loaded.
            if(configureHandler != null)
            {
                configureHandler(this);
            }

            InitControl(autoGetDataView);
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~TzDataViewManager()
        {
            // The finalizer path calls Dispose(false), which only sets the flags and skips
            // DoneControl. Event unsubscription, layout saving and the final view save therefore
            // happen only through Dispose().
            Dispose(false);
        }

        /// <summary>
        /// Client config version.
        /// </summary>
        protected virtual int cfgVersion
        {
            // Expected grid layout version for this manager type. CheckConfig compares it with the
            // stored CfgVersion, so raising it in a subclass makes the stored layout count as
            // outdated once.
            get { return 0; }
        }

        /// <summary>
        /// Get/set DataView Configuration Version
        /// </summary>
        public int CfgVersion
        {
            // The version is stored per concrete type name in the user client config, so each
            // subclass tracks its own layout version. The setter skips storing when the type name
            // is empty.
            get { return TzClient.UserClientConfig.GetDVGridVersion(GetType().FullName); }
            set
            {
                string typeName = GetType().FullName;
                if (!String.IsNullOrEmpty(typeName))
                    TzClient.UserClientConfig.SetDVGridVersion(typeName, value);
            }
        }

        /// <summary>
        /// Get dataView.
        /// </summary>
        public TzDataView DataView { get { return m_dataView; } }

        /// <summary>
        /// Dataview grid pane.
        /// </summary>
        [TzConfigItem]
        public TzGridPane GridPane { get { return m_gridPane; } }

        /// <summary>
        /// Get dataView grid.
        /// </summary>
        public TzDataViewGrid Grid
        {
            get
            {
                // m_gridPane exists only for GridOnly and GridAndPreview. In every other mode Grid
                // and Pane are null, which is why row-count code checks the mode first.
                if (m_gridPane == null)
                    return null;
                else
                    return m_gridPane.Grid;
            }
        }

        /// <summary>
        /// Get pane.
        /// </summary>
        public TzReadingPane Pane
        {
            get
            {
                if (m_gridPane == null)
                    return null;
                else
                    return m_gridPane.Pane;
            }
        }

        /// <summary>
        /// Get/Set config flag.
        /// </summary>
        public bool ConfigActive
        {
            get { return m_configActive; }
            set { m_configActive = value; }
        }

        /// <summary>
        /// Only stored here; this class never reads m_isNewTransaction itself.
        /// </summary>
        public bool IsNewTransaction
        {
            get { return m_isNewTransaction; }
            set { m_isNewTransaction = value; }
        }

        /// <summary>
        /// Get schema.
        /// </summary>
        public TzSchema Schema { get { return m_schema; } }

        /// <summary>
        /// Get mode.
        /// </summary>
        protected TzDataViewMode Mode { get { return m_dataView.Mode; } }

        /// <summary>
        /// Get static localization id.
        /// </summary>
        protected virtual int StaticViewLocalizationFID
        {
            // 0 in this class; StaticFilterString passes it to the localizer.
            get { return 0; }
        }

        /// <summary>
        /// Is export to antoher client enabled
        /// </summary>
        protected virtual bool IsExportToOtherClientEnabled
        {
            // Returns the private field, which stays true unless a subclass overrides this
            // property.
            get { return isExportToOtherClientEnabled; }
        }

        /// <summary>
        /// Is export to XML enabled.
        /// </summary>
        protected virtual bool IsExportToXmlEnabled
        {
            // True in this class; InitExportMenu adds the XML export submenu only while this is
            // true.
            get { return true; }
        }

        /// <summary>
        /// Set reaction on changing client in the navigation view.
        /// </summary>
        public virtual bool HandleClientChangedInNavPane
        {
            // True in this class; a subclass can override it to report a different reaction.
            get { return true; }
        }

        /// <summary>
        /// Help topic
        /// </summary>
        public TzHelpTopic HelpTopic
        {
            get
            {
                // Casts the view's help id to a topic; with no data view the result is topic 0.
                if (m_dataView != null)
                    return (TzHelpTopic)m_dataView.HelpID;
                return 0;
            }
        }

        /// <summary>
        /// Call property form of the dataView manager.
        /// </summary>
        /// <param name="owner">Owner that is parent of the property form.</param>
        /// <returns>Property form.</returns>
        internal DialogResult OnPropertyFormShow(IWin32Window owner)
        {
            // Same as the two-argument overload with no report properties control on the form.
            return OnPropertyFormShow(owner, null);
        }

        /// <summary>
        /// Flag identifying that manager is being created for ReportPropertiesForm.
        /// </summary>
        public static bool IsCreatingManagerForReportPropertiesForm;

        /// <summary>
        /// Call property form of the dataView manager.
        /// </summary>
        /// <param name="owner">Owner that is parent of the property form.</param>
        /// <param name="reportControl">Report properties control shown on the property form.</param>
        /// <returns>Property form.</returns>
        internal DialogResult OnPropertyFormShow(IWin32Window owner, Control reportControl)
        {
            // Mode reads the data view, so m_initMode now holds the current mode and is restored
            // after the dialog. During the dialog the view runs as BothFilter, so any GetDataView
            // below takes the GetDataView command path instead of GetQuery.
            m_initMode = Mode;
            m_dataView.Mode = TzDataViewMode.BothFilter;
            // A manager in mode None loads its view first. A temporary filter is turned into a
            // static filter with an empty ID and then reloaded before the form opens.
            if (m_initMode == TzDataViewMode.None)
                GetDataView();
            else if (m_dataView.State == TzDataViewState.TempFilter)
            {
                m_dataView.State = TzDataViewState.StaticFilter;
                m_dataView.ID = Guid.Empty;
                GetDataView();
            }
            TzFormDataView propertiForm = OnPropertyFormGet();
            // The visibilities part of the form is requested only when the original mode was not
            // None.
            propertiForm.ShowVisibilties = m_initMode != TzDataViewMode.None;
            propertiForm.ReportPropertiesControl = reportControl;
            // The original mode is put back after the modal dialog closes and before the form is
            // disposed.
            DialogResult res = propertiForm.ShowDialog(owner);
            m_dataView.Mode = m_initMode;
            propertiForm.Dispose();
            return res;
        }

        /// <summary>
        /// The UI gets the grid's row count only in the two grid modes. In the other modes Grid is
        /// null and nothing is sent.
        /// </summary>
        protected void UpdateRowsCount()
        {
            if (netClient.UI != null)
                if (Mode == TzDataViewMode.GridOnly || Mode == TzDataViewMode.GridAndPreview)
                    netClient.UI.SetRowsCount(Grid.RowsCount);
        }

        /// <summary>
        /// Handler on PreviewKeyDown.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event arguments.</param>
        protected virtual void Grid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) { }

        /// <summary>
        /// Handler on VisibleChanged.
        /// </summary>
        protected virtual void OnPreviewVisibleChanged()
        {
            // When the preview visibility changes, the selected row is scrolled into view and
            // OnSelectedRowChanged runs again. Subclasses reacting to the selection then see the
            // current row once more.
            if (Grid != null && Grid.SelectedRow != null)
            {
                Grid.ScrollToSelectedRow();
                OnSelectedRowChanged(Grid.SelectedRow);
            }
        }

        /// <summary>
        /// Called when on the nev pane event occurres.
        /// </summary>
        protected virtual void OnClientChanged()
        {
            // Clears view, items, order, select, criteria and ID so the next load starts from the
            // new client's defaults. saveLocker was locked in TzClient_BeforeChangeClient and is
            // released here.
            DataView.ResetView();
            DataView.ResetItems();
            DataView.ResetOder();
            DataView.ResetSelect();
            DataView.ResetCriteria();
            DataView.ID = Guid.Empty;
            saveLocker.Unlock();
            // When CheckConfig finds an outdated layout, it restores the columns and saves the
            // view itself and returns false, so no second reload happens here.
            if (CheckConfig() == true)
            {
                // A caller-supplied OnClientChangedMethod replaces the reload completely.
                if (OnClientChangedMethod != null)
                {
                    OnClientChangedMethod();
                }
                else
                {
                    GetDataView();
                }
            }
        }

        /// <summary>
        /// Called when active FiscalYear is changed.
        /// </summary>
        protected virtual void OnFiscalYearChanged()
        {
            // Releases the lock taken in TzClient_BeforeChangeFiscalYear, then reloads the view
            // for the new year.
            saveLocker.Unlock();
            GetDataView();
        }

        /// <summary>
        /// Initialization of manager.
        /// </summary>
        /// <param name="autoGetDataView">True to load the dataview immediately.</param>
        protected virtual void InitControl(bool autoGetDataView)
        {
            // Subscribed before anything else, and removed at the end of DoneControl.
            netClient.QueryProcessed += OnQueryProcessed;

            if (toolBar != null)
            {
                toolBar.DvManager = this;
                // The print dropdown starts empty; FillSchema refills it from the reports table of
                // each server reply.
                toolBar.m_PrintDiff.DropDownItems.Clear();
            }
            // The mode must be set on the data view before the switch, because Mode reads it from
            // m_dataView.
            m_dataView = TzAttributProvider.GetDataView(m_dvEnum);

            m_dataView.Mode = m_initMode;
            // GridOnly builds a pane with first argument false and GridAndPreview with true. None,
            // and any mode not listed, leaves m_gridPane null, so Grid and Pane stay null.
            switch (Mode)
            {
                case TzDataViewMode.GridOnly:
                    m_gridPane = new TzGridPane(false, hasPreviewPane, subControl);
                    m_gridPane.ConfigActive = false;
                    break;
                case TzDataViewMode.GridAndPreview:
                    m_gridPane = new TzGridPane(true, hasPreviewPane, subControl);
                    m_gridPane.ConfigActive = false;
                    break;
                case TzDataViewMode.None: break;
            }
            // The state is set to DefaultView before any query is sent, because GetDataView's
            // PrepareDataSet sends the view as it stands.
            InitDVState();
            // These are static events, so the static side keeps a reference to this manager until
            // DoneControl removes the handlers. Dispose must be called to release it.
            TzClient.BeforeChangeClient += TzClient_BeforeChangeClient;
            TzClient.AfterChangeClient += TzClient_ClientChanged;
            TzClient.BeforeChangeFiscalYear += TzClient_BeforeChangeFiscalYear;
            TzClient.AfterChangeFiscalYear += TzClient_FiscalYearChanged;
            netClient.OnClientImport += Instance_OnClientImport;
            TzLocalization.BeginLocalization += TzLocalization_BeginLocalization;
            TzLocalization.EndLocalization += TzLocalization_EndLocalization;
            TzTypesSettings.OnDebugModeChanged += OnDebugModeChanged;
            // With WithSchema true, the first RefreshDataView runs FillSchema. InitSchema then
            // creates the schema that InitGrid binds to columns.
            m_dataView.WithSchema = true;
            InitSchema();
            if (m_gridPane != null)
            {
                // Column creation, layout loading and the first load run inside one
                // BeginUpdate/EndUpdate bracket.
                Grid.BeginUpdate();
                //grid events
                Grid.PreviewKeyDown += Grid_PreviewKeyDown;
                //config flag
                m_gridPane.ConfigActive = false;
                m_gridPane.PreviewVisible = true;
                m_gridPane.PropertiesClicked += m_gridPane_PropertiesClicked;
                m_gridPane.SelectedRowChanged += OnSelectedRowChanged;
                m_gridPane.PreviewVisibleChanged += OnPreviewVisibleChanged;
                //create grid columnss
                InitGrid();
                // Handlers run after InitGrid has created and bound the columns, but before
                // SaveConfig and the stored layout are applied.
                OnInitGrid?.Invoke(this);
                Grid.SaveConfig(true);
                //load grid layout from disk
                CheckConfig();

                // The stored layout is loaded only when ConfigActive is set, and inside its own
                // refresh bracket. The CheckConfig result on the line above is not used here.
                if (ConfigActive)
                {
                    Grid.BeginRefresh();
                    TzConfigManager.Instance.LoadItem(this);
                    Grid.EndRefresh();
                }
                //call dataArivved
                if (autoGetDataView) GetDataView();
                // The update bracket is closed for every object type before the row count is read.
                Grid.EndUpdate(TzGridRedrawObjectType.All);
                //die Zeilen zählt das Raster erst nach EndUpdate (beim Laden oben war RowsCount noch 0)
                if (autoGetDataView) UpdateRowsCount();
            }
            else
            {
                //call dataArivved
                if (autoGetDataView) GetDataView();
            }
        }

        /// <summary>
        /// Called upon destroying the data view manager
        /// </summary>
        protected virtual void DoneControl()
        {
            // Cleared first so no teardown path can call a client-change callback.
            OnClientChangedMethod = null;

            // All event handlers come off before any saving, so client, fiscal-year or
            // localization events cannot start a reload during teardown.
            TzClient.BeforeChangeClient -= TzClient_BeforeChangeClient;
            TzClient.AfterChangeClient -= TzClient_ClientChanged;
            TzClient.BeforeChangeFiscalYear -= TzClient_BeforeChangeFiscalYear;
            TzClient.AfterChangeFiscalYear -= TzClient_FiscalYearChanged;
            if (netClient != null)
                netClient.OnClientImport -= Instance_OnClientImport;
            TzLocalization.BeginLocalization -= TzLocalization_BeginLocalization;
            TzLocalization.EndLocalization -= TzLocalization_EndLocalization;
            TzTypesSettings.OnDebugModeChanged -= OnDebugModeChanged;

            // The layout is saved while the grid is still linked to this manager, because DoneGrid
            // then unlinks the grid and the pane is disposed.
            if (m_gridPane != null)
            {
                if (ConfigActive)
                {
                    TzConfigManager.Instance.SaveItem(this);
                }
                Grid.PreviewKeyDown -= Grid_PreviewKeyDown;
                DoneGrid();
                m_gridPane.PropertiesClicked -= m_gridPane_PropertiesClicked;
                m_gridPane.SelectedRowChanged -= OnSelectedRowChanged;
                m_gridPane.PreviewVisibleChanged -= OnPreviewVisibleChanged;
                m_gridPane.Dispose();
            }
            DoneSchema();
            // Columns are detached from schema items because the grid that owned them is gone.
            foreach (TzSchemaItem si in m_schema)
                si.Column = null;
            // Pending view changes go to the server only while connected; StrongSaveDataView sends
            // nothing when no save is required.
            if (netClient.IsConnected)
                StrongSaveDataView();
            if (toolBar != null)
            {
                // A private toolbar is detached and disposed. A shared toolbar is detached only
                // when no report tree manager is current, and the reference is dropped either way.
                if (noToolBar)
                {
                    toolBar.DvManager = null;
                    toolBar.Dispose();
                }
                else if (TzReportTree.CurrentDataViewManager == null)
                {
                    toolBar.DvManager = null;
                }
                toolBar = null;
            }
            if (netClient != null)
            {
                netClient.QueryProcessed -= OnQueryProcessed;
                // netClient is cleared last because StrongSaveDataView and DoneGrid above still
                // use it.
                netClient = null;
            }
        }

        /// <summary>
        /// Hook called at the end of RefreshGrid, after both lockers are released; empty in this
        /// class.
        /// </summary>
        protected virtual void OnLoadGridConfig() { }

        /// <summary>
        /// Initialization of the schema.
        /// </summary>
        protected virtual void InitSchema()
        {
            // Starts with an empty schema; subclasses add items with columns for InitGrid to bind.
            m_schema = new TzSchema();
        }

        /// <summary>
        /// Clean-up the schema - unlink it from the current grid.
        /// </summary>
        protected virtual void DoneSchema()
        {
        }

        /// <summary>
        /// Initialization of the grid.
        /// </summary>
        protected virtual void InitGrid()
        {

            // Help for the pane uses the view's help id; DoneGrid turns it off and disposes it.
            helpProvider = new TzHelpProvider();
            helpProvider.SetHelpKeyword(this.GridPane, m_dataView.HelpID);
            Grid.DataViewManager = this;
            Grid.Columns.Clear();

            //another menu
            TzMenuItem mi_Export = new TzMenuItem("Export")
            {
                TextID = 258508
            };
            // The Export parent is enabled for multi-row selections, and filter-by-cell only for a
            // single row.
            Grid.AddMenuItem(mi_Export, TzContextMenuItemEnabled.MultiRows);

            this.InitExportMenu(mi_Export);

            mi_FilterByCell = new TzMenuItem();
            mi_FilterByCell.Text = TzLocalization.Localize("ID_FILTER_BY_CELL");
            // Uses the column and cell recorded by Grid_ContextMenuOpening when the menu opened.
            // The cell's text comes from the column's edit control as IControlsInfo.
            mi_FilterByCell.Click += (s, e) =>
            {
                string s1 = (_currentColumn.EditControl as IControlsInfo)
            .TextValue(_currentCell.Value);
                Grid.Filter(_currentColumn, s1, true);
            };
            Grid.AddMenuItem(mi_FilterByCell, TzContextMenuItemEnabled.SingleRow);
            Grid.ContextMenuOpening += Grid_ContextMenuOpening;

            //go via schema columns
            foreach (TzSchemaItem si in Schema)
                if (si.Column != null && si.Bindable)
                    Grid.BindColumn(si.Enum, si.Column);
            // Binding is done, so RefreshGrid applies the data view to the columns.
            // SaveColumnDefaults then records the result as defaults, and EndRefresh runs even if
            // either step throws.
            Grid.BeginRefresh();
            try
            {
                RefreshGrid();
                Grid.SaveColumnDefaults();
            }
            finally
            {
                Grid.EndRefresh();
            }
        }

        /// <summary>
        /// Clean-up the grid - unlink it from the current schema.
        /// </summary>
        protected virtual void DoneGrid()
        {

            //release the helProvider so the cshm is not called
            if (helpProvider != null)
            {
                // Help is switched off before the provider is disposed, then the context menu
                // handler and the grid's manager link are removed. The UI row count is set to -1.
                helpProvider.SetShowHelp(this.GridPane, false);
                helpProvider.Dispose();
                helpProvider = null;
            }
            Grid.ContextMenuOpening -= Grid_ContextMenuOpening;
            Grid.DataViewManager = null;
            if (netClient.UI != null)
                netClient.UI.SetRowsCount(-1);
        }

        /// <summary>
        /// Init export menu.
        /// </summary>
        /// <param name="mi_Export">Parent item.</param>
        protected virtual void InitExportMenu(TzMenuItem mi_Export)
        {
            // Excel and CSV items are taken out of the grid's own menu and moved under Export,
            // each only if the grid returns one.
            TzMenuItem mi_ExcelExport = Grid.RemoveMenuItemExcelExport();
            if (mi_ExcelExport != null)
                mi_Export.DropDownItems.Add(mi_ExcelExport);
            TzMenuItem mi_CSVExport = Grid.RemoveMenuItemCSVExport();
            if (mi_CSVExport != null)
                mi_Export.DropDownItems.Add(mi_CSVExport);

            if (IsExportToXmlEnabled)
            {
                // The XML submenu offers Filtered, which calls Export(false), and Selected, which
                // calls Export(true).
                TzMenuItem mi_XMLExport = new TzMenuItem("Export to XML")
                {
                    TextID = 258513
                };
                TzMenuItem mi_XMLExportAll = new TzMenuItem("Filtered");
                mi_XMLExportAll.Click += (s, e) => Export(false);
                mi_XMLExportAll.TextID = 258509;

                TzMenuItem mi_XMLExportSelected = new TzMenuItem("Selected");
                mi_XMLExportSelected.Click += (s, e) => Export(true);
                mi_XMLExportSelected.TextID = 258510;
                mi_XMLExport.DropDownItems.Add(mi_XMLExportAll);
                mi_XMLExport.DropDownItems.Add(mi_XMLExportSelected);
                mi_Export.DropDownItems.Add(mi_XMLExport);
            }
        }

        /// <summary>
        /// Called when state is inicialized.
        /// </summary>
        public virtual void InitDVState()
        {
            // Subclasses can override this to start in another state; InitControl calls it before
            // the first query.
            m_dataView.State = TzDataViewState.DefaultView;
        }

        /// <summary>
        /// Called upon refreshing the grid. The grid columns are set up and filter/sort state are restored.
        /// </summary>
        public virtual void RefreshGrid()
        {
            // A refresh bracket is opened only when the grid is not already in one. InitGrid calls
            // this inside its own bracket, and this inner call must not close it early.
            bool needRefresh = !Grid.RefreshLocked;
            if (needRefresh)
                Grid.BeginRefresh();
            try
            {
                // Both lockers are held while columns change, so IsRefreshing reports true during
                // the update.
                refreschLocker.Lock();
                saveLocker.Lock();

                //first  pass filter
                foreach (TzDataViewItem dvItem in m_dataView)
                {
                    // First pass over the data view items; items without a matching grid column
                    // are skipped.
                    TzColumn col = Grid[dvItem.ItemEnum];
                    if (col == null) continue;
                    //select
                    if (dvItem.SelectField != null)
                    {
                        //if the w < 0 -> load width from Grid layout
                        //if the w > 0 -> set width 
                        if (dvItem.SelectField.ColumnWidth <= 0 && col.Width > 0)
                        {
                            // A stored width of 0 or less adopts the grid's width, for example 0
                            // with a 120-wide column stores 120. Otherwise the stored width is
                            // applied, for example 80 sets the column to 80. When both are 0 the
                            // column is set to 0.
                            dvItem.SelectField.ColumnWidth = col.Width;
                        }
                        else
                        {
                            col.Width = dvItem.SelectField.ColumnWidth;
                        }
                        col.Visible = dvItem.SelectField.Visible;
                    }
                    // The search row cell is made editable for every matched column. Columns that
                    // disallow filtering get a hidden search cell, but their stored criteria are
                    // still applied.
                    Grid.RowSearch[col].Editable = true;
                    //search
                    if (dvItem.CriteriaField != null)
                    {
                        if (!col.AllowFiltering) Grid.RowSearch[col].Visible = false;
                        // The criteria pass their single value, range bounds, equality, inversion
                        // and empty flags to the grid filter.
                        Grid.Filter(col, dvItem.CriteriaField.SingleValue, dvItem.CriteriaField.FirstValue,
                            dvItem.CriteriaField.LastValue, dvItem.CriteriaField.IsEqual, dvItem.CriteriaField.IsInverted,
                            dvItem.CriteriaField.IsEmpty);
                    }
                    //oreder
                    if (dvItem.OrderField != null)
                    {
                        // An ordered field sorts the column by name, ascending or descending; an
                        // unordered one clears the column's sort marker.
                        if (dvItem.OrderField.IsOrdered)
                        {
                            if (dvItem.OrderField.IsASC) Grid.Sort(col.Name, SortOrder.Ascending);
                            else Grid.Sort(col.Name, SortOrder.Descending);
                        }
                        else
                        {
                            col.SortType = SortOrder.None;
                        }
                    }
                }
                //others column
                ArrayList otherItems = m_dataView.GetOrderedSelectList();
                // Second pass reorders columns by each field's Order. moveFix counts the fields
                // seen so far that have no column and shifts targets left. Example: if the field
                // with Order 1 has no column, the field with Order 2 goes to index 1.
                int moveFix = 0;
                foreach (TzSelectFieldAttribute field in otherItems)
                {
                    TzColumn oCol = Grid[field.ParentItem.ItemEnum];
                    if (oCol == null)
                    {
                        moveFix++;
                        continue;
                    }
                    int oldIndex = Grid.Columns.IndexOf(oCol), newIndex = field.Order - moveFix;
                    if (oldIndex != newIndex)
                        Grid.Columns.ChangePlace(oldIndex, newIndex);
                }

                // Released before OnLoadGridConfig, so the hook already sees IsRefreshing as
                // false.
                refreschLocker.Unlock();
                saveLocker.Unlock();
                OnLoadGridConfig();
            }
            finally
            {
                if (needRefresh)
                    Grid.EndRefresh();
            }
        }

        /// <summary>
        /// Called upon a row selection change.
        /// </summary>
        /// <param name="row">Selected row.</param>
        protected virtual void OnSelectedRowChanged(TzRow row)
        {

        }
        /// <summary>
        /// Get property form.
        /// </summary>
        /// <returns>Property form.</returns>
        protected virtual TzFormDataView OnPropertyFormGet()
        {
            // Subclasses return their own form; OnPropertyFormShow shows it modally and disposes
            // it.
            return new TzFormDataView(this);
        }

        /// <summary>
        /// start localizateion
        /// </summary>
        protected virtual void OnBeginLocalization()
        {
        }

        /// <summary>
        /// stop localizateion
        /// </summary>
        protected virtual void OnEndLocalization()
        {
            // After localization ends the view is reloaded from the server. OnBeginLocalization
            // does nothing in this class.
            GetDataView();
        }

        /// <summary>
        /// Turn debug mode on/off
        /// </summary>
        protected virtual void OnDebugModeChanged()
        {
        }

        /// <summary>
        /// Handle the result of the query.
        /// </summary>
        /// <param name="query">Processed query.</param>
        protected virtual void OnQueryProcessed(TzQuery query) { }

        /// <summary>
        /// Free unmanaged resources.
        /// </summary>
        /// <param name="disposing">True for resource dispsing.</param>
        protected virtual void Dispose(bool disposing)
        {
            // disposed makes repeated calls do nothing. isDisposing is set before DoneControl, so
            // the client-event handlers stop acting and GetDataView drops a reply that arrives
            // during teardown.
            if (!disposed)
            {
                isDisposing = true;
                if (disposing)
                    DoneControl();
                disposed = true;
            }
        }

        /// <summary>
        /// UI.
        /// </summary>
        protected TzGUI.UI m_UI;

        /// <summary>
        /// Tool bar.
        /// </summary>
        protected TzDataViewToolBar toolBar;

        /// <summary>
        /// Dataview.
        /// </summary>
        protected TzDataView m_dataView;

        /// <summary>
        /// Schema.
        /// </summary>
        protected TzSchema m_schema;

        /// <summary>
        /// Dataview.
        /// </summary>
        protected TzDataViewEnum m_dvEnum;

        /// <summary>
        /// Grid pane.
        /// </summary>
        protected TzGridPane m_gridPane;

        /// <summary>
        /// Mode.
        /// </summary>
        protected TzDataViewMode m_initMode;

        /// <summary>
        /// State.
        /// </summary>
        protected TzDVStateEnum m_state;

        /// <summary>
        /// Flag indicationg if is preview pane.
        /// </summary>
        protected bool hasPreviewPane;

        /// <summary>
        /// Flag indicating that a new transaction is being created.
        /// </summary>
        protected bool m_isNewTransaction;

        /// <summary>
        /// Flag indicating tha state is used.
        /// </summary>
        protected bool useState;

        /// <summary>
        /// Filter by cell under mouswe cursor.
        /// </summary>
        private TzMenuItem mi_FilterByCell;

        /// <summary>
        /// Column under the cursor, recorded by Grid_ContextMenuOpening and read by the
        /// filter-by-cell click.
        /// </summary>
        private TzColumn _currentColumn;

        /// <summary>
        /// Cell under the cursor, recorded together with _currentColumn.
        /// </summary>
        private TzCell _currentCell;

        /// <summary>
        /// Sub control.
        /// </summary>
        protected Control subControl;

        /// <summary>
        /// Set in the constructor and cleared at the end of DoneControl; most methods assume it is
        /// not null.
        /// </summary>
        protected TzClient netClient;

        /// <summary>
        /// Created in InitGrid and disposed and cleared in DoneGrid.
        /// </summary>
        protected TzHelpProvider helpProvider;

        /// <summary>
        /// Set at the start of Dispose and never reset.
        /// </summary>
        protected bool isDisposing;

        /// <summary>
        /// Set once Dispose has run, by either path.
        /// </summary>
        protected bool disposed;

        /// <summary>
        /// Check the grid configuration version and restore the columns when it is outdated.
        /// </summary>
        /// <returns>True when the configuration is current.</returns>
        private bool CheckConfig()
        {
            // Example: stored 2 and expected 3 stores 3, restores default columns, saves the view
            // and returns false; the next call returns true. With the base value 0 this runs only
            // for a negative stored version.
            if (CfgVersion < cfgVersion)
            {
                CfgVersion = cfgVersion;
                Grid.RestoreColumns();
                SaveDataView();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called when grid properties are clicked.
        /// </summary>
        private void m_gridPane_PropertiesClicked()
        {
            // A handler returning true marks the click as handled; otherwise ShowProperties runs.
            // With several subscribers only the last handler's return value counts.
            bool res = false;
            if (PropertiesClicked != null)
                res = PropertiesClicked();
            if (!res)
                ShowProperties();
        }

        /// <summary>
        /// Focus on the grid.
        /// </summary>
        public void Focus()
        {
            // Focus moves to the grid only when it exists and has rows.
            if (Grid != null && Grid.Rows.Count > 0)
                Grid.Focus();
        }

        /// <summary>
        /// Save filter status as State.
        /// </summary>
        /// <param name="state">State.</param>
        public void SaveDataViewByState(TzDataViewState state)
        {
            // Without a toolbar nothing is saved. Otherwise the toolbar row for the state supplies
            // the default id through its primary key, and a state the toolbar lacks throws.
            if (toolBar == null)
                return;

            TzDataRow row = toolBar.ContainState(state);
            if (row != null)
            {
                //go into state
                m_dataView.State = state;
                SaveDataView(row.PKey.GuidValue);
            }
            else
            {
                throw new Exception("You requested dataViewType which doesnot exists, type = " + state.ToString());
            }
        }

        /// <summary>
        /// Load data in manager.
        /// </summary>
        /// <param name="ds">DataSet.</param>
        public virtual void RefreshDataView(DataSet ds)
        {
            // The lock is held for the whole fill and released in finally, also on the early
            // return.
            try
            {
                refreschLocker.Lock();
                if (DataView == null)
                    m_dataView = TzDataView.Create(ds);
                // A reply whose first DataView row names another view enum is ignored, apart from
                // the DataView.Create on the line above.
                if (DataView.DataViewEnum != (TzDataViewEnum)ds.Tables["DataView"].Rows[0]["dataViewEnumFID"])
                {
                     return;
                }
                // DataViewInstanceChanged fires only when filling switched the view to a different
                // ID.
                Guid oldDataViewID = DataView.ID;
                DataView.FillData(ds);
                if (oldDataViewID != DataView.ID)
                    OnDataViewInstanceChanged();

                if (toolBar != null)
                    toolBar.FillToolBar();
                //fill GUI
                if (m_dataView.WithSchema)
                    if (m_dataView.Mode != TzDataViewMode.None || !m_dataView.FilterView)
                        FillSchema(ds);

                // Print buttons are shown exactly while the print dropdown has items, and added or
                // removed only when their visibility must change.
                if (toolBar.m_PrintDiff.DropDownItems.Count > 0)
                {
                    if (!toolBar.IsReportButtonVisible)
                        toolBar.AddPrintButtons();
                }
                else if (toolBar.IsReportButtonVisible)
                {
                    toolBar.RemovePrintButtons();
                }
                // Both grid modes re-apply the view to the columns, load rows with FillData, then
                // raise OnFillData; other modes skip the grid.
                switch (Mode)
                {
                    case TzDataViewMode.GridOnly:
                        RefreshGrid();
                        FillData(ds);
                        OnFillData?.Invoke(this);
                        break;
                    case TzDataViewMode.GridAndPreview:
                        RefreshGrid();
                        FillData(ds);
                        OnFillData?.Invoke(this);
                        break;
                    case TzDataViewMode.None: break;
                }
                // After the fill the view matches the server, so SaveRequired is cleared and
                // StrongSaveDataView will send nothing until it changes.
                UpdateRowsCount();
                OnDataViewChanged();
                DataView.SaveRequired = false;
            }
            finally
            {
                refreschLocker.Unlock();
            }
        }

        /// <summary>
        /// Export currrent dv.
        /// </summary>
        public void Export(bool selected)
        {
            // The export type is chosen from the runtime subclass; any other subclass uses Usual.
            DataViewExportType exportType;
            if (this is TzPartyDVManager)
                exportType = DataViewExportType.Party;
            else if(this is TzVATDVManager)
                exportType = DataViewExportType.VAT;
            else if (this is TzTransactionDVManager)
                exportType = DataViewExportType.Transaction;
            else
                exportType = DataViewExportType.Usual;
            using (TzFormDataViewExport xmlDialog = new TzFormDataViewExport(exportType))
            {
                // The default folder is the startup path unless the configured export path exists.
                // The file is named after the view's table plus ".xml".
                string path = Application.StartupPath;
                if (Directory.Exists(netClient.LocalConfig.ExportPath))
                {
                    path = netClient.LocalConfig.ExportPath;
                }
                xmlDialog.FileName = Path.Combine(path, 
                    TzTableProvider.Instance[m_dataView.Table].TableName + ".xml");
                // Cancelling the dialog returns before any query is built.
                if (xmlDialog.ShowDialog() != DialogResult.OK)
                    return;
                IDataViewExportOptions opts = xmlDialog.Options;
                using (TzQuery query = new TzQuery(this, TzCommand.ExportDataView))
                {
                    // Schema output is switched off for the export request; GetDataView turns it
                    // on again.
                    m_dataView.WithSchema = false;
                    // Selected rows are added to the view as their indexes in the grid's row list;
                    // the list is cleared after every round below.
                    if (selected)
                    {
                        //fill selected rows                
                        foreach (TzRow row in Grid.SelectedRows)
                        {
                            int index = Grid.Rows.IndexOf(row);
                            DataView.AddSelectedItem(index);
                        }
                    }
                    // The subclass hook adds its tables before the view writes its own into the
                    // same dataset.
                    OnPrepareExportDataSet(query.DS);
                    DataView.PrepareDataSet(query.DS);
                    // One ImportSettings row is added per client guid chosen in the dialog, each
                    // carrying the dialog's date, compatibility, filter and document-handling
                    // options.
                    DataTable table = query.DS.Tables.Add("ImportSettings");
                    table.Columns.Add("GUID", typeof(Guid));
                    table.Columns.Add("action", typeof(int));
                    table.Columns.Add("ignoreFilter", typeof(string));
                    table.Columns.Add("dateFrom", typeof(DateTime));
                    table.Columns.Add("checkExportedDS", typeof(bool));
                    table.Columns.Add("docHandlingKind", typeof(int));

                    foreach (Guid guid in xmlDialog.list_ClientGuid)
                    {
                        // An empty guid always imports. For another guid, Party skips existing
                        // records, VAT imports with delete, and other types import.
                        TzImporterActionEnum action = TzImporterActionEnum.Import;
                        if (guid != Guid.Empty)
                        {
                            switch (exportType)
                            {
                                case DataViewExportType.Party:
                                    action = TzImporterActionEnum.SkipExisting;
                                    break;
                                case DataViewExportType.VAT:
                                    action = TzImporterActionEnum.ImportWithDelete;
                                    break;
                            }
                        }

                        DataRow row = table.NewRow();
                        row["GUID"] = guid;
                        row["action"] = (int)action;
                        row["dateFrom"] = opts.date_vatFrom;
                        row["checkExportedDS"] = opts.checkCompatibility;
                        row["ignoreFilter"] = opts.ignoreFilter;
                        row["docHandlingKind"] = opts.docHandlingKind;

                        table.Rows.Add(row);
                    }

                    // The request is sent again only after a party number conflict answered Yes,
                    // which overwrites existing, or No, which always creates. Any other answer
                    // ends the loop.
                    bool repeatExport = false;
                    do
                    {
                        repeatExport = false;
                        using (TzQuery res = TzClient.Manager.ProcessQuery(query, false))
                        {
                            switch (res.Result)
                            {
                                case TzCommandError.Ok:
                                    {
                                        // On success the result is written to the chosen file only
                                        // when the dialog asked for a file export.
                                        if (xmlDialog.isFileExport)
                                            using (TzFormExport form = new TzFormExport())
                                            {
                                                form.Name = "FormExport";
                                                form.CustomExport(xmlDialog.FileName, res.DS, false);
                                            }
                                        break;
                                    }
                                case TzCommandError.PartyWithSameNumberAlreadyExists:
                                    {
                                        using (TzFormPartyDVMessage mess = new TzFormPartyDVMessage())
                                        {
                                            DialogResult msgRes = mess.ShowDialog(TzClient.MainForm,
                                                TzLocalization.CreateText(258511, "Export Party"),
                                                TzLocalization.CreateToolTipText(258511, "Party with the same number allready exist. " + "Do you want to replace the existing party " + "or do you want to add a new party?"));
                                            switch (msgRes)
                                            {
                                                case DialogResult.Yes:
                                                    {
                                                        repeatExport = true;
                                                        foreach (DataRow iRow in table.Rows)
                                                        {
                                                            iRow["action"] = (int)TzImporterActionEnum.OverwriteExisting;
                                                        }
                                                        break;
                                                    }
                                                case DialogResult.No:
                                                    {
                                                        repeatExport = true;
                                                        foreach (DataRow iRow in table.Rows)
                                                        {
                                                            iRow["action"] = (int)TzImporterActionEnum.CreateAlways;
                                                        }
                                                        break;
                                                    }
                                            }
                                        }
                                        break;
                                    }
                                // Any other error is shown to the user and the export ends.
                                default:
                                    {
                                        TzClient.ShowQueryMessage(res);
                                        break;
                                    }
                            }

                            // Runs after every round, whatever the result.
                            DataView.SelectedItems.Rows.Clear();
                        }
                    } while (repeatExport);
                }
            }
        }
        
        /// <summary>
        /// Show properties form.
        /// </summary>
        public virtual void ShowProperties()
        {
        }

        /// <summary>
        /// Get query.
        /// </summary>
        /// <returns>Query from the dataview.</returns>
        public virtual TzQuery GetQuery()
        {
            // Grid-mode managers build their request here. GetDataView stops when this returns
            // null, and the save and delete paths use it as returned.
            TzQuery query = new TzQuery();
            return query;
        }

        /// <summary>
        /// Fill schema.
        /// </summary>
        /// <param name="ds">DataSet include reports.</param>
        public virtual void FillSchema(DataSet ds)
        {
            // fill report
            if (ds.Tables.Contains("DataViewReports"))
            {
                // The reports table is moved out of the reply, renamed "Report" and handed to the
                // view. The print dropdown is rebuilt only with a toolbar, outside BothFilter, and
                // in a grid mode or for a non-filter view.
                DataTable tableReports = ds.Tables["DataViewReports"];
                ds.Tables.Remove(tableReports);
                tableReports.TableName = "Report";
                m_dataView.SetReportsTable(tableReports);
                if (toolBar != null)
                    if (Mode != TzDataViewMode.None || (DataView != null && !DataView.FilterView))
                        if(Mode != TzDataViewMode.BothFilter)
                        {
                            // Old click handlers are removed before the items are cleared, so
                            // rebuilt items are not wired twice.
                            foreach (object oMenuItem in toolBar.m_PrintDiff.DropDownItems)
                                ((ToolStripItem)oMenuItem).Click -= item_Click;
                            toolBar.m_PrintDiff.DropDownItems.Clear();
                            foreach (DataRow row in tableReports.Rows)
                            {
                                TzReportDataRow repRow = new TzReportDataRow();
                                repRow.Import(row);
                                // Each report gets one item whose Tag is its row, so item_Click
                                // knows which report body to print. Each item gets the embedded
                                // report icon.
                                ToolStripItem item = toolBar.m_PrintDiff.DropDownItems.Add(repRow.ToString());
                                item.Image = System.Drawing.Image.FromStream(Assembly.GetExecutingAssembly()
                                    .GetManifestResourceStream("PelvaTor.Resources.Icons.ReportFrames.ico"));
                                item.Tag = repRow;
                                item.Click += item_Click;
                            }
                            // In mode None the print dropdown is enabled here if it was disabled.
                            if (!toolBar.m_PrintDiff.Enabled && Mode == TzDataViewMode.None)
                                toolBar.m_PrintDiff.Enabled = true;
                        }
            }
            // Cleared so the schema is filled once per reply; GetDataView sets it again before the
            // next request.
            m_dataView.WithSchema = false;
            foreach (TzSchemaItem si in Schema)
            {
                // OnlySingle is copied from the criteria to the filter for a TzGridEdit column, or
                // for an item without a column whose filter is TzSimpleStringFilter.
                if (m_dataView[si.Enum] != null && m_dataView[si.Enum].CriteriaField != null)
                    if ((si.Column != null && si.Column.EditControl is TzGridEdit) || 
                        (si.Column == null && si.Filter is TzSimpleStringFilter))
                    si.Filter.OnlySingle = m_dataView[si.Enum].CriteriaField.OnlySingle;
                // Joker date criteria switch date-picker edit controls of either type into joker
                // mode.
                if (si.Column != null && m_dataView[si.Enum] != null && m_dataView[si.Enum].CriteriaField != null && m_dataView[si.Enum].CriteriaField is TzDateTimeJockerCriteriaAttribute)
                {
                    if (si.Column.EditControl is TzGridDatePicker)
                        ((si.Column.EditControl) as TzGridDatePicker).IsJoker = true;
                    if (si.Column.EditControl is TzGridDateJokerPicker)
                        ((si.Column.EditControl) as TzGridDateJokerPicker).IsJoker = true;
                }
                // A non-default editor that is both TzDateTimePicker and TzGridDateJokerPicker,
                // with a date template filter, gets the fiscal year's start and end dates.
                if (si.Column != null && !si.Column.DefaultEditControl)
                    if (si.Column.EditControl is TzDateTimePicker && si.Column.EditControl is TzGridDateJokerPicker)
                        if (si.Filter is TzFilterControlDateTimeTemplate && m_dataView[si.Enum] != null)
                            (si.Filter as TzFilterControlDateTimeTemplate)
                                .SetFYDates(netClient.FiscalYear.DateFrom, netClient.FiscalYear.DateUntil);
            }
        }

        /// <summary>
        /// Fill data - used for GridOnly and GridAndPreview.
        /// </summary>
        /// <param name="ds">DataSet.</param>
        public virtual void FillData(DataSet ds)
        {
            // Hands the whole reply to the grid, which loads its rows from it.
            Grid.InitDataViewGrid(ds);
        }

        /// <summary>
        /// Do actions through new row.
        /// </summary>
        /// <param name="args">Garve event agrs.</param>
        /// <param name="row"> Added row.</param>
        public virtual void NewRow(GridEventArgs args, TzRow row)
        {
            // Skipped when cancelled; in grid modes the UI is told one row more than the grid
            // currently counts.
            if (args.Cancel) return;
            if (netClient.UI != null)
                if (Mode == TzDataViewMode.GridOnly || Mode == TzDataViewMode.GridAndPreview)
                    netClient.UI.SetRowsCount(Grid.RowsCount + 1);
        }

        /// <summary>
        /// Do actions through save row.
        /// </summary>
        /// <param name="args">Garve event agrs.</param>
        /// <param name="row"> Saved row.</param>
        public virtual void SaveRow(GridEventArgs args, TzRow row, string columnName)
        {
        }

        /// <summary>
        /// Hook with no body here, like SaveRow.
        /// </summary>
        public virtual void DefaultRow(GridEventArgs args, TzRow row, string columnName)
        {
        }

        /// <summary>
        /// Do actions through deleting rows.
        /// </summary>
        /// <param name="args">Garve event agrs.</param>
        /// <param name="rows"> Deleted rows.</param>
        public virtual void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
        {
            // In grid modes, and only when not cancelled and a grid exists, the UI gets the
            // current count minus the deleted rows.
            if (!args.Cancel && netClient.UI != null && Grid != null)
                if (Mode == TzDataViewMode.GridOnly || Mode == TzDataViewMode.GridAndPreview)
                    netClient.UI.SetRowsCount(Grid.RowsCount - rows.Length);
        }

        /// <summary>
        /// Fire data view changed event.
        /// </summary>
        public virtual void OnDataViewChanged()
        {
            // Raised by RefreshDataView after every fill that reaches the end.
            if (DataViewChanged != null) DataViewChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fire data view time changed event.
        /// </summary>
        public virtual void OnDataViewInstanceChanged()
        {
            // Raised by RefreshDataView when filling changed the view ID.
            if (DataViewInstanceChanged != null) DataViewInstanceChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Check for appending where to delete.
        /// </summary>
        /// <param name="args">Event agrs.</param>
        public virtual bool OnShowDeleteMessage(GridDeleteMessageEventArgs args)
        {
            // Delegates to the grid; subclasses can override to add a check before deleting.
            return Grid.ShowDeleteMessage(args);
        }

        /// <summary>
        /// Add tables to export dataset.
        /// </summary>
        /// <param name="ds">DataSet.</param>
        public virtual void OnPrepareExportDataSet(DataSet ds)
        {
        }

        /// <summary>
        /// Returns true for an empty array without a query, and false once the server returns Ok,
        /// after its events are raised. Otherwise the result is true. The ID column's name and type
        /// come from the first row's TzInfo.
        /// </summary>
        public static bool RemoveRowsFromInfo(TzRow[] rows, TzCommand deleteCommand, TzTable table, IWin32Window owner = null)
        {
            if (rows.Length == 0)
                return true;
            DataSet ds = new DataSet();
            bool res = false;
            try
            {
                DataTable dsTab = new DataTable(TzTableProvider.Instance.GetTableName(table));
                TzInfo firstInfo = rows[0].Tag as TzInfo;
                object firstInfoIDValue = firstInfo.ID.Value;
                string firstInfoIDName = firstInfo.ID.Name;
                dsTab.Columns.Add(firstInfoIDName, firstInfoIDValue.GetType());
                ds.Tables.Add(dsTab);
                foreach (TzRow row in rows)
                {
                    DataRow dsRow = dsTab.NewRow();
                    TzInfo info = row.Tag as TzInfo;
                    dsRow[firstInfoIDName] = info.ID.Value;
                    dsTab.Rows.Add(dsRow);
                }
                DataTable dsSettings = new DataTable("Settings");
                dsSettings.Columns.Add("withWarning", typeof(bool));
                DataRow settingsRow = dsSettings.NewRow();
                settingsRow["withWarning"] = true;
                dsSettings.Rows.Add(settingsRow);
                ds.Tables.Add(dsSettings);
                bool repeatDeleting;
                do
                {
                    repeatDeleting = false;
                    res = false;
                    using (TzQuery query = new TzQuery(null, deleteCommand))
                    {
                        // Each attempt sends a fresh copy of the dataset, so a delLinkedDoc column
                        // added after the first reply reaches the second request.
                        query.DS = ds.Copy();
                        using (TzQuery res2 = TzClient.Manager.ProcessQuery(query, false))
                        {
                            if (res2.Result == TzCommandError.Ok)
                            {
                                (TzClient.Manager as TzClientManager).GenerateEvents(res2);
                                return false;
                            }
                            res = true;
                            // A linked-document error is asked about only once. Yes adds
                            // delLinkedDoc set to res, which is true here, and repeats. continue
                            // jumps to the loop condition, so No ends the loop without raising
                            // events.
                            if (res2.Result == TzCommandError.TransactionIsLinkedToDocument &&
                                !dsSettings.Columns.Contains("delLinkedDoc"))
                            {
                                if (MessageBox.Show(owner,
                                    TzLocalization.CreateToolTipText(
                                        520116,
                                        "There is a document linked to transaction.{x} Do you want to remove it?"),
                                    TzLocalization.GetEnumText(deleteCommand), 
                                    MessageBoxButtons.YesNo, 
                                    MessageBoxIcon.Question, 
                                    MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                {
                                    repeatDeleting = true;
                                    dsSettings.Columns.Add("delLinkedDoc", typeof(bool));
                                    settingsRow["delLinkedDoc"] = res;
                                }
                                continue;
                            }
                            (TzClient.Manager as TzClientManager).GenerateEvents(res2);
                        }
                    }
                } while (repeatDeleting);
            }
            finally
            {
                if (ds != null)
                    ds.Dispose();
            }
            return res;
        }

        /// <summary>
        /// Remove rows from info.
        /// </summary>
        /// <param name="rows">Array of rows.</param>
        /// <param name="deleteCommand">Query command.</param>
        /// <param name="sender">Object who invoke the operation.</param>
        /// <returns>False when the rows were deleted.</returns>
        public static bool RemoveRows(TzRow[] rows, TzCommand deleteCommand, object sender = null)
        {
            // Returns true for an empty array without a query. Otherwise the primary key values of
            // the TzDataRow tags go into a table shaped like the first row's key schema, and the
            // result is true unless the server returns Ok.
            if (rows.Length == 0)
                return true;
            TzDataRow dataRow = rows[0].Tag as TzDataRow;
            TzFilter pkey = TzFilter.EmptyFilter | dataRow.PKeyEnum;
            string columnName = dataRow[dataRow.PKeyEnum].Name;

            DataTable dataTable = dataRow.CreateTableSchema(pkey);
            foreach (TzRow row in rows)
            {
                dataRow = row.Tag as TzDataRow;
                DataRow table = dataTable.NewRow();
                table[columnName] = dataRow[dataRow.PKeyEnum].Value;
                dataTable.Rows.Add(table);
            }

            using (TzQuery query = new TzQuery(sender, deleteCommand))
            {
                query.DS.Tables.Add(dataTable);
                using (TzQuery res = (TzClient.Manager as TzClientManager).ProcessQuery(query))
                {
                    return res.Result != TzCommandError.Ok;
                }
            }
        }

        /// <summary>
        /// get dataview.
        /// </summary>
        public virtual void GetDataView(bool refresh = false)
        {
            // Does nothing while GetLocker is locked. saveLocker is held for the whole load and
            // released in finally.
            if (GetLocker.Locked)
                return;

            saveLocker.Lock();
            try
            {
                TzQuery query = null;
                // Date jokers are anchored to the current fiscal year before the request is built.
                TzGUIDateJokerManager.SetDates(netClient.FiscalYear.DateFrom, netClient.FiscalYear.DateUntil);
                // BothFilter, or None with a filter view, uses the GetDataView command. Other
                // modes use GetQuery, and a null query ends the call.
                if ((Mode == TzDataViewMode.None && m_dataView.FilterView) || Mode == TzDataViewMode.BothFilter)     //in this case use localDataView
                    query = new TzQuery(this, TzCommand.GetDataView);
                else
                {
                    query = GetQuery();
                    if (query == null) return;
                }
                using (query)
                {
                    m_dataView.WithSchema = true;
                    // A refresh sends Select, or Info when saving is not allowed; a plain load
                    // always sends Select.
                    if (refresh)
                        DataView.Action = CanSaveDataView ? TzDVActionEnum.Select : TzDVActionEnum.Info;
                    else
                        DataView.Action = TzDVActionEnum.Select;
                    DataView.PrepareDataSet(query.DS);
                    DataTable refreshTable = query.DS.Tables.Add("Settings");
                    refreshTable.Columns.Add("refresh", typeof(bool));
                    refreshTable.Rows.Add(new object[] { refresh });
                    using (TzQuery res = (TzClient.Manager as TzClientManager).ProcessQuery(query))
                    {
                        // A failed reply, or one that arrives while disposing, leaves the view
                        // unchanged.
                        if (res.Result != TzCommandError.Ok || isDisposing)
                            return;
                        RefreshDataView(res.DS);
                    }
                }
            }
            finally
            {
                saveLocker.Unlock();
            }
        }

        /// <summary>
        /// Set default dataview.
        /// </summary>
        /// <param name="defDataViewID">Default dataview id.</param>
        public void SaveDataView(Guid defDataViewID)
        {
            // None and BothFilter use the SetDataView command; grid modes use GetQuery.
            TzQuery query = null;
            if (Mode == TzDataViewMode.None || Mode == TzDataViewMode.BothFilter)    //in this case use localDataView
                query = new TzQuery(this, TzCommand.SetDataView);
            else
                query = GetQuery();
            using (query)
            {
                DataTable refreshTable = query.DS.Tables.Add("Settings");
                refreshTable.Columns.Add("refresh", typeof(bool));
                refreshTable.Rows.Add(new object[] { true });
                // Info when saving is not allowed; otherwise Save if the view has unsaved changes,
                // else SetDefault. The given id is sent as the new default either way.
                DataView.Action = CanSaveDataView ? (DataView.SaveRequired ? TzDVActionEnum.Save : TzDVActionEnum.SetDefault) : TzDVActionEnum.Info;
                DataView.DefaultID = defDataViewID;
                DataView.PrepareDataSet(query.DS);
                using (TzQuery res = (TzClient.Manager as TzClientManager).ProcessQuery(query))
                {
                    if (res.Result == TzCommandError.Ok)
                        RefreshDataView(res.DS);
                }
            }
        }
        
        /// <summary>
        /// Save dataview.
        /// </summary>
        public void SaveDataView()
        {
            // Unlike the overload above, no Settings table is sent. The action is Save, or Info
            // when saving is not allowed.
            TzQuery query = null;
            if (Mode == TzDataViewMode.None || Mode == TzDataViewMode.BothFilter) //in this case use localDataView
                query = new TzQuery(this, TzCommand.SetDataView);
            else
                query = GetQuery();
            using (query)
            {
                DataView.Action = CanSaveDataView ? TzDVActionEnum.Save : TzDVActionEnum.Info;
                DataView.PrepareDataSet(query.DS);
                using (TzQuery res = (TzClient.Manager as TzClientManager).ProcessQuery(query))
                {
                    if (res.Result == TzCommandError.Ok)
                        RefreshDataView(res.DS);
                }
            }
        }

        /// <summary>
        /// Reset items in dataview.
        /// </summary>
        public void ResetDataView()
        {
            // Clears the items and saves, so the server reply refills the view through
            // RefreshDataView.
            m_dataView.ResetItems();
            SaveDataView();
        }

        /// <summary>
        /// Save the dataview when a save is required.
        /// </summary>
        public void StrongSaveDataView()
        {
            // Always uses the SetDataView command, whatever the mode, and discards the reply
            // without refreshing. DoneControl and the before-change handlers rely on this.
            if (!DataView.SaveRequired)
                return;
            using (TzQuery query = new TzQuery(this, TzCommand.SetDataView))
            {
                DataView.Action = CanSaveDataView ? TzDVActionEnum.Save : TzDVActionEnum.Info;
                DataView.PrepareDataSet(query.DS);
                using (TzClient.Manager.ProcessQuery(query))
                {
                }
            }
        }

        /// <summary>
        /// Delete dataview.
        /// </summary>
        public void DeleteDataView()
        {
            TzQuery query = null;
            // Only mode None uses the DeleteDataView command here; BothFilter goes through
            // GetQuery, unlike the save methods.
            if (Mode == TzDataViewMode.None) //in this case use localDataView
                query = new TzQuery(this, TzCommand.DeleteDataView);
            else
                query = GetQuery();
            using (query)
            {
                DataView.Action = TzDVActionEnum.Delete;
                DataView.PrepareDataSet(query.DS);
                using (TzQuery res = (TzClient.Manager as TzClientManager).ProcessQuery(query))
                {
                    if (res.Result == TzCommandError.Ok)
                        RefreshDataView(res.DS);
                }
            }
        }

        #region EventHandlers

        private void item_Click(object sender, EventArgs e)
        {
            // The report body comes from the clicked item's row, then the toolbar's print button
            // is clicked.
            TzReportDataRow row = (TzReportDataRow)((ToolStripItem)sender).Tag;
            DataView.ReportBodyFID = row[TzReportFrnFilter.CommonBody].IntValue;
            if (toolBar != null) toolBar.m_tbtnPrint.PerformClick();
        }

        private void TzClient_BeforeChangeClient(object sender, EventArgs e)
        {
            // Pending changes are saved for the old client, and saveLocker stays locked until
            // OnClientChanged releases it.
            if (!isDisposing && withClientChanged)
            {
                StrongSaveDataView();
                saveLocker.Lock();
            }
        }

        private void TzClient_ClientChanged(object sender, EventArgs e)
        {
            // Skipped during disposal or when withClientChanged is cleared.
            if (!isDisposing && withClientChanged)
                OnClientChanged();
        }

        void TzClient_BeforeChangeFiscalYear(object sender, EventArgs e)
        {
            // Same as the client case, for the old fiscal year; OnFiscalYearChanged releases the
            // lock.
            if (!isDisposing && withFYChanged)
            {
                StrongSaveDataView();
                saveLocker.Lock();
            }
        }

        void TzClient_FiscalYearChanged(object sender, EventArgs e)
        {
            if (!isDisposing && withFYChanged)
                OnFiscalYearChanged();
        }

        private void Instance_OnClientImport(TzQuery query)
        {
            // An import whose Info row marks a new client is ignored. Any other import, including
            // one without an Info table, reloads the view.
            DataTable dt = query.DS.Tables["Info"];
            if (dt != null && dt.Rows.Count > 0 && (bool)dt.Rows[0]["isNewClient"])
            {
                return;
            }
            GetDataView();
        }

        void TzLocalization_BeginLocalization(object sender, EventArgs e)
        {
            OnBeginLocalization();
        }

        void TzLocalization_EndLocalization(object sender, EventArgs e)
        {
            OnEndLocalization();
        }
        #endregion

        private void Grid_ContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Records the cell and column under the cursor for the filter-by-cell item; the row is
            // not kept.
            TzRow _currentRow;
            _currentCell = Grid.FindCellByCursorPosition(out _currentColumn, out _currentRow);
        }

        #region IDisposable Members
        public void Dispose()
        {
            // Runs full teardown once and stops the finalizer, which would only set the flags.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
