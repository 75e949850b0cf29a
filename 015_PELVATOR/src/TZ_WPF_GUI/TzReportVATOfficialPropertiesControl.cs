/*
 * Shows and edits the settings of the official VAT report and moves them between a saved filter
 * row and the controls. Fill reads the first row of dtFilter into the controls and then adds the
 * currency items; selecting the saved currency raises cmb_Currency_SelectedIndexChanged, which
 * reads the currencyFID and exchangeRate fields set just before. FillReportFilter copies the
 * controls back into a TzReportFilter_VAT_Official, and GetTableReportFilter turns that into a
 * DataTable. The check box handlers enable or limit the related controls.
 */
using System;
using System.Data;

using System.Windows.Forms;

using PelriDor;

using IxtaVik;

namespace PelvaTor
{
    public class TzReportVATOfficialPropertiesControl : TzBaseReportPropertiesControl
    {
        private TzCheckBox chb_deductPreviousReports;

		private Panel panel1;

		private TzLabel lbl_CreatorDetails;

		private TextBox tb_CreatorDetails;

		private TzDatesFromTo dates_VAT_Official;

		private TzCheckBox chb_EmptyBlank;

		private TzTextBox tb_OffsetTop;

		private TzTextBox tb_OffsetLeft;

		private TzLabel lbl_OffsetTop;

		private TzLabel lbl_OffsetLeft;

		private TzLabel lbl_unit_offsetTop;

		private TzLabel lbl_unit_offsetLeft;

		private TzCheckBox chb_RatePreprinted;

		private TzCheckBox chb_Reconciliation;

		private Panel pnl_Currency;

		private TzCheckBox chb_UseFixedRate;

		private TzTextBox tb_ExchangeRate;

		private TzLabel lbl_ExchangeRate;

		private TzComboBox cmb_Currency;

		private TzLabel lbl_Currency;

		private TzButton btn_VATGroups;

		/// <summary>
		/// Fixed exchange rate read from the saved filter; 0 means no fixed rate was saved.
		/// </summary>
		private decimal exchangeRate;

		/// <summary>
		/// Currency id read from the saved filter; Fill replaces a stored -1 with the base currency
		/// id.
		/// </summary>
		private int currencyFID = -1;

        public TzReportVATOfficialPropertiesControl(TzReportSettingsType reportSettings)
			: base(reportSettings)
        {
            InitializeComponent();
            Localization();
            // Caps the selectable end of the date range at dtFYTo.
            dates_VAT_Official.MaxValue = dtFYTo;
            base.Size = new System.Drawing.Size(475, 450);
        }

        private void chb_deductPreviousReports_CheckedChanged(object sender, EventArgs e)
        {
            // With deduction on, the range cannot start before dtFYFrom; with it off, any date
            // down to the picker's minimum is allowed.
            dates_VAT_Official.MinValue = chb_deductPreviousReports.Checked ? dtFYFrom : DateTimePicker.MinimumDateTime;
        }

        private void chb_EmptyBlank_CheckedChanged(object sender, EventArgs e)
        {
            // The offset boxes can only be edited while chb_EmptyBlank is checked.
            tb_OffsetLeft.Enabled = (tb_OffsetTop.Enabled = chb_EmptyBlank.Checked);
            // Only enables or disables chb_RatePreprinted and leaves its Checked state as it is;
            // Fill also clears it.
            if (chb_EmptyBlank.Checked && TzClient.Instance.Client.VatSimplefied)
            {
                chb_RatePreprinted.Enabled = true;
            }
            else
            {
                chb_RatePreprinted.Enabled = false;
            }
        }

        private void btn_VATGroups_Click(object sender, EventArgs e)
        {
            // die aktuelle MWST-Periode (nicht neu) mit ihren MWST-Gruppen (Reiter der Gruppen) öffnen
            TzClient.Instance.UI.OpenVatProperties(isNew: false, toSelectBillingNumbers: true);
        }

