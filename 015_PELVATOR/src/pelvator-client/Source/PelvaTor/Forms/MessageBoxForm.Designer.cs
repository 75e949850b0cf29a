namespace PelvaTor.Forms
{
    partial class MessageBoxForm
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
            pictureBox = new System.Windows.Forms.PictureBox();
            lbl_Message = new System.Windows.Forms.Label();
            panelMessage = new System.Windows.Forms.Panel();
            panel3D = new System.Windows.Forms.Panel();
            panelButtons = new System.Windows.Forms.Panel();
            btn_OK = new PelriDor.TzButton();
            panel4 = new System.Windows.Forms.Panel();
            btn_Cancel = new PelriDor.TzButton();
            chb_DontShowAgain = new PelriDor.TzCheckBox();
            panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(pictureBox)).BeginInit();
            panelMessage.SuspendLayout();
            panel3D.SuspendLayout();
            panelButtons.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // pictureBox
            // 
            pictureBox.Location = new System.Drawing.Point(8, 28);
            pictureBox.Name = "pictureBox";
            pictureBox.Size = new System.Drawing.Size(48, 48);
            pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            pictureBox.TabIndex = 0;
            pictureBox.TabStop = false;
            // 
            // lbl_Message
            // 
            lbl_Message.Dock = System.Windows.Forms.DockStyle.Fill;
            lbl_Message.Location = new System.Drawing.Point(8, 0);
            lbl_Message.Name = "lbl_Message";
            lbl_Message.Size = new System.Drawing.Size(328, 100);
            lbl_Message.TabIndex = 1;
            lbl_Message.Text = "lbl_Message";
            lbl_Message.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelMessage
            // 
            panelMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            panelMessage.Controls.Add(lbl_Message);
            panelMessage.Location = new System.Drawing.Point(62, 0);
            panelMessage.Name = "panelMessage";
            panelMessage.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            panelMessage.Size = new System.Drawing.Size(344, 100);
            panelMessage.TabIndex = 2;
            // 
            // panel3D
            // 
            panel3D.BackColor = System.Drawing.SystemColors.Control;
            panel3D.Controls.Add(panelButtons);
            panel3D.Controls.Add(chb_DontShowAgain);
            panel3D.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel3D.Location = new System.Drawing.Point(0, 101);
            panel3D.Name = "panel3D";
            panel3D.Size = new System.Drawing.Size(404, 40);
            panel3D.TabIndex = 3;
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(btn_OK);
            panelButtons.Controls.Add(panel4);
            panelButtons.Controls.Add(btn_Cancel);
            panelButtons.Dock = System.Windows.Forms.DockStyle.Right;
            panelButtons.Location = new System.Drawing.Point(176, 0);
            panelButtons.Name = "panelButtons";
            panelButtons.Padding = new System.Windows.Forms.Padding(0, 8, 8, 8);
            panelButtons.Size = new System.Drawing.Size(228, 40);
            panelButtons.TabIndex = 3;
            // 
            // btn_OK
            // 
            btn_OK.BackColor = System.Drawing.SystemColors.Control;
            btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            btn_OK.Dock = System.Windows.Forms.DockStyle.Right;
            btn_OK.Location = new System.Drawing.Point(34, 8);
            btn_OK.MaximumSize = new System.Drawing.Size(88, 23);
            btn_OK.MinimumSize = new System.Drawing.Size(88, 23);
            btn_OK.Name = "btn_OK";
            btn_OK.Size = new System.Drawing.Size(88, 23);
            btn_OK.TabIndex = 3;
            btn_OK.Text = "OK";
            btn_OK.TextID = 0;
            btn_OK.TooltipText = "";
            btn_OK.UseVisualStyleBackColor = false;
            // 
            // panel4
            // 
            panel4.Dock = System.Windows.Forms.DockStyle.Right;
            panel4.Location = new System.Drawing.Point(122, 8);
            panel4.Name = "panel4";
            panel4.Size = new System.Drawing.Size(10, 24);
            panel4.TabIndex = 2;
            // 
            // btn_Cancel
            // 
            btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btn_Cancel.Dock = System.Windows.Forms.DockStyle.Right;
            btn_Cancel.Location = new System.Drawing.Point(132, 8);
            btn_Cancel.MaximumSize = new System.Drawing.Size(88, 23);
            btn_Cancel.MinimumSize = new System.Drawing.Size(88, 23);
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Size = new System.Drawing.Size(88, 23);
            btn_Cancel.TabIndex = 4;
            btn_Cancel.Text = "Cancel";
            btn_Cancel.TextID = 0;
            btn_Cancel.TooltipText = "";
            btn_Cancel.UseVisualStyleBackColor = false;
            // 
            // chb_DontShowAgain
            // 
            chb_DontShowAgain.AutoSize = true;
            chb_DontShowAgain.Location = new System.Drawing.Point(12, 12);
            chb_DontShowAgain.Name = "chb_DontShowAgain";
            chb_DontShowAgain.Size = new System.Drawing.Size(108, 17);
            chb_DontShowAgain.TabIndex = 2;
            chb_DontShowAgain.TabStop = false;
            chb_DontShowAgain.Text = "Don't show again";
            chb_DontShowAgain.TextID = 0;
            chb_DontShowAgain.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            panel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panel2.Controls.Add(pictureBox);
            panel2.Location = new System.Drawing.Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(64, 101);
            panel2.TabIndex = 2;
            // 
            // MessageBoxForm
            // 
            AcceptButton = btn_OK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Window;
            CancelButton = btn_Cancel;
            ClientSize = new System.Drawing.Size(404, 141);
            Controls.Add(panelMessage);
            Controls.Add(panel3D);
            Controls.Add(panel2);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MessageBoxForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Message";
            ((System.ComponentModel.ISupportInitialize)pictureBox).EndInit();
            panelMessage.ResumeLayout(false);
            panel3D.ResumeLayout(false);
            panel3D.PerformLayout();
            panelButtons.ResumeLayout(false);
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Label lbl_Message;
        private System.Windows.Forms.Panel panelMessage;
        private System.Windows.Forms.Panel panel3D;
        private PelriDor.TzButton btn_OK;
        private System.Windows.Forms.Panel panel2;
        private PelriDor.TzCheckBox chb_DontShowAgain;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Panel panel4;
        private PelriDor.TzButton btn_Cancel;
    }
}
