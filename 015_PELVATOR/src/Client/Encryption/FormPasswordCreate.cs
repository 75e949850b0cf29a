/*
 * Collects a new settings-encryption password that the user types twice. Both text boxes share one
 * TextChanged handler, so every keystroke in either box re-runs the checks: match, then minimum
 * length, then character classes. The first failing check writes its message into the red error
 * label. OK is enabled only while that label is hidden. The caller reads Password after the dialog
 * closes with OK.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PelriDor;

namespace PelvaTor.Encryption
{
    /// <summary>
    /// Dialog form for creating new password in settings encryption
    /// </summary>
    public class FormPasswordCreate : TzForm
    {
        #region properties
        /// <summary>
        /// Get password value entered by user
        /// </summary>
        public string Password => tb_Pasword.Text;
        #endregion

        #region fields

        /// <summary>
        /// Validation switches and the length limit are fixed per instance, and the handler reads
        /// them on each keystroke; with all flags true a password needs 8+ characters with a
        /// letter, a digit and a symbol.
        /// </summary>
        private readonly int MinPasswordLength = 8;
        private readonly bool checkLength = true;
        private readonly bool checkLetters = true;
        private readonly bool checkDigits = true;
        private readonly bool checkSpecial = true;

        private System.ComponentModel.IContainer components;
        private TzTextBox tb_Pasword;
        private TzLabel lbl_Password;
        private TzTextBox tb_ReenterPassword;
        private TzLabel lbl_ReenterPassword;
        private TzButton btn_Cancel;
        private TzButton btn_OK;
        private TzLabel lbl_Error;

        #endregion

        #region Init
        /// <summary>init class instance
        /// </summary>
        public FormPasswordCreate()
        {
        }


        /// <summary>
        /// Init form instance
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            IsConfigActive = false;

            // Must run before the two lines below, because the controls they touch are created
            // here.
            InitializeComponent();

            // TextChanged has not fired yet, so the dialog opens with no message and OK disabled
            // until the user types something valid.
            lbl_Error.Visible = false;
            btn_OK.Enabled = false;
        }

        /// <summary>
        /// Set labels in new language
        /// </summary>
        protected override void Localization()
        {
            base.Localization();

            //Controls localization
            TextID = 0x4D394;
            lbl_Password.TextID = 0x4D395;
            lbl_ReenterPassword.TextID = 0x4D396;
            btn_OK.TextID = 0x7EF40;
            btn_Cancel.TextID = 0x7EF41;
        }
        #endregion

        private void tb_Pasword_TextChanged(object sender, EventArgs e)
        {
            // Checks are ordered so only the first failure is shown: typing "abc1!" in both boxes
            // passes the match check, then fails length (5 < 8), and the character check is never
            // reached.
            if (tb_Pasword.Text != tb_ReenterPassword.Text)
            {
                lbl_Error.Text = IxtaVik.TzLocalization.CreateText(0x4D397, "Re-entered password does not match");
                lbl_Error.Visible = true;
            }
            else if (checkLength && tb_Pasword.Text.Length < MinPasswordLength)
            {
                lbl_Error.Text = IxtaVik.TzLocalization.CreateText(0x4D398, "Password characters size must be at least {0}", MinPasswordLength);
                lbl_Error.Visible = true;
            }
            else if (!IsValidPassword(tb_Pasword.Text))
            {
                lbl_Error.Text = IxtaVik.TzLocalization.CreateText(0x4D399, "Password should contain letters, digits and special characters");
                lbl_Error.Visible = true;
            }
            else
            {
                lbl_Error.Visible = false;
            }

            // Ties OK to the error state, so the dialog can close with OK only while every check
            // passes.
            btn_OK.Enabled = !lbl_Error.Visible;
        }

        private bool IsLetter(char c)
        {
            // Only ASCII letters count; an accented letter such as 'é' satisfies neither this nor
            // IsSymbol.
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
        }

        private bool IsDigit(char c)
        {
            return (c >= '0' && c <= '9');
        }

        private bool IsSymbol(char c)
        {
            // Printable ASCII without space (32) and DEL (127), minus digits and letters: '!' and
            // '_' count, space does not.
            return (c > 32 && c < 127) && !IsDigit(c) && !IsLetter(c);
        }

        private bool IsValidPassword(string password)
        {
            // A false flag makes its class optional; an empty string fails every enabled class
            // because Any returns false on it.
            return (!checkLetters || password.Any(c => IsLetter(c)))
                && (!checkDigits || password.Any(c => IsDigit(c)))
                && (!checkSpecial || password.Any(c => IsSymbol(c)));
        }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tb_Pasword = new TzTextBox();
            this.lbl_Password = new TzLabel();
            this.tb_ReenterPassword = new TzTextBox();
            this.lbl_ReenterPassword = new TzLabel();
            this.btn_Cancel = new TzButton();
            this.btn_OK = new TzButton();
            this.lbl_Error = new TzLabel();
            this.SuspendLayout();
            // 
            // tb_Pasword
            // 
            this.tb_Pasword.AllowPaste = true;
            this.tb_Pasword.Location = new System.Drawing.Point(162, 12);
            this.tb_Pasword.Name = "tb_Pasword";
            this.tb_Pasword.PasswordChar = '*';
            this.tb_Pasword.Size = new System.Drawing.Size(319, 20);
            this.tb_Pasword.TabIndex = 3;
            this.tb_Pasword.TextChanged += new System.EventHandler(this.tb_Pasword_TextChanged);
            // 
            // lbl_Password
            // 
            this.lbl_Password.AutoEllipsis = true;
            this.lbl_Password.Location = new System.Drawing.Point(12, 12);
            this.lbl_Password.Name = "lbl_Password";
            this.lbl_Password.Size = new System.Drawing.Size(144, 20);
            this.lbl_Password.TabIndex = 2;
            this.lbl_Password.Text = "Enter Password:";
            this.lbl_Password.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Password.TextID = 0;
            this.lbl_Password.TooltipText = "";
            // 
            // tb_ReenterPassword
            // 
            this.tb_ReenterPassword.AllowPaste = true;
            this.tb_ReenterPassword.Location = new System.Drawing.Point(162, 38);
            this.tb_ReenterPassword.Name = "tb_ReenterPassword";
            this.tb_ReenterPassword.PasswordChar = '*';
            this.tb_ReenterPassword.Size = new System.Drawing.Size(319, 20);
            this.tb_ReenterPassword.TabIndex = 5;
            this.tb_ReenterPassword.TextChanged += new System.EventHandler(this.tb_Pasword_TextChanged);
            // 
            // lbl_ReenterPassword
            // 
            this.lbl_ReenterPassword.AutoEllipsis = true;
            this.lbl_ReenterPassword.Location = new System.Drawing.Point(12, 38);
            this.lbl_ReenterPassword.Name = "lbl_ReenterPassword";
            this.lbl_ReenterPassword.Size = new System.Drawing.Size(144, 20);
            this.lbl_ReenterPassword.TabIndex = 4;
            this.lbl_ReenterPassword.Text = "Re-Enter Password:";
            this.lbl_ReenterPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ReenterPassword.TextID = 0;
            this.lbl_ReenterPassword.TooltipText = "";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(381, 92);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(100, 23);
            this.btn_Cancel.TabIndex = 7;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            // 
            // btn_OK
            // 
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.DialogResult = DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(275, 92);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(100, 23);
            this.btn_OK.TabIndex = 6;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = false;
            // 
            // lbl_Error
            // 
            this.lbl_Error.AutoEllipsis = true;
            this.lbl_Error.ForeColor = System.Drawing.Color.Red;
            this.lbl_Error.Location = new System.Drawing.Point(12, 64);
            this.lbl_Error.Name = "lbl_Error";
            this.lbl_Error.Size = new System.Drawing.Size(469, 20);
            this.lbl_Error.TabIndex = 8;
            this.lbl_Error.Text = "[ERROR]";
            this.lbl_Error.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Error.TextID = 0;
            this.lbl_Error.TooltipText = "";
            // 
            // FormPasswordCreate
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(493, 125);
            this.Controls.Add(this.lbl_Error);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.tb_ReenterPassword);
            this.Controls.Add(this.lbl_ReenterPassword);
            this.Controls.Add(this.tb_Pasword);
            this.Controls.Add(this.lbl_Password);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormPasswordCreate";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Please enter new password for settings encryption";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
