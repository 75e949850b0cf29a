#region using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TelbeNix;
using JalraRex.MasterDB;
using IxtaVik;
using IxtaVik.Shared;
using System.Runtime.InteropServices;

#endregion

namespace JalraRex
{
    partial class TzDataManager
    {
        #region Nested classes
        internal class PointData
        {
            public PointData(TzTableManager manager, Object ID)
            {
                this.manager = manager;
                this.ID = ID;
            }
            internal TzTableManager manager;
            internal Object ID;
        }
        public enum ErrorHandling
        {
            Continue, Cancel, Break,
        }
        #endregion nested classes
        #region Private fields

        private readonly bool isLocal = true;
        private bool isFirstFY = true;
        private TzImportKind importKind = TzImportKind.TZ_IMPORT_LINK;
        private TzExportKind exportKind = TzExportKind.ExportKind_Unknown;
        private DataSet ds_in = null;                   // importable data
        private DataSet ds_out = null;                  // exportable data
        private DataSet ds_CashRows = null;             // all accumulated data
        internal DateTime FYBegin = DateTime.MinValue;
        internal DateTime FYEnd = DateTime.MaxValue;
        private DateTime dateBegin = DateTime.MinValue;
        private DateTime dateEnd = DateTime.MaxValue;
        private DateTime docDateBegin = DateTime.MinValue;
        private DateTime docDateEnd = DateTime.MaxValue;

        private readonly TzNetClient clientInfo = null;
        private Hashtable pointListHash = new Hashtable();
        private List<String> points = new List<String>();
        private readonly Hashtable hashManagers = null;         // key - TzTable enum, Value - TzTableManager
        private TzBaseManager currManager = null;
        private SaR sar = null;
        private readonly TzEventLocker lockTimer = new TzEventLocker(true);
        private readonly object syncObject = new object();
        private bool isNewClient = false;
        internal TzDBManager dbm = null;
        internal bool checkLicense = true;
        internal bool withValidation = true;
        internal bool isSendGlobalDataNeeded = false;
        private TzFilter importFilter = TzFilter.EmptyFilter;   // Filter for all actions and import
        private TzFilter exportFilter = TzFilter.EmptyFilter;   // Filter for all actions and export
        internal int clientID = -1;
        internal Guid clientGUID = Guid.Empty;
        internal Guid defaultClientGUID = Guid.Empty;
        internal string clientName = string.Empty;
        internal int fiscalYearID = -1;
        internal int vatPeriodID = -1;
        internal int reportLanguageID = -1;
        internal bool VATSimplified = false;
        internal bool? addMissingCCPosting = null;
        internal int userID = -1;
        internal int AddressNum = 0;
        internal int ReceivablesNum = 0;
        internal int PayablesNum = 0;
        internal int defCountryFID = -1;
        internal int defLanguageFID = -1;
        internal int defCurrencyFID = -1;
        internal int defBankAccountFID = -1;
        internal int defDebtorPaymentTermFID = -1;
        internal int defCreditorPaymentTermFID = -1;
        internal int defCreditPaymentTypeFID = 1;
        internal int defDebitPaymentTypeFID = 5;
        internal int defBudgetPeriodFID = 2;

        internal int defDebtorDiscountAccountFID = -1;
        internal int defCreditorDiscountAccountFID = -1;
        internal int defDebtorWriteOffAccountFID = -1;
        internal int defCreditorWriteOffAccountFID = -1;
        internal int defFeeAccountFID = -1;

        internal int defDebtorAccountFID = -1;
        internal int defCreditorAccountFID = -1;
        internal int defAccrualAccountFID = -1;
        internal int defDeferralAccountFID = -1;
        internal int defRoundDifferenceAccountFID = -1;
        internal int defShippingAccountFID = -1;
        internal int defChargeAccountFID = -1;
        internal int defDiscountAccountFID = -1;

        internal bool isGLImport = false;

        internal int defRepLanguageFID = -1;
        internal int defPartyCountryFID = -1;
        internal int defPartyLanguageFID = -1;
        internal int defCashAccountFID = -1;
        internal int defCostAccountFID = -1;
        internal int defRevenueAccountFID = -1;

        internal int updateNumRangeFID = -1;
        internal int currPartyNum = 1;
        internal int currSalesInvoiceNum = 1;
        internal int currPurchaseInvoiceNum = 1;
        internal string currSalesInvoiceFreeNum = string.Empty;
        internal string currPurchaseInvoiceFreeNum = string.Empty;
        internal int currReminderNum = 1;
        internal TzFilter importUserFilter = TzFilter.EmptyFilter;
        internal TzFilter exportUserFilter = TzFilter.EmptyFilter;

        internal DateTime mandalinkDocDate = DateTime.MinValue;
        internal DateTime mandalinkModifyDate = DateTime.MinValue;

        internal bool replaceBookingText = false;

        internal decimal defAutoDiscountAmount = 0m;
        internal decimal defNoReminderAmount = 0m;

        internal bool updateDailyRate = false;
        internal bool controlMDISO = false;

        internal Guid templateClientGuid = Guid.Empty;

        internal bool ignoreErrors = false;
        internal bool isClientMigration = false;
        internal bool isBackupRestore = false;
        internal bool withConfirmation = false;
        internal bool withExportValidation = false;

        internal bool withReporting = true;
        internal bool isUpdateDefaults = false;
        internal bool isAnonymized = false;
        internal ErrorHandling errHandling = ErrorHandling.Cancel;
        internal TzFilter TableFilter { get; set; } = null;

        internal bool isClientVerify = false;

        internal bool withUserData = true;
        internal TzImporterActionEnum dvAction = TzImporterActionEnum.Insert;
        internal bool canChangeCriticalDefaults = true;

        internal TzErrorProtocol notAlertedErrors = null;
        internal bool AlertErrorProtocol { get => notAlertedErrors == null; }
        internal bool withErrorProtocol = true;

        internal TzDocHandlingKind docHandlingKind = TzDocHandlingKind.LinkOnly;
        internal TzExportDataFilter exportDataFilter = null;

        internal TzPreValidator validator = null;

        internal CheckState systemDataState = CheckState.Checked;
        internal bool ExistErrors = false;

        internal string strAnonymized = "Anonymized";

        #endregion


        #region Private methods

        /// <summary>
        /// Wie ihre Aufrufer ihn schreiben (Export einer Datenansicht in andere Mandanten, TzDBDataViewManager.Export):
        /// isLocal bleibt beim Vorgabewert des Felds
        /// </summary>
        internal TzDataManager(TzNetClient TZ_CI) : this(TZ_CI, true) { }

