namespace PelvaTor.Action.GeneralLedger
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using PelriDor;
  using IxtaVik;

  /// <summary>
  /// Navigation pane showing the balance sheet.
  /// </summary>
  public class TzBalanceSheetNavPane : TzNavPane
  {
    private TzBalanceSheet balanceSheet;

    /// <summary>
    /// COA Form Control of the Balance Sheet.
    /// </summary>
    private TzFormCOAElement coaForm;

    private TzCOATree coaTree;
    /// <summary>
    /// The flag starts true so the first fill is a full reload. GetBalanceSheet clears it on every
    /// call, whether or not data was fetched.
    /// </summary>
    private bool reload = true;

    public TzBalanceSheetNavPane(PelriDor.UI ui) : base(ui, ModeActionEnum.BalanceSheetMode, TzLicenseItemType.None, TzAccessArea.ExternalReporting, TzHelpTopic.TransactionReportNavPane)
    {
    }

    protected override void InitControl()
    {
      base.InitControl();
      this.InitializeComponent();
    }

    protected override void DoneControl()
    {
      base.DoneControl();
    }

    /// <summary>
    /// A BalanceSheet is shown in the InfoPane.
    /// </summary>
    protected override void InitMode()
    {
      base.InitMode();
      // A new sheet is built on every InitMode and disposed in DoneMode. coaForm and coaTree are
      // taken from it, so they share its lifetime and are nulled together with it.
      this.balanceSheet = new TzBalanceSheet();
      this.balanceSheet.Location = System.Drawing.Point.Empty;
      this.balanceSheet.Size = this.Parent.DataPaneSize;
      this.balanceSheet.Dock = DockStyle.Fill;

      this.coaForm = this.balanceSheet.CoaForm;
      this.coaTree = this.balanceSheet.CoaTree;

      // The COA tree goes into this pane's own panel, while the sheet itself fills the data pane.
      this.m_Panel.Controls.Add(this.coaTree);
      this.Parent.DataControlAdd(this.balanceSheet);
      this.Parent.AddBar(this.balanceSheet.ToolBar);

      // This event is subscribed through the type name, so it must be removed in DoneMode.
      // Otherwise a disposed pane would still receive saves.
      TzTransactionForm.TransactionSaved += this.TransactionForm_TransactionSaved;
      // The client may be null here. The same check guards the removal in DoneMode.
      if (this.client != null)
      {
        this.client.OnDeleteTransaction += this.client_OnDeleteTransaction;
      }

      this.dataViewManager = new TzPostingDVManager(
        this.ui,
        (TzDataViewMode.PostingReport
        | TzDataViewMode.ImgSmallMode),
        TzDVStateEnum.CalendarYearMode,
        false,
        true);
      this.dataViewManager.DataViewChanged += this.dvManager_DataViewChanged;

      this.reload = true;
      this.GetBalanceSheet();
    }

    /// <summary>
    /// Terminates the BalanceSheetNavPane opreation.
    /// </summary>
    protected override void DoneMode()
    {
      if (this.balanceSheet != null)
      {
        // The sheet runs StateProcessing while it and its handlers are still live, before anything
        // is unsubscribed or disposed.
        this.balanceSheet.StateProcessing();
      }

      TzTransactionForm.TransactionSaved -= this.TransactionForm_TransactionSaved;
      if (this.client != null)
      {
        this.client.OnDeleteTransaction -= this.client_OnDeleteTransaction;
      }

      base.DoneMode();

      this.DoneDVManager();
      if (this.balanceSheet != null)
      {
        this.Parent.DataControlRemove(this.balanceSheet, false);
        this.Parent.RemoveBar(this.balanceSheet.ToolBar);
        this.balanceSheet.Dispose();
        this.balanceSheet = null;
        this.coaForm = null;
        this.coaTree = null;
      }
    }

    /// <summary>
    /// Terminates the DVManager.
    /// </summary>
    protected override void DoneDVManager()
    {
      if (this.dataViewManager != null)
      {
        this.dataViewManager.DataViewChanged -= this.dvManager_DataViewChanged;
        this.dataViewManager.Dispose();
        this.dataViewManager = null;
      }
    }

    /// <summary>
    /// Before change the Client the BalanceSheet should be state processed.
    /// </summary>
    protected override void OnBeforeClientChanged()
    {
      // State is processed only for the selected pane; an unselected pane has nothing current to
      // process.
      if (this.balanceSheet != null && this.Selected)
      {
        this.balanceSheet.StateProcessing();
      }

      base.OnBeforeClientChanged();
    }

    /// <summary>
    /// Handler for the client change event; forces a reload of the balance sheet.
    /// </summary>
    protected override void OnClientChanged()
    {
      // The flag is set before the base call so that any refresh reached from it already asks for
      // a full reload.
      this.reload = true;
      base.OnClientChanged();
    }

    /// <summary>
    /// Handler for the change of the fiscal year.
    /// </summary>
    protected override void OnFiscalYearChanged()
    {
      base.OnFiscalYearChanged();
    }

    /// <summary>
    /// Handler for the TransactionImport.
    /// </summary>
    protected override void OnImport()
    {
      this.GetBalanceSheet();
    }

    /// <summary>
    /// Fills the balance sheet with data if the pane is selected.
    /// </summary>
    private void GetBalanceSheet()
    {
      // When the pane is not selected, nothing is fetched.
      if (this.balanceSheet != null && this.Selected)
      {
        this.balanceSheet.GetData(this.reload);
      }

      this.reload = false;
    }

    /// <summary>
    /// Retrieves a balance sheet with the current configured criterias.
    /// </summary>
    /// <param name="query">Occured query, which is not necessary.</param>
    private void TransactionForm_TransactionSaved(IxtaVik.TzQuery query)
    {
      // The query argument is ignored. A saved transaction simply refreshes with the current
      // reload flag.
      this.GetBalanceSheet();
    }

    /// <summary>
    /// Handler for the delete transaction event.
    /// </summary>
    /// <param name="query">TzQuery, not used in fucnction.</param>
    private void client_OnDeleteTransaction(IxtaVik.TzQuery query)
    {
      this.GetBalanceSheet();
    }

    /// <summary>
    /// Handler for the data view changed event.
    /// </summary>
    /// <param name="sender">sender object of the event.</param>
    /// <param name="e">arguments for this event.</param>
    private void dvManager_DataViewChanged(object sender, EventArgs e)
    {
      this.GetBalanceSheet();
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();

      //
      // TzBalanceSheetNavPane
      //
      this.Name = "TzBalanceSheetNavPane";
      this.Size = new System.Drawing.Size(161, 268);
      this.ResumeLayout(false);
    }
  }
}
