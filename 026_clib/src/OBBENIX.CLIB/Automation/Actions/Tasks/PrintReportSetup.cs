/*
 * Edits a report-printing task: report language, report job, output file name, export format and
 * storage target. Setup adds a language combo to the host toolbar, then fills export types,
 * languages, the default name and the storage configuration, using queries through the given
 * manager that are keyed on the task's client. Selecting a language runs the language handler,
 * which loads the report jobs for that language. Each event handler writes its selection straight
 * into the shared settings object, which CanSave validates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TelbeNix;
using PelriDor;
using IxtaVik;

namespace RenvaVex
{
	public class PrintReportSetup : UserControl, IAutomationActionSetup
	{
		#region Members
		/// <summary>
		/// Held while the language list is rebuilt, so the change handlers that the rebuild
		/// triggers keep the saved ReportCollectionID instead of resetting it to -1.
		/// </summary>
		TzEventLocker lockRepLanguage = new TzEventLocker(true);
		IQueryManager _manager;
		PrintReportSettings _settings;
		SetupHelper _helper;
		TzToolStripComboBox cmb_repLang;
		/// <summary>
		/// {0} takes the job edit text: for job "Sales" the name becomes "Sales-[date]", with
		/// [date] kept as literal text.
		/// </summary>
		string reportNameMask = "{0}-[date]";
		DMSType _dmsType = DMSType.FileSystem;
		/// <summary>
		/// This is the last generated default name. CheckReportName overwrites the name box only
		/// while the box still equals this value, so a name the user typed survives a job change.
		/// </summary>
		string defReportName;
		AutomationTask _task;
		/// <summary>
		/// Stays null until the first Setup; it guards adding the toolbar items a single time.
		/// </summary>
		SetupHelper _setupHelper;
		#endregion

		#region Constructor
		public PrintReportSetup()
		{
			InitializeComponent();

			// These two columns fill each job row in RefreshReportCollections; column 0, the name,
			// is the default column.
			var col = new TzColumn("name", "Name");
			col.Width = 130;
			col.CaptionID = 307064;
			be_ReporJob.Columns.Add(col);
			col = new TzColumn("description", "Description");
			col.Width = 160;
			col.CaptionID = 307063;
			be_ReporJob.Columns.Add(col);
			be_ReporJob.DefaultColumnIndex = 0;
			be_ReporJob.ButtonTextID = 307062;
		}
		#endregion

		#region IAutomationActionSetup Members
		public Dictionary<string, Control> Setup(AutomationTask task, ISettings settings, IQueryManager manager, List<string> dbs, SetupHelper helper)
		{
			_helper = helper;
			_manager = manager;
			_task = task;

			//create for each new task, else combobox var stays from another IAutomationActionSetup
			cmb_repLang = new TzToolStripComboBox();
			cmb_repLang.SelectedIndexChanged += cmb_repLanguage_SelectedIndexChanged;

			// Only the first Setup call adds the label and combo to the toolbar.
			if(_setupHelper == null)
			{
				_setupHelper = helper;
				_helper.AddToolbarControl(new TzToolStripLabel { Text = "Report Language" });
				_helper.AddToolbarControl(cmb_repLang);
			}

			_settings = settings as PrintReportSettings;
			tb_ReportName.Text = _settings.ReportName;
			// Export types and languages read from _settings, so it must be set first.
			// CheckReportName comes after the language refresh, which loads the job list that the
			// name is built from.
			FillExportTypes();
			RefreshReportLanguages();
			CheckReportName();
			RefreshConfig();

			return new Dictionary<string, Control>
				{
					{TzLocalization.CreateText(307004, "Reports"), this}
				};
		}

		public string CanSave(AutomationTask task)
		{
			// Returns null when every check passes, otherwise one localized line per failed check.
			// As a side effect it copies the chosen storage's ID and name into the settings.
			var storage = dmsReportSettingsControl.GetReportSettings();
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			if(storage == null)
				text.AppendLine(TzLocalization.CreateText(307013, "Storage not selected"));
			else
			{
				_settings.StorageID = storage.ID;
				_settings.StorageName = storage.Name;
			}

			// -1 is the "no job" value that the change handlers store.
			if(_settings.ReportCollectionID <= 0)
				text.AppendLine(TzLocalization.CreateText(307014, "You must select report job"));

			if(String.IsNullOrWhiteSpace(task.ClientName))
				text.AppendLine(TzLocalization.CreateText(307015, "This task require client, please select one"));

			if(String.IsNullOrWhiteSpace(_settings.ReportName))
				text.AppendLine(TzLocalization.CreateText(307016, "You must specify report name"));

			if(text.Length > 0)
				return text.ToString();

			return null;
		}
		#endregion

		#region RefreshReportLanguages
		void RefreshReportLanguages()
		{
			lockRepLanguage.Lock();
			try
			{
				cmb_repLang.Items.Clear();

				// With no client the combo stays empty, so no job list is loaded either.
				if(String.IsNullOrWhiteSpace(_task.ClientName))
					return;

				using(TzQuery q = new TzQuery(this, TzCommand.ReportLanguage))
				using(TzQuery res = _manager.ProcessQuery(q))
				{
					if(res.Result != TzCommandError.NoError)
						return;

					DataTable dt = res.DS.Tables["RepLanguage"];

					TzRepLanguageDataRow lngItem = null;
					List<TzRepLanguageDataRow> items = new List<TzRepLanguageDataRow>();
					foreach(DataRow row in dt.Rows)
					{
						TzRepLanguageDataRow item = new TzRepLanguageDataRow();
						item.Import(row, false);
						// The row with ID -1 is shown with localized "None" text.
						if(item["repLanguageID"].IntValue == -1)
						{
							item["code"].Value = TzLocalization.CreateText(532800, "None"); //none
							item["name"].Value = TzLocalization.CreateText(532801, "None"); //none
						}

						if(item["repLanguageID"].IntValue == _settings.ReportLanguage)
							lngItem = item;

						items.Add(item);
					}
					cmb_repLang.Items.AddRange(items.ToArray());

					// Falls back to the first row when the saved language is missing. Either
					// assignment raises the change handler while the lock is held, which loads the
					// jobs without clearing the saved job.
					if(lngItem != null)
						cmb_repLang.SelectedItem = lngItem;
					else
						cmb_repLang.SelectedIndex = 0;
				}
			}
			finally { lockRepLanguage.Unlock(); }
		}
		#endregion

		#region RefreshReportCollections
		void RefreshReportCollections()
		{
			// With no language selected there is nothing to filter jobs by.
			if(cmb_repLang.SelectedIndex == -1)
				return;
			be_ReporJob.Items.Clear();

			if(String.IsNullOrWhiteSpace(_task.ClientName))
				return;
			using(TzQuery q = new TzQuery(this, TzCommand.ReportCollection))
			{
				// Query parameters travel as a one-row "Report" table holding the language ID and
				// the client name.
				DataTable dt = q.DS.Tables.Add("Report");
				dt.Columns.Add("repLanguageFID", typeof(int));
				dt.Columns.Add("clientName", typeof(string));
				var row = dt.NewRow();
				row["repLanguageFID"] = (cmb_repLang.SelectedItem as TzRepLanguageDataRow)[TzRepLanguageFilter.RepLanguageID].IntValue;
				row["clientName"] = _task.ClientName;
				dt.Rows.Add(row);

				TzRow selItem = null;
				using(TzQuery res = _manager.ProcessQuery(q))
				{
					TzDataTable rcol = new TzDataTable(res.DS.Tables["ReportCollection"]);
					be_ReporJob.BeginUpdate();
					be_ReporJob.Items.Clear();
					List<TzRow> items = new List<TzRow>();
					foreach(TzDataRow reportCol in rcol.Rows)
					{
						TzRow item = be_ReporJob.NewItem();
						item["name"].Value = reportCol[TzReportCollectionFilter.Name].StringTrimValue;
						item["description"].Value = reportCol[TzReportCollectionFilter.Description].StringTrimValue;
						item.Tag = reportCol;
						items.Add(item);
						if(_settings.ReportCollectionID == reportCol[TzReportCollectionFilter.ReportCollectionID].IntValue)
							selItem = item;
					}
					be_ReporJob.Items.AddRange(items);
					// Stays null when the saved ID is not in the returned list, leaving no job
					// selected.
					be_ReporJob.SelectedItem = selItem;
					be_ReporJob.EndUpdate();
				}
			}
		}
		#endregion

		#region CheckReportName
		void CheckReportName()
		{
			// Example: if the box still shows "A-[date]" and the job changes to "B", it becomes
			// "B-[date]". A custom name is kept, but defReportName still moves to the new default.
			string newRepName = String.Format(reportNameMask, be_ReporJob.EditText);
			if(String.IsNullOrWhiteSpace(tb_ReportName.Text) || tb_ReportName.Text == defReportName)
				tb_ReportName.Text = newRepName;

			defReportName = newRepName;
		}
		#endregion

		#region RefreshConfig
		void RefreshConfig()
		{
			// Reset first, so a missing client or a failed query leaves FileSystem.
			_dmsType = DMSType.FileSystem;
			if(String.IsNullOrWhiteSpace(_task.ClientName))
				return;

			using(TzQuery q = new TzQuery(this, TzCommand.Client))
			{
				DataTable dt = q.DS.Tables.Add("Client");
				dt.Columns.Add("clientName", typeof(string));
				var row = dt.NewRow();
				row["clientName"] = _task.ClientName;
				dt.Rows.Add(row);
				using(TzQuery res = _manager.ProcessQuery(q))
				{
					if(res.Result == TzCommandError.NoError)
					{
						var batchDataTable = res.DS.Tables["Client"];
						// Reads the first returned client row. Its dmsSettings text builds the
						// storage manager, and the saved StorageID picks the storage preselected
						// in the settings control.
						var dmsSettingsString = batchDataTable.Rows[0]["dmsSettings"].ToString();
						_dmsType = (DMSType)(int)batchDataTable.Rows[0]["dmsType"];
						var manager = new DMSManager(dmsSettingsString);
						dmsReportSettingsControl.Init(_manager, manager, manager.FindSettings(_settings.StorageID) as IDMSReportFileSettings);
					}
				}
			}
		}
		#endregion

		#region Exports
		void FillExportTypes()
		{
			cmb_ExportTo.Items.Clear();
			cmb_ExportTo.Items.Add(new TzFormReportExport.LLExportExtItem(combit.Reporting.LlExportTarget.Pdf));
			cmb_ExportTo.Items.Add(new TzFormReportExport.LLExportExtItem(combit.Reporting.LlExportTarget.Html));
			cmb_ExportTo.Items.Add(new TzFormReportExport.LLExportExtItem(combit.Reporting.LlExportTarget.Text));
			cmb_ExportTo.Items.Add(new TzFormReportExport.LLExportExtItem(combit.Reporting.LlExportTarget.Csv));
			cmb_ExportTo.Items.Add(new TzFormReportExport.LLExportExtItem(combit.Reporting.LlExportTarget.Excel12Stream));
			cmb_ExportTo.Items.Add(new TzFormReportExport.LLExportExtItem(combit.Reporting.LlExportTarget.Excel14Stream));
			cmb_ExportTo.Items.Add(new TzFormReportExport.LLExportExtItem(combit.Reporting.LlExportTarget.Excel12DataStream));
			cmb_ExportTo.Items.Add(new TzFormReportExport.LLExportExtItem(combit.Reporting.LlExportTarget.Excel14DataStream));
			cmb_ExportTo.Items.Add(new TzFormReportExport.LLExportExtItem(combit.Reporting.LlExportTarget.Word12Stream));
			cmb_ExportTo.Items.Add(new TzFormReportExport.LLExportExtItem(combit.Reporting.LlExportTarget.Word14Stream));
			cmb_ExportTo.Items.Add(new TzFormReportExport.LLExportExtItem(combit.Reporting.LlExportTarget.Word14OpenXml));
			cmb_ExportTo.Items.Add(new TzFormReportExport.LLExportExtItem(combit.Reporting.LlExportTarget.Svg));
			cmb_ExportTo.Items.Add(new TzFormReportExport.LLExportExtItem(combit.Reporting.LlExportTarget.Rtf));

			// Matches the saved FileType by numeric value; with no match the first entry, PDF, is
			// selected.
			TzFormReportExport.LLExportExtItem export = null;
			foreach(TzFormReportExport.LLExportExtItem item in cmb_ExportTo.Items)
			{
				if((int)item.target == (int)_settings.FileType)
				{
					export = item;
					break;
				}
			}
			if(export != null)
				cmb_ExportTo.SelectedItem = export;
			else
				cmb_ExportTo.SelectedIndex = 0;
		}
		#endregion

		#region Events
		private void cmb_repLanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only a change made by the user clears the job choice, because the job list is
			// filtered by language.
			if(lockRepLanguage.Unlocked)
				_settings.ReportCollectionID = -1;
			_settings.ReportLanguage = (cmb_repLang.SelectedItem as TzRepLanguageDataRow)[TzRepLanguageFilter.RepLanguageID].IntValue;
			RefreshReportCollections();
		}

		private void tb_ReportName_TextChanged(object sender, EventArgs e)
		{
			_settings.ReportName = tb_ReportName.Text;
		}

		private void cmb_ExportTo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Converts between the two target enums by numeric value, the same match
			// FillExportTypes uses.
			_settings.FileType = (ListLabelExportTarget)(cmb_ExportTo.SelectedItem as TzFormReportExport.LLExportExtItem).target;
		}

		private void be_ReporJob_SelectedItemChanged(object sender, EventArgs e)
		{
			if(lockRepLanguage.Unlocked)
			{
				// A null selection stores -1, which CanSave rejects.
				_settings.ReportCollectionID = be_ReporJob.SelectedItem == null ? -1 : (be_ReporJob.SelectedItem.Tag as TzDataRow)[TzReportCollectionFilter.ReportCollectionID].IntValue;
				CheckReportName();
			}
		}
		#endregion

		#region Component Designer generated code
		private System.ComponentModel.IContainer components;
		private TzPanel pn_Adapter;
		private TzPanel panelMain;
		private TzComboBox cmb_ExportTo;
		private TzTextBox tb_ReportName;
		private TzLabel lbl_ReportName;
		private TzButtonEdit be_ReporJob;
		private DMSReportSettingsControl dmsReportSettingsControl;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// pn_Adapter fills the space below the 60-pixel top panel and hosts the storage settings
		/// control.
		/// </summary>
		private void InitializeComponent()
		{
			this.pn_Adapter = new TzPanel();
			this.dmsReportSettingsControl = new DMSReportSettingsControl();
			this.panelMain = new TzPanel();
			this.be_ReporJob = new TzButtonEdit();
			this.cmb_ExportTo = new TzComboBox();
			this.tb_ReportName = new TzTextBox();
			this.lbl_ReportName = new TzLabel();
			this.pn_Adapter.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// pn_Adapter
			// 
			this.pn_Adapter.Controls.Add(this.dmsReportSettingsControl);
			this.pn_Adapter.Dock = DockStyle.Fill;
			this.pn_Adapter.Location = new Point(0, 60);
			this.pn_Adapter.Name = "pn_Adapter";
			this.pn_Adapter.Size = new Size(400, 31);
			this.pn_Adapter.TabIndex = 15;
			// 
			// dmsReportSettingsControl
			// 
			this.dmsReportSettingsControl.Dock = DockStyle.Fill;
			this.dmsReportSettingsControl.Location = new Point(0, 0);
			this.dmsReportSettingsControl.Margin = new Padding(0);
			this.dmsReportSettingsControl.Name = "dmsReportSettingsControl";
			this.dmsReportSettingsControl.Size = new Size(400, 31);
			this.dmsReportSettingsControl.TabIndex = 0;
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.cmb_ExportTo);
			this.panelMain.Controls.Add(this.be_ReporJob);
			this.panelMain.Controls.Add(this.tb_ReportName);
			this.panelMain.Controls.Add(this.lbl_ReportName);
			this.panelMain.Dock = DockStyle.Top;
			this.panelMain.Location = new Point(0, 0);
			this.panelMain.Margin = new Padding(0);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new Size(400, 60);
			this.panelMain.TabIndex = 14;
			// 
			// be_ReporJob
			// 
			this.be_ReporJob.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.be_ReporJob.ButtonText = "Report Job";
			this.be_ReporJob.ButtonWidth = 148;
			this.be_ReporJob.ButtonWidthPercent = 98;
			this.be_ReporJob.Caption = "";
			this.be_ReporJob.DefaultColumnIndex = -1;
			this.be_ReporJob.DefaultValue = null;
			this.be_ReporJob.EditStyle = TzButtonEditStyle.ButtonLeft;
			this.be_ReporJob.EditText = "";
			this.be_ReporJob.FixedButton = true;
			this.be_ReporJob.FlatStyle = FlatStyle.System;
			this.be_ReporJob.IsBindingGrid = false;
			this.be_ReporJob.Location = new Point(1, 1);
			this.be_ReporJob.Name = "be_ReporJob";
			this.be_ReporJob.ReadOnly = false;
			this.be_ReporJob.Selectable = true;
			this.be_ReporJob.SelectedItem = null;
			this.be_ReporJob.Size = new Size(398, 23);
			this.be_ReporJob.TabIndex = 0;
			this.be_ReporJob.UpdateDataHandler = null;
			this.be_ReporJob.Value = null;
			this.be_ReporJob.SelectedItemChanged += new EventHandler(this.be_ReporJob_SelectedItemChanged);
			// 
			// cmb_ExportTo
			// 
			this.cmb_ExportTo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.cmb_ExportTo.FormattingEnabled = true;
			this.cmb_ExportTo.IsLocalizableItems = true;
			this.cmb_ExportTo.Location = new Point(340, 30);
			this.cmb_ExportTo.Name = "cmb_ExportTo";
			this.cmb_ExportTo.Size = new Size(59, 21);
			this.cmb_ExportTo.TabIndex = 3;
			this.cmb_ExportTo.SelectedIndexChanged += new EventHandler(this.cmb_ExportTo_SelectedIndexChanged);
			// 
			// tb_ReportName
			// 
			this.tb_ReportName.AllowPaste = true;
			this.tb_ReportName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.tb_ReportName.Location = new Point(150, 30);
			this.tb_ReportName.Name = "tb_ReportName";
			this.tb_ReportName.Size = new Size(188, 20);
			this.tb_ReportName.TabIndex = 2;
			this.tb_ReportName.TextChanged += new EventHandler(this.tb_ReportName_TextChanged);
			// 
			// lbl_ReportName
			// 
			this.lbl_ReportName.AutoEllipsis = true;
			this.lbl_ReportName.Location = new Point(3, 31);
			this.lbl_ReportName.Name = "lbl_ReportName";
			this.lbl_ReportName.Size = new Size(142, 20);
			this.lbl_ReportName.TabIndex = 1;
			this.lbl_ReportName.Text = "Report Name";
			this.lbl_ReportName.TextAlign = ContentAlignment.MiddleLeft;
			this.lbl_ReportName.TextID = 0;
			this.lbl_ReportName.TooltipText = "";
			// 
			// PrintReportSetup
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.pn_Adapter);
			this.Controls.Add(this.panelMain);
			this.Name = "PrintReportSetup";
			this.Size = new Size(400, 91);
			this.pn_Adapter.ResumeLayout(false);
			this.panelMain.ResumeLayout(false);
			this.panelMain.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
