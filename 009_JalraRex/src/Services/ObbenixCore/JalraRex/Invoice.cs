/*
 * Saves invoices and sets their release state. It works on the request's input DataSet and reads
 * and writes through TzDBManager and TzDataManager. bllSaveInvoice first resolves each input
 * invoice to an existing or new GUID and fills in number-range and pay-method data. It then
 * optionally runs TzPreValidator and checks access, recurring transactions and duplicate free
 * numbers for each invoice. After that it imports the assembled DataSet and reads the saved
 * invoice, transaction, postings and number range back into the output. bllReleaseInvoices sets or
 * clears the release flag on a list of invoices. Both methods refresh stored documents when the
 * document check passes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Holds the invoice commands as static methods that take the request client and return a
    /// TzCommandError, with NoErr meaning success.
    /// </summary>
    internal class OnInvoice : SQLTransaction
    {
        #region INVOICE

        /// <summary>
        /// Resolves, checks, imports and then echoes back the invoices in TZ_CI.ds_in. The input
        /// must hold Invoice rows and, for each one, a Transaction row whose transactionID equals
        /// the invoice GUID. The first error from any step is returned at once, so a failure
        /// part-way leaves the remaining rows unprocessed.
        /// </summary>
        internal static TzCommandError bllSaveInvoice(TzNetClient TZ_CI)
        {
            TzCommandError dbErr;

            // The Invoice table must carry the ID, party, pay method, document type and person
            // role columns before anything else runs.
            dbErr = TzDataManager.CheckInputValues(TZ_CI, TzTable.Invoice, -1, TzFilter.EmptyFilter | TzInvoiceFilter.InvoiceID | TzInvoiceFilter.PartyFID | TzInvoiceFilter.PayMethodFID | TzInvoiceFilter.DocTypeFID | TzInvoiceFilter.PersonRoleFID);
            if (dbErr != TzCommandError.NoErr)
                return dbErr;

            DataSet inDS = TZ_CI.ds_in;

            if (TZ_CI.ds_in.Tables["Invoice"].Rows.Count == 0)
                return TzCommandError.InvoiceNotFound;

            // One manager object is reused for every query below; each query sets Table, the
            // select filters and Criteria again before calling dbSelect, dbCount or dbUpdate.
            TzDBManager tempDBMan = new TzDBManager(TZ_CI, false, null);
            // noValidation stays true unless the pre-validator runs, and it decides both the
            // import mode and how the result DataSet is built.
            bool noValidation = true;
            TzFilter validationFilter = TzFilter.EmptyFilter | TzTable.Transaction;
            // query is declared outside the loop, so the number ranges found for one invoice are
            // still present when a later invoice reaches the query != null branch.
            TzDataTable query = null;

            // The whole resolution loop runs only when an _INIT_ table with a withValidation
            // column is present; without it the rows go to the integrity checks as they came in.
            if (TzDataManager.CheckOptionalInputValues(TZ_CI, "_INIT_", 1, "withValidation") == TzCommandError.NoErr)
            {
                bool withValidation = (bool)inDS.Tables["_INIT_"].Rows[0]["withValidation"];
                
                foreach (DataRow inRow in TZ_CI.ds_in.Tables["Invoice"].Rows)
                {
                    TzDataRow invoice = new TzDataRow(inRow);

                    Guid invoiceID = invoice.Guid;
                    // Single throws unless exactly one Transaction row has this invoice's GUID as
                    // transactionID.
                    DataRow transactionInRow = TZ_CI.ds_in.Tables["Transaction"].AsEnumerable().Single(dr => (Guid)dr["transactionID"] == invoiceID);

                    tempDBMan.Table = TzTable.Invoice;
                    tempDBMan.SelFlt = tempDBMan.SelFlt.Empty | TzInvoiceFilter.InvoiceID | TzInvoiceFilter.InvoiceNum;
                    tempDBMan.Criteria.Add(TzInvoiceFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
                    tempDBMan.Criteria.Add(TzInvoiceFilter.InvFlag_DeleteFlag, TzSQLOperator.Equal, false);

                    // An empty GUID marks an invoice that carries no ID of its own; it is found by
                    // its free numbers or given a new GUID, and the postings are relinked to that
                    // GUID further down.
                    bool isHistoricalInvoice = invoiceID == Guid.Empty;

                    // Without an ID, an existing invoice is looked up by free invoice number, free
                    // party number and person role within the client's non-deleted invoices.
                    if (invoiceID == Guid.Empty)
                    {
                        tempDBMan.Criteria.Add(TzInvoiceFilter.FreeInvoiceNum, TzSQLOperator.Equal, inRow["freeInvoiceNum"]);
                        tempDBMan.Criteria.Add(TzInvoiceFrnFilter.PartyFreeNum, TzSQLOperator.Equal, inRow["freePartyNum"]);
                        tempDBMan.Criteria.Add(TzInvoiceFilter.PersonRoleFID, TzSQLOperator.Equal, (int)inRow["personRoleFID"]);
                    }
                    else
                        tempDBMan.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.Equal, invoiceID);

                    TzDataTable invoiceQuery;
                    dbErr = tempDBMan.dbSelect(out invoiceQuery);
                    if (dbErr != TzCommandError.NoErr)
                        return dbErr;
                    // Exactly one match counts as an update. Zero matches, or several, fall
                    // through to the branches below.
                    if (invoiceQuery.Rows.Count == 1) // update
                    {
                        invoiceID = invoiceQuery.Rows[0].Guid;
                        // Copies the stored invoice number into the input row so that the import
                        // keeps the existing number.
                        inRow["invoiceNum"] = invoiceQuery.Rows[0][TzInvoiceFilter.InvoiceNum].IntValue;

                        tempDBMan.Table = TzTable.Transaction;
                        tempDBMan.SelFlt = tempDBMan.SelFlt.Empty | TzTransactionFilter.FiscalYearFID | TzTransactionFilter.DocDate;
                        tempDBMan.Criteria.Add(TzTransactionFilter.TransactionID, TzSQLOperator.Equal, invoiceID);
                        tempDBMan.Criteria.Add(TzTransactionFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
                        tempDBMan.Criteria.Add(TzTransactionFilter.Flag_DeleteFlag, TzSQLOperator.Equal, false);

                        TzDataTable transactionQuery;
                        dbErr = tempDBMan.dbSelect(out transactionQuery);
                        if (dbErr != TzCommandError.NoErr)
                            return dbErr;

                        // The stored transaction's fiscal year and document date pick the number
                        // range. The range must contain the date, and its fiscal year must not be
                        // later than the transaction's fiscal year.
                        if (transactionQuery.Rows.Count > 0)
                        {
                            int fiscalYearFID = transactionQuery.Rows[0][TzTransactionFilter.FiscalYearFID].IntValue;
                            DateTime docDate = transactionQuery.Rows[0][TzTransactionFilter.DocDate].DateValue;
                            tempDBMan.Table = TzTable.NumRange;
                            tempDBMan.SelFlt = tempDBMan.SelFlt.Empty | TzNumRangeFilter.NumRangeID | TzNumRangeFilter.NumRange;
                            tempDBMan.Criteria.Add(TzNumRangeFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
                            tempDBMan.Criteria.Add(TzNumRangeFrnFilter.RangeDateBegin, TzSQLOperator.LessOrEqual, docDate);
                            tempDBMan.Criteria.Add(TzNumRangeFrnFilter.RangeDateEnd, TzSQLOperator.GreaterOrEqual, docDate);
                            tempDBMan.Criteria.Add(TzNumRangeFilter.FiscalYearFID, TzSQLOperator.LessOrEqual, fiscalYearFID);
                            // With descending fiscal year order, row 0 is the newest fitting
                            // range. For example, with ranges for fiscal years 3 and 5 and a
                            // transaction in year 5, the year 5 range is chosen.
                            tempDBMan.Order.Add(TzNumRangeFilter.FiscalYearFID, SortOrder.Descending);

                            dbErr = tempDBMan.dbSelect(out query);
                            if (dbErr != TzCommandError.NoErr)
                                return dbErr;
                            
                            if (query.Rows.Count > 0)
                            {
                                // Sets the input transaction to the range already used by the
                                // stored transaction.
                                transactionInRow["numRangeFID"] = query.Rows[0].ID;

                                // Loads every range that shares the chosen range's name, with
                                // their begin and end dates in begin-date order. This is the list
                                // that the query != null branch searches by date.
                                string RangeName = query.Rows[0][TzNumRangeFilter.NumRange].StringTrimValue;
                                tempDBMan.Table = TzTable.NumRange;
                                tempDBMan.SelFlt = tempDBMan.SelFlt.Empty | TzNumRangeFilter.NumRangeID | TzNumRangeFilter.NumRange;
                                tempDBMan.FrnFlt = tempDBMan.FrnFlt.Empty | TzNumRangeFrnFilter.RangeDateBegin | TzNumRangeFrnFilter.RangeDateEnd;
                                tempDBMan.Criteria.Add(TzNumRangeFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
                                tempDBMan.Criteria.Add(TzNumRangeFilter.NumRange, TzSQLOperator.Equal, RangeName);
                                tempDBMan.Order.Add(TzNumRangeFrnFilter.RangeDateBegin);

                                dbErr = tempDBMan.dbSelect(out query);
                                if (dbErr != TzCommandError.NoErr)
                                    return dbErr;
                            }
                        }
                    }
                    else if (invoiceID == Guid.Empty)
                        invoiceID = Guid.NewGuid();
                    else if (query != null)
                    {
                        DateTime docDate = (DateTime)transactionInRow["docDate"];
                        int transactionNumRangeID = (from dr in query.Rows
                                                     where dr[TzNumRangeFrnFilter.RangeDateBegin].DateValue <= docDate && dr[TzNumRangeFrnFilter.RangeDateEnd].DateValue >= docDate
                                                     select dr.ID).FirstOrDefault();
                        transactionInRow["numRangeFID"] = transactionNumRangeID;
                    }

                    // A pay method given without a party is replaced by that pay method's party
                    // number and name, which are added as new columns if they are not already
                    // present.
                    if ((invoice[TzInvoiceFilter.PayMethodFID].IntValue != -1) && (invoice[TzInvoiceFilter.PartyFID].IntValue == -1))
                    {
                        tempDBMan.Table = TzTable.PayMethod;
                        tempDBMan.SelFlt = tempDBMan.SelFlt.All;
                        tempDBMan.FrnFlt = tempDBMan.FrnFlt.Empty | TzPayMethodFrnFilter.NumOfParty;
                        tempDBMan.Criteria.Add(TzPayMethodFilter.PayMethodID, TzSQLOperator.Equal, invoice[TzInvoiceFilter.PayMethodFID].IntValue);
                        tempDBMan.Criteria.Add(TzPayMethodFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);

                        TzDataTable payMethods;
                        dbErr = tempDBMan.dbSelect(out payMethods);
                        if (dbErr != TzCommandError.NoErr)
                            return dbErr;

                        if (payMethods.Rows.Count > 0)
                        {
                            // The pay method reference is cleared to -1 only when the pay method
                            // was found for this client; otherwise the row keeps its original
                            // value.
                            invoice[TzInvoiceFilter.PayMethodFID].Value = -1;
                            if (!inDS.Tables["Invoice"].Columns.Contains("payMethodName"))
                                inDS.Tables["Invoice"].Columns.Add("payMethodName", typeof(string));
                            inRow["payMethodName"] = payMethods.Rows[0][TzPayMethodFilter.N_PayMethod].StringTrimValue;
                            if (!inDS.Tables["Invoice"].Columns.Contains("partyNum"))
                                inDS.Tables["Invoice"].Columns.Add("partyNum", typeof(int));
                            inRow["partyNum"] = payMethods.Rows[0][TzPayMethodFrnFilter.NumOfParty].IntValue;
                        }
                    }

                    // Writes the resolved GUID back into both the transaction and the invoice row,
                    // so the two tables stay linked under the new or existing ID.
                    transactionInRow["transactionID"] = invoiceID;
                    inRow["invoiceID"] = invoiceID;

                    // Every Posting row is relinked, not only those of this invoice, so with
                    // several invoices lacking an ID the postings end up pointing to the last one
                    // processed.
                    if (isHistoricalInvoice)
                        foreach (DataRow postingInRow in TZ_CI.ds_in.Tables["Posting"].Rows)
                        {
                            postingInRow["transactionFID"] = invoiceID;
                            postingInRow["invoiceFID"] = invoiceID;
                        }
                }

                // The pre-validator runs only when the caller asked for it and the DataSet
                // qualifies. Its table filter is then added to the filter later passed to Import.
                if (withValidation && TzPreValidator.IsValidatable(inDS))
                {
                    TzFilter addFilter = TzFilter.EmptyFilter | TzTable.Invoice | TzTable.Transaction | TzTable.Posting | TzTable.Party | TzTable.VAT | TzTable.Account | TzTable.PayMethod;

                    dbErr = new TzPreValidator(TZ_CI, TZ_CI.ClientGUID, -1, -1, addFilter).Validate(inDS);
                    if (dbErr != TzCommandError.NoErr)
                        return dbErr;

                    // The FiscalYear table is dropped from the input after validation, so it is
                    // not passed on to the import as data.
                    if (inDS.Tables.Contains("FiscalYear"))
                        inDS.Tables.Remove("FiscalYear");
                    noValidation = false;
                    validationFilter |= addFilter;
                }
            }

            #region input data integrity
            // Each of these can be null if the input has no such table; the later branches check
            // for that.
            DataTable inInvoices = inDS.Tables["Invoice"];
            DataTable inTransactions = inDS.Tables["Transaction"];
            DataTable inPostings = inDS.Tables["Posting"];

            // After the loop this holds the GUID of the last input invoice row, which is reported
            // as both previous invoice and previous transaction.
            Guid LastInvoiceID = Guid.Empty;
            // Stays -1 unless a transaction row is processed below, and the final number-range
            // query then looks for ID -1.
            int invoiceLastNumRangeFID = -1;
            DataSet result = new DataSet();

            // Collects the stored copy of each invoice that already existed before the save, keyed
            // by GUID, so that documents can be refreshed after the import.
            Dictionary<Guid, TzDataRow> invoices = new Dictionary<Guid, TzDataRow>();
            foreach (DataRow item in inInvoices.Rows)
            {
                TzDataRow invoice = new TzDataRow(item);
                DateTime invoiceDocDate = invoice[TzInvoiceFilter.InvoiceDate].DateValue;
                TzPersonRole personRoleFID = (TzPersonRole)invoice[TzInvoiceFilter.PersonRoleFID].IntValue;
                string invoiceFreeNum = invoice[TzInvoiceFilter.FreeInvoiceNum].StringTrimValue;
                bool withPay = invoice[TzInvoiceFrnFilter.WithPay].BooleanValue;
                bool withWaybill = invoice[TzInvoiceFrnFilter.WithWaybill].BooleanValue;

                Enum FYFilter = null;
                LastInvoiceID = invoice.Guid;
                // Picks the fiscal-year column for the invoice's role; for any role other than
                // Client or Supplier, FYFilter stays null.
                switch (personRoleFID)
                {
                    case TzPersonRole.Client:
                        FYFilter = TzUserFiscalYearFilter.ClientFiscalYearFID;
                        break;
                    case TzPersonRole.Supplier:
                        FYFilter = TzUserFiscalYearFilter.SupplierFiscalYearFID;
                        break;
                    default:
                        break;
                }

                // Client invoices use the Invoice access area and all other roles use
                // ReceivedInvoice. This first check fails only when neither update nor insert is
                // allowed.
                TzAccessArea accessArea = personRoleFID == TzPersonRole.Client ? TzAccessArea.Invoice : TzAccessArea.ReceivedInvoice;
                if (!TZ_CI.Access(accessArea, TzAccessMethod.Update) && !TZ_CI.Access(accessArea, TzAccessMethod.Insert))
                    return TzCommandError.BusinessLogicAccessDenied;


                // Both dates start at the local time, and GetDates may overwrite them; only the
                // server date is used here.
                DateTime serverDateTime = DateTime.Now;
                DateTime firstDate = DateTime.Now;
                dbErr = GetDates(TZ_CI, ref serverDateTime, ref firstDate);
                if (dbErr != TzCommandError.NoErr)
                    return dbErr;

                // Counts as first fiscal year only when the document date is before the server
                // date and the client is in its first fiscal year.
                bool isFirstFiscalYear = (invoiceDocDate < serverDateTime) && TZ_CI.IsFirstFiscalYear;

                TzDataTable select3 = null;
                tempDBMan.Table = TzTable.Invoice;
                tempDBMan.SelFlt = tempDBMan.SelFlt.Empty | TzInvoiceFilter.InvoiceID | TzInvoiceFilter.InvoiceNum | TzInvoiceFilter.InvoiceFlag_HasDocument;
                tempDBMan.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.Equal, invoice.Guid);
                dbErr = tempDBMan.dbSelect(out select3);

                if (dbErr != TzCommandError.NoErr)
                    return dbErr;

                // Dictionary.Add throws if two input rows carry the same existing GUID.
                if (select3.Rows.Count > 0)
                    invoices.Add(invoice.Guid, select3.Rows[0]);
                // Once it is known whether the invoice exists, the exact right is required: Update
                // for a stored invoice, Insert for a new one.
                if (!TZ_CI.Access(accessArea, invoices.ContainsKey(invoice.Guid) ? TzAccessMethod.Update : TzAccessMethod.Insert))
                    return TzCommandError.BusinessLogicAccessDenied;

                Guid recurrentTransactionInvoiceID = Guid.Empty;
                DataTable select4 = null;
                // Only stored invoices can be linked to a recurrent transaction, so new invoices
                // skip this lookup.
                if (invoices.ContainsKey(invoice.Guid))
                {
                    tempDBMan.Table = TzTable.RecurrentPosting;
                    tempDBMan.SelFlt = tempDBMan.SelFlt.Empty | TzRecurrentPostingFilter.RecurrentTransactionFID;
                    tempDBMan.FrnFlt = tempDBMan.FrnFlt.Empty | TzRecurrentPostingFrnFilter.InvoiceFID;
                    tempDBMan.Criteria.Add(TzRecurrentPostingFilter.InvoiceFID, TzSQLOperator.Equal, invoice.Guid);
                    tempDBMan.Order.Add(TzRecurrentPostingFrnFilter.InvoiceFID, SortOrder.Descending);
                    dbErr = tempDBMan.dbSelectDistinct(out select4);

                    if (dbErr != TzCommandError.NoErr)
                        return dbErr;

                    if (select4.Rows.Count > 0)
                        recurrentTransactionInvoiceID = (Guid)select4.Rows[0]["recurrentTransactionFID"];

                    tempDBMan.Table = TzTable.RecurrentTransaction;
                    tempDBMan.SelFlt = tempDBMan.SelFlt.Empty;
                    tempDBMan.FrnFlt = tempDBMan.FrnFlt.Empty | TzRecurrentTransactionFrnFilter.Flag_Active;
                    // The recurrent transaction is queried even when the ID is Guid.Empty. Saving
                    // is refused only if a row comes back with its active flag set.
                    tempDBMan.Criteria.Add(TzRecurrentTransactionFilter.RecurrentTransactionID, TzSQLOperator.Equal, recurrentTransactionInvoiceID);

                    TzDataTable select5;
                    dbErr = tempDBMan.dbSelect(out select5);
                    if (dbErr != TzCommandError.NoErr)
                        return dbErr;

                    if (select5.Rows.Count > 0 && select5.Rows[0][TzRecurrentTransactionFrnFilter.Flag_Active].BooleanValue)
                        return TzCommandError.RecurrentTransactionIsActive;
                }

                // Invoices with payment or waybill data get extra checks on the recurrent link and
                // on the free invoice number.
                if (withPay || withWaybill)
                {
                    if (recurrentTransactionInvoiceID != Guid.Empty)
                    {
                        // Returns the recurrent postings found above in the output together with
                        // the error.
                        TZ_CI.AddOutTable(select4, null, true);
                        return TzCommandError.RecurrentTransaction1000FilterMissMatch;
                    }

                    TzDataTable select2 = null;
                    tempDBMan.Table = TzTable.Client;
                    tempDBMan.SelFlt = tempDBMan.SelFlt.Empty | TzClientFilter.Flag_CAP000_SalesPartner | TzClientFilter.Flag_CAP000_PurchasePartner;
                    tempDBMan.Criteria.Add(TzClientFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
                    dbErr = tempDBMan.dbSelect(out select2);
                    if (dbErr != TzCommandError.NoErr)
                        return dbErr;

                    tempDBMan.Table = TzTable.Invoice;
                    // Counts other non-deleted invoices of this client with the same role and free
                    // number. The criterion InvoiceID != own GUID keeps the invoice from matching
                    // itself.
                    tempDBMan.Criteria.Add(TzInvoiceFilter.PersonRoleFID, TzSQLOperator.Equal, (int)personRoleFID);
                    tempDBMan.Criteria.Add(TzInvoiceFilter.FreeInvoiceNum, TzSQLOperator.Equal, invoiceFreeNum);
                    tempDBMan.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.NotEqual, invoice.Guid);
                    tempDBMan.Criteria.Add(TzInvoiceFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
                    tempDBMan.Criteria.Add(TzInvoiceFilter.InvFlag_DeleteFlag, TzSQLOperator.Equal, false);

                    int result3 = 0;
                    dbErr = tempDBMan.dbCount(out result3);
                    if (dbErr != TzCommandError.NoErr)
                        return dbErr;

                    if (result3 > 0)
                    {
                        bool isSalesPartner = select2.Rows[0][TzClientFilter.Flag_CAP000_SalesPartner].BooleanValue;
                        bool isPurchasePartner = select2.Rows[0][TzClientFilter.Flag_CAP000_PurchasePartner].BooleanValue;
                        // For example, a client flagged only as sales partner saving a Supplier
                        // invoice makes all three clauses false and gets the multiple-match error.
                        // The same client saving a Client invoice enters the first branch, where
                        // only a non-empty free number with payment and no waybill is refused.
                        if ((!isSalesPartner && !isPurchasePartner) || (isSalesPartner && personRoleFID != TzPersonRole.Supplier) || (isPurchasePartner && personRoleFID != TzPersonRole.Client))
                        {
                            if (!string.IsNullOrEmpty(invoiceFreeNum) && withPay && !withWaybill)
                                return TzCommandError.RecurrentTransaction30701FilterMissMatch;
                        }
                        else
                            return TzCommandError.RecurrentTransaction02miltipleFilterMissMatch;
                    }
                }

                // Without validation the result DataSet is built here from the invoice and its
                // single transaction. With validation the whole validated input is passed on
                // unchanged.
                if (noValidation)
                {
                    result.Merge(invoice.ExportToDataTable());
                    // For a first fiscal year with a past document date, transactions and postings
                    // are removed from the input and only the invoice is imported.
                    if (isFirstFiscalYear)
                    {
                        if (inTransactions != null && inDS.Tables.CanRemove(inTransactions))
                            inDS.Tables.Remove(inTransactions);
                        if (inPostings != null && inDS.Tables.CanRemove(inPostings))
                            inDS.Tables.Remove(inPostings);
                    }
                    else
                    {
                        // Otherwise exactly one input transaction and a posting table are
                        // required; the transaction is processed with the role's fiscal-year
                        // column, and its number range is recorded.
                        if ((inTransactions != null) && (inTransactions.Rows.Count == 1) && (inPostings != null))
                        {
                            TzDataRow transactionRow = new TzDataRow(inTransactions.Rows[0]);
                            dbErr = OnAT.TransactionRowProcessing(TZ_CI, transactionRow, FYFilter, null);
                            if (dbErr != TzCommandError.NoErr)
                                return dbErr;

                            invoiceLastNumRangeFID = transactionRow[TzTransactionFrnFilter.NumRangeFID_Frn].IntValue;

                            result.Tables.Add(transactionRow.ExportToDataTable());
                            result.Tables.Add(inPostings.Copy());
                        }
                        else
                            return TzCommandError.BusinessLogicInvalidInput;
                    }
                }
                else
                    result = inDS;
            }
            #endregion

            // The manager gets the noValidation flag. Forced document handling is switched on only
            // when the input went through the pre-validator.
            TzDataManager tZDataManager = new TzDataManager(TZ_CI, noValidation);
            if (!noValidation)
                tZDataManager.docHandlingKind = TzDocHandlingKind.ForcedDocHanding;

            // Imports the result DataSet with the collected table filter. After this call the
            // transaction manager holds the IDs of the last saved transaction and invoice.
            dbErr = tZDataManager.Import(TzImportKind.Manual, validationFilter, result, false);

            if (dbErr != TzCommandError.NoErr)
                return dbErr;

            // The read-back queries below use the last IDs that this manager recorded during the
            // import.
            TzTransactionManager transactionDBManager = tZDataManager.GetManager(TzTable.Transaction) as TzTransactionManager;

            // Only invoices that existed before the save are visited. Their document is refreshed
            // with the invoice number read before the import, and only when they had a document
            // and the document check passes.
            foreach (var invoice in invoices.Values)
            {
                int num;
                if (invoice[TzInvoiceFilter.InvoiceFlag_HasDocument].BooleanValue && OnTransactionFileManager.CheckDMS(TZ_CI, out num, null) == TzCommandError.NoErr)
                {
                    dbErr = OnTransactionFileManager.UpdateInvoiceDocument(TZ_CI, invoice.Guid, invoice[TzInvoiceFilter.InvoiceNum].IntValue);
                    if (dbErr != TzCommandError.NoErr)
                        return dbErr;
                }
            }

            // Reads the saved invoice back with all columns plus export, recurrence and parity
            // flags, limited to the client and the current fiscal year.
            tempDBMan.Table = TzTable.Invoice;
            tempDBMan.SelFlt = tempDBMan.SelFlt.All;
            tempDBMan.FrnFlt = tempDBMan.FrnFlt.Empty | TzInvoiceFrnFilter.NeedsExportBK | TzInvoiceFrnFilter.Flag_NeedsExport | TzInvoiceFrnFilter.InvoiceRecurrentID | TzInvoiceFrnFilter.Flag_HasParity;
            tempDBMan.Criteria.Add(TzInvoiceFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
            tempDBMan.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.Equal, transactionDBManager.lastInvoiceID);
            tempDBMan.SetParam(TzFieldParam.FiscalYearFilter, TZ_CI.FiscalYearID);

            query = null;
            dbErr = tempDBMan.dbSelect(out query);

            if (dbErr != TzCommandError.NoErr)
                return dbErr;

            // The transaction is read back only within the current fiscal year, so a transaction
            // in another year returns no row.
            tempDBMan.Table = TzTable.Transaction;
            tempDBMan.SelFlt = tempDBMan.SelFlt.All;
            tempDBMan.FrnFlt = tempDBMan.FrnFlt.Empty;
            tempDBMan.Criteria.Add(TzTransactionFilter.FiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
            tempDBMan.Criteria.Add(TzTransactionFilter.TransactionID, TzSQLOperator.Equal, transactionDBManager.lastInvoiceID);
            inTransactions = null;
            dbErr = tempDBMan.dbSelect(out inTransactions);
            if (dbErr != TzCommandError.NoErr)
                return dbErr;

            // All postings of the saved transaction, matched by transactionFID, are returned to
            // the caller.
            tempDBMan.Table = TzTable.Posting;
            tempDBMan.SelFlt = tempDBMan.SelFlt.All;
            tempDBMan.FrnFlt = tempDBMan.FrnFlt.Empty;
            tempDBMan.Criteria.Add(TzPostingFilter.TransactionFID, TzSQLOperator.Equal, transactionDBManager.lastInvoiceID);
            inPostings = null;
            dbErr = tempDBMan.dbSelect(out inPostings);
            if (dbErr != TzCommandError.NoErr)
                return dbErr;

            // Loads the number range recorded from transaction processing, or looks for ID -1 when
            // none was recorded.
            tempDBMan.Table = TzTable.NumRange;
            tempDBMan.SelFlt = tempDBMan.SelFlt.All;
            tempDBMan.Criteria.Add(TzNumRangeFilter.NumRangeID, TzSQLOperator.Equal, invoiceLastNumRangeFID);
            tempDBMan.Criteria.Add(TzNumRangeFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
            DataTable query2 = null;
            dbErr = tempDBMan.dbSelect(out query2);
            if (dbErr != TzCommandError.NoErr)
                return dbErr;

            // Adds the fiscal-year defaults straight to ds_out, alongside the tables added below.
            dbErr = OnAT.GetFiscalYearDefaults(TZ_CI, TZ_CI.ds_out);
            if (dbErr != TzCommandError.NoErr)
                return dbErr;

            DataTable userSettingsTable = new DataTable("UserSettings");
            // The single row is added before the columns exist; DataTable fills the new columns
            // with DBNull for that row, and the assignments below then set them.
            userSettingsTable.Rows.Add(userSettingsTable.NewRow());
            userSettingsTable.Columns.Add("lastTransactionFID", typeof(Guid));
            userSettingsTable.Columns.Add("previousTransactionFID", typeof(Guid));
            userSettingsTable.Columns.Add("lastInvoiceFID", typeof(Guid));
            userSettingsTable.Columns.Add("previousInvoiceFID", typeof(Guid));
            userSettingsTable.Columns.Add("isLastInsert", typeof(bool));

            userSettingsTable.Rows[0]["lastTransactionFID"] = transactionDBManager.lastTransactionID;
            userSettingsTable.Rows[0]["lastInvoiceFID"] = transactionDBManager.lastInvoiceID;

            // previousTransactionFID is given the invoice GUID as well, which matches because the
            // transaction ID was set equal to the invoice ID.
            userSettingsTable.Rows[0]["previousInvoiceFID"] = LastInvoiceID;
            userSettingsTable.Rows[0]["previousTransactionFID"] = LastInvoiceID;

            userSettingsTable.Rows[0]["isLastInsert"] = transactionDBManager.isLastInsert;

            // The currency rate table is returned only when the import recorded one.
            if (transactionDBManager.lastCurrencyRate != null)
                TZ_CI.AddOutTable(transactionDBManager.lastCurrencyRate);
            TZ_CI.AddOutTable(query, null, true);
            TZ_CI.AddOutTable(inTransactions, null, true);
            TZ_CI.AddOutTable(inPostings, null, true);
            TZ_CI.AddOutTable(userSettingsTable, null, true);
            TZ_CI.AddOutTable(query2, null, true);

            // dbErr is NoErr here, since every earlier failure has already returned.
            return dbErr;
        }


        /// <summary>
        /// Sets or clears the release flag on every listed invoice in a single update and refreshes
        /// their documents. It fails with InvoiceNotFound if any ID is unknown or any invoice has a
        /// person role other than 3.
        /// </summary>
        internal static TzCommandError bllReleaseInvoices(TzNetClient TZ_CI)
        {
            TzCommandError error = TzDataManager.CheckInputValues(TZ_CI, TzTable.Invoice, -1, TzFilter.EmptyFilter | TzInvoiceFilter.InvoiceID);
            if (error != TzCommandError.NoErr)
                return error;

            // Exactly one Settings row with a release column is required; its value applies to all
            // listed invoices.
            error = TzDataManager.CheckInputValues(TZ_CI, TzTable.Settings, 1, TzFilter.EmptyFilter | TzSettingsFilter.Release);
            if (error != TzCommandError.NoErr)
                return error;

            bool release = (bool)TZ_CI.ds_in.Tables["Settings"].Rows[0]["release"];
            // The cast throws if any invoiceID cell is DBNull or not a Guid.
            List<Guid> invoiceIDs = TZ_CI.ds_in.Tables["Invoice"].AsEnumerable().Select(dr => (Guid)dr["invoiceID"]).ToList();

            TzDBManager tempDBMan = new TzDBManager(TZ_CI, false, null);
            tempDBMan.Table = TzTable.Invoice;
            tempDBMan.SelFlt = tempDBMan.SelFlt.Empty | TzInvoiceFilter.InvoiceID | TzInvoiceFilter.PersonRoleFID;
            tempDBMan.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.In, invoiceIDs);

            DataTable select1;
            error = tempDBMan.dbSelect(out select1);

            if (error != TzCommandError.NoErr)
                return error;

            // A count mismatch means at least one listed ID has no stored invoice, and nothing is
            // updated in that case.
            if (invoiceIDs.Count != select1.Rows.Count)
                return TzCommandError.InvoiceNotFound;

            // All listed invoices must have person role 3. A single different role rejects the
            // whole batch with the same not-found error.
            if (select1.AsEnumerable().Any(dr => (int)dr["personRoleFID"] != 3))
                return TzCommandError.InvoiceNotFound;

            tempDBMan.Table = TzTable.Invoice;
            tempDBMan.DataRow[TzInvoiceFilter.ReleaseFlag].Value = release;
            // Releasing stores the current user as releaser; clearing the release stores -1. The
            // release date is set to the local time in both cases.
            tempDBMan.DataRow[TzInvoiceFilter.UserReleaseFID].Value = release ? TZ_CI.UserID : -1;
            tempDBMan.DataRow[TzInvoiceFilter.ReleaseDate].Value = DateTime.Now;
            tempDBMan.SelFlt = tempDBMan.SelFlt.Empty | TzInvoiceFilter.InvoiceFlag_HasDocument | TzInvoiceFilter.InvoiceNum | TzInvoiceFilter.InvoiceID;
            // UpdFlt limits the write to the three release columns, while SelFlt selects the
            // columns returned for the document refresh below.
            tempDBMan.UpdFlt = tempDBMan.UpdFlt.Empty | TzInvoiceFilter.ReleaseFlag | TzInvoiceFilter.UserReleaseFID | TzInvoiceFilter.ReleaseDate;
            tempDBMan.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.In, invoiceIDs);

            TzDataTable queryResult;
            error = tempDBMan.dbUpdate(out queryResult);
            if (error != TzCommandError.NoErr)
                return error;

            // The update must report one row per listed ID, or the command fails after the update
            // call.
            if (queryResult.Rows.Count != invoiceIDs.Count)
                return TzCommandError.InvoiceNotFound;


            int num;
            // Documents are refreshed only when the document check succeeds, and then only for
            // updated invoices flagged as having a document.
            if (OnTransactionFileManager.CheckDMS(TZ_CI, out num, null) == TzCommandError.NoErr)
            {
                foreach (TzDataRow item in queryResult.Rows)
                {
                    if (item[TzInvoiceFilter.InvoiceFlag_HasDocument].BooleanValue)
                    {
                        error = OnTransactionFileManager.UpdateInvoiceDocument(TZ_CI, item.Guid, item[TzInvoiceFilter.InvoiceNum].IntValue);
                        if (error != TzCommandError.NoErr)
                            return error;
                    }
                }
            }
            // error is NoErr here, as every failing step has already returned.
            return error;
        }

        #endregion
    }
}
