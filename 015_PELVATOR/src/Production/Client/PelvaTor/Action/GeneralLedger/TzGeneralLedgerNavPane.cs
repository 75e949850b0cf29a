using System;

namespace PelvaTor.Action.GeneralLedger
{
  using System.Collections.Generic;
  using System.Data;
  using System.Drawing;
  using System.IO;
  using System.Linq;
  using System.Threading;
  using System.Threading.Tasks;
  using System.Windows.Forms;
  using PelriDor;
  using IxtaVik;

  /// <summary>
  /// TzGeneralLedgerNavPane provides the new situational Design.
  /// </summary>
  public class TzGeneralLedgerNavPane : TzTransactionNavPane
  {
    /// <summary>
    /// Toolbar of the general ledger.
    /// </summary>
    private TzToolStrip toolbar;
    /// <summary>
    /// All toolbar items are recreated on every InitMode and disposed in DoneMode.
    /// </summary>
    private TzToolStripDropDownButton tb_NewTransaction;
    private TzToolStripButton tb_CreateBackpostings;
    private ToolStripSeparator mi_Separator;
    private ToolStripSeparator mi_SecondSeparator;
    private TzToolStripButton tb_CheckDMSTransaction;

    /// <summary>
    /// The noSubMode deadline is a radio button specification of the UIPane.
    /// </summary>
    private UIPaneItemSubMode noSubMode;

    /// <summary>
    /// The allSubMode deadline is a radio button specification of the UIPane.
    /// </summary>
    private UIPaneItemSubMode allSubMode;

    /// <summary>
    /// The lastSubMode deadline is a radio button specification of the UIPane.
    /// </summary>
    private UIPaneItemSubMode lastSubMode;

    /// <summary>
    /// Current DVManager.
    /// </summary>
    protected TzPostingDVManager dvManager;

    /// <summary>
    /// Initializes a new instance of the <see cref="TzGeneralLedgerNavPane"/> class.
    /// </summary>
    protected TzGeneralLedgerNavPane()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TzGeneralLedgerNavPane"/> class.
    /// </summary>
    /// <param name="ui">The UI.</param>
    public TzGeneralLedgerNavPane(PelriDor.UI ui) : base(ui, ModeActionEnum.GeneralTransactionMode, TzLicenseItemType.GeneralJournal, TzAccessArea.GeneralJournal, TzHelpTopic.GeneralLedgerNavPane)
    {
    }

