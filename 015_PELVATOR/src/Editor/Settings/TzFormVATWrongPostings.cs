/*
 * Shows postings from a DataSet's "Posting" table in a grid and lets the user tick which ones to
 * send to the server command Recalculate_VAT_Failed_Postings. The constructor builds the controls
 * and then defines the grid columns. The caller then passes the data to Fill, which turns each
 * DataRow into a TzPostingDataRow kept in its grid row's Tag. When OK is clicked,
 * RecalculatePostings reads the transaction IDs back from those Tags for every ticked row whose
 * check cell is visible, and the dialog closes with OK only when the server answers NoError.
 * Select All and Deselect All flip every check cell at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using IxtaVik;
using PelriDor;


namespace PelvaTor
{
    /// <summary>
    /// Summary description for TzFormVATWrongPostings.
    /// </summary>
    public class TzFormVATWrongPostings : PelriDor.TzForm
    {
        private TzButton btn_OK;
        private TzButton btn_Cancel;
        /// <summary>
        /// One grid row per posting; each row's Tag holds the TzPostingDataRow that
        /// RecalculatePostings later reads the transaction ID from.
        /// </summary>
        private TzGrid grid;
        private TzButton btn_Deselect;
        private TzButton btn_Select;
        private System.Windows.Forms.Panel pnl_Bottom;

        //
        // constructor:
        //
        public TzFormVATWrongPostings() : base()
        {
            // Must run before Init, because Init works on the grid field that InitializeComponent
            // creates; in the other order the grid would still be null.
            InitializeComponent();
            Init();
        }
 
        //
        // public:
        //
        public void Fill(DataSet ds)
        {
            // A DataSet without a "Posting" table leaves the grid untouched; rows are appended to
            // whatever the grid already holds, since nothing here clears it.
            if (ds.Tables["Posting"] != null)
            {
                // Rows are collected first and added in one AddRange call between BeginUpdate and
                // EndUpdate, rather than one at a time.
                List<TzRow> gridRowList = new List<TzRow>();

                grid.BeginUpdate();

                foreach (DataRow dr in ds.Tables["Posting"].Rows)
                {
                    TzPostingDataRow posting = new TzPostingDataRow();
                    posting.Import(dr, false);

                    // Only debit-side rows (DebitCreditForHome equal to Debit) get a visible,
                    // editable check box and visible document cells; all other rows can't be
                    // selected or sent.
                    bool visibleCells = Convert.ToInt32(posting[TzPostingFilter.DebitCreditForHome].Value) == (int)TzDebitCreditForHome.Debit;

                    // Same field as above, read again: debit rows get light grey (235,235,235) and
                    // every other row white, so selectable rows stand out.
                    Color backColor = Convert.ToInt32(posting[TzPostingFilter.DebitCreditForHome].Value) != 
                        (int)TzDebitCreditForHome.Debit ? Color.FromArgb(255, 255, 255) : Color.FromArgb(235, 235, 235);

                    TzRow newRow = CreateNewGridRow(posting, backColor, visibleCells);
                    gridRowList.Add(newRow);
                }
                grid.Rows.AddRange(gridRowList);
                grid.EndUpdate();
            }
        }


        //
        // private:
        //

        private void Init()
        {
            // The column keys set here ("checked", "docNum", "vatAmount", ...) are the strings
            // CreateNewGridRow and RecalculatePostings index cells by, so renaming one means
            // changing all three places.
            grid.BeginUpdate();

            TzColumn column;

            TzGridCheckBox cb_chk = new TzGridCheckBox();
            // The check box column is the only one with AllowEdit true, and the rows are created
            // with it ticked.
            column = new TzColumn("checked", "");
            column.Width = 30;
            column.AllowEdit = true;
            column.EditControl = cb_chk;
            grid.Columns.Add(column);

            TzGridNumberEdit numEd_DocNum = new TzGridNumberEdit();
            numEd_DocNum.InputType = TzInputType.IntegerPositive;
            column = new TzColumn("docNum", "Doc.#");
            column.EditControl = numEd_DocNum;
            column.Width = 50;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.AllowSort = true;
            column.CaptionID = 34601;
            grid.Columns.Add(column);

            column = new TzColumn("docDate", "D.-Date");
            column.Width = 70;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Center;
            column.EditControl = new TzGridDatePicker();
            column.CaptionID = 34602;
            grid.Columns.Add(column);

            column = new TzColumn("docType", "Doc.-Grp");
            column.Width = 20;
            column.AllowEdit = false;
            column.AllowEdit = false;
            column.CaptionID = 34600;
            grid.Columns.Add(column);

            column = new TzColumn("accountCode", "Acc");
            column.Width = 50;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Center;
            column.CaptionID = 34603;
            grid.Columns.Add(column);

            column = new TzColumn("contraAccount", "C/Acc");
            column.Width = 50;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Center;
            column.CaptionID = 34604;
            grid.Columns.Add(column);

            column = new TzColumn("partyNum", "Party");
            column.Width = 40;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34614;
            grid.Columns.Add(column);

            // Party name, invoice date, cost centre, free code, user and timestamp columns start
            // with Visible false; the party, VAT and currency columns are also shown or hidden
            // cell by cell in CreateNewGridRow.
            column = new TzColumn("partyName", "P.-Name");
            column.Width = 110;
            column.AllowEdit = false;
            column.CaptionID = 34615;
            column.Visible = false;
            grid.Columns.Add(column);

            column = new TzColumn("invoiceNum", "Inv.#");
            column.Width = 40;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34616;
            grid.Columns.Add(column);

            column = new TzColumn("invoiceDate", "Inv.-Date");
            column.Width = 70;
            column.AllowEdit = false;
            column.Visible = false;
            column.TextAlign = HorizontalAlignment.Center;
            column.CaptionID = 34617;
            column.EditControl = new TzGridDatePicker();
            grid.Columns.Add(column);

            column = new TzColumn("costCenterCode", "CC#");
            column.Width = 40;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.Visible = false;
            column.CaptionID = 34618;
            grid.Columns.Add(column);

            column = new TzColumn("text", "Text");
            column.Width = 140;
            column.AllowEdit = false;
            column.CaptionID = 34605;
            grid.Columns.Add(column);

            // Debit and credit editors show zeros because every row fills both cells, with 0 on
            // the side that doesn't apply.
            TzGridNumberEdit numEd_DebitAmount = new TzGridNumberEdit();
            numEd_DebitAmount.IsShowZero = true;
            numEd_DebitAmount.InputType = TzInputType.CurrencyAmount;
            column = new TzColumn("debitGrossAmount", "Debit");
            column.Width = 60;
            column.AllowEdit = false;
            column.EditControl = numEd_DebitAmount;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34606;
            grid.Columns.Add(column);

            TzGridNumberEdit numEd_CreditAmount = new TzGridNumberEdit();
            numEd_CreditAmount.IsShowZero = true;
            numEd_CreditAmount.InputType = TzInputType.CurrencyAmount;
            column = new TzColumn("creditGrossAmount", "Credit");
            column.Width = 60;
            column.AllowEdit = false;
            column.EditControl = numEd_CreditAmount;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34607;
            grid.Columns.Add(column);

            TzGridNumberEdit numEd_VatAmount = new TzGridNumberEdit();
            numEd_VatAmount.IsShowZero = true;
            numEd_VatAmount.InputType = TzInputType.CurrencyAmount;
            column = new TzColumn("vatAmount", "VAT Amount");
            column.Width = 60;
            column.AllowEdit = false;
            column.EditControl = numEd_VatAmount;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34608;
            grid.Columns.Add(column);

            column = new TzColumn("vatCode", "VAT Code");
            column.Width = 60;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Left;
            column.CaptionID = 34609;
            grid.Columns.Add(column);

            TzGridNumberEdit numEd_vatPercent = new TzGridNumberEdit();
            numEd_vatPercent.IsShowZero = true;
            numEd_vatPercent.InputType = TzInputType.VATPercent;
            column = new TzColumn("vatPercent", "VAT%");
            column.Width = 50;
            column.AllowEdit = false;
            column.Visible = true;
            column.EditControl = numEd_vatPercent;
            column.CaptionID = 34610;
            grid.Columns.Add(column);

            column = new TzColumn("currencyCode", "Curr.");
            column.Width = 50;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Center;
            column.CaptionID = 34611;
            grid.Columns.Add(column);

            TzGridNumberEdit numEd_FAmount = new TzGridNumberEdit();
            // Unlike the other amount columns, the foreign amount hides a zero value.
            numEd_FAmount.IsShowZero = false;
            numEd_FAmount.InputType = TzInputType.CurrencyAmount;
            column = new TzColumn("grossFcAmount", "F.-Amount");
            column.Width = 60;
            column.AllowEdit = false;
            column.EditControl = numEd_FAmount;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34612;
            grid.Columns.Add(column);

            TzGridNumberEdit numEd_exRate = new TzGridNumberEdit();
            numEd_exRate.IsShowZero = true;
            numEd_exRate.InputType = TzInputType.ExchangeRate6;
            column = new TzColumn("exchangeRate", "Ex.-Rate");
            column.Width = 40;
            column.AllowEdit = false;
            column.EditControl = numEd_exRate;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34613;
            grid.Columns.Add(column);

            column = new TzColumn("freeCode", "Free");
            column.Width = 60;
            column.AllowEdit = false;
            column.CaptionID = 34619;
            column.Visible = false;
            grid.Columns.Add(column);
            
            column = new TzColumn("userName", "User");
            column.Width = 60;
            column.AllowEdit = false;
            column.Visible = false;
            column.CaptionID = 34620;
            grid.Columns.Add(column);

            column = new TzColumn("modifyDate", "Timestamp");
            column.Width = 70;
            column.AllowEdit = false;
            column.Visible = false;
            column.EditControl = new TzGridDatePicker();
            column.CaptionID = 34621;
            grid.Columns.Add(column);

            column = new TzColumn("isConfirmed", "Is Confirmed");
            column.Width = 70;
            column.AllowEdit = false;
            column.EditControl = new TzGridCheckBox();
            column.CaptionID = 34622;
            grid.Columns.Add(column);

            // The designer sets ReadOnly true; it is switched off here so the check box column can
            // be ticked, while every other column stays AllowEdit false.
            grid.ReadOnly = false;
            grid.EndUpdate();
        }

        /// <summary>
        /// Builds one grid row from a posting: it stores the posting in Tag, shows or hides cell
        /// groups by VAT basis, currency and party, and splits the gross home amount into debit or
        /// credit. backColor and visibleCells come from Fill.
        /// </summary>
        private TzRow CreateNewGridRow(TzPostingDataRow posting, Color backColor, bool visibleCells)
        {
            TzRow row = grid.NewRow();
            row.Tag = posting;

            // Every row starts ticked, but only rows whose check cell stays visible (debit rows)
            // are sent on OK.
            row["checked"].Value = true;

            // VAT amount, code and percent cells are shown unless the posting's VATBasedOn is
            // NONE.
            if (posting[TzPostingFilter.VATBasedOn].IntValue != (int)TzVATBasedOn.NONE)
            {
                row["vatAmount"].Visible = true;
                row["vatCode"].Visible = true;
                row["vatPercent"].Visible = true;
            }
            else
            {
                row["vatAmount"].Visible = false;
                row["vatCode"].Visible = false;
                row["vatPercent"].Visible = false;
            }

            // Foreign amount and exchange rate show only when the posting's currency type differs
            // from the client's home currency type.
            if (posting[TzPostingFrnFilter.CurrencyType].IntValue != TzClient.Instance.Client[TzClientFrnFilter.HomeCurrencyType].IntValue)
            {
                row["grossFcAmount"].Visible = true;
                row["exchangeRate"].Visible = true;
            }
            else
            {
                row["grossFcAmount"].Visible = false;
                row["exchangeRate"].Visible = false;
            }

            // Party number, name, invoice number and invoice date show only for postings with a
            // non-empty PartyID.
            if (posting[TzPostingFilter.PartyID].GuidValue != Guid.Empty)
            {
                row["partyNum"].Visible = true;
                row["partyName"].Visible = true;
                row["invoiceNum"].Visible = true;
                row["invoiceDate"].Visible = true;
            }
            else
            {
                row["partyNum"].Visible = false;
                row["partyName"].Visible = false;
                row["invoiceNum"].Visible = false;
                row["invoiceDate"].Visible = false;
            }

            // One signed amount feeds both columns: GrossHomeAmount -50 with IsDebit true gives
            // debit -50 (visible) and credit 0 (hidden).
            decimal amount = posting[TzPostingFilter.GrossHomeAmount].DecimalValue;

            bool isDebit = posting[TzPostingFilter.IsDebit].BooleanValue;

            decimal debitAmount = isDebit ? amount : System.Decimal.Zero;

            decimal creditAmount = !isDebit ? amount : System.Decimal.Zero;

            if (isDebit)
            {
                row["debitGrossAmount"].Visible = true;
                row["creditGrossAmount"].Visible = false;
            }
            else
            {
                row["debitGrossAmount"].Visible = false;
                row["creditGrossAmount"].Visible = true;
            }

            row["debitGrossAmount"].Value = debitAmount;
            row["creditGrossAmount"].Value = creditAmount;

            // Zero or positive amounts are blue, negatives red; in the example above the debit
            // cell turns red and the hidden credit 0 stays blue.
            row["debitGrossAmount"].ForeColor = Convert.ToDecimal(row["debitGrossAmount"].Value) >= 0 ? Color.Blue : Color.Red;
            row["creditGrossAmount"].ForeColor = Convert.ToDecimal(row["creditGrossAmount"].Value) >= 0 ? Color.Blue : Color.Red;
            
            // All values are written whatever the visibility chosen above, so hidden cells still
            // carry the posting's data.
            row["docNum"].Value = posting[TzPostingFrnFilter.DocumentNumber].IntValue;
            row["docDate"].Value = posting[TzPostingFrnFilter.Date].DateTimeValue;
            row["accountCode"].Value = posting[TzPostingFrnFilter.AccountCode].StringTrimValue;
            row["contraAccount"].Value = posting[TzPostingFrnFilter.ContraAccountCode].StringTrimValue;
            row["text"].Value = posting[TzPostingFilter.Text].StringTrimValue;
            row["vatAmount"].Value = posting[TzPostingFilter.VAT_HomeAmount].DecimalValue;
            row["vatCode"].Value = posting[TzPostingFrnFilter.VAT_Code].StringTrimValue;
            row["vatPercent"].Value = posting[TzPostingFilter.VAT_Percent].DecimalValue;
            row["currencyCode"].Value = posting[TzPostingFrnFilter.CurrencyCode].StringTrimValue;
            row["exchangeRate"].Value = posting[TzPostingFilter.ExchangeRate].DecimalValue;
            row["partyNum"].Value = posting[TzPostingFrnFilter.PartyNumber].StringTrimValue;
            row["partyName"].Value = posting[TzPostingFrnFilter.PartyName].StringTrimValue;
            row["invoiceNum"].Value = posting[TzPostingFrnFilter.InvoiceNumber].StringTrimValue;
            row["invoiceDate"].Value = posting[TzPostingFrnFilter.InvoiceDate].DateTimeValue;
            row["freeCode"].Value = posting[TzPostingFilter.FreeCode].StringTrimValue;
            row["costCenterCode"].Value = posting[TzPostingFrnFilter.CostCenterCode].StringTrimValue;
            row["userName"].Value = posting[TzPostingFrnFilter.UserName].StringTrimValue;
            row["modifyDate"].Value = posting[TzPostingFrnFilter.ModifyDate].DateTimeValue;
            row["isConfirmed"].Value = posting[TzPostingFrnFilter.IsConfirmed].BooleanValue;

            // Red if negative
            row["vatAmount"].ForeColor = Convert.ToDecimal(row["vatAmount"].Value) >= 0 ? Color.Blue : Color.Red;

            // Colour and the visibleCells flags are applied last, after the values, and come from
            // Fill's debit check.
            row.BackColor = backColor;

            // Non-debit rows hide their document cells and their check box and make it
            // non-editable; RecalculatePostings also tests Visible, so these rows never reach the
            // request even though they start ticked.
            row["docType"].Visible = visibleCells;
            row["docNum"].Visible = visibleCells;
            row["docDate"].Visible = visibleCells;
            row["checked"].Visible = visibleCells;
            row["checked"].Editable = visibleCells;

            return row;
        }

        /// <summary>
        /// Sets the check value on every row, including rows whose check cell is hidden; those rows
        /// are still skipped on OK because RecalculatePostings requires a visible check cell.
        /// </summary>
        private void SelectAll(bool value)
        {
            grid.BeginUpdate();
            foreach (TzRow row in grid.Rows)
            {
                row["checked"].Value = value;
            }
            grid.EndUpdate();
        }

        /// <summary>
        /// Builds a request whose "Transaction" table has a single Guid column holding one
        /// transaction ID per selected row, sends it, and returns true only on a NoError reply.
        /// </summary>
        private bool RecalculatePostings()
        {
            TzQuery query = new TzQuery(this, TzCommand.Recalculate_VAT_Failed_Postings);

            // Create new Transaction table in the query DataSet
            //
            DataTable dtTransaction = query.DS.Tables.Add("Transaction");

            // Add required columns into table
            //
            dtTransaction.Columns.Add("transactionID", typeof(System.Guid));

            // Loop through grid rows and retrieve selected
            for (int i = 0; i < grid.Rows.Count; i++)
            {
                // A row counts as selected only if its check cell is visible and its value
                // converts to true.
                if (grid.Rows[i]["checked"].Visible && Convert.ToBoolean(grid.Rows[i]["checked"].Value))
                {
                    // Reads the posting that CreateNewGridRow stored in Tag to get its
                    // TransactionID.
                    TzDataRow posting = (TzDataRow)grid.Rows[i].Tag;
                    dtTransaction.Rows.Add(posting[TzPostingFilter.TransactionID].GuidValue);
                }
            }

            bool success = false;

            // With nothing selected no request is sent and the method returns false, so the OK
            // handler leaves the dialog open.
            if (dtTransaction.Rows.Count > 0)
            {
                // Any result other than NoError leaves success false; the reply is disposed either
                // way before the query itself.
                TzQuery response = TzClient.Manager.ProcessQuery(query);
                if (response.Result == TzCommandError.NoError)
                {
                    success = true;
                }
                response.Dispose();
            }

            query.Dispose();

            return success;
        }

        //
        // overrides:
        //
        protected override void Localization()
        {
            // The base Localization runs first; after it the form caption and the four button
            // texts are set by ID, replacing the designer's fallback text and TextID 0.
            base.Localization();

            // set the caption of the form
            //
            TextID = 117212;

            // localize buttons
            //
            btn_Select.TextID = 117209;
            // Select/Deselect button texts come from IDs next to the caption's; OK and Cancel use
            // their own IDs.
            btn_Deselect.TextID = 117210;
            btn_OK.TextID = 51530;
            btn_Cancel.TextID = 51529;
        }

        //
        // event handlers:
        //
        private void btn_OK_Click(object sender, System.EventArgs e)
        {
            // On failure or an empty selection DialogResult is not set, so the form stays open for
            // another try or Cancel; Cancel closes through the DialogResult set on its button in
            // the designer.
            bool ok = RecalculatePostings();
            if (ok)
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void btn_Select_Click(object sender, EventArgs e)
        {
            // Ticks every row; see SelectAll for why hidden check cells don't matter.
            SelectAll(true);
        }

        private void btn_Deselect_Click(object sender, EventArgs e)
        {
            // Clears every tick, so OK then sends nothing and the dialog stays open.
            SelectAll(false);
        }



        #region Windows Form Designer generated code

        /// <summary>
        /// Grid fills the form above a 45-pixel bottom panel; Select and Deselect sit at the
        /// panel's left, while OK and Cancel are anchored bottom-right so they follow resizing.
        /// Grid ReadOnly true set here is switched off later in Init.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnl_Bottom = new System.Windows.Forms.Panel();
            this.btn_Deselect = new PelriDor.TzButton();
            this.btn_Select = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.btn_OK = new PelriDor.TzButton();
            this.grid = new PelriDor.TzGrid();
            this.pnl_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Bottom
            // 
            this.pnl_Bottom.Controls.Add(this.btn_Deselect);
            this.pnl_Bottom.Controls.Add(this.btn_Select);
            this.pnl_Bottom.Controls.Add(this.btn_Cancel);
            this.pnl_Bottom.Controls.Add(this.btn_OK);
            this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_Bottom.Location = new System.Drawing.Point(0, 302);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Size = new System.Drawing.Size(905, 45);
            this.pnl_Bottom.TabIndex = 0;
            // 
            // btn_Deselect
            // 
            this.btn_Deselect.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Deselect.Location = new System.Drawing.Point(93, 6);
            this.btn_Deselect.Name = "btn_Deselect";
            this.btn_Deselect.Size = new System.Drawing.Size(75, 23);
            this.btn_Deselect.TabIndex = 3;
            this.btn_Deselect.Text = "Deselect All";
            this.btn_Deselect.TextID = 0;
            this.btn_Deselect.TooltipText = "";
            this.btn_Deselect.UseVisualStyleBackColor = true;
            this.btn_Deselect.Click += new System.EventHandler(this.btn_Deselect_Click);
            // 
            // btn_Select
            // 
            this.btn_Select.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Select.Location = new System.Drawing.Point(12, 6);
            this.btn_Select.Name = "btn_Select";
            this.btn_Select.Size = new System.Drawing.Size(75, 23);
            this.btn_Select.TabIndex = 2;
            this.btn_Select.Text = "Select All";
            this.btn_Select.TextID = 0;
            this.btn_Select.TooltipText = "";
            this.btn_Select.UseVisualStyleBackColor = true;
            this.btn_Select.Click += new System.EventHandler(this.btn_Select_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(818, 10);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.Location = new System.Drawing.Point(736, 10);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 0;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // grid
            // 
            this.grid.ActivateFirstCellOnEnter = true;
            this.grid.AllowDelete = false;
            this.grid.AllowDrop = true;
            this.grid.AllowFiltering = false;
            this.grid.AllowMultiSelect = true;
            this.grid.BackColor = System.Drawing.Color.White;
            this.grid.CanAddNewRow = false;
            this.grid.CanSearch = false;
            this.grid.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid.ConfigActive = true;
            this.grid.ConfirmDelete = true;
            this.grid.CopyCellVisibleWhenCreateNewRow = false;
            this.grid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.DoNotShowCaptionCreateNewRow = false;
            this.grid.FirstVisibleRowNumber = 0;
            this.grid.LineColor = System.Drawing.Color.LightGray;
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.RowsCount = 0;
            this.grid.RowsCountToSendRequest = 5;
            this.grid.ShowExportExcel = true;
            this.grid.Size = new System.Drawing.Size(905, 302);
            this.grid.Sortable = true;
            this.grid.TabIndex = 2;
            this.grid.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid.VirtualSorting = false;
            // 
            // TzFormVATWrongPostings
            // 
            this.ClientSize = new System.Drawing.Size(905, 347);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.pnl_Bottom);
            this.MinimumSize = new System.Drawing.Size(558, 240);
            this.Name = "TzFormVATWrongPostings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Recalculate VAT postings";
            this.pnl_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
