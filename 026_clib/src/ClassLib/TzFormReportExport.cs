/*
 * A modal dialog that collects report export settings: an export target from the reporting
 * library, an output file path, whether to open the file afterwards and, for HTML archive reports
 * only, whether to save as a local archive and zip it. The constructor stores the default name,
 * directory and report type before building the controls, because InitForm uses them to fill the
 * path box. Choosing a format rewrites the path's extension. The OK button closes the dialog with
 * OK only when the path's directory exists, and the caller then reads the public properties.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using combit.Reporting;

using PelriDor;

using IxtaVik;

namespace TelbeNix
{	
	public class TzFormReportExport : TzForm
	{
		//choose export format
		//choose file
		//Open after export
		//Only for 3.0 -- save in archive
		#region constructor and destructor
		public TzFormReportExport()
		{
			// Required for Windows Form Designer support
		}

		public TzFormReportExport(string defaultDirectory, string reportName, TzReportType reportType) : base(false, true)
		{
			// These fields must be set before InitForm runs, because InitForm combines
			// defaultDirectory and defaultShortFileName into the initial path.
			defaultShortFileName = reportName;
			this.defaultDirectory = defaultDirectory;
			ReportType = reportType;
	
			InitForm();
			chb_SaveAsLocalArchive.CheckedChanged += new EventHandler(chb_SaveAsLocalArchive_CheckedChanged);

			//default button
			AcceptButton = btn_OK;
			CancelButton = btn_Cancel;

			// HTML archive reports get a taller minimum (220 instead of 172) to make room for the
			// two extra checkboxes.
			MinimumSize = (reportType == TzReportType.HTMLArchive) ? new System.Drawing.Size(480, 220) : new Size(480, 172);
			Size = this.MinimumSize;
		}
		#endregion

		#region Init
		protected override void InitForm()
		{
			base.InitForm();

			InitializeComponent();

			// Clearing removes the designer's placeholder strings, so every item is an
			// LLExportExtItem and the casts in ExtItem and the selection handler succeed.
			cmb_ExportFormat.Items.Clear();
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Pdf));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Html));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Rtf));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Csv));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Txt));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Xlsx));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Png));
			
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Tif));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Xml));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Xrm));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.XrmGzip));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.XrmGzipBase64));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Xls));

			// Sorting uses ToString, so items are listed by their upper-case extension text. No
			// item is selected here, so ExtItem stays null until the user picks one.
			cmb_ExportFormat.Sorted = true;

			// Only an empty string falls back to the startup folder; a null directory is passed on
			// unchanged.
			if (defaultDirectory == String.Empty) defaultDirectory = Application.StartupPath;
			tb_FileName.Text = System.IO.Path.Combine(defaultDirectory, defaultShortFileName);
		}

		#endregion Init

		#region  Localization
		protected override void Localization()
		{
			base.Localization();
			TextID = 96650;

			lbl_ExportFormat.TextID = 96651;
			chb_OpenFileAfterExport.TextID = 96652;

			btn_ChooseFile.TextID = 96653;
			btn_OK.TextID = 96654;
			btn_Cancel.TextID = 96655;
			chb_SaveAsLocalArchive.TextID = 96657;
			chb_ZIPfile.TextID = 96658;
		}
		#endregion Localization

		#region Properties
		public LLExportExtItem ExtItem
		{
			get
			{
				if (cmb_ExportFormat.SelectedItem == null) return null;

				return cmb_ExportFormat.SelectedItem as LLExportExtItem;
			}
		}

		public string ShowResult
		{
			get
			{
				// The option is returned as the string "1" or "0", not as a bool.
				return (chb_OpenFileAfterExport.Checked) ? "1" : "0";
			}
		}

		public string ExporterName
		{
			get
			{
				return exporterName;
			}
		}

		public string FullFileName
		{
			get
			{
				return tb_FileName.Text;
			}
		}
		#endregion Properties


		#region Methods
		#endregion Methods

		#region EventHandlers
		private void cmb_ExportFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cmb_ExportFormat.SelectedItem == null) return;
			LLExportExtItem ext = cmb_ExportFormat.SelectedItem as LLExportExtItem;
			
			// Both archive checkboxes appear only when the report is an HTML archive and the
			// displayed format text is "HTML". Hiding chb_ZIPfile raises VisibleChanged, which
			// unchecks it.
			chb_SaveAsLocalArchive.Visible = (ReportType == TzReportType.HTMLArchive &&
                                              cmb_ExportFormat.Text == "HTML");

			chb_ZIPfile.Visible = (ReportType == TzReportType.HTMLArchive &&
				cmb_ExportFormat.Text == "HTML");

            // The directory and base name are kept and only the extension is swapped. For example,
            // "C:\Out\Report.pdf" with an Extention of ".html" becomes "C:\Out\Report.html".
            string fileDir = System.IO.Path.GetDirectoryName(tb_FileName.Text);
            string fileName = System.IO.Path.GetFileNameWithoutExtension(tb_FileName.Text);
			tb_FileName.Text = System.IO.Path.Combine(fileDir, fileName + ext.Extention);
		}

		public bool SaveAsLocalArchive
		{
			get 
			{
				// The format is checked again here, so the box still being checked while another
				// format is selected yields false.
				return (ReportType == TzReportType.HTMLArchive &&
				   ExtItem != null &&
				   ExtItem.target == LlExportTarget.Html &&
					chb_SaveAsLocalArchive.Checked);
			}
		}

		public bool ZIPfile
		{
			get
			{
				return (ReportType == TzReportType.HTMLArchive &&
					ExtItem != null &&
					ExtItem.target == LlExportTarget.Html &&
					chb_ZIPfile.Checked);
			}
		}

		private void btn_ChooseFile_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog sd = new SaveFileDialog())
			{
				// If the path cannot be parsed, the defaults AppPath and "Export" remain. A
				// directory that does not exist also falls back to AppPath.
				string fullPath = tb_FileName.Text.Trim(); 
				string dir = TzTypesSettings.AppPath;
				string fileName = "Export";

				try
				{
					dir = System.IO.Path.GetDirectoryName(fullPath);
					fileName = System.IO.Path.GetFileName(fullPath);
				}
				catch
				{
				}

				if(!Directory.Exists(dir))
				{
					dir = TzTypesSettings.AppPath;
				}

				sd.InitialDirectory = dir;
				sd.FileName = fileName;

				// The filter is built from the selected extension. For example, ".pdf" becomes
				// "pdf" and then "pdf|*.pdf". With no selection, the dialog's filter is left
				// unset.
				string filter = (ExtItem == null) ? String.Empty : ExtItem.Extention;
				if (filter.StartsWith(".")) filter = filter.Remove(0, 1);
				if (filter != String.Empty) sd.Filter = filter + "|*." + filter;

				if (sd.ShowDialog(this) == DialogResult.OK)
				{
					tb_FileName.Text = sd.FileName;
				}
			}
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			// With a missing directory, DialogResult stays unset and the form stays open after the
			// warning. Cancel closes through the button's own DialogResult.
			if (Directory.Exists(System.IO.Path.GetDirectoryName(FullFileName)))
			{
				DialogResult = DialogResult.OK;
			}
			else
			{ 
				MessageBox.Show(TzLocalization.CreateText(96656, "Directory you selected does not exist. Select please correct directory"),
                            TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void chb_SaveAsLocalArchive_CheckedChanged(object sender, EventArgs e)
		{
			// The ZIP option follows the archive option: it is enabled and checked together with
			// it.
			chb_ZIPfile.Enabled = chb_SaveAsLocalArchive.Checked;
			chb_ZIPfile.Checked = chb_SaveAsLocalArchive.Checked;
		}

		private void chb_ZIPfile_VisibleChanged(object sender, EventArgs e)
		{
			// The ZIP handler is attached only while the box is visible and detached when it is
			// hidden.
			if (chb_ZIPfile.Visible)
			{
				chb_ZIPfile.CheckedChanged += new System.EventHandler(chb_ZIPfile_CheckedChanged);
			}
			else
			{
				if (chb_ZIPfile.Checked)
				{
					// Unchecking happens before the handler is detached, so the handler still runs
					// and re-enables the open-after-export option.
					chb_ZIPfile.Checked = false;
				}
				chb_ZIPfile.CheckedChanged -= new System.EventHandler(chb_ZIPfile_CheckedChanged);
			}
		}

		private void chb_ZIPfile_CheckedChanged(object sender, EventArgs e)
		{
			// Zipping and opening the file after export are mutually exclusive: checking ZIP
			// disables and clears the open option.
			chb_OpenFileAfterExport.Enabled = (!chb_ZIPfile.Checked);
			if (chb_ZIPfile.Checked && chb_OpenFileAfterExport.Checked)
			{
				chb_OpenFileAfterExport.Checked = false;
			}
		}
		#endregion EventHandlers

		#region private vars
		private string defaultShortFileName = String.Empty;
		private string exporterName = String.Empty;
		private string defaultDirectory = string.Empty;
		public TzReportType ReportType;
		#endregion private vars

		#region Windows Form Designer generated code

		private TzLabel lbl_ExportFormat;
		public TzComboBox cmb_ExportFormat;
		private TzTextBox tb_FileName;
		private TzButton btn_ChooseFile;
		public TzCheckBox chb_SaveAsLocalArchive;
		public TzCheckBox chb_ZIPfile;
		public TzCheckBox chb_OpenFileAfterExport;
		private System.Windows.Forms.Panel pnl_Bottom;
		private TzButton btn_Cancel;
		private TzButton btn_OK;

		/// <summary>
		/// Wraps one export target; the extension, its description and the displayed text are all
		/// derived from the target.
		/// </summary>
		public class LLExportExtItem
		{
			public readonly LlExportTarget target;

			public string Extention
			{
				get { return TzListLabelUtils.GetExtention(target); }
			}

			public string FileFilter
			{
				get
				{
					return TzListLabelUtils.GetExtentionDescription(target);
				}
			}

			public LLExportExtItem(LlExportTarget target)
			{
				this.target = target;
			}

			public override string ToString()
			{
				// Drops the first character of the extension and upper-cases the rest.
				return Extention.Substring(1).ToUpper();
			}
		}

		/// <summary>
		/// The designer's item list and MinimumSize are later replaced by InitForm and the
		/// constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbl_ExportFormat = new TzLabel();
			this.cmb_ExportFormat = new TzComboBox();
			this.tb_FileName = new TzTextBox();
			this.btn_ChooseFile = new TzButton();
			this.chb_OpenFileAfterExport = new TzCheckBox();
			this.pnl_Bottom = new System.Windows.Forms.Panel();
			this.btn_Cancel = new TzButton();
			this.btn_OK = new TzButton();
			this.chb_SaveAsLocalArchive = new TzCheckBox();
			this.chb_ZIPfile = new TzCheckBox();
			this.pnl_Bottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbl_ExportFormat
			// 
			this.lbl_ExportFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
									| System.Windows.Forms.AnchorStyles.Right)));
			this.lbl_ExportFormat.AutoEllipsis = true;
			this.lbl_ExportFormat.Location = new System.Drawing.Point(8, 12);
			this.lbl_ExportFormat.Name = "lbl_ExportFormat";
			this.lbl_ExportFormat.Size = new System.Drawing.Size(343, 23);
			this.lbl_ExportFormat.TabIndex = 0;
			this.lbl_ExportFormat.Text = "Choose Export Format";
			this.lbl_ExportFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_ExportFormat.TextID = 0;
			this.lbl_ExportFormat.TooltipText = "";
			// 
			// cmb_ExportFormat
			// 
			this.cmb_ExportFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmb_ExportFormat.DropDownHeight = 180;
			this.cmb_ExportFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_ExportFormat.DropDownWidth = 104;
			this.cmb_ExportFormat.IntegralHeight = false;
			this.cmb_ExportFormat.IsLocalizableItems = true;
			this.cmb_ExportFormat.Items.AddRange(new object[] {
			"PDF",
			"HTML",
			"RTF",
			"XML",
			"TIF",
			"XLS"});
			this.cmb_ExportFormat.Location = new System.Drawing.Point(357, 12);
			this.cmb_ExportFormat.Name = "cmb_ExportFormat";
			this.cmb_ExportFormat.Size = new System.Drawing.Size(104, 21);
			this.cmb_ExportFormat.TabIndex = 1;
			this.cmb_ExportFormat.SelectedIndexChanged += new System.EventHandler(this.cmb_ExportFormat_SelectedIndexChanged);
			// 
			// tb_FileName
			// 
			this.tb_FileName.AllowPaste = true;
			this.tb_FileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
									| System.Windows.Forms.AnchorStyles.Right)));
			this.tb_FileName.Location = new System.Drawing.Point(8, 40);
			this.tb_FileName.Name = "tb_FileName";
			this.tb_FileName.ReadOnly = true;
			this.tb_FileName.Size = new System.Drawing.Size(343, 20);
			this.tb_FileName.TabIndex = 2;
			this.tb_FileName.TabStop = false;
			// 
			// btn_ChooseFile
			// 
			this.btn_ChooseFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_ChooseFile.BackColor = System.Drawing.SystemColors.Control;
			this.btn_ChooseFile.Location = new System.Drawing.Point(357, 39);
			this.btn_ChooseFile.Name = "btn_ChooseFile";
			this.btn_ChooseFile.Size = new System.Drawing.Size(104, 23);
			this.btn_ChooseFile.TabIndex = 3;
			this.btn_ChooseFile.Text = "Choose File";
			this.btn_ChooseFile.TextID = 0;
			this.btn_ChooseFile.TooltipText = "";
			this.btn_ChooseFile.UseVisualStyleBackColor = false;
			this.btn_ChooseFile.Click += new System.EventHandler(this.btn_ChooseFile_Click);
			// 
			// chb_OpenFileAfterExport
			// 
			this.chb_OpenFileAfterExport.Location = new System.Drawing.Point(8, 67);
			this.chb_OpenFileAfterExport.Name = "chb_OpenFileAfterExport";
			this.chb_OpenFileAfterExport.Size = new System.Drawing.Size(456, 24);
			this.chb_OpenFileAfterExport.TabIndex = 4;
			this.chb_OpenFileAfterExport.TabStop = false;
			this.chb_OpenFileAfterExport.Text = "Open File after Export";
			this.chb_OpenFileAfterExport.TextID = 0;
			// 
			// pnl_Bottom
			// 
			this.pnl_Bottom.Controls.Add(this.btn_Cancel);
			this.pnl_Bottom.Controls.Add(this.btn_OK);
			this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnl_Bottom.Location = new System.Drawing.Point(0, 149);
			this.pnl_Bottom.Name = "pnl_Bottom";
			this.pnl_Bottom.Size = new System.Drawing.Size(464, 48);
			this.pnl_Bottom.TabIndex = 5;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(357, 13);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(104, 23);
			this.btn_Cancel.TabIndex = 1;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.TextID = 0;
			this.btn_Cancel.TooltipText = "";
			this.btn_Cancel.UseVisualStyleBackColor = false;
			// 
			// btn_OK
			// 
			this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
			this.btn_OK.Location = new System.Drawing.Point(247, 13);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(104, 23);
			this.btn_OK.TabIndex = 0;
			this.btn_OK.Text = "Export";
			this.btn_OK.TextID = 0;
			this.btn_OK.TooltipText = "";
			this.btn_OK.UseVisualStyleBackColor = false;
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// chb_SaveAsLocalArchive
			// 
			this.chb_SaveAsLocalArchive.Location = new System.Drawing.Point(8, 94);
			this.chb_SaveAsLocalArchive.Name = "chb_SaveAsLocalArchive";
			this.chb_SaveAsLocalArchive.Size = new System.Drawing.Size(456, 24);
			this.chb_SaveAsLocalArchive.TabIndex = 6;
			this.chb_SaveAsLocalArchive.TabStop = false;
			this.chb_SaveAsLocalArchive.Text = "Save as local archive";
			this.chb_SaveAsLocalArchive.TextID = 0;
			this.chb_SaveAsLocalArchive.Visible = false;
			// 
			// chb_ZIPfile
			// 
			this.chb_ZIPfile.Location = new System.Drawing.Point(8, 121);
			this.chb_ZIPfile.Name = "chb_ZIPfile";
			this.chb_ZIPfile.Size = new System.Drawing.Size(456, 24);
			this.chb_ZIPfile.TabIndex = 7;
			this.chb_ZIPfile.TabStop = false;
			this.chb_ZIPfile.Text = "ZIP File";
			this.chb_ZIPfile.TextID = 0;
			this.chb_ZIPfile.Visible = false;
			this.chb_ZIPfile.VisibleChanged += new System.EventHandler(this.chb_ZIPfile_VisibleChanged);
			// 
			// TzFormReportExport
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(464, 197);
			this.Controls.Add(this.chb_ZIPfile);
			this.Controls.Add(this.chb_SaveAsLocalArchive);
			this.Controls.Add(this.pnl_Bottom);
			this.Controls.Add(this.chb_OpenFileAfterExport);
			this.Controls.Add(this.btn_ChooseFile);
			this.Controls.Add(this.tb_FileName);
			this.Controls.Add(this.cmb_ExportFormat);
			this.Controls.Add(this.lbl_ExportFormat);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(480, 180);
			this.Name = "TzFormReportExport";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Set Export Options";
			this.pnl_Bottom.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
