namespace PelvaTor.Classes.PaymentOrder
{
    partial class PaymentOrderSettingsControl_Receivables_Pain008
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.rb_B2B = new PelriDor.TzRadioButton();
            this.rb_Customer = new PelriDor.TzRadioButton();
            this.lbl_General = new PelriDor.TzLabel();
            this.lbl_AdditionalSettings = new PelriDor.TzLabel();
            this.chb_BatchBooking = new PelriDor.TzCheckBox();
            this.SuspendLayout();
            // 
            // rb_B2B
            // 
            this.rb_B2B.AutoSize = true;
            this.rb_B2B.Checked = true;
            this.rb_B2B.Dock = System.Windows.Forms.DockStyle.Top;
            this.rb_B2B.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rb_B2B.Location = new System.Drawing.Point(3, 27);
            this.rb_B2B.Name = "rb_B2B";
            this.rb_B2B.Padding = new System.Windows.Forms.Padding(12, 0, 0, 3);
            this.rb_B2B.Size = new System.Drawing.Size(214, 22);
            this.rb_B2B.TabIndex = 0;
            this.rb_B2B.Text = "Business to Business";
            this.rb_B2B.TextID = 0;
            this.rb_B2B.UseVisualStyleBackColor = true;
            // 
            // rb_Customer
            // 
            this.rb_Customer.AutoSize = true;
            this.rb_Customer.Dock = System.Windows.Forms.DockStyle.Top;
            this.rb_Customer.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rb_Customer.Location = new System.Drawing.Point(3, 49);
            this.rb_Customer.Name = "rb_Customer";
            this.rb_Customer.Padding = new System.Windows.Forms.Padding(12, 0, 0, 3);
            this.rb_Customer.Size = new System.Drawing.Size(214, 22);
            this.rb_Customer.TabIndex = 1;
            this.rb_Customer.Text = "Customer";
            this.rb_Customer.TextID = 0;
            this.rb_Customer.UseVisualStyleBackColor = true;
            // 
            // lbl_General
            // 
            this.lbl_General.AutoEllipsis = true;
            this.lbl_General.AutoSize = true;
            this.lbl_General.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_General.Font = new System.Drawing.Font("Segoe UI Semibold", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbl_General.Location = new System.Drawing.Point(3, 3);
            this.lbl_General.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_General.Name = "lbl_General";
            this.lbl_General.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.lbl_General.Size = new System.Drawing.Size(66, 24);
            this.lbl_General.TabIndex = 20;
            this.lbl_General.Text = "General";
            this.lbl_General.TextID = 0;
            this.lbl_General.TooltipText = "";
            // 
            // lbl_AdditionalSettings
            // 
            this.lbl_AdditionalSettings.AutoEllipsis = true;
            this.lbl_AdditionalSettings.AutoSize = true;
            this.lbl_AdditionalSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_AdditionalSettings.Font = new System.Drawing.Font("Segoe UI Semibold", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbl_AdditionalSettings.Location = new System.Drawing.Point(3, 71);
            this.lbl_AdditionalSettings.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_AdditionalSettings.Name = "lbl_AdditionalSettings";
            this.lbl_AdditionalSettings.Padding = new System.Windows.Forms.Padding(0, 9, 0, 3);
            this.lbl_AdditionalSettings.Size = new System.Drawing.Size(150, 33);
            this.lbl_AdditionalSettings.TabIndex = 21;
            this.lbl_AdditionalSettings.Text = "Additional Settings";
            this.lbl_AdditionalSettings.TextID = 0;
            this.lbl_AdditionalSettings.TooltipText = "";
            // 
            // chb_BatchBooking
            // 
            this.chb_BatchBooking.AutoSize = true;
            this.chb_BatchBooking.Checked = true;
            this.chb_BatchBooking.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_BatchBooking.Dock = System.Windows.Forms.DockStyle.Top;
            this.chb_BatchBooking.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chb_BatchBooking.Location = new System.Drawing.Point(3, 104);
            this.chb_BatchBooking.Name = "chb_BatchBooking";
            this.chb_BatchBooking.Padding = new System.Windows.Forms.Padding(12, 0, 0, 3);
            this.chb_BatchBooking.Size = new System.Drawing.Size(214, 22);
            this.chb_BatchBooking.TabIndex = 22;
            this.chb_BatchBooking.TabStop = false;
            this.chb_BatchBooking.Text = "Batch booking";
            this.chb_BatchBooking.TextID = 0;
            this.chb_BatchBooking.UseVisualStyleBackColor = true;
            // 
            // PaymentOrderSettingsControl_Receivables_Pain008
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chb_BatchBooking);
            this.Controls.Add(this.lbl_AdditionalSettings);
            this.Controls.Add(this.rb_Customer);
            this.Controls.Add(this.rb_B2B);
            this.Controls.Add(this.lbl_General);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(220, 130);
            this.Name = "PaymentOrderSettingsControl_Receivables_Pain008";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(220, 130);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected PelriDor.TzRadioButton rb_B2B;
        protected PelriDor.TzRadioButton rb_Customer;
        private PelriDor.TzLabel lbl_General;
        private PelriDor.TzLabel lbl_AdditionalSettings;
        protected PelriDor.TzCheckBox chb_BatchBooking;
    }
}
