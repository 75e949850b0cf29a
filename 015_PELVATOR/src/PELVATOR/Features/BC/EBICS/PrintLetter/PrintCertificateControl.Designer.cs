using PelriDor;

namespace PelvaTor.Features.BC.EBICS.PrintLetter
{
    partial class PrintCertificateControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintCertificateControl));
            this.lbl_CertCaption = new TzLabel();
            this.tb_Certificate = new System.Windows.Forms.TextBox();
            this.tb_Hash = new System.Windows.Forms.TextBox();
            this.lbl_Hash = new TzLabel();
            this.SuspendLayout();
            //
            // lbl_CertCaption
            //
            this.lbl_CertCaption.AutoEllipsis = true;
            this.lbl_CertCaption.AutoSize = true;
            this.lbl_CertCaption.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_CertCaption.Location = new System.Drawing.Point(3, 0);
            this.lbl_CertCaption.Name = "lbl_CertCaption";
            this.lbl_CertCaption.Size = new System.Drawing.Size(167, 19);
            this.lbl_CertCaption.TabIndex = 24;
            this.lbl_CertCaption.Text = "SIgnature certificate";
            this.lbl_CertCaption.TextID = 0;
            this.lbl_CertCaption.TooltipText = "";
            //
            // tb_Certificate
            //
            this.tb_Certificate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Certificate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_Certificate.Font = new System.Drawing.Font("Courier New", 8F);
            this.tb_Certificate.Location = new System.Drawing.Point(7, 31);
            this.tb_Certificate.Multiline = true;
            this.tb_Certificate.Name = "tb_Certificate";
            this.tb_Certificate.Size = new System.Drawing.Size(412, 254);
            this.tb_Certificate.TabIndex = 27;
            this.tb_Certificate.Text = resources.GetString("tb_Certificate.Text");
            //
            // tb_Hash
            //
            this.tb_Hash.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_Hash.Font = new System.Drawing.Font("Courier New", 9F);
            this.tb_Hash.Location = new System.Drawing.Point(6, 318);
            this.tb_Hash.Multiline = true;
            this.tb_Hash.Name = "tb_Hash";
            this.tb_Hash.Size = new System.Drawing.Size(257, 61);
            this.tb_Hash.TabIndex = 33;
            this.tb_Hash.Text = "D4 7A 24 27 5C 5F D8 0D\r\n50 1B CF 28 C5 38 FE 1F\r\n51 DD 24 8B 3E 5C 72 D5\r\nCD 47" +
    " 9D 82 79 0C EF 52 ";
            this.tb_Hash.WordWrap = false;
            //
            // lbl_Hash
            //
            this.lbl_Hash.AutoEllipsis = true;
            this.lbl_Hash.AutoSize = true;
            this.lbl_Hash.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_Hash.Location = new System.Drawing.Point(3, 299);
            this.lbl_Hash.Name = "lbl_Hash";
            this.lbl_Hash.Size = new System.Drawing.Size(130, 19);
            this.lbl_Hash.TabIndex = 32;
            this.lbl_Hash.Text = "SHA-256 hash :";
            this.lbl_Hash.TextID = 0;
            this.lbl_Hash.TooltipText = "";
            //
            // PrintCertificateControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tb_Hash);
            this.Controls.Add(this.lbl_Hash);
            this.Controls.Add(this.tb_Certificate);
            this.Controls.Add(this.lbl_CertCaption);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "PrintCertificateControl";
            this.Size = new System.Drawing.Size(459, 396);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TzLabel lbl_CertCaption;
        private System.Windows.Forms.TextBox tb_Certificate;
        private System.Windows.Forms.TextBox tb_Hash;
        private TzLabel lbl_Hash;
    }
}