        internal TzDataManager(TzNetClient TZ_CI, bool isLocal)
        {
            this.isLocal = isLocal;
            this.clientInfo = TZ_CI;
            Reset();

            this.hashManagers = new Hashtable();
            this.exportDataFilter = new TzExportDataFilter();

            this.ds_CashRows = new DataSet();

            foreach (TzTable tableEnum in TzFilter.AvaliableTableFilter)
            {
                TzBaseManager manager = null;
                // Die Fälle unter TABELLENMANAGER_AUSSTEHEND warten auf ihre Tabellenmanager, die noch nicht übersetzen
                // (Liste in build/parts/009_JalraRex.props); bis dahin hat ihre Tabelle keinen Manager und wird beim
                // Import übergangen wie die Tabellen ohne Fall (default)
                switch (tableEnum)
                {
                    case TzTable.Account:
                        manager = new TzAccountManager();
                        break;
                    case TzTable.AccountArea:
                        manager = new TzAccountAreaManager();
                        break;
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.Assignment:
                        manager = new TzAssignmentManager();
                        break;
#endif
                    case TzTable.AutoText:
                        manager = new TzAutoTextManager();
                        break;
                    case TzTable.Bank:
                        manager = new TzBankManager();
                        break;
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.BankAccount:
                        manager = new TzBankAccountManager();
                        break;
#endif
                    case TzTable.BankConnectionSettings:
                        manager = new TzBankConnectionSettingsManager();
                        break;
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.Budget:
                        manager = new TzBudgetManager();
                        break;
#endif
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.BudgetPeriod:
                        manager = new TzBudgetPeriodManager();
                        break;
#endif
                    case TzTable.Client:
                        manager = new TzClientManager();
                        break;
                    case TzTable.COA:
                        manager = new TzCOAManager();
                        break;
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.COAGridColumn:
                        manager = new TzCOAGridColumnManager();
                        break;
#endif
                    case TzTable.COAView:
                        manager = new TzCOAViewManager();
                        break;
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.COATreeView:
                        manager = new TzCOATreeViewManager();
                        break;
#endif
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.COATreeViewState:
                        manager = new TzCOATreeViewStateManager();
                        break;
#endif
                    case TzTable.FRTree:
                        manager = new TzFRTreeManager();
                        break;
                    case TzTable.FRTreeView:
                        manager = new TzFRTreeViewManager();
                        break;
                    case TzTable.FRFormulaItem:
                        manager = new TzFRFormulaItemManager();
                        break;
                    case TzTable.FRGroupItem:
                        manager = new TzFRGroupItemManager();
                        break;
                    case TzTable.Country:
                        manager = new TzCountryManager();
                        break;
                    case TzTable.CostCenter:
                        manager = new TzCostCenterManager();
                        break;
                    case TzTable.CostCenterMethod:
                        manager = new TzCostCenterMethodManager();
                        break;
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.CamtReport:
                        manager = new TzCamtReportManager();
                        break;
#endif
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.CounterDetail:
                        manager = new TzCounterDetailManager();
                        break;
#endif
                    case TzTable.Creditor:
                        manager = new TzCreditorManager();
                        break;
                    case TzTable.Currency:
                        manager = new TzCurrencyManager();
                        break;
                    case TzTable.CurrencyRate:
                        manager = new TzCurrencyRateManager();
                        break;
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.DataView:
                        manager = new TzDataViewManager();
                        break;
#endif
                    case TzTable.Debtor:
                        manager = new TzDebtorManager();
                        break;
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.DefaultText:
                        manager = new TzDefaultTextManager();
                        break;
#endif
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.Depreciation:
                        manager = new TzDepreciationManager();
                        break;
#endif
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.ESRDetail:
                        manager = new TzESRDetailManager();
                        break;
#endif
                    case TzTable.FiscalYear:
                        manager = new TzFiscalYearManager();
                        break;
                    case TzTable.Interest:
                        manager = new TzInterestManager();
                        break;
                    case TzTable.InterestRate:
                        manager = new TzInterestRateManager();
                        break;
                    case TzTable.IsDefault:
                        manager = new TzIsDefaultManager();
                        break;
                    case TzTable.Language:
                        manager = new TzLanguageManager();
                        break;
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.NumRange:
                        manager = new TzNumRangeManager();
                        break;
#endif
                    case TzTable.Partner:
                        manager = new TzPartnerManager();
                        break;
                    case TzTable.Party:
                        manager = new TzPartyManager();
                        break;
                    case TzTable.PayMethod:
                        manager = new TzPayMethodManager();
                        break;
                    case TzTable.PayTerm:
                        manager = new TzPayTermManager();
                        break;
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.PayTermDetail:
                        manager = new TzPayTermDetailManager();
                        break;
#endif
                    case TzTable.Person:
                        manager = new TzPersonManager();
                        break;
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.PartyProduct:
                        manager = new TzPartyProductManager();
                        break;
#endif
                    case TzTable.PaymentOrder:
                        manager = new TzPaymentOrderManager();
                        break;
                    case TzTable.StandingOrder:
                        manager = new TzStandingOrderManager();
                        break;
                    case TzTable.StandingOrderInvoice:
                        manager = new TzStandingOrderInvoiceManager();
                        break;
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.RecurrentTransaction:
                        manager = new TzRecurrentTransactionManager();
                        break;
#endif
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.RecurrentTransactionLink:
                        manager = new TzRecurrentTransactionLinkManager();
                        break;
#endif
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.Reminder:
                        manager = new TzReminderManager();
                        break;
#endif
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.ReminderDetail:
                        manager = new TzReminderDetailManager();
                        break;
#endif
                    case TzTable.ReminderFee:
                        manager = new TzReminderFeeManager();
                        break;
                    case TzTable.ReminderMessage:
                        manager = new TzReminderMessageManager();
                        break;
                    case TzTable.ReminderMessageTitle:
                        manager = new TzReminderMessageTitleManager();
                        break;
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.RepLanguage:
                        manager = new TzRepLanguageManager();
                        break;
#endif
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.Report:
                        manager = new TzReportManager();
                        break;
#endif
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.ReportBody:
                        manager = new TzReportBodyManager();
                        break;
#endif
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.ReportFilter:
                        manager = new TzReportFilterManager();
                        break;
#endif
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.ReportFilterBody:
                        manager = new TzReportFilterBodyManager();
                        break;
#endif
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.ReportString:
                        manager = new TzReportStringManager();
                        break;
#endif
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.ReportTitle:
                        manager = new TzReportTitleManager();
                        break;
#endif
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.ReportTransaction:
                        manager = new TzReportTransactionManager();
                        break;
#endif
                    case TzTable.Template:
                        manager = new TzTemplateManager();
                        break;
                    case TzTable.TemplateSettings:
                        manager = new TzTemplateSettingsManager();
                        break;
                    case TzTable.TemplateRecord:
                        manager = new TzTemplateRecordManager();
                        break;
                    case TzTable.Transaction:
                        manager = new TzTransactionManager();
                        break;
                    case TzTable.UserAccount:
                        manager = new TzUserAccountManager();
                        break;
                    case TzTable.UserClient:
                        manager = new TzUserClientManager();
                        break;
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.UserFiscalYear:
                        manager = new TzUserFiscalYearManager();
                        break;
#endif
                    case TzTable.UserGroup:
                        manager = new TzUserGroupManager();
                        break;
                    case TzTable.VAT:
                        manager = new TzVATManager();
                        break;
                    case TzTable.VATGroup:
                        manager = new TzVATGroupManager();
                        break;
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.VATGroupDetail:
                        manager = new TzVATGroupDetailManager();
                        break;
#endif
                    case TzTable.VATPeriod:
                        manager = new TzVATPeriodManager();
                        break;
#if TABELLENMANAGER_AUSSTEHEND
                    case TzTable.VATPeriodGroup:
                        manager = new TzVATPeriodGroupManager();
                        break;
#endif
                    case TzTable.VATRate:
                        manager = new TzVATRateManager();
                        break;
                    case TzTable.ZIP:
                        manager = new TzZIPManager();
                        break;
                    default:
                        break;
                }
                if (manager != null)
                    manager.DataManager = this;
                hashManagers.Add(tableEnum, manager);
                DataTable dataTable = new TzDataRow(tableEnum).ExportToDataTable();
                if (!isLocal && manager is TzTableManager)
                    dataTable.PrimaryKey = (manager as TzTableManager).KeyColumns;
                ds_CashRows.Tables.Add(dataTable);
            }
            this.strAnonymized = TZ_CI.LocalizeString(160171, "Anonymized");
        }

