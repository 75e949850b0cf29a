namespace PelvaTor {
    partial class PrintLetterControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.panelHeader = new System.Windows.Forms.Panel();
            this.lbl_UserName = new PelriDor.TzLabel();
            this.lbl_UserNameValue = new PelriDor.TzLabel();
            this.lbl_Date = new PelriDor.TzLabel();
            this.lbl_DateValue = new PelriDor.TzLabel();
            this.lbl_Time = new PelriDor.TzLabel();
            this.lbl_TimeValue = new PelriDor.TzLabel();
            this.lbl_Recipient = new PelriDor.TzLabel();
            this.lbl_RecipientValue = new PelriDor.TzLabel();
            this.lbl_CustomerIDValue = new PelriDor.TzLabel();
            this.lbl_UserID = new PelriDor.TzLabel();
            this.lbl_CustomerID = new PelriDor.TzLabel();
            this.lbl_UserIDValue = new PelriDor.TzLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelFooter = new System.Windows.Forms.Panel();
            this.line1 = new PelriDor.Line();
            this.lbl_SignatureCaption = new PelriDor.TzLabel();
            this.line_PalceDate = new PelriDor.Line();
            this.lbl_Signature = new PelriDor.TzLabel();
            this.lbl_Placedate = new PelriDor.TzLabel();
            this.panelPubKeys = new System.Windows.Forms.Panel();
            this.panelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.lbl_UserName);
            this.panelHeader.Controls.Add(this.lbl_UserNameValue);
            this.panelHeader.Controls.Add(this.lbl_Date);
            this.panelHeader.Controls.Add(this.lbl_DateValue);
            this.panelHeader.Controls.Add(this.lbl_Time);
            this.panelHeader.Controls.Add(this.lbl_TimeValue);
            this.panelHeader.Controls.Add(this.lbl_Recipient);
            this.panelHeader.Controls.Add(this.lbl_RecipientValue);
            this.panelHeader.Controls.Add(this.lbl_CustomerIDValue);
            this.panelHeader.Controls.Add(this.lbl_UserID);
            this.panelHeader.Controls.Add(this.lbl_CustomerID);
            this.panelHeader.Controls.Add(this.lbl_UserIDValue);
            this.panelHeader.Controls.Add(this.pictureBox1);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(709, 164);
            this.panelHeader.TabIndex = 29;
            // 
            // lbl_UserName
            // 
            this.lbl_UserName.AutoEllipsis = true;
            this.lbl_UserName.AutoSize = true;
            this.lbl_UserName.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_UserName.Location = new System.Drawing.Point(4, 43);
            this.lbl_UserName.Name = "lbl_UserName";
            this.lbl_UserName.Size = new System.Drawing.Size(77, 16);
            this.lbl_UserName.TabIndex = 0;
            this.lbl_UserName.Text = "User Name";
            this.lbl_UserName.TextID = 0;
            this.lbl_UserName.TooltipText = "";
            // 
            // lbl_UserNameValue
            // 
            this.lbl_UserNameValue.AutoEllipsis = true;
            this.lbl_UserNameValue.AutoSize = true;
            this.lbl_UserNameValue.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_UserNameValue.Location = new System.Drawing.Point(410, 43);
            this.lbl_UserNameValue.Name = "lbl_UserNameValue";
            this.lbl_UserNameValue.Size = new System.Drawing.Size(81, 16);
            this.lbl_UserNameValue.TabIndex = 1;
            this.lbl_UserNameValue.Text = "[UserName]";
            this.lbl_UserNameValue.TextID = 0;
            this.lbl_UserNameValue.TooltipText = "";
            // 
            // lbl_Date
            // 
            this.lbl_Date.AutoEllipsis = true;
            this.lbl_Date.AutoSize = true;
            this.lbl_Date.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Date.Location = new System.Drawing.Point(4, 62);
            this.lbl_Date.Name = "lbl_Date";
            this.lbl_Date.Size = new System.Drawing.Size(38, 16);
            this.lbl_Date.TabIndex = 2;
            this.lbl_Date.Text = "Date";
            this.lbl_Date.TextID = 0;
            this.lbl_Date.TooltipText = "";
            // 
            // lbl_DateValue
            // 
            this.lbl_DateValue.AutoEllipsis = true;
            this.lbl_DateValue.AutoSize = true;
            this.lbl_DateValue.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_DateValue.Location = new System.Drawing.Point(410, 62);
            this.lbl_DateValue.Name = "lbl_DateValue";
            this.lbl_DateValue.Size = new System.Drawing.Size(46, 16);
            this.lbl_DateValue.TabIndex = 3;
            this.lbl_DateValue.Text = "[Date]";
            this.lbl_DateValue.TextID = 0;
            this.lbl_DateValue.TooltipText = "";
            // 
            // lbl_Time
            // 
            this.lbl_Time.AutoEllipsis = true;
            this.lbl_Time.AutoSize = true;
            this.lbl_Time.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Time.Location = new System.Drawing.Point(4, 83);
            this.lbl_Time.Name = "lbl_Time";
            this.lbl_Time.Size = new System.Drawing.Size(38, 16);
            this.lbl_Time.TabIndex = 4;
            this.lbl_Time.Text = "Time";
            this.lbl_Time.TextID = 0;
            this.lbl_Time.TooltipText = "";
            // 
            // lbl_TimeValue
            // 
            this.lbl_TimeValue.AutoEllipsis = true;
            this.lbl_TimeValue.AutoSize = true;
            this.lbl_TimeValue.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_TimeValue.Location = new System.Drawing.Point(410, 83);
            this.lbl_TimeValue.Name = "lbl_TimeValue";
            this.lbl_TimeValue.Size = new System.Drawing.Size(46, 16);
            this.lbl_TimeValue.TabIndex = 5;
            this.lbl_TimeValue.Text = "[Time]";
            this.lbl_TimeValue.TextID = 0;
            this.lbl_TimeValue.TooltipText = "";
            // 
            // lbl_Recipient
            // 
            this.lbl_Recipient.AutoEllipsis = true;
            this.lbl_Recipient.AutoSize = true;
            this.lbl_Recipient.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Recipient.Location = new System.Drawing.Point(4, 104);
            this.lbl_Recipient.Name = "lbl_Recipient";
            this.lbl_Recipient.Size = new System.Drawing.Size(67, 16);
            this.lbl_Recipient.TabIndex = 6;
            this.lbl_Recipient.Text = "Recipient";
            this.lbl_Recipient.TextID = 0;
            this.lbl_Recipient.TooltipText = "";
            // 
            // lbl_RecipientValue
            // 
            this.lbl_RecipientValue.AutoEllipsis = true;
            this.lbl_RecipientValue.AutoSize = true;
            this.lbl_RecipientValue.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_RecipientValue.Location = new System.Drawing.Point(410, 104);
            this.lbl_RecipientValue.Name = "lbl_RecipientValue";
            this.lbl_RecipientValue.Size = new System.Drawing.Size(75, 16);
            this.lbl_RecipientValue.TabIndex = 7;
            this.lbl_RecipientValue.Text = "[Recipient]";
            this.lbl_RecipientValue.TextID = 0;
            this.lbl_RecipientValue.TooltipText = "";
            // 
            // lbl_CustomerIDValue
            // 
            this.lbl_CustomerIDValue.AutoEllipsis = true;
            this.lbl_CustomerIDValue.AutoSize = true;
            this.lbl_CustomerIDValue.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_CustomerIDValue.Location = new System.Drawing.Point(410, 144);
            this.lbl_CustomerIDValue.Name = "lbl_CustomerIDValue";
            this.lbl_CustomerIDValue.Size = new System.Drawing.Size(94, 16);
            this.lbl_CustomerIDValue.TabIndex = 11;
            this.lbl_CustomerIDValue.Text = "[Customer ID]";
            this.lbl_CustomerIDValue.TextID = 0;
            this.lbl_CustomerIDValue.TooltipText = "";
            // 
            // lbl_UserID
            // 
            this.lbl_UserID.AutoEllipsis = true;
            this.lbl_UserID.AutoSize = true;
            this.lbl_UserID.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_UserID.Location = new System.Drawing.Point(4, 124);
            this.lbl_UserID.Name = "lbl_UserID";
            this.lbl_UserID.Size = new System.Drawing.Size(54, 16);
            this.lbl_UserID.TabIndex = 8;
            this.lbl_UserID.Text = "User ID";
            this.lbl_UserID.TextID = 0;
            this.lbl_UserID.TooltipText = "";
            // 
            // lbl_CustomerID
            // 
            this.lbl_CustomerID.AutoEllipsis = true;
            this.lbl_CustomerID.AutoSize = true;
            this.lbl_CustomerID.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_CustomerID.Location = new System.Drawing.Point(4, 144);
            this.lbl_CustomerID.Name = "lbl_CustomerID";
            this.lbl_CustomerID.Size = new System.Drawing.Size(86, 16);
            this.lbl_CustomerID.TabIndex = 10;
            this.lbl_CustomerID.Text = "Customer ID";
            this.lbl_CustomerID.TextID = 0;
            this.lbl_CustomerID.TooltipText = "";
            // 
            // lbl_UserIDValue
            // 
            this.lbl_UserIDValue.AutoEllipsis = true;
            this.lbl_UserIDValue.AutoSize = true;
            this.lbl_UserIDValue.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_UserIDValue.Location = new System.Drawing.Point(410, 124);
            this.lbl_UserIDValue.Name = "lbl_UserIDValue";
            this.lbl_UserIDValue.Size = new System.Drawing.Size(62, 16);
            this.lbl_UserIDValue.TabIndex = 9;
            this.lbl_UserIDValue.Text = "[User ID]";
            this.lbl_UserIDValue.TextID = 0;
            this.lbl_UserIDValue.TooltipText = "";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::PelvaTor.Properties.Resources.ObbenixLogo;
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(162, 37);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            // 
            // panelFooter
            // 
            this.panelFooter.Controls.Add(this.line1);
            this.panelFooter.Controls.Add(this.lbl_SignatureCaption);
            this.panelFooter.Controls.Add(this.line_PalceDate);
            this.panelFooter.Controls.Add(this.lbl_Signature);
            this.panelFooter.Controls.Add(this.lbl_Placedate);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.Location = new System.Drawing.Point(0, 404);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(709, 105);
            this.panelFooter.TabIndex = 30;
            // 
            // line1
            // 
            this.line1.Caption = "";
            this.line1.LineColor = System.Drawing.Color.Black;
            this.line1.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line1.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line1.LineWidth = 1;
            this.line1.Location = new System.Drawing.Point(439, 56);
            this.line1.Name = "line1";
            this.line1.Size = new System.Drawing.Size(232, 10);
            this.line1.TabIndex = 28;
            this.line1.TextID = 0;
            // 
            // lbl_SignatureCaption
            // 
            this.lbl_SignatureCaption.AutoEllipsis = true;
            this.lbl_SignatureCaption.AutoSize = true;
            this.lbl_SignatureCaption.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SignatureCaption.Location = new System.Drawing.Point(4, 3);
            this.lbl_SignatureCaption.Name = "lbl_SignatureCaption";
            this.lbl_SignatureCaption.Size = new System.Drawing.Size(429, 16);
            this.lbl_SignatureCaption.TabIndex = 23;
            this.lbl_SignatureCaption.Text = "I hereby confirm the above public keys for my electronic signature. ";
            this.lbl_SignatureCaption.TextID = 0;
            this.lbl_SignatureCaption.TooltipText = "";
            // 
            // line_PalceDate
            // 
            this.line_PalceDate.Caption = "";
            this.line_PalceDate.LineColor = System.Drawing.Color.Black;
            this.line_PalceDate.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_PalceDate.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_PalceDate.LineWidth = 1;
            this.line_PalceDate.Location = new System.Drawing.Point(90, 55);
            this.line_PalceDate.Name = "line_PalceDate";
            this.line_PalceDate.Size = new System.Drawing.Size(232, 10);
            this.line_PalceDate.TabIndex = 24;
            this.line_PalceDate.TextID = 0;
            // 
            // lbl_Signature
            // 
            this.lbl_Signature.AutoEllipsis = true;
            this.lbl_Signature.AutoSize = true;
            this.lbl_Signature.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Signature.Location = new System.Drawing.Point(349, 45);
            this.lbl_Signature.Name = "lbl_Signature";
            this.lbl_Signature.Size = new System.Drawing.Size(69, 16);
            this.lbl_Signature.TabIndex = 27;
            this.lbl_Signature.Text = "Signature";
            this.lbl_Signature.TextID = 0;
            this.lbl_Signature.TooltipText = "";
            // 
            // lbl_Placedate
            // 
            this.lbl_Placedate.AutoEllipsis = true;
            this.lbl_Placedate.AutoSize = true;
            this.lbl_Placedate.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Placedate.Location = new System.Drawing.Point(4, 45);
            this.lbl_Placedate.Name = "lbl_Placedate";
            this.lbl_Placedate.Size = new System.Drawing.Size(77, 16);
            this.lbl_Placedate.TabIndex = 26;
            this.lbl_Placedate.Text = "Place/Date";
            this.lbl_Placedate.TextID = 0;
            this.lbl_Placedate.TooltipText = "";
            // 
            // panelPubKeys
            // 
            this.panelPubKeys.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPubKeys.Location = new System.Drawing.Point(0, 164);
            this.panelPubKeys.Name = "panelPubKeys";
            this.panelPubKeys.Size = new System.Drawing.Size(709, 240);
            this.panelPubKeys.TabIndex = 31;
            // 
            // PrintLetterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelPubKeys);
            this.Controls.Add(this.panelFooter);
            this.Controls.Add(this.panelHeader);
            this.Name = "PrintLetterControl";
            this.Size = new System.Drawing.Size(709, 509);
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelFooter.ResumeLayout(false);
            this.panelFooter.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private PelriDor.TzLabel lbl_UserName;
        private PelriDor.TzLabel lbl_UserNameValue;
        private PelriDor.TzLabel lbl_DateValue;
        private PelriDor.TzLabel lbl_Date;
        private PelriDor.TzLabel lbl_TimeValue;
        private PelriDor.TzLabel lbl_Time;
        private PelriDor.TzLabel lbl_RecipientValue;
        private PelriDor.TzLabel lbl_Recipient;
        private PelriDor.TzLabel lbl_UserIDValue;
        private PelriDor.TzLabel lbl_UserID;
        private PelriDor.TzLabel lbl_CustomerIDValue;
        private PelriDor.TzLabel lbl_CustomerID;
        private PelriDor.TzLabel lbl_SignatureCaption;
        private PelriDor.Line line_PalceDate;
        private PelriDor.TzLabel lbl_Placedate;
        private PelriDor.TzLabel lbl_Signature;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Panel panelFooter;
        private System.Windows.Forms.Panel panelPubKeys;
        private System.Windows.Forms.PictureBox pictureBox1;
        private PelriDor.Line line1;



    }
}
