/*
 * Edits SharePoint login data for the device-code kind: server URL, client ID and tenant ID, with
 * no user or password fields. Settings come in through OnSetSettings and go back out through
 * OnGetSettings as raw box text. The three boxes are disabled in OnBeforeLogin and enabled again
 * in OnAfterLogin, and every override then calls its base version.
 */
#region Using Directives

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RenvaVex;
using TelbeNix.DMS.ShareProint.Customs;
using PelriDor;
using IxtaVik;

#endregion

namespace TelbeNix.DMS.ShareProint;

public class SharePointPnpDeviceCodeLoginControl : SharePointLoginDataControlBase
{
	private IContainer components;

	private TzTextBox tb_ClientId;

	private TzLabel lbl_TenantId;

	private TzLabel lbl_ClientId;

	private TzTextBox tb_TenantId;

	private TzLabel lbl_Url;

	private TzTextBox tb_Url;

	public override SharePointConnectionAuthType AuthType
	{
		get
		{
			return SharePointConnectionAuthType.PnpDeviceCode;
		}
	}

	public SharePointPnpDeviceCodeLoginControl()
	{
		InitializeComponent();
		lbl_Url.TextID = 312070;
		// The URL label uses a numeric text ID like the on-premise editor, while the client and
		// tenant labels are localized by string key.
		TzLocalization.Localize(lbl_ClientId, "ID_SHAREPOINT_CLIENT_ID", null, false);
		TzLocalization.Localize(lbl_TenantId, "ID_SHAREPOINT_TENANT_ID", null, false);
	}

	public override void OnSetSettings(SharePointLoginSettings settings)
	{
		tb_Url.Text = settings.Server;
		tb_ClientId.Text = settings.ClientId;
		tb_TenantId.Text = settings.TenantId;
		base.OnSetSettings(settings);
	}

	public override void OnGetSettings(SharePointLoginSettings settings)
	{
		settings.Server = tb_Url.Text;
		settings.ClientId = tb_ClientId.Text;
		settings.TenantId = tb_TenantId.Text;
		base.OnGetSettings(settings);
	}

	public override void OnBeforeLogin()
	{
		tb_Url.Enabled = (tb_ClientId.Enabled = (tb_TenantId.Enabled = false));
		base.OnBeforeLogin();
	}

	public override void OnAfterLogin()
	{
		tb_Url.Enabled = (tb_ClientId.Enabled = (tb_TenantId.Enabled = true));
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
		tb_ClientId = new TzTextBox();
		lbl_TenantId = new TzLabel();
		lbl_ClientId = new TzLabel();
		tb_TenantId = new TzTextBox();
		lbl_Url = new TzLabel();
		tb_Url = new TzTextBox();
		SuspendLayout();
		// 
		// tb_ClientId
		// 
		tb_ClientId.AllowPaste = true;
		tb_ClientId.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		tb_ClientId.Location = new Point(125, 30);
		tb_ClientId.MaxLength = 4000;
		tb_ClientId.Name = "tb_ClientId";
		tb_ClientId.Size = new Size(268, 20);
		tb_ClientId.TabIndex = 3;
		tb_ClientId.WithTooltip = true;
		// 
		// lbl_TenantId
		// 
		lbl_TenantId.AutoEllipsis = true;
		lbl_TenantId.AutoSize = true;
		lbl_TenantId.Location = new Point(5, 59);
		lbl_TenantId.Name = "lbl_TenantId";
		lbl_TenantId.Size = new Size(50, 13);
		lbl_TenantId.TabIndex = 4;
		lbl_TenantId.Text = "TenantId";
		lbl_TenantId.TextAlign = ContentAlignment.MiddleLeft;
		lbl_TenantId.TextID = 0;
		lbl_TenantId.TooltipText = "";
		// 
		// lbl_ClientId
		// 
		lbl_ClientId.AutoEllipsis = true;
		lbl_ClientId.AutoSize = true;
		lbl_ClientId.Location = new Point(5, 33);
		lbl_ClientId.Name = "lbl_ClientId";
		lbl_ClientId.Size = new Size(42, 13);
		lbl_ClientId.TabIndex = 2;
		lbl_ClientId.Text = "ClientId";
		lbl_ClientId.TextAlign = ContentAlignment.MiddleLeft;
		lbl_ClientId.TextID = 0;
		lbl_ClientId.TooltipText = "";
		// 
		// tb_TenantId
		// 
		tb_TenantId.AllowPaste = true;
		tb_TenantId.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		tb_TenantId.Location = new Point(125, 56);
		tb_TenantId.MaxLength = 4000;
		tb_TenantId.Name = "tb_TenantId";
		tb_TenantId.Size = new Size(268, 20);
		tb_TenantId.TabIndex = 5;
		tb_TenantId.WithTooltip = true;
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
		// SharePointPnpDeviceCodeLoginControl
		// 
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(tb_ClientId);
		Controls.Add(lbl_TenantId);
		Controls.Add(lbl_ClientId);
		Controls.Add(tb_TenantId);
		Controls.Add(lbl_Url);
		Controls.Add(tb_Url);
		MinimumSize = new Size(0, 80);
		Name = "SharePointPnpDeviceCodeLoginControl";
		Size = new Size(400, 80);
		ResumeLayout(false);
		PerformLayout();
	}
}