        internal bool DefferalUpdateCache { get; set; } = false;

        internal SaR SaR { get => this.sar; }

        internal DataSet DS_IN { get => ds_in; }

        internal DataSet DS_OUT { get => ds_out; }

        internal TzNetClient TZ_CI { get => clientInfo; }

        internal TzExportDataFilter ExportDataFilter { get => exportDataFilter; }

        internal TzImportKind ImportKind { get => importKind; }

        internal TzExportKind ExportKind { get => exportKind; }

        internal bool IsNewClient { get => isNewClient; }

        internal bool IsLocal {  get => isLocal; }

        internal bool IsFirstFY { get => isFirstFY; }

        internal DateTime DateBegin { get => dateBegin; }

        internal DateTime DateEnd { get => dateEnd; }

        internal DateTime DocDateBegin { get => docDateBegin; }

        internal DateTime DocDateEnd { get => docDateEnd; }

        internal TzFilter ImportFilter { get => importFilter; }

        internal TzFilter ExportFilter { get => exportFilter; }

        public static void RemoveNotLinkedUserData(DataSet ds, int clientID, int userID)
        {
            List<int> linkedUserIDs = new List<int>();
            List<int> linkedGroupIDs = new List<int>();
            DataTable userTable = ds.Tables[TzTableProvider.Instance[TzTable.UserAccount].TableName];
            if (userTable != null)
            {
                TzDataTable users = new TzDataTable(userTable);
                userTable.Rows.Clear();
                Dictionary<int, int> userIndexes = new Dictionary<int, int>();
                for (int i = 0; i < users.Rows.Count; i++)
                    userIndexes.Add(users.Rows[i].ID, i);

                foreach (TzTable tableEnum in TzFilter.DefTableFilter)
                {
                    if (tableEnum == TzTable.UserAccount)
                        continue;
                    TzTableInfo tableInfo = TzTableProvider.Instance[tableEnum];
                    if (!tableInfo.AllStringEnum.ContainsKey("userFID"))
                        continue;
                    DataTable dataTable = ds.Tables[tableInfo.TableName];
                    if (dataTable == null || dataTable.Rows.Count == 0 || !dataTable.Columns.Contains("userFID"))
                        continue;
                    foreach (DataRow row in dataTable.Rows)
                    {
                        int userFID = row["userFID"] is int id ? id : -1; // ohne Benutzer (NULL) wie -1
                        if (userFID == -1 || linkedUserIDs.Contains(userFID))
                            continue;
                        linkedUserIDs.Add(userFID);
                        if (userIndexes.ContainsKey(userFID))
                        {
                            TzDataRow userRow = users.Rows[userIndexes[userFID]];
                            userRow.ExportToDataRow(userTable);
                            userIndexes.Remove(userFID);
                            int userGroupFID = userRow[TzUserAccountFilter.UserGroupFID].IntValue;
                            if (!linkedGroupIDs.Contains(userGroupFID))
                                linkedGroupIDs.Add(userGroupFID);
                        }
                    }
                }
            }
            DataTable groupTable = ds.Tables[TzTableProvider.Instance[TzTable.UserGroup].TableName];
            if (groupTable != null)
            {
                if (linkedGroupIDs.Count == 0)
                {
                    groupTable.Rows.Clear();
                    return;
                }
                TzDataTable groups = new TzDataTable(groupTable);
                groupTable.Rows.Clear();
                foreach (TzDataRow groupRow in groups.Rows)
                {
                    if (linkedGroupIDs.Contains(groupRow.ID))
                        groupRow.ExportToDataRow(groupTable);
                }
            }
        }

        public static TzCommandError CheckRow(TzDataRow row)
        {
            foreach (Enum fieldEnum in row.TableInfo.FilterPrimary)
            {
                string fieldName = row[fieldEnum].Name;
                if (row[fieldEnum].Type != typeof(String))
                    continue;

                int minSymbols = row[fieldEnum].minSymbols;
                int maxSymbols = row[fieldEnum].maxSymbols;

                string value = row[fieldEnum].StringTrimValue;
                int length = value.Length;
                if ((minSymbols > 0 && length < minSymbols) || (maxSymbols > 0 && length > maxSymbols))
                    return ErrorHelper.InvalidInputFieldLength(row.ExportPrimaryToDataTable(), value, fieldName, minSymbols, maxSymbols, length);
            }
            return TzCommandError.JS_NoError;
        }

