/*
 * Main client form for the application, derived from UI, holding the fields for its menus, tool
 * bars, status bar items, navigation pane buttons and pane items. InitControl sets the action mode
 * and keeps the TzClient singleton, then runs the base setup, enables dragging onto the top tool
 * strip panel, and creates the tree map and the localized version string. DoneControl detaches and
 * disposes those two objects before the base teardown and drops the client reference last.
 * OnSelectedLinkChanged hides the tree map whenever the selection changes. ProcessCmdKey takes
 * over only the first plain Tab press to move focus to the client combo box.
 */
using System;
using System.Windows.Forms;

using PelriDor;
using TelbeNix;

using IxtaVik;
using System.Security.Cryptography;
using PelvaTor.Features.Migration;
using PelvaTor.Features.Notifications;
using PelvaTor.Controls;

namespace PelvaTor
{
    /// <summary>
    /// TzClientUI ist die HauptUI für das PelvaTor
    /// </summary>
    public partial class TzClientUI : UI
    {
        #region Forms
        private TzFormInsertionRules formRules;
        private TzFormExternalTools formExternalTools;
        #endregion

        public bool IsReadyUI { get; private set; }

        #region Tool Bars
        private TzToolStrip bar_Global;
        private TzToolStrip bar_Abort;
        private TzToolStrip bar_Templates;
        private TzBarManagement bar_Management;
        #endregion
        #region Icons
        private ImageList m_LargeImages;
        private ImageList m_SmallImages;
        #endregion

        #region Menu Bar
        private TzMenuItem mb_File;
        private TzMenuItem mb_Extras;
        private TzMenuItem mb_Tools;
        private TzMenuItem mb_Help;
        private TzMenuItem mbi_Disconnect;
        private TzMenuItem mbi_ImportMonitor;
        private TzMenuItem mbi_Monitor;
        private TzMenuItem mbi_ImportMonitorSettings;
        private TzMenuItem mbi_Import;
        private TzMenuItem mbi_ImportClient;
        private TzMenuItem mbi_ImportToClient;
        private TzMenuItem mbi_Export;
        private TzMenuItem mbi_RunSecondClient;
        private TzMenuItem mbi_SwitchToDemoMode;
        private TzMenuItem mbi_SwitchToLicensedMode;
        private TzMenuItem mbi_Exit;
        private TzMenuItem mbi_ExternalTools;
        private TzMenuItem mbi_ToolsSettings;
        private TzMenuItem mbi_DatabaseUtilies;
        private TzMenuItem mbi_DatabaseBackup;
        private TzMenuItem mbi_DatabaseRestore;
        private TzMenuItem mbi_XMLUtilies;
        private TzMenuItem mbi_XMLBackup;
        private TzMenuItem mbi_XMLRestore;
        private TzMenuItem mbi_Security;
        private TzMenuItem mbi_CommitDeleted;
        private TzMenuItem mbi_UserAndGroupAccounts;
        private TzMenuItem mbi_UserProfile;
        private TzMenuItem mbi_UserMobile;
        private TzMenuItem mbi_Schema;
        private TzMenuItem mbi_SchemaOutlook2003;
        private TzMenuItem mbi_SchemaSilver;
        private TzMenuItem mbi_ObbenixHelp;
        private TzMenuItem mbi_MelroVik;
        private TzMenuItem mbi_CheckForUpdates;
        private TzMenuItem mbi_SwitchVersion;
        private TzMenuItem mbi_Synchronization;
        private TzMenuItem mbi_Automation;
        private TzMenuItem mbi_Settings;
        private TzMenuItem mbi_Reports;
        private TzMenuItem mbi_ProxySettings;
        private TzMenuItem mb_License;
        private TzMenuItem mbi_UpdateLicense;
        private TzMenuItem mbi_LicenseEmergency;
        private TzMenuItem mbi_LicenseInfo;
        private TzMenuItem mbi_LicenseErrors;
        private TzMenuItem mbi_AboutObbenix;
        private TzMenuItem mbi_ReportDesignerLanguage;
        private TzMenuItem mbi_ReportDesignerLanguageEnglish;
        private TzMenuItem mbi_ReportDesignerLanguageGerman;
        private TzMenuItem mbi_ReportDesignerLanguageFrench;
        private TzMenuItem mbi_ReportDesignerLanguageRussian;
        private TzMenuItem mbi_ReportZoom;
        private TzMenuItem mbi_ReportZoomWholePage;
        private TzMenuItem mbi_ReportZoomPageWidth;
        private TzMenuItem mbi_ReportZoom50;
        private TzMenuItem mbi_ReportZoom100;
        private TzMenuItem mbi_ReportZoom150;
        private TzMenuItem mbi_ReportZoom300;
        private TzMenuItem mbi_SynchronizeBanks;
        private TzMenuItem mbi_RecognizeInvoices;
        private TzMenuItem mbi_EInvoices;
        private TzMenuItem mbi_EInvoiceDownloading;
        private TzMenuItem mbi_EInvoiceProcessing;
        private TzMenuItem mbi_SynchronizeRates;
        private TzMenuItem mbi_ConvertInvoices;
        private TzMenuItem mbi_ConvertInvoicesPostings;
        private TzMenuItem mbi_Recalculate;
        private TzMenuItem mbi_ConvertFreePartyNum;
        private TzMenuItem mbi_FixImportTemplates;
        private TzMenuItem mbi_RecalculateBalances;
        private TzMenuItem mbi_RecalculatePostings;
        private TzMenuItem mbi_RecalculateVATPostings;
        private TzMenuItem mbi_RecalculateVATPostingsPercent;
        private TzMenuItem mbi_DeleteVATPeriods;
        private TzMenuItem mbi_CreatebackPostingsBalanceCF;
        #endregion

