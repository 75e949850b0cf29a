/*
 * Holds the settings panel for a VAT control report: a date range and an "include postings" check
 * box. Fill copies the first row of the base class's dtFilter into these controls.
 * FillReportFilter writes them back into a TzReportFilter_VAT_Control, which GetTableReportFilter
 * turns into a table. Both methods set changed to true.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	public class TzReportVATControlPropertiesControl : TzBaseReportPropertiesControl
	{
		private TzCheckBox chb_InclidePostings;
		private TzDatesFromTo dates_VAT_Control;

		public DateTime VAT_Control_DateTo
		{
			get { return dates_VAT_Control.DateTo; }
		}

		public TzReportVATControlPropertiesControl(TzReportSettingsType reportSettings)
			:
			base(reportSettings)
		{
			InitializeComponent();

			Localization();

			// This runs after InitializeComponent, so these bounds replace the designer's 1753 to
			// 9999 limits with dtFYFrom and dtFYTo.
			dates_VAT_Control.MaxValue = this.dtFYTo;
			dates_VAT_Control.MinValue = this.dtFYFrom;

			// This replaces the 522 by 135 size that InitializeComponent sets.
			this.Size = new System.Drawing.Size(473, 230);
		}

		public override void Fill(DataSet ds)
		{
			base.Fill(ds);
			// This needs base.Fill to leave at least one row in dtFilter, and only row 0 is read.
			dates_VAT_Control.DateTo = Convert.ToDateTime(this.dtFilter.Rows[0]["dateUntil"]);
			dates_VAT_Control.DateFrom = Convert.ToDateTime(this.dtFilter.Rows[0]["dateFrom"]);
			chb_InclidePostings.Checked = Convert.ToBoolean(this.dtFilter.Rows[0]["withDetails"]);

			this.changed = true;
		}

		protected override DataTable GetTableReportFilter()
		{
			TzReportFilter_VAT_Control filter = new TzReportFilter_VAT_Control(this.ReportFilterID, this.filterName);
			FillReportFilter(filter);
			return filter.GetReportFilter();
		}

		protected override void FillReportFilter(TzReportFilter_Base reportFilter)
		{
			base.FillReportFilter(reportFilter);
			// The cast needs a TzReportFilter_VAT_Control, and GetTableReportFilter passes one.
			TzReportFilter_VAT_Control filter = (TzReportFilter_VAT_Control)reportFilter;
			filter.DateUntil = dates_VAT_Control.DateTo;
			filter.DateFrom = dates_VAT_Control.DateFrom;
			filter.WithDetails = chb_InclidePostings.Checked;
			this.changed = true;
		}

		public override void Localization()
		{
			base.Localization();
			this.dates_VAT_Control.DateFromLabelID = 93052;
			this.dates_VAT_Control.DateToLabelID = 93053;
			this.dates_VAT_Control.CheckBoxLabelID = 93054;
			this.chb_InclidePostings.TextID = 93066;
		}

		#region Vom Designer erzeugter Code
		private void InitializeComponent()
		{
			this.chb_InclidePostings = new TzCheckBox();
			this.dates_VAT_Control = new TzDatesFromTo();
			this.pnl_Fill.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnl_Fill
			// 
			this.pnl_Fill.Controls.Add(this.chb_InclidePostings);
			this.pnl_Fill.Controls.Add(this.dates_VAT_Control);
			this.pnl_Fill.Location = new System.Drawing.Point(0, 29);
			this.pnl_Fill.Size = new System.Drawing.Size(522, 106);
			// 
			// de_StartPageNumber
			// 
			this.de_StartPageNumber.Location = new System.Drawing.Point(460, 8);
			// 
			// lbl_StartPageNumber
			// 
			this.lbl_StartPageNumber.Location = new System.Drawing.Point(343, 10);
			// 
			// chb_InclidePostings
			// 
			this.chb_InclidePostings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chb_InclidePostings.Location = new System.Drawing.Point(13, 73);
			this.chb_InclidePostings.Name = "chb_InclidePostings";
			this.chb_InclidePostings.Size = new System.Drawing.Size(522, 24);
			this.chb_InclidePostings.TabIndex = 8;
			this.chb_InclidePostings.TabStop = false;
			this.chb_InclidePostings.Text = "Include Postings";
			this.chb_InclidePostings.TextID = 0;
			// 
			// dates_VAT_Control
			// 
			this.dates_VAT_Control.BackColor = System.Drawing.SystemColors.Control;
			this.dates_VAT_Control.DateFrom = new DateTime(2005, 3, 2, 11, 25, 47, 125);
			this.dates_VAT_Control.DateTo = new DateTime(2005, 3, 2, 11, 26, 9, 437);
			this.dates_VAT_Control.Label = "Whole Fiscal Year";
			this.dates_VAT_Control.Location = new System.Drawing.Point(3, 3);
			this.dates_VAT_Control.MaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dates_VAT_Control.MinValue = new DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dates_VAT_Control.Name = "dates_VAT_Control";
			this.dates_VAT_Control.Size = new System.Drawing.Size(492, 64);
			this.dates_VAT_Control.TabIndex = 7;
			// 
			// TzReportVATControlPropertiesControl
			// 
			this.Name = "TzReportVATControlPropertiesControl";
			this.Size = new System.Drawing.Size(522, 135);
			this.pnl_Fill.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
