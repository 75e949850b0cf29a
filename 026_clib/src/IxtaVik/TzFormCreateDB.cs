/*
 * Shows a modal Windows Forms dialog for choosing or creating a database through an embedded
 * DBManagementControl. In connection-check mode it only tests the server connection instead. The
 * constructor hands the control its settings, query manager, status label and progress bar, then
 * subscribes to its events. Those events and OnShown call CheckValue, which sets the main button's
 * caption, shows or hides the path and option groups, and shrinks the form to fit. The main button
 * writes the path and option choices into the control's settings, creates the database if it is
 * new, checks it, and closes with OK only when every step succeeds.
 */
namespace IxtaVik
{
    using System;
    using System.Data.SqlClient;
    using System.IO;
    using System.Windows.Forms;
    using System.Drawing;

    using TelbeNix.Controls;
    using PelriDor;

        /// <summary>
        /// Every check result ends in DialogResult; a step that fails sets None so the modal dialog
        /// stays open for another attempt.
        /// </summary>
        public class TzFormCreateDB : TzForm
        {
            #region Controls

            private TzButton btn_Create;
            private TzButton btn_ChoicePath;
            private TzTextBox tb_Location;
            private TzCheckBox chb_DefPath;
            private TzGroupBox gb_Path;
            private System.Windows.Forms.Panel panelButtons;
            private DBManagementControl dbControl;
            private TzButton btn_Cancel;
            private System.Windows.Forms.StatusStrip statusStrip1;
            private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
            private TzGroupBox gb_Options;
            private TzCheckBox chb_TemplateClients;
            private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
            private TzCheckBox chb_IsSetInactiveUsers;

            #endregion

            #region Fields

            /// <summary>
            /// Both path fields are overwritten with dbControl.DataPath whenever the control
            /// reports a lock or error-state change and that path is non-empty; dbPath also takes
            /// the folder picked in the browser.
            /// </summary>
            private string defDBPath = string.Empty;
            private string dbPath = string.Empty;

            /// <summary>
            /// Fixed at construction; selects the "Server"/OK layout and skips database listing and
            /// creation.
            /// </summary>
            private readonly bool checkConnectionOnly;
            /// <summary>
            /// Captured right after InitializeComponent, so every later shrink in CheckValue is
            /// measured from the unshrunk layout rather than compounding.
            /// </summary>
            private int defHeight;
            private int defOptionsHeight;

            /// <summary>
            /// Re-raised from the embedded control's own deletion event before this form switches
            /// back to the create layout.
            /// </summary>
            public event DradeRenEventHandler OnDatabaseDeleted;

            #endregion

            #region Constructors

            /// <summary>
            /// Setting chb_DefPath.Checked to true fires CheckedChanged, because the checkbox
            /// starts unchecked, so HandleSqlPath runs here: it shows defDBPath (still empty at
            /// this point) and disables the folder button.
            /// </summary>
            public TzFormCreateDB(IDBQueryManager manager, DradeRen db, TzDBSettings dbSettings, bool hideSysDatabases = true, bool checkConnectionOnly = false) : base(false, true)
            {
                InitForm();
                this.checkConnectionOnly = checkConnectionOnly;
                
                this.dbControl.dbSettings = dbSettings;
                this.dbControl.DatabasesVisible = !checkConnectionOnly;
                this.dbControl.HideSysDatabases = hideSysDatabases;
                this.dbControl.CanCreateDB = false;
                this.dbControl.Settings = db;
                this.dbControl.label = this.toolStripStatusLabel;
                this.dbControl.progressBar = this.toolStripProgressBar;
                this.dbControl.manager = manager;
                this.dbControl.OnDataBaseChanged += this.DbControl_OnDataBaseChanged;

                this.dbControl.OnLockedChanged += DbControl_OnLockedChanged;
                this.dbControl.OnDataBaseRestored += DbControl_OnDataBaseRestored;
                this.dbControl.OnErrorStateChanged += DbControl_OnErrorStateChanged;

                this.chb_DefPath.Checked = true;
            }

            /// <summary>
            /// Mit einem Abfrage-Manager, der auch IDBQueryManager ist (013 TzFormRegisterSQLServer gibt den seines DBManagementControl)
            /// </summary>
            public TzFormCreateDB(IQueryManager manager, DradeRen db, TzDBSettings dbSettings, bool hideSysDatabases = true, bool checkConnectionOnly = false)
                : this(manager as IDBQueryManager, db, dbSettings, hideSysDatabases, checkConnectionOnly)
            {
            }

