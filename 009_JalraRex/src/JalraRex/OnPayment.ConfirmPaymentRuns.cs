/*
 * Confirms and re-saves payment transactions, and prepares incoming payment requests for saving.
 * Modify and ConfirmInvoices each load the unreceived Transaction rows for a set of IDs and change
 * isConfirmed (Modify can also change docDate). Both pass the rows to SaveModifiedTransactions,
 * which loads the matching Posting, Payment, PaymentRun and Invoice rows, rewrites posting texts
 * through FixPostingText, imports everything as one ConfirmTransaction and sends the resulting IDs
 * and codes to the client as a PaymentRun table. PreparePayment validates a payment request and
 * merges its detail lines through GenerateInvoiceList; for bank payments, lines that
 * SeparateInvoiceList leaves behind are saved as their own payment first. SelectInvoicesForJoker
 * is the invoice query both paths share.
 */
using System;
using System.Data;
using System.Linq;
using IxtaVik;
namespace JalraRex
{
    /// <summary>
    /// All shown methods are static and use no fields, so every call works only on the DataSet,
    /// DataTable and client objects passed in.
    /// </summary>
    internal class OnPayment : SQLTransaction
    {
        // SetIsSent: nach JalraRex/OnPayment.SetIsSent.cs verschoben (im Build)
        internal static TzCommandError Modify(TzNetClient TZ_CI, DataSet ds_in, DataSet ds_out)
        {
            // Validates that each PaymentRun input row has a paymentRunID Guid and an isConfirmed
            // Boolean; any nonzero error code from the check is returned unchanged.
            TzCommandError ce;
            ce = CheckOnInputValues(ds_in, "PaymentRun", -1,
                "paymentRunID", "System.Guid",
                "isConfirmed", "System.Boolean");
            if (ce != 0)
                return ce;
            DataTable dtPaymentRun = ds_in.Tables["PaymentRun"];
            TzDBManager dbManager = new TzDBManager(TZ_CI);
            DataTable dtTransactions = null;
            dbManager.Table = TzTable.Transaction;	//Received, Saved
            dbManager.SelFlt = TzTransactionFilter.All;
            // The paymentRunID values are matched against transactionID, so a payment run is
            // addressed by the ID of its transaction. IsReceived = false leaves received
            // transactions out. IDs that match nothing are skipped, because the loop below only
            // visits selected rows.
            dbManager.Criteria.Add(TzTransactionFilter.transactionID,
                                    TzSQLOperator.In,
                                    TableColumnToArray(dtPaymentRun, TzPaymentRunFilter.paymentRunID));
            dbManager.Criteria.Add(TzTransactionFilter.IsReceived,
                                    TzSQLOperator.Equal,
                                    false);

            ce = dbManager.dbSelect(out dtTransactions);
            if (ce != 0)
                return ce;

            // For each selected transaction, the input row with the same ID is looked up. A null
            // isConfirmed keeps the stored value, and docDate is copied only when the optional
            // column exists and is filled.
            foreach (DataRow dr in dtTransactions.Rows)
            {
                DataRow drInput = dtPaymentRun.Select(String.Format("paymentRunID = '{0}'", dr["transactionID"].ToString()))[0];
                if (!drInput.IsNull("IsConfirmed"))
                    dr["isConfirmed"] = drInput["isConfirmed"];
                // Datum dokladu zmenovy zisk/ztrata se nastavuje na datum plateb
                if (dtPaymentRun.Columns.Contains("docDate") && !drInput.IsNull("docDate"))
                    dr["docDate"] = drInput["docDate"];
            }

            // Changes reach the database only through SaveModifiedTransactions, which also
            // rebuilds posting texts and reports the saved IDs back.
            return SaveModifiedTransactions(TZ_CI, dtTransactions);
        }
        /// <summary>
        /// Potvrdí všechny faktury(Transaction) v parametru jako potvrzené.
        /// </summary>
        internal static TzCommandError ConfirmInvoices(TzNetClient TZ_CI, TzDataTable dtInvoices)
        {
            // Collects the Guid of every invoice row not flagged IsFromExternalSystem, so external
            // invoices are never confirmed here.
            System.Collections.Generic.List<Guid> arrIDs = new System.Collections.Generic.List<Guid>();

            foreach (var dataRow in dtInvoices.Rows
                .Cast<TzDataRow>()
                .Where(dr => !dr[TzInvoiceFrnFilter.IsFromExternalSystem].BooleanValue))
            {
                arrIDs.Add(dataRow.Guid);
            }

            TzCommandError ce = 0;

            // With no eligible invoices, nothing is queried or saved and 0 is returned, so no
            // output table is added for the client.
            if (arrIDs.Count > 0)
            {
                TzDBManager dbManager = new TzDBManager(TZ_CI);
                DataTable dtTransactions = null;
                dbManager.Table = TzTable.Transaction;	//Received, Saved
                dbManager.SelFlt = TzTransactionFilter.All;
                // Invoice IDs double as transaction IDs here. Only unreceived transactions are
                // loaded; each is set to isConfirmed = true and the whole set is saved in one
                // pass.
                dbManager.Criteria.Add(TzTransactionFilter.transactionID,
                                        TzSQLOperator.In,
                                        arrIDs);
                dbManager.Criteria.Add(TzTransactionFilter.IsReceived,
                                        TzSQLOperator.Equal,
                                        false);
                ce = dbManager.dbSelect(out dtTransactions);
                if (ce != 0)
                    return ce;

                foreach (DataRow dr in dtTransactions.Rows)
                    dr["isConfirmed"] = true;

                return SaveModifiedTransactions(TZ_CI, dtTransactions);
            }

            return 0;
        }
        /// <summary>
        /// Loads every row related to the modified transactions, rewrites posting texts, imports
        /// the set and publishes the saved IDs. Each step returns the first nonzero error
        /// immediately, so a failed select means Import is never called, while a failure in
        /// UpdateInvoicesInfo or the final select happens after Import has run.
        /// </summary>
        internal static TzCommandError SaveModifiedTransactions(TzNetClient TZ_CI, DataTable dtTransaction)
        {
            // The transaction IDs are the shared key: the Payment, PaymentRun and Invoice selects
            // below use them as their own primary keys, and the Posting select uses them as
            // transactionFID.
            System.Collections.Generic.List<Guid> arrTransactionID = new System.Collections.Generic.List<Guid>(from dr in dtTransaction.AsEnumerable() select (Guid)dr["transactionID"]);

            TzDBManager dbManager = new TzDBManager(TZ_CI);
            TzCommandError ce = 0;

            DataTable dtPosting = null;
            dbManager.Table = TzTable.Posting;
            dbManager.SelFlt = TzPostingFilter.All;
            dbManager.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.In, arrTransactionID);
            ce = dbManager.dbSelect(out dtPosting);
            if (ce != 0)
                return ce;

