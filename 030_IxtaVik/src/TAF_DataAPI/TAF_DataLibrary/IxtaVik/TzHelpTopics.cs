/*
 * Assigns integer identifiers to help topics and attaches to most of them a TzHelp attribute whose
 * string names an .htm page, usually followed by '#' and a dotted anchor path. The values are
 * grouped by subject in blocks of hundreds: the 1100s hold clients and fiscal years, the 1200s
 * master data, the 2500s the server agent, and so on, with gaps inside the blocks. Members
 * declared as another member's name, such as File = Obbenix_Financial_accounting_menu_file, are
 * aliases that add no new number and no attribute; they share the value of the member they name,
 * and only that member's field carries the attribute. None, and its alias Default, hold 0, which
 * is the value every unassigned TzHelpTopic field starts with.
 */
namespace IxtaVik
{
    //****************************************************************
    #region ------------------  Helptopic  Enumeration  ------------
    //****************************************************************

    public enum TzHelpTopic
    {
        /// <summary>
        /// Zero is the value of default(TzHelpTopic) and of every TzHelpTopic field or array
        /// element that is never assigned, so an unset topic reads as None. Default, near the end
        /// of the enum, is a second name for 0. For the value 0, Enum.ToString and Enum.GetName may
        /// return either None or Default, because .NET does not fix which name is returned when
        /// names share a value. None itself carries no TzHelp attribute.
        /// </summary>
        None = 0,
        //
        // -------------------------------------------------------   Obbenix Solutions
        [TzHelp("help_obbenix_solutions.htm")]
        Help_Obbenix_Solutions = 1001,
        /// <summary>
        /// This is the same page as 1001 but with an anchor after '#'. The numbers in this opening
        /// block run 1001 to 1012 and then 1014 to 1018, so 1013 has no member. Casting 1013 to
        /// TzHelpTopic still compiles, but Enum.IsDefined reports false for it, so the block cannot
        /// be treated as one contiguous range.
        /// </summary>
        [TzHelp("help_obbenix_solutions.htm#Obbenix_Financial_Accounting")]
        First_steps_with_Obbenix = 1002,
        //
        // -------------------------------------------------------   Obbenix Financial accounting
        //
        [TzHelp("index1.htm")]
        Obbenix_Financial_accounting = 1003,
        //
        // -------------------------------------------------------  Arbeitsbereich
        //
        [TzHelp("help_obbenix_solutions.htm#Obbenix_Financial_Accounting")]
        Obbenix_Financial_accounting_menu_bar = 1004,
        /// <summary>
        /// Each attribute string is one page plus an optional anchor: the part before '#' ends in
        /// .htm, and the part after it is a dotted path such as
        /// Obbenix_Financial_Accounting.headerlist. The menu bar, 1004, carries the same page and
        /// anchor as First_steps_with_Obbenix, 1002, so two different numbers can carry one
        /// identical string.
        /// </summary>
        [TzHelp("kopfleiste.htm#Obbenix_Financial_Accounting.headerlist")]
        Obbenix_Financial_accounting_header_bar = 1005,
        /// <summary>
        /// ObbenixMap, in the main-window alias block, is declared as this member. ObbenixMap ==
        /// Obbenix_Map is therefore true, and both compare as 1006. Renumbering this member moves
        /// the alias with it.
        /// </summary>
        [TzHelp("arbeitsbereich.htm#Obbenix_Financial_Accounting.workspace.map")]
        Obbenix_Map = 1006,
        /// <summary>
        /// Navigation, in the main-window alias block, resolves to this member. This member and
        /// Obbenix_Financial_accounting_Menu, 1012, carry identical attribute strings, yet they
        /// stay distinct enum values with distinct names.
        /// </summary>
        [TzHelp("hauptmenu.htm#Obbenix_Financial_Accounting.menu")]
        Obbenix_Financial_accounting_modul_navigation = 1007,
        [TzHelp("arbeitsbereich.htm#Obbenix_Financial_Accounting.workspace")]
        Obbenix_Financial_accounting_workspace = 1008,
        /// <summary>
        /// The File, Extras and Tools aliases in the main-window block take the values of this
        /// member and the next two: 1009, 1010 and 1011.
        /// </summary>
        [TzHelp("hauptmenu.htm#Obbenix_Financial_Accounting.menu.file")]
        Obbenix_Financial_accounting_menu_file = 1009,
        [TzHelp("hauptmenu.htm#Obbenix_Financial_Accounting.menu.extras")]
        Obbenix_Financial_accounting_menu_extras = 1010,
        [TzHelp("hauptmenu.htm#Obbenix_Financial_Accounting.menu.tools")]
        Obbenix_Financial_accounting_menu_tools = 1011,
        [TzHelp("hauptmenu.htm#Obbenix_Financial_Accounting.menu")]
        Obbenix_Financial_accounting_Menu = 1012,
        //
        // -------------------------------------------------------   First step
        //
        [TzHelp("obbenix_financial_accounting.htm#Obbenix_Financial_Accounting.basics")]
        Obbenix_gettoknow_basics = 1014,
        /// <summary>
        /// The basics members 1014 to 1016 share one page. They differ only in how far the anchor
        /// path goes: basics, then basics.postings, then basics.invoices.
        /// </summary>
        [TzHelp("obbenix_financial_accounting.htm#Obbenix_Financial_Accounting.basics.postings")]
        Obbenix_gettoknow_create_postings = 1015,
        [TzHelp("obbenix_financial_accounting.htm#Obbenix_Financial_Accounting.basics.invoices")]
        Obbenix_gettoknow_post_invoices = 1016,
        [TzHelp("obbenix_financial_accounting.htm#Obbenix_Financial_Accounting.firstStep.basics.claim.posting")]
        Obbenix_gettoknow_claim_posting = 1017,
        [TzHelp("obbenix_financial_accounting.htm#Obbenix_Financial_Accounting.firstStep.basics.coa")]
        Obbenix_gettoknow_insert_account_coa = 1018,
        //
        // ------------------------------------------------------- Mandanten und Geschäftsjahre
        //
        [TzHelp("mandanten_geschaeftsjahre1.htm#Client_Fiscalyear")]
        Mandanten_Geschaeftsjahre = 1100,
        /// <summary>
        /// This carries the same attribute string as 1100. tzHelpFiscalYearList is declared as this
        /// member, so it holds 1101, not 1100.
        /// </summary>
        [TzHelp("mandanten_geschaeftsjahre1.htm#Client_Fiscalyear")]
        Mandanten_Geschaeftsjahre_clients_fiscal_year = 1101,
        /// <summary>
        /// ClientMode resolves to this value, 1103. The block skips 1102 and 1105, so its values
        /// are 1100, 1101, 1103, 1104, 1106, 1107 and 1108.
        /// </summary>
        [TzHelp("mandanten_geschaeftsjahre2.htm#Client_Fiscalyear.clients")]
        Mandanten_Geschaeftsjahre_clients = 1103,
        /// <summary>
        /// KlientenVorbelegung resolves to this value, 1104.
        /// </summary>
        [TzHelp("mandanten_eigenschaften.htm#Client_Fiscalyear.clients.settings")]
        Mandanten_Geschaeftsjahre_client_details = 1104,
        [TzHelp("mandanten_geschaeftsjahre3.htm#Client_Fiscalyear.newclient")]
        Mandanten_Geschaeftsjahre_new_client = 1106,
        /// <summary>
        /// tzHelpFiscalYear resolves to this value, 1107. It differs from tzHelpFiscalYearList,
        /// which is 1101.
        /// </summary>
        [TzHelp("mandanten_geschaeftsjahre4.htm#Client_Fiscalyear.fiscalyear")]
        Mandanten_Geschaeftsjahre_fiscal_year = 1107,
        /// <summary>
        /// ReportingClients resolves to this value, 1108.
        /// </summary>
        [TzHelp("mandanten_geschaeftsjahre5.htm#Client_Fiscalyear.reports")]
        Mandanten_Geschaeftsjahre_reports = 1108,
        //
        // ------------------------------------------------------- Stammdaten
        //
        [TzHelp("stammdaten.htm#MasterData")]
        Stammdaten = 1200,
        /// <summary>
        /// This has the same page and anchor as Stammdaten, 1200, which is the member the
        /// MasterData alias names. MasterData therefore equals 1200, not this 1201.
        /// </summary>
        [TzHelp("stammdaten.htm#MasterData")]
        Stammdaten_master_data = 1201,
        [TzHelp("stammdaten.htm#MasterData.tables")]
        Stammdaten_tables = 1202,
        [TzHelp("lander_.htm#MasterData.countries")]
        Stammdaten_countries = 1203,
        [TzHelp("wahrungen.htm#MasterData.currencies")]
        Stammdaten_currencies = 1204,
        [TzHelp("sprachen.htm#MasterData.languages")]
        Stammdaten_languages = 1205,
        [TzHelp("bankenstamm.htm#MasterData.banks")]
        Stammdaten_banks = 1206,
        [TzHelp("bankkonten.htm#MasterData.internalbank")]
        Stammdaten_internal_bank = 1207,
        [TzHelp("abschreibungsgruppe.htm#MasterData.depreciationgroup")]
        Stammdaten_depreciation_group = 1208,
        [TzHelp("zinssatze.htm#MasterData.interestrate")]
        Stammdaten_interest_rate = 1209,
        [TzHelp("nummernkreise.htm#MasterData.numberrange")]
        Stammdaten_number_range = 1210,
        [TzHelp("partner.htm#MasterData.partner")]
        Stammdaten_partner = 1211,
        [TzHelp("zahlungsarten.htm#MasterData.paymenttype")]
        Stammdaten_payment_type = 1212,
        [TzHelp("zahlungskonditionen.htm#MasterData.paymentterm")]
        Stammdaten_payment_term = 1213,
        [TzHelp("mahnstufen.htm#MasterData.dunninglevel")]
        Stammdaten_dunning_level = 1214,
        /// <summary>
        /// VAT_Wizard, in the dialogue block, is declared as this member and so equals 1215.
        /// </summary>
        [TzHelp("mehrwertsteuer.htm#MasterData.VAT")]
        Stammdaten_tax_keys = 1215,
        [TzHelp("postleitzahlen.htm#MasterData.postalcodes")]
        Stammdaten_postal_codes = 1216,
        /// <summary>
        /// BCSSettingsEbics and BC_GENERAL_MANAGER_SETTINGS, just below, are both assigned this
        /// member. They equal 1217 but have no attribute of their own, so reflection on either
        /// alias field finds no TzHelp attribute; only this field carries one. For the value 1217,
        /// Enum.ToString may return any of the three names. A member inserted right after the two
        /// aliases without an initializer would become 1218, because C# counts on from the value of
        /// the previous member, even when that member is an alias.
        /// </summary>
        [TzHelp("bankkonten.htm#MasterData.internalbank.connection")]
        Stammdaten_internal_bank_connection = 1217,
        // Einstellungen der EBICS-Verbindung einer Bankverbindung (015 EBICSManagerSettingsControl)
        BCSSettingsEbics = Stammdaten_internal_bank_connection,
        // Allgemeine Einstellungen einer Bankverbindung (015 FormBCManagerSettings)
        BC_GENERAL_MANAGER_SETTINGS = Stammdaten_internal_bank_connection,

