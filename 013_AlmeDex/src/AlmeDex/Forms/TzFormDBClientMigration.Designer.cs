using System.ComponentModel;
using PelvaTor;
using PelriDor;
using TelbeNix.Controls;
using System.Windows.Forms;
using IxtaVik;

namespace AlmeDex
{
    partial class TzFormDBClientMigration
    {
        //---------------------------------------------------------------------------
        private IContainer components = null;

        //---------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        //---------------------------------------------------------------------------
        private void InitializeComponent()
        {
            btn_To = new Button();
            btn_From = new Button();
            panelButtons = new Panel();
            btn_Close = new TzButton();
            btn_Migrate = new TzButton();
            splitContainerMain = new SplitContainer();
            tableLayoutPanel = new TableLayoutPanel();
            gridFrom = new TzGrid();
            gridTo = new TzGrid();
            tableLayoutPanelCenter = new TableLayoutPanel();
            lblSource = new TzLabel();
            lblDestination = new TzLabel();
            panelButtons.SuspendLayout();
            ((ISupportInitialize)splitContainerMain).BeginInit();
            splitContainerMain.Panel1.SuspendLayout();
            splitContainerMain.Panel2.SuspendLayout();
            splitContainerMain.SuspendLayout();
            tableLayoutPanel.SuspendLayout();
            tableLayoutPanelCenter.SuspendLayout();
            SuspendLayout();
            // 
            // btn_To
            // 
            btn_To.Location = new System.Drawing.Point(3, 123);
            btn_To.Name = "btn_To";
            btn_To.Size = new System.Drawing.Size(52, 20);
            btn_To.TabIndex = 0;
            btn_To.Text = ">>";
            btn_To.UseVisualStyleBackColor = true;
            btn_To.Click += btn_To_Click;
            // 
            // btn_From
            // 
            btn_From.Anchor =  AnchorStyles.Top | AnchorStyles.Right;
            btn_From.Location = new System.Drawing.Point(3, 149);
            btn_From.Name = "btn_From";
            btn_From.Size = new System.Drawing.Size(52, 20);
            btn_From.TabIndex = 1;
            btn_From.Text = "<<";
            btn_From.UseVisualStyleBackColor = true;
            btn_From.Click += btn_From_Click;
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(btn_Close);
            panelButtons.Controls.Add(btn_Migrate);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Location = new System.Drawing.Point(0, 261);
            panelButtons.Margin = new Padding(2, 2, 8, 2);
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new System.Drawing.Size(1359, 24);
            panelButtons.TabIndex = 5;
            // 
            // btn_Close
            // 
            btn_Close.Anchor = AnchorStyles.Top;
            btn_Close.BackColor = System.Drawing.SystemColors.Control;
            btn_Close.Location = new System.Drawing.Point(677, 0);
            btn_Close.Name = "btn_Close";
            btn_Close.Size = new System.Drawing.Size(153, 24);
            btn_Close.TabIndex = 1;
            btn_Close.Text = "Close";
            btn_Close.TextID = 0;
            btn_Close.TooltipText = "";
            btn_Close.UseVisualStyleBackColor = false;
            btn_Close.Click += btn_Close_Click;
            // 
            // btn_Migrate
            // 
            btn_Migrate.Anchor = AnchorStyles.Top;
            btn_Migrate.BackColor = System.Drawing.SystemColors.Control;
            btn_Migrate.Location = new System.Drawing.Point(519, 0);
            btn_Migrate.Name = "btn_Migrate";
            btn_Migrate.Size = new System.Drawing.Size(153, 24);
            btn_Migrate.TabIndex = 0;
            btn_Migrate.Text = "Migrate";
            btn_Migrate.TextID = 0;
            btn_Migrate.TooltipText = "";
            btn_Migrate.UseVisualStyleBackColor = false;
            btn_Migrate.Click += btn_Migrate_Click;
            // 
            // splitContainerMain
            // 
            splitContainerMain.Dock = DockStyle.Fill;
            splitContainerMain.Location = new System.Drawing.Point(4, 4);
            splitContainerMain.Name = "splitContainerMain";
            splitContainerMain.Orientation = Orientation.Horizontal;
            // 
            // splitContainerMain.Panel1
            // 
            splitContainerMain.Panel1.Controls.Add(tableLayoutPanel);
            // 
            // splitContainerMain.Panel2
            // 
            splitContainerMain.Panel2.Controls.Add(panelButtons);
            splitContainerMain.Size = new System.Drawing.Size(1359, 577);
            splitContainerMain.SplitterDistance = 288;
            splitContainerMain.TabIndex = 3;
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.ColumnCount = 3;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 64F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel.Controls.Add(gridFrom, 0, 1);
            tableLayoutPanel.Controls.Add(gridTo, 2, 1);
            tableLayoutPanel.Controls.Add(tableLayoutPanelCenter, 1, 1);
            tableLayoutPanel.Controls.Add(lblSource, 0, 0);
            tableLayoutPanel.Controls.Add(lblDestination, 2, 0);
            tableLayoutPanel.Dock = DockStyle.Fill;
            tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 2;
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel.Size = new System.Drawing.Size(1359, 288);
            tableLayoutPanel.TabIndex = 0;
            // 
            // gridFrom
            // 
            gridFrom.ActivateFirstCellOnEnter = true;
            gridFrom.AllowDelete = true;
            gridFrom.AllowDrop = true;
            gridFrom.AllowFiltering = true;
            gridFrom.AllowMultiSelect = true;
            gridFrom.BackColor = System.Drawing.Color.White;
            gridFrom.BorderStyle = BorderStyle.FixedSingle;
            gridFrom.CanAddNewRow = true;
            gridFrom.CanSearch = false;
            gridFrom.ColumnBackColor = System.Drawing.Color.LightGray;
            gridFrom.ConfigActive = true;
            gridFrom.ConfirmDelete = true;
            gridFrom.CopyCellVisibleWhenCreateNewRow = false;
            gridFrom.DashStyle =  System.Drawing.Drawing2D.DashStyle.Dot;
            gridFrom.Dock = DockStyle.Fill;
            gridFrom.DoNotShowCaptionCreateNewRow = false;
            gridFrom.FirstVisibleRowNumber = 0;
            gridFrom.LineColor = System.Drawing.Color.LightGray;
            gridFrom.Location = new System.Drawing.Point(3, 19);
            gridFrom.Name = "gridFrom";
            gridFrom.ReadOnly = false;
            gridFrom.RowsCount = 0;
            gridFrom.RowsCountToSendRequest = 5;
            gridFrom.ShowExportExcel = true;
            gridFrom.Size = new System.Drawing.Size(641, 266);
            gridFrom.Sortable = true;
            gridFrom.TabIndex = 1;
            gridFrom.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            gridFrom.VirtualSorting = false;
            // 
            // gridTo
            // 
            gridTo.ActivateFirstCellOnEnter = true;
            gridTo.AllowDelete = true;
            gridTo.AllowDrop = true;
            gridTo.AllowFiltering = true;
            gridTo.AllowMultiSelect = true;
            gridTo.BackColor = System.Drawing.Color.White;
            gridTo.BorderStyle = BorderStyle.FixedSingle;
            gridTo.CanAddNewRow = true;
            gridTo.CanSearch = false;
            gridTo.ColumnBackColor = System.Drawing.Color.LightGray;
            gridTo.ConfigActive = true;
            gridTo.ConfirmDelete = true;
            gridTo.CopyCellVisibleWhenCreateNewRow = false;
            gridTo.DashStyle =  System.Drawing.Drawing2D.DashStyle.Dot;
            gridTo.Dock = DockStyle.Fill;
            gridTo.DoNotShowCaptionCreateNewRow = false;
            gridTo.FirstVisibleRowNumber = 0;
            gridTo.LineColor = System.Drawing.Color.LightGray;
            gridTo.Location = new System.Drawing.Point(714, 19);
            gridTo.Name = "gridTo";
            gridTo.ReadOnly = false;
            gridTo.RowsCount = 0;
            gridTo.RowsCountToSendRequest = 5;
            gridTo.ShowExportExcel = true;
            gridTo.Size = new System.Drawing.Size(642, 266);
            gridTo.Sortable = true;
            gridTo.TabIndex = 2;
            gridTo.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            gridTo.VirtualSorting = false;
            // 
            // tableLayoutPanelCenter
            // 
            tableLayoutPanelCenter.ColumnCount = 1;
            tableLayoutPanelCenter.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanelCenter.Controls.Add(btn_From, 0, 3);
            tableLayoutPanelCenter.Controls.Add(btn_To, 0, 2);
            tableLayoutPanelCenter.Dock = DockStyle.Fill;
            tableLayoutPanelCenter.Location = new System.Drawing.Point(650, 19);
            tableLayoutPanelCenter.Name = "tableLayoutPanelCenter";
            tableLayoutPanelCenter.RowCount = 5;
            tableLayoutPanelCenter.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            tableLayoutPanelCenter.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanelCenter.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            tableLayoutPanelCenter.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            tableLayoutPanelCenter.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanelCenter.Size = new System.Drawing.Size(58, 266);
            tableLayoutPanelCenter.TabIndex = 3;
            // 
            // lblSource
            // 
            lblSource.AutoEllipsis = true;
            lblSource.Dock = DockStyle.Fill;
            lblSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
            lblSource.Location = new System.Drawing.Point(3, 0);
            lblSource.Name = "lblSource";
            lblSource.Size = new System.Drawing.Size(641, 16);
            lblSource.TabIndex = 4;
            lblSource.Text = "Source";
            lblSource.TextAlign =  System.Drawing.ContentAlignment.MiddleCenter;
            lblSource.TextID = 0;
            lblSource.TooltipText = "";
            // 
            // lblDestination
            // 
            lblDestination.AutoEllipsis = true;
            lblDestination.Dock = DockStyle.Fill;
            lblDestination.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
            lblDestination.Location = new System.Drawing.Point(714, 0);
            lblDestination.Name = "lblDestination";
            lblDestination.Size = new System.Drawing.Size(642, 16);
            lblDestination.TabIndex = 5;
            lblDestination.Text = "Destination";
            lblDestination.TextAlign =  System.Drawing.ContentAlignment.MiddleCenter;
            lblDestination.TextID = 0;
            lblDestination.TooltipText = "";
            // 
            // TzFormDBClientMigration
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1367, 585);
            Controls.Add(splitContainerMain);
            Name = "TzFormDBClientMigration";
            Padding = new Padding(4);
            Text = "Database Migration";
            panelButtons.ResumeLayout(false);
            splitContainerMain.Panel1.ResumeLayout(false);
            splitContainerMain.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainerMain).EndInit();
            splitContainerMain.ResumeLayout(false);
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanelCenter.ResumeLayout(false);
            ResumeLayout(false);
        }

		#endregion

		private Button btn_To;
        private Button btn_From;
        private Panel panelButtons;
        private TzButton btn_Migrate;
        private SplitContainer splitContainerMain;
        private TzButton btn_Close;
        private TableLayoutPanel tableLayoutPanel;
        private TzGrid gridTo;
        private TzGrid gridFrom;
        private TableLayoutPanel tableLayoutPanelCenter;
        private TzLabel lblSource;
        private TzLabel lblDestination;
    }
}
