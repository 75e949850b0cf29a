/*
 * Shows a tree of master data pages and, when one is selected, builds that page's data view
 * manager in the first panel of the shared data split container. Only nodes that pass their access
 * check enter the tree, and the same nodes are handed out as speed links whose Go call routes back
 * through GoMode. A selection change tears the old page down with DoneManager, stores the node in
 * _mode and builds the new page with CreateManager, while modeEnum records which page is built.
 * The currency, interest rate and payment term pages also get a detail grid in the second panel.
 * That grid's row events write each change to the server at once, and the client's data events
 * refill it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelvaTor.Properties;
using TelbeNix;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
  public class TzMasterDataNavPane : TzNavPane
  {
    /// <summary>
    /// Tree of master data pages; InitializeComponent docks it in the pane's panel and InitControl
    /// fills it.
    /// </summary>
    private TzTreeView tv_MasterData;
    /// <summary>
    /// Nodes whose access check passed, in creation order; this order is the tree order and is also
    /// what GetLinks returns.
    /// </summary>
    private List<SubMode> listNodes = new List<SubMode>();
    /// <summary>
    /// False only while GoMode runs base.Go, so InitMode leaves out its first-node selection and
    /// GoMode selects the requested node itself.
    /// </summary>
    private bool isSelectNode = true;
    private ImageList imageList;
    /// <summary>
    /// Page whose manager is currently built; None means nothing is built, and DoneManager then
    /// returns at once. CreateManager and the fiscal year handlers set it from _mode.
    /// </summary>
    private ModeActionEnum modeEnum;
    // Datenansicht der gewählten Stammdatenseite und Hilfe (F1) der Seite
    private TzDataViewManager dvManager;
    /// <summary>
    /// Registers the current page's help keyword on this pane when CreateManager builds a page with
    /// its own help topic.
    /// </summary>
    private TzHelpProvider helpProvider = new TzHelpProvider();

    #region Navigation Bar Button
    /// <summary>
    /// Toolbar holding the rate synchronization button; created hidden in InitMode, added to the
    /// parent there and removed in DoneMode.
    /// </summary>
    TzToolStrip currencyBar;
    TzToolStripButton synchRate;
    #endregion


    #region Public Attribute
    /// <summary>
    /// Detail grid in the second panel for the currency, interest rate and payment term pages; null
    /// for other pages and after DoneManager.
    /// </summary>
    public TzGrid dg_Detail { get; private set; }
    #endregion

    #region Private Attribute
    /// <summary>
    /// Node whose page is shown, kept across a client change so OnAfterClientChanged can select it
    /// again.
    /// </summary>
    private SubMode _mode;
    #endregion
    /// <summary>
    /// Registers the pane for master data mode in the general license group and the master data
    /// access area; the controls are built later in InitControl.
    /// </summary>
    public TzMasterDataNavPane(UI ui, TzHelpTopic helpID)
      : base(ui, ModeActionEnum.MasterDataMode,
                 TzLicenseGroupType.General, TzGroupAccessArea.MasterData, helpID)
    {
    }

    /// <summary>
    /// Builds the tree once: fourteen page nodes are created, each is kept only if its access check
    /// passes, and the kept nodes are added in order between BeginUpdate and EndUpdate.
    /// </summary>
    protected override void InitControl()
    {
      base.InitControl();
      this.InitializeComponent();

      this.tv_MasterData.Scrollable = true;
      this.tv_MasterData.ImageList = this.imageList;

      // Icons come from embedded resources; the order of the Add calls fixes each icon's index in
      // this list, so index 2, used by the nodes below, is the third image added.
      this.imageList = ImageListExtentions.Create();
      this.imageList.ImageSize = new Size(16, 16);
      this.imageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.FolderClose.ico")));
      this.imageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.FolderOpen.ico")));
      this.imageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Blank.ico")));


      this.tv_MasterData.BeginUpdate();
      this.tv_MasterData.Nodes.Clear();

      SubMode node = new SubMode(this, TzLicenseItemType.Country, TzAccessArea.Country, ModeActionEnum.MDCountry);
      node.ImageIndex = 2;
      node.SelectedImageIndex = 2;
      // A node whose Accessed is false is dropped here, so it appears neither in the tree nor
      // among the speed links from GetLinks.
      if (node.Accessed)
        this.listNodes.Add(node);

      node = new SubMode(this, TzLicenseItemType.Currency, TzAccessArea.Currency, ModeActionEnum.MDCurrency);
      node.ImageIndex = 2;
      node.SelectedImageIndex = 2;
      if (node.Accessed)
        this.listNodes.Add(node);

      node = new SubMode(this, TzLicenseItemType.Language, TzAccessArea.Language, ModeActionEnum.MDLanguage);
      node.ImageIndex = 2;
      node.SelectedImageIndex = 2;
      if (node.Accessed)
        this.listNodes.Add(node);

      node = new SubMode(this, TzLicenseItemType.Bank, TzAccessArea.Bank, ModeActionEnum.MDBank);
      node.ImageIndex = 2;
      node.SelectedImageIndex = 2;
      if (node.Accessed)
        this.listNodes.Add(node);

      node = new SubMode(this, TzLicenseItemType.InternalBank, TzAccessArea.InternalBank, ModeActionEnum.MDInternalBankAccount);
      node.ImageIndex = 2;
      node.SelectedImageIndex = 2;
      if (node.Accessed)
        this.listNodes.Add(node);

      node = new SubMode(this, TzLicenseItemType.Depreciation, TzAccessArea.Depreciation, ModeActionEnum.MDDepreciation);
      node.ImageIndex = 2;
      node.SelectedImageIndex = 2;
      if (node.Accessed)
        this.listNodes.Add(node);

      node = new SubMode(this, TzLicenseItemType.InterestRate, TzAccessArea.InterestRate, ModeActionEnum.MDInterestRate);
      node.ImageIndex = 2;
      node.SelectedImageIndex = 2;
      if (node.Accessed)
        this.listNodes.Add(node);

      node = new SubMode(this, TzLicenseItemType.NumberRange, TzAccessArea.NumberRange, ModeActionEnum.MDNumberRange);
      node.ImageIndex = 2;
      node.SelectedImageIndex = 2;
      if (node.Accessed)
        this.listNodes.Add(node);

      node = new SubMode(this, TzLicenseItemType.Partner, TzAccessArea.Partner, ModeActionEnum.MDPartner);
      node.ImageIndex = 2;
      node.SelectedImageIndex = 2;
      if (node.Accessed)
        this.listNodes.Add(node);

      node = new SubMode(this, TzLicenseItemType.PaymentType, TzAccessArea.PaymentType, ModeActionEnum.MDPaymentType);
      node.ImageIndex = 2;
      node.SelectedImageIndex = 2;
      if (node.Accessed)
        this.listNodes.Add(node);

      node = new SubMode(this, TzLicenseItemType.PaymentTerm, TzAccessArea.PaymentTerm, ModeActionEnum.MDPaymentTerm);
      node.ImageIndex = 2;
      node.SelectedImageIndex = 2;
      if (node.Accessed)
        this.listNodes.Add(node);

      node = new SubMode(this, TzLicenseItemType.ReminderFee, TzAccessArea.ReminderFee, ModeActionEnum.MDReminderFee);
      node.ImageIndex = 2;
      node.SelectedImageIndex = 2;
      if (node.Accessed)
        this.listNodes.Add(node);

      node = new SubMode(this, TzLicenseItemType.VatCode, TzAccessArea.VatCode, ModeActionEnum.MDVATCode);
      node.ImageIndex = 2;
      node.SelectedImageIndex = 2;
      if (node.Accessed)
        this.listNodes.Add(node);

      node = new SubMode(this, TzLicenseItemType.ZipCode, TzAccessArea.ZipCode, ModeActionEnum.MDZipCode);
      node.ImageIndex = 2;
      node.SelectedImageIndex = 2;
      if (node.Accessed)
        this.listNodes.Add(node);

      foreach (SubMode n in listNodes)
        this.tv_MasterData.Nodes.Add(n);

      // Clearing the selection leaves the choice of the first page to InitMode or GoMode.
      this.tv_MasterData.ExpandAll();
      this.tv_MasterData.SelectedNode = null;
      this.tv_MasterData.EndUpdate();
    }

    /// <summary>
    /// Prepares the split container, hooks the tree and access events, adds the currency toolbar
    /// and, unless GoMode is running, selects the first node; tv_MasterData_NodeSelected is what
    /// builds a page for a selected node.
    /// </summary>
    protected override void InitMode()
    {
      base.InitMode();
      // Vertical orientation puts Panel1 and Panel2 side by side; Panel2 stays collapsed until a
      // page with a detail grid opens.
      this.ui.DataSplitContainer.Orientation = Orientation.Vertical;
      this.ui.DataSplitContainer.Panel2Collapsed = true;

      this.tv_MasterData.Focus();
      this.tv_MasterData.SelectedNode = null;
      // The selection is cleared before the handler is attached.
      this.tv_MasterData.NodeSelected += new TreeViewEventHandler(tv_MasterData_NodeSelected);

      TzAccessManager.Instance.AccessUpdated += new NullEventHandler(this.Instance_AccessUpdated);

      this.currencyBar = new TzToolStrip("Synchronize Rates");
      this.currencyBar.TextID = 6900;
      this.currencyBar.Visible = false;
      this.synchRate = new TzToolStripButton("Synchronize Rates");
      this.synchRate.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.synchRate.TextID = 6900;
      this.synchRate.Click += synchRate_Click;
      this.currencyBar.Items.Add(this.synchRate);
      // The toolbar is added to the parent's bars here and removed again in DoneMode, so each
      // InitMode needs a matching DoneMode.
      this.Parent.AddBar(this.currencyBar);

      // With no accessible nodes nothing is selected and the data panels stay empty.
      if (this.isSelectNode && this.tv_MasterData.Nodes.Count > 0)
      {
        this.tv_MasterData.SelectedNode = this.tv_MasterData.Nodes[0];
      }
    }
    /// <summary>
    /// Teardown runs in reverse: the page is released first, then the event handlers and the
    /// toolbar, then the base. Removing a handler with a new delegate instance works because
    /// delegates compare by target and method.
    /// </summary>
    protected override void DoneMode()
    {
      this.DoneManager();

      if (this.tv_MasterData != null)
        this.tv_MasterData.NodeSelected -= new TreeViewEventHandler(tv_MasterData_NodeSelected);

      TzAccessManager.Instance.AccessUpdated -= new NullEventHandler(this.Instance_AccessUpdated);

      this.synchRate.Click -= this.synchRate_Click;
      this.Parent.RemoveBar(this.currencyBar);

      base.DoneMode();
    }

    protected override void OnClientChanged()
    {
    }
    /// <summary>
    /// Speed links are exactly the accessible page nodes, copied into a new list so that callers do
    /// not change listNodes.
    /// </summary>
    protected override List<ISpeedLink> GetLinks()
    {
      List<ISpeedLink> retVal = new List<ISpeedLink>();
      retVal.AddRange(this.listNodes.ToArray());

      return retVal;
    }


    /// <summary>
    /// Only the internal bank account page is torn down before a fiscal year switch; other pages
    /// stay built.
    /// </summary>
    protected override void OnBeforeFiscalYearChanged()
    {
      base.OnBeforeFiscalYearChanged();
      modeEnum = this._mode == null ? ModeActionEnum.None : (ModeActionEnum)this._mode.ActionEnum;

      if (modeEnum == ModeActionEnum.MDInternalBankAccount)
      {
        DoneManager();
      }
    }


    /// <summary>
    /// Rebuilds the internal bank account page for the new fiscal year, then limits the currency
    /// rate date column to the new year when that grid is shown.
    /// </summary>
    protected override void OnAfterFiscalYearChanged()
    {
      base.OnAfterFiscalYearChanged();
      modeEnum = this._mode == null ? ModeActionEnum.None : (ModeActionEnum)this._mode.ActionEnum;

      if (modeEnum == ModeActionEnum.MDInternalBankAccount)
      {
        CreateManager();
      }

      HandleCurrencyRate();
    }

    /// <summary>
    /// Remembers the selected page and clears the selection before the client switches;
    /// OnAfterClientChanged selects the remembered node again.
    /// </summary>
    protected override void OnBeforeClientChanged()
    {
      base.OnBeforeClientChanged();
      SubMode node = this.tv_MasterData.SelectedNode as SubMode;
      this.tv_MasterData.SelectedNode = null;
      this._mode = node;
    }
    protected override void OnAfterClientChanged()
    {
      base.OnAfterClientChanged();
      this.tv_MasterData.SelectedNode = this._mode;
    }

    /// <summary>
    /// Acts only on the currency rate grid, which it finds by name. Its from-date editor is limited
    /// to the current fiscal year, so a rate can only start inside that year.
    /// </summary>
    private void HandleCurrencyRate()
    {
      if (this.dg_Detail == null)
        return;

      if (this.dg_Detail.Name == "grid_CurrencyRate")
      {
        // CreateManager gives the from-date column a TzGridDatePicker; MinValue and MaxValue take
        // the fiscal year's begin and end values.
        TzDateTimePicker datePicker = (this.dg_Detail.Columns["fromDate"].EditControl as TzGridDatePicker);
        datePicker.MinValue = TzClient.Instance.FiscalYear[TzFiscalYearFilter.FiscalYearBegin].DateTimeValue;
        datePicker.MaxValue = TzClient.Instance.FiscalYear[TzFiscalYearFilter.FiscalYearEnd].DateTimeValue;
      }
    }

    

    #region BeforeGo & AfterGo

    /// <summary>
    /// Saves the splitter position for pages with a detail grid, empties both panels and disposes
    /// the detail grid and the manager. With modeEnum None it returns at once, so a second call
    /// does nothing.
    /// </summary>
    private void DoneManager()
    {
      if (this.modeEnum == ModeActionEnum.None) return;
      if (this.client.UserCfg != null)
      {
        // Only the three detail-grid pages store a splitter distance, each in its own user
        // setting, which CreateManager reads back.
        switch (this.modeEnum)
        {
          case ModeActionEnum.MDInterestRate:
            this.client.UserCfg.MDIRSplitterDistance = this.Parent.DataSplitContainer.SplitterDistance;
            break;
          case ModeActionEnum.MDPaymentTerm:
            this.client.UserCfg.MDPTSplitterDistance = this.Parent.DataSplitContainer.SplitterDistance;
            break;
          case ModeActionEnum.MDCurrency:
            this.client.UserCfg.MDCurrencySplitterDistance = this.Parent.DataSplitContainer.SplitterDistance;
            break;
        }
      }

      // Reset early so that a repeated call stops at the first check.
      this.modeEnum = ModeActionEnum.None;
      this.Parent.DataSplitContainer.Panel1.Controls.Clear();
      this.Parent.DataSplitContainer.Panel2.Controls.Clear();
      this.Parent.DataSplitContainer.Panel2Collapsed = true;
      if (this.dvManager != null)
      {
        // The grid is disposed while dg_Detail still points to it, because the Disposed handlers
        // set up in CreateManager read this.dg_Detail to unhook their events; clearing the field
        // first would leave them nothing to unhook from.
        if (this.dg_Detail != null)
        {
          this.dg_Detail.Dispose(); this.dg_Detail = null;
        }
        this.dvManager.Dispose();
        this.dvManager = null;
      }

    }
    /// <summary>
    /// Builds the page for _mode. The mode picks the data view manager, three modes also build a
    /// detail grid, and both are then placed in the split container. A mode with no case builds
    /// nothing and leaves the panels empty, as after a null selection.
    /// </summary>
    private void CreateManager()
    {
      modeEnum = this._mode == null ? ModeActionEnum.None : (ModeActionEnum)this._mode.ActionEnum;
      int dataSplitterPosition = 0;

      // The synchronization toolbar is shown only in debug mode and only on the currency page;
      // outside debug mode it keeps the hidden state it was created with.
      if (TzTypesSettings.isDebugMode)
      {
        this.currencyBar.Visible = (this.modeEnum == ModeActionEnum.MDCurrency);
      }

      switch (this.modeEnum)
      {
        case ModeActionEnum.MDCountry:
          this.dvManager = new TzCountryDVManager(this.ui, TzDataViewMode.List);
          break;

        case ModeActionEnum.MDCurrency:
          // Currency detail grid: from-date and rate are editable, while user and modify date are
          // read-only and filled from server answers. Location and Size are set, but Dock Fill
          // makes the grid fill its panel.
          this.dg_Detail = new TzGrid();
          dg_Detail.CanSearch = true;
          this.dg_Detail.Dock = DockStyle.Fill;
          this.dg_Detail.Name = "grid_CurrencyRate";
          this.dg_Detail.Location = new Point(this.ui.DataPaneSize.Width / 4 + 4, 0);
          this.dg_Detail.Size = new Size(3 * this.ui.DataPaneSize.Width / 4 - 4, this.ui.DataPaneSize.Height);
          this.dg_Detail.Enabled = false;
          TzColumn cl = new TzColumn("fromDate", "From Date");
          cl.Width = 100;
          cl.EditControl = new TzGridDatePicker();
          cl.CaptionID = 8500;
          this.dg_Detail.Columns.Add(cl);
          // Called after the grid is named grid_CurrencyRate and has its from-date column, both of
          // which HandleCurrencyRate needs.
          this.HandleCurrencyRate();
          TzGridNumberEdit edit = new TzGridNumberEdit();
          edit.InputType = TzInputType.Decimal;
          // A new rate defaults to 1; the default is set on both the editor and the column's edit
          // info.
          edit.DefaultValue = Decimal.One;
          cl = new TzColumn("rate", "Rate");
          cl.Width = 80;
          cl.EditControl = edit;
          cl.IEditInfo.DefaultValue = 1;
          cl.CaptionID = 6709;
          this.dg_Detail.Columns.Add(cl);
          cl = new TzColumn("user", "User");
          cl.Width = 75;
          cl.AllowEdit = false;
          cl.CaptionID = 3072;
          this.dg_Detail.Columns.Add(cl);
          cl = new TzColumn("modifyDate", "Modify Date");
          cl.AllowEdit = false;
          cl.Width = 75;
          cl.EditControl = new TzGridDatePicker();
          cl.CaptionID = 3071;
          this.dg_Detail.Columns.Add(cl);

          // Saved splitter distance for this page; it stays 0 without a user configuration, and 0
          // later means half the container width.
          if (this.client.UserCfg != null)
          {
            dataSplitterPosition = this.client.UserCfg.MDCurrencySplitterDistance;
          }

          // The row events save to the server, and the client's currency rate event refills the
          // grid. The Disposed handler unhooks all four, so disposing the grid in DoneManager
          // leaves no handler of this page on the client.
          this.dg_Detail.BeforeRowCreated += new RowBeforeEventHandler(this.dg_CurrencyRate_BeforeRowCreated);
          this.dg_Detail.BeforeRowEdited += new RowBeforeEditedEventHandler(this.dg_CurrencyRate_BeforeRowEdited);
          this.dg_Detail.BeforeRowsDeleted += new RowsBeforeEventHandler(this.dg_CurrencyRate_BeforeRowDeleted);
          this.client.OnMDGetCurrencyRates += new DataSetEventHandler(Manager_OnMDGetCurrencyRates);
          this.dg_Detail.Disposed += (obj, args) =>
          {
            this.dg_Detail.BeforeRowCreated -= new RowBeforeEventHandler(this.dg_CurrencyRate_BeforeRowCreated);
            this.dg_Detail.BeforeRowEdited -= new RowBeforeEditedEventHandler(this.dg_CurrencyRate_BeforeRowEdited);
            this.dg_Detail.BeforeRowsDeleted -= new RowsBeforeEventHandler(this.dg_CurrencyRate_BeforeRowDeleted);
            this.client.OnMDGetCurrencyRates -= new DataSetEventHandler(Manager_OnMDGetCurrencyRates);
          };
          // The currency manager is given the detail grid as well as the UI.
          this.dvManager = new TzCurrencyDVManager(this.ui, TzDataViewMode.List, this.dg_Detail);
          break;

        case ModeActionEnum.MDLanguage:
          this.dvManager = new TzLanguageDVManager(this.ui, TzDataViewMode.List);
          break;

        case ModeActionEnum.MDBank:
          this.dvManager = new TzBankDVManager(this.ui, TzDataViewMode.List);
          break;

        case ModeActionEnum.MDInternalBankAccount:
          this.dvManager = new TzBankAccountDVManager(this.ui, TzDataViewMode.List);
          break;

        case ModeActionEnum.MDDepreciation:
          this.dvManager = new TzDepreciationDVManager(this.ui, TzDataViewMode.List);
          break;

        case ModeActionEnum.MDInterestRate:
          // Interest rate detail grid: from-date, credit and debit, all editable. It is built like
          // the currency grid but has no fiscal year limit on its date.
          this.dg_Detail = new TzGrid();
          dg_Detail.CanSearch = true;
          this.dg_Detail.Dock = DockStyle.Fill;
          this.dg_Detail.Name = "grid_InterestRate";
          this.dg_Detail.Location = new Point(this.ui.DataPaneSize.Width / 4 + 4, 0);
          this.dg_Detail.Size = new Size(3 * this.ui.DataPaneSize.Width / 4 - 4, this.ui.DataPaneSize.Height);
          this.dg_Detail.Enabled = false;
          TzGridDatePicker dtpBegin = new TzGridDatePicker();
          cl = new TzColumn("fromDate", "From Date");
          cl.Width = 100;
          cl.EditControl = dtpBegin;
          cl.CaptionID = 8500;
          this.dg_Detail.Columns.Add(cl);
          TzGridNumberEdit txbCredit = new TzGridNumberEdit();
          txbCredit.InputType = TzInputType.Decimal;
          cl = new TzColumn("credit", "Credit");
          cl.Width = 80;
          cl.EditControl = txbCredit;
          cl.CaptionID = 8501;
          this.dg_Detail.Columns.Add(cl);
          TzGridNumberEdit txbDebit = new TzGridNumberEdit();
          txbDebit.InputType = TzInputType.Decimal;
          cl = new TzColumn("debit", "Debit");
          cl.Width = 80;
          cl.EditControl = txbDebit;
          cl.CaptionID = 8502;
          this.dg_Detail.Columns.Add(cl);

          if (this.client.UserCfg != null)
          {
            dataSplitterPosition = this.client.UserCfg.MDIRSplitterDistance;
          }

          this.dg_Detail.BeforeRowCreated += new RowBeforeEventHandler(this.dg_InterestRate_BeforeRowCreated);
          this.dg_Detail.BeforeRowEdited += new RowBeforeEditedEventHandler(this.dg_InterestRate_BeforeRowEdited);
          this.dg_Detail.BeforeRowsDeleted += new RowsBeforeEventHandler(this.dg_InterestRate_BeforeRowDeleted);
          this.client.OnMDGetInterestRates += new DataSetEventHandler(Manager_OnMDGetInterestRates);
          this.dg_Detail.Disposed += (obj, args) =>
          {
            this.dg_Detail.BeforeRowCreated -= new RowBeforeEventHandler(this.dg_InterestRate_BeforeRowCreated);
            this.dg_Detail.BeforeRowEdited -= new RowBeforeEditedEventHandler(this.dg_InterestRate_BeforeRowEdited);
            this.dg_Detail.BeforeRowsDeleted -= new RowsBeforeEventHandler(this.dg_InterestRate_BeforeRowDeleted);
            this.client.OnMDGetInterestRates -= new DataSetEventHandler(Manager_OnMDGetInterestRates);
          };
          this.dvManager = new TzInterestDVManager(this.ui, TzDataViewMode.List, this.dg_Detail);
          break;

        case ModeActionEnum.MDNumberRange:
          this.dvManager = new TzNumRangeDVManager(this.ui, TzDataViewMode.List);
          break;

        case ModeActionEnum.MDPartner:
          this.dvManager = new TzPartnerDVManager(this.ui, TzDataViewMode.List);
          break;

        case ModeActionEnum.MDPaymentType:
          this.dvManager = new TzPayTypeDVManager(this.ui, TzDataViewMode.List);
          break;

        case ModeActionEnum.MDPaymentTerm:
          // Payment term detail grid: days and a discount percent per row. It is sized 300 wide
          // but docked to fill its panel.
          this.dg_Detail = new TzGrid();
          dg_Detail.CanSearch = true;
          this.dg_Detail.Name = "grid_PayTermDetail";
          this.dg_Detail.Dock = DockStyle.Fill;
          this.dg_Detail.Location = new Point(0, 0);
          this.dg_Detail.Size = new Size(300, ui.DataPaneSize.Height);
          TzGridNumberEdit days = new TzGridNumberEdit();
          days.InputType = TzInputType.Integer;
          cl = new TzColumn("withinDays", "Within Days");
          cl.Width = 70;
          cl.EditControl = days;
          cl.CaptionID = 9800;
          this.dg_Detail.Columns.Add(cl);
          TzGridNumberEdit discount = new TzGridNumberEdit();
          discount.InputType = TzInputType.Percent;
          cl = new TzColumn("discount", "Discount");
          cl.Width = 70;
          cl.EditControl = discount;
          cl.CaptionID = 9801;
          this.dg_Detail.Columns.Add(cl);

          if (this.client.UserCfg != null)
          {
            dataSplitterPosition = this.client.UserCfg.MDPTSplitterDistance;
          }

          // Disabled here, as are the other two detail grids.
          this.dg_Detail.Enabled = false;
          this.dg_Detail.BeforeRowCreated += new RowBeforeEventHandler(this.dg_PayTermDetail_BeforeRowCreated);
          this.dg_Detail.BeforeRowEdited += new RowBeforeEditedEventHandler(this.dg_PayTermDetail_BeforeRowEdited);
          this.dg_Detail.BeforeRowsDeleted += new RowsBeforeEventHandler(this.dg_PayTermDetail_BeforeRowDeleted);
          this.client.OnMDGetPayTermDetails += new DataSetEventHandler(Manager_OnMDGetPayTermDetails);
          this.dg_Detail.Disposed += (obj, args) =>
          {
            this.dg_Detail.BeforeRowCreated -= new RowBeforeEventHandler(this.dg_PayTermDetail_BeforeRowCreated);
            this.dg_Detail.BeforeRowEdited -= new RowBeforeEditedEventHandler(this.dg_PayTermDetail_BeforeRowEdited);
            this.dg_Detail.BeforeRowsDeleted -= new RowsBeforeEventHandler(this.dg_PayTermDetail_BeforeRowDeleted);
            this.client.OnMDGetPayTermDetails -= new DataSetEventHandler(Manager_OnMDGetPayTermDetails);
          };
          this.dvManager = new TzPayTermDVManager(this.ui, TzDataViewMode.List, this.dg_Detail);
          break;

        case ModeActionEnum.MDReminderFee:
          this.dvManager = new TzReminderFeeDVManager(this.ui, TzDataViewMode.List);
          break;

        case ModeActionEnum.MDVATCode:
          this.dvManager = new TzVATDVManager(this.ui, TzDataViewMode.List);
          break;

        case ModeActionEnum.MDZipCode:
          this.dvManager = new TzZipCodeDVManager(this.ui, TzDataViewMode.List);
          break;

        default:
          break;
      }

      // Help, link highlight and layout run only when a manager was built.
      if (this.dvManager != null)
      {
        //Setup HelpID
        TzHelpTopic newHelpID = this.dvManager.HelpTopic;
        // A page without its own help topic keeps the previous helpID.
        if (newHelpID != TzHelpTopic.None)
        {
          this.helpID = newHelpID;
          this.helpProvider.SetHelpKeyword(this, this.helpID);
        }

        // Marks this page's node as the selected speed link in the parent.
        this.Parent.SelectedLink = this._mode;

        this.dvManager.GridPane.Location = new Point(0, 0);
        this.dvManager.GridPane.Size = this.ui.DataPaneSize;
        this.dvManager.GridPane.Dock = DockStyle.Fill;
        this.Parent.DataSplitContainer.Panel1.Controls.Add(this.dvManager.GridPane);
        // Panel2 is collapsed first and opened again only when a detail grid exists.
        this.Parent.DataSplitContainer.Panel2Collapsed = true;
        if (this.dg_Detail != null)
        {
          this.Parent.DataSplitContainer.Panel2.Controls.Add(this.dg_Detail);
          this.Parent.DataSplitContainer.Panel2Collapsed = false;
          // Without a user configuration the splitter distance is left untouched.
          if (this.client.UserCfg != null)
          {
            // With a saved value it is restored; otherwise, for a container 800 wide, the splitter
            // goes to 400.
            if (dataSplitterPosition > 0)
              this.ui.DataSplitContainer.SplitterDistance = dataSplitterPosition;
            else
              this.ui.DataSplitContainer.SplitterDistance = this.ui.DataSplitContainer.Width / 2;
          }
        }
      }
    }
    /// <summary>
    /// Entry point for speed links. It runs base.Go with the first-node selection turned off, then
    /// selects the requested node. If base.Go returns false, no node is selected and false is
    /// returned. The finally block turns selection back on even if Go throws.
    /// </summary>
    public new bool GoMode(SubMode node)
    {
      try
      {
        this.isSelectNode = false;

        if (!base.Go())
          return false;

        this.tv_MasterData.SelectedNode = node;
      }
      finally
      {
        this.isSelectNode = true;
      }
      return true;
    }
    #endregion

    #region Events

    private void Instance_AccessUpdated()
    {
    }
    /// <summary>
    /// Rebuilds the page on every selection change. The old page is torn down before _mode changes,
    /// because DoneManager works from modeEnum and CreateManager then recomputes it from the new
    /// _mode. A null selection leaves both panels empty.
    /// </summary>
    private void tv_MasterData_NodeSelected(object sender, TreeViewEventArgs e)
    {
      this.DoneManager();
      this._mode = this.tv_MasterData.SelectedNode as SubMode;
      this.CreateManager();

      // Focus goes back to the tree after the data panes are rebuilt.
      this.tv_MasterData.Focus();
    }

    #region Events MDPayTermDetail

    /// <summary>
    /// Saves a new detail row before the grid adds it. The payment term selected in the main grid
    /// supplies payTermID, the row's days and discount are sent with SetPayTermDetail, and the row
    /// returned by the server becomes the grid row's Tag for later edits. Without a selected
    /// payment term, or on a server error, creation is cancelled.
    /// </summary>
    private void dg_PayTermDetail_BeforeRowCreated(GridEventArgs args, TzRow row)
    {
      if (this.dvManager.Grid.SelectedRow != null)
      {
        TzDataRow dr = this.dvManager.Grid.SelectedRow.Tag as TzDataRow;
        TzDataRow drPayTermDetail = new TzDataRow(TzTable.PayTermDetail);
        drPayTermDetail[TzPayTermDetailFilter.PayTermID].Value = dr["payTermID"].Value;
        drPayTermDetail[TzPayTermDetailFilter.WithinDays].Value = row["withinDays"].Value;
        drPayTermDetail[TzPayTermDetailFilter.Discount].Value = row["discount"].Value;
        using (TzQuery qry = new TzQuery(this, TzCommand.SetPayTermDetail))
        {
          qry.DS.Tables.Add(drPayTermDetail.ExportToDataTable());
          using (TzQuery qryRes = this.client.ProcessQuery(qry))
          {
              if (qryRes.Result != TzCommandError.None)
              {
                  args.Cancel = true;
                  return;
              }
              // The server's copy replaces the locally built row, so fields it fills in are kept
              // in the Tag.
              drPayTermDetail = new TzDataRow(qryRes.DS.Tables[TzTable.PayTermDetail.ToString()].Rows[0]);
              row.Tag = drPayTermDetail;
          }
        }
      }
      else
      {
        args.Cancel = true;
        return;
      }
    }

    /// <summary>
    /// Copies every editable value, not only the column named in columnName, into the tagged data
    /// row and sends it again. A server error cancels the edit; on success the Tag becomes the
    /// server's row.
    /// </summary>
    private void dg_PayTermDetail_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
    {
      TzDataRow dr = row.Tag as TzDataRow;
      dr["withinDays"].Value = row["withinDays"].Value;
      dr["discount"].Value = row["discount"].Value;
      using (TzQuery qry = new TzQuery(this, TzCommand.SetPayTermDetail))
      {
        qry.DS.Tables.Add(dr.ExportToDataTable());
        using (TzQuery qryRes = this.client.ProcessQuery(qry))
        {
            if (qryRes.Result != TzCommandError.None)
            {
                args.Cancel = true;
                return;
            }
            dr = new TzDataRow(qryRes.DS.Tables[TzTable.PayTermDetail.ToString()].Rows[0]);
            row.Tag = dr;
        }
      }
    }


    /// <summary>
    /// The result of RemoveRows is used directly as the cancel flag, so a true result keeps the
    /// rows in the grid.
    /// </summary>
    private void dg_PayTermDetail_BeforeRowDeleted(GridRowsEventArgs args, TzRow[] rows)
    {
        args.Cancel = TzDataViewManager.RemoveRows(rows, TzCommand.DeletePayTermDetail, null);
    }
    /// <summary>
    /// Refills the detail grid from the PayTermDetail table of a client data set. Each row gets its
    /// data row as Tag, all rows are added in one batch between BeginUpdate and EndUpdate, and the
    /// first row is then selected.
    /// </summary>
    private void Manager_OnMDGetPayTermDetails(DataSet ds)
    {
      TzDataTable payTermDets = new TzDataTable(ds.Tables["PayTermDetail"]);

      dg_Detail.BeginUpdate();
      dg_Detail.ClearRows();

      ArrayList rows = new ArrayList(payTermDets.Rows.Count);
      foreach (TzDataRow dr in payTermDets.Rows)
      {
        TzRow row = dg_Detail.NewRow();
        row.Tag = dr;
        row["withinDays"].Value = dr[TzPayTermDetailFilter.WithinDays].IntValue;
        row["discount"].Value = dr[TzPayTermDetailFilter.Discount].DecimalValue;
        rows.Add(row);

      }
      dg_Detail.Rows.AddRange(rows);
      dg_Detail.EndUpdate();
      this.dg_Detail.SelectFirstRow();
    }

    #endregion

    #region Events MDInterestRate

    /// <summary>
    /// Same flow as creating a payment term row, but the parent key comes from the selected row's
    /// PKey and from-date, debit and credit are sent with SetInterestRate.
    /// </summary>
    private void dg_InterestRate_BeforeRowCreated(GridEventArgs args, TzRow row)
    {
      if (this.dvManager.Grid.SelectedRow != null)
      {
        TzDataRow dr = this.dvManager.Grid.SelectedRow.Tag as TzDataRow;
        TzDataRow drInterestRate = new TzDataRow(TzTable.InterestRate);
        drInterestRate[TzInterestRateFilter.IntRateID].Value = dr.PKey.IntValue;
        drInterestRate[TzInterestRateFilter.Debit].Value = row["debit"].Value;
        drInterestRate[TzInterestRateFilter.Credit].Value = row["credit"].Value;
        drInterestRate[TzInterestRateFilter.FromDate].Value = row["fromDate"].Value;
        using (TzQuery qry = new TzQuery(this, TzCommand.SetInterestRate))
        {
          qry.DS.Tables.Add(drInterestRate.ExportToDataTable());
          using (TzQuery qryRes = this.client.ProcessQuery(qry))
          {
              if (qryRes.Result != TzCommandError.None)
              {
                  args.Cancel = true;
                  return;
              }
              drInterestRate = new TzDataRow(qryRes.DS.Tables[TzTable.InterestRate.ToString()].Rows[0]);
              row.Tag = drInterestRate;
          }
        }
      }
      else
      {
        args.Cancel = true;
        return;
      }
    }

    /// <summary>
    /// Copies from-date, debit and credit into the tagged data row and resends it with
    /// SetInterestRate. A server error cancels the edit; on success the Tag becomes the returned
    /// row.
    /// </summary>
    private void dg_InterestRate_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
    {
      TzDataRow dr = row.Tag as TzDataRow;
      dr[TzInterestRateFilter.FromDate].Value = row["fromDate"].Value;
      dr[TzInterestRateFilter.Debit].Value = row["debit"].Value;
      dr[TzInterestRateFilter.Credit].Value = row["credit"].Value;
      using (TzQuery qry = new TzQuery(this, TzCommand.SetInterestRate))
      {
        qry.DS.Tables.Add(dr.ExportToDataTable());
        using (TzQuery qryRes = this.client.ProcessQuery(qry))
        {
            if (qryRes.Result != TzCommandError.None)
            {
                args.Cancel = true;
                return;
            }
            dr = new TzDataRow(qryRes.DS.Tables[TzTable.InterestRate.ToString()].Rows[0]);
            row.Tag = dr;
        }
      }
    }

    /// <summary>
    /// A true result from RemoveRows cancels the grid's delete.
    /// </summary>
    private void dg_InterestRate_BeforeRowDeleted(GridRowsEventArgs args, TzRow[] rows)
    {
        args.Cancel = TzDataViewManager.RemoveRows(rows, TzCommand.DeleteInterestRate, null);
    }
    /// <summary>
    /// Rebuilds the interest rate rows from the InterestRate table, adds them in one batch and
    /// selects the first.
    /// </summary>
    private void Manager_OnMDGetInterestRates(DataSet ds)
    {
      TzDataTable intRates = new TzDataTable(ds.Tables["InterestRate"]);

      TzRow row = null;
      this.dg_Detail.BeginUpdate();
      this.dg_Detail.ClearRows();

      ArrayList rows = new ArrayList(intRates.Rows.Count);
      foreach (TzDataRow dr in intRates.Rows)
      {
        row = this.dg_Detail.NewRow();
        row.Tag = dr;
        row["fromDate"].Value = dr[TzInterestRateFilter.FromDate].DateTimeValue;
        row["debit"].Value = dr[TzInterestRateFilter.Debit].DecimalValue;
        row["credit"].Value = dr[TzInterestRateFilter.Credit].DecimalValue;
        rows.Add(row);

      }
      this.dg_Detail.Rows.AddRange(rows);
      this.dg_Detail.EndUpdate();
      this.dg_Detail.SelectFirstRow();
    }
    #endregion

    #region Events MDCurrencyRate

    /// <summary>
    /// Same flow as the other creation handlers, keyed by the selected currency's PKey. The
    /// server's answer also fills the read-only user and modify date cells.
    /// </summary>
    private void dg_CurrencyRate_BeforeRowCreated(GridEventArgs args, TzRow row)
    {
      if (this.dvManager.Grid.SelectedRow != null)
      {
        TzDataRow dr = this.dvManager.Grid.SelectedRow.Tag as TzDataRow;
        TzDataRow drCurrencyRate = new TzDataRow(TzTable.CurrencyRate);
        drCurrencyRate[TzCurrencyRateFilter.CurrencyID].Value = dr.PKey.IntValue;
        drCurrencyRate[TzCurrencyRateFilter.Rate].Value = row["rate"].Value;
        drCurrencyRate[TzCurrencyRateFilter.FromDate].Value = row["fromDate"].Value;
        using (TzQuery qry = new TzQuery(this, TzCommand.SetCurrencyRate))
        {
          qry.DS.Tables.Add(drCurrencyRate.ExportToDataTable());
          using (TzQuery qryRes = this.client.ProcessQuery(qry))
          {
              if (qryRes.Result != TzCommandError.None)
              {
                  args.Cancel = true;
                  return;
              }
              drCurrencyRate = new TzDataRow(qryRes.DS.Tables[TzTable.CurrencyRate.ToString()].Rows[0]);
              row.Tag = drCurrencyRate;
              // User and modify date come only from the server result, never from what was typed.
              row["user"].Value = drCurrencyRate[TzCurrencyRateFrnFilter.UserShort].StringTrimValue;
              row["modifyDate"].Value = drCurrencyRate[TzCurrencyRateFilter.ModifyDate].DateTimeValue;
          }
        }
      }
      else
      {
        args.Cancel = true;
        return;
      }
    }

    /// <summary>
    /// Only from-date and rate are copied back, because user and modify date are read-only. The
    /// returned row refreshes those two cells and becomes the new Tag.
    /// </summary>
    private void dg_CurrencyRate_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
    {
      TzDataRow dr = row.Tag as TzDataRow;
      dr[TzCurrencyRateFilter.FromDate].Value = row["fromDate"].Value;
      dr[TzCurrencyRateFilter.Rate].Value = row["rate"].Value;
      using (TzQuery qry = new TzQuery(this, TzCommand.SetCurrencyRate))
      {
        qry.DS.Tables.Add(dr.ExportToDataTable());
        using (TzQuery qryRes = this.client.ProcessQuery(qry))
        {
            if (qryRes.Result != TzCommandError.None)
            {
                args.Cancel = true;
                return;
            }
            dr = new TzDataRow(qryRes.DS.Tables[TzTable.CurrencyRate.ToString()].Rows[0]);
            row["user"].Value = dr[TzCurrencyRateFrnFilter.UserShort].StringTrimValue;
            row["modifyDate"].Value = dr[TzCurrencyRateFilter.ModifyDate].DateTimeValue;
            row.Tag = dr;
        }
      }
    }

    /// <summary>
    /// A true result from RemoveRows cancels the grid's delete.
    /// </summary>
    private void dg_CurrencyRate_BeforeRowDeleted(GridRowsEventArgs args, TzRow[] rows)
    {
        args.Cancel = TzDataViewManager.RemoveRows(rows, TzCommand.DeleteCurrencyRate, null);
    }
    /// <summary>
    /// Rebuilds the currency rate rows, including user and modify date, from the CurrencyRate
    /// table, adds them in one batch and selects the first.
    /// </summary>
    private void Manager_OnMDGetCurrencyRates(DataSet ds)
    {
      TzDataTable currencyRates = new TzDataTable(ds.Tables["CurrencyRate"]);

      TzRow row = null;
      this.dg_Detail.BeginUpdate();
      this.dg_Detail.ClearRows();

      ArrayList rows = new ArrayList(currencyRates.Rows.Count);
      foreach (TzDataRow dr in currencyRates.Rows)
      {
        row = this.dg_Detail.NewRow();
        row.Tag = dr;
        row["fromDate"].Value = dr[TzCurrencyRateFilter.FromDate].DateTimeValue;
        row["rate"].Value = dr[TzCurrencyRateFilter.Rate].DecimalValue;
        row["user"].Value = dr[TzCurrencyRateFrnFilter.UserShort].StringTrimValue;
        row["modifyDate"].Value = dr[TzCurrencyRateFilter.ModifyDate].DateTimeValue;
        rows.Add(row);

      }
      this.dg_Detail.Rows.AddRange(rows);
      this.dg_Detail.EndUpdate();
      this.dg_Detail.SelectFirstRow();
    }
    #endregion

    /// <summary>
    /// Opens the rate synchronization dialog modally for the current client; the using block
    /// disposes it when the dialog closes.
    /// </summary>
    private void synchRate_Click(object sender, System.EventArgs e)
    {
      using (TzFormSyncCurrency frmSynch = new TzFormSyncCurrency(this.client))
      {
        frmSynch.ShowDialog(this);
      }
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Creates the tree, docks it to fill the pane's panel and sets the pane's name and size, with
    /// layout suspended on the panel until all settings are made.
    /// </summary>
    private void InitializeComponent()
    {
      this.tv_MasterData = new TzTreeView();
      this.m_Panel.SuspendLayout();
      // 
      // tv_MasterData
      // 
      this.tv_MasterData.BorderStyle = BorderStyle.None;
      this.tv_MasterData.Dock = DockStyle.Fill;
      this.tv_MasterData.FullRowSelect = true;
      this.tv_MasterData.HideSelection = false;
      this.tv_MasterData.ImageIndex = -1;
      this.tv_MasterData.Location = new Point(0, 0);
      this.tv_MasterData.Name = "tv_MasterData";
      this.tv_MasterData.SelectedImageIndex = -1;
      this.tv_MasterData.Size = new Size(216, 336);
      this.tv_MasterData.TabIndex = 1;
      this.m_Panel.Controls.Add(this.tv_MasterData);
      // 
      // TzMasterDataNavPane
      // 
      this.Name = "TzMasterDataNavPane";
      this.Size = new Size(216, 336);
      this.m_Panel.ResumeLayout(false);
    }
    #endregion

    #region SubClasses
    /// <summary>
    /// Tree node and speed link for one master data page. It carries the mode that CreateManager
    /// switches on and routes Go back to the owning pane.
    /// </summary>
    public class SubMode : TzTreeNode, ISpeedLink
    {
      private ModeActionEnum actionEnum;
      private TzMasterDataNavPane navPane;

      public SubMode(TzMasterDataNavPane navPane,
                      Enum licenseType, Enum accessType, ModeActionEnum actionEnum)
        : base("", licenseType, accessType)
      {
        // The display text and its localization ID come from the attribute on the mode value, and
        // the node's Name is the mode's enum name.
        TzLocalizationAttribute locAttr = TzAttributProvider.GetLocalizationAttribute(actionEnum);
        this.Name = actionEnum.ToString();
        this.Text = locAttr.Text;
        this.TextID = locAttr.LocalizationID;
        this.navPane = navPane;
        this.actionEnum = actionEnum;

      }

      /// <summary>
      /// A page has no sub-links, so a new empty list is returned on each call.
      /// </summary>
      public List<ISpeedLink> Links
      {
        get
        {
          return new List<ISpeedLink>();
        }
      }
      public Enum ActionEnum
      {
        get
        {
          return this.actionEnum;
        }
      }

      /// <summary>
      /// Uses the owning pane's image through ParentLink.
      /// </summary>
      public Image Image
      {
        get
        {
          return this.ParentLink.Image;
        }
      }
      public ISpeedLink ParentLink
      {
        get
        {
          return this.navPane;
        }
      }

      /// <summary>
      /// Activates this page through the pane's GoMode, which returns false if the pane cannot be
      /// entered.
      /// </summary>
      public bool Go()
      {
        return this.navPane.GoMode(this);
      }

      /// <summary>
      /// The ISpeedLink members return the node's localized text and text ID from the base tree
      /// node.
      /// </summary>
      int ISpeedLink.TextID
      {
        get
        {
          return base.TextID;
        }
      }

      string ISpeedLink.Text
      {
        get
        {
          return base.Text;
        }
      }
    }
    #endregion
  }
}