        private TzFilter CreateWorkFilter(TzFilter filter)
        {
            TableFilter = TzFilter.CreateTableFilter(filter, IsNewClient, systemDataState);
            TzFilter workFilter = TzFilter.CreateWorkFilter(TableFilter);
            return workFilter;
        }

        private bool FindIDCore(TzTable tableEnum, object ID, ref object ID_New, bool allowDB_IDs)
        {
#if TABELLENMANAGER_AUSSTEHEND
            if (tableEnum == TzTable.Invoice)
            {
                TzTransactionManager manager = (TzTransactionManager)GetManager(TzTable.Transaction);
                if (manager.hashInvoices[ID] is object invoiceNew)
                {
                    ID_New = invoiceNew;
                    return true;
                }
            }
#endif
            bool bFind = false;
            TzTableManager tableManager = (TzTableManager)GetManager(tableEnum);
            if (tableManager != null)
            {
                object objNew = tableManager.IDs[ID];
                if (objNew != null)
                {
                    ID_New = objNew;
                    bFind = true;
                }
                else if (IsLocal || isClientVerify || allowDB_IDs)
                {
                    dbm.Table = tableEnum;
                    dbm.SelFlt = dbm.SelFlt.Empty | dbm.DataRow.PKeyEnum;
                    dbm.Criteria.Add(dbm.DataRow.PKeyEnum, TzSQLOperator.Equal, ID);
                    if (tableManager.isHaveClientFID)
                    {
                        dbm.Criteria.Add(tableManager.enumClientFID, TzSQLOperator.Equal, clientID);
                    }
                    DataTable dt = null;
                    var err = dbm.dbSelect(out dt);
                    if (err != TzCommandError.JS_NoError)
                        return bFind;
                    bFind = dt.Rows.Count == 1;
                    if (bFind)
                    {
                        ID_New = dt.Rows[0][0];
                        tableManager.AddElement(ID, ID_New);
                    }
                }
            }
            else
            {
                if (IsLocal)
                {
                    dbm.Table = tableEnum;
                    dbm.SelFlt = dbm.SelFlt.Empty | dbm.DataRow.PKeyEnum;
                    dbm.Criteria.Add(dbm.DataRow.PKeyEnum, TzSQLOperator.Equal, ID);
                    if (dbm.DataRow.Contains("clientFID"))
                    {
                        dbm.Criteria.Add(dbm.DataRow["clientFID"].Enum, TzSQLOperator.Equal, clientID);
                    }
                    DataTable dt = null;
                    var err = dbm.dbSelect(out dt);
                    if (err != TzCommandError.JS_NoError)
                        return bFind;
                    bFind = dt.Rows.Count == 1;
                    if (bFind)
                        ID_New = dt.Rows[0][0];
                }
            }
            return bFind;
        }

        internal TzBaseManager GetManager(TzTable tableEnum)
        {
            object obj = hashManagers[tableEnum];
            if (obj != null)
                return (TzBaseManager)obj;
            else
                return null;
        }


        internal TzCommandError Import(TzImportKind importKind, TzFilter filter, DataSet ds, bool isNewDB = false)
        {
            Reset();
            var atta = TZ_CI.readQuery.Attachments["clientDocs"];
            if (atta != null) atta.removable = true;

            TzCommandError err = TzCommandError.JS_NoError;
            this.importKind = importKind;
            this.importUserFilter = new TzFilter(filter);

            if (importKind == TzImportKind.TZ_IMPORT_NEW || importKind == TzImportKind.TZ_IMPORT_LINK && ds.Tables.Contains("Client") && ds.Tables["Client"].Rows.Count > 0 && filter.Contains(TzTable.Client))
                isNewClient = true;
            else
                isNewClient = false;

            if (this.withValidation && !isLocal)
            {
                bool required = false;
                foreach (DataTable dataTable in ds.Tables)
                {
                    TzTableInfo tableInfo = TzTableProvider.Instance[dataTable.TableName];
                    if (tableInfo == null)
                        continue;
                    if (!dataTable.Columns.Contains(tableInfo.settingsAttribute.KeyEnumName))
                    {
                        required = true;
                        break;
                    }
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        if (!tableInfo.AllStringEnum.ContainsKey(column.ColumnName))
                            continue;
                        Enum keyEnum = tableInfo.AllStringEnum[column.ColumnName];
                        if (tableInfo.FilterValidation.Contains(keyEnum))
                        {
                            required = true;
                            break;
                        }
                    }
                    if (required)
                        break;
                }
                if (required && TzPreValidator.IsValidatable(ds))
                {
                    validator = isNewClient ? new TzPreValidator(TZ_CI, Guid.Empty, -1, -1, filter) :
                                              new TzPreValidator(TZ_CI, TZ_CI.ClientGUID, -1, -1, filter);
                    err = validator.Validate(ds);
                    if (err != TzCommandError.JS_NoError)
                        return err;
                    foreach (DataTable dataTable in ds.Tables)
                    {
                        string tableName = dataTable.TableName;
                        TzTableInfo tableInfo = TzTableProvider.Instance[tableName];
                        if (tableInfo != null)
                        {
                            filter |= tableInfo.Table;
                        }
                    }
                    if (TzTypesSettings.isDebugMode)
                    {
                        try
                        {
                            ds.WriteXml(TzTypesSettings.GetTempFileFullPath("ValidationDS.xml"));
                        }
                        catch { }
                    }
                }
            }
            if (!isNewClient)
            {
                TzIsDefaultManager idManager = (TzIsDefaultManager)GetManager(TzTable.IsDefault);
                err = idManager.GetDefaults();
                if (err != TzCommandError.JS_NoError)
                    return err;
            }

            ds_CashRows.Clear();

