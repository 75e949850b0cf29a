/*
 * Converts one source accounting database, read through AlibabaMandant sessions, into TzDataRow
 * records that are handed to the inherited InsertRow; ThreadMethod starts the work on the parser
 * thread. ParseSesam fixes the order of steps. Fiscal year and VAT setup, banks, currencies, bank
 * accounts, number ranges, pay terms, parties and client info come first. Then come the chart of
 * accounts and the creditor and debtor records, and last the transactions, invoices and VAT
 * groups, because each later step resolves keys that earlier steps recorded. Source keys map to
 * integer IDs from one shared nextId sequence, kept in many Hashtables. The paired "pre" tables
 * hold IDs handed out for objects referenced before they exist, and the code that later creates
 * those objects takes the same IDs over. Which side, creditor or debtor, a step works on depends
 * on which session CurrentMandant holds at that moment.
 */
namespace ATM {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using TelbeNix;
    using IxtaVik;

    /// <summary>
    /// One instance carries the whole state of an import run in its fields. Start itself resets
    /// only the static Cancelled flag, so the mapping tables below are filled once per instance and
    /// are not cleared between runs by code in this class.
    /// </summary>
    public class TzSesamParser : TzParser {
        #region Private Constants

        // Alibaba struktur types
        private const Int32 STRUKTUR_TYP_GROUP = 0;
        /// <summary>
        /// Values of AlibabaStruktur.Typ. importStruktur and determineInvalidStrukturs both fold
        /// Typ 8 into STRUKTUR_TYP_KONTO before any comparison, so a Typ 8 node is handled exactly
        /// like an account node.
        /// </summary>
        private const Int32 STRUKTUR_TYP_KONTO = 3;
        /// <summary>
        /// Mirror and copy nodes only reference an account. determineInvalidStrukturs marks them
        /// invalid when the Konto is missing, is a cost center (Konto.Typ above 3), or has no
        /// STRUKTUR_TYP_KONTO node of its own.
        /// </summary>
        private const Int32 STRUKTUR_TYP_ACCOUNTMIRROR = 4;
        /// <summary>
        /// Counter nodes are registered by KeyId in curCoaObjects.counterIDs while the tree is
        /// built; importZaehlerReference later needs that entry to resolve Zaehler1 and Zaehler2,
        /// and throws if it is missing.
        /// </summary>
        private const Int32 STRUKTUR_TYP_COUNTER = 5;
        private const Int32 STRUKTUR_TYP_RESULT = 6;
        private const Int32 STRUKTUR_TYP_COMMENT = 7;
        /// <summary>
        /// Treated like STRUKTUR_TYP_ACCOUNTMIRROR: the tree item points at an account found by
        /// KeyId through accountIDs or a reserved ID in preAccountIDs, and the node gets the
        /// AccountCopy tree type.
        /// </summary>
        private const Int32 STRUKTUR_TYP_ACCOUNTCOPY = 10;
        // Alibaba buchung types
        private const Int32 BUCHUNG_TYP_NORMAL = 0;
        /// <summary>
        /// Compared against both Buchung.Typ and Buchung.TypTrans. Only rows whose Typ is NORMAL,
        /// COSTCENTER or VAT become postings; a TypTrans of COSTCENTER or TAX only sets the
        /// IsCostCenterOrTax flag on the posting row.
        /// </summary>
        private const Int32 BUCHUNG_TYP_COSTCENTER = 1;
        private const Int32 BUCHUNG_TYP_TAX = 2;
        private const Int32 BUCHUNG_TYP_VAT = 3;

        #endregion

        #region Private Fields

        /// <summary>
        /// Start date read from the administrator session; it becomes the default start of a newly
        /// created VAT period and the creation date of every imported chart of accounts.
        /// </summary>
        private DateTime clientCreationDate;

        /// <summary>
        /// ID of the single fiscal year row; transactions, number ranges and the budget all point
        /// at it, so it is drawn before any of them are written.
        /// </summary>
        private Int32 curFiscalYearId;
        /// <summary>
        /// Unlike the other area IDs, 0 here means "not created yet". It is set the first time a
        /// WurzelTyp 3 node is processed, possibly from an ID already reserved in preAddAccAreaID.
        /// </summary>
        private Int32 addAccAreaID = 0;

        /// <summary>
        /// Only the first entry is read; ParseSesam logs every session into that database name.
        /// </summary>
        public String[] dataBases;

        /// <summary>
        /// Static, so every parser instance in the process shares it; Start clears it and Abort
        /// sets it.
        /// </summary>
        public static Boolean Cancelled = false;

        private readonly ArrayList groups;

        // initial hashtable capacity for different cases
        private const Int32 init_hash_small = 30;
        /// <summary>
        /// These are only starting capacities for Hashtables; the tables grow past them as needed.
        /// </summary>
        private const Int32 init_hash_medium = 150;
        private const Int32 init_hash_large = 1000;

        /// <summary>
        /// Built lazily the first time an account with a non-zero budget is imported, as the first
        /// day of each month of the fiscal year. Its Count divides every account's annual budget,
        /// so it must not change after the first budget rows are written.
        /// </summary>
        private IList curDbBudgetDates = null;

        /// <summary>
        /// Bookkeeping of the chart currently being imported. ImportCOA swaps it per chart, and
        /// generateCoaItemId, getCompareFid, importZaehlerReference and importStruktur read it, so
        /// those calls are only meaningful inside the loop over charts.
        /// </summary>
        private CoaObjects curCoaObjects = null;

        /// <summary>
        /// Points at pkKrediIDs or pkDebiIDs; ParseSesam sets it together with CurrentMandant
        /// before each ImportPK call, so PK numbers of the two sides never collide.
        /// </summary>
        private Hashtable pkIDs = null;
        /// <summary>
        /// Taken from the debtor session. ImportInvoice compares invoice dates against this range
        /// to decide which invoices must be linked to a posting and which are carried in as opening
        /// balances.
        /// </summary>
        private DateTime fyDateFrom;
        private DateTime fyDateUntil;

        /// <summary>
        /// The session most steps read from. The creditors property compares it with
        /// mandantCreditor, so switching it changes the person role, the invoice map and the pay
        /// method map used by later calls.
        /// </summary>
        private AlibabaMandant CurrentMandant = null;
        /// <summary>
        /// Both sessions are logged into the same database with the administrator password;
        /// ParseSesam's finally block logs them out and nulls them, even when the import fails.
        /// </summary>
        private AlibabaMandant mandantCreditor = null;
        private AlibabaMandant mandantDebtor = null;

        // fields added for vat period convertion
        private Int32 lastId = 1;
        /// <summary>
        /// VAT period start date to VAT period ID, written only by putVatPeriod. ParseVAT tries
        /// each date when converting a code, and CheckVatGroupAfter runs once per key. Adding the
        /// same date twice throws.
        /// </summary>
        private IDictionary<DateTime, Int32> dictDateVatPeriod = new Dictionary<DateTime, Int32>();
        /// <summary>
        /// Upper-case VAT code to the template VatRate rows whose period survived fiscal-year
        /// trimming. Their VatPeriodFID is already rewritten to the newly drawn period IDs.
        /// </summary>
        private IDictionary<String, List<TzDataRow>> dictVatRates = new Dictionary<String, List<TzDataRow>>();
        /// <summary>
        /// Set only for ExpansionClient imports that create a new VAT period; it makes ParseSesam
        /// show a dialog for the period start date.
        /// </summary>
        private Boolean toAskUserForVATPeriodStartDate = false;

        /// <summary>
        /// Created in ParseSesam before any VAT work; it converts source VAT codes and supplies
        /// descriptions, dates and VAT groups.
        /// </summary>
        private TzVATConverter VATConverter = null;
        private TzCurrencyConverter CurrencyConverter = null;

        /// <summary>
        /// Starts as Ask. Once the user ticks ApplySelection in the dialog shown by putAccount, the
        /// answer is stored here and reused for every later account without asking again.
        /// </summary>
        private TzAskAccountCurrencyConvertType askAccountCurrencyConvertType = TzAskAccountCurrencyConvertType.Ask;

        /// <summary>
        /// KeyNr to the arguments importStruktur needs for that node: previous sibling ID, whether
        /// the branch is still imported, the parent's compare FID and whether the node was reached
        /// as son or brother. Recreated for each chart; ParseForBruderAndSohnLinks adds entries as
        /// it discovers linked nodes.
        /// </summary>
        private Dictionary<Int32, TzCOAItemPropeties> ht_SohnBruderID_Properties;
        /// <summary>
        /// Guards GetPartyPaytermFID so the default pay terms from the host client are loaded and
        /// inserted at most once.
        /// </summary>
        private Boolean loadedDefaultPayterm;

        /// <summary>
        /// Account area IDs for root nodes with WurzelTyp 1 and 2; they stay -1 until such a root
        /// is met, and tree items under the root copy whichever value is current.
        /// </summary>
        private Int32 accAreaID1 = -1;
        private Int32 accAreaID2 = -1;
        /// <summary>
        /// A counter separate from nextId, starting at 1 and advanced by putCounterDetail only.
        /// </summary>
        private Int32 counterDetID = 1;
        /// <summary>
        /// Set by putCOA when the master chart (source id 0) is written.
        /// </summary>
        private Int32 masterCoaFID = -1;
        /// <summary>
        /// ID reserved for the WurzelTyp 3 account area when a tree item needs it before the area
        /// row exists; the branch that creates the area takes this ID over.
        /// </summary>
        private Int32 preAddAccAreaID = -1;
        /// <summary>
        /// -1 until the first account with a budget creates the single budget row.
        /// </summary>
        private Int32 budgetID = -1;

        /// <summary>
        /// Trimmed root-node name to account area ID, so two roots with the same name share one
        /// area.
        /// </summary>
        private Hashtable accAreasNames = new Hashtable(30);
        /// <summary>
        /// Currency FID to its currency row, filled by putCurrency. Posting, payment and pay method
        /// code read rates and ISO codes from these rows, and setCurrencyNotZero edits them in
        /// place.
        /// </summary>
        private Hashtable ht_CurrencyID_Currency = new Hashtable(30);
        private ArrayList costcenterslinks = new ArrayList();
        private ArrayList costcenters = new ArrayList();
        /// <summary>
        /// Leading words that ImportPK treats as a title rather than a first name when it splits a
        /// contact person's name.
        /// </summary>
        private ArrayList titles = new ArrayList();
        /// <summary>
        /// Account FID to account row, filled by putAccount; posting import reads each account's
        /// currency from here.
        /// </summary>
        private Hashtable ht_AccountID_Account = new Hashtable(150);
        /// <summary>
        /// First bank account row per ledger account FID; payment import uses it to attach a
        /// payment run to attribution payments.
        /// </summary>
        private Hashtable ht_AccFID_rows_BankAccount = new Hashtable();
        /// <summary>
        /// Accounts written with the money-account flag, which importStruktur sets for numeric
        /// codes 1000 to 1080. Payment analysis uses membership to pick the bank-side posting.
        /// </summary>
        private Hashtable ht_AccountID_MoneyAccount = new Hashtable();
        /// <summary>
        /// Account FID to every tree row that points at it, so mirror and result items can borrow
        /// or lend names in putCOAItem.
        /// </summary>
        private Hashtable ht_AccFID_rows_CoaTreeView = new Hashtable(1000);
        /// <summary>
        /// Tree rows of the current chart, buffered instead of inserted. putCOAItem may still edit
        /// earlier rows while later nodes arrive; ImportCOA inserts them all once the chart is done
        /// and clears the table for the next chart.
        /// </summary>
        private Hashtable ht_CoaTreeViewID_row_CoaTreeView = new Hashtable(1000);
        /// <summary>
        /// VAT rate rows held back while accounts are being imported, keyed by their account FID.
        /// putAccount inserts them as default rates for asset accounts; ImportCOA inserts whatever
        /// is left.
        /// </summary>
        private Hashtable ht_accFID_vatRowRate = new Hashtable(30);
        /// <summary>
        /// PK number to pay method FID, filled by ImportPK; ImportInvoice takes the invoice's pay
        /// method from here.
        /// </summary>
        private Hashtable ht_PayMethods_Creditor = new Hashtable(30);
        private Hashtable ht_PayMethods_Debtor = new Hashtable(30);
        /// <summary>
        /// Party IDs that already have a creditor record; a second PK for the same party then only
        /// adds a pay method, with no new contact person or creditor row.
        /// </summary>
        private ArrayList ar_PartyIDsWithCreditors = new ArrayList(30);
        /// <summary>
        /// The debtor counterpart of ar_PartyIDsWithCreditors.
        /// </summary>
        private ArrayList ar_PartyIDsWithDebtors = new ArrayList(30);
        /// <summary>
        /// Nominal account area ID to the first Group item placed in it. The value stays null until
        /// that first group arrives, and putCOAItem gives that group a page break.
        /// </summary>
        private Hashtable listAccountAreasNominal = new Hashtable();
        /// <summary>
        /// KeyIds of structure nodes that were not imported; importZaehlerReferences skips any node
        /// whose own id or counter id is listed here.
        /// </summary>
        private List<String> list_coaElementsIgnoredIDs = new List<String>();
        /// <summary>
        /// KontoNr to carried balances in base and foreign currency, read through the creditor
        /// session; only non-zero balances are kept.
        /// </summary>
        private Hashtable accountVortrags = new Hashtable();
        /// <summary>
        /// Source chart id to the target chart ID.
        /// </summary>
        private Hashtable coaIDs = new Hashtable(30);
        /// <summary>
        /// accountIDs holds KontoNr to account FID for accounts already written. preAccountIDs
        /// holds IDs reserved for accounts referenced before they exist. kontoNrs collects source
        /// account codes that became neither an account nor a cost center.
        /// </summary>
        public Hashtable accountIDs = new Hashtable(150);
        public IList kontoNrs = new ArrayList(150);
        public Hashtable preAccountIDs = new Hashtable(150);
        /// <summary>
        /// Source chart id to its CoaObjects, so a chart met twice continues with the same
        /// bookkeeping.
        /// </summary>
        private Hashtable coaObjects = new Hashtable(30);
        /// <summary>
        /// BankId to bank FID; it also receives banks copied from another client.
        /// </summary>
        private Hashtable bankstammIDs = new Hashtable(1000);
        /// <summary>
        /// Currency code after conversion to currency FID.
        /// </summary>
        private Hashtable currencyIDs = new Hashtable(1000);
        /// <summary>
        /// Converted VAT code to VAT FID; GetVatID resolves codes through this table.
        /// </summary>
        private Hashtable steuerIDs = new Hashtable(30);
        /// <summary>
        /// Address ID to party FID.
        /// </summary>
        private Hashtable adresseIDs = new Hashtable(150);
        /// <summary>
        /// BankNr to bank account FID.
        /// </summary>
        private Hashtable bankIDs = new Hashtable(1000);
        /// <summary>
        /// Pay term id to pay term FID.
        /// </summary>
        private Hashtable zahlbedIDs = new Hashtable(150);
        /// <summary>
        /// PK number to creditor FID and PK number to debtor FID; ImportPK writes into whichever
        /// one pkIDs points at.
        /// </summary>
        private readonly Hashtable pkKrediIDs = new Hashtable(1000);
        private readonly Hashtable pkDebiIDs = new Hashtable(1000);
        /// <summary>
        /// Client currency, set in putClientInfo. Accounts, postings and payments compare
        /// currencies against it, which is why ParseSesam writes the client info before importing
        /// the chart.
        /// </summary>
        private Int32 CurrencyFID = -1;
        /// <summary>
        /// Default country, chosen in putClientInfo from the client's zip prefix or "CH"; deferred
        /// parties receive it.
        /// </summary>
        private Int32 CountryFID = -1;
        /// <summary>
        /// Default language; putClientInfo falls back to code "D".
        /// </summary>
        private Int32 LanguageFID = -1;
        /// <summary>
        /// Code to ID for every country and language written, so putClientInfo can reuse them.
        /// </summary>
        private Hashtable hashCountryCode_ByIDs = new Hashtable();
        private Hashtable hashLanguageCode_ByIDs = new Hashtable();
        /// <summary>
        /// Per side, OPNr to invoice guid. Payment import decides the debtor role by whether an
        /// invoice guid is found in debInvoiceIDs.
        /// </summary>
        private Hashtable debInvoiceIDs = new Hashtable();
        private Hashtable creInvoiceIDs = new Hashtable();
        /// <summary>
        /// Party rows held back because they had no country while the Client table is imported;
        /// putClientInfo fills the default country and inserts them.
        /// </summary>
        private ArrayList partiesWithEmptyCountry = new ArrayList();
        /// <summary>
        /// Invoice guid to party FID, recorded only for invoices linked to a posting; payment
        /// analysis reads the party from here.
        /// </summary>
        private Hashtable InvoiceParty = new Hashtable();
        /// <summary>
        /// Every BelegNr already handled, whether imported or rejected, so the other Buchung rows
        /// of the same document do not start a second pass.
        /// </summary>
        private ArrayList parsedTransactions = new ArrayList();

        /// <summary>
        /// Whether VAT periods, rates and period groups are created; set per import kind at the
        /// start of ParseSesam.
        /// </summary>
        private Boolean createVATPeriod = true;
        private readonly List<TzCostCenterDataRow> list_CostCenterFolders = new List<TzCostCenterDataRow>();

        /// <summary>
        /// Default pay term IDs taken from the host client; each stays -1 until GetPartyPaytermFID
        /// loads them.
        /// </summary>
        private Int32 defaultDebtorPayTermID = -1;
        private Int32 defaultCreditorPayTermID = -1;

        /// <summary>
        /// Cost center code to final cost center ID, with preCostcenterIDs holding IDs reserved
        /// before the cost center itself is written.
        /// </summary>
        public Hashtable costcenterIDs = new Hashtable(30);
        public Hashtable preCostcenterIDs = new Hashtable(30);
        /// <summary>
        /// One instance shared by all charts, unlike curCoaObjects, so a cost center or folder met
        /// in several charts is written once and keeps one ID.
        /// </summary>
        private CoaObjects curCostCenterObjects = new CoaObjects();

        #endregion

        #region Nested Types

        /// <summary>
        /// Per-chart bookkeeping. strukturCtvIds maps KeyNr to tree item ID and preStrukturCtvIds
        /// holds IDs reserved ahead of creation. counterIDs maps counter KeyId to its tree item.
        /// The remaining lists record invalid nodes and nodes whose counter details are done.
        /// </summary>
        private class CoaObjects {
            public Hashtable strukturCtvIds = new Hashtable(150);
            public Hashtable preStrukturCtvIds = new Hashtable(150);
            public Hashtable counterIDs = new Hashtable(30);
            public IList invalidStrukturNrs = new ArrayList(30);
            public IList importedCounterDetails = new ArrayList(30);
            public IList ignoredBranches = new ArrayList();

            public CoaObjects() {
            }
        }

        /// <summary>
        /// Carried balance of one account, in base currency and in foreign currency.
        /// </summary>
        private class Vortrag {
            public Decimal vortrag;
            public Decimal vortragFW;

            public Vortrag(Decimal _vortrag, Decimal _vortragFW) {
                vortrag = _vortrag;
                vortragFW = _vortragFW;
            }
        }

        /// <summary>
        /// Arguments that a parent or earlier sibling passes on to a node importStruktur has not
        /// reached yet. PrevID is the tree item to place after, and NotIgnoredBranch says whether
        /// the branch is imported. ParentCompareFID is the compare target inherited from the
        /// parent.
        /// </summary>
        private class TzCOAItemPropeties {
            public Boolean NotIgnoredBranch;
            public Boolean IsSohn;
            public Int32 PrevID = -1;
            public Int32 ParentCompareFID = -1;

            public TzCOAItemPropeties(Int32 PrevID, Boolean NotIgnoredBranch, Int32 ParentCompareFID, Boolean isSohn) {
                this.PrevID = PrevID;
                this.NotIgnoredBranch = NotIgnoredBranch;
                this.ParentCompareFID = ParentCompareFID;
                this.IsSohn = isSohn;
            }
        }

        /// <summary>
        /// Why ImportInvoice was called. Empty means from the open item list without a posting;
        /// Transaction means from a posting marked as first book value; Payment means from a later
        /// matching posting.
        /// </summary>
        internal enum InvoiceLinkType { Empty = 0, Transaction = 1, Payment = 2 }
        /// <summary>
        /// Ask shows a dialog per foreign-currency income or expense account; the other two values
        /// apply a remembered answer.
        /// </summary>
        private enum TzAskAccountCurrencyConvertType { Ask = 0, ConvertToDefault = 1, DontConvert = 2 }
        /// <summary>
        /// Decides which ID scheme ParseForBruderAndSohnLinks uses for the previous-sibling IDs it
        /// hands on: tree item IDs for chart items, cost center IDs otherwise.
        /// </summary>
        private enum TzCoaItemType { CoaItem = 0, CostCenterFolder = 1, CostCenter = 2 }

        #endregion

        #region Constructors and Destructor 

