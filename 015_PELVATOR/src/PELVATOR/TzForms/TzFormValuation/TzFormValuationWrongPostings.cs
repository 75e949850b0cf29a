/*
 * Shows the rows of a dataset's "Posting" table in a grid, lets the user tick rows, and on OK
 * sends the transaction IDs of the ticked rows as a recalculation query. The constructor builds
 * the controls and then the grid columns, and Fill must be called afterwards to load the postings.
 * Each grid row keeps its source TzPostingDataRow in Tag, and RecalculatePostings reads it back
 * from there. Only rows whose checkbox cell is visible can be sent, and Fill makes that cell
 * visible only for postings whose IsClosed value is 1. The dialog result becomes OK only when the
 * server answers OK; otherwise the form stays open.
 */
#region Using directives

using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using PelriDor;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Summary description for TzFormValuationWrongPostings.
	/// </summary>
	public class TzFormValuationWrongPostings : TzForm
	{
		#region Controls define

		/// <summary>
		/// OK runs the recalculation in code. Cancel closes the form through the
		/// DialogResult.Cancel set in the designer and has no click handler.
		/// </summary>
		private TzButton btn_OK;
		private TzButton btn_Cancel;
        /// <summary>
        /// Holds one row per imported posting. Each row's Tag carries that posting, and the per-row
        /// cell visibility set in CreateNewGridRow decides which rows can be selected.
        /// </summary>
        private TzGrid grid;
        private TzButton btn_Deselect;
        private TzButton btn_Select;
        private System.Windows.Forms.Panel pnl_Bottom;

		#endregion


		/// <summary>
		/// Constructor
		/// </summary>
		public TzFormValuationWrongPostings()
		{
			// Must run before Init, because Init adds its columns to the grid this call creates.
			InitializeComponent();

			Init();
        }


        /// <summary>
        /// Returns without doing anything if the dataset has no "Posting" table. It never clears
        /// the grid, so each call adds its rows after any rows already shown.
        /// </summary>
        public void Fill(DataSet ds)
        {
            // Get posting table
            DataTable tbl = ds.Tables["Posting"];

            if (tbl != null)
            {
                var gridRows = new List<TzRow>();

                grid.BeginUpdate();

                foreach (DataRow row in tbl.Rows)
                {
                    // Create new row
                    TzPostingDataRow rowPosting = new TzPostingDataRow();
                    // Each source DataRow is copied into a typed posting row, so later code reads
                    // its fields through the posting filters.
                    rowPosting.Import(row, false);

                    // Set to true only for closed postings. CreateNewGridRow uses it to show the
                    // checkbox and document cells, which makes only these rows selectable.
                    bool isVisibleCells = false;
                    Color colorBackColor;

                    // Check IsClosed Posting
                    if (Convert.ToInt32(rowPosting[TzPostingFilter.IsClosed].Value) != 1)
                    {
                        // Any IsClosed value other than 1, such as 0, gives a white row with the
                        // checkbox and document cells hidden.
                        colorBackColor = Color.FromArgb(255, 255, 255);
                    }
                    else
                    {
                        // A closed posting gets a light grey background (235,235,235) and a
                        // visible, editable checkbox.
                        colorBackColor = Color.FromArgb(235, 235, 235);
                        isVisibleCells = true;
                    }

                    // Create New row on the grid
                    TzRow addRow = this.CreateNewGridRow(rowPosting, colorBackColor, isVisibleCells);

                    gridRows.Add(addRow);
                }


                // All rows are added in one batch inside BeginUpdate/EndUpdate rather than one at
                // a time in the loop.
                this.grid.Rows.AddRange(gridRows);

                grid.EndUpdate();
            }
        }

		/// <summary>
		/// Grid initialization
		/// </summary>
		private void Init()
		{
			// Init grid
			grid.BeginUpdate();

            // The column keys set here ("checked", "docNum", "vatAmount", ...) are the same
            // strings CreateNewGridRow, SelectAll and RecalculatePostings use to index cells.
            // Renaming a key here means changing it in all of them.
            TzColumn column;

			// Add Columns 

			// Checked
			TzGridCheckBox cbChecked = new TzGridCheckBox();
			// The only column that allows editing. Edits work only because Init later sets
			// grid.ReadOnly to false, which overrides the true set in InitializeComponent.
			column = new TzColumn("checked", "");
			column.Width = 30;
			column.AllowEdit = true;
			column.EditControl = cbChecked;
			grid.Columns.Add(column);

			// Doc No.
			TzGridNumberEdit ne = new TzGridNumberEdit();
			ne.InputType = TzInputType.Int;
			column = new TzColumn("docNum", "Doc.#");
			column.EditControl = ne;
			column.Width = 50;
			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Right;
			column.AllowSort = true;
            column.CaptionID = 34601;
			grid.Columns.Add(column);

			// Doc. Date
			column = new TzColumn("docDate", "D.-Date");
			column.Width = 70;
			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Center;
			column.EditControl = new TzGridDatePicker();
            column.CaptionID = 34602;
			grid.Columns.Add(column);

            // Doc. Type/ group
			column = new TzColumn("docType", "Doc.-Grp");
			column.Width = 20;
			column.AllowEdit = false;
			column.AllowEdit = false;
            column.CaptionID = 34600;
			grid.Columns.Add(column);

            // Account
			column = new TzColumn("accountCode", "Acc");
			column.Width = 50;
			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Center;
            column.CaptionID = 34603;
			grid.Columns.Add(column);

            // Contra account
			column = new TzColumn("contraAccount", "C/Acc");
			column.Width = 50;
			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Center;
            column.CaptionID = 34604;
			grid.Columns.Add(column);

            // Party No
			column = new TzColumn("partyNum", "Party");
			column.Width = 40;
			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34614;
			grid.Columns.Add(column);

            // Party Name
			column = new TzColumn("partyName", "P.-Name");
			column.Width = 110;
			column.AllowEdit = false;
            column.CaptionID = 34615;
            // Hiding a column here is separate from the per-cell visibility that CreateNewGridRow
            // sets on each row.
            column.Visible = false;
			grid.Columns.Add(column);

			// Invoice No.
			column = new TzColumn("invoiceNum", "Inv.#");
			column.Width = 40;
			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34616;
			grid.Columns.Add(column);

			// Invoice Date
			column = new TzColumn("invoiceDate", "Inv.-Date");
			column.Width = 70;
			column.AllowEdit = false;
            column.Visible = false;
            column.TextAlign = HorizontalAlignment.Center;
            column.CaptionID = 34617;
			column.EditControl = new TzGridDatePicker();
			grid.Columns.Add(column);

			// CC code
			column = new TzColumn("costCenterCode", "CC#");
			column.Width = 40;
			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Right;
            column.Visible = false;
            column.CaptionID = 34618;
			grid.Columns.Add(column);

            // Text
			column = new TzColumn("text", "Text");
			column.Width = 140;
			column.AllowEdit = false;
            column.CaptionID = 34605;
			grid.Columns.Add(column);

			// Debit Amount
			TzGridNumberEdit neDebitAmount = new TzGridNumberEdit();
			// IsShowZero is true so that a zero in the debit, credit or VAT amount is still shown.
			// The foreign-currency amount below sets it to false.
			neDebitAmount.IsShowZero = true;
			neDebitAmount.InputType = TzInputType.DecimalRounded;
			column = new TzColumn("debitGrossAmount", "Debit");
			column.Width = 60;
			column.AllowEdit = false;
			column.EditControl = neDebitAmount;
			column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34606;
			grid.Columns.Add(column);

			// Credit Amount
			TzGridNumberEdit neCreditAmount = new TzGridNumberEdit();
			neCreditAmount.IsShowZero = true;
			neCreditAmount.InputType = TzInputType.DecimalRounded;
			column = new TzColumn("creditGrossAmount", "Credit");
			column.Width = 60;
			column.AllowEdit = false;
			column.EditControl = neCreditAmount;
			column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34607;
			grid.Columns.Add(column);

			// VAT Amount
			TzGridNumberEdit neVATAmount = new TzGridNumberEdit();
			neVATAmount.IsShowZero = true;
			neVATAmount.InputType = TzInputType.DecimalRounded;
			column = new TzColumn("vatAmount", "VAT Amount");
			column.Width = 60;
			column.AllowEdit = false;
			column.EditControl = neVATAmount;
			column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34608;
			grid.Columns.Add(column);

			// VAT code
			column = new TzColumn("vatCode", "VAT Code");
			column.Width = 60;
			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Left;
            column.CaptionID = 34609;
			grid.Columns.Add(column);

			// VAT Percent
			TzGridNumberEdit nevatPercent = new TzGridNumberEdit();
			nevatPercent.IsShowZero = true;
			nevatPercent.InputType = TzInputType.Percent;
			column = new TzColumn("vatPercent", "VAT%");
			column.Width = 50;
			column.AllowEdit = false;
            column.Visible = false;
			column.EditControl = nevatPercent;
            column.CaptionID = 34610;
			grid.Columns.Add(column);

			// Currency code
			column = new TzColumn("currencyCode", "Curr.");
			column.Width = 50;
			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Center;
            column.CaptionID = 34611;
			grid.Columns.Add(column);

			// FC Amount
			TzGridNumberEdit neFCAmount = new TzGridNumberEdit();
			neFCAmount.IsShowZero = false;
			neFCAmount.InputType = TzInputType.DecimalRounded;
			column = new TzColumn("grossFcAmount", "F.-Amount");
			column.Width = 60;
			column.AllowEdit = false;
			column.EditControl = neFCAmount;
			column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34612;
			grid.Columns.Add(column);

			// Exchange rate
			TzGridNumberEdit neExchangeRate = new TzGridNumberEdit();
			neExchangeRate.IsShowZero = true;
			neExchangeRate.InputType = TzInputType.Rate;
			column = new TzColumn("exchangeRate", "Ex.-Rate");
			column.Width = 40;
			column.AllowEdit = false;
			column.EditControl = neExchangeRate;
			column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34613;
			grid.Columns.Add(column);

            // Free code
            column = new TzColumn("freeCode", "Free");
            column.Width = 60;
            column.AllowEdit = false;
            column.CaptionID = 34619;
            column.Visible = false;
            grid.Columns.Add(column);

			// UserName
			column = new TzColumn("userName", "User");
			column.Width = 60;
			column.AllowEdit = false;
            column.Visible = false;
            column.CaptionID = 34620;
			grid.Columns.Add(column);

			//Time stamp
			column = new TzColumn("modifyDate", "Timestamp");
			column.Width = 70;
			column.AllowEdit = false;
            column.Visible = false;
			column.EditControl = new TzGridDatePicker();
            column.CaptionID = 34621;
			grid.Columns.Add(column);

			// IsConfirmed
			column = new TzColumn("isConfirmed", "Is Confirmed");
			column.Width = 70;
			column.AllowEdit = false;
			column.EditControl = new TzGridCheckBox();
            column.CaptionID = 34622;
			grid.Columns.Add(column);

			// Parameters
			grid.ReadOnly = false; // !!!

			grid.EndUpdate();
		}

        /// <summary>
        /// Create new grid row
        /// </summary>
        /// <returns></returns>
        private TzRow CreateNewGridRow(TzPostingDataRow posting, System.Drawing.Color backColor, bool visibleCells)
        {
            // Creatge new row
            TzRow gridRow = grid.NewRow();
            // RecalculatePostings casts Tag straight back to TzPostingDataRow, so Tag must always
            // hold the posting.
            gridRow.Tag = posting;

            // Fill row with data
            gridRow["checked"].Value = true;

            // VAT mode
            if (posting[TzPostingFilter.VAT_Mode].IntValue != -1)
            {
                // The VAT amount, code and percent cells are shown for any VAT_Mode other than -1
                // and hidden when it is -1.
                gridRow["vatAmount"].Visible = true;
                gridRow["vatCode"].Visible = true;
                gridRow["vatPercent"].Visible = true;
            }
            else
            {
                gridRow["vatAmount"].Visible = false;
                gridRow["vatCode"].Visible = false;
                gridRow["vatPercent"].Visible = false;
            }

            // FC Mode
            if (posting[TzPostingFrnFilter.CompanyCurrencyID].IntValue != TzClient.Instance.Client[TzClientFrnFilter.INVAL_CurrencyID].IntValue)
            {
                // The foreign amount and exchange-rate cells are shown only when the posting's
                // company currency ID differs from the client's INVAL_CurrencyID.
                gridRow["grossFcAmount"].Visible = true;
                gridRow["exchangeRate"].Visible = true;
            }
            else
            {
                gridRow["grossFcAmount"].Visible = false;
                gridRow["exchangeRate"].Visible = false;
            }

            // Party ID
            if (posting[TzPostingFilter.PartyID].GuidValue != Guid.Empty)
            {
                // The party and invoice cells are shown only when the posting has a non-empty
                // PartyID GUID.
                gridRow["partyNum"].Visible = true;
                gridRow["partyName"].Visible = true;
                gridRow["invoiceNum"].Visible = true;
                gridRow["invoiceDate"].Visible = true;
            }
            else
            {
                gridRow["partyNum"].Visible = false;
                gridRow["partyName"].Visible = false;
                gridRow["invoiceNum"].Visible = false;
                gridRow["invoiceDate"].Visible = false;
            }

            // Debit
            decimal grossAmount = posting[TzPostingFilter.GrossAmount].DecimalValue;
            bool isDebit = posting[TzPostingFilter.IsDebit].BooleanValue;

            // The gross amount goes into one side only. For example, gross 100 with IsDebit true
            // gives debit 100 and credit 0. With IsDebit false it gives debit 0 and credit 100.
            decimal debitAmount = isDebit == true ? grossAmount : (decimal)0;
            decimal creditAmount = isDebit == false ? grossAmount : (decimal)0;

            // Debit Credit
            if (isDebit == true)
            {
                // Only the side that holds the amount is made visible. The other side still gets a
                // value of 0.
                gridRow["debitGrossAmount"].Visible = true;
                gridRow["creditGrossAmount"].Visible = false;
            }
            else
            {
                gridRow["debitGrossAmount"].Visible = false;
                gridRow["creditGrossAmount"].Visible = true;
            }

            // Debit Credit
            gridRow["debitGrossAmount"].Value = debitAmount;
            gridRow["creditGrossAmount"].Value = creditAmount;

            // Negative amounts are shown in red. Zero and positive amounts are shown in blue, so
            // the hidden zero side is always blue.
            gridRow["debitGrossAmount"].ForeColor = Convert.ToDecimal(gridRow["debitGrossAmount"].Value) >= 0 ? Color.Blue : Color.Red;
            gridRow["creditGrossAmount"].ForeColor = Convert.ToDecimal(gridRow["creditGrossAmount"].Value) >= 0 ? Color.Blue : Color.Red;

            // fill the rest of cells
            gridRow["docNum"].Value = posting[TzPostingFrnFilter.DocumentNo].IntValue;
            gridRow["docDate"].Value = posting[TzPostingFrnFilter.DocumentDate].DateTimeValue;
            gridRow["accountCode"].Value = posting[TzPostingFrnFilter.AccountCode].StringTrimValue;
            gridRow["contraAccount"].Value = posting[TzPostingFrnFilter.ContraAccountCode].StringTrimValue;
            gridRow["text"].Value = posting[TzPostingFilter.Text].StringTrimValue;

            gridRow["vatAmount"].Value = posting[TzPostingFilter.VATAmount].DecimalValue;
            gridRow["vatCode"].Value = posting[TzPostingFrnFilter.VAT_Code].StringTrimValue;
            gridRow["vatPercent"].Value = posting[TzPostingFilter.VATPercent].DecimalValue;

            gridRow["currencyCode"].Value = posting[TzPostingFrnFilter.CurrencyCode].StringTrimValue;
            gridRow["exchangeRate"].Value = posting[TzPostingFilter.ExchangeRate].DecimalValue;

            gridRow["partyNum"].Value = posting[TzPostingFrnFilter.PartyNumber].StringTrimValue;
            gridRow["partyName"].Value = posting[TzPostingFrnFilter.PartyName].StringTrimValue;

            gridRow["invoiceNum"].Value = posting[TzPostingFrnFilter.InvoiceNumber].StringTrimValue;
            gridRow["invoiceDate"].Value = posting[TzPostingFrnFilter.InvoiceDate].DateTimeValue;
            gridRow["freeCode"].Value = posting[TzPostingFilter.FreeCode].StringTrimValue;

            gridRow["costCenterCode"].Value = posting[TzPostingFrnFilter.CostCenterCode].StringTrimValue;
            gridRow["userName"].Value = posting[TzPostingFrnFilter.UserName].StringTrimValue;
            gridRow["modifyDate"].Value = posting[TzPostingFrnFilter.ModifyDate].DateTimeValue;
            gridRow["isConfirmed"].Value = posting[TzPostingFrnFilter.IsConfirmed].BooleanValue;

            // Color
            gridRow["vatAmount"].ForeColor = Convert.ToDecimal(gridRow["vatAmount"].Value) >= 0 ? Color.Blue : Color.Red;

            // Correct custom Mode
            gridRow.BackColor = backColor;
            // For open postings (visibleCells false), the document type, number and date cells and
            // the checkbox are hidden. The checkbox is also made read-only, although its value
            // stays true.
            gridRow["docType"].Visible = visibleCells;
            gridRow["docNum"].Visible = visibleCells;
            gridRow["docDate"].Visible = visibleCells;
            gridRow["checked"].Visible = visibleCells;
            gridRow["checked"].Editable = visibleCells;

            return gridRow;
        }

		#region Localization
		/// <summary>
		/// Replaces the designer's fixed texts for the form and its four buttons with text IDs,
		/// after the base class's own localization has run.
		/// </summary>
		protected override void Localization()
		{
			base.Localization();

            TextID = 118408;

            this.btn_Select.TextID = 117209;
            this.btn_Deselect.TextID = 117210;
            this.btn_OK.TextID = 51530;
            this.btn_Cancel.TextID = 51529;
        }
		#endregion

		#region Button and other events


        /// <summary>
        /// Sets the value on every row, including rows whose checkbox is hidden. This does not
        /// change which postings are sent, because RecalculatePostings skips hidden checkboxes.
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
        /// Builds a query with a "Transaction" table of one Guid column, adding one row per
        /// selected posting. It returns true only if at least one row was added and the server
        /// returned TzCommandError.OK. With nothing selected, no query is sent and the result is
        /// false.
        /// </summary>
        private bool RecalculatePostings()
        {
            TzQuery command = new TzQuery(this, TzCommand.REVVALU_RecalculatePostings);

            // Set number table 
            DataTable Transactions = command.DS.Tables.Add("Transaction");

            // Columns declaration
            Transactions.Columns.Add("transactionID", typeof(Guid));

            foreach (TzRow row in grid.Rows)
            {
                // Both tests are needed. Open postings start with their value set to true in
                // CreateNewGridRow, so only the hidden checkbox keeps them out of the query.
                if (row["checked"].Visible == true && Convert.ToBoolean(row["checked"].Value) == true)
                {
                    TzPostingDataRow posting = (TzPostingDataRow)row.Tag;

                    // Only the posting's TransactionID is sent, read from the posting kept in the
                    // row's Tag.
                    Transactions.Rows.Add(new object[] { posting[TzPostingFilter.TransactionID].GuidValue });
                }
            }

            bool result = false;

            if (Transactions.Rows.Count > 0)
            {
                // The server's answer comes back as a separate query object, which is disposed
                // here. The outgoing command is disposed after this block in both cases.
                TzQuery qr = ((TzBaseClientManager)TzClient.Manager).ProcessQuery(command);

                if (qr.Result == TzCommandError.OK)
                {
                    result = true;
                }

                qr.Dispose();
            }

            command.Dispose();

            return result;
        }

        private void btn_OK_Click(object sender, EventArgs e)
		{
            // On a false result, DialogResult stays unchanged, so the form stays open without
            // showing any message.
            if (this.RecalculatePostings())
            {
                this.DialogResult = DialogResult.OK;
            }
        }
		#endregion

        /// <summary>
        /// Ticks every row, hidden checkboxes included. Only visible ones affect the recalculation.
        /// </summary>
        private void btn_Select_Click(object sender, EventArgs e)
        {
            this.SelectAll(true);
        }

        /// <summary>
        /// Unticks every row. If OK is pressed afterwards, RecalculatePostings finds no rows and
        /// returns false.
        /// </summary>
        private void btn_Deselect_Click(object sender, EventArgs e)
        {
            this.SelectAll(false);
        }

		#region Windows Form Designer generated code

		/// <summary>
		/// The grid fills the space above a bottom panel that holds Select All and Deselect All on
		/// the left, and OK and Cancel anchored to the bottom right. The grid is read-only here,
		/// but Init turns that off later.
		/// </summary>
		private void InitializeComponent()
		{
            this.pnl_Bottom = new System.Windows.Forms.Panel();
            this.btn_Deselect = new TzButton();
            this.btn_Select = new TzButton();
            this.btn_Cancel = new TzButton();
            this.btn_OK = new TzButton();
            this.grid = new TzGrid();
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
            // TzFormValuationWrongPostings
            // 
            this.ClientSize = new System.Drawing.Size(905, 347);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.pnl_Bottom);
            this.MinimumSize = new System.Drawing.Size(558, 240);
            this.Name = "TzFormValuationWrongPostings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Recalculate valuation postings";
            this.pnl_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);
		}

		#endregion
    }
}