        #region Tool Bars

        private TzToolStripDropDownButton tlb_Client;
        private TzMenuItem mbi_ClientSelection;
        private TzMenuItem mbi_RecentClients;
        private TzMenuItem mbi_ClientNew;
        private TzMenuItem mbi_ClientProperties;
        private TzMenuItem mbi_ClientVerify;
        private TzMenuItem mbi_ClientDelete;
        private ToolStripSeparator mbi_ClientsSeparator;

        private TzMenuItem mbi_SetDefaults;
        private TzMenuItem mbi_ClientDocuments;

        private TzToolStripDropDownButton tlb_FiscalYear;
        private TzMenuItem mbi_FiscalYearNew;
        private TzMenuItem mbi_FiscalYearProperties;
        private TzMenuItem mbi_FiscalYearDelete;
        private TzToolStripDropDownButton tdb_VATPeriod;
        private TzMenuItem mbi_VATPeriodNew;
        private TzMenuItem mbi_VATPeriodEdit;
        private TzMenuItem mbi_VATPeriodDelete;
        private TzMenuItem mbi_VATPeriodSave;
        private TzMenuItem mbi_CustomizeFavorites;
        private TzMenuItem mbi_ObbenixMap;
        private TzMenuItem mi_ObbenixMap;
        private TzMenuItem mi_SageMigration;
        private TzMenuItem mbi_ExcelTemplates;

        /// <summary>
        /// Public, unlike the other combo boxes in this class; ProcessCmdKey gives it focus on the
        /// first Tab press when no navigation button is selected.
        /// </summary>
        public TzClientToolStripComboBox tcb_Clients;
        private TzToolStripComboBox tcb_FiscalYears;
        private TzToolStripComboBox tcb_VATPeriods;
        private TzMenuItem mbi_TemplateEdit;


        private TzToolStripDropDownButton tdb_Templates;
        private TzTemplateToolStripComboBox tcb_Templates;
        #endregion

        #region Status Bar
        // Network item
        private TzToolStripStatusItem sbi_Server;

        // Services Item
        private Controls.OnlineServicesToolStripStatusItem sbi_OnlineServices;

        // Warning Budget item
        private ToolStripSeparator warningSeparator;
        private ToolStripDropDownButton sbi_Warnings;

        private TzToolStripStatusItem sbi_User;
        private TzToolStripStatusItem sbi_Cmd;
        private TzToolStripStatusItem sbi_Time;
        private TzToolStripStatusItem sbi_Size;
        private TzToolStripStatusItem sbi_Rows;

        private NotificationControl sbi_Notification;

        private ToolStripStatusLabel sbl_Version;