            ds_in = ds;
            if (!isLocal)
            {
                if (TZ_CI.ds_out.Tables.Contains("Statistics"))
                    TZ_CI.ds_out.Tables.Remove("Statistics");

                DataTable statisticTable = TZ_CI.ds_out.Tables.Add("Statistics");
                DataRow statisticRow = statisticTable.NewRow();
                statisticTable.Rows.Add(statisticRow);
            }
            if (this.isClientVerify)
            {
                dbm.Table = TzTable.InvoiceBalanceFrn;
                dbm.Criteria.Add(TzInvoiceBalanceFrnFilter.ClientFID, TzSQLOperator.Equal, clientID);
                err = dbm.dbDelete();
                if (err != TzCommandError.JS_NoError)
                    return err;
            }
            importFilter = CreateWorkFilter(filter);
            var managers = GetTableList(importFilter);
            if (!isLocal && withReporting)
            {
                using (TzQuery query = TZ_CI.CreateQuery(TzCommand.CMD_NULL))
                {
                    query.QueryType = TzQueryType.Report;
                    query.Cmd = TzCommand.CMD_AddImportTables_411;
                    DataTable dataTable = query.DS.Tables.Add("Manager");
                    dataTable.Columns.Add("table", typeof(int));
                    foreach (TzTable tableEnum in managers)
                    {
                        DataRow dataRow = dataTable.NewRow();
                        dataRow["table"] = tableEnum;
                        dataTable.Rows.Add(dataRow);
                    }
                    TZ_CI.SendQuery(query);
                }
            }
            err = ImportCore(out var imports);
            if (err != TzCommandError.JS_NoError)
                return err;
            if (isNewClient && templateClientGuid != Guid.Empty)
            {
                using (DataSet importDefaultsDataSet = new DataSet())
                {
                    TzDefaultsManager sdm = new TzDefaultsManager(TZ_CI);
                    err = sdm.PrepareDefaults(true, templateClientGuid, clientID, clientGUID, importDefaultsDataSet, dbm);
                    if (err != TzCommandError.JS_NoError)
                        return err;

                    err = new TzDataManager(TZ_CI, isLocal: false) { ignoreErrors = ignoreErrors }.ImportDefaults(importDefaultsDataSet, clientID);
                    if (err != TzCommandError.JS_NoError)
                        return err;
                }
            }
            if (isClientVerify)
            {
                TzBalanceRecalculator bannceRecalculator = new TzBalanceRecalculator(TZ_CI);
                err = bannceRecalculator.UpdateClientBalance(clientID, out _);
                if (err != TzCommandError.JS_NoError)
                    return err;
            }
            if (ExistErrors)
            {
                if (withConfirmation)
                {
                    if (!TZ_CI.ConfirmImport())
                    {
                        err = TzCommandError.JS_ImportCanceled;
                        return err;
                    }
                }
                else if (!ignoreErrors)
                {
                    var errorProtocol = new TzErrorProtocol(TzTable.Error);
                    if (TZ_CI.ds_out.Tables.Contains("ErrorProtocol"))
                    {
                        errorProtocol.RefreshFromTable(TZ_CI.ds_out.Tables["ErrorProtocol"]);
                        TZ_CI.ds_out.Tables.Remove("ErrorProtocol");
                    }
                    foreach (var item in this.totalErrorList)
                        errorProtocol.Add(item);
                    TZ_CI.ds_out.Tables.Add(errorProtocol.ToDataTable());
                    err = TzCommandError.JS_ImportWithError;
                    return err;
                }                
            }
            if (this.DefferalUpdateCache)
            {
                TZ_CI.QueueMethod((e, x) =>
                {
                    if (e == TzCommandError.JS_NoError)
                    {
                        foreach (TzBaseManager manager in imports)
                            manager.EndImport();
                    }
                }, null);
            }
            else
            {
                foreach (TzBaseManager manager in imports)
                    manager.EndImport();
            }
            if (!isLocal)
            {
                List<INetClient> finalClients = new List<INetClient>();
                // Set global table data
                if (isNewClient)
                {
                    if (!isBackupRestore && !isClientMigration)
                    {
                        var sourceDBID = TZ_CI.sqlHelper.DBID;
                        var importUsers = TZ_CI.sqlHelper.UserAccounts.Where(u => u.isAutoAssign && !u.isInactive || (!TZ_CI.IsSysLogin && u.login.EqualNoCase(TZ_CI.Login))).ToList();
                        if (!TZ_CI.IsSysLogin)
                        {
                            UserAccount sourceUser = TZ_CI.sqlHelper.UserAccounts.SingleOrDefault(u => u.login.EqualNoCase(TZ_CI.Login));
                            if (sourceUser != null)
                            {
                                if (!importUsers.Contains(sourceUser))
                                {
                                    importUsers.Insert(0, sourceUser);
                                }
                            }
                        }
                        if (importUsers.Count > 0)
                        {
                            using (var userClientDataSet = new DataSet())
                            {
                                var dt = userClientDataSet.Tables.Add("UserClient");
                                dt.Columns.Add("userLogin", typeof(string));
                                dt.Columns.Add("userGroupName", typeof(string));
                                dt.Columns.Add("clientGUID", typeof(Guid));
                                foreach (UserAccount usr in importUsers)
                                {
                                    dt.Rows.Add(usr.login, usr.userGroupName, clientGUID);
                                }
                                err = TZ_CI.bllSetUsedClient(userClientDataSet, finalClients);
                                if (err != TzCommandError.JS_NoError)
                                {
                                    TzServer.LogMessage(null, "Import - bllSetUsedClient err: " + err.ToString(), TzLogMessageKind.Failure);
                                    err = TzCommandError.JS_NoError;
                                }
                            }

                        }


                        dbm.Table = TzTable.Client;
                        dbm.SelFlt = dbm.SelFlt.All;
                        dbm.Criteria.Add(TzClientFilter.GUID, TzSQLOperator.Equal, clientGUID);
                        TzDataTable dt1 = null;
                        err = dbm.dbSelect(out dt1);
                        if (err != TzCommandError.JS_NoError)
                            return err;
                        TZ_CI.AddOutTable(dt1);
                    }
                    if (userID != -1)
                    {
                        Guid newClientGUID = clientGUID;
                        err = TZ_CI.SetDefaultClient(ref newClientGUID, TZ_CI.Login);
                        if (err == TzCommandError.JS_NoError)
                        {
                            err = TZ_CI.SetClient(clientGUID);
                            if (err == TzCommandError.JS_NoError)
                            {
                                err = TZ_CI.ApplyUserClient();
                            }
                        }
                        if (err != TzCommandError.JS_NoError)
                        {
                            TzServer.LogMessage(null, "Import - err: " + err.ToString(), TzLogMessageKind.Failure);
                            err = TzCommandError.JS_NoError;
                        }
                    }

                }
                else
                {
                    err = TZ_CI.UpdateLastTimeStamp();
                    if (err != TzCommandError.JS_NoError)
                        return err;
                }

                if (isSendGlobalDataNeeded)
                {
                    foreach (var otherClient in TZ_CI.Server.FindClientsByClientGUID(clientGUID))
                    {
                        if (!finalClients.Contains(otherClient))
                            finalClients.Add(otherClient);
                    }
                }
                System.Action action = () =>
                {
                    foreach (var fc in finalClients)
                        fc.SendGlobalClients(TZ_CI);
                };
                if (isClientMigration) TZ_CI.QueueMethod((e, x) =>
                {
                    if (e == TzCommandError.JS_NoError)
                        action();
                }, null);
                else action();

                DataTable resultTable = new DataTable("ImportInfo");
                resultTable.Columns.Add("isNewClient", typeof(bool));
                resultTable.Columns.Add("clientGUID", typeof(Guid));
                DataRow resultRow = resultTable.NewRow();
                resultRow["isNewClient"] = isNewClient;
                resultRow["clientGUID"] = clientGUID;
                resultTable.Rows.Add(resultRow);
                TZ_CI.AddOutTable(resultTable);
            }
            return err;
        }

