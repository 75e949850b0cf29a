/*
 * Writes transactions and their postings from a DataSet into an accounting database on a
 * background thread. The constructor copies the Transaction and Posting tables. Start builds
 * per-table error logs, launches Process on an STA background thread and returns once the worker
 * has begun. Export groups postings under their transaction by Guid, opens three database sessions
 * and books each posting into a document. When storing the document reports a missing account,
 * AccountInfoNeeded supplies the data to create the account and its group chain before the
 * document is stored again. Successes are counted as rows in ds_Parsing and failures go to the
 * TableParseInfo logs, and the worker ends by raising DataExported or BreakExport.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Data;
using TelbeNix;
using IxtaVik;

namespace ATM
{
    /// <summary>
    /// Process treats this exception as a cancellation by the user: it sets the localized cancel
    /// message and reports byUser true, just as for a thread abort.
    /// </summary>
    public class TzParserUserException : Exception
    {
        public TzParserUserException()
            : base()
        {

        }
    }
    /// <summary>
    /// Event data holding a table kind, a DataTable, a DataSet, a client Guid and a date;
    /// ClientGuid starts as Guid.Empty and Date as DateTime.MinValue until a caller sets them.
    /// </summary>
    public class TzParserEventArgs : EventArgs
    {
        public TzTable TableEnum;
        public DataTable DataTable;
        public DataSet DataSet;
        public Guid ClientGuid = Guid.Empty;
        public DateTime Date = DateTime.MinValue;
        public TzParserEventArgs()
        {
        }
    }


    /// <summary>
    /// Subscribe to the events before calling Start, because the worker raises them on its own
    /// thread and a handler added later can miss the end of a short run.
    /// </summary>
    public class TzSesamExportParser : IDisposable
    {
        /// <summary>
        /// Maps each imported transaction row to its postings in the order they appear in the
        /// Posting table; it is cleared and refilled at the start of every Export, and the document
        /// loop walks its keys.
        /// </summary>
        Dictionary<TzTransactionDataRow, List<TzPostingDataRow>> ht_Transaction = new Dictionary<TzTransactionDataRow, List<TzPostingDataRow>>();
        //transactionstabelle für data
        private Hashtable hashTables;
        /// <summary>
        /// Null before the first run, empty after a clean run, and otherwise holding the message of
        /// whatever stopped the run; Success and Process both read it.
        /// </summary>
        private string errMessage;
        private Thread exportThread;
        /// <summary>
        /// Lets Start block until the worker thread has actually entered Process.
        /// </summary>
        private AutoResetEvent threadSync;
        private AlibabaMandant mandant;
        /// <summary>
        /// mandantCredit and mandantDebit are further sessions on the same database, opened with
        /// credit and debit access, used to find the open item that an OP posting settles.
        /// </summary>
        private AlibabaMandant mandantCredit;
        private AlibabaMandant mandantDebit;
        /// <summary>
        /// Private copies made in the constructor, so changes to the caller's DataSet after
        /// construction don't reach the export; Done disposes them.
        /// </summary>
        private DataTable dtTransaction;
        private DataTable dtPosting;
        private string databaseName = "";
        /// <summary>
        /// Filled during Export with one table per TzTable that had a success and one row per
        /// success, so a table's row count is its success count.
        /// </summary>
        public DataSet ds_Parsing;
        /// <summary>
        /// Passed to the VAT converter on every tax key lookup.
        /// </summary>
        private bool toAskUserForVATConvertion;
        private TzVATConverter _vatConverter;



        /// <summary>
        /// Raised on the worker thread when Export ends without an exception, including when it
        /// returns early after logging that the database is not open or is read-only.
        /// </summary>
        public event NullEventHandler DataExported;
        /// <summary>
        /// Raised on the worker thread with the message, whether the user caused the stop, and the
        /// exception, which is null for a cancellation.
        /// </summary>
        public event ParserExceptionEventHandler BreakExport;
        /// <summary>
        /// Raised once for each posting number whose account is missing; the handler must fill both
        /// tables of AccountInfoArgs, or the account is reported as not exportable.
        /// </summary>
        public event AccountInfoNeededHandler AccountInfoNeeded;


        /// <summary>
        /// Returns the error logs built by Start, keyed by TzTable.
        /// </summary>
        public Hashtable Data
        {
            get
            {
                return hashTables;
            }
        }
        /// <summary>
        /// True while errMessage is null or empty, so it also reads true before any run and while
        /// the worker is still busy.
        /// </summary>
        public bool Success
        {
            get
            {
                return String.IsNullOrEmpty(errMessage);
            }
        }

        /// <summary>
        /// Throws NullReferenceException if the DataSet has no table named Transaction or Posting,
        /// since Copy is called on the result of the lookup.
        /// </summary>
        public TzSesamExportParser(DataSet ds, string databaseName, TzExportSettings exportSettings)
        {
             
            _vatConverter = new TzVATConverter(exportSettings.ExportVatConversionKind, exportSettings.VatConvertPath,null);
            toAskUserForVATConvertion = exportSettings.IsVATConvert;
            dtTransaction = ds.Tables["Transaction"].Copy();
            dtPosting = ds.Tables["Posting"].Copy();
            this.databaseName = databaseName;
        }

        /// <summary>
        /// Body of the worker thread. It signals threadSync first so that Start can return, then
        /// runs Export and turns the outcome into exactly one of the two events.
        /// </summary>
        private void Process()
        {

            Exception exception = null;
            this.errMessage = String.Empty;
            bool byUser = false;
            this.threadSync.Set();
            try
            {
                this.Export();
            }
            catch (ThreadAbortException)
            {
                byUser = true;
                this.errMessage = TzLocalization.CreateText(156503
                       , "Parsing cancelled by user");
                // Without ResetAbort the ThreadAbortException would be rethrown at the end of this
                // catch block, and BreakExport below would never be raised.
                Thread.ResetAbort();
            }
            catch (TzParserUserException)
            {
                byUser = true;
                this.errMessage = TzLocalization.CreateText(156503
                       , "Parsing cancelled by user");
            }
            catch (Exception ex)
            {
                // Any other failure ends the whole run with its message, including a posting whose
                // transaction Guid is missing from the Transaction table.
                this.errMessage = ex.Message;
                exception = ex;
            }
            // Only a run in which no catch block set errMessage raises DataExported; every other
            // run passes its message to BreakExport.
            if (String.IsNullOrEmpty(this.errMessage))
            {
                this.OnDataExported();
                return;
            }
            this.OnBreakExport(this.errMessage, byUser, exception);
        }



        /// <summary>
        /// Builds an error log for each default table using that table's primary filter, then
        /// starts the worker as a background thread so it doesn't keep the process alive. The call
        /// blocks only until Process signals that it has begun, not until the export ends.
        /// </summary>
        public virtual void Start()
        {
            hashTables = new Hashtable();
            foreach (TzTable table in TzTypesSettings.DefaultTableFilter)
            {
                TzTableInfo ti = TzTableProvider.Instance[table];
                TzFilter filter = new TzFilter(ti.FilterPrimary);
                hashTables.Add(table,
                    new TableParseInfo(table, filter, TzFilter.EmptyFilter, ti.TableName, 0));
            }

            threadSync = new AutoResetEvent(false);
            exportThread = new Thread(new ThreadStart(Process));
            exportThread.SetApartmentState(ApartmentState.STA);
            exportThread.IsBackground = true;
            exportThread.Start();
            threadSync.WaitOne();

        }


        /// <summary>
        /// Opens three sessions on the same database: one with open-any access for document work,
        /// and one each with credit and debit access for open item lookups. Export calls this after
        /// collecting rows and pairs it with Logout in a finally block.
        /// </summary>
        private void Login()
        {
            mandant = new AlibabaMandant(true);
            mandant.Login(databaseName,
                AccessType.acoOpenAny
                , String.Empty);

            mandantCredit = new AlibabaMandant(true);
            mandantCredit.Login(databaseName,
                AccessType.acoOpenCR
                , String.Empty);

            mandantDebit = new AlibabaMandant(true);
            mandantDebit.Login(databaseName,
                AccessType.acoOpenDB
                , String.Empty);


        }

        /// <summary>
        /// Each session is logged out only if it is still open and is then dropped, so this also
        /// works after a partial Login; DoneProxy is called last in every case.
        /// </summary>
        private void Logout()
        {
            if (mandant != null)
            {
                if (mandant.Opened)
                {
                    mandant.Logout();
                }
                mandant = null;
            }
            if (mandantCredit != null)
            {
                if (mandantCredit.Opened)
                {
                    mandantCredit.Logout();
                }
                mandantCredit = null;
            }
            if (mandantDebit != null)
            {
                if (mandantDebit.Opened)
                {
                    mandantDebit.Logout();
                }
                mandantDebit = null;
            }
            AlibabaMandant.DoneProxy();
        }


        //parsing-Methode
        public void Export()
        {
            #region collect data

            // Each transaction row becomes a key with an empty posting list and is indexed by Guid
            // so postings can find it; a duplicate transaction Guid makes Dictionary.Add throw
            // ArgumentException.
            ht_Transaction.Clear();
            Dictionary<Guid, TzTransactionDataRow> _dtTransRow = new Dictionary<Guid, TzTransactionDataRow>();
            foreach (DataRow dtR in dtTransaction.Rows)
            {
                TzTransactionDataRow transData = new TzTransactionDataRow();
                transData.Import(dtR, false);
                ht_Transaction.Add(transData, new List<TzPostingDataRow>());
                _dtTransRow.Add(transData.Guid, transData);
            }
            foreach (DataRow dtR in dtPosting.Rows)
            {
                TzPostingDataRow posData = new TzPostingDataRow();
                posData.Import(dtR, false);
                // Postings are attached through their transaction Guid; a Guid with no matching
                // transaction throws KeyNotFoundException, which Process reports through
                // BreakExport.
                TzTransactionDataRow trans = _dtTransRow[posData[TzPostingFilter.guidTransaction].GuidValue];
                ht_Transaction[trans].Add(posData);
            }

            #endregion

            // Login runs after collection, so bad input fails before any session opens; the
            // finally below logs out even on the early returns.
            Login();
            try
            {
                AlibabaBeleg beleg;
                int result;
                this.ds_Parsing = new DataSet();
                // These two checks return without writing anything. No exception is thrown, so
                // Process still raises DataExported, and the reason appears only in the tzBuchung
                // log.
                if (!mandant.IstOffen())
                {
                    AddToLog(TzTable.tzBuchung
                        , "Mandant is not open");
                    return;
                }
                if (mandant.IstNurLesbar)
                {
                    AddToLog(TzTable.tzBuchung
                        , "Mandant readOnly");
                    return;
                }
                beleg = mandant.GetBeleg();
                // Each transaction gets one document: it is loaded by number, emptied, filled with
                // one booking per posting and then stored with Ersetzen.
                foreach (TzTransactionDataRow tr in ht_Transaction.Keys)
                {
                    int transactionId = tr[TzTransactionFilter.TransactionId].IntValue;
                    DateTime date = tr[TzTransactionFilter.TransactionDate].DateTimeValue;
                    int grpcode;
                    // GroupId is trimmed text; a value that is not an integer, such as "A1", gives
                    // group code 0, while " 12 " gives 12.
                    if (!int.TryParse(tr[TzTransactionFilter.GroupId].StringTrimValue, out grpcode))
                        grpcode = 0;

                    TzTransactionType transType = (TzTransactionType)tr[TzTransactionFilter.TransactionType].IntValue;
                    if (transType == TzTransactionType.Undefined)
                    {
                        AddToLog(TzTable.tzBuchung
                            , "Transaction " + transactionId.ToString() + " has invalid transactionType");
                        continue;
                    }

                    // isDebit and currentMandant are reset for each transaction but carry over
                    // between its postings, so an earlier OP posting decides which session stores
                    // the document.
                    bool isDebit = true;
                    result = beleg.Lesen(transactionId, mandant);

                    // The document is read for this number and then emptied, so the postings below
                    // rebuild its rows from scratch.
                    beleg.Leeren();
                    // fertig turns false at the first failed tax load, open item match or booking;
                    // later postings of the same transaction are then not booked, and the document
                    // is not stored.
                    bool fertig = true;

                    List<TzPostingDataRow> hashPosting = ht_Transaction[tr];
                    IxtaVik.AlibabaMandant currentMandant = mandant;
                    foreach (TzPostingDataRow ps in hashPosting)
                    {
                        decimal dmBetrag = ps[TzPostingFilter.Amount].DecimalValue;
                        decimal fremdWert = ps[TzPostingFilter.ForeignAmount].DecimalValue;
                        decimal taxBase = ps[TzPostingFilter.TaxBase].DecimalValue;
                        string tebuKey = ps[TzPostingFilter.PostingDescriptionTEBU].StringTrimValue;
                        bool isNegative = ps[TzPostingFilter.EBD].BooleanValue;
                        bool oP = ps[TzPostingFrnFilter.OpenPosition].BooleanValue;
                        string steuerId = ps[TzPostingFrnFilter.KeyAccS].StringTrimValue;
                        string intAccount = ps[TzPostingFrnFilter.IntAccount].StringTrimValue;
                        string account = ps[TzPostingFrnFilter.ExtAccount].StringTrimValue;
                        bool adjusted = ps[TzPostingFilter.Balanced].BooleanValue;
                        int useReceiptRow = ps[TzPostingFilter.UseReceiptRow].IntValue;

                        TzPostingType postingType = (TzPostingType)ps[TzPostingFilter.PostingType].IntValue;
                        TzPersonRole personType = (TzPersonRole)ps[TzPostingFrnFilter.AccType].IntValue;

                        // Open-position postings are booked with a foreign amount of 0, whatever
                        // the row holds.
                        if (oP)
                            fremdWert = 0;

                        object tmpTax = null;
                        bool hasTax = false;
                        // A non-empty tax key is first mapped by the VAT converter for the
                        // transaction date and then loaded; a failed load is logged and blocks the
                        // document, but the object is still passed along as the tax.
                        if (steuerId != string.Empty)
                        {
                            steuerId = _vatConverter.GetVATConvertedExport(steuerId, toAskUserForVATConvertion, date);
                            AlibabaSteuer stx = mandant.GetSteuer();
                            result = stx.LoadBySteuerID(steuerId);
                            if (result != 0)
                            {
                                AddToLog(TzTable.tzSteuer
                                , "Error result steuer.LoadBySteuerID, steuer " + steuerId + ", result " + result.ToString());
                                fertig = false;
                            }
                            tmpTax = stx;
                            hasTax = true;
                        }

                        // OP postings are matched to an open item only for debit transactions, or
                        // for credit transactions whose posting sets UseReceiptRow to 1; in those
                        // cases the person role picks the side, and Client means debit.
                        if ((postingType == TzPostingType.OpenPositionInvoice || postingType == TzPostingType.OpenPositionPayment)
                            && (useReceiptRow == 1 && transType == TzTransactionType.Credit //ausgleich mit buchung nummer angegeben
                                || transType == TzTransactionType.Debit))

                        {
                            if (useReceiptRow == 1 && transType == TzTransactionType.Credit
                                || transType == TzTransactionType.Debit)
                            {
                                isDebit = (personType == TzPersonRole.Client);
                            }

                            // A posting without an invoice number is booked without an open item
                            // match.
                            string iref = ps[TzPostingFrnFilter.Invoice].StringTrimValue;  //Belegnummer
                            if (iref != string.Empty)
                            {
                                object mnd = isDebit ? (object)mandantDebit : (object)mandantCredit;
                                currentMandant = isDebit ? mandantDebit : mandantCredit;
                                // The session that matches isDebit is tried first, then the other
                                // side. currentMandant keeps the first choice even when only the
                                // second one matches, and a failure on both sides is logged under
                                // tzAusgleichBuchung.
                                result = beleg.BuchungAufOP(mnd, iref, transType == TzTransactionType.Credit);
                                if (result != 0)
                                {
                                    mnd = isDebit ? (object)mandantCredit : (object)mandantDebit;
                                    result = beleg.BuchungAufOP(mnd, iref, transType == TzTransactionType.Credit);

                                    if (result != 0)
                                    {
                                        AddToLog(TzTable.tzAusgleichBuchung
                                        , "Error result beleg.BuchnugAufOP, transaction " + transactionId.ToString() + ",invoice# " + iref + ", result " + result.ToString());
                                        fertig = false;
                                    }
                                }
                            }
                        }

                        // BuchenSt is used with the loaded tax object when a tax key was given,
                        // otherwise Buchen2; the EBD flag is inverted into the direction argument.
                        // Each successful booking adds one row to the tzROW count.
                        if (fertig)
                        {
                            if (hasTax)
                            {
                                result = beleg.BuchenSt(date,
                                !isNegative, intAccount, account, tebuKey, dmBetrag, fremdWert, taxBase, tmpTax);
                            }
                            else
                            {
                                result = beleg.Buchen2(date,
                                     !isNegative, intAccount, account, tebuKey, dmBetrag, fremdWert);

                            }
                            if (result != 0)
                            {
                                AddToLog(TzTable.tzROW
                                    , "Error result beleg.BuchenSt, transaction " + transactionId.ToString() + ", result " + result.ToString());
                                fertig = false;
                            }
                            else
                            {
                                AddToParse(TzTable.tzROW);
                            }
                        }
                    }

                    // The number and group code are set right before storing, because Leeren
                    // cleared the document earlier.
                    if (fertig)
                    {
                        beleg.SetBelegNr(transactionId);
                        beleg.SetGrpCode(grpcode);

                        result = beleg.Ersetzen(currentMandant);
                        if (result != 0)
                        {
                            // A result of 4 from Ersetzen is handled as a link to a missing
                            // account: the missing accounts are collected, created from
                            // AccountInfoNeeded data, and the document is stored again.
                            if (result == 4)
                            {
                                // Keyed by posting number, so each posting's account is requested
                                // once; two postings on the same missing account give two entries
                                // for that account.
                                Dictionary<int, string> konto = new Dictionary<int, string>(); //prüfe ob account existiert DM konto


                                foreach (TzPostingDataRow ps in hashPosting)
                                {
                                    TzDataRow psF = (TzDataRow)ps;
                                    string k = psF[TzPostingFrnFilter.ExtAccount].StringTrimValue;
                                    int pNr = psF[TzPostingFilter.Number].IntValue;
                                    if (currentMandant.GetKonto(k) == null)
                                    {
                                        if (!konto.ContainsKey(pNr))
                                            konto.Add(pNr, k);
                                    }
                                }
                                // isOk starts true only when there is at least one missing account
                                // to create; if none is found, the document is not stored again
                                // and result stays 4.
                                bool isOk = konto.Count > 0;

                                foreach (int pNr in konto.Keys)
                                {
                                    AccountInfoArgs acc = new AccountInfoArgs();
                                    //event ausrufen und from db die daten holen
                                    if (this.AccountInfoNeeded != null)
                                        AccountInfoNeeded(pNr, acc);
                                    // The account type is read from the accTypeFID column in the
                                    // first row of dtAccount. Assets, liabilities, revenues and
                                    // expenses each map to their own konArt code, and any other
                                    // type maps to -1.
                                    if (acc.dtAccount != null && acc.dtCoaTreeView != null)
                                    {
                                        TzAccountTypeEnum accTyp = (TzAccountTypeEnum)Convert.ToInt32(acc.dtAccount.Rows[0]["accTypeFID"]);
                                        int konArt = -1;
                                        List<TzCOATreeViewDataRow> consTree = new List<TzCOATreeViewDataRow>();
                                        // consTree keeps the tree rows in their given order: row 0
                                        // gives the account names, and each later row is one group
                                        // further up.
                                        foreach (DataRow dr in acc.dtCoaTreeView.Rows)
                                        {
                                            string cod = Convert.ToString(dr["code"]).Trim();
                                            TzCOATreeViewDataRow row = new TzCOATreeViewDataRow(dr);
                                            consTree.Add(row);
                                        }

                                        switch (accTyp)
                                        {
                                            case TzAccountTypeEnum.acoAssets:
                                                konArt = 2;
                                                break;
                                            case TzAccountTypeEnum.acoLiabilities:
                                                konArt = 1;
                                                break;
                                            case TzAccountTypeEnum.acoRevenues:
                                                konArt = 0;
                                                break;
                                            case TzAccountTypeEnum.acoExpenses:
                                                konArt = 3;
                                                break;
                                            default : konArt = -1; break;
                                        }

                                        int j = 0;
                                        string kon = konto[pNr];
                                        // The account is created in the main session with the
                                        // names from tree row 0; this needs at least one row, and
                                        // the group search below needs at least two.
                                        result = mandant.AddNewKonto(kon, consTree[j][TzCOATreeViewFilter.AccountName].StringTrimValue, consTree[j][TzCOATreeViewFilter.AccountName2].StringTrimValue, konArt);
                                        if (result == 0)
                                        {
                                            AddToParse(TzTable.tzAccount);
                                            #region Struktur einfügen

                                            AlibabaStruktur strk = currentMandant.GetStruktur();
                                            string code = consTree[j + 1][TzCOATreeViewFilter.AccountGroup].StringTrimValue;

                                            // Searches upward for the nearest group that already
                                            // exists. With four rows it tries row 1, then row 2,
                                            // then row 3; if row 3 is the first existing group, j
                                            // ends at 2 and parentId is that group's KeyNr.
                                            Boolean okLoad = strk.LoadByKeyId(code, 0) == 0;
                                            int parentId = okLoad ? strk.KeyNr : -1;
                                            while (!okLoad && j + 2 < consTree.Count)
                                            {
                                                j++;
                                                code = consTree[j + 1][TzCOATreeViewFilter.AccountGroup].StringTrimValue;
                                                okLoad = strk.LoadByKeyId(code, 0) == 0;
                                                if (okLoad)
                                                    parentId = strk.KeyNr;
                                            }




                                            if (okLoad)
                                            {
                                                // Missing groups are then inserted from the top
                                                // down. With j at 2, row 2 goes under the found
                                                // group and row 1 under row 2, and each is reloaded
                                                // by code so its KeyNr becomes the next parent. Any
                                                // failed insert or reload stops the chain.
                                                for (; j > 0; j--)
                                                {
                                                    code = consTree[j][TzCOATreeViewFilter.AccountGroup].StringTrimValue;
                                                    strk.Bezeichnung = consTree[j][TzCOATreeViewFilter.AccountName].StringTrimValue;
                                                    strk.Bezeichnung2 = consTree[j][TzCOATreeViewFilter.AccountName2].StringTrimValue;
                                                    strk.Typ = (short)TzAccountType.title;
                                                    strk.WurzelTyp = (short)TzAccountRootType.titleGroup;
                                                    strk.KeyId = code;

                                                    result = strk.Einfugen(currentMandant, parentId, ATM_WRITEMODE.ATM_INSERT_AFTER);
                                                    if (result == 0 && strk.LoadByKeyId(code, 0) == 0)
                                                    {
                                                        parentId = strk.KeyNr;
                                                    }
                                                    else
                                                    {
                                                        okLoad = false;
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // No existing ancestor was found in the tree, so
                                                // result 1 marks the account as not exportable.
                                                result = 1;
                                            }

                                            // The account itself is attached as the last child of
                                            // the deepest group, with empty names, and is counted
                                            // under tzStructure when the insert succeeds.
                                            if (okLoad)
                                            {
                                                strk.Typ = (short)TzAccountType.account;
                                                strk.KeyId = kon;
                                                strk.Bezeichnung = String.Empty;
                                                strk.Bezeichnung2 = String.Empty;
                                                result = strk.Einfugen(currentMandant, parentId, ATM_WRITEMODE.ATM_INSERT_AFTER);
                                                if (result == 0)
                                                {
                                                    AddToParse(TzTable.tzStructure);
                                                }
                                            }
                                            else
                                            {
                                                result = 1;
                                            }
                                            #endregion
                                        }
                                    }
                                    // At this point result holds the latest status: the outcome of
                                    // the account, group or structure insert when account data
                                    // arrived, otherwise the value left over from before.
                                    if (result != 0)
                                    {
                                        AddToLog(TzTable.tzAccount
                                            , TzLocalization.CreateText(160170, "Account {0} cannot be exported", konto[pNr]));
                                        isOk = false;
                                    }
                                }

                                // The document is stored again only if every missing account was
                                // created.
                                if (isOk)
                                {
                                    result = beleg.Ersetzen(currentMandant);
                                }


                                if (result == 4)
                                {
                                    AddToLog(TzTable.tzBuchung
                                        , TzLocalization.CreateText(160169, "Transaction doc# {0} has link to non existing account", transactionId));
                                }

                            }
                            // Any other nonzero result from storing is logged with its code; a
                            // document is counted under tzBuchung only when the first Ersetzen
                            // succeeds.
                            if (result != 0 && result != 4)
                            {
                                AddToLog(TzTable.tzBuchung
                                    , "Error result beleg.Ersetzen, transaction " + transactionId.ToString() + ", result " + result.ToString());
                            }


                        }
                        else
                        {
                            AddToParse(TzTable.tzBuchung);
                        }
                    }
                }
            }
            finally
            {
                Logout();
            }
        }

        /// <summary>
        /// Adds a row of default values to the table for this TzTable and creates the table on
        /// first use; Export creates ds_Parsing before the first call.
        /// </summary>
        private void AddToParse(TzTable table)
        {
            string tableName = TzTableProvider.Instance.GetTableName(table);
            if (!this.ds_Parsing.Tables.Contains(tableName))
                this.ds_Parsing.Tables.Add(tableName);

            this.ds_Parsing.Tables[tableName].Rows.Add(new object[0]);
        }

        /// <summary>
        /// Records an error in the table's TableParseInfo. The table must be one of
        /// TzTypesSettings.DefaultTableFilter; otherwise the lookup returns null and the call
        /// throws NullReferenceException.
        /// </summary>
        private void AddToLog(TzTable table, string message)
        {
            ((TableParseInfo)(hashTables[table])).AddError(message);
        }

        /// <summary>
        /// Aborting raises ThreadAbortException inside the worker, which Process turns into the
        /// cancel message and a BreakExport call with byUser true.
        /// </summary>
        public void Abort()
        {
            if (exportThread != null)
            {
                if (exportThread.IsAlive)
                {
                    exportThread.Abort();
                }
            }
        }

        private void OnDataExported()
        {
            if (this.DataExported != null)
            {
                this.DataExported();
            }
        }

        private void OnBreakExport(string message, bool byUser, Exception ex)
        {
            if (this.BreakExport != null)
            {
                this.BreakExport(message, byUser, ex);
            }
        }
        /// <summary>
        /// Aborts a live worker, then releases the sync event and the copied tables; each field is
        /// checked and set to null, so a second call does nothing.
        /// </summary>
        protected virtual void Done()
        {

            if (exportThread != null)
            {
                if (exportThread.IsAlive)
                {
                    Abort();
                }
                exportThread = null;
            }
            if (threadSync != null)
            {
                threadSync.Close();
                threadSync = null;
            }

            if (this.dtTransaction != null)
            {
                dtTransaction.Dispose();
                dtTransaction = null;
            }
            if (this.dtPosting != null)
            {
                dtPosting.Dispose();
                dtPosting = null;
            }
        }

        /// <summary>
        /// Runs Done, which subclasses can override to add their own cleanup.
        /// </summary>
        public virtual void Dispose()
        {
            Done();
            GC.SuppressFinalize(this);
        }

    }
    /// <summary>
    /// Filled by the AccountInfoNeeded handler. dtAccount needs at least one row with accTypeFID,
    /// and dtCoaTreeView lists the account row first and then its groups going upward; leaving
    /// either table null makes the account fail.
    /// </summary>
    public class AccountInfoArgs : EventArgs
    {
        public DataTable dtAccount;
        public DataTable dtCoaTreeView;

        public AccountInfoArgs()
            : base()
        {

        }
    }
}