            DataTable dtPayment = null;
            dbManager.Table = TzTable.Payment;
            dbManager.SelFlt = TzPaymentFilter.All;
            dbManager.Criteria.Add(TzPaymentFilter.paymentID, TzSQLOperator.In, arrTransactionID);
            ce = dbManager.dbSelect(out dtPayment);
            if (ce != 0)
                return ce;

            DataTable dtPaymentRun = null;
            dbManager.Table = TzTable.PaymentRun;
            dbManager.SelFlt = TzPaymentRunFilter.All;
            dbManager.Criteria.Add(TzPaymentRunFilter.paymentRunID, TzSQLOperator.In, arrTransactionID);
            ce = dbManager.dbSelect(out dtPaymentRun);
            if (ce != 0)
                return ce;

            DataTable dtInvoice = null;
            dbManager.Table = TzTable.Invoice;
            dbManager.SelFlt = TzInvoiceFilter.All;
            dbManager.Criteria.Add(TzInvoiceFilter.invoiceID, TzSQLOperator.In, arrTransactionID);
            ce = dbManager.dbSelect(out dtInvoice);
            if (ce != 0)
                return ce;

            DataTable dtDefaultText = null;
            // Loads the Payment default texts once; the manager built from them is shared by every
            // FixPostingText call below.
            ce = OnDefaultText.GetTextByType(TZ_CI, TzJokerType.Payment, ref dtDefaultText);
            if (ce != 0)
                return ce;
            PaymentDefaultTextManager defaultTextManager = new PaymentDefaultTextManager(typeof(TzPaymentRunJokers), dtDefaultText);

