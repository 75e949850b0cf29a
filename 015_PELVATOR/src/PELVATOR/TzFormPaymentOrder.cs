/*
 * Lets the user build a payment order of one of four order types from payment runs by moving them
 * between a lower grid of available runs and an upper grid of runs to include, then has the server
 * create the order and writes the returned order text to a file. Show stores the order type,
 * adjusts the layout for it, rebuilds both grids with InitGrids, sets text IDs, and calls
 * GetPaymentRuns, whose result OnGetPaymentOrder splits between the grids using
 * list_SelectedPaymentRuns. Save runs CreatePaymentOrder, which sends the order options and the
 * upper-grid run IDs. The file is written later in Manager_OnSavePaymentOrder, which also sends
 * UpdatePaymentOrderState for the same runs and closes the form. The layout defaults captured in
 * InitForm must exist before Show moves controls around.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public partial class TzFormPaymentOrder : PelriDor.TzForm
    {
        /// <summary>
        /// Order type set by the last Show call; it drives the layout, grid columns, text IDs,
        /// default file name, save dialog filter and the parameters sent to the server and the
        /// report. It holds the enum's default value until Show runs.
        /// </summary>
        private TzPaymentOrderType orderType;
        public TzPaymentOrderType OrderType
        {
            get
            {
                return this.orderType;
            }
        }

        /// <summary>
        /// Guards TzFormPaymentOrder_Closed so the settings are saved only once, although both the
        /// Closed event and DoneForm call that handler.
        /// </summary>
        private bool isFirst = true;

        /// <summary>
        /// IDs of payment runs that OnGetPaymentOrder places in the upper grid; with the default
        /// empty list every loaded run lands in the lower grid.
        /// </summary>
        private List<Guid> list_SelectedPaymentRuns = new List<Guid>();

        /// <summary>
        /// Rebuilt by each Print call with one paymentID row per upper-grid run.
        /// </summary>
        private DataTable dtPaymentRun;

        /// <summary>
        /// Layout values captured in InitForm right after InitializeComponent, so Show can put
        /// controls back when a different order type is shown; they stay zero or Point.Empty before
        /// that.
        /// </summary>
        private int pnlBottomHeightDefault = 0;
        private int formHeightDefault = 0;
        private Point btnFileLocationDefault = Point.Empty;
        private int rb_PayeeLocationYDefault = 0;
        private int rb_IssuerLocationYDefault = 0;
        private int tbFileNameTopDefault = 0;

        /// <summary>
        /// Components are built in the InitForm override, not in this constructor.
        /// </summary>
        public TzFormPaymentOrder()
        {
        }

        /// <summary>
        /// Sets the specified order type and list of selected payment runs
        /// (which should be shown in the upper grid) and shows the form.
        /// </summary>
        /// <param name="orderType">Specified type of payment order.</param>
        /// <param name="list_SelectedPaymentRuns">List of guids of selected payment runs.</param>
        public void Show(TzPaymentOrderType orderType, List<Guid> list_SelectedPaymentRuns)
        {
            // Stores the caller's list itself; OnGetPaymentOrder later checks membership in it
            // when the server data arrives.
            this.list_SelectedPaymentRuns = list_SelectedPaymentRuns;
            Show(orderType);
        }

        /// <summary>
        /// Sets the specified order type and loads payment runs.
        /// Sets the form properties depending on selected payment order type.
        /// Translates the form for current localization.
        /// Shows the form.
        /// </summary>
        /// <param name="orderType">Specified type of payment order.</param>
        public void Show(TzPaymentOrderType orderType)
        {
            // Stored before anything else because InitGrids, LocalizationDependOnOrderType,
            // GetPaymentRuns and the later save, print and file handlers all read it.
            this.orderType = orderType;

            // Picks the help topic per order type; DD has no case here, so the help settings are
            // left as they were for it.
            switch (orderType)
            {
                case TzPaymentOrderType.DTA:
                    TzHelpProvider.HelpProvider.SetHelpNavigator(this, HelpNavigator.TopicId);
                    TzHelpProvider.HelpProvider.SetHelpKeyword(this, "1720");
                    break;
                case TzPaymentOrderType.EZAG:
                    TzHelpProvider.HelpProvider.SetHelpNavigator(this, HelpNavigator.TopicId);
                    TzHelpProvider.HelpProvider.SetHelpKeyword(this, "1721");
                    break;
                case TzPaymentOrderType.LSV:
                    TzHelpProvider.HelpProvider.SetHelpNavigator(this, HelpNavigator.TopicId);
                    TzHelpProvider.HelpProvider.SetHelpKeyword(this, "1609");
                    break;
            }

            // Adjusts the bottom panel per order type. For DTA and EZAG the designer panel height
            // of 96 grows by 108 to 204, enough for the group boxes placed at y 96 with height 105
            // (ending at 201). For EZAG the Split option is hidden and Payee and Issuer move up by
            // 30, from y 45 and 75 to 15 and 45, filling the slot Split used.
            switch (orderType)
            {
                case TzPaymentOrderType.DTA:
                    gb_CollectPayments.Visible = true;
                    gb_ForeignPaymentFeeCharge.Visible = true;
                    this.rb_Split.Checked = true;
                    this.rb_Payee.Location = new Point(this.rb_Payee.Location.X, rb_PayeeLocationYDefault);
                    this.rb_Issuer.Location = new Point(this.rb_Issuer.Location.X, rb_IssuerLocationYDefault);
                    lbl_Creator.Visible = lbl_Sender.Visible = tb_Creator.Visible = tb_Sender.Visible = true;
                    this.Height = formHeightDefault + 108;
                    this.pnl_Bottom.Height = pnlBottomHeightDefault + 108;
                    break;
                case TzPaymentOrderType.EZAG:
                    gb_CollectPayments.Visible = true;
                    gb_ForeignPaymentFeeCharge.Visible = true;
                    this.rb_Payee.Checked = true;
                    this.rb_Split.Visible = false;
                    this.rb_Payee.Location = new Point(this.rb_Payee.Location.X, rb_PayeeLocationYDefault - 30);
                    this.rb_Issuer.Location = new Point(this.rb_Issuer.Location.X, rb_IssuerLocationYDefault - 30);
                    lbl_Creator.Visible = lbl_Sender.Visible = tb_Creator.Visible = tb_Sender.Visible = false;
                    this.Height = formHeightDefault + 108;
                    this.pnl_Bottom.Height = pnlBottomHeightDefault + 108;
                    break;
                case TzPaymentOrderType.LSV:
                    gb_ReferenceFlag.Visible = true;
                    this.btn_print.Visible = false;
                    // LSV shows the reference group, hides Print, and puts File and the file name
                    // box back at their captured default places.
                    chb_UseIBAN.Visible = btn_DefaultTexts.Visible = lbl_Creator.Visible = tb_Creator.Visible = true;
                    this.btn_File.Location = btnFileLocationDefault;
                    this.tb_FileName.Top = tbFileNameTopDefault;
                    this.pnl_Bottom.Height = pnlBottomHeightDefault;
                    break;
                // DD hides the extra controls and compacts the panel: File takes Print's spot
                // (496, 32), the file name box moves to the Sender row top (34), and the panel
                // height becomes tb_Sender.Bottom + 5, that is 34 + 20 + 5 = 59.
                case TzPaymentOrderType.DD:
                    gb_ReferenceFlag.Visible = false;
                    this.btn_print.Visible = false;
                    chb_UseIBAN.Visible = btn_DefaultTexts.Visible = lbl_Creator.Visible = tb_Creator.Visible = false;
                    this.btn_File.Location = this.btn_print.Location;
                    this.tb_FileName.Top = this.tb_Sender.Top;
                    this.pnl_Bottom.Height = this.tb_Sender.Bottom + 5;
                    break;
                // Any other order type throws here, before the grids are rebuilt or the server is
                // queried.
                default:
                    throw new Exception("Wrong PaymentType!");
            }

            // Order matters: the localization step indexes columns such as "Up" and "Down" that
            // InitGrids creates, and the loaded rows need the columns, including isSent, to exist.
            InitGrids();

            LocalizationDependOnOrderType();

            GetPaymentRuns();

            // A form already on screen is only brought to the front; otherwise it is shown owned
            // by the main form.
            if (Visible)
            {
                Activate();
            }
            else
            {
                this.Show(TzClient.Instance.FormMain);
            }
        }

        /// <summary>
        /// Requests the payment runs for the current order type from the server.
        /// </summary>
        private void GetPaymentRuns()
        {
            // Sends one PaymentOrder row with the order type as an int; on success
            // OnGetPaymentOrder refills the grids, otherwise the query message is shown and the
            // grids keep their current rows.
            using (TzQuery query = new TzQuery(this, TzCommand.GetPaymentOrder))
            {
                DataTable dtOrder = query.DS.Tables.Add("PaymentOrder");
                dtOrder.Columns.Add("orderType", typeof(int));

                DataRow dataRow = dtOrder.NewRow();
                dataRow["orderType"] = (int)OrderType;
                dtOrder.Rows.Add(dataRow);

                using (TzQuery result = TzClient.Manager.ProcessQuery(query, false))
                {
                    if (result.Result == TzCommandError.NONE)
                    {
                        OnGetPaymentOrder(result.DS);
                    }
                    else
                    {
                        TzClient.ShowQueryMessage(result);
                    }
                }
            }
        }

    #region Prepare transaction

        /// <summary>
        /// Sets current date, default file name, clears all information and 
        /// disables OK button.
        /// </summary>
        private void PrepareTransaction()
        {
            //Set Date to current date
            this.dtp_Date.Value = DateTime.Now;

            // Default file name per order type, replacing whatever name was chosen for the
            // previous order.
            string fileName = "";

            switch (this.orderType)
            {
                case TzPaymentOrderType.DTA:
                    fileName = "DTAFile.dta";
                    break;
                case TzPaymentOrderType.EZAG:
                    fileName = "EZAGFile.ezag";
                    break;
                case TzPaymentOrderType.LSV:
                    fileName = "LSVFile.lsv";
                    break;
                case TzPaymentOrderType.DD:
                    fileName = "DebitDirectFile.dd";
                    break;
            }

            this.tb_FileName.Text = fileName;

            // Both grids are cleared so a reload, for example after a fiscal year change, does not
            // duplicate rows.
            dg_DownOrder.ClearRows();

            dg_UpOrder.ClearRows();

            // Save stays disabled until CheckCanSave finds at least one row in the upper grid.
            btn_OK.Enabled = false;
        }

    #endregion

        /// <summary>
        /// Save and Print are enabled together only while the upper grid has at least one row;
        /// called after every move between grids and after loading.
        /// </summary>
        private void CheckCanSave()
        {
            btn_OK.Enabled = btn_print.Enabled = (dg_UpOrder.Rows.Count > 0);
        }

        /// <summary>
        /// Creates report parameters hashtable and opens print dialog form.
        /// </summary>
        private void Print()
        {
            // DTA maps to DTA_DD and EZAG to EZAG; LSV and DD stay UNDEFINED, and Show hides the
            // Print button for both.
            TzReportType reportType = TzReportType.UNDEFINED;

            if (OrderType == TzPaymentOrderType.DTA)
            {
                reportType = TzReportType.DTA_DD;
            }
            else if (OrderType == TzPaymentOrderType.EZAG)
            {
                reportType = TzReportType.EZAG;
            }

            Hashtable repParams = new Hashtable();
            repParams.Add("reportType", (int)reportType);
            // LSV reports go to the debtors group, every other type to the creditors group.
            repParams.Add("reportGroup", (OrderType == TzPaymentOrderType.LSV) ? (int) TzClientReportGroup.Debtors : (int)TzClientReportGroup.Creditors);

            this.dtPaymentRun = new DataTable("PaymentRun");
            this.dtPaymentRun.Columns.Add("paymentID", typeof(Guid));

            DataTable dtReportFilter = new DataTable("ReportFilter");
            //with report data!!!
            dtReportFilter.Columns.Add("creator", typeof(string));
            dtReportFilter.Columns.Add("sender", typeof(string));
            dtReportFilter.Columns.Add("filePath", typeof(string));
            dtReportFilter.Columns.Add("paymentFID", typeof(Guid));
            dtReportFilter.Columns.Add("withDetails", typeof(bool));
            // The combine columns exist only for non-LSV types; the same condition guards their
            // filling below so rows and columns match.
            if (OrderType != TzPaymentOrderType.LSV)
            {
                dtReportFilter.Columns.Add("combineRoterES", typeof(bool));
                dtReportFilter.Columns.Add("combineFremdwahrung", typeof(bool));
                dtReportFilter.Columns.Add("combineIBAN", typeof(bool));
            }

            DataRow rowReportFilter;
            // One filter row per upper-grid run, each repeating the header fields; with three runs
            // the table gets three rows sharing creator, sender and path but with different
            // paymentFID values.
            foreach (TzRow row in dg_UpOrder.Rows)
            {
                //fill report data
                rowReportFilter = dtReportFilter.NewRow();
                // The Tag holds the TzPaymentRunInfo attached in OnGetPaymentOrder and carried
                // along when rows move between grids.
                rowReportFilter["paymentFID"] = ((TzPaymentRunInfo)row.Tag)["paymentID"].GuidValue;
                rowReportFilter["creator"] = this.tb_Creator.Text;
                rowReportFilter["sender"] = this.tb_Sender.Text;
                rowReportFilter["filePath"] = this.tb_FileName.Text;
                rowReportFilter["withDetails"] = true;
                if (OrderType != TzPaymentOrderType.LSV)
                {
                    rowReportFilter["combineRoterES"] = this.cb_RoteES.Checked;
                    rowReportFilter["combineFremdwahrung"] = this.cb_Frem.Checked;
                    rowReportFilter["combineIBAN"] = this.cb_IBAN.Checked;
                }
                dtReportFilter.Rows.Add(rowReportFilter);

                //fill paymentRun selection
                rowReportFilter = dtPaymentRun.NewRow();
                rowReportFilter["paymentID"] = ((TzPaymentRunInfo)row.Tag)["paymentID"].GuidValue;
                dtPaymentRun.Rows.Add(rowReportFilter);
            }

            // Hands the filter table and report parameters to the report manager, tagged as coming
            // from the payment order source.
            TzClient.ReportManager.PrintReport(
                    Guid.Empty,
                    -1,
                    dtReportFilter,
                    repParams,
                    false,
                    null,
                    null,
                    false,
                    false,
                    reportType,
                    TzReportPrintFromSource.PaymentOrder);
        }

        /// <summary>
        /// Validate data and call server to perform payment order insert and to prepare data 
        /// for file creation.
        /// </summary>
        private void CreatePaymentOrder()
        {
            // Trimmed the same way as in Manager_OnSavePaymentOrder, so this check looks at the
            // same path that is written later.
            string path = tb_FileName.Text.Trim();

            if (File.Exists(path))
            {
                // No is the default button, so pressing Enter does not overwrite; any answer other
                // than Yes returns before the server is contacted.
                if (MessageBox.Show(this,
                        TzLocalization.CreateToolTipText(60913, "File with such name already exist. To continue creating payment order?"),
                        TzLocalization.CreateText(60913, "Warning"), MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }
            }

            // The query carries two tables: OrderInfo with a single row of options, and Payment
            // with one row per upper-grid run.
            TzQuery query = new TzQuery(this, TzCommand.CreatePaymentOrder);

            DataTable dtData = query.DS.Tables.Add("OrderInfo");
            dtData.Columns.Add("creatorID", typeof(string));
            dtData.Columns.Add("senderID", typeof(string));
            dtData.Columns.Add("combineRoteES", typeof(bool));
            dtData.Columns.Add("combineFremdwhrung", typeof(bool));
            // The false defaults cover the types that never set these fields; DD matches neither
            // branch below, so both stay false.
            dtData.Columns.Add("combineIBAN", typeof(bool)).DefaultValue = false;
            dtData.Columns.Add("useIBAN", typeof(bool)).DefaultValue = false;

            dtData.Columns.Add("paymentOrderTypeFID", typeof(int));

            dtData.Columns.Add("feeChargeType", typeof(int));

            dtData.Columns.Add("lsvPaymentType", typeof(int));

            // The isTest column exists only for LSV, and only LSV fills it below.
            if (orderType == TzPaymentOrderType.LSV)
            {
                dtData.Columns.Add("isTest", typeof(bool));
            }

            // Fee charge codes: DTA gives Issuer 0, Payee 1, otherwise (Split) 2; EZAG gives
            // Issuer 0, otherwise 1; LSV and DD keep -1.
            int feeChargeType = -1;
            if (orderType == TzPaymentOrderType.DTA)
            {
                if (this.rb_Issuer.Checked)
                {
                    feeChargeType = 0;
                }
                else if (this.rb_Payee.Checked)
                {
                    feeChargeType = 1;
                }
                else
                {
                    feeChargeType = 2;
                }
            }
            else if (orderType == TzPaymentOrderType.EZAG)
            {
                if (this.rb_Issuer.Checked)
                {
                    feeChargeType = 0;
                }
                else
                {
                    feeChargeType = 1;
                }
            }

            DataRow dataRow = dtData.NewRow();
            dataRow["creatorID"] = this.tb_Creator.Text.Trim();
            dataRow["senderID"] = this.tb_Sender.Text.Trim();
            dataRow["combineFremdwhrung"] = this.cb_Frem.Checked;
            dataRow["combineRoteES"] = this.cb_RoteES.Checked;

            if (orderType == TzPaymentOrderType.LSV)
            {
                dataRow["combineIBAN"] = this.cb_IBAN.Checked;
            }
            else if (orderType == TzPaymentOrderType.DTA || orderType == TzPaymentOrderType.EZAG)
            {
                dataRow["useIBAN"] = this.chb_UseIBAN.Checked;
                dataRow["combineIBAN"] = this.cb_IBAN.Checked;
            }

            dataRow["paymentOrderTypeFID"] = this.orderType;

            dataRow["feeChargeType"] = feeChargeType;

            if (orderType == TzPaymentOrderType.LSV)
            {
                // For LSV the checkbox relabelled "Test" in LocalizationDependOnOrderType is sent
                // as isTest.
                dataRow["isTest"] = this.chb_UseIBAN.Checked;
            }

            // 0 when the ESR reference option is checked (the designer default), otherwise 1; sent
            // for every order type.
            dataRow["lsvPaymentType"] = this.rb_ESRReferenceNum.Checked ? 0 : 1;

            dtData.Rows.Add(dataRow);

            dtData = query.DS.Tables.Add("Payment");
            dtData.Columns.Add("paymentID", typeof(Guid));

            // The order covers exactly the runs currently in the upper grid, in their grid order.
            foreach (TzRow row in dg_UpOrder.Rows)
            {
                dataRow = dtData.NewRow();
                dataRow["paymentID"] = ((TzPaymentRunInfo)row.Tag)["paymentID"].GuidValue;
                dtData.Rows.Add(dataRow);
            }

            // Both queries are disposed straight away; the order file is written from
            // Manager_OnSavePaymentOrder, which InitForm subscribes, not from this method.
            TzQuery result = TzClient.Manager.ProcessQuery(query);
            query.Dispose();
            result.Dispose();
        }

        /// <summary>
        /// Rebuilds both grids from scratch on each Show, so switching order type never leaves
        /// stale columns. The column names used here are the keys that OnGetPaymentOrder, the move
        /// handlers and LocalizationDependOnOrderType rely on.
        /// </summary>
        private void InitGrids()
        {
            dg_UpOrder.Columns.Clear();
            dg_DownOrder.Columns.Clear();

            //EditControl's for the columns
            this.pb_Up = new TzGridPictureButton();
            this.pb_Up.Click += new System.EventHandler(this.pb_Up_Click);
            // The arrow images come from embedded resources by manifest name; the names must match
            // the resources compiled into this assembly.
            this.pb_Up.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.upArrow.jpg"));

            this.pb_Down = new TzGridPictureButton();
            this.pb_Down.Click += new System.EventHandler(this.pb_Down_Click);
            this.pb_Down.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.downArrow.jpg"));

            // The date and number edit controls are shared by the matching columns of both grids.
            this.gdp_PayDate = new TzGridDatePicker();
            this.gdp_PayDate.Name = "gdp_PayDate";

            this.gne_PayAmount = new TzGridNumberEdit();
            this.gne_PayAmount.Name = "gne_PayAmount";
            this.gne_PayAmount.InputType = TzInputType.Currency;

            this.gne_InvoicesCount = new TzGridNumberEdit();
            this.gne_InvoicesCount.Name = "gne_InvoiceCount";
            this.gne_InvoicesCount.InputType = TzInputType.Integer;

            TzColumn col;

            #region TOP GRID

            col = new TzColumn("paymentNum", "PaymentRun#");
            col.Width = 80;
            col.AllowEdit = false;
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
            col.EditControl = this.gne_PayAmount;
            dg_UpOrder.Columns.Add(col);

            col = new TzColumn("invoiceCount", "Invoices");
            col.Width = 80;
            col.AllowEdit = false;
            col.TextAlign = HorizontalAlignment.Right;
            col.EditControl = this.gne_InvoicesCount;
            dg_UpOrder.Columns.Add(col);

            #endregion

            #region Bottom Grid

            col = new TzColumn("paymentNum", "PaymentRun#");
            col.Width = 80;
            col.AllowEdit = false;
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
            col.EditControl = this.gne_PayAmount;
            dg_DownOrder.Columns.Add(col);

            col = new TzColumn("invoiceCount", "Invoices");
            col.Width = 80;
            col.AllowEdit = false;
            col.TextAlign = HorizontalAlignment.Right;
            col.EditControl = this.gne_InvoicesCount;
            dg_DownOrder.Columns.Add(col);

            #endregion

            // The Sent column is added only for DTA and EZAG; OnGetPaymentOrder fills isSent under
            // the same condition, so the cell always exists when it is written.
            if (orderType != TzPaymentOrderType.LSV && orderType != TzPaymentOrderType.DD)
            {
                col = new TzColumn("isSent", "Sent");
                col.Width = 30;
                col.EditControl = new TzGridCheckBox();
                col.AllowSort = false;
                col.AllowEdit = false;
                col.CaptionID = 47352;
                dg_UpOrder.Columns.Add(col);

                col = new TzColumn("isSent", "Sent");
                col.Width = 30;
                col.CaptionID = 47352;
                col.EditControl = new TzGridCheckBox();
                col.AllowSort = false;
                col.AllowEdit = false;

                dg_DownOrder.Columns.Add(col);

                // Grid names depend on the order kind and are set before LoadConfig runs below.
                this.dg_UpOrder.Name = "PaymentOrderCreditorGrid_Proposal";
                this.dg_DownOrder.Name = "PaymentOrderCreditorGrid_PaymentRuns";
            }
            else
            {
                this.dg_UpOrder.Name = "PaymentOrderDebtorGrid_Proposal";
                this.dg_DownOrder.Name = "PaymentOrderDebtorGrid_PaymentRuns";
            }

            // Arrow columns come last: the upper grid gets only the Down button and the lower grid
            // only the Up button, and the move handlers skip both names when copying cell values.
            col = new TzColumn("Down", "");
            col.Width = 20;
            col.EditControl = this.pb_Down;
            col.AllowResize = false;
            col.AllowSort = false;
            dg_UpOrder.Columns.Add(col);

            col = new TzColumn("Up", "");
            col.Width = 20;
            col.EditControl = this.pb_Up;
            col.AllowResize = false;
            col.AllowSort = false;
            dg_DownOrder.Columns.Add(col);

            // Loaded only after every column has been added.
            dg_UpOrder.LoadConfig();
            dg_DownOrder.LoadConfig();
        }

        /// <summary>
        /// Sets text IDs per order type; DD reuses LSV's IDs except for the form title. The column
        /// caption IDs at the end are the same for every type and need the columns from InitGrids.
        /// </summary>
        private void LocalizationDependOnOrderType()
        {
            switch (OrderType)
            {
                case TzPaymentOrderType.DTA:
                    this.TextID = 59500;  //PaymentOrder as DTA(Creditors)
                    btn_OK.TextID = 59501;
                    btn_File.TextID = 59502;
                    lbl_Date.TextID = 59504;
                    lbl_Up.TextID = 59505;
                    lbl_Down.TextID = 59506;
                    lbl_Sender.TextID = 59507;
                    lbl_Creator.TextID = 59508;
                    lbl_Message.TextID = 59509;
                    lb_MessageLine2.TextID = 59510;
                    lb_MessageLine3.TextID = 59511;
                    lb_MessageLine4.TextID = 59512;
                    gb_CollectPayments.TextID = 59513;
                    cb_RoteES.TextID = 59514;
                    cb_Frem.TextID = 59515;
                    break;
                case TzPaymentOrderType.LSV:
                    this.TextID = 47500;
                    btn_OK.TextID = 47501;
                    btn_File.TextID = 47502;
                    lbl_Date.TextID = 47504;
                    lbl_Up.TextID = 47505;
                    lbl_Down.TextID = 47506;
                    lbl_Message.TextID = 47507;
                    lbl_Sender.TextID = 47508;
                    lbl_Creator.TextID = 47509;
                    // For LSV and DD this checkbox is relabelled "Test"; for LSV its state is sent
                    // as isTest in CreatePaymentOrder.
                    this.chb_UseIBAN.Text = "Test";
                    chb_UseIBAN.TextID = 47612;
                    gb_ReferenceFlag.TextID = 47613;
                    rb_ESRReferenceNum.TextID = 47614;
                    rb_IPIDetails.TextID = 47615;
                    break;
                case TzPaymentOrderType.DD:
                    this.TextID = 53301;
                    btn_OK.TextID = 47501;
                    btn_File.TextID = 47502;
                    lbl_Date.TextID = 47504;
                    lbl_Up.TextID = 47505;
                    lbl_Down.TextID = 47506;
                    lbl_Message.TextID = 47507;
                    lbl_Sender.TextID = 47508;
                    lbl_Creator.TextID = 47509;
                    this.chb_UseIBAN.Text = "Test";
                    chb_UseIBAN.TextID = 47612;
                    gb_ReferenceFlag.TextID = 47613;
                    rb_ESRReferenceNum.TextID = 47614;
                    rb_IPIDetails.TextID = 47615;
                    break;
                case TzPaymentOrderType.EZAG:
                    this.TextID = 60900;
                    btn_OK.TextID = 60901;
                    btn_File.TextID = 60902;
                    lbl_Date.TextID = 60904;
                    lbl_Up.TextID = 60905;
                    lbl_Down.TextID = 60906;
                    lbl_Message.TextID = 60907;
                    gb_CollectPayments.TextID = 59513;
                    cb_RoteES.TextID = 59514;
                    cb_Frem.TextID = 59515;
                    break;
            }

            this.dg_UpOrder.Columns["paymentNum"].CaptionID = 47510;
            this.dg_UpOrder.Columns["docDate"].CaptionID = 47511;
            this.dg_UpOrder.Columns["accountCode"].CaptionID = 47512;
            this.dg_UpOrder.Columns["currencyCode"].CaptionID = 47513;
            this.dg_UpOrder.Columns["amount"].CaptionID = 47514;
            this.dg_UpOrder.Columns["invoiceCount"].CaptionID = 47515;
            this.dg_UpOrder.Columns["Down"].CaptionID = 47516;
            this.dg_DownOrder.Columns["paymentNum"].CaptionID = 47510;
            this.dg_DownOrder.Columns["docDate"].CaptionID = 47511;
            this.dg_DownOrder.Columns["accountCode"].CaptionID = 47512;
            this.dg_DownOrder.Columns["currencyCode"].CaptionID = 47513;
            this.dg_DownOrder.Columns["amount"].CaptionID = 47514;
            this.dg_DownOrder.Columns["invoiceCount"].CaptionID = 47515;
            this.dg_DownOrder.Columns["Up"].CaptionID = 47517;
        }

        #region Overrides

        /// <summary>
        /// InitializeComponent runs first so the controls exist, and the layout defaults are
        /// captured before any Show call changes them. Server events are subscribed only when a
        /// manager exists.
        /// </summary>
        protected override void InitForm()
        {
            InitializeComponent();

            pnlBottomHeightDefault = this.pnl_Bottom.Height;
            formHeightDefault = this.Height;
            rb_PayeeLocationYDefault = this.rb_Payee.Location.Y;
            rb_IssuerLocationYDefault = this.rb_Issuer.Location.Y;
            btnFileLocationDefault = this.btn_File.Location;
            tbFileNameTopDefault = this.tb_FileName.Top;

            base.InitForm();

            if (TzClient.Manager != null)
            {
                TzClient.Manager.OnSavePaymentOrder += new DataSetEventHandler(Manager_OnSavePaymentOrder);
                TzClient.FiscalYearChanged += new EventHandler(TzClient_FiscalYearChanged);
            }
        }

        /// <summary>
        /// Saves settings through the Closed handler (once, via isFirst), unsubscribes both events,
        /// then stores the grid configurations. Removing with a new delegate works because
        /// delegates compare equal by target and method.
        /// </summary>
        protected override void DoneForm()
        {
            if (TzClient.UserConfig != null)
            {
                TzFormPaymentOrder_Closed(null, EventArgs.Empty);
            }

            if (TzClient.Manager != null)
            {
                TzClient.Manager.OnSavePaymentOrder -= new DataSetEventHandler(Manager_OnSavePaymentOrder);
                TzClient.FiscalYearChanged -= new EventHandler(TzClient_FiscalYearChanged);
            }

            this.dg_UpOrder.SaveConfig();
            this.dg_DownOrder.SaveConfig();

            base.DoneForm();
        }

        /// <summary>
        /// These text IDs apply to every order type and are set after the base localization.
        /// </summary>
        protected override void Localization()
        {
            base.Localization();

            gb_ForeignPaymentFeeCharge.TextID = 60908;
            rb_Split.TextID = 60909;
            rb_Payee.TextID = 60910;
            rb_Issuer.TextID = 60911;
            chb_UseIBAN.TextID = 59518;
            btn_DefaultTexts.TextID = 59516;
            btn_print.TextID = 59519;
            cb_IBAN.TextID = 59517;
        }

        #endregion

        #region Event Handling

        private void btn_OK_Click(object sender, EventArgs e)
        {
            CreatePaymentOrder();
        }

        /// <summary>
        /// Checks that new proposal's payment date equals to existing proposals payment date.
        /// This check should be performed because only one payment order could exist for the
        /// same date.
        /// </summary>
        /// <param name="proposedDate">New proposal payment run date.</param>
        /// <returns>Returns TRUE, if exacty the same days. Else - otherwise.</returns>
        private bool toAddProposalByDate(DateTime proposedDate)
        {
            // Compares only the date part with the first upper-grid row, so a run on the same day
            // at another time passes. Because each addition is checked against that row, all upper
            // rows added through this check share one date; an empty upper grid accepts any date.
            if (dg_UpOrder.Rows.Count > 0)
            {
                if (Convert.ToDateTime(dg_UpOrder.Rows[0]["docDate"].Value).Date == proposedDate.Date)
                {
                    return true;
                }
                else
                {
                    MessageBox.Show(TzLocalization.CreateText(60912,
                            "Only payment runs with the same execution date can be proposed " +
                            "to payment order!"));
                    return false;
                }
            }
            else //dg_UpOrder is empty. So no constraints for new date.
            {
                return true;
            }
        }

        /// <summary>
        /// Moves row from bottom grid into the upper one.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Additional event arguments.</param>
        private void pb_Up_Click(object sender, EventArgs e)
        {
            // For EZAG the date rule is checked first; for other types the short-circuit skips the
            // check and its message. Values are copied by the lower grid's column names, which the
            // upper grid shares apart from the arrow columns.
            TzRow selectedRow = dg_DownOrder.SelectedRow;
            DateTime proposalDate = Convert.ToDateTime(selectedRow["docDate"].Value);
            bool canBeAdded = (orderType != TzPaymentOrderType.EZAG) || (toAddProposalByDate(proposalDate));

            if (canBeAdded)
            {
                TzRow newRow = dg_UpOrder.NewRow();
                foreach (TzColumn col in dg_DownOrder.Columns)
                {
                    if (col.Name != "Up" && col.Name != "Down")
                        newRow[col.Name].Value = selectedRow[col.Name].Value;
                }
                // The run info travels with the row so CreatePaymentOrder, Print and the state
                // update can read its paymentID.
                newRow.Tag = selectedRow.Tag;

                dg_UpOrder.Rows.Add(newRow);
                selectedRow.Remove();
                CheckCanSave();
            }
        }

        /// <summary>
        /// Moves selected row from upper grid into the bottom one.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Additional event arguments.</param>
        private void pb_Down_Click(object sender, EventArgs e)
        {
            // Moving a run back down has no date rule, so it is always carried out.
            TzRow selectedRow = dg_UpOrder.SelectedRow;
            TzRow newRow = dg_DownOrder.NewRow();
            foreach (TzColumn col in dg_UpOrder.Columns)
            {
                if (col.Name != "Up" && col.Name != "Down")
                    newRow[col.Name].Value = selectedRow[col.Name].Value;
            }
            newRow.Tag = selectedRow.Tag;

            dg_DownOrder.Rows.Add(newRow);
            selectedRow.Remove();
            CheckCanSave();
        }

        /// <summary>
        /// Builds the filter from the order type; for EZAG it is "EZAG files |*.ezag|All files
        /// (*.*)|*.*". The file name box changes only when the dialog returns OK, so cancelling
        /// keeps the previous name.
        /// </summary>
        private void btn_File_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = tb_FileName.Text;

            string orderName = "";

            switch (this.orderType)
            {
                case TzPaymentOrderType.EZAG:
                    orderName = "ezag";
                    break;
                case TzPaymentOrderType.DTA:
                    orderName = "dta";
                    break;
                case TzPaymentOrderType.LSV:
                    orderName = "lsv";
                    break;
                case TzPaymentOrderType.DD:
                    orderName = "dd";
                    break;
            }

            saveFileDialog.Filter = orderName.ToUpper() + " files |*." + orderName.ToLower() + "|All files (*.*)|*.*";

            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                tb_FileName.Text = saveFileDialog.FileName;
            }
        }

        /// <summary>
        /// Reached from both the Closed event and DoneForm; isFirst makes the settings save run
        /// only the first time.
        /// </summary>
        private void TzFormPaymentOrder_Closed(object sender, EventArgs e)
        {
            if (isFirst)
            {
                if (TzClient.ClientConfig != null)
                {
                    TzClient.ClientConfig.PaymentOrderSettings.Save(this);
                }

                if (TzClient.LocConfig != null)
                {
                    TzClient.LocConfig.PaymentOrderLocalSettings.Save(this);
                }

                isFirst = false;
            }
        }

        /// <summary>
        /// A double-click moves the selected upper row down; with nothing selected, nothing moves.
        /// </summary>
        private void dg_Up_MouseDoubleClicked(object sender, System.EventArgs e)
        {
            if (dg_UpOrder.SelectedRow != null)
            {
                this.pb_Down_Click(sender, e);
            }
        }

        /// <summary>
        /// A double-click moves the selected lower row up, with the same date rule as the Up
        /// button.
        /// </summary>
        private void dg_Down_MouseDoubleClicked(object sender, System.EventArgs e)
        {
            if (dg_DownOrder.SelectedRow != null)
            {
                this.pb_Up_Click(sender, e);
            }
        }

        /// <summary>
        /// Asks the server for the default text data; on success a modal TzFormJoker is opened with
        /// that data for the current type, and on failure nothing is shown. DD maps to NONE, though
        /// Show hides this button for DD.
        /// </summary>
        private void btn_DefaultTexts_Click(object sender, System.EventArgs e)
        {
            using (TzQuery query = new TzQuery(this, TzCommand.CheckJoker))
            {
                using (TzQuery queryResult = TzClient.Manager.ProcessQuery(query, false))
                {
                    if (queryResult.Result == TzCommandError.NONE)
                    {
                        TzJokerFormType formType = TzJokerFormType.NONE;
                        switch (orderType)
                        {
                            case TzPaymentOrderType.DTA:
                                formType = TzJokerFormType.DTA;
                                break;
                            case TzPaymentOrderType.EZAG:
                                formType = TzJokerFormType.EZAG;
                                break;
                            case TzPaymentOrderType.LSV:
                                formType = TzJokerFormType.LSV;
                                break;
                        }

                        using (TzFormJoker formJoker = new TzFormJoker())
                        {
                            formJoker.FillData(queryResult.DS, formType);
                            formJoker.ShowDialog(this);
                        } // formJoker
                    } // queryResult OK
                } // queryResult
            } // query
        }

        private void btn_print_Click(object sender, System.EventArgs e)
        {
            this.Print();
        }

        #endregion

        #region Server Callback

        /// <summary>
        /// Performs preparing transaction and fill client grids with paymentruns data.
        /// </summary>
        /// <param name="ds">Loaded query data.</param>
        private void OnGetPaymentOrder(DataSet ds)
        {
            //Clear transaction params, set the file name and disable OK
            PrepareTransaction();

            // Settings load after PrepareTransaction, so anything they set on the form replaces
            // the defaults just written.
            if (TzClient.ClientConfig != null)
            {
                TzClient.ClientConfig.PaymentOrderSettings.Load(this);
            }

            if (TzClient.LocConfig != null)
            {
                TzClient.LocConfig.PaymentOrderLocalSettings.Load(this);
            }

            DataTable dtPayment = ds.Tables["Payment"];

            //Fill data in grid
            this.dg_DownOrder.BeginUpdate();

            //Fill data in grid
            ArrayList listUp = new ArrayList();
            ArrayList listDown = new ArrayList();
            TzPaymentRunInfo paymentRunInfo;
            bool isUp;
            TzRow row;
            // Each run goes to the upper grid when its ID is in list_SelectedPaymentRuns,
            // otherwise to the lower grid; rows are collected first and added with one AddRange
            // per grid.
            foreach (DataRow dtRow in dtPayment.Rows)
            {
                paymentRunInfo = new TzPaymentRunInfo();
                paymentRunInfo.Import(dtPayment, dtRow);

                isUp = list_SelectedPaymentRuns.Contains(paymentRunInfo.ID.GuidValue);

                row = isUp ? dg_UpOrder.NewRow() : dg_DownOrder.NewRow();
                row.Tag = paymentRunInfo;
                row["paymentNum"].Value = paymentRunInfo["paymentNum"].StringTrimValue;
                row["docDate"].Value = paymentRunInfo["docDate"].DateTimeValue;
                row["accountCode"].Value = paymentRunInfo["accountCode"].StringTrimValue;
                row["currencyCode"].Value = paymentRunInfo["currencyCode"].StringTrimValue;
                row["amount"].Value = paymentRunInfo["amount"].DecimalValue;
                row["invoiceCount"].Value = paymentRunInfo["invoiceCount"].IntValue;

                // Same condition InitGrids uses to create the isSent column.
                if (orderType != TzPaymentOrderType.LSV && orderType != TzPaymentOrderType.DD)
                {
                    row["isSent"].Value = paymentRunInfo["isSent"].BooleanValue;
                }

                if (isUp)
                {
                    listUp.Add(row);
                }
                else
                {
                    listDown.Add(row);
                }
            }
            // Only the lower grid is wrapped in BeginUpdate and EndUpdate.
            this.dg_DownOrder.Rows.AddRange(listDown);

            // The upper grid is touched only when at least one run was preselected.
            if (listUp.Count > 0)
            {
                this.dg_UpOrder.Rows.AddRange(listUp);
            }

            this.dg_DownOrder.EndUpdate();

            CheckCanSave();
        }

        /// <summary>
        /// Writes the first PaymentOrder row's orderString to the chosen path, overwriting any
        /// file, in ASCII, where characters outside ASCII become '?'. It then marks the upper-grid
        /// runs through UpdatePaymentOrderState. Errors from writing or from that query are shown
        /// in a message box, and the writer is closed in finally.
        /// </summary>
        private void Manager_OnSavePaymentOrder(DataSet ds)
        {
            DataTable dtData = ds.Tables["PaymentOrder"];
            if (dtData != null)
            {
                string orderString = Convert.ToString(dtData.Rows[0]["orderString"]);
                string filepath = this.tb_FileName.Text.Trim();
                StreamWriter sw = null;

                try
                {
                    sw = new StreamWriter(filepath, false, Encoding.ASCII);
                    sw.Write(orderString);

                    //Update payment state
                    using (TzQuery query = new TzQuery(this, TzCommand.UpdatePaymentOrderState))
                    {
                        DataTable dt = query.DS.Tables.Add("PaymentRun");
                        dt.Columns.Add("paymentID", typeof(Guid));

                        DataRow dtRow;
                        foreach (TzRow row in dg_UpOrder.Rows)
                        {
                            dtRow = dt.NewRow();
                            dtRow["paymentID"] = ((TzPaymentRunInfo)row.Tag)["paymentID"].GuidValue;
                            dt.Rows.Add(dtRow);
                        }

                        using (TzQuery result = TzClient.Manager.ProcessQuery(query, false))
                        {
                            if (result.Result != TzCommandError.NONE)
                            {
                                TzClient.ShowQueryMessage(result);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error writing file!");
                }
                finally
                {
                    if (sw != null)
                    {
                        sw.Close();
                    }
                }
            }
            else
            {
                MessageBox.Show("Error generating Payment Order File!");
            }

            // The form closes in every outcome, including a failed write or a missing PaymentOrder
            // table.
            Close();
        }
        /// <summary>
        /// Reloads the runs, which through OnGetPaymentOrder also resets the date, file name and
        /// both grids.
        /// </summary>
        private void Manager_OnDeleteTransaction(DataSet ds)
        {
            GetPaymentRuns();
        }

        /// <summary>
        /// Reloads the runs the same way as after a delete.
        /// </summary>
        private void Manager_OnSaveTransaction(TzQuery query)
        {
            GetPaymentRuns();
        }

        /// <summary>
        /// Subscribed in InitForm; a fiscal year change reloads the runs for the current order
        /// type.
        /// </summary>
        private void TzClient_FiscalYearChanged(object sender, EventArgs e)
        {
            GetPaymentRuns();
        }

        #endregion
    }
}
