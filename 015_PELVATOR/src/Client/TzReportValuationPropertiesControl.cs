/*
 * Extends the base report properties panel with a valuation date and a daily-rates check box. Fill
 * reads both values from the first filter row. Save writes them into the first ReportFilter row
 * and also into a new one-row ValuationInfo table.
 */
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	public class TzReportValuationPropertiesControl : TzBaseReportPropertiesControl
	{
		private TzDateTimePicker dtp_ValuationDate;
		private TzCheckBox chb_UseDailyRates;
		private TzLabel lbl_ValuationDate;
		public TzReportValuationPropertiesControl(TzReportSettingsType reportSettings)
			:
			base(reportSettings)
		{
			InitializeComponent();

			Localization();

			// Runs after InitializeComponent, so the fiscal-year bounds replace the designer's
			// wide date range.
			dtp_ValuationDate.MaxValue = this.dtFYTo;
			dtp_ValuationDate.MinValue = this.dtFYFrom;

			this.Size = new System.Drawing.Size(400, 200);
		}

		public override void Localization()
		{
			base.Localization();
			lbl_ValuationDate.TextID = 118400;
			chb_UseDailyRates.TextID = 117951;
		}

		public override void Fill(DataSet ds)
		{
			base.Fill(ds);
			// Relies on dtFilter having at least one row with these columns when base.Fill
			// returns.
			dtp_ValuationDate.Value = System.Convert.ToDateTime(this.dtFilter.Rows[0]["valuationDate"]);
			chb_UseDailyRates.Checked = System.Convert.ToBoolean(this.dtFilter.Rows[0]["useDailyRates"]);
		}

		public override DataSet Save()
		{
			DataSet ds = base.Save();
			DataTable tblAdd = ds.Tables["ReportFilter"];
			DataRow row;
			row = tblAdd.Rows[0];
			// Columns.Add throws on an existing name, so the ReportFilter table from base.Save
			// must lack these columns and hold at least one row.
			tblAdd.Columns.Add("valuationDate", typeof(System.DateTime));
			tblAdd.Columns.Add("useDailyRates", typeof(System.Boolean));
			row["valuationDate"] = dtp_ValuationDate.Value;
			row["useDailyRates"] = chb_UseDailyRates.Checked;

			// Tables.Add likewise fails if ValuationInfo already exists, so the set returned by
			// base.Save must not contain it yet.
			tblAdd = ds.Tables.Add("ValuationInfo");
			tblAdd.Columns.Add("valuationDate", typeof(System.DateTime));
			tblAdd.Columns.Add("useDailyRates", typeof(System.Boolean));
			tblAdd.Rows.Add(tblAdd.NewRow());
			tblAdd.Rows[0]["valuationDate"] = dtp_ValuationDate.Value;
			tblAdd.Rows[0]["useDailyRates"] = chb_UseDailyRates.Checked;
			return ds;

		}

		#region Vom Designer erzeugter Code
		private void InitializeComponent()
		{
			this.lbl_ValuationDate = new TzLabel();
			this.dtp_ValuationDate = new TzDateTimePicker();
			this.chb_UseDailyRates = new TzCheckBox();
			this.pnl_Fill.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.de_StartPageNumber)).BeginInit();
			this.SuspendLayout();
			// 
			// pnl_Fill
			// 
			this.pnl_Fill.Controls.Add(this.chb_UseDailyRates);
			this.pnl_Fill.Controls.Add(this.dtp_ValuationDate);
			this.pnl_Fill.Controls.Add(this.lbl_ValuationDate);
			this.pnl_Fill.Controls.SetChildIndex(this.lbl_ValuationDate, 0);
			this.pnl_Fill.Controls.SetChildIndex(this.dtp_ValuationDate, 0);
			this.pnl_Fill.Controls.SetChildIndex(this.chb_UseDailyRates, 0);
			// 
			// lbl_ValuationDate
			// 
			this.lbl_ValuationDate.AutoSize = true;
			this.lbl_ValuationDate.Location = new System.Drawing.Point(15, 3);
			this.lbl_ValuationDate.Name = "lbl_ValuationDate";
			this.lbl_ValuationDate.Size = new System.Drawing.Size(77, 13);
			this.lbl_ValuationDate.TabIndex = 0;
			this.lbl_ValuationDate.Text = "Valuation Date";
			this.lbl_ValuationDate.TextID = 0;
			this.lbl_ValuationDate.TooltipText = "";
			// 
			// dtp_ValuationDate
			// 
			this.dtp_ValuationDate.Location = new System.Drawing.Point(18, 20);
			this.dtp_ValuationDate.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dtp_ValuationDate.MinValue = new System.DateTime(((long)(0)));
			this.dtp_ValuationDate.Name = "dtp_ValuationDate";
			this.dtp_ValuationDate.ReadOnly = false;
			this.dtp_ValuationDate.Size = new System.Drawing.Size(108, 22);
			this.dtp_ValuationDate.TabIndex = 1;
			this.dtp_ValuationDate.Value = new System.DateTime(2009, 4, 9, 0, 0, 0, 0);
			// 
			// chb_UseDailyRates
			// 
			this.chb_UseDailyRates.Anchor = ((AnchorStyles)AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.chb_UseDailyRates.Location = new System.Drawing.Point(18, 52);
			this.chb_UseDailyRates.Name = "chb_UseDailyRates";
			this.chb_UseDailyRates.Size = new System.Drawing.Size(167, 18);
			this.chb_UseDailyRates.TabIndex = 12;
			this.chb_UseDailyRates.TabStop = false;
			this.chb_UseDailyRates.Text = "Use daily rates";
			this.chb_UseDailyRates.TextID = 0;
			this.chb_UseDailyRates.UseVisualStyleBackColor = true;
			// 
			// TzReportValuationPropertiesControl
			// 
			this.Name = "TzReportValuationPropertiesControl";
			this.pnl_Fill.ResumeLayout(false);
			this.pnl_Fill.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.de_StartPageNumber)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
