/*
 * Shows a modal dialog that collects an export target, an output path and a few flags for a List &
 * Label report export. The constructor stores the directory, report name and report type, then
 * InitForm fills the format list and builds a starting path. Saved user settings are loaded during
 * init and saved in DoneForm, but only when a user configuration exists. Changing the format
 * rewrites the path's extension, and the archive and ZIP options only matter for
 * Graph_MemberMembershipEntryReport. The caller reads the public properties after the dialog
 * closes, and OK closes it only when the path's directory exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using combit.ListLabel18;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	#region class TzFormReportExport
	/*=======================================================================*/
	/// <summary>
	/// Form, whereas user can change export format and other settings
	/// </summary>
	/*=======================================================================*/
	public class TzFormReportExport : TzForm
	{
		#region Controls
		private TzLabel lbl_ExportFormat;
		private TzTextBox tb_FileName;
		private TzButton btn_ChooseFile;
		private Panel pnl_Bottom;
		private TzButton btn_Cancel;
		private TzButton btn_OK;
		public TzComboBox cmb_ExportFormat;
		public TzCheckBox chb_SaveAsLocalArchive;
		public TzCheckBox chb_ZIPfile;
		public TzCheckBox chb_ShowFile;
		#endregion

		#region Variables (5)
		/// <summary>
		/// The default short name of the file.
		/// </summary>
		string defaultShortFileName = String.Empty;	

		/// <summary>
		/// The name of the exporter.
		/// </summary>
		string exporterName = String.Empty;

		/// <summary>
		/// Controls whether the archive and ZIP checkboxes can appear and count, and which minimum
		/// size the constructor picks.
		/// </summary>
		public TzReportType ReportType;

		/// <summary>
		/// The file filter.
		/// </summary>
		string fileFilter = String.Empty;

		/// <summary>
		/// An empty value is replaced with Application.StartupPath in InitForm.
		/// </summary>
		string defaultDirectory = String.Empty;

		#endregion


		#region Constructor and Init
		/// <summary>
		/// Constructor of the Class TzFormReportExport
		/// it is need for localization shapshot
		/// </summary>
		public TzFormReportExport()
			: base()
		{
		}
		/// <summary>
		/// Constructor of the Class TzFormReportExport
		/// </summary>
		/// <param name="reportName">The name of the report.</param>
		public TzFormReportExport(string defaultDirectory, string reportName, TzReportType reportType)
            : base(false, true)
		{
			defaultShortFileName = reportName;
			this.defaultDirectory = defaultDirectory;
			this.ReportType = reportType;

			// This must run before the handler is attached, because the checkbox is created inside
			// InitializeComponent and is null until then.
			InitForm();					
			chb_SaveAsLocalArchive.CheckedChanged += new EventHandler(chb_SaveAsLocalArchive_CheckedChanged);
			this.AcceptButton = btn_OK;
			this.CancelButton = btn_Cancel;
			// The taller size for this report type leaves room for the two extra checkboxes.
			this.MinimumSize = (reportType != TzReportType.Graph_MemberMembershipEntryReport) ? new System.Drawing.Size(300, 172) : new System.Drawing.Size(300, 220);
			this.Size = this.MinimumSize;
		}

		/************************************************************************/
		/// <summary>
		/// form init
		/// </summary>
		/************************************************************************/
		protected override void InitForm()
		{
			base.InitForm();
			InitializeComponent();

			// The designer adds plain strings here, so the list is cleared to make every item an
			// LLExportExtItem, which the selection handler and ExtItem cast to.
			cmb_ExportFormat.Items.Clear();

			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Pdf,			".pdf",		"PDF Files|*.PDF"));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Html,			".html",	"HTML Files|*.HTM"));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Rtf,			".rtf",		"RTF Files|*.RTF"));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Bmp,			".bmp",		"BMP Files|*.BMP"));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.MultiTiff,	".tif",		"Tiff Files|*.TIF"));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Jpeg,			".jpeg",	"JPEG Files|*.JPEG"));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Png,			".png",		"PNG Files|*.PNG"));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Excel,		".xls",		"Excel Files|*.XLS"));
            cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Xlsx,			".xlsx",	"Excel Files|*.XLSX"));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Xps,			".xps",		"XPS Files|*.XPS"));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Mhtml,		".mhtml",	"MHTML Files|*.MHTML"));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Xhtml,		".xhtml",	"XHTML Files|*.XHTML"));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Xml,			".xml",		"XML Files|*.XML"));
			cmb_ExportFormat.Items.Add(new LLExportExtItem(LlExportTarget.Text,			".csv",		"Text CSV Files|*.CSV"));

			// Sorting uses LLExportExtItem.ToString, so the list shows names like BMP, CSV, HTML
			// in alphabetical order.
			cmb_ExportFormat.Sorted = true;

			
			if (defaultDirectory == string.Empty)
				defaultDirectory = Application.StartupPath;

            // For example, "C:\Reports" and "Sales" give "C:\Reports\Sales", which has no
            // extension until a format is selected.
            tb_FileName.Text = Path.Combine(defaultDirectory, defaultShortFileName);
			if (TzClient.UserConfig != null)
				TzClient.UserConfig.ExportReportSettings.Load(this);		
		}

		/// <summary>
		/// Localization
		/// </summary>
		protected override void Localization()
		{			
			base.Localization();
            this.TextID = 96650; 

			// set texts for controls
			lbl_ExportFormat.TextID = 96651;
			chb_ShowFile.TextID = 96652;
			btn_ChooseFile.TextID = 96653;
			btn_OK.TextID = 96654;
			btn_Cancel.TextID = 96655;
			chb_SaveAsLocalArchive.TextID = 96657;
			chb_ZIPfile.TextID = 96658;					
		}




	

		/// <summary>
		/// Persists the dialog's settings before the base class finishes closing the form.
		/// </summary>
		protected override void DoneForm()
		{
			if (TzClient.UserConfig != null)
				TzClient.UserConfig.ExportReportSettings.Save(this);		

			base.DoneForm ();
		}
		
		#endregion


		#region Control Events

		private void cmb_ExportFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cmb_ExportFormat.SelectedItem == null)
				return;

			LLExportExtItem item = cmb_ExportFormat.SelectedItem as LLExportExtItem;

			// This matches only the ".html" item, whose ToString is "HTML", so choosing MHTML or
			// XHTML hides both options.
			chb_SaveAsLocalArchive.Visible = ReportType == TzReportType.Graph_MemberMembershipEntryReport && cmb_ExportFormat.Text == "HTML";
			chb_ZIPfile.Visible = ReportType == TzReportType.Graph_MemberMembershipEntryReport && cmb_ExportFormat.Text == "HTML";

			// The directory and the base name of the current path are kept, and only the extension
			// is swapped.
			string directory = Path.GetDirectoryName(tb_FileName.Text);
			string shortName = Path.GetFileNameWithoutExtension(tb_FileName.Text);

			// For example, "C:\Reports\Sales.pdf" becomes "C:\Reports\Sales.xlsx" when XLSX is
			// chosen.
			tb_FileName.Text = Path.Combine(directory, shortName + item.ext);
		}

		#endregion

		private void btn_ChooseFile_Click(object sender, EventArgs e)
		{	
			using (SaveFileDialog sd = new SaveFileDialog())
			{			
				// These fallbacks stay in place when the current text cannot be split into a
				// directory and a file name, because the catch ignores the error.
				string prevFileName = tb_FileName.Text.Trim();
				string prevPath = TzTypesSettings.AppPath;
				string defFileName = "Export";

				try
				{
					prevPath = Path.GetDirectoryName(prevFileName);
					defFileName = Path.GetFileName(prevFileName);
				}
				catch
				{
				}

				// A missing or unparsable directory falls back to the application path, so the
				// dialog never opens in a folder that does not exist.
				if (!Directory.Exists(prevPath))
				{
					prevPath = TzTypesSettings.AppPath;
				}

				sd.InitialDirectory = prevPath;
				sd.FileName = defFileName;

				
				
				sd.Filter = fileFilter;

				if (sd.ShowDialog(this) == DialogResult.OK)
				{
					tb_FileName.Text = sd.FileName;
				}
			}
		}

		public string ShowResult
		{
			get
			{
				// Returns the flag as the string "1" or "0", not as a bool.
				return chb_ShowFile.Checked ? "1" : "0";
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

		public bool SaveAsLocalArchive
		{
			get
			{
				// Returns false for every other report type, even if the checkbox is checked.
				return ReportType == TzReportType.Graph_MemberMembershipEntryReport && chb_SaveAsLocalArchive.Checked;
			}
		}

		public bool ZIPfile
		{
			get
			{
				return ReportType == TzReportType.Graph_MemberMembershipEntryReport && chb_ZIPfile.Checked;
			}
		}

		public LLExportExtItem ExtItem
		{
			get
			{
				// Returns null when nothing is selected, so callers must check the result before
				// using target or ext.
				if (cmb_ExportFormat.SelectedItem == null)
					return null;

				return cmb_ExportFormat.SelectedItem as LLExportExtItem;
			}
		}

		
		private void btn_OK_Click(object sender, EventArgs e)
		{
			// OK has no DialogResult of its own, so the form stays open and shows a warning when
			// the directory is missing.
			if (Directory.Exists(Path.GetDirectoryName(FullFileName)))
				this.DialogResult = DialogResult.OK;			
			else
				MessageBox.Show(TzLocalization.CreateText(96656, "Directory you selected does not exist. Select please correct directory"), TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);			
		}

		private void chb_SaveAsLocalArchive_CheckedChanged(object sender, EventArgs e)
		{
			// The ZIP option follows the archive option: unchecking the archive box also clears
			// and disables ZIP, and checking it enables and checks ZIP.
			chb_ZIPfile.Enabled = chb_SaveAsLocalArchive.Checked;
			chb_ZIPfile.Checked = chb_SaveAsLocalArchive.Checked;
		}


		#region WinForm Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbl_ExportFormat = new PelriDor.TzLabel();
			this.cmb_ExportFormat = new PelriDor.TzComboBox();
			this.tb_FileName = new PelriDor.TzTextBox();
			this.btn_ChooseFile = new PelriDor.TzButton();
			this.chb_ShowFile = new PelriDor.TzCheckBox();
			this.pnl_Bottom = new System.Windows.Forms.Panel();
			this.btn_Cancel = new PelriDor.TzButton();
			this.btn_OK = new PelriDor.TzButton();
			this.chb_SaveAsLocalArchive = new PelriDor.TzCheckBox();
			this.chb_ZIPfile = new PelriDor.TzCheckBox();
			this.pnl_Bottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbl_ExportFormat
			// 
			this.lbl_ExportFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbl_ExportFormat.AutoEllipsis = false;
			this.lbl_ExportFormat.Location = new System.Drawing.Point(8, 12);
			this.lbl_ExportFormat.Name = "lbl_ExportFormat";
			this.lbl_ExportFormat.Size = new System.Drawing.Size(279, 23);
			this.lbl_ExportFormat.TabIndex = 0;
			this.lbl_ExportFormat.Text = "Choose Export Format";
			this.lbl_ExportFormat.TextID = 0;
			this.lbl_ExportFormat.TooltipText = "";
			// 
			// cmb_ExportFormat
			// 
			this.cmb_ExportFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmb_ExportFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_ExportFormat.IsLocalizableItems = true;
			this.cmb_ExportFormat.Items.AddRange(new object[] {
            "PDF",
            "HTML",
            "RTF",
            "XML",
            "TIF",
            "XLS"});
			this.cmb_ExportFormat.Location = new System.Drawing.Point(293, 9);
			this.cmb_ExportFormat.Name = "cmb_ExportFormat";
			this.cmb_ExportFormat.Size = new System.Drawing.Size(107, 21);
			this.cmb_ExportFormat.TabIndex = 1;
			this.cmb_ExportFormat.SelectedIndexChanged += new System.EventHandler(this.cmb_ExportFormat_SelectedIndexChanged);
			// 
			// tb_FileName
			// 
			this.tb_FileName.AllowPaste = true;
			this.tb_FileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tb_FileName.Location = new System.Drawing.Point(8, 38);
			this.tb_FileName.Name = "tb_FileName";
			this.tb_FileName.ReadOnly = true;
			this.tb_FileName.Size = new System.Drawing.Size(279, 20);
			this.tb_FileName.TabIndex = 2;
			this.tb_FileName.TabStop = false;
			// 
			// btn_ChooseFile
			// 
			this.btn_ChooseFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_ChooseFile.BackColor = System.Drawing.SystemColors.Control;
			this.btn_ChooseFile.Location = new System.Drawing.Point(293, 36);
			this.btn_ChooseFile.Name = "btn_ChooseFile";
			this.btn_ChooseFile.Size = new System.Drawing.Size(107, 23);
			this.btn_ChooseFile.TabIndex = 3;
			this.btn_ChooseFile.Text = "Choose File";
			this.btn_ChooseFile.TextID = 0;
			this.btn_ChooseFile.TooltipText = "";
			this.btn_ChooseFile.UseVisualStyleBackColor = false;
			this.btn_ChooseFile.Click += new System.EventHandler(this.btn_ChooseFile_Click);
			// 
			// chb_ShowFile
			// 
			this.chb_ShowFile.Location = new System.Drawing.Point(8, 67);
			this.chb_ShowFile.Name = "chb_ShowFile";
			this.chb_ShowFile.Size = new System.Drawing.Size(392, 24);
			this.chb_ShowFile.TabIndex = 4;
			this.chb_ShowFile.TabStop = false;
			this.chb_ShowFile.Text = "Open File after Export";
			this.chb_ShowFile.TextID = 0;
			// 
			// pnl_Bottom
			// 
			this.pnl_Bottom.Controls.Add(this.btn_Cancel);
			this.pnl_Bottom.Controls.Add(this.btn_OK);
			this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnl_Bottom.Location = new System.Drawing.Point(0, 149);
			this.pnl_Bottom.Name = "pnl_Bottom";
			this.pnl_Bottom.Size = new System.Drawing.Size(408, 48);
			this.pnl_Bottom.TabIndex = 5;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(320, 16);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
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
			this.btn_OK.Location = new System.Drawing.Point(232, 16);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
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
			this.chb_SaveAsLocalArchive.Size = new System.Drawing.Size(392, 24);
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
			this.chb_ZIPfile.Size = new System.Drawing.Size(392, 24);
			this.chb_ZIPfile.TabIndex = 7;
			this.chb_ZIPfile.TabStop = false;
			this.chb_ZIPfile.Text = "ZIP File";
			this.chb_ZIPfile.TextID = 0;
			this.chb_ZIPfile.Visible = false;
			// 
			// TzFormReportExport
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(408, 197);
			this.Controls.Add(this.chb_ZIPfile);
			this.Controls.Add(this.chb_SaveAsLocalArchive);
			this.Controls.Add(this.pnl_Bottom);
			this.Controls.Add(this.chb_ShowFile);
			this.Controls.Add(this.btn_ChooseFile);
			this.Controls.Add(this.tb_FileName);
			this.Controls.Add(this.cmb_ExportFormat);
			this.Controls.Add(this.lbl_ExportFormat);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(300, 180);
			this.Name = "TzFormReportExport";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Set Export Options";
			this.pnl_Bottom.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
	#endregion


	/*=======================================================================*/
	public class LLExportExtItem
	{
		/// <summary>
		/// Holds the List &amp; Label export target together with the extension (including its
		/// leading dot) and a file-dialog filter string.
		/// </summary>
		public readonly LlExportTarget target;
		public readonly string ext;
		public readonly string fileFilter;


		public LLExportExtItem(LlExportTarget target, string ext, string fileFilter)
		{
			this.target = target;
			this.ext = ext;
			this.fileFilter = fileFilter;
		}

		public override string ToString ()
		{
			// Drops the leading dot and uppercases the rest, so ".xlsx" shows as "XLSX"; ext must
			// be at least one character long.
			return this.ext.Substring(1).ToUpper();
		}
	}
}