        public override void Fill(DataSet ds)
        {
            base.Fill(ds);
            // These columns are read without a Columns.Contains check, so a filter table without
            // them throws, unlike emptyBlank and creatorDetails below.
            dates_VAT_Official.DateTo = Convert.ToDateTime(dtFilter.Rows[0]["dateUntil"]);
            dates_VAT_Official.DateFrom = Convert.ToDateTime(dtFilter.Rows[0]["dateFrom"]);
            tb_OffsetLeft.IntValue = Convert.ToInt32(dtFilter.Rows[0]["offsetLeft"]);
            tb_OffsetTop.IntValue = Convert.ToInt32(dtFilter.Rows[0]["offsetTop"]);
            chb_deductPreviousReports.Checked = Convert.ToBoolean(dtFilter.Rows[0]["deductPreviousReports"]);
            // Setting Checked raises the event only when the value changes, and the designer
            // starts the box checked, so the handler is called here to apply MinValue in every
            // case.
            chb_deductPreviousReports_CheckedChanged(null, EventArgs.Empty);
            if (dtFilter.Columns.Contains("emptyBlank"))
            {
                chb_EmptyBlank.Checked = Convert.ToBoolean(dtFilter.Rows[0]["emptyBlank"]);
            }
            if (dtFilter.Columns.Contains("creatorDetails"))
            {
                tb_CreatorDetails.Text = Convert.ToString(dtFilter.Rows[0]["creatorDetails"]).Trim();
            }
            // isRatePreprinted is only read when the box can be enabled; otherwise it is forced to
            // unchecked, so an unchecked value is what gets saved.
            if (chb_EmptyBlank.Checked && TzClient.Instance.Client.VatSimplefied)
            {
                chb_RatePreprinted.Enabled = true;
                chb_RatePreprinted.Checked = Convert.ToBoolean(dtFilter.Rows[0]["isRatePreprinted"]);
            }
            else
            {
                chb_RatePreprinted.Enabled = false;
                chb_RatePreprinted.Checked = false;
            }
            chb_Reconciliation.Checked = Convert.ToBoolean(dtFilter.Rows[0]["isReconciliation"]);
            currencyFID = Convert.ToInt32(dtFilter.Rows[0]["currencyFID"]);
            // A stored -1 stands for the base currency; FillReportFilter writes it the same way.
            if (currencyFID == -1)
            {
                currencyFID = TzClient.Instance.Client[TzClientFrnFilter.BaseCurrencyFID].IntValue;
            }
            exchangeRate = Convert.ToDecimal(dtFilter.Rows[0]["exchangeRate"]);
            TzDataTable rates = new TzDataTable(ds.Tables["CurrencyRate"]);
            TzClient.Instance.FillCurrencyRates(null, rates);
            // Any nonzero saved rate turns fixed rate on. The check box handler has no effect yet,
            // because the combo has no selection.
            chb_UseFixedRate.Checked = exchangeRate != 0m;
            // Selecting the matching item raises cmb_Currency_SelectedIndexChanged. With saved
            // currency 5, rate 1.2 and fixed rate checked, the rate box then shows 1.2 rather than
            // a looked-up rate.
            foreach (DataRow r in ds.Tables["Currency"].Rows)
            {
                TzCurrencyDataRow c = new TzCurrencyDataRow();
                c.Import(r, false);
                cmb_Currency.Items.Add(c);
                int currID = c.ID;
                if (currencyFID == currID)
                {
                    cmb_Currency.SelectedItem = c;
                }
            }
            changed = true;
        }

		protected override DataTable GetTableReportFilter()
		{
			TzReportFilter_VAT_Official repFilter = new TzReportFilter_VAT_Official(ReportFilterID, filterName);
			FillReportFilter(repFilter);
			return repFilter.GetReportFilter();
		}

