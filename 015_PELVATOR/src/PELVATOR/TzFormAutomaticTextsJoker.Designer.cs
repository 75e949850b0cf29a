namespace PelvaTor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using PelriDor;

    partial class TzFormAutomaticTextsJoker
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// The required method for designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnl_Main = new PelriDor.TzPanel();
            this.tb_AutoText = new PelriDor.TzTextBox();
            this.tb_Preview = new PelriDor.TzTextBox();
            this.lbl_Preview = new PelriDor.TzLabel();
            this.lbl_AutoText = new PelriDor.TzLabel();
            this.grid_Jokers = new PelriDor.TzGrid();
            this.pnl_Bottom = new PelriDor.TzPanel();
            this.btn_OK = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.pnl_Main.SuspendLayout();
            this.pnl_Bottom.SuspendLayout();
            this.SuspendLayout();
            // pnl_Main
            this.pnl_Main.Controls.Add(this.tb_AutoText);
            this.pnl_Main.Controls.Add(this.tb_Preview);
            this.pnl_Main.Controls.Add(this.lbl_Preview);
            this.pnl_Main.Controls.Add(this.lbl_AutoText);
            this.pnl_Main.Controls.Add(this.grid_Jokers);
            this.pnl_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_Main.Location = new System.Drawing.Point(0, 0);
            this.pnl_Main.Name = "pnl_Main";
            this.pnl_Main.Size = new System.Drawing.Size(476, 392);
            this.pnl_Main.TabIndex = 0;
            // tb_AutoText
            this.tb_AutoText.AllowPaste = true;
            this.tb_AutoText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_AutoText.Location = new System.Drawing.Point(12, 327);
            this.tb_AutoText.Name = "tb_AutoText";
            this.tb_AutoText.Size = new System.Drawing.Size(452, 20);
            this.tb_AutoText.TabIndex = 5;
            this.tb_AutoText.TextChanged += new System.EventHandler(this.tb_AutoText_TextChanged);
            // tb_Preview
            this.tb_Preview.AllowPaste = true;
            this.tb_Preview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Preview.Location = new System.Drawing.Point(12, 366);
            this.tb_Preview.Name = "tb_Preview";
            this.tb_Preview.ReadOnly = true;
            this.tb_Preview.Size = new System.Drawing.Size(452, 20);
            this.tb_Preview.TabIndex = 4;
            this.tb_Preview.TabStop = false;
            // lbl_Preview
            this.lbl_Preview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Preview.AutoEllipsis = false;
            this.lbl_Preview.AutoSize = true;
            this.lbl_Preview.Location = new System.Drawing.Point(9, 350);
            this.lbl_Preview.Name = "lbl_Preview";
            this.lbl_Preview.Size = new System.Drawing.Size(45, 13);
            this.lbl_Preview.TabIndex = 3;
            this.lbl_Preview.Text = "Preview";
            this.lbl_Preview.TextID = 0;
            this.lbl_Preview.TooltipText = "";
            // lbl_AutoText
            this.lbl_AutoText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_AutoText.AutoEllipsis = false;
            this.lbl_AutoText.AutoSize = true;
            this.lbl_AutoText.Location = new System.Drawing.Point(12, 311);
            this.lbl_AutoText.Name = "lbl_AutoText";
            this.lbl_AutoText.Size = new System.Drawing.Size(78, 13);
            this.lbl_AutoText.TabIndex = 2;
            this.lbl_AutoText.Text = "Automatic Text";
            this.lbl_AutoText.TextID = 0;
            this.lbl_AutoText.TooltipText = "";
            // grid_Jokers
            this.grid_Jokers.ActivateFirstCellOnEnter = true;
            this.grid_Jokers.AllowDelete = false;
            this.grid_Jokers.AllowDrop = true;
            this.grid_Jokers.AllowFiltering = false;
            this.grid_Jokers.AllowMultiSelect = false;
            this.grid_Jokers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid_Jokers.BackColor = System.Drawing.Color.White;
            this.grid_Jokers.CanAddNewRow = false;
            this.grid_Jokers.CanSearch = false;
            this.grid_Jokers.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_Jokers.ConfigActive = true;
            this.grid_Jokers.ConfirmDelete = true;
            this.grid_Jokers.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_Jokers.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_Jokers.DoNotShowCaptionCreateNewRow = false;
            this.grid_Jokers.FirstVisibleRowNumber = 0;
            this.grid_Jokers.LineColor = System.Drawing.Color.LightGray;
            this.grid_Jokers.Location = new System.Drawing.Point(12, 12);
            this.grid_Jokers.Name = "grid_Jokers";
            this.grid_Jokers.ReadOnly = true;
            this.grid_Jokers.RowsCount = 0;
            this.grid_Jokers.RowsCountToSendRequest = 5;
            this.grid_Jokers.ShowExportExcel = true;
            this.grid_Jokers.Size = new System.Drawing.Size(452, 296);
            this.grid_Jokers.Sortable = true;
            this.grid_Jokers.TabIndex = 1;
            this.grid_Jokers.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_Jokers.VirtualSorting = false;
            this.grid_Jokers.MouseDoubleClicked += new System.EventHandler(this.grid_Jokers_MouseDoubleClicked);
            // pnl_Bottom
            this.pnl_Bottom.Controls.Add(this.btn_OK);
            this.pnl_Bottom.Controls.Add(this.btn_Cancel);
            this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_Bottom.Location = new System.Drawing.Point(0, 392);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Size = new System.Drawing.Size(476, 57);
            this.pnl_Bottom.TabIndex = 1;
            // btn_OK
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(308, 18);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = true;
            // btn_Cancel
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(389, 18);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 0;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // TzFormAutomaticTextsJoker
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(476, 449);
            this.Controls.Add(this.pnl_Main);
            this.Controls.Add(this.pnl_Bottom);
            this.MinimizeBox = false;
            this.Name = "TzFormAutomaticTextsJoker";
            this.pnl_Main.ResumeLayout(false);
            this.pnl_Main.PerformLayout();
            this.pnl_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private TzPanel pnl_Main;
        private TzPanel pnl_Bottom;
        private TzButton btn_OK;
        private TzGrid grid_Jokers;
        private TzTextBox tb_AutoText;
        private TzTextBox tb_Preview;
        private TzLabel lbl_Preview;
        private TzLabel lbl_AutoText;
        private TzButton btn_Cancel;
    }
}
