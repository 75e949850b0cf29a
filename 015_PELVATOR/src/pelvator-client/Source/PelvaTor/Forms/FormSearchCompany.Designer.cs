namespace PelvaTor.Forms
{
    partial class FormSearchCompany
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            tb_Company = new System.Windows.Forms.TextBox();
            btn_Search = new PelriDor.TzButton();
            dataGrid = new PelvaTor.Controls.BindingGrid();
            panel1 = new System.Windows.Forms.Panel();
            btn_Cancel = new PelriDor.TzButton();
            btn_OK = new PelriDor.TzButton();
            panel2 = new System.Windows.Forms.Panel();
            columnCompanyName = new System.Windows.Forms.ColumnHeader();
            columnUid = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)dataGrid).BeginInit();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // tb_Company
            // 
            tb_Company.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tb_Company.Location = new System.Drawing.Point(12, 7);
            tb_Company.Name = "tb_Company";
            tb_Company.Size = new System.Drawing.Size(655, 20);
            tb_Company.TabIndex = 0;
            // 
            // btn_Search
            // 
            btn_Search.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btn_Search.BackColor = System.Drawing.SystemColors.Control;
            btn_Search.Location = new System.Drawing.Point(673, 6);
            btn_Search.Name = "btn_Search";
            btn_Search.Size = new System.Drawing.Size(115, 22);
            btn_Search.TabIndex = 1;
            btn_Search.Text = "Online search";
            btn_Search.UseVisualStyleBackColor = false;
            btn_Search.Click += btn_Search_Click;
            // 
            // dataGrid
            // 
            dataGrid.ActivateFirstCellOnEnter = true;
            dataGrid.AllowDelete = true;
            dataGrid.AllowDrop = true;
            dataGrid.AllowFiltering = true;
            dataGrid.AllowMultiSelect = true;
            dataGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            dataGrid.BackColor = System.Drawing.Color.White;
            dataGrid.CanAddNewRow = true;
            dataGrid.CanSearch = false;
            dataGrid.ColumnBackColor = System.Drawing.Color.LightGray;
            dataGrid.ConfigActive = false;
            dataGrid.ConfirmDelete = true;
            dataGrid.CopyCellVisibleWhenCreateNewRow = false;
            dataGrid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            dataGrid.DoNotShowCaptionCreateNewRow = false;
            dataGrid.FirstVisibleRowNumber = 0;
            dataGrid.LineColor = System.Drawing.Color.LightGray;
            dataGrid.Location = new System.Drawing.Point(12, 33);
            dataGrid.Name = "dataGrid";
            dataGrid.ReadOnly = false;
            dataGrid.RowsCount = 0;
            dataGrid.RowsCountToSendRequest = 5;
            dataGrid.ShowExportExcel = true;
            dataGrid.Size = new System.Drawing.Size(776, 375);
            dataGrid.Sortable = true;
            dataGrid.TabIndex = 2;
            dataGrid.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            dataGrid.VirtualSorting = false;
            // 
            // panel1
            // 
            panel1.Controls.Add(btn_Cancel);
            panel1.Controls.Add(btn_OK);
            panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point(0, 414);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(800, 36);
            panel1.TabIndex = 1;
            // 
            // btn_Cancel
            // 
            btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btn_Cancel.Location = new System.Drawing.Point(673, 6);
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Size = new System.Drawing.Size(115, 23);
            btn_Cancel.TabIndex = 1;
            btn_Cancel.Text = "Cancel";
            btn_Cancel.UseVisualStyleBackColor = false;
            // 
            // btn_OK
            // 
            btn_OK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btn_OK.BackColor = System.Drawing.SystemColors.Control;
            btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            btn_OK.Location = new System.Drawing.Point(552, 6);
            btn_OK.Name = "btn_OK";
            btn_OK.Size = new System.Drawing.Size(115, 23);
            btn_OK.TabIndex = 0;
            btn_OK.Text = "OK";
            btn_OK.UseVisualStyleBackColor = false;
            // 
            // panel2
            // 
            panel2.Controls.Add(tb_Company);
            panel2.Controls.Add(btn_Search);
            panel2.Controls.Add(dataGrid);
            panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(800, 414);
            panel2.TabIndex = 0;
            // 
            // columnCompanyName
            // 
            columnCompanyName.Text = "Company Name";
            // 
            // columnUid
            // 
            columnUid.Text = "Uid";
            // 
            // FormSearchCompany
            // 
            AcceptButton = btn_OK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btn_Cancel;
            ClientSize = new System.Drawing.Size(800, 450);
            Controls.Add(panel2);
            Controls.Add(panel1);
            Name = "FormSearchCompany";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Search Company";
            ((System.ComponentModel.ISupportInitialize)dataGrid).EndInit();
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox tb_Company;
        private PelriDor.TzButton btn_Search;
        private PelvaTor.Controls.BindingGrid dataGrid;
        private System.Windows.Forms.Panel panel1;
        private PelriDor.TzButton btn_Cancel;
        private PelriDor.TzButton btn_OK;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ColumnHeader columnCompanyName;
        private System.Windows.Forms.ColumnHeader columnUid;
    }
}
