namespace AlmeDex
{
	partial class TzFormRegisterSQLServer
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;



        private PelriDor.TzGrid gridServers;
        private PelriDor.TzGrid gridDatabases;

		private System.Windows.Forms.SplitContainer splitContainer;
		private PelriDor.TzButton btn_OK;
		private PelriDor.TzButton btn_Cancel;
        private PelriDor.TzStatusStrip tzStatusStrip1;
        private PelriDor.TzToolStripStatusLabel tsl_Text;
        private System.Windows.Forms.ToolStripProgressBar tspb;
        private PelriDor.TzCheckBox chbAllServers;
        private PelriDor.TzCheckBox chbAllDatabases;
        private PelriDor.TzLabel lbl_SQLServers;
        private PelriDor.TzLabel lbl_Databases;
        private System.Windows.Forms.Panel panelButtons;
        private PelriDor.TzCheckBox chb_IsSetInactiveUsers;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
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
            this.gridServers = new PelriDor.TzGrid();
            this.gridDatabases = new PelriDor.TzGrid();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.chbAllServers = new PelriDor.TzCheckBox();
            this.lbl_SQLServers = new PelriDor.TzLabel();
            this.chbAllDatabases = new PelriDor.TzCheckBox();
            this.lbl_Databases = new PelriDor.TzLabel();
            this.btn_OK = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.tzStatusStrip1 = new PelriDor.TzStatusStrip();
            this.tsl_Text = new PelriDor.TzToolStripStatusLabel();
            this.tspb = new System.Windows.Forms.ToolStripProgressBar();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.chb_IsSetInactiveUsers = new PelriDor.TzCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.tzStatusStrip1.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridServers
            // 
            this.gridServers.ActivateFirstCellOnEnter = true;
            this.gridServers.AllowDelete = false;
            this.gridServers.AllowDrop = true;
            this.gridServers.AllowFiltering = false;
            this.gridServers.AllowMultiSelect = false;
            this.gridServers.BackColor = System.Drawing.Color.White;
            this.gridServers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridServers.CanAddNewRow = false;
            this.gridServers.CanSearch = true;
            this.gridServers.ColumnBackColor = System.Drawing.Color.LightGray;
            this.gridServers.ConfigActive = true;
            this.gridServers.ConfirmDelete = true;
            this.gridServers.CopyCellVisibleWhenCreateNewRow = false;
            this.gridServers.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gridServers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridServers.DoNotShowCaptionCreateNewRow = false;
            this.gridServers.FirstVisibleRowNumber = 0;
            this.gridServers.LineColor = System.Drawing.Color.LightGray;
            this.gridServers.Location = new System.Drawing.Point(0, 28);
            this.gridServers.Name = "gridServers";
            this.gridServers.ReadOnly = false;
            this.gridServers.RowsCount = 0;
            this.gridServers.RowsCountToSendRequest = 5;
            this.gridServers.ShowExportExcel = true;
            this.gridServers.Size = new System.Drawing.Size(620, 159);
            this.gridServers.Sortable = true;
            this.gridServers.TabIndex = 1;
            this.gridServers.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.gridServers.VirtualSorting = false;
            // 
            // gridDatabases
            // 
            this.gridDatabases.ActivateFirstCellOnEnter = true;
            this.gridDatabases.AllowDelete = false;
            this.gridDatabases.AllowDrop = true;
            this.gridDatabases.AllowFiltering = false;
            this.gridDatabases.AllowMultiSelect = false;
            this.gridDatabases.BackColor = System.Drawing.Color.White;
            this.gridDatabases.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridDatabases.CanAddNewRow = false;
            this.gridDatabases.CanSearch = true;
            this.gridDatabases.ColumnBackColor = System.Drawing.Color.LightGray;
            this.gridDatabases.ConfigActive = true;
            this.gridDatabases.ConfirmDelete = true;
            this.gridDatabases.CopyCellVisibleWhenCreateNewRow = false;
            this.gridDatabases.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gridDatabases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDatabases.DoNotShowCaptionCreateNewRow = false;
            this.gridDatabases.FirstVisibleRowNumber = 0;
            this.gridDatabases.LineColor = System.Drawing.Color.LightGray;
            this.gridDatabases.Location = new System.Drawing.Point(0, 28);
            this.gridDatabases.Name = "gridDatabases";
            this.gridDatabases.ReadOnly = false;
            this.gridDatabases.RowsCount = 0;
            this.gridDatabases.RowsCountToSendRequest = 5;
            this.gridDatabases.ShowExportExcel = true;
            this.gridDatabases.Size = new System.Drawing.Size(620, 156);
            this.gridDatabases.Sortable = true;
            this.gridDatabases.TabIndex = 1;
            this.gridDatabases.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.gridDatabases.VirtualSorting = false;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(2, 2);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.chbAllServers);
            this.splitContainer.Panel1.Controls.Add(this.gridServers);
            this.splitContainer.Panel1.Controls.Add(this.lbl_SQLServers);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.chbAllDatabases);
            this.splitContainer.Panel2.Controls.Add(this.gridDatabases);
            this.splitContainer.Panel2.Controls.Add(this.lbl_Databases);
            this.splitContainer.Size = new System.Drawing.Size(620, 375);
            this.splitContainer.SplitterDistance = 187;
            this.splitContainer.TabIndex = 2;
            // 
            // chbAllServers
            // 
            this.chbAllServers.AutoSize = true;
            this.chbAllServers.Location = new System.Drawing.Point(4, 46);
            this.chbAllServers.Name = "chbAllServers";
            this.chbAllServers.Size = new System.Drawing.Size(15, 14);
            this.chbAllServers.TabIndex = 2;
            this.chbAllServers.TabStop = false;
            this.chbAllServers.TextID = 0;
            this.chbAllServers.UseVisualStyleBackColor = true;
            // 
            // lbl_SQLServers
            // 
            this.lbl_SQLServers.AutoEllipsis = true;
            this.lbl_SQLServers.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_SQLServers.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_SQLServers.Location = new System.Drawing.Point(0, 0);
            this.lbl_SQLServers.Name = "lbl_SQLServers";
            this.lbl_SQLServers.Size = new System.Drawing.Size(620, 28);
            this.lbl_SQLServers.TabIndex = 0;
            this.lbl_SQLServers.Text = "SQL Servers";
            this.lbl_SQLServers.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_SQLServers.TextID = 0;
            this.lbl_SQLServers.TooltipText = "";
            // 
            // chbAllDatabases
            // 
            this.chbAllDatabases.AutoSize = true;
            this.chbAllDatabases.Location = new System.Drawing.Point(4, 46);
            this.chbAllDatabases.Name = "chbAllDatabases";
            this.chbAllDatabases.Size = new System.Drawing.Size(15, 14);
            this.chbAllDatabases.TabIndex = 2;
            this.chbAllDatabases.TabStop = false;
            this.chbAllDatabases.TextID = 0;
            this.chbAllDatabases.UseVisualStyleBackColor = true;
            // 
            // lbl_Databases
            // 
            this.lbl_Databases.AutoEllipsis = true;
            this.lbl_Databases.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_Databases.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_Databases.Location = new System.Drawing.Point(0, 0);
            this.lbl_Databases.Name = "lbl_Databases";
            this.lbl_Databases.Size = new System.Drawing.Size(620, 28);
            this.lbl_Databases.TabIndex = 0;
            this.lbl_Databases.Text = "Databases";
            this.lbl_Databases.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_Databases.TextID = 0;
            this.lbl_Databases.TooltipText = "";
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(409, 9);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(100, 23);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = false;
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(515, 9);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(100, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            // 
            // tzStatusStrip1
            // 
            this.tzStatusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsl_Text,
            this.tspb});
            this.tzStatusStrip1.Location = new System.Drawing.Point(2, 417);
            this.tzStatusStrip1.Name = "tzStatusStrip1";
            this.tzStatusStrip1.Size = new System.Drawing.Size(620, 22);
            this.tzStatusStrip1.TabIndex = 1;
            this.tzStatusStrip1.Text = "tzStatusStrip1";
            this.tzStatusStrip1.TextID = -1;
            // 
            // tsl_Text
            // 
            this.tsl_Text.Name = "tsl_Text";
            this.tsl_Text.Size = new System.Drawing.Size(0, 17);
            this.tsl_Text.TextID = -1;
            // 
            // tspb
            // 
            this.tspb.Name = "tspb";
            this.tspb.Size = new System.Drawing.Size(100, 16);
            this.tspb.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.tspb.Visible = false;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.chb_IsSetInactiveUsers);
            this.panelButtons.Controls.Add(this.btn_OK);
            this.panelButtons.Controls.Add(this.btn_Cancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(2, 377);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(620, 40);
            this.panelButtons.TabIndex = 0;
            // 
            // chb_IsSetInactiveUsers
            // 
            this.chb_IsSetInactiveUsers.AutoSize = true;
            this.chb_IsSetInactiveUsers.Checked = true;
            this.chb_IsSetInactiveUsers.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_IsSetInactiveUsers.Location = new System.Drawing.Point(4, 9);
            this.chb_IsSetInactiveUsers.Name = "chb_IsSetInactiveUsers";
            this.chb_IsSetInactiveUsers.Size = new System.Drawing.Size(128, 17);
            this.chb_IsSetInactiveUsers.TabIndex = 0;
            this.chb_IsSetInactiveUsers.TabStop = false;
            this.chb_IsSetInactiveUsers.Text = "Set new user inactive";
            this.chb_IsSetInactiveUsers.UseVisualStyleBackColor = true;
            this.chb_IsSetInactiveUsers.TextID = 0;
            // 
            // TzFormRegisterSQLServer
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(624, 441);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.tzStatusStrip1);
            this.MinimumSize = new System.Drawing.Size(400, 320);
            this.Name = "TzFormRegisterSQLServer";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Manage SQL Servers";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.tzStatusStrip1.ResumeLayout(false);
            this.tzStatusStrip1.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