        //
        // ------------------------------------------------------- Kontenplan
        //
        [TzHelp("kontenplan1.htm#Chart_of_accounts")]
        Kontenplan = 1300,
        /// <summary>
        /// Kontenplan, 1300, is the target of both COAMode and ModuleAccounting, while this member,
        /// 1301, is the target of COA_Management. The first two aliases are therefore equal to each
        /// other and differ from the third.
        /// </summary>
        [TzHelp("kontoplan.htm#Chart_of_accounts.coa ")]
        Kontenplan_account_chart = 1301,
        /// <summary>
        /// ChartsOfAccounts resolves to this value, 1302.
        /// </summary>
        [TzHelp("kontoplan.htm#Chart_of_accounts.coa.new")]
        Kontenplan_new_account_chart = 1302,
        [TzHelp("kontoplan.htm#Chart_of_accounts.coa.view")]
        Kontenplan_new_view = 1303,
        [TzHelp("kontobereich_.htm#Chart_of_accounts.coa.domain")]
        Kontenplan_account_domain = 1304,
        /// <summary>
        /// cTreeItemChooserHT resolves to this value, 1305.
        /// </summary>
        [TzHelp("kontobereich_.htm#Chart_of_accounts.coa.domain.item.selector")]
        Kontenplan_item_chooser = 1305,
        [TzHelp("kontobereich_.htm#Chart_of_accounts.item.preview")]
        Kontenplan_pre_view = 1306,
        [TzHelp("kontobereich_.htm#Chart_of_accounts.item.inactive")]
        Kontenplan_inactive_accounts = 1307,
        [TzHelp("kontobereich_.htm#Chart_of_accounts.item.newelement")]
        Kontenplan_new_acount_plan_element = 1308,
        /// <summary>
        /// The selector members 1309 to 1315 all point into kontobereich_.htm. The element
        /// dialogues 1322 to 1327 each have a page of their own. The property-editor aliases at the
        /// end of the enum name those dialogue members, not these selector commands.
        /// </summary>
        [TzHelp("kontobereich_.htm#Chart_of_accounts.coa.domain.item.selector.account")]
        Kontenplan_account_command = 1309,
        [TzHelp("kontobereich_.htm#Chart_of_accounts.coa.domain.item.selector.accountcopy")]
        Kontenplan_account_copy_command = 1310,
        [TzHelp("kontobereich_.htm#Chart_of_accounts.item.selector.accountgroup")]
        Kontenplan_group_command = 1311,
        [TzHelp("kontobereich_.htm#Chart_of_accounts.item.selector.comment")]
        Kontenplan_comment_command = 1312,
        [TzHelp("kontobereich_.htm#Chart_of_accounts.item.selector.counter")]
        Kontenplan_counter_command = 1313,
        [TzHelp("kontobereich_.htm#Chart_of_accounts.item.selector.mirroraccount")]
        Kontenplan_mirror_account_command = 1314,
        [TzHelp("kontobereich_.htm#Chart_of_accounts.item.selector.result")]
        Kontenplan_result = 1315,
        /// <summary>
        /// Members 1316 to 1321 cover the account dialogue and its tabs. 1317 shares the page of
        /// 1316 under a longer anchor. 1319, 1320 and 1321 each have their own register___ page.
        /// </summary>
        [TzHelp("register___konto_bearbeiten.htm#Chart_of_accounts.coa.domain.account.edit")]
        Kontenplan_account_dialogue = 1316,
        [TzHelp("register___konto_bearbeiten.htm#Chart_of_accounts.coa.domain.account.edit.moneyaccount")]
        Kontenplan_money_account = 1317,
        [TzHelp("kostenstellen___kostentrager_1.htm#Chart_of_accounts.coa.domain.account.edit.costcenters")]
        Kontenplan_account_cost_centre = 1318,
        [TzHelp("register___zuordnung.htm#Chart_of_accounts.coa.domain.account.assignment")]
        Kontenplan_attribution_tab = 1319,
        [TzHelp("register___budget.htm#Chart_of_accounts.coa.domain.account.budget")]
        Kontenplan_budget_tab = 1320,
        [TzHelp("register___auszug.htm#Chart_of_accounts.coa.domain.account.statement")]
        Kontenplan_statement_tab = 1321,
        [TzHelp("konto_kopie___element_bearbeiten.htm#Chart_of_accounts.coa.domain.accountcopy")]
        Kontenplan_account_copy_dialogue = 1322,
        [TzHelp("konto_gruppe___element_bearbeiten.htm#Chart_of_accounts.coa.domain.group")]
        Kontenplan_group_dialogue = 1323,
        [TzHelp("kommentarzeilen___element_bearbeiten.htm#Chart_of_accounts.coa.domain.comment")]
        Kontenplan_comment_dialogue = 1324,
        [TzHelp("zahler___element_bearbeiten.htm#Chart_of_accounts.coa.domain.counter")]
        Kontenplan_counter_dialogue = 1325,
        [TzHelp("spiegelkonto___element_bearbeiten.htm#Chart_of_accounts.coa.domain.mirroraccount")]
        Kontenplan_mirror_account_dialogue = 1326,
        [TzHelp("erfolg___element_bearbeiten.htm#Chart_of_accounts.coa.domain.result")]
        Kontenplan_result_dialogue = 1327,
        /// <summary>
        /// This is the last member of the chart-of-accounts block, at 1328, and ReportingCOA
        /// resolves to it. The cost-centre members that follow keep the Kontenplan_ prefix and
        /// continue the same numbering from 1329.
        /// </summary>
        [TzHelp("kontoplan_reports.htm#Chart_of_accounts.coa.reports ")]
        Kontenplan_reports = 1328,
        //
        // ------------------------------------------------------- Kostenstellen
        //
        [TzHelp("kontenplan2.htm#Chart_of_accounts.coa.costcenters")]
        Kontenplan_cost_centres = 1329,
        /// <summary>
        /// This carries the same string as 1329. CostCenterMode and OBBENIX10_CC_OVERVIEW resolve
        /// to 1329, while CostCenterDialog resolves to this 1330. The overview and the dialogue
        /// therefore stay separate values even though their strings match.
        /// </summary>
        [TzHelp("kontenplan2.htm#Chart_of_accounts.coa.costcenters")]
        Kontenplan_cost_centres_methods = 1330,
        /// <summary>
        /// SCREEN_OBBENIX_COSTCENTER resolves to this value, 1331. SCREEN_OBBENIX_CCGROUP resolves
        /// to the next member, 1332.
        /// </summary>
        [TzHelp("kostenstellen___elementeigenschaften__kst_.htm#Chart_of_accounts.coa.costcenters.method.properties.KST")]
        Kontenplan_cost_center_properties_KST = 1331,
        [TzHelp("kostenstellen___elementeigenschaften__gruppe_.htm#Chart_of_accounts.coa.costcenters.method.properties.group")]
        Kontenplan_cost_center_properties_group = 1332,
        [TzHelp("kostenstellen___elementeigenschaften__methode_.htm#Chart_of_accounts.coa.costcenters.method.properties.method")]
        Kontenplan_cost_center_properties_method = 1333,
        /// <summary>
        /// This shares the method page with 1333 and only extends the anchor with .report.
        /// </summary>
        [TzHelp("kostenstellen___elementeigenschaften__methode_.htm#Chart_of_accounts.coa.costcenters.method.properties.method.report")]
        Kontenplan_BAB = 1334,
        /// <summary>
        /// ProjectMode and SCREEN_OBBENIX_COSTUNIT both resolve to this value, 1335.
        /// </summary>
        [TzHelp("kostentrager___projekte.htm#Chart_of_accounts.coa.costcenters.costunit ")]
        Kontenplan_cost_unit = 1335,
        [TzHelp("kontoplan_reports.htm#Chart_of_accounts.coa.costcenters.reports ")]
        Kontenplan_costcenters_reports = 1336,
        //
        // -------------------------------------------------------   Hauptbuch
        //
        [TzHelp("hauptbuch.htm#GeneralLedger")]
        Hauptbuch = 1400,
        /// <summary>
        /// GeneralLedgerNavPane and qda_dataviews both resolve to 1401, the main bookings, and not
        /// to Hauptbuch, 1400.
        /// </summary>
        [TzHelp("hauptbuchungen.htm#GeneralLedger.mainbookings")]
        Hauptbuch_main_bookings = 1401,
        /// <summary>
        /// This carries the same string as Hauptbuch, 1400. After 1402 the block resumes at 1406,
        /// so 1403 to 1405 are not defined.
        /// </summary>
        [TzHelp("hauptbuch.htm#GeneralLedger")]
        Hauptbuch_general_ledger = 1402,
        /// <summary>
        /// Members 1406 to 1412 share einfachbuchungen.htm and differ only in the anchor suffix
        /// after simpletransaction. 1406 has no suffix; the others add options, autotexts,
        /// exchangerate, costcentres, free and taxkeys.
        /// </summary>
        [TzHelp("einfachbuchungen.htm#GeneralLedger.mainbookings.simpletransaction")]
        Hauptbuch_simple_transaction = 1406,
        [TzHelp("einfachbuchungen.htm#GeneralLedger.mainbookings.simpletransaction.options")]
        Hauptbuch_general_ledger_options = 1407,
        [TzHelp("einfachbuchungen.htm#GeneralLedger.mainbookings.simpletransaction.autotexts")]
        Hauptbuch_auto_texts = 1408,
        [TzHelp("einfachbuchungen.htm#GeneralLedger.mainbookings.simpletransaction.exchangerate")]
        Hauptbuch_exchange_rate = 1409,
        [TzHelp("einfachbuchungen.htm#GeneralLedger.mainbookings.simpletransaction.costcentres")]
        Hauptbuch_cost_centres = 1410,
        [TzHelp("einfachbuchungen.htm#GeneralLedger.mainbookings.simpletransaction.free")]
        Hauptbuch_free = 1411,
        [TzHelp("einfachbuchungen.htm#GeneralLedger.mainbookings.simpletransaction.taxkeys")]
        Hauptbuch_tax_keys = 1412,
        [TzHelp("sammelbuchungen.htm#GeneralLedger.mainbookings.compoundtransaction")]
        Hauptbuch_compound_transaction = 1413,        // For CompoundTransaction
        /// <summary>
        /// TheMoneyTransactionMode resolves to this value, 1414.
        /// </summary>
        [TzHelp("geldbuchungen.htm#GeneralLedger.money.transaction")]
        Hauptbuch_money_transaction = 1414,
        /// <summary>
        /// AddOnTouch_TransactionTemplate resolves to this value, 1415.
        /// </summary>
        [TzHelp("buchungsvorlagen.htm#GeneralLedger.mainbookings.template")]
        Hauptbuch_template = 1415,
        [TzHelp("transitorische_ruckbuchungen.htm#GeneralLedger.mainbookings.deferrals")]
        Hauptbuch_deferrals = 1416,
        /// <summary>
        /// FCAccountValuation resolves to this value, 1417.
        /// </summary>
        [TzHelp("validierung_fremdwahrungen.htm#GeneralLedger.validation.foreign_currency")]
        Hauptbuch_validation_FC = 1417,
        /// <summary>
        /// General_RecurringTransactions resolves to this value, 1418. General_StandingOrders
        /// resolves to the next member, 1419.
        /// </summary>
        [TzHelp("automatische_buchungen.htm#GeneralLedger.automatic.transactions")]
        Hauptbuch_automatic_bookings = 1418,
        /// <summary>
        /// This attribute string has no '#' part and names only a page, as does the string on 1423.
        /// </summary>
        [TzHelp("dauerauftrag___abzahlungsauftrag.htm")]
        Hauptbuch_standing_order = 1419,
        [TzHelp("cockpit.htm#GeneralLedger.cockpit")]
        Hauptbuch_cockpit = 1420,
        /// <summary>
        /// Two aliases resolve to this value, 1421: ReportingGeneralLedger and
        /// TransactionReportNavPane.
        /// </summary>
        [TzHelp("reports_1.htm#GeneralLedger.reports")]
        Hauptbuch_reports = 1421,
        [TzHelp("sammelbuchungen.htm#GeneralLedger.mainbookings.compoundtransaction.VDL")]
        Hauptbuch_VDL_transaction = 1422,
        /// <summary>
        /// OBBENIX_LIVE_GENERALLEDGER_X_RECONCILIATION resolves to this value, 1423.
        /// </summary>
        [TzHelp("kontoabgleich_2.htm")]
        Hauptbuch_money_transaction_reconcilation = 1423,

