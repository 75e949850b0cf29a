namespace PelvaTor.Controls
{
    partial class RFSettingsControl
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
            if(disposing && components != null)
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
            this.components = new System.ComponentModel.Container();
            this.chb_TrimInvoiceFreeNum = new PelriDor.TzCheckBox();
            this.lbl_PartyIndex = new PelriDor.TzLabel();
            this.chb_TrimPartyFreeNum = new PelriDor.TzCheckBox();
            this.lbl_InvoiceLength = new PelriDor.TzLabel();
            this.lbl_PartyLength = new PelriDor.TzLabel();
            this.lbl_ToleranceWriteOff = new PelriDor.TzLabel();
            this.lbl_InvoiceIndex = new PelriDor.TzLabel();
            this.chb_SearchByReferenceNum = new PelriDor.TzCheckBox();
            this.lbl_ToleranceDiscount = new PelriDor.TzLabel();
            this.de_InvoiceLength = new PelriDor.TzTextBox();
            this.chb_UseFreeCode = new PelriDor.TzCheckBox();
            this.de_ToleranceWriteOff = new PelriDor.TzTextBox();
            this.de_PartyIndex = new PelriDor.TzTextBox();
            this.de_InvoiceIndex = new PelriDor.TzTextBox();
            this.chb_UseFreeInvoiceNum = new PelriDor.TzCheckBox();
            this.de_ToleranceDiscount = new PelriDor.TzTextBox();
            this.de_PartyLength = new PelriDor.TzTextBox();
            this.tb_RefNumber = new System.Windows.Forms.TextBox();
            this.lbl_RefNumForSelection = new PelriDor.TzLabel();
            this.btn_ApplyInvIndex = new PelriDor.TzButton();
            this.btn_ApplyPartyIndex = new PelriDor.TzButton();
            this.btn_ShowInvIndex = new PelriDor.TzButton();
            this.btn_ShowPartyIndex = new PelriDor.TzButton();
            this.lbl_ToleranceDays = new PelriDor.TzLabel();
            this.de_ToleranceDays = new PelriDor.TzTextBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // chb_TrimInvoiceFreeNum
            // 
            this.chb_TrimInvoiceFreeNum.AutoSize = true;
            this.chb_TrimInvoiceFreeNum.Location = new System.Drawing.Point(3, 142);
            this.chb_TrimInvoiceFreeNum.Name = "chb_TrimInvoiceFreeNum";
            this.chb_TrimInvoiceFreeNum.Size = new System.Drawing.Size(123, 17);
            this.chb_TrimInvoiceFreeNum.TabIndex = 10;
            this.chb_TrimInvoiceFreeNum.TabStop = false;
            this.chb_TrimInvoiceFreeNum.Text = "Trim Leading Zero(s)";
            this.chb_TrimInvoiceFreeNum.TextID = 0;
            this.chb_TrimInvoiceFreeNum.UseVisualStyleBackColor = true;
            // 
            // lbl_PartyIndex
            // 
            this.lbl_PartyIndex.AutoEllipsis = true;
            this.lbl_PartyIndex.AutoSize = true;
            this.lbl_PartyIndex.Location = new System.Drawing.Point(1, 182);
            this.lbl_PartyIndex.Name = "lbl_PartyIndex";
            this.lbl_PartyIndex.Size = new System.Drawing.Size(67, 13);
            this.lbl_PartyIndex.TabIndex = 11;
            this.lbl_PartyIndex.Text = "Party# Index";
            this.lbl_PartyIndex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_PartyIndex.TextID = 0;
            this.lbl_PartyIndex.TooltipText = "";
            // 
            // chb_TrimPartyFreeNum
            // 
            this.chb_TrimPartyFreeNum.AutoSize = true;
            this.chb_TrimPartyFreeNum.Location = new System.Drawing.Point(3, 257);
            this.chb_TrimPartyFreeNum.Name = "chb_TrimPartyFreeNum";
            this.chb_TrimPartyFreeNum.Size = new System.Drawing.Size(123, 17);
            this.chb_TrimPartyFreeNum.TabIndex = 18;
            this.chb_TrimPartyFreeNum.TabStop = false;
            this.chb_TrimPartyFreeNum.Text = "Trim Leading Zero(s)";
            this.chb_TrimPartyFreeNum.TextID = 0;
            this.chb_TrimPartyFreeNum.UseVisualStyleBackColor = true;
            // 
            // lbl_InvoiceLength
            // 
            this.lbl_InvoiceLength.AutoEllipsis = true;
            this.lbl_InvoiceLength.AutoSize = true;
            this.lbl_InvoiceLength.Location = new System.Drawing.Point(1, 90);
            this.lbl_InvoiceLength.Name = "lbl_InvoiceLength";
            this.lbl_InvoiceLength.Size = new System.Drawing.Size(85, 13);
            this.lbl_InvoiceLength.TabIndex = 5;
            this.lbl_InvoiceLength.Text = "Invoice# Length";
            this.lbl_InvoiceLength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_InvoiceLength.TextID = 0;
            this.lbl_InvoiceLength.TooltipText = "";
            // 
            // lbl_PartyLength
            // 
            this.lbl_PartyLength.AutoEllipsis = true;
            this.lbl_PartyLength.AutoSize = true;
            this.lbl_PartyLength.Location = new System.Drawing.Point(1, 204);
            this.lbl_PartyLength.Name = "lbl_PartyLength";
            this.lbl_PartyLength.Size = new System.Drawing.Size(74, 13);
            this.lbl_PartyLength.TabIndex = 13;
            this.lbl_PartyLength.Text = "Party# Length";
            this.lbl_PartyLength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_PartyLength.TextID = 0;
            this.lbl_PartyLength.TooltipText = "";
            // 
            // lbl_ToleranceWriteOff
            // 
            this.lbl_ToleranceWriteOff.AutoEllipsis = true;
            this.lbl_ToleranceWriteOff.AutoSize = true;
            this.lbl_ToleranceWriteOff.Location = new System.Drawing.Point(1, 316);
            this.lbl_ToleranceWriteOff.Name = "lbl_ToleranceWriteOff";
            this.lbl_ToleranceWriteOff.Size = new System.Drawing.Size(97, 13);
            this.lbl_ToleranceWriteOff.TabIndex = 21;
            this.lbl_ToleranceWriteOff.Text = "Tolerance WriteOff";
            this.lbl_ToleranceWriteOff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ToleranceWriteOff.TextID = 0;
            this.lbl_ToleranceWriteOff.TooltipText = "";
            // 
            // lbl_InvoiceIndex
            // 
            this.lbl_InvoiceIndex.AutoEllipsis = true;
            this.lbl_InvoiceIndex.AutoSize = true;
            this.lbl_InvoiceIndex.Location = new System.Drawing.Point(1, 68);
            this.lbl_InvoiceIndex.Name = "lbl_InvoiceIndex";
            this.lbl_InvoiceIndex.Size = new System.Drawing.Size(78, 13);
            this.lbl_InvoiceIndex.TabIndex = 3;
            this.lbl_InvoiceIndex.Text = "Invoice# Index";
            this.lbl_InvoiceIndex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_InvoiceIndex.TextID = 0;
            this.lbl_InvoiceIndex.TooltipText = "";
            // 
            // chb_SearchByReferenceNum
            // 
            this.chb_SearchByReferenceNum.AutoSize = true;
            this.chb_SearchByReferenceNum.Location = new System.Drawing.Point(3, 3);
            this.chb_SearchByReferenceNum.Name = "chb_SearchByReferenceNum";
            this.chb_SearchByReferenceNum.Size = new System.Drawing.Size(134, 17);
            this.chb_SearchByReferenceNum.TabIndex = 0;
            this.chb_SearchByReferenceNum.TabStop = false;
            this.chb_SearchByReferenceNum.Text = "Search by Reference#";
            this.chb_SearchByReferenceNum.TextID = 0;
            this.chb_SearchByReferenceNum.UseVisualStyleBackColor = true;
            // 
            // lbl_ToleranceDiscount
            // 
            this.lbl_ToleranceDiscount.AutoEllipsis = true;
            this.lbl_ToleranceDiscount.AutoSize = true;
            this.lbl_ToleranceDiscount.Location = new System.Drawing.Point(1, 294);
            this.lbl_ToleranceDiscount.Name = "lbl_ToleranceDiscount";
            this.lbl_ToleranceDiscount.Size = new System.Drawing.Size(100, 13);
            this.lbl_ToleranceDiscount.TabIndex = 19;
            this.lbl_ToleranceDiscount.Text = "Tolerance Discount";
            this.lbl_ToleranceDiscount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ToleranceDiscount.TextID = 0;
            this.lbl_ToleranceDiscount.TooltipText = "";
            // 
            // de_InvoiceLength
            // 
            this.de_InvoiceLength.AllowPaste = true;
            this.de_InvoiceLength.InputType = PelriDor.TzInputType.Integer;
            this.de_InvoiceLength.Location = new System.Drawing.Point(153, 86);
            this.de_InvoiceLength.MaxLength = 4000;
            this.de_InvoiceLength.Name = "de_InvoiceLength";
            this.de_InvoiceLength.Size = new System.Drawing.Size(113, 20);
            this.de_InvoiceLength.TabIndex = 6;
            this.de_InvoiceLength.Text = "0";
            this.de_InvoiceLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.de_InvoiceLength.WithTooltip = true;
            this.de_InvoiceLength.TextChanged += new System.EventHandler(this.de_Invoice_TextChanged);
            // 
            // chb_UseFreeCode
            // 
            this.chb_UseFreeCode.AutoSize = true;
            this.chb_UseFreeCode.Location = new System.Drawing.Point(3, 234);
            this.chb_UseFreeCode.Name = "chb_UseFreeCode";
            this.chb_UseFreeCode.Size = new System.Drawing.Size(97, 17);
            this.chb_UseFreeCode.TabIndex = 17;
            this.chb_UseFreeCode.TabStop = false;
            this.chb_UseFreeCode.Text = "Use Free Code";
            this.chb_UseFreeCode.TextID = 0;
            this.chb_UseFreeCode.UseVisualStyleBackColor = true;
            // 
            // de_ToleranceWriteOff
            // 
            this.de_ToleranceWriteOff.AllowPaste = true;
            this.de_ToleranceWriteOff.InputType = PelriDor.TzInputType.Decimal;
            this.de_ToleranceWriteOff.Location = new System.Drawing.Point(153, 313);
            this.de_ToleranceWriteOff.MaxLength = 4000;
            this.de_ToleranceWriteOff.Name = "de_ToleranceWriteOff";
            this.de_ToleranceWriteOff.Size = new System.Drawing.Size(113, 20);
            this.de_ToleranceWriteOff.TabIndex = 22;
            this.de_ToleranceWriteOff.Text = "0.00";
            this.de_ToleranceWriteOff.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.de_ToleranceWriteOff.WithTooltip = true;
            // 
            // de_PartyIndex
            // 
            this.de_PartyIndex.AllowPaste = true;
            this.de_PartyIndex.InputType = PelriDor.TzInputType.Integer;
            this.de_PartyIndex.Location = new System.Drawing.Point(153, 178);
            this.de_PartyIndex.MaxLength = 4000;
            this.de_PartyIndex.Name = "de_PartyIndex";
            this.de_PartyIndex.Size = new System.Drawing.Size(112, 20);
            this.de_PartyIndex.TabIndex = 12;
            this.de_PartyIndex.Text = "0";
            this.de_PartyIndex.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.de_PartyIndex.WithTooltip = true;
            this.de_PartyIndex.TextChanged += new System.EventHandler(this.de_Party_TextChanged);
            // 
            // de_InvoiceIndex
            // 
            this.de_InvoiceIndex.AllowPaste = true;
            this.de_InvoiceIndex.InputType = PelriDor.TzInputType.Integer;
            this.de_InvoiceIndex.Location = new System.Drawing.Point(153, 63);
            this.de_InvoiceIndex.MaxLength = 4000;
            this.de_InvoiceIndex.Name = "de_InvoiceIndex";
            this.de_InvoiceIndex.Size = new System.Drawing.Size(113, 20);
            this.de_InvoiceIndex.TabIndex = 4;
            this.de_InvoiceIndex.Text = "0";
            this.de_InvoiceIndex.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.de_InvoiceIndex.WithTooltip = true;
            this.de_InvoiceIndex.TextChanged += new System.EventHandler(this.de_Invoice_TextChanged);
            // 
            // chb_UseFreeInvoiceNum
            // 
            this.chb_UseFreeInvoiceNum.AutoSize = true;
            this.chb_UseFreeInvoiceNum.Location = new System.Drawing.Point(3, 118);
            this.chb_UseFreeInvoiceNum.Name = "chb_UseFreeInvoiceNum";
            this.chb_UseFreeInvoiceNum.Size = new System.Drawing.Size(111, 17);
            this.chb_UseFreeInvoiceNum.TabIndex = 9;
            this.chb_UseFreeInvoiceNum.TabStop = false;
            this.chb_UseFreeInvoiceNum.Text = "Use free Invoice#";
            this.chb_UseFreeInvoiceNum.TextID = 0;
            this.chb_UseFreeInvoiceNum.UseVisualStyleBackColor = true;
            // 
            // de_ToleranceDiscount
            // 
            this.de_ToleranceDiscount.AllowPaste = true;
            this.de_ToleranceDiscount.InputType = PelriDor.TzInputType.Decimal;
            this.de_ToleranceDiscount.Location = new System.Drawing.Point(153, 291);
            this.de_ToleranceDiscount.MaxLength = 4000;
            this.de_ToleranceDiscount.Name = "de_ToleranceDiscount";
            this.de_ToleranceDiscount.Size = new System.Drawing.Size(113, 20);
            this.de_ToleranceDiscount.TabIndex = 20;
            this.de_ToleranceDiscount.Text = "0.00";
            this.de_ToleranceDiscount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.de_ToleranceDiscount.WithTooltip = true;
            // 
            // de_PartyLength
            // 
            this.de_PartyLength.AllowPaste = true;
            this.de_PartyLength.InputType = PelriDor.TzInputType.Integer;
            this.de_PartyLength.Location = new System.Drawing.Point(153, 201);
            this.de_PartyLength.MaxLength = 4000;
            this.de_PartyLength.Name = "de_PartyLength";
            this.de_PartyLength.Size = new System.Drawing.Size(112, 20);
            this.de_PartyLength.TabIndex = 14;
            this.de_PartyLength.Text = "0";
            this.de_PartyLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.de_PartyLength.WithTooltip = true;
            this.de_PartyLength.TextChanged += new System.EventHandler(this.de_Party_TextChanged);
            // 
            // tb_RefNumber
            // 
            this.tb_RefNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_RefNumber.HideSelection = false;
            this.tb_RefNumber.Location = new System.Drawing.Point(153, 31);
            this.tb_RefNumber.Name = "tb_RefNumber";
            this.tb_RefNumber.Size = new System.Drawing.Size(180, 20);
            this.tb_RefNumber.TabIndex = 2;
            this.tb_RefNumber.Text = "300215000000000000086003428";
            // 
            // lbl_RefNumForSelection
            // 
            this.lbl_RefNumForSelection.AutoEllipsis = true;
            this.lbl_RefNumForSelection.AutoSize = true;
            this.lbl_RefNumForSelection.Location = new System.Drawing.Point(1, 34);
            this.lbl_RefNumForSelection.Name = "lbl_RefNumForSelection";
            this.lbl_RefNumForSelection.Size = new System.Drawing.Size(122, 13);
            this.lbl_RefNumForSelection.TabIndex = 1;
            this.lbl_RefNumForSelection.Text = "Ref number for selection";
            this.lbl_RefNumForSelection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_RefNumForSelection.TextID = 0;
            this.lbl_RefNumForSelection.TooltipText = "";
            // 
            // btn_ApplyInvIndex
            // 
            this.btn_ApplyInvIndex.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ApplyInvIndex.Location = new System.Drawing.Point(271, 85);
            this.btn_ApplyInvIndex.Name = "btn_ApplyInvIndex";
            this.btn_ApplyInvIndex.Size = new System.Drawing.Size(86, 23);
            this.btn_ApplyInvIndex.TabIndex = 8;
            this.btn_ApplyInvIndex.Text = "Apply";
            this.btn_ApplyInvIndex.TextID = 0;
            this.btn_ApplyInvIndex.TooltipText = "";
            this.btn_ApplyInvIndex.UseVisualStyleBackColor = false;
            this.btn_ApplyInvIndex.Click += new System.EventHandler(this.btn_ApplyInv_Click);
            // 
            // btn_ApplyPartyIndex
            // 
            this.btn_ApplyPartyIndex.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ApplyPartyIndex.Location = new System.Drawing.Point(271, 200);
            this.btn_ApplyPartyIndex.Name = "btn_ApplyPartyIndex";
            this.btn_ApplyPartyIndex.Size = new System.Drawing.Size(86, 23);
            this.btn_ApplyPartyIndex.TabIndex = 16;
            this.btn_ApplyPartyIndex.Text = "Apply";
            this.btn_ApplyPartyIndex.TextID = 0;
            this.btn_ApplyPartyIndex.TooltipText = "";
            this.btn_ApplyPartyIndex.UseVisualStyleBackColor = false;
            this.btn_ApplyPartyIndex.Click += new System.EventHandler(this.btn_ApplyParty_Click);
            // 
            // btn_ShowInvIndex
            // 
            this.btn_ShowInvIndex.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ShowInvIndex.Location = new System.Drawing.Point(271, 62);
            this.btn_ShowInvIndex.Name = "btn_ShowInvIndex";
            this.btn_ShowInvIndex.Size = new System.Drawing.Size(86, 23);
            this.btn_ShowInvIndex.TabIndex = 7;
            this.btn_ShowInvIndex.Text = "Show";
            this.btn_ShowInvIndex.TextID = 0;
            this.btn_ShowInvIndex.TooltipText = "";
            this.btn_ShowInvIndex.UseVisualStyleBackColor = false;
            this.btn_ShowInvIndex.Click += new System.EventHandler(this.btn_ShowInvIndex_Click);
            // 
            // btn_ShowPartyIndex
            // 
            this.btn_ShowPartyIndex.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ShowPartyIndex.Location = new System.Drawing.Point(271, 177);
            this.btn_ShowPartyIndex.Name = "btn_ShowPartyIndex";
            this.btn_ShowPartyIndex.Size = new System.Drawing.Size(86, 23);
            this.btn_ShowPartyIndex.TabIndex = 15;
            this.btn_ShowPartyIndex.Text = "Show";
            this.btn_ShowPartyIndex.TextID = 0;
            this.btn_ShowPartyIndex.TooltipText = "";
            this.btn_ShowPartyIndex.UseVisualStyleBackColor = false;
            this.btn_ShowPartyIndex.Click += new System.EventHandler(this.btn_ShowPartyIndex_Click);
            // 
            // lbl_ToleranceDays
            // 
            this.lbl_ToleranceDays.AutoEllipsis = true;
            this.lbl_ToleranceDays.AutoSize = true;
            this.lbl_ToleranceDays.Location = new System.Drawing.Point(1, 339);
            this.lbl_ToleranceDays.Name = "lbl_ToleranceDays";
            this.lbl_ToleranceDays.Size = new System.Drawing.Size(82, 13);
            this.lbl_ToleranceDays.TabIndex = 23;
            this.lbl_ToleranceDays.Text = "Tolerance Days";
            this.lbl_ToleranceDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ToleranceDays.TextID = 0;
            this.lbl_ToleranceDays.TooltipText = "";
            // 
            // de_ToleranceDays
            // 
            this.de_ToleranceDays.AllowPaste = true;
            this.de_ToleranceDays.InputType = PelriDor.TzInputType.Integer;
            this.de_ToleranceDays.Location = new System.Drawing.Point(153, 335);
            this.de_ToleranceDays.MaxLength = 4000;
            this.de_ToleranceDays.Name = "de_ToleranceDays";
            this.de_ToleranceDays.Size = new System.Drawing.Size(113, 20);
            this.de_ToleranceDays.TabIndex = 24;
            this.de_ToleranceDays.Text = "0";
            this.de_ToleranceDays.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.de_ToleranceDays.WithTooltip = true;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // RFSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_ToleranceDays);
            this.Controls.Add(this.de_ToleranceDays);
            this.Controls.Add(this.btn_ShowPartyIndex);
            this.Controls.Add(this.btn_ShowInvIndex);
            this.Controls.Add(this.btn_ApplyPartyIndex);
            this.Controls.Add(this.btn_ApplyInvIndex);
            this.Controls.Add(this.lbl_RefNumForSelection);
            this.Controls.Add(this.tb_RefNumber);
            this.Controls.Add(this.chb_TrimInvoiceFreeNum);
            this.Controls.Add(this.lbl_PartyIndex);
            this.Controls.Add(this.chb_TrimPartyFreeNum);
            this.Controls.Add(this.lbl_InvoiceLength);
            this.Controls.Add(this.lbl_PartyLength);
            this.Controls.Add(this.lbl_ToleranceWriteOff);
            this.Controls.Add(this.lbl_InvoiceIndex);
            this.Controls.Add(this.chb_SearchByReferenceNum);
            this.Controls.Add(this.lbl_ToleranceDiscount);
            this.Controls.Add(this.de_InvoiceLength);
            this.Controls.Add(this.chb_UseFreeCode);
            this.Controls.Add(this.de_ToleranceWriteOff);
            this.Controls.Add(this.de_PartyIndex);
            this.Controls.Add(this.de_InvoiceIndex);
            this.Controls.Add(this.chb_UseFreeInvoiceNum);
            this.Controls.Add(this.de_ToleranceDiscount);
            this.Controls.Add(this.de_PartyLength);
            this.MinimumSize = new System.Drawing.Size(360, 360);
            this.Name = "RFSettingsControl";
            this.Size = new System.Drawing.Size(360, 360);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private PelriDor.TzCheckBox chb_TrimInvoiceFreeNum;
        private PelriDor.TzLabel lbl_PartyIndex;
        private PelriDor.TzCheckBox chb_TrimPartyFreeNum;
        private PelriDor.TzLabel lbl_InvoiceLength;
        private PelriDor.TzLabel lbl_PartyLength;
        private PelriDor.TzLabel lbl_ToleranceWriteOff;
        private PelriDor.TzLabel lbl_InvoiceIndex;
        private PelriDor.TzCheckBox chb_SearchByReferenceNum;
        private PelriDor.TzLabel lbl_ToleranceDiscount;
        private PelriDor.TzTextBox de_InvoiceLength;
        private PelriDor.TzCheckBox chb_UseFreeCode;
        private PelriDor.TzTextBox de_ToleranceWriteOff;
        private PelriDor.TzTextBox de_PartyIndex;
        private PelriDor.TzTextBox de_InvoiceIndex;
        private PelriDor.TzCheckBox chb_UseFreeInvoiceNum;
        private PelriDor.TzTextBox de_ToleranceDiscount;
        private PelriDor.TzTextBox de_PartyLength;
        private System.Windows.Forms.TextBox tb_RefNumber;
        private PelriDor.TzLabel lbl_RefNumForSelection;
        private PelriDor.TzButton btn_ApplyInvIndex;
        private PelriDor.TzButton btn_ApplyPartyIndex;
        private PelriDor.TzButton btn_ShowInvIndex;
        private PelriDor.TzButton btn_ShowPartyIndex;
        private PelriDor.TzLabel lbl_ToleranceDays;
        private PelriDor.TzTextBox de_ToleranceDays;
        private System.Windows.Forms.ErrorProvider errorProvider;
    }
}