            #endregion

            #region Properties

            /// <summary>
            /// True when the control reports that the selected name is an existing database rather
            /// than a new one.
            /// </summary>
            public bool DBSelected
            {
                get { return !this.dbControl.IsDatabaseNew; }
            }

            public DradeRen DB
            {
                get { return this.dbControl.Settings; }
            }

            public bool IsSetInactiveUsers
            {
                get { return chb_IsSetInactiveUsers.Checked; }
                set { chb_IsSetInactiveUsers.Checked = value; }
            }

            #endregion

            #region Methods

            /// <summary>
            /// The handler is attached here rather than in the constructor, so it is wired whenever
            /// InitForm runs.
            /// </summary>
            protected override void InitForm()
            {
                base.InitForm();
                this.InitializeComponent();

                defHeight = Height;
                defOptionsHeight = gb_Options.Height;

                this.dbControl.OnDatabaseDeleted += new DradeRenEventHandler(this.dbControl_OnDatabaseDeleted);
            }

            #endregion

            #region Localization

            /// <summary>
            /// Title and caption IDs depend on checkConnectionOnly; the group and checkbox IDs are
            /// set even when those groups are later hidden.
            /// </summary>
            protected override void Localization()
            {
                base.Localization();

                if (checkConnectionOnly)
                {
                    this.Text = "Server";
                    TextID = 284301;
                }
                else
                {
                    this.Text = "Create/Select database";
                    TextID = 265116;
                }

                this.gb_Path.TextID = 265002;                   // Path
                this.chb_DefPath.TextID = 265003;               // Default Path
                this.btn_Cancel.TextID = 520001;                // Cancel
                this.gb_Options.TextID = 265118;                // Options
                this.chb_TemplateClients.TextID = 265119;       // Include template clients
                this.chb_IsSetInactiveUsers.TextID = 265120;    // Set new user inactive
            }

            #endregion

        #region Event Methods

        /// <summary>
        /// CheckValue(false) runs first so that gb_Path becomes hidden in create/select mode, and
        /// the final CheckValue(isNew) then sees a real visibility change and redoes the layout.
        /// Holding Shift while the dialog opens skips refreshing the server instances.
        /// </summary>
        protected override void OnShown(EventArgs e)
            {
                CheckValue(false);
                base.OnShown(e);
                if (ModifierKeys != Keys.Shift
                    && !checkConnectionOnly)
                {
                    this.dbControl.RefreshInstances(true);
                }
                this.tb_Location.Text = this.dbPath;
                this.chb_DefPath.Checked = true;
                this.chb_TemplateClients.Checked = this.dbControl.Settings.IncludeTemplateClients;
                CheckValue(this.dbControl.IsDatabaseNew);
            }

        /// <summary>
        /// Layout changes happen only when gb_Path's visibility actually flips, so repeated calls
        /// with the same state leave the size alone. For example, with the designer's 68-pixel path
        /// group, switching to Select sets the form height to defHeight - 24 - 68 = defHeight - 92.
        /// The 24 is removed from the options group because only one of its two checkboxes is
        /// shown.
        /// </summary>
        private void CheckValue(bool isNew)
        {
            int height;
            Size minimumSize;

            if (checkConnectionOnly)
            {
                this.btn_Create.Text = "OK";
                this.btn_Create.TextID = 520000; //OK
                if (gb_Path.Visible)
                {
                    gb_Path.Visible = false;
                    gb_Options.Visible = false;
                    // Sums both hidden groups; in this mode gb_Options keeps its designer height,
                    // so the form shrinks by 68 + 66 = 134.
                    height = gb_Path.Height + gb_Options.Height;
                    this.MinimumSize = minimumSize = new Size(this.Size.Width, this.defHeight - height);
                    this.Size = minimumSize;
                }
            }
            else
            {
                if (isNew)
                {
                    this.btn_Create.Text = "Create";
                    this.btn_Create.TextID = 265004; //Create

                    if (!gb_Path.Visible)
                    {
                        this.gb_Path.Visible = true;
                        this.gb_Options.Visible = true;
                        this.chb_IsSetInactiveUsers.Visible = false;
                        this.chb_TemplateClients.Visible = true;
                        this.gb_Options.Height = this.defOptionsHeight - 24;
                        this.MinimumSize = minimumSize = new Size(this.Size.Width, this.defHeight - 24);
                        this.Size = minimumSize;
                    }
                }
                else
                {
                    this.btn_Create.Text = "Select";
                    this.btn_Create.TextID = 265117; //Select

                    if (gb_Path.Visible)
                    {
                        this.gb_Path.Visible = false;
                        this.gb_Options.Visible = true;
                        this.chb_IsSetInactiveUsers.Visible = true;
                        this.chb_TemplateClients.Visible = false;
                        this.gb_Options.Height = this.defOptionsHeight - 24;

                        this.MinimumSize = minimumSize = new Size(this.Size.Width, this.defHeight - 24 - gb_Path.Height );
                        this.Size = minimumSize;
                    }
                }
            }
        }