		protected override void FillReportFilter(TzReportFilter_Base reportFilter)
		{
			base.FillReportFilter(reportFilter);
			TzReportFilter_VAT_Official repFilter = (TzReportFilter_VAT_Official)reportFilter;
			repFilter.DateUntil = dates_VAT_Official.DateTo;
			repFilter.DateFrom = dates_VAT_Official.DateFrom;
			repFilter.EmptyBlank = chb_EmptyBlank.Checked;
			repFilter.CreatorDetails = tb_CreatorDetails.Text;
			repFilter.DeductPreviousReports = chb_deductPreviousReports.Checked;
			repFilter.OffsetTop = tb_OffsetTop.IntValue;
			repFilter.OffsetLeft = tb_OffsetLeft.IntValue;
			repFilter.IsRatePreprinted = chb_RatePreprinted.Checked;
			repFilter.IsReconciliation = chb_Reconciliation.Checked;
			// With no selection a new empty row is used, so that currency.ID can still be read.
			TzCurrencyDataRow currency = (TzCurrencyDataRow)cmb_Currency.SelectedItem;
			if (currency == null)
			{
				currency = new TzCurrencyDataRow();
			}
			// Stores the base currency as -1: with base id 1, choosing 1 gives -1 and choosing 3
			// gives 3.
			int intValue = currency.ID == TzClient.Instance.Client[TzClientFrnFilter.BaseCurrencyFID].IntValue ? -1 : currency.ID;
			repFilter.CurrencyFID = intValue;
			// An unchecked fixed rate is saved as 0, which Fill reads back as no fixed rate.
			decimal exchangeRate = chb_UseFixedRate.Checked ? tb_ExchangeRate.DecimalValue : 0m;
			repFilter.ExchangeRate = exchangeRate;
			changed = true;
		}

        public override void Localization()
        {
            base.Localization();
            chb_EmptyBlank.TextID = 93009;
            lbl_CreatorDetails.TextID = 93266;
            dates_VAT_Official.DateFromLabelID = 93037;
            dates_VAT_Official.DateToLabelID = 93038;
            dates_VAT_Official.CheckBoxLabelID = 93039;
            chb_deductPreviousReports.TextID = 93098;
            lbl_OffsetLeft.TextID = 93200;
            lbl_OffsetTop.TextID = 93201;
            lbl_unit_offsetLeft.TextID = 95638;
            // Both unit labels use the same text id.
            lbl_unit_offsetTop.TextID = 95638;
            chb_RatePreprinted.TextID = 95639;
            chb_Reconciliation.TextID = 93264;
            btn_VATGroups.TextID = 93267;
            lbl_Currency.TextID = 93272;
            chb_UseFixedRate.TextID = 93273;
            lbl_ExchangeRate.TextID = 93274;
        }