        /// <summary>
        /// The block jumps from 1423 to 1430, so 1424 to 1429 are not defined.
        /// </summary>
        [TzHelp("kassabuch.htm#GeneralLedger.money.transaction.kassabuch")]
        Hauptbuch_GeneralLedger_money_transaction_kassabuch = 1430,
        /// <summary>
        /// DMSDocuments, declared as this member just below, equals 1431 and has no attribute of
        /// its own.
        /// </summary>
        [TzHelp("dms_transaktionen_laden.htm#GeneralLedger.mainbookings.dms")]
        Hauptbuch_GeneralLedger_mainbookings_dms = 1431,
        // Dokumentenliste des DMS (015 FormDMSDocuments: Buchungen aus DMS-Dokumenten laden)
        DMSDocuments = Hauptbuch_GeneralLedger_mainbookings_dms,
        [TzHelp("kontextmenu_funktionen.htm#GeneralLedger.mainbookings.contextmenu")]
        Hauptbuch_GeneralLedger_mainbookings_contextmenu = 1432,
        [TzHelp("qrcode_drucken.htm#GeneralLedger.mainbookings.qrcode")]
        Hauptbuch_GeneralLedger_mainbookings_qrcode = 1433,
        [TzHelp("kontoauszug.htm#GeneralLedger.reconciliation.camt053")]
        Hauptbuch_GeneralLedger_reconciliation_camt053 = 1434,
        [TzHelp("gutschriften__und_belastungsanzeigen.htm#GeneralLedger.money.transaction.reconciliation.camt054")]
        Hauptbuch_GeneralLedger_money_transaction_reconciliation_camt054 = 1435,

