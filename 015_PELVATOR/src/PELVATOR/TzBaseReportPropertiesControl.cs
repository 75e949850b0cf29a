/*
 * Base Windows Forms control for editing a report filter's shared properties: the
 * print-current-date flag, an optional additional title and a hidden start page number.
 * GetProperties sends the report and filter IDs to the client manager and, on success, passes the
 * returned DataSet to Fill, which loads the "ReportFilter" row into the controls. Save goes the
 * other way: GetTableReportFilter builds a TzReportFilter_Base, FillReportFilter copies control
 * values into it, and the resulting table is returned with a one-row "Report" table. The changed
 * flag is set by the checkbox handler and cleared at the end of Fill. Subclasses widen this by
 * overriding the virtual Show properties, Fill and FillReportFilter.
 */
#region using
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using IxtaVik;
using PelriDor;
#endregion

namespace PelvaTor
{

	public class TzBaseReportPropertiesControl : UserControl, IReportPropertyControl
	{
		#region variables

		#region Controls

		protected TzCheckBox chb_PrintCurrentDate;
		protected System.Windows.Forms.Panel pnl_Fill;
		protected System.Windows.Forms.NumericUpDown de_StartPageNumber;
		protected TzLabel lbl_StartPageNumber;

		#endregion

		#region Additional Title

		virtual protected bool ShowAdditionalTitle { get { return false; } }

		#endregion

		#region attributes

		protected DataTable dtFilter;
		protected DataRow row;		// Filter row

		// fiscal and periode dates
		protected System.DateTime dtFYFrom = System.DateTime.Now;
		protected System.DateTime dtFYTo = System.DateTime.Now;
		protected System.DateTime dtPYFrom = System.DateTime.Now;
		protected System.DateTime dtPYTo = System.DateTime.Now;

		protected string filterName = "";

		protected System.Guid reportID = System.Guid.Empty;
		protected int reportFilterID = -1;

		#endregion

		#region Additional Title

		protected TzLabel lbl_AdditionalTitle;
		protected TzTextBox tb_AdditionalTitle;
		protected Panel pnl_AdditionalTitle;
		
		#endregion
		#region toolbar
		protected ToolStrip toolBar;
		#endregion

		#endregion

		public TzBaseReportPropertiesControl()
		{
			this.ReportSettings = TzReportSettingsType.Complete;
			InitializeComponent();
			// ShowPrintCurrentDate is virtual and read inside the constructor, so a subclass
			// override runs before that subclass's own constructor body and must not rely on
			// fields it sets.
			chb_PrintCurrentDate.Visible = this.ShowPrintCurrentDate;
			this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
			// This size replaces the 515x410 set in InitializeComponent, so the control starts
			// compact.
			this.Size = new System.Drawing.Size(320, 120);

			// Runs after InitializeComponent, so it only touches the date fields, not the
			// controls.
			Init();
		}

		public TzBaseReportPropertiesControl(TzReportSettingsType reportSettings)
		{
			this.ReportSettings = reportSettings;
			InitializeComponent();
			chb_PrintCurrentDate.Visible = this.ShowPrintCurrentDate;
			this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);

			chb_PrintCurrentDate.TextID = 93067;
			lbl_StartPageNumber.TextID = 93208;

			this.Size = new System.Drawing.Size(330, 120);

			Init();
		}

