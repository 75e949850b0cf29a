/*
 * Provides the settings panel for a turnover report: up to three optional date periods, flags for
 * VAT, zero-turnover parties and details, and a choice of ordering. Fill loads the controls from a
 * DataSet using the fiscal-year range and the inherited dtFilter row, and Save adds matching
 * columns to the base's ReportFilter table and writes the controls into the inherited row. Each
 * period's From and Until pickers bound each other through ValueChanged handlers, which also tick
 * that period's checkbox. The loadingTurnOver flag switches that ticking off while Fill runs.
 * Clicking a period checkbox on resets its dates to the current fiscal year.
 */
using System;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public class TzReportTurnoverPropertiesControl : TzBaseReportPropertiesControl
    {
        private TzCheckBox chb_TurnoverInclVAT;
        private TzCheckBox chb_IncludeZeroTurnoverParties;
        private TzGroupBox gb_Periods;
        private TzDateTimePicker dtp_turnOver_period1_Until;
        private TzCheckBox chb_period2;
        private TzLabel lbl_period1_dateFrom;
        private TzCheckBox chb_Period3;
        private TzDateTimePicker dtp_turnOver_period1_From;
        private TzLabel lbl_period3_dateUntil;
        private TzCheckBox chb_Period1;
        private TzLabel lbl_period2_dateUntil;
        private TzLabel lbl_period1_dateUntil;
        private TzDateTimePicker dtp_turnOver_period2_From;
        private TzLabel lbl_period3_dateFrom;
        private TzDateTimePicker dtp_turnOver_period3_Until;
        private TzLabel lbl_period2_dateFrom;
        private TzDateTimePicker dtp_turnOver_period2_Until;
        private TzDateTimePicker dtp_turnOver_period3_From;
        private TzCheckBox chb_turnover_withDetails;
        private TzGroupBox gb_Ordering;
        private TzRadioButton rb_PartyShortName;
        private TzRadioButton rb_Revenue;

        /// <summary>
        /// True only while Fill sets the period pickers, so that those changes made by code do not
        /// tick period checkboxes the stored settings left off.
        /// </summary>
        private bool loadingTurnOver;

        /// <summary>
        /// The ValueChanged handlers are attached after InitializeComponent, so the Value
        /// assignments made there run none of them. The final Size of 518x480 replaces the 518x406
        /// set in InitializeComponent.
        /// </summary>
        public TzReportTurnoverPropertiesControl(TzReportSettingsType reportSettings)
            : base(reportSettings)
        {
            InitializeComponent();

            dtp_turnOver_period1_From.ValueChanged += new EventHandler(dtp_turnOver_period1_From_ValueChanged);
            dtp_turnOver_period1_Until.ValueChanged += new EventHandler(dtp_turnOver_period1_Until_ValueChanged);
            dtp_turnOver_period2_From.ValueChanged += new EventHandler(dtp_turnOver_period2_From_ValueChanged);
            dtp_turnOver_period2_Until.ValueChanged += new EventHandler(dtp_turnOver_period2_Until_ValueChanged);
            dtp_turnOver_period3_From.ValueChanged += new EventHandler(dtp_turnOver_period3_From_ValueChanged);
            dtp_turnOver_period3_Until.ValueChanged += new EventHandler(dtp_turnOver_period3_Until_ValueChanged);

            chb_turnover_withDetails.CheckedChanged += new EventHandler(chb_turnover_withDetails_CheckedChanged);

            Localization();

            this.Size = new System.Drawing.Size(518, 480);
        }


        /// <summary>
        /// Raising Until's MinValue to the new From keeps the period ordered; for example, a From
        /// of the 10th stops Until from going back to the 9th. Editing either picker of a period
        /// ticks that period, except during Fill.
        /// </summary>
        private void dtp_turnOver_period1_From_ValueChanged(object sender, EventArgs e)
        {
            dtp_turnOver_period1_Until.MinValue = dtp_turnOver_period1_From.Value;

            if (!loadingTurnOver)
            {
                chb_Period1.Checked = true;
            }

        }

        /// <summary>
        /// Mirror of the From handler: the new Until becomes From's MaxValue, so From cannot pass
        /// it.
        /// </summary>
        private void dtp_turnOver_period1_Until_ValueChanged(object sender, EventArgs e)
        {
            dtp_turnOver_period1_From.MaxValue = dtp_turnOver_period1_Until.Value;

            if (!loadingTurnOver)
            {
                chb_Period1.Checked = true;
            }
        }

        /// <summary>
        /// Same pairing and auto-tick as period 1, applied to period 2.
        /// </summary>
        private void dtp_turnOver_period2_From_ValueChanged(object sender, EventArgs e)
        {
            dtp_turnOver_period2_Until.MinValue = dtp_turnOver_period2_From.Value;

            if (!loadingTurnOver)
            {
                chb_period2.Checked = true;
            }
        }

        private void dtp_turnOver_period2_Until_ValueChanged(object sender, EventArgs e)
        {
            dtp_turnOver_period2_From.MaxValue = dtp_turnOver_period2_Until.Value;

            if (!loadingTurnOver)
            {
                chb_period2.Checked = true;
            }
        }

        /// <summary>
        /// Same pairing and auto-tick as period 1, applied to period 3.
        /// </summary>
        private void dtp_turnOver_period3_From_ValueChanged(object sender, EventArgs e)
        {
            dtp_turnOver_period3_Until.MinValue = dtp_turnOver_period3_From.Value;

            if (!loadingTurnOver)
            {
                chb_Period3.Checked = true;
            }

        }


        private void dtp_turnOver_period3_Until_ValueChanged(object sender, EventArgs e)
        {
            dtp_turnOver_period3_From.MaxValue = dtp_turnOver_period3_Until.Value;

            if (!loadingTurnOver)
            {
                chb_Period3.Checked = true;
            }
        }

        /// <summary>
        /// Wired to MouseClick in InitializeComponent, so only a user click runs it, not a Checked
        /// change made by code. When the box ends up checked, both pickers take the fiscal year's
        /// range from TzClient; unchecking leaves the dates as they are.
        /// </summary>
        private void chb_Period1_CheckedChanged(object sender, MouseEventArgs e)
        {
            if (chb_Period1.Checked)
            {
                dtp_turnOver_period1_From.Value = TzClient.Instance.FiscalYear.DateFrom;
                dtp_turnOver_period1_Until.Value = TzClient.Instance.FiscalYear.DateUntil;
            }
        }

        private void chb_period2_CheckedChanged(object sender, MouseEventArgs e)
        {
            if (chb_period2.Checked)
            {
                dtp_turnOver_period2_From.Value = TzClient.Instance.FiscalYear.DateFrom;
                dtp_turnOver_period2_Until.Value = TzClient.Instance.FiscalYear.DateUntil;
            }
        }

        private void chb_Period3_CheckedChanged(object sender, MouseEventArgs e)
        {
            if (chb_Period3.Checked)
            {
                dtp_turnOver_period3_From.Value = TzClient.Instance.FiscalYear.DateFrom;
                dtp_turnOver_period3_Until.Value = TzClient.Instance.FiscalYear.DateUntil;
            }
        }

        private void chb_turnover_withDetails_CheckedChanged(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Expects a FiscalYearRange table and a dtFilter row that holds every column Save writes;
        /// row 0 is read directly, so an empty table throws.
        /// </summary>
        public override void Fill(DataSet ds)
        {
            base.Fill(ds);

            // Starts with all periods off, so that only periods with a stored start date end up
            // ticked.
            chb_Period3.Checked = chb_period2.Checked = chb_Period1.Checked = false;

            System.Data.DataTable fiscalyearDT = ds.Tables["FiscalYearRange"];

            DateTime fiscalYearDateFrom = Convert.ToDateTime(fiscalyearDT.Rows[0]["dateFrom"]);
            DateTime fiscalYearDateUntil = Convert.ToDateTime(fiscalyearDT.Rows[0]["dateUntil"]);

            // A direct cast, so the stored value must be a boxed bool; DBNull here throws
            // InvalidCastException.
            bool orderByRevenue = (bool)dtFilter.Rows[0]["orderByRevenue"]; ;

            rb_PartyShortName.Checked = !(orderByRevenue);

            rb_Revenue.Checked = orderByRevenue;

            // Period 1
            loadingTurnOver = true;
            // Every period is limited to the fiscal year before any stored date is applied; the
            // handlers later narrow each pair further.
            dtp_turnOver_period1_Until.MaxValue = dtp_turnOver_period2_Until.MaxValue = dtp_turnOver_period3_Until.MaxValue = fiscalYearDateUntil;
            dtp_turnOver_period1_From.MinValue = dtp_turnOver_period2_From.MinValue = dtp_turnOver_period3_From.MinValue = fiscalYearDateFrom;
            
            DateTime period1_From = Convert.ToDateTime(dtFilter.Rows[0]["dateFrom1"]);
            DateTime period1_Until = Convert.ToDateTime(dtFilter.Rows[0]["dateUntil1"]);
            DateTime period2_From = Convert.ToDateTime(dtFilter.Rows[0]["dateFrom2"]);
            DateTime period2_Until = Convert.ToDateTime(dtFilter.Rows[0]["dateUntil2"]);
            DateTime period3_From = Convert.ToDateTime(dtFilter.Rows[0]["dateFrom3"]);
            DateTime period3_Until = Convert.ToDateTime(dtFilter.Rows[0]["dateUntil3"]);

            // Save writes DateTime.MinValue for an unticked period, so a start above MinValue
            // marks a period in use. Until is set before From so that From's MaxValue already
            // equals the stored end when From is assigned, rather than a value left over from
            // earlier.
            if (period1_From > DateTime.MinValue)
            {
                chb_Period1.Checked = true;
                dtp_turnOver_period1_Until.Value = period1_Until;
                dtp_turnOver_period1_From.Value = period1_From;
            }
            else
            {
                // Unused periods get the widest possible values; loadingTurnOver stops these
                // assignments from ticking the box.
                dtp_turnOver_period1_From.Value = DateTime.MinValue;
                dtp_turnOver_period1_Until.Value = DateTime.MaxValue;
            }

            if (period2_From > DateTime.MinValue)
            {
                chb_period2.Checked = true;
                dtp_turnOver_period2_Until.Value = period2_Until;
                dtp_turnOver_period2_From.Value = period2_From;
            }
            else
            {
                dtp_turnOver_period2_From.Value = DateTime.MinValue;
                dtp_turnOver_period2_Until.Value = DateTime.MaxValue;
            }

            if (period3_From > DateTime.MinValue)
            {
                chb_Period3.Checked = true;
                dtp_turnOver_period3_Until.Value = period3_Until;
                dtp_turnOver_period3_From.Value = period3_From;
            }
            else
            {
                dtp_turnOver_period3_From.Value = DateTime.MinValue;
                dtp_turnOver_period3_Until.Value = DateTime.MaxValue;
            }

            // Cleared before the later checkboxes are set, so that user edits tick periods again.
            loadingTurnOver = false;


            // VAT
            chb_TurnoverInclVAT.Checked = Convert.ToBoolean(dtFilter.Rows[0]["turnoverIncludeVAT"]);
            chb_IncludeZeroTurnoverParties.Checked = Convert.ToBoolean(dtFilter.Rows[0]["includeZeroTurnoverParties"]);

            // Details
            chb_turnover_withDetails.Checked = Convert.ToBoolean(dtFilter.Rows[0]["withDetails"]);
            changed = true;
        }

        /// <summary>
        /// Adds the columns that Fill reads to the base's ReportFilter table and fills them from
        /// the controls.
        /// </summary>
        public override DataSet Save()
        {
            DataSet ds = base.Save();

            DataTable dtFilter = ds.Tables["ReportFilter"];

            // DefaultValue MinValue matches what Fill treats as an unused period.
            dtFilter.Columns.Add("dateFrom1", typeof(DateTime)).DefaultValue = DateTime.MinValue;
            dtFilter.Columns.Add("dateUntil1", typeof(DateTime)).DefaultValue = DateTime.MinValue;
            dtFilter.Columns.Add("dateFrom2", typeof(DateTime)).DefaultValue = DateTime.MinValue;
            dtFilter.Columns.Add("dateUntil2", typeof(DateTime)).DefaultValue = DateTime.MinValue;
            dtFilter.Columns.Add("dateFrom3", typeof(DateTime)).DefaultValue = DateTime.MinValue;
            dtFilter.Columns.Add("dateUntil3", typeof(DateTime)).DefaultValue = DateTime.MinValue;

            dtFilter.Columns.Add("turnoverIncludeVAT", typeof(bool));
            dtFilter.Columns.Add("includeZeroTurnoverParties", typeof(bool));

            dtFilter.Columns.Add("withDetails", typeof(bool));

            dtFilter.Columns.Add("orderByRevenue", typeof(bool));


            // An unticked period stores MinValue in both of its columns instead of the pickers'
            // values, whatever the pickers show.
            row["dateFrom1"] = (chb_Period1.Checked == true) ? dtp_turnOver_period1_From.Value : DateTime.MinValue;
            row["dateUntil1"] = (chb_Period1.Checked == true) ? dtp_turnOver_period1_Until.Value : DateTime.MinValue;
            row["dateFrom2"] = (chb_period2.Checked == true) ? dtp_turnOver_period2_From.Value : DateTime.MinValue;
            row["dateUntil2"] = (chb_period2.Checked == true) ? dtp_turnOver_period2_Until.Value : DateTime.MinValue;
            row["dateFrom3"] = (chb_Period3.Checked == true) ? dtp_turnOver_period3_From.Value : DateTime.MinValue;
            row["dateUntil3"] = (chb_Period3.Checked == true) ? dtp_turnOver_period3_Until.Value : DateTime.MinValue;

            // VAT
            row["turnoverIncludeVAT"] = chb_TurnoverInclVAT.Checked;
            // Each value is stored as a plain bool, which the direct cast in Fill relies on for
            // orderByRevenue.
            row["includeZeroTurnoverParties"] = chb_IncludeZeroTurnoverParties.Checked;

            // Details
            row["withDetails"] = chb_turnover_withDetails.Checked;

            // Ordering
            row["orderByRevenue"] = rb_Revenue.Checked;

            // Returns the same DataSet that base.Save produced, now with these columns added.
            return ds;
        }

        /// <summary>
        /// Replaces the designer's TextID of 0 on each caption with a numeric text ID. It runs from
        /// the constructor after InitializeComponent, because the controls must already exist.
        /// </summary>
        public override void Localization()
        {
            base.Localization();

            gb_Periods.TextID = 93068;
            chb_Period1.TextID = 93069;
            chb_period2.TextID = 93070;
            chb_Period3.TextID = 93071;
            lbl_period1_dateFrom.TextID = 93072;
            lbl_period2_dateFrom.TextID = 93073;
            lbl_period3_dateFrom.TextID = 93074;
            lbl_period1_dateUntil.TextID = 93075;
            lbl_period2_dateUntil.TextID = 93076;
            lbl_period3_dateUntil.TextID = 93077;
            chb_turnover_withDetails.TextID = 93078;

            gb_Ordering.TextID = 93182;
            rb_PartyShortName.TextID = 93183;
            rb_Revenue.TextID = 93258;

            chb_IncludeZeroTurnoverParties.TextID = 93087;
            chb_TurnoverInclVAT.TextID = 93088;
        }

        /// <summary>
        /// Designer layout code: it builds the period group, the flag checkboxes and the ordering
        /// group inside the inherited pnl_Fill. It also attaches the three period checkbox click
        /// handlers through MouseClick.
        /// </summary>
        private void InitializeComponent()
        {
            chb_TurnoverInclVAT = new TzCheckBox();
            chb_IncludeZeroTurnoverParties = new TzCheckBox();
            gb_Periods = new TzGroupBox();
            dtp_turnOver_period1_Until = new TzDateTimePicker();
            chb_period2 = new TzCheckBox();
            lbl_period1_dateFrom = new TzLabel();
            chb_Period3 = new TzCheckBox();
            dtp_turnOver_period1_From = new TzDateTimePicker();
            lbl_period3_dateUntil = new TzLabel();
            chb_Period1 = new TzCheckBox();
            lbl_period2_dateUntil = new TzLabel();
            lbl_period1_dateUntil = new TzLabel();
            dtp_turnOver_period2_From = new TzDateTimePicker();
            lbl_period3_dateFrom = new TzLabel();
            dtp_turnOver_period3_Until = new TzDateTimePicker();
            lbl_period2_dateFrom = new TzLabel();
            dtp_turnOver_period2_Until = new TzDateTimePicker();
            dtp_turnOver_period3_From = new TzDateTimePicker();
            chb_turnover_withDetails = new TzCheckBox();
            gb_Ordering = new TzGroupBox();
            rb_PartyShortName = new TzRadioButton();
            rb_Revenue = new TzRadioButton();
            pnl_Fill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.de_StartPageNumber)).BeginInit();
            this.gb_Periods.SuspendLayout();
            this.gb_Ordering.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Fill
            // 
            this.pnl_Fill.Controls.Add(this.gb_Ordering);
            this.pnl_Fill.Controls.Add(this.chb_TurnoverInclVAT);
            this.pnl_Fill.Controls.Add(this.chb_IncludeZeroTurnoverParties);
            this.pnl_Fill.Controls.Add(this.gb_Periods);
            this.pnl_Fill.Controls.Add(this.chb_turnover_withDetails);
            this.pnl_Fill.Location = new System.Drawing.Point(0, 27);
            this.pnl_Fill.Size = new System.Drawing.Size(518, 366);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_turnover_withDetails, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.gb_Periods, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_IncludeZeroTurnoverParties, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_TurnoverInclVAT, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.gb_Ordering, 0);
            // 
            // de_StartPageNumber
            // 
            this.de_StartPageNumber.Location = new System.Drawing.Point(458, 9);
            // 
            // lbl_StartPageNumber
            // 
            this.lbl_StartPageNumber.Location = new System.Drawing.Point(341, 11);
            // 
            // chb_TurnoverInclVAT
            // 
            this.chb_TurnoverInclVAT.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_TurnoverInclVAT.Location = new System.Drawing.Point(9, 192);
            this.chb_TurnoverInclVAT.Name = "chb_TurnoverInclVAT";
            this.chb_TurnoverInclVAT.Size = new System.Drawing.Size(452, 24);
            this.chb_TurnoverInclVAT.TabIndex = 57;
            this.chb_TurnoverInclVAT.TabStop = false;
            this.chb_TurnoverInclVAT.Text = "Turnover incl. VAT";
            this.chb_TurnoverInclVAT.TextID = 0;
            // 
            // chb_IncludeZeroTurnoverParties
            // 
            this.chb_IncludeZeroTurnoverParties.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeZeroTurnoverParties.Location = new System.Drawing.Point(9, 222);
            this.chb_IncludeZeroTurnoverParties.Name = "chb_IncludeZeroTurnoverParties";
            this.chb_IncludeZeroTurnoverParties.Size = new System.Drawing.Size(452, 24);
            this.chb_IncludeZeroTurnoverParties.TabIndex = 58;
            this.chb_IncludeZeroTurnoverParties.TabStop = false;
            this.chb_IncludeZeroTurnoverParties.Text = "Include Zero Turnover Parties";
            this.chb_IncludeZeroTurnoverParties.TextID = 0;
            // 
            // gb_Periods
            // 
            this.gb_Periods.Controls.Add(this.dtp_turnOver_period1_Until);
            this.gb_Periods.Controls.Add(this.chb_period2);
            this.gb_Periods.Controls.Add(this.lbl_period1_dateFrom);
            this.gb_Periods.Controls.Add(this.chb_Period3);
            this.gb_Periods.Controls.Add(this.dtp_turnOver_period1_From);
            this.gb_Periods.Controls.Add(this.lbl_period3_dateUntil);
            this.gb_Periods.Controls.Add(this.chb_Period1);
            this.gb_Periods.Controls.Add(this.lbl_period2_dateUntil);
            this.gb_Periods.Controls.Add(this.lbl_period1_dateUntil);
            this.gb_Periods.Controls.Add(this.dtp_turnOver_period2_From);
            this.gb_Periods.Controls.Add(this.lbl_period3_dateFrom);
            this.gb_Periods.Controls.Add(this.dtp_turnOver_period3_Until);
            this.gb_Periods.Controls.Add(this.lbl_period2_dateFrom);
            this.gb_Periods.Controls.Add(this.dtp_turnOver_period2_Until);
            this.gb_Periods.Controls.Add(this.dtp_turnOver_period3_From);
            this.gb_Periods.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Periods.Location = new System.Drawing.Point(0, 0);
            this.gb_Periods.Name = "gb_Periods";
            this.gb_Periods.Size = new System.Drawing.Size(518, 186);
            this.gb_Periods.TabIndex = 60;
            this.gb_Periods.TabStop = false;
            this.gb_Periods.Text = "Periods";
            // 
            // dtp_turnOver_period1_Until
            // 
            this.dtp_turnOver_period1_Until.Location = new System.Drawing.Point(365, 48);
            this.dtp_turnOver_period1_Until.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_turnOver_period1_Until.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_turnOver_period1_Until.Name = "dtp_turnOver_period1_Until";
            this.dtp_turnOver_period1_Until.ReadOnly = false;
            this.dtp_turnOver_period1_Until.Size = new System.Drawing.Size(96, 18);
            this.dtp_turnOver_period1_Until.TabIndex = 9;
            this.dtp_turnOver_period1_Until.Value = new System.DateTime(2005, 3, 2, 0, 0, 0, 0);
            // 
            // chb_period2
            // 
            this.chb_period2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_period2.Location = new System.Drawing.Point(9, 77);
            this.chb_period2.Name = "chb_period2";
            this.chb_period2.Size = new System.Drawing.Size(454, 24);
            this.chb_period2.TabIndex = 10;
            this.chb_period2.TabStop = false;
            this.chb_period2.Text = "Period 2";
            this.chb_period2.TextID = 0;
            this.chb_period2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chb_period2_CheckedChanged);
            // 
            // lbl_period1_dateFrom
            // 
            this.lbl_period1_dateFrom.AutoEllipsis = false;
            this.lbl_period1_dateFrom.Location = new System.Drawing.Point(6, 52);
            this.lbl_period1_dateFrom.Name = "lbl_period1_dateFrom";
            this.lbl_period1_dateFrom.Size = new System.Drawing.Size(117, 18);
            this.lbl_period1_dateFrom.TabIndex = 6;
            this.lbl_period1_dateFrom.Text = "Date From";
            this.lbl_period1_dateFrom.TextID = 0;
            this.lbl_period1_dateFrom.TooltipText = "";
            // 
            // chb_Period3
            // 
            this.chb_Period3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_Period3.Location = new System.Drawing.Point(9, 128);
            this.chb_Period3.Name = "chb_Period3";
            this.chb_Period3.Size = new System.Drawing.Size(454, 24);
            this.chb_Period3.TabIndex = 15;
            this.chb_Period3.TabStop = false;
            this.chb_Period3.Text = "Period 3";
            this.chb_Period3.TextID = 0;
            this.chb_Period3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chb_Period3_CheckedChanged);
            // 
            // dtp_turnOver_period1_From
            // 
            this.dtp_turnOver_period1_From.Location = new System.Drawing.Point(127, 48);
            this.dtp_turnOver_period1_From.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_turnOver_period1_From.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_turnOver_period1_From.Name = "dtp_turnOver_period1_From";
            this.dtp_turnOver_period1_From.ReadOnly = false;
            this.dtp_turnOver_period1_From.Size = new System.Drawing.Size(96, 18);
            this.dtp_turnOver_period1_From.TabIndex = 7;
            this.dtp_turnOver_period1_From.Value = new System.DateTime(2005, 3, 2, 0, 0, 0, 0);
            // 
            // lbl_period3_dateUntil
            // 
            this.lbl_period3_dateUntil.AutoEllipsis = false;
            this.lbl_period3_dateUntil.Location = new System.Drawing.Point(240, 158);
            this.lbl_period3_dateUntil.Name = "lbl_period3_dateUntil";
            this.lbl_period3_dateUntil.Size = new System.Drawing.Size(119, 18);
            this.lbl_period3_dateUntil.TabIndex = 18;
            this.lbl_period3_dateUntil.Text = "Date Until";
            this.lbl_period3_dateUntil.TextID = 0;
            this.lbl_period3_dateUntil.TooltipText = "";
            // 
            // chb_Period1
            // 
            this.chb_Period1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_Period1.Location = new System.Drawing.Point(9, 18);
            this.chb_Period1.Name = "chb_Period1";
            this.chb_Period1.Size = new System.Drawing.Size(453, 24);
            this.chb_Period1.TabIndex = 5;
            this.chb_Period1.TabStop = false;
            this.chb_Period1.Text = "Period 1";
            this.chb_Period1.TextID = 0;
            this.chb_Period1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chb_Period1_CheckedChanged);
            // 
            // lbl_period2_dateUntil
            // 
            this.lbl_period2_dateUntil.AutoEllipsis = false;
            this.lbl_period2_dateUntil.Location = new System.Drawing.Point(240, 104);
            this.lbl_period2_dateUntil.Name = "lbl_period2_dateUntil";
            this.lbl_period2_dateUntil.Size = new System.Drawing.Size(119, 18);
            this.lbl_period2_dateUntil.TabIndex = 13;
            this.lbl_period2_dateUntil.Text = "Date Until";
            this.lbl_period2_dateUntil.TextID = 0;
            this.lbl_period2_dateUntil.TooltipText = "";
            // 
            // lbl_period1_dateUntil
            // 
            this.lbl_period1_dateUntil.AutoEllipsis = false;
            this.lbl_period1_dateUntil.Location = new System.Drawing.Point(240, 48);
            this.lbl_period1_dateUntil.Name = "lbl_period1_dateUntil";
            this.lbl_period1_dateUntil.Size = new System.Drawing.Size(119, 18);
            this.lbl_period1_dateUntil.TabIndex = 8;
            this.lbl_period1_dateUntil.Text = "Date Until";
            this.lbl_period1_dateUntil.TextID = 0;
            this.lbl_period1_dateUntil.TooltipText = "";
            // 
            // dtp_turnOver_period2_From
            // 
            this.dtp_turnOver_period2_From.Location = new System.Drawing.Point(127, 104);
            this.dtp_turnOver_period2_From.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_turnOver_period2_From.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_turnOver_period2_From.Name = "dtp_turnOver_period2_From";
            this.dtp_turnOver_period2_From.ReadOnly = false;
            this.dtp_turnOver_period2_From.Size = new System.Drawing.Size(96, 18);
            this.dtp_turnOver_period2_From.TabIndex = 12;
            this.dtp_turnOver_period2_From.Value = new System.DateTime(2005, 3, 2, 0, 0, 0, 0);
            // 
            // lbl_period3_dateFrom
            // 
            this.lbl_period3_dateFrom.AutoEllipsis = false;
            this.lbl_period3_dateFrom.Location = new System.Drawing.Point(6, 158);
            this.lbl_period3_dateFrom.Name = "lbl_period3_dateFrom";
            this.lbl_period3_dateFrom.Size = new System.Drawing.Size(117, 18);
            this.lbl_period3_dateFrom.TabIndex = 16;
            this.lbl_period3_dateFrom.Text = "Date From";
            this.lbl_period3_dateFrom.TextID = 0;
            this.lbl_period3_dateFrom.TooltipText = "";
            // 
            // dtp_turnOver_period3_Until
            // 
            this.dtp_turnOver_period3_Until.Location = new System.Drawing.Point(365, 158);
            this.dtp_turnOver_period3_Until.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_turnOver_period3_Until.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_turnOver_period3_Until.Name = "dtp_turnOver_period3_Until";
            this.dtp_turnOver_period3_Until.ReadOnly = false;
            this.dtp_turnOver_period3_Until.Size = new System.Drawing.Size(96, 18);
            this.dtp_turnOver_period3_Until.TabIndex = 19;
            this.dtp_turnOver_period3_Until.Value = new System.DateTime(2005, 3, 2, 0, 0, 0, 0);
            // 
            // lbl_period2_dateFrom
            // 
            this.lbl_period2_dateFrom.AutoEllipsis = false;
            this.lbl_period2_dateFrom.Location = new System.Drawing.Point(6, 104);
            this.lbl_period2_dateFrom.Name = "lbl_period2_dateFrom";
            this.lbl_period2_dateFrom.Size = new System.Drawing.Size(117, 18);
            this.lbl_period2_dateFrom.TabIndex = 11;
            this.lbl_period2_dateFrom.Text = "Date From";
            this.lbl_period2_dateFrom.TextID = 0;
            this.lbl_period2_dateFrom.TooltipText = "";
            // 
            // dtp_turnOver_period2_Until
            // 
            this.dtp_turnOver_period2_Until.Location = new System.Drawing.Point(365, 104);
            this.dtp_turnOver_period2_Until.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_turnOver_period2_Until.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_turnOver_period2_Until.Name = "dtp_turnOver_period2_Until";
            this.dtp_turnOver_period2_Until.ReadOnly = false;
            this.dtp_turnOver_period2_Until.Size = new System.Drawing.Size(96, 18);
            this.dtp_turnOver_period2_Until.TabIndex = 14;
            this.dtp_turnOver_period2_Until.Value = new System.DateTime(2005, 3, 2, 0, 0, 0, 0);
            // 
            // dtp_turnOver_period3_From
            // 
            this.dtp_turnOver_period3_From.Location = new System.Drawing.Point(127, 158);
            this.dtp_turnOver_period3_From.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_turnOver_period3_From.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_turnOver_period3_From.Name = "dtp_turnOver_period3_From";
            this.dtp_turnOver_period3_From.ReadOnly = false;
            this.dtp_turnOver_period3_From.Size = new System.Drawing.Size(96, 18);
            this.dtp_turnOver_period3_From.TabIndex = 17;
            this.dtp_turnOver_period3_From.Value = new System.DateTime(2005, 3, 2, 0, 0, 0, 0);
            // 
            // chb_turnover_withDetails
            // 
            this.chb_turnover_withDetails.Checked = true;
            this.chb_turnover_withDetails.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_turnover_withDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_turnover_withDetails.Location = new System.Drawing.Point(9, 251);
            this.chb_turnover_withDetails.Name = "chb_turnover_withDetails";
            this.chb_turnover_withDetails.Size = new System.Drawing.Size(452, 24);
            this.chb_turnover_withDetails.TabIndex = 59;
            this.chb_turnover_withDetails.TabStop = false;
            this.chb_turnover_withDetails.Text = "With Details";
            this.chb_turnover_withDetails.TextID = 0;
            // 
            // gb_Ordering
            // 
            this.gb_Ordering.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_Ordering.Controls.Add(this.rb_PartyShortName);
            this.gb_Ordering.Controls.Add(this.rb_Revenue);
            this.gb_Ordering.Location = new System.Drawing.Point(9, 281);
            this.gb_Ordering.Name = "gb_Ordering";
            this.gb_Ordering.Size = new System.Drawing.Size(492, 73);
            this.gb_Ordering.TabIndex = 61;
            this.gb_Ordering.TabStop = false;
            this.gb_Ordering.Text = "Ordering";
            // 
            // rb_PartyShortName
            // 
            this.rb_PartyShortName.AutoSize = true;
            this.rb_PartyShortName.Location = new System.Drawing.Point(6, 19);
            this.rb_PartyShortName.Name = "rb_PartyShortName";
            this.rb_PartyShortName.Size = new System.Drawing.Size(108, 17);
            this.rb_PartyShortName.TabIndex = 50;
            this.rb_PartyShortName.TabStop = true;
            this.rb_PartyShortName.Text = "Party Short Name";
            this.rb_PartyShortName.TextID = 0;
            this.rb_PartyShortName.UseVisualStyleBackColor = true;
            // 
            // rb_Revenue
            // 
            this.rb_Revenue.AutoSize = true;
            this.rb_Revenue.Location = new System.Drawing.Point(6, 43);
            this.rb_Revenue.Name = "rb_Revenue";
            this.rb_Revenue.Size = new System.Drawing.Size(69, 17);
            this.rb_Revenue.TabIndex = 51;
            this.rb_Revenue.TabStop = true;
            this.rb_Revenue.Text = "Revenue";
            this.rb_Revenue.TextID = 0;
            this.rb_Revenue.UseVisualStyleBackColor = true;
            // 
            // TzReportTurnoverPropertiesControl
            // 
            this.Name = "TzReportTurnoverPropertiesControl";
            this.Size = new System.Drawing.Size(518, 406);
            this.pnl_Fill.ResumeLayout(false);
            this.pnl_Fill.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.de_StartPageNumber)).EndInit();
            this.gb_Periods.ResumeLayout(false);
            this.gb_Ordering.ResumeLayout(false);
            this.gb_Ordering.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
