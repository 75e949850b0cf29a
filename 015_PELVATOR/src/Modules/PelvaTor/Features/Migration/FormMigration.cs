/*
 * Drives a wizard form that migrates accounting data from one or more source folders into a new or
 * existing client. InitForm wires the pages. The first page picks the target client and, for a new
 * client, a database server and storage that PrepareToMigration loads. The source page collects
 * the folders. Arriving on the migration page starts Migrate at once, which hands the choices to
 * the migrator together with this form. While it runs, the migrator calls back through
 * GetVatMapping and GetConvertingAccounts, which switch the wizard to a mapping page and block
 * until the user confirms or the shared cancellation token fires; DoneForm saves the choices to
 * the user configuration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Obbenix.Core.Migration;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Model.Vats;
using Obbenix.Core.Migration.Sesam.Parsers.Vats;
using PelvaTor.Features.Notifications;
using PelriDor;
using DradaVel;
using IxtaVik;
using IxtaVik.Helpers;
using static IxtaVik.TzLocalization;
using Client = DradaVel.Client;

namespace PelvaTor.Features.Migration
{
    // System.Action (nicht der Namensraum PelvaTor.Action); Konten der Migration (nicht DradaVel.Account)
    using Action = System.Action;
    using Account = Obbenix.Core.Migration.Model.Coas.Account;

    /// <summary>
    /// Implements both dialog interfaces itself so the migrator can ask the form for VAT and
    /// account decisions in the middle of a run.
    /// </summary>
    public class FormMigration : TzForm, IVatConversionTableDialog, IAccountConvertionDialog
    {
        /// <summary>
        /// Gives access to user config, the client list, the main form and query execution; every
        /// choice saved in DoneForm goes through its UserCfg.
        /// </summary>
        private TzClient _netClient;
        /// <summary>
        /// Cancels the run and any waiting dialog; Cancel(false) replaces it with a fresh source,
        /// Cancel(true) sets it to null, after which Cancel returns false.
        /// </summary>
        private CancellationTokenSource _cts;
        private MigrationView _migrationView;
        /// <summary>
        /// True only while the migration page's Next handler awaits Migrate; the cancel button and
        /// OnClosing read it to decide whether to abort instead of closing.
        /// </summary>
        private bool _isMigrationProcessing;
        /// <summary>
        /// Copied from _cts whenever it is recreated; Migrate and the dialog methods read it at
        /// call time, so a later Cancel(false) leaves a token they already captured cancelled.
        /// </summary>
        private CancellationToken _cancellationToken;
        /// <summary>
        /// VAT conversion text file passed to the migrator; starts from user config and changes
        /// only through the toolbar file dialog.
        /// </summary>
        private string _vatConversionPath;
        /// <summary>
        /// Created in code, not by the designer; ShowInfo places it in the info area after a run as
        /// the link to the log.
        /// </summary>
        private LinkLabel llLog;
        /// <summary>
        /// Set by Migrate before the run; the log link does nothing while it is empty.
        /// </summary>
        private string _logPath;
        /// <summary>
        /// Tracks whether this form last enabled the main window, so OnResize calls
        /// EnableWindowNow(true) once after a restore instead of on every resize.
        /// </summary>
        private bool _ownerEnabled;

        private IContainer components;
        private TzGroupBox gb_Source;
        private MultiPathControl multiPathControl;
        private TzGroupBox gb_Log;
        private NotificationGrid grid_Log;
        /// <summary>
        /// Anchor for info messages; its Tag holds either the click handler added by ShowInfo or
        /// the extra control placed over it, which HideInfo uses to undo that.
        /// </summary>
        private Label labelInfo;
        private Progressor progressBar;
        private TzWizard wizard;
        private TzWizardPage pageSource;
        private TzWizardPage pageMigration;
        /// <summary>
        /// Used as an info icon rather than for validation: SetError with a message shows the icon
        /// with that text as tooltip, null clears it.
        /// </summary>
        private ErrorProvider infoProvider;
        private TzWizardPage pageVatConversion;
        private TzGroupBox gb_Defaults;
        /// <summary>
        /// Client whose defaults are copied; its GUID goes to the migrator, falling back to the
        /// current client when nothing is selected.
        /// </summary>
        private TzComboBox ce_ListClient;
        private TzLabel lbl_CopyDefaultsFrom;
        private VatConversionGrid vatConversionGrid;
        private TzToolStrip toolStrip;
        private TzToolStripButton tsb_ChooseVatConvert;
        private TzWizardPage pageFirst;
        private TzGroupBox gb_DataStorage;
        private TzComboBox cb_DBStorage;
        private TzLabel lbl_DBStorage;
        private TzComboBox cb_DBServer;
        private TzLabel lbl_DBServer;
        private TzGroupBox gb_TargetClient;
        /// <summary>
        /// Index 0 is the NewClient placeholder; the remaining entries are the existing clients.
        /// </summary>
        private TzComboBox cb_TargetClient;
        private TzLabel lbl_TargetClient;
        private Panel panelVatConversion;
        private TzLabel lbl_VATPeriodName;
        private TzLabel lbl_VatPeriodConversion;
        private TzWizardPage pageAccountConvert;
        private Panel panelAccountConvert;
        private TzLabel lbl_AccountConvert;
        private AccountConvertGrid accountConvertGrid1;
        private TzGroupBox gb_UserInfo;
        private TzCheckBox chb_UserNameToBarcode;

        /// <summary>
        /// InitForm is called here, after _netClient is set, because it reads the user config and
        /// client list from it.
        /// </summary>
        public FormMigration(TzClient netClient) : base(false, true)
        {
            _netClient = netClient;
            _withTaskManager = true;
            InitForm();
        }

        /// <summary>
        /// Order matters: InitializeComponent must create the controls before any handler is
        /// attached, and the token source exists before OnShowed hands its token to the
        /// MigrationView.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();

            _cts = new CancellationTokenSource();
            _cancellationToken = _cts.Token;

            multiPathControl.OpenFileDialogInitializationHandler = dialog =>
            {
                dialog.Title = TzLocalization.CreateText(150398, "Choose Sage ini file");
                dialog.Filter = TzLocalization.CreateText(150321, "Sage ini file") + "|Sfbini.dat;mandant.xml|" +
                       TzLocalization.CreateText(150286, "All files (*.*)") + "|*.*";
            };
            // A folder is valid when it directly holds Sfbini.dat or mandant.xml; the source page
            // checks this before letting the user go on.
            multiPathControl.IsValidPathHandler = path => File.Exists(Path.Combine(path, "Sfbini.dat"))
                                                     ||
                                                     File.Exists(Path.Combine(path, "mandant.xml"));
            // Each added path row raises the minimum height by 27 pixels and each removal lowers
            // it by the same amount, so with two rows the designer's 400 becomes 454.
            multiPathControl.PathAdded += (s, e) =>
            {
                MinimumSize = new Size(MinimumSize.Width, MinimumSize.Height + 27);
                HideInfo();
            };
            multiPathControl.PathRemoved += (s, e) =>
            {
                MinimumSize = new Size(MinimumSize.Width, MinimumSize.Height - 27);
                // When the last folder is removed, the hint about adding a folder is shown again.
                if (multiPathControl.Paths.Length == 0)
                    ShowInfo(TzLocalization.Localize("ID_SAGE_MIGRATION_INFO"));
            };
            multiPathControl.SetAddPathCaption(TzLocalization.Localize("ID_SAGE_MIGRATION_ADD_FOLDER"));
            // Restores the folder DoneForm saved last time.
            multiPathControl.AddPath(_netClient.UserCfg.SageMigrationDir);

            // An existing client becomes the global client at once and hides the storage group,
            // which is shown only for a new client. This handler is attached before SelectedIndex
            // is set below, so the initial NewClient selection already runs it.
            cb_TargetClient.SelectedIndexChanged += (sender, e) =>
            {
                var client = cb_TargetClient.SelectedItem as Client;
                gb_DataStorage.Visible = client.IsNew;
                if (!client.IsNew)
                    _netClient.SetGlobalClient(client);
            };
            // Saved name of the defaults client, matched case-insensitively in the loop below.
            var netSource = _netClient.UserCfg.SageMigrationClient;

            ce_ListClient.Items.Clear();
            cb_TargetClient.Items.Clear();
            // The placeholder goes in first so that index 0 always means creating a new client.
            cb_TargetClient.Items.Add(new NewClient());
            cb_TargetClient.SelectedIndex = 0;
            foreach (var client in _netClient.Clients)
            {
                ce_ListClient.Items.Add(client);
                cb_TargetClient.Items.Add(client);
                if (client.Name.EqualNoCase(netSource))
                    ce_ListClient.SelectedItem = client;
            }

            // No saved match: take the first template client, otherwise the first entry; clients X
            // and template T with no saved name select T.
            if (ce_ListClient.SelectedItem == null && ce_ListClient.Items.Count > 0)
            {
                ce_ListClient.SelectedItem = _netClient.Clients.Where(c => c.IsTemplate).FirstOrDefault();
                if (ce_ListClient.SelectedItem == null)
                    ce_ListClient.SelectedIndex = 0;
            }

            #region Wizard page events

            // Going back to the first page hides the VAT toolbar, which belongs to the source
            // page, and restores the default Next caption.
            pageFirst.ShowFromBack +=
                (sender, e) =>
                {
                    toolStrip.Visible = false;
                    wizard.RestoreNextCaption();
                };

            // Shared by both directions so the toolbar and the migrate caption appear however the
            // source page is reached.
            EventHandler showSourceHandler =
                (sender, e) =>
                {
                    toolStrip.Visible = true;
                    wizard.SetNextCaption(TzLocalization.Localize("ID_SAGE_MIGRATION_MIGRATE"));
                };
            pageSource.ShowFromNext += showSourceHandler;
            pageSource.ShowFromBack += showSourceHandler;
            pageSource.BeforeCloseFromNext +=
                (sender, e) =>
                {
                    // Keeps the wizard on the source page while CheckIsValidPathes reports a
                    // folder that fails the validity check above.
                    if (!multiPathControl.CheckIsValidPathes())
                    {
                        e.Cancel = true;
                        return;
                    }
                    toolStrip.Visible = false;
                };
            
            // Leaving the migration page backwards undoes the finish state set after a run, so
            // another run can be started from the source page.
            pageMigration.CloseFromBack += 
                (sender, e) => {
                    wizard.RestoreNextCaption();
                    wizard.SetFinishPage(pageMigration, false);
                    wizard.CancelEnabled = true;
                    toolStrip.Visible = true;
                    HideInfo();
                };
            // Async void handler: everything set before the first await reaches the wizard
            // synchronously, so e.Cancel keeps it on this page during the run. Once a run has made
            // this page the finish page, the handler returns without cancelling.
            pageMigration.BeforeCloseFromNext +=
                async (sender, e) =>
                {
                    if (pageMigration.IsFinishPage) return;
                    e.Page = pageMigration;
                    e.Cancel = true;
                    wizard.NextEnabled = false;
                    wizard.BackEnabled = false;
                    ce_ListClient.Enabled = false;
                    progressBar.BringToFront();
                    progressBar.Visible = true;
                    // Each run starts with an empty log grid.
                    _migrationView.ClearLog();
                    _isMigrationProcessing = true;

                    try
                    {
                        await Migrate();
                    }
                    finally
                    {
                        _isMigrationProcessing = false;
                        // The form can be disposed while Migrate is awaited, so controls are
                        // touched only if it still exists.
                        if (!IsDisposed)
                        {
                            progressBar.Visible = false;
                            ce_ListClient.Enabled = true;
                            wizard.RestoreNextCaption();
                            // From here on Next acts as finish with a close caption; Cancel is
                            // disabled because nothing is running.
                            wizard.SetFinishPage(pageMigration, true);
                            wizard.NextEnabled = true;
                            wizard.BackEnabled = true;
                            wizard.CancelEnabled = false;
                            wizard.SetFinishCaption(TzLocalization.Localize("ID_CLOSE"));
                            ShowInfo(infoControl: llLog);
                        }
                    }
                };
            // Arriving on the migration page calls Next right away, which fires
            // BeforeCloseFromNext above and so starts the migration without a second click.
            pageMigration.ShowFromNext +=
                (sender, e) =>
                {
                    HideInfo();
                    wizard.Next();
                };

            #endregion

            _netClient.AllowHandle(wizard);
            wizard.SetButtonsWidth(120);
            wizard.UseProcessKeys = false;
            // During a run the cancel button aborts instead of closing: the close is vetoed and
            // DialogResult reset so the form stays open.
            wizard.CloseFromCancel += (object sender, CancelEventArgs e) =>
            {
                if (_isMigrationProcessing)
                {
                    Cancel(false);
                    e.Cancel = true;
                    DialogResult = DialogResult.None;
                }
            };

            _vatConversionPath = _netClient.UserCfg.SageVatConversionFile;
            tsb_ChooseVatConvert.ToolTipText = _vatConversionPath;
            // The chosen file is only kept in the field; DoneForm saves it to the user config.
            tsb_ChooseVatConvert.Click += (sender, e) =>
            {
                using (OpenFileDialog openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.Filter = "*.txt|*.txt";
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(_vatConversionPath);
                    // When the saved file is missing, the dialog suggests VATconv.txt in the saved
                    // folder.
                    if (!File.Exists(_vatConversionPath))
                        openFileDialog.FileName = "VATconv.txt";
                    else
                        openFileDialog.FileName = Path.GetFileName(_vatConversionPath);

                    if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        _vatConversionPath = openFileDialog.FileName;
                    }
                }
            };

            toolStrip.Visible = false;
            // Built here and not by the designer, because ShowInfo adds it to the wizard only
            // after a run; Localization sets its text.
            llLog = new LinkLabel();
            llLog.LinkBehavior = LinkBehavior.HoverUnderline;
            llLog.Height = 20;
            llLog.AutoSize = true;
            llLog.LinkClicked += (sender, e) =>
            {
                // Copies the log path to the clipboard and opens it with Process.Start.
                if (!_logPath.IsEmpty())
                {
                    Clipboard.SetText(_logPath);
                    Process.Start(_logPath);
                }
            };
        }

        /// <summary>
        /// Mixes numeric TextID resources for some labels with string keys for the rest.
        /// </summary>
        protected override void Localization()
        {
            base.Localization();
            this.Text = TzLocalization.Localize("ID_SAGE_MIGRATION_TITLE");
            gb_Defaults.TextID = 150325;
            lbl_CopyDefaultsFrom.TextID = 150326;
            lbl_DBServer.TextID = 150417;
            lbl_DBStorage.TextID = 150418;
            TzLocalization.Localize(gb_Source, "ID_SAGE_MIGRATION_SOURCE", null, false);
            TzLocalization.Localize(gb_DataStorage, "ID_SAGE_MIGRATION_DATA_STORAGE", null, false);
            TzLocalization.Localize(gb_Log, "ID_SAGE_MIGRATION_LOG", null, false);
            TzLocalization.Localize(tsb_ChooseVatConvert, "ID_SAGE_VAT_CONVERT_MENUITEM", null, false);
            TzLocalization.Localize(gb_TargetClient, "ID_SAGE_MIGRATION_GB_TARGET_CLIENT", null, false);
            TzLocalization.Localize(lbl_TargetClient, "ID_SAGE_MIGRATION_LBL_TARGET_CLIENT", null, false);
            llLog.Text = TzLocalization.Localize("ID_SAGE_MIGRATION_LOG_OPEN");
            TzLocalization.Localize(lbl_VatPeriodConversion, "ID_SAGE_MIGRATION_VAT_CONVERSION_FOR_PERIOD", null, false);
            TzLocalization.Localize(chb_UserNameToBarcode, "ID_SAGE_MIGRATION_MIGRATE_USER_TO_BARCODE", null, false);
        }

        /// <summary>
        /// A close during a run first tries to abort; the close is vetoed only when Cancel reports
        /// success.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (_isMigrationProcessing)
                if (Cancel(false))
                    e.Cancel = true;
            base.OnClosing(e);
        }

        /// <summary>
        /// Saves the first folder, the defaults client name, the SQL instance and the VAT file (or
        /// the default file name when none) for the next session. It then cancels any run and drops
        /// the token source for good.
        /// </summary>
        protected override void DoneForm()
        {
            _netClient.UserCfg.SageMigrationDir = multiPathControl.Paths.FirstOrDefault();
            _netClient.UserCfg.SageMigrationClient = ce_ListClient.SelectedItem?.ToString() ?? string.Empty;
            _netClient.UserCfg.SageMigrationSqlServer = cb_DBServer.SelectedItem?.ToString() ?? string.Empty;
            _netClient.UserCfg.SageVatConversionFile = _vatConversionPath ?? TzTypesSettings.VATConvertionsFileName;

            Cancel(true);
            base.DoneForm();
        }

        /// <summary>
        /// Minimising disables the main window; the first resize out of minimised state re-enables
        /// it, guarded by _ownerEnabled.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (_netClient != null)
            {
                if (WindowState == FormWindowState.Minimized)
                {
                    _netClient.FormMain.EnableWindowNow(false);
                    _ownerEnabled = false;
                }
                else if (!_ownerEnabled)
                {
                    _netClient.FormMain.EnableWindowNow(true);
                    _ownerEnabled = true;
                }
            }
        }

        /// <summary>
        /// Async void override: Next stays disabled until the instance and database lists arrive,
        /// and nothing more is touched if the form was closed meanwhile.
        /// </summary>
        protected override async void OnShowed(EventArgs args)
        {
            base.OnShowed(args);
            // The view gets the token that is current at this moment.
            _migrationView = new MigrationView(progressBar, grid_Log, _cancellationToken);
            wizard.NextEnabled = false;
            await PrepareToMigration();
            if (IsDisposed) return;
            wizard.NextEnabled = true;
            // Re-enables the main window and records that in _ownerEnabled so OnResize does not
            // repeat it.
            _netClient.FormMain.EnableWindow(true);
            _ownerEnabled = true;
        }

        /// <summary>
        /// Returns whether cancellation went through. If the client is busy and its Abort refuses,
        /// nothing changes. Otherwise the token is cancelled, which also ends a waiting VAT or
        /// account dialog with null through its registration, and a new source is made unless the
        /// form is closing.
        /// </summary>
        private bool Cancel(bool formClosed)
        {
            if (_cts == null) return false;
            if (_netClient.IsProcessing)
            {
                if (!_netClient.Abort(this, !formClosed))
                    return false;
            }
            _cts.Cancel();
            _cts.Dispose();
            if (formClosed)
                _cts = null;
            else
            {
                _cts = new CancellationTokenSource();
                _cancellationToken = _cts.Token;
            }
            return true;
        }

        /// <summary>
        /// Loads SQL instances and their databases in one query and closes the form if the query
        /// fails. The storage handler closes over dbs, which is filled afterwards but before the
        /// server selection at the end runs it.
        /// </summary>
        private async Task PrepareToMigration()
        {
            using (var query = new TzQuery(TzCommand.SQLINSTANCES))
            using (var result = await _netClient.TaskQuery(query))
            {
                // The form may have been closed while the query was awaited.
                if (IsDisposed) return;
                if (result.Result != TzCommandError.NONE)
                {
                    Close();
                    return;
                }
                var instances = result.DS.Tables["Instance"];
                var databases = result.DS.Tables["DB"];
                var instanceValues = new List<string>();

                List<DradeRenStorage> dbs = new List<DradeRenStorage>();
                // Rows (A,db1), (B,db2) and (b,db3) with server B list db2 and db3, because the
                // instance match ignores case, and db2 is selected.
                cb_DBServer.SelectedIndexChanged += (sender, e) =>
                {
                    string instance = cb_DBServer.Text;

                    cb_DBStorage.Items.Clear();
                    foreach (DradeRenStorage db in dbs.Where(d => d.Instance.EqualNoCase(instance)))
                        cb_DBStorage.Items.Add(db);
                    if (cb_DBStorage.Items.Count > 0)
                        cb_DBStorage.SelectedIndex = 0;
                };

                cb_DBServer.Items.Clear();
                foreach (DataRow item in instances.Rows)
                {
                    string value = item.GetSafeValue<string>("name", null);
                    instanceValues.Add(value);
                }
                cb_DBServer.Items.AddRange(instanceValues.ToArray());

                foreach (DataRow item in databases.Rows)
                {
                    var dradeRen = new DradeRenStorage
                    {
                        Instance = item.GetSafeValue<string>("instance", null),
                        Database = item.GetSafeValue<string>("database", null)
                    };
                    dbs.Add(dradeRen);
                }

                // Picks the saved instance case-insensitively, otherwise the first; setting
                // SelectedItem fills the storage combo through the handler above.
                cb_DBServer.SelectedItem = instanceValues.FirstOrDefault(i => i.EqualNoCase(_netClient.UserCfg.SageMigrationSqlServer))
                                                ?? instanceValues.FirstOrDefault();
            }
        }

        /// <summary>
        /// Replaces whatever info is shown. A message alone goes to labelInfo with the provider
        /// icon; a given control is placed where labelInfo sits and added to the wizard.
        /// </summary>
        private void ShowInfo(string msg = null, Control infoControl = null, Action clickHandler = null)
        {
            HideInfo();
            if (string.IsNullOrEmpty(msg) && infoControl == null)
                return;
            if (infoControl == null)
            {
                infoControl = labelInfo;
                if (clickHandler != null)
                {
                    // The wrapper is kept in Tag so HideInfo can unsubscribe exactly this
                    // delegate.
                    EventHandler labelInfoClick = null;
                    labelInfoClick = (_, __) =>
                    {
                        clickHandler();
                    };
                    infoControl.Click += labelInfoClick;
                    infoControl.Tag = labelInfoClick;
                }
                infoProvider.SetError(infoControl, msg);
            }
            else
            {
                infoControl.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                // Centres the control on labelInfo: a 20-pixel control over the 13-pixel label
                // moves up (20 - 13) / 2 = 3 pixels by integer division, from 305 to 302.
                infoControl.Location = new Point(labelInfo.Location.X,
                    labelInfo.Location.Y - (infoControl.Height - labelInfo.Height) / 2);
                labelInfo.Tag = infoControl;
                wizard.Controls.Add(infoControl);
            }
            if (!msg.IsEmpty())
                infoControl.Text = msg;
            infoControl.Visible = true;
            infoControl.BringToFront();
        }

        /// <summary>
        /// A visible labelInfo means a message is shown. Otherwise Tag may hold a control placed by
        /// ShowInfo, which is removed from the wizard.
        /// </summary>
        private void HideInfo()
        {
            if (labelInfo.Visible)
            {
                EventHandler eventHandler = labelInfo.Tag as EventHandler;
                if (eventHandler != null)
                    labelInfo.Click -= eventHandler;
                labelInfo.Visible = false;
                infoProvider.SetError(labelInfo, null);
            }
            else if (labelInfo.Tag is Control c)
            {
                infoProvider.SetError(c, null);
                wizard.Controls.Remove(c);
            }
        }

        /// <summary>
        /// Collects the wizard choices and passes them to the migrator, with this form serving as
        /// both the VAT and the account dialog.
        /// </summary>
        private async Task Migrate()
        {
            string[] paths = multiPathControl.Paths;
            // Log name is the first folder's last segment plus a yyMMddhhmmss timestamp, so folder
            // C:\Data\Firm1 gives Firm1- followed by 12 digits and .log.
            _logPath = TzTypesSettings.GetLogFileFullPath($"{Path.GetFileNameWithoutExtension(paths[0])}-{DateTime.Now:yyMMddhhmmss}.log", "SageMigration");
            var migrator = new SageMigrator(_netClient, _migrationView, progressBar, this, this);
            // An empty storage ID is passed when no database is selected; the defaults client
            // falls back to the current client.
            await migrator.Migrate(paths,
                                   _vatConversionPath,
                                   (cb_DBStorage.SelectedItem as DradeRenStorage)?.ID ?? string.Empty,
                                   (cb_TargetClient.SelectedItem as Client).IsNew,
                                   (ce_ListClient.SelectedItem as Client ?? _netClient.Client).GUID,
                                   _logPath, new MappingSettings(chb_UserNameToBarcode.Checked),
                                   _cancellationToken);
        }

        /// <summary>
        /// Blocks the caller until the user finishes the VAT page or the run is cancelled. It
        /// returns the grid's mapping, or null on cancellation. The page work runs as an async
        /// local function through ExecuteAction, and a TaskCompletionSource carries the answer
        /// back.
        /// </summary>
        IDictionary<string, Vat> IVatConversionTableDialog.GetVatMapping(ParsingVatPeriod period, string[] notMappedCodes, TemplateVatRate[] templateVats)
        {
            var tcs = new TaskCompletionSource<IDictionary<string, Vat>>();
            // Captured now, so a later Cancel that replaces _cts still ends this wait through the
            // old token.
            var cancellationToken = _cancellationToken;

            async void action()
            {
                DateTime dt = period.VatPeriod.DateFrom;
                // The format item has a leading space, so the label text starts with a space
                // before the day.
                lbl_VATPeriodName.Text = string.Format("{0: dd.MM.yyyy}", dt);

                string formCaption = Text;
                Action finishHandler = null;
                // Next on this page never navigates; it only finishes the dialog.
                void beforeCloseFromNextHandler(object sender, PageEventArgs e)
                {
                    e.Cancel = true;
                    finishHandler();
                };
                pageVatConversion.BeforeCloseFromNext += beforeCloseFromNextHandler;

                // finishHandler is assigned after Register, hence the null check; Register runs
                // the callback at once if the token is already cancelled.
                var registration = cancellationToken.Register(() => finishHandler?.Invoke());
                // Detaches the Next handler and disposes the registration before setting the
                // result, so neither a later Next nor a later cancellation can call SetResult a
                // second time.
                finishHandler = () =>
                {
                    pageVatConversion.BeforeCloseFromNext -= beforeCloseFromNextHandler;
                    registration.Dispose();
                    if (cancellationToken.IsCancellationRequested)
                        tcs.SetResult(null);
                    else
                    {
                        var result = vatConversionGrid.GetMappingResult();
                        tcs.SetResult(result);
                    }
                };

                Text = TzLocalization.Localize("ID_SAGE_MIGRATION_VAT_CONVERSION");
                lbl_AccountConvert.Text = TzLocalization.Localize("ID_SAGE_MIGRATION_ACCOUNT_CONVERTION_CAPTION");
                wizard.ActivatePage(pageVatConversion);
                wizard.NextEnabled = true;
                wizard.BackVisible = false;
                progressBar.Visible = false;
                wizard.SetNextCaption(TzLocalization.Localize("ID_SAGE_MIGRATION_CONVERT"));

                // The grid's callback enables or disables Next as the mapping changes.
                vatConversionGrid.FillData(notMappedCodes, templateVats, enabled =>
                {
                    wizard.NextEnabled = enabled;
                });

                // Once the answer arrives, the wizard returns to the migration page with
                // navigation locked until the run ends.
                await tcs.Task;
                Text = formCaption;
                wizard.ActivatePage(pageMigration);
                wizard.NextEnabled = false;
                wizard.BackVisible = true;
                wizard.BackEnabled = false;
                progressBar.Visible = true;
                wizard.SetNextCaption(TzLocalization.Localize("ID_SAGE_MIGRATION_MIGRATE"));
            }
            ExecuteAction(action);
            // Waits synchronously for the result set by finishHandler.
            return tcs.Task.Result;
        }

        /// <summary>
        /// Same handshake as GetVatMapping, but on the account page: returns the accounts the user
        /// checked, or null when the token was cancelled.
        /// </summary>
        IEnumerable<Account> IAccountConvertionDialog.GetConvertingAccounts(IEnumerable<Account> accounts)
        {
            var tcs = new TaskCompletionSource<IEnumerable<Account>>();
            // Captured now for the same reason as in GetVatMapping.
            var cancellationToken = _cancellationToken;

            async void action()
            {
                string formCaption = Text;
                Action finishHandler = null;
                void beforeCloseFromNextHandler(object sender, PageEventArgs e)
                {
                    e.Cancel = true;
                    finishHandler();
                };
                pageAccountConvert.BeforeCloseFromNext += beforeCloseFromNextHandler;

                // Null check needed for the same reason as in GetVatMapping: the handler is
                // assigned after Register.
                var registration = cancellationToken.Register(() => finishHandler?.Invoke());
                finishHandler = () =>
                {
                    pageAccountConvert.BeforeCloseFromNext -= beforeCloseFromNextHandler;
                    registration.Dispose();
                    if (cancellationToken.IsCancellationRequested)
                        tcs.SetResult(null);
                    else
                    {
                        var result = accountConvertGrid1.GetCheckedAccounts();
                        tcs.SetResult(result);
                    }
                };

                Text = TzLocalization.Localize("ID_SAGE_MIGRATION_ACCOUNT_CONVERTION");
                wizard.ActivatePage(pageAccountConvert);
                wizard.NextEnabled = true;
                wizard.BackVisible = false;
                progressBar.Visible = false;
                wizard.SetNextCaption(TzLocalization.Localize("ID_SAGE_MIGRATION_CONVERT"));

                accountConvertGrid1.FillAccounts(accounts);

                await tcs.Task;
                Text = formCaption;
                wizard.ActivatePage(pageMigration);
                wizard.NextEnabled = false;
                wizard.BackVisible = true;
                wizard.BackEnabled = false;
                progressBar.Visible = true;
                wizard.SetNextCaption(TzLocalization.Localize("ID_SAGE_MIGRATION_MIGRATE"));
            }
            ExecuteAction(action);
            return tcs.Task.Result;
        }

        /// <summary>
        /// Releases the designer components, including the info provider created with that
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The Pages order (first, source, migration, VAT, accounts) sets the Next
        /// sequence; in this file the VAT and account pages are shown through ActivatePage.
        /// InitForm later overrides UseProcessKeys and hides the toolbar.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMigration));
            this.gb_Source = new TzGroupBox();
            this.multiPathControl = new MultiPathControl();
            this.gb_Log = new TzGroupBox();
            this.grid_Log = new NotificationGrid();
            this.wizard = new TzWizard();
            this.pageSource = new TzWizardPage();
            this.gb_UserInfo = new TzGroupBox();
            this.chb_UserNameToBarcode = new TzCheckBox();
            this.gb_Defaults = new TzGroupBox();
            this.ce_ListClient = new TzComboBox();
            this.lbl_CopyDefaultsFrom = new TzLabel();
            this.pageFirst = new TzWizardPage();
            this.gb_DataStorage = new TzGroupBox();
            this.cb_DBStorage = new TzComboBox();
            this.lbl_DBStorage = new TzLabel();
            this.cb_DBServer = new TzComboBox();
            this.lbl_DBServer = new TzLabel();
            this.gb_TargetClient = new TzGroupBox();
            this.cb_TargetClient = new TzComboBox();
            this.lbl_TargetClient = new TzLabel();
            this.pageAccountConvert = new TzWizardPage();
            this.panelAccountConvert = new Panel();
            this.accountConvertGrid1 = new AccountConvertGrid();
            this.lbl_AccountConvert = new TzLabel();
            this.pageVatConversion = new TzWizardPage();
            this.vatConversionGrid = new VatConversionGrid();
            this.panelVatConversion = new Panel();
            this.lbl_VATPeriodName = new TzLabel();
            this.lbl_VatPeriodConversion = new TzLabel();
            this.pageMigration = new TzWizardPage();
            this.labelInfo = new Label();
            this.progressBar = new Progressor();
            this.infoProvider = new ErrorProvider(this.components);
            this.toolStrip = new TzToolStrip();
            this.tsb_ChooseVatConvert = new TzToolStripButton();
            this.gb_Source.SuspendLayout();
            this.gb_Log.SuspendLayout();
            ((ISupportInitialize)this.grid_Log).BeginInit();
            this.wizard.SuspendLayout();
            this.pageSource.SuspendLayout();
            this.gb_UserInfo.SuspendLayout();
            this.gb_Defaults.SuspendLayout();
            this.pageFirst.SuspendLayout();
            this.gb_DataStorage.SuspendLayout();
            this.gb_TargetClient.SuspendLayout();
            this.pageAccountConvert.SuspendLayout();
            this.panelAccountConvert.SuspendLayout();
            ((ISupportInitialize)this.accountConvertGrid1).BeginInit();
            this.pageVatConversion.SuspendLayout();
            ((ISupportInitialize)this.vatConversionGrid).BeginInit();
            this.panelVatConversion.SuspendLayout();
            this.pageMigration.SuspendLayout();
            ((ISupportInitialize)this.infoProvider).BeginInit();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_Source
            // 
            this.gb_Source.Controls.Add(this.multiPathControl);
            this.gb_Source.Dock = DockStyle.Fill;
            this.gb_Source.Location = new Point(0, 106);
            this.gb_Source.Name = "gb_Source";
            this.gb_Source.Padding = new Padding(3, 8, 3, 3);
            this.gb_Source.Size = new Size(850, 174);
            this.gb_Source.TabIndex = 2;
            this.gb_Source.TabStop = false;
            this.gb_Source.Text = "Source";
            this.gb_Source.TextID = 0;
            // 
            // multiPathControl
            // 
            this.multiPathControl.AutoScroll = true;
            this.multiPathControl.ColumnCount = 1;
            this.multiPathControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.multiPathControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.multiPathControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.multiPathControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.multiPathControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.multiPathControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.multiPathControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.multiPathControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.multiPathControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.multiPathControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.multiPathControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.multiPathControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.multiPathControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.multiPathControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.multiPathControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.multiPathControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.multiPathControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.multiPathControl.Dock = DockStyle.Fill;
            this.multiPathControl.Location = new Point(3, 22);
            this.multiPathControl.Margin = new Padding(0);
            this.multiPathControl.Name = "multiPathControl";
            this.multiPathControl.RowCount = 1;
            this.multiPathControl.RowStyles.Add(new RowStyle());
            this.multiPathControl.RowStyles.Add(new RowStyle());
            this.multiPathControl.RowStyles.Add(new RowStyle());
            this.multiPathControl.RowStyles.Add(new RowStyle());
            this.multiPathControl.RowStyles.Add(new RowStyle());
            this.multiPathControl.RowStyles.Add(new RowStyle());
            this.multiPathControl.RowStyles.Add(new RowStyle());
            this.multiPathControl.RowStyles.Add(new RowStyle());
            this.multiPathControl.RowStyles.Add(new RowStyle());
            this.multiPathControl.RowStyles.Add(new RowStyle());
            this.multiPathControl.RowStyles.Add(new RowStyle());
            this.multiPathControl.RowStyles.Add(new RowStyle());
            this.multiPathControl.RowStyles.Add(new RowStyle());
            this.multiPathControl.RowStyles.Add(new RowStyle());
            this.multiPathControl.RowStyles.Add(new RowStyle());
            this.multiPathControl.RowStyles.Add(new RowStyle());
            this.multiPathControl.RowStyles.Add(new RowStyle());
            this.multiPathControl.Size = new Size(844, 149);
            this.multiPathControl.TabIndex = 0;
            // 
            // gb_Log
            // 
            this.gb_Log.Controls.Add(this.grid_Log);
            this.gb_Log.Dock = DockStyle.Fill;
            this.gb_Log.Location = new Point(0, 0);
            this.gb_Log.Name = "gb_Log";
            this.gb_Log.Padding = new Padding(3, 8, 3, 3);
            this.gb_Log.Size = new Size(850, 280);
            this.gb_Log.TabIndex = 1;
            this.gb_Log.TabStop = false;
            this.gb_Log.Text = "Migration Log";
            this.gb_Log.TextID = 0;
            // 
            // grid_Log
            // 
            this.grid_Log.ActivateFirstCellOnEnter = true;
            this.grid_Log.AllowDelete = true;
            this.grid_Log.AllowDrop = true;
            this.grid_Log.AllowFiltering = true;
            this.grid_Log.AllowMultiSelect = true;
            this.grid_Log.BackColor = Color.White;
            this.grid_Log.BorderColor = SystemColors.ControlDark;
            this.grid_Log.BorderStyle = BorderStyle.FixedSingle;
            this.grid_Log.CanAddNewRow = false;
            this.grid_Log.CanSearch = false;
            this.grid_Log.ColumnBackColor = Color.LightGray;
            this.grid_Log.ConfigActive = true;
            this.grid_Log.ConfirmDelete = true;
            this.grid_Log.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_Log.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_Log.Dock = DockStyle.Fill;
            this.grid_Log.DoNotShowCaptionCreateNewRow = false;
            this.grid_Log.FirstVisibleRowNumber = 0;
            this.grid_Log.LineColor = Color.LightGray;
            this.grid_Log.Location = new Point(3, 22);
            this.grid_Log.Name = "grid_Log";
            this.grid_Log.ReadOnly = true;
            this.grid_Log.RowsCount = 0;
            this.grid_Log.RowsCountToSendRequest = 5;
            this.grid_Log.ShowExportExcel = true;
            this.grid_Log.Size = new Size(844, 255);
            this.grid_Log.Sortable = true;
            this.grid_Log.TabIndex = 0;
            this.grid_Log.UnFocusedSelectedColor = Color.Gray;
            this.grid_Log.VirtualSorting = false;
            // 
            // wizard
            // 
            this.wizard.Controls.Add(this.pageSource);
            this.wizard.Controls.Add(this.pageFirst);
            this.wizard.Controls.Add(this.pageAccountConvert);
            this.wizard.Controls.Add(this.pageVatConversion);
            this.wizard.Controls.Add(this.pageMigration);
            this.wizard.Controls.Add(this.labelInfo);
            this.wizard.Controls.Add(this.progressBar);
            this.wizard.Dock = DockStyle.Fill;
            this.wizard.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.wizard.Location = new Point(0, 25);
            this.wizard.Name = "wizard";
            this.wizard.Padding = new Padding(0, 8, 0, 0);
            this.wizard.Pages.AddRange(new TzWizardPage[] {
                this.pageFirst,
                this.pageSource,
                this.pageMigration,
                this.pageVatConversion,
                this.pageAccountConvert});
            this.wizard.Size = new Size(850, 336);
            this.wizard.TabIndex = 0;
            this.wizard.UseProcessKeys = true;
            // 
            // pageSource
            // 
            this.pageSource.Controls.Add(this.gb_Source);
            this.pageSource.Controls.Add(this.gb_UserInfo);
            this.pageSource.Controls.Add(this.gb_Defaults);
            this.pageSource.Dock = DockStyle.Fill;
            this.pageSource.IsFinishPage = false;
            this.pageSource.Location = new Point(0, 8);
            this.pageSource.Name = "pageSource";
            this.pageSource.Size = new Size(850, 280);
            this.pageSource.TabIndex = 1;
            // 
            // gb_UserInfo
            // 
            this.gb_UserInfo.Controls.Add(this.chb_UserNameToBarcode);
            this.gb_UserInfo.Dock = DockStyle.Top;
            this.gb_UserInfo.Location = new Point(0, 49);
            this.gb_UserInfo.Name = "gb_UserInfo";
            this.gb_UserInfo.Size = new Size(850, 57);
            this.gb_UserInfo.TabIndex = 4;
            this.gb_UserInfo.TabStop = false;
            this.gb_UserInfo.Text = "User information";
            this.gb_UserInfo.TextID = 0;
            // 
            // chb_UserNameToBarcode
            // 
            this.chb_UserNameToBarcode.AutoSize = true;
            this.chb_UserNameToBarcode.Location = new Point(14, 20);
            this.chb_UserNameToBarcode.Name = "chb_UserNameToBarcode";
            this.chb_UserNameToBarcode.Size = new Size(306, 17);
            this.chb_UserNameToBarcode.TabIndex = 0;
            this.chb_UserNameToBarcode.TabStop = false;
            this.chb_UserNameToBarcode.Text = "Add the username of the last editor to the \"Barcode\" field.";
            this.chb_UserNameToBarcode.TextID = 0;
            this.chb_UserNameToBarcode.UseVisualStyleBackColor = true;
            // 
            // gb_Defaults
            // 
            this.gb_Defaults.Controls.Add(this.ce_ListClient);
            this.gb_Defaults.Controls.Add(this.lbl_CopyDefaultsFrom);
            this.gb_Defaults.Dock = DockStyle.Top;
            this.gb_Defaults.Location = new Point(0, 0);
            this.gb_Defaults.Name = "gb_Defaults";
            this.gb_Defaults.Size = new Size(850, 49);
            this.gb_Defaults.TabIndex = 0;
            this.gb_Defaults.TabStop = false;
            this.gb_Defaults.Text = "Defaults";
            this.gb_Defaults.TextID = 0;
            // 
            // ce_ListClient
            // 
            this.ce_ListClient.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ce_ListClient.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ce_ListClient.IsLocalizableItems = true;
            this.ce_ListClient.Location = new Point(209, 17);
            this.ce_ListClient.Name = "ce_ListClient";
            this.ce_ListClient.Size = new Size(635, 21);
            this.ce_ListClient.TabIndex = 1;
            // 
            // lbl_CopyDefaultsFrom
            // 
            this.lbl_CopyDefaultsFrom.AutoEllipsis = true;
            this.lbl_CopyDefaultsFrom.FlatStyle = FlatStyle.System;
            this.lbl_CopyDefaultsFrom.ForeColor = Color.Black;
            this.lbl_CopyDefaultsFrom.Location = new Point(16, 20);
            this.lbl_CopyDefaultsFrom.Name = "lbl_CopyDefaultsFrom";
            this.lbl_CopyDefaultsFrom.Size = new Size(188, 18);
            this.lbl_CopyDefaultsFrom.TabIndex = 0;
            this.lbl_CopyDefaultsFrom.Text = "Copy Defaults From";
            this.lbl_CopyDefaultsFrom.TextAlign = ContentAlignment.MiddleLeft;
            this.lbl_CopyDefaultsFrom.TextID = 0;
            this.lbl_CopyDefaultsFrom.TooltipText = "";
            // 
            // pageFirst
            // 
            this.pageFirst.Controls.Add(this.gb_DataStorage);
            this.pageFirst.Controls.Add(this.gb_TargetClient);
            this.pageFirst.Dock = DockStyle.Fill;
            this.pageFirst.IsFinishPage = false;
            this.pageFirst.Location = new Point(0, 8);
            this.pageFirst.Name = "pageFirst";
            this.pageFirst.Size = new Size(850, 280);
            this.pageFirst.TabIndex = 5;
            // 
            // gb_DataStorage
            // 
            this.gb_DataStorage.Controls.Add(this.cb_DBStorage);
            this.gb_DataStorage.Controls.Add(this.lbl_DBStorage);
            this.gb_DataStorage.Controls.Add(this.cb_DBServer);
            this.gb_DataStorage.Controls.Add(this.lbl_DBServer);
            this.gb_DataStorage.Dock = DockStyle.Top;
            this.gb_DataStorage.Location = new Point(0, 49);
            this.gb_DataStorage.Name = "gb_DataStorage";
            this.gb_DataStorage.Size = new Size(850, 74);
            this.gb_DataStorage.TabIndex = 2;
            this.gb_DataStorage.TabStop = false;
            this.gb_DataStorage.Text = "Data storage";
            this.gb_DataStorage.TextID = 0;
            // 
            // cb_DBStorage
            // 
            this.cb_DBStorage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cb_DBStorage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_DBStorage.IsLocalizableItems = true;
            this.cb_DBStorage.Location = new Point(209, 43);
            this.cb_DBStorage.Name = "cb_DBStorage";
            this.cb_DBStorage.Size = new Size(635, 21);
            this.cb_DBStorage.TabIndex = 3;
            // 
            // lbl_DBStorage
            // 
            this.lbl_DBStorage.AutoEllipsis = true;
            this.lbl_DBStorage.FlatStyle = FlatStyle.System;
            this.lbl_DBStorage.ForeColor = Color.Black;
            this.lbl_DBStorage.Location = new Point(16, 46);
            this.lbl_DBStorage.Name = "lbl_DBStorage";
            this.lbl_DBStorage.Size = new Size(188, 18);
            this.lbl_DBStorage.TabIndex = 2;
            this.lbl_DBStorage.Text = "Database storage";
            this.lbl_DBStorage.TextAlign = ContentAlignment.MiddleLeft;
            this.lbl_DBStorage.TextID = 0;
            this.lbl_DBStorage.TooltipText = "";
            // 
            // cb_DBServer
            // 
            this.cb_DBServer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cb_DBServer.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_DBServer.IsLocalizableItems = true;
            this.cb_DBServer.Location = new Point(209, 17);
            this.cb_DBServer.Name = "cb_DBServer";
            this.cb_DBServer.Size = new Size(635, 21);
            this.cb_DBServer.TabIndex = 1;
            // 
            // lbl_DBServer
            // 
            this.lbl_DBServer.AutoEllipsis = true;
            this.lbl_DBServer.FlatStyle = FlatStyle.System;
            this.lbl_DBServer.ForeColor = Color.Black;
            this.lbl_DBServer.Location = new Point(16, 20);
            this.lbl_DBServer.Name = "lbl_DBServer";
            this.lbl_DBServer.Size = new Size(188, 18);
            this.lbl_DBServer.TabIndex = 0;
            this.lbl_DBServer.Text = "Database server";
            this.lbl_DBServer.TextAlign = ContentAlignment.MiddleLeft;
            this.lbl_DBServer.TextID = 0;
            this.lbl_DBServer.TooltipText = "";
            // 
            // gb_TargetClient
            // 
            this.gb_TargetClient.Controls.Add(this.cb_TargetClient);
            this.gb_TargetClient.Controls.Add(this.lbl_TargetClient);
            this.gb_TargetClient.Dock = DockStyle.Top;
            this.gb_TargetClient.Location = new Point(0, 0);
            this.gb_TargetClient.Name = "gb_TargetClient";
            this.gb_TargetClient.Size = new Size(850, 49);
            this.gb_TargetClient.TabIndex = 1;
            this.gb_TargetClient.TabStop = false;
            this.gb_TargetClient.Text = "Target Client";
            this.gb_TargetClient.TextID = 0;
            // 
            // cb_TargetClient
            // 
            this.cb_TargetClient.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cb_TargetClient.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_TargetClient.IsLocalizableItems = true;
            this.cb_TargetClient.Location = new Point(209, 17);
            this.cb_TargetClient.Name = "cb_TargetClient";
            this.cb_TargetClient.Size = new Size(635, 21);
            this.cb_TargetClient.TabIndex = 1;
            // 
            // lbl_TargetClient
            // 
            this.lbl_TargetClient.AutoEllipsis = true;
            this.lbl_TargetClient.FlatStyle = FlatStyle.System;
            this.lbl_TargetClient.ForeColor = Color.Black;
            this.lbl_TargetClient.Location = new Point(16, 20);
            this.lbl_TargetClient.Name = "lbl_TargetClient";
            this.lbl_TargetClient.Size = new Size(188, 18);
            this.lbl_TargetClient.TabIndex = 0;
            this.lbl_TargetClient.Text = "Client";
            this.lbl_TargetClient.TextAlign = ContentAlignment.MiddleLeft;
            this.lbl_TargetClient.TextID = 0;
            this.lbl_TargetClient.TooltipText = "";
            // 
            // pageAccountConvert
            // 
            this.pageAccountConvert.Controls.Add(this.panelAccountConvert);
            this.pageAccountConvert.Controls.Add(this.lbl_AccountConvert);
            this.pageAccountConvert.Dock = DockStyle.Fill;
            this.pageAccountConvert.IsFinishPage = false;
            this.pageAccountConvert.Location = new Point(0, 8);
            this.pageAccountConvert.Name = "pageAccountConvert";
            this.pageAccountConvert.Padding = new Padding(3);
            this.pageAccountConvert.Size = new Size(850, 280);
            this.pageAccountConvert.TabIndex = 6;
            // 
            // panelAccountConvert
            // 
            this.panelAccountConvert.Controls.Add(this.accountConvertGrid1);
            this.panelAccountConvert.Dock = DockStyle.Fill;
            this.panelAccountConvert.Location = new Point(3, 23);
            this.panelAccountConvert.Name = "panelAccountConvert";
            this.panelAccountConvert.Padding = new Padding(0, 3, 0, 0);
            this.panelAccountConvert.Size = new Size(844, 254);
            this.panelAccountConvert.TabIndex = 0;
            // 
            // accountConvertGrid1
            // 
            this.accountConvertGrid1.ActivateFirstCellOnEnter = true;
            this.accountConvertGrid1.AllowDelete = true;
            this.accountConvertGrid1.AllowDrop = true;
            this.accountConvertGrid1.AllowFiltering = true;
            this.accountConvertGrid1.AllowMultiSelect = true;
            this.accountConvertGrid1.BackColor = Color.White;
            this.accountConvertGrid1.BorderColor = Color.Black;
            this.accountConvertGrid1.BorderStyle = BorderStyle.FixedSingle;
            this.accountConvertGrid1.CanAddNewRow = false;
            this.accountConvertGrid1.CanSearch = false;
            this.accountConvertGrid1.ColumnBackColor = Color.LightGray;
            this.accountConvertGrid1.ConfigActive = true;
            this.accountConvertGrid1.ConfirmDelete = true;
            this.accountConvertGrid1.CopyCellVisibleWhenCreateNewRow = false;
            this.accountConvertGrid1.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.accountConvertGrid1.Dock = DockStyle.Fill;
            this.accountConvertGrid1.DoNotShowCaptionCreateNewRow = false;
            this.accountConvertGrid1.FirstVisibleRowNumber = 0;
            this.accountConvertGrid1.LineColor = Color.LightGray;
            this.accountConvertGrid1.Location = new Point(0, 3);
            this.accountConvertGrid1.Name = "accountConvertGrid1";
            this.accountConvertGrid1.ReadOnly = false;
            this.accountConvertGrid1.RowsCount = 0;
            this.accountConvertGrid1.RowsCountToSendRequest = 5;
            this.accountConvertGrid1.ShowExportExcel = true;
            this.accountConvertGrid1.Size = new Size(844, 251);
            this.accountConvertGrid1.Sortable = true;
            this.accountConvertGrid1.TabIndex = 0;
            this.accountConvertGrid1.UnFocusedSelectedColor = Color.Gray;
            this.accountConvertGrid1.VirtualSorting = false;
            // 
            // lbl_AccountConvert
            // 
            this.lbl_AccountConvert.AutoEllipsis = true;
            this.lbl_AccountConvert.Dock = DockStyle.Top;
            this.lbl_AccountConvert.Location = new Point(3, 3);
            this.lbl_AccountConvert.Name = "lbl_AccountConvert";
            this.lbl_AccountConvert.Padding = new Padding(0, 0, 0, 3);
            this.lbl_AccountConvert.Size = new Size(844, 20);
            this.lbl_AccountConvert.TabIndex = 1;
            this.lbl_AccountConvert.Text = "Some nominal accounts are in foreign currency, do you want to change currency";
            this.lbl_AccountConvert.TextID = 0;
            this.lbl_AccountConvert.TooltipText = "";
            // 
            // pageVatConversion
            // 
            this.pageVatConversion.Controls.Add(this.vatConversionGrid);
            this.pageVatConversion.Controls.Add(this.panelVatConversion);
            this.pageVatConversion.Dock = DockStyle.Fill;
            this.pageVatConversion.IsFinishPage = false;
            this.pageVatConversion.Location = new Point(0, 8);
            this.pageVatConversion.Name = "pageVatConversion";
            this.pageVatConversion.Padding = new Padding(3);
            this.pageVatConversion.Size = new Size(850, 280);
            this.pageVatConversion.TabIndex = 4;
            // 
            // vatConversionGrid
            // 
            this.vatConversionGrid.ActivateFirstCellOnEnter = true;
            this.vatConversionGrid.AllowDelete = true;
            this.vatConversionGrid.AllowDrop = true;
            this.vatConversionGrid.AllowFiltering = true;
            this.vatConversionGrid.AllowMultiSelect = true;
            this.vatConversionGrid.BackColor = Color.White;
            this.vatConversionGrid.BorderColor = SystemColors.ActiveBorder;
            this.vatConversionGrid.BorderStyle = BorderStyle.FixedSingle;
            this.vatConversionGrid.CanAddNewRow = false;
            this.vatConversionGrid.CanSearch = false;
            this.vatConversionGrid.ColumnBackColor = Color.LightGray;
            this.vatConversionGrid.ConfigActive = true;
            this.vatConversionGrid.ConfirmDelete = true;
            this.vatConversionGrid.CopyCellVisibleWhenCreateNewRow = false;
            this.vatConversionGrid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.vatConversionGrid.Dock = DockStyle.Fill;
            this.vatConversionGrid.DoNotShowCaptionCreateNewRow = false;
            this.vatConversionGrid.FirstVisibleRowNumber = 0;
            this.vatConversionGrid.LineColor = Color.LightGray;
            this.vatConversionGrid.Location = new Point(3, 23);
            this.vatConversionGrid.Name = "vatConversionGrid";
            this.vatConversionGrid.Padding = new Padding(2);
            this.vatConversionGrid.ReadOnly = false;
            this.vatConversionGrid.RowsCount = 0;
            this.vatConversionGrid.RowsCountToSendRequest = 5;
            this.vatConversionGrid.ShowExportExcel = true;
            this.vatConversionGrid.Size = new Size(844, 254);
            this.vatConversionGrid.Sortable = true;
            this.vatConversionGrid.TabIndex = 1;
            this.vatConversionGrid.UnFocusedSelectedColor = Color.Gray;
            this.vatConversionGrid.VirtualSorting = false;
            // 
            // panelVatConversion
            // 
            this.panelVatConversion.Controls.Add(this.lbl_VATPeriodName);
            this.panelVatConversion.Controls.Add(this.lbl_VatPeriodConversion);
            this.panelVatConversion.Dock = DockStyle.Top;
            this.panelVatConversion.Location = new Point(3, 3);
            this.panelVatConversion.Name = "panelVatConversion";
            this.panelVatConversion.Padding = new Padding(4, 0, 4, 0);
            this.panelVatConversion.Size = new Size(844, 20);
            this.panelVatConversion.TabIndex = 3;
            // 
            // lbl_VATPeriodName
            // 
            this.lbl_VATPeriodName.AutoEllipsis = true;
            this.lbl_VATPeriodName.AutoSize = true;
            this.lbl_VATPeriodName.Dock = DockStyle.Left;
            this.lbl_VATPeriodName.FlatStyle = FlatStyle.System;
            this.lbl_VATPeriodName.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lbl_VATPeriodName.ForeColor = Color.Black;
            this.lbl_VATPeriodName.Location = new Point(70, 0);
            this.lbl_VATPeriodName.Name = "lbl_VATPeriodName";
            this.lbl_VATPeriodName.Size = new Size(38, 13);
            this.lbl_VATPeriodName.TabIndex = 3;
            this.lbl_VATPeriodName.Text = "NAME";
            this.lbl_VATPeriodName.TextAlign = ContentAlignment.MiddleLeft;
            this.lbl_VATPeriodName.TextID = 0;
            this.lbl_VATPeriodName.TooltipText = "";
            // 
            // lbl_VatPeriodConversion
            // 
            this.lbl_VatPeriodConversion.AutoEllipsis = true;
            this.lbl_VatPeriodConversion.AutoSize = true;
            this.lbl_VatPeriodConversion.Dock = DockStyle.Left;
            this.lbl_VatPeriodConversion.FlatStyle = FlatStyle.System;
            this.lbl_VatPeriodConversion.ForeColor = Color.Black;
            this.lbl_VatPeriodConversion.Location = new Point(4, 0);
            this.lbl_VatPeriodConversion.Name = "lbl_VatPeriodConversion";
            this.lbl_VatPeriodConversion.Size = new Size(66, 13);
            this.lbl_VatPeriodConversion.TabIndex = 2;
            this.lbl_VatPeriodConversion.Text = "VAT Period: ";
            this.lbl_VatPeriodConversion.TextAlign = ContentAlignment.MiddleLeft;
            this.lbl_VatPeriodConversion.TextID = 0;
            this.lbl_VatPeriodConversion.TooltipText = "";
            // 
            // pageMigration
            // 
            this.pageMigration.Controls.Add(this.gb_Log);
            this.pageMigration.Dock = DockStyle.Fill;
            this.pageMigration.IsFinishPage = false;
            this.pageMigration.Location = new Point(0, 8);
            this.pageMigration.Name = "pageMigration";
            this.pageMigration.Size = new Size(850, 280);
            this.pageMigration.TabIndex = 2;
            // 
            // labelInfo
            // 
            this.labelInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelInfo.AutoSize = true;
            this.labelInfo.Location = new Point(28, 305);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new Size(25, 13);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "info";
            // 
            // progressBar
            // 
            this.progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.progressBar.CustomText = null;
            this.progressBar.DisplayStyle = ProgressBarDisplayText.CustomText;
            this.progressBar.Location = new Point(14, 300);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(360, 22);
            this.progressBar.TabIndex = 1;
            this.progressBar.UseTimer = false;
            this.progressBar.Value = 85;
            this.progressBar.Visible = false;
            // 
            // infoProvider
            // 
            this.infoProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.infoProvider.ContainerControl = this;
            this.infoProvider.Icon = (Icon)resources.GetObject("infoProvider.Icon");
            this.infoProvider.RightToLeft = true;
            // 
            // toolStrip
            // 
            this.toolStrip.ConfigActive = true;
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
                this.tsb_ChooseVatConvert});
            this.toolStrip.Location = new Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new Size(850, 25);
            this.toolStrip.TabIndex = 1;
            this.toolStrip.Text = "tzToolStrip1";
            this.toolStrip.TextID = -1;
            // 
            // tsb_ChooseVatConvert
            // 
            this.tsb_ChooseVatConvert.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsb_ChooseVatConvert.Image = (Image)resources.GetObject("tsb_ChooseVatConvert.Image");
            this.tsb_ChooseVatConvert.ImageTransparentColor = Color.Magenta;
            this.tsb_ChooseVatConvert.Name = "tsb_ChooseVatConvert";
            this.tsb_ChooseVatConvert.Size = new Size(107, 22);
            this.tsb_ChooseVatConvert.Text = "Vat conversion file";
            this.tsb_ChooseVatConvert.TextID = -1;
            this.tsb_ChooseVatConvert.UseSelfToolTip = false;
            // 
            // FormMigration
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(850, 361);
            this.Controls.Add(this.wizard);
            this.Controls.Add(this.toolStrip);
            this.MinimumSize = new Size(866, 400);
            this.Name = "FormMigration";
            this.Text = "Sage Migration";
            this.gb_Source.ResumeLayout(false);
            this.gb_Log.ResumeLayout(false);
            ((ISupportInitialize)this.grid_Log).EndInit();
            this.wizard.ResumeLayout(false);
            this.wizard.PerformLayout();
            this.pageSource.ResumeLayout(false);
            this.gb_UserInfo.ResumeLayout(false);
            this.gb_UserInfo.PerformLayout();
            this.gb_Defaults.ResumeLayout(false);
            this.pageFirst.ResumeLayout(false);
            this.gb_DataStorage.ResumeLayout(false);
            this.gb_TargetClient.ResumeLayout(false);
            this.pageAccountConvert.ResumeLayout(false);
            this.panelAccountConvert.ResumeLayout(false);
            ((ISupportInitialize)this.accountConvertGrid1).EndInit();
            this.pageVatConversion.ResumeLayout(false);
            ((ISupportInitialize)this.vatConversionGrid).EndInit();
            this.panelVatConversion.ResumeLayout(false);
            this.panelVatConversion.PerformLayout();
            this.pageMigration.ResumeLayout(false);
            ((ISupportInitialize)this.infoProvider).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Placeholder at index 0 of the target combo; its ToString supplies the localized text the
        /// combo shows for it.
        /// </summary>
        private class NewClient : Client
        {
            public override string ToString()
            {
                return TzLocalization.Localize("ID_NEW_CLIENT");
            }
        }
    }
}