            // Accumulates the distinct invoices referenced by postings of all payment-type
            // transactions, so UpdateInvoicesInfo can refresh them after the import. Transactions
            // of other types keep their posting texts and add no invoices.
            System.Collections.Generic.List<Guid> arrInvoices = new System.Collections.Generic.List<Guid>();
            foreach (DataRow drTransaction in dtTransaction.Rows)
            {
                if ((int)drTransaction["transactionTypeFID"] == (int)TzTransactionType.Payment)
                {
                    ce = FixPostingText(TZ_CI, drTransaction, dtPosting, arrInvoices, defaultTextManager);
                    if (ce != 0)
                        return ce;
                }
            }

            // The five tables are imported together as one ConfirmTransaction, with Transaction as
            // the driving table. Because these are the same DataTable objects, the texts written
            // by FixPostingText are part of the import.
            System.Data.DataSet ds = new System.Data.DataSet();
            ds.Tables.Add(dtTransaction);
            ds.Tables.Add(dtInvoice);
            ds.Tables.Add(dtPosting);
            ds.Tables.Add(dtPayment);
            ds.Tables.Add(dtPaymentRun);

            TzDataManager dm = new TzDataManager(TZ_CI, true);
            ce = dm.Import(TzImportKind.ConfirmTransaction, TzFilter.EmptyFilter | TzTable.Transaction, ds, false);
            if (ce != 0)
                return ce;

            ce = UpdateInvoicesInfo(TZ_CI, arrInvoices, false);
            if (ce != 0)
                return ce;

            // After the import, each original ID is replaced by the Guid that the transaction
            // manager's hashTransactions maps it to, so the final select reads rows under the IDs
            // the import produced.
            TzTransactionManager tm = (TzTransactionManager)dm.GetManager(TzTable.Transaction);
            for (int i = 0; i < arrTransactionID.Count; i++)
                arrTransactionID[i] = (Guid)tm.hashTransactions[arrTransactionID[i]];

            // Only transactionID and transactionCode are read back. The export renames the table
            // to PaymentRun and transactionID to paymentRunID, so the client receives the same
            // shape that Modify takes as input.
            dbManager.Table = TzTable.Transaction;
            dbManager.SelFlt = TzTransactionFilter.transactionID | TzTransactionFilter.transactionCode;
            dbManager.Criteria.Add(TzTransactionFilter.transactionID, TzSQLOperator.In, arrTransactionID);
            ce = dbManager.dbSelect(out TzDataTable dtConfirmedTransaction);
            if (ce != 0)
                return ce;

            DataTable dtClientTransactions = dtConfirmedTransaction.Export(TzFilter.EmptyFilter | TzTransactionFilter.transactionID | TzTransactionFilter.transactionCode);
            dtClientTransactions.TableName = "PaymentRun";
            dtClientTransactions.Columns["transactionID"].ColumnName = "paymentRunID";

            TZ_CI.AddOutTable(dtClientTransactions);