        /// <summary>
        /// Unchecking the default path immediately opens the folder browser, so the user picks a
        /// folder straight away.
        /// </summary>
        private void HandleSqlPath()
        {
            if (this.chb_DefPath.Checked)
            {
                this.tb_Location.Text = this.defDBPath;
                this.btn_ChoicePath.Enabled = false;
            }
            else
            {
                this.tb_Location.Text = this.dbPath;
                this.btn_ChoicePath.Enabled = true;
                this.btn_ChoicePath.PerformClick();
            }
        }

        /// <summary>
        /// The browser starts at dbPath; cancelling leaves both dbPath and the text box unchanged.
        /// </summary>
        private void btn_ChoicePath_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.SelectedPath = this.dbPath;
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    this.tb_Location.Text = this.dbPath = folderBrowserDialog.SelectedPath;
                }
            }
        }

        private void chb_DefPath_CheckedChanged(object sender, EventArgs e)
        {
            this.HandleSqlPath();
        }

        /// <summary>
        /// The button is disabled during the operation to block a second click, and the finally
        /// block re-enables it unless the form was already disposed.
        /// </summary>
        private void btn_Create_Click(object sender, EventArgs e)
        {
            this.btn_Create.Enabled = false;
            try
            {
                if (checkConnectionOnly)
                {
                    if (!dbControl.CheckConnectionToDB())
                    {
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                }
                else
                {
                    dbControl.Settings.IsDefaultPath = chb_DefPath.Checked;
                    dbControl.Settings.WithData = true;
                    dbControl.Settings.UseScript = true;
                    // The file paths are built from dbPath whether or not the default-path box is
                    // checked. For example, "D:\Data" and database "Sales" give
                    // "D:\Data\Sales.mdf" and "D:\Data\Sales_log.ldf".
                    dbControl.Settings.DataPath = Path.Combine(this.dbPath, dbControl.Settings.Database + ".mdf");
                    dbControl.Settings.LogPath = Path.Combine(this.dbPath, dbControl.Settings.Database + "_log.ldf");
                    dbControl.Settings.IncludeTemplateClients = chb_TemplateClients.Checked;
                    dbControl.Settings.IsSetInactiveUsers = chb_IsSetInactiveUsers.Checked;

                    if (dbControl.IsDatabaseNew)
                    {
                        if (!dbControl.CreateDB())
                        {
                            this.DialogResult = DialogResult.None;
                            return;
                        }

                        // After a successful create, the layout switches to Select before the
                        // database is checked.
                        CheckValue(false);
                    }

                    // WrongDBType is accepted like OK; any other result keeps the dialog open.
                    switch (this.dbControl.CheckDB())
                    {
                        case TzCommandError.OK:
                        case TzCommandError.WrongDBType:
                            break;
                        default:
                            this.DialogResult = DialogResult.None;
                            return;
                    }
                }

                this.DialogResult = DialogResult.OK;
            }
            finally
            {
                if (!this.IsDisposed)
                    this.btn_Create.Enabled = true;
            }
        }

        /// <summary>
        /// The control passes true when the entered name is a new database.
        /// </summary>
        private void DbControl_OnDataBaseChanged(bool value)
        {
            CheckValue(value);
        }

        /// <summary>
        /// While the control is locked, both buttons and both groups are disabled. The default-path
        /// box is enabled only for a local server, whatever the lock state.
        /// </summary>
        private void DbControl_OnLockedChanged(bool value)
        {
            this.btn_Create.Enabled = this.btn_Cancel.Enabled = 
                this.gb_Options.Enabled = this.gb_Path.Enabled = !value;
            this.chb_DefPath.Enabled = this.dbControl.IsLocal;

            if (!string.IsNullOrEmpty(this.dbControl.DataPath))
            {
                // This replaces any folder the user picked earlier with the control's data path.
                this.dbPath = this.defDBPath = this.dbControl.DataPath;
            }
        }

        /// <summary>
        /// The deleted database's name is put back into the control, and the dialog returns to the
        /// create layout so the database can be recreated under the same name.
        /// </summary>
        private void dbControl_OnDatabaseDeleted(DradeRen db)
        {
            OnDatabaseDeleted?.Invoke(db);
            this.dbControl.DataBase = db.Database;
            CheckValue(true);
        }

        /// <summary>
        /// The current name is saved before the database list is refreshed and selected again only
        /// if the refresh succeeds.
        /// </summary>
        private void DbControl_OnDataBaseRestored(bool restored)
        {
            if (restored)
            {
                string db = this.dbControl.DataBase;
                if (this.dbControl.RefreshDatabases(true))
                {
                    this.dbControl.DataBase = db;
                }
            }
        }

        /// <summary>
        /// Resetting Checked to true fires CheckedChanged only if the box was unchecked, so
        /// tb_Location is set directly beforehand.
        /// </summary>
        private void DbControl_OnErrorStateChanged(object sender, bool errorExist)
        {
            this.btn_Create.Enabled = !errorExist;
            if (!string.IsNullOrEmpty(this.dbControl.DataPath))
            {
                this.dbPath = this.defDBPath = this.dbControl.DataPath;
            }

            this.tb_Location.Text = this.dbPath;
            this.chb_DefPath.Checked = true;
        }

        #endregion

        
        #region Windows Form Designer generated code

        /// <summary>
        /// All main panels dock to Top, and the later-added controls stack higher, so dbControl
        /// (added last) sits at y=8, followed by gb_Path at 158, gb_Options at 226 and the buttons
        /// at 292, with the status strip below. btn_Create is the AcceptButton and btn_Cancel is
        /// the CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_Create = new PelriDor.TzButton();
            this.btn_ChoicePath = new PelriDor.TzButton();
            this.tb_Location = new PelriDor.TzTextBox();
            this.chb_DefPath = new PelriDor.TzCheckBox();
            this.btn_Cancel = new PelriDor.TzButton();
            this.gb_Path = new PelriDor.TzGroupBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.dbControl = new TelbeNix.Controls.DBManagementControl();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.gb_Options = new PelriDor.TzGroupBox();
            this.chb_IsSetInactiveUsers = new PelriDor.TzCheckBox();
            this.chb_TemplateClients = new PelriDor.TzCheckBox();
            this.gb_Path.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.gb_Options.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Create
            // 
            this.btn_Create.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btn_Create.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Create.Location = new System.Drawing.Point(61, 3);
            this.btn_Create.Name = "btn_Create";
            this.btn_Create.Size = new System.Drawing.Size(128, 24);
            this.btn_Create.TabIndex = 0;
            this.btn_Create.Text = "Create";
            this.btn_Create.TextID = 0;
            this.btn_Create.TooltipText = "";
            this.btn_Create.UseVisualStyleBackColor = false;
            this.btn_Create.Click += new System.EventHandler(this.btn_Create_Click);
            // 
            // btn_ChoicePath
            // 
            this.btn_ChoicePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ChoicePath.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ChoicePath.Location = new System.Drawing.Point(383, 40);
            this.btn_ChoicePath.Name = "btn_ChoicePath";
            this.btn_ChoicePath.Size = new System.Drawing.Size(26, 23);
            this.btn_ChoicePath.TabIndex = 2;
            this.btn_ChoicePath.Text = "...";
            this.btn_ChoicePath.TextID = 0;
            this.btn_ChoicePath.TooltipText = "";
            this.btn_ChoicePath.UseVisualStyleBackColor = false;
            this.btn_ChoicePath.Click += new System.EventHandler(this.btn_ChoicePath_Click);
            // 
            // tb_Location
            // 
            this.tb_Location.AllowPaste = true;
            this.tb_Location.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Location.Location = new System.Drawing.Point(19, 41);
            this.tb_Location.Name = "tb_Location";
            this.tb_Location.ReadOnly = true;
            this.tb_Location.Size = new System.Drawing.Size(358, 20);
            this.tb_Location.TabIndex = 1;
            this.tb_Location.TabStop = false;
            // 
            // chb_DefPath
            // 
            this.chb_DefPath.AutoSize = true;
            this.chb_DefPath.Location = new System.Drawing.Point(19, 19);
            this.chb_DefPath.Name = "chb_DefPath";
            this.chb_DefPath.Size = new System.Drawing.Size(85, 17);
            this.chb_DefPath.TabIndex = 0;
            this.chb_DefPath.TabStop = false;
            this.chb_DefPath.Text = "Default Path";
            this.chb_DefPath.TextID = 0;
            this.chb_DefPath.UseVisualStyleBackColor = true;
            this.chb_DefPath.CheckedChanged += new System.EventHandler(this.chb_DefPath_CheckedChanged);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(230, 3);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(128, 24);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            // 
            // gb_Path
            // 
            this.gb_Path.Controls.Add(this.chb_DefPath);
            this.gb_Path.Controls.Add(this.tb_Location);
            this.gb_Path.Controls.Add(this.btn_ChoicePath);
            this.gb_Path.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Path.Location = new System.Drawing.Point(4, 158);
            this.gb_Path.Name = "gb_Path";
            this.gb_Path.Size = new System.Drawing.Size(416, 68);
            this.gb_Path.TabIndex = 1;
            this.gb_Path.TabStop = false;
            this.gb_Path.Text = "Database Path";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btn_Create);
            this.panelButtons.Controls.Add(this.btn_Cancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelButtons.Location = new System.Drawing.Point(4, 292);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(416, 30);
            this.panelButtons.TabIndex = 3;
            // 
            // dbControl
            // 
            this.dbControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.dbControl.Location = new System.Drawing.Point(4, 8);
            this.dbControl.MinimumSize = new System.Drawing.Size(400, 150);
            this.dbControl.Name = "dbControl";
            this.dbControl.Size = new System.Drawing.Size(416, 150);
            this.dbControl.TabIndex = 0;
            this.dbControl.WithNewDB = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar});
            this.statusStrip1.Location = new System.Drawing.Point(4, 324);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(416, 22);
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBar.Visible = false;
            // 
            // gb_Options
            // 
            this.gb_Options.Controls.Add(this.chb_IsSetInactiveUsers);
            this.gb_Options.Controls.Add(this.chb_TemplateClients);
            this.gb_Options.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Options.Location = new System.Drawing.Point(4, 226);
            this.gb_Options.Name = "gb_Options";
            this.gb_Options.Size = new System.Drawing.Size(416, 66);
            this.gb_Options.TabIndex = 2;
            this.gb_Options.TabStop = false;
            this.gb_Options.Text = "Options";
            // 
            // chb_IsSetInactiveUsers
            // 
            this.chb_IsSetInactiveUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chb_IsSetInactiveUsers.AutoSize = true;
            this.chb_IsSetInactiveUsers.Location = new System.Drawing.Point(19, 43);
            this.chb_IsSetInactiveUsers.Name = "chb_IsSetInactiveUsers";
            this.chb_IsSetInactiveUsers.Size = new System.Drawing.Size(128, 17);
            this.chb_IsSetInactiveUsers.TabIndex = 1;
            this.chb_IsSetInactiveUsers.TabStop = false;
            this.chb_IsSetInactiveUsers.Text = "Set new user inactive";
            this.chb_IsSetInactiveUsers.TextID = 0;
            this.chb_IsSetInactiveUsers.UseVisualStyleBackColor = true;
            // 
            // chb_TemplateClients
            // 
            this.chb_TemplateClients.AutoSize = true;
            this.chb_TemplateClients.Location = new System.Drawing.Point(19, 19);
            this.chb_TemplateClients.Name = "chb_TemplateClients";
            this.chb_TemplateClients.Size = new System.Drawing.Size(137, 17);
            this.chb_TemplateClients.TabIndex = 0;
            this.chb_TemplateClients.TabStop = false;
            this.chb_TemplateClients.Text = "Include template clients";
            this.chb_TemplateClients.TextID = 0;
            this.chb_TemplateClients.UseVisualStyleBackColor = true;
            // 
            // TzFormCreateDB
            // 
            this.AcceptButton = this.btn_Create;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(424, 350);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.gb_Options);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.gb_Path);
            this.Controls.Add(this.dbControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(440, 360);
            this.Name = "TzFormCreateDB";
            this.Padding = new System.Windows.Forms.Padding(4, 8, 4, 4);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Database";
            this.gb_Path.ResumeLayout(false);
            this.gb_Path.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.gb_Options.ResumeLayout(false);
            this.gb_Options.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
