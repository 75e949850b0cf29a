/*
 * Shows a fixed-size dialog asking whether to verify the selected client. OK and Cancel are the
 * form's accept and cancel buttons, and a "don't ask again" check box is read back through
 * DontAskAgain. InitForm builds the controls and focuses OK, and Localization replaces the
 * designer text with localized strings by ID.
 */
using System.Drawing;
using System.Windows.Forms;

using PelriDor;

namespace PelvaTor
{
    public class TzFormVerifyClientQuation : TzForm
    {
        TzPanel pnl_Bottom;
        TzButton btn_Cancel;
        TzButton btn_OK;
        Panel panelText;
        TzLabel tb_Message;
        TzCheckBox chb_DontAskAgain;

        /// <summary>
        /// Reads the check box directly, so the value still holds after the dialog has closed.
        /// </summary>
        public bool DontAskAgain { get { return chb_DontAskAgain.Checked; } }


        public TzFormVerifyClientQuation():base()
        {
        }
        protected override void InitForm()
        {
            base.InitForm();

            InitializeComponent();

            btn_OK.Focus();
        }
        protected override void Localization()
        {
            base.Localization();

            TextID = 88;

            tb_Message.Text = IxtaVik.TzLocalization.CreateToolTipText(88, "It is highly recommended to verify the selected client. This may take several minutes. Would you like to verify the client?");

            btn_OK.TextID = 520000;        // OK
            btn_Cancel.TextID = 520001;    // Cancel

            chb_DontAskAgain.TextID = 94;  // Dont ask again
        }
        private void InitializeComponent()
        {
            this.pnl_Bottom = new PelriDor.TzPanel();
            this.chb_DontAskAgain = new PelriDor.TzCheckBox();
            this.btn_Cancel = new PelriDor.TzButton();
            this.btn_OK = new PelriDor.TzButton();
            this.panelText = new System.Windows.Forms.Panel();
            this.tb_Message = new PelriDor.TzLabel();
            this.pnl_Bottom.SuspendLayout();
            this.panelText.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Bottom
            // 
            this.pnl_Bottom.Controls.Add(this.chb_DontAskAgain);
            this.pnl_Bottom.Controls.Add(this.btn_Cancel);
            this.pnl_Bottom.Controls.Add(this.btn_OK);
            this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_Bottom.Location = new System.Drawing.Point(0, 54);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Size = new System.Drawing.Size(443, 67);
            this.pnl_Bottom.TabIndex = 1;
            // 
            // chb_DontAskAgain
            // 
            this.chb_DontAskAgain.AutoSize = true;
            this.chb_DontAskAgain.Location = new System.Drawing.Point(12, 6);
            this.chb_DontAskAgain.Name = "chb_DontAskAgain";
            this.chb_DontAskAgain.Size = new System.Drawing.Size(98, 17);
            this.chb_DontAskAgain.TabIndex = 0;
            this.chb_DontAskAgain.TabStop = false;
            this.chb_DontAskAgain.Text = "Dont ask again";
            this.chb_DontAskAgain.TextID = 0;
            this.chb_DontAskAgain.UseVisualStyleBackColor = true;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(311, 32);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(120, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(185, 32);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(120, 23);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = true;
            // 
            // panelText
            // 
            this.panelText.Controls.Add(this.tb_Message);
            this.panelText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelText.Location = new System.Drawing.Point(0, 0);
            this.panelText.Name = "panelText";
            this.panelText.Size = new System.Drawing.Size(443, 54);
            this.panelText.TabIndex = 0;
            // 
            // tb_Message
            // 
            this.tb_Message.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Message.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_Message.Location = new System.Drawing.Point(12, 3);
            this.tb_Message.Name = "tb_Message";
            this.tb_Message.Size = new System.Drawing.Size(419, 45);
            this.tb_Message.TabIndex = 0;
            this.tb_Message.TabStop = false;
            this.tb_Message.Text = "It is highly recommended to verify the selected client. This may take several mi" +
                "nutes. Would you like to verify the client?";
            // 
            // TzFormVerifyClientQuation
            // 
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(443, 121);
            this.Controls.Add(this.panelText);
            this.Controls.Add(this.pnl_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(459, 155);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(459, 155);
            this.Name = "TzFormVerifyClientQuation";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Verify Client";
            this.pnl_Bottom.ResumeLayout(false);
            this.pnl_Bottom.PerformLayout();
            this.panelText.ResumeLayout(false);
            this.panelText.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