            return TzCommandError.Ok;
        }
        /// <summary>
        /// Rebuilds the text of every posting of one payment transaction. Its invoice IDs go into
        /// alInvoices, which is shared across calls and collects distinct invoices from all
        /// transactions; a local list keeps only this transaction's invoices for the text data.
        /// </summary>
        private static TzCommandError FixPostingText(TzNetClient TZ_CI, DataRow drTransaction, DataTable dtPosting, System.Collections.Generic.List<Guid> alInvoices, PaymentDefaultTextManager defaultTextManager)
        {
            System.Collections.Generic.List<Guid> arrInvoicePostingInvoiceID = new System.Collections.Generic.List<Guid>();
            // Postings are taken in postingIndex order, so i == 0 below is the posting with the
            // lowest postingIndex. Guid.Empty in invoiceFID marks a posting tied to no invoice.
            DataRow[] drPostings = dtPosting.Select(string.Format("transactionFID = '{0}'", drTransaction["transactionID"]), "postingIndex");
            foreach (DataRow dr in drPostings)
            {
                Guid invoice = (Guid)dr["invoiceFID"];
                if (invoice != Guid.Empty)
                {
                    if (!alInvoices.Contains(invoice))
                        alInvoices.Add(invoice);
                    if (!arrInvoicePostingInvoiceID.Contains(invoice))
                        arrInvoicePostingInvoiceID.Add(invoice);
                }
            }

            DataTable dtInvoices = null;
            // Invoice data is read as of the transaction's docDate. The call fails with
            // InvalidInvoice or PaymentInvoiceIsAlreadyLocked if a referenced invoice is missing
            // or locked, and then no posting text is changed.
            TzCommandError ce = SelectInvoicesForJoker(TZ_CI, (Guid)drTransaction["transactionID"], arrInvoicePostingInvoiceID, (DateTime)drTransaction["docDate"], out dtInvoices);
            if (ce != 0)
                return ce;

            // invoiceText keeps the invoice's own text, and paymentDate is the transaction's
            // docDate. postingNumber is the count of distinct invoices in this transaction:
            // postings on invoices A, A, B and C give 3.
            dtInvoices.Columns.Add("postingNumber", typeof(int));
            dtInvoices.Columns.Add("invoiceText", typeof(string));
            dtInvoices.Columns.Add("paymentDate", typeof(DateTime));

            foreach (DataRow dr in dtInvoices.Rows)
            {
                dr["invoiceText"] = dr["text"];
                dr["postingNumber"] = arrInvoicePostingInvoiceID.Count;
                dr["paymentDate"] = (DateTime)drTransaction["docDate"];
            }

            // A posting tied to an invoice gets its posting type's text, filled from that
            // invoice's row alone. A posting without an invoice is filled from the whole invoice
            // table. For postings [no invoice, A, B], the first gets the PaymentGroup text and the
            // others get invoice texts.
            for (int i = 0; i < drPostings.Length; i++)
            {
                DataRow dr = drPostings[i];
                Guid invoice = (Guid)dr["invoiceFID"];
                // Get Text By Type for current PostingRow
                TzPaymentPostingTextTypes enPaymentPostingText = defaultTextManager.GetTextTypeByPostingType((TzPostingType)dr["postingTypeFID"]);

                if (invoice != Guid.Empty)
                {
                    // Taking Select()[0] relies on the row existing, which SelectInvoicesForJoker
                    // has already checked for every ID in the local list.
                    dr["text"] = defaultTextManager.GetString(enPaymentPostingText, dtInvoices.Select(string.Format("invoiceID = '{0}'", invoice))[0]);
                }
                else
                {
                    if (i == 0)
                    {
                        dr["text"] = defaultTextManager.GetString(TzPaymentPostingTextTypes.PaymentGroup, dtInvoices);
                    }
                    else
                    {
                        dr["text"] = defaultTextManager.GetString(enPaymentPostingText, dtInvoices);
                    }
                }
            }

            return ce;
        }
        // DeletePaymentByID: nach JalraRex/OnPayment.Delete.cs verschoben (im Build)