        /// <summary>
        /// Besides passing the settings on, fills the title list that ImportPK uses when splitting
        /// contact person names.
        /// </summary>
        public TzSesamParser(TzImportSettings settings)
            : base(settings) {
            groups = new ArrayList();

            titles.Add("Herr");
            titles.Add("Herrn");
            titles.Add("Frau");
            titles.Add("Frl.");
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Clears the shared Cancelled flag before the base class starts the run, so an earlier
        /// Abort does not carry over.
        /// </summary>
        public override void Start() {
            Cancelled = false;
            base.Start();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Runs the whole conversion first and only then the base class work.
        /// </summary>
        protected override void ThreadMethod() {
            ParseSesam();
            base.ThreadMethod();
        }

        /// <summary>
        /// Sets the shared flag before the base class aborts the run.
        /// </summary>
        public override void Abort() {
            Cancelled = true;
            base.Abort();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// True while the creditor session is active; ImportInvoice and ImportPK derive role,
        /// invoice map, pay method map and IstKredi checks from it.
        /// </summary>
        private Boolean creditors => CurrentMandant == mandantCreditor;

        /// <summary>
        /// Drives the whole conversion in a fixed order, because later steps resolve keys earlier
        /// steps stored. It opens three sessions in turn, administrator, creditor and debtor.
        /// Whatever happens, the finally block logs out both remaining sessions and calls
        /// AlibabaMandant.DoneProxy.
        /// </summary>
        private void ParseSesam() {
            try {
                // Throws when dataBases is null or empty, before any session is opened.
                String currDataBaseName = this.dataBases[0];

                // flag of using vat period. Placed here for having possibility to
                // perform our vat period logic for all import wizard kind choices
                
                switch (settings.ImportKind) {
                    case TzImportKind.NewClient:
                        this.createVATPeriod = true;
                        break;
                    case TzImportKind.ExpansionClient:
                        this.createVATPeriod = settings.IsCreateNewVATPeriod;
                        this.toAskUserForVATPeriodStartDate = settings.IsCreateNewVATPeriod;
                        break;
                    case TzImportKind.Update:
                        this.createVATPeriod = settings.TableFilter.Contains(TzTable.Client);
                        break;
                    default:
                        this.createVATPeriod = false;
                        break;
                }
                
                // These stay null on some paths. A null dtVatPeriod later means "create one VAT
                // period ourselves" instead of copying template periods.
                DataTable dtDestClient = null;
                DataTable dtVatPeriod = null;
                TzDataTable tdVatRate = null;
                DataTable dtHistCurrency = null;

                // A new client copies its VAT codes from the default client when one is set (and
                // then gets no template periods); otherwise VAT, VAT periods and VAT rates come
                // from the template file.
                if (settings.IsNewClient) {
                    if (defClientGuid != Guid.Empty) {
                        TzParserEventArgs eaClient = new TzParserEventArgs();
                        eaClient.TableEnum = TzTable.Vat;
                        eaClient.ClientGuid = defClientGuid;
                        OnNeedData(eaClient);

                        dtDestClient = eaClient.DataTable;
                    }
                    else {
                        DataSet dsTemplate = GetTemplateDataSet(
                                                                TzFilter.EmptyFilter |
                                                                TzTable.Vat |
                                                                TzTable.VatPeriod |
                                                                TzTable.VatRate
                                                                );

                        dtDestClient = dsTemplate.Tables["VAT"];
                        dtVatPeriod = dsTemplate.Tables["VatPeriod"];
                        tdVatRate = new TzDataTable(dsTemplate.Tables["VatRate"]);
                    }
                }
                else {
                    // Fill list of VAT-Codes and VAT-Periods
                    TzParserEventArgs eaDestClient = new TzParserEventArgs();
                    // For an existing client the converter maps against that client's own VAT
                    // codes, and the client's currencies are loaded for the currency converter.
                    eaDestClient.TableEnum = TzTable.Vat;
                    eaDestClient.ClientGuid = this.ClientGuid;
                    OnNeedData(eaDestClient);
                    dtDestClient = eaDestClient.DataTable;

                    // Load currencies of the destination client
                    TzParserEventArgs eaCurrency = new TzParserEventArgs();
                    eaCurrency.TableEnum = TzTable.Currency;
                    eaCurrency.ClientGuid = this.ClientGuid;
                    OnNeedData(eaCurrency);
                    dtHistCurrency = eaCurrency.DataTable;


                    // When periods are to be created for an existing client, the template tables
                    // replace the VAT table fetched just above, so conversion then runs against
                    // the template's codes.
                    if (createVATPeriod) {
                        DataSet dsTemplate = GetTemplateDataSet(
                                                               TzFilter.EmptyFilter |
                                                               TzTable.Vat |
                                                               TzTable.VatPeriod |
                                                               TzTable.VatRate
                                                               );

                        dtDestClient = dsTemplate.Tables["VAT"];
                        dtVatPeriod = dsTemplate.Tables["VatPeriod"];
                        tdVatRate = new TzDataTable(dsTemplate.Tables["VatRate"]);
                    }
                }

                // A conversion file path is passed only for the Path conversion kind; every other
                // kind gets an empty path.
                VATConverter = new TzVATConverter(settings.ImportVatConversionKind,
                                                  (settings.ImportVatConversionKind == TzImportVatConversionKind.Path)
                                                  ? settings.VatConvertPath
                                                  : String.Empty,
                                                  dtDestClient);

                // An empty path asks the currency converter for its default conversion; otherwise
                // the configured file is used.
                CurrencyConverter = new TzCurrencyConverter((settings.UseDefaultCurrencyConvert)
                                                           ? String.Empty
                                                           : settings.CurrencyConvertPath,
                                                           dtHistCurrency);

                // Clear form data
                this.clientCreationDate = DateTime.MaxValue;

                String password = String.Empty;

                // Find the earliest creation datum

                AlibabaMandant mandant = new AlibabaMandant(true);

                // The administrator session is opened with an empty password only to read the
                // stored password and the client start date, then logged out again.
                mandant.Login(currDataBaseName, AccessType.Administrator, "");
                password = mandant.Passwort;
                this.clientCreationDate = mandant.DatumAnfang;
                mandant.Logout();

                this.mandantCreditor = new AlibabaMandant(true);
                // Both working sessions use the password read above; which one is current decides
                // the creditor or debtor side of later steps.
                this.mandantCreditor.Login(currDataBaseName, AccessType.Kreditoren, password);

                this.mandantDebtor = new AlibabaMandant(true);
                this.mandantDebtor.Login(currDataBaseName, AccessType.Debitoren, password);

                // Carried balances are read through the creditor session, once for all accounts,
                // before the chart is imported.
                this.CurrentMandant = this.mandantCreditor;
                
                AlibabaObjectEnumerator ieKonto = this.CurrentMandant.GetKontos();
                while (ieKonto.MoveNext()) {
                    AlibabaKonto konto = (AlibabaKonto)ieKonto.Current;
                    String kontoCode = konto.KontoNr;
                    // An account without a number aborts the whole import, because KontoNr is the
                    // key for every account lookup.
                    if (kontoCode == null || kontoCode.Length == 0) {
                        throw new Exception(TzLocalization.CreateText(155502, "Source database contains empty Konto.KontoNr value"));
                    }

                    Decimal vortrag = konto.Vortrag;

                    // Remove before Add keeps only the last record per number, and a later record
                    // with a zero balance drops an earlier non-zero one.
                    this.accountVortrags.Remove(kontoCode);
                    if (vortrag != 0) {
                        this.accountVortrags.Add(kontoCode, new Vortrag(vortrag, konto.VortragFW));
                    }
                }

                // All following master data is read through the debtor session until ImportPK
                // switches sessions.
                this.CurrentMandant = this.mandantDebtor;

                this.curDbBudgetDates = null;

                this.fyDateFrom = this.CurrentMandant.DatumAnfang;
                this.fyDateUntil = this.CurrentMandant.DatumEnde;

                // The fiscal year ID is drawn before any VAT, bank or account IDs, so number
                // ranges and budgets can reference it.
                this.curFiscalYearId = this.nextId();

                // Spanning two calendar years gives a name of both years joined by a slash;
                // otherwise just the start year.
                String fyName = this.fyDateFrom.Year.ToString();
                if (this.fyDateFrom.Year != this.fyDateUntil.Year) {
                    fyName += "/" + this.fyDateUntil.Year.ToString();
                }

                Int32 resultAccountFID = -1;
                String resultAccountCode = this.CurrentMandant.ResultAccountCode;
                if (!String.IsNullOrEmpty(resultAccountCode)) {
                    // The three-argument getId reserves an ID in preAccountIDs if the account is
                    // not known yet. When ImportCOA later creates the account it takes that ID,
                    // which is how the check after the chart import can tell whether it exists.
                    resultAccountFID = this.getId(this.accountIDs, this.preAccountIDs, resultAccountCode);
                }

                // Built with toInsert false: the row only carries values until the chart is
                // imported and the result account is confirmed.
                TzDataRow fyRow = this.putFiscalYear(false, this.curFiscalYearId, fyName, this.fyDateFrom, this.fyDateUntil, this.fyDateFrom, this.fyDateUntil, resultAccountFID);

                if (this.toImportTable(TzTable.Vat)) {
                    AlibabaObjectEnumerator it = this.CurrentMandant.GetSteuers();

                    // The Steuer enumerator is opened before the periods are set up, but codes are
                    // only parsed after dictDateVatPeriod holds every period date.
                    if (this.createVATPeriod) {

                        if (dtVatPeriod == null) {
                            // Without template periods a single period is created, starting at the
                            // client creation date.
                            DateTime vatDate = this.clientCreationDate;

                            // The dialog lets the user choose another start; closing it without OK
                            // keeps the creation date. Either way exactly one period is written.
                            if (toAskUserForVATPeriodStartDate) {
                                using (TzFormVATPeriodNew fm = new TzFormVATPeriodNew()) {
                                    fm.dtp_VATDate.Value = vatDate;

                                    if (fm.ShowDialog() == DialogResult.OK) {
                                        vatDate = fm.dtp_VATDate.Value;
                                    }

                                }

                                this.putVatPeriod(this.nextId(), vatDate);
                            }
                            else {
                                this.putVatPeriod(this.nextId(), vatDate);
                            }

                        }
                        else {
                            // set old ID from original template VatPeriod DataTable
                            // create new ID and mapping beetweens them.
                            dtVatPeriod = TzSesamParser.GetFiscalYearPeriods(dtVatPeriod, this.fyDateFrom, this.fyDateUntil);

                            Dictionary<Int32, Int32> dictVatPeriodIDs = new Dictionary<Int32, Int32>();
                            foreach (DataRow row in dtVatPeriod.Rows) {
                                Int32 nextID = this.nextId();

                                this.putVatPeriod(nextID, (DateTime)row["dateFrom"]);
                                dictVatPeriodIDs.Add((Int32)row["vatPeriodID"], nextID);
                            }

                            // Template VAT ID to upper-case code; a repeated vatID in the template
                            // would make Add throw.
                            Dictionary<Int32, String> dictVatCodes = new Dictionary<Int32, String>();

                            foreach (DataRow row in dtDestClient.Rows) {
                                dictVatCodes.Add((Int32)row["vatID"], ((String)row["code"]).ToUpper());
                            }

                            // Only rates whose period survived trimming are kept. Their period FID
                            // is rewritten in place to the new ID and they are grouped by VAT code
                            // for ParseVAT.
                            foreach (TzDataRow row in tdVatRate.Rows) {
                                if (dictVatPeriodIDs.ContainsKey(row[TzVATRateFilter.VatPeriodFID].IntValue)) {
                                    List<TzDataRow> list_vatRows;
                                    String vatCode = dictVatCodes[row[TzVATRateFilter.VatFID].IntValue];
                                    if (!this.dictVatRates.TryGetValue(vatCode, out list_vatRows)) {
                                        list_vatRows = new List<TzDataRow>();
                                        this.dictVatRates.Add(vatCode, list_vatRows);
                                    }
                                    row[TzVATRateFilter.VatPeriodFID].Value = dictVatPeriodIDs[row[TzVATRateFilter.VatPeriodFID].IntValue];

                                    list_vatRows.Add(row);
                                }
                            }
                        }
                    }

                    // ParseVAT appends the rate rows for new VAT codes here instead of inserting
                    // them.
                    List<TzDataRow> list_vatRates = new List<TzDataRow>();
                    while (it.MoveNext()) {
                        AlibabaSteuer steuer = (AlibabaSteuer)it.Current;
                        this.ParseVAT(steuer, list_vatRates);
                    }

                    // Without account import the rates go in at once. Otherwise they wait in
                    // ht_accFID_vatRowRate, keyed by account FID, so putAccount can mark those of
                    // asset accounts as default.
                    foreach (TzDataRow vatRate in list_vatRates) {
                        if (!this.toImportTable(TzTable.Account)) {
                            this.InsertRow(vatRate);
                        }
                        else {
                            ArrayList rows;
                            if (!this.ht_accFID_vatRowRate.ContainsKey(vatRate[TzVATRateFilter.AccountFID].IntValue)) {
                                rows = new ArrayList();
                                this.ht_accFID_vatRowRate.Add(vatRate[TzVATRateFilter.AccountFID].IntValue, rows);
                            }
                            else {
                                rows = (ArrayList)this.ht_accFID_vatRowRate[vatRate[TzVATRateFilter.AccountFID].IntValue];
                            }

                            rows.Add(vatRate);
                        }
                    }
                }

                if (this.toImportTable(TzTable.Bank)) {
                    Boolean importOrSkip = true;
                    AlibabaObjectEnumerator ie = null;
                    // Any failure to open the bank master list is read as "the source has no
                    // banks".
                    try {
                        ie = this.CurrentMandant.GetBankstamms();
                    }
                    catch (ThreadAbortException) {
                        throw;
                    }
                    catch {
                        // if exception happens it means, there was no banks in the source and we have to choose as destination GL client to import data
                        if (!settings.IsNewClient) {
                            TzParserEventArgs ea = new TzParserEventArgs();
                            ea.TableEnum = TzTable.Client;
                            OnNeedData(ea);

                            if (ea.DataTable != null) {
                                // Choosing no client (ClientFID -1) switches the run to a GL
                                // import and skips banks; choosing a client copies that client's
                                // banks with new IDs.
                                using (TzFormTypeImportChoose frmClient = new TzFormTypeImportChoose(ea.DataTable)) {
                                    if (frmClient.ShowDialog() == DialogResult.OK) {
                                        if (frmClient.ClientFID == -1) {
                                            this.settings.IsGLImport = true;
                                            importOrSkip = false;
                                        }
                                        else {
                                            TzParserEventArgs ea1 = new TzParserEventArgs();
                                            ea1.TableEnum = TzTable.Bank;
                                            ea1.ClientGuid = frmClient.ClientGuid;
                                            OnNeedData(ea1);

                                            if (ea1.DataTable != null) {
                                                foreach (DataRow row in ea1.DataTable.Rows) {
                                                    TzBankDataRow rowBank = new TzBankDataRow();
                                                    rowBank.Import(row, false);

                                                    Int32 id = this.nextId();
                                                    String code = rowBank[TzBankFilter.Code].StringTrimValue;

                                                    this.putBank(id, code,
                                                                rowBank[TzBankFilter.Name].StringTrimValue,
                                                                rowBank[TzBankFilter.Address].StringTrimValue,
                                                                rowBank[TzBankFilter.PostAddress].StringTrimValue,
                                                                rowBank[TzBankFilter.City].StringTrimValue,
                                                                rowBank[TzBankFilter.BankPC].StringTrimValue,
                                                                rowBank[TzBankFilter.Swift].StringTrimValue,
                                                                rowBank[TzBankFilter.ZipCode].StringTrimValue);

                                                    // Hashtable.Add throws if two copied banks share a
                                                    // code.
                                                    this.bankstammIDs.Add(code, id);
                                                }
                                                importOrSkip = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Reached when no choice led anywhere: new client, no client list, dialog
                        // cancelled, or the chosen client returned no banks.
                        if (importOrSkip) {
                            throw new Exception(TzLocalization.CreateText(150178, "Probably there is no Banks in Alibaba. Please choose 'Gl Client' in Import Wizard!"));
                        }
                    }

                    if (importOrSkip) {
                        while (ie.MoveNext()) {
                            AlibabaBankstamm bankStamm = (AlibabaBankstamm)ie.Current;

                            String bankStammID = bankStamm.BankId;
                            // Banks without an id are skipped, and a repeated id keeps the first
                            // record.
                            if (bankStammID != null && bankStammID.Length != 0) {
                                Int32 id = this.getId(this.bankstammIDs, bankStammID);

                                if (id == -1) {
                                    id = this.nextId();

                                    String zipCode = string.Empty;
                                    String city = bankStamm.Text4;
                                    String swift = bankStamm.Swift;

                                    // Text4 is split into zip and city only when it starts with a
                                    // digits-only token of at least two characters followed by a
                                    // space. Example: "1234 Town" gives zip "1234" and city
                                    // "Town"; "A1 Town" stays whole as the city.
                                    Int32 index = city.IndexOf(' ');
                                    if (index > 1) {
                                        Char[] str = city.ToCharArray(0, index);
                                        Boolean test = true;
                                        foreach (Char c in str) {
                                            if (!Char.IsNumber(c)) {
                                                test = false;
                                                break;
                                            }
                                        }

                                        if (test) {
                                            zipCode = city.Substring(0, index);
                                            city = city.Remove(0, index + 1);
                                        }
                                    }

                                    this.putBank(id, bankStammID,
                                                    bankStamm.Text1,
                                                    bankStamm.Text2,
                                                    bankStamm.Text3,
                                                    city,
                                                    bankStamm.BankKonto,
                                                    swift,
                                                    zipCode);

                                    this.bankstammIDs.Add(bankStammID, id);
                                }
                            }
                        }
                    }
                }

                if (this.toImportTable(TzTable.Currency)) {
                    AlibabaObjectEnumerator ie = this.CurrentMandant.GetWaehrungs();
                    while (ie.MoveNext()) {
                        AlibabaWaehrung waehrung = (AlibabaWaehrung)ie.Current;
                        String currencyID = waehrung.ID;


                        // Codes are converted first, so two source currencies mapping to the same
                        // code produce one currency; a code converted to null or empty is skipped.
                        currencyID = this.CurrencyConverter.GetCurrencyConverted(currencyID,
                                                                                 settings.IsCurrencyConvert);

                        if (currencyID != null && currencyID.Length != 0) {
                            Int32 id = this.getId(this.currencyIDs, currencyID);

                            if (id == -1) {
                                id = this.nextId();

                                Decimal rate = (Decimal)waehrung.Kurs;
                                Decimal unit = (Decimal)waehrung.Einheit;

                                String accountCode = waehrung.Konto;
                                Int32 accountFID = -1;
                                if (accountCode != null && accountCode.Length != 0) {
                                    // A linked account is only reserved when the chart is
                                    // imported; the reserved ID is later taken over by the account
                                    // row.
                                    if (this.toImportTable(TzTable.Coa) || this.toImportTable(TzTable.CoaTreeView)) {
                                        accountFID = this.getId(this.accountIDs, this.preAccountIDs, accountCode);
                                    }
                                }

                                this.putCurrency(id, currencyID, currencyID, currencyID, rate, unit, accountFID);
                                this.currencyIDs.Add(currencyID, id);
                            }
                        }
                    }

                    // without any currency in the source the client gets CHF
                    if (this.currencyIDs.Count == 0) {
                        // The fallback currency gets rate 1 and unit 1 and no linked account.
                        Int32 id = this.nextId();
                        this.putCurrency(id, "CHF", "CHF", "CHF", Decimal.One, Decimal.One, -1);
                        this.currencyIDs.Add("CHF", id);
                    }
                }

                if (this.toImportTable(TzTable.BankAccount)) {
                    AlibabaObjectEnumerator ie = this.CurrentMandant.GetBanks();
                    while (ie.MoveNext()) {
                        AlibabaBank bank = (AlibabaBank)ie.Current;
                        string bankNrID = bank.BankNr;

                        // A BankNr already seen keeps its first bank account.
                        Int32 id = this.getId(this.bankIDs, bankNrID);
                        if (id == -1) {
                            // Source bank types 1 and 3 both map to Checking, 2 to Savings and 0
                            // to NA; any other value aborts the import.
                            Int32 bankAccountTypeFID = bank.Typ;
                            if (bankAccountTypeFID == 0) {
                                bankAccountTypeFID = (Int32)TzBankAccountType.NA;
                            }
                            else if (bankAccountTypeFID == 1) {
                                bankAccountTypeFID = (Int32)TzBankAccountType.Checking;
                            }
                            else if (bankAccountTypeFID == 2) {
                                bankAccountTypeFID = (Int32)TzBankAccountType.Savings;
                            }
                            else if (bankAccountTypeFID == 3) {
                                bankAccountTypeFID = (Int32)TzBankAccountType.Checking;
                            }
                            else {
                                throw new Exception(TzLocalization.CreateText(155503, "Unknown Bank.Typ value {0}", bankAccountTypeFID));
                            }
                            String bankID = bank.BankId;

                            // Stays -1 when the bank master entry is unknown; the account ID is
                            // reserved in preAccountIDs if the account does not exist yet.
                            Int32 bankFID = this.getId(this.bankstammIDs, bankID);

                            Int32 accountFID = this.getId(this.accountIDs,this.preAccountIDs, bank.KontoNr);

                            id = this.nextId();
                            String accountNum = bank.BankKonto;
                            String name = bank.BankNr;

                            String iban = bank.iban;

                            this.putBankAccount(id, accountFID, bankFID, bankAccountTypeFID, accountNum, name, iban, 0);
                            this.bankIDs.Add(bankNrID, id);
                        }
                    }
                }

                if (this.toImportTable(TzTable.NumRange)) {
                    AlibabaObjectEnumerator ie = this.CurrentMandant.GetNummernkreises();
                    // Any exception while reading ranges ends this section without failing the
                    // import; ranges written before the exception stay.
                    try {
                        Int32 lastUsedBelegNr = this.CurrentMandant.LetzteBlgNrLesen("");

                        while (ie.MoveNext()) {
                            AlibabaNummernkreis nummernKreis = (AlibabaNummernkreis)ie.Current;

                            String kreisID = nummernKreis.KreisID;
                            Int32 currentNumber = nummernKreis.BelegNr;
                            Int32 id = this.nextId();

                            // The range whose current number equals the last used document number
                            // becomes the default range.
                            this.putNumberRange(id, kreisID, currentNumber, currentNumber == lastUsedBelegNr);
                        }
                    }
                    catch { }
                }

                if (this.toImportTable(TzTable.PayTerm) || this.toImportTable(TzTable.ReminderFee)) {
                    AlibabaObjectEnumerator ie = this.CurrentMandant.GetZahlbeds();

                    Boolean b = true; // there is single set of reminder fees, so insert them once
                    while (ie.MoveNext()) {
                        AlibabaZahlbed zahlbed = (AlibabaZahlbed)ie.Current;
                        String zahlbedID = zahlbed.ID;

                        // Pay terms with an id already seen are skipped entirely, including their
                        // reminder fees and discount tiers.
                        if (!this.zahlbedIDs.ContainsKey(zahlbedID)) {

                            // Reminder levels 1 to 4 are taken from the first new pay term only,
                            // because b is cleared after it.
                            if (b) {
                                // insert reminder fees
                                for (Int32 i = 1; i < 5; i++) {
                                    this.putReminderFee(this.nextId(), zahlbed.MahnTage(i), zahlbed.MahnGebuer(i), i);
                                }
                            }

                            // The ID is registered before the row is written so later PKs and
                            // invoices can resolve the pay term by id.
                            Int32 zahlbedFID = this.nextId();
                            this.zahlbedIDs.Add(zahlbedID, zahlbedFID);

                            this.putPayTerm(zahlbedFID,
                                            zahlbedID,
                                            zahlbed.Text,
                                            zahlbed.TageNetto);

                            // Two discount tiers; Skonto holds a fraction, so 0.02 becomes a
                            // discount of 2. A tier with 0 days is not written.
                            for (Int32 i = 1; i < 3; i++) {
                                Decimal discount = 100 * (Decimal)zahlbed.Skonto(i);
                                Int32 withinDays = zahlbed.Tage(i);

                                if (withinDays != 0) {
                                    this.putPayTermDetail(zahlbedFID, discount, withinDays);
                                }
                            }

                            b = false;
                        }
                    }
                }

                Boolean toImportCountry = this.toImportTable(TzTable.Country);
                Boolean toImportLanguage = this.toImportTable(TzTable.Language);
                Boolean toImportParty = this.toImportTable(TzTable.Party);

                if (toImportParty) {
                    AlibabaObjectEnumerator ie = this.CurrentMandant.GetAdresses();

                    // Country and language codes are deduplicated only within this loop; the same
                    // code is used as code and as name.
                    Hashtable countryIDs = new Hashtable(TzSesamParser.init_hash_small);
                    Hashtable languageIDs = new Hashtable(TzSesamParser.init_hash_small);

                    // Holds the last address id that was newly created, used to detect an
                    // enumerator repeating the same record.
                    String aId = string.Empty;

                    Dictionary<String, Int32> adrDuplicates = new Dictionary<String, Int32>();
                    while (ie.MoveNext()) {
                        AlibabaAdresse adres = (AlibabaAdresse)ie.Current;
                        String adrID = adres.ID;
                        if (adrID != null && adrID.Length != 0) {
                            Int32 partyFID = this.getId(this.adresseIDs, adrID);

                            // A known id that differs from the most recent new one is skipped.
                            // When the most recent one keeps coming back, the 11th repeat ends
                            // address reading altogether.
                            if (partyFID != -1) {
                                // skip duplicates in table
                                if (aId != adrID) {
                                    continue;
                                }

                                if (!adrDuplicates.ContainsKey(adrID))
                                    adrDuplicates.Add(adrID, 0);
                                if (++adrDuplicates[adrID] > 10)
                                    break;
                            }
                            else {
                                aId = adrID;
                                partyFID = this.nextId();
                                this.adresseIDs.Add(adrID, partyFID);

                                Int32 countryFID;
                                String country = adres.Land;
                                // Empty or unimported country gives -1, which makes putParty hold
                                // the party until putClientInfo supplies the default country.
                                if ((country != null && country.Length != 0) && toImportCountry) {
                                    countryFID = this.getId(countryIDs, country);
                                    if (countryFID == -1) {
                                        countryFID = this.nextId();
                                        this.putCountry(countryFID, country, country);
                                        countryIDs.Add(country, countryFID);
                                    }
                                }
                                else {
                                    countryFID = -1;
                                }

                                Int32 languageFID;
                                String language = adres.Sprache;
                                if ((language != null && language.Length != 0) && toImportLanguage) {
                                    languageFID = this.getId(languageIDs, language);
                                    if (languageFID == -1) {
                                        languageFID = this.nextId();
                                        this.putLanguage(languageFID, language, language);
                                        languageIDs.Add(language, languageFID);
                                    }
                                }
                                else {
                                    languageFID = -1;
                                }

                                // The address id is kept as the party's free number; SortID
                                // becomes the short name.
                                this.putParty(partyFID,
                                              languageFID,
                                              countryFID,
                                              false,
                                              adres.SortID,
                                              adres.Firma,
                                              adres.PLZ,
                                              adres.Ort,
                                              adres.Telefon1,
                                              adres.Telefon4,
                                              adres.Strasse,
                                              "",
                                              "",
                                              adres.Homepage,
                                              "",
                                              "",
                                              adres.Zusatz1,
                                              adres.Zusatz2,
                                              adrID);

                                // Each new address gets one person row with its salutation, phone
                                // numbers and e-mail; ImportPK adds role-specific contact persons
                                // later.
                                this.putPerson(this.nextId(), partyFID, 1, true,
                                                adres.Anrede,
                                                "",
                                                "",
                                                "",
                                                "",
                                                "",
                                                adres.Telefon2,
                                                adres.Telefon3,
                                                adres.EMail,
                                                adres.Briefanrede);

                            }
                        }
                    }
                }

                // Client Parameters

                String clientCurrencyCode = this.CurrentMandant.Currency;
                // The client currency is converted like every other currency. If it is not among
                // those imported it is created here with rate and unit 1, and getIdCurrency also
                // turns a zero-rate row into rate 1.
                clientCurrencyCode = this.CurrencyConverter.GetCurrencyConverted(clientCurrencyCode,
                                                                                 settings.IsCurrencyConvert);

                Int32 currencyFID = this.getIdCurrency(clientCurrencyCode);
                if (currencyFID == -1 && clientCurrencyCode != null && clientCurrencyCode.Length > 0) {
                    currencyFID = this.nextId();
                    this.putCurrency(currencyFID, clientCurrencyCode, clientCurrencyCode, clientCurrencyCode, Decimal.One, Decimal.One, -1);
                    this.currencyIDs.Add(clientCurrencyCode, currencyFID);
                }

                // Sets CurrencyFID and the default country and language, and releases the parties
                // that waited for a country; chart, accounts and postings rely on these values.
                this.putClientInfo(this.CurrentMandant.IstVorlage,
                                        this.CurrentMandant.Name,
                                        this.CurrentMandant.ZipAndCity,
                                        this.CurrentMandant.Street,
                                        this.CurrentMandant.Number,
                                        currencyFID);

                // Import CoA
                if (this.toImportTable(TzTable.Coa) || this.toImportTable(TzTable.Account)) {
                    // Runs with the debtor session current; account, cost center and counter maps
                    // filled here feed everything below.
                    ImportCOA();
                }

                // Here we will check, result account id was assigned to Fiscal Year row during COA import.
                // If not then there is no result account (deleted or not exported) and fiscal year must
                // be re-created without Result Account.
                Boolean toUpdateFY = this.accountIDs.ContainsValue(resultAccountFID);

                // If the reserved result account ID never reached accountIDs, the account was not
                // created, so a warning is logged and the year is written without a result
                // account.
                if (!toUpdateFY) {
                    String warningString = TzLocalization.CreateText(155537, "Result CF Account does not exist");
                    ((TableParseInfo)this.hashTables[TzTable.FiscalYear]).AddWarning(warningString);
                }

                // The fiscal year row is inserted only now, copying the values of the row built
                // earlier.
                this.putFiscalYear(true,
                                    this.curFiscalYearId,
                                    fyRow[TzFiscalYearFilter.Name].StringTrimValue,
                                    fyRow[TzFiscalYearFilter.DateFrom].DateValue,
                                    fyRow[TzFiscalYearFilter.DateUntil].DateValue,
                                    fyRow[TzFiscalYearFilter.DocDateFrom].DateValue,
                                    fyRow[TzFiscalYearFilter.DocDateUntil].DateValue,
                                    toUpdateFY ? fyRow[TzFiscalYearFilter.ResultAccountFID].IntValue : -1);

                // CUSTOMER + SUPPLIER
                if (this.toImportTable(TzTable.Person) && this.toImportTable(TzTable.Party)) {
                    // Creditors first, then debtors, each with its own session and PK map, so the
                    // creditors property and pkIDs agree during each call.
                    this.CurrentMandant = this.mandantCreditor;
                    this.pkIDs = this.pkKrediIDs;
                    this.ImportPK();

                    this.CurrentMandant = this.mandantDebtor;
                    this.pkIDs = this.pkDebiIDs;
                    this.ImportPK();
                }

                // INVOICE + TRANSACTIONS
                if (this.toImportTable(TzTable.Transaction) || this.toImportTable(TzTable.Posting) || this.toImportTable(TzTable.Invoice)) {
                    // Invoices are created lazily by posting import and then completed from the
                    // open item lists, so this needs the PK pay methods and accounts imported
                    // above.
                    this.ImportTransactionsInvoices();
                }

                // VAT groups are built per period only after all VAT codes exist, since only codes
                // present in steuerIDs get a group detail.
                this.CurrentMandant = this.mandantDebtor;
                if (this.createVATPeriod) {
                    foreach (DateTime dt in this.dictDateVatPeriod.Keys) {
                        this.CheckVatGroupAfter(dt);
                    }
                }
            }
            finally {
                // Logout errors are swallowed so they cannot hide the import's own outcome, but a
                // thread abort still propagates; DoneProxy runs in every case.
                try {
                    if (this.mandantCreditor != null) {
                        if (this.mandantCreditor.Opened) {
                            this.mandantCreditor.Logout();
                        }

                        this.mandantCreditor = null;
                    }

                    if (this.mandantDebtor != null) {
                        if (this.mandantDebtor.Opened) {
                            this.mandantDebtor.Logout();
                        }

                        this.mandantDebtor = null;
                    }
                }
                catch (ThreadAbortException) {
                    throw;
                }
                catch (Exception) {
                }
                finally {
                    AlibabaMandant.DoneProxy();
                }
            }

        }

        /// <summary>
        /// Reads the template client XML, picked by the UI language (language 2 uses ModeleSA.xml,
        /// every other KMU.xml), and copies each table named by the filter into a new DataSet.
        /// Tables absent from the file are left out, so callers get null when they index a missing
        /// name.
        /// </summary>
        private DataSet GetTemplateDataSet(TzFilter tableFilter) {
            DataSet dsTemplate = new DataSet();
            DataSet dsXml = new DataSet();

            try {
                String templatePath = (TzLocalization.CurrentLanguage.languageID == 2)
                                       ? Path.Combine(TzTypesSettings.TemaplateClientPath, "ModeleSA.xml")
                                       : Path.Combine(TzTypesSettings.TemaplateClientPath, "KMU.xml");

                // The configured code page is used to read the file.
                TzXmlReader.ReadXml(dsXml, templatePath, this.Settings.CodePage);

                foreach (TzTable table in tableFilter) {
                    String tableName = TzTableProvider.Instance.GetTableName(table);
                    DataTable dtSource = dsXml.Tables[tableName];
                    if (dtSource != null) {
                        dsTemplate.Tables.Add(dtSource.Copy());
                    }
                }
            }
            finally {
                if (dsXml != null) { 
                    dsXml.Dispose(); 
                }
            }

            return dsTemplate;
        }

        /// <summary>
        /// Imports every chart of the current session in four passes per chart. It marks invalid
        /// nodes, records every node, builds tree items, cost centers and accounts in sibling
        /// order, and then writes counter details. Afterwards it lists unmatched account codes and
        /// inserts the VAT rates still waiting for an account.
        /// </summary>
        private void ImportCOA() {
            // Ignored ids are collected across all charts of this call.
            this.list_coaElementsIgnoredIDs.Clear();

            IList coas = this.CurrentMandant.GetCoas();
            for (Int32 i = 0, length = coas.Count; i < length; i++) {
                AlibabaCoa coa = (AlibabaCoa)coas[i];
                Int32 coaID = coa.Id;
                String coaName = coa.Name;

                AlibabaObjectEnumerator ocoaStrukturs = null;
                // A chart whose structure cannot be opened is skipped after a warning box; the box
                // is shown from the parser thread.
                try {
                    ocoaStrukturs = this.CurrentMandant.GetStrukturs(coaID);
                }
                catch {
                    MessageBox.Show(TzLocalization.CreateToolTipText(150331, "One COA has been skipped, as it is not available. This is not uncommon. However please check after import has finished if all COA's are beeing imported"),
                                                              TzLocalization.CreateText(520040, "Warning"),
                                                              MessageBoxButtons.OK,
                                                              MessageBoxIcon.Warning);

                    ocoaStrukturs = null;
                }

                if (ocoaStrukturs != null) {
                    // Tree rows are buffered per chart, so the buffer is emptied before each chart
                    // starts.
                    this.ht_CoaTreeViewID_row_CoaTreeView.Clear();

                    Int32 obbenixCoaID = this.getId(this.coaIDs, coaID);
                    // A chart seen for the first time gets a target ID and fresh CoaObjects;
                    // source chart id 0 is written as the master chart.
                    if (obbenixCoaID == -1) {
                        obbenixCoaID = this.nextId();
                        this.putCOA(obbenixCoaID, coaName, (coaID == 0), this.clientCreationDate);

                        this.coaIDs.Add(coaID, obbenixCoaID);

                        this.curCoaObjects = new CoaObjects();

                        this.coaObjects.Add(coaID, this.curCoaObjects);
                    }
                    else {
                        this.curCoaObjects = (CoaObjects)this.coaObjects[coaID];
                    }

                    // First pass: determineInvalidStrukturs inspects each enumerated node and
                    // collects KeyNrs of sons and brothers. The list grows while the loop below
                    // runs, so every node reachable through those links is inspected too.
                    List<Int32> list_SohnBruder = new List<Int32>();
                    while (ocoaStrukturs.MoveNext()) {
                        this.determineInvalidStrukturs((AlibabaStruktur)ocoaStrukturs.Current, list_SohnBruder);
                    }

                    for (Int32 j = 0; j < list_SohnBruder.Count; j++) {
                        Int32 sohnBruderNr = list_SohnBruder[j];
                        // LoadByKeyNr reloads the enumerator's current object in place; 0 means
                        // the node was found.
                        if (((AlibabaStruktur)ocoaStrukturs.Current).LoadByKeyNr(sohnBruderNr) == 0) {
                            this.determineInvalidStrukturs((AlibabaStruktur)ocoaStrukturs.Current, list_SohnBruder);
                        }
                    }


                    // A fresh enumerator for the second pass, since the first one has been moved
                    // around by LoadByKeyNr.
                    ocoaStrukturs = this.CurrentMandant.GetStrukturs(coaID);

                    ht_SohnBruderID_Properties = new Dictionary<Int32, TzCOAItemPropeties>();
                    
                    List<Int32> identifiedKeyNrs = new List<Int32>();
                    
                    // The entry current right after GetStrukturs is recorded before MoveNext
                    // advances. Every node starts with default properties: no previous item,
                    // branch imported, no compare target, not a son.
                    Int32 keyNr = ((AlibabaStruktur)ocoaStrukturs.Current).KeyNr;
                    String keyId = ((AlibabaStruktur)ocoaStrukturs.Current).KeyId;

                    identifiedKeyNrs.Add(keyNr);
                    ht_SohnBruderID_Properties.Add(keyNr, new TzCOAItemPropeties(0, true, -1, false));

                    while (ocoaStrukturs.MoveNext()) {
                        keyNr = ((AlibabaStruktur)ocoaStrukturs.Current).KeyNr;

                        identifiedKeyNrs.Add(keyNr);
                        // Dictionary.Add throws if a KeyNr comes back twice from the enumerator.
                        ht_SohnBruderID_Properties.Add(keyNr, new TzCOAItemPropeties(0, true, -1, false));
                    }

                    // Third pass in enumeration order, with each node reloaded and imported using
                    // the properties its parent or earlier sibling stored. Nodes already imported
                    // or invalid only pass their links on.
                    for (Int32 k = 0; k < identifiedKeyNrs.Count; k++) {
                        keyNr = identifiedKeyNrs[k];
                        if (((AlibabaStruktur)ocoaStrukturs.Current).LoadByKeyNr(keyNr) == 0) {
                            this.importStruktur((AlibabaStruktur)ocoaStrukturs.Current, 
                                                coaID, 
                                                obbenixCoaID, 
                                                ht_SohnBruderID_Properties[keyNr].PrevID, 
                                                ht_SohnBruderID_Properties[keyNr].NotIgnoredBranch, 
                                                identifiedKeyNrs,
                                                ht_SohnBruderID_Properties[keyNr].ParentCompareFID,
                                                ht_SohnBruderID_Properties[keyNr].IsSohn);
                        }
                        
                    }

                    // Tree rows go in only after the whole chart is built, because putCOAItem may
                    // still rename earlier mirror rows.
                    foreach (TzDataRow rowCoaItem in this.ht_CoaTreeViewID_row_CoaTreeView.Values) {
                        this.InsertRow(rowCoaItem);
                    }

                    // Fourth pass: counter details need tree item IDs of all nodes, so they come
                    // after the chart's items exist.
                    ocoaStrukturs = CurrentMandant.GetStrukturs(coaID);
                    while (ocoaStrukturs.MoveNext()) {
                        this.importZaehlerReferences((AlibabaStruktur)ocoaStrukturs.Current, coaName);
                    }
                }
            }

            // Source account codes that produced neither an account nor a cost center are
            // collected in kontoNrs, each once.
            AlibabaObjectEnumerator itKonto = this.CurrentMandant.GetKontos();
            while (itKonto.MoveNext()) {
                String alibabaAccountNo = ((AlibabaKonto)itKonto.Current).KontoNr;
                if (!this.accountIDs.ContainsKey(alibabaAccountNo) && !this.costcenterIDs.ContainsKey(alibabaAccountNo) && !this.kontoNrs.Contains(alibabaAccountNo)) {
                    this.kontoNrs.Add(alibabaAccountNo);
                }
            }

            // Rates still waiting here belong to non-asset or never-created accounts; they are
            // inserted without the default flag.
            if (this.ht_accFID_vatRowRate.Keys.Count > 0) {
                foreach (Object value in this.ht_accFID_vatRowRate.Values) {
                    foreach (TzDataRow row in (ArrayList)value) {
                        this.InsertRow(row);
                    }
                }
                this.ht_accFID_vatRowRate.Clear();
            }
        }

        /// <summary>
        /// Import Invoice from alibaba Database and put it to the import destination
        /// </summary>
        /// <param name="op">alibaba OP</param>
        /// <param name="buchung">Alibaba Buchung</param>
        /// <param name="linkType">Alibaba Buchung type</param>
        /// <returns>Returns guid of created invoice</returns>
        private Guid ImportInvoice(AlibabaOP op, AlibabaBuchung buchung, InvoiceLinkType linkType) {
            String opNr = op.OPNr;
            DateTime dateInvoice = op.Datum;
            // Invoice date: the open item's own date when there is no posting or the posting is a
            // payment, otherwise the posting date.
            DateTime dateFibu = (buchung == null || linkType == InvoiceLinkType.Payment) ? dateInvoice : buchung.Datum;

            // With UseFibuDatum, the open item's FibuDatum replaces that date whenever it can be
            // read; a read failure keeps the earlier date.
            if (Settings.UseFibuDatum){
                try {
                    DateTime t = op.FibuDatum;
                    dateFibu = op.FibuDatum;
                } catch (Exception) { }
            }

            // An open item dated inside the fiscal year must come with a posting. Reached from the
            // open item list (Empty), it is reported and skipped; items dated before the start or
            // on or after the end are still imported.
            if (linkType == InvoiceLinkType.Empty && dateFibu >= this.fyDateFrom && dateFibu < this.fyDateUntil) {
                String warningString = TzLocalization.CreateText(155504, "Invoice ignored because invoice not linked to transaction [op.OPNr = {0}]", opNr);
                ((TableParseInfo)this.hashTables[TzTable.Invoice]).AddError(warningString);

                return Guid.Empty;
            }

            TzPersonRole personRoleFID = creditors ? TzPersonRole.Creditor : TzPersonRole.Debtor;

            Hashtable ht_CreXX_InvoiceAdrIDs = creditors ? this.creInvoiceIDs : this.debInvoiceIDs;

            Guid invoiceID = Guid.NewGuid();
            // The guid is registered before validation so a second call for the same OPNr would
            // throw in Add; the failure paths below remove it again.
            ht_CreXX_InvoiceAdrIDs.Add(opNr, invoiceID);
            
            // Stays -1 when the pay term id is unknown.
            Int32 payTermFID = this.getId(this.zahlbedIDs, op.ZbID);

            Int32 pkNr = op.PKNr;
            AlibabaPK pk = this.CurrentMandant.GetPK(pkNr);
            // A missing PK or a PK whose address produced no party rejects the invoice with an
            // error and returns Guid.Empty, which callers treat as "not stored".
            if (pk == null) {
                String warningString = TzLocalization.CreateText(155505, "OP object [op.opNr == {1}] has link to not existing object PK [op.PKNr = {0}]", op.PKNr, opNr);
                ((TableParseInfo)this.hashTables[TzTable.Invoice]).AddError(warningString);
                ht_CreXX_InvoiceAdrIDs.Remove(opNr);

                return Guid.Empty;
            }

            Int32 partyFID = -1;
            String adrID = pk.AdressID;
            if (adrID != null && adrID.Length > 0) {
                partyFID = this.getId(this.adresseIDs, adrID);
            }
            if (partyFID == -1) {
                String warningString = TzLocalization.CreateText(155506, "OP object [opNr = {1}] has link to not existing object PK [Adresse = {0}]", adrID, opNr);
                ((TableParseInfo)this.hashTables[TzTable.Invoice]).AddError(warningString);
                ht_CreXX_InvoiceAdrIDs.Remove(opNr);

                return Guid.Empty;
            }

            String accountCode = pk.GKontoNr; 
            if (accountCode != null && accountCode.Length != 0) {
                this.getId(this.accountIDs, accountCode);
            }

            Int32 payMethodFID = -1;
            // The pay method map of the active side is keyed by PK number; -1 when ImportPK did
            // not run or skipped the PK.
            if (this.creditors) {
                payMethodFID = this.getId(this.ht_PayMethods_Creditor, pkNr);
            }
            else {
                payMethodFID = this.getId(this.ht_PayMethods_Debtor, pkNr);
            }

            String steuerCode = op.SteuerID;
            String newVatCode = "";
            // With toThrowException true, a code missing from the conversion table aborts the
            // import. A converted code without a VAT row gives -1, which is reported only when the
            // source code is longer than one character.
            Int32 vatFID = this.GetVatID(steuerCode, 
                                         (buchung != null) ? buchung.Datum : dateFibu,
                                         true,
                                         ref newVatCode);

            if (steuerCode != null && steuerCode.Length > 1 && vatFID == -1) {
                TableParseInfo tInfo = (TableParseInfo)this.hashTables[TzTable.Invoice];
                String warningString = TzLocalization.CreateText(150380, "OP object [opNr = {0}] has link to not existing object Steuer [steuerID = {1}] or Steuer cannot be converted", opNr, steuerCode);
                tInfo.AddError(warningString);
            }

            // The customer account must exist in the source, otherwise the import is aborted.
            AlibabaKonto kontoCustomer = this.CurrentMandant.GetKonto(pk.KontoNr);
            if (kontoCustomer == null) {
                throw new Exception(TzLocalization.CreateText(155507, "PK object [pk.PKNr == {1}] has link to not existing object Konto [pk.KontoNr = {0}]", pk.KontoNr, pkNr));
            }

            String currencyCode = kontoCustomer.FwID;

            currencyCode = this.CurrencyConverter.GetCurrencyConverted(currencyCode,
                                                                       settings.IsCurrencyConvert);

            this.getIdCurrency(currencyCode);

            // Exchange rate is base amount over foreign amount; a zero foreign amount means the
            // invoice is in base currency. Example: 110 and 100 give 1.1; 110 and 0 give 110, 110
            // and rate 1; a zero base amount gives rate 1.
            Decimal amountTotal = op.BetragFaktura;
            Decimal amountTotalFC = op.BetragFakturaFW;
            Decimal exchangeRate = 0;
            if (amountTotal != Decimal.Zero) {
                if (amountTotalFC == Decimal.Zero) {
                    amountTotalFC = amountTotal;
                    exchangeRate = Decimal.One;
                }
                else {
                    exchangeRate = amountTotal / amountTotalFC;
                }
            }
            else {
                exchangeRate = Decimal.One;
            }

            Decimal balanceCF = op.Vortrag;
            Decimal balanceCFFC = op.VortragFW;

            // A zero foreign carried balance is read as "same as base".
            if (balanceCFFC == Decimal.Zero) {
                balanceCFFC = balanceCF;
            }

            DateTime dueDate = op.Faellig;

            // Invoices from before the fiscal year are imported as opening balances: the carried
            // balance replaces the total and the rate is recomputed. Example: carried 50 with
            // foreign 0 gives total 50, foreign 50, rate 1.
            if (dateFibu < this.fyDateFrom) {
                amountTotal = balanceCF;
                amountTotalFC = balanceCFFC;
                if (amountTotalFC == Decimal.Zero) {
                    amountTotalFC = amountTotal;
                    exchangeRate = Decimal.One;
                }
                else {
                    exchangeRate = amountTotal / amountTotalFC;
                }
            }

            TzDataRow row = new TzDataRow(TzTable.Invoice);
            row[TzInvoiceFilter.InvoiceID].Value = invoiceID;
            row[TzInvoiceFilter.PayslipDataCode].Value = op.Referenz;
            row[TzInvoiceFilter.Text].Value = op.Text;
            row[TzInvoiceFilter.ExternalInvoiceID].Value = opNr;
            
            row[TzInvoiceFilter.PartyID].Value = partyFID;
            row[TzInvoiceFilter.PersonRoleID].Value = (Int32)personRoleFID;
            row[TzInvoiceFilter.PayTermID].Value = payTermFID;
            row[TzInvoiceFilter.PayMethodID].Value = payMethodFID;
            row[TzInvoiceFilter.VatID].Value = vatFID;
            row[TzInvoiceFilter.Authorizer].Value = -1;
            row[TzInvoiceFilter.InvoiceDate].Value = dateFibu;
            row[TzInvoiceFilter.DueDate].Value = dueDate;
            row[TzInvoiceFilter.TotalAmount].Value = amountTotal;
            row[TzInvoiceFilter.TotalAmountFC].Value = amountTotalFC;
            row[TzInvoiceFrnFilter.BalanceCF].Value = balanceCF;
            row[TzInvoiceFrnFilter.BalanceCFFC].Value = balanceCFFC;
            row[TzInvoiceFilter.ExchangeRate].Value = exchangeRate;
            row[TzInvoiceFilter.ReminderLevel].Value = 0;
            row[TzInvoiceFilter.NoReminders].Value = false;
            row[TzInvoiceFilter.ReminderLevel].Value = op.MahnStufe;

            // Creditor invoices are written as already authorized, debtor invoices as not.
            row[TzInvoiceFilter.IsAuthorized].Value = this.creditors;


            this.InsertRow(row);

            // Only invoices reached from a posting are recorded in InvoiceParty, where payment
            // analysis reads their party.
            if (linkType != InvoiceLinkType.Empty) {
                this.InvoiceParty.Add(invoiceID, partyFID);
            }

            return invoiceID;
        }

        /// <summary>
        /// Builds transactions from Buchung rows grouped by BelegNr and creates invoices as
        /// postings refer to them. It rejects documents that are incomplete, unbalanced or whose
        /// invoice links conflict, and finally imports all open items no posting referred to,
        /// creditors first, then debtors.
        /// </summary>
        private void ImportTransactionsInvoices() {
            // BelegNr to transaction guid for documents actually imported; for invoice documents
            // the guid is the invoice guid.
            Hashtable pkGuids = new Hashtable(init_hash_large);

            Boolean importInvoice = this.toImportTable(TzTable.Invoice);

            if (this.toImportTable(TzTable.Posting)) {
                AlibabaObjectEnumerator ie = this.CurrentMandant.GetBuchungs();

                while (ie.MoveNext()) {
                    AlibabaBuchung alibabaBuchung = (AlibabaBuchung)ie.Current;

                    TzTransactionType transactionType = TzTransactionType.OtherDoubleEntry;

                    TzDataTable dtPostings = new TzDataTable(TzTable.Posting);
                    Int32 invPostingCount = 0;

                    Int32 belegNr = alibabaBuchung.BelegNr;
                    List<String> invalidInvoices = new List<String>();
                    String opNum = String.Empty;

                    // A document is built only once: its BelegNr is either already imported (in
                    // pkGuids) or already handled, successfully or not (in parsedTransactions).
                    Guid transID = this.getGuid(pkGuids, belegNr);
                    if (transID == Guid.Empty && !this.parsedTransactions.Contains(belegNr)) {

                        transID = Guid.NewGuid();

                        // A zero group character becomes a space; the value is stored as the
                        // transaction slot.
                        Char gruppe = alibabaBuchung.Gruppe;
                        if (gruppe == 0) {
                            gruppe = ' ';
                        }

                        Boolean wasFirstBop = false;
                        Int16 belegIndex = 0;
                        List<TzDataRow> list_postings = new List<TzDataRow>();
                        // Indexes already consumed, including tax rows taken over by their normal
                        // posting, so the walk below skips them.
                        IList processedIndizes = new ArrayList();

                        // 0 = ok, 1 = missing invoice, 2 = invoice not stored, 3 = missing VAT
                        Int32 invalidPostingCount = 0;
                        // Sequence number per loaded index, counting skipped rows too; final
                        // numbers are reassigned when the postings are inserted.
                        Int32 number = 1;
                        // Reloads the same Buchung object for each index of the document until
                        // LoadByBelegNr reports a non-zero result.
                        while ((alibabaBuchung.LoadByBelegNr(belegNr, belegIndex)) == 0) {
                            Int32 typ = alibabaBuchung.Typ;
                            Int32 typTrans = alibabaBuchung.TypTrans;
                            
                            Boolean isCostCenterOrTax = (typTrans == BUCHUNG_TYP_COSTCENTER || typTrans == BUCHUNG_TYP_TAX);

                            if (typ == BUCHUNG_TYP_NORMAL || typ == BUCHUNG_TYP_COSTCENTER || typ == BUCHUNG_TYP_VAT) {
                                Guid guidOPindic = Guid.Empty;
                                TzPostingType postingType = TzPostingType.NormalPosting;
                                String accountCode = alibabaBuchung.KontoNr;
                                String corrAccountCode = alibabaBuchung.GKontoNr;
                                String costCenterCode = String.Empty;

                                // For a cost center posting, KontoNr holds the cost center and
                                // GKontoNr the real account, so both are shifted and no counter
                                // account remains.
                                if (typ == BUCHUNG_TYP_COSTCENTER) {
                                    postingType = TzPostingType.CostCenterPosting;
                                    costCenterCode = accountCode;

                                    accountCode = corrAccountCode;
                                    corrAccountCode = "";
                                }

                                // Two-argument getId reserves nothing: unknown codes just give -1.
                                Int32 corrAccountFID = this.getId(this.accountIDs, corrAccountCode);

                                Int32 accountFID = this.getId(this.accountIDs, accountCode);
                                Int32 costCenterFID = this.getId(this.costcenterIDs, costCenterCode);

                                Boolean problemByPosting = false;

                                // A posting with an unknown account, or a cost center posting with
                                // an unknown cost center, is reported and left out while the rest
                                // of the document is still read.
                                if (accountFID == -1) {
                                    String warningString = TzLocalization.CreateText(155508, "Buchung object [buchung.BelegNr = {0}, BelegIndex = {1}] has invalid link to Konto [buchung.KontoNr = {2}]", belegNr, belegIndex, alibabaBuchung.KontoNr);
                                    ((TableParseInfo)this.hashTables[TzTable.Posting]).AddError(warningString);

                                    problemByPosting = true;
                                }

                                if (postingType == TzPostingType.CostCenterPosting && costCenterFID == -1) {
                                    String warningString = TzLocalization.CreateText(155538, "Buchung object [buchung.BelegNr = {0}, BelegIndex = {1}] marked as cost center posting, but has invalid link to cost center [buchung.KontoNr = {2}]", belegNr, belegIndex, costCenterCode);
                                    ((TableParseInfo)this.hashTables[TzTable.Posting]).AddError(warningString);

                                    problemByPosting = true;
                                }

                                if (!problemByPosting) {
                                    // Currency and rates come from the row of the posting's
                                    // account; see putAccount and putCurrency.
                                    Int32 accFwID = ((TzDataRow)this.ht_AccountID_Account[accountFID])[TzAccountFilter.CurrencyFID].IntValue;
                                    TzDataRow cy = (TzDataRow)this.ht_CurrencyID_Currency[accFwID]; // Cy = currency

                                    Decimal amountTc, amountTcFC;
                                    amountTc = amountTcFC = 0;
                                    Decimal vatAmountTc, vatAmountTcFC;
                                    vatAmountTc = vatAmountTcFC = 0;
                                    Decimal vatRate = 0;

                                    Decimal vatGrossRate = new Decimal(100);

                                    Decimal exchangeRate = cy[TzCurrencyFilter.FixRate].DecimalValue;
                                    Decimal unitRate = cy[TzCurrencyFilter.UnitRate].DecimalValue;

                                    // In client currency both amounts are equal and the rate is 1.
                                    // Otherwise the rate is computed from gross base amount
                                    // against the foreign amount, and the foreign VAT amount from
                                    // that rate. A zero foreign amount leaves the currency's fixed
                                    // rate.
                                    if (accFwID == this.CurrencyFID) {
                                        amountTcFC = amountTc = alibabaBuchung.Betrag;
                                        vatAmountTcFC = vatAmountTc = alibabaBuchung.BetragSteuer;
                                        exchangeRate = Decimal.One;
                                    } else {
                                        amountTc = alibabaBuchung.Betrag;
                                        amountTcFC = alibabaBuchung.BetragFW;
                                        vatAmountTc = alibabaBuchung.BetragSteuer;

                                        if (amountTcFC != Decimal.Zero) {
                                            TzFormat.CalcRate(amountTc + alibabaBuchung.BetragSteuer, amountTcFC, unitRate, ref exchangeRate);
                                            TzFormat.CalcFCAmount(vatAmountTc, exchangeRate, unitRate, ref vatAmountTcFC);
                                        }
                                    }

                                    String steuerID = alibabaBuchung.SteuerID;
                                    String newVatCode = "";
                                    // The posting date selects the VAT period in the converter; an
                                    // unconvertible code aborts the import.
                                    Int32 vatFID = this.GetVatID(steuerID, alibabaBuchung.Datum, true, ref newVatCode);
                                    Int32 taxAccFID = -1;
                                    String taxAccCode = String.Empty;

                                    Boolean vatGrossCalc = false;

                                    Int16 taxIndex = alibabaBuchung.SteuerIndex;

                                    // Prozent and Quote are fractions, scaled to percent: Prozent
                                    // 0.08 gives a rate of 8. A Quote of 0 counts as 100, and
                                    // amounts are gross when the code is not entered net.
                                    if (vatFID != -1) {
                                        AlibabaSteuer alibabaSteuer = this.CurrentMandant.GetSteuer(steuerID);
                                        if (alibabaSteuer != null) {
                                            vatRate = (Decimal)alibabaSteuer.Prozent * 100;
                                            vatGrossRate = (Decimal)alibabaSteuer.Quote * 100;
                                            if (vatGrossRate == Decimal.Zero) {
                                                vatGrossRate = new Decimal(100);
                                            }
                                            vatGrossCalc = !alibabaSteuer.IstEingabeNetto;
                                        }
                                    }

                                    // A normal posting's SteuerIndex is one above the index of its
                                    // tax row: SteuerIndex 3 means row 2. That row's account
                                    // becomes the tax account, and the row is marked consumed so
                                    // it never becomes a posting of its own.
                                    if (typ == BUCHUNG_TYP_NORMAL) {
                                        if (taxIndex > 0) {
                                            taxIndex--;

                                            AlibabaBuchung alibabaTaxBuchung = this.CurrentMandant.GetBuchung(belegNr, taxIndex);
                                            if (alibabaTaxBuchung == null) {
                                                throw new Exception(TzLocalization.CreateText(155510, "Buchung object [buchung.BelegNr = {0}, BelegIndex = {1}] has invalid link to Buchung [buchung.SteuerIndex = {2}]", belegNr, belegIndex, taxIndex));
                                            }
                                            taxAccCode = alibabaTaxBuchung.KontoNr;
                                            taxAccFID = this.getId(this.accountIDs, taxAccCode);
                                            if (taxAccFID == -1) {
                                                throw new Exception(TzLocalization.CreateText(155511, "Buchung object [buchung.BelegNr = {0}, BelegIndex = {1}] has invalid link to Konto [steuerBuchung.KontoNr = {2}]", belegNr, belegIndex, alibabaTaxBuchung.KontoNr));
                                            }

                                            processedIndizes.Add(taxIndex);
                                        }
                                    }
                                    else if (typ == BUCHUNG_TYP_VAT || typ == BUCHUNG_TYP_TAX) {
                                        taxAccFID = accountFID;
                                        taxAccCode = accountCode;
                                        vatAmountTc = amountTc;
                                        vatAmountTcFC = amountTcFC;
                                        vatRate = new Decimal(100);
                                    }

                                    // Positive VAT without a VAT code marks the document for
                                    // rejection (code 3), unless a later step sets another code.
                                    if (vatAmountTc > Decimal.Zero && vatFID == -1) {
                                        invalidPostingCount = 3;
                                    } 

                                    // Ursprung 1, 2 and 3 tie a posting to an open item. Type 3 is
                                    // resolved by checking whether the debtor open item with that
                                    // number belongs to the same PK: a match means debtor (1),
                                    // otherwise creditor (2).
                                    if (!settings.IsGLImport) {
                                        Int16 ursprung = alibabaBuchung.Ursprung;
                                        Boolean istErsteBop = Convert.ToBoolean(alibabaBuchung.IstErsteBOP);

                                        opNum = alibabaBuchung.OPNr;

                                        if (ursprung == 1 || ursprung == 2 || ursprung == 3) {
                                            // Once a first-book-value posting was seen, later
                                            // postings not flagged as first are not linked to an
                                            // invoice at all.
                                            if (!String.IsNullOrEmpty(opNum) && !(!istErsteBop && wasFirstBop)) {

                                                wasFirstBop |= istErsteBop;

                                                if (ursprung == 3) {
                                                    this.CurrentMandant = this.mandantDebtor;
                                                    AlibabaOP alibabaDebitorOP = this.CurrentMandant.GetOP(opNum);
                                                    Boolean match = false;
                                                    if (alibabaDebitorOP != null) {
                                                        Int32 pkN = alibabaBuchung.PKNr;
                                                        Int32 pkNrDebiOP = alibabaDebitorOP.PKNr;
                                                        if (pkN == pkNrDebiOP) {
                                                            match = true;
                                                        }
                                                    }

                                                    ursprung = match ? (Int16)1 : (Int16)2;
                                                }

                                                // The session switch here also changes the creditors
                                                // property seen by ImportInvoice.
                                                switch (ursprung) {
                                                    case 1:
                                                        this.CurrentMandant = this.mandantDebtor;
                                                        guidOPindic = this.getGuid(this.debInvoiceIDs, opNum);
                                                        break;
                                                    case 2:
                                                        this.CurrentMandant = this.mandantCreditor;
                                                        guidOPindic = this.getGuid(this.creInvoiceIDs, opNum);
                                                        break;
                                                }

                                                // The invoice is created the first time a posting
                                                // refers to it. A rejected invoice marks the
                                                // document with code 2; a missing open item marks it
                                                // with code 1 and records the number for the
                                                // warning.
                                                if (guidOPindic == Guid.Empty && importInvoice) {
                                                    AlibabaOP alibabaOP = this.CurrentMandant.GetOP(opNum);
                                                    if (alibabaOP != null) {
                                                        InvoiceLinkType invoiceLinkType = istErsteBop
                                                                                               ? InvoiceLinkType.Transaction
                                                                                               : InvoiceLinkType.Payment;

                                                        guidOPindic = this.ImportInvoice(alibabaOP, alibabaBuchung, invoiceLinkType);
                                                        if (guidOPindic == Guid.Empty) { invalidPostingCount = 2; }
                                                    }
                                                    else {
                                                        invalidPostingCount = 1;
                                                        invalidInvoices.Add(opNum);
                                                    }
                                                }

                                                // A first-book-value posting makes the invoice guid
                                                // the transaction ID, so the transaction and its
                                                // invoice share one guid. Without an invoice the
                                                // document is abandoned at once with code 2.
                                                if (istErsteBop) {
                                                    postingType = TzPostingType.ArApFirstBookValue;
                                                    transID = guidOPindic;

                                                    invPostingCount++;
                                                    if (transactionType == TzTransactionType.OtherDoubleEntry) {
                                                        transactionType = TzTransactionType.OtherMultiEntry;
                                                    }

                                                    if (guidOPindic == Guid.Empty) {
                                                        invalidPostingCount = 2;
                                                        break;
                                                    }
                                                }
                                                else {
                                                    // A posting matching an existing invoice turns the
                                                    // document into a payment.
                                                    postingType = TzPostingType.ArApMatchValue;
                                                    if (transactionType != TzTransactionType.Payment) {
                                                        transactionType = TzTransactionType.Payment;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    Boolean isDebit = !alibabaBuchung.IstHaben;

                                    // Line breaks in the posting text become spaces.
                                    String textOfPosition = alibabaBuchung.Text.Replace("\r\n", " ");

                                    TzDataRow rowPosting = dtPostings.NewRow();
                                    rowPosting[TzPostingFilter.PostingID].Value = Guid.NewGuid();
                                    rowPosting[TzPostingFilter.InvoiceID].Value = guidOPindic;
                                    rowPosting[TzPostingFilter.Code].Value = alibabaBuchung.Code;
                                    rowPosting[TzPostingFilter.Text].Value = textOfPosition;
                                    rowPosting[TzPostingFilter.AccountFID].Value = accountFID;
                                    rowPosting[TzPostingFilter.CorrAccountFID].Value = corrAccountFID;
                                    rowPosting[TzPostingFilter.PostingType].Value = (Int32)postingType;
                                    rowPosting[TzPostingFilter.CostCenterFID].Value = costCenterFID;
                                    rowPosting[TzPostingFilter.VatFID].Value = vatFID;
                                    rowPosting[TzPostingFilter.TaxAccountFID].Value = taxAccFID;
                                    rowPosting[TzPostingFilter.VatGrossCalc].Value = vatGrossCalc;
                                    rowPosting[TzPostingFilter.IsDebit].Value = isDebit;
                                    rowPosting[TzPostingFilter.VatRate].Value = vatRate;
                                    rowPosting[TzPostingFilter.VatGrossRate].Value = vatGrossRate;
                                    rowPosting[TzPostingFilter.VatAmountFC].Value = vatAmountTcFC;
                                    rowPosting[TzPostingFilter.VatAmount].Value = vatAmountTc;
                                    rowPosting[TzPostingFilter.ExchangeRate].Value = exchangeRate;
                                    rowPosting[TzPostingFilter.Amount].Value = amountTcFC;
                                    rowPosting[TzPostingFilter.AmountBase].Value = amountTc;
                                    rowPosting[TzPostingFilter.IsCostCenterOrTax].Value = isCostCenterOrTax;
                                    rowPosting[TzPostingFilter.SeqNr].Value = number;
                                    dtPostings.Rows.Add(rowPosting);
                                    list_postings.Add(rowPosting); 
                                }
                            }

                            // Moves to the next index not yet consumed by a tax row.
                            processedIndizes.Add(belegIndex);
                            do {
                                belegIndex++;
                            }
                            while (processedIndizes.Contains(belegIndex));
                            number++;
                        }

                        Int32 numPostings = dtPostings.Rows.Count;

                        // Code 1 (missing open item) only warns: the document is kept as an
                        // ordinary double entry with all postings downgraded. Codes 2 and 3 reject
                        // it and mark it handled.
                        if (invalidPostingCount != 0) {
                            if (invalidPostingCount == 1) {
                                String strOPnrs = "";
                                foreach (String str in invalidInvoices) {
                                    strOPnrs += str + ", ";
                                }
                                // Drops the trailing ", " from the joined list.
                                strOPnrs = strOPnrs.Remove(strOPnrs.Length - 2);
                                String warningString = TzLocalization.CreateText(155513, "Transaction [buchung.BelegNr = {0}] linked to nonexistent invoice [buchung.OPNr = {1}]", belegNr, strOPnrs);
                                ((TableParseInfo)this.hashTables[TzTable.Transaction]).AddWarning(warningString);

                                transactionType = TzTransactionType.OtherDoubleEntry;
                                foreach (TzDataRow row in dtPostings.Rows) {
                                    row[TzPostingFilter.PostingType].Value = (Int32)TzPostingType.NormalPosting;
                                }
                            }
                            else {
                                switch (invalidPostingCount) {
                                    case 2:
                                        String warningString = TzLocalization.CreateText(155514, "Transaction [buchung.BelegNr = {0}] ignored because invoice not stored [buchung.OPNr = {1}]", belegNr, opNum);
                                        ((TableParseInfo)this.hashTables[TzTable.Transaction]).AddError(warningString);
                                        break;
                                    case 3:
                                        warningString = TzLocalization.CreateText(155515, "Transaction [buchung.BelegNr = {0}] ignored because there is no linked VAT in Posting with VAT amount", belegNr);
                                        ((TableParseInfo)this.hashTables[TzTable.Transaction]).AddError(warningString);
                                        break;
                                }

                                this.parsedTransactions.Add(belegNr);

                                continue;
                            }
                        }

                        // Cost center postings do not count; fewer than two real postings cannot
                        // form a transaction.
                        Int32 numTransPostings = 0;
                        foreach (TzDataRow row in dtPostings.Rows) {
                            if (row[TzPostingFilter.PostingType].IntValue != (Int32)TzPostingType.CostCenterPosting) {
                                numTransPostings++;
                            }
                        }

                        if (numTransPostings < 2) {
                            String warningString = TzLocalization.CreateText(155516, "Transaction [buchung.BelegNr = {0}] ignored because count of postings {1}", belegNr, numPostings);
                            ((TableParseInfo)this.hashTables[TzTable.Transaction]).AddError(warningString);

                            this.parsedTransactions.Add(belegNr);

                            continue;
                        }

                        // A document may carry at most one first-book-value posting, since its ID
                        // is taken from that invoice.
                        if (invPostingCount > 1) {
                            String warningString = TzLocalization.CreateText(155517, "Transaction [buchung.BelegNr = {0}] ignored because count of invoice postings = {1}", belegNr, invPostingCount);
                            ((TableParseInfo)this.hashTables[TzTable.Transaction]).AddError(warningString);

                            this.parsedTransactions.Add(belegNr);

                            continue;
                        }

                        // The transaction ID is the invoice guid here, so finding it among
                        // imported transactions means the invoice already has a transaction.
                        if (invPostingCount == 1 && pkGuids.ContainsValue(transID)) {

                            // if invoice already exist 

                            String warningString = TzLocalization.CreateText(155518, "Transaction [buchung.BelegNr = {0}] ignored because another transaction is already linked to invoice [buchung.OPNr = {1}]", belegNr, opNum);
                            ((TableParseInfo)this.hashTables[TzTable.Transaction]).AddError(warningString);

                            this.parsedTransactions.Add(belegNr);

                            continue;
                        }

                        List<TzDataRow> list_paymentRows = new List<TzDataRow>();
                        // Import Payment
                        if (transactionType == TzTransactionType.Payment) {
                            Decimal payTotal = 0;
                            Decimal payTotalFC = 0;
                            Decimal rate = Decimal.One;
                            String desc = string.Empty;
                            Int32 accFID = -1;
                            Int32 bankCurrencyFID = -1;

                            TzPersonRole personRoleFID = TzPersonRole.Contact;
                            TzPaymentTransactionType payType = TzPaymentTransactionType.Payment;

                            Int32 partyFID = 0;
                            Int32 counter = 0;
                            Guid PO_invoiceFID = Guid.Empty;
                            // Walks postings in document order. Non-invoice postings that are
                            // followed by a posting on a money account get linked to the last
                            // invoice seen. counter counts non-invoice postings since that
                            // invoice: the first gets OtherMerge, the second ArApMerge, later ones
                            // OtherMerge again.
                            foreach (TzDataRow row in dtPostings.Rows) {
                                #region Payment analysis

                                if (row[TzPostingFilter.InvoiceID].GuidValue == Guid.Empty) {

                                    if (dtPostings.Rows.IndexOf(row) < dtPostings.Rows.Count - 1 && this.IsLastPosting(row, dtPostings) == false) {
                                        row[TzPostingFilter.InvoiceID].Value = PO_invoiceFID;
                                        row[TzPostingFilter.PostingType].Value = counter == 2 ? (Int32)TzPostingType.ArApMerge : (Int32)TzPostingType.OtherMerge;
                                    }

                                    counter++;
                                }
                                else {
                                    counter = 1;
                                }

                                if (row[TzPostingFilter.InvoiceID].GuidValue != Guid.Empty) {
                                    PO_invoiceFID = row[TzPostingFilter.InvoiceID].GuidValue;
                                    // Collecting balance and exchange rate
                                    if (row[TzPostingFilter.IsDebit].BooleanValue) {
                                        payTotal += row[TzPostingFilter.AmountBase].DecimalValue + row[TzPostingFilter.VatAmount].DecimalValue;
                                        payTotalFC += row[TzPostingFilter.Amount].DecimalValue + row[TzPostingFilter.VatAmountFC].DecimalValue;
                                    }
                                    else {
                                        payTotal -= row[TzPostingFilter.AmountBase].DecimalValue + row[TzPostingFilter.VatAmount].DecimalValue;
                                        payTotalFC -= row[TzPostingFilter.Amount].DecimalValue + row[TzPostingFilter.VatAmountFC].DecimalValue;
                                    }

                                    Int32 currID = (Int32)this.InvoiceParty[row[TzPostingFilter.InvoiceID].GuidValue];

                                    // The first invoice fixes the party and role (debtor if the
                                    // guid is in debInvoiceIDs, else creditor). An invoice of a
                                    // different party clears the party and makes the payment an
                                    // attribution.
                                    if (partyFID == 0) {
                                        partyFID = currID;

                                        if (personRoleFID == TzPersonRole.Contact) {
                                            if (this.debInvoiceIDs.ContainsValue(row[TzPostingFilter.InvoiceID].GuidValue)) {
                                                personRoleFID = TzPersonRole.Debtor;
                                            }
                                            else {
                                                personRoleFID = TzPersonRole.Creditor;
                                            }
                                        }
                                    }
                                    else if (partyFID != -1 && partyFID != currID) {
                                        partyFID = -1;
                                        payType = TzPaymentTransactionType.Attribution;
                                    }
                                }
                                else if (accFID == -1 || (accFID != -1 && !this.ht_AccountID_MoneyAccount.Contains(accFID))) {
                                    desc = row[TzPostingFilter.Text].StringTrimValue;

                                    accFID = row[TzPostingFilter.AccountFID].IntValue;

                                    bankCurrencyFID = ((TzDataRow)this.ht_AccountID_Account[row[TzPostingFilter.AccountFID].IntValue])[TzAccountFilter.CurrencyFID].IntValue;
                                }
                                #endregion
                            }

                            #region Import the payment
                            // No payment is written when no invoice posting was found, since the
                            // role is still Contact.
                            if (personRoleFID != TzPersonRole.Contact) {
                                // A payment that nets to zero in both currencies gets no bank
                                // account.
                                if (payTotal == Decimal.Zero && payTotalFC == Decimal.Zero) {
                                    accFID = -1;
                                    bankCurrencyFID = -1;
                                }

                                // The rate stays 1 in client currency or without a bank; otherwise
                                // it is computed from the totals with the bank currency's unit.
                                if (bankCurrencyFID != CurrencyFID) {
                                    if (bankCurrencyFID == -1) {
                                        rate = Decimal.One;
                                    }
                                    else {
                                        TzDataRow cb = (TzDataRow)this.ht_CurrencyID_Currency[bankCurrencyFID]; // cb = currency_bank

                                        rate = cb[TzCurrencyFilter.FixRate].DecimalValue;
                                        TzFormat.CalcRate(payTotal, payTotalFC, cb[TzCurrencyFilter.UnitRate].DecimalValue, ref rate);
                                    }
                                }

                                // Debtor totals flip sign: a receivable credited with 100 gives a
                                // total of -100 above and a payment of 100 here.
                                if (personRoleFID == TzPersonRole.Debtor) {
                                    payTotal *= -1;
                                    payTotalFC *= -1;
                                }

                                TzDataRow rowPayment = new TzDataRow(TzTable.Payment);
                                rowPayment[TzPaymentFilter.Bank].Value = accFID;
                                rowPayment[TzPaymentFilter.Amount].Value = payTotal;
                                rowPayment[TzPaymentFilter.AmountFC].Value = payTotalFC;
                                rowPayment[TzPaymentFilter.PartyFID].Value = partyFID;
                                rowPayment[TzPaymentFilter.SlotFID].Value = transID;
                                rowPayment[TzPaymentFilter.Rate].Value = rate;
                                rowPayment[TzPaymentFilter.TransactionType].Value = (Int32)payType;
                                rowPayment[TzPaymentFilter.PersonRole].Value = (Int32)personRoleFID;
                                rowPayment[TzPaymentFilter.Description].Value = desc;
                                list_paymentRows.Add(rowPayment);

                                // An attribution becomes a payment run only when a bank account is
                                // registered for the bank-side ledger account; otherwise an error
                                // names that account's code, found by a reverse search of
                                // accountIDs.
                                if (payType == TzPaymentTransactionType.Attribution) {
                                    if (this.ht_AccFID_rows_BankAccount.Contains(accFID)) {
                                        TzDataRow rowPaymenRun = new TzDataRow(TzTable.PaymentRun);
                                        rowPaymenRun[TzPaymentRunFilter.BankAccountFID].Value = ((TzDataRow)this.ht_AccFID_rows_BankAccount[accFID]).PKey.IntValue;
                                        rowPaymenRun[TzPaymentRunFilter.Transfer].Value = false;
                                        rowPaymenRun[TzPaymentRunFilter.Instantpayment].Value = false;
                                        rowPaymenRun[TzPaymentRunFilter.SlotFID].Value = transID;
                                        rowPaymenRun[TzPaymentRunFilter.Date].Value = alibabaBuchung.Datum;

                                        list_paymentRows.Add(rowPaymenRun);
                                    }
                                    else {
                                        String accCode = String.Empty;
                                        if (accFID != -1) {
                                            foreach (String accountCode in this.accountIDs.Keys) {
                                                if ((Int32)this.accountIDs[accountCode] == accFID) {
                                                    accCode = accountCode;
                                                    break;
                                                }
                                            }
                                        }
                                        String warningString = TzLocalization.CreateText(155520, "PaymentRun [buchung.BelegNr = {0}] has link to not existing BankAccount [buchung.KontoNr ={1}]", belegNr, accCode);
                                        ((TableParseInfo)this.hashTables[TzTable.PaymentRun]).AddError(warningString);
                                    }
                                }
                            }

                            #endregion
                        }

                        ArrayList list_positions = new ArrayList(dtPostings.Rows.Count);
                        Decimal balance = 0;

                        #region Posting Check: debit-credit-Check
                        // Stays true only when no posting is linked to an invoice.
                        bool clOrCr = true;
                        foreach (TzDataRow rowPos in dtPostings.Rows) {

                            TzPostingType postingType = (TzPostingType)rowPos[TzPostingFilter.PostingType].IntValue;
                            if (postingType != TzPostingType.CostCenterPosting) {
                                // Balance check over non-cost-center postings: debit adds, credit
                                // subtracts. VAT is added only when the posting has a VAT code and
                                // its account differs from the tax account, so a VAT-type row is
                                // not counted twice.
                                Int32 sign = rowPos[TzPostingFilter.IsDebit].BooleanValue ? 1 : -1;
                                balance += rowPos[TzPostingFilter.AmountBase].DecimalValue * sign;

                                if (rowPos[TzPostingFilter.VatFID].IntValue != -1 && rowPos[TzPostingFilter.AccountFID].IntValue != rowPos[TzPostingFilter.TaxAccountFID].IntValue) {
                                    balance += rowPos[TzPostingFilter.VatAmount].DecimalValue * sign;
                                }
                            }

                            // Invoice postings move to the front, each later one ahead of the
                            // earlier ones; the others keep their order behind them.
                            if (postingType == TzPostingType.ArApFirstBookValue || postingType == TzPostingType.ArApMatchValue) {
                                list_positions.Insert(0, rowPos);
                                clOrCr = false;
                            }
                            else {
                                list_positions.Add(rowPos);

                            }
                        }
                        #endregion

                        // Exactly two postings without any invoice link form a simple entry.
                        if (clOrCr && list_positions.Count == 2) {
                            transactionType = TzTransactionType.OtherSimpleEntry;
                        }

                        // The tolerance is 0.01 (mantissa 1, scale 2): a balance of 0.004 passes,
                        // 0.01 rejects the document.
                        if (Math.Abs(balance) >= new Decimal(1, 0, 0, false, 2)) {
                            String warningString = TzLocalization.CreateText(155519, "Transaction [buchung.BelegNr = {0}] ignored because balance = {1}", belegNr, balance);
                            ((TableParseInfo)this.hashTables[TzTable.Transaction]).AddError(warningString);

                            this.parsedTransactions.Add(belegNr);
                        } else {
                            // Payments go in before postings; postings are renumbered from 1 in
                            // their new order and all point at the transaction ID.
                            foreach (TzDataRow rowPay in list_paymentRows) {
                                this.InsertRow(rowPay);
                            }

                            Int32 i = 1;
                            foreach (TzDataRow rowPos in list_positions) {

                                rowPos[TzPostingFilter.SeqNr].Value = i;
                                rowPos[TzPostingFilter.SlotFID].Value = transID;

                                this.InsertRow(rowPos);

                                i++;
                            }

                            pkGuids.Add(belegNr, transID);
                            this.parsedTransactions.Add(belegNr);

                            // Negative document numbers are stored as their absolute value and the
                            // change is reported.
                            Int32 absnr = Math.Abs(belegNr);
                            if (belegNr < 0) {
                                String warningString = TzLocalization.CreateText(155536, "Transaction [buchung.BelegNr = '{0}'] has been converted to '{1}'", belegNr, absnr);
                                ((TableParseInfo)hashTables[TzTable.Transaction]).AddError(warningString);
                            }

                            // Add Transaction Data
                            TzDataRow trow = new TzDataRow(TzTable.Transaction);
                            // Each transaction is written locked, in the imported fiscal year,
                            // with the document date of the last Buchung row loaded.
                            trow[TzTransactionFilter.TransactionID].Value = transID;
                            trow[TzTransactionFilter.FiscalYearFID].Value = this.curFiscalYearId;
                            trow[TzTransactionFilter.Slot].Value = gruppe.ToString();
                            trow[TzTransactionFilter.TransType].Value = (Int32)transactionType;
                            trow[TzTransactionFilter.DocNr].Value = absnr;
                            trow[TzTransactionFilter.DocDate].Value = alibabaBuchung.Datum;
                            trow[TzTransactionFilter.Locked].Value = true;
                            this.InsertRow(trow);
                        }
                    }
                }
            }

            // Open items no posting referred to are imported as unlinked invoices, creditors
            // first, then debtors; ImportInvoice rejects those dated inside the fiscal year.
            if (importInvoice) {
                this.CurrentMandant = this.mandantCreditor;
                AlibabaObjectEnumerator ie = this.CurrentMandant.GetOPs();
                while (ie.MoveNext()) {
                    AlibabaOP alibabaOP = (AlibabaOP)ie.Current;
                    String opNr = alibabaOP.OPNr;
                    if (!this.creInvoiceIDs.ContainsKey(opNr)) {
                        this.ImportInvoice(alibabaOP, null, InvoiceLinkType.Empty);
                    }
                }

                this.CurrentMandant = this.mandantDebtor;
                ie = this.CurrentMandant.GetOPs();
                while (ie.MoveNext()) {
                    AlibabaOP alibabaOP = (AlibabaOP)ie.Current;
                    String opNr = alibabaOP.OPNr;
                    if (!this.debInvoiceIDs.ContainsKey(opNr)) {
                        this.ImportInvoice(alibabaOP, null, InvoiceLinkType.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// True when the posting has no invoice link and no later posting in the table is on a
        /// money account. Example: for postings [cash, expense] the expense row is last, while the
        /// cash row is not if a later row is also on a money account. Invoice-linked rows always
        /// give false.
        /// </summary>
        private Boolean IsLastPosting(TzDataRow drCurrPosting, TzDataTable dtPostings) {
            if (drCurrPosting[TzPostingFilter.InvoiceID].GuidValue != Guid.Empty) {
                return false;
            }

            if (dtPostings.Rows.IndexOf(drCurrPosting) < dtPostings.Rows.Count - 1) {
                for(Int32 i = dtPostings.Rows.IndexOf(drCurrPosting) + 1; i < dtPostings.Rows.Count; i++) {
                    if (this.ht_AccountID_MoneyAccount.Contains(dtPostings.Rows[i][TzPostingFilter.AccountFID].Value)) {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A currency counts as zero when its unit text is "0" and its fixed rate is 0.
        /// </summary>
        private Boolean isZeroCurrency(Int32 id) {
            TzDataRow row = (TzDataRow)this.ht_CurrencyID_Currency[id];
            if (row[TzCurrencyFilter.UnitRate].StringTrimValue == "0" && row[TzCurrencyFilter.FixRate].DecimalValue == 0) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns -1 for a null, empty or unknown code; a known currency whose rates are zero is
        /// set to rate 1 first.
        /// </summary>
        private Int32 getIdCurrency(Object _key) {
            if (_key == null || (String)_key == "" || !this.currencyIDs.ContainsKey(_key)) {
                return -1;
            }

            Int32 id = (Int32)this.currencyIDs[_key];
            if (this.isZeroCurrency(id)) {
                this.setCurrencyNotZero(id);
            }
            
            return id;
        }

        private void setCurrencyNotZero(Int32 id) {
            TzDataRow row = (TzDataRow)this.ht_CurrencyID_Currency[id];
            row[TzCurrencyFilter.UnitRate].Value = "1";
            row[TzCurrencyFilter.FixRate].Value = 1;
        }

        /// <summary>
        /// For a source code whose converted code already has a VAT row, ParseVAT may only raise a
        /// collected rate. Otherwise it creates the VAT code and its rate rows for the VAT periods.
        /// list_vatRates collects the rate rows instead of inserting them.
        /// </summary>
        private void ParseVAT(AlibabaSteuer steuer, List<TzDataRow> list_vatRates) {
            String steuerID = steuer.SteuerID;
            if (steuerID == null || steuerID.Length == 0) {
                return;
            }

            String newVatCode = "";
            Int32 vatFID = -1;

            // Without any VAT period the code is converted once without a date; otherwise each
            // period date is tried until one yields a code with an existing VAT row.
            if (this.dictDateVatPeriod.Count == 0) {
                vatFID = this.GetVatID(steuerID, DateTime.MinValue, false, ref newVatCode);
            }

            foreach (DateTime dt in this.dictDateVatPeriod.Keys) {
                vatFID = this.GetVatID(steuerID, dt, false, ref newVatCode);
                if (vatFID != -1) {
                    break;
                }
            }

            // The first collected rate of that VAT below the source rate is raised to it. Example:
            // a collected rate of 5 and Prozent 0.06 becomes 6.
            if (vatFID != -1) {
                if (this.createVATPeriod && list_vatRates != null) {
                    Decimal rate = 100 * (Decimal)steuer.Prozent;
                    foreach (TzDataRow vatRow in list_vatRates) {
                        if (vatRow[TzVATRateFilter.VatFID].IntValue == vatFID && rate > vatRow[TzVATRateFilter.Rate].DecimalValue) {
                            vatRow[TzVATRateFilter.Rate].Value = rate;
                            break;
                        }
                    }
                }
            }
            else if (newVatCode != null) {
                // add account
                String accountCode = steuer.Konto;
                Int32 accountFID = -1;
                if (accountCode != null && accountCode.Length != 0) {
                    if (this.toImportTable(TzTable.Coa) || this.toImportTable(TzTable.CoaTreeView)) {
                        // The VAT account is only reserved when the chart is imported; otherwise
                        // the rates carry account -1.
                        accountFID = this.getId(this.accountIDs, this.preAccountIDs, accountCode);
                    }
                }

                // add vat
                vatFID = this.nextId();
                // Quote is a fraction scaled to percent: 0.5 gives 50, and 0 counts as 100.
                Decimal gross = (Decimal)steuer.Quote;
                if (gross == Decimal.Zero) {
                    gross = new Decimal(100);
                }
                else {
                    gross *= new Decimal(100);
                }
                Decimal rate = 100 * (Decimal)steuer.Prozent;
                String description = this.VATConverter.GetDescriptionByCode(newVatCode);

                // The code is inclusive when the source code is not entered net; steuerIDs.Add
                // throws if two source codes convert to the same new code.
                this.putVat(vatFID, newVatCode, description, !steuer.IstEingabeNetto);
                this.steuerIDs.Add(newVatCode, vatFID);

                // Template rates for this code are used when available. Otherwise one rate per
                // converter date is built, but only for dates that exactly match a VAT period
                // start.
                if (this.createVATPeriod) {
                    List<TzDataRow> list_vatRows;
                    if (this.dictVatRates.ContainsKey(newVatCode.ToUpper())) {
                        list_vatRows = this.dictVatRates[newVatCode.ToUpper()];
                    }
                    else {
                        list_vatRows = new List<TzDataRow>();

                        // In the case, when there is no ISO converter, we need created automatically VatRateTables
                        // for all vatPeriods.
                        foreach (DateTime date in this.VATConverter.GetDates(steuerID)) {
                            if (this.dictDateVatPeriod.ContainsKey(date)) {
                                TzDataRow vatRateRow = new TzDataRow(TzTable.VatRate);
                                vatRateRow[TzVATRateFilter.VatPeriodFID].Value = this.dictDateVatPeriod[date];
                                vatRateRow[TzVATRateFilter.Rate].Value = rate;
                                vatRateRow[TzVATRateFilter.GrossRate].Value = gross;

                                list_vatRows.Add(vatRateRow);
                            }
                        }
                    }

                    // Every rate is copied into a fresh row with its own ID, this VAT and the
                    // account, and is not default; putAccount may later set the default flag.
                    foreach (TzDataRow vatRow in list_vatRows) {
                        TzDataRow vatRateRow = new TzDataRow(TzTable.VatRate);
                        vatRateRow[TzVATRateFilter.VatRateID].Value = this.nextId();
                        vatRateRow[TzVATRateFilter.VatFID].Value = vatFID;
                        vatRateRow[TzVATRateFilter.VatPeriodFID].Value = vatRow[TzVATRateFilter.VatPeriodFID].Value;
                        vatRateRow[TzVATRateFilter.AccountFID].Value = accountFID;
                        vatRateRow[TzVATRateFilter.IsDefault].Value = false;
                        vatRateRow[TzVATRateFilter.Rate].Value = vatRow[TzVATRateFilter.Rate].Value;
                        vatRateRow[TzVATRateFilter.GrossRate].Value = vatRow[TzVATRateFilter.GrossRate].Value;

                        if (list_vatRates != null) {
                            list_vatRates.Add(vatRateRow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts a source code for the given date and returns the VAT FID, or -1 when the code
        /// is empty or has no VAT row. When the converter returns null, either an exception is
        /// thrown or -1 returned with newVatCode left null.
        /// </summary>
        private Int32 GetVatID(String vatCode, DateTime docDate, Boolean toThrowException, ref String newVatCode) {
            if (vatCode == null || vatCode == "") {
                return -1;
            }

            // throw exception, and function quits, if code was not found
            newVatCode = this.VATConverter.GetVATConverted(vatCode, settings.IsVATConvert, docDate);
            if (newVatCode == null) {
                if (toThrowException) {
                    throw new Exception(String.Format("Code '{0}' does not exist in Vat convertion table", vatCode));
                }
                else {
                    return -1;
                }
            }

            return this.getId(this.steuerIDs, newVatCode);
        }

        /// <summary>
        /// Keeps the VAT periods in force during the fiscal year, assuming rows sorted by start
        /// date. That is the period running at the fiscal year start plus those starting before its
        /// end. Example: starts P1 &lt; from &lt; P2 &lt; until &lt; P3 give P1 and P2. If nothing
        /// matched, the last row is used when all start on or before the start, otherwise the first
        /// row.
        /// </summary>
        public static DataTable GetFiscalYearPeriods(DataTable dtVatPeriods, DateTime dateFrom, DateTime dateUntil) {
            DataTable dt = dtVatPeriods.Clone();
            DataRow rowRecent = null;

            // here we remove time from dates, to ensure correct list processing.
            dateFrom = dateFrom.Date;
            // Times are dropped so a period starting on the fiscal year's first day compares as
            // equal, not later.
            dateUntil = dateUntil.Date;

            foreach (DataRow row in dtVatPeriods.Rows) {
                DateTime dt1 = ((DateTime)row["dateFrom"]).Date;

                // The first period starting after the fiscal year start pulls in the period before
                // it, which is the one in force on the first day.
                if (dt.Rows.Count == 0) {
                    if (dt1 > dateFrom) {
                        if (rowRecent != null) {
                            dt.ImportRow(rowRecent);
                        }
                    }
                }

                if (dt.Rows.Count > 0) {
                    if (dt1 <= dateUntil) {
                        dt.ImportRow(row);
                    }
                }

                // Periods are sorted, so the first one starting after the end ends the walk.
                if (dt1 > dateUntil) {
                    break;
                }

                rowRecent = row;
            }

            // it was not inserted any row
            if (dt.Rows.Count == 0) {
                if (rowRecent != null && ((DateTime)rowRecent["dateFrom"]).Date <= dateFrom) {
                    dt.ImportRow(dtVatPeriods.Rows[dtVatPeriods.Rows.Count - 1]);
                }
                else {
                    dt.ImportRow(dtVatPeriods.Rows[0]);
                }
            }

            return dt;
        }

        /// <summary>
        /// Writes creditor or debtor master data for every PK of the current session: a pay method
        /// per PK, plus one contact person and one creditor or debtor record per party. The side
        /// comes from the creditors property, so CurrentMandant and pkIDs must be set by the
        /// caller.
        /// </summary>
        private void ImportPK() {
            // Runs only when the side's table and pay methods are both imported.
            if (creditors && toImportTable(TzTable.Creditor) && toImportTable(TzTable.PayMethod) ||
                    !creditors && toImportTable(TzTable.Debtor) && toImportTable(TzTable.PayMethod)) {
                
                AlibabaObjectEnumerator ie = this.CurrentMandant.GetPKs();
                while (ie.MoveNext()) {
                    AlibabaPK pk = (AlibabaPK)ie.Current;

                    Int32 nr = pk.PKNr;
                    // A PK whose IstKredi flag disagrees with the session's side is reported and
                    // skipped.
                    if (pk.IstKredi != this.creditors) {
                        String warningString = TzLocalization.CreateText(155524, "PK object [pk.PKNr = {0}] has invalid flag 'IstKredi'", nr);
                        ((TableParseInfo)this.hashTables[TzTable.Party]).AddError(warningString);
                        continue;
                    }

                    // PK numbers already written for this side are skipped.
                    Int32 foreignID = this.getId(this.pkIDs, nr);
                    if (foreignID == -1) {
                        foreignID = this.nextId();

                        String adrID = pk.AdressID;
                        Int32 partyFID = this.getId(this.adresseIDs, adrID);
                        if (partyFID == -1) {
                            String warningString = TzLocalization.CreateText(155525, "PK object [pk.PKNr = {0}] has link to not existing object Adresse [pk.AdressID = {1}]", nr, adrID);
                            ((TableParseInfo)this.hashTables[TzTable.Party]).AddError(warningString);

                            continue;
                        }

                        // Every accepted PK gets its own pay method, registered by PK number so
                        // invoices can reach it.
                        Int32 payMethodFID = this.nextId();
                        Int32 paymentType = pk.Zahlungsart;
                        TzPaymentType payType = TzPaymentType.Zb;

                        Int32 pkID = pk.PKNr;

                        String accountCode = pk.KontoNr;
                        Int32 accountFID;
                        if (String.IsNullOrEmpty(accountCode)) {
                            accountFID = -1;
                        }
                        else {
                            accountFID = this.getId(this.accountIDs, accountCode);
                        }

                        String bankCode = pk.BankNr;
                        Int32 bankFID = this.getId(this.bankIDs, bankCode);

                        String bankIDCode = pk.BankId;
                        Int32 bankAccountFID = this.getId(this.bankstammIDs, bankIDCode);
                        String custAccountIBAN = pk.BankKto;
                        String currency = string.Empty;
                        String idxPK = pk.PkIndex;

                        Int32 personRole;
                        if (this.creditors) {
                            personRole = (Int32)TzPersonRole.Creditor;
                            this.ht_PayMethods_Creditor.Add(pkID, payMethodFID);
                        }
                        else {
                            personRole = (Int32)TzPersonRole.Debtor;
                            this.ht_PayMethods_Debtor.Add(pkID, payMethodFID);
                        }

                        if (this.creditors) {

                            #region Pay Type Definitions creditor
                            // Creditor payment type codes map to target pay types; codes 9 and 11
                            // to 13 need an IBAN and otherwise fall back to Zb, which also covers
                            // every unlisted code.
                            switch (paymentType) {
                                case 1:
                                case 2:
                                case 3:
                                    // Postcheck
                                    payType = TzPaymentType.Giro;
                                    break;
                                case 8:
                                    // Bankcheck
                                    payType = TzPaymentType.Check;
                                    break;
                                case 7:
                                    // Transferauftrag
                                    payType = TzPaymentType.Transfer;
                                    break;
                                case 4:
                                    payType = TzPaymentType.DebitTransfer;
                                    break;
                                case 5:
                                    // Bar
                                    payType = TzPaymentType.Cash;
                                    break;
                                case 6:
                                    payType = TzPaymentType.OtherPayment;
                                    break;
                                case 9:
                                    // Bankkonto
                                    String iban = pk.IBAN;
                                    if (!String.IsNullOrEmpty(iban)) {
                                        custAccountIBAN = iban;
                                        payType = TzPaymentType.PostTransfer;
                                    }
                                    break;
                                case 11:
                                case 12:
                                case 13:
                                    // ISR
                                    String iban2 = pk.IBAN;
                                    if (!String.IsNullOrEmpty(iban2)) {
                                        custAccountIBAN = iban2;
                                        payType = TzPaymentType.OrangeTransaction;
                                    }
                                    break;
                                default:
                                    payType = TzPaymentType.Zb;
                                    break;
                            }
                            #endregion
                        }
                        else {

                            #region Pay Type Definitions debitor
                            // For debtors only codes 1, 2, 3 and 9 change the type (to Isr); all
                            // others keep Zb.
                            switch (paymentType) {
                                    case 1:
                                    case 2:
                                    case 3:
                                    case 9:
                                        payType = TzPaymentType.Isr;
                                        break;
                                }
                            #endregion
                        }

                        // The pay method name is the pay type's text plus "-" plus the ISO code of
                        // the account's currency; it stays empty when the account or its currency
                        // is unknown.
                        TzDataRow rowAccount = (TzDataRow)this.ht_AccountID_Account[accountFID];
                        if (rowAccount != null) {
                            Int32 accFwID = rowAccount[TzAccountFilter.CurrencyFID].IntValue;
                            TzDataRow currencyRow = (TzDataRow)this.ht_CurrencyID_Currency[accFwID];

                            if (currencyRow != null) {
                                String currCode = currencyRow[TzCurrencyFilter.IsoCode].StringValue;
                                currency = TzLocalization.GetEnumText(payType, false) + "-" + currCode;
                            }
                        }

                        this.putPayMethod(payMethodFID,
                                          partyFID,
                                          (Int32)payType,
                                          accountFID,
                                          bankAccountFID,
                                          bankFID,
                                          custAccountIBAN,
                                          currency,
                                          idxPK,
                                          personRole);

                        // Only the first PK of a party on each side creates the contact person and
                        // the creditor or debtor record; later PKs of that party only add their
                        // pay method.
                        if ((this.creditors && !this.ar_PartyIDsWithCreditors.Contains(partyFID)) || (!this.creditors && !this.ar_PartyIDsWithDebtors.Contains(partyFID))) {
                            // Import Contact person

                            String kontaktPerson = pk.KontaktPerson;
                            String lastName = String.Empty;
                            String firstName = String.Empty;
                            String title = String.Empty;

                            // Splits on single spaces. One word or more than three words all
                            // become the last name. With two words the first is a title or first
                            // name. With three, a leading title is split off, else the first two
                            // form the first name. Example: "Frau A B" gives title "Frau", first
                            // "A", last "B".
                            String[] sa = kontaktPerson.Split(new Char[] { ' ' });
                            Int32 n = sa.GetLength(0);

                            if (n < 2 || n > 3) {
                                lastName = kontaktPerson;
                            }
                            else if (n == 2) {
                                String str = sa[0];
                                if (this.titles.Contains(str)) {
                                    title = str;
                                }
                                else {
                                    firstName = str;
                                }
                                lastName = sa[1];
                            }
                            else {
                                String str = sa[0];
                                if (this.titles.Contains(str)) {
                                    title = str;
                                    firstName = sa[1];
                                }
                                else {
                                    firstName = str + " " + sa[1];
                                }
                                lastName = sa[2];
                            }

                            // Phone, e-mail and salutation come from the address when the current
                            // session finds it; otherwise the person has no details at all.
                            AlibabaAdresse adrs = this.CurrentMandant.GetAdresse(adrID);
                            if (adrs != null) {
                                this.putPerson(this.nextId(), partyFID, personRole,
                                                            true,
                                                            title,
                                                            firstName,
                                                            "",
                                                            lastName,
                                                            "",
                                                            "",
                                                            adrs.Telefon2,
                                                            adrs.Telefon3,
                                                            adrs.EMail,
                                                            adrs.Briefanrede);
                            }
                            else {
                                this.putPerson(this.nextId(), partyFID, personRole,
                                                            true,
                                                            string.Empty,
                                                            string.Empty,
                                                            string.Empty,
                                                            string.Empty,
                                                            string.Empty,
                                                            string.Empty,
                                                            string.Empty,
                                                            string.Empty,
                                                            string.Empty,
                                                            string.Empty);
                            }

                            // The counter account in GKontoNr replaces the account used for the
                            // pay method when writing the creditor or debtor record.
                            String custAccountCode = pk.GKontoNr;
                            if (String.IsNullOrEmpty(custAccountCode)) {
                                accountFID = -1;
                            }
                            else {
                                accountFID = this.getId(this.accountIDs, custAccountCode);
                            }

                            Int32 defDebFID, defCreFID;
                            this.GetPartyPaytermFID(pk.Zahlungsbedingung, out defDebFID, out defCreFID);

                            if (this.creditors) {
                                this.putCreditor(foreignID, partyFID, accountFID, defCreFID, pk.Kreditlimite, pk.Code, pk.KundenNr, payMethodFID);
                                this.ar_PartyIDsWithCreditors.Add(partyFID);
                            }
                            else {
                                this.putDebtor(foreignID, partyFID, accountFID, defDebFID, pk.Kreditlimite, pk.Code, (pk.Mahnlock != 0), false, payMethodFID);
                                this.ar_PartyIDsWithDebtors.Add(partyFID);
                            }

                            // Only PKs that produced a creditor or debtor record are remembered
                            // here.
                            this.pkIDs.Add(nr, foreignID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Without a pay term code and without any imported pay terms, the host client's defaults
        /// are loaded and written once, then returned to every later caller. Otherwise both outputs
        /// get the FID of the named pay term, or -1 when it is unknown.
        /// </summary>
        private void GetPartyPaytermFID(String zahlungsbedingung, out Int32 defDebtorID, out Int32 defCreditorID) {
            defDebtorID = -1;
            defCreditorID = -1;

            // Load default IDs in first way
            if (String.IsNullOrEmpty(zahlungsbedingung) && this.zahlbedIDs.Count == 0) {
                if (!this.loadedDefaultPayterm) {
                    TzParserEventArgs eaPayterm = new TzParserEventArgs();
                    eaPayterm.TableEnum = TzTable.PayTerm;
                    OnNeedData(eaPayterm);

                    if (eaPayterm.DataSet != null) {
                        DataTable dtPayTerm = eaPayterm.DataSet.Tables["PayTerm"];
                        // Each host pay term is rewritten with a new ID; the rows flagged as
                        // default debtor or creditor set the default IDs.
                        if (dtPayTerm.Rows.Count > 0) {
                            foreach (DataRow row in dtPayTerm.Rows) {
                                Int32 id = this.nextId();

                                if ((Boolean)row["isDefaultDebtor"]) {
                                    this.defaultDebtorPayTermID = id;
                                }

                                if ((Boolean)row["isDefaultCreditor"]) {
                                    this.defaultCreditorPayTermID = id;
                                }

                                TzPayTermDataRow dataRow = new TzPayTermDataRow();
                                dataRow.Import(row, false);

                                String code = dataRow[TzPayTermFilter.PayTermCode].StringTrimValue;

                                this.putPayTerm(id, code,
                                     dataRow[TzPayTermFilter.PayTermText].StringTrimValue,
                                     dataRow[TzPayTermFilter.PayTermDueDate].IntValue);
                            }

                            // When only one default exists it serves both sides.
                            if (this.defaultCreditorPayTermID == -1 && this.defaultDebtorPayTermID != -1) {
                                this.defaultCreditorPayTermID = this.defaultDebtorPayTermID;
                            }

                            if (this.defaultDebtorPayTermID == -1 && this.defaultCreditorPayTermID != -1) {
                                this.defaultDebtorPayTermID = this.defaultCreditorPayTermID;
                            }
                            defDebtorID = this.defaultDebtorPayTermID;
                            defCreditorID = this.defaultCreditorPayTermID;

                            // Details attach to the default debtor or creditor term according to
                            // the detail row's own isDefaultDebtor flag.
                            dtPayTerm = eaPayterm.DataSet.Tables["PayTermDetail"];
                            foreach (DataRow row in dtPayTerm.Rows) {
                                TzPayTermDetailDataRow dataRow = new TzPayTermDetailDataRow();
                                dataRow.Import(row, false);

                                this.putPayTermDetail((Boolean)row["isDefaultDebtor"] ? this.defaultDebtorPayTermID : this.defaultCreditorPayTermID,
                                                       dataRow[TzPayTermDetailFilter.DiscountPercent].DecimalValue,
                                                       dataRow[TzPayTermDetailFilter.WithinDueDays].IntValue);
                            }
                        }
                    }
                    else {
                        // No data set at all means no source client was chosen to copy defaults
                        // from, which aborts the import.
                        throw new Exception(TzLocalization.CreateText(150379, "Please select 'Copy defaults from' client to use default payterm."));
                    }
                    this.loadedDefaultPayterm = true;
                }
                defDebtorID = this.defaultDebtorPayTermID;
                defCreditorID = this.defaultCreditorPayTermID;
            }
            else {
                Int32 id = this.getId(this.zahlbedIDs, zahlungsbedingung);
                defDebtorID = defCreditorID = id;
            }
        }

        /// <summary>
        /// Walks the subtree from the given node, the son first and then the brother chain, writing
        /// counter details for each node once. A node that was ignored or references an ignored
        /// counter is not written, and its son and brothers are not visited from it. The same
        /// Struktur object is reloaded throughout, so callers must not rely on its position
        /// afterwards.
        /// </summary>
        private void importZaehlerReferences(AlibabaStruktur _struktur, String _coaName) {
            Int32 keyNr = _struktur.KeyNr;
            String keyId = _struktur.KeyId;
            String bezeichnung = _struktur.Bezeichnung;

            String zaehler1 = _struktur.Zaehler1;
            String zaehler2 = _struktur.Zaehler2;

            if (!this.curCoaObjects.importedCounterDetails.Contains(keyNr) && 
                !this.list_coaElementsIgnoredIDs.Contains(keyId) && 
                !this.list_coaElementsIgnoredIDs.Contains(zaehler1) && 
                !this.list_coaElementsIgnoredIDs.Contains(zaehler2)) {
                
                this.curCoaObjects.importedCounterDetails.Add(keyNr);

                this.importZaehlerReference(keyNr, zaehler1, _struktur.ZaehlerTyp1, _coaName);
                this.importZaehlerReference(keyNr, zaehler2, _struktur.ZaehlerTyp2, _coaName);

                Int32 nr = _struktur.KeySohn;
                Int32 bruderNr = _struktur.KeyBruder;
                // The son's subtree is done before the brothers, each recursion reloading
                // _struktur.
                if (nr != 0 && _struktur.LoadByKeyNr(nr) == 0) {
                    this.importZaehlerReferences(_struktur, _coaName);
                }

                // The brother chain ends at 0 or at a key that cannot be loaded.
                while (bruderNr != 0) {
                    if (_struktur.LoadByKeyNr(bruderNr) != 0) {
                        break;
                    }
                    this.importZaehlerReferences(_struktur, _coaName);
                    bruderNr = _struktur.KeyBruder;
                }
            }
        }

        /// <summary>
        /// Links a node to one of its counters. An unknown counter aborts the import, while a node
        /// without a tree item is tolerated only when it was marked invalid.
        /// </summary>
        private void importZaehlerReference(Int32 _keyNr, String _zaehler, Int32 _zaehlerTyp, String _coaName) {
            if (_zaehler != null && _zaehler.Length != 0) {
                Int32 counterFID = this.getId(this.curCoaObjects.counterIDs, _zaehler);
                if (counterFID == -1) {
                    throw new Exception(TzLocalization.CreateText(155526, "Struktur object '{0}' has invalid link to Zaehler '{1}'", _keyNr, _zaehler));
                }

                Int32 coaItemFID = this.getId(this.curCoaObjects.strukturCtvIds, _keyNr);
                if (coaItemFID != -1) {
                    // A non-zero counter type sets the detail's state.
                    this.putCounterDetail(counterFID, coaItemFID, (_zaehlerTyp != 0));
                }
                else {
                    if (!this.curCoaObjects.invalidStrukturNrs.Contains(_keyNr)) {
                        throw new Exception(TzLocalization.CreateText(155527, "COA item ID not found for Struktur with KeyNr '{0}'", _keyNr));
                    }
                }
            }
        }
         
        /// <summary>
        /// Marks nodes that must not become tree items and collects the KeyNrs of the son and of
        /// the whole brother chain. _struktur is reloaded along that chain, so on return it stands
        /// on the last brother loaded.
        /// </summary>
        private void determineInvalidStrukturs(AlibabaStruktur _struktur, List<Int32> list_SohnBruder) {
            Int32 keyNr = _struktur.KeyNr;
            String keyId = _struktur.KeyId;
            Int32 type = _struktur.Typ;
            if (type == 8) {
                type = STRUKTUR_TYP_KONTO;
            }

            Int32 keySohn = _struktur.KeySohn;

            // An empty code is allowed only for a group without a son, which is marked invalid;
            // anything else aborts the import.
            if (keyId == null || keyId.Length == 0) {
                Boolean isError = true;
                if (type == 0 && keySohn == 0) {
                    this.curCoaObjects.invalidStrukturNrs.Add(keyNr);
                    isError = false;
                }

                if (isError) {
                    throw new Exception(TzLocalization.CreateText(155528, "Source database contains empty COA item code (Struktur.KeyId)"));
                }
            }

            // Account-type nodes are invalid when their Konto does not exist. Mirrors and copies
            // are also invalid when the Konto is a cost center or has no KONTO node of its own;
            // that check uses a separate Struktur object so _struktur stays in place.
            if (type == STRUKTUR_TYP_KONTO || type == STRUKTUR_TYP_ACCOUNTMIRROR || type == STRUKTUR_TYP_ACCOUNTCOPY) {
                AlibabaKonto konto = null;

                konto = this.CurrentMandant.GetKonto(keyId);
                if (konto == null && !this.curCoaObjects.invalidStrukturNrs.Contains(keyNr)) {
                    this.curCoaObjects.invalidStrukturNrs.Add(keyNr);
                }

                if (konto != null && type != STRUKTUR_TYP_KONTO) {
                    if (konto.Typ > 3) {
                        if (!this.curCoaObjects.invalidStrukturNrs.Contains(keyNr)) {
                            this.curCoaObjects.invalidStrukturNrs.Add(keyNr);
                        }
                    }
                    else if (this.CurrentMandant.GetStruktur().LoadByKeyId(keyId, STRUKTUR_TYP_KONTO) != 0 &&
                             !this.curCoaObjects.invalidStrukturNrs.Contains(keyNr)) {
                        this.curCoaObjects.invalidStrukturNrs.Add(keyNr);
                    }
                }
            }

            // The brothers are only collected, not inspected, here; ImportCOA's loop over the list
            // inspects them.
            Int32 brother = _struktur.KeyBruder;

            if (keySohn != 0 && !list_SohnBruder.Contains(keySohn)) {
                list_SohnBruder.Add(keySohn);
            }

            while (brother != 0 && !list_SohnBruder.Contains(brother)) {
                list_SohnBruder.Add(brother);

                if (_struktur.LoadByKeyNr(brother) != 0) {
                    break;
                }
                brother = _struktur.KeyBruder;
            }
        }

        /// <summary>
        /// Turns one structure node into target rows: an account, a cost center or a folder, an
        /// account area, or a chart tree item. It then passes the previous-item ID, branch flag and
        /// compare target on to the node's son and brothers. The tree item's group and account area
        /// come from walking up to the node's root.
        /// </summary>
        private void importStruktur(AlibabaStruktur _struktur,
                                       Int32 _alibabaCoaId,
                                       Int32 _topazCoaId,
                                       Int32 _prevId,
                                       Boolean _notIgnoredBranch,
                                       List<Int32> list_SohnBruder,
                                       Int32 _parentCompareFID, Boolean isSohn) {
            Boolean notIgnoredBranch = _notIgnoredBranch;

            Int32 keyNr = _struktur.KeyNr;
            // A node already built or marked invalid writes nothing, but its son and brothers must
            // still be registered.
            if (this.curCoaObjects.strukturCtvIds.ContainsKey(keyNr) || this.curCoaObjects.invalidStrukturNrs.Contains(keyNr)) {
                this.ParseForBruderAndSohnLinks(_struktur, _prevId, _notIgnoredBranch, -1, _parentCompareFID, list_SohnBruder, TzCoaItemType.CoaItem);
                return;
            }

            Int32 compareFid = -1;
            String keyId = _struktur.KeyId;
            Int32 type = _struktur.Typ;
            if (type == 8) {
                type = STRUKTUR_TYP_KONTO;
            }

            Int32 keyVater = _struktur.KeyVater;

            Int32 wurzelTyp = _struktur.WurzelTyp;

            TzTreeItemType newCoaItemTypeFID = TzTreeItemType.None;
            Int32 nr1 = -1,
                    nr2 = -1;
            Boolean flag1 = false;
            Int32 nr3 = -1;
            String bez1 = _struktur.Bezeichnung,
                   bez2 = _struktur.Bezeichnung2;
            Boolean textblock = false;

            // A second name starting with '#' becomes a separate text block with every '#'
            // removed. Otherwise it is appended to the first name after a space, so an empty
            // second name still leaves a trailing space.
            if (bez2.Length > 0 && bez2[0] == '#') {
                bez2 = bez2.Replace("#", "");
                textblock = true;
            }
            else {
                bez1 += " ";
                bez1 += bez2;
                bez2 = string.Empty;
            }

            String remarks = string.Empty;
            TzCoaItemType tType = TzCoaItemType.CoaItem;

            // Account nodes need their Konto; determineInvalidStrukturs has already marked the
            // ones without it, so a missing Konto here aborts the import.
            if (type == STRUKTUR_TYP_KONTO) {
                AlibabaKonto alibabaKonto = this.CurrentMandant.GetKonto(keyId);
                if (alibabaKonto == null) {
                    throw new Exception("Internal Exception: this could not happen: Konto can not be loaded in importStruktur");
                }

                Int32 kontoTyp = alibabaKonto.Typ;
                // Konto types above 3 are cost centers. They are created once per code with an ID
                // that may already have been reserved by a sibling or a reference, and the
                // reservations are then removed.
                if (kontoTyp > 3) { // cost center
                    
                    if (!this.costcenterIDs.ContainsKey(keyId)) {
                        nr2 = this.generateCostCenterItemId(keyNr, keyId);

                        Int32 parentCompareFID = this.getId(this.curCostCenterObjects.strukturCtvIds, keyVater);

                        tType = TzCoaItemType.CostCenter;

                        this.putCostCenter(nr2, keyId, alibabaKonto.Bezeichnung + " " + alibabaKonto.Bezeichnung2, "", _prevId, parentCompareFID);

                        if (this.curCostCenterObjects.preStrukturCtvIds.ContainsKey(keyNr)) {
                            this.curCostCenterObjects.preStrukturCtvIds.Remove(keyNr);
                        }

                        this.curCostCenterObjects.strukturCtvIds.Add(keyNr, nr2);

                        if (this.preCostcenterIDs.ContainsKey(keyId)) {
                            this.preCostcenterIDs.Remove(keyId);
                        }

                        this.costcenterIDs.Add(keyId, nr2);
                    }
                }
                else {
                    // Ordinary accounts are only built in branches still imported; an ignored
                    // branch produces no account and no tree item.
                    if (notIgnoredBranch) {
                        String costCenterCode = alibabaKonto.KostenStelle;
                        String steuerCode = alibabaKonto.SteuerID;

                        Int32 costCenterFID = -1;
                        if (costCenterCode != null && costCenterCode.Length != 0) {
                            costCenterFID = this.getId(this.costcenterIDs, this.preCostcenterIDs, costCenterCode);
                        }
                        else {
                            costCenterFID = -1;
                        }
                        
                        Int32 vatFID;
                        String newVatCode = "";
                        // Account VAT is converted without a date; an unconvertible code aborts
                        // the import.
                        vatFID = this.GetVatID(steuerCode, DateTime.MinValue, true, ref newVatCode);

                        Int32 accountTypeFID;
                        // Konto types 0 to 3 map to asset, liability, expense and income; any
                        // other value aborts the import.
                        if (kontoTyp == 0) {
                            accountTypeFID = (Int32)TzAccountTypeEnum.Asset;
                        }
                        else if (kontoTyp == 1) {
                            accountTypeFID = (Int32)TzAccountTypeEnum.Liability;
                        }
                        else if (kontoTyp == 2) {
                            accountTypeFID = (Int32)TzAccountTypeEnum.Expense;
                        }
                        else if (kontoTyp == 3) {
                            accountTypeFID = (Int32)TzAccountTypeEnum.Income;
                        }
                        else {
                            throw new Exception(TzLocalization.CreateText(155529, "Unknown Konto type '{0}' [Konto = {1}]", kontoTyp, keyId));
                        }

                        // Non-numeric codes give -1. Only numeric codes from 1000 to 1080
                        // inclusive become money accounts: code 1020 does, 1100 does not.
                        Int32 pos = 1;
                        try {
                            pos = Int32.Parse(keyId);
                        }
                        catch (ThreadAbortException) {
                            throw;
                        }
                        catch (Exception) {
                            pos = -1;
                        }

                        nr2 = this.getId(this.accountIDs, keyId);
                        // A new account, or a node with a blank name, takes its names from the
                        // Konto, with the same '#' text-block rule as above.
                        if (nr2 == -1 || bez1.Trim() == string.Empty) {
                            bez1 = alibabaKonto.Bezeichnung;
                            bez2 = alibabaKonto.Bezeichnung2;
                            if (bez2.Length > 0 && bez2[0] == '#') {
                                bez2 = bez2.Replace("#", "");
                                textblock = true;
                            }
                            else {
                                textblock = false;
                                bez1 += " ";
                                bez1 += bez2;
                                bez2 = string.Empty;
                            }
                        }

                        // A new account takes over an ID reserved earlier by a reference, or draws
                        // a fresh one; its tree item ID is drawn the same way, and nr3 links item
                        // and account.
                        if (nr2 == -1) {
                            nr2 = this.getId(this.preAccountIDs, keyId);
                            if (nr2 == -1) {
                                nr2 = this.nextId();
                            }
                            else {
                                this.preAccountIDs.Remove(keyId);
                            }

                            nr1 = this.generateCoaItemId(keyNr);

                            nr3 = nr2;
                
                            flag1 = alibabaKonto.IstGeheim;

                            String currencyCode = alibabaKonto.FwID;

                            currencyCode = this.CurrencyConverter.GetCurrencyConverted(currencyCode,
                                                                                       settings.IsCurrencyConvert);

                            Int32 currencyFID = this.getIdCurrency(currencyCode);

                            // An unknown account currency falls back to the client currency, and
                            // then the foreign carried balance is set equal to the base one.
                            Boolean useDefaultCurr = false;
                            if (currencyFID == -1) {
                                useDefaultCurr = true;
                                currencyFID = this.CurrencyFID;
                            }

                            Vortrag vortrag = (Vortrag)this.accountVortrags[keyId];
                            Decimal vortragTc = 0, vortragTcFc = 0;

                            if (vortrag != null) {
                                vortragTc = vortrag.vortrag;
                                vortragTcFc = vortrag.vortragFW;
                            }

                            if (useDefaultCurr) {
                                vortragTcFc = vortragTc;
                            }
                            else if (vortragTcFc == Decimal.Zero) {
                                vortragTcFc = vortragTc;
                            }

                            // The compare flag comes from the node, money status from the code
                            // range, and the carried balance from the creditor session.
                            this.putAccount(nr2, nr1, accountTypeFID, _struktur.Vergleichen, currencyFID, vatFID, costCenterFID,
                                            pos >= 1000 && pos <= 1080, false,
                                            alibabaKonto.IstKstZwingend, alibabaKonto.FlagKeineLeeren, false, vortragTc, vortragTcFc, keyId);

                            this.accountIDs.Add(keyId, nr2);

                            Decimal budget = alibabaKonto.Budget;
                            
                            // The first budget account creates one budget, "Hauptbudget", for the
                            // fiscal year. The annual amount is split evenly over the month
                            // starts: 1200 over 12 months gives 100 per month, with the account's
                            // cost center.
                            if (toImportTable(TzTable.Budget) && budget != Decimal.Zero) {
                                // if there is no budget yet, create it
                                if (budgetID == -1) {
                                    this.budgetID = this.nextId();
                                    this.putBudget(budgetID, this.curFiscalYearId, "Hauptbudget", "");
                                }
                                if (this.curDbBudgetDates == null) {
                                    // first day of every month of the fiscal year
                                    this.curDbBudgetDates = new ArrayList();
                                    // Month starts run from the first day of the fiscal year and
                                    // then the first of each following month while earlier than
                                    // its end; a start in mid-month keeps that day as the first
                                    // entry.
                                    DateTime dateFrom = this.CurrentMandant.DatumAnfang;
                                    DateTime dateUntil = this.CurrentMandant.DatumEnde;
                                    do {
                                        this.curDbBudgetDates.Add(dateFrom);
                                        dateFrom = dateFrom.AddMonths(1);
                                        dateFrom = dateFrom.AddDays(1 - dateFrom.Day);
                                    } while (dateFrom < dateUntil);
                                }
                                budget /= this.curDbBudgetDates.Count; // Divide total Budget by number of months
                                foreach (DateTime dt in this.curDbBudgetDates) {
                                    this.putBudgetPeriod(this.nextId(), nr2, this.budgetID, dt, budget, costCenterFID);
                                }
                            }
                        }
                        else {
                            // An account already created for another node only gets a new tree
                            // item linked to it; its absence here aborts the import.
                            nr1 = this.generateCoaItemId(keyNr);
                            nr3 = this.getId(this.accountIDs, keyId);
                            if (nr3 == -1) {
                                throw new Exception("Internal Exception: there is no link account - its impossible");
                            }
                        }

                        newCoaItemTypeFID = TzTreeItemType.Account;
                    }
                }
            }
            else if (notIgnoredBranch && wurzelTyp != 4) {
                // A root type of 1 or 2 on a node reached as a son is demoted to an ordinary
                // group.
                if (isSohn) {
                    if (wurzelTyp == 1 || wurzelTyp == 2) {
                        wurzelTyp = 0;
                        type = STRUKTUR_TYP_GROUP;
                    }
                }

                // Roots with type 1 or 2 become account areas, balance for 1 and nominal for 2,
                // one per distinct trimmed name; the latest area of each type is remembered for
                // the items below it.
                if (wurzelTyp == 1 || wurzelTyp == 2) {
                    String alibabaName = _struktur.Bezeichnung.Trim();
                    
                    if (!this.accAreasNames.Contains(alibabaName)) {
                        Int32 accAreaID = this.nextId();
                        this.accAreasNames.Add(alibabaName, accAreaID);

                        this.putAccountArea(accAreaID, alibabaName, (wurzelTyp == 1));

                        if (wurzelTyp == 1) {
                            this.accAreaID1 = accAreaID;
                        }
                        else {
                            this.accAreaID2 = accAreaID;
                        }
                    }
                }
                else {

                    // Nodes with WurzelTyp 0 and KeyVater not equal to 1 get a tree item whose
                    // type depends on the node type; a node type not listed keeps type None.
                    if (wurzelTyp == 0 && keyVater != 1) {
                        nr1 = this.generateCoaItemId(keyNr);
                            
                        switch(type) {
                            case STRUKTUR_TYP_ACCOUNTCOPY:
                                // Copies and mirrors point at the account by code, reserving its
                                // ID if the account does not exist yet.
                                nr3 = this.getId(this.accountIDs, this.preAccountIDs, keyId);
                                newCoaItemTypeFID = TzTreeItemType.AccountCopy;
                                break;
                            case STRUKTUR_TYP_ACCOUNTMIRROR: 
                                nr3 = this.getId(this.accountIDs, this.preAccountIDs, keyId);
                                newCoaItemTypeFID = TzTreeItemType.AccountMirror;
                                break;
                            case STRUKTUR_TYP_GROUP:
                                newCoaItemTypeFID = TzTreeItemType.Group;
                                break;
                            case STRUKTUR_TYP_COUNTER:
                                // Registering the counter by code is what lets
                                // importZaehlerReference resolve it later; Add throws when a
                                // counter code repeats in one chart.
                                this.curCoaObjects.counterIDs.Add(keyId, nr1);
                                newCoaItemTypeFID = TzTreeItemType.Counter;
                                break;
                            case STRUKTUR_TYP_RESULT:
                                newCoaItemTypeFID = TzTreeItemType.Result;
                                break;
                            case STRUKTUR_TYP_COMMENT:
                                // A comment node shows its code as name and keeps both texts as
                                // remarks.
                                remarks = _struktur.Bezeichnung + Environment.NewLine + _struktur.Bezeichnung2;
                                bez1 = keyId;
                                bez2 = string.Empty;
                                newCoaItemTypeFID = TzTreeItemType.CaptionText;
                                break;
                        }
                    }
                    else if (wurzelTyp == 3) {
                        // The additional account area for WurzelTyp 3 is written once, named
                        // "Investitionsrechnung", reusing an ID already reserved by a tree item.
                        if (this.addAccAreaID == 0) {
                            if (this.preAddAccAreaID == -1) {
                                this.addAccAreaID = this.nextId();
                            }
                            else {
                                this.addAccAreaID = this.preAddAccAreaID;
                            }

                            this.putAccountArea(this.addAccAreaID,
                                                wurzelTyp == 3 ? "Investitionsrechnung" : "Kostenstellenauswertungen",
                                                false);
                        }
                    }
                    else if (wurzelTyp != 1 && wurzelTyp != 2) {
                        // Any other root type keeps its code in the ignored list, which later
                        // skips its counter references.
                        notIgnoredBranch = false;
                        this.list_coaElementsIgnoredIDs.Add(keyId);
                    }
                }
            }
            else {
                this.list_coaElementsIgnoredIDs.Add(keyId);
            }

            // Only nodes that received a tree item ID go on to be placed in an account area or
            // cost center folder.
            if (nr1 != -1) {
                Int32 rootWurzelTyp;
                Int32 groupFID;
                Int32 accAreaFID;

                // Roots and nodes directly under KeyVater 1 take their own root type and no group.
                if (wurzelTyp != 0 || keyVater == 1) {
                    rootWurzelTyp = _struktur.WurzelTyp;
                    groupFID = 0;
                }
                else {
                    // Walks up through the parents with a separate Struktur object until a node
                    // with a non-zero root type or a parent key of 1; a parent that cannot be
                    // loaded aborts the import.
                    AlibabaStruktur _temp = this.CurrentMandant.GetStruktur();

                    Int32 vater = keyVater;
                    Int32 oldWurzeltyp = Int32.MaxValue;

                    _temp.SelectCoa(_alibabaCoaId);
                    while (true) {
                        if (_temp.LoadByKeyNr(vater) != 0) {
                            throw new Exception(TzLocalization.CreateText(155530, "Struktur object '{0}' has invalid WurzelTyp '{1}'", keyId, vater));
                        }
                        if (_temp.WurzelTyp != 0) {
                            break;
                        }
                        vater = _temp.KeyVater;
                        if (vater == 1) {
                            break;
                        }
                        // oldWurzeltyp becomes 0 only when the direct parent has root type 0 and a
                        // parent key other than 1; only then does the item get the parent's tree
                        // item as group, reserved if not built yet.
                        if (oldWurzeltyp == Int32.MaxValue) {
                            oldWurzeltyp = _temp.WurzelTyp;
                        }
                    }

                    rootWurzelTyp = _temp.WurzelTyp;

                    if (oldWurzeltyp == 0) {
                        groupFID = this.getId(this.curCoaObjects.strukturCtvIds, this.curCoaObjects.preStrukturCtvIds, keyVater);
                    }
                    else {
                        groupFID = 0;
                    }
                }

                // A group whose walk ends on root type 0 is handled as type 4, so it becomes a
                // cost center folder instead of a chart item.
                if (rootWurzelTyp == 0 && newCoaItemTypeFID == TzTreeItemType.Group) {
                    rootWurzelTyp = 4;
                }

                if (rootWurzelTyp != 4) {
                    if (rootWurzelTyp == 1) {
                        accAreaFID = this.accAreaID1;
                    }
                    else if (rootWurzelTyp == 2) {
                        accAreaFID = this.accAreaID2;
                    }
                    else if (rootWurzelTyp == 3) {
                        // The WurzelTyp 3 area ID is the created one, else the reserved one, else
                        // a freshly reserved one that the area creation will take over.
                        if (this.addAccAreaID != 0) {
                            accAreaFID = this.addAccAreaID;
                        }
                        else if (this.preAddAccAreaID != -1) {
                            accAreaFID = this.preAddAccAreaID;
                        }
                        else {
                            accAreaFID = this.preAddAccAreaID = this.nextId();
                        }
                    }
                    else {
                        TzLocalization.CreateText(155530, "Struktur object '{0}' has invalid WurzelTyp '{1}'", keyId, rootWurzelTyp);
                        // Any other root type ends processing of this node without writing the
                        // item or passing anything on to its son and brothers.
                        return;
                    }

                    // Only nodes flagged Vergleichen get a compare target; a top-level group
                    // without one compares with itself.
                    if (_struktur.Vergleichen) {
                        compareFid = this.getCompareFid(_struktur, _alibabaCoaId, keyNr, _parentCompareFID);
                        if (compareFid == -1 && groupFID == 0 && type == STRUKTUR_TYP_GROUP) {
                            compareFid = nr1;
                        }
                    }

                    this.putCOAItem(nr1, // tree item ID
                                        _topazCoaId, // coa ID
                                        accAreaFID, // acc area ID
                                        groupFID, // group ID
                                        _struktur.FlagNeueSeite, // paper feed bool
                                        _struktur.AbstandVorher, // paper foward int
                                        _struktur.Unsichtbar, // is invisible bool 
                                        (Int32)newCoaItemTypeFID, // type int
                                        _prevId,
                                        keyId,
                                        bez1,
                                        _struktur.IstHaben,
                                        compareFid,
                                        bez2,
                                        textblock,
                                        flag1,
                                        nr3,
                                        remarks);

                    // The item just written becomes the previous item for the node's brothers.
                    _prevId = nr1;
                }
                else {
                    // cost centers
                    tType = TzCoaItemType.CostCenterFolder;

                    // The folder ID may already be reserved by a sibling; its parent is the cost
                    // center item of the source parent, or 0 when that has none.
                    nr2 = this.generateCostCenterItemId(keyNr, keyId);

                    bez1 = (_struktur.Bezeichnung + " " + _struktur.Bezeichnung2).Trim();

                    Int32 costCenterItemParentFID = this.getId(this.curCostCenterObjects.strukturCtvIds, keyVater);

                    this.putCostCenterFolder(nr2, keyId, bez1, _prevId, costCenterItemParentFID);

                    if (this.curCostCenterObjects.preStrukturCtvIds.ContainsKey(keyNr)) {
                        this.curCostCenterObjects.preStrukturCtvIds.Remove(keyNr);
                    }

                    this.curCostCenterObjects.strukturCtvIds.Add(keyNr, nr2);

                    if (this.preCostcenterIDs.ContainsKey(keyId)) {
                        this.preCostcenterIDs.Remove(keyId);
                    }

                    costcenterIDs.Add(keyId, nr2);
                    _prevId = nr2;
                }
            }

            // Passes the branch flag the node received, together with this node's compare target
            // and the inherited one, to its son and brothers.
            this.ParseForBruderAndSohnLinks(_struktur, _prevId, _notIgnoredBranch, compareFid, _parentCompareFID, list_SohnBruder, tType);
        }

        /// <summary>
        /// Registers the son and every brother of the node in ht_SohnBruderID_Properties, so the
        /// third pass of ImportCOA imports them with the right predecessor and compare target. The
        /// son starts a new sibling row (previous 0) and inherits this node's compare target, while
        /// brothers inherit the parent's. Unloadable links abort the import.
        /// </summary>
        private void ParseForBruderAndSohnLinks(AlibabaStruktur _struktur, Int32 _prevId, Boolean _notIgnoredBranch, Int32 compareFID, Int32 _parentCompareFID, List<Int32> list_SohnBruder, TzCoaItemType nodeType) {
            Int32 keyNr = _struktur.KeyNr;
            Int32 keySohn = _struktur.KeySohn;
            Int32 keyBruder = _struktur.KeyBruder;
            String keyId = _struktur.KeyId;

            if (keySohn != 0 && !list_SohnBruder.Contains(keySohn)) {
                if (_struktur.LoadByKeyNr(keySohn)  != 0) {
                    throw new Exception(TzLocalization.CreateText(155531, "Struktur object '{0}' has invalid link to sun '{1}'", keyNr, keySohn));
                }

                list_SohnBruder.Add(keySohn);
                // A son is only registered when it is not yet in the list; ImportCOA passes a list
                // that already holds every enumerated KeyNr.
                this.ht_SohnBruderID_Properties.Add(keySohn, new TzCOAItemPropeties(0, _notIgnoredBranch, compareFID, true));
            }

            while (keyBruder != 0 && !list_SohnBruder.Contains(keyBruder)) {
                Int32 prevId = _prevId;
                
                if (_struktur.LoadByKeyNr(keyBruder) != 0) {
                    throw new Exception(TzLocalization.CreateText(155532, "Struktur object '{0}' has invalid link to brother '{1}'", keyNr, keyBruder));
                }
                
                // For cost center nodes the predecessor is the cost center ID of the previous
                // sibling.
                if (nodeType == TzCoaItemType.CostCenter) {
                    prevId = this.generateCostCenterItemId(keyNr, keyId);
                }

                list_SohnBruder.Add(keyBruder);
                this.ht_SohnBruderID_Properties.Add(keyBruder, new TzCOAItemPropeties(prevId, _notIgnoredBranch, _parentCompareFID, true));

                keyNr = _struktur.KeyNr;
                keyId = _struktur.KeyId;
                keyBruder = _struktur.KeyBruder;

                // The next brother's predecessor is the ID the just-loaded brother will get,
                // reserved now if that brother is not built yet, so generateCoaItemId or
                // generateCostCenterItemId later reuses it.
                _prevId = nodeType != TzCoaItemType.CoaItem ? this.generateCostCenterItemId(keyNr, keyId) :
                                                              this.getId(this.curCoaObjects.strukturCtvIds, this.curCoaObjects.preStrukturCtvIds, keyNr);
            }
        }

        /// <summary>
        /// Returns the tree item ID for a node, taking over one reserved in preStrukturCtvIds or
        /// drawing a new one; Add throws if the node already has an ID in this chart.
        /// </summary>
        private Int32 generateCoaItemId(Int32 _nr) {
            Int32 itemId = this.getId(this.curCoaObjects.preStrukturCtvIds, _nr);
            if (itemId == -1) {
                itemId = this.nextId();
            } else {
                this.curCoaObjects.preStrukturCtvIds.Remove(_nr);
            }

            this.curCoaObjects.strukturCtvIds.Add(_nr, itemId);

            return itemId;
        }

        /// <summary>
        /// Lookup order: final ID by code, final ID by KeyNr, reserved ID by code, reserved ID by
        /// KeyNr. A fresh ID is reserved under both keys, so a later call with either key returns
        /// the same value.
        /// </summary>
        private Int32 generateCostCenterItemId(Int32 nr, String code) {
            if (this.costcenterIDs.ContainsKey(code)) {
                return (Int32)this.costcenterIDs[code];
            }

            if (this.curCostCenterObjects.strukturCtvIds.ContainsKey(nr)) {
                return (Int32)this.curCostCenterObjects.strukturCtvIds[nr];
            }

            // this.preCostcenterIDs stores IDs of cost centers, which were not found at that time,
            // because the structure is parsed first and the cost center is added later.
            Int32 itemId = this.getId(this.preCostcenterIDs, code);
            if (itemId == -1) {
                itemId = this.getId(this.curCostCenterObjects.preStrukturCtvIds, nr);
                if (itemId == -1) {
                    itemId = this.nextId();
                    this.curCostCenterObjects.preStrukturCtvIds.Add(nr, itemId);
                    this.preCostcenterIDs.Add(code, itemId);
                }
                else {
                    this.preCostcenterIDs.Add(code, itemId);
                }
            }
            else {
                if (!this.curCostCenterObjects.preStrukturCtvIds.ContainsKey(nr)) {
                    this.curCostCenterObjects.preStrukturCtvIds.Add(nr, itemId);
                }
            }

            return itemId;
        } 

        /// <summary>
        /// Without a CompareID the inherited target is used. Otherwise the code is looked up in the
        /// chart as a group, then as a counter, then as a non-cost-center account, and that node's
        /// tree item ID is returned (reserved if not built yet). Unknown or invalid targets give
        /// -1.
        /// </summary>
        private Int32 getCompareFid(AlibabaStruktur _struktur, Int32 _alibabaCoaId, Int32 _nr, Int32 proposedCompareFID) {
            String alibabaCompare = _struktur.CompareID;

            Int32 compareFID;
            if (alibabaCompare == null || alibabaCompare.Length == 0) {
                compareFID = proposedCompareFID;
            }
            else {
                AlibabaStruktur alibabaCoaStruktur = this.CurrentMandant.GetStruktur();
                Boolean b;

                Int32 foundNumber = 0;

                alibabaCoaStruktur.SelectCoa(_alibabaCoaId);
                if (alibabaCoaStruktur.LoadByKeyId(alibabaCompare, STRUKTUR_TYP_GROUP) == 0) {
                    foundNumber = alibabaCoaStruktur.KeyNr;
                    b = true;
                }
                else if (alibabaCoaStruktur.LoadByKeyId(alibabaCompare, STRUKTUR_TYP_COUNTER) == 0) {
                    foundNumber = alibabaCoaStruktur.KeyNr;
                    b = true;
                }
                else if (alibabaCoaStruktur.LoadByKeyId(alibabaCompare, STRUKTUR_TYP_KONTO) == 0) {
                    AlibabaKonto konto = this.CurrentMandant.GetKonto(alibabaCompare);
                    if (konto != null) {
                        if (konto.Typ < 4) {
                            foundNumber = alibabaCoaStruktur.KeyNr;
                            b = true;
                        }
                        else {
                            b = false;
                        }
                    }
                    else {
                        b = false;
                    }
                }
                else {
                    b = false;
                }

                if (b) {
                    if (this.curCoaObjects.invalidStrukturNrs.Contains(foundNumber)) {
                        compareFID = -1;
                    }
                    else {
                        compareFID = this.getId(this.curCoaObjects.strukturCtvIds, this.curCoaObjects.preStrukturCtvIds, foundNumber);
                    }
                }
                else {
                    compareFID = -1;
                }
            }
            return compareFID;
        }

        /// <summary>
        /// Looks in the final table, then in the reservations; when both miss, a new ID is reserved
        /// so every later lookup of the key returns the same value.
        /// </summary>
        private Int32 getId(Hashtable _table, Hashtable _preTable, Object _key) {
            Int32 id = this.getId(_table, _key);
            if (id == -1) {
                id = this.getId(_preTable, _key);
                if (id == -1) {
                    id = this.nextId();
                    _preTable.Add(_key, id);
                }
            }
            
            return id;
        }

        /// <summary>
        /// Returns -1 for a missing key.
        /// </summary>
        private Int32 getId(Hashtable _table, Object _key) {
            Object o = _table[_key];
            if (o != null) {
                Int32 id = (Int32)o;
                return id;
            }

            return -1;
        }

        /// <summary>
        /// Same as the Int32 version, with a new guid reserved in the second table on a double
        /// miss.
        /// </summary>
        private Guid getGuid(Hashtable _table, Hashtable _preTable, Object _key) {
            Guid id = this.getGuid(_table, _key);
            if (id == Guid.Empty) {
                id = this.getGuid(_preTable, _key);
                if (id == Guid.Empty) {
                    id = Guid.NewGuid();
                    _preTable.Add(_key, id);
                }
            }

            return id;
        }

        private Guid getGuid(Hashtable _table, Object _key) {
            Object o = _table[_key];
            if (o != null) {
                return (Guid)o;
            }

            return Guid.Empty;
        }

        /// <summary>
        /// One sequence for every entity type, so IDs never repeat across tables; the first ID
        /// handed out is 2.
        /// </summary>
        private Int32 nextId() {
            lastId++;
            return this.lastId;
        }

        /// <summary>
        /// Matches a group name against the TzVatGroup member names, ignoring surrounding spaces;
        /// -1 when none matches.
        /// </summary>
        public Int32 GetVATGroupID(String groupName) {
            foreach (Enum e in Enum.GetValues(typeof(TzVatGroup))) {
                if (e.ToString().Trim() == groupName.Trim()) {
                    return Convert.ToInt32(e);
                }
            }

            return -1;
        }

        #endregion

        #region CheckVatGroupAfter

        /// <summary>
        /// For one VAT period, writes a period group per converter group that contains at least one
        /// imported VAT code and a detail row per such code. Groups whose codes were all absent
        /// produce no rows, because the group row is created on the first match.
        /// </summary>
        private void CheckVatGroupAfter(DateTime periodDate) {
            ICollection<String> listGroups = this.VATConverter.GetVATGroupCodes(periodDate);
            Dictionary<String, Int32> dict_vatPeriodGroupFIDs = new Dictionary<String, Int32>();
            foreach (String groupCode in listGroups) {

                this.GetVATGroupID(groupCode);

                foreach (String vatCodeOfGroup in this.VATConverter.GetVATCodesByVATGroup(groupCode, periodDate)) {
                    String vatCode = vatCodeOfGroup.Trim();
                    Int32 vatFID = this.getId(this.steuerIDs, vatCode);
                    if (vatFID != -1) {
                        TzDataRow vGroup;
                        if (!dict_vatPeriodGroupFIDs.ContainsKey(groupCode)) {
                            Int32 vatPeriodGroupFID = this.nextId();

                            vGroup = new TzDataRow(TzTable.VatPeriodGroup);
                            vGroup[TzVATPeriodGroupFilter.VatPeriodGroupFID].Value = vatPeriodGroupFID;
                            // The period must exist in dictDateVatPeriod, which holds because the
                            // caller iterates its keys.
                            vGroup[TzVATPeriodGroupFilter.VatPeriodFID].Value = dictDateVatPeriod[periodDate];
                            vGroup[TzVATPeriodGroupFrnFilter.GroupType].Value = groupCode;

                            this.InsertRow(vGroup);

                            dict_vatPeriodGroupFIDs.Add(groupCode, vatPeriodGroupFID);
                        }

                        Int32 vatGroupID = dict_vatPeriodGroupFIDs[groupCode];

                        vGroup = new TzDataRow(TzTable.VatGroupDetail);
                        vGroup[TzVATGroupDetailFilter.VatGroupDetailFID].Value = this.nextId();
                        vGroup[TzVATGroupDetailFilter.VatFID].Value = vatFID; 
                        vGroup[TzVATGroupDetailFilter.VatPeriodGroupFID].Value = vatGroupID; 
                        this.InsertRow(vGroup);
                    }
                }
            }
        }
        #endregion 

        #region ImportTable

        /// <summary>
        /// Decides per table whether this run imports it, from IsGLImport and ImportKind alone. A
        /// GL import leaves out banks, invoices, payments, parties and AR/AP master data. Expansion
        /// clients never import the Client table, and unknown import kinds import nothing.
        /// </summary>
        private Boolean toImportTable(TzTable table) {
            if (settings.IsGLImport) {
                Boolean condition = (table != TzTable.Bank) &&
                                   (table != TzTable.BankAccount) &&
                                   (table != TzTable.Invoice) &&
                                   (table != TzTable.PaymentRun) &&
                                   (table != TzTable.Payment) &&
                                   (table != TzTable.Debtor) &&
                                   (table != TzTable.Creditor) &&
                                   (table != TzTable.PayMethod) &&
                                   (table != TzTable.Party) &&
                                   (table != TzTable.PayTerm) &&
                                   (table != TzTable.ReminderFee);

                switch (settings.ImportKind) {
                    case TzImportKind.NewClient:
                    case TzImportKind.Update:
                        return condition;
                    case TzImportKind.ExpansionClient:
                        return (table != TzTable.Client) && condition;
                }
            }
            else {
                switch (settings.ImportKind) {
                    case TzImportKind.NewClient:
                    case TzImportKind.Update:
                        return true;
                    case TzImportKind.ExpansionClient:
                        return (table != TzTable.Client);
                }
            }

            return false;
        }

        #endregion

        #region customize row

        /// <summary>
        /// The put methods below build one row each and pass it to InsertRow; some also record the
        /// row or its ID for later lookups.
        /// </summary>
        public void putPayTerm(Int32 id, String code, String description, Int32 dueDays) {
            TzDataRow rowPayTerm = new TzDataRow(TzTable.PayTerm);
            rowPayTerm[TzPayTermFilter.PayTermFID].Value = id;
            rowPayTerm[TzPayTermFilter.PayTermCode].Value = code;
            rowPayTerm[TzPayTermFilter.PayTermText].Value = description;
            rowPayTerm[TzPayTermFilter.PayTermDueDate].Value = dueDays;

            this.InsertRow(rowPayTerm);
        }

        public void putPayTermDetail(Int32 id, Decimal discount, Int32 withinDays) {
            TzDataRow rowPayTermDetail = new TzDataRow(TzTable.PayTermDetail);
            rowPayTermDetail[TzPayTermDetailFilter.PayTermFID].Value = id;
            rowPayTermDetail[TzPayTermDetailFilter.DiscountPercent].Value = discount;
            rowPayTermDetail[TzPayTermDetailFilter.WithinDueDays].Value = withinDays;

            this.InsertRow(rowPayTermDetail);
        }

        public void putReminderFee(Int32 id, Int32 days, Decimal fee, Int32 dayorder) {
            TzDataRow rowReiminderFee = new TzDataRow(TzTable.ReminderFee);
            rowReiminderFee[TzReminderFeeFilter.ReminderFeeFID].Value = id;
            rowReiminderFee[TzReminderFeeFilter.Days].Value = days;
            rowReiminderFee[TzReminderFeeFilter.Fee].Value = fee;
            rowReiminderFee[TzReminderFeeFilter.DayOrder].Value = dayorder;

            this.InsertRow(rowReiminderFee);
        }

        public void putVat(Int32 id, String code, String description, Boolean isInclusive) {
            TzDataRow rowVat = new TzDataRow(TzTable.Vat);
            rowVat[TzVATFilter.VatFID].Value = id;
            rowVat[TzVATFilter.Code].Value = code;
            rowVat[TzVATFilter.Text].Value = description;
            rowVat[TzVATFilter.IsInclusive].Value = isInclusive;

            this.InsertRow(rowVat);
        }

        /// <summary>
        /// Also registers the start date for VAT conversion and groups; a second period with the
        /// same date makes Add throw.
        /// </summary>
        public void putVatPeriod(Int32 id, DateTime dateFrom) {
            TzDataRow rowVatPeriode = new TzDataRow(TzTable.VatPeriod);
            rowVatPeriode[TzVATPeriodFilter.VatPeriodFID].Value = id;
            rowVatPeriode[TzVATPeriodFilter.DateFrom].Value = dateFrom;

            this.InsertRow(rowVatPeriode);
            this.dictDateVatPeriod.Add(dateFrom, id); // register this inserted row to create vat/vatPeriod/vatPeriodGroupDetail map
        }

        /// <summary>
        /// Only the first bank account of a ledger account is kept for payment runs; all are
        /// inserted.
        /// </summary>
        public void putBankAccount(Int32 id, Int32 accountFID, Int32 bankFID, Int32 bankAccountTypeFID, String accountNum, String name, String iban, Decimal creditLine) {
            TzDataRow rowBankAccount = new TzDataRow(TzTable.BankAccount);
            rowBankAccount[TzBankAccountFilter.BankAccountFID].Value = id;
            rowBankAccount[TzBankAccountFilter.AccountFID].Value = accountFID;
            rowBankAccount[TzBankAccountFilter.BankFID].Value = bankFID;
            rowBankAccount[TzBankAccountFilter.BankAccountTypeFID].Value = bankAccountTypeFID;
            rowBankAccount[TzBankAccountFilter.IsReceipt].Value = 0;
            rowBankAccount[TzBankAccountFilter.AccountNum].Value = accountNum;
            rowBankAccount[TzBankAccountFilter.Name].Value = name;
            rowBankAccount[TzBankAccountFilter.IBAN].Value = iban;

            if (!this.ht_AccFID_rows_BankAccount.Contains(accountFID)) {
                this.ht_AccFID_rows_BankAccount.Add(accountFID, rowBankAccount);
            }

            this.InsertRow(rowBankAccount);
        }

        /// <summary>
        /// Records the code so putClientInfo can reuse it; a repeated code makes Add throw.
        /// </summary>
        public void putCountry(Int32 id, String code, String name) {
            TzDataRow rowCountry = new TzDataRow(TzTable.Country);
            rowCountry[TzCountryFilter.CountryFID].Value = id;
            rowCountry[TzCountryFilter.Code].Value = code;
            rowCountry[TzCountryFilter.Name].Value = name;
            this.InsertRow(rowCountry);

            hashCountryCode_ByIDs.Add(code, id);
        }

        public void putLanguage(Int32 id, String code, String name) {
            TzDataRow rowLanguage = new TzDataRow(TzTable.Language);
            rowLanguage[TzLanguageFilter.LanguageFID].Value = id;
            rowLanguage[TzLanguageFilter.Code].Value = code;
            rowLanguage[TzLanguageFilter.Name].Value = name;
            this.InsertRow(rowLanguage);

            hashLanguageCode_ByIDs.Add(code, id);

        }

        /// <summary>
        /// A zero rate or unit becomes 1, so rate arithmetic never divides by zero; the linked
        /// account is also used as the loss account.
        /// </summary>
        private void putCurrency(Int32 id, String isoCode, String symbol, String name, Decimal rate, Decimal unit, Int32 accountFID) {
            TzDataRow rowCurrency = new TzDataRow(TzTable.Currency);

            if (rate == 0) rate = 1;
            if (unit == 0) unit = 1;

            rowCurrency[TzCurrencyFilter.CurrencyFID].Value = id;
            rowCurrency[TzCurrencyFilter.IsoCode].Value = isoCode;
            rowCurrency[TzCurrencyFilter.Symbol].Value = symbol;
            rowCurrency[TzCurrencyFilter.Name].Value = name;
            rowCurrency[TzCurrencyFilter.FixRate].Value = rate;
            rowCurrency[TzCurrencyFilter.AccountFID].Value = accountFID;
            rowCurrency[TzCurrencyFilter.LossAccountFID].Value = accountFID;
            rowCurrency[TzCurrencyFilter.UnitRate].Value = unit;

            this.InsertRow(rowCurrency);
            this.ht_CurrencyID_Currency.Add(id, rowCurrency);
        }

        public void putBank(Int32 id, String code, String name, String address, String postAddress, String city, String bankPC, String swift, String zipCode) {
            TzDataRow rowBank = new TzDataRow(TzTable.Bank);
            rowBank[TzBankFilter.BankFID].Value = id;
            rowBank[TzBankFilter.Code].Value = code;
            rowBank[TzBankFilter.Name].Value = name;
            rowBank[TzBankFilter.Address].Value = address;
            rowBank[TzBankFilter.City].Value = city;
            rowBank[TzBankFilter.PostAddress].Value = postAddress;
            rowBank[TzBankFilter.BankPC].Value = bankPC;
            rowBank[TzBankFilter.Swift].Value = swift;
            rowBank[TzBankFilter.ZipCode].Value = zipCode;

            this.InsertRow(rowBank);
        }

        /// <summary>
        /// The range belongs to the imported fiscal year and uses its code as name.
        /// </summary>
        public void putNumberRange(Int32 id, String code, Int32 currentNumber, Boolean isDefault) {
            TzDataRow rowNumberRange = new TzDataRow(TzTable.NumRange);
            rowNumberRange[TzNumRangeFilter.NumRangeFID].Value = id;
            rowNumberRange[TzNumRangeFilter.TableCode].Value = code;
            rowNumberRange[TzNumRangeFilter.Name].Value = code;
            rowNumberRange[TzNumRangeFilter.CurrentNumber].Value = currentNumber;
            rowNumberRange[TzNumRangeFrnFilter.IsDefault].Value = isDefault;
            rowNumberRange[TzNumRangeFilter.FiscalYearFID].Value = this.curFiscalYearId;

            this.InsertRow(rowNumberRange);
        }

        /// <summary>
        /// The last ID handed out, without drawing a new one.
        /// </summary>
        private Int32 CurrentIntID {
            get { return this.lastId; }
        }

        /// <summary>
        /// Splits the combined zip and city text. The part after the last space is written as City,
        /// and a prefix before '-' in the rest selects or creates the default country. Example:
        /// "XY-1234 Town" gives country XY, zip "1234", city "Town". Without a prefix, the default
        /// country is "CH" and the default language "D".
        /// </summary>
        public void putClientInfo(Boolean isTemplate, String name, String zip, String street, String remarks, Int32 currencyFID) {
            CurrencyFID = currencyFID;

            TzDataRow rowClient = new TzDataRow(TzTable.Client);

            rowClient[TzClientFilter.IsTemplate].Value = isTemplate;

            rowClient[TzClientFilter.Name].Value = name;

            String countryCode = String.Empty;
            zip = zip.Trim();
            Int32 index = zip.LastIndexOf(' ');
            if (index != -1) {
                countryCode = zip.Substring(index + 1, zip.Length - index - 1);
                zip = zip.Remove(index, zip.Length - index);
            }

            index = zip.IndexOf('-');
            if (index != -1) {
                String countryCode1 = zip.Substring(0, index);
                
                zip = zip.Remove(0, index + 1);

                if (hashCountryCode_ByIDs.Contains(countryCode1)) {
                    this.CountryFID = (Int32) this.hashCountryCode_ByIDs[countryCode1];
                }
                else if (countryCode1.Length > 0) {
                    this.CountryFID = this.nextId();
                    this.putCountry(CountryFID, countryCode1, countryCode1);
                }
            }

            if (this.CountryFID == -1) {
                Object o = hashCountryCode_ByIDs[ "CH" ];
                if (o != null) {
                    this.CountryFID = (Int32)o;
                }
                else {
                    this.CountryFID = this.nextId();
                    this.putCountry(CountryFID, "CH", "CH");
                }
            }

            if (this.LanguageFID == -1) {
                Object o = this.hashLanguageCode_ByIDs[ "D" ];
                if (o != null) {
                    this.LanguageFID = (Int32)o;
                }
                else {
                    this.LanguageFID = this.nextId();
                    this.putLanguage(LanguageFID, "D", "D");
                }
            }


            rowClient[TzClientFilter.Zip].Value = zip;
            // The text after the last space, held in countryCode, is what ends up as City.
            rowClient[TzClientFilter.City].Value = countryCode;
            rowClient[TzClientFilter.Street].Value = street;
            rowClient[TzClientFilter.Remarks].Value = remarks;

            this.InsertRow(rowClient);

            rowClient = new TzDataRow(TzTable.IsDefault);
            rowClient[TzIsDefaultFilter.CountryFID].Value = this.CountryFID;
            rowClient[TzIsDefaultFilter.CurrencyFID].Value = currencyFID;
            rowClient[TzIsDefaultFilter.LanguageFID].Value = this.LanguageFID;
            rowClient[TzIsDefaultFilter.Flag].Value = true;

            this.InsertRow(rowClient);

            // Parties waiting for a country receive the default country and are inserted now.
            foreach (TzDataRow partyRow in this.partiesWithEmptyCountry) {
                partyRow[TzPartyFilter.CountryFID].Value = this.CountryFID;
                this.InsertRow(partyRow);
            }

            this.partiesWithEmptyCountry.Clear();

            // The check runs after the client rows are inserted; an empty currency still aborts
            // the import.
            if (this.CurrencyFID == -1) {
                throw new Exception(TzLocalization.CreateText(155533, "Client info contains empty currency"));
            }
        }

        /// <summary>
        /// Builds the fiscal year row and inserts it only when asked; the first call keeps the row
        /// aside to be re-created later.
        /// </summary>
        public TzDataRow putFiscalYear(Boolean toInsert, Int32 id, String name, DateTime dateFrom, DateTime dateUntil, DateTime docDateFrom, DateTime docDateUntil, Int32 resultAccountFID) {
            TzDataRow row = new TzDataRow(TzTable.FiscalYear);
            row[TzFiscalYearFilter.FiscalYearFID].Value = id;
            row[TzFiscalYearFilter.Name].Value = name;
            row[TzFiscalYearFilter.DateFrom].Value = dateFrom;
            row[TzFiscalYearFilter.DateUntil].Value = dateUntil;
            row[TzFiscalYearFilter.DocDateFrom].Value = docDateFrom;
            row[TzFiscalYearFilter.DocDateUntil].Value = docDateUntil;
            row[TzFiscalYearFilter.ResultAccountFID].Value = resultAccountFID;

            if (toInsert) {
                this.InsertRow(row);
            }

            return row;
        }

        /// <summary>
        /// Nominal areas are registered with no group yet, so putCOAItem can give a page break to
        /// the first group placed in each.
        /// </summary>
        public void putAccountArea(Int32 id, String name, Boolean balanceOrNominal) {
            if (!balanceOrNominal) {
                this.listAccountAreasNominal.Add(id, null);
            }

            TzDataRow rowAccArea = new TzDataRow(TzTable.AccountArea);
            rowAccArea[TzAccountAreaFilter.AccountAreaFID].Value = id;
            rowAccArea[TzAccountAreaFilter.Name].Value = name;
            rowAccArea[TzAccountAreaFilter.BalanceOrNominal].Value = balanceOrNominal;

            this.InsertRow(rowAccArea);
        }

        /// <summary>
        /// The master chart is always named "Hauptkontoplan", whatever the source calls it.
        /// </summary>
        public void putCOA(Int32 id, String name, Boolean isMaster, DateTime creationDate) {
            if (isMaster) {
                name = "Hauptkontoplan";
                this.masterCoaFID = id;
            }

            TzDataRow rowCoaTreeView = new TzDataRow(TzTable.Coa);
            rowCoaTreeView[TzCOAFilter.CoaFID].Value = id;
            rowCoaTreeView[TzCOAFilter.Name].Value = name;
            rowCoaTreeView[TzCOAFilter.IsMaster].Value = isMaster;
            rowCoaTreeView[TzCOAFilter.CreationDate].Value = creationDate;

            this.InsertRow(rowCoaTreeView);
        }

        /// <summary>
        /// Builds a tree row and buffers it instead of inserting it, so later items can still
        /// change it. The first group in a nominal area gets a page break. Blank-named mirror and
        /// result items borrow names from an Account or mirror row of the same account, and a new
        /// Account row passes its names to blank mirrors written before it.
        /// </summary>
        public void putCOAItem(Int32 id,
                                Int32 coaFID,
                                Int32 accAreaFID,
                                Int32 groupID,
                                Boolean pageBefore,
                                Int32 linesBefore,
                                Boolean isInvisible,
                                Int32 type,
                                Int32 prevID,
                                String code,
                                String name,
                                Boolean isCredit,
                                Int32 compareFID,
                                String name2,
                                Boolean name2usage,
                                Boolean noAccBalance,
                                Int32 accountFID,
                                String remarks) {
            TzDataRow rowCoaItem;
            ArrayList al_accList = null;
            ArrayList al;

            TzTreeItemType ctype = (TzTreeItemType)type;
            switch (ctype) {
                case TzTreeItemType.Group:
                    if (listAccountAreasNominal.ContainsKey(accAreaFID) && listAccountAreasNominal[accAreaFID] == null) {
                        listAccountAreasNominal[accAreaFID] = id;
                        pageBefore = true;
                    }
                    break;
                case TzTreeItemType.AccountMirror:
                case TzTreeItemType.Result:
                        if (name.Trim() == string.Empty) {
                            if (this.ht_AccFID_rows_CoaTreeView.ContainsKey(accountFID)) {
                                al_accList = (ArrayList)this.ht_AccFID_rows_CoaTreeView[accountFID];
                            }

                            if (al_accList != null) {
                                foreach (TzDataRow row_CoaTreeView in al_accList) {
                                    TzTreeItemType _type = (TzTreeItemType)Convert.ToInt32(row_CoaTreeView[TzCOATreeViewFilter.Type].Value);

                                    if (_type == TzTreeItemType.Account || _type == TzTreeItemType.AccountMirror) {
                                        if (name.Trim() == string.Empty) {
                                            name = row_CoaTreeView[TzCOATreeViewFilter.Name].StringTrimValue;
                                            name2 = row_CoaTreeView[TzCOATreeViewFilter.Name2].StringTrimValue;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case TzTreeItemType.Account:
                        al = (ArrayList)this.ht_AccFID_rows_CoaTreeView[accountFID];
                        if (al != null) {
                            foreach (TzDataRow cRow in al) {
                                Int32 _type = Convert.ToInt32(cRow[TzCOATreeViewFilter.Type].Value);
                                if ((Int32)TzTreeItemType.AccountMirror == _type && cRow[TzCOATreeViewFilter.Name].StringTrimValue == string.Empty) {
                                    cRow[TzCOATreeViewFilter.Name].Value = name;
                                    cRow[TzCOATreeViewFilter.Name2].Value = name2;
                                }
                            }
                        }
                        break;
            }

            rowCoaItem = new TzDataRow(TzTable.CoaTreeView);
            rowCoaItem[TzCOATreeViewFilter.CoaTreeViewFID].Value = id;
            rowCoaItem[TzCOATreeViewFilter.CoaFID].Value = coaFID;
            rowCoaItem[TzCOATreeViewFilter.AccountAreaFID].Value = accAreaFID;
            rowCoaItem[TzCOATreeViewFilter.GroupFID].Value = groupID;
            rowCoaItem[TzCOATreeViewFilter.PageBefore].Value = pageBefore;
            rowCoaItem[TzCOATreeViewFilter.LinesBefore].Value = linesBefore;
            rowCoaItem[TzCOATreeViewFilter.IsInvisible].Value = isInvisible;
            rowCoaItem[TzCOATreeViewFilter.Type].Value = type;
            rowCoaItem[TzCOATreeViewFilter.Name2].Value = name2;
            rowCoaItem[TzCOATreeViewFilter.Name2usage].Value = name2usage;
            rowCoaItem[TzCOATreeViewFilter.NoAccBalance].Value = noAccBalance;
            rowCoaItem[TzCOATreeViewFilter.PrevID].Value = prevID;
            rowCoaItem[TzCOATreeViewFilter.IsCredit].Value = isCredit;
            rowCoaItem[TzCOATreeViewFilter.CompareFID].Value = compareFID;
            rowCoaItem[TzCOATreeViewFilter.CoaCode].Value = code;
            rowCoaItem[TzCOATreeViewFilter.Name].Value = name;
            rowCoaItem[TzCOATreeViewFilter.AccountFID].Value = accountFID;
            rowCoaItem[TzCOATreeViewFilter.Remarks].Value = remarks;

            // Every item pointing at an account is listed under that account so names can be
            // shared in both directions.
            if (accountFID != -1) {
                if (!this.ht_AccFID_rows_CoaTreeView.ContainsKey(accountFID)) {
                    this.ht_AccFID_rows_CoaTreeView.Add(accountFID, new ArrayList());
                }

                al_accList = (ArrayList)this.ht_AccFID_rows_CoaTreeView[accountFID];
                al_accList.Add(rowCoaItem);
            }

            // Add throws if two items get the same ID.
            this.ht_CoaTreeViewID_row_CoaTreeView.Add(id, rowCoaItem);
        }

        /// <summary>
        /// Writes an account row and records it for currency and money-account lookups. Asset
        /// accounts release their waiting VAT rates as default rates. Income and expense accounts
        /// in another currency are converted to the client currency, depending on the remembered
        /// choice or a dialog.
        /// </summary>
        public void putAccount(Int32 id, Int32 coaTreeViewFID, Int32 accTypeFID, Boolean compare, Int32 currencyFID, Int32 vatFID,
                               Int32 costCenterFID, Boolean isMoneyAcc, Boolean noAccDetails, Boolean isCcRequired, Boolean noZeroPrint,
                               Boolean noDirectPosting, Decimal startingBalance, Decimal startingBalanceFC, String code) 
            {
                TzAccountTypeEnum accountType = ((TzAccountTypeEnum)accTypeFID);
                ArrayList rws;
                if (accountType == TzAccountTypeEnum.Asset && this.ht_accFID_vatRowRate.ContainsKey(id)) {
                    rws = (ArrayList)this.ht_accFID_vatRowRate[id];
                    foreach (TzDataRow vatRateTempRow in rws) {
                        vatRateTempRow[TzVATRateFilter.IsDefault].Value = true;
                        this.InsertRow(vatRateTempRow);
                    }

                    this.ht_accFID_vatRowRate.Remove(id);
                }

                if (accountType == TzAccountTypeEnum.Income || accountType == TzAccountTypeEnum.Expense) {
                    if (currencyFID != CurrencyFID) {
                        switch (this.askAccountCurrencyConvertType) {
                            case TzAskAccountCurrencyConvertType.ConvertToDefault:
                                currencyFID = CurrencyFID;
                                break;
                            case TzAskAccountCurrencyConvertType.Ask:
                                // Yes converts this account. ApplySelection stores the answer, Yes
                                // as ConvertToDefault and anything else as DontConvert, for every
                                // later account.
                                using (TzFormAskAccountCurrency ac = new TzFormAskAccountCurrency(code)) {
                                    DialogResult res = ac.ShowDialog();
                                    if (res == DialogResult.Yes) {
                                        currencyFID = CurrencyFID;
                                    }
                                    if (ac.ApplySelection) {
                                        askAccountCurrencyConvertType = res == DialogResult.Yes ? TzAskAccountCurrencyConvertType.ConvertToDefault : TzAskAccountCurrencyConvertType.DontConvert;
                                    }
                                }
                                break;
                        }
                    }
                }

                TzDataRow rowAccount = new TzDataRow(TzTable.Account);
                rowAccount[TzAccountFilter.AccountFID].Value = id;
                rowAccount[TzAccountFilter.CoaTreeViewFID].Value = coaTreeViewFID;
                rowAccount[TzAccountFilter.AccountTypeFID].Value = accTypeFID;
                rowAccount[TzAccountFilter.CurrencyFID].Value = currencyFID;
                rowAccount[TzAccountFilter.VatFID].Value = vatFID;
                rowAccount[TzAccountFilter.CostCenterFID].Value = costCenterFID;
                rowAccount[TzAccountFilter.IsMoney].Value = isMoneyAcc;
                rowAccount[TzAccountFilter.NoAccDetails].Value = noAccDetails;
                rowAccount[TzAccountFilter.IsCcRequired].Value = isCcRequired;
                rowAccount[TzAccountFilter.NoZeroPrint].Value = noZeroPrint;
                rowAccount[TzAccountFilter.NoDirectPosting].Value = noDirectPosting;
                rowAccount[TzAccountFilter.StartingBalance].Value = startingBalance;
                rowAccount[TzAccountFilter.StartingBalanceFC].Value = startingBalanceFC;

                this.InsertRow(rowAccount);

                this.ht_AccountID_Account.Add(id, rowAccount);

                if (isMoneyAcc) {
                    ht_AccountID_MoneyAccount.Add(id, rowAccount);
                }

                costcenterslinks.Add(costCenterFID);
            }

        /// <summary>
        /// Detail IDs come from counterDetID, not from nextId.
        /// </summary>
        public void putCounterDetail(Int32 counterFID, Int32 coaItemId, Boolean state) {
            TzDataRow rowCounterDetails = new TzDataRow(TzTable.CounterDetail);
            rowCounterDetails[TzCounterDetailFilter.CounterDetailsFID].Value = counterDetID;
            rowCounterDetails[ TzCounterDetailFilter.CounterFID ].Value = counterFID;
            rowCounterDetails[ TzCounterDetailFilter.CounterCoaTreeViewFID ].Value = coaItemId;
            rowCounterDetails[TzCounterDetailFilter.State].Value = state;

            this.InsertRow(rowCounterDetails);
            counterDetID++;
        }

        /// <summary>
        /// A parent or group of -1 is stored as 0.
        /// </summary>
        public void putCostCenter(Int32 costCenterID, String code, String name, String comment, Int32 parentFID, Int32 groupFID) {
            TzDataRow row = new TzDataRow(TzTable.CostCenter);
            row[TzCostCenterFilter.CostCenterFID].Value = costCenterID;
            row[TzCostCenterFilter.Code].Value = code;
            row[TzCostCenterFilter.Name].Value = name;
            row[TzCostCenterFilter.Comment].Value = comment;

            if (parentFID == -1) {
                parentFID = 0;
            }
            if (groupFID == -1) {
                groupFID = 0;
            }

            row[TzCostCenterFilter.ParentFID].Value = parentFID;
            row[TzCostCenterFilter.GroupFID].Value = groupFID;

            this.InsertRow(row);
            this.costcenters.Add(costCenterID);
        }

        /// <summary>
        /// Writes a cost center row marked as folder; as with cost centers, -1 becomes 0 for parent
        /// and group.
        /// </summary>
        public void putCostCenterFolder(Int32 costCenterID, String code, String name, Int32 parentFID, Int32 groupFID) {
            TzDataRow row = new TzDataRow(TzTable.CostCenter);
            row[TzCostCenterFilter.CostCenterFID].Value = costCenterID;
            row[TzCostCenterFilter.Code].Value = code;
            row[TzCostCenterFilter.Name].Value = name;
            row[TzCostCenterFilter.IsFolder].Value = true;

            if (parentFID == -1) {
                parentFID = 0;
            }
            if (groupFID == -1) {
                groupFID = 0;
            }

            row[TzCostCenterFilter.ParentFID].Value = parentFID;
            row[TzCostCenterFilter.GroupFID].Value = groupFID;


            this.InsertRow(row);
        }

        public void putInvoice(Guid invoiceID,
                                Int32 partyFID,
                                Int32 personRoleFID,
                                Int32 payTermFID,
                                Int32 payMethodFID,
                                Int32 vatFID,
                                Int32 currencyFID,
                                Int32 authorizerFID,
                                Int32 accountFID,
                                DateTime invoiceDate,
                                DateTime dueDate,
                                Decimal totalAmount,
                                Decimal totalAmountFC,
                                Decimal balanceCF,
                                Decimal balanceCFFC,
                                Decimal exchangeRate,
                                Int32 reminderLevel,
                                String payslipCode,
                                String text,
                                Boolean noReminders,
                                Boolean isAuthorized,
                                String freeInvoiceNum) {

            TzDataRow row = new TzDataRow(TzTable.Invoice);

            row[TzInvoiceFilter.InvoiceID].Value = invoiceID;

            row[TzInvoiceFilter.PayslipDataCode].Value = payslipCode;
            row[TzInvoiceFilter.Text].Value = text;
            row[TzInvoiceFilter.ExternalInvoiceID].Value = freeInvoiceNum;

            row[TzInvoiceFilter.PartyID].Value = partyFID;
            row[TzInvoiceFilter.PersonRoleID].Value = personRoleFID;
            row[TzInvoiceFilter.PayTermID].Value = payTermFID;
            row[TzInvoiceFilter.PayMethodID].Value = payMethodFID;
            row[TzInvoiceFilter.VatID].Value = vatFID;
            row[TzInvoiceFilter.Authorizer].Value = authorizerFID;
            row[TzInvoiceFilter.InvoiceDate].Value = invoiceDate;
            row[TzInvoiceFilter.DueDate].Value = dueDate;
            row[TzInvoiceFilter.TotalAmount].Value = totalAmount;
            row[TzInvoiceFilter.TotalAmountFC].Value = totalAmountFC;
            row[TzInvoiceFilter.TotalAmountFC].Value = totalAmountFC;
            row[TzInvoiceFilter.ExchangeRate].Value = exchangeRate;
            row[TzInvoiceFilter.ReminderLevel].Value = reminderLevel;
            row[TzInvoiceFilter.NoReminders].Value = noReminders;
            row[TzInvoiceFilter.IsAuthorized].Value = isAuthorized;

            this.InsertRow(row);
        }

        /// <summary>
        /// A party without a country is held back while the Client table is imported, so
        /// putClientInfo can give it the default country; otherwise it is inserted as is.
        /// </summary>
        public void putParty(Int32 id, Int32 languageFID, Int32 countryFID, Boolean isPrivate, String shortName, String name,
                             String zip, String city, String telephone, String telefax, String address1, String address2,
                             String email, String web, String remarks, String addressBlock, String line1, String line2, String freePartyNum) {
            TzDataRow rowParty = new TzDataRow(TzTable.Party);
            rowParty[TzPartyFilter.FreePartyNum].Value = freePartyNum;
            rowParty[TzPartyFilter.PartyFID].Value = id;
            rowParty[TzPartyFilter.CountryFID].Value = countryFID;
            rowParty[TzPartyFilter.LanguageFID].Value = languageFID;
            rowParty[TzPartyFilter.IsPrivate].Value = isPrivate;
            rowParty[TzPartyFilter.ShortName].Value = shortName;
            rowParty[TzPartyFilter.Name].Value = name;
            rowParty[TzPartyFilter.Remakrs].Value = remarks;
            rowParty[TzPartyFilter.Zip].Value = zip;
            rowParty[TzPartyFilter.City].Value = city;
            rowParty[TzPartyFilter.Telephone].Value = telephone;
            rowParty[TzPartyFilter.WebAdress].Value = web;
            rowParty[TzPartyFilter.EMail].Value = email;
            rowParty[TzPartyFilter.Address1].Value = address1;
            rowParty[TzPartyFilter.Address2].Value = address2;
            rowParty[TzPartyFilter.AddressBlock].Value = addressBlock;
            rowParty[TzPartyFilter.Line1].Value = line1;
            rowParty[TzPartyFilter.Line2].Value = line2;

            if (countryFID == -1 && this.toImportTable(TzTable.Client)) {
                this.partiesWithEmptyCountry.Add(rowParty);
            }
            else {
                this.InsertRow(rowParty);
            }
        }

        public void putPerson(Int32 id, Int32 partyFID, Int32 personRoleFID, Boolean isMale, String title, String firstName, String middleName, String lastName, String jobTitle, String titleSuffix, String telephone, String mobile, String email, String salutation) {
            TzDataRow row = new TzDataRow(TzTable.Person);
            row[TzPersonFilter.PersonRoleFID].Value = personRoleFID;
            row[TzPersonFilter.PartyFID].Value = partyFID;
            row[TzPersonFilter.PersonFID].Value = id;
            row[TzPersonFilter.IsMale].Value = isMale;
            row[TzPersonFilter.FirstName].Value = firstName;
            row[TzPersonFilter.MiddelName].Value = middleName;
            row[TzPersonFilter.LastName].Value = lastName;
            row[TzPersonFilter.TitleSuffix].Value = titleSuffix;
            row[TzPersonFilter.Title].Value = title;
            row[TzPersonFilter.JobTitle].Value = jobTitle;
            row[TzPersonFilter.Telephone].Value = telephone;
            row[TzPersonFilter.Mobile].Value = mobile;
            row[TzPersonFilter.EMail].Value = email;
            row[TzPersonFilter.Salutation].Value = salutation;

            this.InsertRow(row);
        }

        public void putCreditor(Int32 id, Int32 partyFID, Int32 accountFID, Int32 payTermFID, Decimal creditLine, String freeCode, String ourCustomerNum, Int32 payMethodFID) {
            TzDataRow row = new TzDataRow(TzTable.Creditor);
            row[TzCreditorFilter.CreditorFID].Value = id;
            row[TzCreditorFilter.PartyFID].Value = partyFID;
            row[TzCreditorFilter.CreditLine].Value = creditLine;
            row[TzCreditorFilter.AccountFID].Value = accountFID;
            row[TzCreditorFilter.PayTermFID].Value = payTermFID;
            row[TzCreditorFilter.PayMethodFID].Value = payMethodFID;
            row[TzCreditorFilter.OurCustomerNum].Value = ourCustomerNum;
            row[TzCreditorFilter.Code].Value = freeCode;

            this.InsertRow(row);
        }

        public void putDebtor(Int32 id, Int32 partyFID, Int32 accountFID, Int32 payTermFID, Decimal creditLine, String freeCode, Boolean noReminders, Boolean noRemindersFee, Int32 payMethodFID) {
            TzDataRow row = new TzDataRow(TzTable.Debtor);
            row[TzDebtorFilter.DebtorFID].Value = id;
            row[TzDebtorFilter.PartyFID].Value = partyFID;
            row[TzDebtorFilter.CreditLine].Value = creditLine;
            row[TzDebtorFilter.AccountFID].Value = accountFID;
            row[TzDebtorFilter.NoReminders].Value = noReminders;
            row[TzDebtorFilter.PayTermFID].Value = payTermFID;
            row[TzDebtorFilter.PayMethodFID].Value = payMethodFID;
            row[TzDebtorFilter.NoRemindersFee].Value = noRemindersFee;
            row[TzDebtorFilter.Code].Value = freeCode;

            this.InsertRow(row);
        }

        public void putPayMethod(Int32 id, Int32 partyFID, Int32 payTypeFID, Int32 accountFID, Int32 bankFID, Int32 bankAccountFID, String accountNum, String name, String payslipCode, Int32 personRoleFID)
        {
            TzDataRow row = new TzDataRow(TzTable.PayMethod);
            row[TzPayMethodFilter.PayMethodFID].Value = id;
            row[TzPayMethodFilter.PartyFID].Value = partyFID;
            row[TzPayMethodFilter.PayTypeFID].Value = payTypeFID;
            row[TzPayMethodFilter.BankFID].Value = bankFID;
            row[TzPayMethodFilter.AccountFID].Value = accountFID;
            row[TzPayMethodFilter.BankAccountFID].Value = bankAccountFID;
            row[TzPayMethodFilter.PersonRoleFID].Value = personRoleFID;
            row[TzPayMethodFilter.AccountNum].Value = accountNum;
            row[TzPayMethodFilter.Name].Value = name;
            row[TzPayMethodFilter.PayslipCode].Value = payslipCode;

            this.InsertRow(row);
        }

        public void putBudget(Int32 id, Int32 fiscalYearFID, String name, String comment) {
            TzDataRow row = new TzDataRow(TzTable.Budget);
            row[TzBudgetFilter.BudgetFID].Value = id;
            row[TzBudgetFilter.Comment].Value = comment;
            row[TzBudgetFilter.Name].Value = name;
            row[TzBudgetFilter.FiscalYearFID].Value = fiscalYearFID;

            this.InsertRow(row);
        }

        public void putBudgetPeriod(Int32 id, Int32 accountFID, Int32 budgetFID, DateTime periodDate, Decimal amount, Int32 costCenterFID) {
            TzDataRow row = new TzDataRow(TzTable.BudgetPeriod);
            row[TzBudgetPeriodFilter.Amount].Value = amount;
            row[TzBudgetPeriodFilter.AccountFID].Value = accountFID;
            row[TzBudgetPeriodFilter.BudgetFID].Value = budgetFID;
            row[TzBudgetPeriodFilter.BudgetPeriodFID].Value = id;
            row[TzBudgetPeriodFilter.PeriodDate].Value = periodDate;
            row[TzBudgetPeriodFilter.CostCenterFID].Value = costCenterFID;

            this.InsertRow(row);
        }

        #endregion
    }

}
