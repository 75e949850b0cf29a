/*
 * Runs a login dialog. It fills its server list, login list, password and option checkboxes from
 * the client settings, writes the edited values back, and then drives a connect-and-login loop on
 * the client manager. The loop runs again when the server redirects to another address or when the
 * user agrees to drop an existing session. On failure it disconnects and shows either an update
 * offer or a plain message. A shared event locker mutes the change handlers while code fills the
 * controls itself, and DialogResult becomes OK only after a successful login.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{	
	public class TzFormLogin : TzForm
	{
		#region Special
		/// <summary>
		/// Marker entry kept as the last server item. It is matched by reference in IsOkEnabled and
		/// cb_Servers_SelectedIndexChanged, and ToString supplies its displayed text.
		/// </summary>
		internal class SpecialItem
		{
			public override string ToString()
			{
				return TzLocalization.CreateText(252014, "<Browse for more...>");
			}
		}
		#endregion

		#region Variables
		private string message = string.Empty;
		private SpecialItem specItem = new SpecialItem();
		/// <summary>
		/// While Locked, every change handler below returns at once. Code locks it around its own
		/// changes so that setting Text or Checked does not start those handlers, in particular the
		/// ClearData call in tb_Password_TextChanged.
		/// </summary>
		private TzEventLocker locker = new TzEventLocker();

		private TzLabel lbl_Server;
		private TzLabel lbl_UserName;
		private TzLabel lbl_Password;
		private TzButton btn_OK;
		private TzButton btn_Cancel;
		private TzCheckBox chb_Password;
		private TzTextBox tb_Password;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel toolStripStatusLabel;
		private ToolStripProgressBar toolStripProgressBar;
		private ComboBox cb_Servers;
		private ComboBox cb_Users;

		private bool isLogined;
		private TzCheckBox chb_AutoLogin;
		private System.Windows.Forms.TableLayoutPanel tl_Properties;
		private TzClientManager manager;
		private TzCheckBox chb_UseDataCompression;
		private TzCheckBox chb_ClientSelectionOnLogin;
		/// <summary>
		/// When set before the form is shown, OnShown runs Login once and then clears it.
		/// </summary>
		public bool isAutoLogin;
		#endregion

		#region Properties
		public override bool IsConfigActive { get { return false; } }
		/// <summary>Die Anmeldeeinstellungen des Clients (Registry).</summary>
		TzClientSettings TzClientSettings { get { return TzClient.ClientSettings; } }
		public bool IsLogined { get { return isLogined; } set { isLogined = value; } }
		/// <summary>
		/// Message boxes get the form as owner only while it is visible and not disposed; otherwise
		/// null is passed.
		/// </summary>
		Form owner { get { return Visible && !isDisposed ? this : null; } }
		#endregion

		#region Constructor
		/// <summary>
		/// Runs no InitForm, so manager stays null; btn_Cancel_Click checks for that case and just
		/// closes.
		/// </summary>
		protected TzFormLogin() { }
		public TzFormLogin(TzClientManager manager)
			: base(false, true)
		{
			this.manager = manager;
			InitForm();
		}
		#endregion 

		#region Protected
		/// <summary>
		/// InitializeComponent must run before the DialogResult override below, because the
		/// designer sets btn_OK.DialogResult to OK.
		/// </summary>
		protected override void InitForm()
		{
			base.InitForm();

			InitializeComponent();
			// Login() setzt DialogResult selbst (OK erst nach der Anmeldung); das OK des Knopfs schlösse das modale Formular
			// unter Mono schon vor dem Click, auch wenn Login() es nach einer abgelehnten Anmeldung auf None zurücksetzt
			btn_OK.DialogResult = DialogResult.None;

			// Without the lock, setting tb_Password.Text would call ClearData and reset the
			// settings that are still being read.
			locker.Lock();

			try 
			{
				cb_Servers.Items.AddRange(TzClientSettings.GetServers());
				cb_Servers.Items.Add(specItem);
				cb_Servers.Text = TzClientSettings.Ip;

				cb_Users.Items.AddRange(TzClientSettings.GetLogins(cb_Servers.Text).ToArray());
				cb_Users.Text = TzClientSettings.Login;

				tb_Password.Text = TzClientSettings.Password;
				chb_AutoLogin.Checked = TzClientSettings.isAutoLogin;
				chb_ClientSelectionOnLogin.Checked = TzClientSettings.ClientSelectionOnLogin;
				chb_UseDataCompression.Checked = TzQuery.WithCompression;

				// The save-password box starts checked exactly when a pass key is stored.
				chb_Password.Checked = !String.IsNullOrEmpty(TzClientSettings.PassKey);

				FillCheckboxes();
			}
			finally 
			{
				locker.Unlock();
			}			
		}

		protected override void Localization()
		{
			base.Localization();

			TextID = 252000;

			lbl_Server.TextID = 252001;
			lbl_UserName.TextID = 252002;
			lbl_Password.TextID = 252003;
			chb_Password.TextID = 252004;
			btn_OK.TextID = 252005;
			btn_Cancel.TextID = 252006;
			chb_AutoLogin.TextID = 252019;
			chb_ClientSelectionOnLogin.TextID = 252017;
			chb_UseDataCompression.TextID = 252018;
		}

		protected override void ApplySchema()
		{
			base.ApplySchema();

			BackColor = UISchema.Current.BackgroundColor;

			// The labels are recoloured only once controls have been added; before that the label
			// fields may still be null.
			if (Controls.Count > 0)
			{
				lbl_Server.BackColor = BackColor;
				lbl_UserName.BackColor = BackColor;
				lbl_Password.BackColor = BackColor;
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			tb_Password.Focus();
			tb_Password.SelectAll();

			// Cleared before calling Login so that a later Shown event does not log in a second
			// time.
			if (isAutoLogin)
			{
				isAutoLogin = false;
				Login();
			}
		}

		protected override void OnDebugModeChanged()
		{
			base.OnDebugModeChanged();

			FillCheckboxes();
		}
		#endregion

		#region Public
		/// <summary>
		/// Settings are written from the controls, then the manager connects and logs in. Control
		/// returns to the top of the loop while reLogin is true. DialogResult is OK only on
		/// success, so the modal form stays open after a rejected attempt.
		/// </summary>
		public void Login()
		{
			isLogined = false;

			try
			{
				toolStripProgressBar.MarqueeAnimationSpeed = 50;
				toolStripProgressBar.AutoSize = false;
				toolStripProgressBar.Style = ProgressBarStyle.Marquee;
				toolStripProgressBar.Visible = true;

				DialogResult = DialogResult.None;
				// The button stays disabled during the blocking calls so a second Login cannot
				// start; finally re-enables it according to IsOkEnabled.
				btn_OK.Enabled = false;

				manager.UseSSL = TzClientSettings.UseSSL;
				manager.IsDropUser = false;
				// The manager uses defaults only when client selection on login is unchecked.
				manager.UseDefaults = !chb_ClientSelectionOnLogin.Checked;
				TzQuery.WithCompression = chb_UseDataCompression.Checked;

				TzClientSettings.Ip = cb_Servers.Text.Trim();
				TzClientSettings.Login = cb_Users.Text.Trim();
				TzClientSettings.Password = tb_Password.Text.Trim();
				TzClientSettings.ClientSelectionOnLogin = chb_ClientSelectionOnLogin.Checked;
				TzClientSettings.isAutoLogin = chb_AutoLogin.Checked;

				// dontUpdate records that the user refused to drop the other session, so that
				// message is not shown again as a failure.
				bool reLogin = false;
				bool dontUpdate = false;
				// A local copy lets a redirect change the connection target while
				// TzClientSettings.Ip keeps the typed address.
				string ip = TzClientSettings.Ip;

				do
				{
					reLogin = false;

					TzClient.LogMessage("TzFormLogin.Login", String.Format("Connect to {0} ...", ip));

					if (manager.Connect(ip, out message))
					{
						TzClient.LogMessage("TzFormLogin.Login", "Connection: OK");
						
						// An address typed by hand, rather than picked from the list, is added at
						// the top once the connection succeeds.
						if (cb_Servers.SelectedItem == null)
							cb_Servers.Items.Insert(0, TzClientSettings.Ip);

						manager.AllowHandle(btn_Cancel);

						manager.LoginName = TzClientSettings.Login;
						manager.Password = TzClientSettings.Password;
						manager.IsCrypted = false;
						manager.PassKey = TzClientSettings.PassKey;
						manager.IsSSO = TzClientSettings.isSSO;

						TzClient.LogMessage("TzFormLogin.Login", String.Format("LoginName: {0}", manager.LoginName));

						isLogined = manager.Login(out message);

						// If the manager was disposed during Login, the method leaves without
						// touching it; finally still runs.
						if (manager.IsDisposed)
							return;

						// Example: connecting to A returns es_ServerRedirect with ServerAddress B,
						// so ip becomes B and the loop connects to B.
						if (manager.CmdError == TzCommandError.es_ServerRedirect)
						{
							TzClient.LogMessage("TzFormLogin.Login", String.Format("Login: Redirect to '{0}", manager.ServerAddress));

							ip = manager.ServerAddress;
							reLogin = true;
						}
						else
						{
							// The result is read again from manager.IsLogined rather than taken
							// from the return value of Login.
							isLogined = manager.IsLogined;

							TzClient.LogMessage("TzFormLogin.Login", String.Format("Login: {0}", isLogined ? "OK" : message));

							if (manager.CmdError == TzCommandError.es_UserConnected)
							{
								if (owner != null) TzUtils.SetForegroundWindow(owner);

								DialogResult result = InvisibleForm.ShowMessage(owner, 
									message + Environment.NewLine + TzLocalization.CreateText(252013, "Drop user ?"), 
									TzLocalization.CreateText(252012, "Login message"), 
									MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

								if (result == DialogResult.OK)
								{
									manager.IsDropUser = true;
									reLogin = true;
									// Inside a do-while, continue jumps to the while test; reLogin
									// is true, so the loop logs in again with IsDropUser set.
									continue;
								}

								dontUpdate = true;
							}

							if (isLogined) 
							{
								// Stores the server, login and pass key of the session that
								// succeeded, together with the save-password choice.
								TzClientSettings.AddSLP(manager.ServerAddress, manager.LoginName, manager.PassKey, chb_Password.Checked);

								DialogResult = DialogResult.OK;
							}
							else 
							{
								TzClient.LogMessage("TzFormLogin.Login", "Disconnect");
								manager.Disconnect();

								if (!dontUpdate && !String.IsNullOrEmpty(message))
								{
									// A negative CompatibleResult leads to an update offer; any
									// other failure only shows the message. Both branches copy the
									// manager's pass key into the settings first.
									if (manager.CompatibleResult < 0)
									{
										TzClientSettings.PassKey = manager.PassKey;

										if (owner != null) TzUtils.SetForegroundWindow(owner);

										if (InvisibleForm.ShowMessage(owner, message + ' ' + TzLocalization.CreateText(252010, "Do you wont to update now?"), TzLocalization.CreateText(252011, "Obbenix Update"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
										{
											using (UpdateWindow upd = new UpdateWindow(manager.PassKey, manager.ServerAddress, manager.ServerVersion))
											{
												upd.WithQuestion = false;

												DialogResult updResult = upd.ShowDialog(owner);

												// After a successful update the dialog cancels and
												// the whole application exits.
												if (updResult == DialogResult.OK)
												{
													DialogResult = DialogResult.Cancel;
													Application.Exit();
													return;
												}
											}
										}
									}
									else
									{
										TzClientSettings.PassKey = manager.PassKey;

										if (owner != null) TzUtils.SetForegroundWindow(owner);

										InvisibleForm.ShowMessage(owner, message, TzLocalization.CreateText(252012, "Login message"), MessageBoxButtons.OK, MessageBoxIcon.Information);
									}
								}
							}
						}
					}
					else
					{
						// The connect itself failed; reLogin stays false, so the loop ends after
						// the message.
						TzClient.LogMessage("TzFormLogin.Login", String.Format("Connection: {0}", message));

						if (owner != null) TzUtils.SetForegroundWindow(owner);

						InvisibleForm.ShowMessage(owner, message, TzLocalization.CreateText(252007, "Obbenix Server not available"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
				while (reLogin);
			}
			finally
			{
				btn_OK.Enabled = IsOkEnabled();

				// The progress bar is hidden only if the form is still visible.
				if (Visible)
					toolStripProgressBar.Visible = false;
			}
		}

		/// <summary>
		/// Runs whenever the user edits the password or unchecks save password, so stored
		/// credentials are reset as soon as they no longer match the input.
		/// </summary>
		void ClearData()
		{
			TzClientSettings.Reset();
			chb_Password.Enabled = true;
		}

		/// <summary>
		/// Example: a server text of "  " trims to empty and gives false, as does choosing the
		/// browse entry.
		/// </summary>
		bool IsOkEnabled()
		{ 
			return !String.IsNullOrEmpty(cb_Servers.Text.Trim()) && (cb_Servers.SelectedItem != specItem); 
		}

		/// <summary>
		/// Rebuilds the option table. Debug mode gives four 25% rows at height 276. Otherwise there
		/// are three 33.3% rows at height 256, and the compression box is hidden and forced on, so
		/// Login then always enables compression.
		/// </summary>
		void FillCheckboxes()
		{
			tl_Properties.Controls.Clear();
			tl_Properties.RowStyles.Clear();

			if (TzTypesSettings.isDebugMode)
			{
				tl_Properties.RowCount = 4;
				tl_Properties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
				tl_Properties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
				tl_Properties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
				tl_Properties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));

				this.Size = this.MinimumSize = new Size(320, 276);

				tl_Properties.Controls.Add(this.chb_Password, 0, 0);
				tl_Properties.Controls.Add(this.chb_AutoLogin, 0, 1);
				tl_Properties.Controls.Add(this.chb_ClientSelectionOnLogin, 0, 2);
				tl_Properties.Controls.Add(this.chb_UseDataCompression, 0, 3);
			}
			else
			{
				tl_Properties.RowCount = 3;
				tl_Properties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.3F));
				tl_Properties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.3F));
				tl_Properties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.3F));

				this.Size = this.MinimumSize = new Size(320, 256);

				tl_Properties.Controls.Add(this.chb_Password, 0, 0);
				tl_Properties.Controls.Add(this.chb_AutoLogin, 0, 1);
				tl_Properties.Controls.Add(this.chb_ClientSelectionOnLogin, 0, 2);

				chb_AutoLogin.Checked = TzClientSettings.isAutoLogin;
				chb_UseDataCompression.Checked = true;
			}
		}
		#endregion

		#region Events

		private void btn_OK_Click(object sender, EventArgs e)
		{
			Login();
		}

		/// <summary>
		/// While a connect or login is running, Cancel only aborts it; Login's loop then ends. When
		/// idle, Cancel closes the dialog with Cancel.
		/// </summary>
		private void btn_Cancel_Click(object sender, EventArgs e)
		{
			if (manager == null)
			{
				Close();
				return;
			}

			if (manager.IsProcessing || manager.IsConnecting)
			{
				// Captures Connection Cancel
				manager.Abort();
			}
			else
			{
				DialogResult = DialogResult.Cancel;
				manager.Close();
			}
		}

		/// <summary>
		/// Clearing the password text also fires tb_Password_TextChanged, so ClearData can run
		/// twice here; both runs only reset the settings.
		/// </summary>
		private void chb_Password_CheckedChanged(object sender, EventArgs e)
		{
			if (locker.Locked)
				return;

			if (!chb_Password.Checked)
			{
				if (!String.IsNullOrEmpty(TzClientSettings.PassKey))
					tb_Password.Text = "";

				ClearData();
			}
		}

		/// <summary>
		/// Choosing the browse entry opens the server picker. OK rebuilds the list with the marker
		/// last. Cancel selects the first real server, or none when the marker is the only item,
		/// since Count &gt; 1 counts the marker.
		/// </summary>
		private void cb_Servers_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (locker.Locked)
				return;

			if (cb_Servers.SelectedItem == specItem)
			{
				using (TzFormFenvaViks form = new TzFormFenvaViks()) 
				{ 
					if (form.ShowDialog() == DialogResult.OK)
					{
						string[] servers = form.RecentServers;

						cb_Servers.Items.Clear();
						cb_Servers.Items.AddRange(servers);
						cb_Servers.Items.Add(specItem);
						cb_Servers.Text = form.Server;
					}
					else if (cb_Servers.Items.Count > 1)
						cb_Servers.SelectedIndex = 0;
					else
						cb_Servers.SelectedItem = null;
				}
				
			}
			else 
			{
				// The user list is reloaded under the lock, but the lock is released before
				// SelectedIndex is set so that cb_Users_SelectedIndexChanged fills the password.
				locker.Lock();

				cb_Users.Items.Clear();
				cb_Users.Items.AddRange(TzClientSettings.GetLogins(cb_Servers.Text).ToArray());

				locker.Unlock();

				cb_Users.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// The OK state is updated before the lock check, so it also follows text that code sets.
		/// </summary>
		private void cb_Servers_TextChanged(object sender, EventArgs e)
		{
			btn_OK.Enabled = IsOkEnabled();

			if (locker.Locked)
				return;

			locker.Lock();

			cb_Users.Items.Clear();
			cb_Users.Items.AddRange(TzClientSettings.GetLogins(cb_Servers.Text).ToArray());
			cb_Users.SelectedIndex = 0;

			locker.Unlock();

			// A stored pass key for this server and login is loaded under the lock to keep
			// ClearData from firing. With no match, clearing the password is left unlocked and
			// therefore resets the settings.
			if (TzClientSettings.UseSLP(cb_Servers.Text, cb_Users.Text))
			{
				if (!String.IsNullOrEmpty(TzClientSettings.PassKey))
				{
					locker.Lock();

					chb_Password.Checked = true;
					tb_Password.Text = TzClientSettings.Password;

					locker.Unlock();
				}
			}
			else 
			{
				tb_Password.Text = "";
			}
		}

		/// <summary>
		/// The save-password box follows whether the matched entry has a pass key, and the stored
		/// password is shown under the lock.
		/// </summary>
		private void cb_Users_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (locker.Locked)
				return;

			if (cb_Users.SelectedIndex >= 0)
			{
				if (TzClientSettings.UseSLP(cb_Servers.Text, cb_Users.Text))
				{
					locker.Lock();

					if (String.IsNullOrEmpty(TzClientSettings.PassKey))
					{
						chb_Password.Checked = false;
					}
					else
					{
						chb_Password.Checked = true;
					}

					tb_Password.Text = TzClientSettings.Password;
					locker.Unlock();
				}
				else 
				{
					tb_Password.Text = "";
				}
			}
		}

		/// <summary>
		/// Runs on typed user names and does the same lookup as cb_Servers_TextChanged, but leaves
		/// the checkbox alone when no pass key is stored.
		/// </summary>
		private void tb_User_TextChanged(object sender, EventArgs e)
		{
			if (locker.Locked)
				return;

			if (TzClientSettings.UseSLP(cb_Servers.Text, cb_Users.Text))
			{
				if (!String.IsNullOrEmpty(TzClientSettings.PassKey))
				{
					locker.Lock();

					chb_Password.Checked = true;
					tb_Password.Text = TzClientSettings.Password;

					locker.Unlock();
				}
			}
			else
			{
				tb_Password.Text = "";
			}
		}

		/// <summary>
		/// Any password change made by the user drops the saved settings, so a new password is
		/// never paired with an old pass key.
		/// </summary>
		private void tb_Password_TextChanged(object sender, EventArgs e)
		{
			if (locker.Locked)
				return;

			ClearData();
		}

		#endregion

		#region Designer

		/// <summary>
		/// The OK button starts disabled. Its DialogResult and the four-row option table set here
		/// are replaced by InitForm and FillCheckboxes.
		/// </summary>
		private void InitializeComponent()
		{
            this.btn_OK = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.tb_Password = new PelriDor.TzTextBox();
            this.chb_Password = new PelriDor.TzCheckBox();
            this.cb_Users = new System.Windows.Forms.ComboBox();
            this.lbl_Server = new PelriDor.TzLabel();
            this.lbl_UserName = new PelriDor.TzLabel();
            this.lbl_Password = new PelriDor.TzLabel();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.cb_Servers = new System.Windows.Forms.ComboBox();
            this.chb_AutoLogin = new PelriDor.TzCheckBox();
            this.tl_Properties = new System.Windows.Forms.TableLayoutPanel();
            this.chb_ClientSelectionOnLogin = new PelriDor.TzCheckBox();
            this.chb_UseDataCompression = new PelriDor.TzCheckBox();
            this.statusStrip.SuspendLayout();
            this.tl_Properties.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Enabled = false;
            this.btn_OK.Location = new System.Drawing.Point(28, 192);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(112, 24);
            this.btn_OK.TabIndex = 5;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = false;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(169, 192);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(112, 24);
            this.btn_Cancel.TabIndex = 6;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // tb_Password
            // 
            this.tb_Password.AllowPaste = true;
            this.tb_Password.Location = new System.Drawing.Point(156, 62);
            this.tb_Password.Name = "tb_Password";
            this.tb_Password.PasswordChar = '*';
            this.tb_Password.Size = new System.Drawing.Size(138, 20);
            this.tb_Password.TabIndex = 3;
            this.tb_Password.TextChanged += new System.EventHandler(this.tb_Password_TextChanged);
            // 
            // chb_Password
            // 
            this.chb_Password.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_Password.Location = new System.Drawing.Point(3, 3);
            this.chb_Password.Name = "chb_Password";
            this.chb_Password.Size = new System.Drawing.Size(247, 17);
            this.chb_Password.TabIndex = 4;
            this.chb_Password.TabStop = false;
            this.chb_Password.Text = "Save password";
            this.chb_Password.TextID = 0;
            this.chb_Password.CheckedChanged += new System.EventHandler(this.chb_Password_CheckedChanged);
            // 
            // cb_Users
            // 
            this.cb_Users.FormattingEnabled = true;
            this.cb_Users.Location = new System.Drawing.Point(156, 36);
            this.cb_Users.Name = "cb_Users";
            this.cb_Users.Size = new System.Drawing.Size(138, 21);
            this.cb_Users.TabIndex = 1;
            this.cb_Users.SelectedIndexChanged += new System.EventHandler(this.cb_Users_SelectedIndexChanged);
            this.cb_Users.TextChanged += new System.EventHandler(this.tb_User_TextChanged);
            // 
            // lbl_Server
            // 
            this.lbl_Server.AutoEllipsis = true;
            this.lbl_Server.Location = new System.Drawing.Point(12, 9);
            this.lbl_Server.Name = "lbl_Server";
            this.lbl_Server.Size = new System.Drawing.Size(144, 21);
            this.lbl_Server.TabIndex = 0;
            this.lbl_Server.Text = "IP Address of Obbenix Server";
            this.lbl_Server.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Server.TextID = 0;
            this.lbl_Server.TooltipText = "";
            // 
            // lbl_UserName
            // 
            this.lbl_UserName.AutoEllipsis = true;
            this.lbl_UserName.Location = new System.Drawing.Point(12, 36);
            this.lbl_UserName.Name = "lbl_UserName";
            this.lbl_UserName.Size = new System.Drawing.Size(144, 20);
            this.lbl_UserName.TabIndex = 0;
            this.lbl_UserName.Text = "User Name";
            this.lbl_UserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_UserName.TextID = 0;
            this.lbl_UserName.TooltipText = "";
            // 
            // lbl_Password
            // 
            this.lbl_Password.AutoEllipsis = true;
            this.lbl_Password.Location = new System.Drawing.Point(12, 62);
            this.lbl_Password.Name = "lbl_Password";
            this.lbl_Password.Size = new System.Drawing.Size(144, 20);
            this.lbl_Password.TabIndex = 2;
            this.lbl_Password.Text = "Password";
            this.lbl_Password.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Password.TextID = 0;
            this.lbl_Password.TooltipText = "";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar});
            this.statusStrip.Location = new System.Drawing.Point(0, 226);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(314, 22);
            this.statusStrip.TabIndex = 3;
            this.statusStrip.Text = "statusStrip";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.toolStripProgressBar.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBar.Step = 1;
            this.toolStripProgressBar.Visible = false;
            // 
            // cb_Servers
            // 
            this.cb_Servers.FormattingEnabled = true;
            this.cb_Servers.Location = new System.Drawing.Point(156, 9);
            this.cb_Servers.Name = "cb_Servers";
            this.cb_Servers.Size = new System.Drawing.Size(138, 21);
            this.cb_Servers.TabIndex = 1;
            this.cb_Servers.SelectedIndexChanged += new System.EventHandler(this.cb_Servers_SelectedIndexChanged);
            this.cb_Servers.TextChanged += new System.EventHandler(this.cb_Servers_TextChanged);
            // 
            // chb_AutoLogin
            // 
            this.chb_AutoLogin.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_AutoLogin.Location = new System.Drawing.Point(3, 27);
            this.chb_AutoLogin.Name = "chb_AutoLogin";
            this.chb_AutoLogin.Size = new System.Drawing.Size(247, 17);
            this.chb_AutoLogin.TabIndex = 7;
            this.chb_AutoLogin.TabStop = false;
            this.chb_AutoLogin.Text = "Auto Login";
            this.chb_AutoLogin.TextID = 0;
            // 
            // tl_Properties
            // 
            this.tl_Properties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tl_Properties.ColumnCount = 1;
            this.tl_Properties.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tl_Properties.Controls.Add(this.chb_ClientSelectionOnLogin, 0, 2);
            this.tl_Properties.Controls.Add(this.chb_Password, 0, 0);
            this.tl_Properties.Controls.Add(this.chb_UseDataCompression, 0, 3);
            this.tl_Properties.Controls.Add(this.chb_AutoLogin, 0, 1);
            this.tl_Properties.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tl_Properties.Location = new System.Drawing.Point(28, 88);
            this.tl_Properties.Name = "tl_Properties";
            this.tl_Properties.RowCount = 4;
            this.tl_Properties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tl_Properties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tl_Properties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tl_Properties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tl_Properties.Size = new System.Drawing.Size(253, 98);
            this.tl_Properties.TabIndex = 8;
            // 
            // chb_ClientSelectionOnLogin
            // 
            this.chb_ClientSelectionOnLogin.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_ClientSelectionOnLogin.Location = new System.Drawing.Point(3, 51);
            this.chb_ClientSelectionOnLogin.Name = "chb_ClientSelectionOnLogin";
            this.chb_ClientSelectionOnLogin.Size = new System.Drawing.Size(247, 17);
            this.chb_ClientSelectionOnLogin.TabIndex = 9;
            this.chb_ClientSelectionOnLogin.TabStop = false;
            this.chb_ClientSelectionOnLogin.Text = "Client selection on Login";
            this.chb_ClientSelectionOnLogin.TextID = 0;
            // 
            // chb_UseDataCompression
            // 
            this.chb_UseDataCompression.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_UseDataCompression.Location = new System.Drawing.Point(3, 75);
            this.chb_UseDataCompression.Name = "chb_UseDataCompression";
            this.chb_UseDataCompression.Size = new System.Drawing.Size(247, 17);
            this.chb_UseDataCompression.TabIndex = 8;
            this.chb_UseDataCompression.TabStop = false;
            this.chb_UseDataCompression.Text = "Use Data Compression";
            this.chb_UseDataCompression.TextID = 0;
            // 
            // TzFormLogin
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(314, 248);
            this.ControlBox = false;
            this.Controls.Add(this.tl_Properties);
            this.Controls.Add(this.lbl_UserName);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.lbl_Server);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.tb_Password);
            this.Controls.Add(this.cb_Servers);
            this.Controls.Add(this.lbl_Password);
            this.Controls.Add(this.cb_Users);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(320, 252);
            this.Name = "TzFormLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Login";
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.tl_Properties.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		
		#endregion
	}
}
