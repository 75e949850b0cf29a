/*
 * Runs a fixed-size dialog that shows the state of the service found by
 * TzServiceManager.FindService and lets the user start or continue, pause or stop it, edit server
 * settings and run a database check. RefreshStatus looks the service up into the shared field sc,
 * shows the configured server IP, then enables the control buttons and picks the state image from
 * the service status. Each control handler works on sc, waits up to 30 seconds for the target
 * status, shows any exception in a message box and then calls RefreshStatus. InitForm must create
 * the controls before the first refresh.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.ServiceProcess;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;
using JalraRex;

namespace FenvaVik
{
    /// <summary>Hauptfenster Service Manager.</summary>
    public class TzFormServiceManager : TzForm
    {
        #region Announcements

        /// <summary>Erforderlichen Designervariable.</summary>
        private System.ComponentModel.IContainer components;
        private TzLabel lbl_Server;
        private TzTextBox tb_ServerIP;
        private TzButton btn_Settings;
        private TzButton btn_Start;
        /// <summary>
        /// Button icons, keyed by index: 0 start, 1 pause, 2 stop.
        /// </summary>
        private ImageList btnImages;
        private TzButton btn_Pause;
        private TzButton btn_Stop;
        /// <summary>
        /// State images, keyed by index: 0 init, 1 start, 2 pause, 3 stop, 4 unknown; RefreshStatus
        /// only sets 1 to 4, so index 0 shows only until the first refresh.
        /// </summary>
        private ImageList stateImages;
        private TzLabel lbl_Start;
        private TzLabel lbl_Pause;
        private TzLabel lbl_Stop;
        private Button btn_State;
        private Line line1;
        private Line line2;
        private TzButton btn_CheckDB;
        /// <summary>
        /// Controller found by the last RefreshStatus; null when no service was found, in which
        /// case the start, pause and stop handlers do nothing.
        /// </summary>
        private ServiceController sc = null;
        #endregion // Announcements

        #region Konstruktiv

        /// <summary>Konstruktor.</summary>
        public TzFormServiceManager()
        {
        }

        protected override void InitForm()
        {
            base.InitForm();
            //
            // Required designer variables.
            //
            InitializeComponent();
            // Must follow InitializeComponent, because RefreshStatus writes to the controls it
            // creates.
            RefreshStatus();
            return;
        }

        protected override void DoneForm()
        {
            base.DoneForm();
            // The container owns both image lists; clearing the field makes a repeated call a
            // no-op.
            if (components != null)
            {
                components.Dispose();
                components = null;
            }
            return;
        }

        protected override void Localization()
        {
            base.Localization();
            this.TextID = 261506;
            lbl_Server.TextID = 261507;
            btn_Settings.TextID = 261508;
            lbl_Start.TextID = 261509;
            lbl_Pause.TextID = 261510;
            lbl_Stop.TextID = 261511;
            btn_CheckDB.TextID = 261512;
            return;
        }
        #endregion // Konstruktiv

        #region Handler

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Refreshing on every activation lets changes made outside this window show up when
            // the user returns to it.
            RefreshStatus();
        }
        private void RefreshStatus()
        {
            try
            {
                // The service is looked up again on each refresh instead of reusing the previous
                // controller.
                sc = TzServiceManager.FindService("FenvaVik");
                tb_ServerIP.Text = ServiceLocator.SettingsProvider.Settings.Current.ServerIP;
                if (sc != null)
                {
                    switch (sc.Status)
                    {
                        // Buttons are enabled only for valid transitions: Running allows pause and
                        // stop, Paused allows continue and stop, Stopped allows start only.
                        case ServiceControllerStatus.Running:
                            btn_Start.Enabled = false;
                            btn_Pause.Enabled = true;
                            btn_Stop.Enabled = true;
                            btn_State.ImageIndex = 1;
                            break;
                        case ServiceControllerStatus.Paused:
                            btn_Start.Enabled = true;
                            btn_Pause.Enabled = false;
                            btn_Stop.Enabled = true;
                            btn_State.ImageIndex = 2;
                            break;
                        case ServiceControllerStatus.Stopped:
                            btn_Start.Enabled = true;
                            btn_Pause.Enabled = false;
                            btn_Stop.Enabled = false;
                            btn_State.ImageIndex = 3;
                            break;
                        // Any other status, such as a pending start or stop, disables all three
                        // buttons and shows image 4.
                        default:
                            btn_Start.Enabled = false;
                            btn_Pause.Enabled = false;
                            btn_Stop.Enabled = false;
                            btn_State.ImageIndex = 4;
                            break;
                    }
                }
                else
                {
                    // With no service, all buttons are disabled but the stop image 3 is shown
                    // rather than the unknown one.
                    btn_Start.Enabled = false;
                    btn_Pause.Enabled = false;
                    btn_Stop.Enabled = false;
                    btn_State.ImageIndex = 3;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btn_Settings_Click(object sender, System.EventArgs e)
        {
            // The settings object is disposed right after SetSettings; the text box shows a
            // changed server IP only at the next RefreshStatus.
            using (TzServerApp server = new TzServerApp(true))
            {
                server.SetSettings();
            }
        }

        private void btn_Start_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (sc != null)
                {
                    // Stopped calls Start; any other status calls Continue, which matches the
                    // button being enabled only for Stopped or Paused.
                    if (sc.Status == ServiceControllerStatus.Stopped)
                    {
                        sc.Start();
                        // WaitForStatus throws a timeout exception after 30 seconds; it is caught
                        // below and RefreshStatus still runs.
                        sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    }
                    else
                    {
                        sc.Continue();
                        sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Runs after success or failure so the buttons always match the status reached.
            RefreshStatus();
        }

        private void btn_Pause_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (sc != null)
                {
                    // Pausing is attempted only from Running; any other status leaves the service
                    // unchanged.
                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        sc.Pause();
                        sc.WaitForStatus(ServiceControllerStatus.Paused, TimeSpan.FromSeconds(30));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            RefreshStatus();
        }

        private void btn_Stop_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (sc != null)
                {
                    // Stop is sent from any status except Stopped, including Paused.
                    if (sc.Status != ServiceControllerStatus.Stopped)
                    {
                        sc.Stop();
                        sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            RefreshStatus();
        }

        private void btn_State_Click(object sender, System.EventArgs e)
        {
            RefreshStatus();
        }

        private void btn_CheckDB_Click(object sender, System.EventArgs e)
        {
            string errmsg;
            MessageBoxIcon icon;
            // The check runs on the UI thread; disabling the button blocks a second click until
            // the message box is closed.
            btn_CheckDB.Enabled = false;
            using (TzServer server = new TzServer(true))
            {
                // errmsg is shown in both cases; only the icon depends on whether the result is
                // TzCommandError.None.
                if (server.InitServerInstance(false, out errmsg) == TzCommandError.None)
                {
                    icon = MessageBoxIcon.Information;
                }
                else
                {
                    icon = MessageBoxIcon.Error;
                }
                MessageBox.Show(this, errmsg,
                    TzLocalization.GetEnumText(TzLocTextEnum.MessageInformation, false), MessageBoxButtons.OK, icon);
            }
            btn_CheckDB.Enabled = true;
        }

        #endregion // Handler

        #region Methoden

        /// <summary>Designer Variablen initialisieren.</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(
                    typeof(TzFormServiceManager));
            this.lbl_Server = new TzLabel();
            this.tb_ServerIP = new TzTextBox();
            this.btn_Settings = new TzButton();
            this.btn_Start = new TzButton();
            this.btnImages = new System.Windows.Forms.ImageList(this.components);
            this.btn_Pause = new TzButton();
            this.btn_Stop = new TzButton();
            this.stateImages = new System.Windows.Forms.ImageList(this.components);
            this.lbl_Start = new PelriDor.TzLabel();
            this.lbl_Pause = new PelriDor.TzLabel();
            this.lbl_Stop = new PelriDor.TzLabel();
            this.btn_State = new System.Windows.Forms.Button();
            this.line1 = new PelriDor.Line();
            this.line2 = new PelriDor.Line();
            this.btn_CheckDB = new TzButton();
            this.SuspendLayout();
            // 
            // lbl_Server
            // 
            this.lbl_Server.AutoEllipsis = true;
            this.lbl_Server.AutoSize = true;
            this.lbl_Server.Location = new System.Drawing.Point(12, 18);
            this.lbl_Server.Name = "lbl_Server";
            this.lbl_Server.Size = new System.Drawing.Size(68, 18);
            this.lbl_Server.TabIndex = 0;
            this.lbl_Server.Text = "FenvaVik";
            this.lbl_Server.TooltipText = "";
            // 
            // tb_ServerIP
            // 
            this.tb_ServerIP.AllowPaste = true;
            this.tb_ServerIP.Location = new System.Drawing.Point(114, 15);
            this.tb_ServerIP.Name = "tb_ServerIP";
            this.tb_ServerIP.ReadOnly = true;
            this.tb_ServerIP.Size = new System.Drawing.Size(166, 20);
            this.tb_ServerIP.TabIndex = 1;
            this.tb_ServerIP.TabStop = false;
            // 
            // btn_Settings
            // 
            this.btn_Settings.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Settings.Location = new System.Drawing.Point(114, 50);
            this.btn_Settings.Name = "btn_Settings";
            this.btn_Settings.Size = new System.Drawing.Size(166, 23);
            this.btn_Settings.TabIndex = 2;
            this.btn_Settings.Text = "Settings";
            this.btn_Settings.TooltipText = "";
            this.btn_Settings.UseVisualStyleBackColor = true;
            this.btn_Settings.Click += new System.EventHandler(this.btn_Settings_Click);
            // 
            // btn_Start
            // 
            this.btn_Start.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Start.Enabled = false;
            this.btn_Start.ImageIndex = 0;
            this.btn_Start.ImageList = this.btnImages;
            this.btn_Start.Location = new System.Drawing.Point(114, 104);
            this.btn_Start.Name = "btn_Start";
            this.btn_Start.Size = new System.Drawing.Size(35, 23);
            this.btn_Start.TabIndex = 3;
            this.btn_Start.TooltipText = "";
            this.btn_Start.UseVisualStyleBackColor = true;
            this.btn_Start.Click += new System.EventHandler(this.btn_Start_Click);
            // 
            // btnImages
            // 
            this.btnImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("btnImages.ImageStream")));
            this.btnImages.TransparentColor = System.Drawing.Color.Transparent;
            this.btnImages.Images.SetKeyName(0, "start.ico");
            this.btnImages.Images.SetKeyName(1, "pause.ico");
            this.btnImages.Images.SetKeyName(2, "stop.ico");
            // 
            // btn_Pause
            // 
            this.btn_Pause.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Pause.Enabled = false;
            this.btn_Pause.ImageIndex = 1;
            this.btn_Pause.ImageList = this.btnImages;
            this.btn_Pause.Location = new System.Drawing.Point(114, 133);
            this.btn_Pause.Name = "btn_Pause";
            this.btn_Pause.Size = new System.Drawing.Size(35, 23);
            this.btn_Pause.TabIndex = 4;
            this.btn_Pause.TooltipText = "";
            this.btn_Pause.UseVisualStyleBackColor = true;
            this.btn_Pause.Click += new System.EventHandler(this.btn_Pause_Click);
            // 
            // btn_Stop
            // 
            this.btn_Stop.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Stop.Enabled = false;
            this.btn_Stop.ImageIndex = 2;
            this.btn_Stop.ImageList = this.btnImages;
            this.btn_Stop.Location = new System.Drawing.Point(114, 162);
            this.btn_Stop.Name = "btn_Stop";
            this.btn_Stop.Size = new System.Drawing.Size(35, 23);
            this.btn_Stop.TabIndex = 5;
            this.btn_Stop.TooltipText = "";
            this.btn_Stop.UseVisualStyleBackColor = true;
            this.btn_Stop.Click += new System.EventHandler(this.btn_Stop_Click);
            // 
            // stateImages
            // 
            this.stateImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("stateImages.ImageStream")));
            this.stateImages.TransparentColor = System.Drawing.Color.Fuchsia;
            this.stateImages.Images.SetKeyName(0, "stateInit.bmp");
            this.stateImages.Images.SetKeyName(1, "stateStart.bmp");
            this.stateImages.Images.SetKeyName(2, "statePause.bmp");
            this.stateImages.Images.SetKeyName(3, "stateStop.bmp");
            this.stateImages.Images.SetKeyName(4, "stateUnknown.bmp");
            // 
            // lbl_Start
            // 
            this.lbl_Start.AutoEllipsis = true;
            this.lbl_Start.AutoSize = true;
            this.lbl_Start.Location = new System.Drawing.Point(155, 109);
            this.lbl_Start.Name = "lbl_Start";
            this.lbl_Start.Size = new System.Drawing.Size(76, 18);
            this.lbl_Start.TabIndex = 7;
            this.lbl_Start.Text = "Start/Continue";
            this.lbl_Start.TooltipText = "";
            // 
            // lbl_Pause
            // 
            this.lbl_Pause.AutoEllipsis = true;
            this.lbl_Pause.AutoSize = true;
            this.lbl_Pause.Location = new System.Drawing.Point(155, 138);
            this.lbl_Pause.Name = "lbl_Pause";
            this.lbl_Pause.Size = new System.Drawing.Size(37, 18);
            this.lbl_Pause.TabIndex = 8;
            this.lbl_Pause.Text = "Pause";
            this.lbl_Pause.TooltipText = "";
            // 
            // lbl_Stop
            // 
            this.lbl_Stop.AutoEllipsis = true;
            this.lbl_Stop.AutoSize = true;
            this.lbl_Stop.Location = new System.Drawing.Point(155, 167);
            this.lbl_Stop.Name = "lbl_Stop";
            this.lbl_Stop.Size = new System.Drawing.Size(29, 18);
            this.lbl_Stop.TabIndex = 9;
            this.lbl_Stop.Text = "Stop";
            this.lbl_Stop.TooltipText = "";
            // 
            // btn_State
            // 
            this.btn_State.FlatAppearance.BorderSize = 0;
            this.btn_State.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_State.ImageIndex = 0;
            this.btn_State.ImageList = this.stateImages;
            this.btn_State.Location = new System.Drawing.Point(15, 104);
            this.btn_State.Name = "btn_State";
            this.btn_State.Size = new System.Drawing.Size(84, 82);
            this.btn_State.TabIndex = 10;
            this.btn_State.UseVisualStyleBackColor = true;
            this.btn_State.Click += new System.EventHandler(this.btn_State_Click);
            // 
            // line1 
            // 
            this.line1.Caption = "";
            this.line1.LineColor = System.Drawing.Color.DarkGray;
            this.line1.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line1.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line1.LineWidth = 1;
            this.line1.Location = new System.Drawing.Point(15, 88);
            this.line1.Name = "line1";
            this.line1.Size = new System.Drawing.Size(260, 10);
            this.line1.TabIndex = 11;
            // 
            // line2 
            // 
            this.line2.Caption = "";
            this.line2.LineColor = System.Drawing.Color.DarkGray;
            this.line2.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line2.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line2.LineWidth = 1;
            this.line2.Location = new System.Drawing.Point(12, 192);
            this.line2.Name = "line2";
            this.line2.Size = new System.Drawing.Size(260, 10);
            this.line2.TabIndex = 12;
            // 
            // btn_CheckDB
            // 
            this.btn_CheckDB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.btn_CheckDB.BackColor = System.Drawing.SystemColors.Control;
            this.btn_CheckDB.Location = new System.Drawing.Point(65, 220);
            this.btn_CheckDB.Name = "btn_CheckDB";
            this.btn_CheckDB.Size = new System.Drawing.Size(166, 23);
            this.btn_CheckDB.TabIndex = 13;
            this.btn_CheckDB.Text = "Check DataBase";
            this.btn_CheckDB.TooltipText = "";
            this.btn_CheckDB.UseVisualStyleBackColor = true;
            this.btn_CheckDB.Click += new System.EventHandler(this.btn_CheckDB_Click);
            // 
            // TzFormServiceManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.btn_CheckDB);
            this.Controls.Add(this.line2);
            this.Controls.Add(this.line1);
            this.Controls.Add(this.btn_State);
            this.Controls.Add(this.lbl_Stop);
            this.Controls.Add(this.lbl_Pause);
            this.Controls.Add(this.lbl_Start);
            this.Controls.Add(this.btn_Stop);
            this.Controls.Add(this.btn_Pause);
            this.Controls.Add(this.btn_Start);
            this.Controls.Add(this.btn_Settings);
            this.Controls.Add(this.tb_ServerIP);
            this.Controls.Add(this.lbl_Server);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TzFormServiceManager";
            this.NormalLocation = new System.Drawing.Point(15, 15);
            this.NormalSize = new System.Drawing.Size(298, 298);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Obbenix Service Manager";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion // Methods
    }
}
