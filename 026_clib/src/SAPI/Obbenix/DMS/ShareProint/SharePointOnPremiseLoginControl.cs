/*
 * Edits on-premise SharePoint login data: server URL, domain, user and password. The base class
 * drives it through the overrides. OnSetSettings copies settings into the text boxes, and
 * OnGetSettings copies the box text back unchanged. OnBeforeLogin and OnAfterLogin lock and unlock
 * all four boxes around a login attempt, and each override ends by calling its base version.
 */
#region Using Directives

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RenvaVex;
using TelbeNix.DMS.ShareProint.Customs;
using PelriDor;

#endregion

namespace TelbeNix.DMS.ShareProint;

public class SharePointOnPremiseLoginControl : SharePointLoginDataControlBase
{
	private IContainer components;

	private TzTextBox tb_Domain;

	private TzLabel lbl_Domain;

	private TzLabel lbl_Url;

	private TzTextBox tb_Url;

	private TzTextBox tb_User;

	private TzLabel lbl_Password;

	private TzLabel lbl_User;

	private TzTextBox tb_Password;

	/// <summary>
	/// Reports the fixed authentication kind that this editor fills in.
	/// </summary>
	public override SharePointConnectionAuthType AuthType
	{
		get
		{
			return SharePointConnectionAuthType.OnPremise;
		}
	}

	public SharePointOnPremiseLoginControl()
	{
		InitializeComponent();
		lbl_Domain.TextID = 312068;
		lbl_User.TextID = 312071;
		lbl_Password.TextID = 312069;
		lbl_Url.TextID = 312070;
	}

	public override void OnSetSettings(SharePointLoginSettings settings)
	{
		tb_Url.Text = settings.Server;
		tb_User.Text = settings.Login;
		tb_Password.Text = settings.Password;
		tb_Domain.Text = settings.Domain;
		base.OnSetSettings(settings);
	}

	public override void OnGetSettings(SharePointLoginSettings settings)
	{
		settings.Server = tb_Url.Text;
		settings.Login = tb_User.Text;
		settings.Password = tb_Password.Text;
		settings.Domain = tb_Domain.Text;
		base.OnGetSettings(settings);
	}

	public override void OnBeforeLogin()
	{
		// The chained assignment gives every box the same Enabled value, so none can be edited
		// between OnBeforeLogin and OnAfterLogin.
		tb_Url.Enabled = (tb_User.Enabled = (tb_Password.Enabled = (tb_Domain.Enabled = false)));
		base.OnBeforeLogin();
	}

	public override void OnAfterLogin()
	{
		tb_Url.Enabled = (tb_User.Enabled = (tb_Password.Enabled = (tb_Domain.Enabled = true)));
		base.OnAfterLogin();
	}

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
		tb_Domain = new TzTextBox();
		lbl_Domain = new TzLabel();
		lbl_Url = new TzLabel();
		tb_Url = new TzTextBox();
		tb_User = new TzTextBox();
		lbl_Password = new TzLabel();
		lbl_User = new TzLabel();
		tb_Password = new TzTextBox();
		SuspendLayout();
		// 
		// tb_Domain
		// 
		tb_Domain.AllowPaste = true;
		tb_Domain.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		tb_Domain.Location = new Point(125, 30);
		tb_Domain.MaxLength = 4000;
		tb_Domain.Name = "tb_Domain";
		tb_Domain.Size = new Size(268, 20);
		tb_Domain.TabIndex = 3;
		tb_Domain.WithTooltip = true;
		// 
		// lbl_Domain
		// 
		lbl_Domain.AutoEllipsis = true;
		lbl_Domain.AutoSize = true;
		lbl_Domain.Location = new Point(5, 33);
		lbl_Domain.Name = "lbl_Domain";
		lbl_Domain.Size = new Size(43, 13);
		lbl_Domain.TabIndex = 2;
		lbl_Domain.Text = "Domain";
		lbl_Domain.TextAlign = ContentAlignment.MiddleLeft;
		lbl_Domain.TextID = 0;
		lbl_Domain.TooltipText = "";
		// 
		// lbl_Url
		// 
		lbl_Url.AutoEllipsis = true;
		lbl_Url.AutoSize = true;
		lbl_Url.Location = new Point(5, 7);
		lbl_Url.Name = "lbl_Url";
		lbl_Url.Size = new Size(29, 13);
		lbl_Url.TabIndex = 0;
		lbl_Url.Text = "URL";
		lbl_Url.TextAlign = ContentAlignment.MiddleLeft;
		lbl_Url.TextID = 0;
		lbl_Url.TooltipText = "";
		// 
		// tb_Url
		// 
		tb_Url.AllowPaste = true;
		tb_Url.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		tb_Url.Location = new Point(125, 4);
		tb_Url.MaxLength = 4000;
		tb_Url.Name = "tb_Url";
		tb_Url.Size = new Size(268, 20);
		tb_Url.TabIndex = 1;
		tb_Url.WithTooltip = true;
		// 
		// tb_User
		// 
		tb_User.AllowPaste = true;
		tb_User.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		tb_User.Location = new Point(125, 56);
		tb_User.MaxLength = 4000;
		tb_User.Name = "tb_User";
		tb_User.Size = new Size(268, 20);
		tb_User.TabIndex = 5;
		tb_User.WithTooltip = true;
		// 
		// lbl_Password
		// 
		lbl_Password.AutoEllipsis = true;
		lbl_Password.AutoSize = true;
		lbl_Password.Location = new Point(5, 85);
		lbl_Password.Name = "lbl_Password";
		lbl_Password.Size = new Size(53, 13);
		lbl_Password.TabIndex = 6;
		lbl_Password.Text = "Password";
		lbl_Password.TextAlign = ContentAlignment.MiddleLeft;
		lbl_Password.TextID = 0;
		lbl_Password.TooltipText = "";
		// 
		// lbl_User
		// 
		lbl_User.AutoEllipsis = true;
		lbl_User.AutoSize = true;
		lbl_User.Location = new Point(5, 59);
		lbl_User.Name = "lbl_User";
		lbl_User.Size = new Size(29, 13);
		lbl_User.TabIndex = 4;
		lbl_User.Text = "User";
		lbl_User.TextAlign = ContentAlignment.MiddleLeft;
		lbl_User.TextID = 0;
		lbl_User.TooltipText = "";
		// 
		// tb_Password
		// 
		tb_Password.AllowPaste = true;
		tb_Password.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		tb_Password.Location = new Point(125, 82);
		tb_Password.MaxLength = 4000;
		tb_Password.Name = "tb_Password";
		tb_Password.PasswordChar = '*';
		tb_Password.Size = new Size(268, 20);
		tb_Password.TabIndex = 7;
		tb_Password.WithTooltip = true;
		// 
		// SharePointOnPremiseLoginControl
		// 
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(tb_Domain);
		Controls.Add(lbl_Domain);
		Controls.Add(lbl_Url);
		Controls.Add(tb_Url);
		Controls.Add(tb_User);
		Controls.Add(lbl_Password);
		Controls.Add(lbl_User);
		Controls.Add(tb_Password);
		MinimumSize = new Size(300, 106);
		Name = "SharePointOnPremiseLoginControl";
		Size = new Size(400, 106);
		ResumeLayout(false);
		PerformLayout();
	}
}
