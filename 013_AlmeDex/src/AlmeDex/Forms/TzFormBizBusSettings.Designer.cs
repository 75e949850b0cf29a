using PelriDor;
using IxtaVik;

namespace AlmeDex.Forms
{
    partial class TzFormBizBusSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TzTextBox tb_BizBusBearer;
        private TzLabel lbl_BizBusAutorization;
        private TzTextBox tb_BizBusActivatingUser;
        private TzTextBox tb_BizBusIntegrationKey;
        private TzTextBox tb_BizBusPlatformId;
        private TzTextBox tb_BizBusUrl;
        private TzLabel lbl_BizBusUrl;
        private TzLabel lbl_BizBusActivatingUser;
        private TzLabel lbl_BizBusIntegrationKey;
        private TzLabel lbl_BizBusPlatformId;
        private TzButton btn_Register;
        private TzButton btn_Cancel;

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
            this.tb_BizBusBearer = new TzTextBox();
            this.lbl_BizBusAutorization = new TzLabel();
            this.tb_BizBusActivatingUser = new TzTextBox();
            this.tb_BizBusIntegrationKey = new TzTextBox();
            this.tb_BizBusPlatformId = new TzTextBox();
            this.tb_BizBusUrl = new TzTextBox();
            this.lbl_BizBusUrl = new TzLabel();
            this.lbl_BizBusActivatingUser = new TzLabel();
            this.lbl_BizBusIntegrationKey = new TzLabel();
            this.lbl_BizBusPlatformId = new TzLabel();
            this.btn_Register = new TzButton();
            this.btn_Cancel = new TzButton();
            this.SuspendLayout();
            // 
            // tb_BizBusBearer
            // 
            this.tb_BizBusBearer.AllowPaste = true;
            this.tb_BizBusBearer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_BizBusBearer.Location = new System.Drawing.Point(216, 112);
            this.tb_BizBusBearer.Name = "tb_BizBusBearer";
            this.tb_BizBusBearer.Size = new System.Drawing.Size(478, 20);
            this.tb_BizBusBearer.TabIndex = 19;
            // 
            // lbl_BizBusAutorization
            // 
            this.lbl_BizBusAutorization.AutoEllipsis = true;
            this.lbl_BizBusAutorization.AutoSize = true;
            this.lbl_BizBusAutorization.Location = new System.Drawing.Point(12, 115);
            this.lbl_BizBusAutorization.Name = "lbl_BizBusAutorization";
            this.lbl_BizBusAutorization.Size = new System.Drawing.Size(62, 13);
            this.lbl_BizBusAutorization.TabIndex = 18;
            this.lbl_BizBusAutorization.Text = "Autorization";
            this.lbl_BizBusAutorization.TextID = 0;
            this.lbl_BizBusAutorization.TooltipText = "";
            // 
            // tb_BizBusActivatingUser
            // 
            this.tb_BizBusActivatingUser.AllowPaste = true;
            this.tb_BizBusActivatingUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_BizBusActivatingUser.Location = new System.Drawing.Point(216, 86);
            this.tb_BizBusActivatingUser.Name = "tb_BizBusActivatingUser";
            this.tb_BizBusActivatingUser.Size = new System.Drawing.Size(478, 20);
            this.tb_BizBusActivatingUser.TabIndex = 17;
            // 
            // tb_BizBusIntegrationKey
            // 
            this.tb_BizBusIntegrationKey.AllowPaste = true;
            this.tb_BizBusIntegrationKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_BizBusIntegrationKey.Location = new System.Drawing.Point(216, 59);
            this.tb_BizBusIntegrationKey.Name = "tb_BizBusIntegrationKey";
            this.tb_BizBusIntegrationKey.Size = new System.Drawing.Size(478, 20);
            this.tb_BizBusIntegrationKey.TabIndex = 16;
            // 
            // tb_BizBusPlatformId
            // 
            this.tb_BizBusPlatformId.AllowPaste = true;
            this.tb_BizBusPlatformId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_BizBusPlatformId.Location = new System.Drawing.Point(216, 32);
            this.tb_BizBusPlatformId.Name = "tb_BizBusPlatformId";
            this.tb_BizBusPlatformId.Size = new System.Drawing.Size(478, 20);
            this.tb_BizBusPlatformId.TabIndex = 15;
            // 
            // tb_BizBusUrl
            // 
            this.tb_BizBusUrl.AllowPaste = true;
            this.tb_BizBusUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_BizBusUrl.Location = new System.Drawing.Point(216, 6);
            this.tb_BizBusUrl.Name = "tb_BizBusUrl";
            this.tb_BizBusUrl.Size = new System.Drawing.Size(478, 20);
            this.tb_BizBusUrl.TabIndex = 14;
            // 
            // lbl_BizBusUrl
            // 
            this.lbl_BizBusUrl.AutoEllipsis = true;
            this.lbl_BizBusUrl.AutoSize = true;
            this.lbl_BizBusUrl.Location = new System.Drawing.Point(12, 9);
            this.lbl_BizBusUrl.Name = "lbl_BizBusUrl";
            this.lbl_BizBusUrl.Size = new System.Drawing.Size(114, 13);
            this.lbl_BizBusUrl.TabIndex = 13;
            this.lbl_BizBusUrl.Text = "BizBus Registration Url";
            this.lbl_BizBusUrl.TextID = 0;
            this.lbl_BizBusUrl.TooltipText = "";
            // 
            // lbl_BizBusActivatingUser
            // 
            this.lbl_BizBusActivatingUser.AutoEllipsis = true;
            this.lbl_BizBusActivatingUser.AutoSize = true;
            this.lbl_BizBusActivatingUser.Location = new System.Drawing.Point(12, 89);
            this.lbl_BizBusActivatingUser.Name = "lbl_BizBusActivatingUser";
            this.lbl_BizBusActivatingUser.Size = new System.Drawing.Size(110, 13);
            this.lbl_BizBusActivatingUser.TabIndex = 12;
            this.lbl_BizBusActivatingUser.Text = "Activating User Name";
            this.lbl_BizBusActivatingUser.TextID = 0;
            this.lbl_BizBusActivatingUser.TooltipText = "";
            // 
            // lbl_BizBusIntegrationKey
            // 
            this.lbl_BizBusIntegrationKey.AutoEllipsis = true;
            this.lbl_BizBusIntegrationKey.AutoSize = true;
            this.lbl_BizBusIntegrationKey.Location = new System.Drawing.Point(12, 62);
            this.lbl_BizBusIntegrationKey.Name = "lbl_BizBusIntegrationKey";
            this.lbl_BizBusIntegrationKey.Size = new System.Drawing.Size(133, 13);
            this.lbl_BizBusIntegrationKey.TabIndex = 11;
            this.lbl_BizBusIntegrationKey.Text = "Application Integration Key";
            this.lbl_BizBusIntegrationKey.TextID = 0;
            this.lbl_BizBusIntegrationKey.TooltipText = "";
            // 
            // lbl_BizBusPlatformId
            // 
            this.lbl_BizBusPlatformId.AutoEllipsis = true;
            this.lbl_BizBusPlatformId.AutoSize = true;
            this.lbl_BizBusPlatformId.Location = new System.Drawing.Point(12, 35);
            this.lbl_BizBusPlatformId.Name = "lbl_BizBusPlatformId";
            this.lbl_BizBusPlatformId.Size = new System.Drawing.Size(57, 13);
            this.lbl_BizBusPlatformId.TabIndex = 10;
            this.lbl_BizBusPlatformId.Text = "Platform Id";
            this.lbl_BizBusPlatformId.TextID = 0;
            this.lbl_BizBusPlatformId.TooltipText = "";
            // 
            // btn_Register
            // 
            this.btn_Register.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Register.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Register.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Register.Location = new System.Drawing.Point(439, 153);
            this.btn_Register.Name = "btn_Register";
            this.btn_Register.Size = new System.Drawing.Size(123, 23);
            this.btn_Register.TabIndex = 20;
            this.btn_Register.Text = "Register";
            this.btn_Register.TextID = 0;
            this.btn_Register.TooltipText = "";
            this.btn_Register.UseVisualStyleBackColor = false;
            this.btn_Register.Click += new System.EventHandler(this.btn_Register_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(568, 153);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(123, 23);
            this.btn_Cancel.TabIndex = 21;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            // 
            // TzFormBizBusSettings
            // 
            this.AcceptButton = this.btn_Register;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(704, 181);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Register);
            this.Controls.Add(this.tb_BizBusBearer);
            this.Controls.Add(this.lbl_BizBusAutorization);
            this.Controls.Add(this.tb_BizBusActivatingUser);
            this.Controls.Add(this.tb_BizBusIntegrationKey);
            this.Controls.Add(this.tb_BizBusPlatformId);
            this.Controls.Add(this.tb_BizBusUrl);
            this.Controls.Add(this.lbl_BizBusUrl);
            this.Controls.Add(this.lbl_BizBusActivatingUser);
            this.Controls.Add(this.lbl_BizBusIntegrationKey);
            this.Controls.Add(this.lbl_BizBusPlatformId);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TzFormBizBusSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BizBus registration settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