    /// <summary>
    /// Public access to the "no transactions" selection and post it to the
    /// RadioButton No.
    /// </summary>
    [TzConfigItem]
    public bool NoSelection
    {
      get
      {
        return this.rb_No.Checked;
      }

      set
      {
        this.rb_No.Checked = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether no data view is shown;
    /// hides the back postings button in that case.
    /// </summary>
    public bool IsEmptyMode
    {
        get => this.isEmptyMode;
        set
        {
            // Only the flag is stored when the buttons do not exist; InitMode applies it later.
            // The button and mi_Separator are created together, so one null check covers both.
            this.isEmptyMode = value;
            if (this.tb_CreateBackpostings != null)
                this.mi_Separator.Visible = this.tb_CreateBackpostings.Visible = !value;
        }
    }

    /// <summary>
    /// This is true while no DV manager exists. InitDVManager sets it to false and DoneDVManager
    /// sets it back to true.
    /// </summary>
    private bool isEmptyMode = true;

    /// <remarks>
    /// Public access to the standard period selection and post it to the
    /// RadioButton Current.
    ///</remarks>
    [TzConfigItem]
    public bool allSelection
    {
      get
      {
        return this.rb_Standart.Checked;
      }

      set
      {
        this.rb_Standart.Checked = value;
      }
    }

    /// <summary>
    /// Public access to the last Transaction selection and post it to the
    /// RadioButton Last.
    /// </summary>
    [TzConfigItem]
    public bool LastSelection
    {
      get
      {
        return this.rb_Last.Checked;
      }

      set
      {
        this.rb_Last.Checked = value;
      }
    }

    /// <summary>
    /// Gets a value indicating whether to save the state of this instance.
    /// </summary>
    public override bool SaveConfigState
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Localizes the radio buttons.
    /// </summary>
    protected override void Localization()
    {
      // Only rb_No gets a fallback English text; the other two rely on their TextID alone.
      this.rb_No.Text = "No Transactions";
      this.rb_No.TextID = 34009;
      this.rb_Standart.TextID = 34001;
      this.rb_Last.TextID = 34002;

      base.Localization();
    }

    /// <summary>
    /// Initializes the mode for the GeneralLedgerNavPane and builds up its toolbar.
    /// </summary>
    protected override void InitMode()
    {
      base.InitMode();

      tb_NewTransaction = new TzToolStripDropDownButton("New Transaction");
      tb_NewTransaction.DisplayStyle = ToolStripItemDisplayStyle.Text;
      tb_NewTransaction.TextID = 34101;
      tb_CreateBackpostings = new TzToolStripButton("Create Backpostings");
      tb_CreateBackpostings.DisplayStyle = ToolStripItemDisplayStyle.Text;
      tb_CreateBackpostings.TextID = 34105;
      tb_CreateBackpostings.Click += this.tb_CreateBackpostings_Click;
      // IsEmptyMode may have changed while this button did not exist, so the stored flag is
      // applied here.
      tb_CreateBackpostings.Visible = !this.isEmptyMode;
      this.mi_Separator = new ToolStripSeparator();
      this.mi_Separator.Visible = !this.isEmptyMode;
      // Only Ledger and DataCapture types are offered. This matches the editor types given to the
      // DV manager in InitDVManager.
      foreach (var item in new TzTransactionTypeItems().Where(i => i.TransactionEditorType == TzTransactionEditorType.Ledger || i.TransactionEditorType == TzTransactionEditorType.DataCapture))
      {
        TzMenuItem mi = new TzMenuItem();
        mi.Text = item.Text;
        mi.TextID = item.LocalizationID;
        mi.Tag = item;
        // Tag carries the transaction type item that mi_Click reads back.
        mi.Click += this.mi_Click;
        this.tb_NewTransaction.DropDownItems.Add(mi);
      }

      // DMSManager.TransactionSettings != null
      if (TzClient.ClientConfig.DMSManager.TransactionSettings != null)
      {
        this.mi_SecondSeparator = new ToolStripSeparator();
        this.tb_CheckDMSTransaction = new TzToolStripButton("Get DMS Transaction", TzAccessArea.TransactionGetDMS);
        this.tb_CheckDMSTransaction.TextID = 34109;
        this.tb_CheckDMSTransaction.Click += this.tb_CheckDMSDTransaction_Click;
      }

      this.toolbar = new TzToolStrip("General Ledger");
      this.toolbar.Name = "ToolBarGL";
      this.toolbar.TextID = 34100;
      this.toolbar.Items.Add(this.tb_NewTransaction);
      this.toolbar.Items.Add(this.mi_Separator);
      this.toolbar.Items.Add(this.tb_CreateBackpostings);
      if (this.tb_CheckDMSTransaction != null)
      {
        this.toolbar.Items.Add(mi_SecondSeparator);
        this.toolbar.Items.Add(this.tb_CheckDMSTransaction);
      }
      this.Parent.AddBar(toolbar);

      this.client.FileDragged += this.client_FileDragged;
    }

    /// <summary>
    /// Done the control.
    /// </summary>
    protected override void DoneMode()
    {
      // The handler is removed first, so no dragged file reaches a pane that is being torn down.
      this.client.FileDragged -= this.client_FileDragged;

      if (this.toolbar != null)
      {
        this.Parent.RemoveBar(this.toolbar);
        // Items are cleared before disposing the toolbar, so each button is disposed by the blocks
        // below rather than through the strip.
        this.toolbar.Items.Clear();
        this.toolbar.Dispose();
        this.toolbar = null;
      }

      if (this.tb_NewTransaction != null)
      {
        this.tb_NewTransaction.Dispose();
        this.tb_NewTransaction = null;
      }

      if (this.tb_CreateBackpostings != null)
      {
        this.tb_CreateBackpostings.Dispose();
        this.tb_CreateBackpostings = null;
      }

      if (this.tb_CheckDMSTransaction != null)
      {
        this.tb_CheckDMSTransaction.Dispose();
        this.tb_CheckDMSTransaction = null;
      }

      if (this.mi_SecondSeparator != null)
      {
        this.mi_SecondSeparator.Dispose();
        this.mi_SecondSeparator = null;
      }

      base.DoneMode();
    }

    /// <summary>
    /// Processes the changed client.
    /// </summary>
    protected override void OnClientChanged()
    {
      // The checked radio button takes focus before the base handling.
      if (this.rb_No.Checked)
      {
        this.rb_No.Focus();
      }

      if (this.rb_Last.Checked)
      {
        this.rb_Last.Focus();
      }

      if (this.rb_Standart.Checked)
      {
        this.rb_Standart.Focus();
      }

      base.OnClientChanged();
    }

    /// <summary>
    /// Initializes the DVManager for the transaction grid.
    /// </summary>
    protected override void InitDVManager(TzDVStateEnum initState)
    {
      // Both fields hold the same manager, and DoneDVManager clears both.
      this.dataViewManager = dvManager = new TzPostingDVManager(this.ui, (TzDataViewMode.TransactionReport | TzDataViewMode.SelectionGridMode), initState, false, true);
      dvManager.SetItems(new TzTransactionEditorType[] { TzTransactionEditorType.Ledger, TzTransactionEditorType.DataCapture });

      dvManager.GridPane.Location = new System.Drawing.Point(0, 0);
      dvManager.GridPane.Size = this.Parent.DataPaneSize;
      dvManager.GridPane.Dock = DockStyle.Fill;
      dvManager.DataViewChanged += this.OnDV_DataViewChanged;

      this.Parent.DataControlAdd(dvManager.GridPane);

      // Once a grid exists, the back postings button and its separator are shown.
      IsEmptyMode = false;
    }

    /// <summary>
    /// Terminates the DVManager.
    /// </summary>
    protected override void DoneDVManager()
    {
      if (dvManager != null)
      {
        dvManager.DataViewChanged -= this.OnDV_DataViewChanged;
        this.Parent.DataControlRemove(dvManager.GridPane, false);
        IsEmptyMode = true;
        dvManager.Dispose();
        dataViewManager = dvManager = null;
      }
    }

    /// <summary>
    /// Sets the available submodes for a radio button presentation.
    /// </summary>
    /// <returns>Returns list of checkable submodes.</returns>
    protected override List<ISpeedLink> GetLinks()
    {
      // The three selection submodes are kept in fields so that RBMethod can map radio buttons
      // back to them. The other three submodes carry actions instead. Each call replaces those
      // fields.
      return new List<ISpeedLink>
             {
               (this.noSubMode = new UIPaneItemSubMode(this, ModeActionEnum.NoTransactions)),
               (this.lastSubMode = new UIPaneItemSubMode(this, ModeActionEnum.LastTransactions)),
               (this.allSubMode = new UIPaneItemSubMode(this, ModeActionEnum.AllTransactions)),
               new UIPaneItemSubMode(this, ModeActionEnum.CreateSimpleTransaction, NewSimpleTransaction),
               new UIPaneItemSubMode(this, ModeActionEnum.CreateCompoundTransaction, NewCompoundTransaction),
               new UIPaneItemSubMode(this, ModeActionEnum.EditTransactionTemplates, EditTransactionTemplates),
             };
    }

    /// <summary>
    /// Gets the radio button selected.
    /// </summary>
    protected override void RBMethod()
    {
      base.RBMethod();
      // The buttons are tested in the order No, Last, Standart, and the first checked one wins. If
      // none is checked, SelectedLink is left unchanged.
      if (this.rb_No.Checked)
      {
        this.Parent.SelectedLink = this.noSubMode;
        return;
      }

      if (this.rb_Last.Checked)
      {
        this.Parent.SelectedLink = this.lastSubMode;
        return;
      }

      if (this.rb_Standart.Checked)
      {
        this.Parent.SelectedLink = this.allSubMode;
        return;
      }
    }

    /// <summary>
    /// Goes to mode.
    /// </summary>
    /// <param name="subMode">The sub mode.</param>
    /// <returns>Returns true if submode was activated.</returns>
    public override bool GoToMode(UIPaneItemSubMode subMode)
    {
      if (!base.GoToMode(subMode))
      {
        return false;
      }

      // Any action other than Last or All, including the create and template actions, checks
      // rb_No.
      switch (subMode.ActionEnum)
      {
        case ModeActionEnum.LastTransactions:
          this.rb_Last.Checked = true;
          break;
        case ModeActionEnum.AllTransactions:
          this.rb_Standart.Checked = true;
          break;
        default:
          this.rb_No.Checked = true;
          break;
      }

      return true;
    }

    /// <summary>
    /// Creates the new simple transaction.
    /// </summary>
    public void NewSimpleTransaction()
    {
      TzTransactionForm form = this.client.FormTransaction;
      form.NewSimpleTransaction();
    }

    /// <summary>
    /// Creates the new compound transaction.
    /// </summary>
    public void NewCompoundTransaction()
    {
      TzTransactionForm form = this.client.FormTransaction;
      form.NewCompoundTransaction();
    }

    /// <summary>
    /// Is the selected file suitable for scanning?
    /// </summary>
    private bool IsScanFiles(string file)
    {
      // The lowered extension includes its leading dot, so scanExt entries must be lowercase and
      // dotted to match.
      return FormScanFiles.scanExt.Contains(Path.GetExtension(file).ToLower());
    }

    /// <summary>
    /// Handler for the ClientControl file dragged event.
    /// </summary>
    /// <param name="files">A string () containing the required files.</param>
    /// <returns>Always false.</returns>
    private bool client_FileDragged(string[] files)
    {
      // Only the first supported file is used; further files are ignored.
      var supportfiles = files.Where(this.IsScanFiles).ToArray();
      if (supportfiles.Length > 0)
      {
        var form = this.client.FormTransaction;

        // If clib perform scanning for import document
        if (this.client.Client[TzClientFrnFilter.DoNotScanDirectImports].BooleanValue
            && this.client.SaR.Access(TzAccessArea.ExtraFunctionsOCRImport))
        {
          // The scan starts now, before the form opens, and it cannot be cancelled.
          Task<OCREventArg> ocr = client.ScanDocument(supportfiles[0], new CancellationToken());
          // The scheduler is captured here on the UI thread, so the continuation that touches the
          // editor runs there too.
          TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
          form.GetTransactionCallback = f =>
          {
            // nur für diese Buchung, nicht für die nächsten des Fensters
            f.GetTransactionCallback = null;
            // The continuation runs only on successful completion, so reading t.Result cannot
            // throw. A faulted or cancelled scan leaves the editor untouched.
            ocr.ContinueWith(
              t =>
              {
                OCREventArg args = t.Result;
                // A missing invoice passes null amount and date.
                f.TransactionEditor.SetAmountAndDate(args.Invoice?.Amount, args.Invoice?.InvoiceDate);
              },
              CancellationToken.None,
              TaskContinuationOptions.OnlyOnRanToCompletion,
              uiScheduler);
          };
        }

        // The file is attached as a scan document only under a DMS license; otherwise null is
        // passed.
        var scanDoc = TzLicenseManager.IsLicensed(TzLicenseItemType.DMS_Import) || TzLicenseManager.IsLicensed(TzLicenseItemType.DMS_Works) ? supportfiles[0] : null;
        form.GetTransaction(TzTransactionEditorType.Ledger, TzTransactionType.Simple, Guid.Empty, null, FillAction.None, false, scanDoc, null, null, null, new Guid(), false);
      }
      else if (files.Length > 0)
      {
        var form = this.client.FormTransaction;
        var scanDoc = TzLicenseManager.IsLicensed(TzLicenseItemType.DMS_Import) || TzLicenseManager.IsLicensed(TzLicenseItemType.DMS_Works) ? files[0] : null;
        form.GetTransaction(TzTransactionEditorType.Ledger, TzTransactionType.Simple, Guid.Empty, null, FillAction.None, false, scanDoc, null, null, null, new Guid(), false);
      }

      return false;
    }

    /// <summary>
    /// Edit Transaction Templates
    /// </summary>
    private void EditTransactionTemplates()
    {
      this.client.FormTransaction.EditTransactionTemplates();
    }

    /// <summary>
    /// Create Back Postings
    /// </summary>
    private void CreateBackPostings()
    {
      bool ok = false;
      using (TzQuery queryCommand = new TzQuery(this, TzCommand.GeneralLedgerBackpostingData))
      using (var query = TzClient.Manager.ProcessQuery(queryCommand))
      {
        if (query.Result == TzCommandError.None)
        {
          var dtRef = query.DS.Tables["ReferenceInfo"];
          // ReferenceInfo must hold at least one row; both counts are read from its first row.
          int selCount = Convert.ToInt32(dtRef.Rows[0]["selectionResult"]);
          int credCount = Convert.ToInt32(dtRef.Rows[0]["reverseSelectionCount"]);
          // The user is asked to confirm only when more transactions are filtered than can be
          // reversed. Otherwise the dialog opens directly.
          if (selCount <= credCount
              || (selCount > credCount
                  && MessageBox.Show(
                    TzLocalization.CreateText(34106, "Not all filtered transactions has been selected for the reversing. Continue?"),
                    TzLocalization.CreateText(34107, "Creating Back Postings"),
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question) == DialogResult.OK)
           )
          {
            using (TzFormBackPostings s = new TzFormBackPostings())
            {
              // The form gets its own copy of the data, not the DataSet owned by the query being
              // disposed.
              s.Fill(query.DS.Copy());
              ok = s.ShowDialog() == DialogResult.OK;
            }
          }
        }
      }

      // The grid is refreshed only after the dialog is confirmed with OK and while a DV manager
      // exists.
      if (ok && this.dvManager != null)
      {
        this.dvManager.GetDataView(false);
      }
    }

    private void tb_CheckDMSDTransaction_Click(object sender, EventArgs e)
    {
      this.client?.CheckDMSTransactions(null, null, true, false);
    }

    private void mi_Click(object sender, EventArgs e)
    {
      // Tag was set to a TzTransactionTypeItem in InitMode.
      TzTransactionTypeItem item = (sender as TzMenuItem).Tag as TzTransactionTypeItem;
      this.client.FormTransaction.NewTransaction(item);
    }

    private void tb_CreateBackpostings_Click(object sender, EventArgs e)
    {
      this.CreateBackPostings();
    }
  }
}
