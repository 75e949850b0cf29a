/*
 * Shows a dialog that lists invoices, split by party role, and sends one recalculation command to
 * the server. The constructor flag picks the mode. Amount mode adds a checkbox column and
 * new-amount columns, and sends the IDs of the checked invoices. Text mode adds neither and sends
 * the command with no invoice table. Fill must be called after construction: it sorts the rows
 * into creditor and debtor lists and sets the combo to index 0, whose change handler builds the
 * grid. Double-clicking a row opens that invoice in the shared transaction form, and closing the
 * dialog hands that form back to the main form.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelbeNix;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public class TzFormInvoiceConvert : TzForm
    {
	    private TzButton btn_OK;
        private TzButton btn_Cancel;
        private TzComboBox cmb_InvoiceType;
        private TzLabel lbl_InvoiceType;
        private Line line1;
        private TzLabel lbl_invoices;
        private TzGrid grid;

        /// <summary>
        /// Chosen once in the constructor from recalculateAmounts; btn_OK_Click sends this command
        /// whichever role is shown.
        /// </summary>
        private TzCommand commandSend;

        /// <summary>
        /// Filled only by Fill, which appends without clearing, so a second Fill call lists every
        /// invoice twice.
        /// </summary>
        private List<TzInvoiceDataRow> creditorInvoices = new List<TzInvoiceDataRow>();
        private List<TzInvoiceDataRow> debtorInvoices = new List<TzInvoiceDataRow>();
        /// <summary>
        /// Set by GetTransactionForm on double-click and cleared in OnClosing; it stays null until
        /// the user first double-clicks a row.
        /// </summary>
        private TzTransactionForm form;
        /// <summary>
        /// Controls which columns Init creates, which cells FillGrid writes and whether OK sends
        /// invoice IDs, so all three places must agree on it.
        /// </summary>
        private bool recalculateAmounts = true;

        public TzFormInvoiceConvert(bool recalculateAmounts)
        {
            // Must be assigned before Init runs, because Init reads it to decide whether to build
            // the checkbox and new-value columns.
            this.recalculateAmounts = recalculateAmounts;
            commandSend = recalculateAmounts ? TzCommand.InvoiceRecalculateAmount : TzCommand.InvoiceRecalculateText;
			InitializeComponent();
            Init();
        }

        public void Fill(DataTable dt)
        {
            foreach (DataRow r in dt.Rows)
            {
                var invoice = new TzInvoiceDataRow(r);
                // Any role value other than Creditor lands in the debtor list, not just Debtor
                // itself.
                if (invoice[TzInvoiceFilter.PartyRole].IntValue == (int)TzPersonRole.Creditor)
                {
                    creditorInvoices.Add(invoice);
                }
                else
                {
                    debtorInvoices.Add(invoice);
                }
            }

            // Index 0 is Debtor because Init adds Debtor first; the change raises
            // SelectedIndexChanged, which calls FillGrid. An empty table still selects index 0 and
            // shows an empty grid.
            cmb_InvoiceType.SelectedIndex = 0;
        }

        private void Init()
        {
            // Item order is a contract: FillGrid and grid_MouseDoubleClick map index 0 to Debtor
            // and any other index to Creditor.
            cmb_InvoiceType.Items.Add(TzLocalization.GetEnumText(TzPersonRole.Debtor, false));
            cmb_InvoiceType.Items.Add(TzLocalization.GetEnumText(TzPersonRole.Creditor, false));
            grid.BeginUpdate();
            TzColumn column;
            if (recalculateAmounts)
            {
                // The only editable column; FillGrid sets every cell to true and btn_OK_Click
                // reads it back by the name "checked".
                column = new TzColumn("checked", "");
                column.EditControl = new TzGridCheckBox();
                column.Width = 30;
                column.AllowEdit = true;
                grid.Columns.Add(column, -1);
            }

            // Column names here are the keys FillGrid writes by, so renaming one means changing
            // both places.
            var es = new TzGridNumberEdit {InputType = TzInputType.Numeric};
            column = new TzColumn("invoiceNum", "Invoice#");
            column.EditControl = es;
            column.Width = 50;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 46500;
            grid.Columns.Add(column, -1);
            column = new TzColumn("freeInvoiceNum", "Free #");
            column.Width = 50;
            column.AllowEdit = false;
            column.CaptionID = 46515;
            grid.Columns.Add(column, -1);
            column = new TzColumn("partyShortName", "Party");
            column.AllowEdit = false;
            column.Width = 50;
            column.CaptionID = 46501;
            column.EditControl = new TzGridEdit();
            // Hidden by default but still filled by FillGrid.
            column.Visible = false;
            grid.Columns.Add(column, -1);
            column = new TzColumn("partyNum", "Party#");
            column.AllowEdit = false;
            column.Width = 45;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 46502;
            column.EditControl = new TzGridNumberEdit();
            grid.Columns.Add(column, -1);
            var dp1 = new TzGridDatePicker();
            column = new TzColumn("invoiceDate", "Date");
            column.AllowEdit = false;
            column.Width = 70;
            column.EditControl = dp1;
            column.CaptionID = 46503;
            grid.Columns.Add(column, -1);
            var dp2 = new TzGridDatePicker();
            column = new TzColumn("dueDate", "DueDate");
            column.Width = 70;
            column.AllowEdit = false;
            column.EditControl = dp2;
            column.CaptionID = 46504;
            column.Visible = false;
            grid.Columns.Add(column, -1);
            column = new TzColumn("text", "Text");
            column.Width = 100;
            column.AllowEdit = false;
            column.CaptionID = 46507;
            grid.Columns.Add(column, -1);
            var es2 = new TzGridNumberEdit {InputType = TzInputType.Amount};
            column = new TzColumn("totalAmount", "Amount");
            column.Width = 60;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.EditControl = es2;
            column.CaptionID = 46509;
            grid.Columns.Add(column, -1);
            // New-value columns exist only in amount mode; FillGrid writes them under the same
            // condition, since writing a missing column would fail.
            if (recalculateAmounts)
            {
                var es3 = new TzGridNumberEdit {InputType = TzInputType.Amount};
                column = new TzColumn("newTotalAmount", "New Amount");
                column.Width = 70;
                column.AllowEdit = false;
                column.TextAlign = HorizontalAlignment.Right;
                column.EditControl = es3;
                column.CaptionID = 53203;
                column.BackColor = Color.LightGray;
                grid.Columns.Add(column, -1);
            }
            column = new TzColumn("currencyCode", "Curr.");
            column.Width = 40;
            column.AllowEdit = false;
            column.CaptionID = 46508;
            column.EditControl = new TzGridEdit();
            grid.Columns.Add(column, -1);
            var es4 = new TzGridNumberEdit {InputType = TzInputType.Amount};
            column = new TzColumn("totalAmountFC", "AmountFC");
            column.Width = 60;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.EditControl = es4;
            column.CaptionID = 46510;
            column.BackColor = Color.LightGray;
            grid.Columns.Add(column, -1);
            if (recalculateAmounts)
            {
                var es5 = new TzGridNumberEdit {InputType = TzInputType.Amount};
                column = new TzColumn("newTotalAmountFC", "New AmountFC");
                column.Width = 70;
                column.AllowEdit = false;
                column.TextAlign = HorizontalAlignment.Right;
                column.EditControl = es5;
                column.CaptionID = 53204;
                grid.Columns.Add(column, -1);
            }
            var es6 = new TzGridNumberEdit {InputType = TzInputType.Rate};
            column = new TzColumn("exchangeRate", "Exch. Rate");
            column.Width = 40;
            column.AllowEdit = false;
            column.EditControl = es6;
            column.CaptionID = 46513;
            column.BackColor = Color.LightGray;
            grid.Columns.Add(column, -1);
            if (recalculateAmounts)
            {
                var es7 = new TzGridNumberEdit {InputType = TzInputType.Rate};
                column = new TzColumn("newExchangeRate", "New Exch. Rate");
                column.Width = 50;
                column.AllowEdit = false;
                column.EditControl = es7;
                column.CaptionID = 53205;
                grid.Columns.Add(column, -1);
            }
            grid.EndUpdate();
        }

        /// <summary>
        /// Takes the shared TzClient.TransactionForm, makes this dialog's form its owner, and keeps
        /// it in the field so OnClosing can give it back.
        /// </summary>
        private TzTransactionForm GetTransactionForm()
        {
            form = TzClient.TransactionForm;
            form.SetOwner(FindForm());
            return form;
        }

        private void FillGrid()
        {
            // Any selected index other than 0 counts as Creditor.
            var role = cmb_InvoiceType.SelectedIndex == 0 ? TzPersonRole.Debtor : TzPersonRole.Creditor;
            var items = role == TzPersonRole.Creditor ? creditorInvoices : debtorInvoices;
            var rows = new List<TzRow>();
            grid.BeginUpdate();
            // Clearing first makes switching roles replace the rows rather than append to them.
            grid.Rows.Clear();

            // Rows are collected and added with one AddRange inside BeginUpdate/EndUpdate, so the
            // grid redraws once.
            foreach (TzInvoiceDataRow r in items)
            {
                var row = grid.NewRow();
                if (recalculateAmounts)
                {
                    // Every row starts checked, so pressing OK unchanged sends all invoices of the
                    // role currently shown; invoices of the other role are never sent.
                    row["checked"].Value = true;
                }

                row["invoiceNum"].Value = r["invoiceNum"].Value;
                row["partyShortName"].Value = r[TzInvoiceFrnFilter.PartyShortName].Value;
                row["partyNum"].Value = r["partyNum"].Value;
                row["invoiceDate"].Value = r["invoiceDate"].Value;
                row["dueDate"].Value = r["dueDate"].Value;
                row["text"].Value = r["text"].StringTrimValue;
                row["totalAmount"].Value = r["totalAmount"].Value;
                row["totalAmountFC"].Value = r["totalAmountFC"].Value;
                row["currencyCode"].Value = r["currencyCode"].Value;
                row["exchangeRate"].Value = r["exchangeRate"].Value;
                row["freeInvoiceNum"].Value = r["freeInvoiceNum"].Value;
                if (recalculateAmounts)
                {
                    row["newTotalAmount"].Value = r["newTotalAmount"].Value;
                    row["newTotalAmountFC"].Value = r["newTotalAmountFC"].Value;
                    row["newExchangeRate"].Value = r["newExchangeRate"].Value;
                }
                // The source row rides along in Tag; OK and double-click read the invoice Guid
                // from it.
                row.Tag = r;

                // Zero counts as non-negative, so 0 shows blue and -5 shows red.
                row["totalAmount"].ForeColor = r["totalAmount"].DecimalValue >= 0m ? Color.Blue : Color.Red;
                row["totalAmountFC"].ForeColor = r["totalAmountFC"].DecimalValue >= 0m ? Color.Blue : Color.Red;

                if (recalculateAmounts)
                {
                    row["newTotalAmount"].ForeColor = r["newTotalAmount"].DecimalValue >= 0m ? Color.Blue : Color.Red;
                    row["newTotalAmountFC"].ForeColor = r["newTotalAmountFC"].DecimalValue >= 0m ? Color.Blue : Color.Red;
                }

                // Foreign-currency cells are hidden only when the rate is exactly 1, e.g. 1.0
                // hides them and 1.05 shows them; visibility is set per cell, not per column.
                if (r["exchangeRate"].DecimalValue != 1)
                {
                    row["exchangeRate"].Visible = true;
                    row["totalAmountFC"].Visible = true;
                }
                else
                {
                    row["exchangeRate"].Visible = false;
                    row["totalAmountFC"].Visible = false;
                }

                if (recalculateAmounts)
                {
                    // The new rate is tested on its own, so a row can show old foreign-currency
                    // cells and hide the new ones, or the reverse.
                    if (r["newExchangeRate"].DecimalValue != 1)
                    {
                        row["newExchangeRate"].Visible = true;
                        row["newTotalAmountFC"].Visible = true;
                    }
                    else
                    {
                        row["newExchangeRate"].Visible = false;
                        row["newTotalAmountFC"].Visible = false;
                    }
                }
                rows.Add(row);
            }

            grid.Rows.AddRange(rows);
            grid.EndUpdate();
        }

        protected override void Localization()
        {
            // Texts are set by ID, and base.Localization runs after the IDs are set.
            TextID = 53200;
            lbl_invoices.TextID = 53201;
            lbl_InvoiceType.TextID = 53202;
            btn_OK.TextID = 520000;
            btn_Cancel.TextID = 520001;
            base.Localization();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Returns the transaction form to the main form so it stays open after this dialog
            // closes; a hidden form is left as it is.
            if (form != null && form.Visible)
            {
                form.SetOwner(TzClient.MainForm);
                form = null;
            }
            base.OnClosing(e);
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            // In text mode no table is added, so the server receives only the command.
            var q = new TzQuery(this, commandSend);
            if (recalculateAmounts)
            {
                // The table is named "Invoice" with a single invoiceID column holding the Guid of
                // each checked row.
                var tbl = q.DS.Tables.Add("Invoice");
                tbl.Columns.Add("invoiceID", typeof(Guid));

                foreach (TzRow row in grid.Rows)
                {
                    // Convert.ToBoolean turns a null cell into false, so that row is skipped.
                    if (Convert.ToBoolean(row["checked"].Value))
                    {
                        var invoice = (TzInvoiceDataRow) row.Tag;
                        var r = tbl.NewRow();
                        r["invoiceID"] = invoice.Guid;
                        tbl.Rows.Add(r);
                    }
                }
            }

            // DialogResult is set to OK only when the server reports no error; otherwise it is
            // left unchanged. The result and query are disposed either way.
            var result = TzClient.Manager.ProcessQuery(q);
            if (result.Result == TzCommandError.None)
            {
                DialogResult = DialogResult.OK;
            }
            result.Dispose();
            q.Dispose();
        }

        private void cmb_InvoiceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1 means nothing is selected; the grid is left as it is rather than rebuilt.
            if (cmb_InvoiceType.SelectedIndex != -1)
            {
                FillGrid();
            }
        }

        private void grid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (grid.SelectedRow != null)
            {
                var invoice = grid.SelectedRow.Tag as TzInvoiceDataRow;
                // The role comes from the combo, not from the row, which matches because FillGrid
                // shows one role at a time.
                var role = cmb_InvoiceType.SelectedIndex == 0 ? TzPersonRole.Debtor : TzPersonRole.Creditor;
                GetTransactionForm();

                switch (role)
                {
                    case TzPersonRole.Debtor:
                        form.GetTransaction(TzTransactionEditorType.DebtorInvoice, TzTransactionType.TabsNone, invoice.Guid);
                        break;
                    case TzPersonRole.Creditor:
                        form.GetTransaction(TzTransactionEditorType.CreditorInvoice, TzTransactionType.TabsNone, invoice.Guid);
                        break;
                    default:
                        break;
                }
            }
        }

        #region Designer

        /// <summary>
        /// Designer layout; it wires grid_MouseDoubleClick, btn_OK_Click and
        /// cmb_InvoiceType_SelectedIndexChanged, and btn_Cancel's DialogResult of Cancel closes the
        /// dialog without sending any query.
        /// </summary>
        private void InitializeComponent()
        {
	        this.grid = new PelriDor.TzGrid();
            this.btn_OK = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.cmb_InvoiceType = new PelriDor.TzComboBox();
            this.lbl_InvoiceType = new PelriDor.TzLabel();
            this.line1 = new Line();
            this.lbl_invoices = new PelriDor.TzLabel();
            this.SuspendLayout();
            grid.ActivateFirstCellOnEnter = true;
            grid.AllowDelete = false;
            grid.AllowDrop = true;
            grid.AllowFiltering = false;
            grid.AllowMultiSelect = false;
            grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            grid.BackColor = System.Drawing.Color.White;
            grid.CanAddNewRow = false;
            grid.CanSearch = false;
            grid.ColumnBackColor = System.Drawing.Color.LightGray;
            grid.ConfigActive = true;
            grid.ConfirmDelete = true;
            grid.CopyCellVisibleWhenCreateNewRow = false;
            grid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            grid.DoNotShowCaptionCreateNewRow = false;
            grid.FirstVisibleRowNumber = 0;
            grid.LineColor = System.Drawing.Color.LightGray;
            grid.Location = new System.Drawing.Point(15, 93);
            grid.Name = "gridInvConvert";
            grid.ReadOnly = false;
            grid.RowsCount = 0;
            grid.RowsCountToSendRequest = 5;
            grid.ShowExportExcel = true;
            grid.Size = new System.Drawing.Size(652, 272);
            grid.Sortable = true;
            grid.TabIndex = 0;
            grid.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            grid.VirtualSorting = false;
            grid.MouseDoubleClick += grid_MouseDoubleClick;
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.Location = new System.Drawing.Point(511, 386);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(592, 386);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.cmb_InvoiceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_InvoiceType.FormattingEnabled = true;
            this.cmb_InvoiceType.IsLocalizableItems = true;
            this.cmb_InvoiceType.Location = new System.Drawing.Point(15, 25);
            this.cmb_InvoiceType.Name = "cmb_InvoiceType";
            this.cmb_InvoiceType.Size = new System.Drawing.Size(180, 21);
            this.cmb_InvoiceType.TabIndex = 3;
            this.cmb_InvoiceType.SelectedIndexChanged += new System.EventHandler(this.cmb_InvoiceType_SelectedIndexChanged);
            this.lbl_InvoiceType.AutoEllipsis = false;
            this.lbl_InvoiceType.AutoSize = true;
            this.lbl_InvoiceType.Location = new System.Drawing.Point(12, 9);
            this.lbl_InvoiceType.Name = "lbl_InvoiceType";
            this.lbl_InvoiceType.Size = new System.Drawing.Size(60, 13);
            this.lbl_InvoiceType.TabIndex = 4;
            this.lbl_InvoiceType.Text = "Person role";
            this.lbl_InvoiceType.TextID = 0;
            this.lbl_InvoiceType.TooltipText = "";
            this.line1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.line1.Caption = "";
            this.line1.ForeColor = System.Drawing.Color.Blue;
            this.line1.LineColor = System.Drawing.Color.Blue;
            this.line1.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line1.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line1.LineWidth = 1;
            this.line1.Location = new System.Drawing.Point(15, 77);
            this.line1.Name = "line1";
            this.line1.Size = new System.Drawing.Size(652, 10);
            this.line1.TabIndex = 6;
            this.line1.TextID = 0;
            this.lbl_invoices.AutoEllipsis = false;
            this.lbl_invoices.AutoSize = true;
            this.lbl_invoices.Location = new System.Drawing.Point(12, 61);
            this.lbl_invoices.Name = "lbl_invoices";
            this.lbl_invoices.Size = new System.Drawing.Size(47, 13);
            this.lbl_invoices.TabIndex = 7;
            this.lbl_invoices.Text = "Invoices";
            this.lbl_invoices.TextID = 0;
            this.lbl_invoices.TooltipText = "";
            this.ClientSize = new System.Drawing.Size(679, 419);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.lbl_invoices);
            this.Controls.Add(this.line1);
            this.Controls.Add(this.lbl_InvoiceType);
            this.Controls.Add(this.cmb_InvoiceType);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.MinimumSize = new System.Drawing.Size(300, 280);
            this.Name = "TzFormInvoiceConvert";
            this.Text = "Recalculate invoices";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