        private List<TzErrorItem> totalErrorList = new List<TzErrorItem>();

        private TzCommandError ImportCore(out List<TzBaseManager> managers)
        {
            managers = new List<TzBaseManager>();
            TzCommandError err = TzCommandError.JS_NoError;
            foreach (TzTable tableEnum in importFilter)
            {
                lock (syncObject)
                {
                    currManager = GetManager(tableEnum);
                }
                if (currManager != null)
                {
                    managers.Add(currManager);
                    if (!IsLocal && withReporting)
                        currManager.StartManager();
                    err = currManager.PreImport();
                    if (err == TzCommandError.JS_NoError)
                    {
                        err = currManager.Import();
                        if (err == TzCommandError.JS_NoError)
                            err = currManager.PostImport();
                    }
                    if (!IsLocal && withReporting)
                        currManager.StopManager(err);
                    totalErrorList.AddRange(currManager.errors);
                    if (currManager.isExistErrors)
                    {
                        switch (errHandling)
                        {
                            case ErrorHandling.Continue: break;
                            case ErrorHandling.Cancel:
                                err = TzCommandError.JS_ImportCanceled;
                                break;
                            case ErrorHandling.Break: break;
                        }
                    }
                    if (err != TzCommandError.JS_NoError)
                        break;
                }
            }
            return err;
        }

        private List<TzTable> GetTableList(TzFilter filter)
        {
            List<TzTable> tables = new List<TzTable>();
            foreach (TzTable tableEnum in filter)
            {
                currManager = GetManager(tableEnum);
                if (currManager != null)
                    tables.AddRange(currManager.GetTables());
            }
            return tables;
        }

        internal TzCommandError ImportDefaults(DataSet ds, int clientID)
        {
            ResetGlobalParams();
            TzFilter filter = TzFilter.EmptyFilter;
            List<string> tableNames = new List<string>();
            foreach (DataTable tab in ds.Tables)
                if (tab.Rows.Count > 0)
                    tableNames.Add(tab.TableName);
            foreach (TzTable tableEnum in TzFilter.AvaliableTableFilter)
            {
                if (tableNames.Contains(TzTableProvider.Instance.GetTableName(tableEnum)))
                    filter |= tableEnum;
            }
            this.withValidation = false;
            this.withUserData = false;
            this.clientID = clientID;
            this.canChangeCriticalDefaults = false;
            this.importKind = TzImportKind.TZ_IMPORT_LINK;
            this.importFilter = CreateWorkFilter(filter);
            this.importUserFilter = new TzFilter(filter);
            ds_in = ds;
            TzIsDefaultManager tzDM = (TzIsDefaultManager)GetManager(TzTable.IsDefault);
            TzCommandError err = tzDM.GetDefaults();
            if (err != TzCommandError.JS_NoError)
                return err;
            err = ImportCore(out _);
            return err;
        }

