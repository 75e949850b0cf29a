namespace TelbeNix
{
    partial class EloLoginControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private PelriDor.TzTextBox tb_Repository;
        private PelriDor.TzLabel lbl_Url;
        private PelriDor.TzTextBox tb_Url;
        private PelriDor.TzButton btn_Login;
        private PelriDor.TzTextBox tb_User;
        private PelriDor.TzLabel lbl_User;
        private PelriDor.TzLabel lbl_Password;
        private PelriDor.TzTextBox tb_Password;
        private System.Windows.Forms.Panel panel;
        private PelriDor.TzLabel lbl_Repository;
        private PelriDor.TzLabel lbl_Languages;
        private PelriDor.TzComboBox cmb_Language;
        private PelriDor.TzTextBox tb_Port;
        private PelriDor.TzLabel lbl_Port;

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
            this.tb_Repository = new PelriDor.TzTextBox();
            this.lbl_Url = new PelriDor.TzLabel();
            this.tb_Url = new PelriDor.TzTextBox();
            this.btn_Login = new PelriDor.TzButton();
            this.tb_User = new PelriDor.TzTextBox();
            this.lbl_User = new PelriDor.TzLabel();
            this.lbl_Password = new PelriDor.TzLabel();
            this.tb_Password = new PelriDor.TzTextBox();
            this.panel = new System.Windows.Forms.Panel();
            this.lbl_Languages = new PelriDor.TzLabel();
            this.cmb_Language = new PelriDor.TzComboBox();
            this.tb_Port = new PelriDor.TzTextBox();
            this.lbl_Port = new PelriDor.TzLabel();
            this.lbl_Repository = new PelriDor.TzLabel();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tb_Repository
            // 
            this.tb_Repository.AllowPaste = true;
            this.tb_Repository.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Repository.Location = new System.Drawing.Point(127, 80);
            this.tb_Repository.MaxLength = 4000;
            this.tb_Repository.Name = "tb_Repository";
            this.tb_Repository.Size = new System.Drawing.Size(159, 20);
            this.tb_Repository.TabIndex = 7;
            this.tb_Repository.TabStop = false;
            this.tb_Repository.Text = "Archive";
            this.tb_Repository.WithTooltip = true;
            this.tb_Repository.TextChanged += new System.EventHandler(this.tb_Repository_TextChanged);
            // 
            // lbl_Url
            // 
            this.lbl_Url.AutoEllipsis = true;
            this.lbl_Url.AutoSize = true;
            this.lbl_Url.Location = new System.Drawing.Point(7, 12);
            this.lbl_Url.Name = "lbl_Url";
            this.lbl_Url.Size = new System.Drawing.Size(32, 13);
            this.lbl_Url.TabIndex = 0;
            this.lbl_Url.Text = "URL:";
            this.lbl_Url.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Url.TextID = 0;
            this.lbl_Url.TooltipText = "";
            // 
            // tb_Url
            // 
            this.tb_Url.AllowPaste = true;
            this.tb_Url.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Url.Location = new System.Drawing.Point(127, 8);
            this.tb_Url.MaxLength = 4000;
            this.tb_Url.Name = "tb_Url";
            this.tb_Url.Size = new System.Drawing.Size(356, 20);
            this.tb_Url.TabIndex = 1;
            this.tb_Url.Text = "http://192.168.1.100:9090/rest-Archive";
            this.tb_Url.WithTooltip = true;
            this.tb_Url.TextChanged += new System.EventHandler(this.tb_Url_TextChanged);
            this.tb_Url.Enter += new System.EventHandler(this.tb_Url_Enter);
            this.tb_Url.Leave += new System.EventHandler(this.tb_Url_Leave);
            // 
            // btn_Login
            // 
            this.btn_Login.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Login.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Login.Location = new System.Drawing.Point(296, 79);
            this.btn_Login.Name = "btn_Login";
            this.btn_Login.Size = new System.Drawing.Size(188, 24);
            this.btn_Login.TabIndex = 12;
            this.btn_Login.Text = "Login";
            this.btn_Login.TextID = 0;
            this.btn_Login.TooltipText = "";
            this.btn_Login.UseVisualStyleBackColor = false;
            this.btn_Login.Click += new System.EventHandler(this.btn_Login_Click);
            // 
            // tb_User
            // 
            this.tb_User.AllowPaste = true;
            this.tb_User.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_User.Location = new System.Drawing.Point(127, 32);
            this.tb_User.MaxLength = 4000;
            this.tb_User.Name = "tb_User";
            this.tb_User.Size = new System.Drawing.Size(159, 20);
            this.tb_User.TabIndex = 3;
            this.tb_User.Text = "admin";
            this.tb_User.WithTooltip = true;
            this.tb_User.TextChanged += new System.EventHandler(this.tb_User_TextChanged);
            // 
            // lbl_User
            // 
            this.lbl_User.AutoEllipsis = true;
            this.lbl_User.AutoSize = true;
            this.lbl_User.Location = new System.Drawing.Point(7, 36);
            this.lbl_User.Name = "lbl_User";
            this.lbl_User.Size = new System.Drawing.Size(29, 13);
            this.lbl_User.TabIndex = 2;
            this.lbl_User.Text = "User";
            this.lbl_User.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_User.TextID = 0;
            this.lbl_User.TooltipText = "";
            // 
            // lbl_Password
            // 
            this.lbl_Password.AutoEllipsis = true;
            this.lbl_Password.AutoSize = true;
            this.lbl_Password.Location = new System.Drawing.Point(7, 60);
            this.lbl_Password.Name = "lbl_Password";
            this.lbl_Password.Size = new System.Drawing.Size(53, 13);
            this.lbl_Password.TabIndex = 4;
            this.lbl_Password.Text = "Password";
            this.lbl_Password.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Password.TextID = 0;
            this.lbl_Password.TooltipText = "";
            // 
            // tb_Password
            // 
            this.tb_Password.AllowPaste = true;
            this.tb_Password.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Password.Location = new System.Drawing.Point(127, 56);
            this.tb_Password.MaxLength = 4000;
            this.tb_Password.Name = "tb_Password";
            this.tb_Password.PasswordChar = '*';
            this.tb_Password.Size = new System.Drawing.Size(159, 20);
            this.tb_Password.TabIndex = 5;
            this.tb_Password.Text = "admin";
            this.tb_Password.WithTooltip = true;
            this.tb_Password.TextChanged += new System.EventHandler(this.tb_Password_TextChanged);
            // 
            // panel
            // 
            this.panel.Controls.Add(this.lbl_Languages);
            this.panel.Controls.Add(this.cmb_Language);
            this.panel.Controls.Add(this.tb_Port);
            this.panel.Controls.Add(this.lbl_Port);
            this.panel.Controls.Add(this.lbl_Repository);
            this.panel.Controls.Add(this.tb_Repository);
            this.panel.Controls.Add(this.lbl_Url);
            this.panel.Controls.Add(this.tb_Url);
            this.panel.Controls.Add(this.btn_Login);
            this.panel.Controls.Add(this.tb_User);
            this.panel.Controls.Add(this.lbl_User);
            this.panel.Controls.Add(this.lbl_Password);
            this.panel.Controls.Add(this.tb_Password);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(492, 120);
            this.panel.TabIndex = 0;
            // 
            // lbl_Languages
            // 
            this.lbl_Languages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Languages.AutoEllipsis = true;
            this.lbl_Languages.AutoSize = true;
            this.lbl_Languages.Location = new System.Drawing.Point(295, 60);
            this.lbl_Languages.Name = "lbl_Languages";
            this.lbl_Languages.Size = new System.Drawing.Size(60, 13);
            this.lbl_Languages.TabIndex = 10;
            this.lbl_Languages.Text = "Languages";
            this.lbl_Languages.TextID = 0;
            this.lbl_Languages.TooltipText = "";
            // 
            // cmb_Language
            // 
            this.cmb_Language.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmb_Language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Language.DropDownWidth = 100;
            this.cmb_Language.FormattingEnabled = true;
            this.cmb_Language.IsLocalizableItems = true;
            this.cmb_Language.Location = new System.Drawing.Point(399, 56);
            this.cmb_Language.Name = "cmb_Language";
            this.cmb_Language.Size = new System.Drawing.Size(84, 21);
            this.cmb_Language.TabIndex = 11;
            // 
            // tb_Port
            // 
            this.tb_Port.AllowPaste = true;
            this.tb_Port.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Port.InputType = PelriDor.TzInputType.Integer;
            this.tb_Port.Location = new System.Drawing.Point(399, 32);
            this.tb_Port.MaxLength = 4000;
            this.tb_Port.Name = "tb_Port";
            this.tb_Port.Size = new System.Drawing.Size(84, 20);
            this.tb_Port.TabIndex = 9;
            this.tb_Port.Text = "9090";
            this.tb_Port.WithTooltip = true;
            this.tb_Port.TextChanged += new System.EventHandler(this.tb_Port_TextChanged);
            // 
            // lbl_Port
            // 
            this.lbl_Port.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Port.AutoEllipsis = true;
            this.lbl_Port.AutoSize = true;
            this.lbl_Port.Location = new System.Drawing.Point(295, 36);
            this.lbl_Port.Name = "lbl_Port";
            this.lbl_Port.Size = new System.Drawing.Size(26, 13);
            this.lbl_Port.TabIndex = 8;
            this.lbl_Port.Text = "Port";
            this.lbl_Port.TextID = 0;
            this.lbl_Port.TooltipText = "";
            // 
            // lbl_Repository
            // 
            this.lbl_Repository.AutoEllipsis = true;
            this.lbl_Repository.AutoSize = true;
            this.lbl_Repository.Location = new System.Drawing.Point(7, 84);
            this.lbl_Repository.Name = "lbl_Repository";
            this.lbl_Repository.Size = new System.Drawing.Size(57, 13);
            this.lbl_Repository.TabIndex = 6;
            this.lbl_Repository.Text = "Repository";
            this.lbl_Repository.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Repository.TextID = 0;
            this.lbl_Repository.TooltipText = "";
            // 
            // EloLoginControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.MinimumSize = new System.Drawing.Size(492, 120);
            this.Name = "EloLoginControl";
            this.Size = new System.Drawing.Size(492, 120);
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
