/*
 * Runs a two-page wizard that logs in to one DMS provider, edits the current profile's name and
 * chooses which storages the profile uses: transaction, receivables, payables, report and client.
 * The constructor fills a grid with five fixed rows whose order must match the row-index
 * constants, and places the provider's login control on the settings page. Each successful relogin
 * enables Next and ticks the rows for storages the current profile already has. Ticks from the
 * grid and from a loaded XML file pass through SetRowValue. They, along with any settings loaded
 * into row Tags, are written into the current profile only when the storages page closes with
 * Next.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using RenvaVex;
using PelvaTor;
using PelriDor;
using IxtaVik;

namespace TelbeNix
{
	public class TzFormDmsManage : TzForm
	{
		public TzFormDmsManage(TzClientManager clientManager /*GNC076*/, DMSType dmsType, DMSManager dmsManager)
		{
			this.InitializeComponent();

			// The checked column has no caption and no sort. Its cells stay unset until the first
			// relogin fills them.
			TzColumn itemCheckedColumn = null;
			TzGridCheckBox cbEditControl = new TzGridCheckBox();
			itemCheckedColumn = new TzColumn("checked", "");
			itemCheckedColumn.AllowSort = false;
			itemCheckedColumn.Width = 30;
			itemCheckedColumn.EditControl = cbEditControl;
			grid.Columns.Add(itemCheckedColumn);

			TzColumn itemNameColumn = new TzColumn("name", "Storage");
			itemNameColumn.AllowSort = false;
			itemNameColumn.Width = 120;
			itemNameColumn.CaptionID = 311002; //Storage
			itemNameColumn.AllowEdit = false;
			grid.Columns.Add(itemNameColumn);

			// Rows are added in the order transaction, receivables, payables, report, client,
			// which gives indexes 0 to 4. Reordering them breaks every lookup by the row-index
			// constants.
			TzRow row = grid.NewRow();
			row["name"].Value = TzLocalization.CreateText(311003, "Transaction storage");
			grid.Rows.Add(row);
			row = grid.NewRow();
			row["name"].Value = TzLocalization.CreateText(311004, "Receivables storage");
			grid.Rows.Add(row);
			row = grid.NewRow();
			row["name"].Value = TzLocalization.CreateText(311005, "Payables storage");
			grid.Rows.Add(row);
			row = grid.NewRow();
			row["name"].Value = TzLocalization.CreateText(311006, "Report storage");
			grid.Rows.Add(row);
			row = grid.NewRow();
			row["name"].Value = "Client storage";
			grid.Rows.Add(row);

			this.dmsType = dmsType;
			this.dmsManager = dmsManager;

			DMSProviderItem provider = dmsManager.GetProvider(this.dmsType);
			// The login control edits the provider's current profile settings. Its OnRelogin
			// handler is removed again in DoneForm.
			this._control = provider.GetLoginControl(clientManager, provider.Settings.CurrentProfileSettings, false);
			this._control.OnRelogin += new EventHandler(loginControl_OnAfterLogin);
			this._control.Dock = DockStyle.Fill;
			this.page_Settings.Controls.Add(this._control);
			this._control.BringToFront();
		}

		/// <summary>
		/// Keeps Next disabled until a relogin succeeds, because loginControl_OnAfterLogin is what
		/// enables it. The relogin runs before ShowDialog, so the checkboxes reflect the profile
		/// when the dialog first appears.
		/// </summary>
		public DialogResult Show(IWin32Window formOwner)
		{
			DMSProviderItem provider = dmsManager.GetProvider(this.dmsType);
			// Clears the TextID set in Localization so that the formatted title, which includes
			// the provider name, is the text shown.
			this.TextID = 0;
			this.Text = TzLocalization.CreateText(311001, "{0} settings", provider.Name);
			this.wizard.NextEnabled = false;
			this.tb_ProfileName.Text = provider == null ? string.Empty : provider.Settings.CurrentProfileSettings.GeneralSettings.Name;
			this._control.Relogin(false);
			return this.ShowDialog(formOwner);
		}

		protected override void Localization()
		{
			base.Localization();

			this.TextID = 311000;
			this.lbl_ProfileName.TextID = 312042;
			this.saveToFileToolStripMenuItem.TextID = 312043;
            this.loadFromFileToolStripMenuItem.TextID = 312044;
		}

		/// <summary>
		/// Unsubscribes the handler attached in the constructor, so the login control no longer
		/// calls back into this form.
		/// </summary>
		protected override void DoneForm()
		{
			this._control.OnRelogin -= new EventHandler(loginControl_OnAfterLogin);
			base.DoneForm();
		}

		/// <summary>
		/// Each storage's checkbox is set to whether the current profile already holds settings for
		/// that storage.
		/// </summary>
		private void loginControl_OnAfterLogin(object sender, EventArgs e)
		{
			this.wizard.NextEnabled = true;
			DMSProviderItem provider = dmsManager.GetProvider(this.dmsType);
			bool bTransaction = provider.Settings.CurrentTransactionSettings != null;
			bool bReceivables = provider.Settings.CurrentReceivablesSettings != null;
			bool bPayables = provider.Settings.CurrentPayablesSettings != null;
			bool bReport = provider.Settings.CurrentReportSettings != null;
			grid.Rows[transactionRowIndex]["checked"].Value = bTransaction;
			grid.Rows[receivablesRowIndex]["checked"].Value = bReceivables;
			grid.Rows[payablesRowIndex]["checked"].Value = bPayables;
			grid.Rows[reportRowIndex]["checked"].Value = bReport;
			grid.Rows[clientRowIndex]["checked"].Value = provider.Settings.CurrentClientSettings != null;
		}

		/// <summary>
		/// Writes the trimmed name into the profile on every text change, not only when the wizard
		/// finishes.
		/// </summary>
		private void tb_ProfileName_TextChanged(object sender, EventArgs e)
		{
			DMSProviderItem provider = dmsManager.GetProvider(this.dmsType);
			provider.Settings.CurrentProfileSettings.GeneralSettings.Name = this.tb_ProfileName.Text.Trim();
		}

		/// <summary>
		/// Returns false to refuse a tick. Unticking always returns true. A tick is refused only
		/// when the manager reports the storage as correct and existing, or the provider has that
		/// storage, but the current profile does not hold it. For example, if
		/// IsPayablesSettingsCorrect is true and PayablesSettings is set but
		/// CurrentPayablesSettings is null, a warning is shown and false is returned. The report
		/// row matches no case, so it always returns true.
		/// </summary>
		private bool SetRowValue(int index, bool value)
		{
			if(value)
			{
				DMSProviderItem provider = dmsManager.GetProvider(this.dmsType);
				bool bSettingsCorrect = false;
				switch(index)
				{
					case clientRowIndex:
						bSettingsCorrect = dmsManager.IsClientSettingsCorrect && (dmsManager.IsClientSettingsExists || provider.Settings.ClientSettings != null); //GNC076
						break;
					case payablesRowIndex:
						bSettingsCorrect = dmsManager.IsPayablesSettingsCorrect && (dmsManager.IsPayablesSettingsExists || provider.Settings.PayablesSettings != null);
						break;
					case receivablesRowIndex:
						bSettingsCorrect = dmsManager.IsReceivablesSettingsCorrect && (dmsManager.IsReceivablesSettingsExists || provider.Settings.ReceivablesSettings != null);
						break;
					case transactionRowIndex:
						bSettingsCorrect = dmsManager.IsTransactionSettingsCorrect && (dmsManager.IsTransactionSettingsExists || provider.Settings.TransactionSettings != null);
						break;
				}

				bool bRowSettingsEqual = false;
				switch(index)
				{
					case clientRowIndex:
						bRowSettingsEqual = provider.Settings.CurrentClientSettings != null; //GNC076
						break;
					case payablesRowIndex:
						bRowSettingsEqual = provider.Settings.CurrentPayablesSettings != null;
						break;
					case receivablesRowIndex:
						bRowSettingsEqual = provider.Settings.CurrentReceivablesSettings != null;
						break;
					case transactionRowIndex:
						bRowSettingsEqual = provider.Settings.CurrentTransactionSettings != null;
						break;
				}

				// When the current profile already holds this storage, re-ticking it is not
				// treated as a conflict.
				if(bSettingsCorrect && bRowSettingsEqual)
					bSettingsCorrect = false;

				if(bSettingsCorrect)
				{
					MessageBox.Show(
						(Form)this.FindForm(),
						TzLocalization.CreateToolTipText(311007, "Storage already added to another profile or DMS"),
						TzLocalization.CreateText(311007, "Warning"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
						);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// The report row is not checked here. For the other rows, the edit is cancelled when
		/// SetRowValue refuses the cell's checked value.
		/// </summary>
		private void grid_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
		{
			int index = grid.Rows.IndexOf(row);

			if(columnName == "checked" && index != reportRowIndex)
			{
				bool value = (bool)row["checked"].Value;
				args.Cancel = !this.SetRowValue(index, value);
			}
		}

		private void loadFromFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using(OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.DefaultExt = ".xml";
				ofd.DefaultExt = "xml";
				ofd.Filter = "xml (*.xml)|*.xml";
				ofd.CheckFileExists = true;
				if(ofd.ShowDialog() == DialogResult.OK)
				{
					//geting provider settings
					DMSProfileSettings provider = RenvaVex.Settings.Deserialize<DMSProfileSettings>(RenvaVex.Settings.Serialize<DMSProviderSettings>(dmsManager.GetProvider(dmsType).Settings));
					// The file is read into a DMSProfileSettings object rebuilt from the
					// serialized provider settings, not into the current profile settings. Nothing
					// is applied to the profile until the storages page closes.
					provider.FilesSettingsFromXML(File.ReadAllText(ofd.FileName));
					// Each storage found in the file and allowed by SetRowValue gets ticked, and
					// its settings are kept in the row Tag. page_Storages_BeforeCloseFromNext then
					// uses that Tag instead of creating new settings.
					if(provider.TransactionSettings != null && this.SetRowValue(transactionRowIndex, true))
					{
						grid.Rows[transactionRowIndex]["checked"].Value = true;
						grid.Rows[transactionRowIndex].Tag = provider.TransactionSettings;
					}
					if(provider.ReceivablesSettings != null && this.SetRowValue(receivablesRowIndex, true))
					{
						grid.Rows[receivablesRowIndex]["checked"].Value = true;
						grid.Rows[receivablesRowIndex].Tag = provider.ReceivablesSettings;
					}
					if(provider.PayablesSettings != null && this.SetRowValue(payablesRowIndex, true))
					{
						grid.Rows[payablesRowIndex]["checked"].Value = true;
						grid.Rows[payablesRowIndex].Tag = provider.PayablesSettings;
					}
					if(provider.ClientSettings != null && this.SetRowValue(clientRowIndex, true)) //GNC076
					{
						grid.Rows[clientRowIndex]["checked"].Value = true;
						grid.Rows[clientRowIndex].Tag = provider.ClientSettings;
					}
					// Only the first report settings entry from the file is kept.
					if(provider.ReportSettings.Count > 0 && this.SetRowValue(reportRowIndex, true))
					{
						grid.Rows[reportRowIndex]["checked"].Value = true;
						grid.Rows[reportRowIndex].Tag = provider.ReportSettings[0];
					}
				}
			}
		}

		/// <summary>
		/// Saves the current profile's file settings as XML. File.WriteAllText replaces a file that
		/// already exists.
		/// </summary>
		private void saveToFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using(SaveFileDialog sfd = new SaveFileDialog())
			{
				sfd.DefaultExt = "xml";
				sfd.Filter = "xml (*.xml)|*.xml";
				sfd.CheckFileExists = false;
				if(sfd.ShowDialog() == DialogResult.OK)
				{
					DMSProviderItem provider = dmsManager.GetProvider(this.dmsType);
					File.WriteAllText(sfd.FileName, provider.Settings.CurrentProfileSettings.FilesSettingsToXML());
				}
			}
		}

		/// <summary>
		/// For each storage, changes are applied when the tick differs from the profile's current
		/// state or a Tag loaded from a file is present. For example, if the transaction storage
		/// exists, is ticked and has no Tag, the step is skipped and the existing settings stay
		/// untouched. A tick assigns the Tag settings, or new settings when there is no Tag, and
		/// stamps them with the current profile ID. An untick removes the settings.
		/// </summary>
		private void page_Storages_BeforeCloseFromNext(object sender, PageEventArgs e)
		{
			DMSProviderItem provider = dmsManager.GetProvider(this.dmsType);

			bool bTransaction = provider.Settings.CurrentTransactionSettings != null;
			bool bReceivables = provider.Settings.CurrentReceivablesSettings != null;
			bool bPayables = provider.Settings.CurrentPayablesSettings != null;
			bool bClient = provider.Settings.CurrentClientSettings != null; //GNC076
			bool bReport = provider.Settings.CurrentReportSettings != null;

			bool bTransactionChecked = (bool)grid.Rows[transactionRowIndex]["checked"].Value;
			bool bReceivablesChecked = (bool)grid.Rows[receivablesRowIndex]["checked"].Value;
			bool bPayablesChecked = (bool)grid.Rows[payablesRowIndex]["checked"].Value;
			bool bClientChecked = (bool)grid.Rows[clientRowIndex]["checked"].Value; //GNC076
			bool bReportChecked = (bool)grid.Rows[reportRowIndex]["checked"].Value;

			DMSProfileSettings profileSettings = provider.Settings.CurrentProfileSettings;

			if(bTransaction != bTransactionChecked || grid.Rows[transactionRowIndex].Tag != null)
			{
				if(bTransactionChecked)
				{
					// The Tag is read with "as", so a Tag of another type yields null here.
					profileSettings.TransactionSettings = grid.Rows[transactionRowIndex].Tag != null ? grid.Rows[transactionRowIndex].Tag as IDMSTransactionFileSettings : profileSettings.CreateTransactionSettings();
					profileSettings.TransactionSettings.ProfileID = provider.Settings.CurrentProfileProfileID;
				}
				else
				{
					profileSettings.TransactionSettings = null;
				}
			}

			if(bReceivables != bReceivablesChecked || grid.Rows[receivablesRowIndex].Tag != null)
			{
				if(bReceivablesChecked)
				{
					profileSettings.ReceivablesSettings = grid.Rows[receivablesRowIndex].Tag != null ? grid.Rows[receivablesRowIndex].Tag as IDMSInvoiceFileSettings : profileSettings.CreateReceivablesSettings();
					profileSettings.ReceivablesSettings.ProfileID = provider.Settings.CurrentProfileProfileID;
				}
				else
				{
					profileSettings.ReceivablesSettings = null;
				}
			}

			if(bPayables != bPayablesChecked || grid.Rows[payablesRowIndex].Tag != null)
			{
				if(bPayablesChecked)
				{
					profileSettings.PayablesSettings = grid.Rows[payablesRowIndex].Tag != null ? grid.Rows[payablesRowIndex].Tag as IDMSInvoiceFileSettings : profileSettings.CreatePayablesSettings();
					profileSettings.PayablesSettings.ProfileID = provider.Settings.CurrentProfileProfileID;
				}
				else
				{
					profileSettings.PayablesSettings = null;
				}
			}

			//GNC076
			if(bClient != bClientChecked || grid.Rows[clientRowIndex].Tag != null)
			{
				if(bClientChecked)
				{
					profileSettings.ClientSettings = grid.Rows[clientRowIndex].Tag != null ? grid.Rows[clientRowIndex].Tag as IDMSClientFileSettings : profileSettings.CreateClientSettings();
					profileSettings.ClientSettings.ProfileID = provider.Settings.CurrentProfileProfileID;
				}
				else
				{
					profileSettings.ClientSettings = null;
				}
			}

			// Report settings are held in a list. Ticking appends one entry, and unticking clears
			// the whole list.
			if(bReport != bReportChecked || grid.Rows[reportRowIndex].Tag != null)
			{
				if(bReportChecked)
				{
					IDMSReportFileSettings settings = grid.Rows[reportRowIndex].Tag != null ? grid.Rows[reportRowIndex].Tag as IDMSReportFileSettings : profileSettings.CreateReportSettings();
					settings.ProfileID = provider.Settings.CurrentProfileProfileID;

					profileSettings.ReportSettings.Add(settings);
				}
				else
				{
					profileSettings.ReportSettings.Clear();
				}
			}
		}

		/// <summary>
		/// Stops the wizard from leaving the settings page unless a fresh relogin leaves the
		/// control logged in.
		/// </summary>
		private void page_Settings_BeforeCloseFromNext(object sender, PageEventArgs e)
		{
			this._control.Relogin(false);
			e.Cancel = !this._control.Logined;
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.wizard = new PelriDor.TzWizard();
			this.page_Storages = new PelriDor.TzWizardPage();
			this.grid = new PelriDor.TzGrid();
			this.menuStrip = new PelriDor.TzMenuStrip();
			this.saveToFileToolStripMenuItem = new PelriDor.TzMenuItem();
			this.loadFromFileToolStripMenuItem = new PelriDor.TzMenuItem();
			this.page_Settings = new PelriDor.TzWizardPage();
			this.pnl_ProfileName = new PelriDor.TzPanel();
			this.line_Caption = new Line();
			this.tb_ProfileName = new PelriDor.TzTextBox();
			this.lbl_ProfileName = new PelriDor.TzLabel();
			this.wizard.SuspendLayout();
			this.page_Storages.SuspendLayout();
			this.menuStrip.SuspendLayout();
			this.page_Settings.SuspendLayout();
			this.pnl_ProfileName.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizard
			// 
			this.wizard.Controls.Add(this.page_Settings);
			this.wizard.Controls.Add(this.page_Storages);
			this.wizard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizard.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.wizard.Location = new System.Drawing.Point(0, 0);
			this.wizard.Name = "wizard";
			this.wizard.Pages.AddRange(new PelriDor.TzWizardPage[] {
			this.page_Settings,
			this.page_Storages});
			this.wizard.Size = new System.Drawing.Size(472, 269);
			this.wizard.TabIndex = 0;
			// 
			// page_Storages
			// 
			this.page_Storages.Controls.Add(this.grid);
			this.page_Storages.Controls.Add(this.menuStrip);
			this.page_Storages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.page_Storages.IsFinishPage = true;
			this.page_Storages.Location = new System.Drawing.Point(0, 0);
			this.page_Storages.Name = "page_Storages";
			this.page_Storages.Size = new System.Drawing.Size(472, 221);
			this.page_Storages.TabIndex = 2;
			this.page_Storages.BeforeCloseFromNext += new PelriDor.PageEventHandler(this.page_Storages_BeforeCloseFromNext);
			// 
			// grid
			// 
			this.grid.ActivateFirstCellOnEnter = true;
			this.grid.AllowDelete = false;
			this.grid.AllowDrop = true;
			this.grid.AllowFiltering = true;
			this.grid.AllowMultiSelect = false;
			this.grid.BackColor = System.Drawing.Color.White;
			this.grid.CanAddNewRow = false;
			this.grid.CanSearch = false;
			this.grid.ColumnBackColor = System.Drawing.Color.LightGray;
			this.grid.ConfigActive = true;
			this.grid.ConfirmDelete = true;
			this.grid.CopyCellVisibleWhenCreateNewRow = false;
			this.grid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grid.DoNotShowCaptionCreateNewRow = false;
			this.grid.FirstVisibleRowNumber = 0;
			this.grid.LineColor = System.Drawing.Color.LightGray;
			this.grid.Location = new System.Drawing.Point(0, 24);
			this.grid.Name = "grid";
			this.grid.ReadOnly = false;
			this.grid.RowsCount = 0;
			this.grid.RowsCountToSendRequest = 5;
			this.grid.ShowExportExcel = true;
			this.grid.Size = new System.Drawing.Size(472, 197);
			this.grid.Sortable = true;
			this.grid.TabIndex = 3;
			this.grid.UnFocusedSelectedColor = System.Drawing.Color.Gray;
			this.grid.VirtualSorting = false;
			this.grid.BeforeRowEdited += new PelriDor.RowBeforeEditedEventHandler(this.grid_BeforeRowEdited);
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.saveToFileToolStripMenuItem,
			this.loadFromFileToolStripMenuItem});
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Size = new System.Drawing.Size(472, 24);
			this.menuStrip.TabIndex = 2;
			this.menuStrip.Text = "tzMenuStrip1";
			this.menuStrip.TextID = -1;
			// 
			// saveToFileToolStripMenuItem
			// 
			this.saveToFileToolStripMenuItem.Name = "saveToFileToolStripMenuItem";
			this.saveToFileToolStripMenuItem.Size = new System.Drawing.Size(78, 20);
			this.saveToFileToolStripMenuItem.Text = "Save to File";
			this.saveToFileToolStripMenuItem.Click += new System.EventHandler(this.saveToFileToolStripMenuItem_Click);
			// 
			// loadFromFileToolStripMenuItem
			// 
			this.loadFromFileToolStripMenuItem.Name = "loadFromFileToolStripMenuItem";
			this.loadFromFileToolStripMenuItem.Size = new System.Drawing.Size(95, 20);
			this.loadFromFileToolStripMenuItem.Text = "Load from File";
			this.loadFromFileToolStripMenuItem.Click += new System.EventHandler(this.loadFromFileToolStripMenuItem_Click);
			// 
			// page_Settings
			// 
			this.page_Settings.Controls.Add(this.pnl_ProfileName);
			this.page_Settings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.page_Settings.IsFinishPage = false;
			this.page_Settings.Location = new System.Drawing.Point(0, 0);
			this.page_Settings.Name = "page_Settings";
			this.page_Settings.Size = new System.Drawing.Size(472, 221);
			this.page_Settings.TabIndex = 1;
			this.page_Settings.BeforeCloseFromNext += new PelriDor.PageEventHandler(this.page_Settings_BeforeCloseFromNext);
			// 
			// pnl_ProfileName
			// 
			this.pnl_ProfileName.Controls.Add(this.line_Caption);
			this.pnl_ProfileName.Controls.Add(this.tb_ProfileName);
			this.pnl_ProfileName.Controls.Add(this.lbl_ProfileName);
			this.pnl_ProfileName.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnl_ProfileName.Location = new System.Drawing.Point(0, 0);
			this.pnl_ProfileName.Name = "pnl_ProfileName";
			this.pnl_ProfileName.Size = new System.Drawing.Size(472, 41);
			this.pnl_ProfileName.TabIndex = 0;
			// 
			// line_Caption
			// 
			this.line_Caption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.line_Caption.Caption = "";
			this.line_Caption.LineColor = System.Drawing.Color.DarkGray;
			this.line_Caption.LineOrientation = PelriDor.LineOrientation.Horizontal;
			this.line_Caption.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.line_Caption.LineWidth = 1;
			this.line_Caption.Location = new System.Drawing.Point(11, 32);
			this.line_Caption.Name = "line_Caption";
			this.line_Caption.Size = new System.Drawing.Size(449, 10);
			this.line_Caption.TabIndex = 9;
			this.line_Caption.TextID = 0;
			// 
			// tb_ProfileName
			// 
			this.tb_ProfileName.AllowPaste = true;
			this.tb_ProfileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tb_ProfileName.Location = new System.Drawing.Point(123, 7);
			this.tb_ProfileName.Name = "tb_ProfileName";
			this.tb_ProfileName.Size = new System.Drawing.Size(337, 21);
			this.tb_ProfileName.TabIndex = 7;
			this.tb_ProfileName.TextChanged += new System.EventHandler(this.tb_ProfileName_TextChanged);
			// 
			// lbl_ProfileName
			// 
			this.lbl_ProfileName.AutoEllipsis = true;
			this.lbl_ProfileName.AutoSize = true;
			this.lbl_ProfileName.Location = new System.Drawing.Point(8, 10);
			this.lbl_ProfileName.Name = "lbl_ProfileName";
			this.lbl_ProfileName.Size = new System.Drawing.Size(67, 13);
			this.lbl_ProfileName.TabIndex = 8;
			this.lbl_ProfileName.Text = "Profile Name";
			this.lbl_ProfileName.TextID = 0;
			this.lbl_ProfileName.TooltipText = "";
			// 
			// TzFormDmsManage
			// 
			this.ClientSize = new System.Drawing.Size(472, 269);
			this.Controls.Add(this.wizard);
			this.Name = "TzFormDmsManage";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.wizard.ResumeLayout(false);
			this.page_Storages.ResumeLayout(false);
			this.page_Storages.PerformLayout();
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.page_Settings.ResumeLayout(false);
			this.pnl_ProfileName.ResumeLayout(false);
			this.pnl_ProfileName.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion InitializeComponent

		private TzWizardPage page_Settings;
		private TzWizardPage page_Storages;
		/// <summary>
		/// Row positions fixed by the order in which the constructor adds the rows. The report row
		/// comes before the client row.
		/// </summary>
		const int transactionRowIndex = 0;
		const int receivablesRowIndex = 1;
		const int payablesRowIndex = 2;
		const int reportRowIndex = 3;
		const int clientRowIndex = 4; //GNC076
		private TzMenuStrip menuStrip;
		private TzMenuItem saveToFileToolStripMenuItem;
		private TzMenuItem loadFromFileToolStripMenuItem;
		private TzGrid grid;
		private TzWizard wizard;
		private DMSType dmsType;
		private DMSManager dmsManager;
		private TzPanel pnl_ProfileName;
		private TzTextBox tb_ProfileName;
		private TzLabel lbl_ProfileName;
		private Line line_Caption;
		/// <summary>
		/// Login control hosted on the settings page. It raises OnRelogin and reports Logined.
		/// </summary>
		private DMSLoginControl _control;
	}
}
