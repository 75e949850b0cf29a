/*
 * Builds, per instance, a fixed catalogue of table-group descriptors. The constructor creates each
 * TzIEModeInfo with its tables, groups them under nine TzIEMainModeInfo objects, wires the
 * dependencies between units and finally fills MainModes. Init, called afterwards with a Kind,
 * assigns LocalizationID values. For Import or Export it also sets the filters, bool options and
 * isNecessary flags that direction uses. Done disposes the descriptors and nulls their fields. All
 * state lives in public fields that callers read directly, so anything touching them after Done
 * meets nulls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IxtaVik;

namespace PelvaTor
{
    [Serializable()]
    public class TzImportExportModes
    {
        #region Import Export Kind
        /// <summary>
        /// None equals 0, the default value of the enum. Passing it to Init only assigns
        /// LocalizationID values and skips both switch branches.
        /// </summary>
        public enum Kind
        {
            None = 0,
            Import = 1,
            Export = 2,
        }
        #endregion

        #region Members
        /// <summary>
        /// Each main mode is built once in the constructor and then put into mainModes, so a field
        /// and its list entry are the same object.
        /// </summary>
        public TzIEMainModeInfo mode_Client;
        public TzIEMainModeInfo mode_MasterData;
        public TzIEMainModeInfo mode_VatBA;
        public TzIEMainModeInfo mode_Coa;
        public TzIEMainModeInfo mode_PartyAddress;
        public TzIEMainModeInfo mode_Transaction;
        public TzIEMainModeInfo mode_Budget;
        public TzIEMainModeInfo mode_System;
        public TzIEMainModeInfo mode_Report;

        /// <summary>
        /// One field per unit. Each is assigned in the constructor before any array that holds it
        /// is built, because arrays capture the field value current at that moment.
        /// </summary>
        public TzIEModeInfo info_Client;
        public TzIEModeInfo info_DataView;
        public TzIEModeInfo info_FiscalYear;
        public TzIEModeInfo info_UserAccount;
        public TzIEModeInfo info_TemplateSettings;

        public TzIEModeInfo info_Country;
        public TzIEModeInfo info_Currency;
        public TzIEModeInfo info_Language;
        public TzIEModeInfo info_NumRange;
        public TzIEModeInfo info_Bank;
        public TzIEModeInfo info_Interest;
        public TzIEModeInfo info_Depreciation;
        public TzIEModeInfo info_Partner;
        public TzIEModeInfo info_PayTerm;
        public TzIEModeInfo info_ReminderFee;
        public TzIEModeInfo info_DefaultText;
        public TzIEModeInfo info_ESRDetail;
        public TzIEModeInfo info_Vat;
        public TzIEModeInfo info_VatGroup;

        public TzIEModeInfo info_BankAccount;

        public TzIEModeInfo info_Coa;
        public TzIEModeInfo info_CoaTreeView;
        public TzIEModeInfo info_AccountArea;
        public TzIEModeInfo info_CounterDetail;
        public TzIEModeInfo info_CostCenter;
        public TzIEModeInfo info_Assignment;
        public TzIEModeInfo info_FRTreeView;
        public TzIEModeInfo info_FRFormulaItem;
        public TzIEModeInfo info_FRTree;
        public TzIEModeInfo info_FRGroupItem;

        public TzIEModeInfo info_Party;
        public TzIEModeInfo info_Debtor;
        public TzIEModeInfo info_Creditor;

        public TzIEModeInfo info_Transaction;
        public TzIEModeInfo info_Invoice;
        public TzIEModeInfo info_Payment;
        public TzIEModeInfo info_PaymentRun;
        public TzIEModeInfo info_Reminder;
        public TzIEModeInfo info_ReminderMessage;
        public TzIEModeInfo info_RecurrentTransaction;
        public TzIEModeInfo info_Templates;
        public TzIEModeInfo info_AutoText;
        public TzIEModeInfo info_COAGridColumn;
        public TzIEModeInfo info_StandingOrder;
        public TzIEModeInfo info_Budget;
        public TzIEModeInfo info_ZipCode;
        public TzIEModeInfo info_Report;
        public TzIEModeInfo info_ReportTransaction;

        /// <summary>
        /// This unit is in no main mode's child list, so its MainMode stays null. It is reachable
        /// only through the DependentModes of info_PaymentRun.
        /// </summary>
        public TzIEModeInfo info_CamtReport;

        /// <summary>
        /// Filled as the last constructor step. Its order is Client, Master Data, Vat &amp; Bank
        /// Account, Chart of Accounts, Party Address, Transaction, Budget, Report, System. That
        /// differs from construction order and is the order MainModes presents. Done clears it and
        /// sets it to null.
        /// </summary>
        List<TzIEMainModeInfo> mainModes;
        public List<TzIEMainModeInfo> MainModes
        {
            get { return mainModes; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Statement order matters here. A unit must be assigned before it goes into a main mode's
        /// child array, since the array keeps the current field value and the TzIEMainModeInfo
        /// constructor then sets MainMode on each child, throwing on null. For the same reason the
        /// dependency block runs last: for example, info_NumRange depends on info_FiscalYear and
        /// info_PaymentRun on info_CamtReport, and both of those are created further down.
        /// </summary>
        public TzImportExportModes()
        {
            #region infos
            // Each unit gets its text, the TzTable values it covers and its onlyMaster flag. A
            // unit may span several tables, for example Currency covers tz_Currency and
            // tz_CurRate.
            info_Country = new TzIEModeInfo("Country", new TzTable[] { TzTable.tz_Country }, false);
            info_Currency = new TzIEModeInfo("Currency", new TzTable[] { TzTable.tz_Currency, TzTable.tz_CurRate }, false);
            info_NumRange = new TzIEModeInfo("NumRange", new TzTable[] { TzTable.tz_IncrementDef }, false);
            info_Bank = new TzIEModeInfo("Bank", new TzTable[] { TzTable.tz_Bank }, false);
            info_Interest = new TzIEModeInfo("Interest", new TzTable[] { TzTable.tz_Interest, TzTable.tz_InterestRate }, false);
            info_Depreciation = new TzIEModeInfo("Depreciation", new TzTable[] { TzTable.tz_Depreciation }, false);
            info_Language = new TzIEModeInfo("Language", new TzTable[] { TzTable.tz_Lang }, false);
            info_Partner = new TzIEModeInfo("Partner", new TzTable[] { TzTable.tz_Partner }, false);
            info_PayTerm = new TzIEModeInfo("PayTerm", new TzTable[] { TzTable.tz_PayTerm, TzTable.tz_PayTermDetail }, false);
            info_ReminderFee = new TzIEModeInfo("ReminderFee", new TzTable[] { TzTable.tz_ShotRef }, false);
            info_DefaultText = new TzIEModeInfo("DefaultText", new TzTable[] { TzTable.tz_DefTextView }, false);
            info_ESRDetail = new TzIEModeInfo("ESRDetail", new TzTable[] { TzTable.tz_ESRDetail }, false);
            #endregion

            #region master
            // Master Data has onlyMaster false and empty shure and obligatory arrays. All twelve
            // listed units get MainMode pointing to this object.
            mode_MasterData = new TzIEMainModeInfo("Master Data", false, new TzIEModeInfo[] { },
                new TzIEModeInfo[] {
                    info_Country,
                    info_Language,
                    info_Currency,
                    info_NumRange,
                    info_Bank,
                    info_PayTerm,
                    info_Interest,
                    info_ReminderFee,
                    info_Depreciation,
                    info_Partner,
                    info_DefaultText,
                    info_ESRDetail,
                },
                new TzIEModeInfo[] { });
            #endregion

            #region vatba
            // These three units exist before mode_VatBA needs them. Vat and VatGroup each cover
            // three tables.
            info_Vat = new TzIEModeInfo("Vat", new TzTable[] { TzTable.tz_Vat, TzTable.tz_VatRate, TzTable.tz_VatTotal }, false);
            info_VatGroup = new TzIEModeInfo("VatGroup", new TzTable[] { TzTable.tz_RateGrp, TzTable.tz_RepVatGrp, TzTable.tz_VatGroup }, false);
            info_BankAccount = new TzIEModeInfo("BankAccount", new TzTable[] { TzTable.tz_BankAccount }, false);
            mode_VatBA = new TzIEMainModeInfo("Vat & Bank Account", false, new TzIEModeInfo[] { },
                new TzIEModeInfo[] {
                    info_BankAccount,
                    info_Vat,
                    info_VatGroup
                },
                new TzIEModeInfo[] { });
            #endregion

            #region coa
            // CoaTreeView has onlyMaster true and includes tz_Account. Later it becomes the most
            // widely used dependency: Budget, Assignment, CounterDetail, Debtor, Creditor,
            // Transaction and RecurrentTransaction all list it.
            info_CoaTreeView = new TzIEModeInfo("CoaTreeView", new TzTable[] { TzTable.tz_TreeViewDefInfo, TzTable.tz_TreeViewDefInfoName, TzTable.tz_Account }, true);
            info_Coa = new TzIEModeInfo("Coa", new TzTable[] { TzTable.tz_CoaView, TzTable.tz_CoaViewItem }, false);
            info_CostCenter = new TzIEModeInfo("CostCenter", new TzTable[] { TzTable.tz_CCView, TzTable.tz_CCViewItem }, false);
            info_AccountArea = new TzIEModeInfo("AccountArea", new TzTable[] { TzTable.tz_AreaName }, false);
            info_CounterDetail = new TzIEModeInfo("CounterDetail", new TzTable[] { TzTable.tz_CounterDetail }, false);
            info_Assignment = new TzIEModeInfo("Assignment", new TzTable[] { TzTable.tz_EditFilter }, false);

            info_FRTreeView = new TzIEModeInfo("FRTreeView", new TzTable[] { TzTable.tz_FormRepTreeView }, false);
            info_FRFormulaItem = new TzIEModeInfo("FRFormulaItem", new TzTable[] { TzTable.tz_FRFormulaItem }, false);
            info_FRTree = new TzIEModeInfo("FRTree", new TzTable[] { TzTable.tz_FormRepTree }, false);
            info_FRGroupItem = new TzIEModeInfo("FRGroupItem", new TzTable[] { TzTable.tz_FRGroupItem }, false);
            info_COAGridColumn = new TzIEModeInfo("COAGridColumn", new TzTable[] { TzTable.tz_DVGridColumns }, false);

            // AccountArea, CoaTreeView and Coa are both shure and child units here. Across the
            // catalogue, the four main modes with onlyMaster true are Chart of Accounts, Party
            // Address, Client and Transaction, and these are exactly the ones with a non-empty
            // shure array.
            mode_Coa = new TzIEMainModeInfo("Chart of Accounts", true, new TzIEModeInfo[] { 
				info_AccountArea, 
				info_CoaTreeView, 
				info_Coa, 
			},
                new TzIEModeInfo[] {
				info_Coa,
				info_AccountArea,
				info_CoaTreeView,
				info_CounterDetail,
				info_CostCenter,
				info_Assignment,
				info_FRTree,
				info_FRTreeView,
				info_FRFormulaItem,
				info_FRGroupItem,
				info_COAGridColumn
                }, new TzIEModeInfo[] { });


            #endregion

            #region party
            // Party, Debtor and Creditor all include tz_EquationView, and Debtor and Creditor both
            // include tz_SalesInvPostAddCoaItem. So one table can belong to more than one unit.
            info_Party = new TzIEModeInfo("Party", new TzTable[] { TzTable.tz_Address, TzTable.tz_EquationView, TzTable.tz_EquationViewItem }, true);
            info_Debtor = new TzIEModeInfo("Debtor", new TzTable[] { TzTable.tz_EquationView, TzTable.tz_Debtor, TzTable.tz_SalesInvPostAddCoaItem }, true);
            info_Creditor = new TzIEModeInfo("Creditor", new TzTable[] { TzTable.tz_EquationView, TzTable.tz_Creditor, TzTable.tz_SalesInvPostAddCoaItem }, true);
            // Party Address uses the same three units as its shure and its child arrays.
            mode_PartyAddress = new TzIEMainModeInfo("Party Address", true, new TzIEModeInfo[] { 
				info_Party,info_Debtor,info_Creditor
			},
                new TzIEModeInfo[] {
				info_Party,info_Debtor,info_Creditor
			}, new TzIEModeInfo[] { });
            #endregion
            // The Client group units are created after the others but before mode_Client, which
            // needs them non-null. info_TemplateSettings, with the text "Import Settings", gets no
            // SetDependence call below, so its DependentModes remains null.
            info_Client = new TzIEModeInfo("Client", new TzTable[] { TzTable.tz_Client, TzTable.tz_OptionItem }, true);
            info_DataView = new TzIEModeInfo("DataView", new TzTable[] { TzTable.tz_DataView, TzTable.tz_DataViewColumn, TzTable.tz_DataViewMenuConfig, TzTable.tz_DataViewType }, true);
            info_FiscalYear = new TzIEModeInfo("FiscalYear", new TzTable[] { TzTable.tz_FiscalYear }, false);
            info_UserAccount = new TzIEModeInfo("User Account", new TzTable[] { TzTable.tz_UserAccount, TzTable.tz_UserAccountGroup, TzTable.tz_UserAccountAccess, TzTable.tz_UserAccountFilter }, false);
            info_TemplateSettings = new TzIEModeInfo("Import Settings", new TzTable[] { TzTable.tz_TemplateSetting }, false);

            #region mainModes
            // Only info_Client is a shure unit. FiscalYear, UserAccount, DataView and
            // TemplateSettings are children only.
            mode_Client = new TzIEMainModeInfo("Client", true, new TzIEModeInfo[] { 
				info_Client
			},
                new TzIEModeInfo[] {
				info_Client,
				info_FiscalYear,
				info_UserAccount,
				info_DataView,
                info_TemplateSettings
                         }, new TzIEModeInfo[] { });
            #endregion

            #region trans
            // Transaction spans four tables. Invoice, Payment and PaymentRun are onlyMaster true,
            // and their dependencies below all lead back to info_Transaction.
            info_Transaction = new TzIEModeInfo("Transaction", new TzTable[] { TzTable.tz_Custom, TzTable.tz_Transaction, TzTable.tz_InvPostDetail, TzTable.tz_Gr8JnltxPostAddCoaItem }, false);
            info_Invoice = new TzIEModeInfo("Invoice", new TzTable[] { TzTable.tz_Invoice }, true);
            info_Payment = new TzIEModeInfo("Payment", new TzTable[] { TzTable.tz_Debit }, true);
            info_PaymentRun = new TzIEModeInfo("PaymentRun", new TzTable[] { TzTable.tz_PayablePart }, true);
            info_Reminder = new TzIEModeInfo("Reminder", new TzTable[] { TzTable.tz_ReminderEntry, TzTable.tz_MessageEntry }, false);
            info_ReminderMessage = new TzIEModeInfo("ReminderMessage", new TzTable[] { TzTable.tz_Message, TzTable.tz_MessageText }, false);
            info_RecurrentTransaction = new TzIEModeInfo("RecurrentTransaction", new TzTable[] { TzTable.tz_RVHeader, TzTable.tz_RVEntry, TzTable.tz_RVValue }, false);
            info_Templates = new TzIEModeInfo("Templates", new TzTable[] { TzTable.tz_Template, TzTable.tz_TemplateBin }, false);
            info_AutoText = new TzIEModeInfo("AutoText", new TzTable[] { TzTable.tz_AutoText }, false);
            info_StandingOrder = new TzIEModeInfo("StandingOrder", new TzTable[] { TzTable.tz_StandingOrderHeader, TzTable.tz_StandingOrder }, false);

            // Created before the dependency block, because info_PaymentRun lists it there.
            info_CamtReport = new TzIEModeInfo("CamtReport", new TzTable[] { TzTable.tz_CamtReport }, false);

            // onlyMaster is true with info_Transaction as the single shure unit. The other nine
            // children are children only.
            mode_Transaction = new TzIEMainModeInfo("Transaction", true, new TzIEModeInfo[] { 
				info_Transaction
			},
                new TzIEModeInfo[] {
				info_Transaction,
				info_Invoice,
				info_Payment,
				info_PaymentRun,
				info_Reminder,
				info_ReminderMessage,
				info_RecurrentTransaction,
				info_Templates,
				info_AutoText,
				info_StandingOrder
                }, new TzIEModeInfo[] { });
            #endregion

            #region budget
            info_Budget = new TzIEModeInfo("Budget", new TzTable[] { TzTable.tz_BudgetMasterData, TzTable.tz_BudgetData }, false);
            // Budget, System and Report are main modes with onlyMaster false, no shure units and a
            // short child list.
            mode_Budget = new TzIEMainModeInfo("Budget", false, new TzIEModeInfo[] { }
                            , new TzIEModeInfo[]
            {
                info_Budget
            }, new TzIEModeInfo[] { });
            #endregion

            #region sys
            info_ZipCode = new TzIEModeInfo("ZipCode", new TzTable[] { TzTable.tz_ZipCode }, false);

            mode_System = new TzIEMainModeInfo("System", false, new TzIEModeInfo[] { }
                , new TzIEModeInfo[] { info_ZipCode }
                , new TzIEModeInfo[] { });
            #endregion

            #region report
            // Report is the widest unit and covers seven tables.
            info_Report = new TzIEModeInfo(
                "Report", 
                new TzTable[] 
                {   TzTable.tz_Report, 
                    TzTable.tz_RepPage, 
                    TzTable.tz_RepPageAccount, 
                    TzTable.tz_RepPageGroup, 
                    TzTable.tz_RepPageColumn,
                    TzTable.tz_RepAgeGroup, 
                    TzTable.tz_RepPageColumnLine }, 
                false);

            // ReportTransaction later depends on both info_Report and info_Transaction, which
            // links the Report and Transaction main modes.
            info_ReportTransaction = new TzIEModeInfo(
                "ReportTransaction", 
                new TzTable[] 
                {   TzTable.tz_ReportTransaction,}, 
                false);

            mode_Report = new TzIEMainModeInfo("Report", false, new TzIEModeInfo[] { }
                , new TzIEModeInfo[] { info_Report, info_ReportTransaction }
                , new TzIEModeInfo[] { });
            #endregion

            #region dependent
            // Each call stores the units the target depends on, and an empty array means none.
            // Dependencies cross main modes: for example info_Debtor in Party Address needs
            // info_Bank from Master Data, info_BankAccount from Vat & Bank Account and
            // info_CoaTreeView from Chart of Accounts. As wired, the graph has no cycles. The
            // longest chains take four steps, such as PaymentRun to Invoice to Transaction to
            // NumRange to FiscalYear.
            info_Country.SetDependence(new TzIEModeInfo[] { });
            info_Currency.SetDependence(new TzIEModeInfo[] { });
            info_NumRange.SetDependence(new TzIEModeInfo[] { info_FiscalYear });

            info_Bank.SetDependence(new TzIEModeInfo[] { info_Country });
            info_Interest.SetDependence(new TzIEModeInfo[] { });
            info_Depreciation.SetDependence(new TzIEModeInfo[] { });
            info_Language.SetDependence(new TzIEModeInfo[] { });
            info_Partner.SetDependence(new TzIEModeInfo[] { });
            info_PayTerm.SetDependence(new TzIEModeInfo[] { });
            info_ReminderFee.SetDependence(new TzIEModeInfo[] { });
            info_DefaultText.SetDependence(new TzIEModeInfo[] { });
            info_ESRDetail.SetDependence(new TzIEModeInfo[] { });

            info_Vat.SetDependence(new TzIEModeInfo[] { });
            info_VatGroup.SetDependence(new TzIEModeInfo[] { info_Vat });

            info_UserAccount.SetDependence(new TzIEModeInfo[] { });
            // This forms a chain: BankAccount needs Bank, which needs Country.
            info_BankAccount.SetDependence(new TzIEModeInfo[] { info_Bank });

            // Budget needs FiscalYear and CoaTreeView. Through CoaTreeView it also reaches Coa,
            // CostCenter, AccountArea, Currency and Vat.
            info_Budget.SetDependence(new TzIEModeInfo[] { info_FiscalYear, info_CoaTreeView });
            info_CoaTreeView.SetDependence(new TzIEModeInfo[] { info_Coa, info_CostCenter, info_AccountArea, info_Currency, info_Vat });
            info_Coa.SetDependence(new TzIEModeInfo[] { });
            info_CostCenter.SetDependence(new TzIEModeInfo[] { });
            info_Assignment.SetDependence(new TzIEModeInfo[] { info_CoaTreeView, info_Depreciation, info_Partner, info_Interest });
            info_AccountArea.SetDependence(new TzIEModeInfo[] { });
            info_CounterDetail.SetDependence(new TzIEModeInfo[] { info_CoaTreeView });

            info_FRTree.SetDependence(new TzIEModeInfo[] { });
            // FRFormulaItem and FRGroupItem both go through FRTreeView, which in turn needs
            // FRTree.
            info_FRTreeView.SetDependence(new TzIEModeInfo[] { info_FRTree });
            info_FRFormulaItem.SetDependence(new TzIEModeInfo[] { info_FRTreeView });
            info_FRGroupItem.SetDependence(new TzIEModeInfo[] { info_FRTreeView });

            info_Party.SetDependence(new TzIEModeInfo[] { info_Country, info_Language, info_PayTerm });
            info_Debtor.SetDependence(new TzIEModeInfo[] { info_Bank, info_BankAccount, info_PayTerm, info_CoaTreeView });
            info_Creditor.SetDependence(new TzIEModeInfo[] { info_Bank, info_BankAccount, info_PayTerm, info_CoaTreeView });

            info_FiscalYear.SetDependence(new TzIEModeInfo[] { });
            info_Client.SetDependence(new TzIEModeInfo[] { });
            info_Transaction.SetDependence(new TzIEModeInfo[] { info_CoaTreeView, info_NumRange });
            info_RecurrentTransaction.SetDependence(new TzIEModeInfo[] { info_CoaTreeView });
            info_Templates.SetDependence(new TzIEModeInfo[] { });
            info_AutoText.SetDependence(new TzIEModeInfo[] { });
            info_COAGridColumn.SetDependence(new TzIEModeInfo[] { });

            info_Invoice.SetDependence(new TzIEModeInfo[] { info_Transaction, info_PayTerm });
            info_Payment.SetDependence(new TzIEModeInfo[] { info_Transaction, info_Invoice });
            // PaymentRun is the only unit whose dependencies include info_CamtReport.
            info_PaymentRun.SetDependence(new TzIEModeInfo[] { info_Transaction, info_Invoice, info_CamtReport });
            info_Reminder.SetDependence(new TzIEModeInfo[] { info_ReminderFee, info_ReminderMessage });
            info_ReminderMessage.SetDependence(new TzIEModeInfo[] { });
            info_CamtReport.SetDependence(new TzIEModeInfo[] { });

            info_StandingOrder.SetDependence(new TzIEModeInfo[] { });

            info_ZipCode.SetDependence(new TzIEModeInfo[] { });

            info_Report.SetDependence(new TzIEModeInfo[] { info_FiscalYear });
            info_ReportTransaction.SetDependence(new TzIEModeInfo[] { info_Report, info_Transaction });
            info_DataView.SetDependence(new TzIEModeInfo[] { });
            #endregion


            // Built from the field values at this point, so every entry is non-null and already
            // has MainMode set on its children.
            mainModes = new List<TzIEMainModeInfo>(new TzIEMainModeInfo[] {
				mode_Client,mode_MasterData,mode_VatBA,mode_Coa,
				mode_PartyAddress,mode_Transaction,mode_Budget,
				mode_Report,mode_System
			});
        }
        #endregion

        #region Init
        /// <summary>
        /// Needs the objects made by the constructor and must run before Done. After Done the
        /// fields are null and the first assignment throws NullReferenceException. An earlier call
        /// is not undone. Calling Import and then Export leaves info_Currency's filter and
        /// info_PayTerm's BoolProperties in place, while info_CoaTreeView.BoolProperties is
        /// replaced by a new list.
        /// </summary>
        public void Init(Kind kindMode)
        {
            #region Localization

            #region main modes
            // Main modes and units get their IDs here, grouped by main mode.
            // info_TemplateSettings, info_AutoText and info_COAGridColumn are not assigned an ID
            // in this block.
            mode_Client.LocalizationID = 150011;
            info_Client.LocalizationID = 150037;
            info_DataView.LocalizationID = 150378;
            info_FiscalYear.LocalizationID = 150036;
            info_UserAccount.LocalizationID = 150294;

            mode_MasterData.LocalizationID = 150012;
            info_Country.LocalizationID = 150017;
            info_Language.LocalizationID = 150019;
            info_Currency.LocalizationID = 150018;
            info_NumRange.LocalizationID = 150184;

            info_Bank.LocalizationID = 150020;
            info_PayTerm.LocalizationID = 150025;
            info_Interest.LocalizationID = 150022;
            info_ReminderFee.LocalizationID = 150026;
            info_Depreciation.LocalizationID = 150023;
            info_Partner.LocalizationID = 150024;
            info_DefaultText.LocalizationID = 150185;
            info_ESRDetail.LocalizationID = 150186;


            mode_VatBA.LocalizationID = 150013;
            info_BankAccount.LocalizationID = 150029;
            info_Vat.LocalizationID = 150028;
            info_VatGroup.LocalizationID = 150188;

            mode_Coa.LocalizationID = 150014;
            info_Coa.LocalizationID = 150031;
            info_AccountArea.LocalizationID = 150033;
            info_CoaTreeView.LocalizationID = 150032;
            info_CounterDetail.LocalizationID = 150034;
            info_CostCenter.LocalizationID = 150035;
            info_Assignment.LocalizationID = 150290;
            info_FRTree.LocalizationID = 150313;
            info_FRGroupItem.LocalizationID = 150314;
            info_FRTreeView.LocalizationID = 150303;
            info_FRFormulaItem.LocalizationID = 150304;


            mode_PartyAddress.LocalizationID = 150016;
            info_Party.LocalizationID = 150027;
            info_Debtor.LocalizationID = 150263;
            info_Creditor.LocalizationID = 150264;

            mode_Transaction.LocalizationID = 150015;
            info_Transaction.LocalizationID = 150038;
            info_RecurrentTransaction.LocalizationID = 150272;
            info_Templates.LocalizationID = 150273;
            info_Invoice.LocalizationID = 150039;
            info_Payment.LocalizationID = 150265;
            info_PaymentRun.LocalizationID = 150266;
            info_Reminder.LocalizationID = 150187;
            info_CamtReport.LocalizationID = 0;   //CAMT.054 Report		
            info_StandingOrder.LocalizationID = 150323;
            info_ReminderMessage.LocalizationID = 150324;

            mode_Budget.LocalizationID = 150267;
            info_Budget.LocalizationID = 150268;

            mode_Report.LocalizationID = 150269;
            info_Report.LocalizationID = 150270;
            info_ReportTransaction.LocalizationID = 150409;

            mode_System.LocalizationID = 150271;
            info_ZipCode.LocalizationID = 150021;
            #endregion
            #endregion
            // Only Import and Export change settings. Any other value goes to default, so the call
            // ends after the localization block.
            switch (kindMode)
            {
                case Kind.Import:
                    #region init import
                    // FilterName and filter use the same string, and filter is a TzStringFilter in
                    // like mode. BoolProperties gets a new list holding one TzBoolItem whose bool
                    // argument is false.
                    info_Currency.FilterName = "Currency";
                    info_Currency.filter = new TzStringFilter(TzSearchMode.like, "Currency");
                    info_Currency.BoolProperties = new ArrayList();
                    info_Currency.BoolProperties.Add(new TzBoolItem("Import Currencies with Zero Unit and Rate", false, 150170));

                    // Writes false explicitly. Since bool fields start false, this keeps the
                    // field's initial value.
                    info_PayTerm.isNecessary = false;
                    info_PayTerm.FilterName = "PayTerm";
                    info_PayTerm.filter = new TzStringFilter(TzSearchMode.like, "PayTerm");
                    info_PayTerm.BoolProperties = new ArrayList();
                    info_PayTerm.BoolProperties.Add(new TzBoolItem("Import with Zero Discount and Within Days", false, 150171));

                    // Vat and Budget are marked necessary in both branches, while Client and
                    // Transaction are marked only for Import.
                    info_Vat.isNecessary = true;
                    info_Budget.isNecessary = true;

                    // Import gives CoaTreeView one option whose bool argument is true, without a
                    // FilterName or filter.
                    info_CoaTreeView.BoolProperties = new ArrayList();
                    info_CoaTreeView.BoolProperties.Add(new TzBoolItem("Import as Tree", true, 150172));

                    info_Client.isNecessary = true;
                    info_Transaction.isNecessary = true;
                    #endregion
                    break;
                // Export sets FilterName on four units but creates no filter objects. It adds an
                // option list to Coa and CoaTreeView, each with a bool argument of true.
                case Kind.Export:
                    #region init export
                    info_Vat.isNecessary = true;
                    info_Budget.isNecessary = true;

                    info_Coa.FilterName = "Coa";
                    info_Coa.BoolProperties = new ArrayList();
                    info_Coa.BoolProperties.Add(new TzBoolItem("Export CoaView", true, 160136));

                    info_CoaTreeView.FilterName = "CoaTreeView";
                    info_CoaTreeView.BoolProperties = new ArrayList();
                    info_CoaTreeView.BoolProperties.Add(new TzBoolItem("Export as Tree", true, 160137));

                    info_AccountArea.FilterName = "AccountArea";
                    info_FiscalYear.FilterName = "FiscalYear";
                    #endregion
                    break;
                default:
                    break;
            }

        }

        #endregion

        #region Dispose
        /// <summary>
        /// Each field is disposed only if it is non-null and is then set to null. A second call
        /// therefore finds those fields null and skips them. Units are disposed through their own
        /// fields, not through the main modes' arrays.
        /// </summary>
        public void Done()
        {
            if (mode_Client != null) { mode_Client.Dispose(); mode_Client = null; }
            if (mode_Coa != null) { mode_Coa.Dispose(); mode_Coa = null; }
            if (mode_MasterData != null) { mode_MasterData.Dispose(); mode_MasterData = null; }
            if (mode_PartyAddress != null) { mode_PartyAddress.Dispose(); mode_PartyAddress = null; }
            if (mode_Transaction != null) { mode_Transaction.Dispose(); mode_Transaction = null; }
            if (mode_VatBA != null) { mode_VatBA.Dispose(); mode_VatBA = null; }

            if (info_AccountArea != null) { info_AccountArea.Dispose(); info_AccountArea = null; }
            if (info_Bank != null) { info_Bank.Dispose(); info_Bank = null; }
            if (info_BankAccount != null) { info_BankAccount.Dispose(); info_BankAccount = null; }
            if (info_Budget != null) { info_Budget.Dispose(); info_Budget = null; }
            if (info_Client != null) { info_Client.Dispose(); info_Client = null; }
            if (info_DataView != null) { info_DataView.Dispose(); info_DataView = null; }
            if (info_Coa != null) { info_Coa.Dispose(); info_Coa = null; }
            if (info_CoaTreeView != null) { info_CoaTreeView.Dispose(); info_CoaTreeView = null; }
            if (info_CostCenter != null) { info_CostCenter.Dispose(); info_CostCenter = null; }
            if (info_CamtReport != null) { info_CamtReport.Dispose(); info_CamtReport = null; }
            if (info_CounterDetail != null) { info_CounterDetail.Dispose(); info_CounterDetail = null; }
            if (info_Assignment != null) { info_Assignment.Dispose(); info_Assignment = null; }
            if (info_FRTreeView != null) { info_FRTreeView.Dispose(); info_FRTreeView = null; }
            if (info_FRFormulaItem != null) { info_FRFormulaItem.Dispose(); info_FRFormulaItem = null; }
            if (info_FRGroupItem != null) { info_FRGroupItem.Dispose(); info_FRGroupItem = null; }
            if (info_FRTree != null) { info_FRTree.Dispose(); info_FRTree = null; }
            if (info_Country != null) { info_Country.Dispose(); info_Country = null; }
            if (info_Creditor != null) { info_Creditor.Dispose(); info_Creditor = null; }
            if (info_Currency != null) { info_Currency.Dispose(); info_Currency = null; }
            if (info_Debtor != null) { info_Debtor.Dispose(); info_Debtor = null; }
            if (info_DefaultText != null) { info_DefaultText.Dispose(); info_DefaultText = null; }
            if (info_Depreciation != null) { info_Depreciation.Dispose(); info_Depreciation = null; }
            if (info_ESRDetail != null) { info_ESRDetail.Dispose(); info_ESRDetail = null; }
            if (info_FiscalYear != null) { info_FiscalYear.Dispose(); info_FiscalYear = null; }
            if (info_Interest != null) { info_Interest.Dispose(); info_Interest = null; }
            if (info_Language != null) { info_Language.Dispose(); info_Language = null; }
            if (info_NumRange != null) { info_NumRange.Dispose(); info_NumRange = null; }
            if (info_Partner != null) { info_Partner.Dispose(); info_Partner = null; }
            if (info_Party != null) { info_Party.Dispose(); info_Party = null; }
            if (info_PayTerm != null) { info_PayTerm.Dispose(); info_PayTerm = null; }
            if (info_Reminder != null) { info_Reminder.Dispose(); info_Reminder = null; }
            if (info_ReminderMessage != null) { info_ReminderMessage.Dispose(); info_ReminderMessage = null; }
            if (info_StandingOrder != null) { info_StandingOrder.Dispose(); info_StandingOrder = null; }
            if (info_ReminderFee != null) { info_ReminderFee.Dispose(); info_ReminderFee = null; }
            if (info_Transaction != null) { info_Transaction.Dispose(); info_Transaction = null; }
            if (info_RecurrentTransaction != null) { info_RecurrentTransaction.Dispose(); info_RecurrentTransaction = null; }
            if (info_Templates != null) { info_Templates.Dispose(); info_Templates = null; }
            if (info_Vat != null) { info_Vat.Dispose(); info_Vat = null; }
            if (info_UserAccount != null) { info_UserAccount.Dispose(); info_UserAccount = null; }
            if (info_VatGroup != null) { info_VatGroup.Dispose(); info_VatGroup = null; }
            if (info_ZipCode != null) { info_ZipCode.Dispose(); info_ZipCode = null; }
            if (info_Report != null) { info_Report.Dispose(); info_Report = null; }
            if (info_ReportTransaction != null) { info_ReportTransaction.Dispose(); info_ReportTransaction = null; }

            // Cleared and dropped last, after the objects it referenced have been disposed through
            // their fields.
            if (mainModes != null) { mainModes.Clear(); mainModes = null; }
        }
        #endregion
    }
}