        private static TzCommandError PreparePayment(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI,
                                out int retBankAccountFID, out DateTime dateValueDate, out bool instantPayment, out decimal totalAmount)
        {
            // Out parameters must be set on every return path, including the early error returns,
            // so a failed call leaves -1, the current time, false and 0.
            retBankAccountFID = -1;
            dateValueDate = System.DateTime.Now;
            instantPayment = false;
            totalAmount = 0;

            // Payment must hold one row with the ID and type fields. PaymentDetail may hold
            // several lines, each with an invoice, a text checked against 255, and decimal rate
            // and amount columns.
            TzCommandError ce = CheckInputValues(ds_in, "Payment", 1,
                                                    new TzParameter("paymentID",                typeof(Guid)),
                                                    new TzParameter("accountFID",               typeof(int)),
                                                    new TzParameter("personRoleFID",            typeof(int)),
                                                    new TzParameter("partyFID",                 typeof(int)),
                                                    new TzParameter("paymentTransactionTypeFID", typeof(int)));
            if (ce != 0)
                return ce;

            ce = CheckInputValues(ds_in, "PaymentDetail", -1,
                                                    new TzParameter("invoiceFID",	typeof(Guid)),
                                                    new TzParameter("text",  		typeof(string), 255),
                                                    new TzParameter("paymentRate",  typeof(decimal)),
                                                    new TzParameter("toPayKC",		typeof(decimal)),
                                                    new TzParameter("toPay", 		typeof(decimal)),
                                                    new TzParameter("writeOff", 	typeof(decimal)),
                                                    new TzParameter("discount", 	typeof(decimal)));
            if (ce != 0)
                return ce;
            DataTable dtPaymentInvoice = ds_in.Tables["PaymentDetail"];
            // An empty detail table is rejected here, before any invoice lookup.
            if (dtPaymentInvoice.Rows.Count == 0)
                return ErrorHelper.InvalidInputRowsCount(dtPaymentInvoice, 1, true);

            TzPaymentTransactionType enPaymentTransactionType = (TzPaymentTransactionType)(int)ds_in.Tables["Payment"].Rows[0]["paymentTransactionTypeFID"];
            Guid guidPaymentID = ds_in.Tables["Payment"].Rows[0].IsNull("paymentID")	? Guid.Empty : (Guid)ds_in.Tables["Payment"].Rows[0]["paymentID"];
            TzPersonRole enPersonRole = (TzPersonRole)(int)ds_in.Tables["Payment"].Rows[0]["personRoleFID"];
            // The detail table is detached from ds_in so it can be regrouped and later added back
            // under the name PaymentDetail.
            ds_in.Tables.Remove(dtPaymentInvoice);

            DateTime dtDocDate = ((DateTime)ds_in.Tables["Transaction"].Rows[0]["docDate"]).Date;

            // When Payment has no paymentID, the Transaction row's transactionId is used; this ID
            // becomes the SelectId parameter of the invoice query.
            if (guidPaymentID == Guid.Empty)
                guidPaymentID = ds_in.Tables["Transaction"].Rows[0].IsNull("transactionId") ? Guid.Empty : (Guid)ds_in.Tables["Transaction"].Rows[0]["transactionId"];

            // GenerateInvoiceList runs at most once per ds_in. The empty NotGenerate table added
            // after it marks the detail as merged, so a later call with the same data set keeps
            // the detail as given.
            if (!ds_in.Tables.Contains("NotGenerate"))
            {
                ce = GenerateInvoiceList(TZ_CI, guidPaymentID, dtDocDate, ref dtPaymentInvoice);
                if (ce != 0)
                    return ce;
                ds_in.Tables.Add(new System.Data.DataTable("NotGenerate"));
            }

            TzDBManager dbManager = new TzDBManager(TZ_CI);
            DataTable dtPaymentInvoiceCopy = null;

            // Bank payments need a PaymentRun row with bankAccountFID. Outgoing ones also need
            // valueDate and isInstant, which set the value date. Incoming ones take the date
            // returned by SeparateInvoiceList.
            if (enPaymentTransactionType == TzPaymentTransactionType.BankOutgoingPayment || enPaymentTransactionType == TzPaymentTransactionType.BankIncomingPayment)
            {
                int accountFID;
                ce = CheckOnInputValues(ds_in, "PaymentRun", 1, "bankAccountFID", "System.Int32");
                if (ce != 0)
                    return ce;
                dateValueDate = (DateTime)ds_in.Tables["Transaction"].Rows[0]["docDate"];

                if (enPaymentTransactionType == TzPaymentTransactionType.BankOutgoingPayment)
                {
                    ce = CheckOnInputValues(ds_in, "PaymentRun", 1, "valueDate", "System.DateTime", "isInstant", "System.Boolean");
                    if (ce != 0)
                        return ce;
                    dateValueDate = (DateTime)ds_in.Tables["PaymentRun"].Rows[0]["valueDate"];
                    instantPayment = (bool)ds_in.Tables["PaymentRun"].Rows[0]["isInstant"];
                }
                accountFID = (int)ds_in.Tables["PaymentRun"].Rows[0]["bankAccountFID"];

                // The copy starts as an empty table with the detail's columns. After
                // SeparateInvoiceList, the copy holds the lines of this payment, and any rows
                // still in dtPaymentInvoice are treated as a separate payment below.
                dtPaymentInvoiceCopy = dtPaymentInvoice.Clone();

                if (dtPaymentInvoice.Rows.Count == 0)
                    return TzCommandError.BankPaymentMissingInvoices;

                SeparateInvoiceList(accountFID, ref dtPaymentInvoiceCopy, ref dtPaymentInvoice, out int _, out dtDocDate, out totalAmount);
                if (enPaymentTransactionType == TzPaymentTransactionType.BankIncomingPayment)
                    dateValueDate = dtDocDate;

                // Left-over lines are saved first as their own payment through SavePayment, which
                // an instant payment refuses. The Transaction row is then reset to Guid.Empty and
                // its docNum raised by one (41 becomes 42), so the payment prepared here gets a
                // new ID and the next document number.
                if (dtPaymentInvoice.Rows.Count > 0)
                {
                    if (instantPayment) //Instant payment is not for remaining invoices!!! 
                        return TzCommandError.InstantPaymentIsCompleted;

                    dtPaymentInvoice.TableName = "PaymentDetail";
                    if (dtPaymentInvoice.Columns.Contains("invoiceID"))
                        dtPaymentInvoice.Columns["invoiceID"].ColumnName = "invoiceFID";
                    ds_in.Tables.Add(dtPaymentInvoice);

                    ce = SavePayment(ds_in, ds_out, TZ_CI);
                    if (ce != 0)
                        return ce;

                    DataTable dtTransaction = ds_in.Tables["Transaction"];
                    dtTransaction.Rows[0]["transactionID"] = Guid.Empty;
                    int docNum = (int)dtTransaction.Rows[0]["docNum"];
                    docNum += 1;
                    dtTransaction.Rows[0]["docNum"] = docNum;
                }
                // RecognizeAccount needs an isConfirmed value, so a missing column is added with
                // false; an existing column keeps its value.
                if (!ds_in.Tables["Transaction"].Columns.Contains("isConfirmed")) {
                    ds_in.Tables["Transaction"].Columns.Add("isConfirmed", typeof(bool));
                    ds_in.Tables["Transaction"].Rows[0]["isConfirmed"] = false;
                }
                // The bank account comes from the first line of the copy, so the copy must not be
                // empty at this point.
                retBankAccountFID = (int)dtPaymentInvoiceCopy.Rows[0]["bankaccountFID"];

                DataTable dtPayment = ds_in.Tables["Payment"];
                ce = RecognizeAccount(TZ_CI, ref dtPayment, ref dtPaymentInvoiceCopy, (bool)ds_in.Tables["Transaction"].Rows[0]["isConfirmed"], retBankAccountFID, enPersonRole);				//BankAccount
                if (ce != 0)
                    return ce;

            }
            else if (enPaymentTransactionType == TzPaymentTransactionType.Planned) {
                // Planned payments skip the bank split and need a party, with -1 meaning none is
                // selected; their whole detail becomes the result. Any other transaction type is
                // rejected.
                if ((int)ds_in.Tables["Payment"].Rows[0]["partyFID"] == -1)
                    return TzCommandError.NoPartySelectedForPlanned;
                dtPaymentInvoiceCopy = dtPaymentInvoice;
            }
            else {
                return TzCommandError.PaymentTransactionTypeNotFound;
            }

            // The result goes back into ds_in as PaymentDetail, with invoiceFID renamed to
            // invoiceID, the reverse of the renaming done for left-over lines before SavePayment.
            dtPaymentInvoiceCopy.TableName = "PaymentDetail";
            if (dtPaymentInvoiceCopy.Columns.Contains("invoiceFID"))
                dtPaymentInvoiceCopy.Columns["invoiceFID"].ColumnName = "invoiceID";

            ds_in.Tables.Add(dtPaymentInvoiceCopy);

            return TzCommandError.Ok;
        }
        /// <summary>
        /// Merges the user's detail lines and replaces dtDetail with a new table built from invoice
        /// data, one row per invoice and payment date. Two lines for invoice A on one day with
        /// toPay 100 and 50 become one line with 150; a third line dated the next day stays
        /// separate.
        /// </summary>
        private static TzCommandError GenerateInvoiceList(TzNetClient TZ_CI, Guid paymentID, DateTime paymentDate, ref DataTable dtDetail)
        {
            TzCommandError ce = TzCommandError.Other;

            System.Collections.Hashtable htWithInvoices = new System.Collections.Hashtable();

            // When the input has no paymentDate column, every line gets the payment's date, so all
            // lines of one invoice fall on the same day and are merged.
            bool hasPaymentDate = true;
            if (!dtDetail.Columns.Contains("paymentDate"))
            {
                dtDetail.Columns.Add("paymentDate", typeof(System.DateTime));
                hasPaymentDate = false;
            }

            System.Collections.Generic.List<Guid> arrInvoice = new System.Collections.Generic.List<Guid>();
            foreach (DataRow dr in dtDetail.Rows)
            {
                if (!hasPaymentDate) {
                    dr["paymentDate"] = paymentDate;
                }
                // The first line of each invoice starts its list in the hashtable. A later line
                // adds its four amounts into the list entry with the same date, or joins the list
                // as a new entry. Lines merged away are in no list and never reach the result.
                if (!arrInvoice.Contains((Guid)dr["invoiceFID"]))
                {
                    System.Collections.Generic.List<DataRow> alRecords = new System.Collections.Generic.List<DataRow>();
                    alRecords.Add(dr);
                    arrInvoice.Add((Guid)dr["invoiceFID"]);
                    htWithInvoices.Add((Guid)dr["invoiceFID"], alRecords);
                }
                else
                {
                    System.Collections.Generic.List<DataRow> alRecords = htWithInvoices[(Guid)dr["invoiceFID"]] as System.Collections.Generic.List<DataRow>;
                    bool match = false;
                    foreach (DataRow drA in alRecords)
                    {
                        if (((DateTime) dr["paymentDate"]).Date == ((DateTime)drA["paymentDate"]).Date) {
                            drA["discount"] = (decimal)drA["discount"] + (decimal)dr["discount"];
                            drA["writeOff"] = (decimal)drA["writeOff"] + (decimal)dr["writeOff"];
                            drA["toPay"] = (decimal)drA["toPay"] + (decimal)dr["toPay"];
                            drA["toPayKC"] = (decimal)drA["toPayKC"] + (decimal)dr["toPayKC"];
                            match = true;
                            break;
                        }
                    }
                    if (!match)
                        alRecords.Add(dr);
                }
            }

            // If an invoice is unknown or locked, the method ends with that error, and dtDetail
            // still holds the input lines with their merged amounts and paymentDate column.
            DataTable dtInvoices = null;
            ce = SelectInvoicesForJoker(TZ_CI, paymentID, arrInvoice, paymentDate, out dtInvoices);
            if (ce != 0)
                return ce;

            dtInvoices.Columns.Add("toPayKC", typeof(decimal));
            dtInvoices.Columns.Add("toPay", typeof(decimal));
            dtInvoices.Columns.Add("discount", typeof(decimal));
            dtInvoices.Columns.Add("writeOff", typeof(decimal));
            dtInvoices.Columns.Add("paymentRate", typeof(decimal));
            dtInvoices.Columns.Add("postingNumber", typeof(int));
            dtInvoices.Columns.Add("discountAccountFID", typeof(int));
            dtInvoices.Columns.Add("writeOffAccountFID", typeof(int));
            dtInvoices.Columns.Add("invoiceText", typeof(string));
            dtInvoices.Columns.Add("paymentDate", typeof(System.DateTime));

            // The new detail uses the invoice table's columns, and every output row gets
            // postingNumber equal to the number of distinct invoices.
            dtDetail = dtInvoices.Clone();

            int postingNumber = dtInvoices.Rows.Count;
            // One invoice row is filled from one user line at a time and imported each time. An
            // invoice with lines on two dates therefore yields two rows that share invoice data
            // but differ in amounts and paymentDate.
            foreach (DataRow drInvoice in dtInvoices.Rows)
            {
                foreach (DataRow drUserSelection in htWithInvoices[(Guid)drInvoice["invoiceID"]] as System.Collections.Generic.List<DataRow>)
                {
                    // A missing or zero paymentRate is replaced by the invoice's exchangeRate;
                    // this writes into the user's input line itself.
                    if (System.Convert.IsDBNull(drUserSelection["paymentRate"]) || ((decimal)drUserSelection["paymentRate"] == (decimal)0))
                        drUserSelection["paymentRate"] = drInvoice["exchangeRate"];

                    // The discount and write-off accounts are taken from the line only when both
                    // columns exist; otherwise both are set to -1.
                    if (drUserSelection.Table.Columns.Contains("discountAccountFID") && drUserSelection.Table.Columns.Contains("writeOffAccountFID"))
                    {
                        drInvoice["discountAccountFID"] = drUserSelection["discountAccountFID"];
                        drInvoice["writeOffAccountFID"] = drUserSelection["writeOffAccountFID"];
                    }
                    else
                    {
                        drInvoice["discountAccountFID"] = -1;
                        drInvoice["writeOffAccountFID"] = -1;
                    }
                    drInvoice["invoiceText"]	= drInvoice["text"];
                    drInvoice["discount"] 		= drUserSelection["discount"];
                    drInvoice["writeOff"] 		= drUserSelection["writeOff"];
                    drInvoice["toPay"] 			= drUserSelection["toPay"];
                    drInvoice["toPayKC"] 		= drUserSelection["toPayKC"];
                    drInvoice["text"]			= drUserSelection["text"];
                    drInvoice["paymentRate"] 	= drUserSelection["paymentRate"];
                    drInvoice["paymentDate"] 	= drUserSelection["paymentDate"];

                    if (drUserSelection.Table.Columns.Contains("bankAccountFID"))
                        drInvoice["bankAccountFID"]	= drUserSelection["bankAccountFID"];

                    drInvoice["postingNumber"] = postingNumber;

                    dtDetail.ImportRow(drInvoice);
                }
            }

            // order rows by paymentDate descending
            DataTable dtOrdered = dtDetail.Clone();
            // An empty filter selects all rows, sorted here so the latest paymentDate comes first;
            // the ordered copy replaces dtDetail through the ref parameter.
            DataRow[] drr = dtDetail.Select("","paymentDate DESC");
            foreach (DataRow dr in drr)
            {
                dtOrdered.ImportRow(dr);
            }
            dtDetail = dtOrdered;


            // ce holds Ok here, from the successful invoice select.
            return ce;
        }
        /// <summary>
        /// Loads the full invoice rows for alInvoices, with related values computed for
        /// paymentDate, paymentId and the client's fiscal year. The set is rejected if any ID has
        /// no row or any invoice is locked.
        /// </summary>
        private static TzCommandError SelectInvoicesForJoker(TzNetClient TZ_CI, Guid paymentId, System.Collections.Generic.List<Guid> alInvoices, DateTime paymentDate, out DataTable dtInvoices)
        {
            TzCommandError ce = TzCommandError.Ok;

            TzDBManager dbManager = new TzDBManager(TZ_CI, TzTable.Invoice);
            dtInvoices = null;
            // vyber udaju z tabulky faktura
            dbManager.SelFlt = TzInvoiceFilter.All;
            // The foreign filter adds looked-up columns such as account and category codes,
            // amounts to pay, discount, write-off, exchange rate, due date and currency; callers
            // read exchangeRate and text from these rows.
            dbManager.FrnFlt =	TzInvoiceFrnFilter.RelatedParameterStr |
                                TzInvoiceFrnFilter.LockUserName |
                                TzInvoiceFrnFilter.TransactionNum |
                                TzInvoiceFrnFilter.AccountCode |
                                TzInvoiceFrnFilter.CategoryCode |
                                TzInvoiceFrnFilter.ToPayKC |
                                TzInvoiceFrnFilter.ToPay |
                                TzInvoiceFrnFilter.DiscountKC |
                                TzInvoiceFrnFilter.WriteOffKC |
                                TzInvoiceFrnFilter.ExchangeRate |
                                TzInvoiceFrnFilter.ToPayAmount |
                                TzInvoiceFrnFilter.DateDue |
                    			TzInvoiceFrnFilter.CurrencyISOCode;
            dbManager.Criteria.Add(TzInvoiceFilter.invoiceID,
                                    TzSQLOperator.In,
                                    alInvoices,
                                    true);
            // The date is passed without its time part, so any time on the same day gives the same
            // values.
            dbManager.SetParam(TzFieldParam.Date, paymentDate.Date);
            dbManager.SetParam(TzFieldParam.SelectId, paymentId);
            dbManager.SetParam(TzFieldParam.FY, TZ_CI.FiscalYearID);  // Rok pro rok zúčtování.
            ce = dbManager.dbSelect(out dtInvoices);

            if (ce != 0)
                return ce;

            // Every requested ID must come back; a single missing invoice fails the whole call
            // with InvalidInvoice, checked before the lock test.
            foreach (Guid invoiceID in alInvoices)
            {
                if (dtInvoices.Select(string.Format("invoiceID = '{0}'", invoiceID)).Length == 0)
                    return TzCommandError.InvalidInvoice;
            }

            // Any locked invoice in the result fails the call with PaymentInvoiceIsAlreadyLocked,
            // though the selected table is still returned through the out parameter.
            foreach (DataRow row in dtInvoices.Rows)
            {
                TzDataRow dataRow = new TzDataRow(row);
                if (dataRow[TzInvoiceFilter.IsLocked].BooleanValue == true)
                    return TzCommandError.PaymentInvoiceIsAlreadyLocked;
            }

            return TzCommandError.Ok;
        }
    }
}
