/*
 * Builds the navigation pane for either the receivables or the payables invoice list, fixed once
 * by the data view enum given to the constructor. Radio options pick no list, open invoices or all
 * invoices, and RBMethod turns the checked option into a data view manager with matching criteria,
 * or tears that manager down for No Invoices. InitMode and DoneMode bracket the pane's active
 * time: they add and remove the toolbar and hook and unhook the static TransactionSaved event and
 * the client's FileDragged event, so each InitMode needs a matching DoneMode. Changes raised by
 * the data view flow back into the radio options under an event locker, and dropped files go
 * either to the inbox or to a new invoice.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace PelvaTor.Action
{
	public class TzInvoiceNavPane : TzNavPane
	{
        /// <summary>
        /// Toolbar and its buttons exist only between InitMode and DoneMode; InitMode builds them
        /// anew each time and DoneMode disposes the toolbar and nulls the field.
        /// </summary>
        TzToolStrip toolbar = null;
        TzToolStripButton tb_NewInvoice = null;
        TzToolStripButton tb_NewPrepayment = null;
        TzToolStripButton tb_CheckInbox = null;
        TzToolStripButton tb_CheckDMSInvoices = null;
        /// <summary>
        /// Each separator is added to the toolbar only together with the optional button that
        /// follows it, and CheckVisibility shows or hides the inbox and e-invoice separators along
        /// with their buttons.
        /// </summary>
        ToolStripSeparator sep_CheckInbox = null;
        ToolStripSeparator sep_CheckDMSInvoice = null;
        TzToolStripButton tb_EInvoice = null;
        ToolStripSeparator sep_EInvoice = null;

        /// <summary>
        /// Hides the base GridPane and reads it from the current data view manager, so it can only
        /// be read while a manager exists; with No Invoices selected there is none and the access
        /// throws.
        /// </summary>
        public new TzGridPane GridPane { get { return dataViewManager.GridPane; } }
        public override bool SaveConfigState { get { return true; } }

        TzRadioButton rb_NoInvoices = null;
		TzRadioButton rb_AllInvoices = null;
		TzRadioButton rb_OpenInvoices = null;
		TzRadioButton rb_LastInvoices = null;
        /// <summary>
        /// Decides receivables versus payables for every switch in this class; any other value
        /// makes those switches throw "Wrong enum".
        /// </summary>
        TzDataViewEnum enumItem = TzDataViewEnum._None_;

        TzGridSummaryBox summaryBox = null;

        /// <summary>
        /// These three flags are config items, and SaveConfigState returns true, so the checked
        /// option is part of the pane's saved state; the hidden Last option has no such property.
        /// </summary>
        [TzConfigItem]
        public bool NoSelection { get { return rb_NoInvoices.Checked; } set { rb_NoInvoices.Checked = value; } }
        [TzConfigItem]
        public bool OpenSelection { get { return rb_OpenInvoices.Checked; } set { rb_OpenInvoices.Checked = value; } }
        [TzConfigItem]
        public bool AllSelection { get { return rb_AllInvoices.Checked; } set { rb_AllInvoices.Checked = value; } }

        /// <summary>
        /// Filled by GetLinks so that RBMethod can hand the matching link to Parent.SelectedLink;
        /// they hold the links from the latest GetLinks call.
        /// </summary>
        UIPaneItemSubMode noInvoices = null;
        UIPaneItemSubMode openInvoices = null;
        UIPaneItemSubMode allInvoices = null;

        /// <summary>
        /// Locked only while dvmInvoice_DataViewChanged moves the radio options; RBMethod checks it
        /// so that a user-defined data view selected by that change keeps its criteria.
        /// </summary>
        TzEventLocker lockerNaUserDef = new TzEventLocker(true);

        public TzInvoiceNavPane(UI ui, TzDataViewEnum enumItem, TzLicenseItemType licenseItemType, TzAccessArea accessArea, TzHelpTopic helpID)
            : base(false, ui, licenseItemType, accessArea, helpID)
        {
            // enumItem has to be set before InitControl runs, because everything built later
            // branches on it; an enum other than the two invoice kinds leaves actionEnum unset
            // here.
            this.enumItem = enumItem;
            switch (enumItem)
            {
                case TzDataViewEnum.ReceivablesInvoice:
                    actionEnum = ModeActionEnum.ReceivablesInvoiceMode;
                    break;
                case TzDataViewEnum.PayablesInvoice:
                    actionEnum = ModeActionEnum.PayablesInvoiceMode;
                    break;
            }
            InitControl();
        }

        protected override void InitControl()
        {
            base.InitControl();
            InitializeComponent();

            // The Last option is built by InitializeComponent but hidden and left out of rbuttons,
            // so only three options take part in the radio handling.
            rb_LastInvoices.Visible = false;

            this.rbuttons.Clear();
            this.rbuttons.AddRange(new TzRadioButton[3] { this.rb_NoInvoices, this.rb_OpenInvoices, this.rb_AllInvoices });
        }

        protected override void Localization()
        {
            rb_NoInvoices.Text = "No Invoices";
            // Text IDs are set before base.Localization, which runs last.
            rb_NoInvoices.TextID = 46011;
            rb_AllInvoices.TextID = 46001;
            rb_OpenInvoices.TextID = 46002;
            rb_LastInvoices.TextID = 46009;
            base.Localization();
        }

        protected override void InitMode()
        {
            // Both branches build the same button set with their own text IDs and handlers;
            // payables also gets an e-invoice button, which stays null for receivables.
            switch (enumItem)
            {
                case TzDataViewEnum.ReceivablesInvoice:
                    toolbar = new PelriDor.TzToolStrip("Invoice");
                    toolbar.Name = "ToolBar_Invoice";
                    toolbar.TextID = 46100;

                    tb_NewInvoice = new TzToolStripButton("New Invoice");
                    tb_NewInvoice.TextID = 46101;
                    tb_NewInvoice.Click += mi_NewInvoice_OnClick;

                    tb_NewPrepayment = new TzToolStripButton("New Prepayment");
                    tb_NewPrepayment.TextID = 46102;
                    tb_NewPrepayment.Click += tb_NewPrepayment_Click;

                    sep_CheckInbox = new ToolStripSeparator();
                    // The inbox button and its separator start hidden; CheckVisibility later shows
                    // them only when access is granted and the inbox is activated.
                    sep_CheckInbox.Visible = false;

                    sep_CheckDMSInvoice = new ToolStripSeparator();
                    sep_CheckDMSInvoice.Visible = true;

                    tb_CheckInbox = new TzToolStripButton("Recognize Scanned Invoices", TzAccessArea.InboxMgt);
                    tb_CheckInbox.TextID = 58102;
                    tb_CheckInbox.Click += tb_CheckInbox_Click;
                    tb_CheckInbox.Visible = false;

                    // The DMS button is created only when DMS settings exist for this side;
                    // otherwise it stays null and is left off the toolbar.
                    if (TzClient.ClientConfig.DMSManager.ReceivablesSettings != null)
                    {
                        tb_CheckDMSInvoices = new TzToolStripButton("Get DMS Invoices", TzAccessArea.DmsReceivablesProcessGR);
                        tb_CheckDMSInvoices.TextID = 46103;
                        tb_CheckDMSInvoices.Click += tb_CheckDMSDebtorInvoices_Click;
                    }
                    else
                    {
                        tb_CheckDMSInvoices = null;
                    }

                    break;
                case TzDataViewEnum.PayablesInvoice:
                    toolbar = new PelriDor.TzToolStrip("Invoice");
                    toolbar.Name = "ToolBar_Invoice";
                    toolbar.TextID = 58100;

                    tb_NewInvoice = new TzToolStripButton("New Invoice");
                    tb_NewInvoice.TextID = 58101;
                    tb_NewInvoice.Click += mi_NewInvoice_OnClick;

                    tb_NewPrepayment = new TzToolStripButton("New Prepayment");
                    tb_NewPrepayment.TextID = 46102;
                    tb_NewPrepayment.Click += tb_NewPrepayment_Click;

                    sep_CheckInbox = new ToolStripSeparator();
                    sep_CheckInbox.Visible = false;

                    sep_CheckDMSInvoice = new ToolStripSeparator();
                    sep_CheckDMSInvoice.Visible = true;

                    tb_CheckInbox = new TzToolStripButton("Recognize Scanned Invoices", TzAccessArea.InboxMgt);
                    tb_CheckInbox.TextID = 58102;
                    tb_CheckInbox.Click += tb_CheckInbox_Click;
                    tb_CheckInbox.Visible = false;

                    if (TzClient.ClientConfig.DMSManager.PayablesSettings != null)
                    {
                        tb_CheckDMSInvoices = new TzToolStripButton("Get DMS Invoices", TzAccessArea.DmsPayablesProcessGR);
                        tb_CheckDMSInvoices.TextID = 46103;
                        tb_CheckDMSInvoices.Click += tb_CheckDMSCreditorInvoices_Click;
                    }
                    else
                    {
                        tb_CheckDMSInvoices = null;
                    }

                    sep_EInvoice = new ToolStripSeparator();
                    sep_EInvoice.Visible = false;
                    tb_EInvoice = new TzToolStripButton("E-Invoices");
                    tb_EInvoice.TextID = 306070;
                    tb_EInvoice.Click += tb_EInvoice_Click;
                    // Starts hidden; CheckVisibility shows it and its separator only when the
                    // e-invoice manager reports integration.
                    tb_EInvoice.Visible = false;

                    break;

                default:
                    throw new Exception("Wrong enum");
            }

            // Order on the toolbar: New Invoice, separator, New Prepayment, then each optional
            // button preceded by its own separator.
            toolbar.Items.Add(tb_NewInvoice);
            toolbar.Items.Add(new ToolStripSeparator());
            toolbar.Items.Add(tb_NewPrepayment);
            if (tb_CheckInbox != null)
            {
                toolbar.Items.Add(sep_CheckInbox);
                toolbar.Items.Add(tb_CheckInbox);
            }
            if (tb_CheckDMSInvoices != null)
            {
                toolbar.Items.Add(sep_CheckDMSInvoice);
                toolbar.Items.Add(tb_CheckDMSInvoices);
            }
            if (tb_EInvoice != null)
            {
                toolbar.Items.Add(sep_EInvoice);
                toolbar.Items.Add(tb_EInvoice);
            }
            Parent.AddBar(toolbar);

            // TransactionSaved is static, so this handler stays attached until DoneMode removes
            // it.
            TzTransactionForm.TransactionSaved += TransactionForm_TransactionSaved;

            base.InitMode();
            // Runs after base.InitMode; when no option ended up checked, Open Invoices becomes the
            // default and takes the focus.
            if (!rb_NoInvoices.Checked && !rb_LastInvoices.Checked && !rb_OpenInvoices.Checked && !rb_AllInvoices.Checked)
            {
                rb_OpenInvoices.Checked = true;
                rb_OpenInvoices.Focus();
            }

            // Focus goes to the checked option; All Invoices gets no explicit focus here.
            if (rb_NoInvoices.Checked)
            {
                rb_NoInvoices.Focus();
            }
            else if (rb_OpenInvoices.Checked)
            {
                rb_OpenInvoices.Focus();
            }
            else if (rb_LastInvoices.Checked)
            {
                rb_LastInvoices.Focus();
            }

            CheckVisibility();

            // Hooked last, so file drops reach this pane only once the toolbar and the selection
            // are in place.
            client.FileDragged += client_FileDragged;
        }        

        protected override void DoneMode()
        {
            // Unhooks in reverse of InitMode, and DoneDVManager runs before the toolbar is
            // removed.
            client.FileDragged -= client_FileDragged;

            DoneDVManager();
            if (toolbar != null)
            {
                Parent.RemoveBar(toolbar);
                toolbar.Dispose();
                toolbar = null;
            }

            TzTransactionForm.TransactionSaved -= TransactionForm_TransactionSaved;
            base.DoneMode();
            // Checking and then unchecking No Invoices runs whatever that check change triggers
            // and ends with No unchecked; if the other options are cleared by it, the next
            // InitMode finds none checked and falls back to Open Invoices.
            rb_NoInvoices.Checked = true;
            rb_NoInvoices.Checked = false;
        }

        protected override void OnClientChanged()
        {
            base.OnClientChanged();
            if (dataViewManager != null)
            {
                // With Open Invoices checked, the initial selection criterion is forced to true
                // before InitDVState, so the rebuilt view shows open invoices for the new client.
                if (rb_OpenInvoices.Checked)
                {
                    switch (enumItem)
                    {
                        case TzDataViewEnum.ReceivablesInvoice:
                            dataViewManager.DataView[TzReceivablesInvoiceDataView.InitialSelectionCriterion].CriteriaField.SingleValue = true;
                            break;
                        case TzDataViewEnum.PayablesInvoice:
                            dataViewManager.DataView[TzPayablesInvoiceDataView.InitialSelectionCriterion].CriteriaField.SingleValue = true;
                            break;
                        default:
                            throw new Exception("Wrong enum");
                    }
                }

                dataViewManager.InitDVState();

            }

            // Runs even without a data view manager, because inbox activation and e-invoice
            // integration depend on the client.
            CheckVisibility();

        }

        /// <summary>
        /// Payables gets two more links, for downloading and processing e-invoices, than
        /// receivables; the three selection links are kept in fields for RBMethod.
        /// </summary>
        protected override List<ISpeedLink> GetLinks()
        {
            List<ISpeedLink> links = new List<ISpeedLink>();
            switch (enumItem)
            {
                case TzDataViewEnum.ReceivablesInvoice:
                    links.Add(noInvoices = new UIPaneItemSubMode(this, ModeActionEnum.NoSalesInvoices));
                    links.Add(openInvoices = new UIPaneItemSubMode(this, ModeActionEnum.OpenSalesInvoices));
                    links.Add(allInvoices = new UIPaneItemSubMode(this, ModeActionEnum.AllSalesInvoices));

                    links.Add(new UIPaneItemSubMode(this, ModeActionEnum.CreateSalesInvoice, NewInvoice));
                    links.Add(new UIPaneItemSubMode(this, ModeActionEnum.CheckDebtorInbox, client.CheckReceivablesInbox));
                    break;
                case TzDataViewEnum.PayablesInvoice:
                    links.Add(noInvoices = new UIPaneItemSubMode(this, ModeActionEnum.NoPurchaseInvoices));
                    links.Add(openInvoices = new UIPaneItemSubMode(this, ModeActionEnum.OpenPurchaseInvoices));
                    links.Add(allInvoices = new UIPaneItemSubMode(this, ModeActionEnum.AllPurchaseInvoices));

                    links.Add(new UIPaneItemSubMode(this, ModeActionEnum.CreatePurchaseInvoice, NewInvoice));
                    links.Add(new UIPaneItemSubMode(this, ModeActionEnum.CheckInbox, client.CheckPayablesInbox));
                    links.Add(new UIPaneItemSubMode(this, ModeActionEnum.DownloadEInvoices, client.DownloadEInvoices));
                    links.Add(new UIPaneItemSubMode(this, ModeActionEnum.ProcessEInvoices, client.ProcessEInvoices));
                    break;

                default:
                    throw new Exception("Wrong enum");
            }
            return links;
        }

        protected override void RBMethod()
        {
            base.RBMethod();

            // No Invoices drops the manager completely; Open and All either create one or reuse
            // the existing one and rewrite its criteria.
            if (rb_NoInvoices.Checked)
            {
                Parent.SelectedLink = noInvoices;
                DoneDVManager();
            }
            else if (rb_OpenInvoices.Checked)
            {
                Parent.SelectedLink = openInvoices;
                if (dataViewManager == null)
                {
                    // A new manager for Open starts in the Window state, one for All starts in the
                    // Last state.
                    InitDVManager(TzDVStateEnum.Window);
                }
                else
                {
                    // Criteria are reset unless the view is already in the Window state, or the
                    // locker is held and the view is user-defined; the latter keeps the criteria
                    // of a user-defined view chosen through dvmInvoice_DataViewChanged.
                    if (dataViewManager.DataView.State != TzDataViewState.Window)
                    {
                        if (!lockerNaUserDef.Locked || dataViewManager.DataView.State != TzDataViewState.UserDef)
                        {
                            dataViewManager.DataView.ResetCriteria();
                        }
                    }
                    // Open: the transaction type criterion keeps only an upper bound, ">/>/>",
                    // with no single or lower value, and the initial selection criterion is set to
                    // true.
                    TzDataViewItem dvi = (enumItem == TzDataViewEnum.ReceivablesInvoice) ? dataViewManager.DataView[TzReceivablesInvoiceDataView.TransactionTypeCriterion] : dataViewManager.DataView[TzPayablesInvoiceDataView.TransactionTypeCriterion];
                    dvi.CriteriaField.SingleValue = null;
                    dvi.CriteriaField.FirstValue = null;
                    dvi.CriteriaField.LastValue = ">/>/>";
                    dvi = (enumItem == TzDataViewEnum.ReceivablesInvoice) ? dataViewManager.DataView[TzReceivablesInvoiceDataView.InitialSelectionCriterion] : dataViewManager.DataView[TzPayablesInvoiceDataView.InitialSelectionCriterion];
                    dvi.CriteriaField.SingleValue = true;

                    // Right after a client change the view is only fetched; otherwise it is saved,
                    // into the Window state when the view is neither Window nor a locked
                    // user-defined view, else in its current state.
                    if (afterClientChanged)
                        dataViewManager.GetDataView();
                    else
                    {
                        if (dataViewManager.DataView.State != TzDataViewState.Window
                            && (!lockerNaUserDef.Locked || dataViewManager.DataView.State != TzDataViewState.UserDef))
                        {
                            dataViewManager.SaveDataViewByState(TzDataViewState.Window);
                        }
                        else
                        {
                            dataViewManager.SaveDataView();
                        }
                    }
                }
            }
            else if (rb_AllInvoices.Checked)
            {
                Parent.SelectedLink = allInvoices;
                if (dataViewManager == null)
                {
                    InitDVManager(TzDVStateEnum.Last);
                }
                else
                {
                    if (dataViewManager.DataView.State != TzDataViewState.Window)
                    {
                        if (!lockerNaUserDef.Locked || dataViewManager.DataView.State != TzDataViewState.UserDef)
                        {
                            dataViewManager.DataView.ResetCriteria();
                        }
                    }
                    // All: the transaction type criterion gets both bounds, "</</<" and ">/>/>",
                    // and the initial selection criterion is cleared to null instead of true,
                    // which is the only other difference from the Open branch.
                    TzDataViewItem dvi = (enumItem == TzDataViewEnum.ReceivablesInvoice) ? dataViewManager.DataView[TzReceivablesInvoiceDataView.TransactionTypeCriterion] : dataViewManager.DataView[TzPayablesInvoiceDataView.TransactionTypeCriterion];
                    dvi.CriteriaField.SingleValue = null;
                    dvi.CriteriaField.FirstValue = "</</<";
                    dvi.CriteriaField.LastValue = ">/>/>";
                    dvi = (enumItem == TzDataViewEnum.ReceivablesInvoice) ? dataViewManager.DataView[TzReceivablesInvoiceDataView.InitialSelectionCriterion] : dataViewManager.DataView[TzPayablesInvoiceDataView.InitialSelectionCriterion];
                    dvi.CriteriaField.SingleValue = null;

                    // Same fetch-or-save choice as in the Open branch above.
                    if (afterClientChanged)
                        dataViewManager.GetDataView();
                    else
                    {
                        if (dataViewManager.DataView.State != TzDataViewState.Window
                            && (!lockerNaUserDef.Locked || dataViewManager.DataView.State != TzDataViewState.UserDef))
                        {
                            dataViewManager.SaveDataViewByState(TzDataViewState.Window);
                        }
                        else
                        {
                            dataViewManager.SaveDataView();
                        }
                    }
                }
            }
        }

        public override bool GoToMode(UIPaneItemSubMode subMode)
        {
            // Returns false without touching the options when the base refuses the sub-mode;
            // action enums not listed below leave the options unchanged but still return true.
            if (!base.GoToMode(subMode))
                return false;
            switch ((ModeActionEnum)subMode.ActionEnum)
            {
                // Sales and purchase actions map to the same options, since the pane's enumItem
                // already fixes the side.
                case ModeActionEnum.NoSalesInvoices:
                case ModeActionEnum.NoPurchaseInvoices:
                    rb_NoInvoices.Checked = true;
                    break;
                case ModeActionEnum.OpenSalesInvoices:
                case ModeActionEnum.OpenPurchaseInvoices:
                    rb_OpenInvoices.Checked = true;
                    break;
                case ModeActionEnum.AllSalesInvoices:
                case ModeActionEnum.AllPurchaseInvoices:
                    rb_AllInvoices.Checked = true;
                    break;
            }
            return true;
        }

        protected override void InitDVManager(TzDVStateEnum initState)
        {
            switch (enumItem)
            {
                case TzDataViewEnum.ReceivablesInvoice:
                    // Both managers are created in List mode with the given starting state.
                    dataViewManager = new TzReceivablesInvoiceDVManager(Parent, TzDataViewMode.List, initState, true);
                    break;
                case TzDataViewEnum.PayablesInvoice:
                    dataViewManager = new TzPayablesInvoiceDVManager(Parent, TzDataViewMode.List, initState, true);
                    break;
                default:
                    throw new Exception("Wrong enum");
            }

            // Grid pane fills the parent's data area, starting at its current data pane size.
            dataViewManager.GridPane.Dock = DockStyle.Fill;
            dataViewManager.GridPane.Location = new Point(0, 0);
            dataViewManager.GridPane.Size = Parent.DataPaneSize;

            ((TzInvoiceDVManager)dataViewManager).summaryBox = summaryBox;

            // Hooked here and unhooked in DoneDVManager, so every created manager gets exactly one
            // subscription.
            dataViewManager.DataViewChanged += dvmInvoice_DataViewChanged;
            Parent.DataControlAdd(dataViewManager.GridPane);
            // The summary box is bound to the new grid and shows totals for the totalAmount,
            // balance and notConfirmedBalance columns; it stays hidden while no manager exists.
            summaryBox.Grid = (TzGrid)dataViewManager.Grid;
            summaryBox.AddColumn("totalAmount");
            summaryBox.AddColumn("balance");
            summaryBox.AddColumn("notConfirmedBalance");
            summaryBox.Visible = true;

            // base.InitDVManager runs last, after the grid and the summary box are wired.
            base.InitDVManager(initState);
        }

        protected override void DoneDVManager()
        {
            // Safe to call without a manager: the summary box is always hidden and unbound, and
            // the rest runs only when a manager exists.
            base.DoneDVManager();
            if (summaryBox != null)
            {
                summaryBox.Visible = false;
                summaryBox.Grid = null;
                summaryBox.ClearColumns();
            }

            if (dataViewManager != null)
            {
                switch (enumItem)
                {
                    case TzDataViewEnum.ReceivablesInvoice:
                    case TzDataViewEnum.PayablesInvoice:
                        // The grid pane leaves the parent before the manager is disposed and the
                        // field is cleared, so a later InitDVManager starts fresh.
                        Parent.DataControlRemove(dataViewManager.GridPane, false);
                        break;
                    default:
                        throw new Exception("Wrong enum");
                }

                ((TzInvoiceDVManager)dataViewManager).summaryBox = null;
                dataViewManager.DataViewChanged -= dvmInvoice_DataViewChanged;
                dataViewManager.Dispose();
                dataViewManager = null;
            }
        }

        void NewInvoice()
        {
            // Order is only a placeholder; both valid cases overwrite it and any other enum throws
            // before it is used.
            TzTransactionEditorType enumTransactionEditorType = TzTransactionEditorType.Order;
            switch (enumItem)
            {
                case TzDataViewEnum.ReceivablesInvoice:
                    enumTransactionEditorType = TzTransactionEditorType.ReceivablesInvoice;
                    break;
                case TzDataViewEnum.PayablesInvoice:
                    enumTransactionEditorType = TzTransactionEditorType.PayablesInvoice;
                    break;
                default:
                    throw new Exception("Wrong enum");
            }
            // Belegart der Rechnungsmasken (TzTransactionTypeItems, NewInvoiceAsync): Invoice; Standard ist hier die einfache Buchung
            client.FormTransaction.NewTransaction(enumTransactionEditorType, TzTransactionType.Invoice);
        }

        void NewPrepayment()
        {
            // Same mapping as NewInvoice but to the prepayment editors; the transaction type
            // passed is still Invoice, so the editor type alone marks a prepayment.
            TzTransactionEditorType enumTransactionEditorType = TzTransactionEditorType.Order;
            switch (enumItem)
            {
                case TzDataViewEnum.ReceivablesInvoice:
                    enumTransactionEditorType = TzTransactionEditorType.ReceivablesPrepayment;
                    break;
                case TzDataViewEnum.PayablesInvoice:
                    enumTransactionEditorType = TzTransactionEditorType.PayablesPrepayment;
                    break;
                default:
                    throw new Exception("Wrong enum");
            }
            // Belegart der Rechnungsmasken (TzTransactionTypeItems, NewInvoiceAsync): Invoice; Standard ist hier die einfache Buchung
            client.FormTransaction.NewTransaction(enumTransactionEditorType, TzTransactionType.Invoice);
        }

        void CheckVisibility()
        {
            // Inbox button and separator share one visibility: access to the button's area and an
            // activated inbox, both required.
            if (tb_CheckInbox != null)
            {
                tb_CheckInbox.Visible = sep_CheckInbox.Visible =
                    TzAccessManager.Accessed(tb_CheckInbox)
                    && client.ClientCfg.InboxActivated;
            }
            // tb_EInvoice is null for receivables, so this applies only to payables.
            if (tb_EInvoice != null)
            {
                tb_EInvoice.Visible = sep_EInvoice.Visible = client.EInvoiceManager.IsIntegrated;
            }
        }

        /// <summary>
        /// Compares the lowercased extension, so a file "Scan.PDF" is looked up as ".pdf" in
        /// FormScanFiles.scanExt.
        /// </summary>
        private bool IsScanFiles(string file)
        {
            return FormScanFiles.scanExt.Contains(System.IO.Path.GetExtension(file).ToLower());
        }

        private bool client_FileDragged(string[] files)
        {
            // Scan files take precedence: when at least one is present, all of them go to the
            // inbox for this side and other dropped files are ignored; example: for three dropped
            // files of which one is a scan file, only that one file reaches CheckInbox.
            var supportedFiles = files.Where(IsScanFiles).ToArray();


            if (supportedFiles.Length > 0)
            {
                switch (enumItem)
                {
                    case TzDataViewEnum.ReceivablesInvoice:
                        client.CheckInbox(TzPersonRole.Debtor, supportedFiles);
                        return true;
                    case TzDataViewEnum.PayablesInvoice:
                        client.CheckInbox(TzPersonRole.Creditor, supportedFiles);
                        return true;
                    default:
                        return false;
                }
            }

            // With no scan file, a single dropped file opens a new invoice from it for this side;
            // two or more non-scan files return false and nothing is done.
            if (files.Length == 1)
            {
                var c =  client.FormTransaction;

                switch (enumItem)
                {
                    case TzDataViewEnum.ReceivablesInvoice:
                        c.NewInvoiceAsync(files[0], null, null, TzPersonRole.Debtor, null, FillAction.AddPostingEnabled);
                        return true;
                    case TzDataViewEnum.PayablesInvoice:
                        c.NewInvoiceAsync(files[0], null, null, TzPersonRole.Creditor, null, FillAction.AddPostingEnabled);
                        return true;
                    default:
                        break;
                }
            }


            return false;
        }

        private void TransactionForm_TransactionSaved(TzQuery query)
        {

            // After a transaction is saved while No Invoices is selected, the pane switches to
            // Open Invoices.
            if (rb_NoInvoices.Checked)
                rb_OpenInvoices.Checked = true;
        }

        private void dvmInvoice_DataViewChanged(object sender, EventArgs e)
        {
            // A true initial selection criterion selects Open Invoices; null or false selects All
            // Invoices, so a data view change never selects No Invoices.
            object value = (enumItem == TzDataViewEnum.ReceivablesInvoice) ? dataViewManager.DataView[TzReceivablesInvoiceDataView.InitialSelectionCriterion].CriteriaField.SingleValue : dataViewManager.DataView[TzPayablesInvoiceDataView.InitialSelectionCriterion].CriteriaField.SingleValue;

            // The lock spans the option change, so the RBMethod run it causes sees the locker held
            // and keeps a user-defined view's criteria.
            lockerNaUserDef.Lock();
            if (value != null && ((System.Boolean)value))
                rb_OpenInvoices.Checked = true;
            else
                rb_AllInvoices.Checked = true;
            
            lockerNaUserDef.Unlock();
        }

        void mi_NewInvoice_OnClick(object sender, EventArgs e)
        {
            NewInvoice();
        }

        void tb_NewPrepayment_Click(object sender, System.EventArgs e)
        {
            NewPrepayment();
        }

        private void tb_CheckInbox_Click(object sender, System.EventArgs e)
        {
            // Does nothing while no client is set, and the other toolbar handlers below check the
            // same.
            if (client != null)
            {
                switch (enumItem)
                {
                    case TzDataViewEnum.ReceivablesInvoice:
                        client.CheckReceivablesInbox();
                        break;
                    case TzDataViewEnum.PayablesInvoice:
                        client.CheckPayablesInbox();
                        break;
                    default:
                        throw new Exception("Wrong enum");
                }
            }
        }

        void tb_CheckDMSCreditorInvoices_Click(object sender, System.EventArgs e)
        {
            if (client != null)
            {
                // Both DMS handlers pass the same arguments except the person role, Creditor for
                // payables and Debtor for receivables.
                client.CheckDMSInvoices(null, TzPersonRole.Creditor, null, true, false);
            }
        }

        void tb_CheckDMSDebtorInvoices_Click(object sender, System.EventArgs e)
        {
            if (client != null)
            {
                client.CheckDMSInvoices(null, TzPersonRole.Debtor, null, true, false);
            }
        }

        private void tb_EInvoice_Click(object sender, EventArgs e)
        {
            // The toolbar button only downloads; processing e-invoices is reached through the
            // ProcessEInvoices link from GetLinks.
            if (client != null)
                client.DownloadEInvoices();
        }

		/// <summary>
		/// Lays out the options top-docked and stacked from the top: No at 0, Last at 20, Open at
		/// 40 and All at 60, each 20 high, then the summary box at 80, which starts hidden until
		/// InitDVManager shows it; layout is suspended while the controls are added and resumed at
		/// the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.rb_AllInvoices = new TzRadioButton();
			this.rb_OpenInvoices = new TzRadioButton();
			this.rb_LastInvoices = new TzRadioButton();
            this.summaryBox = new TzGridSummaryBox();
			this.rb_NoInvoices = new TzRadioButton();
			this.m_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_Panel
			// 
			this.m_Panel.Controls.Add(this.summaryBox);
			this.m_Panel.Controls.Add(this.rb_AllInvoices);
			this.m_Panel.Controls.Add(this.rb_OpenInvoices);
			this.m_Panel.Controls.Add(this.rb_LastInvoices);
			this.m_Panel.Controls.Add(this.rb_NoInvoices);
			this.m_Panel.Size = new System.Drawing.Size(248, 342);
			// 
			// rb_AllInvoices
			// 
			this.rb_AllInvoices.AutoEllipsis = false;
			this.rb_AllInvoices.Dock = System.Windows.Forms.DockStyle.Top;
			this.rb_AllInvoices.Location = new System.Drawing.Point(0, 60);
			this.rb_AllInvoices.Name = "rb_AllInvoices";
			this.rb_AllInvoices.Size = new System.Drawing.Size(248, 20);
			this.rb_AllInvoices.TabIndex = 3;
			this.rb_AllInvoices.Text = "All Invoices";
            this.rb_AllInvoices.TextID = 0;
			// 
			// rb_OpenInvoices
			// 
			this.rb_OpenInvoices.AutoEllipsis = false;
			this.rb_OpenInvoices.Dock = System.Windows.Forms.DockStyle.Top;
			this.rb_OpenInvoices.Location = new System.Drawing.Point(0, 40);
			this.rb_OpenInvoices.Name = "rb_OpenInvoices";
			this.rb_OpenInvoices.Size = new System.Drawing.Size(248, 20);
			this.rb_OpenInvoices.TabIndex = 2;
			this.rb_OpenInvoices.Text = "Open Invoices";
            this.rb_OpenInvoices.TextID = 0;
			// 
			// rb_LastInvoices
			// 
			this.rb_LastInvoices.AutoEllipsis = false;
			this.rb_LastInvoices.Dock = System.Windows.Forms.DockStyle.Top;
			this.rb_LastInvoices.Location = new System.Drawing.Point(0, 20);
			this.rb_LastInvoices.Name = "rb_LastInvoices";
			this.rb_LastInvoices.Size = new System.Drawing.Size(248, 20);
			this.rb_LastInvoices.TabIndex = 1;
			this.rb_LastInvoices.Text = "Last Open Invoices";
            this.rb_LastInvoices.TextID = 0;
			// 
			// summaryBox
			// 
			this.summaryBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(223)))), ((int)(((byte)(247)))));
			this.summaryBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.summaryBox.Editable = false;
			this.summaryBox.Grid = null;
			this.summaryBox.ItemColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(223)))), ((int)(((byte)(247)))));
            this.summaryBox.Location = new System.Drawing.Point(0, 80);
			this.summaryBox.Name = "summaryBox";
			this.summaryBox.Size = new System.Drawing.Size(248, 86);
			this.summaryBox.TabIndex = 4;
			this.summaryBox.TabStop = false;
			this.summaryBox.Visible = false;
			// 
			// rb_NoInvoices
			// 
			this.rb_NoInvoices.Dock = System.Windows.Forms.DockStyle.Top;
			this.rb_NoInvoices.Location = new System.Drawing.Point(0, 0);
			this.rb_NoInvoices.Name = "rb_NoInvoices";
			this.rb_NoInvoices.Size = new System.Drawing.Size(248, 20);
			this.rb_NoInvoices.TabIndex = 0;
			this.rb_NoInvoices.Text = "No Invoices";
            this.rb_NoInvoices.TextID = 0;
			// 
			// TzInvoiceNavPane
			// 
			this.Name = "TzInvoiceNavPane";
			this.Size = new System.Drawing.Size(252, 364);
			this.Controls.SetChildIndex(this.m_Panel, 0);
			this.m_Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
