/*
 * Builds the invoice-report filter panel and moves its settings between the form's controls and a
 * report-filter DataSet. The constructor reads the report type once, shows only the controls that
 * apply to it, and shifts or resizes them from the baseline layout that InitializeComponent
 * creates. Fill loads values from the first row of dtFilter and from lookup tables in the given
 * DataSet, then clears the changed flag. Save adds this panel's columns to the ReportFilter table
 * returned by the base class and writes the control values into the filter row. Each column Fill
 * reads for a report type is one that Save writes for that type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using IxtaVik;
using PelriDor;

namespace PelvaTor
{
    /// <summary>
    /// Filter panel for invoice reports; the ReportSettings value passed to the constructor selects
    /// which of three layouts is shown: authorization, since-limit, or the reduced time-span/cash
    /// layout.
    /// </summary>
    public class TzReportInvoicePropertiesControl : TzBaseReportPropertiesControl
    {
        private TzCheckBox chb_withDetails;
        private TzCheckBox chb_IncludeInvoicePaymentRun;
        private Panel pnl_Invoice_Since;
        /// <summary>
        /// The four de_* boxes are numeric inputs for the since/after limit values, shown only
        /// inside pnl_Invoice_Since for the since-limit reports.
        /// </summary>
        private TzTextBox de_SinceLastLimit;
        private TzTextBox de_SinceFirstLimit;
        private TzLabel lbl_1limitSInce;
        private TzLabel lbl_2limitSInce;
        private TzTextBox de_AfterFirstLimit;
        private TzTextBox de_AfterLastLimit;
        private TzLabel lbl_1limitAfter;
        private TzLabel lbl_2limitAfter;
        private TzDateTimePicker dtp_Invoices;
        private TzLabel lbl_InvoicesDate;
        private TzComboBox cmb_Party;
        private TzCheckBox chb_IncludeNotAuthorizedInvoices;
        private TzRadioButton rb_FreeCode;
        private TzRadioButton rb_PartyNum;
        private TzRadioButton rb_PartyShortName;
        private TzGroupBox gb_Ordering;
        private TzComboBox cmb_users;
        private TzLabel lbl_Authorizer;
        private TzCheckBox chb_OnlyNotAuthorizedForPaymentInvoices;
        private TzLabel lbl_Party;
        private TzAccountButtonEdit be_Account;
        private TzLabel lbl_Account;
        private Panel pnl_Party;
        private TzCheckBox chb_AllParties;
        private TzCheckBox chb_PartyStatementNewPagePerParty;
        /// <summary>
        /// The From and To party pickers share one table, handed to both in Fill, and one
        /// SelectedItemChanged handler.
        /// </summary>
        private PartyButtonEdit be_PartyTo;
        private PartyButtonEdit be_PartyFrom;

        /// <summary>
        /// First entry of cmb_users; selecting it (index 0) means no authorizer filter, which Save
        /// stores as -1.
        /// </summary>
        private TzLocalizationString str_AllUsers = new TzLocalizationString(93188, "All users");

		/// <summary>
		/// The control wiring must run after InitializeComponent, because the controls are created
		/// there.
		/// </summary>
		public TzReportInvoicePropertiesControl(TzReportSettingsType reportSettings) : base(reportSettings)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // valueChanged Handlers
            chb_IncludeInvoicePaymentRun.CheckedChanged += new EventHandler(control_ValueChanged);
            chb_withDetails.CheckedChanged += new EventHandler(control_ValueChanged);
            cmb_Party.SelectedIndexChanged += new EventHandler(control_ValueChanged);
            dtp_Invoices.ValueChanged += new EventHandler(control_ValueChanged);
            de_AfterFirstLimit.TextChanged += new EventHandler(control_ValueChanged);
            de_AfterLastLimit.TextChanged += new EventHandler(control_ValueChanged);
            de_SinceFirstLimit.TextChanged += new EventHandler(control_ValueChanged);
            de_SinceLastLimit.TextChanged += new EventHandler(control_ValueChanged);

            // apply localization
            this.Localization();

            // The not-authorized option applies only to the two customer report types, so it is
            // hidden for every supplier, time-span and cash report.
            chb_IncludeNotAuthorizedInvoices.Visible = 
                this.ReportSettings == TzReportSettingsType.rsCustomerInvoicesForAuthorization
                || this.ReportSettings == TzReportSettingsType.rsCustomerInvoicesSinceLimit;

            TzCheckBox cb_ = this.chb_OnlyNotAuthorizedForPaymentInvoices;
            // The authorizer label, the user list and the only-not-authorized option are visible
            // only for the customer authorization report; the checkbox copies the label's
            // visibility.
            lbl_Authorizer.Visible = cmb_users.Visible = this.ReportSettings == TzReportSettingsType.rsCustomerInvoicesForAuthorization;
            cb_.Visible = lbl_Authorizer.Visible;

            int incHeight = 0;
            // Layout offsets are applied to the designer positions exactly once. Running this
            // block again would shift the controls a second time.
            switch (ReportSettings)
            {
                case TzReportSettingsType.rsCustomerInvoicesForAuthorization:
                case TzReportSettingsType.rsSupplierInvoicesForAuthorization:
                    TzPersonRole role = (this.ReportSettings == TzReportSettingsType.rsSupplierInvoicesForAuthorization) ? TzPersonRole.Supplier : TzPersonRole.Customer;
                    be_PartyFrom.PersonRole = role;
                    be_PartyTo.PersonRole = role;

                    pnl_Party.Visible = true;
                    this.chb_IncludeInvoicePaymentRun.Visible = true;
                    // Authorization layouts are 420 wide; the supplier variant is 80 shorter
                    // because it moves its controls up by 80 instead of moving the party panel
                    // down.
                    incHeight = this.ReportSettings == TzReportSettingsType.rsSupplierInvoicesForAuthorization 
                        ? 395 : 475;

                    if (this.ReportSettings == TzReportSettingsType.rsSupplierInvoicesForAuthorization)
                    {
                        // Supplier authorization has no authorizer row, so the date, ordering and
                        // account controls move up 80 into that space. For example,
                        // lbl_InvoicesDate goes from Top 144 to 64.
                        this.lbl_InvoicesDate.Top -= 80;
                        this.dtp_Invoices.Top -= 80;
                        this.gb_Ordering.Top -= 80;                        
                        this.be_Account.Top -= 80;
                        this.lbl_Account.Top -= 80;
                    }
                    else
                    {
                        // Customer authorization keeps the authorizer controls, so only the party
                        // panel moves down, from Top 197 to 277, below them.
                        pnl_Party.Top += 80;
                    }

                    this.Size = new System.Drawing.Size(420, incHeight);
                    break;
                case TzReportSettingsType.rsCustomerInvoicesSinceLimit:
                case TzReportSettingsType.rsSupplierInvoicesSinceLimit:
                    pnl_Invoice_Since.Visible = true;
                    this.chb_IncludeInvoicePaymentRun.Visible = true;
                    this.gb_Ordering.Visible = true;

                    // The supplier variant moves up 70 and the customer variant 50, because the
                    // customer layout also shows the not-authorized checkbox. From the designer
                    // values, lbl_InvoicesDate ends at Top 74 for supplier and 94 for customer.
                    int topPos = this.ReportSettings == TzReportSettingsType.rsSupplierInvoicesSinceLimit ? 70 : 50;
                    this.lbl_InvoicesDate.Top -= topPos;
                    this.dtp_Invoices.Top -= topPos;
                    this.pnl_Invoice_Since.Top -= topPos;
                    this.be_Account.Top -= topPos;
                    this.lbl_Account.Top -= topPos;

                    // The offsets swap here, so the ordering box moves down 50 for supplier and 70
                    // for customer. From Top 189 it ends at 239 or 259, below the limits panel.
                    topPos = this.ReportSettings == TzReportSettingsType.rsSupplierInvoicesSinceLimit ? 50 : 70;
                    this.gb_Ordering.Top += topPos;

                    incHeight = this.ReportSettings == TzReportSettingsType.rsCustomerInvoicesSinceLimit ? 460 : 440;
                    this.Size = new System.Drawing.Size(330, incHeight);
                    break;
                case TzReportSettingsType.rsInvoicesForTimeSpan:
                case TzReportSettingsType.rsCashInvoicesSinceLimit:
                    // hide controls
                    TzLabel lbl_InvoicesDate = this.lbl_InvoicesDate;
                    TzDateTimePicker dtp_Invoices = this.dtp_Invoices;
                    TzGroupBox gb_Ordering = this.gb_Ordering;
                    TzCheckBox cb = this.chb_IncludeInvoicePaymentRun;
                    // The chained assignment hides the payment-run option and the account picker
                    // and yields false. The next line uses that value to hide the date and
                    // ordering controls as well.
                    bool cb_Visible = cb.Visible = be_Account.Visible = lbl_Account.Visible = false;
                    dtp_Invoices.Visible = lbl_InvoicesDate.Visible = gb_Ordering.Visible = cb_Visible;
                    // re-arrange remaining controls
                    this.chb_withDetails.Location = new System.Drawing.Point(
                        this.chb_withDetails.Location.X, 0);
                    // re-size
                    incHeight = 150;
                    this.Size = new System.Drawing.Size(330, incHeight);
                    break;
            }
        }

        #region IReportControl Members


        /// <summary>
        /// Requires dtFilter to hold at least one row. Row 0 is read directly, and the casts to
        /// DateTime, int and the enum fail on DBNull or on a value of another type.
        /// </summary>
        public override void Fill(System.Data.DataSet ds)
        {
            base.Fill(ds);

            bool flagSinceLimit = 
                this.ReportSettings == TzReportSettingsType.rsCustomerInvoicesSinceLimit
                || this.ReportSettings == TzReportSettingsType.rsSupplierInvoicesSinceLimit;

            if ((this.ReportSettings != TzReportSettingsType.rsInvoicesForTimeSpan) &&
                (this.ReportSettings != TzReportSettingsType.rsCashInvoicesSinceLimit))
            {
                // openStatus is stored by Save as the int value of TzInvoiceSelectEnum, so
                // unboxing straight to the enum works. Only AlsoInPaymentRun ticks the checkbox.
                TzInvoiceSelectEnum dim1 = (TzInvoiceSelectEnum)this.dtFilter.Rows[0]["openStatus"];
                this.chb_IncludeInvoicePaymentRun.Checked = (dim1 == TzInvoiceSelectEnum.AlsoInPaymentRun);
            }
            if ((this.ReportSettings != TzReportSettingsType.rsInvoicesForTimeSpan) &&
                (this.ReportSettings != TzReportSettingsType.rsCashInvoicesSinceLimit))
            {
                DateTime dim2 = (DateTime)this.dtFilter.Rows[0]["reportDate"];
                this.dtp_Invoices.Value = dim2;
            }
            this.chb_withDetails.Checked = Convert.ToBoolean(this.dtFilter.Rows[0]["withDetails"]);

            if ((this.ReportSettings == TzReportSettingsType.rsCustomerInvoicesForAuthorization)
                || (this.ReportSettings == TzReportSettingsType.rsCustomerInvoicesSinceLimit))
            {
                this.chb_IncludeNotAuthorizedInvoices.Checked =
                    Convert.ToBoolean(this.dtFilter.Rows[0]["inclNotAuthorized"]);
            }

            if (flagSinceLimit)
            {
                // The limit columns are read only for since-limit reports, the only ones that show
                // these boxes.
                this.de_SinceFirstLimit.IntValue = Convert.ToInt32(this.dtFilter.Rows[0]["sinceFirstLimit"]);
                this.de_SinceLastLimit.IntValue = Convert.ToInt32(this.dtFilter.Rows[0]["sinceSecondLimit"]);
                this.de_AfterFirstLimit.IntValue = Convert.ToInt32(this.dtFilter.Rows[0]["afterFirstLimit"]);
                this.de_AfterLastLimit.IntValue = Convert.ToInt32(this.dtFilter.Rows[0]["afterSecondLimit"]);
            }

            if ((this.ReportSettings != TzReportSettingsType.rsCashInvoicesSinceLimit)
                && (this.ReportSettings != TzReportSettingsType.rsInvoicesForTimeSpan))
            {
                // The switch has no default, so an order value that matches none of the three
                // cases leaves every radio button as the designer set it.
                TzInvoiceReportOrder orderBy = (TzInvoiceReportOrder)(int)this.dtFilter.Rows[0]["invoiceOrder"];

                switch (orderBy)
                {
                    case TzInvoiceReportOrder.OrderByFreeSortCode: this.rb_FreeCode.Checked =   true; break;
                    case TzInvoiceReportOrder.OrderByPartyNum:     this.rb_PartyNum.Checked = true; break;
                    case TzInvoiceReportOrder.OrderByPartyShortName: this.rb_PartyShortName.Checked = true; break;
                }
                
                int accountFID = Convert.ToInt32(this.dtFilter.Rows[0]["accountFID"]);
                System.Data.DataTable dtAccount = ds.Tables["Account"];
                // The account picker is refilled from the Account table and then searched one row
                // at a time for the stored ID. If nothing matches, such as the -1 that Save writes
                // when no account is chosen, the selection is left unchanged.
                this.be_Account.ImportFromTable(dtAccount);
                foreach (TzRow row in this.be_Account.Items)
                {
                    if (((TzAccountDataRow)row.Tag).ID == accountFID)
                    {
                        this.be_Account.SelectedItem = row;
                        break;
                    }
                }
            }
            if (this.ReportSettings == TzReportSettingsType.rsCustomerInvoicesForAuthorization)
            {
                this.chb_OnlyNotAuthorizedForPaymentInvoices.Checked = (bool)this.dtFilter.Rows[0]["onlyNotAuthorized"];

                int authorizerFID = (int)this.dtFilter.Rows[0]["authorizerFID"];

                TzDataTable dtUserAccount = new TzDataTable(ds.Tables["UserAccount"]);
                // "All users" is added before the users, so users start at index 1. Save depends
                // on that when it treats index 0 as no filter.
                this.cmb_users.Items.Add(this.str_AllUsers);

                foreach (TzDataRow user in dtUserAccount.Rows)
                {
                    user.ToStringMethod = new ToStringDelegate(this.UserRow_ToString);
                    int addeIndex = this.cmb_users.Items.Add(user);
                    // When several users share the stored ID, the last match wins, because each
                    // match overwrites SelectedIndex.
                    if (user.PKey.IntValue == authorizerFID)
                    {
                        this.cmb_users.SelectedIndex = addeIndex;
                    }
                }

                // No match, for example the -1 saved for "All users", falls back to index 0.
                if (this.cmb_users.SelectedIndex == -1)
                {
                    this.cmb_users.SelectedIndex = 0;
                }
            }

            if (this.ReportSettings == TzReportSettingsType.rsCustomerInvoicesForAuthorization ||
                this.ReportSettings == TzReportSettingsType.rsSupplierInvoicesForAuthorization)
            {
                this.chb_PartyStatementNewPagePerParty.Checked =
                    Convert.ToBoolean(this.dtFilter.Rows[0]["newPagePerParty"]);

                int partyNumFrom = Convert.ToInt32(this.dtFilter.Rows[0]["partyNumFrom"]);
                int partyNumTo = Convert.ToInt32(this.dtFilter.Rows[0]["partyNumTo"]);

                System.Data.DataTable dtParty = ds.Tables["Party"];
                // The Party table is removed from ds, and the same table instance is handed to
                // both pickers.
                ds.Tables.Remove(dtParty);
                be_PartyFrom.DataTable = dtParty;
                be_PartyTo.DataTable = dtParty;

                // Save writes -1 for an empty picker, so any value of 0 or below is treated as no
                // selection here.
                if (partyNumFrom > 0)
                {
                    be_PartyFrom.SetValue(partyNumFrom);
                }
                if (partyNumTo > 0)
                {
                    be_PartyTo.SetValue(partyNumTo);
                }
                // Ticking All parties runs chb_AllParties_CheckedChanged, which clears both
                // pickers. It is therefore ticked only when neither bound was stored.
                chb_AllParties.Checked = partyNumFrom <= 0 && partyNumTo <= 0;
            }
            // The assignments above raise the change events wired in the constructor. Resetting
            // the flag last makes a freshly loaded form count as unchanged.
            this.changed = false;
        }

        /// <summary>
        /// Supplies the display text for each user item in cmb_users: that row's userID column,
        /// trimmed.
        /// </summary>
        private String UserRow_ToString(TzDataRow row)
        {
            return row[TzUserAccountFilter.userID].StringTrimValue;
        }

        public override System.Data.DataSet Save()
        {
            // Columns.Add throws if a column of the same name already exists, so the ReportFilter
            // table from base.Save must not contain these columns yet.
            System.Data.DataSet ds = base.Save();
            System.Data.DataTable dataTable = ds.Tables["ReportFilter"];
            dataTable.Columns.Add("openStatus", typeof(int));
            dataTable.Columns.Add("reportDate", typeof(System.DateTime));
            dataTable.Columns.Add("withDetails", typeof(bool));
            dataTable.Columns.Add("sinceFirstLimit", typeof(int));
            dataTable.Columns.Add("sinceSecondLimit", typeof(int));
            dataTable.Columns.Add("afterFirstLimit", typeof(int));
            dataTable.Columns.Add("afterSecondLimit", typeof(int));
            dataTable.Columns.Add("inclNotAuthorized", typeof(bool));
            dataTable.Columns.Add("invoiceOrder", typeof(int));
            dataTable.Columns.Add("authorizerFID", typeof(int));
            dataTable.Columns.Add("onlyNotAuthorized", typeof(bool));
            dataTable.Columns.Add("accountFID", typeof(int));
            dataTable.Columns.Add("newPagePerParty", typeof(bool));
            dataTable.Columns.Add("partyNumFrom", typeof(int));
            dataTable.Columns.Add("partyNumTo", typeof(int));

            // Unticked is stored as NotClosed. Fill maps any value other than AlsoInPaymentRun
            // back to unticked.
            if (this.chb_IncludeInvoicePaymentRun.Checked)
            {
                row["openStatus"] = (int)TzInvoiceSelectEnum.AlsoInPaymentRun;
            }
            else
            {
                row["openStatus"] = (int)TzInvoiceSelectEnum.NotClosed;
            }
            row["reportDate"] = dtp_Invoices.Value;
            row["withDetails"] = this.chb_withDetails.Checked;
            // The limit and not-authorized values are written for every report type, including the
            // ones where these controls are hidden.
            row["sinceFirstLimit"] = this.de_SinceFirstLimit.IntValue;
            row["sinceSecondLimit"] = this.de_SinceLastLimit.IntValue;
            row["afterFirstLimit"] = this.de_AfterFirstLimit.IntValue;
            row["afterSecondLimit"] = this.de_AfterLastLimit.IntValue;
            row["inclNotAuthorized"] = this.chb_IncludeNotAuthorizedInvoices.Checked;

            int accountFID = -1;

            if (this.be_Account.SelectedItem != null)
            {
                accountFID = ((TzAccountDataRow)this.be_Account.SelectedItem.Tag).ID;
            }

            row["accountFID"] = accountFID;

            // FreeSortCode is the fallback. It is stored when the free-code button is checked and
            // also when no ordering button is checked.
            TzInvoiceReportOrder orderBy = TzInvoiceReportOrder.OrderByFreeSortCode;

            if (this.rb_PartyNum.Checked)
            {
                orderBy = TzInvoiceReportOrder.OrderByPartyNum;
            }
            else if (this.rb_PartyShortName.Checked)
            {
                orderBy = TzInvoiceReportOrder.OrderByPartyShortName;
            }

            row["invoiceOrder"] = (int)orderBy;

            if (this.ReportSettings == TzReportSettingsType.rsCustomerInvoicesForAuthorization)
            {
                row["onlyNotAuthorized"] = this.chb_OnlyNotAuthorizedForPaymentInvoices.Checked;

                int authorizerFID = -1;

                // Index 0 is the "All users" entry, so only a real user row, at index 1 or above,
                // gives an authorizer ID.
                if (this.cmb_users.SelectedIndex > 0)
                {
                    authorizerFID = ((TzDataRow)this.cmb_users.SelectedItem).ID;
                }

                row["authorizerFID"] = authorizerFID;
            }
            // Party columns are written only for the two authorization types. For other reports
            // they stay unset, and Fill never reads them for those types.
            if ((this.ReportSettings == TzReportSettingsType.rsCustomerInvoicesForAuthorization)
            || (this.ReportSettings == TzReportSettingsType.rsSupplierInvoicesForAuthorization))
            {
                int partyFrom = -1;
                int partyTo = -1;

                if (be_PartyFrom.SelectedIndex != -1)
                {
                    // An empty picker stays at -1. Otherwise the party number, not the row index,
                    // is stored, because Fill restores the picker through SetValue with that
                    // number.
                    TzDataRow selRow = new TzDataRow(this.be_PartyFrom.SelectedRow);
                    partyFrom = selRow[TzPartyFilter.partyNum].IntValue;
                }
                if (be_PartyTo.SelectedIndex != -1)
                {
                    TzDataRow selRow = new TzDataRow(this.be_PartyTo.SelectedRow);
                    partyTo = selRow[TzPartyFilter.partyNum].IntValue;
                }

                row["newPagePerParty"] = this.chb_PartyStatementNewPagePerParty.Checked;
                row["partyNumFrom"] = partyFrom;
                row["partyNumTo"] = partyTo;
            }
            return ds;
        }

        /// <summary>
        /// Sets the localization text IDs for the controls this panel adds, after the base class
        /// handles its own. The party buttons get a plain caption and then an ID.
        /// </summary>
        public override void Localization()
        {
            base.Localization();
            this.chb_IncludeInvoicePaymentRun.TextID = 93012;
            this.chb_withDetails.TextID = 93017;
            this.lbl_1limitAfter.TextID = 93018;
            this.lbl_1limitSInce.TextID = 93019;
            this.lbl_2limitAfter.TextID = 93020;
            this.lbl_2limitSInce.TextID = 93021;
            this.lbl_InvoicesDate.TextID = 93029;

            this.chb_IncludeNotAuthorizedInvoices.TextID = 93179;
            this.gb_Ordering.TextID = 93182;
            this.rb_PartyShortName.TextID = 93183;
            this.rb_PartyNum.TextID = 93184;
            this.rb_FreeCode.TextID = 93185;
            this.lbl_Authorizer.TextID = 93186;
            this.chb_OnlyNotAuthorizedForPaymentInvoices.TextID = 93187;

            this.lbl_Account.TextID = 22001;
            
            this.chb_PartyStatementNewPagePerParty.TextID = 93110;
            this.chb_AllParties.TextID = 93197;
            this.be_PartyFrom.ButtonText = "Party From";
            this.be_PartyTo.ButtonText = "Party To";
            this.be_PartyFrom.ButtonTextID = 93198;
            this.be_PartyTo.ButtonTextID = 93199;
            
        }

        #endregion

        /// <summary>
        /// Creates the controls and their baseline positions, which the constructor later shifts
        /// for each report type. pnl_Invoice_Since and pnl_Party start hidden, and chb_AllParties
        /// starts ticked.
        /// </summary>
        private void InitializeComponent()
        {
            this.chb_withDetails = new TzCheckBox();
            this.chb_IncludeInvoicePaymentRun = new TzCheckBox();
            this.pnl_Invoice_Since = new Panel();
            this.de_SinceLastLimit = new TzTextBox();
            this.de_SinceFirstLimit = new TzTextBox();
            this.lbl_1limitSInce = new TzLabel();
            this.lbl_2limitSInce = new TzLabel();
            this.de_AfterFirstLimit = new TzTextBox();
            this.de_AfterLastLimit = new TzTextBox();
            this.lbl_1limitAfter = new TzLabel();
            this.lbl_2limitAfter = new TzLabel();
            this.dtp_Invoices = new TzDateTimePicker();
            this.lbl_InvoicesDate = new TzLabel();
            this.cmb_Party = new TzComboBox();
            this.lbl_Party = new TzLabel();
            this.chb_IncludeNotAuthorizedInvoices = new TzCheckBox();
            this.rb_PartyShortName = new TzRadioButton();
            this.rb_PartyNum = new TzRadioButton();
            this.rb_FreeCode = new TzRadioButton();
            this.gb_Ordering = new TzGroupBox();
            this.chb_OnlyNotAuthorizedForPaymentInvoices = new TzCheckBox();
            this.lbl_Authorizer = new TzLabel();
            this.cmb_users = new TzComboBox();
            this.be_Account = new TzAccountButtonEdit();
            this.lbl_Account = new TzLabel();
            this.pnl_Party = new Panel();
            this.be_PartyTo = new PartyButtonEdit();
            this.be_PartyFrom = new PartyButtonEdit();
            this.chb_AllParties = new TzCheckBox();
            this.chb_PartyStatementNewPagePerParty = new TzCheckBox();
            this.pnl_Fill.SuspendLayout();
            this.pnl_Invoice_Since.SuspendLayout();
            this.gb_Ordering.SuspendLayout();
            this.pnl_Party.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Fill
            // 
            this.pnl_Fill.Controls.Add(this.pnl_Party);
            this.pnl_Fill.Controls.Add(this.lbl_Account);
            this.pnl_Fill.Controls.Add(this.be_Account);
            this.pnl_Fill.Controls.Add(this.cmb_users);
            this.pnl_Fill.Controls.Add(this.lbl_Authorizer);
            this.pnl_Fill.Controls.Add(this.chb_OnlyNotAuthorizedForPaymentInvoices);
            this.pnl_Fill.Controls.Add(this.gb_Ordering);
            this.pnl_Fill.Controls.Add(this.chb_IncludeNotAuthorizedInvoices);
            this.pnl_Fill.Controls.Add(this.chb_withDetails);
            this.pnl_Fill.Controls.Add(this.chb_IncludeInvoicePaymentRun);
            this.pnl_Fill.Controls.Add(this.pnl_Invoice_Since);
            this.pnl_Fill.Controls.Add(this.dtp_Invoices);
            this.pnl_Fill.Controls.Add(this.lbl_InvoicesDate);
            this.pnl_Fill.Controls.Add(this.cmb_Party);
            this.pnl_Fill.Controls.Add(this.lbl_Party);
            this.pnl_Fill.Location = new System.Drawing.Point(0, 29);
            this.pnl_Fill.Size = new System.Drawing.Size(429, 262);
            // 
            // de_StartPageNumber
            // 
            this.de_StartPageNumber.Location = new System.Drawing.Point(369, 8);
            // 
            // lbl_StartPageNumber
            // 
            this.lbl_StartPageNumber.Location = new System.Drawing.Point(252, 10);
            // 
            // chb_withDetails
            // 
            this.chb_withDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_withDetails.Location = new System.Drawing.Point(4, 34);
            this.chb_withDetails.Name = "chb_withDetails";
            this.chb_withDetails.Size = new System.Drawing.Size(280, 24);
            this.chb_withDetails.TabIndex = 27;
            this.chb_withDetails.TabStop = false;
            this.chb_withDetails.Text = "Invoices with Postings";
            this.chb_withDetails.TextID = 0;
            // 
            // chb_IncludeInvoicePaymentRun
            // 
            this.chb_IncludeInvoicePaymentRun.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeInvoicePaymentRun.Location = new System.Drawing.Point(4, 4);
            this.chb_IncludeInvoicePaymentRun.Name = "chb_IncludeInvoicePaymentRun";
            this.chb_IncludeInvoicePaymentRun.Size = new System.Drawing.Size(280, 24);
            this.chb_IncludeInvoicePaymentRun.TabIndex = 26;
            this.chb_IncludeInvoicePaymentRun.TabStop = false;
            this.chb_IncludeInvoicePaymentRun.Text = "Include Invoice in PaymentRun";
            this.chb_IncludeInvoicePaymentRun.TextID = 0;
            // 
            // pnl_Invoice_Since
            // 
            this.pnl_Invoice_Since.Controls.Add(this.de_SinceLastLimit);
            this.pnl_Invoice_Since.Controls.Add(this.de_SinceFirstLimit);
            this.pnl_Invoice_Since.Controls.Add(this.lbl_1limitSInce);
            this.pnl_Invoice_Since.Controls.Add(this.lbl_2limitSInce);
            this.pnl_Invoice_Since.Controls.Add(this.de_AfterFirstLimit);
            this.pnl_Invoice_Since.Controls.Add(this.de_AfterLastLimit);
            this.pnl_Invoice_Since.Controls.Add(this.lbl_1limitAfter);
            this.pnl_Invoice_Since.Controls.Add(this.lbl_2limitAfter);
            this.pnl_Invoice_Since.Location = new System.Drawing.Point(-3, 196);
            this.pnl_Invoice_Since.Name = "pnl_Invoice_Since";
            this.pnl_Invoice_Since.Size = new System.Drawing.Size(296, 104);
            this.pnl_Invoice_Since.TabIndex = 30;
            this.pnl_Invoice_Since.Visible = false;
            // 
            // de_SinceLastLimit
            // 
            this.de_SinceLastLimit.AllowPaste = true;
            this.de_SinceLastLimit.InputType = TzInputType.Numeric;
            this.de_SinceLastLimit.Location = new System.Drawing.Point(210, 25);
            this.de_SinceLastLimit.Name = "de_SinceLastLimit";
            this.de_SinceLastLimit.Size = new System.Drawing.Size(48, 20);
            this.de_SinceLastLimit.TabIndex = 14;
            this.de_SinceLastLimit.Text = "0";
            this.de_SinceLastLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // de_SinceFirstLimit
            // 
            this.de_SinceFirstLimit.AllowPaste = true;
            this.de_SinceFirstLimit.InputType = TzInputType.Numeric;
            this.de_SinceFirstLimit.Location = new System.Drawing.Point(210, 1);
            this.de_SinceFirstLimit.Name = "de_SinceFirstLimit";
            this.de_SinceFirstLimit.Size = new System.Drawing.Size(48, 20);
            this.de_SinceFirstLimit.TabIndex = 12;
            this.de_SinceFirstLimit.Text = "0";
            this.de_SinceFirstLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbl_1limitSInce
            // 
            this.lbl_1limitSInce.AutoEllipsis = false;
            this.lbl_1limitSInce.Location = new System.Drawing.Point(8, 8);
            this.lbl_1limitSInce.Name = "lbl_1limitSInce";
            this.lbl_1limitSInce.Size = new System.Drawing.Size(182, 23);
            this.lbl_1limitSInce.TabIndex = 11;
            this.lbl_1limitSInce.Text = "Since First Limit";
            this.lbl_1limitSInce.TextID = 0;
            this.lbl_1limitSInce.TooltipText = "";
            // 
            // lbl_2limitSInce
            // 
            this.lbl_2limitSInce.AutoEllipsis = false;
            this.lbl_2limitSInce.Location = new System.Drawing.Point(8, 32);
            this.lbl_2limitSInce.Name = "lbl_2limitSInce";
            this.lbl_2limitSInce.Size = new System.Drawing.Size(182, 23);
            this.lbl_2limitSInce.TabIndex = 13;
            this.lbl_2limitSInce.Text = "Since Second Limit";
            this.lbl_2limitSInce.TextID = 0;
            this.lbl_2limitSInce.TooltipText = "";
            // 
            // de_AfterFirstLimit
            // 
            this.de_AfterFirstLimit.AllowPaste = true;
            this.de_AfterFirstLimit.InputType = TzInputType.Numeric;
            this.de_AfterFirstLimit.Location = new System.Drawing.Point(210, 57);
            this.de_AfterFirstLimit.Name = "de_AfterFirstLimit";
            this.de_AfterFirstLimit.Size = new System.Drawing.Size(48, 20);
            this.de_AfterFirstLimit.TabIndex = 16;
            this.de_AfterFirstLimit.Text = "0";
            this.de_AfterFirstLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // de_AfterLastLimit
            // 
            this.de_AfterLastLimit.AllowPaste = true;
            this.de_AfterLastLimit.InputType = TzInputType.Numeric;
            this.de_AfterLastLimit.Location = new System.Drawing.Point(210, 81);
            this.de_AfterLastLimit.Name = "de_AfterLastLimit";
            this.de_AfterLastLimit.Size = new System.Drawing.Size(48, 20);
            this.de_AfterLastLimit.TabIndex = 18;
            this.de_AfterLastLimit.Text = "0";
            this.de_AfterLastLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbl_1limitAfter
            // 
            this.lbl_1limitAfter.AutoEllipsis = false;
            this.lbl_1limitAfter.Location = new System.Drawing.Point(8, 64);
            this.lbl_1limitAfter.Name = "lbl_1limitAfter";
            this.lbl_1limitAfter.Size = new System.Drawing.Size(182, 23);
            this.lbl_1limitAfter.TabIndex = 15;
            this.lbl_1limitAfter.Text = "After First Limit";
            this.lbl_1limitAfter.TextID = 0;
            this.lbl_1limitAfter.TooltipText = "";
            // 
            // lbl_2limitAfter
            // 
            this.lbl_2limitAfter.AutoEllipsis = false;
            this.lbl_2limitAfter.Location = new System.Drawing.Point(8, 88);
            this.lbl_2limitAfter.Name = "lbl_2limitAfter";
            this.lbl_2limitAfter.Size = new System.Drawing.Size(182, 23);
            this.lbl_2limitAfter.TabIndex = 17;
            this.lbl_2limitAfter.Text = "After Second Limit";
            this.lbl_2limitAfter.TextID = 0;
            this.lbl_2limitAfter.TooltipText = "";
            // 
            // dtp_Invoices
            // 
            this.dtp_Invoices.Location = new System.Drawing.Point(121, 142);
            this.dtp_Invoices.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_Invoices.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_Invoices.Name = "dtp_Invoices";
            this.dtp_Invoices.ReadOnly = false;
            this.dtp_Invoices.Size = new System.Drawing.Size(96, 18);
            this.dtp_Invoices.TabIndex = 29;
            this.dtp_Invoices.Value = new System.DateTime(2005, 3, 2, 0, 0, 0, 0);
            // 
            // lbl_InvoicesDate
            // 
            this.lbl_InvoicesDate.AutoEllipsis = false;
            this.lbl_InvoicesDate.Location = new System.Drawing.Point(4, 144);
            this.lbl_InvoicesDate.Name = "lbl_InvoicesDate";
            this.lbl_InvoicesDate.Size = new System.Drawing.Size(96, 18);
            this.lbl_InvoicesDate.TabIndex = 28;
            this.lbl_InvoicesDate.Text = "Value Date";
            this.lbl_InvoicesDate.TextID = 0;
            this.lbl_InvoicesDate.TooltipText = "";
            // 
            // cmb_Party
            // 
            this.cmb_Party.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Party.IsLocalizableItems = true;
            this.cmb_Party.Location = new System.Drawing.Point(123, 10);
            this.cmb_Party.Name = "cmb_Party";
            this.cmb_Party.Size = new System.Drawing.Size(160, 21);
            this.cmb_Party.TabIndex = 25;
            this.cmb_Party.Visible = false;
            // 
            // lbl_Party
            // 
            this.lbl_Party.AutoEllipsis = false;
            this.lbl_Party.Location = new System.Drawing.Point(6, 13);
            this.lbl_Party.Name = "lbl_Party";
            this.lbl_Party.Size = new System.Drawing.Size(100, 23);
            this.lbl_Party.TabIndex = 24;
            this.lbl_Party.Text = "Party";
            this.lbl_Party.TextID = 0;
            this.lbl_Party.TooltipText = "";
            this.lbl_Party.Visible = false;
            // 
            // chb_IncludeNotAuthorizedInvoices
            // 
            this.chb_IncludeNotAuthorizedInvoices.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeNotAuthorizedInvoices.Location = new System.Drawing.Point(4, 62);
            this.chb_IncludeNotAuthorizedInvoices.Name = "chb_IncludeNotAuthorizedInvoices";
            this.chb_IncludeNotAuthorizedInvoices.Size = new System.Drawing.Size(289, 24);
            this.chb_IncludeNotAuthorizedInvoices.TabIndex = 49;
            this.chb_IncludeNotAuthorizedInvoices.TabStop = false;
            this.chb_IncludeNotAuthorizedInvoices.Text = "Include not authorized for payment invoices";
            this.chb_IncludeNotAuthorizedInvoices.TextID = 0;
            // 
            // rb_PartyShortName
            // 
            this.rb_PartyShortName.AutoSize = true;
            this.rb_PartyShortName.Location = new System.Drawing.Point(6, 19);
            this.rb_PartyShortName.Name = "rb_PartyShortName";
            this.rb_PartyShortName.Size = new System.Drawing.Size(108, 18);
            this.rb_PartyShortName.TabIndex = 50;
            this.rb_PartyShortName.TabStop = true;
            this.rb_PartyShortName.Text = "Party Short Name";
            this.rb_PartyShortName.TextID = 0;
            this.rb_PartyShortName.UseVisualStyleBackColor = true;
            // 
            // rb_PartyNum
            // 
            this.rb_PartyNum.AutoSize = true;
            this.rb_PartyNum.Location = new System.Drawing.Point(6, 43);
            this.rb_PartyNum.Name = "rb_PartyNum";
            this.rb_PartyNum.Size = new System.Drawing.Size(56, 18);
            this.rb_PartyNum.TabIndex = 51;
            this.rb_PartyNum.TabStop = true;
            this.rb_PartyNum.Text = "Party#";
            this.rb_PartyNum.TextID = 0;
            this.rb_PartyNum.UseVisualStyleBackColor = true;
            // 
            // rb_FreeCode
            // 
            this.rb_FreeCode.AutoSize = true;
            this.rb_FreeCode.Location = new System.Drawing.Point(6, 67);
            this.rb_FreeCode.Name = "rb_FreeCode";
            this.rb_FreeCode.Size = new System.Drawing.Size(77, 18);
            this.rb_FreeCode.TabIndex = 52;
            this.rb_FreeCode.TabStop = true;
            this.rb_FreeCode.Text = "Free Code ";
            this.rb_FreeCode.TextID = 0;
            this.rb_FreeCode.UseVisualStyleBackColor = true;
            // 
            // gb_Ordering
            // 
            this.gb_Ordering.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.gb_Ordering.Controls.Add(this.rb_PartyShortName);
            this.gb_Ordering.Controls.Add(this.rb_FreeCode);
            this.gb_Ordering.Controls.Add(this.rb_PartyNum);
            this.gb_Ordering.Location = new System.Drawing.Point(5, 189);
            this.gb_Ordering.Name = "gb_Ordering";
            this.gb_Ordering.Size = new System.Drawing.Size(407, 88);
            this.gb_Ordering.TabIndex = 53;
            this.gb_Ordering.TabStop = false;
            this.gb_Ordering.Text = "Ordering";
            // 
            // chb_OnlyNotAuthorizedForPaymentInvoices
            // 
            this.chb_OnlyNotAuthorizedForPaymentInvoices.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_OnlyNotAuthorizedForPaymentInvoices.Location = new System.Drawing.Point(4, 92);
            this.chb_OnlyNotAuthorizedForPaymentInvoices.Name = "chb_OnlyNotAuthorizedForPaymentInvoices";
            this.chb_OnlyNotAuthorizedForPaymentInvoices.Size = new System.Drawing.Size(289, 24);
            this.chb_OnlyNotAuthorizedForPaymentInvoices.TabIndex = 54;
            this.chb_OnlyNotAuthorizedForPaymentInvoices.TabStop = false;
            this.chb_OnlyNotAuthorizedForPaymentInvoices.Text = "Only not Authorized for payment invoices";
            this.chb_OnlyNotAuthorizedForPaymentInvoices.TextID = 0;
            // 
            // lbl_Authorizer
            // 
            this.lbl_Authorizer.AutoEllipsis = false;
            this.lbl_Authorizer.Location = new System.Drawing.Point(5, 119);
            this.lbl_Authorizer.Name = "lbl_Authorizer";
            this.lbl_Authorizer.Size = new System.Drawing.Size(96, 18);
            this.lbl_Authorizer.TabIndex = 55;
            this.lbl_Authorizer.Text = "Authorizer";
            this.lbl_Authorizer.TextID = 0;
            this.lbl_Authorizer.TooltipText = "";
            // 
            // cmb_users
            // 
            this.cmb_users.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_users.FormattingEnabled = true;
            this.cmb_users.IsLocalizableItems = true;
            this.cmb_users.Location = new System.Drawing.Point(121, 116);
            this.cmb_users.Name = "cmb_users";
            this.cmb_users.Size = new System.Drawing.Size(169, 21);
            this.cmb_users.TabIndex = 56;
            // 
            // be_Account
            // 
            this.be_Account.ButtonText = "...";
            this.be_Account.ButtonTextID = 0;
            this.be_Account.ButtonWidth = 24;
            this.be_Account.ButtonWidthPercent = ((byte)(25));
            this.be_Account.Caption = "Accounts";
            this.be_Account.CaptionID = 103001;
            this.be_Account.DefaultColumnIndex = 0;
            this.be_Account.DefaultValue = null;
            this.be_Account.EditStyle = TzButtonEditStyle.CheckCombo;
            this.be_Account.EditText = "";
            this.be_Account.FixedButton = false;
            this.be_Account.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_Account.IsBindingGrid = false;
            this.be_Account.Location = new System.Drawing.Point(121, 164);
            this.be_Account.Name = "be_Account";
            this.be_Account.ReadOnly = false;
            this.be_Account.SelectedItem = null;
            this.be_Account.Size = new System.Drawing.Size(98, 20);
            this.be_Account.TabIndex = 57;
            this.be_Account.UpdateDataHandler = null;
            this.be_Account.Value = null;
            // 
            // lbl_Account
            // 
            this.lbl_Account.AutoEllipsis = false;
            this.lbl_Account.Location = new System.Drawing.Point(4, 168);
            this.lbl_Account.Name = "lbl_Account";
            this.lbl_Account.Size = new System.Drawing.Size(96, 18);
            this.lbl_Account.TabIndex = 58;
            this.lbl_Account.Text = "Account";
            this.lbl_Account.TextID = 0;
            this.lbl_Account.TooltipText = "";
            // 
            // pnl_Party
            // 
            this.pnl_Party.Controls.Add(this.be_PartyTo);
            this.pnl_Party.Controls.Add(this.be_PartyFrom);
            this.pnl_Party.Controls.Add(this.chb_AllParties);
            this.pnl_Party.Controls.Add(this.chb_PartyStatementNewPagePerParty);
            this.pnl_Party.Location = new System.Drawing.Point(7, 197);
            this.pnl_Party.Name = "pnl_Party";
            this.pnl_Party.Size = new System.Drawing.Size(419, 90);
            this.pnl_Party.TabIndex = 59;
            this.pnl_Party.Visible = false;
            // 
            // be_PartyTo
            // 
            this.be_PartyTo.ButtonText = "Parties";
            this.be_PartyTo.ButtonTextID = 107200;
            this.be_PartyTo.ButtonWidth = 105;
            this.be_PartyTo.ButtonWidthPercent = ((byte)(60));
            this.be_PartyTo.Caption = "";
            this.be_PartyTo.CaptionID = 107201;
            this.be_PartyTo.EditStyle = TableButtonEditStyle.Table;
            this.be_PartyTo.EditText = "";
            this.be_PartyTo.FixedButton = false;
            this.be_PartyTo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_PartyTo.Location = new System.Drawing.Point(214, 58);
            this.be_PartyTo.Name = "be_PartyTo";
            this.be_PartyTo.PersonRole = TzPersonRole.Supplier;
            this.be_PartyTo.ReadOnly = false;
            this.be_PartyTo.Size = new System.Drawing.Size(176, 22);
            this.be_PartyTo.TabIndex = 55;
            this.be_PartyTo.SelectedItemChanged += new System.EventHandler(this.be_PartyFrom_SelectedItemChanged);
            // 
            // be_PartyFrom
            // 
            this.be_PartyFrom.ButtonText = "Parties";
            this.be_PartyFrom.ButtonTextID = 107200;
            this.be_PartyFrom.ButtonWidth = 105;
            this.be_PartyFrom.ButtonWidthPercent = ((byte)(60));
            this.be_PartyFrom.Caption = "";
            this.be_PartyFrom.CaptionID = 107201;
            this.be_PartyFrom.EditStyle = TableButtonEditStyle.Table;
            this.be_PartyFrom.EditText = "";
            this.be_PartyFrom.FixedButton = false;
            this.be_PartyFrom.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_PartyFrom.Location = new System.Drawing.Point(18, 58);
            this.be_PartyFrom.Name = "be_PartyFrom";
            this.be_PartyFrom.PersonRole = TzPersonRole.Supplier;
            this.be_PartyFrom.ReadOnly = false;
            this.be_PartyFrom.Size = new System.Drawing.Size(176, 22);
            this.be_PartyFrom.TabIndex = 54;
            this.be_PartyFrom.SelectedItemChanged += new System.EventHandler(this.be_PartyFrom_SelectedItemChanged);
            // 
            // chb_AllParties
            // 
            this.chb_AllParties.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.chb_AllParties.Checked = true;
            this.chb_AllParties.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_AllParties.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_AllParties.Location = new System.Drawing.Point(4, 32);
            this.chb_AllParties.Name = "chb_AllParties";
            this.chb_AllParties.Size = new System.Drawing.Size(412, 24);
            this.chb_AllParties.TabIndex = 53;
            this.chb_AllParties.TabStop = false;
            this.chb_AllParties.Text = "All parties";
            this.chb_AllParties.TextID = 0;
            this.chb_AllParties.CheckedChanged += new System.EventHandler(this.chb_AllParties_CheckedChanged);
            // 
            // chb_PartyStatementNewPagePerParty
            // 
            this.chb_PartyStatementNewPagePerParty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.chb_PartyStatementNewPagePerParty.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_PartyStatementNewPagePerParty.Location = new System.Drawing.Point(4, 9);
            this.chb_PartyStatementNewPagePerParty.Name = "chb_PartyStatementNewPagePerParty";
            this.chb_PartyStatementNewPagePerParty.Size = new System.Drawing.Size(412, 24);
            this.chb_PartyStatementNewPagePerParty.TabIndex = 52;
            this.chb_PartyStatementNewPagePerParty.TabStop = false;
            this.chb_PartyStatementNewPagePerParty.Text = "New Page per Party";
            this.chb_PartyStatementNewPagePerParty.TextID = 0;
            // 
            // TzReportInvoicePropertiesControl
            // 
            this.Name = "TzReportInvoicePropertiesControl";
            this.Size = new System.Drawing.Size(429, 297);
            this.pnl_Fill.ResumeLayout(false);
            this.pnl_Invoice_Since.ResumeLayout(false);
            this.pnl_Invoice_Since.PerformLayout();
            this.gb_Ordering.ResumeLayout(false);
            this.gb_Ordering.PerformLayout();
            this.pnl_Party.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Only ticking All parties has an effect here: it clears both bounds. Unticking it leaves
        /// the pickers as they are.
        /// </summary>
        private void chb_AllParties_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chb_AllParties.Checked)
            {
                be_PartyFrom.SelectedIndex = -1;
                be_PartyTo.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Shared by both party pickers. It keeps All parties in step, ticked only while both
        /// pickers are empty, and copies From into To.
        /// </summary>
        private void be_PartyFrom_SelectedItemChanged(object sender, EventArgs e)
        {
            PartyButtonEdit bet = sender as PartyButtonEdit;

            if (bet == null)
            {
                return;
            }

            // Ticking All parties here runs chb_AllParties_CheckedChanged, which clears both
            // pickers.
            this.chb_AllParties.Checked = 
                (be_PartyFrom.SelectedIndex == -1) && (be_PartyTo.SelectedIndex == -1);

            // A change in the To picker stops here, so To can be narrowed on its own without
            // affecting From.
            if (bet != this.be_PartyFrom)
            {
                return;
            }

            // Choosing a From party makes To the same table and the same row. Picking the From
            // party at index 5, for example, also sets To to index 5, giving a one-party range
            // until To is changed.
            be_PartyTo.DataTable = this.be_PartyFrom.DataTable;
            this.be_PartyTo.SelectedIndex = be_PartyFrom.SelectedIndex;
        }
    }
}