        //
        // -------------------------------------------------------   Adressen-Personenkonten
        //
        [TzHelp("adressen_personenkonten.htm#Party_Address")]
        Adressen_Personenkonten = 1500,
        /// <summary>
        /// 1501 is the only member of this block without a TzHelp attribute, so reflection on its
        /// field finds none.
        /// </summary>
        Adressen_Personenkonten_address_person_account = 1501,
        [TzHelp("adressen_personenkonten.htm#Party_Address.list")]
        Adressen_Personenkonten_list_party_address = 1502,
        /// <summary>
        /// This carries the same string as Adressen_Personenkonten, 1500. PARTY_PARTYDATA and
        /// asitop_info_party_main both resolve to 1503, while PartyAndAddresses resolves to 1500.
        /// </summary>
        [TzHelp("adressen_personenkonten.htm#Party_Address")]
        Adressen_Personenkonten_party_address = 1503,
        [TzHelp("adresse.htm")]
        Adressen_Personenkonten_address = 1504,
        /// <summary>
        /// 1505, 1507 and 1508 all carry debitoren_kreditoren_details.htm with no anchor.
        /// PARTY_DEBTOR and DebtorPartyAndAddresses resolve to 1505. PARTY_CREDITOR and
        /// CreditorPartyAndAddresses resolve to 1507. PARTY_STATISTICS resolves to 1508.
        /// </summary>
        [TzHelp("debitoren_kreditoren_details.htm")]
        Adressen_Personenkonten_debitor = 1505,
        /// <summary>
        /// asitop_info_party_paymethod resolves to this value, 1506.
        /// </summary>
        [TzHelp("feldbeschreibung___kreditor.htm#Party_Address.creditor.fields.transactionmethod")]
        Adressen_Personenkonten_debitor_transaction_method = 1506,
        [TzHelp("debitoren_kreditoren_details.htm")]
        Adressen_Personenkonten_creditor = 1507,
        [TzHelp("debitoren_kreditoren_details.htm")]
        Adressen_Personenkonten_debitor_creditor_details = 1508,
        [TzHelp("reports_2.htm#Party_Address.reports")]
        Adressen_Personenkonten_reports = 1509,
        /// <summary>
        /// CourseOfBusiness resolves to this value, 1510. The debtor and creditor histories are
        /// separate values, 1615 and 1722.
        /// </summary>
        [TzHelp("geschaftsverlauf.htm#Party_Address.course_of_business")]
        Adressen_course_of_business = 1510,
        //
        // -------------------------------------------------------   Debitoren
        //
        [TzHelp("debitoren1.htm#Debtor")]
        Debitoren = 1600,
        /// <summary>
        /// Invoices resolves to this value, 1601. 1602 is not defined, so the block runs 1600, 1601
        /// and then 1603 upward.
        /// </summary>
        [TzHelp("debitoren___rechnung.htm#Debtor.invoice")]
        Debitoren_receivable_transaction = 1601,
        [TzHelp("debitoren___rechnung.htm#Debtor.invoice.accrue")]
        Debitoren_accrue = 1603,
        [TzHelp("debitoren___rechnung.htm#Debtor.invoice.prepayment")]
        Debitoren_edit_prepayment = 1604,
        /// <summary>
        /// ManualPayment resolves to this value, 1605. PaymentRun resolves to 1607.
        /// </summary>
        [TzHelp("debitoren2.htm#Debtor.manualpayments")]
        Debitoren_manual_payments = 1605,
        [TzHelp("debitoren2.htm#Debtor.manualpayments.edit")]
        Debitoren_manual_payments_edit = 1606,
        [TzHelp("debitoren3.htm#Debtor.paymentrun")]
        Debitoren_payment_run = 1607,
        [TzHelp("debitoren3.htm#Debtor.paymentrun.edit")]
        Debitoren_payment_run_edit = 1608,
        [TzHelp("debitoren___lastschriftenauftrage__lsv___dd_.htm#Debtor.paymentorder")]
        Debitoren_LSV = 1609,
        [TzHelp("zahlungsauftrag__lsv___direct_debit____iso_standard.htm#Debtor.paymentorder.pain008")]
        Debitoren_debit_direct = 1610,
        /// <summary>
        /// ReceivableESRPayment resolves to this value, 1611.
        /// </summary>
        [TzHelp("debitoren4.htm#Debtor.esr")]
        Debitoren_ESR_payment = 1611,
        /// <summary>
        /// pgwo5tf0bv6u7ehfx5u52z6yajsvpl0t resolves to this value, 1612.
        /// </summary>
        [TzHelp("debitoren5.htm#Debtor.dunning")]
        Debitoren_dunning_run = 1612,
        [TzHelp("debitoren5.htm#Debtor.dunning.edit")]
        Debitoren_edit_dunning = 1613,
        [TzHelp("debitoren5.htm#Debtor.dunning.text")]
        Debitoren_dunning_text = 1614,
        /// <summary>
        /// DebtorCourseOfBusiness resolves to this value, 1615.
        /// </summary>
        [TzHelp("debitoren6.htm#Debtor.course_of_business")]
        Debitoren_course_of_business = 1615,
        [TzHelp("debitoren7.htm#Debtor.reports")]
        Debitoren_reports = 1616,
        [TzHelp("debitoren___reports.htm#ObbenixReportingSystem.reports.debtor.dunningletter")]
        Debitoren_create_dunning_letter = 1617,
        /// <summary>
        /// This carries the same string as Debitoren_LSV, 1609. PaymentOrders resolves to this
        /// 1618, not to 1609.
        /// </summary>
        [TzHelp("debitoren___lastschriftenauftrage__lsv___dd_.htm#Debtor.paymentorder")]
        Debitoren_paymentOrder = 1618,
        //
        // -------------------------------------------------------   Kreditoren
        //
        [TzHelp("kreditoren1.htm#Creditor")]
        Kreditoren = 1700,
        /// <summary>
        /// CreditorInvoices resolves to this value, 1701. The creditor numbers leave gaps: 1703 to
        /// 1706, 1708 to 1713 and several later values are not defined.
        /// </summary>
        [TzHelp("kreditoren___rechnung.htm#Creditor.invoice")]
        Kreditoren_receivable_transaction = 1701,
        [TzHelp("kreditoren___rechnung.htm#Creditor.invoice.edit")]
        Kreditoren_invoice_edit = 1702,
        [TzHelp("feldbeschreibungen_kreditoren___rechnung.htm#Creditor.invoice.fields")]
        Kreditoren_invoice_fields = 1707,
        [TzHelp("kreditoren___rechnung.htm#Creditor.invoice.prepayment")]
        Kreditoren_edit_prepayment = 1714,
        /// <summary>
        /// CreditorManualPayment resolves to this value, 1716. CreditorPaymentRun resolves to 1718.
        /// </summary>
        [TzHelp("kreditoren2.htm#Creditor.payment")]
        Kreditoren_manual_payments = 1716,
        [TzHelp("kreditoren3.htm#Creditor.paymentrun")]
        Kreditoren_payment_run = 1718,
        [TzHelp("kreditoren3.htm#Creditor.paymentrun.edit")]
        Kreditoren_payment_run_edit = 1719,
        /// <summary>
        /// CreditorCourseOfBusiness resolves to this value, 1722.
        /// </summary>
        [TzHelp("kreditoren4.htm#Creditor.course_of_business")]
        Kreditoren_course_of_business = 1722,
        /// <summary>
        /// ReportingPayables resolves to this value, 1723.
        /// </summary>
        [TzHelp("kreditoren5.htm#Creditor.reports")]
        Kreditoren_Reports = 1723,
        /// <summary>
        /// CreditorPaymentOrders resolves to this value, 1724. HELP_TOPIC_PAYMENT_ORDER resolves to
        /// the next member, 1727.
        /// </summary>
        [TzHelp("kreditoren___zahlungsauftrag_.htm#Creditor.paymentorder")]
        Kreditoren_paymentOrder = 1724,
        [TzHelp("kreditoren___zahlungsauftrag_.htm#Creditor.paymentorder.invoice")]
        Kreditoren_paymentOrder_create = 1727,
        //
        // -------------------------------------------------------   Konsolidierung
        //
        [TzHelp("konsolidierung.htm#Consolidation")]
        Konsolidierung = 1800,
        /// <summary>
        /// The section root Konsolidierung, 1800, is the target of both ReportingConsolidation and
        /// HightFromCBFImport. 1801 is not defined.
        /// </summary>
        [TzHelp("konsolidierung.htm#Consolidation.mainclient")]
        Konsolidierung_create_main_client = 1802,
        /// <summary>
        /// ObbenixOf_FormConsolidationData resolves to this value, 1803.
        /// </summary>
        [TzHelp("konsolidierung.htm#Consolidation.set")]
        Konsolidierung_set = 1803,
        [TzHelp("konsolidierung.htm#Consolidation.execute")]
        Konsolidierung_execute = 1804,
        //
        // ------------------------------------------------------- Budget
        //
        [TzHelp("budget.htm#Budget")]
        Budget = 1900,
        /// <summary>
        /// BudgetPane resolves to this value, 1901. ht1902_BudgetProperties resolves to the next
        /// member, 1902.
        /// </summary>
        [TzHelp("budget.htm#Budget.budget")]
        Budget_budget = 1901,
        [TzHelp("budget.htm#Budget.budget.new")]
        Budget_create_new_budget = 1902,
        /// <summary>
        /// BudgetTreeView resolves to this value, 1903.
        /// </summary>
        [TzHelp("budget.htm#Budget.budget.navigation")]
        Budget_context_menu_navigation = 1903,  // menu_navigation
        [TzHelp("budget.htm#Budget.budget.cost_center")]
        Budget_cost_centers = 1904,
        /// <summary>
        /// 1905 and 1906 carry no TzHelp attribute. ht1905_BudgetProperties still resolves to 1905,
        /// so reflection through this field finds no attribute string, and the alias field has no
        /// attribute of its own either.
        /// </summary>
        Budget_accounts = 1905,
        Budget_new_context = 1906,
        //
        // -------------------------------------------------------  Reporting System
        //
        [TzHelp("obbenix_reporting_system1.htm#ObbenixReportingSystem")]
        Obbenix_Reporting_System = 2000,
        /// <summary>
        /// 2001 to 2003 carry no TzHelp attribute, and 2004 is not defined. ClientReportsPrint
        /// resolves to 2001.
        /// </summary>
        Obbenix_Reporting_System_report_sets = 2001,
        Obbenix_Reporting_System_context_menu = 2002,
        Obbenix_Reporting_System_tool_bar = 2003,
        [TzHelp("obbenix_reporting_system1.htm#ObbenixReportingSystem.printjobs")]
        Obbenix_Reporting_System_print_jobs = 2005,
        /// <summary>
        /// Reporting and RsGeneralSettings both resolve to this value, 2006.
        /// </summary>
        [TzHelp("obbenix_reporting_system2.htm#ObbenixReportingSystem.reports")]
        Obbenix_Reporting_System_reports = 2006,
        /// <summary>
        /// RsVATControlSettings resolves to this value, 2007.
        /// </summary>
        [TzHelp("spezial_reports.htm#ObbenixReportingSystem.reports.generalledger.special")]
        Obbenix_Reporting_System_Spezial_reports = 2007,
        /// <summary>
        /// misFormulas resolves to this value, 2008.
        /// </summary>
        [TzHelp("obbenix_reporting_system3.htm#ObbenixReportingSystem.MIS")]
        Obbenix_Reporting_System_MIS = 2008,
        [TzHelp("obbenix_reporting_system3.htm#ObbenixReportingSystem.MIS.templates")]
        Obbenix_Reporting_System_indicators_templates = 2009,
        [TzHelp("obbenix_reporting_system3.htm#ObbenixReportingSystem.MIS.structure")]
        Obbenix_Reporting_System_structure_indicators = 2010,
        [TzHelp("jahresrechnung.htm#ObbenixReportingSystem.reports.generalledger.financialstatement")]
        Obbenix_Reporting_System_financialStatement = 2011,
        //
        // -------------------------------------------------------  Import
        //
        [TzHelp("import1.htm#Import")]
        Import = 2100,
        /// <summary>
        /// This carries the same string as Import, 2100.
        /// </summary>
        [TzHelp("import1.htm#Import")]
        Import_wizard = 2101,
        [TzHelp("import1.htm#Import.settings")]
        Import_datasource = 2102,
        [TzHelp("import1.htm#Import.settings.source")]
        Import_source = 2103,
        [TzHelp("import1.htm#Import.settings.type")]
        Import_type = 2104,
        /// <summary>
        /// Import_options, 2105, and Import_num_range_handling, 2111, carry no attribute. 2108 is
        /// not defined.
        /// </summary>
        Import_options = 2105,
        [TzHelp("import1.htm#Import.settings.path")]
        Import_path = 2106,
        [TzHelp("import1.htm#Import.settings.client")]
        Import_client = 2107,
        [TzHelp("import1.htm#Import.settings.numbers ")]
        Import_numbers = 2109,
        [TzHelp("import1.htm#Import.settings.docno")]
        Import_doc_no_handling = 2110,
        Import_num_range_handling = 2111,
        [TzHelp("import1.htm#Import.settings.startnumbers")]
        Import_start_numbers = 2112,
        [TzHelp("import1.htm#Import.settings.conversion")]
        Import_conversion = 2113,
        [TzHelp("import1.htm#Import.settings.conversion.VAT")]
        Import_VAT_conversion = 2114,
        /// <summary>
        /// 2115 and 2116 carry the same string, so creating a template shares the template page.
        /// </summary>
        [TzHelp("import2.htm#Import.template")]
        Import_template = 2115,
        [TzHelp("import2.htm#Import.template")]
        Import_template_create = 2116,
        [TzHelp("import2.htm#Import.template.execute")]
        Import_template_run = 2117,
        /// <summary>
        /// TemplateSettings resolves to this value, 2118.
        /// </summary>
        [TzHelp("import2.htm#Import.template.edit")]
        Import_template_edit = 2118,
        [TzHelp("import2.htm#Import.template.delete")]
        Import_template_delete = 2119,
        /// <summary>
        /// 2120 and 2121 carry one identical string, and the monitor members run on to 2123.
        /// </summary>
        [TzHelp("import3.htm#Import.monitor")]
        Import_monitor = 2120,
        [TzHelp("import3.htm#Import.monitor")]
        Import_monitor_usage = 2121,
        [TzHelp("import3.htm#Import.monitor.files")]
        Import_monitor_files = 2122,
        [TzHelp("import3.htm#Import.monitor.timer")]
        Import_monitor_timer = 2123,
        /// <summary>
        /// 2124 uses import5.htm while 2125 uses import4.htm, so the page numbers do not follow
        /// member order.
        /// </summary>
        [TzHelp("import5.htm#Import.error")]
        Import_error = 2124,
        [TzHelp("import4.htm#Import.template.migration")]
        Import_template_migration = 2125,
        [TzHelp("import1.htm#Import.settings.multipleclients")]
        Import_multiple_clients = 2126,
        //
        // -------------------------------------------------------   XML Backup
        //
        [TzHelp("xml_backup.htm#ServerAgent.management.client.backup_restore")]
        XML_backup = 2200,
        /// <summary>
        /// ObbenixXMLWizard equals 2200. The next member sets 2201 explicitly. Without that
        /// initializer, C# would still give it 2201, counting on from the alias, so inserting plain
        /// members after an alias continues from the alias's value.
        /// </summary>
        ObbenixXMLWizard = XML_backup,
        /// <summary>
        /// This carries the same string as 2200 and as Server_Agent_instance_handling_XML_backup,
        /// 2524, so three values share this string.
        /// </summary>
        [TzHelp("xml_backup.htm#ServerAgent.management.client.backup_restore")]
        XML_backup_intro = 2201,
        [TzHelp("xml_backup.htm#ServerAgent.management.client.backup_restore.backup")]
        XML_backup_backup = 2202,
        [TzHelp("xml_backup.htm#ServerAgent.management.client.backup_restores.command")]
        XML_backup_command = 2203,
        /// <summary>
        /// RepoObbenixXMLWizardCom equals this value, 2203.
        /// </summary>
        RepoObbenixXMLWizardCom = XML_backup_command,
        //
        // -------------------------------------------------------  Benutzer
        //
        [TzHelp("benutzer.htm#ServerAgent.management.UserManagement")]
        Benutzer = 2300,
        /// <summary>
        /// Each user-management member is followed by an M_x-prefixed alias: M_xGROUP_LIST is 2301,
        /// M_xUSER_LIST is 2302 and M_xLICENCE_DLG is 2304. 2303 is not defined.
        /// </summary>
        [TzHelp("benutzer.htm#ServerAgent.management.UserManagement.groups")]
        Benutzer_user_groups = 2301,
        M_xGROUP_LIST = Benutzer_user_groups,
        [TzHelp("benutzer.htm#ServerAgent.management.UserManagement.users")]
        Benutzer_users = 2302,
        M_xUSER_LIST = Benutzer_users,
        [TzHelp("benutzer.htm#ServerAgent.management.license.management.company")]
        Benutzer_company_licenses = 2304,
        M_xLICENCE_DLG = Benutzer_company_licenses,
        //
        // -------------------------------------------------------  Update 
        //
        [TzHelp("update.htm#ServerAgent.management.UpdateManager")]
        Update = 2400,
        /// <summary>
        /// Update_search_for_update, 2401, has no attribute.
        /// </summary>
        Update_search_for_update = 2401,
        [TzHelp("update.htm#ServerAgent.management.UpdateManager.network")]
        Update_network = 2402,
        //
        // -------------------------------------------------------  Server Agent
        //
        [TzHelp("server_agent1.htm#ServerAgent")]
        Server_Agent = 2500,
        /// <summary>
        /// ServerAgent equals 2500 and differs from Server_Agent only by the underscore. Enum.Parse
        /// accepts either name and returns 2500.
        /// </summary>
        ServerAgent = Server_Agent,
        /// <summary>
        /// This carries the same string as 2500. Likewise, 2502 and 2503 share one string.
        /// </summary>
        [TzHelp("server_agent1.htm#ServerAgent")]
        Server_Agent_intro = 2501,
        [TzHelp("server_agent2.htm#ServerAgent.structure")]
        Server_Agent_structure = 2502,
        [TzHelp("server_agent2.htm#ServerAgent.structure")]
        Server_Agent_structure_navigation = 2503,
        [TzHelp("server_agent2.htm#ServerAgent.settings")]
        Server_Agent_configuration = 2504,
        [TzHelp("server_agent.instance1.htm#ServerAgent.administration.instance")]
        Server_Agent_instance_management = 2510,
        /// <summary>
        /// MY_INSTANCES and ObbenixInstancesMenu both equal 2510.
        /// </summary>
        MY_INSTANCES = Server_Agent_instance_management,
        ObbenixInstancesMenu = Server_Agent_instance_management,
        [TzHelp("server_agent.instance1.htm#ServerAgent.administration")]
        Server_Agent_instance_management_intro = 2511,
        /// <summary>
        /// FENVAVIK_ADMINISTRATION equals 2511. 2511 and 2512 share one string, and
        /// ObbenixInstances equals 2512.
        /// </summary>
        FENVAVIK_ADMINISTRATION = Server_Agent_instance_management_intro,
        [TzHelp("server_agent.instance1.htm#ServerAgent.administration")]
        Server_Agent_instance_management_overview = 2512,
        ObbenixInstances = Server_Agent_instance_management_overview,
        [TzHelp("server_agent.instance1.htm#ServerAgent.administration.instance.create")]
        Server_Agent_instance_management_create = 2513,
        /// <summary>
        /// NewObbenixInstance equals 2513. 2514 has no alias, and tpRemoveObbenixInstance equals
        /// 2515.
        /// </summary>
        NewObbenixInstance = Server_Agent_instance_management_create,
        [TzHelp("server_agent.instance1.htm#ServerAgent.administration.instance.edit")]
        Server_Agent_instance_management_edit = 2514,
        [TzHelp("server_agent.instance1.htm#ServerAgent.administration.instance.delete")]
        Server_Agent_instance_management_delete = 2515,
        tpRemoveObbenixInstance = Server_Agent_instance_management_delete,
        /// <summary>
        /// Each member from 2520 to 2528 is followed by at least one alias in capitals that equals
        /// it. For example, COMMANDS_LIST is 2520, FENVAVIK is 2521 and NETWORK_SETTINGS is 2522.
        /// </summary>
        [TzHelp("server_agent.instance2.htm#ServerAgent.management")]
        Server_Agent_instance_handling = 2520,
        COMMANDS_LIST = Server_Agent_instance_handling,
        [TzHelp("fenvavik.htm#ServerAgent.management.server")]
        Server_Agent_instance_handling_server = 2521,
        FENVAVIK = Server_Agent_instance_handling_server,
        [TzHelp("netzwerk_einstellungen.htm#ServerAgent.management.network")]
        Server_Agent_instance_handling_network = 2522,
        NETWORK_SETTINGS = Server_Agent_instance_handling_network,
        [TzHelp("system_user.htm#ServerAgent.management.system.user")]
        Server_Agent_instance_handling_system_user = 2523,
        FENVAVIK_LOGIN = Server_Agent_instance_handling_system_user,
        /// <summary>
        /// RESTORE equals 2524, whose string is the same XML backup string used by 2200 and 2201.
        /// </summary>
        [TzHelp("xml_backup.htm#ServerAgent.management.client.backup_restore")]
        Server_Agent_instance_handling_XML_backup = 2524,
        RESTORE = Server_Agent_instance_handling_XML_backup,
        [TzHelp("lizenz_management.htm#ServerAgent.management.license.management")]
        Server_Agent_instance_handling_license = 2525,
        LICENSE = Server_Agent_instance_handling_license,
        /// <summary>
        /// Two aliases follow, LOGS and ID_SERVER_AGENT_LOG_SETTINGS, and both equal 2526.
        /// </summary>
        [TzHelp("log_management.htm#ServerAgent.management.log")]
        Server_Agent_instance_handling_log = 2526,
        LOGS = Server_Agent_instance_handling_log,
        ID_SERVER_AGENT_LOG_SETTINGS = Server_Agent_instance_handling_log,
        [TzHelp("datenbank_management.htm#ServerAgent.management.database")]
        Server_Agent_instance_handling_database = 2527,
        OBBENIX_DATABASE = Server_Agent_instance_handling_database,
        /// <summary>
        /// USERS equals 2528. Its anchor path on benutzer.htm is ServerAgent.management.user, while
        /// the 2300 block uses UserManagement anchors on the same page.
        /// </summary>
        [TzHelp("benutzer.htm#ServerAgent.management.user")]
        Server_Agent_instance_handling_user = 2528,
        USERS = Server_Agent_instance_handling_user,
        /// <summary>
        /// 2529 to 2531 share update.htm with Update, 2400, and with 2402, under server.update
        /// anchors.
        /// </summary>
        [TzHelp("update.htm#ServerAgent.management.server.update")]
        Server_Agent_management_server_update = 2529,
        [TzHelp("update.htm#ServerAgent.management.server.update.network")]
        Server_Agent_management_server_update_network = 2530,
        [TzHelp("update.htm#ServerAgent.management.server.update.os_x86_x64")]
        Server_Agent_management_server_update_x86_x64 = 2531,
        [TzHelp("datenbank_management.htm#ServerAgent.management.database.partition")]
        Server_Agent_management_database_2_partition = 2532,
        [TzHelp("datenbank_management.htm#ServerAgent.management.database.single")]
        Server_Agent_management_database_2_single = 2533,
        [TzHelp("backup___restore.htm#ServerAgent.management.database.backup_restore")]
        Server_Agent_management_database_2_restore = 2534,
        /// <summary>
        /// OBBENIX_BACKUP_DATABASE equals this value, 2535.
        /// </summary>
        [TzHelp("backup___restore.htm#ServerAgent.management.database.backup_restore.backup")]
        Server_Agent_management_database_restore_backup = 2535,
        OBBENIX_BACKUP_DATABASE = Server_Agent_management_database_restore_backup,
        [TzHelp("backup___restore.htm#ServerAgent.management.database.backup_restore.backup.start")]
        Server_Agent_management_database_2_restore_backup_start = 2545,
        /// <summary>
        /// OBBENIX_RESTORE_DATABASE equals this value, 2536.
        /// </summary>
        [TzHelp("backup___restore.htm#ServerAgent.management.database.backup_restore.restore")]
        Server_Agent_management_database_restore_restore = 2536,
        OBBENIX_RESTORE_DATABASE = Server_Agent_management_database_restore_restore,
        [TzHelp("backup___restore.htm#ServerAgent.management.database.backup_restore.restore.start")]
        Server_Agent_management_database_2_restore_restore_start = 2537,
        /// <summary>
        /// The database administration members from 2538 to 2549 share datenbank_administration.htm
        /// and vary only in the anchor suffix.
        /// </summary>
        [TzHelp("datenbank_administration.htm#ServerAgent.management.database.administration")]
        Server_Agent_management_database_administration = 2538,
        /// <summary>
        /// tasks_register_sql_servers equals this value, 2539.
        /// </summary>
        [TzHelp("datenbank_administration.htm#ServerAgent.management.database.administration.register.SQLserver")]
        Server_Agent_management_database_administration_registerSqlServer = 2539,
        tasks_register_sql_servers = Server_Agent_management_database_administration_registerSqlServer,
        [TzHelp("datenbank_administration.htm#ServerAgent.management.database.administration.register.database")]
        Server_Agent_management_database_administration_registerDatabase = 2540,
        [TzHelp("datenbank_administration.htm#ServerAgent.management.database.administration.migrate")]
        Server_Agent_management_database_administration_migrate = 2541,
        [TzHelp("datenbank_administration.htm#ServerAgent.management.database.administration.shrink")]
        Server_Agent_management_database_administration_shrink = 2542,
        [TzHelp("datenbank_administration.htm#ServerAgent.management.database.administration.unregister")]
        Server_Agent_management_database_administration_unregister = 2543,
        [TzHelp("datenbank_administration.htm#ServerAgent.management.database.administration.reindex")]
        Server_Agent_management_database_administration_reIndex = 2544,
        [TzHelp("datenbank_administration.htm#ServerAgent.management.database.administration.delete")]
        Server_Agent_management_database_administration_delete = 2545,
        [TzHelp("datenbank_administration.htm#ServerAgent.management.database.administration.users")]
        Server_Agent_management_database_administration_users = 2546,
        [TzHelp("datenbank_administration.htm#ServerAgent.management.database.administration.clients")]
        Server_Agent_management_database_administration_clients = 2547,
        [TzHelp("datenbank_administration.htm#ServerAgent.management.database.administration.SQLServer.register")]
        Server_Agent_management_database_administration_sqlServerRegister = 2548,
        [TzHelp("datenbank_administration.htm#ServerAgent.management.database.administration.database.register")]
        Server_Agent_management_database_administration_databaseRegister = 2549,
        /// <summary>
        /// 2550 and 2551 leave datenbank_administration.htm, and 2551 reuses the backup and restore
        /// string of 2534.
        /// </summary>
        [TzHelp("registrieren_einer_datenbank.htm#ServerAgent.management.database.administration.database.register.create")]
        Server_Agent_management_database_administration_databaseRegisterCreate = 2550,
        [TzHelp("backup___restore.htm#ServerAgent.management.database.backup_restore")]
        Server_Agent_management_database_administration_databaseRegisterBackup = 2551,
        [TzHelp("mandanten___datenbank_migration.htm#ServerAgent.management.database.administration.migration")]
        Server_Agent_management_database_administration_migration = 2552,
        /// <summary>
        /// ClientDataBaseMigration equals 2552. Members 2552 to 2557 share the migration page.
        /// </summary>
        ClientDataBaseMigration = Server_Agent_management_database_administration_migration,
        [TzHelp("mandanten___datenbank_migration.htm#ServerAgent.management.database.administration.migration.choose")]
        Server_Agent_management_database_administration_migrationChoose = 2553,
        [TzHelp("mandanten___datenbank_migration.htm#ServerAgent.management.database.administration.migration.destination")]
        Server_Agent_management_database_administration_migrationDestination = 2554,
        [TzHelp("mandanten___datenbank_migration.htm#ServerAgent.management.database.administration.migration.single")]
        Server_Agent_management_database_administration_migrationSingle = 2555,
        [TzHelp("mandanten___datenbank_migration.htm#ServerAgent.management.database.administration.migration.partition")]
        Server_Agent_management_database_administration_migrationPartition = 2556,
        [TzHelp("mandanten___datenbank_migration.htm#ServerAgent.management.database.administration.migration.start")]
        Server_Agent_management_database_administration_migrationStart = 2557,
        [TzHelp("feldbeschreibungen___datenbank_administration.htm#ServerAgent.management.database.administration.fields")]
        Server_Agent_management_database_administration_fields = 2558,
        //
        // -------------------------------------------------------  Obbenix Scan
        //
        [TzHelp("obbenix_scan1.htm#TordaVo")]
        TordaVo = 2600,
        // Erkennung der Rechnungen (015 FormPayslipOCR)
        obbenixOCR = TordaVo,
        /// <summary>
        /// The scan block uses TordaVo names from 2600 on, and obbenixOCR equals 2600. Its pages
        /// run from obbenix_scan1.htm to obbenix_scan4.htm.
        /// </summary>
        [TzHelp("obbenix_scan1.htm#TordaVo.prerequisites.scanner")]
        TordaVo_prerequisites_scanner = 2601,
        [TzHelp("obbenix_scan2.htm#TordaVo.configuration")]
        TordaVo_configuration = 2602,
        [TzHelp("obbenix_scan2.htm#TordaVo.configuration.network.client_server")]
        TordaVo_configuration_client_server_network = 2603,
        [TzHelp("obbenix_scan2.htm#TordaVo.configuration.standalone")]
        TordaVo_configuration_standalone_network = 2604,
        [TzHelp("obbenix_scan2.htm#TordaVo.configuration.server.archive")]
        TordaVo_configuration_server_archive = 2605,
        [TzHelp("obbenix_scan2.htm#TordaVo.configuration.client.inbox")]
        TordaVo_configuration_client_inbox = 2606,
        /// <summary>
        /// Members 2607 to 2614 share obbenix_scan3.htm, with anchors nested under inbox and
        /// inbox.recognition.
        /// </summary>
        [TzHelp("obbenix_scan3.htm#TordaVo.inbox")]
        TordaVo_inbox = 2607,
        [TzHelp("obbenix_scan3.htm#TordaVo.inbox.scanning")]
        TordaVo_inbox_scanning = 2608,
        [TzHelp("obbenix_scan3.htm#TordaVo.inbox.verify")]
        TordaVo_inbox_verify = 2609,
        [TzHelp("obbenix_scan3.htm#TordaVo.inbox.recognition")]
        TordaVo_inbox_recognition = 2610,
        [TzHelp("obbenix_scan3.htm#TordaVo.inbox.recognition.navigation")]
        TordaVo_inbox_recognition_menunavigation = 2611,
        [TzHelp("obbenix_scan3.htm#TordaVo.inbox.recognition.start")]
        TordaVo_inbox_recognition_start = 2612,
        [TzHelp("obbenix_scan3.htm#TordaVo.inbox.recognition.create")]
        TordaVo_inbox_recognition_create_transaction = 2613,
        [TzHelp("obbenix_scan3.htm#TordaVo.inbox.recognition.edit")]
        TordaVo_inbox_recognition_edit_transaction = 2614,
        [TzHelp("obbenix_scan4.htm#TordaVo.scenario")]
        TordaVo_scenario = 2615,
        [TzHelp("obbenix_scan4.htm#TordaVo.scenario.trustee_client")]
        TordaVo_scenario_trustee_client = 2616,
        [TzHelp("obbenix_scan4.htm#TordaVo.scenario.client")]
        TordaVo_scenario_client = 2617,
        //
        // -------------------------------------------------------  E-Invoice
        //
        [TzHelp("e_invoice1.htm#E_Invoice")]
        E_Invoice = 2700,
        /// <summary>
        /// The e-invoice members run from 2700 to 2717, and 2707 is not defined.
        /// </summary>
        [TzHelp("e_invoice2.htm#E_Invoice.configuration")]
        E_Invoice_configuration = 2701,
        [TzHelp("e_invoice2.htm#E_Invoice.configuration.server.archive")]
        E_Invoice_configuration_server_archive = 2702,
        [TzHelp("e_invoice3.htm#E_Invoice.process")]
        E_Invoice_process = 2703,
        /// <summary>
        /// E_Invoice_process_verify, 2704, and E_Invoice_transaction_create, 2711, carry no
        /// attribute.
        /// </summary>
        E_Invoice_process_verify = 2704,
        [TzHelp("e_invoice3.htm#E_Invoice.process.navigation")]
        E_Invoice_inbox_dialog_menunavigation = 2705,
        [TzHelp("e_invoice3.htm#E_Invoice.process.download")]
        E_Invoice_download = 2706,
        [TzHelp("e_invoice3.htm#E_Invoice.process.download.already_downloaded")]
        E_Invoice_download_already_downloaded = 2708,
        [TzHelp("e_invoice3.htm#E_Invoice.process.download.processing")]
        E_Invoice_download_process = 2709,
        [TzHelp("e_invoice4.htm#E_Invoice.transaction")]
        E_Invoice_transaction = 2710,
        E_Invoice_transaction_create = 2711,
        [TzHelp("e_invoice4.htm#E_Invoice.transaction.edit")]
        E_Invoice_transaction_edit = 2712,
        [TzHelp("e_invoice5.htm#E_Invoice.product")]
        E_Invoice_product = 2713,
        [TzHelp("e_invoice5.htm#E_Invoice.product.add")]
        E_Invoice_product_add = 2714,
        [TzHelp("e_invoice5.htm#E_Invoice.product.edit")]
        E_Invoice_product_edit = 2715,
        [TzHelp("e_invoice5.htm#E_Invoice.product.manual_add")]
        E_Invoice_product_manual_add = 2716,
        [TzHelp("e_invoice5.htm#E_Invoice.product.delete")]
        E_Invoice_product_change_delete = 2717,
        //
        //-------------------------------------------------------  ZERTIFIKATE
        //
        [TzHelp("secure.htm#ServerAgent.management.SSL.communication")]
        E_Invoice_ServerAgent_management_SSL_communication = 2809,
        /// <summary>
        /// The certificate members sit in the 2800s, grouped by tens with gaps: 2810s for issue,
        /// 2820s for the customer root, 2830s for self-signed certificates, 2840s for the console
        /// and 2850s for installation.
        /// </summary>
        [TzHelp("secure.htm#ServerAgent.management.SSL.communication.certificate.issue")]
        Secure_communication_certificate_issue = 2810,
        [TzHelp("secure.htm#ServerAgent.management.SSL.communication.certificate.issue.swisssign")]
        Secure_communication_certificate_issue_swisssign = 2811,
        [TzHelp("secure.htm#ServerAgent.management.SSL.communication.certificate.issue.obbenix.root")]
        Secure_communication_certificate_issue_obbenix_root = 2815,
        [TzHelp("secure.htm#ServerAgent.management.SSL.communication.certificate.issue.obbenix.client_server")]
        Secure_communication_certificate_issue_pelvator_server = 2816,
        [TzHelp("secure.htm#ServerAgent.management.SSL.communication.certificate.issue.customer.root")]
        Secure_communication_certificate_issue_customer_root = 2820,
        [TzHelp("secure.htm#ServerAgent.management.SSL.communication.certificate.issue.customer.root.service")]
        Secure_communication_certificate_issue_customer_root_service = 2821,
        [TzHelp("secure.htm#ServerAgent.management.SSL.communication.certificate.issue.self_signed")]
        Secure_communication_certificate_issue_self_signed = 2830,
        [TzHelp("secure.htm#ServerAgent.management.SSL.communication.certificate.issue.self_signed.root")]
        Secure_communication_certificate_issue_self_signed_root = 2831,
        [TzHelp("secure.htm#ServerAgent.management.SSL.communication.certificate.issue.self_signed.server")]
        Secure_communication_certificate_issue_self_signed_server = 2832,
        [TzHelp("secure.htm#ServerAgent.management.SSL.communication.certificate.issue.self_signed.client")]
        Secure_communication_certificate_issue_self_signed_client = 2833,
        /// <summary>
        /// 2840 and 2841 use secure.communication.certificate1.htm, and 2850 to 2855 use
        /// certificate2.htm. The issue members above share secure.htm.
        /// </summary>
        [TzHelp("secure.communication.certificate1.htm#ServerAgent.management.SSL.communication.certificate.console")]
        Secure_communication_certificate_console = 2840,
        [TzHelp("secure.communication.certificate1.htm#ServerAgent.management.SSL.communication.certificate.console.verification")]
        Secure_communication_certificate_console_verification = 2841,
        [TzHelp("secure.communication.certificate2.htm#ServerAgent.management.SSL.communication.certificate.installation")]
        Secure_communication_certificate_installation = 2850,
        [TzHelp("secure.communication.certificate2.htm#ServerAgent.management.SSL.communication.certificate.installation.root")]
        Secure_communication_certificate_installation_root = 2851,
        [TzHelp("secure.communication.certificate2.htm#ServerAgent.management.SSL.communication.certificate.installation.server")]
        Secure_communication_certificate_installation_server = 2852,
        [TzHelp("secure.communication.certificate2.htm#ServerAgent.management.SSL.communication.certificate.installation.user")]
        Secure_communication_certificate_installation_user = 2853,
        [TzHelp("secure.communication.certificate2.htm#ServerAgent.management.SSL.communication.certificate.installation.client")]
        Secure_communication_certificate_installation_client = 2854,
        [TzHelp("secure.communication.certificate2.htm#ServerAgent.management.SSL.communication.certificate.installation.force")]
        Secure_communication_certificate_installation_force = 2855,
        //
        // ------------------------------------------------------- Document Management System
        //
        [TzHelp("document_management_system1.htm#DocumentManagementSystem")]
        Document_Management_System = 3000,
        /// <summary>
        /// 3020 carries no attribute, nor do the settings members 3120, 3125, 3135, 3220 and 3270.
        /// The settings children step by ten from 3025 to 3065.
        /// </summary>
        Document_Management_System_settings = 3020,
        [TzHelp("document_management_system1.htm#DocumentManagementSystem.settings.activation")]
        Document_Management_System_settings_activation = 3025,
        [TzHelp("document_management_system1.htm#DocumentManagementSystem.settings.profiles")]
        Document_Management_System_settings_profiles = 3035,
        [TzHelp("document_management_system1.htm#DocumentManagementSystem.settings.credentials")]
        Document_Management_System_settings_credentials = 3045,
        [TzHelp("document_management_system1.htm#DocumentManagementSystem.settings.storage")]
        Document_Management_System_settings_storage = 3055,
        [TzHelp("document_management_system1.htm#DocumentManagementSystem.settings.metadata")]
        Document_Management_System_settings_metadata = 3065,
        [TzHelp("document_management_system3.htm#Document_Management_System.Priterel")]
        Document_Management_System_Priterel = 3100,
        Document_Management_System_Priterel_settings = 3120,
        Document_Management_System_Priterel_installation_preconditions = 3125,
        Document_Management_System_Priterel_installation_setup = 3135,
        [TzHelp("document_management_system4.htm#Document_Management_System.DocuWare")]
        Document_Management_System_DocuWare = 3200,
        Document_Management_System_DocuWare_settings = 3220,
        [TzHelp("document_management_system.docuware.htm#Document_Management_System.DocuWare.light")]
        Document_Management_System_DocuWare_light = 3260,
        Document_Management_System_DocuWare_light_overview = 3270,
        [TzHelp("document_management_system.docuware.htm#Document_Management_System.DocuWare.light.settings")]
        Document_Management_System_DocuWare_light_settings = 3280,
        [TzHelp("document_management_system.docuware.htm#Document_Management_System.DocuWare.light.settings.activation")]
        Document_Management_System_DocuWare_light_settings_activation = 3285,
        [TzHelp("document_management_system.docuware.htm#Document_Management_System.DocuWare.light.settings.action")]
        Document_Management_System_DocuWare_light_settings_action = 3286,
        [TzHelp("document_management_system.docuware.htm#Document_Management_System.DocuWare.light.settings.server")]
        Document_Management_System_DocuWare_light_settings_server = 3287,
        [TzHelp("document_management_system.docuware.htm#Document_Management_System.DocuWare.light.settings.user")]
        Document_Management_System_DocuWare_light_settings_user = 3288,
        [TzHelp("document_management_system5.htm#Document_Management_System.SharePoint")]
        Document_Management_System_SharePoint = 3300,
        /// <summary>
        /// 3400, 3420, 3430 and 3440 sit under the creditor process page. 3441 to 3443 follow on
        /// the general-ledger process page.
        /// </summary>
        [TzHelp("document_management_system.creditor.htm#Document_Management_System.creditor.process")]
        Document_Management_System_SharePoint_creditor_process = 3400,
        [TzHelp("document_management_system.creditor.htm#Document_Management_System.creditor.process.not_processed")]
        Document_Management_System_SharePoint_creditor_process_not_processed = 3420,
        [TzHelp("document_management_system.creditor.htm#Document_Management_System.creditor.process.paid")]
        Document_Management_System_SharePoint_creditor_process_paid = 3430,
        [TzHelp("document_management_system.creditor.htm#Document_Management_System.creditor.process.transaction")]
        Document_Management_System_SharePoint_creditor_process_transaction = 3440,
        [TzHelp("hauptbuch_dms_prozess.htm#Document_Management_System.generalledger.process")]
        Document_Management_System_generalledger_process = 3441,
        [TzHelp("hauptbuch_dms_prozess.htm#Document_Management_System.generalledger.process.standard")]
        Document_Management_System_generalledger_process_standard = 3442,
        [TzHelp("hauptbuch_dms_prozess.htm#Document_Management_System.generalledger.process.late")]
        Document_Management_System_generalledger_process_late = 3443,
        //
        // ------------------------------------------------------- Chart of Account
        //
        [TzHelp("chart_of_account1.htm#Chart_of_Account.migration")]
        Chart_of_Account = 3500,
        /// <summary>
        /// This carries the same string as 3500.
        /// </summary>
        [TzHelp("chart_of_account1.htm#Chart_of_Account.migration")]
        Chart_of_Account_overview = 3501,
        [TzHelp("chart_of_account1.htm#Chart_of_Account.migration.precondition")]
        Chart_of_Account_precondition = 3502,
        [TzHelp("chart_of_account2.htm#Chart_of_Account.migration.wizard")]
        Chart_of_Account_wizard = 3503,
        [TzHelp("chart_of_account2.htm#Chart_of_Account.wizard.create.conversionfile")]
        Chart_of_Account_wizard_create_conversionfile = 3504,
        [TzHelp("chart_of_account2.htm#Chart_of_Account.migration.wizard.execute")]
        Chart_of_Account_wizard_perform_migration = 3505,
        [TzHelp("chart_of_account3.htm#Chart_of_Account.migration.limitation")]
        Chart_of_Account_limitation = 3506,
        [TzHelp("chart_of_account4.htm#Chart_of_Account.migration.legal")]
        Chart_of_Account_legal = 3507,
        [TzHelp("chart_of_account4.htm#Chart_of_Account.migration.legal.Art_959a")]
        Chart_of_Account_legal_Art_959a = 3508,
        [TzHelp("chart_of_account4.htm#Chart_of_Account.migration.legal.Art_959b")]
        Chart_of_Account_legal_Art_959b = 3509,
        //
        // ------------------------------------------------------- Automation
        //
        [TzHelp("automation1.htm#ServerAgent.management.automation")]
        Automation = 3600,
        /// <summary>
        /// 3620 and 3630 share a page string with no anchor.
        /// </summary>
        [TzHelp("automation_reports.htm")]
        Automation_reports = 3620,
        [TzHelp("automation_reports.htm")]
        Automation_reports_setup = 3630,
        [TzHelp("automation2.htm#ServerAgent.management.automation.maintenance")]
        Automation_maintenance = 3650,
        [TzHelp("automation2.htm#ServerAgent.management.automation.setup")]
        Automation_maintenance_setup = 3660,
        [TzHelp("")]
        Automation_reports_setup_task = 3665,
        [TzHelp("automation.htm#functions.automation")]
        Automation_functions_automation = 3680,
        [TzHelp("automation.htm#functions.automation.bank")]
        Automation_functions_automation_bank = 3681,
        /// <summary>
        /// DmsExportSynchronization equals this value, 3682.
        /// </summary>
        [TzHelp("automation.htm#functions.automation.dms")]
        Automation_functions_automation_dms = 3682,
        DmsExportSynchronization = Automation_functions_automation_dms,
        //
        // ------------------------------------------------------- Payment Service Communication
        //
        [TzHelp("einrichten_der_direktanbindungen_an_finanzinstitute.htm#PaymentService.setup.connection.Profile")]
        Payment_serice_setup_connectionProfile = 3712,
        /// <summary>
        /// The payment-service members use 3712, 3714 and 3716, stepping by two.
        /// </summary>
        [TzHelp("einrichten_der_direktanbindungen_an_finanzinstitute.htm#PaymentService.setup.connection.protocol.sftp")]
        Payment_serice_setup_connectionProtocolSftp = 3714,
        [TzHelp("einrichten_der_direktanbindungen_an_finanzinstitute.htm#PaymentService.setup.connection.protocol.ebics")]
        Payment_serice_setup_connectionProtocolEbics = 3716,
        //
        // ------------------------------------------------------- Technisch
        //
        [TzHelp("technische_system_beschreibungen.htm")]
        Technical = 3800,
        /// <summary>
        /// REST_SETTINGS equals this value, 3801.
        /// </summary>
        [TzHelp("nortenix_service.htm")]
        Technical_RestAPI = 3801,
        REST_SETTINGS = Technical_RestAPI,
        [TzHelp("obbenix_silent_installation.htm#Technical.Silent")]
        Technical_Silent = 3802,
        [TzHelp("fenvavik__und_utility_dienst_.htm#Technical.Services")]
        Technical_Services = 3803,
        /// <summary>
        /// 3804 and 3805 point to different pages, yet both nest their anchors under
        /// Technical.system.configuration.
        /// </summary>
        [TzHelp("obbenix_system_konfigurationen.htm#Technical.system.configuration")]
        Technical_SystemConfiguration = 3804,
        [TzHelp("fenvavik_settings.htm#Technical.system.configuration.server")]
        Technical_SystemConfigurationServer = 3805,
        //
        // ------------------------------------------------------- Anhang
        //
        [TzHelp("appendix.htm#Appendix")]
        Appendix = 5000,
        //
        // ------------------------------------------------------- Glossar
        //
        [TzHelp("glossary.htm#Glossary")]
        Glossary = 6000,
        //
        // ------------------------------------------------------- Hauptfenster (015 TzClientUI)
        // Namen, unter denen das Hauptfenster die Hilfe seiner Menüs, Bereiche und Seiten angibt
        //
        File = Obbenix_Financial_accounting_menu_file,
        /// <summary>
        /// From here to the end, the members only declare names. Each resolves at compile time to
        /// the value of the member it names, so renumbering 1010 also renumbers Extras. None of
        /// them carries an attribute, and removing a target member stops every alias that names it
        /// from compiling.
        /// </summary>
        Extras = Obbenix_Financial_accounting_menu_extras,
        Tools = Obbenix_Financial_accounting_menu_tools,
        Navigation = Obbenix_Financial_accounting_modul_navigation,
        ObbenixMap = Obbenix_Map,
        MasterData = Stammdaten,
        /// <summary>
        /// PartyAndAddresses equals 1500, the section root, whereas PARTY_PARTYDATA further down
        /// equals 1503.
        /// </summary>
        PartyAndAddresses = Adressen_Personenkonten,
        CourseOfBusiness = Adressen_course_of_business,
        /// <summary>
        /// The debtor and creditor aliases pair up. Here, 1505 pairs with 1507, and 1615 with 1722
        /// for the course of business. In the next group, 1601, 1605, 1607 and 1618 pair with 1701,
        /// 1716, 1718 and 1724.
        /// </summary>
        DebtorPartyAndAddresses = Adressen_Personenkonten_debitor,
        CreditorPartyAndAddresses = Adressen_Personenkonten_creditor,
        DebtorCourseOfBusiness = Debitoren_course_of_business,
        CreditorCourseOfBusiness = Kreditoren_course_of_business,
        Invoices = Debitoren_receivable_transaction,
        ManualPayment = Debitoren_manual_payments,
        PaymentRun = Debitoren_payment_run,
        PaymentOrders = Debitoren_paymentOrder,
        CreditorInvoices = Kreditoren_receivable_transaction,
        CreditorManualPayment = Kreditoren_manual_payments,
        CreditorPaymentRun = Kreditoren_payment_run,
        CreditorPaymentOrders = Kreditoren_paymentOrder,
        /// <summary>
        /// ReportingSystem equals 2000 and Reporting equals 2006. Each per-section reporting alias
        /// that follows names the report member of its own section.
        /// </summary>
        ReportingSystem = Obbenix_Reporting_System,
        Reporting = Obbenix_Reporting_System_reports,
        ReportingClients = Mandanten_Geschaeftsjahre_reports,
        ReportingCOA = Kontenplan_reports,
        ReportingGeneralLedger = Hauptbuch_reports,
        ReportingPartyAddress = Adressen_Personenkonten_reports,
        ReportingReceivables = Debitoren_reports,
        ReportingPayables = Kreditoren_Reports,
        // die Konsolidierung hat keine eigene Hilfeseite für ihre Berichte: die der Konsolidierung
        ReportingConsolidation = Konsolidierung,
        // Namen, unter denen die Navigationsseiten und der Kontenplan-Baum (015) ihre Hilfe angeben
        ClientMode = Mandanten_Geschaeftsjahre_clients,
        /// <summary>
        /// tzHelpFiscalYear, 1107, and tzHelpFiscalYearList, 1101, are different values despite
        /// their similar names.
        /// </summary>
        tzHelpFiscalYear = Mandanten_Geschaeftsjahre_fiscal_year,
        tzHelpFiscalYearList = Mandanten_Geschaeftsjahre_clients_fiscal_year,
        /// <summary>
        /// COAMode and ModuleAccounting both equal 1300, so comparing them returns true.
        /// </summary>
        COAMode = Kontenplan,
        ModuleAccounting = Kontenplan,
        COA_Management = Kontenplan_account_chart,
        cTreeItemChooserHT = Kontenplan_item_chooser,
        CostCenterMode = Kontenplan_cost_centres,
        ProjectMode = Kontenplan_cost_unit,
        /// <summary>
        /// GeneralLedgerNavPane equals 1401, the same value that qda_dataviews gets below.
        /// </summary>
        GeneralLedgerNavPane = Hauptbuch_main_bookings,
        TheMoneyTransactionMode = Hauptbuch_money_transaction,
        OBBENIX_LIVE_GENERALLEDGER_X_RECONCILIATION = Hauptbuch_money_transaction_reconcilation,
        FCAccountValuation = Hauptbuch_validation_FC,
        General_RecurringTransactions = Hauptbuch_automatic_bookings,
        General_StandingOrders = Hauptbuch_standing_order,
        TransactionReportNavPane = Hauptbuch_reports,
        ReceivableESRPayment = Debitoren_ESR_payment,
        pgwo5tf0bv6u7ehfx5u52z6yajsvpl0t = Debitoren_dunning_run,
        /// <summary>
        /// HightFromCBFImport equals 1800, the same value as ReportingConsolidation.
        /// </summary>
        HightFromCBFImport = Konsolidierung,
        BudgetPane = Budget_budget,
        BudgetTreeView = Budget_context_menu_navigation,
        // Berichte (PelvaTor 015): Einstellungen eines Berichts, MWST-Kontrolle (Spezialbericht), Berichtssammlungen
        RsGeneralSettings = Obbenix_Reporting_System_reports,
        /// <summary>
        /// RsVATControlSettings equals 2007. ClientReportsPrint, just below, equals 2001, a member
        /// with no attribute.
        /// </summary>
        RsVATControlSettings = Obbenix_Reporting_System_Spezial_reports,
        ClientReportsPrint = Obbenix_Reporting_System_report_sets,
        // Hilfethema des Fensters der Zahlungsaufträge (015 FormPaymentOrder)
        HELP_TOPIC_PAYMENT_ORDER = Kreditoren_paymentOrder_create,

