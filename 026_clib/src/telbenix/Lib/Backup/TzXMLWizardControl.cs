using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using PelvaTor;

namespace TelbeNix
{
    /// <summary>
    /// XML-Sicherung und -Wiederherstellung von Mandanten über den Server (Agent: Knoten XML Backup / XML Restore,
    /// TzXMLWizardForm: Seite "Process"). Die Schritte (TzXMLWizardAction) laufen in der Reihenfolge, in der Start
    /// sie erhält: Art wählen, verbinden, Mandanten (Sicherung) oder Dateien (Wiederherstellung) lesen, Optionen zeigen,
    /// ausführen (CMD_XML_BACKUP / CMD_XML_RESTORE je gewähltem Eintrag, über TzXMLBackupWizard / TzXMLRestoreWizard).
    /// </summary>
    public class TzXMLWizardControl : UserControl
    {
        #region Events

        /// <summary>Ein Schritt beginnt.</summary>
        public event ActionEventHandler OnStartAction;
        /// <summary>Die Schritte sind zu Ende (der letzte ausgeführte Schritt; None: abgebrochen).</summary>
        public event ActionEventHandler OnFinishAction;
        /// <summary>Ein Schritt ist fehlgeschlagen; die übrigen laufen nicht.</summary>
        public event ActionEventHandler OnStopActions;

        #endregion
        #region Fields

        private TzBaseClientManager m_manager;
        private bool m_isManagerOwner;
        private IWin32Window m_owner;
        private Line line_Caption;
        private CheckedListBox clb_Items;
        private Panel panelOptions;
        private Label lbl_Path;
        private TextBox tb_Path;
        private Button btn_Browse;
        private CheckBox chb_Zip;
        private CheckBox chb_DateFolder;
        private Button btn_Process;
        private TextBox tb_Log;

        #endregion
        #region C'tors

        public TzXMLWizardControl()
        {
            Settings = new TzXMLWizardSettings();
            InitializeComponent();
        }

        #endregion
        #region Properties

        /// <summary>Einstellungen des Assistenten (Server, Anmeldung, Pfad, Optionen, Art).</summary>
        public TzXMLWizardSettings Settings { get; private set; }

        /// <summary>Verbindung zum Server (vom Aufrufer übergeben oder beim Schritt Connect angelegt).</summary>
        public TzBaseClientManager Manager { get { return m_manager; } }

        /// <summary>Knopf "Ausführen" anzeigen (im Agenten: der Benutzer startet die Sicherung selbst).</summary>
        public bool ShowProcessButton
        {
            get { return btn_Process.Visible; }
            set { btn_Process.Visible = value; }
        }

        /// <summary>Die Einträge der Liste (Mandanten oder Dateien) mit ihrem Häkchen.</summary>
        public CheckedListBox Items { get { return clb_Items; } }

        /// <summary>Protokoll der Ausführung.</summary>
        public string LogText { get { return tb_Log.Text; } }

        #endregion
        #region Public methods

        /// <summary>
        /// Übernimmt Einstellungen und Verbindung; manager null: Connect meldet sich mit den Einstellungen an.
        /// </summary>
        public void Init(TzXMLWizardSettings settings, TzBaseClientManager manager, IWin32Window owner)
        {
            Settings = settings ?? new TzXMLWizardSettings();
            m_manager = manager;
            m_isManagerOwner = manager == null;
            m_owner = owner;
            ShowOptions();
        }

        /// <summary>Setzt die Art (Sicherung/Wiederherstellung); NONE wird abgelehnt.</summary>
        public bool SetWizard(TzXMLWizardType wizardType)
        {
            if (wizardType == TzXMLWizardType.NONE)
                return false;
            if (Settings.WizardType != wizardType)
                Clear();
            Settings.WizardType = wizardType;
            line_Caption.Text = wizardType == TzXMLWizardType.Backup
                ? TzLocalization.CreateText(284260, "XML Backup")
                : TzLocalization.CreateText(284261, "XML Restore");
            return true;
        }

        /// <summary>Leert Liste und Protokoll.</summary>
        public void Clear()
        {
            clb_Items.Items.Clear();
            tb_Log.Clear();
        }