        private ToolStripSeparator sbi_separatorRows;
        #endregion
        #region Navigation Pane
        private TzToolStripButton btn_Abort;
        private ToolStripProgressBar tpb_Progress;
        #region Client
        private UINavigationBarButton nbb_Client;
        private UIPaneItem item_Client;
        private UIPaneItem item_FiscalYear;
        private UIPaneItem item_ClientReport;
        #endregion
        #region MasterData
        private UINavigationBarButton nbb_MasterData;
        private UIPaneItem item_MD;
        private UIPaneItem item_MDReport;
        #endregion
        #region COA
        private UINavigationBarButton nbb_COA;
        private UIPaneItem item_COA;
        private UIPaneItem item_CostCenter;
        private UIPaneItem item_Project;
        private UIPaneItem item_COAReport;
        #endregion
        #region PartyAddress
        private UINavigationBarButton nbb_PartyAddress;
        private UIPaneItem item_Party;
        private UIPaneItem item_PartyCourseOfBusiness;
        private UIPaneItem item_PartyReport;
        #endregion
        #region GL
        private UINavigationBarButton nbb_GeneralLedger;
        private UIPaneItem item_GeneralTransaction;
        private UIPaneItem item_MoneyTransaction;
        private UIPaneItem item_Reconciliation;
        private UIPaneItem item_ValuationFCAccounts;
        private UIPaneItem item_RecurrentTransaction;
        private UIPaneItem item_StandingOrder;
        private UIPaneItem item_BalanceSheet;
        private UIPaneItem item_GLReport;
        #endregion
        #region Receivables
        private UINavigationBarButton nbb_Receivables;
        private UIPaneItem item_DebtorInvoice;
        private UIPaneItem item_DebtorManualPayment;
        private UIPaneItem item_DebtorPaymentRun;
        private UIPaneItem item_DebtorPaymentOrder;
        private UIPaneItem item_PaymentESR;
        private UIPaneItem item_Reminder;
        private UIPaneItem item_DebtorParty;
        private UIPaneItem item_DebtorCourseOfBusiness;
        private UIPaneItem item_DebtorReport;
        #endregion
        #region Payables
        private UINavigationBarButton nbb_Payables;
        private UIPaneItem item_CreditorInvoice;
        private UIPaneItem item_CreditorManualPayment;
        private UIPaneItem item_CreditorPaymentRun;
        private UIPaneItem item_CreditorPaymentOrder;
        private UIPaneItem item_CreditorParty;
        private UIPaneItem item_CreditorCourseOfBusiness;
        private UIPaneItem item_CreditorReport;
        #endregion
        #region Consolidation
        private UINavigationBarButton nbb_Consolidation;
        private UIPaneItem item_Consolidation;
        private UIPaneItem item_ConsolidationReport;
        #endregion
        #region Budgeting
        private UINavigationBarButton nbb_Budgeting;
        private UIPaneItem item_Budget;
        private UIPaneItem item_BudgetReport;
        #endregion
        #region ReportingSystem
        private UINavigationBarButton nbb_ReportingSystem;
        private UIPaneItem item_Report;
        private UIPaneItem item_FCRFormulas;
        #endregion
        #endregion
        #region Event Times
        private DateTime sendTime;
        private DateTime readTime;
        #endregion
        #region Client-Classes
        /// <summary>
        /// Holds the TzClient.Instance singleton from InitControl until DoneControl sets it back to
        /// null; the instance itself is not disposed here.
        /// </summary>
        private TzClient netClient;
        #endregion
        #region Timer
        private Timer beamTimer;
        #endregion
        #region Map
        /// <summary>
        /// Created in InitControl with a double-click handler, and unhooked, disposed and nulled in
        /// DoneControl; OnSelectedLinkChanged hides it whenever the selected link changes.
        /// </summary>
        private TzObbenixTreeMap obbenixTreeMap;
        #endregion
        #region Wanings/Errors
        /// <summary>
        /// Created in InitControl and disposed in DoneControl; its LocalizeString event is routed
        /// to loc_Version_LocalizeString.
        /// </summary>
        private TzLocalizationVersionString loc_Version;
        private TzLabel lbl_Demo;
        private TzButton btn_Map;

        private PelvaTor.Controls.ObbenixLogoControl pictureBox;
        private bool isBoxVisible;
        private bool isMapVisible = false;
        /// <summary>
        /// Starts false, so ProcessCmdKey swallows the first Tab press; once it is true, Tab goes
        /// to the base handling like any other key.
        /// </summary>
        private bool isHandleTab = false;
        private bool isDone;
        #endregion
        #region HelpProvider
        private TzHelpProvider helpProvider;
        #endregion

