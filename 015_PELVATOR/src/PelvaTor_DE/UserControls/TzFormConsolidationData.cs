/*
 * Collects the settings for generating consolidation transactions and sends them to the server as
 * a one-row table in a CMD_CONSOLIDATION_GENERATE query. Fill loads number ranges and accounts
 * from a DataSet, preselects the default number range, limits the date to the current fiscal year
 * and then restores the stored settings. Save checks that a number range and a document number are
 * present, builds and sends the request, and on success stores the settings and offers to switch
 * the editor mode. The chosen number-range ID lives in numRangeFID, which only the number-range
 * selection handler sets to a real ID. OK stays disabled until an account is selected, and it
 * closes the dialog only when Save returns true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using PelvaTor.Properties;

using PelriDor;


using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// Formular für Konsolidierung
    /// </summary>
    public class TzFormConsolidationData : TzForm
    {
        private Line line1;
        private TzButton btn_OK;
        private TzButton btn_Cancel;
        protected TzLabel lbl_DocType;
        public TzTextBox tb_DocType;
        public TzNumRangeButtonEdit be_NumberRange;
        /// <summary>
        /// A value of -1 means no number range is chosen, and Save refuses to run while it holds
        /// that value.
        /// </summary>
        int numRangeFID = -1;
        protected TzLabel lbl_DocNumber;
        public TzDateTimeJoker dtp_DocumentDate;
        protected TzLabel lbl_Date;
        protected TzLabel lbl_Text;
        public AutoExpandTextBox tb_Text;
        public TzCheckBox chb_CreateSeparate;
        public TzCheckBox chb_CreateTransactionsForEachMonth;
        public TzCheckBox chb_RemovePreviousTransactions;
        public TzAccountButtonEdit be_Account;
        protected TzLabel lbl_ContraAccount;
        private TzButton btn_textJokers;
        private Line line2;

        public TzFormConsolidationData() : base()
        {
        }

        protected override void InitForm()
        {
            base.InitForm();

            InitializeComponent();
        }

        /// <summary>
        /// Focus is set after base.OnShown, once the form is visible, so the date field gets the
        /// caret when the dialog opens.
        /// </summary>
        protected override void  OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.dtp_DocumentDate.Focus();
        }
        protected override void Localization()
        {
            base.Localization();

            lbl_DocType.TextID = 101000; // Doc. type
            lbl_DocNumber.TextID = 101001; // No.
            lbl_Date.TextID = 70303; // Date:
            lbl_Text.TextID = 70302; // Posting text
            lbl_ContraAccount.TextID = 70301; // Contra account
            chb_CreateTransactionsForEachMonth.TextID = 70304; // Create transactions for each month
            chb_CreateSeparate.TextID = 70305; // Create separate Debit and Credit postings
            chb_RemovePreviousTransactions.TextID = 70306; // Remove previous transactions
            be_Account.CaptionID = 103001; // Accounts
            btn_OK.TextID = 520000; // OK
            btn_Cancel.TextID = 520001; // 'Cancel'
            this.TextID = 70307; // Consolidation set properties
        }

        public void Fill(DataSet ds)
        {
            // Resets the ID before reloading so that a range picked during an earlier Fill is not
            // carried over; it must be selected again below or by the user.
            numRangeFID = -1;
            #region Numrange
            DataTable dtNumRange = ds.Tables["NumRange"];
            this.be_NumberRange.ImportFromTable(dtNumRange);
            // Picks the first row whose IsDefault flag is true and stops there; if no row is
            // flagged, nothing is selected here.
            foreach (TzRow row in this.be_NumberRange.Items)
            {
                if ((row.Tag as TzDataRow)[TzNumRangeFrnFilter.IsDefault].BooleanValue)
                {
                    this.be_NumberRange.SelectedItem = row;
                    break;
                }
            }
            #endregion
            #region Accounts
            DataTable dtAccount = ds.Tables["Account"];
            // Clearing and the single bulk AddRange sit between BeginUpdate and EndUpdate; the
            // rows are gathered in a list first so they are added in one call.
            this.be_Account.BeginUpdate();
            this.be_Account.Clear();
            List<TzRow> rows = new List<TzRow>();
            foreach (DataRow dr in dtAccount.Rows)
            {
                TzAccountDataRow accountRow = new TzAccountDataRow();
                accountRow.Import(dr, false);
                TzRow row = this.be_Account.NewItem(accountRow);
                rows.Add(row);
            }
            this.be_Account.Items.AddRange(rows);
            this.be_Account.EndUpdate();
            #endregion
            // The date is set before its bounds are narrowed to the fiscal year's
            // DateFrom..DateUntil.
            this.dtp_DocumentDate.Value = DateTime.MaxValue;
            this.dtp_DocumentDate.MinValue = TzClient.Instance.FiscalYear.DateFrom;
            this.dtp_DocumentDate.MaxValue = TzClient.Instance.FiscalYear.DateUntil;

            // Runs last so that the stored settings override the defaults set above.
            TzClient.ClientConfig.ConsolidationSettings.Load(this);
        }

        public bool Save()
        {
            bool ret = false;
            int numberRrgNum = -1;
            // The edit text is taken as the document number: " 42 " trims to 42, while empty or
            // non-numeric text becomes -1 and fails the check below.
            if (!Int32.TryParse(be_NumberRange.EditText.Trim(), out numberRrgNum))
            {
                numberRrgNum = -1;
            }
            // Both a selected range and a parsed number are needed; if either is missing, the user
            // gets a warning, focus moves to the range field and the method returns false.
            if (numRangeFID == -1 || numberRrgNum == -1)
            {
                MessageBox.Show(TzLocalization.CreateText(70311, "Please select No. first!"), TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.be_NumberRange.Focus();
                return ret;
            }
            // Daten speichern
            using (TzQuery q = new TzQuery(this, TzCommand.CMD_CONSOLIDATION_GENERATE))
            {
                // Without an account the method returns false with no message, and the using block
                // disposes the query.
                if (this.be_Account.SelectedItem == null)
                {
                    return ret;
                }
                // The request carries exactly one row. docType is limited to 2 characters, the
                // same as tb_DocType.MaxLength, so the trimmed text fits the column.
                DataTable dtConsolidationSettings = q.DS.Tables.Add("ConsolidationSettings");
                dtConsolidationSettings.Columns.Add("perDate", typeof(DateTime));
                dtConsolidationSettings.Columns.Add("docNum", typeof(Int32));
                dtConsolidationSettings.Columns.Add("numrangeFID", typeof(Int32));
                dtConsolidationSettings.Columns.Add("contraAccountFID", typeof(Int32));
                dtConsolidationSettings.Columns.Add("docType", typeof(String));
                dtConsolidationSettings.Columns["docType"].MaxLength = 2;
                dtConsolidationSettings.Columns.Add("postingText", typeof(String));
                dtConsolidationSettings.Columns.Add("separateMonth", typeof(Boolean));
                dtConsolidationSettings.Columns.Add("separateDebitCredit", typeof(Boolean));
                dtConsolidationSettings.Columns.Add("removePrevious", typeof(Boolean));

                // Auswahl
                int accountFID = (this.be_Account.SelectedItem.Tag as TzDataRow).ID;

                DataRow drConsolidationSettings = dtConsolidationSettings.NewRow();
                drConsolidationSettings["perDate"] = this.dtp_DocumentDate.Value;
                drConsolidationSettings["docNum"] = numberRrgNum;
                drConsolidationSettings["numrangeFID"] = numRangeFID;
                drConsolidationSettings["contraAccountFID"] = accountFID;
                drConsolidationSettings["docType"] = this.tb_DocType.Text.Trim();
                drConsolidationSettings["postingText"] = this.tb_Text.Text.Trim();
                drConsolidationSettings["separateMonth"] = this.chb_CreateTransactionsForEachMonth.Checked;
                drConsolidationSettings["separateDebitCredit"] = this.chb_CreateSeparate.Checked;
                drConsolidationSettings["removePrevious"] = this.chb_RemovePreviousTransactions.Checked;

                dtConsolidationSettings.Rows.Add(drConsolidationSettings);

                // TzCommandError.Undefined is treated as success. The settings are saved only in
                // that case, so a failed run leaves the previously stored settings in place.
                using (TzQuery newQ = TzClient.Manager.ProcessQuery(q))
                {
                    if (newQ.Result == TzCommandError.Undefined)
                    {
                        TzClient.ClientConfig.ConsolidationSettings.Save(this);
                        ret = true;
                        if (MessageBox.Show(TzLocalization.CreateText(70310, "Do you want to switch to General Ledger mode?"), TzLocalization.CreateText(70309, "Consolidation Transactions created"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Runs only when the user answers Yes; the result is already true
                            // either way.
                            TzClient.Instance.UI.InitModeByEditorType(TzTransactionEditorType.HaveDebitCredit);
                        }
                    }
                }
            }
            return ret;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.line1 = new PelriDor.Line();
            this.btn_OK = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.lbl_DocType = new PelriDor.TzLabel();
            this.tb_DocType = new PelriDor.TzTextBox();
            this.be_NumberRange = new PelvaTor.TzNumRangeButtonEdit();
            this.lbl_DocNumber = new PelriDor.TzLabel();
            this.dtp_DocumentDate = new PelriDor.TzDateTimeJoker();
            this.lbl_Date = new PelriDor.TzLabel();
            this.lbl_Text = new PelriDor.TzLabel();
            this.tb_Text = new PelriDor.AutoExpandTextBox();
            this.chb_CreateSeparate = new PelriDor.TzCheckBox();
            this.chb_CreateTransactionsForEachMonth = new PelriDor.TzCheckBox();
            this.chb_RemovePreviousTransactions = new PelriDor.TzCheckBox();
            this.be_Account = new PelvaTor.TzAccountButtonEdit();
            this.lbl_ContraAccount = new PelriDor.TzLabel();
            this.btn_textJokers = new PelriDor.TzButton();
            this.line2 = new PelriDor.Line();
            this.SuspendLayout();
            // 
            // line1
            // 
            this.line1.Caption = "";
            this.line1.LineColor = System.Drawing.Color.DimGray;
            this.line1.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line1.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line1.LineWidth = 1;
            this.line1.Location = new System.Drawing.Point(12, 176);
            this.line1.Name = "line1";
            this.line1.Size = new System.Drawing.Size(480, 10);
            this.line1.TabIndex = 15;
            this.line1.TextID = 0;
            // 
            // btn_OK
            // 
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.Enabled = false;
            this.btn_OK.Location = new System.Drawing.Point(294, 192);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(96, 23);
            this.btn_OK.TabIndex = 16;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(396, 192);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(96, 23);
            this.btn_Cancel.TabIndex = 17;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // lbl_DocType
            // 
            this.lbl_DocType.AutoEllipsis = false;
            this.lbl_DocType.Location = new System.Drawing.Point(12, 9);
            this.lbl_DocType.Name = "lbl_DocType";
            this.lbl_DocType.Size = new System.Drawing.Size(69, 20);
            this.lbl_DocType.TabIndex = 0;
            this.lbl_DocType.Text = "Doc.-Grp";
            this.lbl_DocType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_DocType.TextID = 0;
            this.lbl_DocType.TooltipText = "";
            // 
            // tb_DocType
            // 
            this.tb_DocType.AllowPaste = true;
            this.tb_DocType.Location = new System.Drawing.Point(87, 9);
            this.tb_DocType.MaxLength = 2;
            this.tb_DocType.Name = "tb_DocType";
            this.tb_DocType.Size = new System.Drawing.Size(40, 20);
            this.tb_DocType.TabIndex = 1;
            // 
            // be_NumberRange
            // 
            this.be_NumberRange.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.be_NumberRange.ButtonText = "...";
            this.be_NumberRange.ButtonTextID = 101002;
            this.be_NumberRange.ButtonWidth = 23;
            this.be_NumberRange.ButtonWidthPercent = 23;
            this.be_NumberRange.Caption = "Number Ranges";
            this.be_NumberRange.CaptionID = 101003;
            this.be_NumberRange.DefaultColumnIndex = 0;
            this.be_NumberRange.DefaultValue = null;
            this.be_NumberRange.EditStyle = PelriDor.TzButtonEditStyle.Chooser;
            this.be_NumberRange.EditText = "";
            this.be_NumberRange.FixedButton = false;
            this.be_NumberRange.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_NumberRange.IsBindingGrid = false;
            this.be_NumberRange.Location = new System.Drawing.Point(187, 7);
            this.be_NumberRange.Name = "be_NumberRange";
            this.be_NumberRange.ReadOnly = false;
            this.be_NumberRange.Selectable = true;
            this.be_NumberRange.SelectedItem = null;
            this.be_NumberRange.Size = new System.Drawing.Size(104, 22);
            this.be_NumberRange.TabIndex = 3;
            this.be_NumberRange.TabStop = false;
            this.be_NumberRange.UpdateDataHandler = null;
            this.be_NumberRange.Value = null;
            this.be_NumberRange.SelectedItemChanged += new System.EventHandler(this.be_NumberRange_SelectedItemChanged);
            // 
            // lbl_DocNumber
            // 
            this.lbl_DocNumber.AutoEllipsis = false;
            this.lbl_DocNumber.Location = new System.Drawing.Point(137, 7);
            this.lbl_DocNumber.Name = "lbl_DocNumber";
            this.lbl_DocNumber.Size = new System.Drawing.Size(47, 20);
            this.lbl_DocNumber.TabIndex = 2;
            this.lbl_DocNumber.Text = "No.";
            this.lbl_DocNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_DocNumber.TextID = 0;
            this.lbl_DocNumber.TooltipText = "";
            // 
            // dtp_DocumentDate
            // 
            this.dtp_DocumentDate.ButtonVisible = false;
            this.dtp_DocumentDate.Location = new System.Drawing.Point(396, 9);
            this.dtp_DocumentDate.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_DocumentDate.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_DocumentDate.Name = "dtp_DocumentDate";
            this.dtp_DocumentDate.ReadOnly = false;
            this.dtp_DocumentDate.Size = new System.Drawing.Size(96, 20);
            this.dtp_DocumentDate.TabIndex = 5;
            this.dtp_DocumentDate.Value = new System.DateTime(2008, 11, 17, 0, 0, 0, 0);
            // 
            // lbl_Date
            // 
            this.lbl_Date.AutoEllipsis = false;
            this.lbl_Date.Location = new System.Drawing.Point(297, 9);
            this.lbl_Date.Name = "lbl_Date";
            this.lbl_Date.Size = new System.Drawing.Size(93, 20);
            this.lbl_Date.TabIndex = 4;
            this.lbl_Date.Text = "Per Date";
            this.lbl_Date.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Date.TextID = 0;
            this.lbl_Date.TooltipText = "";
            // 
            // lbl_Text
            // 
            this.lbl_Text.AutoEllipsis = false;
            this.lbl_Text.Location = new System.Drawing.Point(12, 63);
            this.lbl_Text.Name = "lbl_Text";
            this.lbl_Text.Size = new System.Drawing.Size(115, 20);
            this.lbl_Text.TabIndex = 8;
            this.lbl_Text.Text = "Posting Text";
            this.lbl_Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Text.TextID = 0;
            this.lbl_Text.TooltipText = "";
            // 
            // tb_Text
            // 
            this.tb_Text.HideSelection = false;
            this.tb_Text.Location = new System.Drawing.Point(187, 63);
            this.tb_Text.MaxExpandHeight = 20;
            this.tb_Text.MaxLength = 64;
            this.tb_Text.Multiline = true;
            this.tb_Text.Name = "tb_Text";
            this.tb_Text.Size = new System.Drawing.Size(276, 20);
            this.tb_Text.TabIndex = 9;
            // 
            // chb_CreateSeparate
            // 
            this.chb_CreateSeparate.AutoSize = true;
            this.chb_CreateSeparate.Location = new System.Drawing.Point(15, 107);
            this.chb_CreateSeparate.Name = "chb_CreateSeparate";
            this.chb_CreateSeparate.Size = new System.Drawing.Size(222, 17);
            this.chb_CreateSeparate.TabIndex = 12;
            this.chb_CreateSeparate.TabStop = false;
            this.chb_CreateSeparate.Text = "Create separate Debit and Credit postings";
            this.chb_CreateSeparate.TextID = 0;
            this.chb_CreateSeparate.UseVisualStyleBackColor = true;
            // 
            // chb_CreateTransactionsForEachMonth
            // 
            this.chb_CreateTransactionsForEachMonth.AutoSize = true;
            this.chb_CreateTransactionsForEachMonth.Location = new System.Drawing.Point(15, 130);
            this.chb_CreateTransactionsForEachMonth.Name = "chb_CreateTransactionsForEachMonth";
            this.chb_CreateTransactionsForEachMonth.Size = new System.Drawing.Size(191, 17);
            this.chb_CreateTransactionsForEachMonth.TabIndex = 13;
            this.chb_CreateTransactionsForEachMonth.TabStop = false;
            this.chb_CreateTransactionsForEachMonth.Text = "Create transactions for each month";
            this.chb_CreateTransactionsForEachMonth.TextID = 0;
            this.chb_CreateTransactionsForEachMonth.UseVisualStyleBackColor = true;
            // 
            // chb_RemovePreviousTransactions
            // 
            this.chb_RemovePreviousTransactions.AutoSize = true;
            this.chb_RemovePreviousTransactions.Location = new System.Drawing.Point(15, 153);
            this.chb_RemovePreviousTransactions.Name = "chb_RemovePreviousTransactions";
            this.chb_RemovePreviousTransactions.Size = new System.Drawing.Size(169, 17);
            this.chb_RemovePreviousTransactions.TabIndex = 14;
            this.chb_RemovePreviousTransactions.TabStop = false;
            this.chb_RemovePreviousTransactions.Text = "Remove previous transactions";
            this.chb_RemovePreviousTransactions.TextID = 0;
            this.chb_RemovePreviousTransactions.UseVisualStyleBackColor = true;
            // 
            // be_Account
            // 
            this.be_Account.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.be_Account.ButtonText = "...";
            this.be_Account.ButtonTextID = 0;
            this.be_Account.ButtonWidth = 23;
            this.be_Account.ButtonWidthPercent = 23;
            this.be_Account.Caption = "Accounts";
            this.be_Account.CaptionID = 520073;
            this.be_Account.DefaultColumnIndex = 0;
            this.be_Account.DefaultValue = null;
            this.be_Account.EditStyle = PelriDor.TzButtonEditStyle.Chooser;
            this.be_Account.EditText = "";
            this.be_Account.FixedButton = false;
            this.be_Account.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_Account.IsBindingGrid = false;
            this.be_Account.Location = new System.Drawing.Point(187, 35);
            this.be_Account.Name = "be_Account";
            this.be_Account.ReadOnly = false;
            this.be_Account.Selectable = true;
            this.be_Account.SelectedItem = null;
            this.be_Account.Size = new System.Drawing.Size(104, 22);
            this.be_Account.TabIndex = 7;
            this.be_Account.UpdateDataHandler = null;
            this.be_Account.Value = null;
            this.be_Account.SelectedItemChanged += new System.EventHandler(this.be_Account_SelectedItemChanged);
            // 
            // lbl_ContraAccount
            // 
            this.lbl_ContraAccount.AutoEllipsis = false;
            this.lbl_ContraAccount.Location = new System.Drawing.Point(12, 37);
            this.lbl_ContraAccount.Name = "lbl_ContraAccount";
            this.lbl_ContraAccount.Size = new System.Drawing.Size(169, 20);
            this.lbl_ContraAccount.TabIndex = 6;
            this.lbl_ContraAccount.Text = "Contra Account";
            this.lbl_ContraAccount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ContraAccount.TextID = 0;
            this.lbl_ContraAccount.TooltipText = "";
            // 
            // btn_textJokers
            // 
            this.btn_textJokers.BackColor = System.Drawing.SystemColors.Control;
            this.btn_textJokers.Location = new System.Drawing.Point(465, 62);
            this.btn_textJokers.Name = "btn_textJokers";
            this.btn_textJokers.Size = new System.Drawing.Size(27, 23);
            this.btn_textJokers.TabIndex = 10;
            this.btn_textJokers.Text = "...";
            this.btn_textJokers.TextID = 0;
            this.btn_textJokers.TooltipText = "";
            this.btn_textJokers.UseVisualStyleBackColor = true;
            this.btn_textJokers.Click += new System.EventHandler(this.btn_textJokers_Click);
            // 
            // line2
            // 
            this.line2.Caption = "";
            this.line2.LineColor = System.Drawing.Color.DimGray;
            this.line2.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line2.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line2.LineWidth = 1;
            this.line2.Location = new System.Drawing.Point(12, 91);
            this.line2.Name = "line2";
            this.line2.Size = new System.Drawing.Size(480, 10);
            this.line2.TabIndex = 11;
            this.line2.TextID = 0;
            // 
            // TzFormConsolidationData
            // 
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(504, 229);
            this.Controls.Add(this.line2);
            this.Controls.Add(this.line1);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.lbl_DocType);
            this.Controls.Add(this.btn_textJokers);
            this.Controls.Add(this.tb_DocType);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.be_NumberRange);
            this.Controls.Add(this.lbl_ContraAccount);
            this.Controls.Add(this.lbl_DocNumber);
            this.Controls.Add(this.be_Account);
            this.Controls.Add(this.dtp_DocumentDate);
            this.Controls.Add(this.chb_RemovePreviousTransactions);
            this.Controls.Add(this.lbl_Date);
            this.Controls.Add(this.chb_CreateTransactionsForEachMonth);
            this.Controls.Add(this.lbl_Text);
            this.Controls.Add(this.chb_CreateSeparate);
            this.Controls.Add(this.tb_Text);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(510, 257);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(510, 257);
            this.Name = "TzFormConsolidationData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Consolidation set properties";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Hilfe
        public override TzHelpTopic HelpTopic
        {
            get
            {
                return TzHelpTopic.ObbenixOf_FormConsolidationData;
            }
        }
        #endregion

        /// <summary>
        /// DialogResult is set only when Save succeeds, so the dialog stays open after a validation
        /// warning or a failed request.
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            if (Save())
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void be_Account_SelectedItemChanged(object sender, EventArgs e)
        {
            // This handler alone enables OK, so OK can be used only while an account is selected.
            this.btn_OK.Enabled = this.be_Account.SelectedItem != null;
        }

        private void btn_textJokers_Click(object sender, EventArgs e)
        {
            using (TzFormConsolidationJokers frmConsolidationJokers = new TzFormConsolidationJokers())
            {
                if (frmConsolidationJokers.ShowDialog(this) == DialogResult.OK)
                {
                    // Inserts the chosen joker, wrapped in brackets, at the caret and then moves
                    // the caret past it. With text "Rent " and caret 5, joker "M" gives "Rent [M]"
                    // and a caret of 5 + 1 + 2 = 8.
                    int cursorPostion = this.tb_Text.SelectionStart;
                    this.tb_Text.Text = this.tb_Text.Text.Insert(cursorPostion, "[" + frmConsolidationJokers.Joker + "]");
                    this.tb_Text.Focus();
                    this.tb_Text.SelectionStart = cursorPostion + (frmConsolidationJokers.Joker.Length + 2);
                }
            }
        }
        private void be_NumberRange_SelectedItemChanged(object sender, EventArgs e)
        {
            // A null selection leaves numRangeFID at its previous value rather than resetting it
            // to -1.
            if (this.be_NumberRange.SelectedItem != null)
            {
                TzDataRow row = this.be_NumberRange.SelectedItem.Tag as TzDataRow;
                numRangeFID = row.ID;
            }
        }
    }
}
