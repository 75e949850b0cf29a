/*
 * Client-side request methods of the manager for invoices, manual payments, consolidated clients,
 * balance trees, reports, report filters and user accounts. Most methods follow one pattern: they
 * open a TzQuery for a TzCommand, add one or more named request DataTables to query.DS, and pass
 * the query to ProcessQuery. On a zero result they read named tables back out of the returned
 * DataSet and import each row into model objects. Shared lists such as manualPaymentList,
 * reportList, reportJobList, userList, userGroupList and hashUsers are replaced only on success,
 * so after a failed reply the previous contents stay. Exceptions are caught in each method,
 * reported through OnExceptionCatched and returned as TzCommandError.INTERNAL_API_EXCEPTION. The
 * balance methods consult ctvCache before calling LoadCOATreeCore, and payment saves and deletes
 * call ResetBalancesCache when AutoResetBalanceCache is set.
 */
using System;
using System.Data;           /* DataTable */
using System.Collections.Generic;

using DradaVel;
using IxtaVik;
using ObbenixCache = DradaVel.DataCache.ObbenixCache;

namespace PelvaTor
{
    public partial class TzClientManager : TzBaseClientManager, DradaVel.IClientQueryManager
    {
        #region FIND FREE INVOICE

        /// <summary>
        /// Find free invoices for connected client Buyers or Sellers (using personRoleFID enum)
        /// </summary>
        /// <param name="freeInvoiceNum">Free invoice number to search for</param>
        /// <param name="debtorOrCreditor">Indicates true when we are looking for Receivable (Debtor-Buyers), false when Payable (Creditor-Sellers) </param>
        /// <param name="invoices">returned IList of All invoices matching the search filters</param>
        /// <returns>Returns TzCommandError enum</returns>
        public TzCommandError FindFreeInvoices(string freeInvoiceNum, bool debtorOrCreditor, out IList<Invoice> invoices)
        {
            // Searches across all parties: -1 is passed as partyFID and allowMultiple is forced to
            // true.
            return FindFreeInvoices(-1, freeInvoiceNum, debtorOrCreditor, true, out invoices);
        }