        /// <summary>
        /// Führt die Schritte nacheinander aus; ein fehlgeschlagener Schritt beendet die Reihe (OnStopActions).
        /// </summary>
        public void Start(TzXMLWizardAction[] actions)
        {
            TzXMLWizardAction last = TzXMLWizardAction.None;
            foreach (TzXMLWizardAction action in actions)
            {
                OnStartAction?.Invoke(action);
                bool ok;
                try
                {
                    ok = Run(action);
                }
                catch (Exception ex)
                {
                    AddLog(ex.Message);
                    ok = false;
                }
                if (!ok)
                {
                    OnStopActions?.Invoke(action);
                    OnFinishAction?.Invoke(TzXMLWizardAction.None);
                    return;
                }
                last = action;
            }
            OnFinishAction?.Invoke(last);
        }

        #endregion
        #region Actions

        private bool Run(TzXMLWizardAction action)
        {
            switch (action)
            {
                case TzXMLWizardAction.ChooseBackup:
                    return SetWizard(TzXMLWizardType.Backup);
                case TzXMLWizardAction.ChooseRestore:
                    return SetWizard(TzXMLWizardType.Restore);
                case TzXMLWizardAction.Connect:
                    // die Sicherung zeigt nach dem Verbinden die Mandanten (TzXMLWizardForm: Seite Process, auch -auto)
                    return Connect() && (Settings.WizardType != TzXMLWizardType.Backup || LoadClients());
                case TzXMLWizardAction.Data:
                    return Connect() && LoadClients();
                case TzXMLWizardAction.File:
                    return LoadFiles();
                case TzXMLWizardAction.Options:
                    ShowOptions();
                    return true;
                case TzXMLWizardAction.Process:
                    return Connect() && Process();
            }
            return true;
        }

        private bool Connect()
        {
            if (m_manager != null && m_manager.IsLogined)
                return true;
            if (m_manager == null)
            {
                TzClientManager manager = new TzClientManager(true, false);
                manager.ServerAddress = Settings.ServerAddress;
                manager.LoginName = Settings.LoginName;
                manager.Password = Settings.Password;
                manager.IsSysLogin = Settings.IsSysLogin;
                manager.UseSSL = Settings.UseSSL;
                manager.CertThumbprint = Settings.CertThumbprint;
                m_manager = manager;
                m_isManagerOwner = true;
            }
            string message;
            if ((m_manager.IsConnected || m_manager.Connect(out message)) && m_manager.Login(out message))
                return true;
            AddLog(message);
            return false;
        }

        /// <summary>Sicherung: die Mandanten, die der Server für die XML-Sicherung anbietet.</summary>
        private bool LoadClients()
        {
            clb_Items.Items.Clear();
            using (TzQuery query = new TzQuery(TzCommand.CMD_XML_BACKUP_WIZARD))
            using (TzQuery result = m_manager.ProcessQuery(query))
            {
                if (result.Result != TzCommandError.OK)
                {
                    AddLog(result.GetErrorMessage(true));
                    return false;
                }
                TzDataTable clients = new TzDataTable(TzTable.Clients, result.DS);
                foreach (TzDataRow row in clients.Rows)
                    clb_Items.Items.Add(new ClientItem(row[TzClientFilter.GUID].GuidValue, row[TzClientFilter.name].StringTrimValue), true);
            }
            return true;
        }

