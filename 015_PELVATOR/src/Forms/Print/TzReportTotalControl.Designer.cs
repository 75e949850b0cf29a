using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    partial class TzReportTotalControl
    {
        private System.ComponentModel.IContainer components;

        TzPanel panelLeftBottom;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TzReportTotalControl));
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Print Reports", System.Windows.Forms.HorizontalAlignment.Left);
            this.horisontalSplitContainer = new System.Windows.Forms.SplitContainer();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.lv_Reports = new PelvaTor.TzReportListView();
            this.panelLeftBottom = new TzPanel();
            this.progress = new System.Windows.Forms.ProgressBar();
            this.lbl_progress = new TzLabel();
            this.toolsLeft = new TzToolStrip();
            this.toolsRight = new TzToolStrip();
            ((System.ComponentModel.ISupportInitialize)(this.horisontalSplitContainer)).BeginInit();
            this.horisontalSplitContainer.Panel1.SuspendLayout();
            this.horisontalSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.panelLeftBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // horisontalSplitContainer
            // 
            this.horisontalSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.horisontalSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.horisontalSplitContainer.Name = "horisontalSplitContainer";
            this.horisontalSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // horisontalSplitContainer.Panel1
            // 
            this.horisontalSplitContainer.Panel1.Controls.Add(this.splitContainer);
            this.horisontalSplitContainer.Size = new System.Drawing.Size(896, 453);
            this.horisontalSplitContainer.SplitterDistance = 303;
            this.horisontalSplitContainer.TabIndex = 0;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.lv_Reports);
            this.splitContainer.Panel1.Controls.Add(this.panelLeftBottom);
            this.splitContainer.Panel1.Controls.Add(this.toolsLeft);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.toolsRight);
            this.splitContainer.Size = new System.Drawing.Size(896, 303);
            this.splitContainer.SplitterDistance = 792;
            this.splitContainer.TabIndex = 0;
            // 
            // lv_Reports
            // 
            this.lv_Reports.AllowDrop = true;
            this.lv_Reports.AutoArrange = false;
            this.lv_Reports.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lv_Reports.BackgroundImage")));
            this.lv_Reports.Dock = System.Windows.Forms.DockStyle.Fill;
            listViewGroup1.Header = "Print Reports";
            listViewGroup1.Name = "reports";
            this.lv_Reports.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1});
            this.lv_Reports.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lv_Reports.HideSelection = false;
            this.lv_Reports.Location = new System.Drawing.Point(0, 25);
            this.lv_Reports.Name = "lv_Reports";
            this.lv_Reports.ReadOnly = false;
            this.lv_Reports.ReportTree = null;
            this.lv_Reports.Size = new System.Drawing.Size(792, 248);
            this.lv_Reports.TabIndex = 0;
            this.lv_Reports.UseCompatibleStateImageBehavior = false;
            // 
            // panelLeftBottom
            // 
            this.panelLeftBottom.Controls.Add(this.progress);
            this.panelLeftBottom.Controls.Add(this.lbl_progress);
            this.panelLeftBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelLeftBottom.Location = new System.Drawing.Point(0, 273);
            this.panelLeftBottom.Name = "panelLeftBottom";
            this.panelLeftBottom.Size = new System.Drawing.Size(792, 30);
            this.panelLeftBottom.TabIndex = 2;
            // 
            // progress
            // 
            this.progress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progress.Location = new System.Drawing.Point(0, 16);
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(792, 14);
            this.progress.TabIndex = 1;
            // 
            // lbl_progress
            // 
            this.lbl_progress.AutoEllipsis = true;
            this.lbl_progress.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_progress.Location = new System.Drawing.Point(0, 0);
            this.lbl_progress.Name = "lbl_progress";
            this.lbl_progress.Size = new System.Drawing.Size(792, 16);
            this.lbl_progress.TabIndex = 0;
            this.lbl_progress.Text = "lbl_progress";
            this.lbl_progress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_progress.TextID = 0;
            this.lbl_progress.TooltipText = "";
            // 
            // toolsLeft
            // 
            this.toolsLeft.ConfigActive = true;
            this.toolsLeft.Location = new System.Drawing.Point(0, 0);
            this.toolsLeft.Name = "toolsLeft";
            this.toolsLeft.Size = new System.Drawing.Size(792, 25);
            this.toolsLeft.TabIndex = 1;
            this.toolsLeft.Text = "toolsLeft";
            this.toolsLeft.TextID = -1;
            // 
            // toolsRight
            // 
            this.toolsRight.ConfigActive = true;
            this.toolsRight.Location = new System.Drawing.Point(0, 0);
            this.toolsRight.Name = "toolsRight";
            this.toolsRight.Size = new System.Drawing.Size(100, 25);
            this.toolsRight.TabIndex = 0;
            this.toolsRight.Text = "toolsRight";
            this.toolsRight.TextID = -1;
            // 
            // TzReportTotalControl
            // 
            this.Controls.Add(this.horisontalSplitContainer);
            this.Name = "TzReportTotalControl";
            this.Size = new System.Drawing.Size(896, 453);
            this.horisontalSplitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.horisontalSplitContainer)).EndInit();
            this.horisontalSplitContainer.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.panelLeftBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