        /// <summary>
        /// Searchs for any invoice types (out/in and manual), based on the actual Granted Rights and actual Buyers ad Sellers ViewMode filter in the Local domain.
        /// </summary>
        /// <param name="partyFID">Filter for TzInvoice.partyFID for buyers/sellers</param>
        /// <param name="freeInvoiceNum">Free invoice number to search for</param>
        /// <param name="debtorOrCreditor">Indicates true when we are looking for Receivable (Debtor-Buyers), false when Payable (Creditor-Sellers) </param>
        /// <param name="allowMultiple"></param>
        /// <param name="invoices"></param>
        /// <returns>Returns TzCommandError enum</returns>
        public TzCommandError FindFreeInvoices(int partyFID, string freeInvoiceNum, bool debtorOrCreditor, bool allowMultiple, out IList<Invoice> invoices)
        {
            // Stays OK unless ProcessQuery reports otherwise. The value returned is the server
            // result, even when it is non-zero and no invoices were read.
            TzCommandError result = TzCommandError.OK;
            try
            {
                // Assigned first so the out parameter holds an empty list whenever the server
                // answers with a non-zero result. Only the catch path sets it to null.
                invoices = new List<Invoice>();
                
                // Both the request query and the reply query sit in using blocks, so they are
                // disposed even when an exception jumps to the catch.
                using (TzQuery query = new TzQuery(this, TzCommand.v1_INVOICE_FIND_FREE))
                {
                    // The request is one row in a table named Invoice, whose five columns carry
                    // the search filters.
                    DataTable dtInvoice = query.DS.Tables.Add("Invoice");

                    dtInvoice.Columns.Add("freeInvoiceNum", typeof(string));
                    dtInvoice.Columns.Add("personRoleFID", typeof(int));
                    dtInvoice.Columns.Add("partyFID", typeof(int));
                    dtInvoice.Columns.Add("allowMultiple", typeof(bool));
                    dtInvoice.Columns.Add("withPaymentPostings", typeof(bool));

                    DataRow newRow = dtInvoice.NewRow();
                    newRow["freeInvoiceNum"] = freeInvoiceNum;
                    newRow["partyFID"] = partyFID;
                    // true selects PartyBuyer (receivables) and false selects PartySeller
                    // (payables). The enum value goes into an int column.
                    newRow["personRoleFID"] = debtorOrCreditor ? TzPersonRole.PartyBuyer : TzPersonRole.PartySeller;
                    newRow["allowMultiple"] = allowMultiple;
                    // Payment postings are always requested, which is why the PaymentPosting table
                    // is looked up for every invoice below.
                    newRow["withPaymentPostings"] = true;

                    dtInvoice.Rows.Add(newRow);

                    // ProcessQuery returns a separate TzQuery holding the reply, and its Result
                    // and DS are what everything below reads.
                    using (TzQuery result_data = ProcessQuery(query))
                    {
                        result = result_data.Result;
                        // A zero result is treated as success. Any other code skips parsing and is
                        // returned as it is.
                        if (result == 0)
                        {
                            DataTable dtInvoiceResult = result_data.DS.Tables["Invoice"];
                            DataTable dtTransactionResult = null;
                            DataTable dtPostingsResult = null;
                            // Transaction data is optional in the reply. When the Transaction
                            // table exists, the Posting table is read alongside it and is expected
                            // to be there too.
                            if (result_data.DS.Tables.Contains("Transaction"))
                            {
                                dtTransactionResult = result_data.DS.Tables["Transaction"];
                                dtPostingsResult = result_data.DS.Tables["Posting"];
                            }
                            // The DataTableCollection string indexer returns null for an absent
                            // table, so the null test below handles a reply without payment
                            // postings.
                            DataTable dtPaymentPostingsResult = result_data.DS.Tables["PaymentPosting"];

                            foreach (DataRow row in dtInvoiceResult.Rows)
                            {
                                Invoice invoice = new Invoice();
                                // The Guid set by Import is what links this invoice row to its
                                // transaction, postings and payment postings below.
                                invoice.Import(row, false);
                                if (dtTransactionResult != null)
                                {
                                    // Transaction rows are matched on transactionID equal to the
                                    // invoice Guid, formatted as a quoted literal inside a
                                    // DataTable.Select filter expression. Only the first match is
                                    // imported.
                                    DataRow[] trnRows = dtTransactionResult.Select(string.Format("transactionID = '{0}'", invoice.Guid));
                                    if (trnRows.Length > 0)
                                    {
                                        invoice.Transaction.Import(trnRows[0], false);
                                        // Postings belong to that same transaction, so they are
                                        // filtered by transactionFID against the same invoice Guid
                                        // and appended in the order Select returns them.
                                        DataRow[] postingRows = dtPostingsResult.Select(string.Format("transactionFID = '{0}'", invoice.Guid));
                                        foreach (DataRow postingRow in postingRows)
                                        {
                                            Posting posting = new Posting();
                                            posting.Import(postingRow, false);
                                            invoice.Transaction.Postings.Add(posting);
                                        }
                                    }
                                }
                                if (dtPaymentPostingsResult != null)
                                {
                                    // Payment postings point at the invoice directly through
                                    // invoiceFID rather than through the transaction.
                                    DataRow[] trnRows = dtPaymentPostingsResult.Select(string.Format("invoiceFID = '{0}'", invoice.Guid));
                                    foreach (DataRow paymentPostingRow in trnRows)
                                    {
                                        Posting posting = new Posting();
                                        posting.Import(paymentPostingRow, false);
                                        invoice.PaymentPostings.Add(posting);
                                    }
                                }
                                
                                // An invoice is added whether or not a transaction or any postings
                                // were found for it.
                                invoices.Add(invoice);
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // On any exception the out list becomes null, so callers must check the returned
                // code before touching invoices.
                invoices = null;
                OnExceptionCatched("TzClientManager.FindFreeInvoice", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region Payments

        /// <summary>
        /// Covers the current FiscalYear range with the default PartyPerson role of the full
        /// overload.
        /// </summary>
        public TzCommandError LoadManualPayments()        => LoadManualPayments(FiscalYear.DateFrom, FiscalYear.DateUntil);
        /// <summary>
        /// Uses the same fiscal-year range, narrowed to buyers when debtorOrCreditor is true and to
        /// sellers when it is false.
        /// </summary>
        public TzCommandError LoadManualPayments(bool debtorOrCreditor) => LoadManualPayments(FiscalYear.DateFrom, FiscalYear.DateUntil, debtorOrCreditor ? TzPersonRole.PartyBuyer : TzPersonRole.PartySeller);
        /// <summary>
        /// Loads manual payments for a date range and role into manualPaymentList, replacing its
        /// contents only when the server answers with a zero result.
        /// </summary>
        public TzCommandError LoadManualPayments(DateTime dateFrom, DateTime dateUntil, TzPersonRole personRole = TzPersonRole.PartyPerson)
        {
            TzCommandError result = TzCommandError.OK;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.v1_PAYMENT_LOAD))
                {
                    DataTable dtPayment = query.DS.Tables.Add("Payment");

                    dtPayment.Columns.Add("personRoleFID", typeof(int));
                    dtPayment.Columns.Add("withFiscalYear", typeof(bool));
                    dtPayment.Columns.Add("dateFrom", typeof(DateTime));
                    dtPayment.Columns.Add("dateUntil", typeof(DateTime));

                    // The empty row is added first and then filled through Rows[0], so the table
                    // carries exactly one filter row.
                    dtPayment.Rows.Add(dtPayment.NewRow());
                    dtPayment.Rows[0]["personRoleFID"] = (int)personRole;
                    // True only when the whole range lies inside the current fiscal year. Example:
                    // FiscalYear.DateFrom to any day before FiscalYear.DateUntil gives true. A
                    // range starting one day before FiscalYear.DateFrom, or ending one day after
                    // FiscalYear.DateUntil, gives false.
                    dtPayment.Rows[0]["withFiscalYear"] = (dateFrom >= FiscalYear.DateFrom && dateUntil <= FiscalYear.DateUntil);
                    dtPayment.Rows[0]["dateFrom"] = dateFrom;
                    dtPayment.Rows[0]["dateUntil"] = dateUntil;

                    using (TzQuery result_data = ProcessQuery(query))
                    {
                        result = result_data.Result;
                        if (result == 0)
                        {
                            DataTable dtResult = result_data.DS.Tables["Payment"];
                            // Cleared only after a successful reply, so a failed reply leaves the
                            // earlier payments in place. An exception during the loop can leave
                            // the list partly filled.
                            manualPaymentList.Clear();
                            foreach (DataRow row in dtResult.Rows)
                            {
                                Payment payment = new Payment();
                                payment.Import(row, false);
                                manualPaymentList.Add(payment);
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadManualPayments", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Refreshes a payment object in place, identified by payment.ID and shaped by its person
        /// role and transaction type. The reply fills the payment, its details with their invoices,
        /// its transaction and that transaction's postings.
        /// </summary>
        public TzCommandError LoadManualPayment(Payment payment)
        {
            TzCommandError result = TzCommandError.OK;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.v1_PAYMENT_INIT))
                {
                    // The payment ID is sent as the transactionID of a one-row Transaction table.
                    // LoadManualPaymentByPosting relies on this by putting a posting's
                    // TransactionFID into the payment ID.
                    DataTable dtCtvTrn = new DataTable("Transaction");
                    dtCtvTrn.Columns.Add("transactionID", typeof(Guid));
                    DataRow newCtvTrnRow = dtCtvTrn.NewRow();
                    newCtvTrnRow["transactionID"] = payment.ID;
                    dtCtvTrn.Rows.Add(newCtvTrnRow);
                    query.DS.Tables.Add(dtCtvTrn);

                    // A second one-row Payment table carries the two type fields the request needs
                    // besides the ID.
                    DataTable dtPayment = query.DS.Tables.Add("Payment");

                    dtPayment.Columns.Add("personRoleFID", typeof(int));
                    dtPayment.Columns.Add("paymentTransactionTypeFID", typeof(int));

                    DataRow newRow = dtPayment.NewRow();
                    newRow["personRoleFID"] = payment.PersonRoleFID;
                    newRow["paymentTransactionTypeFID"] = payment.PaymentTransactionTypeFID;

                    dtPayment.Rows.Add(newRow);

                    // Again just to map the return dataset with our object dataset
                    using (TzQuery result_data = ProcessQuery(query))
                    {
                        result = result_data.Result;
                        if (result == 0)
                        {
                            // We must reset first as we are Importing ID column so it must be empty.
                            payment.Reset();

                            // Only the first Payment row is imported, so the reply is expected to
                            // hold exactly one.
                            dtPayment = result_data.DS.Tables["Payment"];
                            payment.Import(dtPayment.Rows[0], false);

                            DataTable dtInvoices = result_data.DS.Tables["Invoice"];
                            // Invoices are indexed by ID so each payment detail below can be
                            // linked to its invoice object. A duplicate invoice ID makes
                            // Dictionary.Add throw, which ends in the catch block.
                            Dictionary<Guid, Invoice> hashInvoice = new Dictionary<Guid, Invoice>();
                            if (dtInvoices != null)
                            {
                                foreach (DataRow rowInvoice in dtInvoices.Rows)
                                {
                                    Invoice invoice = new Invoice();
                                    invoice.Import(rowInvoice, false);
                                    hashInvoice.Add(invoice.ID, invoice);
                                }
                            }

                            DataTable dtPaymentDetail = result_data.DS.Tables["PaymentDetail"];
                            if (dtPaymentDetail != null)
                            {
                                foreach (DataRow row in dtPaymentDetail.Rows)
                                {
                                    PaymentDetail paymentDetail = new PaymentDetail();
                                    paymentDetail.Import(row, false);
                                    // The indexer throws KeyNotFoundException when a detail's
                                    // InvoiceFID has no invoice row in the reply. The catch then
                                    // returns INTERNAL_API_EXCEPTION with the payment left partly
                                    // imported.
                                    paymentDetail.Invoice = hashInvoice[paymentDetail.InvoiceFID];
                                    payment.PaymentDetails.Add(paymentDetail);
                                }
                            }

                            dtCtvTrn = result_data.DS.Tables["Transaction"];
                            // The transaction is reset even when the reply has no Transaction
                            // table, so earlier transaction data is never kept.
                            payment.Transaction.Reset();
                            if (dtCtvTrn != null)
                            {
                                payment.Transaction.Import(dtCtvTrn.Rows[0], false);
                            }

                            DataTable dtPostings = result_data.DS.Tables["Posting"];
                            // Postings are cleared before refilling for the same reason, which
                            // leaves an empty list when no Posting table comes back.
                            payment.Transaction.Postings.Clear();
                            if (dtPostings != null)
                            {
                                foreach (DataRow row in dtPostings.Rows)
                                {
                                    Posting posting = new Posting();
                                    posting.Import(row, false);
                                    payment.Transaction.Postings.Add(posting);
                                }
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadManualPayment", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Finds the payment that owns a posting by using the posting's TransactionFID as the
        /// payment ID for LoadManualPayment.
        /// </summary>
        public TzCommandError LoadManualPaymentByPosting(IPosting posting, out IPayment payment)
        {
            Payment p = new Payment();
            p.ID = posting.TransactionFID;
            // The out parameter is set before loading, so the caller receives the Payment object
            // whatever code comes back, even if it is only partly filled.
            payment = p;
            return LoadManualPayment(p);
        }

        /// <summary>
        /// Sends the payment, its transaction row and any details. On success the server's payment,
        /// transaction and postings are imported back into the same objects.
        /// </summary>
        public TzCommandError SaveManualPayment(Payment payment)
        {
            TzCommandError result = TzCommandError.OK;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.v1_PAYMENT_SAVE))
                {
                    DataTable dtPayment = payment.ExportToDataTable();
                    query.DS.Tables.Add(dtPayment);
                    DataTable dtTransaction = payment.TransactionRow.ExportToDataTable();
                    query.DS.Tables.Add(dtTransaction);

                    DataTable dtPaymentDetails = null;
                    // The PaymentDetail table is added only when there are details. A payment
                    // without details is sent with just the Payment and Transaction tables.
                    if (payment.PaymentDetails.Count > 0)
                    {
                        // A throwaway PaymentDetail supplies the table schema, and then each
                        // detail appends its own row to that table.
                        dtPaymentDetails = new PaymentDetail().CreateTableSchema(null);

                        foreach (PaymentDetail paymentDetail in payment.PaymentDetails)
                        {
                            paymentDetail.ExportToDataRow(dtPaymentDetails, null);
                        }
                        query.DS.Tables.Add(dtPaymentDetails);
                    }
                    
                    using (TzQuery result_data = ProcessQuery(query))
                    {
                        result = result_data.Result;
                        if (result == 0)
                        {
                            // Saving a payment can change account balances, so ResetBalancesCache
                            // is called when AutoResetBalanceCache is on.
                            if (this.AutoResetBalanceCache)
                            {
                                this.ResetBalancesCache();
                            }

                            // Runs on the raw reply before any table is imported, so the imports
                            // below read the DataSet as FillDefaultsFromUserFiscalYear leaves it.
                            FillDefaultsFromUserFiscalYear(result_data.DS);
                            dtTransaction = result_data.DS.Tables["Transaction"];
                            // The transaction row is imported before the payment, and each takes
                            // only the first row of its table.
                            payment.TransactionRow.Import(dtTransaction.Rows[0], false);
                            dtPayment = result_data.DS.Tables["Payment"];
                            payment.Import(dtPayment.Rows[0], false);

                            DataTable dtPostings = result_data.DS.Tables["Posting"];
                            // Postings are rebuilt from the reply, replacing any the payment held
                            // before saving.
                            payment.Transaction.Postings.Clear();
                            foreach (DataRow row in dtPostings.Rows)
                            {
                                Posting posting = new Posting();
                                posting.Import(row, false);
                                payment.Transaction.Postings.Add(posting);
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveManualPayment", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Deletes a payment by its ID only. The local payment object and manualPaymentList are not
        /// changed.
        /// </summary>
        public TzCommandError DeleteManualPayment(Payment payment)
        {
            TzCommandError result = TzCommandError.OK;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.v1_PAYMENT_DEL))
                {
                    // The filter starts from EmptyFilter and adds only paymentID, so the exported
                    // table carries just the key.
                    DataTable dtPayment = payment.ExportToDataTable(TzFilter.EmptyFilter | TzPaymentFilter.paymentID);
                    query.DS.Tables.Add(dtPayment);
                    using (TzQuery result_data = ProcessQuery(query))
                    {
                        result = result_data.Result;
                        if (result == 0)
                        {
                            // Removing a payment can change balances just as a save can, so the
                            // cache is reset when AutoResetBalanceCache is on.
                            if (this.AutoResetBalanceCache)
                            {
                                this.ResetBalancesCache();
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.DeleteManualPayment", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }
        #endregion

      
        #region Clients
        //---------------------------------------------------------------------------
        public TzCommandError LoadConsolidatedClients(Client client)
        {
            TzCommandError result = TzCommandError.OK;

            try
            {
                // The request carries no tables, so the command alone defines it.
                using (TzQuery query = new TzQuery(this, TzCommand.v1_CLIENT_LOAD_CONSOLIDATED))
                {
                    using (TzQuery result_data = ProcessQuery(query))
                    {
                        result = result_data.Result;
                        if (result == 0)
                        {
                            DataTable dtCTVClient = result_data.DS.Tables["Client"];
                            // The client's consolidated list is replaced only after a successful
                            // reply.
                            client.ConsolidatedClients.Clear();
                            foreach (DataRow row in dtCTVClient.Rows)
                            {
                                Client ctvClient = new Client();
                                ctvClient.Import(row, false);
                                // Clients are matched on GUID against dictGuidClients. A known
                                // GUID takes the local ID of the cached client in place of the
                                // imported one, and unknown clients keep their imported ID.
                                if (dictGuidClients.ContainsKey(ctvClient.GUID))
                                {
                                    ctvClient.ID = dictGuidClients[ctvClient.GUID].ID;
                                }
                                client.ConsolidatedClients.Add(ctvClient);
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadConsolidatedClients", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }
        #endregion

        #region BALANCES

        /// <summary>
        /// 4ClientTVGrid - !!! OBSOLETE - USE command LoadCOATreeByDates (with dateFrom and dateUntil arguments) instead
        /// Command is there only to refill cached balances for the actual fiscal year
        /// </summary>
        /// <returns></returns>
        public TzCommandError LoadCOATree()
        {
            // We can refreshes the balances only for the actual fiscal year
            return LoadCOATreeByDates(FiscalYear.DateFrom, FiscalYear.DateUntil);
        }

        /// <summary>
        /// Loads the fiscal-year balance tree for the client found by FindClientByName. Any outcome
        /// other than the exact string OK returns INVALID_INPUT_PARAMETR.
        /// </summary>
        public TzCommandError LoadCOATreeByClient(string clientName)
        {
            string result;
            var reqCLient = FindClientByName(clientName, out result);
            if (result != "OK")
                return TzCommandError.INVALID_INPUT_PARAMETR;

            // We can refreshes the balances only for the actual fiscal year
            return LoadCOATreeByDates(FiscalYear.DateFrom, FiscalYear.DateUntil, reqCLient.ID);
        }

        /// <summary>
        /// Loads the balances tree for the given dates unless it is already in the cache
        /// </summary>
        /// <param name="dateFrom"></param>
        /// <param name="dateUntil"></param>
        /// <param name="clientFID"></param>
        /// <returns></returns>
        public TzCommandError LoadCOATreeByDates(DateTime dateFrom, DateTime dateUntil, int clientFID = -1)
        {
            // A clientFID of zero or below, including the -1 default, means the manager's current
            // client.
            if (clientFID <= 0)
            {
                clientFID = this.client.ID;
            }
            // Cache lookups use two keys, one for the client and one for the balance view.
            DradaVel.DataCache.IKey clientCacheKey = new DradaVel.DataCache.ObbenixCache.ClientKey(clientFID);


            // The balance key combines the date range with the months, plain and negated mirrors
            // flags, so a tree cached for one flag combination is not reused for another.
            DradaVel.DataCache.IKey balanceCacheKey = new DradaVel.DataCache.ObbenixCache.BalanceKey(dateFrom, dateUntil, defLoadCOAMonthsBalance, defLoadCOAPlainBalance, defLoadCOAMirrorsBalance == false);
            // A null from the cache means nothing is stored for this client and view.
            object clientCachedTree = ctvCache.GetData(clientCacheKey, balanceCacheKey);

            if (clientCachedTree == null)
            {
                // The same three flags, with mirrors again negated, are passed to LoadCOATreeCore
                // so that they match the key just checked.
                return this.LoadCOATreeCore(dateFrom, dateUntil, this.defLoadCOAMonthsBalance, this.defLoadCOAPlainBalance, !this.defLoadCOAMirrorsBalance, clientFID);
            }
            // A cache hit returns OK without any server call.
            return TzCommandError.OK;
        }

        /// <summary>
        /// Method to load Balances from Balance grid loaded for the specific date.
        /// </summary>
        /// <param name="code"></param>
        /// <param name="dateFrom"></param>
        /// <param name="dateUntil"></param>
        /// <param name="balance"></param>
        /// <param name="balanceFC"></param>
        /// <returns></returns>
        public TzCommandError GetCOABalanceByCodeAndDates(string code, DateTime dateFrom, DateTime dateUntil, out decimal balance, out decimal balanceFC)
        {
            // With -1, LoadCOATreeByDates uses the current client, and the same value is passed on
            // to FindCOAItem.
            int clientFID = -1;

            // Both outputs start at zero, so every error path leaves zeros.
            balance   = 0;
            balanceFC = 0;

            // Makes sure the tree for these dates is loaded or already cached before the lookup.
            // Its error is returned as it is.
            TzCommandError error = LoadCOATreeByDates(dateFrom, dateUntil, clientFID);
            if (error != TzCommandError.OK)
                return error;

            // An unknown code gives INVALID_INPUT_PARAMETR, with both balances still zero.
            COATreeView grdItem = FindCOAItem(code, dateFrom, dateUntil, clientFID);
            if (grdItem != null)
            {
                balance = grdItem.Balance;
                // balanceFC is taken from the item's BalanceCF property.
                balanceFC = grdItem.BalanceCF;
            }
            else
                return TzCommandError.INVALID_INPUT_PARAMETR;
            return TzCommandError.OK;
        }
        #endregion

        #region REPORTS

        //---------------------------------------------------------------------------

        public TzCommandError LoadReports()
        {
            TzCommandError result = TzCommandError.OK;

            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.v1_REPORT_LOAD))
                {
                    /* export Report columns to filter on reportType and reportGroup */
                    DataTable dtReport = query.DS.Tables.Add("Report");
                    dtReport.Columns.Add("reportType", typeof(int));
                    dtReport.Columns.Add("reportGroup", typeof(int));

                    DataRow newRow = dtReport.NewRow();
                    // Reports are requested for the MANAGEMENT group with reportType RST_UNKNOWN,
                    // both stored in int columns.
                    newRow["reportGroup"] = TzReport.MANAGEMENT;
                    newRow["reportType"] = TzReportType.RST_UNKNOWN;

                    dtReport.Rows.Add(newRow);

                    using (TzQuery result_data = ProcessQuery(query))
                    {
                        result = result_data.Result;
                        if (result == 0)
                        {
                            DataTable dtResult = result_data.DS.Tables["Report"];
                            // reportList is replaced only on success.
                            reportList.Clear();
                            foreach (DataRow row in dtResult.Rows)
                            {
                                Report report = new Report();
                                report.Import(row, false);
                                reportList.Add(report);
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadReports", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }
        #endregion

        #region REPORT JOBS

        //---------------------------------------------------------------------------
        public TzCommandError LoadReportJobs()
        {
            TzCommandError result = TzCommandError.OK;

            try
            {
                // The request carries no tables, and report jobs come back in a table named
                // ReportCollection.
                using (TzQuery query = new TzQuery(this, TzCommand.v1_REPORT_GET_COLLECTION))
                {
                    using (TzQuery result_data = ProcessQuery(query))
                    {
                        result = result_data.Result;
                        if (result == 0)
                        {
                            DataTable dtResult = result_data.DS.Tables["ReportCollection"];
                            // reportJobList is replaced only on success.
                            reportJobList.Clear();
                            foreach (DataRow row in dtResult.Rows)
                            {
                                ReportJob reportJob = new ReportJob();
                                reportJob.Import(row, false);
                                reportJobList.Add(reportJob);
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadReportJobs", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }
        #endregion

        #region PRINT REPORT

        /// <summary>
        /// Sends entire report object to TAPI
        /// </summary>
        /// <param name="report"></param>
        /// <param name="fileType"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public TzCommandError PrintReport(IReport report, int fileType, string filePath)
        {
            // A report without a filter is printed by passing a null filter.
            return PrintReportFilter(report, null, fileType, filePath);
        }

        /// <summary>
        /// Sends entire report filter object to TAPI - new not saved one, for Saved version use PrintSavedReportFilter method
        /// </summary>
        /// <param name="report"></param>
        /// <param name="reportFilter"></param>
        /// <param name="fileType"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public TzCommandError PrintReportFilter(IReport report, IReportFilter reportFilter, int fileType, string filePath)
        {
            // We are not using DataTable here as the size of filter can be relatively big and it has so many fields
            // We will import values to Base and then copy all things to TzReportFilter object in case of filled
            // Otherwise we are using clean TzReportFilter object
            return PrintReportFilter(report, reportFilter, false, fileType, filePath);
        }

        /// <summary>
        /// Sends entire SAVED report filter object to TAPI - based on report.GetFilterId
        /// </summary>
        /// <param name="report"></param>
        /// <param name="reportFilter"></param>
        /// <param name="fileType"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public TzCommandError PrintSavedReportFilter(IReport report, IReportFilter reportFilter, int fileType, string filePath)
        {
            // We are not using DataTable here as the size of filter can be relatively big and it has so many fields
            // We will import values to Base and then copy all things to TzReportFilter object in case of filled
            // Otherwise we are using clean TzReportFilter object
            return PrintReportFilter(report, reportFilter, true, fileType, filePath);
        }

        /// <summary>
        /// Loads saved report filter on the server - exepects full report objects
        /// </summary>
        /// <param name="report"></param>
        /// <param name="reportFilter"></param>
        /// <returns></returns>
        public TzCommandError GetReportFilter(IReport report, out IReportFilter reportFilter)
        {
            TzCommandError result = TzCommandError.OK;

            // Set before the try, so the out value comes from report.CreateReportFilter even when
            // loading fails.
            reportFilter = report.CreateReportFilter();

            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.v1_REPORT_LOAD_DEF_FILTER))
                {
                    DataTable dtReport = new DataTable("Report");
                    dtReport.Columns.Add("reportID", typeof(Guid));
                    query.DS.Tables.Add(dtReport);
                    // The request is just the report ID in a one-row Report table.
                    dtReport.Rows.Add(new object[] { report.ID });
                    using (TzQuery result_data = ProcessQuery(query))
                    {
                        result = result_data.Result;
                        if (result == 0)
                        {
                            DataTable dtFilter = result_data.DS.Tables["ReportFilter"];
                            // The reply is parsed into a concrete filter chosen by the first
                            // interface the caller's filter implements, checked in this order. A
                            // filter matching none of them uses TzReportFilter_Base.
                            TzReportFilter_Base reportFilterTemp = new TzReportFilter_Base(-1, string.Empty);
                            if (reportFilter is ICOABasedReportFilter)
                            {
                                reportFilterTemp = new TzReportFilter_Coa(-1, string.Empty);
                            }
                            else if (reportFilter is ICOAGenericReportFilter)
                            {
                                reportFilterTemp = new TzReportFilter_Coa_Generic(-1, string.Empty);
                            }
                            else if (reportFilter is IAccountStatementReportFilter)
                            {
                                reportFilterTemp = new TzReportFilter_AccountStatement(-1, string.Empty);
                            }
                            else if (reportFilter is IAccountStatementBudgetReportFilter)
                            {
                                reportFilterTemp = new TzReportFilter_AccountStatement_Budget(-1, string.Empty);
                            }
                            else if (reportFilter is IAccountStatementCostCenterReportFilter)
                            {
                                reportFilterTemp = new TzReportFilter_AccountStatement_CostCenter(-1, string.Empty);
                            }
                            else if (reportFilter is IVATControlReportFilter)
                            {
                                reportFilterTemp = new TzReportFilter_VAT_Control(-1, string.Empty);
                            }
                            else if (reportFilter is IVATOfficialReportFilter)
                            {
                                reportFilterTemp = new TzReportFilter_VAT_Official(-1, string.Empty);
                            }
                            else if (reportFilter is ITransactionListReportFilter)
                            {
                                reportFilterTemp = new TzReportFilter_TransactionList(-1, string.Empty);
                            }
                            // SetReportFilter reads the ReportFilter table into the temporary
                            // filter, and its properties are then copied into the caller's object.
                            reportFilterTemp.SetReportFilter(dtFilter);

                            // We are copying all properties to the reportFilter so we can not locally RESET import ID (FilterID) and so it stays in sync on Call Site object
                            // TIP: We can copy filter ID from temp to input (clean) as the ID will be == 0 but TzReportFilter_Base (and the sub others) has common Type 
                            // and we can not distinguish in Copy method if its coming from SaveReportFilter (intended and we know here) or LoadReportFilter so we use special parameter
                            TzIxtaVikHelper.CopyPropertiesTo(reportFilterTemp, reportFilter, false);
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.GetReportFilter", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Saves report filter on the server - exepects full report objects
        /// </summary>
        /// <param name="report"></param>
        /// <param name="reportFilter"></param>
        /// <returns></returns>
        public TzCommandError SaveReportFilter(IReport report, IReportFilter reportFilter)
        {
            try
            {
                // Mirrors GetReportFilter: the same interface order picks the concrete filter, but
                // properties flow from the caller's filter into the temporary one.
                using (TzQuery query = new TzQuery(this, TzCommand.v1_REPORT_SAVE_DEF_FILTER))
                {
                    DataTable dtReport = new DataTable("Report");
                    dtReport.Columns.Add("reportID", typeof(Guid));
                    query.DS.Tables.Add(dtReport);
                    dtReport.Rows.Add(new object[] { report.ID });

                    // Depends what we will send for the save, preferably concrete object
                    TzReportFilter_Base reportFilterTemp = new TzReportFilter_Base(-1, string.Empty);
                    if (reportFilter is ICOABasedReportFilter)
                    {
                        reportFilterTemp = new TzReportFilter_Coa(-1, string.Empty);
                    }
                    else if (reportFilter is ICOAGenericReportFilter)
                    {
                        reportFilterTemp = new TzReportFilter_Coa_Generic(-1, string.Empty);
                    }
                    else if (reportFilter is IAccountStatementReportFilter)
                    {
                        reportFilterTemp = new TzReportFilter_AccountStatement(-1, string.Empty);
                    }
                    else if (reportFilter is IAccountStatementBudgetReportFilter)
                    {
                        reportFilterTemp = new TzReportFilter_AccountStatement_Budget(-1, string.Empty);
                    }
                    else if (reportFilter is IAccountStatementCostCenterReportFilter)
                    {
                        reportFilterTemp = new TzReportFilter_AccountStatement_CostCenter(-1, string.Empty);
                    }
                    else if (reportFilter is IVATControlReportFilter)
                    {
                        reportFilterTemp = new TzReportFilter_VAT_Control(-1, string.Empty);
                    }
                    else if (reportFilter is IVATOfficialReportFilter)
                    {
                        reportFilterTemp = new TzReportFilter_VAT_Official(-1, string.Empty);
                    }
                    else if (reportFilter is ITransactionListReportFilter)
                    {
                        reportFilterTemp = new TzReportFilter_TransactionList(-1, string.Empty);
                    }
                    // Copying into the concrete type lets GetReportFilter build the table layout
                    // of that filter kind.
                    TzIxtaVikHelper.CopyPropertiesTo(reportFilter, reportFilterTemp, false);
                    DataTable dtFilter = reportFilterTemp.GetReportFilter();
                    query.DS.Tables.Add(dtFilter);

                    using (TzQuery result_data = ProcessQuery(query))
                    {
                        // The server result is returned directly. Nothing local is updated after a
                        // save.
                        return result_data.Result;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveReportFilter", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Prints a report job by sending its ID as a one-row ReportCollection table, with a null
        /// filter and false.
        /// </summary>
        public TzCommandError PrintReportJob(IReportJob reportJob, int fileType, string filePath)
        {
            DataTable dtReportCollection = new DataTable("ReportCollection");
            dtReportCollection.Columns.Add("reportCollectionID", typeof(int));
            DataRow rowReportCollection = dtReportCollection.NewRow();
            rowReportCollection["reportCollectionID"] = reportJob.ID;
            dtReportCollection.Rows.Add(rowReportCollection);
            return PrintReport(dtReportCollection, null, false, fileType, filePath);
        }
        #endregion

        #region USERS & GROUPS

        //---------------------------------------------------------------------------
        public TzCommandError LoadUserAccounts()
        {
            TzCommandError result = TzCommandError.OK;

            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.v1_USER_ACCOUNT_LOAD))
                {
                    using (TzQuery result_data = ProcessQuery(query))
                    {
                        result = result_data.Result;
                        if (result == 0)
                        {
                            // userList, hashUsers and userGroupList are all rebuilt from the
                            // reply, and only on success.
                            DataTable dtUserAccount = result_data.DS.Tables["UserAccount"];
                            userList.Clear();

                            this.hashUsers.Clear();
                            foreach (DataRow row in dtUserAccount.Rows)
                            {
                                UserAccount user = new UserAccount();
                                user.Import(row, false);
                                userList.Add(user);
                                // hashUsers is keyed by Login, which FindUserAccount and the save,
                                // delete and profile methods use to reach a cached account.
                                this.hashUsers.Add(user.Login, user);
                            }

                            // User groups arrive in the same reply as a UserGroup table.
                            DataTable dtUserGroup = result_data.DS.Tables["UserGroup"];
                            userGroupList.Clear();
                            foreach (DataRow row in dtUserGroup.Rows)
                            {
                                UserGroup userGroup = new UserGroup();
                                userGroup.Import(row, false);
                                userGroupList.Add(userGroup);
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadUserAccounts", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        public TzCommandError SaveUserAccount(IUserAccount user)
        {
            TzCommandError result = TzCommandError.OK;
            try
            {
                // Only a UserAccount can be saved. For any other IUserAccount the cast yields
                // null, and the export below throws, which returns INTERNAL_API_EXCEPTION.
                UserAccount userAcc = user as UserAccount;

                using (TzQuery query = new TzQuery(this, TzCommand.v1_USER_ACCOUNT_SAVE))
                {
                    // Besides the primary fields, the password and user group name are exported so
                    // a save can set them.
                    DataTable dtUser = userAcc.ExportToDataTable(TzFilter.EmptyFilter | userAcc.TableInfo.FilterPrimary | TzUserAccountFrnFilter.passwordUser | TzUserAccountFrnFilter.userGroupName);
                    query.DS.Tables.Add(dtUser);

                    using (TzQuery result_data = ProcessQuery(query))
                    {
                        result = result_data.Result;
                        if (result == 0)
                        {
                            dtUser = result_data.DS.Tables["UserAccount"];
                            // The server's row is imported into the same object, giving a new
                            // account the values the server assigned.
                            userAcc.Import(dtUser.Rows[0], false);

                            // A login not yet cached marks a new account, which is added to both
                            // userList and hashUsers. When the login is already cached, neither
                            // cache is touched.
                            if (!this.hashUsers.ContainsKey(user.Login))
                            {
                                userList.Add(userAcc);
                                this.hashUsers.Add(user.Login, userAcc);
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveUserAccount", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        public TzCommandError DeleteUserAccount(IUserAccount user)
        {
            TzCommandError result = TzCommandError.OK;
            try
            {
                UserAccount userAcc = user as UserAccount;

                using (TzQuery query = new TzQuery(this, TzCommand.v1_USER_ACCOUNT_DEL))
                {
                    // Only userID and login are exported for a delete.
                    DataTable dtUser = userAcc.ExportToDataTable(TzFilter.EmptyFilter | TzUserAccountFilter.userID | TzUserAccountFilter.login);
                    query.DS.Tables.Add(dtUser);

                    using (TzQuery result_data = ProcessQuery(query))
                    {
                        result = result_data.Result;
                        if (result == 0)
                        {
                            // ID -1 marks the object as no longer stored, and it is then dropped
                            // from userList and hashUsers if present.
                            userAcc.ID = -1;
                            if (userList.Contains(userAcc))
                                userList.Remove(userAcc);

                            if (this.hashUsers.ContainsKey(user.Login))
                                this.hashUsers.Remove(user.Login);
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.DeleteUserAccount", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        public UserAccount FindUserAccount(string login)
        {
            // An empty hashUsers triggers a full LoadUserAccounts whose result is ignored, so a
            // failed load simply yields null below. With no accounts on the server, every call
            // reloads.
            if (this.hashUsers.Count == 0)
            {
                this.LoadUserAccounts();
            }
            if (this.hashUsers.ContainsKey(login))
            {
                return this.hashUsers[login];
            }

            return null;
        }

        public TzCommandError LoadUserProfile(IUserAccount user = null)
        {
            TzCommandError result = TzCommandError.OK;
            try
            {
                // Without an argument, the manager's own userAccount profile is loaded.
                if (user == null)
                {
                    user = this.userAccount;
                }

                using (TzQuery query = new TzQuery(this, TzCommand.v1_USER_ACCOUNT_GET_PROFILE))
                {
                    DataTable dtUser = query.DS.Tables.Add("UserAccount");
                    
                    dtUser.Columns.Add("userID", typeof(int));
                    dtUser.Columns.Add("login", typeof(string));

                    DataRow rowUser = dtUser.NewRow();
                    // The request identifies the user by both ID and login.
                    rowUser["userID"] = user.ID;
                    rowUser["login"] = user.Login;
                    dtUser.Rows.Add(rowUser);

                    using (TzQuery result_data = ProcessQuery(query))
                    {
                        result = result_data.Result;
                        if (result == 0)
                        {
                            dtUser = result_data.DS.Tables["UserAccount"];
                            UserAccount user2 = user as UserAccount;
                            // The reply is imported into the caller's object. Like SaveUserAccount
                            // this needs a UserAccount; otherwise the cast gives null and the
                            // catch handles the exception.
                            user2.Import(dtUser.Rows[0], false);

                            // A profile whose login is not yet cached is added to userList and
                            // hashUsers.
                            if (!this.hashUsers.ContainsKey(user.Login))
                            {
                                userList.Add(user2);
                                this.hashUsers.Add(user.Login, user2);
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadUserProfile", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }
        #endregion
    }
}
