using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TelbeNix;
using PelriDor;
using IxtaVik;
using SelviRel;

namespace PelvaTor
{
    /// <summary>
    /// SFTP-Seite der Bankverbindung (FormBCManagerSettings): Server, Anmeldung (Kennwort oder Schlüsseldatei)
    /// und die Unterordner je Dokumentart der SFTPServerSettings.
    /// </summary>
    public class SFTPManagerSettingsControl : UserControl, IBCSettingsControl
    {
        #region Fields
        private BankConnectionSettings _settings;
        private readonly TzEventLocker settingsLocker = new TzEventLocker(true);

        private TreeViewPanel treeViewPanel;
        private ScrollableControl panelSFTPServer;
        private ScrollableControl panelSFTPFolders;
        private TzTextBox tb_ServerUrl, tb_Port, tb_UserName, tb_Password, tb_KeyPassword;
        private TzTextBox tb_Pain001, tb_Pain002, tb_Pain008, tb_Camt053, tb_Camt054;
        private TzCheckBox2 chb_UseKeyFile;
        private TzLabel lbl_KeyFile;
        private TzButton btn_LoadKey;
        #endregion

        #region Constructor
        public SFTPManagerSettingsControl()
        {
            InitializeComponent();
            _settings = CreateSettings();
        }
        #endregion

        #region IBCSettingsControl implementation
        public string DisplayName
        {
            get { return TzLocalization.CreateText(0, "SFTP Communication"); }
        }

        public TreeViewPanel Control
        {
            get { return treeViewPanel; }
        }

        public TzHelpTopic HelpTopic
        {
            get { return TzHelpTopic.Stammdaten_internal_bank_connection; }
        }

        public BankConnectionSettings Settings
        {
            get
            {
                UpdateSettings();
                return _settings;
            }
            set
            {
                if (value?.PrivateSettings is SFTPServerSettings == false)
                    throw new Exception("Wrong settings type!");

                settingsLocker.Lock();
                _settings = new BankConnectionSettings(value.Id, BankCommunicator.CloneSettings(value.PrivateSettings), value.PublicSettings, value.Name, value.Description);

                tb_ServerUrl.Text = SftpSettings.ServerUrl;
                tb_Port.Text = SftpSettings.Port.ToString();
                tb_UserName.Text = SftpSettings.UserName;
                chb_UseKeyFile.Checked = SftpSettings.UseKeyFile;
                tb_Password.Text = SftpSettings.Password;
                tb_KeyPassword.Text = SftpSettings.KeyPassword;
                tb_Pain001.Text = SftpSettings.Pain001SubFolder;
                tb_Pain002.Text = SftpSettings.Pain002SubFolder;
                tb_Pain008.Text = SftpSettings.Pain008SubFolder;
                tb_Camt053.Text = SftpSettings.Camt053SubFolder;
                tb_Camt054.Text = SftpSettings.Camt054SubFolder;
                ShowKeyState();
                settingsLocker.Unlock();
            }
        }

        public BankConnectionSettings CreateSettings()
        {
            return new BankConnectionSettings(-1, null, null, null, null)
            {
                PrivateSettings = new SFTPServerSettings(),
                PublicSettings = new PublicSettings(),
            };
        }
        #endregion

        #region Private Methods
        private SFTPServerSettings SftpSettings => _settings.PrivateSettings as SFTPServerSettings;

        private void UpdateSettings()
        {
            if (settingsLocker.Locked)
                return;

            SftpSettings.ServerUrl = tb_ServerUrl.Text.Trim();
            int port;
            if (int.TryParse(tb_Port.Text, out port))
                SftpSettings.Port = port;
            SftpSettings.UserName = tb_UserName.Text.Trim();
            SftpSettings.UseKeyFile = chb_UseKeyFile.Checked;
            SftpSettings.Password = tb_Password.Text;
            SftpSettings.KeyPassword = tb_KeyPassword.Text;
            SftpSettings.Pain001SubFolder = tb_Pain001.Text.Trim();
            SftpSettings.Pain002SubFolder = tb_Pain002.Text.Trim();
            SftpSettings.Pain008SubFolder = tb_Pain008.Text.Trim();
            SftpSettings.Camt053SubFolder = tb_Camt053.Text.Trim();
            SftpSettings.Camt054SubFolder = tb_Camt054.Text.Trim();
            ShowKeyState();
        }

