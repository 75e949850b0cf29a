/*
 * Hosts a login control supplied by the provider below a profile-name row, and passes on that
 * control's relogin notices. Init must run before any other member: it stores the provider, asks
 * the provider for a login control built from the given settings, docks it into the lower panel
 * and subscribes to its OnRelogin. Logined and Settings read straight through to that control.
 * Edits in the name box are trimmed and written to the provider's current general settings.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace TelbeNix.DMS;

public class DMSProfileSettingsControl : UserControl
{
	private DMSEditorProviderItem _provider;

	private DMSLoginControl _control;

	protected List<IDMSFileSettings> fileSettings = new List<IDMSFileSettings>();

	private IContainer components;

	private PelriDor.TzPanel pnl_ProfileName;

	private PelriDor.Line line_Caption;

	private PelriDor.TzTextBox tb_ProfileName;

	private PelriDor.TzLabel lbl_ProfileName;

	private PelriDor.TzPanel panelControl;

	public bool Logined
	{
		get
		{
			return _control.Logined;
		}
	}

	public DMSProfileSettings Settings
	{
		get
		{
			return _control.Settings;
		}
	}

	public event EventHandler OnRelogin;

	public DMSProfileSettingsControl()
	{
		InitializeComponent();
		lbl_ProfileName.TextID = 312007;
	}

	public void Init(DMSEditorProviderItem provider, DMSProfileSettings settings)
	{
		_provider = provider;
		_control = provider.GetGeneralLoginControl(settings);
		_control.OnRelogin += loginControl_OnAfterLogin;
		_control.Dock = DockStyle.Fill;
		panelControl.Controls.Add(_control);
		_control.BringToFront();
		// Assigning the name raises TextChanged when the text differs, so _provider must already
		// be set above, or the handler fails.
		tb_ProfileName.Text = settings.Name;
	}

	public void Relogin()
	{
		_control.Relogin(false);
	}

	private void loginControl_OnAfterLogin(object sender, EventArgs e)
	{
		if (this.OnRelogin != null)
		{
			this.OnRelogin(this, EventArgs.Empty);
		}
	}

	private void tb_ProfileName_TextChanged(object sender, EventArgs e)
	{
		_provider.ProviderItem.Settings.CurrentGeneralSettings.Name = tb_ProfileName.Text.Trim();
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
		pnl_ProfileName = new PelriDor.TzPanel();
		line_Caption = new PelriDor.Line();
		tb_ProfileName = new PelriDor.TzTextBox();
		lbl_ProfileName = new PelriDor.TzLabel();
		panelControl = new PelriDor.TzPanel();
		pnl_ProfileName.SuspendLayout();
		SuspendLayout();
		// 
		// pnl_ProfileName
		// 
		pnl_ProfileName.Controls.Add(line_Caption);
		pnl_ProfileName.Controls.Add(tb_ProfileName);
		pnl_ProfileName.Controls.Add(lbl_ProfileName);
		pnl_ProfileName.Dock = DockStyle.Top;
		pnl_ProfileName.Location = new Point(0, 0);
		pnl_ProfileName.Name = "pnl_ProfileName";
		pnl_ProfileName.Size = new Size(770, 41);
		pnl_ProfileName.TabIndex = 1;
		// 
		// line_Caption
		// 
		line_Caption.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		line_Caption.Caption = "";
		line_Caption.LineColor = Color.DarkGray;
		line_Caption.LineOrientation = PelriDor.LineOrientation.Horizontal;
		line_Caption.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
		line_Caption.LineWidth = 1;
		line_Caption.Location = new Point(7, 32);
		line_Caption.Name = "line_Caption";
		line_Caption.Size = new Size(754, 10);
		line_Caption.TextID = 0;
		// 
		// tb_ProfileName
		// 
		tb_ProfileName.AllowPaste = true;
		tb_ProfileName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		tb_ProfileName.Location = new Point(127, 7);
		tb_ProfileName.MaxLength = 4000;
		tb_ProfileName.Name = "tb_ProfileName";
		tb_ProfileName.Size = new Size(634, 20);
		tb_ProfileName.TabIndex = 7;
		tb_ProfileName.WithTooltip = true;
		tb_ProfileName.TextChanged += tb_ProfileName_TextChanged;
		// 
		// lbl_ProfileName
		// 
		lbl_ProfileName.AutoEllipsis = true;
		lbl_ProfileName.AutoSize = true;
		lbl_ProfileName.Location = new Point(7, 10);
		lbl_ProfileName.Name = "lbl_ProfileName";
		lbl_ProfileName.Size = new Size(67, 13);
		lbl_ProfileName.TabIndex = 8;
		lbl_ProfileName.Text = "Profile Name";
		lbl_ProfileName.TextID = 0;
		lbl_ProfileName.TooltipText = "";
		// 
		// panelControl
		// 
		panelControl.Dock = DockStyle.Fill;
		panelControl.Location = new Point(0, 41);
		panelControl.Name = "panelControl";
		panelControl.Size = new Size(770, 326);
		panelControl.TabIndex = 2;
		// 
		// DMSProfileSettingsControl
		// 
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(panelControl);
		Controls.Add(pnl_ProfileName);
		Name = "DMSProfileSettingsControl";
		Size = new Size(770, 367);
		pnl_ProfileName.ResumeLayout(false);
		pnl_ProfileName.PerformLayout();
		ResumeLayout(false);
	}
}
