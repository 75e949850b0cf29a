/*
 * Edits the filter settings of a party statement report: a date range within the fiscal year,
 * three include or page-break options, an optional not-authorized-invoices option, and an optional
 * range of parties chosen in two pickers. Fill copies the first row of dtFilter and the dataset's
 * "Party" table into the controls. Save adds matching columns to the "ReportFilter" table from
 * base.Save and writes the control values into row. The column names in Fill and Save match, so a
 * saved filter loads back through Fill. The "all parties" box is kept in step with whether either
 * picker has a selection.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public class TzReportPartyStatementPropertiesControl : TzBaseReportPropertiesControl
    {
        private PelriDor.TzCheckBox chb_PartyStatementInclInactive;
        private PelriDor.TzCheckBox chb_PartyStatementInclEmptyParty;
        private PelriDor.TzCheckBox chb_PartyStatementNewPagePerParty;
        private PelriDor.TzEnumGroupBox gb_PartyNum;
        private PelriDor.TzEnumGroupBox gb_PartyFreeNum;
        private PelriDor.TzCheckBox chb_IncludeNotAuthorizedInvoices;
        private PelvaTor.PartyButtonEdit be_PartyTo;
        private PelvaTor.PartyButtonEdit be_PartyFrom;
        private PelriDor.TzCheckBox chb_AllParties;
        private PelriDor.TzDatesFromTo dates_PartyStatement;

        public TzReportPartyStatementPropertiesControl(TzReportSettingsType reportSettings)
            : base(reportSettings)
        {
            InitializeComponent();

            Localization();

            dates_PartyStatement.DateFYFrom = dtFYFrom;
            dates_PartyStatement.DateFYTo = dtFYTo;
            dates_PartyStatement.IsFiscalYear = true;

            gb_PartyNum.Enum = TzPartyDataView.Name;
            gb_PartyFreeNum.Enum = TzPartyDataView.FreeNum;
            // PartyStatement is 25 pixels taller to make room for the not-authorized check box,
            // which Fill shows only for that type.
            Size = (ReportSettings == TzReportSettingsType.PartyStatement) ? new System.Drawing.Size(475, 364) : new System.Drawing.Size(475, 339);

            // For other types, the party controls move up 20 pixels to close the gap left by the
            // hidden check box.
            if (ReportSettings != TzReportSettingsType.PartyStatement)
            {
                chb_AllParties.Top -= 20;
                be_PartyFrom.Top   -= 20;
                be_PartyTo.Top     -= 20;
            }

            // Only PartyStatement_2_1 picks from customers. Every other type, PartyStatement
            // included, picks from suppliers.
            TzPersonRole personRole = ReportSettings == TzReportSettingsType.PartyStatement_2_1 ? TzPersonRole.Customer : TzPersonRole.Supplier; 
            this.be_PartyFrom.PersonRole = personRole;
            this.be_PartyTo.PersonRole = personRole;
        }

        public override void Fill(DataSet ds)
        {
            base.Fill(ds);

            // Fill needs dtFilter to hold a first row with every one of these columns. A DBNull or
            // missing column makes Convert or the indexer throw.
            dates_PartyStatement.DateTo = Convert.ToDateTime(dtFilter.Rows[0]["dateUntil"]);
            dates_PartyStatement.DateFrom = Convert.ToDateTime(dtFilter.Rows[0]["dateFrom"]);
            chb_PartyStatementInclInactive.Checked = Convert.ToBoolean(dtFilter.Rows[0]["includeInactive"]);
            chb_PartyStatementInclEmptyParty.Checked = Convert.ToBoolean(dtFilter.Rows[0]["includeEmpty"]);
            chb_PartyStatementNewPagePerParty.Checked = Convert.ToBoolean(dtFilter.Rows[0]["newPagePerParty"]);

            int partyNumFrom = Convert.ToInt32(dtFilter.Rows[0]["partyNumFrom"]);
            int partyNumTo = Convert.ToInt32(dtFilter.Rows[0]["partyNumTo"]);

            // The "Party" table is taken out of ds and shared by both pickers, so they choose from
            // the same rows. If the table is missing, Remove throws on the null.
            DataTable partyTable = ds.Tables["Party"];
            ds.Tables.Remove(partyTable);
            be_PartyFrom.DataTable = partyTable;
            be_PartyTo.DataTable = partyTable;
            // A number of zero or less means no bound, and that picker is left as it is. Save
            // writes -1 for this case.
            if (partyNumFrom > 0)
            {
                be_PartyFrom.SetValue(partyNumFrom);
            }

            if (partyNumTo > 0)
            {
                be_PartyTo.SetValue(partyNumTo);
            }

            // For example, from 5 and to -1 leave the box unchecked. Only when both bounds are
            // absent is it checked, which also clears both pickers.
            chb_AllParties.Checked = partyNumFrom <= 0 && partyNumTo <= 0;

            chb_IncludeNotAuthorizedInvoices.Visible = ReportSettings == TzReportSettingsType.PartyStatement;
            if (ReportSettings == TzReportSettingsType.PartyStatement)
            {
                chb_IncludeNotAuthorizedInvoices.Checked = Convert.ToBoolean(dtFilter.Rows[0]["inclNotAuthorized"]);
            }

            changed = true;
        }

        public override DataSet Save()
        {
            DataSet res = base.Save();
            DataTable filterTable = res.Tables["ReportFilter"];

            filterTable.Columns.Add("dateFrom", typeof (System.DateTime));
            filterTable.Columns.Add("dateUntil", typeof (System.DateTime));
            filterTable.Columns.Add("newPagePerParty", typeof (System.Boolean));
            filterTable.Columns.Add("includeEmpty", typeof(System.Boolean));
            filterTable.Columns.Add("includeInactive", typeof(System.Boolean));
            filterTable.Columns.Add("inclNotAuthorized", typeof(System.Boolean));
            filterTable.Columns.Add("partyNumFrom", typeof(System.Int32));
            filterTable.Columns.Add("partyNumTo", typeof(System.Int32));

            // -1 is kept when a picker has no selection, and Fill reads it back as "no bound".
            int numFrom = -1;
            int numTo = -1;

            if (be_PartyFrom.SelectedIndex != -1)
            {
                TzDataRow selectedRow = new TzDataRow(be_PartyFrom.SelectedRow);
                numFrom = selectedRow[TzPartyFilter.PartyNum].IntValue;
            }

            if (be_PartyTo.SelectedIndex != -1)
            {
                TzDataRow selectedRow = new TzDataRow(be_PartyTo.SelectedRow);
                numTo = selectedRow[TzPartyFilter.PartyNum].IntValue; 
            }

            row["dateFrom"] = dates_PartyStatement.DateFrom;
            row["dateUntil"] = dates_PartyStatement.DateTo;
            row["includeEmpty"] = chb_PartyStatementInclEmptyParty.Checked;
            row["newPagePerParty"] = chb_PartyStatementNewPagePerParty.Checked;
            row["includeInactive"] = chb_PartyStatementInclInactive.Checked;
            // This value is saved even for report types where Fill hides the check box.
            row["inclNotAuthorized"] = chb_IncludeNotAuthorizedInvoices.Checked;
            row["partyNumFrom"] = numFrom;
            row["partyNumTo"] = numTo;
                     
            return res;
        }

        public override void Localization()
        {
            base.Localization();

            // These label IDs replace the design-time texts set in InitializeComponent.
            dates_PartyStatement.DateFromLabelID = 93037;
            dates_PartyStatement.DateToLabelID = 93038;
            dates_PartyStatement.CheckBoxLabelID = 93039;
            chb_PartyStatementInclEmptyParty.TextID = 93108;
            chb_PartyStatementInclInactive.TextID = 93109;
            chb_PartyStatementNewPagePerParty.TextID = 93110;
            chb_AllParties.TextID = 93197;

            be_PartyFrom.ButtonText = "Party From";
            be_PartyTo.ButtonText = "Party To";

            be_PartyFrom.ButtonTextID = 93198;
            be_PartyTo.ButtonTextID = 93199;
            this.chb_IncludeNotAuthorizedInvoices.TextID = 93179;
        }

        #region event_handling

        /// <summary>
        /// Only checking the box clears the pickers. Unchecking it leaves both empty until a party
        /// is chosen.
        /// </summary>
        private void chb_AllParties_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chb_AllParties.Checked)
            {
                be_PartyFrom.SelectedIndex = -1;
                be_PartyTo.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Both pickers are wired to this handler. The all-parties box is recomputed after any
        /// change. A new From choice is then copied to To, so picking index 3 in From also sets To
        /// to 3 and gives a one-party range. If setting To raises the event again, the sender is
        /// be_PartyTo and the handler stops after the check box.
        /// </summary>
        private void be_PartyFrom_SelectedItemChanged(object sender, System.EventArgs e)
        {
            PartyButtonEdit evtPartyButtonEdit = sender as PartyButtonEdit;
            if (evtPartyButtonEdit == null)
            {
                return;
            }

            chb_AllParties.Checked = (be_PartyFrom.SelectedIndex == -1) && (be_PartyTo.SelectedIndex == -1);

            if (evtPartyButtonEdit != be_PartyFrom)
            {
                return;
            }

            be_PartyTo.DataTable = be_PartyFrom.DataTable;
            be_PartyTo.SelectedIndex = be_PartyFrom.SelectedIndex;
        }
        #endregion


        #region Designer
        /// <summary>
        /// Both enum group boxes start hidden, and the all-parties box starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.chb_PartyStatementInclInactive = new PelriDor.TzCheckBox();
            this.chb_PartyStatementInclEmptyParty = new PelriDor.TzCheckBox();
            this.chb_PartyStatementNewPagePerParty = new PelriDor.TzCheckBox();
            this.dates_PartyStatement = new PelriDor.TzDatesFromTo();
            this.gb_PartyNum = new PelriDor.TzEnumGroupBox();
            this.gb_PartyFreeNum = new PelriDor.TzEnumGroupBox();
            this.chb_IncludeNotAuthorizedInvoices = new PelriDor.TzCheckBox();
            this.be_PartyFrom = new PelvaTor.PartyButtonEdit();
            this.be_PartyTo = new PelvaTor.PartyButtonEdit();
            this.chb_AllParties = new PelriDor.TzCheckBox();
            this.pnl_Fill.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Fill
            // 
            this.pnl_Fill.Controls.Add(this.chb_AllParties);
            this.pnl_Fill.Controls.Add(this.be_PartyTo);
            this.pnl_Fill.Controls.Add(this.be_PartyFrom);
            this.pnl_Fill.Controls.Add(this.chb_IncludeNotAuthorizedInvoices);
            this.pnl_Fill.Controls.Add(this.gb_PartyFreeNum);
            this.pnl_Fill.Controls.Add(this.gb_PartyNum);
            this.pnl_Fill.Controls.Add(this.chb_PartyStatementInclInactive);
            this.pnl_Fill.Controls.Add(this.chb_PartyStatementInclEmptyParty);
            this.pnl_Fill.Controls.Add(this.chb_PartyStatementNewPagePerParty);
            this.pnl_Fill.Controls.Add(this.dates_PartyStatement);
            this.pnl_Fill.Location = new System.Drawing.Point(0, 29);
            this.pnl_Fill.Size = new System.Drawing.Size(641, 314);
            // 
            // de_StartPageNumber
            // 
            this.de_StartPageNumber.Location = new System.Drawing.Point(580, 8);
            // 
            // lbl_StartPageNumber
            // 
            this.lbl_StartPageNumber.Location = new System.Drawing.Point(463, 10);
            // 
            // chb_PartyStatementInclInactive
            // 
            this.chb_PartyStatementInclInactive.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_PartyStatementInclInactive.Location = new System.Drawing.Point(15, 133);
            this.chb_PartyStatementInclInactive.Name = "chb_PartyStatementInclInactive";
            this.chb_PartyStatementInclInactive.Size = new System.Drawing.Size(491, 24);
            this.chb_PartyStatementInclInactive.TabIndex = 45;
            this.chb_PartyStatementInclInactive.TabStop = false;
            this.chb_PartyStatementInclInactive.Text = "Include Inactiv";
            this.chb_PartyStatementInclInactive.TextID = 0;
            // 
            // chb_PartyStatementInclEmptyParty
            // 
            this.chb_PartyStatementInclEmptyParty.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_PartyStatementInclEmptyParty.Location = new System.Drawing.Point(15, 109);
            this.chb_PartyStatementInclEmptyParty.Name = "chb_PartyStatementInclEmptyParty";
            this.chb_PartyStatementInclEmptyParty.Size = new System.Drawing.Size(491, 24);
            this.chb_PartyStatementInclEmptyParty.TabIndex = 44;
            this.chb_PartyStatementInclEmptyParty.TabStop = false;
            this.chb_PartyStatementInclEmptyParty.Text = "Include Empty Party";
            this.chb_PartyStatementInclEmptyParty.TextID = 0;
            // 
            // chb_PartyStatementNewPagePerParty
            // 
            this.chb_PartyStatementNewPagePerParty.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_PartyStatementNewPagePerParty.Location = new System.Drawing.Point(15, 85);
            this.chb_PartyStatementNewPagePerParty.Name = "chb_PartyStatementNewPagePerParty";
            this.chb_PartyStatementNewPagePerParty.Size = new System.Drawing.Size(489, 24);
            this.chb_PartyStatementNewPagePerParty.TabIndex = 43;
            this.chb_PartyStatementNewPagePerParty.TabStop = false;
            this.chb_PartyStatementNewPagePerParty.Text = "New Page per Party";
            this.chb_PartyStatementNewPagePerParty.TextID = 0;
            // 
            // dates_PartyStatement
            // 
            this.dates_PartyStatement.BackColor = System.Drawing.SystemColors.Control;
            this.dates_PartyStatement.DateFrom = new System.DateTime(2005, 3, 2, 11, 25, 47, 125);
            this.dates_PartyStatement.DateTo = new System.DateTime(2005, 3, 2, 11, 26, 9, 437);
            this.dates_PartyStatement.Label = "Whole Fiscal Year";
            this.dates_PartyStatement.Location = new System.Drawing.Point(3, 13);
            this.dates_PartyStatement.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dates_PartyStatement.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dates_PartyStatement.Name = "dates_PartyStatement";
            this.dates_PartyStatement.Size = new System.Drawing.Size(514, 64);
            this.dates_PartyStatement.TabIndex = 42;
            // 
            // gb_PartyNum
            // 
            this.gb_PartyNum.FilterControl = null;
            this.gb_PartyNum.Location = new System.Drawing.Point(15, 231);
            this.gb_PartyNum.Name = "gb_PartyNum";
            this.gb_PartyNum.Size = new System.Drawing.Size(300, 70);
            this.gb_PartyNum.TabIndex = 46;
            this.gb_PartyNum.TabStop = false;
            this.gb_PartyNum.Text = "Party#";
            this.gb_PartyNum.Visible = false;
            // 
            // gb_PartyFreeNum
            // 
            this.gb_PartyFreeNum.FilterControl = null;
            this.gb_PartyFreeNum.Location = new System.Drawing.Point(338, 231);
            this.gb_PartyFreeNum.Name = "gb_PartyFreeNum";
            this.gb_PartyFreeNum.Size = new System.Drawing.Size(300, 70);
            this.gb_PartyFreeNum.TabIndex = 47;
            this.gb_PartyFreeNum.TabStop = false;
            this.gb_PartyFreeNum.Text = "Party FreeNum";
            this.gb_PartyFreeNum.Visible = false;
            // 
            // chb_IncludeNotAuthorizedInvoices
            // 
            this.chb_IncludeNotAuthorizedInvoices.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeNotAuthorizedInvoices.Location = new System.Drawing.Point(15, 158);
            this.chb_IncludeNotAuthorizedInvoices.Name = "chb_IncludeNotAuthorizedInvoices";
            this.chb_IncludeNotAuthorizedInvoices.Size = new System.Drawing.Size(491, 24);
            this.chb_IncludeNotAuthorizedInvoices.TabIndex = 48;
            this.chb_IncludeNotAuthorizedInvoices.TabStop = false;
            this.chb_IncludeNotAuthorizedInvoices.Text = "Include not authorized for payment invoices";
            this.chb_IncludeNotAuthorizedInvoices.TextID = 0;
            // 
            // be_PartyFrom
            // 
            this.be_PartyFrom.ButtonText = "Parties";
            this.be_PartyFrom.ButtonTextID = 107200;
            this.be_PartyFrom.ButtonWidth = 105;
            this.be_PartyFrom.ButtonWidthPercent = 60;
            this.be_PartyFrom.Caption = "";
            this.be_PartyFrom.CaptionID = 107201;
            this.be_PartyFrom.EditStyle = PelriDor.TableButtonEditStyle.Normal;
            this.be_PartyFrom.EditText = "";
            this.be_PartyFrom.FixedButton = false;
            this.be_PartyFrom.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_PartyFrom.Location = new System.Drawing.Point(35, 205);
            this.be_PartyFrom.Name = "be_PartyFrom";
            this.be_PartyFrom.PersonRole = IxtaVik.TzPersonRole.PersonRole;
            this.be_PartyFrom.ReadOnly = false;
            this.be_PartyFrom.Size = new System.Drawing.Size(176, 22);
            this.be_PartyFrom.TabIndex = 49;
            this.be_PartyFrom.SelectedItemChanged += new System.EventHandler(this.be_PartyFrom_SelectedItemChanged);
            // 
            // be_PartyTo
            // 
            this.be_PartyTo.ButtonText = "Parties";
            this.be_PartyTo.ButtonTextID = 107200;
            this.be_PartyTo.ButtonWidth = 105;
            this.be_PartyTo.ButtonWidthPercent = 60;
            this.be_PartyTo.Caption = "";
            this.be_PartyTo.CaptionID = 107201;
            this.be_PartyTo.EditStyle = PelriDor.TableButtonEditStyle.Normal;
            this.be_PartyTo.EditText = "";
            this.be_PartyTo.FixedButton = false;
            this.be_PartyTo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_PartyTo.Location = new System.Drawing.Point(278, 205);
            this.be_PartyTo.Name = "be_PartyTo";
            this.be_PartyTo.PersonRole = IxtaVik.TzPersonRole.PersonRole;
            this.be_PartyTo.ReadOnly = false;
            this.be_PartyTo.Size = new System.Drawing.Size(176, 22);
            this.be_PartyTo.TabIndex = 50;
            this.be_PartyTo.SelectedItemChanged += new System.EventHandler(this.be_PartyFrom_SelectedItemChanged);
            // 
            // chb_AllParties
            // 
            this.chb_AllParties.Checked = true;
            this.chb_AllParties.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_AllParties.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_AllParties.Location = new System.Drawing.Point(15, 181);
            this.chb_AllParties.Name = "chb_AllParties";
            this.chb_AllParties.Size = new System.Drawing.Size(491, 24);
            this.chb_AllParties.TabIndex = 51;
            this.chb_AllParties.TabStop = false;
            this.chb_AllParties.Text = "All parties";
            this.chb_AllParties.TextID = 0;
            this.chb_AllParties.CheckedChanged += new System.EventHandler(this.chb_AllParties_CheckedChanged);
            // 
            // TzReportPartyStatementPropertiesControl
            // 
            this.Name = "TzReportPartyStatementPropertiesControl";
            this.Size = new System.Drawing.Size(644, 364);
            this.pnl_Fill.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion



    }
}
