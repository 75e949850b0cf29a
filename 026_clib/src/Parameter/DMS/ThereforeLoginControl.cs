/*
 * Provides a login panel with URL, user name, password and tenant name fields for a
 * ThereforeLoginSettings object. There are no change handlers, so field edits reach _settings only
 * when OnGetSettings copies them, and OnSetSettings copies in the other direction. Both methods
 * call the base hook last. During login the whole panel, Login button included, is disabled and is
 * re-enabled after the base post-login work.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace TelbeNix
{
    public class ThereforeLoginControl : DMSBaseListLoginControl
    {
        private ThereforeLoginSettings _settings;

        private System.ComponentModel.IContainer components;
        private TzTextBox tb_TenantName;
        private TzLabel   lbl_Url;
        private TzTextBox tb_Url;
        private TzButton  btn_Login;
        private TzTextBox tb_User;
        private TzLabel   lbl_User;
        private TzLabel   lbl_Password;
        private TzTextBox tb_Password;
        private Panel     panel;
        private TzLabel   lbl_TenantName;

        protected ThereforeLoginControl() {  InitializeComponent(); }
        public ThereforeLoginControl(IQueryManager queryManager, DMSProfileSettings settings) : base(queryManager, settings)
        {
            InitializeComponent();

            // These are set after InitializeComponent so they replace the zero TextIDs it assigns;
            // the tenant label is localized by a string key instead of a numeric id.
            lbl_Password.TextID = 312049;
            lbl_Url.TextID      = 312048;
            lbl_User.TextID     = 312047;
            btn_Login.TextID    = 312046;
            TzLocalization.Localize(lbl_TenantName, "ID_TENANT_NAME");
        }

        public override string ListTitle => "ID_CATEGORY";

        protected override void OnGetSettings(DMSProfileSettings settings)
        {
            // GeneralSettings must be a ThereforeLoginSettings; otherwise the cast yields null and
            // the next assignment throws.
            _settings = settings.GeneralSettings as ThereforeLoginSettings;

            _settings.Url        = tb_Url.Text;
            _settings.UserName   = tb_User.Text;
            _settings.Password   = tb_Password.Text;
            _settings.TenantName = tb_TenantName.Text;

            base.OnGetSettings(settings);
        }
        protected override void OnSetSettings(DMSProfileSettings settings)
        {
            _settings = settings.GeneralSettings as ThereforeLoginSettings;

            tb_Url.Text        = _settings.Url;
            tb_User.Text       = _settings.UserName;
            tb_Password.Text   = _settings.Password;
            tb_TenantName.Text = _settings.TenantName;

            base.OnSetSettings(settings);
        }
        protected override void OnBeforeLogin()
        {
            // Disabling the parent panel disables every child control, so this one line locks all
            // inputs and the button.
            panel.Enabled = false;

            base.OnBeforeLogin();
        }
        protected override void OnAfterLogin()
        {
            // Base runs first, so the panel is unlocked only after its post-login work ends.
            base.OnAfterLogin();

            panel.Enabled  = true;
        }
        private void btn_Login_Click(object sender, EventArgs e) => Relogin(false);

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            tb_TenantName  = new TzTextBox();
            lbl_Url        = new TzLabel();
            tb_Url         = new TzTextBox();
            btn_Login      = new TzButton();
            tb_User        = new TzTextBox();
            lbl_User       = new TzLabel();
            lbl_Password   = new TzLabel();
            tb_Password    = new TzTextBox();
            panel          = new Panel();
            lbl_TenantName = new TzLabel();
            panel.SuspendLayout();
            SuspendLayout();

            tb_TenantName.AllowPaste  = true;
            tb_TenantName.Anchor      = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tb_TenantName.Location    = new Point(124, 80);
            tb_TenantName.MaxLength   = 4000;
            tb_TenantName.Name        = "tb_TenantName";
            tb_TenantName.Size        = new Size(159, 20);
            tb_TenantName.TabIndex    = 7;
            tb_TenantName.TabStop     = false;
            tb_TenantName.Text        = "Tenant";
            tb_TenantName.WithTooltip = true;

            lbl_Url.AutoEllipsis = true;
            lbl_Url.AutoSize     = true;
            lbl_Url.Location     = new Point(7, 12);
            lbl_Url.Name         = "lbl_Url";
            lbl_Url.Size         = new Size(32, 13);
            lbl_Url.TabIndex     = 0;
            lbl_Url.Text         = "URL:";
            lbl_Url.TextAlign    = ContentAlignment.MiddleLeft;
            lbl_Url.TextID       = 0;
            lbl_Url.TooltipText  = "";

            tb_Url.AllowPaste  = true;
            tb_Url.Anchor      = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tb_Url.Location    = new Point(124, 8);
            tb_Url.MaxLength   = 4000;
            tb_Url.Name        = "tb_Url";
            tb_Url.Size        = new Size(358, 20);
            tb_Url.TabIndex    = 1;
            tb_Url.Text        = "http://192.168.1.100:9090/rest-Archive";
            tb_Url.WithTooltip = true;

            btn_Login.Anchor                  = AnchorStyles.Top | AnchorStyles.Right;
            btn_Login.BackColor               = SystemColors.Control;
            btn_Login.Location                = new Point(292, 79);
            btn_Login.Name                    = "btn_Login";
            btn_Login.Size                    = new Size(190, 24);
            btn_Login.TabIndex                = 12;
            btn_Login.Text                    = "Login";
            btn_Login.TextID                  = 0;
            btn_Login.TooltipText             = "";
            btn_Login.UseVisualStyleBackColor = false;
            btn_Login.Click                  += new EventHandler(btn_Login_Click);

            tb_User.AllowPaste  = true;
            tb_User.Anchor      = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tb_User.Location    = new Point(124, 32);
            tb_User.MaxLength   = 4000;
            tb_User.Name        = "tb_User";
            tb_User.Size        = new Size(159, 20);
            tb_User.TabIndex    = 3;
            tb_User.Text        = "admin";
            tb_User.WithTooltip = true;

            lbl_User.AutoEllipsis = true;
            lbl_User.AutoSize     = true;
            lbl_User.Location     = new Point(7, 36);
            lbl_User.Name         = "lbl_User";
            lbl_User.Size         = new Size(29, 13);
            lbl_User.TabIndex     = 2;
            lbl_User.Text         = "User";
            lbl_User.TextAlign    = ContentAlignment.MiddleLeft;
            lbl_User.TextID       = 0;
            lbl_User.TooltipText  = "";

            lbl_Password.AutoEllipsis = true;
            lbl_Password.AutoSize     = true;
            lbl_Password.Location     = new Point(7, 60);
            lbl_Password.Name         = "lbl_Password";
            lbl_Password.Size         = new Size(53, 13);
            lbl_Password.TabIndex     = 4;
            lbl_Password.Text         = "Password";
            lbl_Password.TextAlign    = ContentAlignment.MiddleLeft;
            lbl_Password.TextID       = 0;
            lbl_Password.TooltipText  = "";

            tb_Password.AllowPaste   = true;
            tb_Password.Anchor       = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tb_Password.Location     = new Point(124, 56);
            tb_Password.MaxLength    = 4000;
            tb_Password.Name         = "tb_Password";
            tb_Password.PasswordChar = '*';
            tb_Password.Size         = new Size(159, 20);
            tb_Password.TabIndex     = 5;
            tb_Password.Text         = "admin";
            tb_Password.WithTooltip  = true;

            panel.Controls.Add(lbl_TenantName);
            panel.Controls.Add(tb_TenantName);
            panel.Controls.Add(lbl_Url);
            panel.Controls.Add(tb_Url);
            panel.Controls.Add(btn_Login);
            panel.Controls.Add(tb_User);
            panel.Controls.Add(lbl_User);
            panel.Controls.Add(lbl_Password);
            panel.Controls.Add(tb_Password);
            panel.Dock     = DockStyle.Fill;
            panel.Location = new Point(0, 0);
            panel.Name     = "panel";
            panel.Size     = new Size(492, 120);
            panel.TabIndex = 0;

            lbl_TenantName.AutoEllipsis = true;
            lbl_TenantName.AutoSize     = true;
            lbl_TenantName.Location     = new Point(7, 84);
            lbl_TenantName.Name         = "lbl_TenantName";
            lbl_TenantName.Size         = new Size(72, 13);
            lbl_TenantName.TabIndex     = 6;
            lbl_TenantName.Text         = "Tenant Name";
            lbl_TenantName.TextAlign    = ContentAlignment.MiddleLeft;
            lbl_TenantName.TextID       = 0;
            lbl_TenantName.TooltipText  = "";

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode       = AutoScaleMode.Font;
            Controls.Add(panel);
            MinimumSize         = new Size(492, 120);
            Name                = "ThereforeLoginControl";
            Size                = new Size(492, 120);
            panel.ResumeLayout(false);
            panel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
