/*
 * Loads a client's bank accounts, fetches camt.053 statements and camt.054 notifications for one
 * account and date range, and turns them into bank-side postings and balance postings that are set
 * against ledger postings returned by the server. GetBankData must run first, because GetReports
 * looks the account up in the list it fills and GetPaymentDataSet exports that same list.
 * GetReports downloads or reuses the documents and hands each statement's or notification's
 * entries to processEntries, which uses IsPaymentIdUnique to choose transaction IDs. It then sends
 * date and payment filters to the server and reads the ledger postings back. Dispose only sets
 * IsDisposed, which GetReports checks after its awaits so it can stop early.
 */
using System;
using ZALVILIX;
using SelviRel;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using IxtaVik;
using ZALVILIX.camt;
using IxtaVik.PostingResolver;

namespace PelvaTor.Action.GeneralLedger {
    public class ReconciliationManager : IDisposable {

        #region Data
        /// <summary>
        /// Server connection used for both queries and for reading the client's key currency; it is
        /// also passed on when bank connection settings are loaded.
        /// </summary>
        TzClient netClient;
        /// <summary>
        /// Handed to BankCommunicator.GetBankConnectionSettingsAsync; this class does nothing else
        /// with it.
        /// </summary>
        Control owner;
        #endregion

        #region constructor for TzReconciliationUC
        public ReconciliationManager
            (TzClient netClient,
             Control owner) {
            IsDisposed = false;
            this.netClient = netClient;
            this.owner = owner;
        }

        #endregion

        /// <summary>
        /// Set only by Dispose. GetReports checks it after awaiting the bank connection settings
        /// and again after the download, and returns the partly filled data instead of continuing.
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Cache filled by GetBankData. GetReports reads it to look up the account and
        /// GetPaymentDataSet exports it as a table, so it stays empty until GetBankData succeeds.
        /// </summary>
        List<TzBankAccountDataRow> bankAccounts = new List<TzBankAccountDataRow>();
        public List<TzBankAccountDataRow> BankAccounts { get { return bankAccounts; } }

        /// <summary>
        /// Replaces the cache with a fresh list before the query, so a failed query leaves
        /// BankAccounts empty rather than holding the previous accounts. Each row of the returned
        /// BankAccount table is imported into its own TzBankAccountDataRow, and the same list
        /// instance is both cached and returned.
        /// </summary>
        public async Task<List<TzBankAccountDataRow>> GetBankData() {
            bankAccounts = new List<TzBankAccountDataRow>();

            using (var sendQuery = new TzQuery(this, TzCommand.TZ_CS_ACCOUNTING_RECONCILIATION_GET_BANKDATA)) {
                using var m = await netClient.ProcessQueryAsync(sendQuery);

                // A non-OK result returns the empty list that is already stored in the cache.
                if (m.Result != TzCommandError.OK)
                    return bankAccounts;

                foreach (DataRow dr in m.DS.Tables["BankAccount"].Rows) {
                    var ibRow = new TzBankAccountDataRow();
                    ibRow.Import(dr);
                    bankAccounts.Add(ibRow);
                }
            }

            return bankAccounts;
        }

        /// <summary>
        /// Defaults the date from and until to first day of current month and the current date.
        /// </summary>
        /// <param name="dateFrom">Date from.</param>
        /// <param name="dateUntil">Date until.</param>
        public void DefaultDates(out DateTime dateFrom,out DateTime dateUntil) {
            // Example: called on day 17 of a month, dateFrom is day 1 of that month and dateUntil
            // is day 17, both at midnight because Today carries no time part.
            DateTime toDay = DateTime.Today;

            dateFrom = new DateTime(toDay.Year, toDay.Month, 1);
            dateUntil = toDay;
        }

