using PelriDor;

namespace SelteVo
{
    partial class TzForm_ZendeskRequestList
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
            this.worker = new System.ComponentModel.BackgroundWorker();
            this.lwRequests = new System.Windows.Forms.ListView();
            this.clmSubject = new System.Windows.Forms.ColumnHeader();
            this.clmDescription = new System.Windows.Forms.ColumnHeader();
            this.clmStatus = new System.Windows.Forms.ColumnHeader();
            this.clmCreated = new System.Windows.Forms.ColumnHeader();
            this.statusStrip1 = new PelriDor.TzStatusStrip();
            this.progress = new PelriDor.TzToolStripProgressBar();
            this.btn_CreateRequest = new PelriDor.TzButton();
            this.tb_eMail = new PelriDor.TzTextBox();
            this.btn_Refresh = new PelriDor.TzButton();
            this.lbl_eMail = new PelriDor.TzLabel();
            this.rb_AllRequests = new PelriDor.TzRadioButton();
            this.rb_NotSolvedRequests = new PelriDor.TzRadioButton();
            this.pnl_RequestsListType = new PelriDor.TzPanel();
            this.pnl_Bottom = new PelriDor.TzPanel();
            this.btn_OK = new PelriDor.TzButton();
            this.statusStrip1.SuspendLayout();
            this.pnl_RequestsListType.SuspendLayout();
            this.pnl_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // worker
            // 
            this.worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.worker_DoWork);
            this.worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
            // 
            // lwRequests
            // 
            this.lwRequests.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lwRequests.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmSubject,
            this.clmDescription,
            this.clmStatus,
            this.clmCreated});
            this.lwRequests.FullRowSelect = true;
            this.lwRequests.Location = new System.Drawing.Point(12, 73);
            this.lwRequests.Name = "lwRequests";
            this.lwRequests.Size = new System.Drawing.Size(686, 243);
            this.lwRequests.TabIndex = 1;
            this.lwRequests.UseCompatibleStateImageBehavior = false;
            this.lwRequests.View = System.Windows.Forms.View.Details;
            this.lwRequests.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lwRequests_MouseDoubleClick);
            // 
            // clmSubject
            // 
            this.clmSubject.Text = "Subject";
            this.clmSubject.Width = 99;
            // 
            // clmDescription
            // 
            this.clmDescription.Text = "Description";
            this.clmDescription.Width = 342;
            // 
            // clmStatus
            // 
            this.clmStatus.Text = "Status";
            this.clmStatus.Width = 109;
            // 
            // clmCreated
            // 
            this.clmCreated.Text = "Created";
            this.clmCreated.Width = 125;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progress});
            this.statusStrip1.Location = new System.Drawing.Point(0, 357);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(711, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            this.statusStrip1.TextID = -1;
            // 
            // progress
            // 
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(100, 16);
            this.progress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progress.Visible = false;
            // 
            // btn_CreateRequest
            // 
            this.btn_CreateRequest.BackColor = System.Drawing.SystemColors.Control;
            this.btn_CreateRequest.Location = new System.Drawing.Point(12, 32);
            this.btn_CreateRequest.Name = "btn_CreateRequest";
            this.btn_CreateRequest.Size = new System.Drawing.Size(128, 23);
            this.btn_CreateRequest.TabIndex = 3;
            this.btn_CreateRequest.Text = "Create Request";
            this.btn_CreateRequest.TextID = 0;
            this.btn_CreateRequest.TooltipText = "";
            this.btn_CreateRequest.UseVisualStyleBackColor = true;
            this.btn_CreateRequest.Click += new System.EventHandler(this.btn_CreateRe_Click);
            // 
            // tb_eMail
            // 
            this.tb_eMail.AllowPaste = true;
            this.tb_eMail.Location = new System.Drawing.Point(66, 4);
            this.tb_eMail.Name = "tb_eMail";
            this.tb_eMail.Size = new System.Drawing.Size(221, 20);
            this.tb_eMail.TabIndex = 4;
            this.tb_eMail.TextChanged += new System.EventHandler(this.tb_mail_TextChanged);
            // 
            // btn_Refresh
            // 
            this.btn_Refresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Refresh.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Refresh.Location = new System.Drawing.Point(570, 32);
            this.btn_Refresh.Name = "btn_Refresh";
            this.btn_Refresh.Size = new System.Drawing.Size(128, 23);
            this.btn_Refresh.TabIndex = 9;
            this.btn_Refresh.Text = "Refresh";
            this.btn_Refresh.TextID = 0;
            this.btn_Refresh.TooltipText = "";
            this.btn_Refresh.UseVisualStyleBackColor = true;
            this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
            // 
            // lbl_eMail
            // 
            this.lbl_eMail.AutoEllipsis = true;
            this.lbl_eMail.AutoSize = true;
            this.lbl_eMail.Location = new System.Drawing.Point(9, 7);
            this.lbl_eMail.Name = "lbl_eMail";
            this.lbl_eMail.Size = new System.Drawing.Size(32, 13);
            this.lbl_eMail.TabIndex = 10;
            this.lbl_eMail.Text = "eMail";
            this.lbl_eMail.TextID = 0;
            this.lbl_eMail.TooltipText = "";
            // 
            // rb_AllRequests
            // 
            this.rb_AllRequests.AutoSize = true;
            this.rb_AllRequests.Location = new System.Drawing.Point(161, 3);
            this.rb_AllRequests.Name = "rb_AllRequests";
            this.rb_AllRequests.Size = new System.Drawing.Size(79, 17);
            this.rb_AllRequests.TabIndex = 11;
            this.rb_AllRequests.Text = "All requests";
            this.rb_AllRequests.TextID = 0;
            this.rb_AllRequests.UseVisualStyleBackColor = true;
            this.rb_AllRequests.CheckedChanged += new System.EventHandler(this.rb_AllRequests_CheckedChanged);
            // 
            // rb_NotSolvedRequests
            // 
            this.rb_NotSolvedRequests.AutoSize = true;
            this.rb_NotSolvedRequests.Checked = true;
            this.rb_NotSolvedRequests.Location = new System.Drawing.Point(3, 3);
            this.rb_NotSolvedRequests.Name = "rb_NotSolvedRequests";
            this.rb_NotSolvedRequests.Size = new System.Drawing.Size(119, 17);
            this.rb_NotSolvedRequests.TabIndex = 12;
            this.rb_NotSolvedRequests.TabStop = true;
            this.rb_NotSolvedRequests.Text = "Not solved requests";
            this.rb_NotSolvedRequests.TextID = 0;
            this.rb_NotSolvedRequests.UseVisualStyleBackColor = true;
            this.rb_NotSolvedRequests.CheckedChanged += new System.EventHandler(this.rb_AllRequests_CheckedChanged);
            // 
            // pnl_RequestsListType
            // 
            this.pnl_RequestsListType.Controls.Add(this.rb_AllRequests);
            this.pnl_RequestsListType.Controls.Add(this.rb_NotSolvedRequests);
            this.pnl_RequestsListType.Location = new System.Drawing.Point(165, 32);
            this.pnl_RequestsListType.Name = "pnl_RequestsListType";
            this.pnl_RequestsListType.Size = new System.Drawing.Size(318, 23);
            this.pnl_RequestsListType.TabIndex = 13;
            // 
            // pnl_Bottom
            // 
            this.pnl_Bottom.Controls.Add(this.btn_OK);
            this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_Bottom.Location = new System.Drawing.Point(0, 322);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Size = new System.Drawing.Size(711, 35);
            this.pnl_Bottom.TabIndex = 14;
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.Location = new System.Drawing.Point(623, 3);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 0;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            // 
            // TzForm_ZendeskRequestList
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(711, 379);
            this.Controls.Add(this.pnl_Bottom);
            this.Controls.Add(this.pnl_RequestsListType);
            this.Controls.Add(this.lbl_eMail);
            this.Controls.Add(this.btn_Refresh);
            this.Controls.Add(this.tb_eMail);
            this.Controls.Add(this.btn_CreateRequest);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.lwRequests);
            this.Name = "TzForm_ZendeskRequestList";
            this.Text = "Requests list";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.pnl_RequestsListType.ResumeLayout(false);
            this.pnl_RequestsListType.PerformLayout();
            this.pnl_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.BackgroundWorker worker;
        private System.Windows.Forms.ListView lwRequests;
        private System.Windows.Forms.ColumnHeader clmSubject;
        private System.Windows.Forms.ColumnHeader clmStatus;
        private System.Windows.Forms.ColumnHeader clmCreated;
        private TzStatusStrip statusStrip1;
        private TzToolStripProgressBar progress;
        private System.Windows.Forms.ColumnHeader clmDescription;
        private TzButton btn_CreateRequest;
        private TzTextBox tb_eMail;
        private TzButton btn_Refresh;
        private TzLabel lbl_eMail;
        private TzRadioButton rb_AllRequests;
        private TzRadioButton rb_NotSolvedRequests;
        private TzPanel pnl_RequestsListType;
        private TzPanel pnl_Bottom;
        private TzButton btn_OK;
    }
}