		/// <summary>
		/// Replaces the fiscal-year dates with the client's fiscal year when a client instance
		/// exists; otherwise they keep the construction time. The previous-year dates are not
		/// changed here.
		/// </summary>
		private void Init()
		{
			// setting default filter dates

			if (TzClient.Instance != null)
			{
				dtFYFrom = TzClient.Instance.FiscalYear.DateFrom;
				dtFYTo = TzClient.Instance.FiscalYear.DateUntil;
			}
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.pnl_Fill = new Panel();
			this.pnl_AdditionalTitle = new Panel();
			this.lbl_AdditionalTitle = new TzLabel();
			this.tb_AdditionalTitle = new TzTextBox();

			this.chb_PrintCurrentDate = new TzCheckBox();
			this.de_StartPageNumber = new System.Windows.Forms.NumericUpDown();
			this.lbl_StartPageNumber = new TzLabel();
			this.pnl_Fill.SuspendLayout();
			this.pnl_AdditionalTitle.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.de_StartPageNumber)).BeginInit();
			this.SuspendLayout();
			// 
			// pnl_Fill
			// 
			this.pnl_Fill.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
			| AnchorStyles.Left)
			| AnchorStyles.Right)));
			this.pnl_Fill.Controls.Add(this.pnl_AdditionalTitle);
			this.pnl_Fill.Location = new System.Drawing.Point(0, 32);
			this.pnl_Fill.Name = "pnl_Fill";
			this.pnl_Fill.Size = new System.Drawing.Size(515, 376);
			this.pnl_Fill.TabIndex = 0;
			// 
			// pnl_AdditionalTitle
			// 
			this.pnl_AdditionalTitle.Controls.Add(this.lbl_AdditionalTitle);
			this.pnl_AdditionalTitle.Controls.Add(this.tb_AdditionalTitle);
			this.pnl_AdditionalTitle.Dock = DockStyle.Bottom;
			this.pnl_AdditionalTitle.Location = new System.Drawing.Point(0, 345);
			this.pnl_AdditionalTitle.Name = "pnl_AdditionalTitle";
			this.pnl_AdditionalTitle.Size = new System.Drawing.Size(515, 31);
			this.pnl_AdditionalTitle.TabIndex = 9;
			// 
			// lbl_AdditionalTitle
			// 
			this.lbl_AdditionalTitle.AutoEllipsis = true;
			this.lbl_AdditionalTitle.AutoSize = true;
			this.lbl_AdditionalTitle.Location = new System.Drawing.Point(13, 11);
			this.lbl_AdditionalTitle.Name = "lbl_AdditionalTitle";
			this.lbl_AdditionalTitle.Size = new System.Drawing.Size(76, 13);
			this.lbl_AdditionalTitle.TabIndex = 7;
			this.lbl_AdditionalTitle.Text = "Additional Title";
			this.lbl_AdditionalTitle.TextID = 0;
			this.lbl_AdditionalTitle.TooltipText = "";
			// 
			// tb_AdditionalTitle
			// 
			this.tb_AdditionalTitle.AllowPaste = true;
			this.tb_AdditionalTitle.Location = new System.Drawing.Point(116, 8);
			this.tb_AdditionalTitle.Name = "tb_AdditionalTitle";
			this.tb_AdditionalTitle.Size = new System.Drawing.Size(248, 20);
			this.tb_AdditionalTitle.TabIndex = 8;
			// 
			// chb_PrintCurrentDate
			// 
			this.chb_PrintCurrentDate.FlatStyle = FlatStyle.System;
			this.chb_PrintCurrentDate.Location = new System.Drawing.Point(3, 5);
			this.chb_PrintCurrentDate.Name = "chb_PrintCurrentDate";
			this.chb_PrintCurrentDate.Size = new System.Drawing.Size(283, 24);
			this.chb_PrintCurrentDate.TabIndex = 4;
			this.chb_PrintCurrentDate.TabStop = false;
			this.chb_PrintCurrentDate.Text = "Print Current Date";
			this.chb_PrintCurrentDate.TextID = 0;
			this.chb_PrintCurrentDate.CheckedChanged += new EventHandler(control_ValueChanged);
			// 
			// de_StartPageNumber
			// 
			this.de_StartPageNumber.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.de_StartPageNumber.Location = new System.Drawing.Point(457, 8);
			this.de_StartPageNumber.Maximum = new decimal(new int[]
			{
				1000,
				0,
				0,
				0
			});
			this.de_StartPageNumber.Minimum = new decimal(new int[]
			{
				1, 
				0, 
				0, 
				0
			});
			this.de_StartPageNumber.Name = "de_StartPageNumber";
			this.de_StartPageNumber.Size = new System.Drawing.Size(43, 20);
			this.de_StartPageNumber.TabIndex = 5;
			this.de_StartPageNumber.Value = new decimal(new int[]
			{
				1, 
				0, 
				0, 
				0
			});
			this.de_StartPageNumber.Visible = false;
			// 
			// lbl_StartPageNumber
			// 
			this.lbl_StartPageNumber.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.lbl_StartPageNumber.AutoEllipsis = true;
			this.lbl_StartPageNumber.AutoSize = true;
			this.lbl_StartPageNumber.Location = new System.Drawing.Point(340, 10);
			this.lbl_StartPageNumber.Name = "lbl_StartPageNumber";
			this.lbl_StartPageNumber.Size = new System.Drawing.Size(94, 13);
			this.lbl_StartPageNumber.TabIndex = 6;
			this.lbl_StartPageNumber.Text = "Start page number";
			this.lbl_StartPageNumber.TextID = 0;
			this.lbl_StartPageNumber.TooltipText = "";
			this.lbl_StartPageNumber.Visible = false;
			// 
			// TzBaseReportPropertiesControl
			// 
			this.Controls.Add(this.lbl_StartPageNumber);
			this.Controls.Add(this.de_StartPageNumber);
			this.Controls.Add(this.chb_PrintCurrentDate);
			this.Controls.Add(this.pnl_Fill);
			this.Name = "TzBaseReportPropertiesControl";
			this.Size = new System.Drawing.Size(515, 410);
			this.pnl_Fill.ResumeLayout(false);
			this.pnl_AdditionalTitle.ResumeLayout(false);
			this.pnl_AdditionalTitle.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.de_StartPageNumber)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region overrides
		/// <summary>
		/// The parent form's height limits are adjusted here rather than in the constructor because
		/// FindForm only finds a form once the control has been placed on one.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{

			if (!ShowAdditionalTitle)
			{
				pnl_AdditionalTitle.Visible = false;
			}
			else
			{
				Form form = FindForm();
				// Grows both height limits by the panel height (31 in the designer), so a form
				// whose minimum height is 200 gets 231 and the title row fits without squeezing
				// the rest.
				form.MaximumSize = new Size(form.MaximumSize.Width, form.MaximumSize.Height + pnl_AdditionalTitle.Height);
				form.MinimumSize = new Size(form.MinimumSize.Width, form.MinimumSize.Height + pnl_AdditionalTitle.Height);
				// Moving the docked panel to the back of the z-order makes it dock first among
				// pnl_Fill's children, so it keeps the bottom edge when subclasses add other
				// docked controls.
				pnl_AdditionalTitle.SendToBack();
			}

			base.OnLoad(e);
		}
		#endregion

		#region properties

		
		public bool Changed
		{
			get { return this.changed; }
		}


		protected bool changed = false;

		protected TzReportSettingsType m_ReportSettings;
		public TzReportSettingsType ReportSettings
		{
			get
			{
				return this.m_ReportSettings;
			}
			set
			{
				if (value != this.m_ReportSettings)
				{
					this.m_ReportSettings = value;
				}
			}
		}


		public Guid ReportID
		{
			get { return reportID; }
			set { reportID = value; }
		}


		public int ReportFilterID
		{
			get { return reportFilterID; }
			set { reportFilterID = value; }
		}
		#endregion

		#region Methods

		

		/// <summary>
		/// Stores the IDs first so that a later Save sends the same IDs back. Returns false after
		/// showing the query message when the command fails.
		/// </summary>
		public bool GetProperties(Guid reportID, int reportFilterID)
		{
			this.reportID = reportID;
			this.reportFilterID = reportFilterID;

			
			TzQuery q = new TzQuery(this,TzCommand.GetReportProperties);
			DataTable t = q.DS.Tables.Add("report");
			t.Columns.Add("reportID", typeof(System.Guid));
			t.Columns.Add("reportFilterID", typeof(System.Int32));
			DataRow r = t.NewRow();
			r["reportID"] = reportID;
			r["reportFilterID"] = reportFilterID;
			t.Rows.Add(r);

			TzQuery qResult = ((TzBaseClientManager)TzClient.Manager).ProcessQuery(q, false);
			if (qResult.Result == TzCommandError.NoError)
			{
				Fill(qResult.DS);
			}
			else
			{
				TzClient.ShowQueryMessage(qResult);
				return false;
			}

			qResult.Dispose();
			q.Dispose();

			return true;
		}


		/// <summary>
		/// Expects a "ReportFilter" table with at least one row and a non-null Guid in
		/// "dataViewFID"; only the first row is read.
		/// </summary>
		public virtual void Fill(DataSet ds)
		{
			this.dtFilter = ds.Tables["ReportFilter"];

			if (dtFilter.Columns.Contains("name"))
			{
				this.filterName = Convert.ToString(dtFilter.Rows[0]["name"]).Trim();
			}

			if (this.ShowAdditionalTitle && this.dtFilter.Columns.Contains("additionalTitle"))
			{
				this.tb_AdditionalTitle.Text = Convert.ToString(dtFilter.Rows[0]["additionalTitle"]).Trim();
			}
			


			Guid viewGuid = (Guid)dtFilter.Rows[0]["dataViewFID"];
			if (viewGuid != Guid.Empty && TzReportTree.CurrentDataViewManager != null)
			{
				// set current view
				TzReportTree.CurrentDataViewManager.DataView.ID = viewGuid;
				foreach (TzToolStripComboItem item in TzReportTree.toolBar.m_comboViews.Items)
				{
					// Picks the toolbar combo item whose data-view row ID matches the filter's
					// view, so the visible selection follows the view set just above.
					if (((TzDataViewDataRow)item.Tag)[TzDataViewFilter.ID].GuidValue == viewGuid)
					{
						TzReportTree.toolBar.m_comboViews.SelectedItem = item;
						break;
					}
				}
			}

			if (ds.Tables.IndexOf("INFO") != -1)
			{
				ds.Tables.Remove("INFO");
			}
			
			// dtFilter still refers to the removed table, so the reads below keep working.
			ds.Tables.Remove("ReportFilter");

			ds = TzReportUtils.GetReportFilterDataSet(ds);

			
			// Setting Checked raises CheckedChanged, which marks the control as changed.
			this.chb_PrintCurrentDate.Checked = Convert.ToBoolean(dtFilter.Rows[0]["printCurrentDate"]);
			
			// Clears the flag set by loading, so only user edits after Fill count as changes.
			changed = false;
		}


		public virtual DataSet Save()
		{
			DataSet dsResult = new DataSet();

			DataTable t = GetTableReportFilter(); 
			// Keeps the filter row in the shared field for subclasses that work with it after
			// saving.
			row = t.Rows[0];

			// A DataTable can belong to only one DataSet, so GetTableReportFilter must return a
			// table that no other DataSet owns.
			dsResult.Tables.Add(t);

			// adding report
			DataTable tReport = dsResult.Tables.Add("Report");
			tReport.Columns.Add("reportID", typeof(System.Guid));
			tReport.Columns.Add("reportFilterID", typeof(System.Int32));
			DataRow r = tReport.NewRow();
			r["reportID"] = reportID;
			r["reportFilterID"] = reportFilterID;
			tReport.Rows.Add(r);
			
			return dsResult;
		}
		


		/// <summary>
		/// create a TzReportFilter_Base object and call Control methods to save in the filter
		/// </summary>
		protected virtual DataTable GetTableReportFilter()
		{
			TzReportFilter_Base rf = new TzReportFilter_Base(this.ReportFilterID, filterName);
			this.FillReportFilter(rf);

			return rf.GetReportFilter();
		}


		protected virtual void FillReportFilter(TzReportFilter_Base reportFilter)
		{
			reportFilter.PrintCurrentDate = this.chb_PrintCurrentDate.Checked;
			// The title is saved even when its panel is hidden; in that case it is whatever the
			// text box holds, usually empty.
			reportFilter.AdditionalTitle = this.tb_AdditionalTitle.Text.Trim();

		}


		/// <summary>
		/// loads strings from localization
		/// </summary>
		public virtual void Localization()
		{
			chb_PrintCurrentDate.TextID = 93067;
			lbl_AdditionalTitle.TextID = 93256;
		}

		public virtual bool ShowPrintCurrentDate { get { return true; } }

		#region OnShown
		public virtual void OnShown()
		{
		}
		#endregion

		/// <summary>
		/// Wired only to the print-current-date checkbox here; subclasses can attach their own
		/// controls to it.
		/// </summary>
		protected void control_ValueChanged(object sender, System.EventArgs e)
		{
			this.changed = true;
		}

		public virtual void BeforeSave()
		{
		}

		public virtual ToolStrip GetToolBar()
		{
			return toolBar;
		}

		/// <summary>
		/// Explicit interface member that forwards to the control's own Size, so callers using the
		/// interface resize the actual control.
		/// </summary>
		System.Drawing.Size IReportPropertyControl.Size
		{
			get
			{
				return this.Size;
			}
			set
			{
				this.Size = value;
			}
		}
		#endregion
	}
}