        /// <summary>
        /// Builds the reconciliation data for one account code: source postings from bank documents
        /// and target postings from the server. When reload is true the documents are downloaded
        /// anew and the caller's list is replaced; otherwise list_documents is processed as given.
        /// Early exits for an unknown account, cancellation, disposal, a password failure, missing
        /// settings or a server error return the partly filled data rather than throwing.
        /// </summary>
        public async Task<ReconciliationData> GetReports(string accCode, ReconcilationTypeEnum type, DateTime dateFrom, DateTime dateTo, Boolean reload = true, List<DocumentManager> list_documents = null, System.Threading.CancellationToken token = default(System.Threading.CancellationToken)) {
            ReconciliationData data = new ReconciliationData();
            // The account code is compared with EqualNoCase against the cached accounts; with no
            // match bankAccount stays null and the method returns right after.
            data.bankAccount = bankAccounts.Find(b => b[TzBankAccountFrnFilter.TZ_ACCOUNT_CODE].StringTrimValue.EqualNoCase(accCode));
            data.type = type;
            data.dateFrom = dateFrom;
            data.dateTo = dateTo;
            data.list_documents = list_documents;

            // Opening and closing balance postings are built, and requested from the server, only
            // for statement reconciliation.
            Boolean withBalance = (type == ReconcilationTypeEnum.statement);

            if (data.bankAccount == null || token.IsCancellationRequested) {
                return data;
            }

            var bankCurrency = data.bankAccount[TzBankAccountFrnFilter.TZ_ACCOUNT_CURRENCY].StringTrimValue;
            var clientCurrency = netClient.Client[TzClientFrnFilter.Currency].StringTrimValue; ;

            // Both message kinds are requested from the bank in one call; the loops below tell
            // them apart by type.
            List<Type> types = new List<Type>();
            types.Add(typeof(camt_053_001Manager));
            types.Add(typeof(camt_054_001Manager));

            if (reload) {
                // The new list is assigned to both data and the parameter, so the processing loop
                // further down reads the downloaded documents.
                data.list_documents = list_documents = new List<DocumentManager>();
                // A bank ID of -1 skips the download, leaving an empty document list, so the
                // method ends at the empty-result check further down.
                if (data.bankAccount[TzBankAccountFilter.TZ_BANK_ID].IntValue != -1) {
                    IBCServerSettings settings;

                    try {
                        settings = await BankCommunicator.GetBankConnectionSettingsAsync(data.bankAccount[TzBankAccountFilter.TZ_BANK_ID].IntValue, owner, netClient);
                    }
                    catch (Encryption.WrongPasswordException) {
                        return data;
                    }
                    catch (Encryption.PasswordNotEnteredException) {
                        return data;
                    }

                    // Without settings the call also returns with no documents.
                    if (settings == null)
                        return data;

                    // Checked again because the settings call awaits; a Dispose or cancellation
                    // during that wait stops the call before any bank traffic.
                    if (this.IsDisposed || token.IsCancellationRequested) {
                        return data;
                    }

                    using (var bc = new BankCommunicator(settings, true)) {
                        var reports = await bc.GetStatementAsync(types, dateFrom, dateTo);

                        // The value of the TZ_TEST_BANK_ACCOUNT_TEL field is compared with each
                        // item's AccountNumber by exact string equality.
                        var iban = data.bankAccount[TzBankAccountFilter.TZ_TEST_BANK_ACCOUNT_TEL].StringTrimValue;
                        foreach (var report in reports) {
                            // A download can cover several accounts, so each report is trimmed in
                            // place to the statements of this account. It is kept only when at
                            // least one statement remains; a report with none is dropped.
                            if (report is camt_053_001Manager || report.GetType().IsSubclassOf(typeof(camt_053_001Manager))) {
                                camt_053_001Manager mngr = (report as camt_053_001Manager);
                                var stmts = new List<camt_053_001.Statement>(mngr.Statements.Where(x => ((camt.BLevelItem)x).AccountNumber == iban));
                                if (stmts.Count > 0) {
                                    mngr.Statements.Clear();
                                    mngr.Statements.AddRange(stmts);
                                    list_documents.Add(report);
                                }
                            }
                            else {
                                // Notifications are filtered and kept the same way as statements.
                                if (report is camt_054_001Manager || report.GetType().IsSubclassOf(typeof(camt_054_001Manager))) {
                                    camt_054_001Manager mngr = (report as camt_054_001Manager);
                                    var notifications = new List<camt_054_001.Notification>(mngr.Notifications.Where(x => ((camt.BLevelItem)x).AccountNumber == iban));
                                    if (notifications.Count > 0) {
                                        mngr.Notifications.Clear();
                                        mngr.Notifications.AddRange(notifications);
                                        list_documents.Add(report);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // A reused document list is processed from here on; this check also catches a Dispose
            // or cancellation during the download.
            if (this.IsDisposed || token.IsCancellationRequested) {
                return data;
            }

            // Running bank document number, handed to processEntries by ref. It starts at 1 and
            // advances once for each entry that yields postings, across all documents.
            int bankDocID = 1;

            // Maps an entry's AcctSvcrRef to the postings last created for it. It is shared by all
            // processEntries calls, so an entry repeated in a later document replaces the earlier
            // postings.
            var dictTransactionID = new Dictionary<string, List<IPosting>>();

            data.sourcePostings.Clear();
            // Balances
            List<TzBalanceItem> list_bal = new List<TzBalanceItem>();

            // Stmt Entries
            List<KeyValuePair<string, string>> list_endToEndID_paymentID = new List<KeyValuePair<string, string>>();

            // list_endToEndID_paymentID collects filter pairs from processEntries, one per
            // distinct AcctSvcrRef, each with an empty key and the chosen transaction ID as value;
            // they become the PostingFilter table.
            foreach (var report in list_documents) {
                if (token.IsCancellationRequested) {
                    return data;
                }
                // Statements are used only in statement mode and notifications only in
                // notification mode; a document of the other kind is skipped without producing
                // postings.
                if (report is camt_053_001Manager || report.GetType().IsSubclassOf(typeof(camt_053_001Manager))) {
                    if (data.type == ReconcilationTypeEnum.statement) {
                        foreach (var stmt in (report as camt_053_001Manager).Statements) {
                            TzBalanceItem bi = new TzBalanceItem();

                            bi.DocumentID = report.GetID;
                            bi.creationDateFrom = stmt.CreationDate;
                            bi.creationDateUntil = stmt.CreationDate;
                            bi.SequenceNumber = stmt.SequenceNumber;

                            // The first balance gives the opening date and amount and the last
                            // balance gives the closing ones; with a single balance both come from
                            // it. The currency is taken from the first balance.
                            if (stmt.Balances.Count > 0) {
                                var bal0 = stmt.Balances[0];
                                var bal1 = stmt.Balances[stmt.Balances.Count - 1];

                                bi.Currency = bal0.Currency;
                                bi.dateFrom = bal0.Date;
                                bi.dateTo = bal1.Date;
                                bi.BalanceFrom = bal0.Amount;
                                bi.BalanceTo = bal1.Amount;
                            }
                            // When the statement had no balances, the dates keep whatever
                            // TzBalanceItem starts with. This test decides whether such an item
                            // enters list_bal, but the statement's entries are processed either
                            // way.
                            if (bi.dateFrom != DateTime.MaxValue && bi.dateTo != DateTime.MinValue) {
                                Boolean found = false;
                                // Statements covering the same date range are merged into one
                                // balance item: the earliest-created statement supplies the
                                // opening balance and the latest-created one the closing balance.
                                // Example: a range first reported with opening 100 and closing
                                // 150, then in a later-created copy with closing 160, keeps
                                // opening 100 and closing 160.
                                foreach (var bal in list_bal) {
                                    if (bi.dateFrom == bal.dateFrom && bi.dateTo == bal.dateTo) {
                                        if (bi.creationDateFrom < bal.creationDateFrom) {
                                            bal.BalanceFrom = bi.BalanceFrom;
                                            bal.creationDateFrom = bi.creationDateFrom;
                                        }
                                        if (bi.creationDateUntil > bal.creationDateUntil) {
                                            bal.BalanceTo = bi.BalanceTo;
                                            bal.creationDateUntil = bi.creationDateUntil;
                                        }
                                        found = true;
                                        break;
                                    }
                                }
                                if (!found) {
                                    list_bal.Add(bi);
                                }
                            }

                            // Entries are processed for every statement, including those merged
                            // into an existing balance item.
                            processEntries(data, ref bankDocID, dictTransactionID, list_endToEndID_paymentID, report, stmt.Entries);
                        }
                    }
                }
                else {
                    if (report is camt_054_001Manager || report.GetType().IsSubclassOf(typeof(camt_054_001Manager))) {
                        if (data.type == ReconcilationTypeEnum.notification) {
                            // In notification mode each camt.054 document adds a balance item
                            // spanning the requested range, using the date part only and no
                            // amounts. Because withBalance is false, that item feeds only the
                            // DateFilter table.
                            var bi = new TzBalanceItem() { dateFrom = dateFrom.Date, dateTo = dateTo.Date };
                            list_bal.Add(bi);
                            foreach (var ntfn in (report as camt_054_001Manager).Notifications) {
                                processEntries(data, ref bankDocID, dictTransactionID, list_endToEndID_paymentID, report, ntfn.Entries);
                            }
                        }
                    }
                }
            }

            {
                var list = new HashSet<string>();

                // A transaction ID is kept only when all source postings carrying it share the
                // same booking date; otherwise it is cleared on each of them. Example: ID X on two
                // postings dated a day apart leaves both with an empty TransactionID. Matching is
                // ordinal, and blank IDs are ignored.
                foreach (var p in data.sourcePostings) {
                    if (!string.IsNullOrWhiteSpace(p.TransactionID) && !list.Contains(p.TransactionID)) {
                        list.Add(p.TransactionID);
                        var list_trans = data.sourcePostings.FindAll(x => string.CompareOrdinal(x.TransactionID, p.TransactionID) == 0);
                        if (list_trans.Any(x => x.Date != p.Date)) {
                            foreach (var t in list_trans) {
                                t.TransactionID = string.Empty;
                            }
                        }
                    }
                }
            }

            foreach (var bi in list_bal) {
                // Each balance item becomes an opening BalancePosting(true) at dateFrom and a
                // closing BalancePosting(false) at dateTo. Balance is filled only when the
                // statement currency equals the client currency; otherwise only BalanceFC is set.
                if (withBalance) {
                    var bp1 = new BalancePosting(true);

                    bp1.DocumentID = bi.DocumentID;
                    bp1.Date = bi.dateFrom;
                    bp1.CurrencyCode = bi.Currency;
                    if (bi.Currency == clientCurrency) {
                        bp1.Balance = bp1.BalanceFC = bi.BalanceFrom;
                    }
                    else {
                        bp1.BalanceFC = bi.BalanceFrom;
                    }

                    data.sourcePostings.Add(bp1);

                    var bp2 = new BalancePosting(false);

                    bp2.DocumentID = bi.DocumentID;
                    bp2.Date = bi.dateTo;
                    bp2.CurrencyCode = bi.Currency;
                    if (bi.Currency == clientCurrency) {
                        bp2.Balance = bp2.BalanceFC = bi.BalanceTo;
                    }
                    else {
                        bp2.BalanceFC = bi.BalanceTo;
                    }

                    data.sourcePostings.Add(bp2);
                }
            }

            // With no date range and no payment filter there is nothing to ask the server for.
            // Because && binds before ||, cancellation alone also returns here.
            if (list_bal.Count == 0 && list_endToEndID_paymentID.Count == 0 || token.IsCancellationRequested) {
                return data;
            }

            using (var sendQuery = new TzQuery(this, TzCommand.TZ_CS_ACCOUNTING_RECONCILIATION_POSTING)) {
                sendQuery.isAsync = true;

                DataTable table_sendData;

                // The request carries three tables: Settings with one row, DateFilter with one row
                // per balance item, and PostingFilter only when filter pairs exist.
                table_sendData = sendQuery.DS.Tables.Add("Settings");

                table_sendData.Columns.Add("bankAccountID", typeof(int));
                table_sendData.Columns.Add("withBalance", typeof(bool));
                table_sendData.Rows.Add(data.bankAccount.ID, withBalance);


                table_sendData = sendQuery.DS.Tables.Add("DateFilter");

                table_sendData.Columns.Add("dateFrom", typeof(DateTime));
                table_sendData.Columns.Add("dateUntil", typeof(DateTime));

                foreach (var bi in list_bal) {
                    table_sendData.Rows.Add(bi.dateFrom, bi.dateTo);
                }

                if (list_endToEndID_paymentID.Count > 0) {
                    table_sendData = sendQuery.DS.Tables.Add("PostingFilter");

                    table_sendData.Columns.Add("paymentOrderDetailID", typeof(string));
                    table_sendData.Columns.Add("paymentOrderTransactionID", typeof(string));

                    foreach (var x in list_endToEndID_paymentID) {
                        table_sendData.Rows.Add(x.Key, x.Value);
                    }
                }

                using var m = await netClient.SendQueryAsyncTask(sendQuery, transferDataChanges: true, updateDataSet: true, closeClientObject: true);

                if (m.Result != TzCommandError.OK || token.IsCancellationRequested)
                    return data;

                DataTable table_postings;

                // Rows flagged isBalancePosting become BalancePostings and all others become
                // Postings; both kinds go into targetPostings.
                table_postings = m.DS.Tables["Posting"].Copy();
                if (table_postings != null) {
                    foreach (DataRow row in table_postings.Rows) {
                        // isCfPosting is read once as the BalancePosting constructor argument and
                        // again for IsCFBalance.
                        Boolean isCFPosting = Convert.ToBoolean(row["isCfPosting"]);
                        if (Convert.ToBoolean(row["isBalancePosting"])) {
                            var bp1 = new BalancePosting(isCFPosting);

                            bp1.Date = (DateTime)row["docDate"];
                            bp1.CurrencyCode = (string)row["currencyCode"];
                            bp1.Balance = (decimal)row["balance"];
                            bp1.BalanceFC = (decimal)row["balanceFC"];
                            bp1.IsCFBalance = (Boolean)row["isCfPosting"];
                            bp1.IsBalance = (Boolean)row["isBalancePosting"];

                            data.targetPostings.Add(bp1);
                        }
                        else {
                            var p = new Posting();

                            // VirtualEntryId and TransactionFID both take the transactionFID
                            // column, so ledger postings of one transaction share an ID the way
                            // bank postings of one entry share theirs.
                            p.VirtualEntryId = (Guid)row["transactionFID"];

                            p.TransactionFID = (Guid)row["transactionFID"];
                            p.InvoiceFID = (Guid)row["invoiceFID"];
                            p.PostingID = (string)row["paymentOrderDetailID"];
                            p.TransactionID = (string)row["paymentOrderTransactionID"];

                            p.IsConfirmed = (Boolean)row["isConfirmed"];
                            p.IsDebit = (Boolean)row["isDebit"];
                            // Account comes from the selected bank account, not from the row.
                            // KeyCurrencyCode is the client currency, whereas source postings use
                            // the bank account currency.
                            p.Account = data.bankAccount[TzBankAccountFrnFilter.TZ_ACCOUNT_CODE].StringTrimValue;
                            p.Text = (string)row["text"];
                            p.DocNum = (int)row["docNum"];
                            p.Date = (DateTime)row["docDate"];
                            p.Amount = (decimal)row["amount"];
                            p.AmountFC = (decimal)row["fcAmount"];
                            p.ExchangeRate = (decimal)row["exchangeRate"];
                            p.CurrencyCode = (string)row["currencyCode"];
                            p.KeyCurrencyCode = clientCurrency;
                            // Integer columns are cast straight to the enums, and PersonRole is
                            // derived from the same value as PersonRoleFID.
                            p.TransactionType = (TzTransactionType)(int)row["transactionTypeFID"];
                            p.PaymentTransactionType = (TzPaymentTransactionType)(int)row["paymentTransactionTypeFID"];
                            p.PersonRoleFID = (int)row["personRoleFID"];
                            p.PersonRole = (TzPersonRole)p.PersonRoleFID;

                            data.targetPostings.Add(p);
                        }
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Returns a document's creation date, its message ID and whether it carries transaction
        /// details. Other document types keep the defaults: DateTime.MinValue, GetID and false.
        /// </summary>
        public void GetCompareItems(DocumentManager doc, out DateTime date, out String id, out Boolean withDetails) {
            date = DateTime.MinValue;
            id = doc.GetID;
            withDetails = false;
            if (doc is camt_053_001Manager || doc.GetType().IsSubclassOf(typeof(camt_053_001Manager))) {
                camt_053_001Manager mngr = doc as camt_053_001Manager;

                date = mngr.GrpHdr.CreationDate;
                id = mngr.GrpHdr.MsgId;
                // Only the first entry detail of the first entry of the first B-level item is
                // inspected; later items don't affect withDetails.
                if (mngr.BLevelItems.Count > 0 && mngr.BLevelItems[0].Entries.Count > 0 && mngr.BLevelItems[0].Entries[0].EntryDetails.Count > 0) {
                    withDetails = mngr.BLevelItems[0].Entries[0].EntryDetails[0].TransactionDetails.Count > 0;
                }
            }
            else {
                if (doc is camt_054_001Manager || doc.GetType().IsSubclassOf(typeof(camt_054_001Manager))) {
                    camt_054_001Manager mngr = doc as camt_054_001Manager;

                    date = mngr.GrpHdr.CreationDate;
                    id = mngr.GrpHdr.MsgId;
                    if (mngr.BLevelItems.Count > 0 && mngr.BLevelItems[0].Entries.Count > 0 && mngr.BLevelItems[0].Entries[0].EntryDetails.Count > 0) {
                        withDetails = mngr.BLevelItems[0].Entries[0].EntryDetails[0].TransactionDetails.Count > 0;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a DataSet describing one bank entry as a payment, with tables for the
        /// transaction, payment, payment run and payment details. It adds a bank link only when
        /// entryID is not blank, and also includes the cached bank accounts. The transaction,
        /// payment and payment run rows share one new Guid, and the bank link points to it.
        /// </summary>
        public DataSet GetPaymentDataSet(Entry entry, Int32 bankAccountID, String entryID) {
            DataSet ds = new DataSet();

            // Debit entries are treated as vendor payments and all others as customer payments.
            // The role also decides which party name goes into the detail text below.
            TzPersonRole pxRole = entry.CreditDebitCode == CreditDebitCode.debitor ? TzPersonRole.Vendor : TzPersonRole.Customer;
            //
            // Transaction
            //
            TzDataTable tableTransaction = new TzDataTable(TzTable.TZ_TRANSACTION);

            TzDataRow rowTransaction = tableTransaction.NewRow();

            tableTransaction.Rows.Add(rowTransaction);

            rowTransaction.Guid = Guid.NewGuid();
            rowTransaction[TzTransactionFilter.Date].Value = entry.BookingDate;
            // The transaction is approved only for entries whose status is booked.
            rowTransaction[TzTransactionFilter.Approved].Value = entry.Status == EntryStatus.booked;
            //
            // Payment
            //
            TzDataTable tablePayment = new TzDataTable(TzTable.TZ_PAYMENT);

            TzDataRow rowPayment = tablePayment.NewRow();

            rowPayment.Guid = rowTransaction.Guid;
            rowPayment[TzPaymentFilter.Amount].Value = entry.Amount;
            rowPayment[TzPaymentFilter.AmountFC].Value = entry.FcAmount;
            rowPayment[TzPaymentFilter.PersonRole].Value = (int)pxRole;
            rowPayment[TzPaymentFilter.PaymentTransactionType].Value = TzPaymentTransactionType.BankToBankTransfer;

            tablePayment.Rows.Add(rowPayment);
            //
            // Payment Run
            //
            TzDataTable tablePaymentRun = new TzDataTable(TzTable.TZ_PAYMENT_RUN);

            TzDataRow rowPaymentRun = tablePaymentRun.NewRow();

            tablePaymentRun.Rows.Add(rowPaymentRun);

            rowPaymentRun.Guid = rowTransaction.Guid;
            // The payment run is dated with the value date, while the transaction uses the booking
            // date.
            rowPaymentRun[TzPaymentRunFilter.StatementDate].Value = entry.ValueDate;
            rowPaymentRun[TzPaymentRunFilter.BankAccountFID].Value = bankAccountID;
            //
            // BankLink
            //
            TzDataTable tableBankLink = new TzDataTable(TzTable.TZ_BANK_LINK);
            TzDataRow rowBankLink = tableBankLink.NewRow();

            tableBankLink.Rows.Add(rowBankLink);

            rowBankLink[TzBankLinkFilter.TransactionID].Value = rowTransaction.Guid;
            rowBankLink[TzBankLinkFilter.EntryReference].Value = entryID;

            // Payment details
            //
            TzDataTable tablePaymentDetail = new TzDataTable(TzTable.TZ_PAYMENT_DETAIL);

            // Detail rows are built in one of two ways. An entry with no details gives one row
            // with the entry amount. Otherwise each transaction detail gives a row, and each entry
            // detail without transaction details gives one row of its own.
            if (entry.EntryDetails.Count == 0) {
                TzDataRow row = tablePaymentDetail.NewRow();

                tablePaymentDetail.Rows.Add(row);

                row[TzPaymentDetailFilter.Amount].Value = entry.Amount;
            }
            else {
                foreach (var ed in entry.EntryDetails) {
                    if (ed.TransactionDetails.Count > 0) {
                        foreach (var td in ed.TransactionDetails) {
                            String reference = td.Ref;
                            // Vendor payments take the debtor's name and customer payments the
                            // creditor's; a party that isn't set gives null text.
                            String nm = pxRole == TzPersonRole.Vendor ? td.RltdPties.Dbtr == null ? null : td.RltdPties.Dbtr.Nm : td.RltdPties.Cdtr == null ? null : td.RltdPties.Cdtr.Nm;
                            TzDataRow row = tablePaymentDetail.NewRow();

                            tablePaymentDetail.Rows.Add(row);

                            row[TzPaymentDetailFilter.Amount].Value = td.Amount;
                            row[TzPaymentDetailFilter.PaymentReference].Value = reference;
                            row[TzPaymentDetailFilter.Text].Value = nm;
                        }
                    }
                    else {
                        TzDataRow row = tablePaymentDetail.NewRow();

                        tablePaymentDetail.Rows.Add(row);

                        row[TzPaymentDetailFilter.Amount].Value = ed.Amount;
                    }
                }
            }

            // Exports the accounts cached by the last GetBankData call.
            var bankAccountTable = TzDataTable.FromList(BankAccounts.ConvertAll<TzDataRow>(x => x), null);

            ds.Tables.Add(bankAccountTable.Export());
            tablePayment.ExportToDataSet(ds);
            tablePaymentRun.ExportToDataSet(ds);
            tablePaymentDetail.ExportToDataSet(ds);
            tableTransaction.ExportToDataSet(ds);

            // The bank link is left out when no entry reference is given.
            if (!string.IsNullOrWhiteSpace(entryID)) {
                tableBankLink.ExportToDataSet(ds);
            }

            return ds;
        }

        /// <summary>
        /// Turns the entries of one statement or notification into source postings. All postings of
        /// one entry share a new VirtualEntryId and the current bankDocNum. The transaction ID
        /// starts as the entry's AcctSvcrRef and is replaced by a payment ID that no other entry in
        /// the list carries.
        /// </summary>
        void processEntries(ReconciliationData data, ref Int32 bankDocNum, Dictionary<string, List<IPosting>> dictTransactionID, List<KeyValuePair<string, string>> list_endToEndID_paymentID, DocumentManager documentManager, List<Entry> entries) {
            var bankCurrency = data.bankAccount[TzBankAccountFrnFilter.TZ_ACCOUNT_CURRENCY].StringTrimValue;
            var clientCurrency = netClient.Client[TzClientFrnFilter.Currency].StringTrimValue;

            // Holds payment IDs already considered within this call. It only prevents re-checking
            // the same entry-detail ID, and it is not shared across calls.
            var pmtIdx = new HashSet<String>();

            foreach (Entry e in entries) {
                var postings = new List<IPosting>();

                // Default Transaction-ID
                String xid = e.AcctSvcrRef;
                Guid vid = Guid.NewGuid();

                // When no detail has a currency, including an entry with no details at all, the
                // entry itself becomes a single posting.
                if (e.EntryDetails.All(ed => ed.Currency == null && ed.TransactionDetails.All(td => td.Currency == null))) {
                    var p = new Posting();

                    p.VirtualEntryId = vid;
                    p.Tag = new PostingTag(documentManager, e);

                    postings.Add(p);
                    p.DocumentID = documentManager.GetID;
                    p.Date = e.BookingDate;
                    p.DocNum = bankDocNum;
                    p.Account = data.bankAccount[TzBankAccountFrnFilter.TZ_ACCOUNT_CODE].StringTrimValue;
                    p.IsConfirmed = e.Status == EntryStatus.booked;
                    p.Amount = e.Amount;
                    // A zero foreign amount falls back to the local amount, so CalcRate then
                    // receives two equal figures.
                    p.AmountFC = e.FcAmount == decimal.Zero ? e.Amount : e.FcAmount;
                    p.ExchangeRate = TzFormat.CalcRate(p.Amount, p.AmountFC, decimal.One, decimal.One);
                    p.KeyCurrencyCode = bankCurrency;
                    p.CurrencyCode = e.Currency;
                    p.PostingID = "";
                    p.TransactionID = xid;
                    p.IsDebit = e.CreditDebitCode == CreditDebitCode.debitor;
                }
                else {
                    // Otherwise postings come from the most detailed level that has currencies.
                    // xid carries over from one detail to the next within the entry, so a unique
                    // payment ID found on one detail also labels the postings of later details
                    // that have none.
                    foreach (var ed in e.EntryDetails) {
                        if (!String.IsNullOrEmpty(ed.PaymentID) && !pmtIdx.Contains(ed.PaymentID)) {
                            pmtIdx.Add(ed.PaymentID);
                            if (IsPaymentIdUnique(ed.PaymentID, e, entries))
                                xid = ed.PaymentID;
                        }
                        // An entry detail whose transaction details have no currency yields one
                        // posting of its own, but only if the detail itself has a currency;
                        // without one it produces nothing.
                        if (ed.TransactionDetails.All(td => td.Currency == null)) {
                            if (ed.Currency != null) {
                                var p = new Posting();

                                p.VirtualEntryId = vid;
                                p.Tag = new PostingTag(documentManager, e);

                                postings.Add(p);
                                p.DocumentID = documentManager.GetID;
                                p.Date = e.BookingDate;
                                p.DocNum = bankDocNum;
                                p.Account = data.bankAccount[TzBankAccountFrnFilter.TZ_ACCOUNT_CODE].StringTrimValue;
                                p.IsConfirmed = e.Status == EntryStatus.booked;
                                p.Amount = ed.Amount;
                                p.AmountFC = ed.FcAmount == decimal.Zero ? ed.Amount : ed.FcAmount;
                                p.ExchangeRate = TzFormat.CalcRate(p.Amount, p.AmountFC, decimal.One, decimal.One);
                                p.KeyCurrencyCode = bankCurrency;
                                p.CurrencyCode = ed.Currency;
                                p.PostingID = "";
                                p.TransactionID = xid;
                                p.IsDebit = ed.CreditDebitCode == CreditDebitCode.debitor;
                            }
                        }
                        else {
                            // Each transaction detail becomes a posting, even one without a
                            // currency when its siblings have one.
                            foreach (var td in ed.TransactionDetails) {
                                if (!String.IsNullOrEmpty(td.PaymentID)) {
                                    pmtIdx.Add(td.PaymentID);
                                    if (IsPaymentIdUnique(td.PaymentID, e, entries))
                                        xid = td.PaymentID;
                                }
                                var p = new Posting();

                                p.VirtualEntryId = vid;
                                p.Tag = new PostingTag(documentManager, e);

                                postings.Add(p);
                                p.DocumentID = documentManager.GetID;
                                p.Date = e.BookingDate;
                                p.DocNum = bankDocNum;
                                p.Account = data.bankAccount[TzBankAccountFrnFilter.TZ_ACCOUNT_CODE].StringTrimValue;
                                p.IsConfirmed = e.Status == EntryStatus.booked;
                                p.Amount = td.Amount;
                                p.AmountFC = td.FcAmount == decimal.Zero ? td.Amount : td.FcAmount;
                                p.ExchangeRate = TzFormat.CalcRate(p.Amount, p.AmountFC, decimal.One, decimal.One);
                                p.KeyCurrencyCode = bankCurrency;
                                p.CurrencyCode = td.Currency;
                                // The end-to-end ID becomes the PostingID only when no transaction
                                // ID is known.
                                p.PostingID = string.IsNullOrEmpty(xid) ? td.EndToEndID : string.Empty;
                                p.TransactionID = xid;
                                // A transaction detail without a debit/credit code of its own
                                // inherits the entry's direction.
                                if (td.CreditDebitCode == CreditDebitCode.notProvided) {
                                    p.IsDebit = e.CreditDebitCode == CreditDebitCode.debitor;
                                }
                                else {
                                    p.IsDebit = td.CreditDebitCode == CreditDebitCode.debitor;
                                }
                            }
                        }
                    }
                }

                // Entries without postings neither take a document number nor register a filter
                // pair.
                if (postings.Count > 0) {
                    if (!string.IsNullOrEmpty(e.AcctSvcrRef)) {
                        // A reference already seen in this GetReports run means the entry was
                        // reported before, so its earlier postings are removed from sourcePostings
                        // and replaced, and no second filter pair is added. Example: the same
                        // entry in two downloaded statements keeps only the postings of the later
                        // one but still advances bankDocNum twice.
                        if (dictTransactionID.ContainsKey(e.AcctSvcrRef)) {
                            dictTransactionID[e.AcctSvcrRef].ForEach(x => { data.sourcePostings.Remove(x); });
                        }
                        else {
                            list_endToEndID_paymentID.Add(new KeyValuePair<string, string>(string.Empty, xid));
                        }
                        dictTransactionID[e.AcctSvcrRef] = postings;
                    }

                    // Entries with an empty AcctSvcrRef are added without any replacement check
                    // and contribute no filter pair.
                    data.sourcePostings.AddRange(postings);

                    bankDocNum++;
                }
            }
        }

        /// <summary>
        /// Returns true when no other entry in the same list carries this ID as the payment ID of
        /// an entry detail or transaction detail. The owning entry is excluded with Equals,
        /// matching is ordinal, and blank IDs never count as conflicts.
        /// </summary>
        Boolean IsPaymentIdUnique(String transactionID, Entry entry, List<Entry> entries) {
            return !(entries.Any(e => !e.Equals(entry) && e.EntryDetails.Any(ed => (!String.IsNullOrWhiteSpace(ed.PaymentID) && 0 == String.CompareOrdinal(ed.PaymentID, transactionID)) || ed.TransactionDetails.Any(td => !String.IsNullOrWhiteSpace(td.PaymentID) && 0 == String.CompareOrdinal(td.PaymentID, transactionID)))));
        }

        /// <summary>
        /// Releases neither netClient nor owner; it only marks the manager so that a running
        /// GetReports stops at its next check.
        /// </summary>
        public void Dispose() {
            IsDisposed = true;
        }
    }
}
