/*
 * A SharePoint login panel that offers a list of authentication kinds, each paired with a factory
 * for a matching settings sub-control hosted in pn_Settings. Choosing a kind builds that
 * sub-control and loads the current login settings into it. OnSetSettings copies the profile into
 * the combo box, the page-size box and the sub-control; OnGetSettings copies them back. The login
 * hooks disable and re-enable the login button and forward to the sub-control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RenvaVex;
using TelbeNix.DMS.ShareProint;
using TelbeNix.DMS.ShareProint.Customs;
using TelbeNix.DMS.ShareProint.LoginDataControl;
using PelriDor;
using IxtaVik;

namespace TelbeNix
{
	/// <summary>
	/// SharePoint login control.
	/// </summary>
	public class SharePointLoginControl : DMSBaseListLoginControl
	{
		#region Nested classes

		/// <summary>
		/// Pairs an auth kind with a factory, so each change of selection builds a new sub-control;
		/// ToString gives the localized combo text.
		/// </summary>
		private class AuthTypeItem
		{
			#region Public properties

			public SharePointConnectionAuthType AuthType { get; }
			public Func<SharePointLoginDataControlBase> ControlFactory { get; }

			#endregion

			#region Constructor

			public AuthTypeItem(SharePointConnectionAuthType authType, Func<SharePointLoginDataControlBase> controlFactory)
			{
				AuthType = authType;
				ControlFactory = controlFactory;
			}

			#endregion

			#region Public methods

			public override string ToString()
			{
				return TzLocalization.GetEnumText(AuthType, false);
			}

			#endregion
		}

		#endregion

		#region Private fields

		private SharePointLoginSettings _loginSettings;
		private SharePointLoginDataControlBase _settinsDataControl;

		private IContainer components;
		private TzButton btn_Login;
		private TzPanel pn_Settings;
		private TzLabel lbl_Auth;
		private TzComboBox cmb_AuthType;
		private TzPanel panelTop;
		private TzPanel panel_Bottom;
		private TzPanel panelCommonSettings;
		private TzLabel tzLabel1;
		private TzTextBox tb_pageSize;

		#endregion

		#region Constructors

		protected SharePointLoginControl()
		{
			InitializeComponent();
		}

		public SharePointLoginControl(IQueryManager queryManager, DMSProfileSettings settings) : base(queryManager, settings)
		{
			InitializeComponent();

			// The page-size row is shown only in debug mode, yet its value is still loaded and
			// saved either way.
			panelCommonSettings.Visible = TzTypesSettings.isDebugMode;

			// Items must exist before OnSetSettings runs, because it picks the saved kind from
			// this list.
			cmb_AuthType.Items.Add(new AuthTypeItem(SharePointConnectionAuthType.AppPasswordAuth, () => new SharePointAppPasswordLoginControl()));
			cmb_AuthType.Items.Add(new AuthTypeItem(SharePointConnectionAuthType.OnPremiseAuth, () => new SharePointOnPremiseLoginControl()));
			cmb_AuthType.Items.Add(new AuthTypeItem(SharePointConnectionAuthType.InteractiveAuth, () => new SharePointInteractiveLoginControl()));
			cmb_AuthType.Items.Add(new AuthTypeItem(SharePointConnectionAuthType.DeviceCodeAuth, () => new SharePointPnpDeviceCodeLoginControl()));
			cmb_AuthType.Items.Add(new AuthTypeItem(SharePointConnectionAuthType.PnpUserPasswordAuth, () => new SharePointPnpUserPasswordLoginControl()));
			cmb_AuthType.Items.Add(new AuthTypeItem(SharePointConnectionAuthType.CertificateAuth, () => new SharePointCertificateLoginControl(queryManager)));

			OnSetSettings(settings);

			btn_Login.TextID = 312072;
			TzLocalization.Localize(lbl_Auth, "ID_SHAREPOINT_AUTHENTICATION", null, false);
		}

		#endregion

		#region Protected method overrides

		protected override void OnSetSettings(DMSProfileSettings settings)
		{
			_loginSettings = settings.GeneralSettings as SharePointLoginSettings;

			// _loginSettings is assigned first because setting SelectedItem raises
			// SelectedIndexChanged, which creates _settinsDataControl from _loginSettings before
			// the call below uses it; with no matching kind FirstOrDefault yields null.
			cmb_AuthType.SelectedItem = cmb_AuthType.Items.Cast<AuthTypeItem>().FirstOrDefault(x => x.AuthType == _loginSettings.AuthType);

			tb_pageSize.IntValue = _loginSettings.ListPageSize;

			_settinsDataControl.OnSetSettings(_loginSettings);

			base.OnSetSettings(settings);
		}

		protected override void OnGetSettings(DMSProfileSettings settings)
		{
			_loginSettings = settings.GeneralSettings as SharePointLoginSettings;

			// Assumes an item is selected; the combo is a drop-down list, so only listed items can
			// be chosen.
			_loginSettings.AuthType = (cmb_AuthType.SelectedItem as AuthTypeItem).AuthType;
			_loginSettings.ListPageSize = tb_pageSize.IntValue;

			_settinsDataControl.OnGetSettings(_loginSettings);

			base.OnGetSettings(settings);
		}

		protected override void OnBeforeLogin()
		{
			// Disabled while a login runs and re-enabled in OnAfterLogin, so repeated clicks
			// cannot start overlapping logins.
			btn_Login.Enabled = false;

			_settinsDataControl.OnBeforeLogin();

			base.OnBeforeLogin();
		}

		protected override void OnAfterLogin()
		{
			btn_Login.Enabled = true;

			_settinsDataControl.OnAfterLogin();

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

		#endregion

		#region Control handlers

		private void btn_Login_Click(object sender, EventArgs e)
		{
			// Clears the previous login state before starting a fresh one.
			LoginReset();
			Relogin(false);
		}

		private void cmb_AuthType_SelectedIndexChanged(object sender, EventArgs e)
		{
			AuthTypeItem item = cmb_AuthType.SelectedItem as AuthTypeItem;

			// On the first selection _settinsDataControl is null, so the lifted comparison is true
			// and a control is built; picking the same kind again keeps the existing control and
			// its entered values.
			if (item.AuthType != _settinsDataControl?.AuthType)
			{
				_settinsDataControl = item.ControlFactory();
				_settinsDataControl.OnSetSettings(_loginSettings);
				_settinsDataControl.Dock = DockStyle.Fill;
				pn_Settings.Controls.Clear();
				// The top-docked panel does not size itself to its child, so its height is taken
				// from the sub-control's minimum height.
				pn_Settings.Height = _settinsDataControl.MinimumSize.Height;
				pn_Settings.Controls.Add(_settinsDataControl);
			}
		}
		#endregion

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.panel_Bottom = new TzPanel();
			this.btn_Login = new TzButton();
			this.pn_Settings = new TzPanel();
			this.panelCommonSettings = new TzPanel();
			this.tb_pageSize = new TzTextBox();
			this.tzLabel1 = new TzLabel();
			this.cmb_AuthType = new TzComboBox();
			this.lbl_Auth = new TzLabel();
			this.panelTop = new TzPanel();
			this.panel_Bottom.SuspendLayout();
			this.panelCommonSettings.SuspendLayout();
			this.panelTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel_Bottom
			// 
			this.panel_Bottom.Controls.Add(this.btn_Login);
			this.panel_Bottom.Dock = DockStyle.Top;
			this.panel_Bottom.Location = new Point(0, 148);
			this.panel_Bottom.Name = "panel_Bottom";
			this.panel_Bottom.Size = new Size(343, 26);
			this.panel_Bottom.TabIndex = 2;
			// 
			// btn_Login
			// 
			this.btn_Login.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btn_Login.BackColor = SystemColors.Control;
			this.btn_Login.Location = new Point(250, 1);
			this.btn_Login.Name = "btn_Login";
			this.btn_Login.Size = new Size(86, 21);
			this.btn_Login.TabIndex = 0;
			this.btn_Login.Text = "Login";
			this.btn_Login.TextID = 0;
			this.btn_Login.TooltipText = "";
			this.btn_Login.UseVisualStyleBackColor = false;
			this.btn_Login.Click += new EventHandler(this.btn_Login_Click);
			// 
			// pn_Settings
			// 
			this.pn_Settings.Dock = DockStyle.Top;
			this.pn_Settings.Location = new Point(0, 45);
			this.pn_Settings.Margin = new Padding(0);
			this.pn_Settings.Name = "pn_Settings";
			this.pn_Settings.Padding = new Padding(2, 0, 2, 0);
			this.pn_Settings.Size = new Size(343, 103);
			this.pn_Settings.TabIndex = 1;
			// 
			// panelCommonSettings
			// 
			this.panelCommonSettings.Controls.Add(this.tb_pageSize);
			this.panelCommonSettings.Controls.Add(this.tzLabel1);
			this.panelCommonSettings.Dock = DockStyle.Top;
			this.panelCommonSettings.Location = new Point(0, 21);
			this.panelCommonSettings.Name = "panelCommonSettings";
			this.panelCommonSettings.Padding = new Padding(0, 3, 0, 0);
			this.panelCommonSettings.Size = new Size(343, 24);
			this.panelCommonSettings.TabIndex = 0;
			// 
			// tb_pageSize
			// 
			this.tb_pageSize.AllowPaste = true;
			this.tb_pageSize.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.tb_pageSize.InputType = TzInputType.Integer;
			this.tb_pageSize.Location = new Point(127, 3);
			this.tb_pageSize.MaxLength = 4000;
			this.tb_pageSize.Name = "tb_pageSize";
			this.tb_pageSize.Size = new Size(210, 20);
			this.tb_pageSize.TabIndex = 2;
			this.tb_pageSize.WithTooltip = true;
			// 
			// tzLabel1
			// 
			this.tzLabel1.AutoEllipsis = true;
			this.tzLabel1.AutoSize = true;
			this.tzLabel1.Location = new Point(6, 6);
			this.tzLabel1.Name = "tzLabel1";
			this.tzLabel1.Size = new Size(72, 13);
			this.tzLabel1.TabIndex = 1;
			this.tzLabel1.Text = "List Page size";
			this.tzLabel1.TextAlign = ContentAlignment.MiddleLeft;
			this.tzLabel1.TextID = 0;
			this.tzLabel1.TooltipText = "";
			// 
			// cmb_AuthType
			// 
			this.cmb_AuthType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.cmb_AuthType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmb_AuthType.IsLocalizableItems = true;
			this.cmb_AuthType.Location = new Point(127, 2);
			this.cmb_AuthType.Name = "cmb_AuthType";
			this.cmb_AuthType.Size = new Size(209, 21);
			this.cmb_AuthType.TabIndex = 1;
			this.cmb_AuthType.SelectedIndexChanged += new EventHandler(this.cmb_AuthType_SelectedIndexChanged);
			// 
			// lbl_Auth
			// 
			this.lbl_Auth.AutoEllipsis = true;
			this.lbl_Auth.AutoSize = true;
			this.lbl_Auth.Location = new Point(7, 5);
			this.lbl_Auth.Name = "lbl_Auth";
			this.lbl_Auth.Size = new Size(75, 13);
			this.lbl_Auth.TabIndex = 0;
			this.lbl_Auth.Text = "Authentication";
			this.lbl_Auth.TextAlign = ContentAlignment.MiddleLeft;
			this.lbl_Auth.TextID = 0;
			this.lbl_Auth.TooltipText = "";
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.cmb_AuthType);
			this.panelTop.Controls.Add(this.lbl_Auth);
			this.panelTop.Dock = DockStyle.Top;
			this.panelTop.Location = new Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new Size(343, 21);
			this.panelTop.TabIndex = 0;
			// 
			// SharePointLoginControl
			// 
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.panel_Bottom);
			this.Controls.Add(this.pn_Settings);
			this.Controls.Add(this.panelCommonSettings);
			this.Controls.Add(this.panelTop);
			this.MinimumSize = new Size(343, 91);
			this.Name = "SharePointLoginControl";
			this.Size = new Size(343, 173);
			this.panel_Bottom.ResumeLayout(false);
			this.panelCommonSettings.ResumeLayout(false);
			this.panelCommonSettings.PerformLayout();
			this.panelTop.ResumeLayout(false);
			this.panelTop.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
