/*
 * Shows a dialog asking the user to confirm the hashes of two bank public keys, one for
 * authentication and one for encryption. The caller sets both key properties before showing the
 * form. When the form is shown, it writes each key's Version into a label and each key's formatted
 * digest into a read-only text box. The Yes and No buttons carry their own DialogResult, which
 * becomes the caller's answer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelvaTor;
using PelvaTor.Classes.BC.EBICS.PrintLetter;
using PelriDor;
using LanviRa.EBICS;
using IxtaVik;

namespace SelviRel
{
    public class FormBankPubKeyConfirmation : TzForm
    {
        private System.ComponentModel.IContainer components = null;
        private TzLabel lbl_Message;
        private TzLabel lbl_EncKeyType;
        private TzLabel lbl_AuthKeyType;
        private TzTextBox tb_BankEncryptionCert;
        private TzLabel lbl_BankEncryptionCert;
        private TzTextBox tb_BankAuthCert;
        private TzLabel lbl_BankAuthCertificate;
        private TzPanel pn_Bottom;
        private TzButton btn_Yes;
        private TzButton btn_NO;

        /// <summary>
        /// Must be set before showing, because OnShown reads it without a null check.
        /// </summary>
        public EbicsPubKey AuthenticationPubKey { get; set; }

        public EbicsPubKey EncryptionPubKey { get; set; }

        public FormBankPubKeyConfirmation()
            : base()
        {
            this.InitializeComponent();
        }

        protected override void Localization()
        {
            base.Localization();

            this.TextID = 316395;
            // The type labels and hash boxes get no text ID because OnShown fills them.
            lbl_Message.TextID = 316396;
            lbl_BankAuthCertificate.TextID = 316397;
            lbl_BankEncryptionCert.TextID = 316398;
            btn_Yes.TextID = 520094;
            btn_NO.TextID = 520095;
        }

        protected override void OnShown(EventArgs e)
        {
            // Replaces the designer's "TYPE" placeholder.
            lbl_AuthKeyType.Text = String.Empty;
            lbl_EncKeyType.Text = String.Empty;

            {
                Byte[] hash = AuthenticationPubKey.GetDigest();
                lbl_AuthKeyType.Text = AuthenticationPubKey.Version.ToString();
                // Passes half the digest length; a 32-byte digest passes 16.
                tb_BankAuthCert.Text = PublicKeyHelper.FormatHEX(hash, hash.Length / 2);
            }

            {
                Byte[] hash = EncryptionPubKey.GetDigest();
                lbl_EncKeyType.Text = EncryptionPubKey.Version.ToString();
                tb_BankEncryptionCert.Text = PublicKeyHelper.FormatHEX(hash, hash.Length / 2);
            }

            // Runs after the controls are filled, so Shown handlers see the final text.
            base.OnShown(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Neither button has a click handler; their DialogResult values alone close a modal
        /// dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_Message = new PelriDor.TzLabel();
            this.lbl_EncKeyType = new PelriDor.TzLabel();
            this.lbl_AuthKeyType = new PelriDor.TzLabel();
            this.tb_BankEncryptionCert = new PelriDor.TzTextBox();
            this.lbl_BankEncryptionCert = new PelriDor.TzLabel();
            this.tb_BankAuthCert = new PelriDor.TzTextBox();
            this.lbl_BankAuthCertificate = new PelriDor.TzLabel();
            this.pn_Bottom = new PelriDor.TzPanel();
            this.btn_Yes = new PelriDor.TzButton();
            this.btn_NO = new PelriDor.TzButton();
            this.pn_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_Message
            // 
            this.lbl_Message.AutoEllipsis = true;
            this.lbl_Message.AutoSize = true;
            this.lbl_Message.Location = new System.Drawing.Point(25, 13);
            this.lbl_Message.Name = "lbl_Message";
            this.lbl_Message.Size = new System.Drawing.Size(248, 13);
            this.lbl_Message.TabIndex = 0;
            this.lbl_Message.Text = "Do you confirm following bank public keys hashes?";
            this.lbl_Message.TextID = 0;
            this.lbl_Message.TooltipText = "";
            // 
            // lbl_EncKeyType
            // 
            this.lbl_EncKeyType.AutoEllipsis = true;
            this.lbl_EncKeyType.AutoSize = true;
            this.lbl_EncKeyType.Location = new System.Drawing.Point(376, 130);
            this.lbl_EncKeyType.Name = "lbl_EncKeyType";
            this.lbl_EncKeyType.Size = new System.Drawing.Size(35, 13);
            this.lbl_EncKeyType.TabIndex = 89;
            this.lbl_EncKeyType.Text = "TYPE";
            this.lbl_EncKeyType.TextID = 0;
            this.lbl_EncKeyType.TooltipText = "";
            // 
            // lbl_AuthKeyType
            // 
            this.lbl_AuthKeyType.AutoEllipsis = true;
            this.lbl_AuthKeyType.AutoSize = true;
            this.lbl_AuthKeyType.Location = new System.Drawing.Point(376, 46);
            this.lbl_AuthKeyType.Name = "lbl_AuthKeyType";
            this.lbl_AuthKeyType.Size = new System.Drawing.Size(35, 13);
            this.lbl_AuthKeyType.TabIndex = 88;
            this.lbl_AuthKeyType.Text = "TYPE";
            this.lbl_AuthKeyType.TextID = 0;
            this.lbl_AuthKeyType.TooltipText = "";
            // 
            // tb_BankEncryptionCert
            // 
            this.tb_BankEncryptionCert.AllowPaste = true;
            this.tb_BankEncryptionCert.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tb_BankEncryptionCert.Location = new System.Drawing.Point(12, 146);
            this.tb_BankEncryptionCert.Multiline = true;
            this.tb_BankEncryptionCert.Name = "tb_BankEncryptionCert";
            this.tb_BankEncryptionCert.ReadOnly = true;
            this.tb_BankEncryptionCert.Size = new System.Drawing.Size(412, 33);
            this.tb_BankEncryptionCert.TabIndex = 87;
            this.tb_BankEncryptionCert.TabStop = false;
            // 
            // lbl_BankEncryptionCert
            // 
            this.lbl_BankEncryptionCert.AutoEllipsis = true;
            this.lbl_BankEncryptionCert.AutoSize = true;
            this.lbl_BankEncryptionCert.Location = new System.Drawing.Point(9, 126);
            this.lbl_BankEncryptionCert.Name = "lbl_BankEncryptionCert";
            this.lbl_BankEncryptionCert.Size = new System.Drawing.Size(134, 13);
            this.lbl_BankEncryptionCert.TabIndex = 86;
            this.lbl_BankEncryptionCert.Text = "Encryption public key hash";
            this.lbl_BankEncryptionCert.TextID = 0;
            this.lbl_BankEncryptionCert.TooltipText = "";
            // 
            // tb_BankAuthCert
            // 
            this.tb_BankAuthCert.AllowPaste = true;
            this.tb_BankAuthCert.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tb_BankAuthCert.Location = new System.Drawing.Point(12, 67);
            this.tb_BankAuthCert.Multiline = true;
            this.tb_BankAuthCert.Name = "tb_BankAuthCert";
            this.tb_BankAuthCert.ReadOnly = true;
            this.tb_BankAuthCert.Size = new System.Drawing.Size(412, 33);
            this.tb_BankAuthCert.TabIndex = 85;
            this.tb_BankAuthCert.TabStop = false;
            // 
            // lbl_BankAuthCertificate
            // 
            this.lbl_BankAuthCertificate.AutoEllipsis = true;
            this.lbl_BankAuthCertificate.AutoSize = true;
            this.lbl_BankAuthCertificate.Location = new System.Drawing.Point(9, 47);
            this.lbl_BankAuthCertificate.Name = "lbl_BankAuthCertificate";
            this.lbl_BankAuthCertificate.Size = new System.Drawing.Size(145, 13);
            this.lbl_BankAuthCertificate.TabIndex = 84;
            this.lbl_BankAuthCertificate.Text = "Authorization public key hash";
            this.lbl_BankAuthCertificate.TextID = 0;
            this.lbl_BankAuthCertificate.TooltipText = "";
            // 
            // pn_Bottom
            // 
            this.pn_Bottom.Controls.Add(this.btn_Yes);
            this.pn_Bottom.Controls.Add(this.btn_NO);
            this.pn_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pn_Bottom.Location = new System.Drawing.Point(0, 185);
            this.pn_Bottom.Name = "pn_Bottom";
            this.pn_Bottom.Size = new System.Drawing.Size(435, 37);
            this.pn_Bottom.TabIndex = 90;
            // 
            // btn_Yes
            // 
            this.btn_Yes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Yes.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Yes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btn_Yes.Location = new System.Drawing.Point(243, 8);
            this.btn_Yes.Name = "btn_Yes";
            this.btn_Yes.Size = new System.Drawing.Size(88, 23);
            this.btn_Yes.TabIndex = 1;
            this.btn_Yes.Text = "Yes";
            this.btn_Yes.TextID = 0;
            this.btn_Yes.TooltipText = "";
            this.btn_Yes.UseVisualStyleBackColor = false;
            // 
            // btn_NO
            // 
            this.btn_NO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_NO.BackColor = System.Drawing.SystemColors.Control;
            this.btn_NO.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btn_NO.Location = new System.Drawing.Point(337, 8);
            this.btn_NO.Name = "btn_NO";
            this.btn_NO.Size = new System.Drawing.Size(88, 23);
            this.btn_NO.TabIndex = 0;
            this.btn_NO.Text = "No";
            this.btn_NO.TextID = 0;
            this.btn_NO.TooltipText = "";
            this.btn_NO.UseVisualStyleBackColor = false;
            // 
            // FormBankPubKeyConfirmation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(435, 222);
            this.Controls.Add(this.pn_Bottom);
            this.Controls.Add(this.lbl_EncKeyType);
            this.Controls.Add(this.lbl_AuthKeyType);
            this.Controls.Add(this.tb_BankEncryptionCert);
            this.Controls.Add(this.lbl_BankEncryptionCert);
            this.Controls.Add(this.tb_BankAuthCert);
            this.Controls.Add(this.lbl_BankAuthCertificate);
            this.Controls.Add(this.lbl_Message);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximumSize = new System.Drawing.Size(451, 261);
            this.MinimumSize = new System.Drawing.Size(451, 261);
            this.Name = "FormBankPubKeyConfirmation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Bank public key confirmation";
            this.pn_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
