/*
 * Lets the user pick a backup file and asks the query manager to restore a database from it,
 * optionally with connection details taken from Settings. The static Restore method creates the
 * dialog, sets Settings and shows it modally. Path text goes through the BackupPath property into
 * both the text box and TzTypesSettings.BackupPath. CheckPath normalizes that path, enables
 * Restore only when the file exists, and shows the documents checkbox for zip archives with
 * several root entries. lockPath stops the text-changed handler from running while the code itself
 * rewrites the path.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace TelbeNix
{
	public class TzFormDBRestore : TzForm
	{
		private TzButton btn_Restore;
		private TzButton btn_Cancel;
		private TzButton btn_ChoicePath;
		private TzTextBox tb_BackupPath;
		private TzCheckBox chb_RestoreDocs;
		/// <summary>
		/// Used to send the restore query; it is set only by the public constructor, so the
		/// protected parameterless constructor leaves it null.
		/// </summary>
		private IQueryManager manager;
		private TzGroupBox gb_BackupPath;
		/// <summary>
		/// While locked, tb_BackupPath_TextChanged returns at once, so path writes made by the code
		/// do not re-run CheckPath.
		/// </summary>
		private TzEventLocker lockPath = new TzEventLocker(true);
		/// <summary>
		/// Holds the designer's minimum size, captured in InitForm; ResizeForm derives both height
		/// limits from it.
		/// </summary>
		private Size minSize = new Size();

		/// <summary>
		/// Restore the Backup file?
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="manager"></param>
		/// <param name="db"></param>
		/// <returns></returns>
		public static bool Restore(IWin32Window owner, IQueryManager manager, DradeRen db)
		{
			using (TzFormDBRestore dlg = new TzFormDBRestore(manager))
			{
				dlg.Settings = db;
				dlg.ShowDialog(owner);
				// True after a successful restore; on a failed one the click handler resets
				// DialogResult to None, and Cancel gives Cancel.
				return (dlg.DialogResult == DialogResult.OK);
			}
		}

		/// <summary>
		/// Optional connection details; when not null, instance, login, password, database and SSPI
		/// flag are added to the restore request.
		/// </summary>
		public DradeRen Settings;

		/// <summary>
		/// Initializes a new instance of the <see cref="TzFormDBRestore"/> class.
		/// </summary>
		protected TzFormDBRestore() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="TzFormDBRestore"/> class.
		/// </summary>
		/// <param name="manager"></param>
		public TzFormDBRestore(IQueryManager manager)
		{
			this.manager = manager;
		}

		protected override void InitForm()
		{
			base.InitForm();
			InitializeComponent();

			// Must be read after InitializeComponent sets MinimumSize to 520x152, because
			// ResizeForm overwrites MinimumSize.
			minSize = this.MinimumSize;
			// The dialog starts with the documents checkbox hidden and the form 24 pixels shorter.
			ResizeForm(false);
		}

		protected override void DoneForm()
		{
			base.DoneForm();
		}

		protected override void Localization()
		{
			base.Localization();

			this.TextID = /*Восстановление базы данных*/186000;
			btn_Restore.TextID = /*Восстановление*/186001;
			btn_Cancel.TextID = /*Отменить*/520001;
			btn_ChoicePath.TextID = 186002;
			gb_BackupPath.TextID = /*Путь резервной копии*/187001;
		}

		protected override void OnShowed(EventArgs e)
		{
			base.OnShowed(e);

			// The lock keeps this assignment from firing CheckPath through TextChanged; CheckPath
			// is called once below instead.
			lockPath.Lock();
			this.BackupPath = TzTypesSettings.BackupPath;
			lockPath.Unlock();

			CheckPath(false, false);
			// Focus goes to Restore only if the remembered path names an existing file.
			if (btn_Restore.Enabled)
				btn_Restore.Focus();
			else
				tb_BackupPath.Focus();
		}

		/// <summary>
		/// Check path
		/// </summary>
		/// <param name="fromPath">from path</param>
		/// <param name="autoCreateDir">auto crate directory</param>
		private void CheckPath(bool fromPath, bool autoCreateDir)
		{
			// fromPath is true when the text box already holds what the user typed, so the text is
			// checked again but not rewritten. The default path supplies a fallback file name and
			// directory.
			string fullPath = TzTypesSettings.DefaultBackupPath;
			string pathName = Path.GetFileName(fullPath);
			string pathDir = Path.GetDirectoryName(fullPath);
			if (!fromPath && string.IsNullOrEmpty(this.BackupPath))
				this.BackupPath = fullPath;

			// The token [BACKUP], compared without regard to case, is replaced by
			// TzTypesSettings.ObbenixBackupPath.
			if (StringComparer.OrdinalIgnoreCase.Compare(this.BackupPath, "[BACKUP]") == 0)
				this.BackupPath = TzTypesSettings.ObbenixBackupPath;
			fullPath = this.BackupPath;
			// Invalid path characters make Path throw; in that case the default's file name is
			// kept.
			try { pathName = Path.GetFileName(fullPath); }
			catch { }

			try // Get path
			{
				string path = Path.GetDirectoryName(fullPath);
				// A bare file name yields an empty directory, so the default directory is kept;
				// "db.zip" becomes the default directory combined with "db.zip".
				if (!string.IsNullOrEmpty(path))
					pathDir = path;
			}
			catch { }

			if (autoCreateDir && !Directory.Exists(pathDir))
			{
				try
				{
					Directory.CreateDirectory(pathDir);
				}
				catch (Exception e)
				{
					if (TzTypesSettings.isDebugMode)
						MessageBox.Show(e.Message);
				}
			}

			lockPath.Lock();
			// The lock stops TextChanged from calling CheckPath again when the normalized path is
			// written back.
			fullPath = Path.Combine(pathDir, pathName);
			if (!this.BackupPath.Equals(fullPath) && !fromPath)
				this.BackupPath = fullPath;
			lockPath.Unlock();

			// Restore can be pressed only for an existing file; this also re-enables the button
			// after a restore attempt.
			bool enabled = File.Exists(tb_BackupPath.Text);
			btn_Restore.Enabled = enabled;

			// The checkbox appears only for an existing zip whose archive has more than one root
			// entry; a .backup file never shows it.
			bool withDocs = enabled && WithCompression && TzUtils.GetRootEntryNames(BackupPath).Length > 1;
			// ResizeForm runs only when the checkbox visibility must change, because it also
			// re-checks the box and would otherwise override the user's choice.
			if (withDocs != chb_RestoreDocs.Visible)
				ResizeForm(withDocs);
		}

		private void ResizeForm(bool withDocs)
		{
			this.chb_RestoreDocs.Checked = this.chb_RestoreDocs.Visible = withDocs;
			// With minSize 520x152 the height is 152 with the checkbox and 128 without; the width
			// may grow to 1600 but the height is fixed.
			int height = withDocs ? minSize.Height : minSize.Height - 24;
			this.MaximumSize = new Size(1600, height);
			this.MinimumSize = new Size(minSize.Width, height);
		}

		/// <summary>
		/// Get backup path
		/// </summary>
		public string BackupPath
		{
			get
			{
				return tb_BackupPath.Text;
			}
			set
			{
				tb_BackupPath.Text = value;
				// This write also stores the path in settings, which OnShowed reads back the next
				// time the dialog opens.
				TzTypesSettings.BackupPath = value;
			}
		}

		/// <summary>
		/// With compression?
		/// </summary>
		public bool WithCompression
		{
			// Decided by the extension alone: "db.ZIP" counts as compressed, "db.backup" does not.
			get { return StringComparer.OrdinalIgnoreCase.Compare(GetExtention(), "zip") == 0; }
		}

		private string GetExtention()
		{
			// Path.GetExtension includes the leading dot, which is stripped here; a path without
			// an extension yields an empty string.
			string ext = Path.GetExtension(this.BackupPath);
			if (!string.IsNullOrEmpty(ext))
			{
				if (ext.StartsWith("."))
					return ext.Substring(1);
			}
			return ext;
		}

		/// <summary>
		/// Set/Get backup path
		/// </summary>
		private void btn_ChoicePath_Click(object sender, EventArgs e)
		{
			// The current text is normalized first, so the file name and directory given to the
			// dialog are valid.
			CheckPath(false, false);

			// Set file name
			string fileName = Path.GetFileName(this.BackupPath);
			// Set direction path
			string dir = Path.GetDirectoryName(this.BackupPath);
			// Find path for restore backup
			using (OpenFileDialog of = new OpenFileDialog())
			{
				// Set title
				of.Title = TzLocalization.GetEnumText(/*Восстановление базы данных*/TzLocTextEnum.tpRestoreDataBaseTitle);
				// Set file name for default 
				of.FileName = fileName;
				// Set file extension by default 
				of.DefaultExt = GetExtention();
				// Set filter
				of.Filter = TzLocalization.CreateToolTipText(/*tpBackupFileNameFilter*/185004,
					/*Файлы резервной копии (*.backup;*.zip)|*.backup;*zip|Файлы резервной копии (*.backup)|*.backup|Файлы сжатой резервной копии (*.zip)|*.zip*/
					"All backups (*.backup;*.zip)|*.backup;*zip|Backups (*.backup)|*.backup|Compressed backups (*.zip)|*.zip");
				// Set filer by directory
				of.InitialDirectory = dir;
				// Set check for is file exists
				of.CheckFileExists = false;
				// Show dialog
				if (of.ShowDialog(this) == DialogResult.OK)
					this.BackupPath = of.FileName;
			}
		}

		/// <summary>
		/// Restore behavior
		/// </summary>
		private void btn_Restore_Click(object sender, EventArgs e)
		{
			// Set commnad for restoring
			using (TzQuery query = new IxtaVik.TzQuery(this, this, IxtaVik.TzCommand.RestoreServerDB))
			{
				query.UseMemory = false;

				// The server reads one Settings row: the compression and documents flags are
				// always present, the connection columns only when Settings is set.
				DataTable settingsTable = query.DS.Tables.Add("Settings");
				settingsTable.Columns.Add("withCompression", typeof(bool));
				settingsTable.Columns.Add("withDocs", typeof(bool));

				DataRow settingsRow = settingsTable.NewRow();
				settingsRow["withCompression"] = this.WithCompression;
				settingsRow["withDocs"] = this.chb_RestoreDocs.Checked;
				settingsTable.Rows.Add(settingsRow);

				if (Settings != null)
				{
					// Columns can be added after the row is in the table; the new cells start as
					// DBNull and are filled below.
					settingsTable.Columns.Add("instance", typeof(string));
					settingsTable.Columns.Add("login", typeof(string));
					settingsTable.Columns.Add("password", typeof(string));
					settingsTable.Columns.Add("database", typeof(string));
					settingsTable.Columns.Add("sspi", typeof(bool));

					settingsRow["instance"] = Settings.Instance;
					settingsRow["login"] = Settings.Login;
					settingsRow["password"] = Settings.Password;
					settingsRow["database"] = Settings.Database;
					settingsRow["sspi"] = Settings.SSPI;
				}


				// Add a backup file
				query.Attachments.Add(new IxtaVik.TzQueryAttachment("backup", BackupPath, false, 0));
				try
				{
					// Lock button
					btn_Restore.Enabled = false;
					// Restore stays disabled while ProcessQuery runs; the finally block re-enables
					// it according to whether the file exists.
					using (TzQuery result = manager.ProcessQuery(query, false, null))
					{// Check status
						// The Restore button carries DialogResult.OK, which would close the
						// dialog; resetting to None keeps it open unless the restore succeeds.
						this.DialogResult = DialogResult.None;
						switch (result.Result)
						{
							case TzCommandError.None:// Restore was done
								MessageBox.Show(this, TzLocalization.GetEnumText(/*База данных успешно восстановлена*/TzLocTextEnum.tpRestoreDataBaseDone),
									TzLocalization.GetEnumText(/*Восстановление базы данных*/TzLocTextEnum.tpRestoreDataBaseTitle),
									MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								this.DialogResult = DialogResult.OK;
								this.Close();
								break;
							case TzCommandError.Error: // Something go wrong
								TzUtils.ShowErrorMessage(this, /*Восстановление базы данных*/TzLocTextEnum.tpRestoreDataBaseTitle, result.DS);
								break;
							default:// Unknown error
								result.ShowMessage(this);
								break;
						}
					}
				}
				finally
				{
					// Passing true checks the path again without rewriting what the user typed.
					CheckPath(true, false);
				}
			}
		}

		private void tb_BackupPath_TextChanged(object sender, EventArgs e)
		{
			// Skipped while the code is writing the path under lockPath.
			if (lockPath.Locked)
				return;
			CheckPath(true, false);
		}

		private void tb_BackupPath_Leave(object sender, EventArgs e)
		{
			// On leaving the box the path is normalized and may be rewritten; for example, an
			// empty box gets the default path.
			CheckPath(false, false);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btn_Restore = new TzButton();
			this.btn_ChoicePath = new TzButton();
			this.tb_BackupPath = new TzTextBox();
			this.btn_Cancel = new TzButton();
			this.chb_RestoreDocs = new TzCheckBox();
			this.gb_BackupPath = new TzGroupBox();
			this.gb_BackupPath.SuspendLayout();
			this.SuspendLayout();
			// 
			// btn_Restore
			// 
			this.btn_Restore.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btn_Restore.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Restore.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_Restore.Enabled = false;
			this.btn_Restore.Location = new System.Drawing.Point(302, 88);
			this.btn_Restore.Name = "btn_Restore";
			this.btn_Restore.Size = new System.Drawing.Size(96, 24);
			this.btn_Restore.TabIndex = 2;
			this.btn_Restore.Text = "Restore";
			this.btn_Restore.TextID = 0;
			this.btn_Restore.TooltipText = "";
			this.btn_Restore.UseVisualStyleBackColor = false;
			this.btn_Restore.Click += new System.EventHandler(this.btn_Restore_Click);
			// 
			// btn_ChoicePath
			// 
			this.btn_ChoicePath.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btn_ChoicePath.BackColor = System.Drawing.SystemColors.Control;
			this.btn_ChoicePath.Location = new System.Drawing.Point(450, 18);
			this.btn_ChoicePath.Name = "btn_ChoicePath";
			this.btn_ChoicePath.Size = new System.Drawing.Size(40, 24);
			this.btn_ChoicePath.TabIndex = 1;
			this.btn_ChoicePath.Text = "...";
			this.btn_ChoicePath.TextID = 0;
			this.btn_ChoicePath.TooltipText = "";
			this.btn_ChoicePath.UseVisualStyleBackColor = false;
			this.btn_ChoicePath.Click += new System.EventHandler(this.btn_ChoicePath_Click);
			// 
			// tb_BackupPath
			// 
			this.tb_BackupPath.AllowPaste = true;
			this.tb_BackupPath.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right));
			this.tb_BackupPath.Location = new System.Drawing.Point(6, 19);
			this.tb_BackupPath.Name = "tb_BackupPath";
			this.tb_BackupPath.Size = new System.Drawing.Size(438, 20);
			this.tb_BackupPath.TabIndex = 0;
			this.tb_BackupPath.TextChanged += new System.EventHandler(this.tb_BackupPath_TextChanged);
			this.tb_BackupPath.Leave += new System.EventHandler(this.tb_BackupPath_Leave);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(404, 88);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(96, 24);
			this.btn_Cancel.TabIndex = 3;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.TextID = 0;
			this.btn_Cancel.TooltipText = "";
			this.btn_Cancel.UseVisualStyleBackColor = false;
			// 
			// chb_RestoreDocs
			// 
			this.chb_RestoreDocs.AutoSize = true;
			this.chb_RestoreDocs.Location = new System.Drawing.Point(10, 62);
			this.chb_RestoreDocs.Name = "chb_RestoreDocs";
			this.chb_RestoreDocs.Size = new System.Drawing.Size(151, 17);
			this.chb_RestoreDocs.TabIndex = 1;
			this.chb_RestoreDocs.TabStop = false;
			this.chb_RestoreDocs.Text = "Restore clients documents";
			this.chb_RestoreDocs.TextID = 0;
			this.chb_RestoreDocs.UseVisualStyleBackColor = true;
			// 
			// gb_BackupPath
			// 
			this.gb_BackupPath.Controls.Add(this.tb_BackupPath);
			this.gb_BackupPath.Controls.Add(this.btn_ChoicePath);
			this.gb_BackupPath.Dock = System.Windows.Forms.DockStyle.Top;
			this.gb_BackupPath.Location = new System.Drawing.Point(4, 4);
			this.gb_BackupPath.Name = "gb_BackupPath";
			this.gb_BackupPath.Size = new System.Drawing.Size(496, 52);
			this.gb_BackupPath.TabIndex = 0;
			this.gb_BackupPath.TabStop = false;
			this.gb_BackupPath.Text = "Backup path";
			// 
			// TzFormDBRestore
			// 
			this.AcceptButton = this.btn_Restore;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(504, 118);
			this.Controls.Add(this.gb_BackupPath);
			this.Controls.Add(this.chb_RestoreDocs);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_Restore);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(520, 152);
			this.Name = "TzFormDBRestore";
			this.Padding = new System.Windows.Forms.Padding(4);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Database Restore";
			this.gb_BackupPath.ResumeLayout(false);
			this.gb_BackupPath.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
