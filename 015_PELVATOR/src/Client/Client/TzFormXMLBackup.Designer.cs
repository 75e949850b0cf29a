namespace PelvaTor
{
    partial class TzFormXMLBackup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip toolStrip;
        private PelriDor.TzGrid gridClients;
        private System.Windows.Forms.Panel panelControls;
        private System.Windows.Forms.Panel panelButtons;
        private PelriDor.TzToolStripDropDownButton btn_Templates;
        private PelriDor.TzMenuItem mi_New;
        private PelriDor.TzMenuItem mi_Save;
        private PelriDor.TzMenuItem mi_SaveAsNew;
        private PelriDor.TzMenuItem mi_Delete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private PelriDor.TzToolStripComboBox cb_Templates;
        private PelriDor.TzButton btn_Cancel;
        private PelriDor.TzButton btn_Backup;
        private PelriDor.TzGroupBox gb_FilePath;
        private PelriDor.TzCheckBox chb_WithSubdirectory;
        private PelriDor.TzButton btn_FilePath;
        private PelriDor.TzTextBox tb_FilePath;
        private PelriDor.TzGridDatePicker gdp_BackupTS;
        private PelriDor.TzGridDatePicker gdp_LastTimestamp;
        private PelriDor.TzGridCheckBox gchb_Always;
        private PelriDor.TzGridCheckBox gchb_WhenChanged;



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            PelriDor.TzColumn tzColumn1 = new PelriDor.TzColumn();
            PelriDor.TzColumn tzColumn2 = new PelriDor.TzColumn();
            PelriDor.TzColumn tzColumn3 = new PelriDor.TzColumn();
            PelriDor.TzColumn tzColumn4 = new PelriDor.TzColumn();
            PelriDor.TzColumn tzColumn5 = new PelriDor.TzColumn();
            PelriDor.TzColumn tzColumn6 = new PelriDor.TzColumn();

            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.gridClients = new PelriDor.TzGrid();
            this.panelControls = new System.Windows.Forms.Panel();
            this.gb_FilePath = new PelriDor.TzGroupBox();
            this.chb_WithSubdirectory = new PelriDor.TzCheckBox();
            this.btn_FilePath = new PelriDor.TzButton();
            this.tb_FilePath = new PelriDor.TzTextBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btn_Cancel = new PelriDor.TzButton();
            this.btn_Backup = new PelriDor.TzButton();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btn_Templates = new PelriDor.TzToolStripDropDownButton();
            this.mi_New = new PelriDor.TzMenuItem();
            this.mi_Save = new PelriDor.TzMenuItem();
            this.mi_SaveAsNew = new PelriDor.TzMenuItem();
            this.mi_Delete = new PelriDor.TzMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cb_Templates = new PelriDor.TzToolStripComboBox();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.panelControls.SuspendLayout();
            this.gb_FilePath.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.gridClients);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.panelControls);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.panelButtons);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(564, 456);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(564, 481);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip);
            // 
            // gridClients
            // 
            this.gridClients.ActivateFirstCellOnEnter = true;
            this.gridClients.AllowDelete = false;
            this.gridClients.AllowDrop = true;
            this.gridClients.AllowFiltering = true;
            this.gridClients.AllowMultiSelect = false;
            this.gridClients.BackColor = System.Drawing.Color.White;
            this.gridClients.CanAddNewRow = false;
            this.gridClients.CanSearch = false;
            this.gridClients.ColumnBackColor = System.Drawing.Color.LightGray;
            tzColumn1.AllowEdit = false;
            tzColumn1.AllowFiltering = true;
            tzColumn1.AllowResize = true;
            tzColumn1.AllowSort = true;
            tzColumn1.BackColor = System.Drawing.Color.Empty;
            tzColumn1.Caption = "Client#";
            tzColumn1.ExportAsDate = false;
            tzColumn1.Name = "code";
            tzColumn1.SearchEntryEnabled = true;
            tzColumn1.SortType = System.Windows.Forms.SortOrder.None;
            tzColumn1.Tag = null;
            tzColumn1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            tzColumn1.Visible = true;
            tzColumn1.Width = 50;
            tzColumn2.AllowEdit = false;
            tzColumn2.AllowFiltering = true;
            tzColumn2.AllowResize = true;
            tzColumn2.AllowSort = true;
            tzColumn2.BackColor = System.Drawing.Color.Empty;
            tzColumn2.Caption = "Name";
            tzColumn2.ExportAsDate = false;
            tzColumn2.Name = "name";
            tzColumn2.SearchEntryEnabled = true;
            tzColumn2.SortType = System.Windows.Forms.SortOrder.None;
            tzColumn2.Tag = null;
            tzColumn2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            tzColumn2.Visible = true;
            tzColumn2.Width = 180;
            tzColumn3.AllowEdit = false;
            tzColumn3.AllowFiltering = true;
            tzColumn3.AllowResize = true;
            tzColumn3.AllowSort = true;
            tzColumn3.BackColor = System.Drawing.Color.Empty;
            tzColumn3.Caption = "BackupTS";
            tzColumn3.ExportAsDate = false;
            tzColumn3.Name = "backupTS";
            tzColumn3.SearchEntryEnabled = true;
            tzColumn3.SortType = System.Windows.Forms.SortOrder.None;
            tzColumn3.Tag = null;
            tzColumn3.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            tzColumn3.Visible = true;
            tzColumn3.Width = 80;
            tzColumn4.AllowEdit = false;
            tzColumn4.AllowFiltering = true;
            tzColumn4.AllowResize = true;
            tzColumn4.AllowSort = true;
            tzColumn4.BackColor = System.Drawing.Color.Empty;
            tzColumn4.Caption = "Last Timestamp";
            tzColumn4.ExportAsDate = false;
            tzColumn4.Name = "lastTimestamp";
            tzColumn4.SearchEntryEnabled = true;
            tzColumn4.SortType = System.Windows.Forms.SortOrder.None;
            tzColumn4.Tag = null;
            tzColumn4.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            tzColumn4.Visible = true;
            tzColumn4.Width = 80;
            tzColumn5.AllowEdit = true;
            tzColumn5.AllowFiltering = true;
            tzColumn5.AllowResize = true;
            tzColumn5.AllowSort = true;
            tzColumn5.BackColor = System.Drawing.Color.Empty;
            tzColumn5.Caption = "Always";
            tzColumn5.ExportAsDate = false;
            tzColumn5.Name = "always";
            tzColumn5.SearchEntryEnabled = true;
            tzColumn5.SortType = System.Windows.Forms.SortOrder.None;
            tzColumn5.Tag = null;
            tzColumn5.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            tzColumn5.Visible = true;
            tzColumn5.Width = 60;
            tzColumn6.AllowEdit = true;
            tzColumn6.AllowFiltering = true;
            tzColumn6.AllowResize = true;
            tzColumn6.AllowSort = true;
            tzColumn6.BackColor = System.Drawing.Color.Empty;
            tzColumn6.Caption = "When Changed";
            tzColumn6.ExportAsDate = false;
            tzColumn6.Name = "whenChanged";
            tzColumn6.SearchEntryEnabled = true;
            tzColumn6.SortType = System.Windows.Forms.SortOrder.None;
            tzColumn6.Tag = null;
            tzColumn6.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            tzColumn6.Visible = true;
            tzColumn6.Width = 60;
            this.gridClients.Columns.AddRange(new PelriDor.TzColumn[] {
            tzColumn1,
            tzColumn2,
            tzColumn3,
            tzColumn4,
            tzColumn5,
            tzColumn6});
            this.gridClients.ConfigActive = true;
            this.gridClients.ConfirmDelete = false;
            this.gridClients.CopyCellVisibleWhenCreateNewRow = false;
            this.gridClients.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gridClients.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridClients.DoNotShowCaptionCreateNewRow = false;
            this.gridClients.FirstVisibleRowNumber = 0;
            this.gridClients.LineColor = System.Drawing.Color.LightGray;
            this.gridClients.Location = new System.Drawing.Point(0, 0);
            this.gridClients.Name = "gridClients";
            this.gridClients.ReadOnly = false;
            this.gridClients.RowsCount = 0;
            this.gridClients.RowsCountToSendRequest = 5;
            this.gridClients.ShowExportExcel = true;
            this.gridClients.Size = new System.Drawing.Size(564, 323);
            this.gridClients.Sortable = true;
            this.gridClients.TabIndex = 0;
            this.gridClients.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.gridClients.VirtualSorting = false;
            this.gridClients.AfterRowEdited += new PelriDor.RowAfterEditedEventHandler(this.gridClients_AfterRowEdited);
            // 
            // panelControls
            // 
            this.panelControls.Controls.Add(this.gb_FilePath);
            this.panelControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControls.Location = new System.Drawing.Point(0, 323);
            this.panelControls.Name = "panelControls";
            this.panelControls.Size = new System.Drawing.Size(564, 81);
            this.panelControls.TabIndex = 1;
            // 
            // gb_FilePath
            // 
            this.gb_FilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_FilePath.Controls.Add(this.chb_WithSubdirectory);
            this.gb_FilePath.Controls.Add(this.btn_FilePath);
            this.gb_FilePath.Controls.Add(this.tb_FilePath);
            this.gb_FilePath.Location = new System.Drawing.Point(9, 6);
            this.gb_FilePath.Name = "gb_FilePath";
            this.gb_FilePath.Size = new System.Drawing.Size(540, 72);
            this.gb_FilePath.TabIndex = 0;
            this.gb_FilePath.TabStop = false;
            this.gb_FilePath.Text = "File Path";
            // 
            // chb_WithSubdirectory
            // 
            this.chb_WithSubdirectory.Location = new System.Drawing.Point(6, 49);
            this.chb_WithSubdirectory.Name = "chb_WithSubdirectory";
            this.chb_WithSubdirectory.Size = new System.Drawing.Size(545, 18);
            this.chb_WithSubdirectory.TabIndex = 2;
            this.chb_WithSubdirectory.TabStop = false;
            this.chb_WithSubdirectory.Text = "Create subdirectory with date (YYMMDD)";
            this.chb_WithSubdirectory.TextID = 0;
            this.chb_WithSubdirectory.UseVisualStyleBackColor = true;
            // 
            // btn_FilePath
            // 
            this.btn_FilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_FilePath.BackColor = System.Drawing.SystemColors.Control;
            this.btn_FilePath.Location = new System.Drawing.Point(487, 19);
            this.btn_FilePath.Name = "btn_FilePath";
            this.btn_FilePath.Size = new System.Drawing.Size(47, 23);
            this.btn_FilePath.TabIndex = 1;
            this.btn_FilePath.Text = "...";
            this.btn_FilePath.TextID = 0;
            this.btn_FilePath.TooltipText = "";
            this.btn_FilePath.UseVisualStyleBackColor = true;
            // 
            // tb_FilePath
            // 
            this.tb_FilePath.AllowPaste = true;
            this.tb_FilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_FilePath.Location = new System.Drawing.Point(3, 19);
            this.tb_FilePath.Name = "tb_FilePath";
            this.tb_FilePath.Size = new System.Drawing.Size(478, 20);
            this.tb_FilePath.TabIndex = 0;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btn_Cancel);
            this.panelButtons.Controls.Add(this.btn_Backup);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 404);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(564, 52);
            this.panelButtons.TabIndex = 2;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(336, 17);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(120, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // btn_Backup
            // 
            this.btn_Backup.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Backup.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Backup.Location = new System.Drawing.Point(118, 17);
            this.btn_Backup.Name = "btn_Backup";
            this.btn_Backup.Size = new System.Drawing.Size(120, 23);
            this.btn_Backup.TabIndex = 0;
            this.btn_Backup.Text = "Backup";
            this.btn_Backup.TextID = 0;
            this.btn_Backup.TooltipText = "";
            this.btn_Backup.UseVisualStyleBackColor = true;
            // 
            // toolStrip
            // 
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btn_Templates,
            this.toolStripSeparator3,
            this.cb_Templates});
            this.toolStrip.Location = new System.Drawing.Point(3, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(216, 25);
            this.toolStrip.TabIndex = 0;
            // 
            // btn_Templates
            // 
            this.btn_Templates.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_New,
            this.mi_Save,
            this.mi_SaveAsNew,
            this.mi_Delete});
            this.btn_Templates.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_Templates.Name = "btn_Templates";
            this.btn_Templates.Size = new System.Drawing.Size(75, 22);
            this.btn_Templates.Text = "Templates";
            this.btn_Templates.TextID = ((short)(-1));
            // 
            // mi_New
            // 
            this.mi_New.Name = "mi_New";
            this.mi_New.Size = new System.Drawing.Size(139, 22);
            this.mi_New.Text = "New";
            this.mi_New.TextID = ((short)(-1));
            // 
            // mi_Save
            // 
            this.mi_Save.Name = "mi_Save";
            this.mi_Save.Size = new System.Drawing.Size(139, 22);
            this.mi_Save.Text = "Save";
            this.mi_Save.TextID = ((short)(-1));
            // 
            // mi_SaveAsNew
            // 
            this.mi_SaveAsNew.Name = "mi_SaveAsNew";
            this.mi_SaveAsNew.Size = new System.Drawing.Size(139, 22);
            this.mi_SaveAsNew.Text = "Save as New";
            this.mi_SaveAsNew.TextID = ((short)(-1));
            // 
            // mi_Delete
            // 
            this.mi_Delete.Name = "mi_Delete";
            this.mi_Delete.Size = new System.Drawing.Size(139, 22);
            this.mi_Delete.Text = "Delete";
            this.mi_Delete.TextID = ((short)(-1));
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // cb_Templates
            // 
            this.cb_Templates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Templates.Name = "cb_Templates";
            this.cb_Templates.Size = new System.Drawing.Size(121, 25);
            // 
            // TzFormXMLBackup
            // 
            this.AcceptButton = this.btn_Backup;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(564, 481);
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "TzFormXMLBackup";
            this.Text = "Client XML Backup";
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.panelControls.ResumeLayout(false);
            this.gb_FilePath.ResumeLayout(false);
            this.gb_FilePath.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
