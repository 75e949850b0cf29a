/*
 * Report options panel for a value date, an include-not-authorized flag and six integer day
 * values, numbered 0 to 5. Fill copies them from the first row of the base dtFilter table after
 * base.Fill. Save appends matching columns to the ReportFilter table from base.Save and writes the
 * control values into the base row. The DueWithnDays column names are spelled the same in both
 * methods, so values round-trip.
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
    /// Summary description for TzReportLiquidityPlanningPropertiesControl.
    /// </summary>
    
    public class TzReportLiquidityPlanningPropertiesControl : TzBaseReportPropertiesControl
    {
		private TzCheckBox chb_InclNotAuthorized;
    	/// <summary>
    	/// Each lbl_DueWithinN labels tb_DueWithnDaysN; the designer texts number them 1 to 6.
    	/// </summary>
    	TzTextBox tb_DueWithnDays0;
 	    TzLabel lbl_ValueDate;
 		TzLabel lbl_DueWithin5;
		TzTextBox tb_DueWithnDays5;
		TzLabel lbl_DueWithin4;
		TzTextBox tb_DueWithnDays4;
		TzLabel lbl_DueWithin3;
		TzTextBox tb_DueWithnDays3;
        TzLabel lbl_DueWithin2;
        TzTextBox tb_DueWithnDays2;
        TzLabel lbl_DueWithin1;
        TzTextBox tb_DueWithnDays1;
		TzLabel lbl_DueWithin0;
		TzDateTimePicker dtp_ValueDate;

        public TzReportLiquidityPlanningPropertiesControl(TzReportSettingsType reportSettings)  : base(reportSettings)
        {
            InitializeComponent();
			Localization();
			// Overrides the 322 by 253 designer size.
			this.Size = new Size(330,325);
        }

		public override void Localization()
		{
			base.Localization();
			chb_InclNotAuthorized.TextID = 93189; //Include not authorized for payment invoices
			lbl_ValueDate.TextID = 93190; //Value Date
			// Labels 0 to 5 take consecutive text IDs 93191 to 93196.
			lbl_DueWithin0.TextID = 93191; 
			lbl_DueWithin1.TextID = 93192;
			lbl_DueWithin2.TextID = 93193;
			lbl_DueWithin3.TextID = 93194;
			lbl_DueWithin4.TextID = 93195;
			lbl_DueWithin5.TextID = 93196;
		}

		public override void Fill(DataSet ds)
		{
			// Comes first because the reads below use row 0 of dtFilter.
			base.Fill(ds);
			// These casts unbox, so each column must hold exactly DateTime, bool or int; DBNull or
			// another numeric type throws InvalidCastException.
			dtp_ValueDate.Value = (DateTime)dtFilter.Rows[0]["valueDate"];
			chb_InclNotAuthorized.Checked = (bool)dtFilter.Rows[0]["inclNotAuthorized"];
			tb_DueWithnDays0.IntValue = (int)dtFilter.Rows[0]["DueWithnDays0"];
			tb_DueWithnDays1.IntValue = (int)dtFilter.Rows[0]["DueWithnDays1"];
			tb_DueWithnDays2.IntValue = (int)dtFilter.Rows[0]["DueWithnDays2"];
			tb_DueWithnDays3.IntValue = (int)dtFilter.Rows[0]["DueWithnDays3"];
			tb_DueWithnDays4.IntValue = (int)dtFilter.Rows[0]["DueWithnDays4"];
			tb_DueWithnDays5.IntValue = (int)dtFilter.Rows[0]["DueWithnDays5"];
		}

		public override DataSet Save()
		{
			DataSet ds = base.Save();
			DataTable dtfilter = ds.Tables["ReportFilter"];

			// Columns.Add throws DuplicateNameException if ReportFilter already has one of these
			// names.
			dtfilter.Columns.Add("valueDate", typeof(DateTime));
			dtfilter.Columns.Add("inclNotAuthorized", typeof(bool));
			dtfilter.Columns.Add("DueWithnDays0", typeof(int));
			dtfilter.Columns.Add("DueWithnDays1", typeof(int));
			dtfilter.Columns.Add("DueWithnDays2", typeof(int));
			dtfilter.Columns.Add("DueWithnDays3", typeof(int));
			dtfilter.Columns.Add("DueWithnDays4", typeof(int));
			dtfilter.Columns.Add("DueWithnDays5", typeof(int));
			
			// row comes from the base class; its table needs the columns added above, or the
			// indexer throws.
			row["valueDate"] = dtp_ValueDate.Value;
			row["inclNotAuthorized"] = chb_InclNotAuthorized.Checked;
			// Each IntValue is stored as is; no order among the six values is checked.
			row["DueWithnDays0"] = tb_DueWithnDays0.IntValue;
			row["DueWithnDays1"] = tb_DueWithnDays1.IntValue;
			row["DueWithnDays2"] = tb_DueWithnDays2.IntValue;
			row["DueWithnDays3"] = tb_DueWithnDays3.IntValue;
			row["DueWithnDays4"] = tb_DueWithnDays4.IntValue;
			row["DueWithnDays5"] = tb_DueWithnDays5.IntValue;
			return ds;
		}


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        	this.dtp_ValueDate = new PelriDor.TzDateTimePicker();
        	this.chb_InclNotAuthorized = new PelriDor.TzCheckBox();
        	this.lbl_ValueDate = new PelriDor.TzLabel();
        	this.tb_DueWithnDays0 = new PelriDor.TzTextBox();
        	this.lbl_DueWithin0 = new PelriDor.TzLabel();
        	this.lbl_DueWithin1 = new PelriDor.TzLabel();
        	this.tb_DueWithnDays1 = new PelriDor.TzTextBox();
        	this.lbl_DueWithin2 = new PelriDor.TzLabel();
        	this.tb_DueWithnDays2 = new PelriDor.TzTextBox();
        	this.lbl_DueWithin3 = new PelriDor.TzLabel();
        	this.tb_DueWithnDays3 = new PelriDor.TzTextBox();
        	this.lbl_DueWithin4 = new PelriDor.TzLabel();
        	this.tb_DueWithnDays4 = new PelriDor.TzTextBox();
        	this.lbl_DueWithin5 = new PelriDor.TzLabel();
        	this.tb_DueWithnDays5 = new PelriDor.TzTextBox();
        	this.pnl_Fill.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// pnl_Fill
        	// 
        	this.pnl_Fill.Controls.Add(this.lbl_DueWithin5);
        	this.pnl_Fill.Controls.Add(this.tb_DueWithnDays5);
        	this.pnl_Fill.Controls.Add(this.lbl_DueWithin4);
        	this.pnl_Fill.Controls.Add(this.tb_DueWithnDays4);
        	this.pnl_Fill.Controls.Add(this.lbl_DueWithin3);
        	this.pnl_Fill.Controls.Add(this.tb_DueWithnDays3);
        	this.pnl_Fill.Controls.Add(this.lbl_DueWithin2);
        	this.pnl_Fill.Controls.Add(this.tb_DueWithnDays2);
        	this.pnl_Fill.Controls.Add(this.lbl_DueWithin1);
        	this.pnl_Fill.Controls.Add(this.tb_DueWithnDays1);
        	this.pnl_Fill.Controls.Add(this.lbl_DueWithin0);
        	this.pnl_Fill.Controls.Add(this.tb_DueWithnDays0);
        	this.pnl_Fill.Controls.Add(this.lbl_ValueDate);
        	this.pnl_Fill.Controls.Add(this.chb_InclNotAuthorized);
        	this.pnl_Fill.Controls.Add(this.dtp_ValueDate);
        	this.pnl_Fill.Size = new System.Drawing.Size(322, 218);
        	// 
        	// dtp_ValueDate
        	// 
        	this.dtp_ValueDate.Location = new System.Drawing.Point(138, 28);
        	this.dtp_ValueDate.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
        	this.dtp_ValueDate.MinValue = new System.DateTime(0);
        	this.dtp_ValueDate.Name = "dtp_ValueDate";
        	this.dtp_ValueDate.ReadOnly = false;
        	this.dtp_ValueDate.Size = new System.Drawing.Size(100, 20);
        	this.dtp_ValueDate.TabIndex = 0;
        	this.dtp_ValueDate.Value = new System.DateTime(2008, 4, 24, 0, 0, 0, 0);
        	// 
        	// chb_InclNotAuthorized
        	// 
        	this.chb_InclNotAuthorized.AutoSize = true;
        	this.chb_InclNotAuthorized.Location = new System.Drawing.Point(3, 3);
        	this.chb_InclNotAuthorized.Name = "chb_InclNotAuthorized";
        	this.chb_InclNotAuthorized.Size = new System.Drawing.Size(231, 18);
        	this.chb_InclNotAuthorized.TabIndex = 1;
        	this.chb_InclNotAuthorized.TabStop = false;
        	this.chb_InclNotAuthorized.Text = "Include not authorized for payment invoices";
        	this.chb_InclNotAuthorized.TextID = 0;
        	this.chb_InclNotAuthorized.UseVisualStyleBackColor = true;
        	// 
        	// lbl_ValueDate
        	// 
        	this.lbl_ValueDate.AutoEllipsis = false;
        	this.lbl_ValueDate.AutoSize = true;
        	this.lbl_ValueDate.Location = new System.Drawing.Point(3, 33);
        	this.lbl_ValueDate.Name = "lbl_ValueDate";
        	this.lbl_ValueDate.Size = new System.Drawing.Size(60, 18);
        	this.lbl_ValueDate.TabIndex = 2;
        	this.lbl_ValueDate.Text = "Value Date";
        	this.lbl_ValueDate.TextID = 0;
        	this.lbl_ValueDate.TooltipText = "";
        	// 
        	// tb_DueWithnDays0
        	// 
        	this.tb_DueWithnDays0.AllowPaste = true;
        	this.tb_DueWithnDays0.InputType = PelriDor.TzInputType.InputTypeInteger;
        	this.tb_DueWithnDays0.Location = new System.Drawing.Point(138, 58);
        	this.tb_DueWithnDays0.Name = "tb_DueWithnDays0";
        	this.tb_DueWithnDays0.Size = new System.Drawing.Size(43, 20);
        	this.tb_DueWithnDays0.TabIndex = 3;
        	this.tb_DueWithnDays0.Text = "0";
        	this.tb_DueWithnDays0.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        	// 
        	// lbl_DueWithin0
        	// 
        	this.lbl_DueWithin0.AutoEllipsis = false;
        	this.lbl_DueWithin0.AutoSize = true;
        	this.lbl_DueWithin0.Location = new System.Drawing.Point(3, 61);
        	this.lbl_DueWithin0.Name = "lbl_DueWithin0";
        	this.lbl_DueWithin0.Size = new System.Drawing.Size(91, 18);
        	this.lbl_DueWithin0.TabIndex = 4;
        	this.lbl_DueWithin0.Text = "Due within days 1";
        	this.lbl_DueWithin0.TextID = 0;
        	this.lbl_DueWithin0.TooltipText = "";
        	// 
        	// lbl_DueWithin1
        	// 
        	this.lbl_DueWithin1.AutoEllipsis = false;
        	this.lbl_DueWithin1.AutoSize = true;
        	this.lbl_DueWithin1.Location = new System.Drawing.Point(3, 87);
        	this.lbl_DueWithin1.Name = "lbl_DueWithin1";
        	this.lbl_DueWithin1.Size = new System.Drawing.Size(91, 18);
        	this.lbl_DueWithin1.TabIndex = 7;
        	this.lbl_DueWithin1.Text = "Due within days 2";
        	this.lbl_DueWithin1.TextID = 0;
        	this.lbl_DueWithin1.TooltipText = "";
        	// 
        	// tb_DueWithnDays1
        	// 
        	this.tb_DueWithnDays1.AllowPaste = true;
        	this.tb_DueWithnDays1.InputType = PelriDor.TzInputType.InputTypeInteger;
        	this.tb_DueWithnDays1.Location = new System.Drawing.Point(138, 84);
        	this.tb_DueWithnDays1.Name = "tb_DueWithnDays1";
        	this.tb_DueWithnDays1.Size = new System.Drawing.Size(43, 20);
        	this.tb_DueWithnDays1.TabIndex = 6;
        	this.tb_DueWithnDays1.Text = "0";
        	this.tb_DueWithnDays1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        	// 
        	// lbl_DueWithin2
        	// 
        	this.lbl_DueWithin2.AutoEllipsis = false;
        	this.lbl_DueWithin2.AutoSize = true;
        	this.lbl_DueWithin2.Location = new System.Drawing.Point(3, 113);
        	this.lbl_DueWithin2.Name = "lbl_DueWithin2";
        	this.lbl_DueWithin2.Size = new System.Drawing.Size(91, 18);
        	this.lbl_DueWithin2.TabIndex = 10;
        	this.lbl_DueWithin2.Text = "Due within days 3";
        	this.lbl_DueWithin2.TextID = 0;
        	this.lbl_DueWithin2.TooltipText = "";
        	// 
        	// tb_DueWithnDays2
        	// 
        	this.tb_DueWithnDays2.AllowPaste = true;
        	this.tb_DueWithnDays2.InputType = PelriDor.TzInputType.InputTypeInteger;
        	this.tb_DueWithnDays2.Location = new System.Drawing.Point(138, 110);
        	this.tb_DueWithnDays2.Name = "tb_DueWithnDays2";
        	this.tb_DueWithnDays2.Size = new System.Drawing.Size(43, 20);
        	this.tb_DueWithnDays2.TabIndex = 9;
        	this.tb_DueWithnDays2.Text = "0";
        	this.tb_DueWithnDays2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        	// 
        	// lbl_DueWithin3
        	// 
        	this.lbl_DueWithin3.AutoEllipsis = false;
        	this.lbl_DueWithin3.AutoSize = true;
        	this.lbl_DueWithin3.Location = new System.Drawing.Point(3, 139);
        	this.lbl_DueWithin3.Name = "lbl_DueWithin3";
        	this.lbl_DueWithin3.Size = new System.Drawing.Size(91, 18);
        	this.lbl_DueWithin3.TabIndex = 13;
        	this.lbl_DueWithin3.Text = "Due within days 4";
        	this.lbl_DueWithin3.TextID = 0;
        	this.lbl_DueWithin3.TooltipText = "";
        	// 
        	// tb_DueWithnDays3
        	// 
        	this.tb_DueWithnDays3.AllowPaste = true;
        	this.tb_DueWithnDays3.InputType = PelriDor.TzInputType.InputTypeInteger;
        	this.tb_DueWithnDays3.Location = new System.Drawing.Point(138, 136);
        	this.tb_DueWithnDays3.Name = "tb_DueWithnDays3";
        	this.tb_DueWithnDays3.Size = new System.Drawing.Size(43, 20);
        	this.tb_DueWithnDays3.TabIndex = 12;
        	this.tb_DueWithnDays3.Text = "0";
        	this.tb_DueWithnDays3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        	// 
        	// lbl_DueWithin4
        	// 
        	this.lbl_DueWithin4.AutoEllipsis = false;
        	this.lbl_DueWithin4.AutoSize = true;
        	this.lbl_DueWithin4.Location = new System.Drawing.Point(3, 165);
        	this.lbl_DueWithin4.Name = "lbl_DueWithin4";
        	this.lbl_DueWithin4.Size = new System.Drawing.Size(91, 18);
        	this.lbl_DueWithin4.TabIndex = 16;
        	this.lbl_DueWithin4.Text = "Due within days 5";
        	this.lbl_DueWithin4.TextID = 0;
        	this.lbl_DueWithin4.TooltipText = "";
        	// 
        	// tb_DueWithnDays4
        	// 
        	this.tb_DueWithnDays4.AllowPaste = true;
        	this.tb_DueWithnDays4.InputType = PelriDor.TzInputType.InputTypeInteger;
        	this.tb_DueWithnDays4.Location = new System.Drawing.Point(138, 162);
        	this.tb_DueWithnDays4.Name = "tb_DueWithnDays4";
        	this.tb_DueWithnDays4.Size = new System.Drawing.Size(43, 20);
        	this.tb_DueWithnDays4.TabIndex = 15;
        	this.tb_DueWithnDays4.Text = "0";
        	this.tb_DueWithnDays4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        	// 
        	// lbl_DueWithin5
        	// 
        	this.lbl_DueWithin5.AutoEllipsis = false;
        	this.lbl_DueWithin5.AutoSize = true;
        	this.lbl_DueWithin5.Location = new System.Drawing.Point(3, 191);
        	this.lbl_DueWithin5.Name = "lbl_DueWithin5";
        	this.lbl_DueWithin5.Size = new System.Drawing.Size(91, 18);
        	this.lbl_DueWithin5.TabIndex = 19;
        	this.lbl_DueWithin5.Text = "Due within days 6";
        	this.lbl_DueWithin5.TextID = 0;
        	this.lbl_DueWithin5.TooltipText = "";
        	// 
        	// tb_DueWithnDays5
        	// 
        	this.tb_DueWithnDays5.AllowPaste = true;
        	this.tb_DueWithnDays5.InputType = PelriDor.TzInputType.InputTypeInteger;
        	this.tb_DueWithnDays5.Location = new System.Drawing.Point(138, 188);
        	this.tb_DueWithnDays5.Name = "tb_DueWithnDays5";
        	this.tb_DueWithnDays5.Size = new System.Drawing.Size(43, 20);
        	this.tb_DueWithnDays5.TabIndex = 18;
        	this.tb_DueWithnDays5.Text = "0";
        	this.tb_DueWithnDays5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        	// 
        	// TzReportLiquidityPlanningPropertiesControl
        	// 
        	this.Name = "TzReportLiquidityPlanningPropertiesControl";
        	this.Size = new System.Drawing.Size(322, 253);
        	this.pnl_Fill.ResumeLayout(false);
        	this.pnl_Fill.PerformLayout();
        	this.ResumeLayout(false);
        	this.PerformLayout();

        }
    }
}