        private PelvaTor.Forms.TzFormAutomation _automationForm;

        PelvaTor.Controls.ClientDocumentsControl.UIDocumentService<Classes.DMSDocuments.DocumentManagement.ClientDocumentInfo, IDMSClientFileSettings> _uiDocumentService;
        PelvaTor.Forms.TzFormClientDocuments _formClientDocuments;

        FormMigration _formMigration;
        private bool _isNeedReloadClientConfigs = false;
        #region  protected methods
        /// <summary>
        /// Field setup is split around the base call: the action mode and the client reference are
        /// assigned before base.InitControl, while the drag handlers, the tree map and the version
        /// string are set up after it.
        /// </summary>
        protected override void InitControl()
        {
            this.actionEnum = ModeActionEnum.Obbenix;
            this.netClient = TzClient.Instance;

            base.InitControl();
            // Add the drag event handlers.
            this.toolStripContainer.TopToolStripPanel.AllowDrop = true;
            // WinForms raises DragEnter on the panel only while AllowDrop is true, so the flag has
            // to be set for these handlers to be called.
            this.toolStripContainer.TopToolStripPanel.DragEnter += TopToolStripPanel_DragEnter;
            this.toolStripContainer.TopToolStripPanel.DragLeave += TopToolStripPanel_DragLeave;
            InitFileDrop();

            this.obbenixTreeMap = new TzObbenixTreeMap();
            this.obbenixTreeMap.BorderStyle = BorderStyle.None;
            // This subscription is removed in DoneControl before the tree map is disposed.
            this.obbenixTreeMap.MouseDoubleClick += this.obbenixTreeMap_MouseDoubleClick;

            // Initialisation versions string
            this.loc_Version = new TzLocalizationVersionString();
            this.loc_Version.LocalizeString += new TzLocalizeStringEventHandler(this.loc_Version_LocalizeString);
        }

        /// <summary>
        /// The null checks let teardown run safely even if InitControl never created these objects,
        /// and each field is nulled so a second call skips it. netClient is cleared only after
        /// base.DoneControl, so it still refers to the client while the base teardown runs.
        /// </summary>
        protected override void DoneControl()
        {
            if (this.obbenixTreeMap != null)
            {
                // The handler is removed before Dispose so the disposed tree map keeps no
                // reference back to this form.
                this.obbenixTreeMap.MouseDoubleClick -= this.obbenixTreeMap_MouseDoubleClick;
                this.obbenixTreeMap.Dispose();
                this.obbenixTreeMap = null;
            }
            if (this.loc_Version != null)
            {
                this.loc_Version.Dispose();
                this.loc_Version = null;
            }

            base.DoneControl();

            this.netClient = null;
        }


        #endregion

        #region Help Functions

        /// <summary>
        /// The base handling runs first; once the form is disposed, nothing further is touched.
        /// </summary>
        protected override void OnSelectedLinkChanged()
        {
            base.OnSelectedLinkChanged();

            if (this.isDisposed)
                return;

            // The tree map is hidden on every link change, whichever link is now selected.
            this.HideTreeMap();

            // Show or hide PictureBox
            if (this.SelectedLink == null)
                ShowBox();
            else
                HideBox();
        }

        /// <summary>
        /// Intercepts exactly one key press, the first plain Tab, and passes every other key to the
        /// base class. For example, on the first Tab with no navigation button selected,
        /// tcb_Clients gets focus and the key is consumed. On the second Tab the flag is already
        /// set, so the base class performs the usual focus traversal.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The equality test matches Keys.Tab with no modifiers, so Shift+Tab, whose value also
            // contains the Shift bit, fails it and goes straight to the base handling.
            if (keyData == Keys.Tab  && isHandleTab == false)
            {
                // Set focus to client selection if no button highlighted
                if (this.SelectedButton == null)
                    this.tcb_Clients.Focus();

                // The flag is set even when a button is selected and focus was not moved, so the
                // Tab interception happens at most once either way.
                this.isHandleTab = true;
                // Returning true marks the key as handled, so the default Tab focus traversal does
                // not also run and move focus away from the combo box.
                return true;
            }

            // Every other key, including later Tab presses after the flag is set, goes through the
            // normal command-key processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

    }
}
