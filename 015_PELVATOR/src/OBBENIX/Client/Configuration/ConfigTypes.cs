/*
 * Holds settings objects as public fields with defaults, some with Load/Save pairs that copy
 * values between the settings and dialog controls. TzUserClientConfig keeps grid versions in a
 * private dictionary that travels only through the DVGridVersions string: Save turns the
 * dictionary into Base64-encoded XML, and Load turns it back, so Load must run after the string is
 * filled and Save before the string is read. TzUISettings mirrors the navigation bar's button
 * order and pane width from the main form. TzPaymentOrderSettings parses stored payment-order
 * strings into a per-order-type cache only when first needed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using combit.Reporting;
using PelvaTor;
using PelvaTor.Classes.PaymentOrder;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{


    [TzConfigClass]
    public class TzLocalConfig
    {   
        // lokal includierte Pfade -> nicht in die Datenbank
        public string BackupPath = TzTypesSettings.DefaultBackupPath;
        public string ImportPath = TzTypesSettings.AppPath;
        public string ImportLastTemplate = string.Empty;
        public string ExportPath = TzTypesSettings.AppPath;
        public string ExportLastTemplate = string.Empty;
        public string ESRFileName = string.Empty;
        public TzBeamSettings Beam = new TzBeamSettings();
        // Path to obbenix coa migration file (.dat anstatt Datenbank .cat)
        public string CoaMigrationFilePath = TzTypesSettings.CoaMigrationFilePath;
        public TzPaymentOrderLocalSettings PaymentOrderLocalSettings = new TzPaymentOrderLocalSettings();
        /// <summary>
        /// Nullable, so a value that was never set stays distinct from false.
        /// </summary>
        public bool? PreviewPDF;
        // Pfad zum Export für den Accounting Synchronization Manager.
        public string AccountingSynchronizationFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "statement.xlsx");
        /// <summary>
        /// Defaults to the same Personal folder that the synchronization export path above is built
        /// in.
        /// </summary>
        public string HRM2Directory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
    }

    [TzConfigClass]
    public class TzUserClientConfig
    {
        public string strVersion;
        /// <summary>
        /// Parses strVersion into a new TzVersion on every read and writes its string form back on
        /// set, so changing the returned object does not change the stored value.
        /// </summary>
        internal TzVersion Version { get { return new TzVersion(strVersion); } set { strVersion = value.ToString(); } }
        /// <summary>
        /// Runs from the constructor. It leaves ReconcilationAutoConfirm,
        /// ReconcilationShowBalanceErrors, the DMS flags, AccountingSynchronizationAutoResolveVat
        /// and the scan flags untouched, so they keep their initializer or current values.
        /// </summary>
        public void Reset()
        {
            strVersion = "5.2.109.0";
            MoneyAccCode = "";
            MoneyPeriodIndex = 0;
            ReconcilationBankName = "";
            ReconcilationType = ReconciliationTypeEnum.NeceassaryToReconcilate;
            ReconcilationAutoRefresh = true;
            AccountStatementDate = DateTime.MinValue;
            AccountStatementAmount = 0;
            AutoCloseTransaction = false;
            // Clears the serialized string and the dictionary together, so a later Load has
            // nothing to restore and the two agree.
            DVGridVersions = null;
            dictDVGridVersions = new SerializableDictionary<string, int>();
        }

        public TzUserClientConfig()
        {
            Reset();
        }

        public string MoneyAccCode;
        public int MoneyPeriodIndex;
        public string ReconcilationBankName;
        public ReconciliationTypeEnum ReconcilationType;
        public bool ReconcilationAutoRefresh;
        public bool ReconcilationAutoConfirm;
        public bool ReconcilationShowBalanceErrors;
        public bool DMSShowAllDocuments;
        public bool DMSLinkShowAllDocuments;   
        public bool DMSShowAdditionalText;
        public bool DMSShowFilter;
        public bool DMSLinkShowFilter;
        /// <summary>
        /// Starts as true; Reset does not change it.
        /// </summary>
        public bool AccountingSynchronizationAutoResolveVat = true;
        [TzConfigIgnoreItem]
        public System.DateTime AccountStatementDate;
        [TzConfigIgnoreItem]
        public decimal AccountStatementAmount;
        [TzConfigIgnoreItem]
        public bool AutoCloseTransaction;
        /// <summary>
        /// Base64 text of the XML form of dictDVGridVersions. Save writes it and Load reads it. The
        /// dictionary is private, so this string is its only public form.
        /// </summary>
        public string DVGridVersions;
        private SerializableDictionary<string, int> dictDVGridVersions = new SerializableDictionary<string, int>();

        /// <summary>
        /// Inserts or overwrites. For example, SetDVGridVersion("grid", 3) followed by
        /// SetDVGridVersion("grid", 4) leaves one entry with the value 4.
        /// </summary>
        public void SetDVGridVersion(string name, int version)
        {
            if (dictDVGridVersions.ContainsKey(name))
            {
                dictDVGridVersions[name] = version;
            }
            else
            {
                dictDVGridVersions.Add(name, version);
            }
        }

        /// <summary>
        /// A name that was never set returns 0. So 0 is also the answer for "no version recorded",
        /// and a stored 0 cannot be told apart from a missing entry.
        /// </summary>
        public int GetDVGridVersion(string name)
        {
            if (dictDVGridVersions.ContainsKey(name))
            {
                return dictDVGridVersions[name];
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Null or empty DVGridVersions keeps the current dictionary. Otherwise the string is
        /// Base64-decoded, deserialized, and replaces the dictionary entirely, which drops any
        /// entries set before this call.
        /// </summary>
        public void Load()
        {
            if (string.IsNullOrEmpty(DVGridVersions) == false)
            {
                // Uses the runtime type of the current dictionary, so writing and reading use the
                // same type as Save does.
                XmlSerializer xmlSer = new XmlSerializer(dictDVGridVersions.GetType());
                using (StringReader sr = new StringReader(TzIxtaVikHelper.FromBase64(DVGridVersions)))
                {
                    dictDVGridVersions = (SerializableDictionary<string, int>)xmlSer.Deserialize(sr);
                }
            }
        }

        /// <summary>
        /// Always overwrites DVGridVersions, even when the dictionary is empty. Call it after the
        /// last SetDVGridVersion and before the string is persisted.
        /// </summary>
        public void Save()
        {
            XmlSerializer xmlSer = new XmlSerializer(dictDVGridVersions.GetType());
            using (StringWriter sw = new Utf8StringWriter())
            {
                xmlSer.Serialize(sw, dictDVGridVersions);
                DVGridVersions = sw.ToString().ToBase64();
            }
        }


        /// <summary>
        /// These scan flags default to true, and Reset does not touch them.
        /// </summary>
        public bool ScanQR = true;
        public bool ScanPayslip = true;
        public bool DeepScan = true;
        public bool DMSActivateDocScanning = true;
    }

    [TzConfigClass]
    public class TzUserConfig
    {
        /// <summary>
        /// Same string-backed pattern as TzUserClientConfig.Version: each read parses strVersion
        /// anew.
        /// </summary>
        internal TzVersion Version { get { return new TzVersion(strVersion); } set { strVersion = value.ToString(); } }

        public string strVersion = "2.7.510.0";
        public TzUISettings UISettings = new TzUISettings();
        public TzClientModeSettings ClientModeSettings = new TzClientModeSettings();
        public TzMDModeSettings MDModeSettings = new TzMDModeSettings();
        public TzExportReportSettings ExportReportSettings = new TzExportReportSettings();
        public TzCOAModeSettings COAModeSettings = new TzCOAModeSettings();
        public TzPartyModeSettings PartyModeSettings = new TzPartyModeSettings();
        public TzGLModeSettings GLModeSettings = new TzGLModeSettings();
        public TzReceivablesModeSettings ReceivablesModeSettings = new TzReceivablesModeSettings();
        public TzPayablesModeSettings PayablesModeSettings = new TzPayablesModeSettings();
        public TzConsolidationModeSettings ConsolidationModeSettings = new TzConsolidationModeSettings();
        public TzBudgetingModeSettings BudgetingModeSettings = new TzBudgetingModeSettings();
        public TzReportModeSettings ReportModeSettings = new TzReportModeSettings();
        public TzManualPaymentSettings ManualPaymentSettings = new TzManualPaymentSettings();
        public TzPaymentRunSettings PaymentRunSettings = new TzPaymentRunSettings();
        public TzTransactionSettings TransactionSettings = new TzTransactionSettings();
        public TzReportSettings ReportSettings = new TzReportSettings();
        /// <summary>
        /// The cast of -1 marks "no language chosen yet"; Init replaces it. Until Init runs, this
        /// field holds that marker rather than a real LlLanguage.
        /// </summary>
        public LlLanguage reportDesignerLanguage = (LlLanguage)(-1);
        public int reportZoom = 1;
        public int CCSplitterDistance;
        public int MDIRSplitterDistance;
        public int MDPTSplitterDistance;
        public int MDCurrencySplitterDistance;
        public bool CCShowInactive;
        public int CCElementSplitterDistance;
        public bool CCItemChooserVisible = true;
        public bool CheckIsEsrESNotSupport = true;
        public UISchemaType UIShemeType;
        public string BackupFileName = "Obbenix";
        public string SingleAccrualDocGroup = string.Empty;
        public TzTransactionEditorType LastEditorType = TzTransactionEditorType.Header;
        public bool ShowSpeedLinkIcons = true;
        public bool ShowFavoriteIcons = true;
        /// <summary>
        /// Both arrays hold SpeedLinkItem elements; TemplateShortcuts below holds Guid values
        /// instead.
        /// </summary>
        public TzConfigArray SpeedLinks = new TzConfigArray(typeof(SpeedLinkItem));
        public TzConfigArray FavoritePages = new TzConfigArray(typeof(SpeedLinkItem));
        public System.Windows.Forms.Orientation OCRScanPreviewOrientation = System.Windows.Forms.Orientation.Vertical;
        public bool ShowInactiveProjects;
        public string SageMigrationClient = "Sample Company Ltd";
        public string SageMigrationDir = @"C:\ProgramData\Sage\Data\Rewe";
        public string SageMigrationSqlServer = string.Empty;
        public string SageVatConversionFile = TzTypesSettings.VATConvertionsFileName;
        public TzConfigArray TemplateShortcuts = new TzConfigArray(typeof(Guid));

        /// <summary>
        /// Acts only while the -1 marker is still set, so a stored choice is kept. 1031 maps to
        /// German; 1033 and every other value map to English. For example, ProductLanguage 1036
        /// falls to the default case and gives English.
        /// </summary>
        public void Init()
        {
            if (this.reportDesignerLanguage == (LlLanguage)(-1))
            {
                switch (TzTypesSettings.ProductLanguage)
                {
                    case 1031:
                        this.reportDesignerLanguage = LlLanguage.German;
                        break;
                    case 1033:
                        this.reportDesignerLanguage = LlLanguage.English;
                        break;
                    default:
                        this.reportDesignerLanguage = LlLanguage.English;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Moves back-posting options between this object and a TzFormBackPostings dialog. Load fills
    /// the controls and Save reads them back.
    /// </summary>
    [TzConfigClass]
    public class TzBackPostingsSettings
    {
        public string textBackPostings = string.Empty;
        public bool useText = false;
        public bool SwapDebitCredit = true;
        /// <summary>
        /// Default document group for back postings; TzRecurrentTransactionSettings and
        /// TzValuationSettings use the same default.
        /// </summary>
        public string docGroupBackPostings = "t";

        /// <summary>
        /// The two swap radio buttons are set as opposites. When useText is false, only
        /// rb_useOrigin is checked, and tb_Text keeps whatever it held.
        /// </summary>
        public void Load(TzFormBackPostings form)
        {
            form.rb_swapDebitCredit.Checked = this.SwapDebitCredit;
            form.rb_swapSign.Checked = !this.SwapDebitCredit;
            if (this.useText)
            {
                form.rb_useFollowing.Checked = true;
                form.tb_Text.Text = this.textBackPostings;
            }
            else
            {
                form.rb_useOrigin.Checked = true;
            }

            form.tb_DocGroup.Text = this.docGroupBackPostings;
        }

        /// <summary>
        /// When rb_useOrigin is checked, the stored text is emptied. A stored text therefore goes
        /// with useText being true. Text and document group are trimmed before they are stored.
        /// </summary>
        public void Save(TzFormBackPostings form)
        {
            this.SwapDebitCredit = form.rb_swapDebitCredit.Checked;
            this.useText = form.rb_useFollowing.Checked;
            if (form.rb_useOrigin.Checked)
            {
                this.textBackPostings = string.Empty;
            }
            else
            {
                this.textBackPostings = form.tb_Text.Text.Trim();
            }

            this.docGroupBackPostings = form.tb_DocGroup.Text.Trim();
        }
    } 

    [TzConfigClass]
    public class TzBudgetingModeSettings
    {

    };

    [TzConfigClass]
    public class TzClientModeSettings
    {
    };

    [TzConfigClass]
    public class TzCOAModeSettings
    {
        public TzCOATreeViewSettings COATreeViewSettings;

        /// <summary>
        /// Creates the tree-view settings in the constructor, so COATreeViewSettings is not null
        /// after construction.
        /// </summary>
        public TzCOAModeSettings()
        {
            COATreeViewSettings = new TzCOATreeViewSettings();
        }
    };

    [TzConfigClass]
    public class TzConsolidationModeSettings
    {
    };

    [TzConfigClass]
    public class TzExportReportSettings
    {
        public int Index;
        public bool OpenAfterSave;
        public bool SaveLocally;
    };

    [TzConfigClass]
    public class TzGLModeSettings
    {
    };

    [TzConfigClass]
    public class TzMDModeSettings
    {
    };

    [TzConfigClass]
    public class TzPartyModeSettings
    {
    };

    [TzConfigClass]
    public class TzPayablesModeSettings
    {
    };

    [TzConfigClass]
    public class TzReceivablesModeSettings
    {
    };


    /// <summary>
    /// Same field layout as TzValuationSettings, bound to TzFormRecurrentTransactionCreate.
    /// </summary>
    [TzConfigClass]
    public class TzRecurrentTransactionSettings
    {
        public string textValuation = string.Empty;
        public string textBackPostings = string.Empty;
        public bool SwapDebitCredit = true;
        public string docGroupValuation = "v";
        public string docGroupBackPostings = "t";

        public void Load(TzFormRecurrentTransactionCreate form)
        {
            form.rb_swapDebitCredit.Checked = this.SwapDebitCredit;
            form.rb_swapSign.Checked = !this.SwapDebitCredit;

            // The check box only reflects whether a text is stored; the text itself is not put
            // into the form here.
            if (this.textValuation==string.Empty)
            {
                form.chb_UseText.Checked = false;
            }
            else
            {
                form.chb_UseText.Checked = true;
            }

            if (this.textBackPostings==string.Empty)
            {
                form.chb_UseText_Backpostings.Checked = false;
            }
            else
            {
                form.chb_UseText_Backpostings.Checked = true;
            }

            form.tb_DocGroup.Text = this.docGroupValuation;
            form.tb_DocGroupBackpostings.Text = this.docGroupBackPostings;
        }

        /// <summary>
        /// Copies only the swap flag and the two trimmed document groups. The texts and check-box
        /// states stay as they are in this object.
        /// </summary>
        public void Save(TzFormRecurrentTransactionCreate form)
        {
            this.SwapDebitCredit = form.rb_swapDebitCredit.Checked;
            this.docGroupValuation = form.tb_DocGroup.Text.Trim();
            this.docGroupBackPostings = form.tb_DocGroupBackpostings.Text.Trim();
        }
    };

    [TzConfigClass]
    public class TzReminderFormSettings
    {
        public bool allInvoices;
        public bool withoutReminder = true;
        /// <summary>
        /// Restored into the height of pnl_Grid_Up, the upper grid panel, in pixels.
        /// </summary>
        public int proposalGridHeight = 100;

        /// <summary>
        /// Load and Save move the same three values in opposite directions, so a Save right after a
        /// Load stores the values unchanged.
        /// </summary>
        public void Load(TzFormReminder form)
        {
            form.chb_AllOpenInvoices.Checked = this.allInvoices;
            form.chb_WithoutReminder.Checked = this.withoutReminder;
            form.pnl_Grid_Up.Height = this.proposalGridHeight;
        }

        public void Save(TzFormReminder form)
        {
            this.allInvoices = form.chb_AllOpenInvoices.Checked;
            this.withoutReminder = form.chb_WithoutReminder.Checked;
            this.proposalGridHeight = form.pnl_Grid_Up.Height;
        }
    };

    [TzConfigClass]
    public class TzReportModeSettings
    {
    };

    [TzConfigClass]
    public class TzUISettings
    {
        /// <summary>
        /// Used as a percentage, because NavigationPaneSize is copied to and from
        /// NavigationPaneWidthPercent.
        /// </summary>
        public const float DefaultNavigationPaneSize = 20;
        /// <summary>
        /// OrderIndex values of the navigation buttons, in display order.
        /// </summary>
        public TzConfigArray ArrayOrder = new TzConfigArray(typeof(int));
        public float NavigationPaneSize = DefaultNavigationPaneSize;

        /// <summary>
        /// Does nothing while no main form exists. Otherwise it records the pane width and the
        /// current button order, then has TzConfigManager save the UI object itself.
        /// </summary>
        public void Save()
        {
            if (TzClient.MainForm == null)
                return;

            PelriDor.UI UI = TzClient.MainForm.UI;

            this.NavigationPaneSize = UI.NavigationPaneWidthPercent;
            // Cleared first so the array holds exactly one entry per current button.
            this.ArrayOrder.Clear();
            foreach (UINavigationBarButton button in UI.Buttons)
                this.ArrayOrder.Add(button.OrderIndex);

            TzConfigManager.Instance.SaveItem(UI);
        }

        /// <summary>
        /// Restores the UI object between BeginUpdate and EndUpdate, then reorders the buttons. The
        /// order is applied only when the stored count matches the button count, so adding or
        /// removing a button drops the stored order.
        /// </summary>
        public void Load()
        {
            if (TzClient.MainForm == null)
                return;

            PelriDor.UI UI = TzClient.MainForm.UI;
            UI.BeginUpdate();
            TzConfigManager.Instance.LoadItem(UI);

            int Length = UI.Buttons.Count;
            if (Length == this.ArrayOrder.Count)
            {
                // Indexes the buttons by OrderIndex. Hashtable.Add throws if two buttons share an
                // OrderIndex.
                Hashtable hashtable = new Hashtable(Length);
                foreach (UINavigationBarButton button in UI.Buttons)
                    hashtable.Add(button.OrderIndex, button);

                UI.Buttons.Clear();
                // Example: buttons with OrderIndex 0, 1 and 2, and ArrayOrder [2, 0, 1], are
                // re-added as 2, 0, 1.
                foreach (int itemIndex in this.ArrayOrder)
                {
                    UINavigationBarButton button = (UINavigationBarButton)hashtable[itemIndex];
                    UI.Buttons.Add(button, false);
                }
            }
            // Runs after LoadItem, so this stored percentage is the width left in place.
            TzClient.MainForm.UI.NavigationPaneWidthPercent = this.NavigationPaneSize;
            UI.EndUpdate();
        }
    };
    [TzConfigClass]
    public class TzValuationSettings
    {
        public string textValuation = string.Empty;
        public string textBackPostings = string.Empty;
        public bool SwapDebitCredit = true;
        public string docGroupValuation = "v";
        public string docGroupBackPostings = "t";

        /// <summary>
        /// Same steps as TzRecurrentTransactionSettings.Load, bound to TzFormValuationFCAccounts.
        /// </summary>
        public void Load(TzFormValuationFCAccounts form)
        {
            form.rb_swapDebitCredit.Checked = this.SwapDebitCredit;
            form.rb_swapSign.Checked = !this.SwapDebitCredit;

            if (this.textValuation == string.Empty)
            {
                form.chb_UseText.Checked = false;
            }
            else
            {
                form.chb_UseText.Checked = true;
            }

            if (this.textBackPostings == string.Empty)
            {
                form.chb_UseText_Backpostings.Checked = false;
            }
            else
            {
                form.chb_UseText_Backpostings.Checked = true;
            }

            form.tb_DocGroup.Text = this.docGroupValuation;
            form.tb_DocGroupBackpostings.Text = this.docGroupBackPostings;
        }

        /// <summary>
        /// As with recurrent transactions, only the swap flag and the trimmed document groups are
        /// written back.
        /// </summary>
        public void Save(TzFormValuationFCAccounts form)
        {
            this.SwapDebitCredit = form.rb_swapDebitCredit.Checked;
            this.docGroupValuation = form.tb_DocGroup.Text.Trim();
            this.docGroupBackPostings = form.tb_DocGroupBackpostings.Text.Trim();
        }
    }

    /// <summary>
    /// Keeps one file path for each payment order type.
    /// </summary>
    [TzConfigClass]
    public class TzPaymentOrderLocalSettings
    {
        public string DTAFileName = string.Empty;
        public string LSVFileName = string.Empty;
        public string EZAGFileName = string.Empty;
        public string DirectDebitFileName = string.Empty;
        public string PAIN001Name = string.Empty;
        public string PAIN008Name = string.Empty;

        /// <summary>
        /// Stores form.Settings.FilePath only in the field for form.OrderType. A type without a
        /// case here is not stored.
        /// </summary>
        public void Save(FormPaymentOrder form)
        {
            var s = form.Settings.FilePath;
            switch (form.OrderType)
            {
                case TzPaymentOrderType.DTA:
                    this.DTAFileName = s;
                    break;
                case TzPaymentOrderType.LSV:
                    this.LSVFileName = s;
                    break;
                case TzPaymentOrderType.EZAG:
                    this.EZAGFileName = s;
                    break;
                case TzPaymentOrderType.DirectDebit:
                    this.DirectDebitFileName = s;
                    break;
                case TzPaymentOrderType.PAIN001:
                    this.PAIN001Name = s;
                    break;
                case TzPaymentOrderType.PAIN008:
                    this.PAIN008Name = s;
                    break;
            }
        }

        /// <summary>
        /// An empty stored path leaves the form's current path in place. For example, PAIN008 with
        /// PAIN008Name still empty keeps the form's own path.
        /// </summary>
        public void Load(FormPaymentOrder form)
        {
            var s = string.Empty;
            switch (form.OrderType)
            {
                case TzPaymentOrderType.EZAG:
                    s = this.EZAGFileName;
                    break;
                case TzPaymentOrderType.DTA:
                    s = this.DTAFileName;
                    break;
                case TzPaymentOrderType.LSV:
                    s = this.LSVFileName;
                    break;
                case TzPaymentOrderType.DirectDebit:
                    s = this.DirectDebitFileName;
                    break;
                case TzPaymentOrderType.PAIN001:
                    s = this.PAIN001Name;
                    break;
                case TzPaymentOrderType.PAIN008:
                    s = this.PAIN008Name;
                    break;
            }

            if (s != string.Empty)
                form.Settings.FilePath = s;
        }
    }

    [TzConfigClass]
    public class TzPaymentOrderSettings
    {
        public TzConfigArray LastOrderSettings = new TzConfigArray(typeof(string));
        public string InstantOrderSettings_Pain001 = string.Empty;

        /// <summary>
        /// Built from LastOrderSettings by CreateCash on first use, holding one entry per
        /// TzPaymentOrderType.
        /// </summary>
        private Dictionary<TzPaymentOrderType, IxtaVik.PaymentOrder.IPaymentOrderSettings> settingsCash = null;

        /// <summary>
        /// InstantOrderSettings_Pain001 objects are kept in their own string field. Any other
        /// settings object replaces the cache entry for its order type. LastOrderSettings is then
        /// rebuilt as a new array with one string per cached type, so older entries for the same
        /// type disappear.
        /// </summary>
        public void Save(IxtaVik.PaymentOrder.IPaymentOrderSettings settings)
        {
            if (settingsCash == null)
                this.CreateCash();

            if (settings is IxtaVik.PaymentOrder.InstantOrderSettings_Pain001 instantSettings)
            {
                this.InstantOrderSettings_Pain001 = IxtaVik.PaymentOrder.PaymentOrderSettingsManager.SettingsToString(instantSettings);
            }
            else
            {
                this.settingsCash[settings.OrderType] = settings;
                this.LastOrderSettings = new TzConfigArray(typeof(string));
                foreach (var item in this.settingsCash.Values)
                {
                    this.LastOrderSettings.Add(IxtaVik.PaymentOrder.PaymentOrderSettingsManager.SettingsToString(item));
                }
            }
        }

        /// <summary>
        /// For instant Pain001 settings, the stored string is parsed. If the result is null or of
        /// another type, the argument is returned instead. Other types return the cached object for
        /// their order type, or the argument if none is cached. The cached instance itself is
        /// returned, so changing it changes the cache.
        /// </summary>
        public IxtaVik.PaymentOrder.IPaymentOrderSettings Load(IxtaVik.PaymentOrder.IPaymentOrderSettings settings)
        {
            if (settingsCash == null)
                this.CreateCash();

            if (settings is IxtaVik.PaymentOrder.InstantOrderSettings_Pain001 instantSettings)
            {
                var result = IxtaVik.PaymentOrder.PaymentOrderSettingsManager.SettingsFromString(this.InstantOrderSettings_Pain001);
                return (result as IxtaVik.PaymentOrder.InstantOrderSettings_Pain001) ?? instantSettings;
            }

            if (settingsCash.ContainsKey(settings.OrderType))
            {
                return settingsCash[settings.OrderType];
            }
            else
            {
                return settings;
            }
        }

        /// <summary>
        /// Strings that parse to null are skipped. When two strings share an order type, the later
        /// one wins.
        /// </summary>
        private void CreateCash()
        {
            this.settingsCash = new Dictionary<TzPaymentOrderType, IxtaVik.PaymentOrder.IPaymentOrderSettings>();

            foreach (var item in this.LastOrderSettings)
            {
                IxtaVik.PaymentOrder.IPaymentOrderSettings f = IxtaVik.PaymentOrder.PaymentOrderSettingsManager.SettingsFromString((string)item);
                if (f != null)
                    settingsCash[f.OrderType] = f;
            }
        }

        /// <summary>
        /// Nulling the cache makes the next Save or Load rebuild it from the now empty
        /// LastOrderSettings.
        /// </summary>
        public void Reset()
        {
            this.LastOrderSettings.Clear();
            this.InstantOrderSettings_Pain001 = string.Empty;
            this.settingsCash = null;
        }
    }

}