        /// <summary>
        /// Creates and places the controls; the offset boxes, the rate preprinted box and the
        /// exchange rate box and label start disabled until the handlers enable them.
        /// </summary>
        private void InitializeComponent()
        {
			this.chb_deductPreviousReports = new PelriDor.TzCheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lbl_CreatorDetails = new PelriDor.TzLabel();
			this.tb_CreatorDetails = new System.Windows.Forms.TextBox();
			this.dates_VAT_Official = new PelriDor.TzDatesFromTo();
			this.chb_EmptyBlank = new PelriDor.TzCheckBox();
			this.lbl_OffsetLeft = new PelriDor.TzLabel();
			this.lbl_OffsetTop = new PelriDor.TzLabel();
			this.tb_OffsetLeft = new PelriDor.TzTextBox();
			this.tb_OffsetTop = new PelriDor.TzTextBox();
			this.lbl_unit_offsetLeft = new PelriDor.TzLabel();
			this.lbl_unit_offsetTop = new PelriDor.TzLabel();
			this.chb_RatePreprinted = new PelriDor.TzCheckBox();
			this.chb_Reconciliation = new PelriDor.TzCheckBox();
			this.btn_VATGroups = new PelriDor.TzButton();
			this.pnl_Currency = new System.Windows.Forms.Panel();
			this.chb_UseFixedRate = new PelriDor.TzCheckBox();
			this.tb_ExchangeRate = new PelriDor.TzTextBox();
			this.lbl_ExchangeRate = new PelriDor.TzLabel();
			this.cmb_Currency = new PelriDor.TzComboBox();
			this.lbl_Currency = new PelriDor.TzLabel();
			this.pnl_Fill.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(de_StartPageNumber)).BeginInit();
			this.panel1.SuspendLayout();
			this.pnl_Currency.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnl_Fill
			// 
			this.pnl_Fill.Controls.Add(this.pnl_Currency);
			this.pnl_Fill.Controls.Add(this.btn_VATGroups);
			this.pnl_Fill.Controls.Add(this.chb_Reconciliation);
			this.pnl_Fill.Controls.Add(this.chb_RatePreprinted);
			this.pnl_Fill.Controls.Add(this.lbl_unit_offsetTop);
			this.pnl_Fill.Controls.Add(this.lbl_unit_offsetLeft);
			this.pnl_Fill.Controls.Add(this.tb_OffsetTop);
			this.pnl_Fill.Controls.Add(this.tb_OffsetLeft);
			this.pnl_Fill.Controls.Add(this.lbl_OffsetTop);
			this.pnl_Fill.Controls.Add(this.lbl_OffsetLeft);
			this.pnl_Fill.Controls.Add(this.chb_deductPreviousReports);
			this.pnl_Fill.Controls.Add(this.panel1);
			this.pnl_Fill.Controls.Add(this.dates_VAT_Official);
			this.pnl_Fill.Controls.Add(this.chb_EmptyBlank);
			this.pnl_Fill.Location = new System.Drawing.Point(0, 30);
			this.pnl_Fill.Size = new System.Drawing.Size(447, 323);
			this.pnl_Fill.Controls.SetChildIndex(this.chb_EmptyBlank, 0);
			this.pnl_Fill.Controls.SetChildIndex(this.dates_VAT_Official, 0);
			this.pnl_Fill.Controls.SetChildIndex(this.panel1, 0);
			this.pnl_Fill.Controls.SetChildIndex(this.chb_deductPreviousReports, 0);
			this.pnl_Fill.Controls.SetChildIndex(this.lbl_OffsetLeft, 0);
			this.pnl_Fill.Controls.SetChildIndex(this.lbl_OffsetTop, 0);
			this.pnl_Fill.Controls.SetChildIndex(this.tb_OffsetLeft, 0);
			this.pnl_Fill.Controls.SetChildIndex(this.tb_OffsetTop, 0);
			this.pnl_Fill.Controls.SetChildIndex(this.lbl_unit_offsetLeft, 0);
			this.pnl_Fill.Controls.SetChildIndex(this.lbl_unit_offsetTop, 0);
			this.pnl_Fill.Controls.SetChildIndex(this.chb_RatePreprinted, 0);
			this.pnl_Fill.Controls.SetChildIndex(this.chb_Reconciliation, 0);
			this.pnl_Fill.Controls.SetChildIndex(this.btn_VATGroups, 0);
			this.pnl_Fill.Controls.SetChildIndex(this.pnl_Currency, 0);
			// 
			// de_StartPageNumber
			// 
			this.de_StartPageNumber.Location = new System.Drawing.Point(392, 9);
			// 
			// lbl_StartPageNumber
			// 
			this.lbl_StartPageNumber.Location = new System.Drawing.Point(275, 11);
			// 
			// chb_deductPreviousReports
			// 
			this.chb_deductPreviousReports.AutoSize = true;
			this.chb_deductPreviousReports.Checked = true;
			this.chb_deductPreviousReports.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chb_deductPreviousReports.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chb_deductPreviousReports.Location = new System.Drawing.Point(15, 227);
			this.chb_deductPreviousReports.Name = "chb_deductPreviousReports";
			this.chb_deductPreviousReports.Size = new System.Drawing.Size(145, 18);
			this.chb_deductPreviousReports.TabIndex = 27;
			this.chb_deductPreviousReports.TabStop = false;
			this.chb_deductPreviousReports.Text = "Deduct previous reports";
			this.chb_deductPreviousReports.TextID = 0;
			this.chb_deductPreviousReports.CheckedChanged += new System.EventHandler(this.chb_deductPreviousReports_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lbl_CreatorDetails);
			this.panel1.Controls.Add(this.tb_CreatorDetails);
			this.panel1.Location = new System.Drawing.Point(4, 67);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(458, 36);
			this.panel1.TabIndex = 17;
			// 
			// lbl_CreatorDetails
			// 
			this.lbl_CreatorDetails.AutoEllipsis = true;
			this.lbl_CreatorDetails.Location = new System.Drawing.Point(8, 10);
			this.lbl_CreatorDetails.Name = "lbl_CreatorDetails";
			this.lbl_CreatorDetails.Size = new System.Drawing.Size(130, 18);
			this.lbl_CreatorDetails.TabIndex = 2;
			this.lbl_CreatorDetails.Text = "Creator\'s Detail";
			this.lbl_CreatorDetails.TextID = 0;
			this.lbl_CreatorDetails.TooltipText = "";
			// 
			// tb_CreatorDetails
			// 
			this.tb_CreatorDetails.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tb_CreatorDetails.Location = new System.Drawing.Point(168, 7);
			this.tb_CreatorDetails.Name = "tb_CreatorDetails";
			this.tb_CreatorDetails.Size = new System.Drawing.Size(277, 20);
			this.tb_CreatorDetails.TabIndex = 3;
			// 
			// dates_VAT_Official
			// 
			this.dates_VAT_Official.BackColor = System.Drawing.SystemColors.Control;
			this.dates_VAT_Official.DateFrom = new System.DateTime(2005, 3, 2, 11, 25, 47, 125);
			this.dates_VAT_Official.DateFYFrom = new System.DateTime(((long)(0)));
			this.dates_VAT_Official.DateFYTo = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dates_VAT_Official.DateTo = new System.DateTime(2005, 3, 2, 11, 26, 9, 437);
			this.dates_VAT_Official.IsFiscalYear = false;
			this.dates_VAT_Official.Label = "Whole Fiscal Year";
			this.dates_VAT_Official.Location = new System.Drawing.Point(3, 3);
			this.dates_VAT_Official.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dates_VAT_Official.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dates_VAT_Official.Name = "dates_VAT_Official";
			this.dates_VAT_Official.Size = new System.Drawing.Size(525, 64);
			this.dates_VAT_Official.TabIndex = 16;
			// 
			// chb_EmptyBlank
			// 
			this.chb_EmptyBlank.AutoSize = true;
			this.chb_EmptyBlank.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chb_EmptyBlank.Location = new System.Drawing.Point(15, 248);
			this.chb_EmptyBlank.Name = "chb_EmptyBlank";
			this.chb_EmptyBlank.Size = new System.Drawing.Size(129, 18);
			this.chb_EmptyBlank.TabIndex = 26;
			this.chb_EmptyBlank.TabStop = false;
			this.chb_EmptyBlank.Text = "Print on Official Form";
			this.chb_EmptyBlank.TextID = 0;
			this.chb_EmptyBlank.CheckedChanged += new System.EventHandler(this.chb_EmptyBlank_CheckedChanged);
			// 
			// lbl_OffsetLeft
			// 
			this.lbl_OffsetLeft.AutoEllipsis = true;
			this.lbl_OffsetLeft.AutoSize = true;
			this.lbl_OffsetLeft.Location = new System.Drawing.Point(37, 279);
			this.lbl_OffsetLeft.Name = "lbl_OffsetLeft";
			this.lbl_OffsetLeft.Size = new System.Drawing.Size(52, 13);
			this.lbl_OffsetLeft.TabIndex = 28;
			this.lbl_OffsetLeft.Text = "Offset left";
			this.lbl_OffsetLeft.TextID = 0;
			this.lbl_OffsetLeft.TooltipText = "";
			// 
			// lbl_OffsetTop
			// 
			this.lbl_OffsetTop.AutoEllipsis = true;
			this.lbl_OffsetTop.AutoSize = true;
			this.lbl_OffsetTop.Location = new System.Drawing.Point(37, 301);
			this.lbl_OffsetTop.Name = "lbl_OffsetTop";
			this.lbl_OffsetTop.Size = new System.Drawing.Size(53, 13);
			this.lbl_OffsetTop.TabIndex = 29;
			this.lbl_OffsetTop.Text = "Offset top";
			this.lbl_OffsetTop.TextID = 0;
			this.lbl_OffsetTop.TooltipText = "";
			// 
			// tb_OffsetLeft
			// 
			this.tb_OffsetLeft.AllowPaste = true;
			this.tb_OffsetLeft.Enabled = false;
			this.tb_OffsetLeft.InputType = PelriDor.TzInputType.Numeric;
			this.tb_OffsetLeft.Location = new System.Drawing.Point(132, 276);
			this.tb_OffsetLeft.Name = "tb_OffsetLeft";
			this.tb_OffsetLeft.Size = new System.Drawing.Size(55, 20);
			this.tb_OffsetLeft.TabIndex = 30;
			this.tb_OffsetLeft.Text = "0";
			this.tb_OffsetLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// tb_OffsetTop
			// 
			this.tb_OffsetTop.AllowPaste = true;
			this.tb_OffsetTop.Enabled = false;
			this.tb_OffsetTop.InputType = PelriDor.TzInputType.Numeric;
			this.tb_OffsetTop.Location = new System.Drawing.Point(132, 298);
			this.tb_OffsetTop.Name = "tb_OffsetTop";
			this.tb_OffsetTop.Size = new System.Drawing.Size(55, 20);
			this.tb_OffsetTop.TabIndex = 31;
			this.tb_OffsetTop.Text = "0";
			this.tb_OffsetTop.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lbl_unit_offsetLeft
			// 
			this.lbl_unit_offsetLeft.AutoEllipsis = true;
			this.lbl_unit_offsetLeft.AutoSize = true;
			this.lbl_unit_offsetLeft.Location = new System.Drawing.Point(193, 279);
			this.lbl_unit_offsetLeft.Name = "lbl_unit_offsetLeft";
			this.lbl_unit_offsetLeft.Size = new System.Drawing.Size(23, 13);
			this.lbl_unit_offsetLeft.TabIndex = 32;
			this.lbl_unit_offsetLeft.Text = "mm";
			this.lbl_unit_offsetLeft.TextID = 0;
			this.lbl_unit_offsetLeft.TooltipText = "";
			// 
			// lbl_unit_offsetTop
			// 
			this.lbl_unit_offsetTop.AutoEllipsis = true;
			this.lbl_unit_offsetTop.AutoSize = true;
			this.lbl_unit_offsetTop.Location = new System.Drawing.Point(193, 301);
			this.lbl_unit_offsetTop.Name = "lbl_unit_offsetTop";
			this.lbl_unit_offsetTop.Size = new System.Drawing.Size(23, 13);
			this.lbl_unit_offsetTop.TabIndex = 33;
			this.lbl_unit_offsetTop.Text = "mm";
			this.lbl_unit_offsetTop.TextID = 0;
			this.lbl_unit_offsetTop.TooltipText = "";
			// 
			// chb_RatePreprinted
			// 
			this.chb_RatePreprinted.AutoSize = true;
			this.chb_RatePreprinted.Enabled = false;
			this.chb_RatePreprinted.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chb_RatePreprinted.Location = new System.Drawing.Point(277, 248);
			this.chb_RatePreprinted.Name = "chb_RatePreprinted";
			this.chb_RatePreprinted.Size = new System.Drawing.Size(105, 18);
			this.chb_RatePreprinted.TabIndex = 34;
			this.chb_RatePreprinted.TabStop = false;
			this.chb_RatePreprinted.Text = "Rate preprinted";
			this.chb_RatePreprinted.TextID = 0;
			// 
			// chb_Reconciliation
			// 
			this.chb_Reconciliation.AutoSize = true;
			this.chb_Reconciliation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chb_Reconciliation.Location = new System.Drawing.Point(277, 227);
			this.chb_Reconciliation.Name = "chb_Reconciliation";
			this.chb_Reconciliation.Size = new System.Drawing.Size(99, 18);
			this.chb_Reconciliation.TabIndex = 35;
			this.chb_Reconciliation.TabStop = false;
			this.chb_Reconciliation.Text = "Reconciliation";
			this.chb_Reconciliation.TextID = 0;
			// 
			// btn_VATGroups
			// 
			this.btn_VATGroups.BackColor = System.Drawing.SystemColors.Control;
			this.btn_VATGroups.Location = new System.Drawing.Point(273, 200);
			this.btn_VATGroups.Name = "btn_VATGroups";
			this.btn_VATGroups.Size = new System.Drawing.Size(176, 23);
			this.btn_VATGroups.TabIndex = 36;
			this.btn_VATGroups.Text = "VAT Groups";
			this.btn_VATGroups.TextID = 0;
			this.btn_VATGroups.TooltipText = "";
			this.btn_VATGroups.UseVisualStyleBackColor = false;
			this.btn_VATGroups.Click += new System.EventHandler(this.btn_VATGroups_Click);
			// 
			// pnl_Currency
			// 
			this.pnl_Currency.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pnl_Currency.Controls.Add(this.chb_UseFixedRate);
			this.pnl_Currency.Controls.Add(this.tb_ExchangeRate);
			this.pnl_Currency.Controls.Add(this.lbl_ExchangeRate);
			this.pnl_Currency.Controls.Add(this.cmb_Currency);
			this.pnl_Currency.Controls.Add(this.lbl_Currency);
			this.pnl_Currency.Location = new System.Drawing.Point(4, 104);
			this.pnl_Currency.Name = "pnl_Currency";
			this.pnl_Currency.Size = new System.Drawing.Size(440, 90);
			this.pnl_Currency.TabIndex = 37;
			// 
			// chb_UseFixedRate
			// 
			this.chb_UseFixedRate.AutoSize = true;
			this.chb_UseFixedRate.Location = new System.Drawing.Point(11, 35);
			this.chb_UseFixedRate.Name = "chb_UseFixedRate";
			this.chb_UseFixedRate.Size = new System.Drawing.Size(91, 17);
			this.chb_UseFixedRate.TabIndex = 4;
			this.chb_UseFixedRate.TabStop = false;
			this.chb_UseFixedRate.Text = "Use fixed rate";
			this.chb_UseFixedRate.TextID = 0;
			this.chb_UseFixedRate.UseVisualStyleBackColor = true;
			this.chb_UseFixedRate.CheckedChanged += new System.EventHandler(this.chb_UseFixedRate_CheckedChanged);
			// 
			// tb_ExchangeRate
			// 
			this.tb_ExchangeRate.AllowPaste = true;
			this.tb_ExchangeRate.Enabled = false;
			this.tb_ExchangeRate.InputType = PelriDor.TzInputType.DecimalUnbounded;
			this.tb_ExchangeRate.Location = new System.Drawing.Point(128, 61);
			this.tb_ExchangeRate.Name = "tb_ExchangeRate";
			this.tb_ExchangeRate.Size = new System.Drawing.Size(84, 20);
			this.tb_ExchangeRate.TabIndex = 3;
			this.tb_ExchangeRate.Text = "1,000000";
			this.tb_ExchangeRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lbl_ExchangeRate
			// 
			this.lbl_ExchangeRate.AutoEllipsis = true;
			this.lbl_ExchangeRate.AutoSize = true;
			this.lbl_ExchangeRate.Enabled = false;
			this.lbl_ExchangeRate.Location = new System.Drawing.Point(19, 64);
			this.lbl_ExchangeRate.Name = "lbl_ExchangeRate";
			this.lbl_ExchangeRate.Size = new System.Drawing.Size(81, 13);
			this.lbl_ExchangeRate.TabIndex = 2;
			this.lbl_ExchangeRate.Text = "Exchange Rate";
			this.lbl_ExchangeRate.TextID = 0;
			this.lbl_ExchangeRate.TooltipText = "";
			// 
			// cmb_Currency
			// 
			this.cmb_Currency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_Currency.FormattingEnabled = true;
			this.cmb_Currency.IsLocalizableItems = true;
			this.cmb_Currency.Location = new System.Drawing.Point(128, 8);
			this.cmb_Currency.Name = "cmb_Currency";
			this.cmb_Currency.Size = new System.Drawing.Size(84, 21);
			this.cmb_Currency.TabIndex = 1;
			this.cmb_Currency.SelectedIndexChanged += new System.EventHandler(this.cmb_Currency_SelectedIndexChanged);
			// 
			// lbl_Currency
			// 
			this.lbl_Currency.AutoEllipsis = true;
			this.lbl_Currency.AutoSize = true;
			this.lbl_Currency.Location = new System.Drawing.Point(8, 11);
			this.lbl_Currency.Name = "lbl_Currency";
			this.lbl_Currency.Size = new System.Drawing.Size(49, 13);
			this.lbl_Currency.TabIndex = 0;
			this.lbl_Currency.Text = "Currency";
			this.lbl_Currency.TextID = 0;
			this.lbl_Currency.TooltipText = "";
			// 
			// TzReportVATOfficialPropertiesControl
			// 
			this.Name = "TzReportVATOfficialPropertiesControl";
			this.Size = new System.Drawing.Size(450, 356);
			this.pnl_Fill.ResumeLayout(false);
			this.pnl_Fill.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(de_StartPageNumber)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.pnl_Currency.ResumeLayout(false);
			this.pnl_Currency.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