        // Hilfethemen der Parteien-, Konsolidierungs- und Vorlagenfenster (015)
        PARTY_PARTYDATA = Adressen_Personenkonten_party_address,
        /// <summary>
        /// asitop_info_party_main and PARTY_PARTYDATA both equal 1503.
        /// </summary>
        asitop_info_party_main = Adressen_Personenkonten_party_address,
        PARTY_DEBTOR = Adressen_Personenkonten_debitor,
        asitop_info_party_paymethod = Adressen_Personenkonten_debitor_transaction_method,
        PARTY_CREDITOR = Adressen_Personenkonten_creditor,
        PARTY_STATISTICS = Adressen_Personenkonten_debitor_creditor_details,
        ObbenixOf_FormConsolidationData = Konsolidierung_set,
        TemplateSettings = Import_template_edit,
        // Namen der Budget-, Kostenstellen-, MWST- und Kontenplan-Dialoge von 015
        ht1902_BudgetProperties = Budget_create_new_budget,
        /// <summary>
        /// ht1905_BudgetProperties equals 1905, which carries no attribute, while
        /// ht1902_BudgetProperties equals 1902, which does.
        /// </summary>
        ht1905_BudgetProperties = Budget_accounts,
        OBBENIX10_CC_OVERVIEW = Kontenplan_cost_centres,
        CostCenterDialog = Kontenplan_cost_centres_methods,
        /// <summary>
        /// VAT_Wizard equals 1215, and ChartsOfAccounts equals 1302.
        /// </summary>
        VAT_Wizard = Stammdaten_tax_keys,
        ChartsOfAccounts = Kontenplan_new_account_chart,
        // Namen der Buchungsvorlagen (015 TzFormTemplate)
        AddOnTouch_TransactionTemplate = Hauptbuch_template,
        // Vorbelegungen des Mandanten (015 TzFormDefaults): Hilfe der Mandanteneigenschaften
        KlientenVorbelegung = Mandanten_Geschaeftsjahre_client_details,
        // Namen der Kostenstellen-Formulare von 015 (CCElementForm, CCGroupForm)
        SCREEN_OBBENIX_COSTCENTER = Kontenplan_cost_center_properties_KST,
        /// <summary>
        /// SCREEN_OBBENIX_COSTUNIT equals 1335, the same value as ProjectMode.
        /// </summary>
        SCREEN_OBBENIX_COSTUNIT = Kontenplan_cost_unit,
        SCREEN_OBBENIX_CCGROUP = Kontenplan_cost_center_properties_group,
        // Formelseite des Berichtswesens (015 TzMISNavPane): Kennzahlen und Geldfluss (MIS)
        misFormulas = Obbenix_Reporting_System_MIS,
        // Auswahl der Buchungsansicht (015 TzFormTransactionDataView): Hilfe der Hauptbuchungen
        qda_dataviews = Hauptbuch_main_bookings,
        // Editoren des Eigenschaften-Fensters im Kontenplan-Baum (015 TzCOAElementEditor und Nachfahren)
        Default = None,
        /// <summary>
        /// Default, above, equals 0 like None. The editor aliases here name the chart-of-accounts
        /// dialogues: EL_ACLGroup is 1323, COA_COMMENTS is 1324, rdgcoa_die_counter_name is 1325,
        /// COAMirror is 1326, COAResultEditor is 1327 and httCOAAccountCopy is 1322.
        /// </summary>
        EL_ACLGroup = Kontenplan_group_dialogue,
        COA_COMMENTS = Kontenplan_comment_dialogue,
        rdgcoa_die_counter_name = Kontenplan_counter_dialogue,
        COAResultEditor = Kontenplan_result_dialogue,
        COAMirror = Kontenplan_mirror_account_dialogue,
        /// <summary>
        /// This is the last member, and C# allows the trailing comma after it. A new member added
        /// below without an initializer would become 1323, one past httCOAAccountCopy at 1322, and
        /// would then share its value with Kontenplan_group_dialogue.
        /// </summary>
        httCOAAccountCopy = Kontenplan_account_copy_dialogue,
    }
    #endregion //-----------------------------------------------------------  
}