        private void ShowKeyState()
        {
            tb_Password.Enabled = !chb_UseKeyFile.Checked;
            tb_KeyPassword.Enabled = btn_LoadKey.Enabled = chb_UseKeyFile.Checked;
            bool hasKey = !string.IsNullOrEmpty(SftpSettings.KeyContent);
            lbl_KeyFile.ForeColor = hasKey || !chb_UseKeyFile.Checked ? SystemColors.ControlText : Color.Red;
            lbl_KeyFile.Text = hasKey ? TzLocalization.CreateText(0, "Key loaded") : TzLocalization.CreateText(0, "No key");
        }

        private void btn_LoadKey_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = TzLocalization.CreateText(520146, "Choose Key File for {0}", "SFTP");
                if (dialog.ShowObbenixDialog(this) != DialogResult.OK)
                    return;
                // der Schlüssel wird als Base64 der PEM-Datei gespeichert
                SftpSettings.KeyContent = Convert.ToBase64String(File.ReadAllBytes(dialog.FileName));
            }
            UpdateSettings();
        }

        private void settingsChanged(object sender, EventArgs e)
        {
            UpdateSettings();
        }
        #endregion

        #region Designer
        private void InitializeComponent()
        {
            treeViewPanel = new TreeViewPanel();
            panelSFTPServer = new ScrollableControl { Name = "panelSFTPServer", Dock = DockStyle.Fill };
            panelSFTPFolders = new ScrollableControl { Name = "panelSFTPFolders", Dock = DockStyle.Fill };

            int y = 8;
            tb_ServerUrl = AddRow(panelSFTPServer, TzLocalization.CreateText(316333, "Server"), ref y);
            tb_Port = AddRow(panelSFTPServer, TzLocalization.CreateText(316335, "Port"), ref y);
            tb_UserName = AddRow(panelSFTPServer, TzLocalization.CreateText(0, "User name"), ref y);
            chb_UseKeyFile = new TzCheckBox2 { Text = TzLocalization.CreateText(0, "Use key file"), Location = new Point(8, y), AutoSize = true };
            chb_UseKeyFile.CheckedChanged += settingsChanged;
            panelSFTPServer.Controls.Add(chb_UseKeyFile);
            y += 26;
            tb_Password = AddRow(panelSFTPServer, TzLocalization.CreateText(0, "Password"), ref y);
            tb_Password.UseSystemPasswordChar = true;
            btn_LoadKey = new TzButton { Text = TzLocalization.CreateText(0, "Load key"), Location = new Point(160, y), Size = new Size(120, 23) };
            btn_LoadKey.Click += btn_LoadKey_Click;
            lbl_KeyFile = new TzLabel { Location = new Point(290, y + 4), AutoSize = true };
            panelSFTPServer.Controls.Add(btn_LoadKey);
            panelSFTPServer.Controls.Add(lbl_KeyFile);
            y += 30;
            tb_KeyPassword = AddRow(panelSFTPServer, TzLocalization.CreateText(0, "Key password"), ref y);
            tb_KeyPassword.UseSystemPasswordChar = true;

            y = 8;
            tb_Pain001 = AddRow(panelSFTPFolders, "pain.001", ref y);
            tb_Pain002 = AddRow(panelSFTPFolders, "pain.002", ref y);
            tb_Pain008 = AddRow(panelSFTPFolders, "pain.008", ref y);
            tb_Camt053 = AddRow(panelSFTPFolders, "camt.053", ref y);
            tb_Camt054 = AddRow(panelSFTPFolders, "camt.054", ref y);

            treeViewPanel.Dock = DockStyle.Fill;
            treeViewPanel.MinimumSize = new Size(640, 350);
            treeViewPanel.Name = "treeViewPanel";
            treeViewPanel.Panels.Add(panelSFTPServer);
            treeViewPanel.Panels.Add(panelSFTPFolders);
            treeViewPanel.Nodes.Add(new TreeNode { Name = "panelSFTPServer", Text = TzLocalization.CreateText(0, "SFTP server") });
            treeViewPanel.Nodes.Add(new TreeNode { Name = "panelSFTPFolders", Text = TzLocalization.CreateText(0, "Folders") });

            Controls.Add(treeViewPanel);
            Name = "SFTPManagerSettingsControl";
            Size = new Size(640, 350);
        }

        private TzTextBox AddRow(ScrollableControl panel, string caption, ref int y)
        {
            var label = new TzLabel { Text = caption, Location = new Point(8, y + 3), AutoSize = true };
            var box = new TzTextBox { Location = new Point(160, y), Size = new Size(300, 20) };
            box.TextChanged += settingsChanged;
            panel.Controls.Add(label);
            panel.Controls.Add(box);
            y += 26;
            return box;
        }
        #endregion
    }
}
