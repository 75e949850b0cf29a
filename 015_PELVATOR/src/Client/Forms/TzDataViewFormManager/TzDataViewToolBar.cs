namespace PelvaTor
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Reflection;
	using System.Data;
    using System.Linq;

    using IxtaVik;
	using PelriDor;

	/// <summary>
	/// define a toolbar for data views
	/// </summary>
	public class TzDataViewToolBar : TzToolStrip
	{
        /// <summary>
        /// locker
        /// </summary>
        private TzEventLocker locker = new TzEventLocker(true);
        
        /// <summary>
        /// Name
        /// </summary>
        public string _Name = "MAIN";

        /// <summary>
        /// define enum object for filtering the other report generations
        /// </summary>
        private static TzReportType m_reportType = TzReportType.None;
		
		/// <summary>
		/// define the common report type
		/// </summary>
        public static TzReportType ReportType
        {
            get { return m_reportType; }
            set { m_reportType = value; }
        }

        /// <summary>
        /// the common report id
        /// </summary>
        private static Guid m_reportID = Guid.Empty;
		/// <summary>
		/// define the common report id
		/// </summary>
        public static Guid ReportID
        {
            get { return m_reportID; }
            set { m_reportID = value; }
        }
        
        /// <summary>
        /// m_comboViews
        /// </summary>
        public TzToolStripComboBox m_comboViews;

        /// <summary>
        /// tbtnPrint
        /// </summary>
        public TzToolStripButton m_tbtnPrint;

        /// <summary>
        /// PrintDiff
        /// </summary>
        public TzToolStripDropDownButton m_PrintDiff;
		
		/// <summary>
        /// the dv manager
        /// </summary>
        private TzDataViewManager dvManager;

        /// <summary>
        /// DvManager
        /// </summary>
        public TzDataViewManager DvManager
        {
            get { return dvManager; }
            set
            {
                if (value != dvManager)
                {
                    dvManager = value;
                    Enable(dvManager != null);
                }
            }
        }
        
        /// <summary>
		/// sepPrint
		/// </summary>
        private ToolStripSeparator m_sepPrint;
        
        /// <summary>
        /// btn_Properties
        /// </summary>
        private TzToolStripButton m_btn_Properties;
        
        /// <summary>
        /// btn_Diff
        /// </summary>
        private TzToolStripDropDownButton m_btn_Diff;
        
        /// <summary>
        /// btn_Reset
        /// </summary>
        private TzToolStripButton m_btn_Reset;
        
        /// <summary>
        /// sub toolbar
        /// </summary>
		private TzDataViewToolBar subToolBar;
        
        /// <summary>
        /// isSubToolbar
        /// </summary>
		private bool isSubToolbar;
		
		/// <summary>
		/// IsReportButtonVisible
		/// </summary>
        public bool IsReportButtonVisible
        {
            get { return this.Items.Contains(m_sepPrint); }
        }
        
        /// <summary>
        /// initializes a new instance
        /// </summary>
        public TzDataViewToolBar()
            : this(false)
        {
        }
        
        /// <param name="isSubToolbar">isSubToolbar</param>
        private TzDataViewToolBar(bool isSubToolbar)
        {
            this.isSubToolbar = isSubToolbar;
            InitToolBar();
            if (!this.isSubToolbar)
            {
                CreateSubToolBar();
            }
        }

        /// <summary>
		/// initializes the tool bar
		/// </summary>
        private void InitToolBar()
        {
            Name = isSubToolbar ? "DataViewSubToolBar" : "DataViewToolBar";

            m_btn_Properties = new TzToolStripButton();
            m_btn_Properties.Click += new EventHandler(m_btn_Properties_Click);
            m_btn_Properties.TextID = TzTextID.T255001_DataViewProperties;

            m_btn_Diff = new TzToolStripDropDownButton();

            m_btn_Reset = new TzToolStripButton("Reset");
            m_btn_Reset.Click += new EventHandler(m_btn_Reset_Click);
            m_btn_Reset.TextID = TzTextID.T255011_DefaultView;
            m_btn_Diff.DropDownItems.Add(m_btn_Reset);

            m_comboViews = new TzToolStripComboBox();
            m_comboViews.SelectedIndexChanged += new EventHandler(m_comboViews_SelectedIndexChanged);
            m_comboViews.AutoSize = false;
            m_comboViews.Width = 160;
            m_comboViews.DropDownWidth = 160;

            m_sepPrint = new ToolStripSeparator();

            m_tbtnPrint = new TzToolStripButton("Print", new EventHandler(this.miPrint_OnClick));
            m_tbtnPrint.TextID = TzTextID.T255008_PrintReport;                        
            
            m_tbtnPrint.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_tbtnPrint.Image = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.ReportFrames.ico"));
            
            m_PrintDiff = new TzToolStripDropDownButton();

            Text = "DataViews";
            TextID = TzTextID.T255009_Views;

            Items.Add(m_btn_Properties);
            Items.Add(m_comboViews);

            Enable(false);
        }

		/// <summary>
		/// enables or disables the tool bar
		/// </summary>
		private void Enable(bool value)
		{
			m_comboViews.Enabled = m_tbtnPrint.Enabled = m_PrintDiff.Enabled = m_btn_Reset.Enabled = m_btn_Properties.Enabled = value;

			if (!value)
			{
				m_comboViews.SelectedIndex = -1;
				RemovePrintButtons();
			}
		}
		
		/// <summary>
		/// fills the tool bar
		/// </summary>
		public void FillToolBar()
        {
			if (dvManager == null) { return; }

			m_comboViews.Items.Clear();

			DataRow[] rows = dvManager.DataView.ReportsTable.Select("reportBodyFID = " + dvManager.DataView.ReportBodyFID);
			string reportName = TzLocalization.CreateText(TzTextID.T255008_PrintReport, "Print Report");

			if (rows.Length > 0)
			{
				reportName += ": " + rows[0]["name"]?.ToString();
				reportName = reportName.Trim();
			}


            if (!dvManager.DataView.FilterView)
            {
                Enable(false);
                m_PrintDiff.Enabled = true;
            }
            m_tbtnPrint.Enabled = m_PrintDiff.Enabled = dvManager.DataView.ReportTypes.Length > 0;

            if (Parent == null || this.FindForm() != TzClient.MainForm)
            {
                m_PrintDiff.Enabled = false;
            }

			m_tbtnPrint.Text = reportName;

            int selectIndex = -1;
            foreach (TzDataRow vRow in dvManager.DataView.ViewsTable)
            {
                TzDataViewDataRow viewRow = new TzDataViewDataRow();
                viewRow.Import(vRow);
                TzDataViewState state = (TzDataViewState)viewRow[TzDataViewFilter.State].IntValue;

                if (state == TzDataViewState.None)
                {
                    viewRow[TzDataViewFilter.Criteria].Value = dvManager.NoneFilterString;
                }
                else if (state == TzDataViewState.Static)
                {
                    viewRow[TzDataViewFilter.Criteria].Value = dvManager.StaticFilterString;
                }
                else if (state == TzDataViewState.Temp)
                {
                    viewRow[TzDataViewFilter.Criteria].Value = dvManager.TempFilterString;
                }

                if (viewRow[TzDataViewFilter.State].IntValue == 1)
                {
                    m_comboViews.AddItem(viewRow);
                }
                else
                {
                    m_comboViews.AddItem(viewRow);
                }

				if ((dvManager.DataView.State != TzDataViewState.Custom) && (dvManager.DataView.State == state) ||
					(dvManager.DataView.State == TzDataViewState.Custom) && (dvManager.DataView.ID == viewRow[TzDataViewFilter.Guid].GuidValue))
                    selectIndex = m_comboViews.Items.Count - 1;
            }

            if (selectIndex >= 0)
            {
                // change selected index
                m_comboViews.SelectedIndex = selectIndex;
            }
            else
            {
                m_comboViews.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// searches for dataView with specified state and returns it
        /// </summary>
        /// <param name="state">state</param>
        /// <returns>data row</returns>
        public TzDataRow ContainState(TzDataViewState state)
        {
            foreach (TzToolStripComboItem vItem in m_comboViews.Items)
            {
                TzDataRow vRow = vItem.Tag as TzDataRow;
                if (vRow[TzDataViewFilter.State].IntValue == (int)state)
                {
					return vRow;
                }
            }
            return null;
        }

        /// <summary>
        /// adds buttons for printing
        /// </summary>
        public void AddPrintButtons()
        {
            if (this.Items.Contains(m_sepPrint)) return;

            int index = this.Items.IndexOf(m_comboViews);
            this.Items.Insert(index + 1, m_sepPrint);
            this.Items.Insert(index + 2, m_tbtnPrint);
            this.Items.Insert(index + 3, m_PrintDiff);
        }

        /// <summary>
        /// removes buttons for printing
        /// </summary>
        public void RemovePrintButtons()
        {
            if (!this.Items.Contains(m_sepPrint)) return;

            this.Items.Remove(m_sepPrint);
			this.Items.Remove(m_tbtnPrint);
            this.Items.Remove(m_PrintDiff);
        }
		
        /// <summary>
        /// Copies the settings and the combobox items to the toolbar specified
        /// </summary>
        /// <param name="toolbar">The toolbar to copy to</param>
        public void CopyTo(TzDataViewToolBar toolbar)
        {
            toolbar.locker.Lock();

            if (toolbar.m_comboViews != null)
            {
                toolbar.m_comboViews.Items.Clear();

                foreach (TzToolStripComboItem item in m_comboViews.Items)
                {
                    toolbar.m_comboViews.Items.Add(item);
                }
                toolbar.m_comboViews.SelectedIndex = this.m_comboViews.SelectedIndex;
                toolbar.DvManager = this.dvManager;
            }
            toolbar.locker.Unlock();
        }
        
        /// <summary>
        /// releases resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_btn_Properties != null)
                {
                    m_btn_Properties.Click -= new EventHandler(m_btn_Properties_Click);
                    m_btn_Properties.Dispose();
                    m_btn_Properties = null;
                }
                if (m_btn_Reset != null)
                {
                    m_btn_Reset.Click -= new EventHandler(m_btn_Reset_Click);
                    m_btn_Reset.Dispose();
                    m_btn_Reset = null;
                }
                if (m_comboViews != null)
                {
                    m_comboViews.SelectedIndexChanged -= new EventHandler(m_comboViews_SelectedIndexChanged);
                    m_comboViews.Dispose();
                    m_comboViews = null;
                }
                if (m_tbtnPrint != null)
                {
                    m_tbtnPrint.Dispose();
                    m_tbtnPrint = null;
                }
                if (m_PrintDiff != null)
                {
                    m_PrintDiff.DropDownItems.Clear();
                    m_PrintDiff.Dispose();
                    m_PrintDiff = null;
                }
                dvManager = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Create sub tool bar and subscribe to event handler
        /// </summary>
        private void CreateSubToolBar()
        {
            this.subToolBar = new TzDataViewToolBar(true);
        }

        /// <summary>
        /// get sub tool bar
        /// </summary>
        /// <returns>sub tool bar</returns>
        public TzDataViewToolBar GetSubToolBar()
        {
            return subToolBar;
        }

        /// <summary>
        /// unsubscribe sub tool bar
        /// </summary>
        public void UnSubscribeSubToolBar()
        {
            subToolBar.DvManager = null;
        }
        #region event handler

        /// <summary>
		/// called from control miPrint_Click
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void miPrint_OnClick(object sender, EventArgs e)
		{
			if ((m_PrintDiff.DropDownItems.Count > 0) && (m_PrintDiff.DropDownItems[0].Tag == null))
			{
				m_PrintDiff.DropDownItems[0].PerformClick();
				return;
			}

			TzReportDataRow a_reportRow = dvManager.DataView.GetReportDataRow();

			//-- check validation of report
			if (a_reportRow != null && a_reportRow.Guid != Guid.Empty)
			{
                Guid reportHeaderFID = a_reportRow.Guid;
				TzReportType rt = (TzReportType)a_reportRow[TzReportFilter.TypeID].IntValue;
				bool header = a_reportRow[TzReportFrnFilter.Header].BooleanValue;

				UI ui = TzClient.MainForm.UI;

				ReportType = rt;

				TzClient.ReportManager.PrintReport(
					reportHeaderFID,                                        //-- Report GUID --> for report generation	
					-1,												        //-- Report Body ID -->  actually, not needed            
					null,												    //-- Filter Object --> can be null				
					null,												    //-- Header String --> can be null  
					false,                                                  //-- Default Values --> print actual filter settings in the report
					null,												    //-- Graphic Resources (only for WB/PB Report)				
					null, 												    //-- Graphic Resources (only for WB/PB Report)				
					false,													//-- Export WB/PB Report with REFERENCE
					header,													//-- show header report or not (for summary reports only, used for add watermarks for draft reports)		
					rt,														//-- report type
					TzReportPrintFromSource.DataViewToolbar);				//-- TzReportPrintFromSource (from where we call the print function)
			}
		}

        /// <summary>
        /// called from control comboViews SelectedIndexChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void m_comboViews_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (locker.Locked) return; 

            if (m_comboViews.SelectedIndex >= 0 && dvManager != null)
            {
                if (!dvManager.IsRefreshing)
                {
                    TzDataViewDataRow viewRow = (m_comboViews.SelectedItem as TzToolStripComboItem).Tag as TzDataViewDataRow;

                    dvManager.DataView.State = (TzDataViewState)viewRow[TzDataViewFilter.State].IntValue;
                    dvManager.SaveDataView(viewRow[TzDataViewFilter.Guid].GuidValue);
                }
            }
        }


        /// <summary>
        /// called from control btn_Properties Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void m_btn_Properties_Click(object sender, EventArgs e)
        {
			bool showDataView = true;
			bool resetDataView = false;

			if (dvManager.DataViewMode == TzDataViewMode.Normal &&
				ReportType != TzReportType.None &&
				TzReportUtils.GetReportGroup(ReportType) != TzReportGroup.Other)
			{
				showDataView = false;
				resetDataView = dvManager.OnPropertyFormShow(TzClient.MainForm) == DialogResult.OK;
			}

			if (showDataView == false)
			{
				if (resetDataView)
				{
					dvManager.SaveDataView();
				}
			}
			else
			{
				if (dvManager.OnPropertyFormShow(TzClient.MainForm) == DialogResult.OK)
				{
					dvManager.SaveDataView();
				}
			}
        }

        /// <summary>
        /// called from control btn_Reset Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void m_btn_Reset_Click(object sender, EventArgs e)
        {
            dvManager.DataView.Default = true;
            dvManager.DataView.State = TzDataViewState.None;

            dvManager.ResetDataView();
            dvManager.SaveDataView();
        }

        #endregion
    }
}