        internal TzCommandError Export(TzExportSettings settings, DataSet ds)
        {
            TzCommandError err = TzCommandError.JS_NoError;
            this.exportUserFilter = new TzFilter(settings.TableFilter);
            this.mandalinkDocDate = settings.MandalinkDocDate;
            this.mandalinkModifyDate = settings.MandalinkModifyDate;
            this.exportKind = settings.ExportKind;
            this.systemDataState = (CheckState)settings.SystemDataState;
            this.withUserData = settings.WithUserData;
            this.isAnonymized = settings.IsAnonymized;
            ds_out = ds;
            exportFilter = CreateWorkFilter(settings.TableFilter);
            if (clientID != -1)
            {
                dbm.Table = TzTable.Client;
                dbm.SelFlt = dbm.SelFlt.Empty | TzClientFilter.ClientVersion | TzClientFilter.LicenseDate;
                dbm.Criteria.Add(TzClientFilter.ID, TzSQLOperator.Equal, clientID);
                TzDataTable clientTable = null;
                err = dbm.dbSelect(out clientTable);
                if (err != TzCommandError.JS_NoError)
                    return err;
                TzDataRow clientRow = clientTable.Rows[0];
                string clientMinVersion = clientRow[TzClientFilter.ClientVersion].StringTrimValue;
                TzVersion clientVersion = new TzVersion(clientRow[TzClientFilter.LicenseDate].StringTrimValue);
            }
            foreach (TzTable tableEnum in exportFilter)
            {
                TzBaseManager manager = GetManager(tableEnum);
                if (manager != null)
                {
                    err = manager.Export();
                    if (err != TzCommandError.JS_NoError)
                        return err;
                }
            }
            if (settings.ExportKind == TzExportKind.ExportKind_MandaLink)
            {
                dbm.Table = TzTable.MandaLink;
                dbm.Criteria.Add(TzMandaLinkFilter.ClientGUID, TzSQLOperator.Equal, TZ_CI.ClientID);
                int count = 0;
                err = dbm.dbCount(out count);
                if (err != TzCommandError.JS_NoError)
                    return err;
                if (count == 0 && mandalinkModifyDate != DateTime.MinValue)
                {
                    dbm.Table = TzTable.MandaLink;
                    dbm.DataRow[TzMandaLinkFilter.ClientGUID].Value = TZ_CI.ClientID;
                    dbm.DataRow[TzMandaLinkFilter.DocDate].Value = mandalinkDocDate;
                    dbm.DataRow[TzMandaLinkFilter.ModifyDate].Value = mandalinkModifyDate;
                    err = dbm.dbInsert();
                    if (err != TzCommandError.JS_NoError)
                        return err;
                }
            }
            if (this.withValidation)
            {
                TzValidationExporter exporter = new TzValidationExporter(TZ_CI, TZ_CI.ClientGUID,
                    settings.ExportKind == TzExportKind.ExportKind_Year ? TZ_CI.FiscalYearID : -1,
                    settings.ExportKind == TzExportKind.ExportKind_Year ? TZ_CI.VatPeriodID : -1);
                TzFilter frnFilter = TzFilter.EmptyFilter;
                if (exportKind == TzExportKind.ExportKind_Unknown)
                {
                    if (!exportFilter.Contains(TzTable.Party))
                        frnFilter |= TzFilter.EmptyFilter | TzTable.Debtor | TzTable.Creditor | TzTable.PayMethod | TzTable.PartyProduct;
                    if (!exportFilter.Contains(TzTable.Transaction))
                        // WithHolding, InvoiceExpense, InvoiceItem2, InvoicePrepayment, PaymentOrderSupplement und
                        // PaymentOrderBalance sind Tabellen eines anderen Schemas: hier gibt es sie nicht
                        frnFilter |= TzFilter.EmptyFilter | TzTable.Transaction | TzTable.Invoice |
                            TzTable.InvoiceBalance | TzTable.PaymentOrder;
                    if (!exportFilter.Contains(TzTable.Invoice))
                        frnFilter |= TzFilter.EmptyFilter | TzTable.Invoice;
                }
                err = exporter.Export(settings.TableFilter, ds, frnFilter);
                if (err != TzCommandError.JS_NoError)
                    return err;

                foreach (TzTable tableEnum in frnFilter)
                {
                    TzTableInfo tableInfo = TzTableProvider.Instance[tableEnum];
                    if (ds.Tables.Contains(tableInfo.TableName))
                    {
                        ds.Tables.Remove(tableInfo.TableName);
                    }
                }
            }
            RemoveNotLinkedUserData(ds, this.clientID, this.userID);
            if (exportKind == TzExportKind.ExportKind_Client)
            {
                DataTable infoTable = new DataTable("Info");
                infoTable.Columns.Add("productVersion", typeof(String));
                infoTable.Columns.Add("fileVersion", typeof(String));
                infoTable.Columns.Add("assemblyVersion", typeof(String));
                infoTable.Columns.Add("setupKind", typeof(String));
                DataRow infoRow = infoTable.NewRow();
                infoRow["productVersion"] = TzTypesSettings.ProductVersion;
                infoRow["fileVersion"] = TzUtils.GetFileVersion();
                infoRow["assemblyVersion"] = TzUtils.GetAssemblyVersion();
                infoRow["setupKind"] = TzTypesSettings.SetupKind;
                infoTable.Rows.Add(infoRow);
                ds.Tables.Add(infoTable);
            }
            if (isClientMigration)
                DS_OUT.Tables.Add("Migration");
            return err;
        }

        internal void Reset()
        {
            if (defaultClientGUID == Guid.Empty)
            {
                clientID = TZ_CI.ClientID;
                clientGUID = TZ_CI.ClientGUID;
                fiscalYearID = TZ_CI.FiscalYearID;
                vatPeriodID = TZ_CI.VatPeriodID;
                reportLanguageID = TZ_CI.RepLanguageID;
            }
            else
            {
                clientGUID = defaultClientGUID;
                clientID = TZ_CI.sqlHelper.ClientCache.FindClient(clientGUID).ID;
                TzCommandError err = TZ_CI.sqlHelper.SetClientDB(clientGUID);
                if (err != TzCommandError.JS_NoError)
                    throw new Exception("TzDataManager.Reset err: " + err.ToString());
            }
            ResetGlobalParams();
        }

        private void ResetGlobalParams()
        {
            this.ds_out = null;
            this.sar = TZ_CI.SAR;
            this.userID = TZ_CI.UserID;
            this.dbm = new TzDBManager(TZ_CI, false);
            this.dbm.CheckLicense = false;
            this.dbm.AutoResetCheckLicense = false;
        }

        internal TzCommandError ImportLocalRow(TzDataRow row)
        {
            TzCommandError err = TzCommandError.JS_NoError;
            DataSet importDataset = new DataSet();

            importDataset.Tables.Add(row.ExportToDataTable());

            err = Import(TzImportKind.TZ_IMPORT_LINK, TzFilter.EmptyFilter | row.TableEnum, importDataset);
            if (err != TzCommandError.JS_NoError)
                return err;
            TzTableManager tableManager = (TzTableManager)GetManager((TzTable)row.TableEnum);
            DataTable dt = null;
            err = tableManager.LastData(ref dt);
            if (err != TzCommandError.JS_NoError)
                return err;
            row.Import(dt.Rows[0]);
            return err;
        }

