/*
 * Provides a login panel for a document store that edits URL, user, password and a
 * Windows-authentication flag kept in an MFilesLoginSettings object. OnSetSettings loads that
 * object into the fields and OnGetSettings writes the fields back, each before calling the base
 * hook. Between those calls, the change handlers keep _settings current as the user types.
 * OnBeforeLogin and OnAfterLogin lock and unlock the inputs around the base login work, which the
 * Login button starts through Relogin(false).
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace TelbeNix
{
    public class MFilesLoginControl : DMSBaseListLoginControl
    {
        /// <summary>
        /// The change handlers write into this object; it stays null until OnSetSettings or
        /// OnGetSettings assigns it.
        /// </summary>
        private MFilesLoginSettings _settings;

        private System.ComponentModel.IContainer components;
        private TzCheckBox          chb_UseWinAuthentication;
        private TzLabel             lbl_Url;
        private TzTextBox           tb_Url;
        private TzButton            btn_Login;
        private TzTextBox           tb_User;
        private TzLabel             lbl_User;
        private TzLabel             lbl_Password;
        private TzTextBox           tb_Password;
        private Panel               panel1;

        protected MFilesLoginControl() {  InitializeComponent(); }
        public MFilesLoginControl(IQueryManager queryManager, DMSProfileSettings settings) : base(queryManager, settings)
        {
            InitializeComponent();

            // These lines run after InitializeComponent, which sets every TextID to 0, so they
            // must stay after that call.
            lbl_Password.TextID = 312049;
            lbl_Url.TextID      = 312048;
            lbl_User.TextID     = 312047;
            btn_Login.TextID    = 312046;
            chb_UseWinAuthentication.TextID  = 312045;
        }

        public override string ListTitle => "ID_VAULTS";

        protected override void     OnGetSettings(DMSProfileSettings settings)
        {
            // The as cast gives null when GeneralSettings is another settings type, and the next
            // line then throws a NullReferenceException.
            _settings                            = settings.GeneralSettings as MFilesLoginSettings;
            _settings.Url                        = tb_Url.Text;
            _settings.User                       = tb_User.Text;
            _settings.Password                   = tb_Password.Text;
            _settings.WithWindowsAuthentication  = chb_UseWinAuthentication.Checked;

            base.OnGetSettings(settings);
        }
        protected override void     OnSetSettings(DMSProfileSettings settings)
        {
            // This is assigned before the fields are filled because setting each Text fires its
            // TextChanged handler, which writes the value straight back into _settings.
            _settings                            = settings.GeneralSettings as MFilesLoginSettings;

            tb_Url.Text                          = _settings.Url;
            tb_User.Text                         = _settings.User;
            tb_Password.Text                     = _settings.Password;
            chb_UseWinAuthentication.Checked     = _settings.WithWindowsAuthentication;

            base.OnSetSettings(settings);
        }
        protected override void     OnBeforeLogin()
        {
            // Only the inputs are disabled here; OnAfterLogin re-enables the Login button
            // explicitly as well as the inputs.
            tb_Url.Enabled                      = tb_User.Enabled = chb_UseWinAuthentication.Enabled = tb_Password.Enabled = false;

            base.OnBeforeLogin();
        }
        protected override void     OnAfterLogin()
        {
            // Base runs first, so the fields are unlocked only after its post-login work has
            // finished.
            base.OnAfterLogin();

            btn_Login.Enabled                    = true;

            tb_Url.Enabled                       = tb_User.Enabled = chb_UseWinAuthentication.Enabled = tb_Password.Enabled = true;
        }
        private void                btn_Login_Click(object sender, EventArgs e) => Relogin(false);

        /// <summary>
        /// Each edit is copied at once, so _settings matches the form between calls to
        /// OnGetSettings.
        /// </summary>
        private void                tb_Url_TextChanged(object sender, EventArgs e) => _settings.Url = tb_Url.Text;
        private void                tb_User_TextChanged(object sender, EventArgs e) => _settings.User = tb_User.Text;
        private void                tb_Password_TextChanged(object sender, EventArgs e) => _settings.Password = tb_Password.Text;
        private void                chb_UseWinAuthentication_CheckedChanged(object sender, EventArgs e) => _settings.WithWindowsAuthentication = chb_UseWinAuthentication.Checked;        

        protected override void     Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void                InitializeComponent()
        {
            chb_UseWinAuthentication             = new TzCheckBox();
            lbl_Url                              = new TzLabel();
            tb_Url                               = new TzTextBox();
            btn_Login                            = new TzButton();
            tb_User                              = new TzTextBox();
            lbl_User                             = new TzLabel();
            lbl_Password                         = new TzLabel();
            tb_Password                          = new TzTextBox();
            panel1                               = new Panel();
            panel1.SuspendLayout();
            SuspendLayout();

            chb_UseWinAuthentication.AutoSize                 = true;
            chb_UseWinAuthentication.Location                 = new Point(127, 89);
            chb_UseWinAuthentication.Name                     = "chb_UseWinAuthentication";
            chb_UseWinAuthentication.Size                     = new Size(169, 17);
            chb_UseWinAuthentication.TabIndex                 = 7;
            chb_UseWinAuthentication.TabStop                  = false;
            chb_UseWinAuthentication.Text                     = "Use Windows Authnentiaction";
            chb_UseWinAuthentication.TextID                   = 0;
            chb_UseWinAuthentication.UseVisualStyleBackColor  = true;
            chb_UseWinAuthentication.CheckedChanged          += new EventHandler(chb_UseWinAuthentication_CheckedChanged);

            lbl_Url.AutoEllipsis                 = true;
            lbl_Url.AutoSize                     = true;
            lbl_Url.Location                     = new Point(7, 12);
            lbl_Url.Name                         = "lbl_Url";
            lbl_Url.Size                         = new Size(32, 13);
            lbl_Url.TabIndex                     = 0;
            lbl_Url.Text                         = "URL:";
            lbl_Url.TextAlign                    = ContentAlignment.MiddleLeft;
            lbl_Url.TextID                       = 0;
            lbl_Url.TooltipText                  = "";

            tb_Url.AllowPaste                    = true;
            tb_Url.Anchor                        = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tb_Url.Location                      = new Point(127, 9);
            tb_Url.MaxLength                     = 4000;
            tb_Url.Name                          = "tb_Url";
            tb_Url.Size                          = new Size(254, 20);
            tb_Url.TabIndex                      = 1;
            tb_Url.Text                          = "http://192.168.1.100/docuware/platform";
            tb_Url.WithTooltip                   = true;
            tb_Url.TextChanged                  += new EventHandler(tb_Url_TextChanged);

            btn_Login.Anchor                     = AnchorStyles.Top | AnchorStyles.Right;
            btn_Login.BackColor                  = SystemColors.Control;
            btn_Login.Location                   = new Point(280, 56);
            btn_Login.Name                       = "btn_Login";
            btn_Login.Size                       = new Size(102, 24);
            btn_Login.TabIndex                   = 6;
            btn_Login.Text                       = "Login";
            btn_Login.TextID                     = 0;
            btn_Login.TooltipText                = "";
            btn_Login.UseVisualStyleBackColor    = false;
            btn_Login.Click                     += new EventHandler(btn_Login_Click);

            tb_User.AllowPaste                   = true;
            tb_User.Anchor                       = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tb_User.Location                     = new Point(127, 33);
            tb_User.MaxLength                    = 4000;
            tb_User.Name                         = "tb_User";
            tb_User.Size                         = new Size(254, 20);
            tb_User.TabIndex                     = 3;
            tb_User.Text                         = "admin";
            tb_User.WithTooltip                  = true;
            tb_User.TextChanged                 += new EventHandler(tb_User_TextChanged);

            lbl_User.AutoEllipsis                = true;
            lbl_User.AutoSize                    = true;
            lbl_User.Location                    = new Point(7, 36);
            lbl_User.Name                        = "lbl_User";
            lbl_User.Size                        = new Size(29, 13);
            lbl_User.TabIndex                    = 2;
            lbl_User.Text                        = "User";
            lbl_User.TextAlign                   = ContentAlignment.MiddleLeft;
            lbl_User.TextID                      = 0;
            lbl_User.TooltipText                 = "";

            lbl_Password.AutoEllipsis            = true;
            lbl_Password.AutoSize                = true;
            lbl_Password.Location                = new Point(7, 60);
            lbl_Password.Name                    = "lbl_Password";
            lbl_Password.Size                    = new Size(53, 13);
            lbl_Password.TabIndex                = 4;
            lbl_Password.Text                    = "Password";
            lbl_Password.TextAlign               = ContentAlignment.MiddleLeft;
            lbl_Password.TextID                  = 0;
            lbl_Password.TooltipText             = "";

            tb_Password.AllowPaste               = true;
            tb_Password.Anchor                   = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tb_Password.Location                 = new Point(127, 57);
            tb_Password.MaxLength                = 4000;
            tb_Password.Name                     = "tb_Password";
            tb_Password.PasswordChar             = '*';
            tb_Password.Size                     = new Size(146, 20);
            tb_Password.TabIndex                 = 5;
            tb_Password.Text                     = "admin";
            tb_Password.WithTooltip              = true;
            tb_Password.TextChanged             += new EventHandler(tb_Password_TextChanged);

            panel1.Controls.Add(chb_UseWinAuthentication);
            panel1.Controls.Add(lbl_Url);
            panel1.Controls.Add(tb_Url);
            panel1.Controls.Add(btn_Login);
            panel1.Controls.Add(tb_User);
            panel1.Controls.Add(lbl_User);
            panel1.Controls.Add(lbl_Password);
            panel1.Controls.Add(tb_Password);
            panel1.Dock                          = DockStyle.Fill;
            panel1.Location                      = new Point(0, 0);
            panel1.Name                          = "panel1";
            panel1.Size                          = new Size(390, 140);
            panel1.TabIndex                      = 1;

            AutoScaleDimensions                  = new SizeF(6f, 13f);
            AutoScaleMode                        = AutoScaleMode.Font;
            Controls.Add(panel1);
            Name                                 = "MFilesLoginControl";
            Size                                 = new Size(390, 140);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