		private void cmb_Currency_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Nothing to update while no currency is selected.
			if (cmb_Currency.SelectedIndex == -1)
			{
				return;
			}
			TzCurrencyDataRow currency = (TzCurrencyDataRow)cmb_Currency.SelectedItem;
			bool isSystemCurrency = currency.ID == TzClient.Instance.Client[TzClientFrnFilter.BaseCurrencyFID].IntValue;
			bool visible;
			// The rate controls are hidden for the base currency, and fixed rate is unchecked
			// there so that no rate is saved for it.
			lbl_ExchangeRate.Visible = (visible = !isSystemCurrency);
			tb_ExchangeRate.Visible = visible;
			chb_UseFixedRate.Visible = visible;
			chb_UseFixedRate.Enabled = !isSystemCurrency;
			if (isSystemCurrency)
			{
				chb_UseFixedRate.Checked = false;
			}
			CheckExchangeRateEnabled();
			// The saved rate is restored only for the saved currency with a nonzero saved rate and
			// fixed rate checked; any other selection loads a current rate.
			if (currency.ID == currencyFID && exchangeRate != 0m && chb_UseFixedRate.Checked)
			{
				tb_ExchangeRate.DecimalValue = exchangeRate;
				return;
			}
			decimal rate = 1m;
			// Looks up today's rate by the currency description; if none is found, the row's
			// RateToBase is used, and the initial 1 is overwritten either way.
			if (!TzClient.Instance.FindCurrencyRateIfExist(currency[TzCurrencyFilter.Description].StringTrimValue, DateTime.Today, ref rate))
			{
				rate = currency[TzCurrencyFilter.RateToBase].DecimalValue;
			}
			tb_ExchangeRate.DecimalValue = rate;
		}

		private void CheckExchangeRateEnabled()
		{
			if (cmb_Currency.SelectedIndex != -1)
			{
				TzCurrencyDataRow currency = (TzCurrencyDataRow)cmb_Currency.SelectedItem;
				bool isSystemCurrency = currency.ID == TzClient.Instance.Client[TzClientFrnFilter.BaseCurrencyFID].IntValue;
				// The rate box and its label are editable only when fixed rate is checked and a
				// currency other than the base is selected.
				tb_ExchangeRate.Enabled = (lbl_ExchangeRate.Enabled = (chb_UseFixedRate.Checked && !isSystemCurrency));
			}
		}

		private void chb_UseFixedRate_CheckedChanged(object sender, EventArgs e)
		{
			// Keeps the rate box's enabled state in step with the check box.
			CheckExchangeRateEnabled();
		}
    }
}
