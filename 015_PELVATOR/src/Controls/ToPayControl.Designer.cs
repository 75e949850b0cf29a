using System.ComponentModel;
using System.Windows.Forms;
using PelriDor;

namespace PelvaTor.Controls
{
    partial class ToPayControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private TzTextBox de_rate;
        private TzCheckBox chb_Invoice_Rate;
        private TzTextBox de_toPayInvFC;
        private TzTextBox de_diff;
        private TzTextBox de_Disc;
        private TzTextBox de_WriteOff;
        private TzLabel lbl_toPayInvFC;
        private TzButton btn_WriteOff;
        private TzButton btn_Discount;
        private TzLabel lbl_PayDiff;
        private TzLabel lbl_Text;
        private TzTextBox tb_PayText;
        private TzLabel lbl_Write;
        private TzLabel lbl_Disc;
        private TzTextBox de_toPayInvKC;
        private TzLabel lbl_toPayInvKC;
        private TzTextBox de_Fee;
        private TzButton btn_Fee;
        private TzLabel lbl_Fee;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            de_Fee = new TzTextBox();
            btn_Fee = new TzButton();
            lbl_Fee = new TzLabel();
            de_toPayInvKC = new TzTextBox();
            lbl_toPayInvKC = new TzLabel();
            de_rate = new TzTextBox();
            chb_Invoice_Rate = new TzCheckBox();
            de_toPayInvFC = new TzTextBox();
            de_diff = new TzTextBox();
            de_Disc = new TzTextBox();
            de_WriteOff = new TzTextBox();
            lbl_toPayInvFC = new TzLabel();
            btn_WriteOff = new TzButton();
            btn_Discount = new TzButton();
            lbl_PayDiff = new TzLabel();
            lbl_Text = new TzLabel();
            tb_PayText = new TzTextBox();
            lbl_Write = new TzLabel();
            lbl_Disc = new TzLabel();
            SuspendLayout();
            // 
            // de_Fee
            // 
            de_Fee.AllowPaste = true;
            de_Fee.InputType = TzInputType.Amount;
            de_Fee.Location = new System.Drawing.Point(505, 80);
            de_Fee.MaxLength = 4000;
            de_Fee.Name = "de_Fee";
            de_Fee.Size = new System.Drawing.Size(100, 20);
            de_Fee.TabIndex = 18;
            de_Fee.Text = "0,00";
            de_Fee.TextAlign = HorizontalAlignment.Right;
            de_Fee.WithTooltip = true;
            // 
            // btn_Fee
            // 
            btn_Fee.BackColor = System.Drawing.SystemColors.Control;
            btn_Fee.Enabled = false;
            btn_Fee.Location = new System.Drawing.Point(359, 78);
            btn_Fee.Name = "btn_Fee";
            btn_Fee.Size = new System.Drawing.Size(33, 22);
            btn_Fee.TabIndex = 16;
            btn_Fee.TabStop = false;
            btn_Fee.Text = ">>>";
            btn_Fee.TextID = 0;
            btn_Fee.TooltipText = "";
            btn_Fee.UseVisualStyleBackColor = false;
            btn_Fee.Click += btn_Fee_Click;
            // 
            // lbl_Fee
            // 
            lbl_Fee.AutoEllipsis = true;
            lbl_Fee.Location = new System.Drawing.Point(409, 80);
            lbl_Fee.Name = "lbl_Fee";
            lbl_Fee.Size = new System.Drawing.Size(88, 18);
            lbl_Fee.TabIndex = 17;
            lbl_Fee.Text = "Fee";
            lbl_Fee.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbl_Fee.TextID = 0;
            lbl_Fee.TooltipText = "";
            // 
            // de_toPayInvKC
            // 
            de_toPayInvKC.AllowPaste = true;
            de_toPayInvKC.Enabled = false;
            de_toPayInvKC.InputType = TzInputType.Amount;
            de_toPayInvKC.Location = new System.Drawing.Point(120, 80);
            de_toPayInvKC.MaxLength = 4000;
            de_toPayInvKC.Name = "de_toPayInvKC";
            de_toPayInvKC.Size = new System.Drawing.Size(100, 20);
            de_toPayInvKC.TabIndex = 7;
            de_toPayInvKC.Text = "0,00";
            de_toPayInvKC.TextAlign = HorizontalAlignment.Right;
            de_toPayInvKC.Visible = false;
            de_toPayInvKC.WithTooltip = true;
            // 
            // lbl_toPayInvKC
            // 
            lbl_toPayInvKC.AutoEllipsis = true;
            lbl_toPayInvKC.Location = new System.Drawing.Point(8, 80);
            lbl_toPayInvKC.Name = "lbl_toPayInvKC";
            lbl_toPayInvKC.Size = new System.Drawing.Size(104, 18);
            lbl_toPayInvKC.TabIndex = 6;
            lbl_toPayInvKC.Text = "Pay Amount FC";
            lbl_toPayInvKC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbl_toPayInvKC.TextID = 0;
            lbl_toPayInvKC.TooltipText = "";
            lbl_toPayInvKC.Visible = false;
            // 
            // de_rate
            // 
            de_rate.AllowPaste = true;
            de_rate.InputType = TzInputType.Nonnegative;
            de_rate.Location = new System.Drawing.Point(120, 56);
            de_rate.MaxLength = 4000;
            de_rate.Name = "de_rate";
            de_rate.Size = new System.Drawing.Size(100, 20);
            de_rate.TabIndex = 5;
            de_rate.TabStop = false;
            de_rate.Text = "0";
            de_rate.TextAlign = HorizontalAlignment.Right;
            de_rate.Visible = false;
            de_rate.WithTooltip = true;
            // 
            // chb_Invoice_Rate
            // 
            chb_Invoice_Rate.AutoEllipsis = true;
            chb_Invoice_Rate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            chb_Invoice_Rate.Location = new System.Drawing.Point(8, 56);
            chb_Invoice_Rate.Name = "chb_Invoice_Rate";
            chb_Invoice_Rate.Size = new System.Drawing.Size(104, 18);
            chb_Invoice_Rate.TabIndex = 4;
            chb_Invoice_Rate.TabStop = false;
            chb_Invoice_Rate.Text = "Rate";
            chb_Invoice_Rate.TextID = 0;
            chb_Invoice_Rate.Visible = false;
            // 
            // de_toPayInvFC
            // 
            de_toPayInvFC.AllowPaste = true;
            de_toPayInvFC.Enabled = false;
            de_toPayInvFC.InputType = TzInputType.Amount;
            de_toPayInvFC.Location = new System.Drawing.Point(120, 32);
            de_toPayInvFC.MaxLength = 4000;
            de_toPayInvFC.Name = "de_toPayInvFC";
            de_toPayInvFC.Size = new System.Drawing.Size(100, 20);
            de_toPayInvFC.TabIndex = 3;
            de_toPayInvFC.Text = "0,00";
            de_toPayInvFC.TextAlign = HorizontalAlignment.Right;
            de_toPayInvFC.WithTooltip = true;
            // 
            // de_diff
            // 
            de_diff.AllowPaste = true;
            de_diff.BorderStyle = BorderStyle.None;
            de_diff.Enabled = false;
            de_diff.Location = new System.Drawing.Point(255, 59);
            de_diff.MaxLength = 4000;
            de_diff.Name = "de_diff";
            de_diff.ReadOnly = true;
            de_diff.Size = new System.Drawing.Size(98, 13);
            de_diff.TabIndex = 9;
            de_diff.TabStop = false;
            de_diff.WithTooltip = true;
            de_diff.TextChanged += de_PayDiff_TextChanged;
            // 
            // de_Disc
            // 
            de_Disc.AllowPaste = true;
            de_Disc.InputType = TzInputType.Amount;
            de_Disc.Location = new System.Drawing.Point(505, 32);
            de_Disc.MaxLength = 4000;
            de_Disc.Name = "de_Disc";
            de_Disc.Size = new System.Drawing.Size(100, 20);
            de_Disc.TabIndex = 12;
            de_Disc.Text = "0,00";
            de_Disc.TextAlign = HorizontalAlignment.Right;
            de_Disc.WithTooltip = true;
            // 
            // de_WriteOff
            // 
            de_WriteOff.AllowPaste = true;
            de_WriteOff.InputType = TzInputType.Amount;
            de_WriteOff.Location = new System.Drawing.Point(505, 56);
            de_WriteOff.MaxLength = 4000;
            de_WriteOff.Name = "de_WriteOff";
            de_WriteOff.Size = new System.Drawing.Size(100, 20);
            de_WriteOff.TabIndex = 15;
            de_WriteOff.Text = "0,00";
            de_WriteOff.TextAlign = HorizontalAlignment.Right;
            de_WriteOff.WithTooltip = true;
            // 
            // lbl_toPayInvFC
            // 
            lbl_toPayInvFC.AutoEllipsis = true;
            lbl_toPayInvFC.Location = new System.Drawing.Point(8, 32);
            lbl_toPayInvFC.Name = "lbl_toPayInvFC";
            lbl_toPayInvFC.Size = new System.Drawing.Size(104, 18);
            lbl_toPayInvFC.TabIndex = 2;
            lbl_toPayInvFC.Text = "Pay Amount KC";
            lbl_toPayInvFC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbl_toPayInvFC.TextID = 0;
            lbl_toPayInvFC.TooltipText = "";
            // 
            // btn_WriteOff
            // 
            btn_WriteOff.BackColor = System.Drawing.SystemColors.Control;
            btn_WriteOff.Enabled = false;
            btn_WriteOff.Location = new System.Drawing.Point(359, 54);
            btn_WriteOff.Name = "btn_WriteOff";
            btn_WriteOff.Size = new System.Drawing.Size(33, 22);
            btn_WriteOff.TabIndex = 13;
            btn_WriteOff.TabStop = false;
            btn_WriteOff.Text = ">>>";
            btn_WriteOff.TextID = 0;
            btn_WriteOff.TooltipText = "";
            btn_WriteOff.UseVisualStyleBackColor = false;
            // 
            // btn_Discount
            // 
            btn_Discount.BackColor = System.Drawing.SystemColors.Control;
            btn_Discount.Enabled = false;
            btn_Discount.Location = new System.Drawing.Point(359, 30);
            btn_Discount.Name = "btn_Discount";
            btn_Discount.Size = new System.Drawing.Size(33, 22);
            btn_Discount.TabIndex = 10;
            btn_Discount.TabStop = false;
            btn_Discount.Text = ">>>";
            btn_Discount.TextID = 0;
            btn_Discount.TooltipText = "";
            btn_Discount.UseVisualStyleBackColor = false;
            // 
            // lbl_PayDiff
            // 
            lbl_PayDiff.AutoEllipsis = true;
            lbl_PayDiff.Location = new System.Drawing.Point(252, 32);
            lbl_PayDiff.Name = "lbl_PayDiff";
            lbl_PayDiff.Size = new System.Drawing.Size(101, 18);
            lbl_PayDiff.TabIndex = 8;
            lbl_PayDiff.Text = "Difference";
            lbl_PayDiff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbl_PayDiff.TextID = 0;
            lbl_PayDiff.TooltipText = "";
            // 
            // lbl_Text
            // 
            lbl_Text.AutoEllipsis = true;
            lbl_Text.Location = new System.Drawing.Point(8, 8);
            lbl_Text.Name = "lbl_Text";
            lbl_Text.Size = new System.Drawing.Size(104, 20);
            lbl_Text.TabIndex = 0;
            lbl_Text.Text = "Text";
            lbl_Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbl_Text.TextID = 0;
            lbl_Text.TooltipText = "";
            // 
            // tb_PayText
            // 
            tb_PayText.AllowPaste = true;
            tb_PayText.Location = new System.Drawing.Point(120, 8);
            tb_PayText.MaxLength = 255;
            tb_PayText.Multiline = true;
            tb_PayText.Name = "tb_PayText";
            tb_PayText.Size = new System.Drawing.Size(485, 20);
            tb_PayText.TabIndex = 1;
            tb_PayText.WithTooltip = true;
            // 
            // lbl_Write
            // 
            lbl_Write.AutoEllipsis = true;
            lbl_Write.Location = new System.Drawing.Point(409, 56);
            lbl_Write.Name = "lbl_Write";
            lbl_Write.Size = new System.Drawing.Size(88, 18);
            lbl_Write.TabIndex = 14;
            lbl_Write.Text = "Write Off";
            lbl_Write.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbl_Write.TextID = 0;
            lbl_Write.TooltipText = "";
            // 
            // lbl_Disc
            // 
            lbl_Disc.AutoEllipsis = true;
            lbl_Disc.Location = new System.Drawing.Point(409, 32);
            lbl_Disc.Name = "lbl_Disc";
            lbl_Disc.Size = new System.Drawing.Size(88, 18);
            lbl_Disc.TabIndex = 11;
            lbl_Disc.Text = "Discount";
            lbl_Disc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbl_Disc.TextID = 0;
            lbl_Disc.TooltipText = "";
            // 
            // ToPayControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(de_Fee);
            Controls.Add(btn_Fee);
            Controls.Add(lbl_Text);
            Controls.Add(lbl_Fee);
            Controls.Add(lbl_Disc);
            Controls.Add(de_toPayInvKC);
            Controls.Add(lbl_Write);
            Controls.Add(lbl_toPayInvKC);
            Controls.Add(tb_PayText);
            Controls.Add(de_rate);
            Controls.Add(lbl_PayDiff);
            Controls.Add(chb_Invoice_Rate);
            Controls.Add(btn_Discount);
            Controls.Add(de_toPayInvFC);
            Controls.Add(btn_WriteOff);
            Controls.Add(de_diff);
            Controls.Add(lbl_toPayInvFC);
            Controls.Add(de_Disc);
            Controls.Add(de_WriteOff);
            MinimumSize = new System.Drawing.Size(612, 108);
            Name = "ToPayControl";
            Size = new System.Drawing.Size(612, 108);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
