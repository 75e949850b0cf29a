/*
 * Defines the grid managers for two receivables lists, one for invoices and one for manual
 * payments. Each manager's InitSchema first lets the base class build its schema, then adds
 * read-only columns bound to data-view items and gives some of them edit controls that set how
 * numbers, dates and flags are shown. DoneSchema runs the base teardown first and then disposes
 * the controls this class keeps in fields. The invoice manager also runs the Print Invoice menu.
 * InitGrid creates the menu item, FillSchema loads report definitions from a DataSet into it, and
 * the click handler prints the chosen report for the selected grid row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;
using TelbeNix;


namespace PelvaTor
{
    /// <summary>
    /// Receivables invoice grid. It adds invoice, party, amount, reminder and audit columns to the
    /// base invoice schema and attaches single-invoice report choices to the Print Invoice menu
    /// item. The expected call order is InitGrid, then InitSchema, then FillSchema with data, and
    /// DoneSchema when the schema is torn down.
    /// </summary>
    internal class TzReceivablesInvoiceDVManager : TzInvoiceDVManager
    {
        /// <summary>
        /// Edit controls kept in fields so that DoneSchema can dispose them. Controls created as
        /// locals in InitSchema, such as the link button and the accrual and valuation check boxes,
        /// are not held here.
        /// </summary>
        private TzGridNumberEdit ne_invoiceNum;
        private TzGridDatePicker dp_Date;
        private TzGridDatePicker dp_DueDate;
        private TzGridDatePicker dp_LatPaymentDate;
        private TzGridNumberEdit ne_Amount;
        private TzGridNumberEdit ne_Open;
        private TzGridNumberEdit ne_OpenAfterConfirmation;
        private TzGridNumberEdit ne_AmountFC;
        private TzGridNumberEdit ne_OpenFC;
        private TzGridNumberEdit ne_OpenFCAfterConfirmation;
        private TzGridNumberEdit ne_Rate;
        /// <summary>
        /// Filter attached to the isOpenItem data-view item. It is the last item InitSchema adds to
        /// the schema and is disposed in DoneSchema.
        /// </summary>
        private TzBoolFilter boolFilter;
        private TzGridDatePicker gdp_ModifyDate;
        private TzGridCheckBox chb_isDeleted;


        /// <summary>
        /// Fixes the data view to receivablesInvoiceDataView and passes the remaining arguments to
        /// the base. By default the state is undefined and the data view is fetched automatically.
        /// </summary>
        public TzReceivablesInvoiceDVManager(UI ui, TzDataViewMode mode, TzDVStateEnum initState = TzDVStateEnum.undefined,
            bool autoGetDataView = true)
            : base(ui, TzDataViewEnum.receivablesInvoiceDataView, mode, initState, autoGetDataView)
        {
        }


        /// <summary>
        /// Tells the base invoice manager to open receivable invoices in the receivable-invoice
        /// transaction editor.
        /// </summary>
        public override TzTransactionEditorType TransactionEditorType => TzTransactionEditorType.receivableInvoice;


        /// <summary>
        /// Editor type used for prepayments in this list. It differs from TransactionEditorType so
        /// the base can open the two kinds of records in different editors.
        /// </summary>
        public override TzTransactionEditorType PrepaymentEditorType => TzTransactionEditorType.receivablePrepayment;

        /// <summary>
        /// Returns the isOpenItem item of the current data view, the same item the boolFilter in
        /// InitSchema is attached to.
        /// </summary>
        public override TzDataViewItem IsOpenItem => DataView[TzReceivablesInvoiceDataView.isOpenItem];

        /// <summary>
        /// Creates the Print Invoice menu item before the base grid setup runs, so any use of
        /// mi_PrintInvoice during that setup sees this item and not null.
        /// </summary>
        protected override void InitGrid()
        {
            mi_PrintInvoice = new TzMenuItem("Print Invoice");
            // The TextID selects the localized caption. "Print Invoice" is the fallback text.
            mi_PrintInvoice.TextID = 46575;

            base.InitGrid();
        }


        /// <summary>
        /// Calls the base first, so these columns come after the base schema items in the order
        /// shown here. Every column added below has AllowEdit false except hasDocument, so the grid
        /// is display-only apart from the link button.
        /// </summary>
        protected override void InitSchema()
        {
            base.InitSchema();

            // Integer input, so invoice numbers show without decimals.
            ne_invoiceNum = new TzGridNumberEdit();
            ne_invoiceNum.InputType = TzInputType.integer;
            TzColumn column = new TzColumn("invoiceNum", "Invoice#");
            column.EditControl = ne_invoiceNum;
            column.Width = 50;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 46500;
            Schema.Add(TzReceivablesInvoiceDataView.invoiceNum, column);

            column = new TzColumn("freeInvoiceNum", "Free #");
            column.Width = 50;
            column.AllowEdit = false;
            column.CaptionID = 46515;
            Schema.Add(TzReceivablesInvoiceDataView.freeInvoiceNum, column);
            // Visible is set after Schema.Add. The column is registered first and then hidden by
            // default.
            column.Visible = false;

            column = new TzColumn("partyShortName", "Party");
            column.AllowEdit = false;
            column.Width = 65;
            column.CaptionID = 46501;
            Schema.Add(TzReceivablesInvoiceDataView.partyShortName, column);

            column = new TzColumn("partyName", "Party Name");
            column.AllowEdit = false;
            column.Width = 80;
            column.CaptionID = 46574;
            Schema.Add(TzReceivablesInvoiceDataView.partyName, column);

            column = new TzColumn("partyNum", "Party#");
            column.AllowEdit = false;
            column.Width = 45;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 46502;
            Schema.Add(TzReceivablesInvoiceDataView.partyNum, column);

            column = new TzColumn("freePartyNum", "Party Free#");
            column.Width = 50;
            column.AllowEdit = false;
            column.CaptionID = 46570;
            Schema.Add(TzReceivablesInvoiceDataView.freePartyNum, column);
            column.Visible = false;

            dp_Date = new TzGridDatePicker();
            column = new TzColumn("invoiceDate", "Date");
            column.AllowEdit = false;
            column.Width = 70;
            column.EditControl = dp_Date;
            column.CaptionID = 46503;
            Schema.Add(TzReceivablesInvoiceDataView.invoiceDate, column);

            dp_DueDate = new TzGridDatePicker();
            column = new TzColumn("dueDate", "DueDate");
            column.Width = 70;
            column.AllowEdit = false;
            column.EditControl = dp_DueDate;
            column.CaptionID = 46504;
            Schema.Add(TzReceivablesInvoiceDataView.dueDate, column);

            column = new TzColumn("payTermCode", "PayTerm");
            column.Width = 40;
            column.AllowEdit = false;
            column.CaptionID = 46505;
            Schema.Add(TzReceivablesInvoiceDataView.payTermCode, column);

            column = new TzColumn("accountCode", "Acc.");
            column.Width = 60;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Center;
            column.CaptionID = 46506;
            // Uses the gbe_Account control inherited from the base class, not a control owned by
            // this class. DoneSchema here does not dispose it.
            column.EditControl = gbe_Account;
            Schema.Add(TzReceivablesInvoiceDataView.accountCode, column);

            column = new TzColumn("text", "Text");
            column.Width = 210;
            column.AllowEdit = false;
            column.CaptionID = 46507;
            Schema.Add(TzReceivablesInvoiceDataView.text, column);

            // Amounts come in pairs: local-currency totalAmount and balance, then foreign-currency
            // totalAmountFC and balanceFC, all formatted as currency.
            ne_Amount = new TzGridNumberEdit();
            ne_Amount.InputType = TzInputType.currency;
            column = new TzColumn("totalAmount", "Amount");
            column.Width = 80;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.EditControl = ne_Amount;
            column.CaptionID = 46509;
            Schema.Add(TzReceivablesInvoiceDataView.totalAmount, column);

            ne_Open = new TzGridNumberEdit();
            ne_Open.InputType = TzInputType.currency;
            column = new TzColumn("balance", "Open");
            column.Width = 80;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.EditControl = ne_Open;
            column.CaptionID = 46511;
            Schema.Add(TzReceivablesInvoiceDataView.balance, column);

            column = new TzColumn("currencyCode", "Curr.");
            column.Width = 40;
            column.AllowEdit = false;
            column.CaptionID = 46508;
            // The currency column also reuses an inherited control, gcb_Currency.
            column.EditControl = gcb_Currency;
            Schema.Add(TzReceivablesInvoiceDataView.currencyCode, column);

            ne_AmountFC = new TzGridNumberEdit();
            ne_AmountFC.InputType = TzInputType.currency;
            column = new TzColumn("totalAmountFC", "AmountFC");
            column.Width = 80;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.EditControl = ne_AmountFC;
            column.CaptionID = 46510;
            Schema.Add(TzReceivablesInvoiceDataView.totalAmountFC, column);

            ne_OpenFC = new TzGridNumberEdit();
            ne_OpenFC.InputType = TzInputType.currency;
            column = new TzColumn("balanceFC", "OpenFC");
            column.Width = 80;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.EditControl = ne_OpenFC;
            column.CaptionID = 46512;
            Schema.Add(TzReceivablesInvoiceDataView.balanceFC, column);

            ne_Rate = new TzGridNumberEdit();
            // Rate input type, so exchange rates are formatted differently from the currency
            // amounts.
            ne_Rate.InputType = TzInputType.rate;
            column = new TzColumn("exchangeRate", "Exch. Rate");
            column.Width = 40;
            column.AllowEdit = false;
            column.EditControl = ne_Rate;
            column.CaptionID = 46513;
            Schema.Add(TzReceivablesInvoiceDataView.exchangeRate, column);

            column = new TzColumn("inPaymentRunNum", "In PaymentRun#");
            column.AllowEdit = false;
            column.Width = 50;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 46580;
            Schema.Add(TzReceivablesInvoiceDataView.inPaymentRunNum, column);

            column = new TzColumn("docNum", "Doc.#");
            column.AllowEdit = false;
            column.Width = 50;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34601;
            Schema.Add(TzReceivablesInvoiceDataView.docNum, column);

            gdp_ModifyDate = new TzGridDatePicker();
            column = new TzColumn("modifyDate", "Modify Date");
            column.Width = 75;
            column.AllowEdit = false;
            column.EditControl = gdp_ModifyDate;
            column.CaptionID = 3071;
            // The audit columns (modify date, user name) and the following reminder, payslip and
            // remarks columns are hidden by default.
            column.Visible = false;
            Schema.Add(TzReceivablesInvoiceDataView.modifyDate, column);

            column = new TzColumn("userName", "UserName");
            column.Width = 75;
            column.AllowEdit = false;
            column.CaptionID = 3072;
            column.Visible = false;
            Schema.Add(TzReceivablesInvoiceDataView.userName, column);

            column = new TzColumn("barCode", "Barcode");
            column.Width = 80;
            column.AllowEdit = false;
            column.CaptionID = 46571;
            column.Visible = false;
            Schema.Add(TzReceivablesInvoiceDataView.barCode, column);

            column = new TzColumn("currentReminder", "Reminder Level");
            column.Width = 40;
            column.AllowEdit = false;
            column.CaptionID = 46577;
            column.Visible = false;
            Schema.Add(TzReceivablesInvoiceDataView.currentReminder, column);

            column = new TzColumn("lastReminderDate", "Last reminder date");
            column.Width = 75;
            column.AllowEdit = false;
            column.CaptionID = 46578;
            column.Visible = false;
            // This date picker and the check boxes on noReminders and isConfirmed are created
            // inline and are not kept in any field, so DoneSchema does not dispose them.
            column.EditControl = new TzGridDatePicker();
            Schema.Add(TzReceivablesInvoiceDataView.lastReminderDate, column);

            column = new TzColumn("payslipCode", "Payslip Code");
            column.Width = 176;
            column.AllowEdit = false;
            column.CaptionID = 107409;
            column.Visible = false;
            Schema.Add(TzReceivablesInvoiceDataView.payslipCode, column);

            column = new TzColumn("remarks", "Remarks");
            column.Width = 80;
            column.AllowEdit = false;
            column.CaptionID = 107459;
            column.Visible = false;
            Schema.Add(TzReceivablesInvoiceDataView.remarks, column);

            column = new TzColumn("noReminders", "No Reminders");
            column.Width = 40;
            column.AllowEdit = false;
            column.CaptionID = 107446;
            column.Visible = false;
            column.EditControl = new TzGridCheckBox();
            Schema.Add(TzReceivablesInvoiceDataView.noReminders, column);

            // Hidden balances "after confirmation", in local and foreign currency, bound to the
            // notConfirmedBalance items.
            ne_OpenAfterConfirmation = new TzGridNumberEdit();
            ne_OpenAfterConfirmation.InputType = TzInputType.currency;
            column = new TzColumn("notConfirmedBalance", "Open after confirmation");
            column.Width = 80;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.EditControl = ne_OpenAfterConfirmation;
            column.Visible = false;
            column.CaptionID = 46581;
            Schema.Add(TzReceivablesInvoiceDataView.notConfirmedBalance, column);

            ne_OpenFCAfterConfirmation = new TzGridNumberEdit();
            ne_OpenFCAfterConfirmation.InputType = TzInputType.currency;
            column = new TzColumn("notConfirmedBalanceFC", "Open FC after confirmation");
            column.Width = 80;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.EditControl = ne_OpenFCAfterConfirmation;
            column.Visible = false;
            column.CaptionID = 46582;
            Schema.Add(TzReceivablesInvoiceDataView.notConfirmedBalanceFC, column);

            chb_isDeleted = new TzGridCheckBox();
            column = new TzColumn("isDeleted", "Is Deleted");
            column.Width = 25;
            column.AllowEdit = false;
            column.CaptionID = 46583;
            column.Visible = false;
            column.EditControl = chb_isDeleted;
            Schema.Add(TzReceivablesInvoiceDataView.isDeleted, column);

            dp_LatPaymentDate = new TzGridDatePicker();
            column = new TzColumn("lastPaymentDate", "Last Payment Date");
            column.Width = 70;
            column.AllowEdit = false;
            column.EditControl = dp_LatPaymentDate;
            column.CaptionID = 46586;
            Schema.Add(TzReceivablesInvoiceDataView.lastPaymentDate, column);

            // The link column holds a picture button whose clicks go to the inherited
            // btn_Open_Click. This is the only column with AllowEdit true, so the button can take
            // clicks in the grid.
            TzGridBooleanPictureButton btn_attach = new TzGridBooleanPictureButton();
            btn_attach.Click += this.btn_Open_Click;
            btn_attach.Image = PelvaTor.Properties.Resources.attachment.ToBitmap();
            btn_attach.Text = "Link";
            column = new TzColumn("hasDocument", "Link");
            column.Width = 26;
            column.AllowEdit = true;
            column.TextAlign = HorizontalAlignment.Center;
            column.EditControl = btn_attach;
            column.CaptionID = 46589;
            // This column goes in through an explicit TzSchemaItem and not through the column
            // overload used elsewhere.
            Schema.Add(new TzSchemaItem(
                TzReceivablesInvoiceDataView.hasDocument, column));

            TzGridCheckBox chb_hasAccrual = new TzGridCheckBox();
            column = new TzColumn("hasAccrual", "Has Accrual");
            column.Width = 25;
            column.AllowEdit = false;
            column.CaptionID = 46590;
            column.Visible = false;
            column.EditControl = chb_hasAccrual;
            Schema.Add(TzReceivablesInvoiceDataView.hasAccrual, column);

            TzGridCheckBox chb_hasValuation = new TzGridCheckBox();
            column = new TzColumn("hasValuation", "Has FC Valuation");
            column.Width = 25;
            column.AllowEdit = false;
            column.CaptionID = 46591;
            column.Visible = false;
            column.EditControl = chb_hasValuation;
            Schema.Add(TzReceivablesInvoiceDataView.hasValuation, column);

            column = new TzColumn("isConfirmed", "IsConfirmed");
            column.Width = 25;
            column.AllowEdit = false;
            column.CaptionID = 34622;
            column.Visible = false;
            column.EditControl = new TzGridCheckBox();
            Schema.Add(TzReceivablesInvoiceDataView.isConfirmed, column);

            // Registers the boolean filter on isOpenItem with the id 258501.
            boolFilter = new TzBoolFilter();
            Schema.Add(new TzSchemaItem(
                TzReceivablesInvoiceDataView.isOpenItem, boolFilter, 258501));
        }

        /// <summary>
        /// Base teardown runs first. Then each field-held control is disposed and set to null. The
        /// null checks let a repeated call, or a call before InitSchema, skip controls that are not
        /// there.
        /// </summary>
        protected override void DoneSchema()
        {
            base.DoneSchema();

            if (ne_invoiceNum != null)
            {
                ne_invoiceNum.Dispose();
                ne_invoiceNum = null;
            }
            if (dp_Date != null)
            {
                dp_Date.Dispose();
                dp_Date = null;
            }
            if (dp_DueDate != null)
            {
                dp_DueDate.Dispose();
                dp_DueDate = null;
            }
            if (ne_Amount != null)
            {
                ne_Amount.Dispose();
                ne_Amount = null;
            }
            if (ne_Open != null)
            {
                ne_Open.Dispose();
                ne_Open = null;
            }
            if (ne_AmountFC != null)
            {
                ne_AmountFC.Dispose();
                ne_AmountFC = null;
            }
            if (ne_OpenFC != null)
            {
                ne_OpenFC.Dispose();
                ne_OpenFC = null;
            }
            if (ne_Rate != null)
            {
                ne_Rate.Dispose();
                ne_Rate = null;
            }
            if (gdp_ModifyDate != null)
            {
                gdp_ModifyDate.Dispose();
                gdp_ModifyDate = null;
            }
            if (chb_isDeleted != null)
            {
                chb_isDeleted.Dispose();
                chb_isDeleted = null;
            }
            if (boolFilter != null)
            {
                boolFilter.Dispose();
                boolFilter = null;
            }
        }

        /// <summary>
        /// After the base fills the schema, rebuilds the Print Invoice menu from the rows of the
        /// "SingleInvoiceReport" table. With zero rows the item has no report; with one row the
        /// item carries that report; with several rows each report gets its own submenu entry.
        /// </summary>
        public override void FillSchema(DataSet ds)
        {
            base.FillSchema(ds);

            // Nothing to fill if InitGrid has not created the menu item.
            if (mi_PrintInvoice == null)
                return;

            // The DataSet must contain a table with this name. A missing table leaves reportTable
            // null and the Rows access below fails.
            DataTable reportTable = ds.Tables["SingleInvoiceReport"];

            // Clears the report and submenu left by an earlier fill, so repeated calls do not pile
            // up entries.
            mi_PrintInvoice.Tag = null;
            mi_PrintInvoice.DropDownItems.Clear();

            // With an empty table, Tag stays null and a click shows the "no reports" warning in
            // mi_PrintInvoice_Click.
            if (reportTable.Rows.Count > 0)
            {
                List<TzReportInfo> reports = new List<TzReportInfo>();

                foreach (DataRow reportRow in reportTable.Rows)
                {
                    TzReportInfo info = new TzReportInfo();
                    // Each TzReportInfo is filled from one row, using the table to resolve its
                    // columns.
                    info.Import(reportTable, reportRow);
                    reports.Add(info);
                }

                // Exactly one report: the top item carries it directly and gets no submenu.
                if (reports.Count == 1)
                {
                    mi_PrintInvoice.Tag = reports[0];
                }
                else
                {
                    // Two or more reports: the top item's Tag stays null. Each report becomes a
                    // submenu entry titled with its trimmed "name" value, tagged with its info and
                    // wired to the same click handler. For example, three rows give three entries,
                    // and clicking the second prints the second report.
                    foreach (TzReportInfo info in reports)
                    {
                        TzMenuItem mi = new TzMenuItem(info["name"].StringTrimValue, mi_PrintInvoice_Click);
                        mi.Tag = info;
                        mi_PrintInvoice.DropDownItems.Add(mi);
                    }
                }
            }
        }

        /// <summary>
        /// Prints the report stored in the clicked item's Tag for the invoice in the selected grid
        /// row.
        /// </summary>
        protected override void mi_PrintInvoice_Click(object sender, EventArgs args)
        {
            // Does nothing when no row is selected, before any warning or cast.
            if (Grid.SelectedRow == null)
                return;

            // The sender must be a TzMenuItem, either the top item or one of the submenu entries
            // built in FillSchema.
            TzMenuItem mi = (TzMenuItem)sender;

            // A null Tag means FillSchema found no report for this item, so the user gets a
            // localized warning.
            if (mi.Tag == null)
            {
                MessageBox.Show(TzLocalization.CreateText(46576, "There is no receivables single invoice reports"),
                    TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            TzReportInfo reportInfo = (TzReportInfo)mi.Tag;
            // The selected row's Tag must be a TzInvoiceDataRow. Its Guid identifies the invoice
            // to print.
            TzInvoiceDataRow schemaItem = (TzInvoiceDataRow)Grid.SelectedRow.Tag;
            Hashtable reportParams = new Hashtable();
            // Report type and group are passed as their integer values, not as enum values.
            reportParams.Add("reportType", (int)TzReportType.receivablesSingleInvoice);
            reportParams.Add("reportGroup", (int)TzReportGroup.reports);

            // One-column, one-row filter table named "ReportFilter" that limits the report to the
            // selected invoice's id.
            DataTable filterTable = new DataTable("ReportFilter");
            filterTable.Columns.Add("invoiceID", typeof(System.Guid));

            DataRow filterRow = filterTable.NewRow();
            filterRow["invoiceID"] = schemaItem.Guid;
            filterTable.Rows.Add(filterRow);

            // Whether the properties dialog is shown comes from the report definition's
            // isShowProperties value, not from this class.
            bool isShowProperties = reportInfo["isShowProperties"].BooleanValue;

            // Sends the report id, the filter table and the parameters to the client report
            // manager, marking the source as the invoice grid.
            TzClient.ReportManager.PrintReport(
                reportInfo.ID.GuidValue,
                -1,
                filterTable,
                reportParams,
                false,
                null,
                null,
                false,
                isShowProperties,
                TzReportType.receivablesSingleInvoice,
                TzReportPrintFromSource.GridInvoice);
        }
    }

    /// <summary>
    /// Receivables manual-payment grid. It adds payment, party, amount, rate and audit columns to
    /// the base manual-payment schema and tracks only the user combo box for disposal.
    /// </summary>
    public class TzReceivablesManualPaymentDVManager : TzManualPaymentDVManager
    {
        /// <summary>
        /// User combo box for the userName column. It is the only control this class keeps and
        /// disposes.
        /// </summary>
        private TzGridComboBox gcb_UserAccount;


        /// <summary>
        /// Fixes the data view to receivablesManualPaymentDataView and leaves the initial state to
        /// the base constructor.
        /// </summary>
        public TzReceivablesManualPaymentDVManager(UI ui, TzDataViewMode mode)
            : base(ui, TzDataViewEnum.receivablesManualPaymentDataView, mode)
        {
        }


        /// <summary>
        /// Same data view, with an explicit initial state.
        /// </summary>
        public TzReceivablesManualPaymentDVManager(UI ui, TzDataViewMode mode, TzDVStateEnum initState)
            : base(ui, TzDataViewEnum.receivablesManualPaymentDataView, mode, initState)
        {
        }


        /// <summary>
        /// Opens these payments in the receivable-payment transaction editor.
        /// </summary>
        public override TzTransactionEditorType TransactionEditorType => TzTransactionEditorType.receivablePayment;


        /// <summary>
        /// Calls the base schema setup first, then adds read-only columns. Every column here has
        /// AllowEdit false.
        /// </summary>
        protected override void InitSchema()
        {
            base.InitSchema();

            // Created before the columns so the userName column can use it as its edit control.
            gcb_UserAccount = new TzGridComboBox();
            TzColumn column;

            // The other edit controls are locals, handed to their columns and not kept in fields,
            // so DoneSchema does not dispose them.
            TzGridNumberEdit gne = new TzGridNumberEdit();
            gne.InputType = TzInputType.integer;
            column = new TzColumn("paymentNum", "Payment#");
            column.EditControl = gne;
            column.Width = 80;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 47100;
            Schema.Add(TzReceivablesManualPaymentDataView.paymentNum, column);

            column = new TzColumn("partyNum", "Party#");
            column.Width = 40;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 47101;
            Schema.Add(TzReceivablesManualPaymentDataView.partyNum, column);

            column = new TzColumn("partyShortName", "partyShortName");
            column.Width = 60;
            column.AllowEdit = false;
            column.CaptionID = 47102;
            Schema.Add(TzReceivablesManualPaymentDataView.partyShortName, column);

            TzGridDatePicker gdp_PayDate = new TzGridDatePicker();
            gdp_PayDate.Name = "gdp_PayDate";
            column = new TzColumn("docDate", "Value Date");
            column.Width = 70;
            column.AllowEdit = false;
            column.EditControl = gdp_PayDate;
            column.CaptionID = 47103;
            Schema.Add(TzReceivablesManualPaymentDataView.docDate, column);

            column = new TzColumn("text", "Text");
            column.Width = 222;
            column.AllowEdit = false;
            column.CaptionID = 47104;
            Schema.Add(TzReceivablesManualPaymentDataView.text, column);

            column = new TzColumn("accountCode", "Acc.");
            column.Width = 60;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Center;
            column.CaptionID = 47105;
            // Reuses the inherited gbe_Account control, as the invoice grid does.
            column.EditControl = gbe_Account;
            Schema.Add(TzReceivablesManualPaymentDataView.accountCode, column);

            column = new TzColumn("currencyCode", "Curr.");
            column.Width = 60;
            column.AllowEdit = false;
            column.CaptionID = 47106;
            Schema.Add(TzReceivablesManualPaymentDataView.currencyCode, column);

            // Local-currency amount and foreign-currency fcAmount both use currency input. The
            // named controls (gdp_PayDate, gne_PayAmount, gne_PayAmountFC) can be looked up by
            // their Name.
            TzGridNumberEdit gne_PayAmount = new TzGridNumberEdit();
            gne_PayAmount.Name = "gne_PayAmount";
            gne_PayAmount.InputType = TzInputType.currency;
            column = new TzColumn("amount", "Amount");
            column.Width = 80;
            column.TextAlign = HorizontalAlignment.Right;
            column.EditControl = gne_PayAmount;
            column.AllowEdit = false;
            column.CaptionID = 47107;
            Schema.Add(TzReceivablesManualPaymentDataView.amount, column);

            TzGridNumberEdit gne_PayAmountFC = new TzGridNumberEdit();
            gne_PayAmountFC.Name = "gne_PayAmountFC";
            gne_PayAmountFC.InputType = TzInputType.currency;
            column = new TzColumn("fcAmount", "FC Amount");
            column.Width = 80;
            column.TextAlign = HorizontalAlignment.Right;
            column.EditControl = gne_PayAmountFC;
            column.AllowEdit = false;
            column.CaptionID = 47108;
            Schema.Add(TzReceivablesManualPaymentDataView.fcAmount, column);

            TzGridNumberEdit gne_Rate = new TzGridNumberEdit();
            gne_Rate.InputType = TzInputType.rate;
            // The payment rate uses rate input and, unlike the invoice grid's rate column, is as
            // wide as the amount columns.
            column = new TzColumn("paymentRate", "Exch. Rate");
            column.Width = 80;
            column.EditControl = gne_Rate;
            column.AllowEdit = false;
            column.CaptionID = 47109;
            Schema.Add(TzReceivablesManualPaymentDataView.paymentRate, column);


            column = new TzColumn("userName", "User");
            column.Width = 60;
            column.AllowEdit = false;
            column.EditControl = gcb_UserAccount;
            column.CaptionID = 34620;
            Schema.Add(TzReceivablesManualPaymentDataView.userName, column);

            column = new TzColumn("modifyDate", "Timestamp");
            column.Width = 70;
            column.AllowEdit = false;
            column.EditControl = new TzGridDatePicker();
            column.CaptionID = 34621;
            Schema.Add(TzReceivablesManualPaymentDataView.modifyDate, column);

            column = new TzColumn("freePartyNum", "FreeParty#");
            column.Width = 40;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34674;
            // Free party number and the deleted flag are hidden by default.
            column.Visible = false;
            Schema.Add(TzReceivablesManualPaymentDataView.freePartyNum, column);

            TzGridCheckBox chb_isDeleted = new TzGridCheckBox();
            column = new TzColumn("isDeleted", "Is Deleted");
            column.Width = 25;
            column.AllowEdit = false;
            column.CaptionID = 46583;
            column.Visible = false;
            column.EditControl = chb_isDeleted;
            Schema.Add(TzReceivablesManualPaymentDataView.isDeleted, column);
        }

        /// <summary>
        /// Base teardown first, then releases the user combo box. The null check lets a repeated
        /// call skip it.
        /// </summary>
        protected override void DoneSchema()
        {
            base.DoneSchema();

            if (gcb_UserAccount != null)
            {
                gcb_UserAccount.Dispose();
                gcb_UserAccount = null;
            }
        }
    }
}
