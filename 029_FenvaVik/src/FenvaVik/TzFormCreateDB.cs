/*
 * Collects a database name and a folder from the user and turns them into data and log file paths.
 * The constructor sets both the default and the current folder to the given default, then builds
 * the controls. The "default path" box is then checked, but can only be changed when isLocal is
 * true. Unchecking it opens the folder picker, and the chosen folder becomes DBPath. After Create
 * returns OK, callers read DB, DBDataPath and DBLogPath.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PelriDor;

namespace FenvaVik
{
	public class TzFormCreateDB : TzForm
	{
		#region Components

		private TzButton btn_Create;
		private TzTextBox tb_DataBase;
		private TzLabel lbl_DataBase;
		private TzButton btn_ChoicePath;
		private TzTextBox tb_Location;
		private TzCheckBox chb_DefPath;
		private TzLabel lbl_Location;
		private TzButton btn_Cancel;

		#endregion

		#region Properties

		private string defDBPath = string.Empty;

		private string dbPath = string.Empty;
		public string DBPath
		{
			get
			{
				return this.dbPath;
			}

			set
			{
				this.dbPath = value;
			}
		}

		public string DB
		{
			get
			{
				// Surrounding spaces are trimmed, so " Sales " yields "Sales" in both file paths.
				return this.tb_DataBase.Text.Trim();
			}
		}

		public bool IsDefPath
		{
			get
			{
				return this.chb_DefPath.Checked;
			}
		}

		public string DBDataPath
		{
			get
			{
				// For example, dbPath "C:\Data" and DB "Sales" give "C:\Data\Sales.mdf".
				return Path.Combine(this.dbPath, this.DB + ".mdf");
			}
		}

		public string DBLogPath
		{
			get
			{
				return Path.Combine(this.dbPath, this.DB + "_log.ldf");
			}
		}

		#endregion

		#region Constructors and Destructor

		public TzFormCreateDB(bool isLocal, string dbName, string defDBPath) :
			base(false, true)
		{
			this.defDBPath = defDBPath;
			this.DBPath = defDBPath;
			this.InitForm();
			// This runs after InitializeComponent has hooked CheckedChanged, so the handler fires
			// here: it shows the default folder and disables the folder button.
			this.chb_DefPath.Checked = true;
			this.chb_DefPath.Enabled = isLocal;

			if (!String.IsNullOrEmpty(dbName))
			{
				this.tb_DataBase.Text = dbName;
			}
		}

		#endregion

		#region Private Methods

		protected override void InitForm()
		{
			base.InitForm();

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		protected override void Localization()
		{
			base.Localization();

			//Form
			this.TextID = 265000;

			//Lables
			lbl_DataBase.TextID = 265001;
			lbl_Location.TextID = 265002;

			//CheckBoxs
			chb_DefPath.TextID = 265003;


			//Buttons
			btn_Create.TextID = 265004;
			btn_Cancel.TextID = 520001;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			this.tb_Location.Text = this.DBPath;
			this.chb_DefPath.Checked = true;
		}

		#endregion

		#region Events

		private void btn_ChoicePath_Click(object sender, System.EventArgs e)
		{
			using (FolderBrowserDialog folderDlg = new FolderBrowserDialog())
			{
				folderDlg.SelectedPath = this.DBPath;

				if (folderDlg.ShowDialog() == DialogResult.OK)
				{
					// A cancelled dialog leaves dbPath and the displayed text unchanged.
					this.tb_Location.Text = this.dbPath = (folderDlg.SelectedPath);
				}
			}
		}

		private void chb_DefPath_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.chb_DefPath.Checked)
			{
				this.tb_Location.Text = this.defDBPath;
				this.btn_ChoicePath.Enabled = false;
			}
			else
			{
				this.tb_Location.Text = this.DBPath;
				// The button must be enabled before PerformClick, or the click would not be
				// raised.
				this.btn_ChoicePath.Enabled = true; 
				this.btn_ChoicePath.PerformClick();
			}
		}

		private void btn_Create_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes the modal form. The Cancel button closes it through its
			// own DialogResult.
			this.DialogResult = DialogResult.OK;
		}

		#endregion

		#region Component designer generated code

		/// <summary>
		/// This method is required for Windows.Forms Designer support.
		/// Do not change the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btn_Create = new PelriDor.TzButton();
            this.tb_DataBase = new PelriDor.TzTextBox();
            this.lbl_DataBase = new PelriDor.TzLabel();
            this.btn_ChoicePath = new PelriDor.TzButton();
            this.tb_Location = new PelriDor.TzTextBox();
            this.lbl_Location = new PelriDor.TzLabel();
            this.chb_DefPath = new PelriDor.TzCheckBox();
            this.btn_Cancel = new PelriDor.TzButton();
            this.SuspendLayout();
            // 
            // btn_Create
            // 
            this.btn_Create.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn_Create.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Create.Location = new System.Drawing.Point(51, 89);
            this.btn_Create.Name = "btn_Create";
            this.btn_Create.Size = new System.Drawing.Size(128, 24);
            this.btn_Create.TabIndex = 12;
            this.btn_Create.Text = "Create";
            this.btn_Create.TextID = 0;
            this.btn_Create.TooltipText = "";
            this.btn_Create.UseVisualStyleBackColor = false;
            this.btn_Create.Click += new System.EventHandler(this.btn_Create_Click);
            // 
            // tb_DataBase
            // 
            this.tb_DataBase.AllowPaste = true;
            this.tb_DataBase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_DataBase.Location = new System.Drawing.Point(120, 8);
            this.tb_DataBase.Name = "tb_DataBase";
            this.tb_DataBase.Size = new System.Drawing.Size(252, 20);
            this.tb_DataBase.TabIndex = 11;
            this.tb_DataBase.Text = "Obbenix";
            // 
            // lbl_DataBase
            // 
            this.lbl_DataBase.AutoEllipsis = true;
            this.lbl_DataBase.Location = new System.Drawing.Point(8, 8);
            this.lbl_DataBase.Name = "lbl_DataBase";
            this.lbl_DataBase.Size = new System.Drawing.Size(104, 19);
            this.lbl_DataBase.TabIndex = 10;
            this.lbl_DataBase.Text = "Create Database";
            this.lbl_DataBase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_DataBase.TextID = 0;
            this.lbl_DataBase.TooltipText = "";
            // 
            // btn_ChoicePath
            // 
            this.btn_ChoicePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ChoicePath.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ChoicePath.Location = new System.Drawing.Point(346, 35);
            this.btn_ChoicePath.Name = "btn_ChoicePath";
            this.btn_ChoicePath.Size = new System.Drawing.Size(26, 19);
            this.btn_ChoicePath.TabIndex = 14;
            this.btn_ChoicePath.Text = "...";
            this.btn_ChoicePath.TextID = 0;
            this.btn_ChoicePath.TooltipText = "";
            this.btn_ChoicePath.UseVisualStyleBackColor = false;
            this.btn_ChoicePath.Click += new System.EventHandler(this.btn_ChoicePath_Click);
            // 
            // tb_Location
            // 
            this.tb_Location.AllowPaste = true;
            this.tb_Location.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Location.Location = new System.Drawing.Point(120, 34);
            this.tb_Location.Name = "tb_Location";
            this.tb_Location.ReadOnly = true;
            this.tb_Location.Size = new System.Drawing.Size(220, 20);
            this.tb_Location.TabIndex = 13;
            this.tb_Location.TabStop = false;
            // 
            // lbl_Location
            // 
            this.lbl_Location.AutoEllipsis = true;
            this.lbl_Location.Location = new System.Drawing.Point(8, 34);
            this.lbl_Location.Name = "lbl_Location";
            this.lbl_Location.Size = new System.Drawing.Size(104, 19);
            this.lbl_Location.TabIndex = 15;
            this.lbl_Location.Text = "DataBase Path";
            this.lbl_Location.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Location.TextID = 0;
            this.lbl_Location.TooltipText = "";
            // 
            // chb_DefPath
            // 
            this.chb_DefPath.AutoSize = true;
            this.chb_DefPath.Location = new System.Drawing.Point(120, 60);
            this.chb_DefPath.Name = "chb_DefPath";
            this.chb_DefPath.Size = new System.Drawing.Size(85, 17);
            this.chb_DefPath.TabIndex = 16;
            this.chb_DefPath.TabStop = false;
            this.chb_DefPath.Text = "Default Path";
            this.chb_DefPath.TextID = 0;
            this.chb_DefPath.UseVisualStyleBackColor = true;
            this.chb_DefPath.CheckedChanged += new System.EventHandler(this.chb_DefPath_CheckedChanged);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(206, 89);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(128, 24);
            this.btn_Cancel.TabIndex = 19;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            // 
            // TzFormCreateDB
            // 
            this.AcceptButton = this.btn_Create;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(384, 121);
            this.Controls.Add(this.chb_DefPath);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_ChoicePath);
            this.Controls.Add(this.tb_Location);
            this.Controls.Add(this.lbl_Location);
            this.Controls.Add(this.btn_Create);
            this.Controls.Add(this.tb_DataBase);
            this.Controls.Add(this.lbl_DataBase);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 160);
            this.Name = "TzFormCreateDB";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Database";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
