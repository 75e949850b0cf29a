namespace SelviRel
{
    partial class FormUpdateKeys
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pnlButtonBright3d = new System.Windows.Forms.Panel();
            this.wizard = new PelriDor.TzWizard();
            this.pageSelect = new PelriDor.TzWizardPage();
            this.lbl_AddCreateNewCertificate = new PelriDor.TzLabel();
            this.lbl_EbicsProfile = new PelriDor.TzLabel();
            this.lbl_CertificateUpdate = new PelriDor.TzLabel();
            this.lbl_SuccessMessage = new PelriDor.TzLabel();
            this.tb_NewDate = new PelriDor.TzTextBox();
            this.lbl_CurrentExpDate = new PelriDor.TzLabel();
            this.tb_CurrentDate = new PelriDor.TzTextBox();
            this.lbl_NewExpDate = new PelriDor.TzLabel();
            this.btn_SaveKeys = new PelriDor.TzButton();
            this.panelKeys = new System.Windows.Forms.Panel();
            this.lbl_SelectCertificate = new PelriDor.TzLabel();
            this.chb_UseSameCert = new PelriDor.TzCheckBox();
            this.btn_AuthorizationKeys = new PelriDor.TzButton();
            this.btn_EncryptionKeys = new PelriDor.TzButton();
            this.btn_SignatureKeys = new PelriDor.TzButton();
            this.rb_CreateNewCertificate = new PelriDor.TzRadioButton();
            this.rb_AddCertificateCreated = new PelriDor.TzRadioButton();
            this.wizard.SuspendLayout();
            this.pageSelect.SuspendLayout();
            this.panelKeys.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtonBright3d
            // 
            this.pnlButtonBright3d.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlButtonBright3d.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtonBright3d.Location = new System.Drawing.Point(0, 505);
            this.pnlButtonBright3d.Name = "pnlButtonBright3d";
            this.pnlButtonBright3d.Size = new System.Drawing.Size(784, 1);
            this.pnlButtonBright3d.TabIndex = 1;
            // 
            // wizard
            // 
            this.wizard.BackColor = System.Drawing.Color.FromArgb(196, 218, 250);
            this.wizard.Controls.Add(this.pageSelect);
            this.wizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizard.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.wizard.Location = new System.Drawing.Point(0, 0);
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new PelriDor.TzWizardPage[] {
            this.pageSelect});
            this.wizard.Size = new System.Drawing.Size(784, 505);
            this.wizard.TabIndex = 7;
            this.wizard.UseProcessKeys = true;
            // 
            // pageSelect
            // 
            this.pageSelect.BackColor = System.Drawing.Color.FromArgb(196, 218, 250);
            this.pageSelect.Controls.Add(this.tb_NewDate);
            this.pageSelect.Controls.Add(this.lbl_AddCreateNewCertificate);
            this.pageSelect.Controls.Add(this.lbl_CurrentExpDate);
            this.pageSelect.Controls.Add(this.tb_CurrentDate);
            this.pageSelect.Controls.Add(this.lbl_EbicsProfile);
            this.pageSelect.Controls.Add(this.lbl_NewExpDate);
            this.pageSelect.Controls.Add(this.lbl_CertificateUpdate);
            this.pageSelect.Controls.Add(this.lbl_SuccessMessage);
            this.pageSelect.Controls.Add(this.btn_SaveKeys);
            this.pageSelect.Controls.Add(this.panelKeys);
            this.pageSelect.Controls.Add(this.rb_CreateNewCertificate);
            this.pageSelect.Controls.Add(this.rb_AddCertificateCreated);
            this.pageSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageSelect.IsFinishPage = false;
            this.pageSelect.Location = new System.Drawing.Point(0, 0);
            this.pageSelect.Name = "pageSelect";
            this.pageSelect.Size = new System.Drawing.Size(784, 457);
            this.pageSelect.TabIndex = 1;
            this.pageSelect.BeforeCloseFromNext += new PelriDor.PageEventHandler(this.pageSelect_BeforeCloseFromNext);
            // 
            // lbl_AddCreateNewCertificate
            // 
            this.lbl_AddCreateNewCertificate.AutoEllipsis = true;
            this.lbl_AddCreateNewCertificate.AutoSize = true;
            this.lbl_AddCreateNewCertificate.Font = new System.Drawing.Font("Segoe UI Semibold", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbl_AddCreateNewCertificate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_AddCreateNewCertificate.Location = new System.Drawing.Point(23, 85);
            this.lbl_AddCreateNewCertificate.Name = "lbl_AddCreateNewCertificate";
            this.lbl_AddCreateNewCertificate.Size = new System.Drawing.Size(208, 21);
            this.lbl_AddCreateNewCertificate.TabIndex = 40;
            this.lbl_AddCreateNewCertificate.Text = "Add/Create new certificate";
            this.lbl_AddCreateNewCertificate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_AddCreateNewCertificate.TextID = 0;
            this.lbl_AddCreateNewCertificate.TooltipText = "";
            // 
            // lbl_EbicsProfile
            // 
            this.lbl_EbicsProfile.AutoEllipsis = true;
            this.lbl_EbicsProfile.AutoSize = true;
            this.lbl_EbicsProfile.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lbl_EbicsProfile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_EbicsProfile.Location = new System.Drawing.Point(26, 43);
            this.lbl_EbicsProfile.Name = "lbl_EbicsProfile";
            this.lbl_EbicsProfile.Size = new System.Drawing.Size(71, 15);
            this.lbl_EbicsProfile.TabIndex = 39;
            this.lbl_EbicsProfile.Text = "Ebics profile";
            this.lbl_EbicsProfile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_EbicsProfile.TextID = 0;
            this.lbl_EbicsProfile.TooltipText = "";
            // 
            // lbl_CertificateUpdate
            // 
            this.lbl_CertificateUpdate.AutoEllipsis = true;
            this.lbl_CertificateUpdate.AutoSize = true;
            this.lbl_CertificateUpdate.Font = new System.Drawing.Font("Segoe UI Semibold", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbl_CertificateUpdate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_CertificateUpdate.Location = new System.Drawing.Point(21, 18);
            this.lbl_CertificateUpdate.Name = "lbl_CertificateUpdate";
            this.lbl_CertificateUpdate.Size = new System.Drawing.Size(142, 21);
            this.lbl_CertificateUpdate.TabIndex = 38;
            this.lbl_CertificateUpdate.Text = "Certificate update";
            this.lbl_CertificateUpdate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_CertificateUpdate.TextID = 0;
            this.lbl_CertificateUpdate.TooltipText = "";
            // 
            // lbl_SuccessMessage
            // 
            this.lbl_SuccessMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_SuccessMessage.AutoSize = true;
            this.lbl_SuccessMessage.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lbl_SuccessMessage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_SuccessMessage.Location = new System.Drawing.Point(540, 434);
            this.lbl_SuccessMessage.Name = "lbl_SuccessMessage";
            this.lbl_SuccessMessage.Size = new System.Drawing.Size(225, 15);
            this.lbl_SuccessMessage.TabIndex = 0;
            this.lbl_SuccessMessage.Text = "Your key have been accepted by the bank";
            this.lbl_SuccessMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_SuccessMessage.TextID = 0;
            this.lbl_SuccessMessage.TooltipText = "";
            // 
            // tb_NewDate
            // 
            this.tb_NewDate.AllowPaste = true;
            this.tb_NewDate.Location = new System.Drawing.Point(33, 426);
            this.tb_NewDate.MaxLength = 4000;
            this.tb_NewDate.Name = "tb_NewDate";
            this.tb_NewDate.ReadOnly = true;
            this.tb_NewDate.Size = new System.Drawing.Size(173, 23);
            this.tb_NewDate.TabIndex = 6;
            this.tb_NewDate.TabStop = false;
            this.tb_NewDate.WithTooltip = true;
            // 
            // lbl_CurrentExpDate
            // 
            this.lbl_CurrentExpDate.AutoEllipsis = true;
            this.lbl_CurrentExpDate.AutoSize = true;
            this.lbl_CurrentExpDate.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lbl_CurrentExpDate.Location = new System.Drawing.Point(30, 354);
            this.lbl_CurrentExpDate.Name = "lbl_CurrentExpDate";
            this.lbl_CurrentExpDate.Size = new System.Drawing.Size(129, 15);
            this.lbl_CurrentExpDate.TabIndex = 0;
            this.lbl_CurrentExpDate.Text = "Current Expiration Date";
            this.lbl_CurrentExpDate.TextID = 0;
            this.lbl_CurrentExpDate.TooltipText = "";
            // 
            // tb_CurrentDate
            // 
            this.tb_CurrentDate.AllowPaste = true;
            this.tb_CurrentDate.Location = new System.Drawing.Point(33, 370);
            this.tb_CurrentDate.MaxLength = 4000;
            this.tb_CurrentDate.Name = "tb_CurrentDate";
            this.tb_CurrentDate.ReadOnly = true;
            this.tb_CurrentDate.Size = new System.Drawing.Size(173, 23);
            this.tb_CurrentDate.TabIndex = 5;
            this.tb_CurrentDate.TabStop = false;
            this.tb_CurrentDate.WithTooltip = true;
            // 
            // lbl_NewExpDate
            // 
            this.lbl_NewExpDate.AutoEllipsis = true;
            this.lbl_NewExpDate.AutoSize = true;
            this.lbl_NewExpDate.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lbl_NewExpDate.Location = new System.Drawing.Point(30, 410);
            this.lbl_NewExpDate.Name = "lbl_NewExpDate";
            this.lbl_NewExpDate.Size = new System.Drawing.Size(113, 15);
            this.lbl_NewExpDate.TabIndex = 2;
            this.lbl_NewExpDate.Text = "New Expiration Date";
            this.lbl_NewExpDate.TextID = 0;
            this.lbl_NewExpDate.TooltipText = "";
            // 
            // btn_SaveKeys
            // 
            this.btn_SaveKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_SaveKeys.BackColor = System.Drawing.SystemColors.Control;
            this.btn_SaveKeys.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btn_SaveKeys.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_SaveKeys.Location = new System.Drawing.Point(592, 118);
            this.btn_SaveKeys.Name = "btn_SaveKeys";
            this.btn_SaveKeys.Size = new System.Drawing.Size(173, 23);
            this.btn_SaveKeys.TabIndex = 37;
            this.btn_SaveKeys.Text = "Save Keys";
            this.btn_SaveKeys.TextID = 0;
            this.btn_SaveKeys.TooltipText = "";
            this.btn_SaveKeys.UseVisualStyleBackColor = false;
            this.btn_SaveKeys.Click += new System.EventHandler(this.btn_SaveKeys_Click);
            // 
            // panelKeys
            // 
            this.panelKeys.Controls.Add(this.lbl_SelectCertificate);
            this.panelKeys.Controls.Add(this.chb_UseSameCert);
            this.panelKeys.Controls.Add(this.btn_AuthorizationKeys);
            this.panelKeys.Controls.Add(this.btn_EncryptionKeys);
            this.panelKeys.Controls.Add(this.btn_SignatureKeys);
            this.panelKeys.Location = new System.Drawing.Point(24, 186);
            this.panelKeys.Name = "panelKeys";
            this.panelKeys.Size = new System.Drawing.Size(741, 152);
            this.panelKeys.TabIndex = 4;
            // 
            // lbl_SelectCertificate
            // 
            this.lbl_SelectCertificate.AutoEllipsis = true;
            this.lbl_SelectCertificate.AutoSize = true;
            this.lbl_SelectCertificate.Font = new System.Drawing.Font("Segoe UI Semibold", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbl_SelectCertificate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_SelectCertificate.Location = new System.Drawing.Point(5, 3);
            this.lbl_SelectCertificate.Name = "lbl_SelectCertificate";
            this.lbl_SelectCertificate.Size = new System.Drawing.Size(133, 21);
            this.lbl_SelectCertificate.TabIndex = 41;
            this.lbl_SelectCertificate.Text = "Select certificate";
            this.lbl_SelectCertificate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_SelectCertificate.TextID = 0;
            this.lbl_SelectCertificate.TooltipText = "";
            // 
            // chb_UseSameCert
            // 
            this.chb_UseSameCert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chb_UseSameCert.AutoSize = true;
            this.chb_UseSameCert.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chb_UseSameCert.Location = new System.Drawing.Point(9, 132);
            this.chb_UseSameCert.Name = "chb_UseSameCert";
            this.chb_UseSameCert.Size = new System.Drawing.Size(251, 19);
            this.chb_UseSameCert.TabIndex = 37;
            this.chb_UseSameCert.TabStop = false;
            this.chb_UseSameCert.Text = "Use authorization certificate for encryption";
            this.chb_UseSameCert.TextID = 0;
            this.chb_UseSameCert.UseVisualStyleBackColor = true;
            // 
            // btn_AuthorizationKeys
            // 
            this.btn_AuthorizationKeys.BackColor = System.Drawing.SystemColors.Control;
            this.btn_AuthorizationKeys.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btn_AuthorizationKeys.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_AuthorizationKeys.Location = new System.Drawing.Point(20, 40);
            this.btn_AuthorizationKeys.Name = "btn_AuthorizationKeys";
            this.btn_AuthorizationKeys.Size = new System.Drawing.Size(173, 23);
            this.btn_AuthorizationKeys.TabIndex = 34;
            this.btn_AuthorizationKeys.Text = "Authorization keys";
            this.btn_AuthorizationKeys.TextID = 0;
            this.btn_AuthorizationKeys.TooltipText = "";
            this.btn_AuthorizationKeys.UseVisualStyleBackColor = false;
            this.btn_AuthorizationKeys.Click += new System.EventHandler(this.btn_AuthorizationCert_Click);
            // 
            // btn_EncryptionKeys
            // 
            this.btn_EncryptionKeys.BackColor = System.Drawing.SystemColors.Control;
            this.btn_EncryptionKeys.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btn_EncryptionKeys.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_EncryptionKeys.Location = new System.Drawing.Point(20, 68);
            this.btn_EncryptionKeys.Name = "btn_EncryptionKeys";
            this.btn_EncryptionKeys.Size = new System.Drawing.Size(173, 23);
            this.btn_EncryptionKeys.TabIndex = 35;
            this.btn_EncryptionKeys.Text = "Encryption keys";
            this.btn_EncryptionKeys.TextID = 0;
            this.btn_EncryptionKeys.TooltipText = "";
            this.btn_EncryptionKeys.UseVisualStyleBackColor = false;
            this.btn_EncryptionKeys.Click += new System.EventHandler(this.btn_SelectEncryptionCert_Click);
            // 
            // btn_SignatureKeys
            // 
            this.btn_SignatureKeys.BackColor = System.Drawing.SystemColors.Control;
            this.btn_SignatureKeys.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btn_SignatureKeys.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_SignatureKeys.Location = new System.Drawing.Point(20, 97);
            this.btn_SignatureKeys.Name = "btn_SignatureKeys";
            this.btn_SignatureKeys.Size = new System.Drawing.Size(173, 23);
            this.btn_SignatureKeys.TabIndex = 36;
            this.btn_SignatureKeys.Text = "Signature Keys";
            this.btn_SignatureKeys.TextID = 0;
            this.btn_SignatureKeys.TooltipText = "";
            this.btn_SignatureKeys.UseVisualStyleBackColor = false;
            this.btn_SignatureKeys.Click += new System.EventHandler(this.btn_SelectSignCert_Click);
            // 
            // rb_CreateNewCertificate
            // 
            this.rb_CreateNewCertificate.AutoSize = true;
            this.rb_CreateNewCertificate.Checked = true;
            this.rb_CreateNewCertificate.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rb_CreateNewCertificate.Location = new System.Drawing.Point(44, 122);
            this.rb_CreateNewCertificate.Name = "rb_CreateNewCertificate";
            this.rb_CreateNewCertificate.Size = new System.Drawing.Size(300, 19);
            this.rb_CreateNewCertificate.TabIndex = 2;
            this.rb_CreateNewCertificate.Text = "Create new certificate by Obbenix Financial accounting";
            this.rb_CreateNewCertificate.TextID = 0;
            this.rb_CreateNewCertificate.UseVisualStyleBackColor = true;
            // 
            // rb_AddCertificateCreated
            // 
            this.rb_AddCertificateCreated.AutoSize = true;
            this.rb_AddCertificateCreated.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rb_AddCertificateCreated.Location = new System.Drawing.Point(44, 145);
            this.rb_AddCertificateCreated.Name = "rb_AddCertificateCreated";
            this.rb_AddCertificateCreated.Size = new System.Drawing.Size(272, 19);
            this.rb_AddCertificateCreated.TabIndex = 3;
            this.rb_AddCertificateCreated.Text = "Add certificate created in 3rd. party application";
            this.rb_AddCertificateCreated.TextID = 0;
            this.rb_AddCertificateCreated.UseVisualStyleBackColor = true;
            // 
            // FormUpdateKeys
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(784, 506);
            this.Controls.Add(this.wizard);
            this.Controls.Add(this.pnlButtonBright3d);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(800, 545);
            this.Name = "FormUpdateKeys";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Update Keys";
            this.wizard.ResumeLayout(false);
            this.pageSelect.ResumeLayout(false);
            this.pageSelect.PerformLayout();
            this.panelKeys.ResumeLayout(false);
            this.panelKeys.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlButtonBright3d;
        private PelriDor.TzWizard wizard;
        private PelriDor.TzWizardPage pageSelect;
        private PelriDor.TzRadioButton rb_CreateNewCertificate;
        private PelriDor.TzRadioButton rb_AddCertificateCreated;
        private PelriDor.TzButton btn_SignatureKeys;
        private PelriDor.TzButton btn_EncryptionKeys;
        private PelriDor.TzButton btn_AuthorizationKeys;
        private PelriDor.TzCheckBox chb_UseSameCert;
        private PelriDor.TzLabel lbl_SuccessMessage;
        private PelriDor.TzLabel lbl_NewExpDate;
        private PelriDor.TzLabel lbl_CurrentExpDate;
        private PelriDor.TzButton btn_SaveKeys;
        private PelriDor.TzTextBox tb_NewDate;
        private PelriDor.TzTextBox tb_CurrentDate;
        private System.Windows.Forms.Panel panelKeys;
        private PelriDor.TzLabel lbl_CertificateUpdate;
        private PelriDor.TzLabel lbl_AddCreateNewCertificate;
        private PelriDor.TzLabel lbl_EbicsProfile;
        private PelriDor.TzLabel lbl_SelectCertificate;
    }
}
