/*
 * Dialog that proposes the fiscal year following an existing one and submits it, with wizard
 * options, as a NewFiscalYear query. FillData relies on the controls that InitForm builds through
 * InitializeComponent: it fixes the start date to the day after the first row's end date, proposes
 * an end date one year later and preselects the active year's result account. Changing the end
 * date resets both document-date pickers to the fiscal range, with lockDates keeping the pickers'
 * own handlers from narrowing each other mid-update. On Create the dates, description, account and
 * options travel in two tables; only a NoError reply closes the dialog with OK.
 */
using TelbeNix;
using PelvaTor.Properties;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public class TzFormFiscalYear : TzForm
    {
        private TzButton btn_Cancel;
        private TzButton btn_Create;
        private TzDateTimePicker dtp_DateUntil;
        private TzLabel lbl_DateFrom;
        private TzLabel lbl_DateUntil;
        private TzDateTimePicker dtp_DateFrom;
        private TzDateTimePicker dtp_PostFrom;
        private TzLabel lbl_PostUntil;
        private TzLabel lbl_PostFrom;
        private TzDateTimePicker dtp_PostUntil;
        private TzTextBox tb_Description;
        private TzLabel lbl_Description;
        private TzCheckBox chb_CopyNumberRanges;
        private TzCheckBox chb_ResetNumberRanges;
        private TzCheckBox chb_CopyBudgets;
        private Line line_NumberRanges;
        private TzRadioButton rb_AmountZero;
        private TzRadioButton rb_AmountBalance;
        private TzRadioButton rb_AmountBudget;
        private Line line_Budgets;
        private Line line_DocDates;
        private Line line_Dates;
        private Line line;
        private Line line_ResultAccount;
        private TzAccountButtonEdit be_Account;
        private TzLabel lbl_FiscalYear;

        public bool IsShow;

        /// <summary>
        /// Suppresses the cross-limiting in the post-date handlers while dtp_DateUntil_ValueChanged
        /// rewrites both post pickers together.
        /// </summary>
        TzEventLocker lockDates = new TzEventLocker(true, null);

        public TzFormFiscalYear()
        {
        }

        /// <summary>
        /// Expects a "FiscalYear" table whose first row is the year to follow; a missing or empty
        /// table returns at once and leaves the designer dates in place.
        /// </summary>
        public void FillData(DataSet ds)
        {
            DataTable fiscalYears = ds.Tables["FiscalYear"];
            if ((fiscalYears == null) || (fiscalYears.Rows.Count == 0)) return;

            // Stays -1 when the active year is not among the rows, and then no account is
            // preselected.
            int fiscalYearIDFAccount = -1;
            int activeFiscalYearID = TzClient.Instance.FiscalYear.ID;
            foreach (DataRow dr in fiscalYears.Rows)
            {
                // Convert.ToInt32 throws if fiscalYearID or resultAccountFID is DBNull.
                if (Convert.ToInt32(dr["fiscalYearID"]) == activeFiscalYearID)
                {
                    fiscalYearIDFAccount = Convert.ToInt32(dr["resultAccountFID"]);
                    break;
                }
            }

            // Row 0 is taken as the latest year. For dateUntil 2023-12-31 the start becomes
            // 2024-01-01, pinned by equal MinValue and MaxValue, and the end becomes 2024-12-31.
            var lastFiscalYear = new TzDataRow(fiscalYears.Rows[0]);
            var reorderDayFrom = lastFiscalYear["dateUntil"].DateValue.AddDays(1);
            dtp_DateFrom.MinValue = reorderDayFrom;
            dtp_DateFrom.MaxValue = reorderDayFrom;
            dtp_DateFrom.Value = reorderDayFrom;

            dtp_DateUntil.MinValue = reorderDayFrom;
            dtp_DateUntil.Value = lastFiscalYear["dateUntil"].DateValue.AddYears(1);

            DataTable accounts = ds.Tables["Account"];
            if (accounts != null)
            {
                be_Account.ImportFromTable(accounts);
            }

            if (fiscalYearIDFAccount != -1)
            {
                foreach (TzRow row in be_Account.Items)
                {
                    TzAccountDataRow account = row.Tag as TzAccountDataRow;
                    // Each item's Tag must hold a TzAccountDataRow; the first item whose ID
                    // matches is selected.
                    if (account[TzAccountFilter.ID].IntValue == fiscalYearIDFAccount)
                    {
                        be_Account.SelectedItem = row;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Controls exist only after InitializeComponent here, so FillData must not be called
        /// earlier.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            this.InitializeComponent();

            // Paired with DeniedHandle in DoneForm; both are skipped when no Manager exists.
            if (TzClient.Manager != null)
                TzClient.Manager.AllowHandle(btn_Cancel);
        }

        protected override void DoneForm()
        {
            if (TzClient.Manager != null)
                TzClient.Manager.DeniedHandle(btn_Cancel);

            base.DoneForm();
        }

        protected override void Localization()
        {
            // Text IDs are assigned before base.Localization runs.
            TextID = 4000;
            lbl_DateFrom.TextID = 4001;
            lbl_DateUntil.TextID = 4002;
            lbl_PostFrom.TextID = 4003;
            lbl_PostUntil.TextID = 4004;
            lbl_Description.TextID = 4005;
            btn_Create.TextID = 4006;
            btn_Cancel.TextID = 520001;
            chb_CopyNumberRanges.TextID = 4008;
            chb_ResetNumberRanges.TextID = 4009;
            chb_CopyBudgets.TextID = 4010;
            rb_AmountBalance.TextID = 4011;
            rb_AmountBudget.TextID = 4012;
            rb_AmountZero.TextID = 4013;
            line_Budgets.TextID = 4014;
            line_Dates.TextID = 4015;
            line_DocDates.TextID = 4016;
            line_NumberRanges.TextID = 4017;
            line_ResultAccount.TextID = 4018;
            be_Account.ButtonTextID = 4019;
            lbl_FiscalYear.TextID = 4023;

            base.Localization();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // The end date gets focus because the start date is read-only.
            dtp_DateUntil.Focus();
        }

        /// <summary>
        /// Return and Escape are handled at form level, so they trigger Create or Cancel whichever
        /// control has focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                btn_Create.Focus();
                btn_Create.PerformClick();
                return true;
            }

            if (keyData == Keys.Escape)
            {
                btn_Cancel.Focus();
                btn_Cancel.PerformClick();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void btn_Create_Click(object sender, EventArgs e)
        {
            TzFiscalYearDataRow fiscalYear = new TzFiscalYearDataRow();
            fiscalYear["name"].Value = tb_Description.Text.Trim();
            fiscalYear["dateFrom"].Value = dtp_DateFrom.Value;
            fiscalYear["dateUntil"].Value = dtp_DateUntil.Value;
            fiscalYear["docdateFrom"].Value = dtp_PostFrom.Value;
            fiscalYear["docdateUntil"].Value = dtp_PostUntil.Value;
            // -1 is sent when no result account is selected.
            fiscalYear["resultAccountFID"].Value = -1;

            if (be_Account.SelectedItem != null)
            {
                TzAccountDataRow account = be_Account.SelectedItem.Tag as TzAccountDataRow;
                fiscalYear["resultAccountFID"].Value = account.ID;
            }

            using (TzQuery query = new TzQuery(this, this, TzCommand.NewFiscalYear))
            {
                query.DS.Tables.Add(fiscalYear.ExportToDataTable(TzFilter.EmptyFilter | TzFiscalYearFilter.IgnoreID | TzFiscalYearFilter.ResultAccount |
                    TzFiscalYearFilter.BudgetDist | TzFiscalYearFilter.JournalAccess | TzFiscalYearFilter.ViewPermission |
                    TzFiscalYearFilter.CostCandDistReceipt | TzFiscalYearFilter.CostCandDistIssue | TzFiscalYearFilter.Status));

                DataTable dtWiz = query.DS.Tables.Add("FiscalYearWizardSettings");
                dtWiz.Columns.Add("copyNumRange", typeof(bool));
                dtWiz.Columns.Add("resetNumRange", typeof(bool));
                dtWiz.Columns.Add("copyBudgetKind", typeof(int));
                dtWiz.Columns.Add("copyBudget", typeof(bool));

                // Stays EquallyToHundretPercent when rb_AmountZero is the checked option; the kind
                // is sent even when budgets are not copied.
                TzCopyBudgetKind copyBudgetKind = TzCopyBudgetKind.EquallyToHundretPercent;

                if (rb_AmountBalance.Checked)
                    copyBudgetKind = TzCopyBudgetKind.FromBalance;
                else if (rb_AmountBudget.Checked)
                    copyBudgetKind = TzCopyBudgetKind.FromAmount;

                var dr = dtWiz.NewRow();
                dr["copyNumRange"] = chb_CopyNumberRanges.Checked;
                dr["resetNumRange"] = chb_ResetNumberRanges.Checked;
                dr["copyBudgetKind"] = (int)copyBudgetKind;
                dr["copyBudget"] = chb_CopyBudgets.Checked;
                dtWiz.Rows.Add(dr);

                // Any result other than NoError sets DialogResult to None, so the form stays open
                // for correction.
                using (TzQuery qry = TzClient.Manager.ProcessQuery(query))
                {
                    if (qry.Result == TzCommandError.NoError)
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                        return;
                    }

                    DialogResult = DialogResult.None;
                }
            }
        }

        /// <summary>
        /// Both post pickers get the fiscal range as bounds, PostFrom gets its start and PostUntil
        /// its end. For 2024-01-01 to 2024-12-31, PostFrom is 2024-01-01 and PostUntil is
        /// 2024-12-31.
        /// </summary>
        private void dtp_DateUntil_ValueChanged(object sender, EventArgs e)
        {
            lockDates.Lock();
            dtp_PostFrom.MinValue = dtp_DateFrom.Value;
            dtp_PostFrom.MaxValue = dtp_DateUntil.Value;
            dtp_PostFrom.Value = dtp_DateFrom.Value;

            dtp_PostUntil.MinValue = dtp_DateFrom.Value;
            dtp_PostUntil.MaxValue = dtp_DateUntil.Value;
            dtp_PostUntil.Value = dtp_DateUntil.Value;
            lockDates.Unlock();

            // Overwrites any typed description with the start year, e.g. "2024".
            tb_Description.Text = dtp_DateFrom.Value.Year.ToString();
        }

        /// <summary>
        /// Raising PostUntil's minimum keeps the posting end from falling before its start; it is
        /// skipped while locked so intermediate values cannot clamp the other picker.
        /// </summary>
        private void dtp_PostFrom_ValueChanged(object sender, EventArgs e)
        {
            if (lockDates.Unlocked)
                dtp_PostUntil.MinValue = dtp_PostFrom.Value;
        }

        /// <summary>
        /// Mirror of the PostFrom rule: lowering PostFrom's maximum keeps its start from passing
        /// the end.
        /// </summary>
        private void dtp_PostUntil_ValueChanged(object sender, EventArgs e)
        {
            if (lockDates.Unlocked)
                dtp_PostFrom.MaxValue = dtp_PostUntil.Value;
        }

        private void chb_CopyNumberRanges_CheckedChanged(object sender, EventArgs e)
        {
            // Reset only applies when copying. Unchecking copy also clears reset, and checking
            // copy re-checks it.
            chb_ResetNumberRanges.Enabled = chb_CopyNumberRanges.Checked;
            chb_ResetNumberRanges.Checked = chb_CopyNumberRanges.Checked;
        }

        private void chb_CopyBudgets_CheckedChanged(object sender, EventArgs e)
        {
            // The budget amount options are enabled only while budgets are copied; their checked
            // state is kept either way.
            rb_AmountZero.Enabled = rb_AmountBalance.Enabled = rb_AmountBudget.Enabled = chb_CopyBudgets.Checked;
        }

        /// <summary>
        /// The fixed picker dates below are placeholders that FillData replaces. dtp_DateFrom is
        /// read-only, and the budget radios start disabled to match the unchecked chb_CopyBudgets.
        /// btn_Cancel carries DialogResult.Cancel, so it closes the form without a handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_Cancel = new TzButton();
            this.btn_Create = new TzButton();
            this.dtp_DateUntil = new TzDateTimePicker();
            this.lbl_DateFrom = new TzLabel();
            this.lbl_DateUntil = new TzLabel();
            this.dtp_DateFrom = new TzDateTimePicker();
            this.dtp_PostFrom = new TzDateTimePicker();
            this.lbl_PostUntil = new TzLabel();
            this.lbl_PostFrom = new TzLabel();
            this.dtp_PostUntil = new TzDateTimePicker();
            this.tb_Description = new TzTextBox();
            this.lbl_Description = new TzLabel();
            this.chb_CopyNumberRanges = new TzCheckBox();
            this.chb_ResetNumberRanges = new TzCheckBox();
            this.chb_CopyBudgets = new TzCheckBox();
            this.line_NumberRanges = new Line();
            this.rb_AmountZero = new TzRadioButton();
            this.rb_AmountBalance = new TzRadioButton();
            this.rb_AmountBudget = new TzRadioButton();
            this.line_Budgets = new Line();
            this.line_DocDates = new Line();
            this.line_Dates = new Line();
            this.line = new Line();
            this.line_ResultAccount = new Line();
            this.be_Account = new TzAccountButtonEdit();
            this.lbl_FiscalYear = new TzLabel();
            this.SuspendLayout();
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackColor = SystemColors.Control;
            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.Location = new Point(390, 9);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(100, 23);
            this.btn_Cancel.TabIndex = 25;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            // 
            // btn_Create
            // 
            this.btn_Create.BackColor = SystemColors.Control;
            this.btn_Create.Location = new Point(284, 9);
            this.btn_Create.Name = "btn_Create";
            this.btn_Create.Size = new Size(100, 23);
            this.btn_Create.TabIndex = 24;
            this.btn_Create.Text = "Create";
            this.btn_Create.TextID = 0;
            this.btn_Create.TooltipText = "";
            this.btn_Create.UseVisualStyleBackColor = false;
            this.btn_Create.Click += new EventHandler(this.btn_Create_Click);
            // 
            // dtp_DateUntil
            // 
            this.dtp_DateUntil.AllowSetValueBeyondMinimumMaximumValues = false;
            this.dtp_DateUntil.Location = new Point(109, 121);
            this.dtp_DateUntil.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_DateUntil.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_DateUntil.Name = "dtp_DateUntil";
            this.dtp_DateUntil.ReadOnly = false;
            this.dtp_DateUntil.Size = new Size(109, 21);
            this.dtp_DateUntil.TabIndex = 7;
            this.dtp_DateUntil.Value = new DateTime(2004, 8, 17, 14, 30, 35, 203);
            this.dtp_DateUntil.ValueChanged += new EventHandler(this.dtp_DateUntil_ValueChanged);
            // 
            // lbl_DateFrom
            // 
            this.lbl_DateFrom.AutoEllipsis = true;
            this.lbl_DateFrom.Location = new Point(12, 100);
            this.lbl_DateFrom.Name = "lbl_DateFrom";
            this.lbl_DateFrom.Size = new Size(88, 18);
            this.lbl_DateFrom.TabIndex = 4;
            this.lbl_DateFrom.Text = "Date From";
            this.lbl_DateFrom.TextID = 0;
            this.lbl_DateFrom.TooltipText = "";
            // 
            // lbl_DateUntil
            // 
            this.lbl_DateUntil.AutoEllipsis = true;
            this.lbl_DateUntil.Location = new Point(12, 126);
            this.lbl_DateUntil.Name = "lbl_DateUntil";
            this.lbl_DateUntil.Size = new Size(88, 18);
            this.lbl_DateUntil.TabIndex = 6;
            this.lbl_DateUntil.Text = "Date Until";
            this.lbl_DateUntil.TextID = 0;
            this.lbl_DateUntil.TooltipText = "";
            // 
            // dtp_DateFrom
            // 
            this.dtp_DateFrom.AllowSetValueBeyondMinimumMaximumValues = false;
            this.dtp_DateFrom.Location = new Point(109, 94);
            this.dtp_DateFrom.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_DateFrom.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_DateFrom.Name = "dtp_DateFrom";
            this.dtp_DateFrom.ReadOnly = true;
            this.dtp_DateFrom.Size = new Size(109, 21);
            this.dtp_DateFrom.TabIndex = 5;
            this.dtp_DateFrom.Value = new DateTime(2004, 8, 17, 14, 30, 35, 203);
            // 
            // dtp_PostFrom
            // 
            this.dtp_PostFrom.AllowSetValueBeyondMinimumMaximumValues = false;
            this.dtp_PostFrom.Location = new Point(367, 95);
            this.dtp_PostFrom.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_PostFrom.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_PostFrom.Name = "dtp_PostFrom";
            this.dtp_PostFrom.ReadOnly = false;
            this.dtp_PostFrom.Size = new Size(109, 21);
            this.dtp_PostFrom.TabIndex = 11;
            this.dtp_PostFrom.Value = new DateTime(2004, 8, 17, 14, 30, 35, 203);
            this.dtp_PostFrom.ValueChanged += new EventHandler(this.dtp_PostFrom_ValueChanged);
            // 
            // lbl_PostUntil
            // 
            this.lbl_PostUntil.AutoEllipsis = true;
            this.lbl_PostUntil.Location = new Point(262, 126);
            this.lbl_PostUntil.Name = "lbl_PostUntil";
            this.lbl_PostUntil.Size = new Size(88, 18);
            this.lbl_PostUntil.TabIndex = 12;
            this.lbl_PostUntil.Text = "Post Until";
            this.lbl_PostUntil.TextID = 0;
            this.lbl_PostUntil.TooltipText = "";
            // 
            // lbl_PostFrom
            // 
            this.lbl_PostFrom.AutoEllipsis = true;
            this.lbl_PostFrom.Location = new Point(262, 100);
            this.lbl_PostFrom.Name = "lbl_PostFrom";
            this.lbl_PostFrom.Size = new Size(88, 18);
            this.lbl_PostFrom.TabIndex = 10;
            this.lbl_PostFrom.Text = "Post From";
            this.lbl_PostFrom.TextID = 0;
            this.lbl_PostFrom.TooltipText = "";
            // 
            // dtp_PostUntil
            // 
            this.dtp_PostUntil.AllowSetValueBeyondMinimumMaximumValues = false;
            this.dtp_PostUntil.Location = new Point(367, 122);
            this.dtp_PostUntil.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_PostUntil.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_PostUntil.Name = "dtp_PostUntil";
            this.dtp_PostUntil.ReadOnly = false;
            this.dtp_PostUntil.Size = new Size(109, 21);
            this.dtp_PostUntil.TabIndex = 13;
            this.dtp_PostUntil.Value = new DateTime(2004, 8, 17, 14, 30, 35, 203);
            this.dtp_PostUntil.ValueChanged += new EventHandler(this.dtp_PostUntil_ValueChanged);
            // 
            // tb_Description
            // 
            this.tb_Description.AllowPaste = true;
            this.tb_Description.Location = new Point(144, 40);
            this.tb_Description.MaxLength = 24;
            this.tb_Description.Name = "tb_Description";
            this.tb_Description.Size = new Size(346, 20);
            this.tb_Description.TabIndex = 2;
            // 
            // lbl_Description
            // 
            this.lbl_Description.AutoEllipsis = true;
            this.lbl_Description.Location = new Point(15, 43);
            this.lbl_Description.Name = "lbl_Description";
            this.lbl_Description.Size = new Size(123, 18);
            this.lbl_Description.TabIndex = 1;
            this.lbl_Description.Text = "Description";
            this.lbl_Description.TextID = 0;
            this.lbl_Description.TooltipText = "";
            // 
            // chb_CopyNumberRanges
            // 
            this.chb_CopyNumberRanges.Checked = true;
            this.chb_CopyNumberRanges.CheckState = CheckState.Checked;
            this.chb_CopyNumberRanges.FlatStyle = FlatStyle.System;
            this.chb_CopyNumberRanges.Location = new Point(15, 172);
            this.chb_CopyNumberRanges.Name = "chb_CopyNumberRanges";
            this.chb_CopyNumberRanges.Size = new Size(217, 24);
            this.chb_CopyNumberRanges.TabIndex = 15;
            this.chb_CopyNumberRanges.TabStop = false;
            this.chb_CopyNumberRanges.Text = "Copy Number Ranges";
            this.chb_CopyNumberRanges.TextID = 0;
            this.chb_CopyNumberRanges.UseVisualStyleBackColor = true;
            this.chb_CopyNumberRanges.CheckedChanged += new EventHandler(this.chb_CopyNumberRanges_CheckedChanged);
            // 
            // chb_ResetNumberRanges
            // 
            this.chb_ResetNumberRanges.Checked = true;
            this.chb_ResetNumberRanges.CheckState = CheckState.Checked;
            this.chb_ResetNumberRanges.FlatStyle = FlatStyle.System;
            this.chb_ResetNumberRanges.Location = new Point(15, 196);
            this.chb_ResetNumberRanges.Name = "chb_ResetNumberRanges";
            this.chb_ResetNumberRanges.Size = new Size(222, 24);
            this.chb_ResetNumberRanges.TabIndex = 16;
            this.chb_ResetNumberRanges.TabStop = false;
            this.chb_ResetNumberRanges.Text = "Reset Number Ranges";
            this.chb_ResetNumberRanges.TextID = 0;
            this.chb_ResetNumberRanges.UseVisualStyleBackColor = true;
            // 
            // chb_CopyBudgets
            // 
            this.chb_CopyBudgets.FlatStyle = FlatStyle.System;
            this.chb_CopyBudgets.Location = new Point(265, 173);
            this.chb_CopyBudgets.Name = "chb_CopyBudgets";
            this.chb_CopyBudgets.Size = new Size(211, 24);
            this.chb_CopyBudgets.TabIndex = 18;
            this.chb_CopyBudgets.TabStop = false;
            this.chb_CopyBudgets.Text = "Copy Budgets";
            this.chb_CopyBudgets.TextID = 0;
            this.chb_CopyBudgets.UseVisualStyleBackColor = true;
            this.chb_CopyBudgets.CheckedChanged += new EventHandler(this.chb_CopyBudgets_CheckedChanged);
            // 
            // line_NumberRanges
            // 
            this.line_NumberRanges.Caption = "Number Ranges";
            this.line_NumberRanges.ForeColor = Color.Blue;
            this.line_NumberRanges.LineColor = Color.DarkGray;
            this.line_NumberRanges.LineOrientation = LineOrientation.Horizontal;
            this.line_NumberRanges.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_NumberRanges.LineWidth = 1;
            this.line_NumberRanges.Location = new Point(8, 150);
            this.line_NumberRanges.Name = "line_NumberRanges";
            this.line_NumberRanges.Size = new Size(230, 18);
            this.line_NumberRanges.TabIndex = 14;
            this.line_NumberRanges.TabStop = false;
            this.line_NumberRanges.Text = "Number Ranges";
            this.line_NumberRanges.TextID = 0;
            // 
            // rb_AmountZero
            // 
            this.rb_AmountZero.Checked = true;
            this.rb_AmountZero.Enabled = false;
            this.rb_AmountZero.Location = new Point(284, 198);
            this.rb_AmountZero.Name = "rb_AmountZero";
            this.rb_AmountZero.Size = new Size(206, 24);
            this.rb_AmountZero.TabIndex = 19;
            this.rb_AmountZero.Text = "Set Amount Zero";
            this.rb_AmountZero.TextID = 0;
            this.rb_AmountZero.UseVisualStyleBackColor = true;
            // 
            // rb_AmountBalance
            // 
            this.rb_AmountBalance.Enabled = false;
            this.rb_AmountBalance.Location = new Point(284, 242);
            this.rb_AmountBalance.Name = "rb_AmountBalance";
            this.rb_AmountBalance.Size = new Size(206, 18);
            this.rb_AmountBalance.TabIndex = 21;
            this.rb_AmountBalance.Text = "Set Amount from Balance";
            this.rb_AmountBalance.TextID = 0;
            this.rb_AmountBalance.UseVisualStyleBackColor = true;
            // 
            // rb_AmountBudget
            // 
            this.rb_AmountBudget.Enabled = false;
            this.rb_AmountBudget.Location = new Point(284, 221);
            this.rb_AmountBudget.Name = "rb_AmountBudget";
            this.rb_AmountBudget.Size = new Size(206, 18);
            this.rb_AmountBudget.TabIndex = 20;
            this.rb_AmountBudget.Text = "Set Amount from Budget";
            this.rb_AmountBudget.TextID = 0;
            this.rb_AmountBudget.UseVisualStyleBackColor = true;
            // 
            // line_Budgets
            // 
            this.line_Budgets.Caption = "Budgets";
            this.line_Budgets.ForeColor = Color.Blue;
            this.line_Budgets.LineColor = Color.DarkGray;
            this.line_Budgets.LineOrientation = LineOrientation.Horizontal;
            this.line_Budgets.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_Budgets.LineWidth = 1;
            this.line_Budgets.Location = new Point(254, 150);
            this.line_Budgets.Name = "line_Budgets";
            this.line_Budgets.Size = new Size(236, 18);
            this.line_Budgets.TabIndex = 17;
            this.line_Budgets.TabStop = false;
            this.line_Budgets.Text = "Budgets";
            this.line_Budgets.TextID = 0;
            // 
            // line_DocDates
            // 
            this.line_DocDates.Caption = "Document Dates";
            this.line_DocDates.ForeColor = Color.Blue;
            this.line_DocDates.LineColor = Color.DarkGray;
            this.line_DocDates.LineOrientation = LineOrientation.Horizontal;
            this.line_DocDates.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_DocDates.LineWidth = 1;
            this.line_DocDates.Location = new Point(260, 72);
            this.line_DocDates.Name = "line_DocDates";
            this.line_DocDates.Size = new Size(230, 18);
            this.line_DocDates.TabIndex = 9;
            this.line_DocDates.TabStop = false;
            this.line_DocDates.Text = "Document Dates";
            this.line_DocDates.TextID = 0;
            // 
            // line_Dates
            // 
            this.line_Dates.Caption = "Fiscal Year Dates";
            this.line_Dates.ForeColor = Color.Blue;
            this.line_Dates.LineColor = Color.DarkGray;
            this.line_Dates.LineOrientation = LineOrientation.Horizontal;
            this.line_Dates.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_Dates.LineWidth = 1;
            this.line_Dates.Location = new Point(8, 72);
            this.line_Dates.Name = "line_Dates";
            this.line_Dates.Size = new Size(230, 18);
            this.line_Dates.TabIndex = 3;
            this.line_Dates.TabStop = false;
            this.line_Dates.Text = "Fiscal Year Dates";
            this.line_Dates.TextID = 0;
            // 
            // line
            // 
            this.line.Caption = "";
            this.line.LineColor = Color.DarkGray;
            this.line.LineOrientation = LineOrientation.Vertical;
            this.line.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line.LineWidth = 1;
            this.line.Location = new Point(244, 77);
            this.line.Name = "line";
            this.line.Size = new Size(10, 197);
            this.line.TabIndex = 8;
            this.line.TabStop = false;
            this.line.TextID = 0;
            // 
            // line_ResultAccount
            // 
            this.line_ResultAccount.Caption = "Result Account";
            this.line_ResultAccount.ForeColor = Color.Blue;
            this.line_ResultAccount.LineColor = Color.DarkGray;
            this.line_ResultAccount.LineOrientation = LineOrientation.Horizontal;
            this.line_ResultAccount.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_ResultAccount.LineWidth = 1;
            this.line_ResultAccount.Location = new Point(7, 226);
            this.line_ResultAccount.Name = "line_ResultAccount";
            this.line_ResultAccount.Size = new Size(230, 18);
            this.line_ResultAccount.TabIndex = 22;
            this.line_ResultAccount.TabStop = false;
            this.line_ResultAccount.Text = "Result Account";
            this.line_ResultAccount.TextID = 0;
            // 
            // be_Account
            // 
            this.be_Account.ButtonText = "Accounts...";
            this.be_Account.ButtonWidth = 86;
            this.be_Account.ButtonWidthPercent = 40;
            this.be_Account.Caption = "Accounts";
            this.be_Account.DefaultColumnIndex = 0;
            this.be_Account.DefaultValue = null;
            this.be_Account.EditStyle = TzButtonEditStyle.Standard;
            this.be_Account.EditText = "";
            this.be_Account.FixedButton = false;
            this.be_Account.FlatStyle = FlatStyle.System;
            this.be_Account.IsBindingGrid = false;
            this.be_Account.Location = new Point(15, 249);
            this.be_Account.Name = "be_Account";
            this.be_Account.ReadOnly = false;
            this.be_Account.Selectable = true;
            this.be_Account.SelectedItem = null;
            this.be_Account.Size = new Size(217, 20);
            this.be_Account.TabIndex = 23;
            this.be_Account.UpdateDataHandler = null;
            this.be_Account.Value = null;
            // 
            // lbl_FiscalYear
            // 
            this.lbl_FiscalYear.AutoEllipsis = true;
            this.lbl_FiscalYear.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.lbl_FiscalYear.Location = new Point(4, 9);
            this.lbl_FiscalYear.Name = "lbl_FiscalYear";
            this.lbl_FiscalYear.Size = new Size(265, 23);
            this.lbl_FiscalYear.TabIndex = 0;
            this.lbl_FiscalYear.Text = "Fiscal Year";
            this.lbl_FiscalYear.TextAlign = ContentAlignment.MiddleLeft;
            this.lbl_FiscalYear.TextID = 0;
            this.lbl_FiscalYear.TooltipText = "";
            // 
            // TzFormFiscalYear
            // 
            this.AcceptButton = this.btn_Create;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new Size(502, 285);
            this.Controls.Add(this.lbl_FiscalYear);
            this.Controls.Add(this.be_Account);
            this.Controls.Add(this.line_ResultAccount);
            this.Controls.Add(this.line);
            this.Controls.Add(this.line_Dates);
            this.Controls.Add(this.line_DocDates);
            this.Controls.Add(this.line_Budgets);
            this.Controls.Add(this.lbl_PostUntil);
            this.Controls.Add(this.dtp_DateUntil);
            this.Controls.Add(this.rb_AmountBudget);
            this.Controls.Add(this.lbl_DateFrom);
            this.Controls.Add(this.lbl_DateUntil);
            this.Controls.Add(this.rb_AmountBalance);
            this.Controls.Add(this.dtp_DateFrom);
            this.Controls.Add(this.rb_AmountZero);
            this.Controls.Add(this.dtp_PostUntil);
            this.Controls.Add(this.line_NumberRanges);
            this.Controls.Add(this.lbl_PostFrom);
            this.Controls.Add(this.dtp_PostFrom);
            this.Controls.Add(this.chb_CopyNumberRanges);
            this.Controls.Add(this.chb_CopyBudgets);
            this.Controls.Add(this.chb_ResetNumberRanges);
            this.Controls.Add(this.lbl_Description);
            this.Controls.Add(this.tb_Description);
            this.Controls.Add(this.btn_Create);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(518, 324);
            this.Name = "TzFormFiscalYear";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Fiscal Year Wizard";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
