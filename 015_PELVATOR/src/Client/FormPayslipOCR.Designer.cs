using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelbeNix;
using PelriDor;

namespace PelvaTor
{
    partial class FormPayslipOCR
    {
        private IContainer components;
        private TzGrid filesGrid;
        private SplitContainer splitContainer;
        private ImageViewer imageViewer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.filesGrid = new TzGrid();
            this.splitContainer = new SplitContainer();
            this.imageViewer = new ImageViewer();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.panel_Editor.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer
            // 
            this.toolStripContainer.ContentPanel.Size = new Size(935, 445);
            this.toolStripContainer.Size = new Size(935, 445);
            // 
            // panel_Editor
            // 
            this.panel_Editor.Controls.Add(this.splitContainer);
            this.panel_Editor.Padding = new Padding(10);
            this.panel_Editor.Size = new Size(935, 445);
            // 
            // filesGrid
            // 
            this.filesGrid.ActivateFirstCellOnEnter = true;
            this.filesGrid.AllowDelete = true;
            this.filesGrid.AllowDrop = true;
            this.filesGrid.AllowFiltering = false;
            this.filesGrid.AllowMultiSelect = true;
            this.filesGrid.BackColor = Color.White;
            this.filesGrid.BorderStyle = BorderStyle.FixedSingle;
            this.filesGrid.CanAddNewRow = false;
            this.filesGrid.CanSearch = false;
            this.filesGrid.ColumnBackColor = Color.LightGray;
            this.filesGrid.ConfigActive = false;
            this.filesGrid.ConfirmDelete = true;
            this.filesGrid.CopyCellVisibleWhenCreateNewRow = false;
            this.filesGrid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.filesGrid.Dock = DockStyle.Fill;
            this.filesGrid.DoNotShowCaptionCreateNewRow = false;
            this.filesGrid.FirstVisibleRowNumber = 0;
            this.filesGrid.LineColor = Color.LightGray;
            this.filesGrid.Location = new Point(0, 0);
            this.filesGrid.Name = "ocrFilesGrid";
            this.filesGrid.ReadOnly = false;
            this.filesGrid.RowsCount = 0;
            this.filesGrid.RowsCountToSendRequest = 5;
            this.filesGrid.ShowExportExcel = true;
            this.filesGrid.Size = new Size(505, 425);
            this.filesGrid.Sortable = true;
            this.filesGrid.TabIndex = 11;
            this.filesGrid.UnFocusedSelectedColor = Color.Gray;
            this.filesGrid.VirtualSorting = false;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Location = new Point(10, 10);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.filesGrid);
            this.splitContainer.Panel1.Margin = new Padding(10);
            this.splitContainer.Panel2.Controls.Add(this.imageViewer);
            this.splitContainer.Panel2.Margin = new Padding(10);
            this.splitContainer.Size = new Size(915, 425);
            this.splitContainer.SplitterDistance = 505;
            this.splitContainer.TabIndex = 7;
            // 
            // imageViewer
            // 
            this.imageViewer.BorderStyle = BorderStyle.FixedSingle;
            this.imageViewer.Dock = DockStyle.Fill;
            this.imageViewer.Location = new Point(0, 0);
            this.imageViewer.Name = "imageViewer";
            this.imageViewer.Size = new Size(406, 425);
            this.imageViewer.TabIndex = 0;
            // 
            // FormPayslipOCR
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(935, 445);
            this.Name = "FormPayslipOCR";
            this.Text = "Recognition of Invoices";
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.panel_Editor.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