        internal TzCommandError GetFYDates()
        {
            TzCommandError err = TzCommandError.JS_NoError;

            dbm.Table = TzTable.FiscalYear;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzFiscalYearFilter.ClientFID, TzSQLOperator.Equal, clientID);
            dbm.Order.Add(TzFiscalYearFilter.DateBegin);
            TzDataTable fiscalYearTable = null;
            err = dbm.dbSelect(out fiscalYearTable);
            if (err != TzCommandError.JS_NoError)
                return err;
            int count = fiscalYearTable.Rows.Count;
            if (count > 0)
            {
                isFirstFY = fiscalYearTable.Rows[0].ID == fiscalYearID;

                dateBegin = fiscalYearTable.Rows[0][TzFiscalYearFilter.DateBegin].DateValue;
                dateEnd = fiscalYearTable.Rows[count - 1][TzFiscalYearFilter.DateEnd].DateValue.AddDays(1);

                docDateBegin = fiscalYearTable.Rows[0][TzFiscalYearFilter.DocDateBegin].DateValue;
                docDateEnd = fiscalYearTable.Rows[count - 1][TzFiscalYearFilter.DocDateEnd].DateValue.AddDays(1);

                foreach (TzDataRow dataRow in fiscalYearTable.Rows)
                {
                    if (dataRow.ID == TZ_CI.FiscalYearID)
                    {
                        FYBegin = dataRow[TzFiscalYearFilter.DateBegin].DateValue;
                        FYEnd = dataRow[TzFiscalYearFilter.DateEnd].DateValue;
                        break;
                    }
                }
            }
            return err;
        }

        internal bool FindID(TzTable tableEnum, Guid ID, ref Guid ID_New)
        {
            object ID_obj = null;
            bool bRes = FindIDCore(tableEnum, ID, ref ID_obj, false);
            if (bRes)
                ID_New = (Guid)ID_obj;
            return bRes;
        }

        internal bool FindID(TzTable tableEnum, int ID, ref int ID_New)
        {
            object ID_obj = null;
            bool bRes = FindIDCore(tableEnum, ID, ref ID_obj, false);
            if (bRes)
                ID_New = (int)ID_obj;
            return bRes;
        }

        internal bool FindID(TzTable tableEnum, int ID, ref int ID_New, bool withDB_IDs)
        {
            object ID_obj = null;
            bool bRes = FindIDCore(tableEnum, ID, ref ID_obj, withDB_IDs);
            if (bRes)
                ID_New = (int)ID_obj;
            return bRes;
        }

        internal TzCommandError FindData(ref TzDataTable dt, TzTable tableEnum, Enum enumClientFID, TzCriteria criteria, TzOrder order)
        {
            DataTable dataTable = null;
            TzCommandError err = FindData(ref dataTable, tableEnum, enumClientFID, criteria, order);
            if (err != TzCommandError.JS_NoError)
                return err;
            dt = new TzDataTable(dataTable);
            return err;
        }

        internal TzCommandError FindData(ref DataTable dt, TzTable tableEnum, Enum enumClientFID, TzCriteria criteria, TzOrder order, Dictionary<TzFieldParam, Object> dbmParams = null, TzFilter frnFilter = null, bool setPrimaryKey = false)
        {
            TzCommandError err = TzCommandError.JS_NoError;
            dbm.Table = tableEnum;
            dbm.SelFlt = dbm.SelFlt.All;
            if (this.withValidation)
            {
                TzTableInfo tableInfo = TzTableProvider.Instance[tableEnum];
                dbm.FrnFlt = dbm.FrnFlt.Empty | tableInfo.FilterValidation;
            }
            if (frnFilter != null)
                dbm.FrnFlt |= frnFilter;
            dbm.Criteria = criteria;
            if (enumClientFID != null)
                dbm.Criteria.Add(enumClientFID, TzSQLOperator.Equal, clientID);
            if (dbmParams != null)
            {
                foreach (TzFieldParam key in dbmParams.Keys)
                    dbm.SetParam(key, dbmParams[key]);
            }
            dbm.Order = order;
            err = dbm.dbSelect(out dt);
            if (err == TzCommandError.JS_NoError & setPrimaryKey)
            {
                try
                {
                    dt.PrimaryKey = new DataColumn[] { dt.Columns[TzTableProvider.Instance[tableEnum].IDColumnName] };
                }
                catch (Exception e)
                {
                    TzServer.LogException("TzDataManager.FindData", e);
                }
            }
            return err;
        }

        internal TzDataRow FindRow(TzTable tableEnum, int oldID)
        {
            TzTableManager tableManager = (TzTableManager)GetManager(tableEnum);
            if (tableManager != null && tableManager.IDs.ContainsKey(oldID))
            {
                int newID = (int)tableManager.IDs[oldID];
                return FindRow(tableEnum, tableManager.PKeyEnum, newID);
            }
            return null;
        }

        internal TzDataRow FindRow(TzTable tableEnum, Enum findFID, object value, bool withClientFID = true)
        {
            TzTableInfo tableInfo = TzTableProvider.Instance[tableEnum];
            DataTable dataTable = ds_CashRows.Tables[tableInfo.TableName];
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                TzDataColumn column = TzTableProvider.Instance[tableEnum][findFID];
                string clause = string.Empty;
                if (column.FieldType == TzFieldType.Guid)
                    clause = column.Name + " = '" + ((Guid)value).ToString() + "'";
                else
                    clause = column.Name + " = " + (value != null ? value.ToString() : null);
                var rows = dataTable.Select(clause, string.Empty, DataViewRowState.CurrentRows);
                if (rows != null && rows.Length == 1)
                {
                    return new TzDataRow(rows[0]);
                }
            }
            Enum clientEnum = null;
            TzDataColumn clientColumn = tableInfo["clientFID"];
            if (clientColumn != null && withClientFID)
                clientEnum = clientColumn.Enum;
            DataTable dt = null;
            FindData(ref dt, tableEnum, clientEnum, new TzCriteria(findFID, TzSQLOperator.Equal, value), null);
            if (dt != null && dt.Rows.Count > 0)
            {
                DataRow dataRow = dt.Rows[0];
                dataTable.ImportRow(dataRow);
                return new TzDataRow(dataRow);
            }
            return null;
        }

        internal bool ExistRow(TzTable tableEnum, Enum findFID, object value)
        {
            TzDataColumn clientColumn = TzTableProvider.Instance[tableEnum]["clientFID"];
            dbm.Table = tableEnum;
            dbm.Criteria = new TzCriteria(findFID, TzSQLOperator.Equal, value);
            if (clientColumn != null)
                dbm.Criteria.Add(clientColumn.Enum, TzSQLOperator.Equal, clientID);
            int count = 0;
            dbm.dbCount(out count);
            return count > 0;
        }

        internal void AddPointData(TzTableManager manager, Object ID)
        {
            int count = points.Count;
            if (count > 0)
            {
                string pointLast = points[count - 1];
                (pointListHash[pointLast] as List<PointData>).Add(new PointData(manager, ID));
            }
        }

        internal void SavePoint(string pointName)
        {
            if (!pointListHash.ContainsKey(pointName))
                pointListHash.Add(pointName, new List<PointData>());
            points.Add(pointName);
            (pointListHash[pointName] as List<PointData>).Clear();
            this.TZ_CI.DBInfo.ObbenixSQLConnection.SqlTransaction.Save(pointName);
        }

        internal void RollbackPoint(string pointName)
        {
            points.Remove(pointName);
            List<PointData> pointList = pointListHash[pointName] as List<PointData>;
            foreach (PointData pointData in pointList)
            {
                pointData.manager.IDs.Remove(pointData.ID);
            }
            pointList.Clear();
            this.TZ_CI.DBInfo.ObbenixSQLConnection.SqlTransaction.Rollback(pointName);
        }

        internal void CommitPoint(string pointName)
        {
            points.Remove(pointName);
            (pointListHash[pointName] as List<PointData>).Clear();
        }

        internal void ProgressManager()
        {
            if (!isLocal && withReporting)
            {
                lock (syncObject)
                {
                    if (currManager != null)
                    {
                        if (DateTime.Now.Subtract(currManager.time).TotalMilliseconds > currManager.period)
                            currManager.ProgressManager();
                    }
                }
            }
        }

        #endregion
    }
}
