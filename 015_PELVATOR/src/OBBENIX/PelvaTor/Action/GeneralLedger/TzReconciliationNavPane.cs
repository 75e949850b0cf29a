/*
 * Provides the side pane and toolbar for reconciling camt bank reports against the books. It shows
 * one of two data views, chosen by `ReconciliationWithoutSubledgers`: an accounting
 * synchronization control or a reconciliation grid. A repository, a synchronizer and a
 * reconciliation manager share one camt repository and one bank account loader. Every selection
 * control (bank account, period, processed state, report type) ends in `LoadCamtReports`, which
 * asks the manager for reports behind a locking progress overlay. The manager's `EventLocker`
 * suppresses those reloads during batch setup, and `CancelAndTakeToken` runs before each operation
 * so the newest request supersedes older ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Obbenix.Core.Common.DTO;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using SelviRel;
using PelvaTor.Classes.Reconciliation;
using PelvaTor.Reconciliation;
using DradeRia.PaymentOrder;
using PelriDor;
using IxtaVik;
using IxtaVik.Interfaces;
using TextField = Obbenix.Core.Common.DTO.CamtReports.TextField;

namespace PelvaTor.Action.GeneralLedger
{
    /// <summary>
    /// Pane whose mode lifecycle is paired: `InitMode` creates the toolbar, data view and services,
    /// and `DoneMode` unsubscribes, cancels and disposes them again so the pair can be repeated.
    /// </summary>
    public class TzReconciliationNavPane : TzNavPane
    {
        private TzToolStrip toolbar;

        private TzToolStripDropDownButton btn_SynchronizeCustom;
        private TzToolStripButton btn_Synchronize;
        private TzToolStripButton btn_LoadFromFile;
        private TzToolStripButton btn_ParseFile;
        private TzToolStripButton btn_AutoResolve;

        private ToolStripSeparator mi_ParseSeparator;
        private ToolStripSeparator mi_ResolveSeparator;

        private TzToolStripDropDownButton tsb_Options;
        private TzMenuItem mi_AutoConfirm;
        private TzMenuItem mi_ShowBalanceErrors;

        private Label label;
        private TzLabel lblInfo;
        /// <summary>
        /// Text field layout of the selected bank account, taken from its public settings or the
        /// defaults; it starts empty and is replaced on every bank account change.
        /// </summary>
        private TextField[] _textFields = Array.Empty<TextField>();
        /// <summary>
        /// The instance handed to the repository in `InitMode`; the bank account handler overwrites
        /// its `TextFields` in place, so the repository parses with the current account's fields
        /// without being rebuilt.
        /// </summary>
        private CamtParsingSettings camtParsingSettings;

        /// <summary>
        /// Shared by the synchronizer and the manager; its `IsAnyHaveBankConnectionSettings`
        /// decides whether Synchronize is enabled.
        /// </summary>
        private IBankAccountsLoader bankAccountsLoader;

        private ICamtReportRepository camtRepository;
        private ICamtReportSynchronizer camtReportSynchronizer;
        private IReconciliationManager reconciliationManager;

        /// <summary>
        /// At most one of this and `camtGrid` is non-null after `InitMode`; the null checks
        /// throughout the class branch on which view is active.
        /// </summary>
        private AccountingSynchronization.AccountingSynchronizationControl accSyncControl;
        private ReconciliationGrid camtGrid;

        private System.ComponentModel.IContainer components;

        #region ** GUI controls **

        private TableLayoutPanel tableLayoutPanel;
        private Panel panelBA;
        private TzComboBox cb_BankAccount;
        private Panel panelProcessing;
        private TzRadioButton rb_Unprocessed;
        private TzLabel lbl_CashManagementReports;
        private Panel panelPeriod;
        private TzLabel lbl_ReportPeriod;
        private TzComboBox cb_Period;
        private Panel panelOrientation;
        private Panel panel2;
        private Panel panel_cbBankAccount;
        private Panel panel1;
        private TzRadioButton rb_DebitCreditNote;
        private TzRadioButton rb_AccStatement;
        private TzRadioButton rb_Intraday;
        private TzLabel lbl_ReportType;
        private Panel panel3;
        private TzRadioButton rb_All;
        private Label lbl_AccountIban;
        private Panel panel4;
        private Panel panel_cbPeriod;
        private Label lbl_AccountBalance;

        #endregion

        /// <summary>
        /// Performs no setup; the constructor below passes the UI, the reconciliation mode and the
        /// help topic to the base class.
        /// </summary>
        public TzReconciliationNavPane()
        {
        }

        public TzReconciliationNavPane(UI ui)
            : base(ui, ModeActionEnum.Reconciliation, TzLicenseItemType.none, TzAccessArea.none,
                  TzHelpTopic.OBBENIX_LIVE_GENERALLEDGER_X_RECONCILIATION)
        {
        }

        /// <summary>
        /// Locks user input and shows `lblInfo` with the given text while the task runs; the
        /// finally block hides the label and unlocks even when the task throws, and the exception
        /// then reaches the caller. The result is true whenever the task completes, never false. A
        /// null text becomes an empty label.
        /// </summary>
        private async Task<bool> ProgressStatus(string text, Task task)
        {
            text = text ?? String.Empty;
            client.UserLocker.Lock();
            lblInfo.Text = text;
            lblInfo.Visible = true;
            // `lblInfo` is added to the data pane before the grid or sync control, so it must be
            // brought to the front to cover them.
            lblInfo.BringToFront();
            try
            {
                await task;
            }
            finally
            {
                lblInfo.Visible = false;
                client.UserLocker.Unlock();
            }

            return true;
        }

        #region ** ManagerBase **

        /// <summary>
        /// Designer controls only exist after `InitializeComponent`; the IBAN and balance labels
        /// are cleared so their design placeholders do not show before an account is selected.
        /// </summary>
        protected override void InitControl()
        {
            base.InitControl();

            InitializeComponent();

            lbl_AccountBalance.Text = String.Empty;
            lbl_AccountIban.Text = String.Empty;
        }

        protected override void Localization()
        {
            base.Localization();

            TextID = 318300;

            lbl_ReportPeriod.Localize();
            lbl_CashManagementReports.Localize();
            lbl_ReportType.Localize();
            rb_All.Localize();
            rb_Unprocessed.Localize();
            rb_AccStatement.Localize();
            rb_DebitCreditNote.Localize();
        }

        /// <summary>
        /// Order matters here: the repository is built first because the sync control, synchronizer
        /// and manager all take it, and the manager's events are subscribed before
        /// `InitCamtReports` so the first load reaches the handlers. Being async void, the method
        /// returns to its caller at the first real await inside `InitCamtReports`.
        /// </summary>
        protected override async void InitMode()
        {
            base.InitMode();

            camtRepository = new CamtReportRepository(client,
                camtParsingSettings = new CamtParsingSettings(client.ClientCfg.CamtValueDateAsDocDate, _textFields));

            // Only one data view is built per activation; switching views requires a full
            // `DoneMode`/`InitMode` cycle.
            if (client.ClientCfg.ReconciliationWithoutSubledgers)
            {
                accSyncControl = new AccountingSynchronization.AccountingSynchronizationControl();
                accSyncControl.CamtReportRepository = camtRepository;
                accSyncControl.SetMode(AccountingSynchronization.SyncManagerMode.CamtReports);

                accSyncControl.Size = Parent.DataPaneSize;
                accSyncControl.Dock = DockStyle.Fill;
                accSyncControl.Synchronized += AccSyncControl_Synchronized;
            }
            else
            {
                camtGrid = new ReconciliationGrid();
                camtGrid.Size = Parent.DataPaneSize;
                camtGrid.Dock = DockStyle.Fill;

                // Flips the configuration to the subledger-less view and rebuilds the pane, so
                // this grid is disposed and an accounting sync control takes its place.
                camtGrid.OnAccSync +=
                    () =>
                    {
                        client.ClientCfg.ReconciliationWithoutSubledgers = true;
                        DoneMode();
                        InitMode();
                    };
            }

            mi_AutoConfirm = new TzMenuItem();
            mi_AutoConfirm.Text = TzLocalization.Localize("Enable auto confirn");
            mi_AutoConfirm.CheckOnClick = true;
            mi_AutoConfirm.CheckedChanged += chb_AutoConfirm_CheckedChanged;

            mi_ShowBalanceErrors = new TzMenuItem();
            mi_ShowBalanceErrors.Text = TzLocalization.Localize("Show balance errors");
            mi_ShowBalanceErrors.CheckOnClick = true;
            mi_ShowBalanceErrors.CheckedChanged += chb_ShowBalances_CheckedChanged;

            var mi_SynchronizeWithDates = new TzMenuItem("Synchronize all reports");
            mi_SynchronizeWithDates.Localize("ID_SYNCHRONIZE_ALL_REPORTS");

            // Both synchronize entries are disabled while a sync runs so two syncs cannot overlap;
            // the `IsDisposed` check covers a pane torn down during the await.
            mi_SynchronizeWithDates.Click +=
               async (s, e) =>
               {
                   btn_Synchronize.Enabled = false;
                   mi_SynchronizeWithDates.Enabled = false;

                   try
                   {
                       await SynchronizeBankCamtReports(true);
                   }
                   finally
                   {
                       if (!IsDisposed)
                       {
                           btn_Synchronize.Enabled = true;
                           mi_SynchronizeWithDates.Enabled = true;
                       }
                   }
               };

            // A drop-down with empty text next to Synchronize, holding only the item that
            // synchronizes over the whole fiscal year.
            btn_SynchronizeCustom = new TzToolStripDropDownButton("");
            btn_SynchronizeCustom.DropDownItems.Add(mi_SynchronizeWithDates);

            btn_Synchronize = new TzToolStripButton("Synchronize");
            btn_Synchronize.Click +=
               async (s, e) =>
               {
                   btn_Synchronize.Enabled = false;
                   mi_SynchronizeWithDates.Enabled = false;

                   try
                   {
                       await SynchronizeBankCamtReports(false);
                   }
                   finally
                   {
                       if (!IsDisposed)
                       {
                           btn_Synchronize.Enabled = true;
                           mi_SynchronizeWithDates.Enabled = true;
                       }
                   }
               };
            btn_Synchronize.TextID = 318364;

            btn_LoadFromFile = new TzToolStripButton("Load From File",
                new EventHandler(btn_LoadStatements_Click));
            btn_LoadFromFile.TextID = 318356;

            // Created here but added to the toolbar only by `OnDebugModeChanged` while debug mode
            // is on, together with `mi_ParseSeparator`.
            btn_ParseFile = new TzToolStripButton("Parse File",
                new EventHandler(btn_ParseFile_Click));
            btn_ParseFile.TextID = 0;

            mi_ParseSeparator = new ToolStripSeparator();

            // The separator and the auto-resolve button stay hidden until `OnCamtDataLoaded` sets
            // them from the view model.
            mi_ResolveSeparator = new ToolStripSeparator();
            mi_ResolveSeparator.Visible = false;

            btn_AutoResolve = new TzToolStripButton();
            btn_AutoResolve.Visible = false;
            btn_AutoResolve.Localize("Auto resolve");
            btn_AutoResolve.Click += btn_AutoResolve_Click;

            tsb_Options = new TzToolStripDropDownButton();
            tsb_Options.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsb_Options.Image = Properties.Resources.settings;
            tsb_Options.Name = "tsb_Options";
            tsb_Options.ShowDropDownArrow = false;
            tsb_Options.Text = "Options";
            tsb_Options.DropDownItems.AddRange(new[] { mi_ShowBalanceErrors, mi_AutoConfirm });

            toolbar = new TzToolStrip("Reconciliation");
            toolbar.Name = "ToolBar";
            toolbar.TextID = 0;

            toolbar.Items.Add(btn_Synchronize);
            toolbar.Items.Add(btn_SynchronizeCustom);
            toolbar.Items.Add(new ToolStripSeparator());
            toolbar.Items.Add(btn_LoadFromFile);
            toolbar.Items.Add(new ToolStripSeparator());
            toolbar.Items.Add(btn_AutoResolve);
            toolbar.Items.Add(mi_ResolveSeparator);
            toolbar.Items.Add(tsb_Options);

            lblInfo = new TzLabel();
            lblInfo.Text = "Loading...";
            lblInfo.TextID = 520066;
            lblInfo.AutoSize = false;
            lblInfo.Dock = DockStyle.Fill;
            lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblInfo.Font = new System.Drawing.Font(lblInfo.Font.FontFamily, 24);
            lblInfo.Visible = false;
            lblInfo.ForeColor = System.Drawing.Color.Gray;

            // The overlay label is added before the data view, which is why `ProgressStatus`
            // brings it to the front.
            Parent.AddBar(toolbar);
            Parent.DataControlAdd(lblInfo);

            if (accSyncControl is not null)
            {
                Parent.DataControlAdd(accSyncControl);
            }
            else if (camtGrid is not null)
            {
                Parent.DataControlAdd(camtGrid);
            }

            bankAccountsLoader = new BankAccountsLoader();

            camtReportSynchronizer = new CamtReportSynchronizer(client, this, bankAccountsLoader, camtRepository);

            // The manager receives a factory rather than the shared settings, so every call builds
            // fresh settings from whatever `_textFields` holds at that moment.
            reconciliationManager = new ReconciliationManager(
                client,
                FindForm(),
                bankAccountsLoader,
                camtRepository,
                () => new CamtParsingSettings(client.ClientCfg.CamtValueDateAsDocDate, _textFields));

            reconciliationManager.CamtDataLoaded += OnCamtDataLoaded;
            reconciliationManager.CamtReportParsed += OnCamtReportParsed;

            // The selection panel is shown before the first load so its controls exist while
            // `InitCamtReports` fills them.
            SetPanelVisible(true);
            await InitCamtReports();
        }

        /// <summary>Zeigt bzw. verbirgt die Auswahl der Seite (Bankkonto, Zeitraum, Ansicht), solange sie aktiv ist.</summary>
        private void SetPanelVisible(bool visible)
        {
            m_Panel.Visible = visible;
        }

        /// <summary>
        /// Unsubscribes from the manager first, then locks its events and cancels the running
        /// operation, so a load still in flight neither raises events nor triggers reloads into
        /// controls that are about to be disposed. The grid saves its configuration before removal,
        /// and the manager is disposed last because the steps above still use it.
        /// </summary>
        protected override void DoneMode()
        {
            SetPanelVisible(false);

            if (reconciliationManager is not null)
            {
                reconciliationManager.CamtDataLoaded -= OnCamtDataLoaded;
                reconciliationManager.CamtReportParsed -= OnCamtReportParsed;

                // This lock is not released here; the manager is disposed and cleared at the end
                // of this method.
                reconciliationManager.EventLocker.Lock();
                reconciliationManager.CancelAndTakeToken();
            }

            if (toolbar is not null)
            {
                Parent.RemoveBar(toolbar);

                toolbar.Dispose();
                toolbar = null;
            }

            if (camtGrid is not null)
            {
                camtGrid.SaveConfig(false);
                Parent.DataControlRemove(camtGrid, false);

                camtGrid.Dispose();
                camtGrid = null;
            }

            if (accSyncControl is not null)
            {
                accSyncControl.Synchronized -= AccSyncControl_Synchronized;

                Parent.DataControlRemove(accSyncControl, false);

                accSyncControl.Dispose();
                accSyncControl = null;
            }

            if (label is not null)
            {
                Parent.DataControlRemove(label);
                label.Dispose();
                label = null;
            }
            if (lblInfo is not null)
            {
                Parent.DataControlRemove(lblInfo);
                lblInfo.Dispose();
                lblInfo = null;
            }

            if (reconciliationManager is not null)
            {
                reconciliationManager.Dispose();
                reconciliationManager = null;
            }

            base.DoneMode();
        }

        /// <summary>
        /// Everything in `InitMode` is bound to the client, so a selected pane is rebuilt
        /// completely; an unselected pane builds fresh on its next `InitMode`.
        /// </summary>
        protected override void OnClientChanged()
        {
            base.OnClientChanged();

            if (Selected)
            {
                DoneMode();
                InitMode();
            }
        }

        /// <summary>
        /// Periods are derived from the fiscal year in `FillPeriods`, so the whole selection and
        /// report list is rebuilt.
        /// </summary>
        protected override async void OnFiscalYearChanged()
        {
            base.OnFiscalYearChanged();

            accSyncControl?.RefreshVat();

            await InitCamtReports();
        }

        protected override async void OnVatPeriodChanged()
        {
            base.OnVatPeriodChanged();

            accSyncControl?.RefreshVat();

            await InitCamtReports();
        }

        /// <summary>
        /// The `Contains` checks make this idempotent, so repeated calls, including the one in
        /// `InitCamtReports`, never add the button twice. The toolbar must already exist.
        /// </summary>
        protected override void OnDebugModeChanged()
        {
            if (TzTypesSettings.isDebugMode)
            {
                if (!toolbar.Items.Contains(btn_ParseFile))
                {
                    toolbar.Items.Add(mi_ParseSeparator);
                    toolbar.Items.Add(btn_ParseFile);
                }
            }
            else
            {
                if (toolbar.Items.Contains(btn_ParseFile))
                {
                    toolbar.Items.Remove(mi_ParseSeparator);
                    toolbar.Items.Remove(btn_ParseFile);
                }
            }
        }

        protected override bool OnCancelChangeMode()
        {
            return CancelNeeded();
        }

        #endregion

        /// <summary>
        /// Returns true only when the accounting sync control has unsaved changes and the user
        /// answers Yes, in which case applying those changes is scheduled. In grid view, or without
        /// changes, it returns false without asking.
        /// </summary>
        private bool CancelNeeded()
        {
            var result = false;

            if (accSyncControl is not null)
            {
                if (accSyncControl.HasChanges)
                {
                    result = MessageBox.Show(this, TzLocalization.Localize("ID_CHANGES_WILL_BE_LOST"),
                        TzLocalization.Localize("ID_WARNING"),
                        MessageBoxButtons.YesNo) == DialogResult.Yes;

                    if (result)
                    {
                        ApplyChanges();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// `Task.Yield` lets `CancelNeeded` return before the changes are applied; the control may
        /// have been removed by then, hence the checks.
        /// </summary>
        private async void ApplyChanges()
        {
            await Task.Yield();

            if ((accSyncControl is not null) && !IsDisposed)
            {
                accSyncControl.ApplyChanges();
            }
        }

        /// <summary>
        /// The first entry is the whole fiscal year, followed by one entry per month from
        /// `DateFrom` up to, but not including, `DateUntil`. If today lies within the client's
        /// default dates, the first month starting on or after `dt1` is selected; otherwise the
        /// whole year is. For example, if `dt1` falls on day 15 of the third month, that month's
        /// entry starts before it, so the fourth month is chosen. If no month qualifies, nothing is
        /// selected.
        /// </summary>
        private void FillPeriods()
        {
            client.DefaultDates(out var dt1, out var dt2);

            var useDefault = DateTime.Now >= dt1 && DateTime.Now <= dt2;

            // After `Clear` no item is selected, which the `SelectedItem == null` test below
            // relies on; the resulting `SelectedIndexChanged` is ignored by its null guard.
            cb_Period.Items.Clear();

            var defaultPeriod = new ReconciliationPeriod(client.FiscalYear.DateFrom, client.FiscalYear.DateUntil);
            cb_Period.Items.Add(defaultPeriod);

            if (!useDefault)
            {
                cb_Period.SelectedItem = defaultPeriod;
            }

            for (var dt = client.FiscalYear.DateFrom; dt < client.FiscalYear.DateUntil; dt = dt.AddMonths(1))
            {
                var period = new ReconciliationPeriod(dt, default);

                _ = cb_Period.Items.Add(period);

                if (useDefault && (cb_Period.SelectedItem == null) && period.DateFrom >= dt1.Date)
                {
                    cb_Period.SelectedItem = period;
                }
            }
        }

        /// <summary>
        /// Called while `EventLocker` is locked. Setting `Checked` fires the menu handlers, which
        /// write the same values back to the user configuration, and their reload attempt is
        /// suppressed.
        /// </summary>
        private void LoadSettings()
        {
            rb_All.Checked = false;
            rb_Unprocessed.Checked = true;

            mi_AutoConfirm.Checked = client.UserClientCfg.ReconcilationAutoConfirm;
            mi_ShowBalanceErrors.Checked = client.UserClientCfg.ReconcilationShowBalanceErrors;

            reconciliationManager.ReconciliationViewModel.ShowBalanceErrors = client.UserClientCfg.ReconcilationShowBalanceErrors;
        }

        /// <summary>
        /// Returns early on cancellation and leaves the combo box untouched; an empty account list
        /// also keeps the previous items. The account whose bank name matches the saved name,
        /// compared case-insensitively, is selected (the last match wins if several match),
        /// otherwise the first one. Setting `SelectedItem` fires the handler that updates the
        /// labels, text fields and saved name.
        /// </summary>
        private async Task LoadBankAccounts(CancellationToken token)
        {
            var items = new List<TzBankAccountDataRow>();

            var accounts = await bankAccountsLoader.LoadBankAccounts(client);

            if (token.IsCancellationRequested)
            {
                return;
            }

            if (accounts.Count > 0)
            {
                TzBankAccountDataRow selected = null;

                foreach (var account in accounts)
                {
                    // Items display as bank name and IBAN joined by " - ".
                    account.ToStringMethod = x => x[TzBankAccountFilter.Bei_Bank_Name].StringTrimValue + " - " + x[TzBankAccountFilter.Bei_IBAN].StringTrimValue;
                    items.Add(account);

                    if (account[TzBankAccountFilter.Bei_Bank_Name].StringTrimValue.EqualNoCase(client.UserClientCfg.ReconcilationBankName))
                    {
                        selected = account;
                    }
                }

                cb_BankAccount.Items.Clear();
                cb_BankAccount.Items.AddRange(items.ToArray());
                cb_BankAccount.SelectedItem = selected
                    ?? (cb_BankAccount.Items.Count > 0 ? cb_BankAccount.Items[0] : null);
            }
        }

        #region ** camt reports **

        /// <summary>
        /// Cancels any earlier operation and locks events, so the selection changes made while
        /// filling the controls do not each start a reload; a single `LoadCamtReports` runs at the
        /// end instead. The finally block null-checks because `DoneMode` may clear the fields
        /// during the awaits.
        /// </summary>
        private async Task InitCamtReports()
        {
            // This token only guards the bank account load; `LoadCamtReports` cancels again and
            // discards its own token.
            var token = reconciliationManager.CancelAndTakeToken();
            reconciliationManager.EventLocker.Lock();

            try
            {
                client.UserLocker.Lock();

                LoadSettings();
                FillPeriods();
                client.LoadCurrencyRates();

                await LoadBankAccounts(token);

                OnDebugModeChanged();

                _ = await LoadCamtReports();
            }
            finally
            {
                if (client is not null)
                {
                    client.UserLocker.Unlock();
                }

                if (reconciliationManager is not null)
                {
                    reconciliationManager.EventLocker.Unlock();
                }
            }
        }

        /// <summary>
        /// The report type comes from the checked radio button and falls back to All when none of
        /// the three is checked. A missing bank account gives a null id, and the view follows the
        /// same configuration flag as `InitMode`. The result is `ProgressStatus`'s true, or an
        /// exception.
        /// </summary>
        private async Task<bool> LoadCamtReports()
        {
            // Cancels whatever load is running, so the latest selection change supersedes an
            // earlier one.
            reconciliationManager.CancelAndTakeToken();

            var type = ReconciliationTypeEnum.All;

            if (rb_Intraday.Checked)
                type = ReconciliationTypeEnum.DtaOut;
            else if (rb_AccStatement.Checked)
                type = ReconciliationTypeEnum.TvDtaOut;
            else if (rb_DebitCreditNote.Checked)
                type = ReconciliationTypeEnum.CreditApplied;

            var bankAccountId = (cb_BankAccount.SelectedItem as TzBankAccountDataRow)?[TzBankAccountFrnFilter.SK_number].StringTrimValue;
            var period = cb_Period.SelectedItem as ReconciliationPeriod;

            var unprocessed = rb_Unprocessed.Checked;
            var view = client.ClientCfg.ReconciliationWithoutSubledgers ? 
                ReconciliationView.AccSync : 
                ReconciliationView.Reconciliation;

            var loadTask = reconciliationManager.GetCamtReports(bankAccountId, unprocessed, type, period, view);

            return await ProgressStatus(TzLocalization.CreateText(318339, "Get bank data", Array.Empty<object>()), loadTask);
        }

        /// <summary>
        /// With `withDates` the whole fiscal year range is requested, otherwise null bounds are
        /// passed. The `isDone` checks before and after the await stop a pane that has left its
        /// mode from reloading, and reports are reloaded only when the sync reports changes.
        /// </summary>
        private async Task SynchronizeBankCamtReports(bool withDates = false)
        {
            var token = reconciliationManager.CancelAndTakeToken();

            if (isDone)
            {
                return;
            }

            var hasChanges = await camtReportSynchronizer.SynchronizeFromBank(
                withDates ? client.FiscalYear.DateFrom : null, 
                withDates ? client.FiscalYear.DateUntil : null, 
                mi_AutoConfirm.Checked,
                token);

            if (hasChanges)
            {
                if (isDone)
                {
                    return;
                }

                _ = await LoadCamtReports();
            }
        }

        /// <summary>
        /// An empty file name means no file was chosen, and false is returned without syncing. A
        /// non-null error is shown as information and also yields false; on success the reports are
        /// reloaded.
        /// </summary>
        private async Task<bool> SynchronizeFileCamtReports()
        {
            var token = reconciliationManager.CancelAndTakeToken();
            
            string fileName = reconciliationManager.ChooseStatementFile();

            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            // null: gelesen und gespeichert; sonst der Grund (keine Auszüge in der Datei, abgebrochen)
            string error = await camtReportSynchronizer.SynchronizeFromFile(fileName, mi_AutoConfirm.Checked, token);

            if (error is not null)
            {
                MessageBox.Show(this, error,
                    TzLocalization.Localize("Synchronize camt reports from file"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return false;
            }

            return await LoadCamtReports();
        }

        #endregion

        #region ** event handler **

        /// <summary>
        /// Only persists the choice; it is read when the next sync starts.
        /// </summary>
        private void chb_AutoConfirm_CheckedChanged(object sender, EventArgs e)
        {
            client.UserClientCfg.ReconcilationAutoConfirm = mi_AutoConfirm.Checked;
        }

        /// <summary>
        /// Persists the flag and pushes it to the view model; the reload is skipped while events
        /// are locked, for example during `LoadSettings`.
        /// </summary>
        private async void chb_ShowBalances_CheckedChanged(object sender, EventArgs e)
        {
            client.UserClientCfg.ReconcilationShowBalanceErrors = mi_ShowBalanceErrors.Checked;

            reconciliationManager.ReconciliationViewModel.ShowBalanceErrors = mi_ShowBalanceErrors.Checked;

            if (reconciliationManager is not null && reconciliationManager.EventLocker.Unlocked)
            {
                await LoadCamtReports();
            }
        }

        /// <summary>
        /// The visibility guard and immediate hiding ignore repeated clicks; the button reappears
        /// only when the next data load reports it.
        /// </summary>
        private async void btn_AutoResolve_Click(object sender, EventArgs e)
        {
            if (!btn_AutoResolve.Visible)
            {
                return;
            }

            btn_AutoResolve.Visible = false;

            await reconciliationManager.AutoResolve();
        }

        /// <summary>
        /// The null guard covers the `Clear` in `FillPeriods`.
        /// </summary>
        private async void cb_Period_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_Period.SelectedItem is null)
            {
                return;
            }

            if (reconciliationManager is not null && reconciliationManager.EventLocker.Unlocked)
            {
                await LoadCamtReports();
            }
        }

        /// <summary>
        /// With no selection an empty row is used, so every lookup below yields an empty value. The
        /// shown amount is `Bei_Lastschriftlimit_Ist` when `TZDLBALAHALV_Use` is set, otherwise
        /// `Bei_Lastschriftlimit_Min`. The text fields come from the account's public settings or
        /// the defaults and are written into the shared parsing settings. The IBAN label falls back
        /// to the account number when the IBAN is empty, and the bank name is saved for
        /// `LoadBankAccounts` to reselect.
        /// </summary>
        private async void cb_BankAccount_SelectedIndexChanged(object sender, EventArgs e)
        {
            var bankAccountRow = cb_BankAccount.SelectedItem as TzDataRow ?? new TzBankAccountDataRow();
            var bankAccountId = bankAccountRow[TzBankAccountFrnFilter.SK_number].StringTrimValue;

            var balance = TzFormat.ConvertCurrencyToString(
                bankAccountRow[TzBankAccountFrnFilter.TZDLBALAHALV_Use].BooleanValue
                    ? bankAccountRow[TzBankAccountFrnFilter.Bei_Lastschriftlimit_Ist].DecimalValue
                    : bankAccountRow[TzBankAccountFrnFilter.Bei_Lastschriftlimit_Min].DecimalValue);

            var currencyCode = bankAccountRow[TzBankAccountFrnFilter.Bei_Waehrung].StringTrimValue;

            var publicSettingsStr = bankAccountRow[TzBankAccountFilter.Bei_bank_public_settings].StringTrimValue;
            var publicSettings = PublicSettingsSerializer.Deserialize(publicSettingsStr);
            _textFields = (publicSettings?.TextFields ?? DefaultTextFields.TextFields).Select(x => (TextField)x).ToArray();
            camtParsingSettings.TextFields = _textFields;

            var iban = bankAccountRow[TzBankAccountFilter.Bei_IBAN].StringValue;
            var accNo = bankAccountRow[TzBankAccountFilter.Bei_Bankkontonummer].StringValue;

            lbl_AccountIban.Text = string.IsNullOrEmpty(iban) ? accNo : iban;
            lbl_AccountBalance.Text = currencyCode + " " + balance;

            btn_Synchronize.Enabled = bankAccountsLoader.IsAnyHaveBankConnectionSettings;

            client.UserClientCfg.ReconcilationBankName = bankAccountRow[TzBankAccountFilter.Bei_Bank_Name].StringTrimValue;

            if (accSyncControl is not null)
            {
                accSyncControl.AccountCode = bankAccountId;
            }

            if (reconciliationManager is not null && reconciliationManager.EventLocker.Unlocked)
            {
                await LoadCamtReports();
            }
        }

        /// <summary>
        /// `CheckedChanged` fires for both the button being unchecked and the one being checked;
        /// reacting only to the checked one gives a single reload per switch.
        /// </summary>
        private async void rb_CamtProcessed_CheckedChanged(object sender, EventArgs e)
        {
            if (!((RadioButton)sender).Checked)
            {
                return;
            }

            if (reconciliationManager is not null && reconciliationManager.EventLocker.Unlocked)
            {
                await LoadCamtReports();
            }
        }

        private async void btn_LoadStatements_Click(object sender, EventArgs e)
        {
            await SynchronizeFileCamtReports();
        }

        /// <summary>
        /// Reachable only through the debug-only toolbar button.
        /// </summary>
        private void btn_ParseFile_Click(object sender, EventArgs e)
        {
            var fileName = reconciliationManager.ChooseStatementFile();
            reconciliationManager.ParseStatement(fileName);
        }

        private async void chb_AutoConnect_CheckedChanged(object sender, EventArgs e)
        {
            if (reconciliationManager is not null && reconciliationManager.EventLocker.Unlocked)
            {
                client.UserClientCfg.ReconcilationAutoRefresh = mi_AutoConfirm.Checked;

                if (mi_AutoConfirm.Checked)
                {
                    await SynchronizeBankCamtReports(withDates: false);
                }
            }
        }

        #endregion

        #region ** events from reconciliation manager

        /// <summary>
        /// The auto-resolve button and its separator follow the view model after each load, and the
        /// grid, when present, is filled with the results. In debug mode the button flashes once;
        /// after each delay the pane may have been disposed or deselected, so it stops early in
        /// that case.
        /// </summary>
        private async void OnCamtDataLoaded(StatementCompareResult[] results)
        {
            // Update the auto resolve button
            btn_AutoResolve.Visible = mi_ResolveSeparator.Visible = reconciliationManager.ReconciliationViewModel.AutoResolveButtonVisible;

            camtGrid?.FillResults(reconciliationManager, results);

            if (btn_AutoResolve.Visible &&
                TzTypesSettings.isDebugMode)
            {
                // just a little animation
                var bcolor = btn_AutoResolve.BackColor;
                var fcolor = btn_AutoResolve.ForeColor;

                await Task.Delay(200);

                if (IsDisposed || !Selected)
                {
                    return;
                }

                btn_AutoResolve.BackColor = System.Drawing.Color.YellowGreen;
                btn_AutoResolve.ForeColor = System.Drawing.Color.Red;

                Application.DoEvents();

                await Task.Delay(200);

                if (IsDisposed || !Selected)
                {
                    return;
                }

                btn_AutoResolve.BackColor = bcolor;
                btn_AutoResolve.ForeColor = fcolor;

                Application.DoEvents();
            }
        }

        /// <summary>
        /// Parsed postings go to the accounting sync control when that view is active, and
        /// auto-resolve is hidden because it belongs to a loaded result set.
        /// </summary>
        private void OnCamtReportParsed(IList<SynchronizationPosting> postings)
        {
            btn_AutoResolve.Visible = mi_ResolveSeparator.Visible = false;

            accSyncControl?.SyncParsedPostings(postings);
        }

        #endregion

        #region ** account sync control **

        /// <summary>
        /// After a sync only the bank accounts are reloaded; events stay locked so the resulting
        /// selection change does not also reload the reports.
        /// </summary>
        private async void AccSyncControl_Synchronized()
        {
            var token = reconciliationManager.CancelAndTakeToken();
            reconciliationManager.EventLocker.Lock();

            try
            {
                await LoadBankAccounts(token);
            }
            finally
            {
                if (reconciliationManager is not null)
                {
                    reconciliationManager.EventLocker.Unlock();
                }
            }
        }

        #endregion

        /// <summary>
        /// Only the designer container is disposed here; the runtime controls are released in
        /// `DoneMode`.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region ** designed code **

        /// <summary>
        /// Builds the five-row selection layout inside `m_Panel`: bank account, processing state,
        /// period, report type and a filler row. `rb_Intraday` is hidden, `rb_Unprocessed` and
        /// `rb_AccStatement` start checked, and the selection handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panelOrientation = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rb_DebitCreditNote = new PelriDor.TzRadioButton();
            this.rb_AccStatement = new PelriDor.TzRadioButton();
            this.rb_Intraday = new PelriDor.TzRadioButton();
            this.lbl_ReportType = new PelriDor.TzLabel();
            this.panelPeriod = new System.Windows.Forms.Panel();
            this.panel_cbPeriod = new System.Windows.Forms.Panel();
            this.cb_Period = new PelriDor.TzComboBox();
            this.lbl_ReportPeriod = new PelriDor.TzLabel();
            this.panelBA = new System.Windows.Forms.Panel();
            this.lbl_AccountBalance = new System.Windows.Forms.Label();
            this.lbl_AccountIban = new System.Windows.Forms.Label();
            this.panel_cbBankAccount = new System.Windows.Forms.Panel();
            this.cb_BankAccount = new PelriDor.TzComboBox();
            this.panelProcessing = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rb_All = new PelriDor.TzRadioButton();
            this.rb_Unprocessed = new PelriDor.TzRadioButton();
            this.lbl_CashManagementReports = new PelriDor.TzLabel();
            this.m_Panel.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.panelOrientation.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelPeriod.SuspendLayout();
            this.panel_cbPeriod.SuspendLayout();
            this.panelBA.SuspendLayout();
            this.panel_cbBankAccount.SuspendLayout();
            this.panelProcessing.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_Panel
            // 
            this.m_Panel.Controls.Add(this.tableLayoutPanel);
            this.m_Panel.Size = new System.Drawing.Size(228, 359);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.panel4, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.panelOrientation, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.panelPeriod, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.panelBA, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.panelProcessing, 0, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 5;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 68F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 68F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(228, 359);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 247);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(222, 109);
            this.panel4.TabIndex = 25;
            // 
            // panelOrientation
            // 
            this.panelOrientation.Controls.Add(this.panel1);
            this.panelOrientation.Controls.Add(this.lbl_ReportType);
            this.panelOrientation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelOrientation.Location = new System.Drawing.Point(3, 187);
            this.panelOrientation.Name = "panelOrientation";
            this.panelOrientation.Size = new System.Drawing.Size(222, 54);
            this.panelOrientation.TabIndex = 24;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rb_DebitCreditNote);
            this.panel1.Controls.Add(this.rb_AccStatement);
            this.panel1.Controls.Add(this.rb_Intraday);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 17);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.panel1.Size = new System.Drawing.Size(222, 55);
            this.panel1.TabIndex = 19;
            // 
            // rb_DebitCreditNote
            // 
            this.rb_DebitCreditNote.AutoSize = true;
            this.rb_DebitCreditNote.Dock = System.Windows.Forms.DockStyle.Top;
            this.rb_DebitCreditNote.Location = new System.Drawing.Point(8, 38);
            this.rb_DebitCreditNote.Name = "rb_DebitCreditNote";
            this.rb_DebitCreditNote.Padding = new System.Windows.Forms.Padding(1);
            this.rb_DebitCreditNote.Size = new System.Drawing.Size(214, 19);
            this.rb_DebitCreditNote.TabIndex = 20;
            this.rb_DebitCreditNote.Text = "Debit-/Credit Note";
            this.rb_DebitCreditNote.TextID = 0;
            this.rb_DebitCreditNote.UseVisualStyleBackColor = true;
            this.rb_DebitCreditNote.CheckedChanged += new System.EventHandler(this.rb_CamtProcessed_CheckedChanged);
            // 
            // rb_AccStatement
            // 
            this.rb_AccStatement.AutoSize = true;
            this.rb_AccStatement.Checked = true;
            this.rb_AccStatement.Dock = System.Windows.Forms.DockStyle.Top;
            this.rb_AccStatement.Location = new System.Drawing.Point(8, 19);
            this.rb_AccStatement.Name = "rb_AccStatement";
            this.rb_AccStatement.Padding = new System.Windows.Forms.Padding(1);
            this.rb_AccStatement.Size = new System.Drawing.Size(214, 19);
            this.rb_AccStatement.TabIndex = 19;
            this.rb_AccStatement.Text = "Acc. Statement";
            this.rb_AccStatement.TextID = 0;
            this.rb_AccStatement.UseVisualStyleBackColor = true;
            this.rb_AccStatement.CheckedChanged += new System.EventHandler(this.rb_CamtProcessed_CheckedChanged);
            // 
            // rb_Intraday
            // 
            this.rb_Intraday.AutoSize = true;
            this.rb_Intraday.Dock = System.Windows.Forms.DockStyle.Top;
            this.rb_Intraday.Location = new System.Drawing.Point(8, 0);
            this.rb_Intraday.Name = "rb_Intraday";
            this.rb_Intraday.Padding = new System.Windows.Forms.Padding(1);
            this.rb_Intraday.Size = new System.Drawing.Size(214, 19);
            this.rb_Intraday.TabIndex = 18;
            this.rb_Intraday.Text = "Intraday";
            this.rb_Intraday.TextID = 0;
            this.rb_Intraday.UseVisualStyleBackColor = true;
            this.rb_Intraday.Visible = false;
            this.rb_Intraday.CheckedChanged += new System.EventHandler(this.rb_CamtProcessed_CheckedChanged);
            // 
            // lbl_ReportType
            // 
            this.lbl_ReportType.AutoEllipsis = true;
            this.lbl_ReportType.AutoSize = true;
            this.lbl_ReportType.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_ReportType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_ReportType.Location = new System.Drawing.Point(0, 0);
            this.lbl_ReportType.Name = "lbl_ReportType";
            this.lbl_ReportType.Padding = new System.Windows.Forms.Padding(2);
            this.lbl_ReportType.Size = new System.Drawing.Size(81, 17);
            this.lbl_ReportType.TabIndex = 17;
            this.lbl_ReportType.Text = "Report Type";
            this.lbl_ReportType.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbl_ReportType.TextID = 0;
            this.lbl_ReportType.TooltipText = "";
            // 
            // panelPeriod
            // 
            this.panelPeriod.Controls.Add(this.panel_cbPeriod);
            this.panelPeriod.Controls.Add(this.lbl_ReportPeriod);
            this.panelPeriod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPeriod.Location = new System.Drawing.Point(3, 139);
            this.panelPeriod.Name = "panelPeriod";
            this.panelPeriod.Size = new System.Drawing.Size(222, 42);
            this.panelPeriod.TabIndex = 23;
            // 
            // panel_cbPeriod
            // 
            this.panel_cbPeriod.Controls.Add(this.cb_Period);
            this.panel_cbPeriod.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_cbPeriod.Location = new System.Drawing.Point(0, 17);
            this.panel_cbPeriod.Name = "panel_cbPeriod";
            this.panel_cbPeriod.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.panel_cbPeriod.Size = new System.Drawing.Size(222, 24);
            this.panel_cbPeriod.TabIndex = 7;
            // 
            // cb_Period
            // 
            this.cb_Period.Dock = System.Windows.Forms.DockStyle.Top;
            this.cb_Period.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Period.IsLocalizableItems = true;
            this.cb_Period.Location = new System.Drawing.Point(3, 0);
            this.cb_Period.Name = "cb_Period";
            this.cb_Period.Size = new System.Drawing.Size(216, 21);
            this.cb_Period.TabIndex = 8;
            this.cb_Period.SelectedIndexChanged += new System.EventHandler(this.cb_Period_SelectedIndexChanged);
            // 
            // lbl_ReportPeriod
            // 
            this.lbl_ReportPeriod.AutoEllipsis = true;
            this.lbl_ReportPeriod.AutoSize = true;
            this.lbl_ReportPeriod.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_ReportPeriod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_ReportPeriod.Location = new System.Drawing.Point(0, 0);
            this.lbl_ReportPeriod.Name = "lbl_ReportPeriod";
            this.lbl_ReportPeriod.Padding = new System.Windows.Forms.Padding(2);
            this.lbl_ReportPeriod.Size = new System.Drawing.Size(89, 17);
            this.lbl_ReportPeriod.TabIndex = 6;
            this.lbl_ReportPeriod.Text = "Report Period";
            this.lbl_ReportPeriod.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbl_ReportPeriod.TextID = 0;
            this.lbl_ReportPeriod.TooltipText = "";
            // 
            // panelBA
            // 
            this.panelBA.Controls.Add(this.lbl_AccountBalance);
            this.panelBA.Controls.Add(this.lbl_AccountIban);
            this.panelBA.Controls.Add(this.panel_cbBankAccount);
            this.panelBA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBA.Location = new System.Drawing.Point(3, 3);
            this.panelBA.Name = "panelBA";
            this.panelBA.Size = new System.Drawing.Size(222, 62);
            this.panelBA.TabIndex = 21;
            // 
            // lbl_AccountBalance
            // 
            this.lbl_AccountBalance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_AccountBalance.AutoEllipsis = true;
            this.lbl_AccountBalance.AutoSize = true;
            this.lbl_AccountBalance.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_AccountBalance.ForeColor = System.Drawing.Color.Black;
            this.lbl_AccountBalance.Location = new System.Drawing.Point(9, 43);
            this.lbl_AccountBalance.Name = "lbl_AccountBalance";
            this.lbl_AccountBalance.Size = new System.Drawing.Size(56, 13);
            this.lbl_AccountBalance.TabIndex = 4;
            this.lbl_AccountBalance.TabStop = true;
            this.lbl_AccountBalance.Text = "BALANCE";
            this.lbl_AccountBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_AccountIban
            // 
            this.lbl_AccountIban.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_AccountIban.AutoEllipsis = true;
            this.lbl_AccountIban.AutoSize = true;
            this.lbl_AccountIban.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_AccountIban.ForeColor = System.Drawing.Color.Black;
            this.lbl_AccountIban.Location = new System.Drawing.Point(9, 27);
            this.lbl_AccountIban.Name = "lbl_AccountIban";
            this.lbl_AccountIban.Size = new System.Drawing.Size(32, 13);
            this.lbl_AccountIban.TabIndex = 3;
            this.lbl_AccountIban.TabStop = true;
            this.lbl_AccountIban.Text = "IBAN";
            this.lbl_AccountIban.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel_cbBankAccount
            // 
            this.panel_cbBankAccount.Controls.Add(this.cb_BankAccount);
            this.panel_cbBankAccount.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_cbBankAccount.Location = new System.Drawing.Point(0, 0);
            this.panel_cbBankAccount.Name = "panel_cbBankAccount";
            this.panel_cbBankAccount.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.panel_cbBankAccount.Size = new System.Drawing.Size(222, 22);
            this.panel_cbBankAccount.TabIndex = 2;
            // 
            // cb_BankAccount
            // 
            this.cb_BankAccount.Dock = System.Windows.Forms.DockStyle.Top;
            this.cb_BankAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_BankAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cb_BankAccount.IsLocalizableItems = true;
            this.cb_BankAccount.Location = new System.Drawing.Point(3, 0);
            this.cb_BankAccount.Name = "cb_BankAccount";
            this.cb_BankAccount.Size = new System.Drawing.Size(216, 21);
            this.cb_BankAccount.TabIndex = 0;
            this.cb_BankAccount.SelectedIndexChanged += new System.EventHandler(this.cb_BankAccount_SelectedIndexChanged);
            // 
            // panelProcessing
            // 
            this.panelProcessing.Controls.Add(this.panel2);
            this.panelProcessing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelProcessing.Location = new System.Drawing.Point(3, 71);
            this.panelProcessing.Name = "panelProcessing";
            this.panelProcessing.Padding = new System.Windows.Forms.Padding(1);
            this.panelProcessing.Size = new System.Drawing.Size(222, 62);
            this.panelProcessing.TabIndex = 22;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.lbl_CashManagementReports);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(1, 1);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(220, 60);
            this.panel2.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rb_All);
            this.panel3.Controls.Add(this.rb_Unprocessed);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 17);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.panel3.Size = new System.Drawing.Size(220, 65);
            this.panel3.TabIndex = 20;
            // 
            // rb_All
            // 
            this.rb_All.AutoSize = true;
            this.rb_All.Dock = System.Windows.Forms.DockStyle.Top;
            this.rb_All.Location = new System.Drawing.Point(8, 19);
            this.rb_All.Name = "rb_All";
            this.rb_All.Padding = new System.Windows.Forms.Padding(1);
            this.rb_All.Size = new System.Drawing.Size(212, 19);
            this.rb_All.TabIndex = 2;
            this.rb_All.Text = "All";
            this.rb_All.TextID = 0;
            this.rb_All.UseVisualStyleBackColor = true;
            this.rb_All.CheckedChanged += new System.EventHandler(this.rb_CamtProcessed_CheckedChanged);
            // 
            // rb_Unprocessed
            // 
            this.rb_Unprocessed.AutoSize = true;
            this.rb_Unprocessed.Checked = true;
            this.rb_Unprocessed.Dock = System.Windows.Forms.DockStyle.Top;
            this.rb_Unprocessed.Location = new System.Drawing.Point(8, 0);
            this.rb_Unprocessed.Name = "rb_Unprocessed";
            this.rb_Unprocessed.Padding = new System.Windows.Forms.Padding(1);
            this.rb_Unprocessed.Size = new System.Drawing.Size(212, 19);
            this.rb_Unprocessed.TabIndex = 1;
            this.rb_Unprocessed.Text = "Unprocessed";
            this.rb_Unprocessed.TextID = 0;
            this.rb_Unprocessed.UseVisualStyleBackColor = true;
            this.rb_Unprocessed.CheckedChanged += new System.EventHandler(this.rb_CamtProcessed_CheckedChanged);
            // 
            // lbl_CashManagementReports
            // 
            this.lbl_CashManagementReports.AutoEllipsis = true;
            this.lbl_CashManagementReports.AutoSize = true;
            this.lbl_CashManagementReports.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_CashManagementReports.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_CashManagementReports.Location = new System.Drawing.Point(0, 0);
            this.lbl_CashManagementReports.Name = "lbl_CashManagementReports";
            this.lbl_CashManagementReports.Padding = new System.Windows.Forms.Padding(2);
            this.lbl_CashManagementReports.Size = new System.Drawing.Size(163, 17);
            this.lbl_CashManagementReports.TabIndex = 3;
            this.lbl_CashManagementReports.Text = "Cash Management Reports";
            this.lbl_CashManagementReports.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbl_CashManagementReports.TextID = 0;
            this.lbl_CashManagementReports.TooltipText = "";
            // 
            // TzReconciliationNavPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TzReconciliationNavPane";
            this.Size = new System.Drawing.Size(232, 381);
            this.Controls.SetChildIndex(this.m_Panel, 0);
            this.m_Panel.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.panelOrientation.ResumeLayout(false);
            this.panelOrientation.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelPeriod.ResumeLayout(false);
            this.panelPeriod.PerformLayout();
            this.panel_cbPeriod.ResumeLayout(false);
            this.panelBA.ResumeLayout(false);
            this.panelBA.PerformLayout();
            this.panel_cbBankAccount.ResumeLayout(false);
            this.panelProcessing.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