        /// <summary>Wiederherstellung: die Sicherungsdateien im Sicherungsordner (und seinen Datumsordnern).</summary>
        private bool LoadFiles()
        {
            clb_Items.Items.Clear();
            string path = Settings.BackupPath;
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                AddLog(TzLocalization.CreateText(284262, "Backup folder not found: {0}", path));
                return false;
            }
            foreach (string file in Directory.GetFiles(path, "*.*", SearchOption.AllDirectories))
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (ext == ".xml" || ext == ".zip")
                    clb_Items.Items.Add(new TzDateFolder(file, File.GetLastWriteTime(file), false, false), false);
            }
            return true;
        }

        private void ShowOptions()
        {
            tb_Path.Text = Settings.BackupPath;
            chb_Zip.Checked = Settings.UseZIPArchive;
            chb_DateFolder.Checked = Settings.UseDateFolder;
        }

        private void ReadOptions()
        {
            Settings.BackupPath = tb_Path.Text;
            Settings.UseZIPArchive = chb_Zip.Checked;
            Settings.UseDateFolder = chb_DateFolder.Checked;
        }

        /// <summary>Sichert jeden gewählten Mandanten oder stellt jede gewählte Datei wieder her.</summary>
        private bool Process()
        {
            ReadOptions();
            bool ok = true;
            int count = 0;
            // die Sicherung geht über den Assistenten (026 TzXMLBackupWizard): Vorlage der Sicherung, Datei aus dem Anhang
            // der Antwort im Sicherungsordner
            TzXMLBackupWizard backup = Settings.WizardType == TzXMLWizardType.Restore ? null : CreateBackupWizard();
            // die Wiederherstellung ebenso über ihren Assistenten (026 TzXMLRestoreWizard): der Mandant der Datei aus seiner
            // Mandantenliste (die Datei heisst wie der Mandant, BackupFileName), die Datei als Anhang "xmlrestore"
            TzXMLRestoreWizard restore = backup == null ? CreateRestoreWizard() : null;
            foreach (object item in clb_Items.CheckedItems)
            {
                count++;
                TzCommandError error;
                if (backup != null)
                {
                    ClientItem client = (ClientItem)item;
                    error = backup.OnProcessClient(client.GUID, BackupFileName(client));
                }
                else
                {
                    TzDateFolder file = (TzDateFolder)item;
                    TzDataRow client = FindRestoreClient(restore, file);
                    error = client == null ? TzCommandError.geNoClient : restore.OnProcessClient(client[TzClientFilter.Guid].GuidValue, file.Name);
                }
                if (error == TzCommandError.OK)
                    AddLog(item + ": OK");
                else
                {
                    AddLog(item + ": " + TzLocalization.GetEnumText(error));
                    ok = false;
                }
            }
            if (count == 0)
            {
                AddLog(TzLocalization.CreateText(284263, "Nothing selected"));
                return false;
            }
            return ok;
        }

        /// <summary>Der Assistent der Sicherung auf der Verbindung und mit den Einstellungen dieses Schritts.</summary>
        private TzXMLBackupWizard CreateBackupWizard()
        {
            if (Settings.LogManager == null)
                Settings.LogManager = new TzLogManager(TzXMLWizard.ErrorLogPath, TzXMLWizard.ErrorSourceName, m_owner as Form, true);
            return new TzXMLBackupWizard(m_manager, false) { Settings = Settings };
        }

        /// <summary>Der Assistent der Wiederherstellung mit der Mandantenliste des Servers (CMD_XML_RESTORE_WIZARD).</summary>
        private TzXMLRestoreWizard CreateRestoreWizard()
        {
            if (Settings.LogManager == null)
                Settings.LogManager = new TzLogManager(TzXMLWizard.ErrorLogPath, TzXMLWizard.ErrorSourceName, m_owner as Form, true);
            TzXMLRestoreWizard restore = new TzXMLRestoreWizard(m_manager, false) { Settings = Settings };
            restore.GetClientTable();
            return restore;
        }

        /// <summary>Der Mandant, dessen Namen die Datei trägt (null: keiner).</summary>
        private static TzDataRow FindRestoreClient(TzXMLRestoreWizard restore, TzDateFolder file)
        {
            if (restore.ClientTable == null)
                return null;
            string name = Path.GetFileNameWithoutExtension(file.Name);
            foreach (TzDataRow row in restore.ClientTable.Rows)
                if (row[TzClientFilter.name].StringTrimValue == name)
                    return row;
            return null;
        }

        /// <summary>Datei der Sicherung eines Mandanten: Sicherungsordner (mit Datumsordner), Name des Mandanten.</summary>
        private string BackupFileName(ClientItem client)
        {
            string folder = Settings.BackupPath ?? string.Empty;
            if (Settings.UseDateFolder)
                folder = Path.Combine(folder, DateTime.Today.ToString("yyyy-MM-dd"));
            return Path.Combine(folder, client.Name);
        }

        private void AddLog(string text)
        {
            if (!string.IsNullOrEmpty(text))
                tb_Log.AppendText(text + Environment.NewLine);
        }

        #endregion
        #region Handlers

        private void btn_Process_Click(object sender, EventArgs e)
        {
            // die Eingaben der Seite gelten (der Schritt Options zeigt die Einstellungen wieder an)
            ReadOptions();
            Start(new[] { TzXMLWizardAction.Options, TzXMLWizardAction.Process });
        }

        private void btn_Browse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = tb_Path.Text;
                if (dialog.ShowDialog(m_owner) == DialogResult.OK)
                {
                    tb_Path.Text = dialog.SelectedPath;
                    ReadOptions();
                    if (Settings.WizardType == TzXMLWizardType.Restore)
                        Start(new[] { TzXMLWizardAction.File });
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_isManagerOwner && m_manager != null)
            {
                m_manager.Dispose();
                m_manager = null;
            }
            base.Dispose(disposing);
        }

        #endregion
        #region ClientItem

        /// <summary>Mandant der Liste (Anzeige: Name).</summary>
        private class ClientItem
        {
            public ClientItem(Guid guid, string name)
            {
                GUID = guid;
                Name = name;
            }

            public Guid GUID { get; private set; }
            public string Name { get; private set; }

            public override string ToString()
            {
                return Name;
            }
        }

        #endregion
        #region Component

        private void InitializeComponent()
        {
            line_Caption = new Line();
            clb_Items = new CheckedListBox();
            panelOptions = new Panel();
            lbl_Path = new Label();
            tb_Path = new TextBox();
            btn_Browse = new Button();
            chb_Zip = new CheckBox();
            chb_DateFolder = new CheckBox();
            btn_Process = new Button();
            tb_Log = new TextBox();
            SuspendLayout();

            line_Caption.Dock = DockStyle.Top;
            line_Caption.ForeColor = Color.Blue;
            line_Caption.Name = "line_Caption";
            line_Caption.Size = new Size(640, 18);
            line_Caption.Text = "XML Backup";

            clb_Items.Dock = DockStyle.Fill;
            clb_Items.CheckOnClick = true;
            clb_Items.Name = "clb_Items";

            lbl_Path.Location = new Point(3, 9);
            lbl_Path.Size = new Size(80, 16);
            lbl_Path.Text = "Path";
            tb_Path.Location = new Point(90, 6);
            tb_Path.Size = new Size(420, 20);
            tb_Path.Name = "tb_Path";
            btn_Browse.Location = new Point(516, 5);
            btn_Browse.Size = new Size(30, 22);
            btn_Browse.Text = "...";
            btn_Browse.Click += btn_Browse_Click;
            chb_Zip.Location = new Point(90, 32);
            chb_Zip.Size = new Size(200, 20);
            chb_Zip.Text = "ZIP archive";
            chb_DateFolder.Location = new Point(300, 32);
            chb_DateFolder.Size = new Size(200, 20);
            chb_DateFolder.Text = "Date sub folder";
            btn_Process.Location = new Point(90, 58);
            btn_Process.Size = new Size(120, 23);
            btn_Process.Text = "Process";
            btn_Process.Name = "btn_Process";
            btn_Process.Visible = false;
            btn_Process.Click += btn_Process_Click;
            panelOptions.Controls.AddRange(new Control[] { lbl_Path, tb_Path, btn_Browse, chb_Zip, chb_DateFolder, btn_Process });
            panelOptions.Dock = DockStyle.Bottom;
            panelOptions.Size = new Size(640, 88);

            tb_Log.Dock = DockStyle.Bottom;
            tb_Log.Multiline = true;
            tb_Log.ReadOnly = true;
            tb_Log.ScrollBars = ScrollBars.Vertical;
            tb_Log.Size = new Size(640, 90);
            tb_Log.Name = "tb_Log";

            Controls.Add(clb_Items);
            Controls.Add(panelOptions);
            Controls.Add(tb_Log);
            Controls.Add(line_Caption);
            Name = "TzXMLWizardControl";
            Size = new Size(640, 400);
            ResumeLayout(false);
        }

        #endregion
    }
}
