/*
 * Report options panel that loads a date range, two account-inclusion flags and a COA choice from
 * the first row of the base dtFilter table, and writes them back as extra columns of the
 * ReportFilter table. Fill must follow base.Fill, which supplies dtFilter. Save builds on the
 * DataSet and row that base.Save provides. The column names read in Fill match those added in
 * Save, so a saved filter loads again.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DradeRia;
using IxtaVik;
using PelriDor;

namespace PelvaTor
{
    /// <summary>
    /// Summary description for TzReportLiquidityLevelsPropertiesControl.
    /// </summary>
    
    public class TzReportLiquidityLevelsPropertiesControl : TzBaseReportPropertiesControl
    {
		private TzCheckBox chb_Liquidity_IncludeZero;
		private TzDatesFromTo dates_FromTo;
		TzLabel lbl_COA;
		TzComboBox cmb_COA;
		private TzCheckBox chb_Liquidity_IncludeEmpty;

        public TzReportLiquidityLevelsPropertiesControl(TzReportSettingsType reportSettings)  : base(reportSettings)
        {
            InitializeComponent();
			// Both checkboxes go through the base control_ValueChanged handler; the date and COA
			// controls are not hooked here.
			chb_Liquidity_IncludeEmpty.CheckedChanged += new System.EventHandler(control_ValueChanged);
        	chb_Liquidity_IncludeZero.CheckedChanged += new System.EventHandler(control_ValueChanged);
			Localization();
			// Narrows the range to the base fields dtFYFrom and dtFYTo, replacing the designer's
			// 1753 to 9999 bounds.
			dates_FromTo.MinValue = dtFYFrom;
			dates_FromTo.MaxValue = dtFYTo;
			// Overrides the 459 by 184 size set in InitializeComponent.
			this.Size = new Size(470,260);
        }

		public override void Fill(DataSet ds)
		{
			base.Fill(ds);
			// Convert accepts any convertible stored type, but throws InvalidCastException on
			// DBNull.
			dates_FromTo.DateTo = Convert.ToDateTime(dtFilter.Rows[0]["dateUntil"]);
			dates_FromTo.DateFrom = Convert.ToDateTime(dtFilter.Rows[0]["dateFrom"]);
	        chb_Liquidity_IncludeZero.Checked = Convert.ToBoolean(dtFilter.Rows[0]["includeZero"]);
        	chb_Liquidity_IncludeEmpty.Checked = Convert.ToBoolean(dtFilter.Rows[0]["includeEmpty"]);

			// Save writes -1 when nothing was selected, so the combo then ends with no selection
			// unless some coaID is -1.
			int fID = Convert.ToInt32(dtFilter.Rows[0]["coaFID"]);
			DataTable dt = ds.Tables["Coa"];
			cmb_COA.Items.Clear();

			TzCOAInfo coaInfo;
			// Each Coa row becomes a TzCOAInfo item; if several match fID, the last one stays
			// selected.
			foreach (DataRow drrow in dt.Rows)
			{
				coaInfo =  new TzCOAInfo();
				coaInfo.Import(dt, drrow);
				cmb_COA.Items.Add(coaInfo);
				if(fID == coaInfo["coaID"].IntValue)
				{
					cmb_COA.SelectedItem = coaInfo;
				}
			}
			// Cleared after all the assignments above, so a load itself ends with changed false.
			changed = false;
		}

		public override DataSet Save()
		{
			DataSet ds = base.Save();
			DataTable dtfilter = ds.Tables["ReportFilter"];

			// Columns.Add throws if the name already exists, so base.Save must return ReportFilter
			// without these five columns.
			dtfilter.Columns.Add("dateFrom", typeof(DateTime));
		    dtfilter.Columns.Add("dateUntil", typeof(DateTime));
			dtfilter.Columns.Add("includeZero", typeof(bool));
			dtfilter.Columns.Add("includeEmpty", typeof(bool));
        	dtfilter.Columns.Add("coaFID", typeof(int));
			
			row["dateFrom"] = dates_FromTo.DateFrom;
			row["dateUntil"] = dates_FromTo.DateTo;
			row["includeEmpty"] = chb_Liquidity_IncludeEmpty.Checked;
			row["includeZero"] = chb_Liquidity_IncludeZero.Checked;

        	// SelectedIndex is -1 both for an empty list and for no choice; -1 is then stored as
        	// coaFID.
        	if(cmb_COA.SelectedIndex != -1 )
        		row["coaFID"] = ((cmb_COA.SelectedItem as TzCOAInfo)["coaID"].IntValue);
        	else
        		row["coaFID"] = -1;

			return ds;
		}

		public override void Localization()
		{
			base.Localization();
			dates_FromTo.DateFromLabelID = 93037;//From Date:
			dates_FromTo.DateToLabelID = 93038;//To Date:
			dates_FromTo.CheckBoxLabelID = 93039;//Fiscal Year
			chb_Liquidity_IncludeEmpty.TextID = 93005;
			chb_Liquidity_IncludeZero.TextID = 93112;
			lbl_COA.TextID = 93026;//COA
		}

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        	this.chb_Liquidity_IncludeZero = new PelriDor.TzCheckBox();
        	this.chb_Liquidity_IncludeEmpty = new PelriDor.TzCheckBox();
        	this.dates_FromTo = new PelriDor.TzDatesFromTo();
        	this.lbl_COA = new PelriDor.TzLabel();
        	this.cmb_COA = new PelriDor.TzComboBox();
        	this.pnl_Fill.SuspendLayout();
        	((System.ComponentModel.ISupportInitialize)(this.de_StartPageNumber)).BeginInit();
        	this.SuspendLayout();
        	// 
        	// pnl_Fill
        	// 
        	this.pnl_Fill.Controls.Add(this.lbl_COA);
        	this.pnl_Fill.Controls.Add(this.cmb_COA);
        	this.pnl_Fill.Controls.Add(this.dates_FromTo);
        	this.pnl_Fill.Controls.Add(this.chb_Liquidity_IncludeZero);
        	this.pnl_Fill.Controls.Add(this.chb_Liquidity_IncludeEmpty);
        	this.pnl_Fill.Location = new System.Drawing.Point(0, 29);
        	this.pnl_Fill.Size = new System.Drawing.Size(459, 152);
        	this.pnl_Fill.Controls.SetChildIndex(this.chb_Liquidity_IncludeEmpty, 0);
        	this.pnl_Fill.Controls.SetChildIndex(this.chb_Liquidity_IncludeZero, 0);
        	this.pnl_Fill.Controls.SetChildIndex(this.dates_FromTo, 0);
        	this.pnl_Fill.Controls.SetChildIndex(this.cmb_COA, 0);
        	this.pnl_Fill.Controls.SetChildIndex(this.lbl_COA, 0);
        	// 
        	// de_StartPageNumber
        	// 
        	this.de_StartPageNumber.Location = new System.Drawing.Point(398, 8);
        	// 
        	// lbl_StartPageNumber
        	// 
        	this.lbl_StartPageNumber.Location = new System.Drawing.Point(281, 10);
        	// 
        	// chb_Liquidity_IncludeZero
        	// 
        	this.chb_Liquidity_IncludeZero.FlatStyle = System.Windows.Forms.FlatStyle.System;
        	this.chb_Liquidity_IncludeZero.Location = new System.Drawing.Point(3, 127);
        	this.chb_Liquidity_IncludeZero.Name = "chb_Liquidity_IncludeZero";
        	this.chb_Liquidity_IncludeZero.Size = new System.Drawing.Size(322, 24);
        	this.chb_Liquidity_IncludeZero.TabIndex = 45;
        	this.chb_Liquidity_IncludeZero.TabStop = false;
        	this.chb_Liquidity_IncludeZero.Text = "Include Zero Accounts";
        	this.chb_Liquidity_IncludeZero.TextID = 0;
        	// 
        	// chb_Liquidity_IncludeEmpty
        	// 
        	this.chb_Liquidity_IncludeEmpty.FlatStyle = System.Windows.Forms.FlatStyle.System;
        	this.chb_Liquidity_IncludeEmpty.Location = new System.Drawing.Point(3, 100);
        	this.chb_Liquidity_IncludeEmpty.Name = "chb_Liquidity_IncludeEmpty";
        	this.chb_Liquidity_IncludeEmpty.Size = new System.Drawing.Size(324, 24);
        	this.chb_Liquidity_IncludeEmpty.TabIndex = 44;
        	this.chb_Liquidity_IncludeEmpty.TabStop = false;
        	this.chb_Liquidity_IncludeEmpty.Text = "Include Empty Accounts";
        	this.chb_Liquidity_IncludeEmpty.TextID = 0;
        	// 
        	// dates_FromTo
        	// 
        	this.dates_FromTo.BackColor = System.Drawing.SystemColors.Control;
        	this.dates_FromTo.DateFrom = new System.DateTime(2005, 3, 2, 11, 25, 47, 125);
        	this.dates_FromTo.DateFYFrom = new System.DateTime(((long)(0)));
        	this.dates_FromTo.DateFYTo = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
        	this.dates_FromTo.DateTo = new System.DateTime(2005, 3, 2, 11, 26, 9, 437);
        	this.dates_FromTo.IsFiscalYear = false;
        	this.dates_FromTo.Label = "Whole Fiscal Year";
        	this.dates_FromTo.Location = new System.Drawing.Point(0, 30);
        	this.dates_FromTo.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
        	this.dates_FromTo.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
        	this.dates_FromTo.Name = "dates_FromTo";
        	this.dates_FromTo.Size = new System.Drawing.Size(459, 64);
        	this.dates_FromTo.TabIndex = 46;
        	// 
        	// lbl_COA
        	// 
        	this.lbl_COA.AutoEllipsis = true;
        	this.lbl_COA.FlatStyle = System.Windows.Forms.FlatStyle.System;
        	this.lbl_COA.Location = new System.Drawing.Point(9, 6);
        	this.lbl_COA.Name = "lbl_COA";
        	this.lbl_COA.Size = new System.Drawing.Size(100, 23);
        	this.lbl_COA.TabIndex = 53;
        	this.lbl_COA.Text = "COA";
        	this.lbl_COA.TextID = 0;
        	this.lbl_COA.TooltipText = "";
        	// 
        	// cmb_COA
        	// 
        	this.cmb_COA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        	this.cmb_COA.IsLocalizableItems = true;
        	this.cmb_COA.Location = new System.Drawing.Point(115, 3);
        	this.cmb_COA.Name = "cmb_COA";
        	this.cmb_COA.Size = new System.Drawing.Size(248, 21);
        	this.cmb_COA.TabIndex = 54;
        	// 
        	// TzReportLiquidityLevelsPropertiesControl
        	// 
        	this.Name = "TzReportLiquidityLevelsPropertiesControl";
        	this.Size = new System.Drawing.Size(459, 184);
        	this.pnl_Fill.ResumeLayout(false);
        	this.pnl_Fill.PerformLayout();
        	((System.ComponentModel.ISupportInitialize)(this.de_StartPageNumber)).EndInit();
        	this.ResumeLayout(false);
        	this.PerformLayout();
        }
    }
}
