/*
 * Lets the user build and edit a payment order. The lower grid lists available payments and the
 * upper grid lists the payments in the order; rows move between the two grids by arrow button or
 * double-click, and a running total is kept in lbl_TotalAmount. Show loads or requests the order
 * data set, builds the order-type settings in GenerateSettings, rebuilds both grids in InitGrids,
 * and fills them in OnGetPaymentOrder. Save, File and Send all go through SavePaymentOrder first,
 * which sends the listed payment IDs and the serialized settings to the server. File then writes
 * the returned order string to disk, and Send hands it to the bank communicator. A token that is
 * cancelled on close, together with IsDisposed checks after each await, stops work that resumes
 * after the form has gone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using TelbeNix;

using DradeRia;
using DradeRia.PaymentOrder;

using PelriDor;

using SelviRel;

using IxtaVik;
using IxtaVik.PaymentOrder;
using PelvaTor.Features.BankPublicSettings;
using System.Data;

namespace PelvaTor.Classes.PaymentOrder
{
    /// <summary>
    /// Form whose state is spread over paymentOrderDataRow, Settings, the two grids and the total
    /// held in lbl_TotalAmount.Tag. Show (or GetPaymentOrder) must run before any row can be moved,
    /// because the moves read that total and the per-payment data rows stored in each grid row's
    /// Tag.
    /// </summary>
    public class FormPaymentOrder : TzForm
    {
        private System.ComponentModel.IContainer components;

        private TzPanel panel_Bottom;
        private SplitContainer splitGrids;
        private TzGrid dg_UpOrder;
        private TzLabel lbl_Up;
        private TzGrid dg_DownOrder;
        private TzLabel lbl_Down;
        private TzPanel pnl_Top;
        private TzPanel pnl_Common;
        private TzTextBox tb_Text;
        private TzLabel lbl_Text;
        private TzToolStrip toolStrip;
        private TzToolStripButton tsb_Settings;
        private TzGridPictureButton pb_Up;
        private TzGridPictureButton pb_Down;
        private TzGridDatePicker gdp_PayDate;
        private TzGridNumberEdit gne_paymentRunNum;
        private TzGridNumberEdit gne_PayAmount;
        private TzGridNumberEdit gne_InvoicesCount;
        private TzButton btn_Send;
        private TzToolStripButton btn_File;
        private TzToolStripButton btn_Save;
        /// <summary>
        /// Server row of the order being edited. OnGetPaymentOrder always replaces it with a
        /// non-null instance, and SavePaymentOrder both writes the text into it and imports the
        /// saved row back into it.
        /// </summary>
        private TzPaymentOrderDataRow paymentOrderDataRow;
        private TzClient netClient;
        private TzPaymentOrderType paymentOrderType;
        /// <summary>
        /// Bank accounts delivered with the order data set. SynchronizeSettings and
        /// SavePaymentOrder look an account up here by the payment's bankAccountFID.
        /// </summary>
        private TzDataTable _dtBankAccount;
        /// <summary>
        /// Cancelled and disposed in OnCloseRequired once closing is not vetoed; after that the
        /// field is null.
        /// </summary>
        private CancellationTokenSource _cts;
        /// <summary>
        /// Copy of the token taken in the constructor. The async handlers test this copy rather
        /// than _cts, so the check still works after _cts has been set to null on close.
        /// </summary>
        private readonly CancellationToken _cancellationToken;
        /// <summary>
        /// Set while GenerateSettings pushes a saved instant flag into the radio buttons. The
        /// CheckedChanged handler then does nothing, so the settings just loaded are not
        /// regenerated and lost.
        /// </summary>
        private bool eventLocked = false;

        /// <summary>
        /// Same test as AllowSave: the upper grid must hold at least one payment, and either there
        /// is no order row or its stored order state is exactly -1.
        /// </summary>
        private bool AllowSend
        {
            get
            {
                return (dg_UpOrder.Rows.Count > 0) && ((paymentOrderDataRow == null) || (paymentOrderDataRow[TzPaymentOrderFilter.orderState].IntValue == -1));
            }
        }

        private bool AllowSave
        {
            get
            {
                return (dg_UpOrder.Rows.Count > 0) && ((paymentOrderDataRow == null) || (paymentOrderDataRow[TzPaymentOrderFilter.orderState].IntValue == -1));
            }
        }

        /// <summary>
        /// File output needs only a non-empty upper grid and ignores the order state, so a file can
        /// still be written when Save and Send are disabled.
        /// </summary>
        private bool AllowFile
        {
            get
            {
                return (dg_UpOrder.Rows.Count > 0);
            }
        }

        private Panel3D panel3D1;
        private System.Windows.Forms.Panel panelInstantStandardPayments;
        private TzRadioButton rb_InstantPayment;
        private TzRadioButton rb_StandardPayment;
        private TzButton btn_DefaultTexts;
        private TzLabel lbl_TotalAmount;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;

        /// <summary>
        /// True only for an order that already has a non-empty server ID. Show uses it to choose
        /// the save button caption between saving and creating.
        /// </summary>
        private bool IsPaymentOrderInEditMode => paymentOrderDataRow != null && !paymentOrderDataRow[TzPaymentOrderFilter.paymentOrderID].GuidValue.Equals(Guid.Empty);

        public IPaymentOrderSettings Settings { get; private set; }

        public TzPaymentOrderType OrderType => Settings.OrderType;

        public override TzHelpTopic HelpTopic => TzHelpTopic.HELP_TOPIC_PAYMENT_ORDER;

        /// <summary>
        /// Derived from the current Settings on each read, so it changes when GenerateSettings or
        /// the settings dialog replaces Settings.
        /// </summary>
        public TzPersonRole PersonRole => PaymentOrderHelper.GetPersonRole(Settings);

        /// <summary>
        /// Backed entirely by the two radio buttons. Setting a value checks one of them, which
        /// raises CheckedChanged and, unless eventLocked is set, runs OnInstantPaymentChanged.
        /// </summary>
        public bool IsInstantPayment
        {
            get => rb_InstantPayment.Checked;
            private set
            {
                if (value)
                    rb_InstantPayment.Checked = true;
                else
                    rb_StandardPayment.Checked = true;
            }
        }

        /// <summary>
        /// Maps each payment already stored in the order (the detail row's paymentRunFID) to its
        /// detail row. OnGetPaymentOrder rebuilds it on every load; it decides which grid a payment
        /// starts in and whether FillStateAndMessage has a state and bank message to show.
        /// </summary>
        private Dictionary<Guid, DataRow> ht_paymentRunAlreadyInPaymentOrder = new Dictionary<Guid, DataRow>();

        /// <summary>
        /// Order ID passed to the server by RefreshOrder. It is only changed through
        /// GetPaymentOrder.
        /// </summary>
        private Guid paymentOrderID = Guid.Empty;

        /// <summary>
        /// Order types whose bank public settings are synchronized before saving in
        /// SavePaymentOrder.
        /// </summary>
        private readonly IList<TzPaymentOrderType> _syncedOrders = new List<TzPaymentOrderType>
        {
            TzPaymentOrderType.PAIN001, TzPaymentOrderType.PAIN008
        };

        /// <summary>
        /// The token is captured once here, so every await in the form observes the same source
        /// that OnCloseRequired cancels.
        /// </summary>
        public FormPaymentOrder()
        {
            _cts = new CancellationTokenSource();
            _cancellationToken = _cts.Token;
        }

        /// <summary>
        /// Hides Form.Show. When ds is null, RefreshOrder asks the server and calls this method
        /// again with the result; that inner call fills the grids and shows the form, and the outer
        /// call then finds the form visible and just activates it. GenerateSettings and InitGrids
        /// therefore run twice in that path, and the second InitGrids disposes the first grids.
        /// </summary>
        public new void Show(TzPaymentOrderType paymentOrderType, DataSet ds = null, bool isInstant = false, Guid[] payments = null)
        {
            this.paymentOrderType = paymentOrderType;

            // Saved settings are taken only when the PaymentOrder table has exactly one row;
            // otherwise orderSettings stays null and defaults are built.
            string orderSettings = null;
            if (ds != null)
            {
                DataTable dt = ds.Tables["PaymentOrder"];
                if (dt != null && dt.Rows.Count == 1)
                {
                    orderSettings = DataRowHelper.GetSafeValue<string>(dt.Rows[0], "orderSettings", orderSettings);
                }
            }
            GenerateSettings(orderSettings);
            // GenerateSettings leaves Settings null when the saved settings string fails to parse;
            // in that case it has already shown the error and closed the form.
            if (Settings == null)
                return;

            helpProvider.SetHelpKeyword(this, PaymentOrderHelper.GetHelpTopic(Settings));

            // Must follow GenerateSettings, because the creditor-only columns depend on the person
            // role derived from Settings.
            InitGrids();

            if (ds != null)
            {
                OnGetPaymentOrder(ds);
            }
            else
            {
                RefreshOrder();
            }

            if (this.Visible)
            {
                this.Activate();
            }
            else
            {
                // Calls the inherited Form.Show overload with the main window as owner, not this
                // method.
                Show(netClient.FormMain);
            }

            // Preselects the requested payments by moving them into the order one by one.
            // AddPayment takes the current SelectedRow, so the row is selected right before each
            // call.
            if (payments != null && payments.Length > 0)
            {
                // Copied to an array because AddPayment removes the moved row from
                // dg_DownOrder.Rows while this loop is running.
                TzRow[] rows = dg_DownOrder.Rows.ToArray();
                foreach (TzRow row in rows)
                {
                    TzDataRow dataRow = row.Tag as TzDataRow;
                    if (payments.Contains(dataRow.Guid))
                    {
                        dg_DownOrder.SelectedRow = row;
                        AddPayment();
                    }
                }
            }

            // Applied after the preselection. Checking the radio button runs
            // OnInstantPaymentChanged, which sends back any upper-grid payments that are not
            // instant.
            if (isInstant)
            {
                rb_InstantPayment.Checked = true;
            }
            TzLocalization.Localize(btn_Save, IsPaymentOrderInEditMode ? "ID_PAYMENT_ORDER_SAVE" : "ID_PAYMENT_ORDER_CREATE");
        }

        /// <summary>
        /// Sends a one-row request with the order type, the order ID and showAll set to false. On a
        /// server error it returns false and shows nothing; on success it re-enters Show with the
        /// returned data set.
        /// </summary>
        public bool GetPaymentOrder(TzPaymentOrderType paymentOrderType, Guid paymentOrderID)
        {
            this.paymentOrderType = paymentOrderType;
            this.paymentOrderID = paymentOrderID;

            using (TzQuery query = new TzQuery(this, TzCommand.COMMAND_GET_PAYMENT_ORDER))
            {
                DataTable dt = query.DS.Tables.Add("PaymentOrder");
                dt.Columns.Add("orderType", typeof(int));
                dt.Columns.Add("paymentOrderID", typeof(Guid));
                dt.Columns.Add("showAll", typeof(bool));

                DataRow row = dt.NewRow();
                row["orderType"] = (int)paymentOrderType;
                row["paymentOrderID"] = paymentOrderID;
                row["showAll"] = false;
                dt.Rows.Add(row);

                using (TzQuery result = netClient.ProcessQuery(query))
                {
                    if (result.Result != TzCommandError.COMMAND_ERROR_OK)
                        return false;

                    Show(paymentOrderType, result.DS);
                    return true;
                }
            }
        }

        /// <summary>
        /// Settings are rebuilt in three steps: a type-specific default object, then the saved
        /// string if one is given, then the client configuration if no saved settings were used.
        /// For PAIN001 the default class follows the current radio button, so calling this after
        /// the instant mode changes swaps between the instant and the standard settings class.
        /// Types not listed here, such as those handled only in ShowFormDefaultTexts, throw
        /// ArgumentException.
        /// </summary>
        private void GenerateSettings(string orderSettings)
        {
            Settings = null;
            IPaymentOrderSettings baseSettings;
            switch (paymentOrderType)
            {
                case TzPaymentOrderType.PAIN001:
                    baseSettings = IsInstantPayment ? (IPaymentOrderSettings)new InstantOrderSettings_Pain001() : new PayblesOrderSettings_Pain001();
                    break;
                case TzPaymentOrderType.PAIN008:
                    baseSettings = new ReceivablesOrderSettings_Pain008();
                    break;
                case TzPaymentOrderType.LSV:
                    baseSettings = new ReceivablesOrderSettings_LSV();
                    break;
                case TzPaymentOrderType.DEBITDIRECT:
                    baseSettings = new ReceivablesOrderSettings_DebitDirect();
                    break;
                // DTA- und EZAG-Aufträge der Kreditoren (Einstellungen PaymentOrderSettingsControl_Payables_DTA/_EZAG)
                case TzPaymentOrderType.DTA:
                    baseSettings = new PayblesOrderSettings_DTA();
                    break;
                case TzPaymentOrderType.EZAG:
                    baseSettings = new PayblesOrderSettings_EZAG();
                    break;
                default:
                    throw new System.ArgumentException("Unknown Order Type: " + paymentOrderType.ToString());
            }

            if (!string.IsNullOrEmpty(orderSettings))
            {
                try
                {
                    // A parse failure shows the message and closes the form; Settings stays null,
                    // and Show checks for that.
                    Settings = PaymentOrderSettingsManager.SettingsFromString(orderSettings);
                }
                catch (System.Exception e)
                {
                    MessageBox.Show(this, e.Message, TzLocalization.CreateText(317310, "Error loading saved settings"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Close();
                    return;
                }
            }

            // No saved settings: the type default is filled from the client configuration, and
            // ResetDefault is then called on the result.
            if (Settings == null)
            {
                Settings = baseSettings;
                if (netClient != null)
                {
                    Settings = netClient.ClientCfg.PaymentOrderSettings.Load(Settings);
                    Settings.ResetDefault();
                }
            }
            else if (paymentOrderType == TzPaymentOrderType.PAIN001)
            {
                eventLocked = true;
                IPain001Settings pain001SettingsInstant = Settings as IPain001Settings;
                IsInstantPayment = pain001SettingsInstant.IsInstant;
                eventLocked = false;
            }


            // Loads per-form local settings into this form whenever a client is present, whichever
            // branch produced Settings.
            if (netClient != null)
                netClient.LocalConfig.PaymentOrderLocalSettings.Load(this);

            ResizeControls();
        }

        /// <summary>
        /// Only the creditor role shows the instant/standard switch. With the designer minimum
        /// heights, a creditor gets a top panel of 31 + 54 = 85 pixels and any other role gets 54.
        /// </summary>
        private void ResizeControls()
        {
            panelInstantStandardPayments.Visible = PersonRole == TzPersonRole.TZ_PERSON_ROLE_CREDITOR;
            pnl_Top.Height = (PersonRole == TzPersonRole.TZ_PERSON_ROLE_CREDITOR) ?
                panelInstantStandardPayments.MinimumSize.Height + pnl_Common.MinimumSize.Height : pnl_Common.MinimumSize.Height;
        }

        /// <summary>
        /// Throws away and recreates both grids on each call, so the column set always matches the
        /// current role. The two grids share the same edit controls for payment number, date,
        /// amount and invoice count.
        /// </summary>
        private void InitGrids()
        {
            if (dg_UpOrder != null)
            {
                splitGrids.Panel1.Controls.Remove(dg_UpOrder);
                dg_UpOrder.Dispose();
            }

            if (dg_DownOrder != null)
            {
                splitGrids.Panel2.Controls.Remove(dg_DownOrder);
                dg_DownOrder.Dispose();
            }

            dg_UpOrder = new TzGrid();

            dg_UpOrder.ActivateFirstCellOnEnter = true;
            dg_UpOrder.AllowDelete = false;
            dg_UpOrder.AllowDrop = true;
            dg_UpOrder.AllowFiltering = true;
            dg_UpOrder.AllowMultiSelect = true;
            dg_UpOrder.BackColor = System.Drawing.Color.White;
            dg_UpOrder.BorderStyle = BorderStyle.FixedSingle;
            dg_UpOrder.CanAddNewRow = false;
            dg_UpOrder.CanSearch = false;
            dg_UpOrder.ColumnBackColor = System.Drawing.Color.LightGray;
            dg_UpOrder.ConfigActive = false;
            dg_UpOrder.ConfirmDelete = true;
            dg_UpOrder.CopyCellVisibleWhenCreateNewRow = false;
            dg_UpOrder.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            dg_UpOrder.Dock = DockStyle.Fill;
            dg_UpOrder.DoNotShowCaptionCreateNewRow = false;
            dg_UpOrder.FirstVisibleRowNumber = 0;
            dg_UpOrder.LineColor = System.Drawing.Color.LightGray;
            dg_UpOrder.Location = new System.Drawing.Point(4, 24);
            dg_UpOrder.Name = "dg_UpOrder";
            dg_UpOrder.ReadOnly = false;
            dg_UpOrder.RowsCount = 0;
            dg_UpOrder.RowsCountToSendRequest = 5;
            dg_UpOrder.ShowExportExcel = true;
            dg_UpOrder.Size = new System.Drawing.Size(854, 131);
            dg_UpOrder.Sortable = true;
            dg_UpOrder.TabIndex = 0;
            dg_UpOrder.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            dg_UpOrder.VirtualSorting = false;
            // Double-clicking an order row sends it back, the same as its down-arrow button.
            dg_UpOrder.MouseDoubleClicked += dg_Up_MouseDoubleClicked;

            dg_DownOrder = new TzGrid();

            dg_DownOrder.ActivateFirstCellOnEnter = true;
            dg_DownOrder.AllowDelete = false;
            dg_DownOrder.AllowDrop = true;
            dg_DownOrder.AllowFiltering = true;
            dg_DownOrder.AllowMultiSelect = true;
            dg_DownOrder.BackColor = System.Drawing.Color.White;
            dg_DownOrder.BorderStyle = BorderStyle.FixedSingle;
            dg_DownOrder.CanAddNewRow = false;
            dg_DownOrder.CanSearch = false;
            dg_DownOrder.ColumnBackColor = System.Drawing.Color.LightGray;
            dg_DownOrder.ConfigActive = false;
            dg_DownOrder.ConfirmDelete = true;
            dg_DownOrder.CopyCellVisibleWhenCreateNewRow = false;
            dg_DownOrder.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            dg_DownOrder.Dock = DockStyle.Fill;
            dg_DownOrder.DoNotShowCaptionCreateNewRow = false;
            dg_DownOrder.FirstVisibleRowNumber = 0;
            dg_DownOrder.LineColor = System.Drawing.Color.LightGray;
            dg_DownOrder.Location = new System.Drawing.Point(4, 24);
            dg_DownOrder.Name = "dg_DownOrder";
            dg_DownOrder.ReadOnly = false;
            dg_DownOrder.RowsCount = 0;
            dg_DownOrder.RowsCountToSendRequest = 5;
            dg_DownOrder.ShowExportExcel = true;
            dg_DownOrder.Size = new System.Drawing.Size(854, 130);
            dg_DownOrder.Sortable = true;
            dg_DownOrder.TabIndex = 0;
            dg_DownOrder.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            dg_DownOrder.VirtualSorting = false;
            // Double-clicking an enabled available row adds it to the order.
            dg_DownOrder.MouseDoubleClicked += dg_Down_MouseDoubleClicked;

            splitGrids.Panel1.Controls.Add(dg_UpOrder);
            splitGrids.Panel2.Controls.Add(dg_DownOrder);
            dg_UpOrder.BringToFront();
            dg_DownOrder.BringToFront();

            pb_Up = new TzGridPictureButton();
            pb_Up.Click += new EventHandler(pb_Up_Click);
            pb_Up.Image = new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.upArrow.jpg"));

            pb_Down = new TzGridPictureButton();
            pb_Down.Click += new EventHandler(pb_Down_Click);
            pb_Down.Image = new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.downArrow.jpg"));

            gdp_PayDate = new TzGridDatePicker();
            gdp_PayDate.Name = "gdp_PayDate";

            gne_PayAmount = new TzGridNumberEdit();
            gne_PayAmount.Name = "gne_PayAmount";
            gne_PayAmount.InputType = TzInputType.INPUT_TYPE_DOUBLE1;

            gne_InvoicesCount = new TzGridNumberEdit();
            gne_InvoicesCount.Name = "gne_InvoiceCount";
            gne_InvoicesCount.InputType = TzInputType.INPUT_TYPE_INT;

            gne_paymentRunNum = new TzGridNumberEdit();
            gne_paymentRunNum.InputType = TzInputType.INPUT_TYPE_INT;

            // Upper grid columns: the same payment columns as the lower grid, plus state and
            // message filled from the saved order details, and the "Down" arrow button.
            TzColumn col = new TzColumn("paymentNum", "PaymentRun#");
            col.Width = 80;
            col.AllowEdit = false;
            col.EditControl = gne_paymentRunNum;
            dg_UpOrder.Columns.Add(col);

            col = new TzColumn("docDate", "Doc. Date");
            col.Width = 70;
            col.EditControl = gdp_PayDate;
            col.AllowEdit = false;
            dg_UpOrder.Columns.Add(col);

            col = new TzColumn("accountCode", "Acc.");
            col.Width = 60;
            col.AllowEdit = false;
            dg_UpOrder.Columns.Add(col);

            col = new TzColumn("currencyCode", "Curr.");
            col.Width = 60;
            col.AllowEdit = false;
            dg_UpOrder.Columns.Add(col);

            col = new TzColumn("amount", "Amount");
            col.Width = 80;
            col.AllowEdit = false;
            col.TextAlign = HorizontalAlignment.Right;
            col.EditControl = gne_PayAmount;
            dg_UpOrder.Columns.Add(col);

            col = new TzColumn("text", "Text");
            col.Width = 100;
            col.AllowEdit = false;
            dg_UpOrder.Columns.Add(col);

            col = new TzColumn("invoiceCount", "Invoices");
            col.Width = 80;
            col.AllowEdit = false;
            col.TextAlign = HorizontalAlignment.Right;
            col.EditControl = gne_InvoicesCount;
            dg_UpOrder.Columns.Add(col);

            col = new TzColumn("state", "State");
            col.Width = 80;
            col.AllowEdit = false;
            dg_UpOrder.Columns.Add(col);

            col = new TzColumn("message", "Message");
            col.Width = 120;
            col.AllowEdit = false;
            dg_UpOrder.Columns.Add(col);

            col = new TzColumn("Down", "");
            col.Width = 20;
            col.EditControl = pb_Down;
            col.AllowResize = false;
            col.AllowSort = false;
            dg_UpOrder.Columns.Add(col);

            // Creditor orders get a read-only sent flag and a hidden instant flag.
            // OnGetPaymentOrder writes into these cells for every non-debtor role.
            if (PaymentOrderHelper.GetPersonRole(Settings) == TzPersonRole.TZ_PERSON_ROLE_CREDITOR)
            {
                col = new TzColumn("isSent", "Sent");
                col.Width = 30;
                col.EditControl = new TzGridCheckBox();
                col.AllowSort = false;
                col.CaptionID = 47352;
                col.AllowEdit = false;
                dg_UpOrder.Columns.Add(col);

                col = new TzColumn("isInstant", TzLocalization.Localize("ID_INSTANT_PAYMENT"));
                col.Width = 50;
                col.EditControl = new TzGridCheckBox();
                col.Visible = false;
                dg_UpOrder.Columns.Add(col);

                // Grid names are role-specific and are assigned before LoadConfig runs at the end
                // of this method.
                dg_UpOrder.Name = "PaymentOrderCreditorGrid_Proposal";
            }
            else
            {
                dg_UpOrder.Name = "PaymentOrderDebtorGrid_Proposal";
            }

            // Context menu entry enabled only when exactly one row is selected; the handler checks
            // the same condition again.
            TzMenuItem mi = new TzMenuItem("Open payment run", new System.EventHandler(this.mi_OpenPaymentRun_Click));
            mi.TextID = 47521;
            dg_UpOrder.AddMenuItem(mi, TzContextMenuItemEnabled.TZ_CONTEXT_MENU_ITEM_ENABLED_SINGLE_SELECT_ROW);

            // Lower grid columns repeat the upper set without state and message; the arrow column
            // is "Up".
            col = new TzColumn("paymentNum", "PaymentRun#");
            col.Width = 80;
            col.AllowEdit = false;
            col.EditControl = gne_paymentRunNum;
            dg_DownOrder.Columns.Add(col);

            col = new TzColumn("docDate", "Doc. Date");
            col.Width = 70;
            col.AllowEdit = false;
            col.EditControl = gdp_PayDate;
            dg_DownOrder.Columns.Add(col);

            col = new TzColumn("accountCode", "Acc.");
            col.Width = 60;
            col.AllowEdit = false;
            dg_DownOrder.Columns.Add(col);

            col = new TzColumn("currencyCode", "Curr.");
            col.Width = 60;
            col.AllowEdit = false;
            dg_DownOrder.Columns.Add(col);

            col = new TzColumn("amount", "Amount");
            col.Width = 80;
            col.AllowEdit = false;
            col.TextAlign = HorizontalAlignment.Right;
            col.EditControl = gne_PayAmount;
            dg_DownOrder.Columns.Add(col);

            col = new TzColumn("text", "Text");
            col.Width = 100;
            col.AllowEdit = false;
            dg_DownOrder.Columns.Add(col);

            col = new TzColumn("invoiceCount", "Invoices");
            col.Width = 80;
            col.AllowEdit = false;
            col.TextAlign = HorizontalAlignment.Right;
            col.EditControl = gne_InvoicesCount;
            dg_DownOrder.Columns.Add(col);

            if (PaymentOrderHelper.GetPersonRole(Settings) == TzPersonRole.TZ_PERSON_ROLE_CREDITOR)
            {
                col = new TzColumn("isSent", "Sent");
                col.Width = 30;
                col.CaptionID = 47352;
                col.EditControl = new TzGridCheckBox();
                col.AllowSort = false;
                col.AllowEdit = false;
                dg_DownOrder.Columns.Add(col);

                col = new TzColumn("isInstant", TzLocalization.Localize("ID_INSTANT_PAYMENT"));
                col.Width = 50;
                col.EditControl = new TzGridCheckBox();
                col.Visible = false;
                dg_DownOrder.Columns.Add(col);

                dg_DownOrder.Name = "PaymentOrderCreditorGrid_PaymentRuns";
            }
            else
            {
                dg_DownOrder.Name = "PaymentOrderDebtorGrid_PaymentRuns";
            }

            col = new TzColumn("Up", "");
            col.Width = 20;
            col.EditControl = pb_Up;
            col.AllowResize = false;
            col.AllowSort = false;
            dg_DownOrder.Columns.Add(col);

            dg_UpOrder.Columns["paymentNum"].CaptionID = 47510;
            dg_UpOrder.Columns["state"].CaptionID = 47518;
            dg_UpOrder.Columns["text"].CaptionID = 47519;
            dg_UpOrder.Columns["message"].CaptionID = 47520;
            dg_UpOrder.Columns["docDate"].CaptionID = 47511;
            dg_UpOrder.Columns["accountCode"].CaptionID = 47512;
            dg_UpOrder.Columns["currencyCode"].CaptionID = 47513;
            dg_UpOrder.Columns["amount"].CaptionID = 47514;
            dg_UpOrder.Columns["invoiceCount"].CaptionID = 47515;
            dg_UpOrder.Columns["Down"].CaptionID = 47516;

            dg_DownOrder.Columns["paymentNum"].CaptionID = 47510;
            dg_DownOrder.Columns["text"].CaptionID = 47519;
            dg_DownOrder.Columns["docDate"].CaptionID = 47511;
            dg_DownOrder.Columns["accountCode"].CaptionID = 47512;
            dg_DownOrder.Columns["currencyCode"].CaptionID = 47513;
            dg_DownOrder.Columns["amount"].CaptionID = 47514;
            dg_DownOrder.Columns["invoiceCount"].CaptionID = 47515;
            dg_DownOrder.Columns["Up"].CaptionID = 47517;

            // Called last, once all columns, captions and names are in place.
            dg_UpOrder.LoadConfig();
            dg_DownOrder.LoadConfig();
        }

        /// <summary>
        /// Moves the selected available payment into the order. Cells are copied by column name, so
        /// only columns that exist in both grids carry over, and the payment's data row travels in
        /// Tag. For the first payment only, the instant mode is switched to match the payment, and
        /// bank settings may be synchronized before the row is added. The total is read from
        /// lbl_TotalAmount.Tag, so OnGetPaymentOrder must have set it first.
        /// </summary>
        private async void AddPayment()
        {
            TzRow rowDown = dg_DownOrder.SelectedRow;
            TzRow rowUp = dg_UpOrder.NewRow();

            foreach (TzColumn col in dg_DownOrder.Columns)
            {
                if (dg_UpOrder.Columns.Contains(col.Name))
                {
                    rowUp[col.Name].Value = rowDown[col.Name].Value;
                }
            }
            rowUp.Tag = rowDown.Tag;

            TzDataRow pr = (TzDataRow)rowUp.Tag;

            // Runs only when the order is still empty, so the first payment decides the instant
            // mode and the bank whose settings are synchronized.
            if (dg_UpOrder.Rows.Count == 0)
            {
                // автоматическое переключение платежей Мгновенные/Обычные платежи
                if (pr[TzPaymentFrnFilter.instantPayment].BooleanValue && !IsInstantPayment)
                    IsInstantPayment = true;
                else if (!pr[TzPaymentFrnFilter.instantPayment].BooleanValue && IsInstantPayment)
                    IsInstantPayment = false;

                // When this await actually suspends, the caller's loop continues before the row is
                // added, because this method is async void.
                if (Settings.CanSynchronize)
                {
                    await SynchronizeSettings(pr[TzPaymentFrnFilter.bankAccountFID].IntValue);
                }
            }
            // Fills state and message only for payments that are already stored in the order; new
            // payments keep these cells empty.
            FillStateAndMessage(rowUp, pr);
            dg_UpOrder.Rows.Add(rowUp);
            rowDown.Remove();

            // Adds the payment's base amount, not the displayed cell value, which may be the
            // currency amount. Example: Tag holds 100.00 and the payment amount is 250.50, so the
            // label shows the client currency code, a space and the formatted 350.50.
            decimal total = (decimal)lbl_TotalAmount.Tag + pr[TzPaymentFilter.amount].DecimalValue;
            SetTotalAmount(total);

            CheckButtons();
        }

        /// <summary>
        /// Does nothing if the bank account is not in _dtBankAccount. Otherwise it synchronizes
        /// that account's public settings within the online request timeout, reads the subscriber
        /// settings field of the account row after the call, and applies the result to Settings.
        /// The IsDisposed check skips the last steps when the form closed during the await.
        /// </summary>
        private async Task SynchronizeSettings(int bankAccountFID)
        {
            TzDataRow bankAccount = _dtBankAccount.Rows.FirstOrDefault(dr => dr.ID == bankAccountFID);
            if (bankAccount != null)
            {
                using (var cts = new CancellationTokenSource(TzTypesSettings.OnlineServiceRequestTimeout))
                {
                    await PublicSettingsHelper.Synchronize(this, bankAccount, cts.Token);
                    if(IsDisposed) return;

                    PublicSettings publicSettings = PublicSettingsSerializer.Deserialize(bankAccount[TzBankAccountFilter.subscriberSettingsPaymentOrders].StringTrimValue);
                    Settings.Synchronize(publicSettings);
                }             
            }
        }

        /// <summary>
        /// Inverse of AddPayment. Only columns shared by both grids are copied, so state and
        /// message are dropped, and the base amount of the payment is subtracted from the total.
        /// </summary>
        private void RemovePayment()
        {
            TzRow rowUp = dg_UpOrder.SelectedRow;
            TzRow rowDown = dg_DownOrder.NewRow();

            foreach (TzColumn col in dg_UpOrder.Columns)
            {
                if (dg_DownOrder.Columns.Contains(col.Name))
                {
                    rowDown[col.Name].Value = rowUp[col.Name].Value;
                }
            }

            TzDataRow pr = (TzDataRow)rowUp.Tag;
            rowDown.Tag = pr;

            dg_DownOrder.Rows.Add(rowDown);
            rowUp.Remove();

            decimal total = (decimal)lbl_TotalAmount.Tag - pr[TzPaymentFilter.amount].DecimalValue;
            SetTotalAmount(total);

            CheckButtons();
        }

        /// <summary>
        /// Stores the raw total in Tag for later additions and subtractions, and shows it prefixed
        /// by the client's currency code.
        /// </summary>
        private void SetTotalAmount(decimal total)
        {
            string currencyCode = netClient.Client[TzClientFrnFilter.currencyCode].StringTrimValue;
            lbl_TotalAmount.Tag = total;
            lbl_TotalAmount.Text = currencyCode + " " + TzFormat.Convert0CurrencyToString(total);
        }

        /// <summary>
        /// Recomputes all three button states from the current grid contents and order state. The
        /// click handlers call it in their finally blocks to undo their temporary disabling.
        /// </summary>
        private void CheckButtons()
        {
            btn_Save.Enabled = AllowSave;
            btn_Send.Enabled = AllowSend;
            btn_File.Enabled = AllowFile;
        }

        /// <summary>
        /// Opens the default texts dialog in joker mode for the order types mapped below; any other
        /// type returns without showing anything.
        /// </summary>
        private void ShowFormDefaultTexts()
        {
            using (TzFormDefaults frmDefaults = new TzFormDefaults())
            {
                frmDefaults.Mode = FormDefaultsMode.JOKER;

                switch (OrderType)
                {
                    case TzPaymentOrderType.TA:
                        frmDefaults.JokerType = TzJokerFormType.TAYEAR;
                        break;
                    case TzPaymentOrderType.PAIN001:
                        frmDefaults.JokerType = TzJokerFormType.PAIN001POR;
                        break;
                    case TzPaymentOrderType.PAIN008:
                        frmDefaults.JokerType = TzJokerFormType.PAIN008POR;
                        break;
                    case TzPaymentOrderType.DD:
                        frmDefaults.JokerType = TzJokerFormType.DEBITDIRECTPOR;
                        break;
                    case TzPaymentOrderType.LSV:
                        frmDefaults.JokerType = TzJokerFormType.LSVPOR;
                        break;
                    default:
                        return;
                }

                frmDefaults.ShowDialog(this);
            }
        }

        /// <summary>
        /// Reloads the whole order from the server with the current type and ID. Because this goes
        /// through Show and OnGetPaymentOrder, any moves in the grids that were not saved are
        /// replaced by the server state.
        /// </summary>
        private void RefreshOrder()
        {
            GetPaymentOrder(paymentOrderType, paymentOrderID);
        }

        /// <summary>
        /// Builds the save request: one PaymentOrder row with the ID, the text and the serialized
        /// settings, and one Payment row per payment in the upper grid. Returns null without
        /// contacting the server if the payments use different bank connections, if the form is
        /// cancelled or disposed, or if the server reports an error. On success the returned order
        /// row is imported into paymentOrderDataRow, so the order keeps its server ID for later
        /// saves, and the returned data set is handed back.
        /// </summary>
        private async Task<DataSet> SavePaymentOrder()
        {
            using (TzQuery query = new TzQuery(this, TzCommand.COMMAND_SAVE_PAYMENT_ORDER))
            {
                DataTable dt = query.DS.Tables.Add("PaymentOrder");
                dt.Columns.Add("paymentOrderID", typeof(Guid));
                dt.Columns.Add("text", typeof(string));
                dt.Columns.Add("orderSettings", typeof(string));

                DataRow row = dt.NewRow();
                row["paymentOrderID"] = paymentOrderDataRow.Guid;
                // The edited text is written both into the request and back into the local order
                // row.
                row["text"] = paymentOrderDataRow[TzPaymentOrderFilter.text].Value = tb_Text.Text;
                // The settings are also persisted to the client configuration each time the order
                // is saved.
                if (netClient != null)
                    netClient.ClientCfg.PaymentOrderSettings.Save(Settings);
                string orderSettings = PaymentOrderSettingsManager.SettingsToString(Settings);
                row["orderSettings"] = orderSettings;
                dt.Rows.Add(row);

                dt = query.DS.Tables.Add("Payment");
                dt.Columns.Add("paymentID", typeof(Guid));

                int? bankConnectionSettingsFID = null;
                int? bankAccountFID = null;

                foreach (TzRow dg_row in dg_UpOrder.Rows)
                {
                    row = dt.NewRow();
                    row["paymentID"] = ((TzDataRow)dg_row.Tag)["paymentID"].GuidValue;
                    dt.Rows.Add(row);

                    // The first payment fixes the bank connection; any later payment with a
                    // different value aborts the save after a warning. Example: connections 7, 7
                    // and 9 give the warning on the third row.
                    if (bankConnectionSettingsFID == null)
                        bankConnectionSettingsFID = ((TzDataRow)dg_row.Tag)["bankConnectionSettingsFID"].IntValue;
                    else if (bankConnectionSettingsFID != ((TzDataRow)dg_row.Tag)["bankConnectionSettingsFID"].IntValue)
                    {
                        MessageBox.Show(this,
                            TzLocalization.CreateToolTipText(317311,
                                "Can't send payment order with payment to different banks"),
                                    TzLocalization.CreateText(317311,
                                        "Save Payment Order"),
                                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return null;
                    }

                    // Only the first payment's bank account is used for synchronization.
                    if (bankAccountFID == null)
                    {
                        bankAccountFID = ((TzDataRow)dg_row.Tag)["bankAccountFID"].IntValue;
                    }
                }

                if (bankAccountFID.HasValue == true)
                {
                    // SingleOrDefault throws if two account rows share the ID, unlike the
                    // FirstOrDefault lookup in SynchronizeSettings.
                    var bankAccount = _dtBankAccount?.Rows.SingleOrDefault(dr => dr.ID == bankAccountFID.Value);
                    if (bankAccount != null && _syncedOrders.Contains(Settings.OrderType))
                    {
                        using (var cts = new CancellationTokenSource(TzTypesSettings.OnlineServiceRequestTimeout))
                        {
                            // The linked token stops the synchronization either when the timeout
                            // runs out or when the form is closed.
                            await PublicSettingsHelper.Synchronize(this, bankAccount, CancellationTokenSource.CreateLinkedTokenSource(_cancellationToken, cts.Token).Token);
                        }
                    }
                }

                if (_cancellationToken.IsCancellationRequested || this.IsDisposed)
                    return null;

                using (TzQuery result = await netClient.TaskQuery(query))
                {
                    if (result.Result == TzCommandError.COMMAND_ERROR_OK && !_cancellationToken.IsCancellationRequested)
                    {
                        dt = result.DS.Tables["PaymentOrder"];
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            paymentOrderDataRow.Import(dt.Rows[0], false);
                        }
                        return result.DS;
                    }
                    return null;
                }
            }  
        }

        /// <summary>
        /// Returns the chosen path, or an empty string when the dialog is cancelled or the user
        /// declines to reuse an existing file. The filter is built from the extension of the last
        /// path: "order.xml" gives "XML files |*.xml|All files (*.*)|*.*". The built-in overwrite
        /// prompt is off because the code asks its own Yes/No question, with No as the default.
        /// </summary>
        private string GetFileNameToCreate()
        {
            string ext = Path.GetExtension(Settings.FilePath).TrimStart(new char[] { '.' });
            string res = string.Empty;
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.FileName = Settings.FilePath;
                saveFileDialog.OverwritePrompt = false;
                saveFileDialog.CreatePrompt = false;
                saveFileDialog.Filter = ext.ToUpper() + " files |*." + ext.ToLower() + "|All files (*.*)|*.*";

                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    if (File.Exists(saveFileDialog.FileName))
                    {
                        if (MessageBox.Show(
                            this,
                            TzLocalization.CreateToolTipText(60913,
                                "File with such name already exist. To continue creating payment order?"),
                                    TzLocalization.CreateText(60913, "Warning"),
                                        MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question,
                                                MessageBoxDefaultButton.Button2)
                        != DialogResult.Yes)
                        {
                            return string.Empty;
                        }
                    }
                    res = saveFileDialog.FileName;
                    // The chosen path is kept in Settings, so the next dialog starts from it.
                    Settings.FilePath = res;
                }
            }

            return res;
        }

        /// <summary>
        /// Writes the orderString of the first PaymentOrder row as UTF-8 without a byte order mark,
        /// replacing any existing content. A write error shows a warning and returns before the
        /// payments are marked as sent. After a successful write, every payment in the upper grid
        /// is marked sent on the server, and local form settings are saved only if that request
        /// succeeds and the form is still open.
        /// </summary>
        private async Task SaveToFile(string fileName, DataSet ds)
        {
            TzDataTable dtPaymentOrder = new TzDataTable(ds.Tables["PaymentOrder"]);
            string orderString = dtPaymentOrder.Rows[0]["orderString"].StringValue;
            try
            {
                using (StreamWriter sw = new StreamWriter(fileName, false, new UTF8Encoding(false)))
                {
                    sw.Write(orderString);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, TzLocalization.CreateText(60923, "Error writing file"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            using (TzQuery query = new TzQuery(this, TzCommand.COMMAND_SAVE_PAYMENT_ORDER_SET_ISSENT))
            {
                DataTable dt = query.DS.Tables.Add("PaymentRun");
                dt.Columns.Add("paymentID", typeof(Guid));
                foreach (TzRow row in dg_UpOrder.Rows)
                {
                    DataRow dr = dt.NewRow();
                    dr["paymentID"] = ((TzDataRow)row.Tag)["paymentID"].GuidValue;
                    dt.Rows.Add(dr);
                }
                var response = await netClient.QueryAsync(query);
                if (response != TzCommandError.COMMAND_ERROR_OK || _cancellationToken.IsCancellationRequested || this.IsDisposed)
                    return;
            }

            if (netClient != null)
                netClient.LocalConfig.PaymentOrderLocalSettings.Save(this);
        }

        /// <summary>
        /// Checks that the order is not empty and that the first payment has a bank connection (-1
        /// means none, and a message is shown). It then loads the connection settings and sends the
        /// order string with its ID through a BankCommunicatorForm. Only the first row is consulted
        /// because SavePaymentOrder already rejected mixed connections. A successful send closes
        /// the form; a failure shows the bank's details. If no settings are returned, nothing
        /// further happens.
        /// </summary>
        private async Task SendToBank(DataSet ds)
        {

            if (dg_UpOrder.Rows.Count == 0)
            {
                MessageBox.Show(
                    this,
                    TzLocalization.CreateToolTipText(
                        317312,
                            "Nothing to send"),
                                TzLocalization.CreateText(
                                    317312,
                                        "Send order"),
                                            MessageBoxButtons.OK,
                                                MessageBoxIcon.Exclamation);

                return;
            }

            int bankConnectionSettingsFID = (dg_UpOrder.Rows[0].Tag as TzDataRow)["bankConnectionSettingsFID"].IntValue;
            if (bankConnectionSettingsFID == -1)
            {
                MessageBox.Show(
                    this,
                    TzLocalization.CreateToolTipText(
                        317313,
                            "Bank account does not have bank connection settings"),
                                TzLocalization.CreateText(
                                    317313,
                                        "Send order"),
                                            MessageBoxButtons.OK,
                                                MessageBoxIcon.Exclamation);

                return;
            }

            TzDataTable dtPaymentOrder = new TzDataTable(ds.Tables["PaymentOrder"]);
            string paymentOrder = dtPaymentOrder.Rows[0]["orderString"].StringValue;
            string orderID = TzPaymentOrderHelper.GetOrderID(dtPaymentOrder.Rows[0]);

            var bankSettings = await BankCommunicator.GetBankConnectionSettingsAsync(bankConnectionSettingsFID, this, netClient, true, _cancellationToken);
            if (_cancellationToken.IsCancellationRequested || this.IsDisposed)
                return;

            if (bankSettings != null)
            {
                using (BankCommunicatorForm bcf = new BankCommunicatorForm(bankSettings, netClient))
                {
                    bcf.Owner = this;
                    IBCResponse rsp = await bcf.SendOrder(dtPaymentOrder.Rows[0].Guid, paymentOrder, orderID, _cancellationToken);
                    if (_cancellationToken.IsCancellationRequested || this.IsDisposed)
                        return;

                    if (rsp.CommandOK)
                    {
                        // Set before Close, as btn_Save_Click also does on success.
                        IsGenerateCloseEvent = false;
                        Close();
                    }
                    else
                    {
                        MessageBox.Show(this, rsp.Details, TzLocalization.CreateText(317313, "Send order"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds all view state from a server data set: the total is reset to zero (this is what
        /// first sets lbl_TotalAmount.Tag), both grids are cleared, and the order row and bank
        /// accounts are replaced. Each payment goes to the upper grid if its ID appears in the
        /// order details and to the lower grid otherwise. The data set must contain a Payment
        /// table.
        /// </summary>
        private void OnGetPaymentOrder(DataSet ds)
        {
            SetTotalAmount(0m);
            dg_DownOrder.ClearRows();
            dg_UpOrder.ClearRows();

            paymentOrderDataRow = null;

            DataTable dt = ds.Tables["PaymentOrder"];
            _dtBankAccount = new TzDataTable(ds.Tables["BankAccount"]);

            if (dt != null && dt.Rows.Count > 0)
            {
                paymentOrderDataRow = new TzPaymentOrderDataRow();
                paymentOrderDataRow.Import(dt.Rows[0], false);

                tb_Text.Text = paymentOrderDataRow[TzPaymentOrderFilter.text].StringTrimValue;
            }
            else
            {
                // Without an order row, an empty one is created so that later code can rely on
                // paymentOrderDataRow being non-null.
                paymentOrderDataRow = new TzPaymentOrderDataRow();
            }

            DataTable dtPaymentRun = ds.Tables["Payment"];

            dg_DownOrder.BeginUpdate();
            dg_UpOrder.BeginUpdate();
            try
            {
                // Dictionary.Add throws if two detail rows refer to the same payment.
                ht_paymentRunAlreadyInPaymentOrder.Clear();

                DataTable dtPaymentOrderDetail = ds.Tables["PaymentOrderDetail"];
                if (dtPaymentOrderDetail != null)
                {
                    foreach (DataRow orderRow in dtPaymentOrderDetail.Rows)
                    {
                        Guid paymentGuid = (Guid)orderRow["paymentRunFID"];
                        ht_paymentRunAlreadyInPaymentOrder.Add(paymentGuid, orderRow);
                    }
                }

                List<TzRow> rowsDown = new List<TzRow>();
                List<TzRow> rowsUp = new List<TzRow>();

                foreach (DataRow row in dtPaymentRun.Rows)
                {
                    TzDataRow pr = new TzDataRow(row);

                    bool bAlreadyInPaymentOrder = ht_paymentRunAlreadyInPaymentOrder.ContainsKey(pr.Guid);

                    TzRow newRow = (bAlreadyInPaymentOrder) ? dg_UpOrder.NewRow() : dg_DownOrder.NewRow();
                    bool bi = pr[TzPaymentFrnFilter.instantPayment].BooleanValue;

                    newRow.Tag = pr;
                    // A row is usable only when its instant flag matches the current mode: instant
                    // payments in instant mode, other payments in standard mode. Its move button
                    // is hidden otherwise.
                    newRow.Enabled = (IsInstantPayment && bi) || (!IsInstantPayment && !bi);
                    newRow[bAlreadyInPaymentOrder ? "Down" : "Up"].Visible = newRow.Enabled;

                    newRow["paymentNum"].Value = pr["paymentNum"].IntValue;
                    newRow["docDate"].Value = pr["docDate"].DateTimeValue;
                    newRow["accountCode"].Value = pr["accountCode"].StringTrimValue;
                    newRow["currencyCode"].Value = pr["currencyCode"].StringTrimValue;
                    newRow["text"].Value = pr["text"].StringTrimValue;
                    newRow["invoiceCount"].Value = pr["invoiceCount"].IntValue;
                    // The displayed amount is the base amount when the payment is in the client's
                    // currency and the currency amount otherwise; the total below always adds the
                    // base amount.
                    newRow["amount"].Value = (pr[TzPaymentFrnFilter.currencyFID].IntValue == netClient.Client.CurrencyFID ? pr[TzPaymentFilter.amount].DecimalValue : pr[TzPaymentFilter.currencyAmount].DecimalValue);

                    if (PersonRole != TzPersonRole.TZ_PERSON_ROLE_DEBTOR) 
                    {
                        newRow["isSent"].Value = pr["isSent"].BooleanValue;
                        newRow["isInstant"].Value = pr[TzPaymentFrnFilter.instantPayment].BooleanValue;
                    }

                    if (bAlreadyInPaymentOrder)
                    {
                        FillStateAndMessage(newRow, pr);

                        decimal total = (decimal)lbl_TotalAmount.Tag + pr[TzPaymentFilter.amount].DecimalValue;
                        SetTotalAmount(total);
                    }

                    (bAlreadyInPaymentOrder ? rowsUp : rowsDown).Add(newRow);
                }

                // Rows are collected first and added in one batch between BeginUpdate and
                // EndUpdate; the finally block makes sure EndUpdate runs even if building a row
                // throws.
                dg_DownOrder.Rows.AddRange(rowsDown);
                dg_UpOrder.Rows.AddRange(rowsUp);
            }
            finally
            {
                dg_DownOrder.EndUpdate();
                dg_UpOrder.EndUpdate();
            }
            CheckButtons();
        }

        /// <summary>
        /// Fills nothing for payments that are not in the stored order. Otherwise it reads the
        /// detail row's state as an int and its bank message as a string, and colours both cells by
        /// that state.
        /// </summary>
        private void FillStateAndMessage(TzRow gridRow, TzDataRow payment)
        {
            if (ht_paymentRunAlreadyInPaymentOrder.ContainsKey(payment.Guid))
            {
                int orderState = (int)ht_paymentRunAlreadyInPaymentOrder[payment.Guid]["state"];
                gridRow["state"].Value = TzPaymentOrderHelper.GetOrderState(orderState);
                gridRow["state"].ForeColor = orderState.GetOrderStateColor();
                gridRow["message"].Value = TzPaymentOrderHelper.GetOrderBankMessageText((string)ht_paymentRunAlreadyInPaymentOrder[payment.Guid]["bankMessage"]);
                gridRow["message"].ForeColor = orderState.GetOrderStateColor();
            }
        }

        /// <summary>
        /// Subscribes to client save, delete and fiscal-year events, each of which triggers
        /// RefreshOrder; DoneForm removes the same three handlers.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();

            netClient = TzClient.Instance;
            netClient.OnSavePaymentRun += Manager_OnSaveTransaction;
            netClient.OnDeleteTransaction += Manager_OnDeleteTransaction;
            TzClient.FiscalYearChanged += this.TzClient_FiscalYearChanged;

        }

        /// <summary>
        /// The netClient check makes the unsubscribe run only once, because the reference is
        /// cleared right after.
        /// </summary>
        protected override void DoneForm()
        {
            if (netClient != null)
            {
                TzClient.FiscalYearChanged -= this.TzClient_FiscalYearChanged;
                netClient.OnSavePaymentRun -= Manager_OnSaveTransaction;
                netClient.OnDeleteTransaction -= Manager_OnDeleteTransaction;
                netClient = null;
            }
            base.DoneForm();
        }

        protected override void Localization()
        {
            base.Localization();

            TextID                     = 317300;

            lbl_Text.TextID            = 317302;
            btn_Send.TextID            = 317303;
            lbl_Up.TextID              = 317308;
            lbl_Down.TextID            = 317309;
            btn_DefaultTexts.TextID    = 59516;

            TzLocalization.Localize(rb_InstantPayment, "ID_INSTANT_PAYMENT");
            TzLocalization.Localize(rb_StandardPayment, "ID_STANDARD_PAYMENT");

            TzLocalization.Localize(tsb_Settings, "ID_PAYMENT_ORDER_SETTINGS");
            TzLocalization.Localize(btn_File, "ID_PAYMENT_ORDER_SAVE_TO_FILE");

        }

        /// <summary>
        /// Settings are saved on every close request, even one that is later cancelled. The token
        /// is cancelled only when the close goes ahead, so pending async work sees the cancellation
        /// on resume.
        /// </summary>
        protected override void OnCloseRequired(System.ComponentModel.CancelEventArgs args)
        {
            if (netClient != null)
            {
                netClient.ClientCfg.PaymentOrderSettings.Save(Settings);
            }
            base.OnCloseRequired(args);
            if (!args.Cancel)
            {
                if (_cts != null)
                {
                    _cts.Cancel();
                    _cts.Dispose();
                    _cts = null;
                }
            }
        }

        private void Manager_OnDeleteTransaction(TzQuery query)
        {
            RefreshOrder();
        }

        private void Manager_OnSaveTransaction(TzQuery query)
        {
            RefreshOrder();
        }
        #region Events

        private void TzClient_FiscalYearChanged(object sender, System.EventArgs e)
        {
            RefreshOrder();
        }

        /// <summary>
        /// Rebuilds Settings for the new mode, which for PAIN001 swaps the settings class. For
        /// PAIN001 settings, order rows that no longer match the mode go back to the available
        /// list, and every available row is enabled or disabled to match.
        /// </summary>
        private void OnInstantPaymentChanged()
        {
            GenerateSettings(null);

            #region Перезагрузка списка со всеми платежами
            //в библиотеке создаем настройки по типу платежа в зависимости от значения isInstant

            if (Settings is PayblesOrderSettings_Pain001 || Settings is InstantOrderSettings_Pain001)
            {
                #region Исходящая платежка
                if (dg_UpOrder != null)
                {
                    dg_UpOrder.BeginUpdate();
                    // Mismatched rows are collected first and removed afterwards, because
                    // RemovePayment takes rows out of dg_UpOrder while the indexed loop would
                    // still be walking it.
                    List<TzRow> tzRowForRemove = new List<TzRow>();
                    for (var tzRowIndex = 0; tzRowIndex < dg_UpOrder.RowsCount; tzRowIndex++)
                    {
                        var tzRow = dg_UpOrder.Rows[tzRowIndex];
                        var pr = tzRow.Tag as TzDataRow;
                        bool bi = pr[TzPaymentFrnFilter.instantPayment].BooleanValue;

                        tzRow.Enabled = (IsInstantPayment && bi) || (!IsInstantPayment && !bi);
                        tzRow["Down"].Visible = tzRow.Enabled;

                        if (!tzRow.Enabled)
                        {
                            tzRowForRemove.Add(tzRow);
                        }
                    }

                    foreach (var tzRow in tzRowForRemove)
                    {
                        dg_UpOrder.SelectedRow = tzRow;
                        RemovePayment();
                    }
                    dg_UpOrder.EndUpdate();
                }
                #endregion

                #region Доступные платежи
                // Runs after the removals, so the rows just sent back also get their enabled state
                // and button visibility set here.
                if (dg_DownOrder != null)
                {
                    dg_DownOrder.BeginUpdate();
                    for (var tzRowIndex = 0; tzRowIndex < dg_DownOrder.RowsCount; tzRowIndex++)
                    {
                        var tzRow = dg_DownOrder.Rows[tzRowIndex];
                        var pr = tzRow.Tag as TzDataRow;
                        bool bi = pr[TzPaymentFrnFilter.instantPayment].BooleanValue;

                        tzRow.Enabled = (IsInstantPayment && bi) || (!IsInstantPayment && !bi);
                        tzRow["Up"].Visible = tzRow.Enabled;
                    }
                    dg_DownOrder.EndUpdate();
                }
                #endregion
            }
            #endregion
        }

        private void dg_Up_MouseDoubleClicked(object sender, System.EventArgs e)
        {
            if (dg_UpOrder.SelectedRow != null)
                pb_Down_Click(sender, e);
        }

        private void dg_Down_MouseDoubleClicked(object sender, System.EventArgs e)
        {
            if ((dg_DownOrder.SelectedRow != null) && (dg_DownOrder.SelectedRow.Enabled))
                pb_Up_Click(sender, e);
        }

        private void pb_Up_Click(object sender, System.EventArgs e)
        {
            AddPayment();
        }

        private void pb_Down_Click(object sender, System.EventArgs e)
        {
            RemovePayment();
        }

        /// <summary>
        /// Opens the selected payment run in the transaction editor, choosing the debtor or
        /// creditor editor by role, and passes the order's ID, or Guid.Empty when there is no order
        /// row.
        /// </summary>
        private void mi_OpenPaymentRun_Click(object sender, System.EventArgs e)
        {
            if (dg_UpOrder.SelectedRows.Length != 1)
            {
                return;
            }

            Guid paymentFID = ((TzDataRow)dg_UpOrder.SelectedRows[0].Tag).Guid;

            netClient.FormTransaction.GetTransaction(
                PaymentOrderHelper.GetPersonRole(Settings) == TzPersonRole.TZ_PERSON_ROLE_DEBTOR ? TzTransactionEditorType.DEBTOR_PAYMENTRUN :
                    TzTransactionEditorType.CREDITOR_PAYMENTRUN,
                TzTransactionType.PAYMENT,
                paymentFID,
                null,
                FillAction.None,
                false,
                null,
                null,
                null,
                null,
                paymentOrderDataRow != null ? paymentOrderDataRow.Guid : Guid.Empty);
        }

        /// <summary>
        /// Saves and then sends. btn_Send lives outside the toolbar, so it is disabled on its own
        /// while the toolbar is disabled. Exceptions are reported to the user, and the finally
        /// block restores the toolbar and the per-button states unless the form has been disposed.
        /// </summary>
        private async void btn_Send_Click(object sender, System.EventArgs e)
        {
            try
            {
                toolStrip.Enabled = false;
                btn_Send.Enabled = false;
                DataSet ds = await SavePaymentOrder();
                if (_cancellationToken.IsCancellationRequested || ds == null || this.IsDisposed)
                    return;

                await SendToBank(ds);
                if (_cancellationToken.IsCancellationRequested || this.IsDisposed)
                    return;
            }
            catch (Exception ex)
            {
                TzClient.ShowException(this, ex);
            }
            finally
            {
                if (!IsDisposed)
                {
                    toolStrip.Enabled = true;
                    CheckButtons();
                }
            }
        }

        /// <summary>
        /// Closes the form only when the save returned a data set; after a failed save the form
        /// stays open with its buttons recomputed.
        /// </summary>
        private async void btn_Save_Click(object sender, EventArgs e)
        {
            try
            {
                toolStrip.Enabled = false;
                btn_Save.Enabled = false;
                DataSet ds = await SavePaymentOrder();
                if (_cancellationToken.IsCancellationRequested || this.IsDisposed)
                    return;

                if (ds != null)
                {
                    IsGenerateCloseEvent = false;
                    Close();
                }
            }
            finally
            {
                if (!IsDisposed)
                {
                    toolStrip.Enabled = true;
                    CheckButtons();
                }
            }
        }

        /// <summary>
        /// The file name is asked for before saving, so cancelling the dialog leaves the order
        /// unsaved.
        /// </summary>
        private async void btn_File_Click(object sender, EventArgs e)
        {
            try
            {
                string fileName = GetFileNameToCreate();
                if (fileName == string.Empty)
                    return;

                toolStrip.Enabled = false;
                btn_File.Enabled = false;

                DataSet ds = await SavePaymentOrder();
                if (_cancellationToken.IsCancellationRequested || this.IsDisposed)
                    return;

                if (ds != null)
                {
                    await SaveToFile(fileName, ds);
                    if (_cancellationToken.IsCancellationRequested || this.IsDisposed)
                        return;
                }
            }
            finally
            {
                if (!IsDisposed)
                {
                    toolStrip.Enabled = true;
                    CheckButtons();
                }
            }
        }

        /// <summary>
        /// Edits the current Settings in a modal dialog; on OK the returned settings replace them
        /// and are stored in the client configuration.
        /// </summary>
        private void tsb_Settings_Click(object sender, EventArgs e)
        {
            using (PelvaTor.Features.PaymentOrder.PaymentOrderSettingsForm frm = new PelvaTor.Features.PaymentOrder.PaymentOrderSettingsForm())
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.PaymentOrderSettingsControl.LoadSettings(Settings);
                frm.ResizeForm();
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    Settings = frm.PaymentOrderSettingsControl.GetSettings();
                    netClient.ClientCfg.PaymentOrderSettings.Save(Settings);
                }
            }
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Both radio buttons share this handler, and a switch raises it on the button being
        /// checked and on the one being cleared. Reacting only to the checked sender runs
        /// OnInstantPaymentChanged once per switch.
        /// </summary>
        private void chb_InstantPayment_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked && !eventLocked)
                OnInstantPaymentChanged();
        }

        private void btn_DefaultTexts_Click(object sender, EventArgs e)
        {
            ShowFormDefaultTexts();
        }

        #endregion


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: toolbar at the top, then the top panel with the instant/standard
        /// switch, order text and total, then the split container with the two grid captions and
        /// the send button. The grids themselves are added later by InitGrids. The standard radio
        /// button starts checked, so IsInstantPayment is false until it is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel_Bottom = new PelriDor.TzPanel();
            this.splitGrids = new System.Windows.Forms.SplitContainer();
            this.lbl_Up = new PelriDor.TzLabel();
            this.lbl_Down = new PelriDor.TzLabel();
            this.panel3D1 = new PelriDor.Panel3D();
            this.btn_Send = new PelriDor.TzButton();
            this.btn_Save = new PelriDor.TzToolStripButton();
            this.btn_File = new PelriDor.TzToolStripButton();
            this.pnl_Top = new PelriDor.TzPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnl_Common = new PelriDor.TzPanel();
            this.btn_DefaultTexts = new PelriDor.TzButton();
            this.tb_Text = new PelriDor.TzTextBox();
            this.lbl_Text = new PelriDor.TzLabel();
            this.panelInstantStandardPayments = new System.Windows.Forms.Panel();
            this.rb_InstantPayment = new PelriDor.TzRadioButton();
            this.rb_StandardPayment = new PelriDor.TzRadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbl_TotalAmount = new PelriDor.TzLabel();
            this.toolStrip = new PelriDor.TzToolStrip();
            this.tsb_Settings = new PelriDor.TzToolStripButton();
            this.panel_Bottom.SuspendLayout();
            this.splitGrids.Panel1.SuspendLayout();
            this.splitGrids.Panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitGrids)).BeginInit();
            this.splitGrids.SuspendLayout();
            this.panel3D1.SuspendLayout();
            this.pnl_Top.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnl_Common.SuspendLayout();
            this.panelInstantStandardPayments.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.Controls.Add(this.splitGrids);
            this.panel_Bottom.Controls.Add(this.panel3D1);
            this.panel_Bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Bottom.Location = new System.Drawing.Point( 0, 115 );
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new System.Drawing.Size( 864, 576 );
            this.panel_Bottom.TabIndex = 1;
            // 
            // splitGrids
            // 
            this.splitGrids.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitGrids.Location = new System.Drawing.Point( 0, 0 );
            this.splitGrids.Name = "splitGrids";
            this.splitGrids.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitGrids.Panel1
            // 
            this.splitGrids.Panel1.Controls.Add(this.lbl_Up);
            this.splitGrids.Panel1.Padding = new System.Windows.Forms.Padding( 4 );
            this.splitGrids.Panel1MinSize = 50;
            // 
            // splitGrids.Panel2
            // 
            this.splitGrids.Panel2.Controls.Add(this.lbl_Down);
            this.splitGrids.Panel2.Padding = new System.Windows.Forms.Padding( 4);
            this.splitGrids.Panel2MinSize = 50;
            this.splitGrids.Size = new System.Drawing.Size( 864, 538 );
            this.splitGrids.SplitterDistance = 261;
            this.splitGrids.TabIndex = 0;
            // 
            // lbl_Up
            // 
            this.lbl_Up.AutoEllipsis = true;
            this.lbl_Up.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_Up.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_Up.Location = new System.Drawing.Point( 4, 4 );
            this.lbl_Up.Margin = new System.Windows.Forms.Padding( 3 );
            this.lbl_Up.Name = "lbl_Up";
            this.lbl_Up.Size = new System.Drawing.Size( 856, 20 );
            this.lbl_Up.TabIndex = 0;
            this.lbl_Up.Text = "Proposal Payment Order";
            this.lbl_Up.TextID = 0;
            this.lbl_Up.TooltipText = "";
            // 
            // lbl_Down
            // 
            this.lbl_Down.AutoEllipsis = true;
            this.lbl_Down.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_Down.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_Down.Location = new System.Drawing.Point( 4, 4 );
            this.lbl_Down.Margin = new System.Windows.Forms.Padding( 3 );
            this.lbl_Down.Name = "lbl_Down";
            this.lbl_Down.Size = new System.Drawing.Size( 856, 20 );
            this.lbl_Down.TabIndex = 0;
            this.lbl_Down.Text = "Payments";
            this.lbl_Down.TextID = 0;
            this.lbl_Down.TooltipText = "";
            // 
            // panel3D1
            // 
            this.panel3D1.Controls.Add(this.btn_Send);
            this.panel3D1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3D1.Location = new System.Drawing.Point( 0, 538 );
            this.panel3D1.Name = "panel3D1";
            this.panel3D1.Size = new System.Drawing.Size( 864, 38 );
            this.panel3D1.TabIndex = 1;
            // 
            // btn_Send
            // 
            this.btn_Send.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Send.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Send.Location = new System.Drawing.Point( 723, 6 );
            this.btn_Send.Margin = new System.Windows.Forms.Padding( 3, 0, 3, 0 );
            this.btn_Send.Name = "btn_Send";
            this.btn_Send.Size = new System.Drawing.Size( 137, 25 );
            this.btn_Send.TabIndex = 0;
            this.btn_Send.Text = "Send";
            this.btn_Send.TextID = 0;
            this.btn_Send.TooltipText = "";
            this.btn_Send.UseVisualStyleBackColor = false;
            this.btn_Send.Click += new System.EventHandler(this.btn_Send_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.Image = global::PelvaTor.Properties.Resources.Save;
            this.btn_Save.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(51, 22);
            this.btn_Save.Text = "Save";
            this.btn_Save.TextID = -1;
            this.btn_Save.UseSelfToolTip = false;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_File
            // 
            this.btn_File.Image = global::PelvaTor.Properties.Resources.New;
            this.btn_File.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_File.Name = "btn_File";
            this.btn_File.Size = new System.Drawing.Size(45, 22);
            this.btn_File.Text = "File";
            this.btn_File.TextID = -1;
            this.btn_File.UseSelfToolTip = false;
            this.btn_File.Click += new System.EventHandler(this.btn_File_Click);
            // 
            // pnl_Top
            // 
            this.pnl_Top.Controls.Add(this.panel2);
            this.pnl_Top.Controls.Add(this.panel1);
            this.pnl_Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_Top.Location = new System.Drawing.Point( 0, 25 );
            this.pnl_Top.Name = "pnl_Top";
            this.pnl_Top.Size = new System.Drawing.Size( 864, 90 );
            this.pnl_Top.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pnl_Common);
            this.panel2.Controls.Add(this.panelInstantStandardPayments);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point( 0, 0 );
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size( 657, 90 );
            this.panel2.TabIndex = 54;
            // 
            // pnl_Common
            // 
            this.pnl_Common.Controls.Add(this.btn_DefaultTexts);
            this.pnl_Common.Controls.Add(this.tb_Text);
            this.pnl_Common.Controls.Add(this.lbl_Text);
            this.pnl_Common.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_Common.Location = new System.Drawing.Point( 0, 31 );
            this.pnl_Common.MinimumSize = new System.Drawing.Size( 450, 54 );
            this.pnl_Common.Name = "pnl_Common";
            this.pnl_Common.Size = new System.Drawing.Size( 657, 54 );
            this.pnl_Common.TabIndex = 0;
            // 
            // btn_DefaultTexts
            // 
            this.btn_DefaultTexts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_DefaultTexts.BackColor = System.Drawing.SystemColors.Control;
            this.btn_DefaultTexts.Location = new System.Drawing.Point( 540, 27 );
            this.btn_DefaultTexts.Margin = new System.Windows.Forms.Padding( 3, 0, 3, 0 );
            this.btn_DefaultTexts.Name = "btn_DefaultTexts";
            this.btn_DefaultTexts.Size = new System.Drawing.Size( 112, 25 );
            this.btn_DefaultTexts.TabIndex = 2;
            this.btn_DefaultTexts.Text = "Default texts";
            this.btn_DefaultTexts.TextID = 0;
            this.btn_DefaultTexts.TooltipText = "";
            this.btn_DefaultTexts.UseVisualStyleBackColor = false;
            this.btn_DefaultTexts.Click += new System.EventHandler(this.btn_DefaultTexts_Click);
            // 
            // tb_Text
            // 
            this.tb_Text.AllowPaste = true;
            this.tb_Text.Anchor = ((System.Windows.Forms.AnchorStyles)((( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Text.Location = new System.Drawing.Point( 9, 29 );
            this.tb_Text.MaxLength = 255;
            this.tb_Text.Name = "tb_Text";
            this.tb_Text.Size = new System.Drawing.Size( 525, 20 );
            this.tb_Text.TabIndex = 1;
            this.tb_Text.WithTooltip = true;
            // 
            // lbl_Text
            // 
            this.lbl_Text.AutoEllipsis = true;
            this.lbl_Text.AutoSize = true;
            this.lbl_Text.Location = new System.Drawing.Point( 7, 9 );
            this.lbl_Text.Name = "lbl_Text";
            this.lbl_Text.Size = new System.Drawing.Size( 28, 13 );
            this.lbl_Text.TabIndex = 0;
            this.lbl_Text.Text = "Text";
            this.lbl_Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Text.TextID = 0;
            this.lbl_Text.TooltipText = "";
            // 
            // panelInstantStandardPayments
            // 
            this.panelInstantStandardPayments.Controls.Add(this.rb_InstantPayment);
            this.panelInstantStandardPayments.Controls.Add(this.rb_StandardPayment);
            this.panelInstantStandardPayments.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelInstantStandardPayments.Location = new System.Drawing.Point( 0, 0 );
            this.panelInstantStandardPayments.MinimumSize = new System.Drawing.Size( 657, 31 );
            this.panelInstantStandardPayments.Name = "panelInstantStandardPayments";
            this.panelInstantStandardPayments.Size = new System.Drawing.Size( 657, 31 );
            this.panelInstantStandardPayments.TabIndex = 51;
            // 
            // rb_InstantPayment
            // 
            this.rb_InstantPayment.AutoSize = true;
            this.rb_InstantPayment.Dock = System.Windows.Forms.DockStyle.Left;
            this.rb_InstantPayment.Location = new System.Drawing.Point( 78, 0 );
            this.rb_InstantPayment.Name = "rb_InstantPayment";
            this.rb_InstantPayment.Padding = new System.Windows.Forms.Padding( 16, 0, 0, 0 );
            this.rb_InstantPayment.Size = new System.Drawing.Size( 116, 31 );
            this.rb_InstantPayment.TabIndex = 49;
            this.rb_InstantPayment.Text = "Instant payment";
            this.rb_InstantPayment.TextID = 0;
            this.rb_InstantPayment.CheckedChanged += new System.EventHandler(this.chb_InstantPayment_CheckedChanged);
            // 
            // rb_StandardPayment
            // 
            this.rb_StandardPayment.AutoSize = true;
            this.rb_StandardPayment.Checked = true;
            this.rb_StandardPayment.Dock = System.Windows.Forms.DockStyle.Left;
            this.rb_StandardPayment.Location = new System.Drawing.Point( 0, 0 );
            this.rb_StandardPayment.Name = "rb_StandardPayment";
            this.rb_StandardPayment.Padding = new System.Windows.Forms.Padding( 10, 0, 0, 0 );
            this.rb_StandardPayment.Size = new System.Drawing.Size( 78, 31 );
            this.rb_StandardPayment.TabIndex = 47;
            this.rb_StandardPayment.Text = "Standard";
            this.rb_StandardPayment.TextID = 0;
            this.rb_StandardPayment.CheckedChanged += new System.EventHandler(this.chb_InstantPayment_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbl_TotalAmount);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point( 657, 0 );
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size( 207, 90 );
            this.panel1.TabIndex = 53;
            // 
            // lbl_TotalAmount
            // 
            this.lbl_TotalAmount.AutoEllipsis = true;
            this.lbl_TotalAmount.AutoSize = true;
            this.lbl_TotalAmount.Dock = System.Windows.Forms.DockStyle.Right;
            this.lbl_TotalAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_TotalAmount.Location = new System.Drawing.Point( 168, 0 );
            this.lbl_TotalAmount.Name = "lbl_TotalAmount";
            this.lbl_TotalAmount.Padding = new System.Windows.Forms.Padding( 4 );
            this.lbl_TotalAmount.Size = new System.Drawing.Size( 39, 21 );
            this.lbl_TotalAmount.TabIndex = 52;
            this.lbl_TotalAmount.Text = "CHF";
            this.lbl_TotalAmount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_TotalAmount.TextID = 0;
            this.lbl_TotalAmount.TooltipText = "";
            // 
            // toolStrip
            // 
            this.toolStrip.ConfigActive = true;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_Settings,
            this.btn_Save,
            this.btn_File});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(864, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip";
            this.toolStrip.TextID = -1;
            // 
            // tsb_Settings
            // 
            this.tsb_Settings.Image = global::PelvaTor.Properties.Resources.settings;
            this.tsb_Settings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_Settings.Name = "tsb_Settings";
            this.tsb_Settings.Size = new System.Drawing.Size(69, 22);
            this.tsb_Settings.Text = "Settings";
            this.tsb_Settings.TextID = -1;
            this.tsb_Settings.UseSelfToolTip = false;
            this.tsb_Settings.Click += new System.EventHandler(this.tsb_Settings_Click);
            // 
            // FormPaymentOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 864, 691 );
            this.Controls.Add(this.panel_Bottom);
            this.Controls.Add(this.pnl_Top);
            this.Controls.Add(this.toolStrip);
            this.MinimumSize = new System.Drawing.Size( 880, 480 );
            this.Name = "FormPaymentOrder";
            this.Text = "Payment order";
            this.panel_Bottom.ResumeLayout( false );
            this.splitGrids.Panel1.ResumeLayout( false );
            this.splitGrids.Panel2.ResumeLayout( false );
            ((System.ComponentModel.ISupportInitialize)(this.splitGrids)).EndInit();
            this.splitGrids.ResumeLayout( false );
            this.panel3D1.ResumeLayout( false );
            this.pnl_Top.ResumeLayout( false );
            this.panel2.ResumeLayout( false );
            this.pnl_Common.ResumeLayout( false );
            this.pnl_Common.PerformLayout();
            this.panelInstantStandardPayments.ResumeLayout( false );
            this.panelInstantStandardPayments.PerformLayout();
            this.panel1.ResumeLayout( false );
            this.panel1.PerformLayout();
            this.toolStrip.ResumeLayout( false );
            this.toolStrip.PerformLayout();
            this.ResumeLayout( false );
            this.PerformLayout();

        }
    }
}
