/*
 * Imports one source transaction row into the database and returns EOK or the first error code
 * met. It places the row in a fiscal-year range and a number array, reconciles deleted flags
 * between an invoice transaction and its invoice, stamps dates and authors, and gathers the
 * postings. It then picks a coincidence action (Insert, Update or UpdatePostings) from the
 * validation source and any matching stored transaction, checks closed-year and date rules, and
 * assigns a document number. The database writes run inside a save point that is committed
 * together with balanceManager only while err stays EOK and nothing throws. Along the way it
 * changes manager state that later calls read: the shared dbm query builder, the
 * replacement-number counters and maps, docNumbers.CurrNum, the new and changed counts,
 * mandalinkTransactionIDs, lastTransactionID and isLastInsert.
 */
namespace JalraRex
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using IxtaVik;

    partial class TzTransactionManager : TzBaseManager
    {
        /// <summary>
        /// row_Transaction.Tag must hold the source DataRow, which is used below as inv for invoice
        /// child rows, the docNum and isDeleted columns and the validation source. Returns before
        /// the save point is taken still leave earlier changes in place, such as row values,
        /// replacement-number entries, added warnings and a DeleteTransaction call.
        /// </summary>
        private TzCommandError ImportTransaction(TzDataRow row_Transaction)
        {
            // err starts as EOK and the finally block commits only while it is still EOK, so a
            // step that fails inside the try must leave a non-EOK value in err.
            TzCommandError err = TzCommandError.EOK;
            DataRow inv = row_Transaction.Tag as DataRow;
            DataRow dr_inv = null;
            TzDataRow row_invoice = null;

            // Set true only when a local import finds a stored invoice that has this transaction's
            // GUID. On insert its negation is passed as the last argument of
            // ImportInvoiceTransaction.
            bool addInvoice = false;
            Guid transactionGuid = row_Transaction.Guid;
            // Default target GUID. Later branches may replace it with the validation row ID, the
            // GUID of a stored invoice or transaction, a fresh GUID, or the incoming GUID when no
            // stored transaction has it.
            Guid newTransactionGuid = Guid.NewGuid();
            DateTime docDate = row_Transaction[TzTransactionFilter.tr07_DocDate].DateValue;

            // First throws InvalidOperationException when no entry covers docDate. Each range
            // includes dateBegin and excludes dateEnd, so a date equal to one entry's dateEnd
            // falls into the entry that begins on that date.
            FY y = allFiscalYears.First(f => (docDate >= f.dateBegin && docDate < f.dateEnd));

            int fyID = y.ID;
            // The year ID is written into the row before any checks, so FindTransaction and the
            // later insert or update both see it.
            row_Transaction[TzTransactionFilter.tr01_FiscalYearFID].Value = fyID;

            int numAgent = row_Transaction[TzTransactionFrnFilter.FRN_tr05_DocNumAgentFID].IntValue;
            // An unknown number agent ends the import at once, before any row value is changed.
            if (!dictNumbers.ContainsKey(numAgent)) return TzCommandError.SLIB_6048;
            // This array can be replaced later by another array of the same year when the row's
            // number lies outside its StartNum..StopNum range.
            TzTransactionNumberArray docNumbers = dictNumbers[numAgent];
            TzTransactionType ttype = (TzTransactionType)row_Transaction[TzTransactionFilter.tr02_TrType].IntValue;
            row_Transaction[TzTransactionFilter.tr07_DocDate].Value = docDate;
            DateTime dateEntered = row_Transaction[TzTransactionFilter.tr08_FirstModifyDate].DateTimeValue;
            DateTime dateModified = row_Transaction[TzTransactionFilter.tr09_LastModifyDate].DateTimeValue;
            // Used only in local mode at the numbering step, where a closed row with a valid
            // number ends the import with SLIB_6047.
            bool isClosed = row_Transaction[TzTransactionFrnFilter.FRN_tr15_IsClosed].BooleanValue;

            TzDataTable tbl_post = new TzDataTable(TzTable.Posting);

            TzDataRow row_updateTransaction = null;
            bool updateCurrNum = false;

            // Default action. It is replaced by the validation-source branch, by a match with a
            // stored transaction, or by the doc handling kind.
            TzCoincidenceAction coincidenceAction = TzCoincidenceAction.Insert;

            #region Error Mandalink

            // Local mandalink imports refuse a row only when both its doc date and its entry date
            // lie on or before parent's mandalink marks. A row with an old doc date but a later
            // entry date passes.
            if (isMandalinkActive && parent.IsLocal)
            {
                if (docDate <= parent.mandalinkDocDate && dateEntered <= parent.mandalinkModifyDate)
                    return TzCommandError.SLIB_602;
            }

            #endregion

            #region Change Invoice DocNum

            // An invoice transaction and its invoice can disagree about deletion. In that case the
            // deleted side is undeleted under a placeholder number and a warning is recorded, so
            // both sides are imported as live.
            if (ttype == TzTransactionType.Invoice)
            {
                // Without relTransactionInvoice the invoice row is loaded by GUID through
                // GetInvoice. Otherwise it is taken from inv's child rows through that relation.
                if (this.relTransactionInvoice == null)
                {
                    //DocOpen-Fehlerkorrektur
                    if (!GetInvoice(row_Transaction.Guid, out dr_inv))
                    {
                        return TzCommandError.SLIB_6012;
                    }
                }
                else
                {
                    DataRow[] drInvoices = inv.GetChildRows(relTransactionInvoice);
                    // No child invoice: in client-verify mode the stored transaction is deleted
                    // first, and SLIB_6012 is returned in both modes.
                    if (drInvoices.Length == 0)
                    {
                        if (parent.isClientVerify)
                        {
                            err = DeleteTransaction(row_Transaction.Guid);
                            if (err != TzCommandError.EOK) return err;
                        }
                        return TzCommandError.SLIB_6012;
                    }
                    // Only the first child invoice row is used.
                    dr_inv = drInvoices[0];
                }
                row_invoice = new TzDataRow(dr_inv);
                // Tag keeps the underlying DataRow on row_invoice for the code that later receives
                // this row.
                row_invoice.Tag = dr_inv;

                bool transactionIsDeleted = row_Transaction[TzTransactionFilter.tr11_IsDeleted].BooleanValue;
                bool invoiceIsDeleted = row_invoice[TzInvoiceFilter.IV26_IsDeleted].BooleanValue;

                // Transaction deleted, invoice live: the transaction takes a placeholder from
                // replaceDocNum, which moves down by one on each use, and replaceDocNums keeps the
                // real number with its array. For example, with replaceDocNum at -1 this row gets
                // -1 and the next such row gets -2.
                if (transactionIsDeleted && !invoiceIsDeleted)
                {
                    int docNum = (Int32)inv["docNum"];
                    int replacementNum = this.replaceDocNum;
                    this.replaceDocNum--;
                    // Dictionary.Add throws on a duplicate key. Keys stay distinct here only
                    // because the counter is decremented before the next use.
                    this.replaceDocNums.Add(replacementNum, new NumData() { num = docNum, numArray = docNumbers });
                    // The chained assignment writes the same placeholder to both the transaction
                    // row and the source row inv.
                    row_Transaction[TzTransactionFilter.tr05_DocNum].Value = inv["docNum"] = replacementNum;
                    row_Transaction[TzTransactionFilter.tr11_IsDeleted].Value = inv["isDeleted"] = false;
                    // The original doc number is kept on the invoice row in FRN_IV05_inv_no.
                    row_invoice[TzInvoiceFrnFilter.FRN_IV05_inv_no].Value = docNum;

                    err = this.AddError(transactionErrors, new TzWarningItem(TzCommandError.SLIB_6249, new TzDataRow(row_invoice, false)));
                    if (err != TzCommandError.EOK) return err;
                }
                else if (!transactionIsDeleted && invoiceIsDeleted)
                {
                    // Invoice deleted, transaction live: the invoice takes a placeholder from
                    // replaceInvoiceNum, recorded with the sales array for customers or the
                    // purchase array for suppliers. Any other person role stores a null array.
                    TzPersonRole ptype = (TzPersonRole)row_invoice[TzInvoiceFilter.IV03_inv_type].IntValue;
                    TzNumberArray docNumbers1 = null;
                    if (ptype == TzPersonRole.Customer)
                    {
                        docNumbers1 = salesInvoiceNumbers;
                    }
                    else if (ptype == TzPersonRole.Supplier)
                    {
                        docNumbers1 = purchaseInvoiceNumbers;
                    }
                    int invNum = (int)dr_inv["invoiceNum"];
                    int replacementNum = this.replaceInvoiceNum;
                    this.replaceInvoiceNum--;
                    this.replaceInvoiceNums.Add(replacementNum, new NumData() { num = invNum, numArray = docNumbers1 });
                    row_invoice[TzInvoiceFilter.IV08_InvoiceNum].Value = dr_inv["invoiceNum"] = replacementNum;
                    row_invoice[TzInvoiceFilter.IV26_IsDeleted].Value = dr_inv["isDeleted"] = false;
                    // The invoice's original number is kept on the transaction row in
                    // FRN_tr06_DocNum.
                    row_Transaction[TzTransactionFrnFilter.FRN_tr06_DocNum].Value = invNum;

                    err = this.AddError(transactionErrors, new TzWarningItem(TzCommandError.SLIB_6245, new TzDataRow(row_Transaction, false)));
                    if (err != TzCommandError.EOK) return err;
                }
            }

            #endregion

            //ClosedPosting Handling
            if (parent.docHandlingKind == TzDocHandlingKind.CP_INSERT)
            {
                // CP_INSERT forces -1, which makes addDocNum true and keeps isNew false below, so
                // no stored match is looked up.
                row_Transaction[TzTransactionFilter.tr05_DocNum].Value = -1;
            }

            int int_DocNum = row_Transaction[TzTransactionFilter.tr05_DocNum].IntValue;
            // Zero or a negative number means the row brings no usable number and needs one from
            // docNumbers.
            bool addDocNum = int_DocNum <= 0;

            // Local imports stamp the current time as both entry and modify date. Other imports
            // re-read the row's own values and write them back.
            if (parent.IsLocal)
            {
                dateEntered = DateTime.Now;
                dateModified = DateTime.Now;
            }
            else
            {
                dateEntered = row_Transaction[TzTransactionFilter.tr08_FirstModifyDate].DateTimeValue;
                dateModified = row_Transaction[TzTransactionFilter.tr09_LastModifyDate].DateTimeValue;
            }
            row_Transaction[TzTransactionFilter.tr08_FirstModifyDate].Value = dateEntered;
            row_Transaction[TzTransactionFilter.tr09_LastModifyDate].Value = dateModified;

            if (parent.IsLocal)
            {
                // A local import records the current user as author.
                row_Transaction[TzTransactionFilter.tr03_AuthorOfKind].Value = parent.userID;
            }
            else
            {
                // Remote author IDs are mapped through parent.FindID on the Person table. An ID of
                // -1, or one that does not map, falls back to the current user.
                int cID_Author = row_Transaction[TzTransactionFilter.tr03_AuthorOfKind].IntValue;
                int tz_Author = -1;

                if (cID_Author == -1)
                {
                    tz_Author = parent.userID;
                }
                else
                {
                    parent.FindID(TzTable.Person, cID_Author, ref tz_Author);
                    if (tz_Author == -1) tz_Author = parent.userID;
                }
                row_Transaction[TzTransactionFilter.tr03_AuthorOfKind].Value = tz_Author;
            }

            if (parent.IsLocal)
            {
                row_Transaction[TzTransactionFilter.tr04_AuthorOfLastModify].Value = parent.userID;
            }
            else
            {
                // Same mapping as for the author, applied to the last-modify author.
                int cID_LastModifyAuthor = row_Transaction[TzTransactionFilter.tr04_AuthorOfLastModify].IntValue;
                int tz_LastModifyAuthor = -1;

                if (cID_LastModifyAuthor == -1)
                {
                    tz_LastModifyAuthor = parent.userID;
                }
                else
                {
                    parent.FindID(TzTable.Person, cID_LastModifyAuthor, ref tz_LastModifyAuthor);
                    if (tz_LastModifyAuthor == -1) tz_LastModifyAuthor = parent.userID;
                }
                row_Transaction[TzTransactionFilter.tr04_AuthorOfLastModify].Value = tz_LastModifyAuthor;
            }

            // A ClientVerify source reads the postings stored for the validation row and always
            // ends as UpdatePostings against that row. Every other source collects the
            // transaction's postings and may search for a stored transaction to match.
            switch (TzPreValidator.GetValidationSource(inv))
            {
                case TzValidatedFrom.ClientVerify:
                    {
                        coincidenceAction = TzCoincidenceAction.UpdatePostings;
                        Guid validationRowID = (Guid)inv["validationRowID"];

                        // dbm is one query builder shared by every query in this method. Each
                        // query sets Table, SelFlt and Criteria before it selects, counts or
                        // updates.
                        dbm.Table = TzTable.Posting;
                        dbm.SelFlt = dbm.SelFlt.All;
                        dbm.Criteria.Add(TzPostingFilter.PO01_TransactionFID, TzSQLOperator.Equal, validationRowID);
                        dbm.Order.Add(TzPostingFilter.PO21_PostingNumber);
                        err = dbm.dbSelect(out tbl_post);
                        if (err != TzCommandError.EOK) return err;

                        // The stored validation row's GUID becomes the target of the later write.
                        newTransactionGuid = validationRowID;
                    }
                    break;
                default:
                    {
                        DataRow[] drs_post = GetPostings(transactionGuid);

                        bool wereCollected = false;
                        bool hasColPostNumber = false;
                        int colPostNumber = 0;

                        // Remote rows keep their posting numbers, and wereCollected marks any
                        // break from 1,2,3… For example, numbers 1,3,2 set it at the second row,
                        // since 2 ≠ 3. Local rows are simply renumbered in their current order.
                        foreach (DataRow dr_post in drs_post)
                        {
                            TzDataRow row_updPosting = new TzDataRow(dr_post);

                            if (!parent.IsLocal)
                            {
                                int rowPostNumber = row_updPosting[TzPostingFilter.PO21_PostingNumber].IntValue;

                                // Becomes true once any positive posting number is seen. If all
                                // numbers are zero, the rows keep their order and are only
                                // renumbered.
                                if (!hasColPostNumber && rowPostNumber > 0)
                                {
                                    hasColPostNumber = true;
                                }

                                if (++colPostNumber != rowPostNumber)//also wrong when 0 might be missing
                                {
                                    wereCollected = true;
                                }
                            }
                            else
                            {
                                row_updPosting[TzPostingFilter.PO21_PostingNumber].Value = ++colPostNumber;
                            }
                            tbl_post.Rows.Add(row_updPosting);
                        }

                        if (wereCollected)
                        {
                            if (hasColPostNumber)
                            {
                                // postingComparer orders the rows only when real numbers exist,
                                // and the loop then numbers them 1..n. For example, incoming
                                // numbers 2,1 are sorted and stored as 1,2.
                                tbl_post.Rows.Sort(postingComparer);
                            }
                            colPostNumber = 0;

                            foreach (TzDataRow item in tbl_post.Rows)
                            {
                                item[TzPostingFilter.PO21_PostingNumber].Value = ++colPostNumber;
                            }
                        }

                        // isNew means the row explicitly carries -1 outside CP_INSERT. The match
                        // search below runs for positive numbers or isNew. Zero and other negative
                        // numbers skip it and stay Insert.
                        bool isNew = int_DocNum == -1 && parent.docHandlingKind != TzDocHandlingKind.CP_INSERT;

                        if (!addDocNum || isNew)
                        {
                            // A local import looks for a stored transaction with the same GUID
                            // through parent.FindData.
                            if (parent.IsLocal)
                            {
                                DataTable tbl_Transactions = null;
                                err = parent.FindData
                                (
                                    ref tbl_Transactions,
                                    TzTable.Transaction,
                                    TzTransactionFrnFilter.AllFilter,
                                    new TzCriteria(TzTransactionFilter.GUID, TzSQLOperator.Equal, transactionGuid)
                                );

                                // Found: its number goes into FRN_tr01_Closed_DocNum. A live
                                // stored row becomes an Update. A deleted stored row becomes an
                                // Update when the linked invoice is live, fails when the invoice
                                // is also deleted, and stays Insert when there is no invoice.
                                if (tbl_Transactions.Rows.Count > 0)
                                {
                                    //"Closed" transaction in database for posting TransactionFID
                                    TzDataRow row_closedTransaction = new TzDataRow(tbl_Transactions.Rows[0]);

                                    int int_Closed_DocNum = row_closedTransaction[TzTransactionFilter.tr05_DocNum].IntValue;
                                    row_Transaction[TzTransactionFrnFilter.FRN_tr01_Closed_DocNum].Value = int_Closed_DocNum;

                                    if (row_closedTransaction[TzTransactionFilter.tr11_IsDeleted].BooleanValue)
                                    {
                                        if (row_invoice != null)
                                        {
                                            if (!row_invoice[TzInvoiceFilter.IV26_IsDeleted].BooleanValue)
                                            {
                                                // Invoice ist not deleted but the update-transaction
                                                coincidenceAction = TzCoincidenceAction.Update;
                                                row_updateTransaction = row_closedTransaction;
                                            }
                                            else
                                            {
                                                return TzCommandError.SLIB_6068;//TransactionIsDeleted->DuplicatedDocument
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // if the Transaction is not deleted, 
                                        // the new Transaction will be act like an update
                                        coincidenceAction = TzCoincidenceAction.Update;
                                        row_updateTransaction = row_closedTransaction;
                                    }
                                }
                                else if (ttype == TzTransactionType.Invoice)
                                {
                                    // No stored transaction for an invoice: the Invoice table is
                                    // searched by the same GUID, with dates from parent.DateBegin
                                    // onward. A hit reuses that GUID and sets addInvoice.
                                    dbm.Table = TzTable.Invoice;
                                    dbm.SelFlt = dbm.SelFlt.Empty | TzInvoiceFilter.GUID;
                                    dbm.Criteria.Add(TzInvoiceFilter.GUID, TzSQLOperator.Equal, transactionGuid);
                                    dbm.Criteria.Add(TzInvoiceFilter.IV13_date, TzSQLOperator.GreaterThanOrEqual, parent.DateBegin);

                                    TzDataTable tbl_invoices = null;
                                    err = dbm.dbSelect(out tbl_invoices);
                                    if (err != TzCommandError.EOK) return err;

                                    if (tbl_invoices.Rows.Count > 0)
                                    {
                                        newTransactionGuid = tbl_invoices.Rows[0].Guid;
                                        addInvoice = true;
                                    }
                                }
                            }
                            else if (parent.isClientVerify)
                            {
                                // Client verify matches a stored transaction by GUID and always
                                // updates it.
                                dbm.Table = TzTable.Transaction;
                                dbm.SelFlt = dbm.SelFlt.All;
                                dbm.Criteria.Add(TzTransactionFilter.GUID, TzSQLOperator.Equal, transactionGuid);

                                TzDataTable tbl_tmp = null;
                                err = dbm.dbSelect(out tbl_tmp);
                                if (err != TzCommandError.EOK) return err;

                                if (tbl_tmp.Rows.Count > 0)
                                {
                                    row_updateTransaction = tbl_tmp.Rows[0];
                                    newTransactionGuid = row_updateTransaction.Guid;
                                    coincidenceAction = TzCoincidenceAction.Update;
                                }
                            }
                            else
                            {
                                // Remote, not client verify: a deleted incoming transaction with a
                                // live invoice only records error SLIB_6246 and leaves
                                // row_updateTransaction null, so no handling kind applies.
                                if (row_Transaction[TzTransactionFilter.tr11_IsDeleted].BooleanValue)
                                {
                                    if (row_invoice != null &&
                                        !row_invoice[TzInvoiceFilter.IV26_IsDeleted].BooleanValue)
                                    {
                                        err = AddError(transactionErrors, new TzErrorItem(TzCommandError.SLIB_6246, row_Transaction));
                                        if (err != TzCommandError.EOK) return err;
                                    }
                                }
                                else if (isNew && row_invoice != null)
                                {
                                    // A new invoice transaction is matched through FindInvoice.
                                    // The match is used only if it is stored, not deleted and of
                                    // the same type, and then its doc number is copied onto the
                                    // incoming row.
                                    TzDataRow row_invTransaction = null;
                                    err = this.FindInvoice(row_invoice, ref row_invTransaction);
                                    if (err != TzCommandError.EOK) return err;

                                    if (row_invTransaction != null)
                                    {
                                        dbm.Table = TzTable.Transaction;
                                        dbm.SelFlt = dbm.SelFlt.All;
                                        dbm.Criteria.Add(TzTransactionFilter.GUID, TzSQLOperator.Equal, row_invTransaction.Guid);
                                        dbm.Criteria.Add(TzTransactionFilter.tr11_IsDeleted, TzSQLOperator.Equal, false);
                                        dbm.Criteria.Add(TzTransactionFilter.tr02_TrType, TzSQLOperator.Equal, (int)ttype);

                                        TzDataTable tbl_tmp = null;
                                        err = dbm.dbSelect(out tbl_tmp);
                                        if (err != TzCommandError.EOK) return err;

                                        if (tbl_tmp.Rows.Count > 0)
                                        {
                                            row_updateTransaction = new TzDataRow(tbl_tmp.Rows[0], false);
                                            int_DocNum = row_updateTransaction[TzTransactionFilter.tr05_DocNum].IntValue;
                                            row_Transaction[TzTransactionFilter.tr05_DocNum].Value = int_DocNum;
                                        }
                                    }
                                }
                                else
                                {
                                    // All other remote rows are matched by FindTransaction within
                                    // this fiscal-year ID.
                                    err = FindTransaction(row_Transaction, fyID, ref row_updateTransaction);
                                    if (err != TzCommandError.EOK) return err;
                                }

                                // With a match, parent.docHandlingKind decides the action. When
                                // mandalink is active, GUIDs still listed in
                                // mandalinkTransactionIDs are overwritten and all others are
                                // inserted anew. Protection refuses the import, and unlisted kinds
                                // keep the action already set.
                                if (row_updateTransaction != null)
                                {
                                    TzDocHandlingKind docHandlingKind = parent.docHandlingKind;
                                    if (isMandalinkActive)
                                    {
                                        if (mandalinkTransactionIDs.Contains(row_updateTransaction.Guid))
                                            docHandlingKind = TzDocHandlingKind.Overwrite;
                                        else
                                            docHandlingKind = TzDocHandlingKind.OP_INSERT;
                                    }

                                    switch (docHandlingKind)
                                    {
                                        case TzDocHandlingKind.OP_INSERT:
                                            coincidenceAction = TzCoincidenceAction.Insert;
                                            newTransactionGuid = Guid.NewGuid();
                                            // OP_INSERT keeps the stored row and inserts the
                                            // incoming one under a fresh GUID, so it also needs a
                                            // new number.
                                            addDocNum = true;
                                            break;
                                        case TzDocHandlingKind.Overwrite:
                                            coincidenceAction = TzCoincidenceAction.Update;
                                            newTransactionGuid = row_updateTransaction.Guid;
                                            break;
                                        case TzDocHandlingKind.UpdatePostings:
                                            coincidenceAction = TzCoincidenceAction.UpdatePostings;
                                            newTransactionGuid = row_updateTransaction.Guid;
                                            break;
                                        case TzDocHandlingKind.Protection:
                                            return TzCommandError.SLIB_6032;
                                        default:
                                            break;
                                    }

                                    // When no postings were collected and the client is not new,
                                    // the matched row's stored postings are loaded, so the count
                                    // check below sees rows.
                                    if (!parent.IsNewClient && tbl_post.Rows.Count == 0)
                                    {
                                        dbm.Table = TzTable.Posting;
                                        dbm.SelFlt = dbm.SelFlt.All;
                                        dbm.Criteria.Add(TzPostingFilter.PO01_TransactionFID, TzSQLOperator.Equal, row_updateTransaction.Guid);
                                        err = dbm.dbSelect(out tbl_post);
                                        if (err != TzCommandError.EOK) return err;
                                    }
                                }
                            }
                        }
                        break;
                    }
            }

            // Postings in state DeletedRow are not counted. Fewer than two remaining postings fail
            // with SLIB_6004.
            int cnt_post = tbl_post.Rows.Cast<TzDataRow>().Count((dr) => dr[TzPostingFilter.PO08_State].IntValue != (int)TzPostingState.DeletedRow);

            if (cnt_post < 2) return TzCommandError.SLIB_6004;

            // A voucher with three or more live postings is stored as Composite. Exactly two
            // postings keep it a Voucher.
            if (ttype == TzTransactionType.Voucher && cnt_post > 2)
            {
                ttype = TzTransactionType.Composite;
            }

            row_Transaction[TzTransactionFilter.tr02_TrType].Value = (int)ttype;

            // An invoice without a pay method, outside UpdatePostings, should have its first
            // posting on one of the party's open-item accounts with the invoice amount. This block
            // finds such a posting and moves it to the front.
            if (row_invoice != null)
            {
                if (row_invoice[TzInvoiceFilter.IV25_PayMethodFID].IntValue == -1 &&
                    coincidenceAction != TzCoincidenceAction.UpdatePostings)
                {
                    // The source clearing-method ID is read from IV05_inv_no and mapped into the
                    // ObbenixPayMethod table. -1 means no mapping was found.
                    int int_cID_ClearingMethod = row_invoice[TzInvoiceFilter.IV05_inv_no].IntValue;
                    int int_tz_ClearingMethod = -1;
                    parent.FindID
                    (
                        TzTable.ObbenixPayMethod,
                        int_cID_ClearingMethod,
                        ref int_tz_ClearingMethod
                    );

                    int cmb_tz_AccountKind = -1;
                    TzDataRow row_ObbenixPayMethod = null;

                    #region Search Position of ClearingAccount

                    // cmb_tz_AccountKind stays -1 when the mapping or the row lookup fails. In
                    // that case the comparison below treats any mapped first-posting account as
                    // different.
                    if (int_tz_ClearingMethod != -1)
                    {
                        //Search Position of ClearingAccount
                        row_ObbenixPayMethod = parent.FindRow
                        (
                            TzTable.ObbenixPayMethod,
                            TzPayMethodFilter.TP_PayMethod,
                            int_tz_ClearingMethod,
                            true
                        );

                        if (row_ObbenixPayMethod != null)
                        {
                            cmb_tz_AccountKind = row_ObbenixPayMethod[TzPayMethodFilter.AC_AccountFID].IntValue;
                        }
                    }

                    #endregion

                    // Rows[0] exists because at least two postings were counted above.
                    int td_PostAccount_tz_FID = tbl_post.Rows[0][TzPostingFilter.PO03_AccountFID].IntValue;
                    int gl_PostAccount_tz_FID = -1;
                    if (!parent.FindID(TzTable.Account, td_PostAccount_tz_FID, ref gl_PostAccount_tz_FID))
                    {
                        return TzCommandError.SLIB_6006;
                    }
                    // When the first posting already sits on the clearing account, the posting
                    // order is left as it is.
                    if (gl_PostAccount_tz_FID != cmb_tz_AccountKind)
                    {//PaymentAccount <> ClearingAccount

                        // Absolute values make the sign irrelevant, so an invoice of -100 matches
                        // a posting of 100.
                        decimal invoiceAmount = Math.Abs(row_invoice[TzInvoiceFilter.IV15_InvAmount].DecimalValue);
                        TzPersonRole invoicePersonRole = (TzPersonRole)row_invoice[TzInvoiceFilter.IV03_inv_type].IntValue;
                        int li_PartyFID = row_invoice[TzInvoiceFilter.IV02_cli_no].IntValue;
                        int cmbe_tz_Party = -1;
                        if (!parent.FindID(TzTable.Parties, li_PartyFID, ref cmbe_tz_Party))
                        {
                            return TzCommandError.SLIB_6207;
                        }

                        // Selects this client's pay methods for the party and for an account type
                        // equal to the invoice's person role. Their distinct account FIDs are then
                        // collected in lst_TPs.
                        TzDataTable tbl_openitems = null;
                        dbm.Table = TzTable.ObbenixPayMethod;
                        dbm.SelFlt = dbm.SelFlt.Empty | TzPayMethodFilter.AC_AccountFID | TzPayMethodFilter.TP_PayMethod;
                        dbm.Criteria.Add(TzPayMethodFrnFilter.FRN_TP_Owner, TzSQLOperator.Equal, parent.clientID);
                        dbm.Criteria.Add(TzPayMethodFilter.PA02_FID, TzSQLOperator.Equal, cmbe_tz_Party);
                        dbm.Criteria.Add(TzPayMethodFilter.TP05_AccountType, TzSQLOperator.Equal, (int)invoicePersonRole);
                        err = dbm.dbSelect(out tbl_openitems);
                        if (err != TzCommandError.EOK) return err;

                        if (tbl_openitems.Rows.Count > 0)
                        {
                            List<int> lst_TPs = new List<int>();
                            foreach (var item in tbl_openitems.Rows)
                            {
                                int tz_TPFID = ((TzDataRow)item)[TzPayMethodFilter.AC_AccountFID].IntValue;
                                if (!lst_TPs.Contains(tz_TPFID))
                                {
                                    lst_TPs.Add(tz_TPFID);
                                }
                            }

                            // Postings are scanned in order. The first one whose mapped account is
                            // in lst_TPs and whose amount equals the invoice amount is moved to
                            // index 0 with warning SLIB_6250. If no posting matches, error
                            // SLIB_6251 is added at the last row and the import continues.
                            for (int i1 = 0; i1 < tbl_post.Rows.Count; i1++)
                            {
                                TzDataRow row_Post = tbl_post.Rows[i1];
                                decimal invoicePostAmount = Math.Abs(row_Post[TzPostingFilter.PO09_AccountCurrencyAmount].DecimalValue);
                                td_PostAccount_tz_FID = tbl_post.Rows[i1][TzPostingFilter.PO03_AccountFID].IntValue;
                                gl_PostAccount_tz_FID = -1;
                                if (!parent.FindID(TzTable.Account, td_PostAccount_tz_FID, ref gl_PostAccount_tz_FID))
                                {
                                    return TzCommandError.SLIB_6006;
                                }

                                if (lst_TPs.Contains(gl_PostAccount_tz_FID) && invoiceAmount == invoicePostAmount)
                                {
                                    // A match at index 0 is already in place, so there is nothing
                                    // to move and no warning.
                                    if (i1 == 0) break; //the first in the collection is okay

                                    // RemoveAt followed by Insert keeps the row count. The loop
                                    // breaks right after, so the shifted indices are never read.
                                    tbl_post.Rows.RemoveAt(i1);//find the used one and sort
                                    tbl_post.Rows.Insert(0, row_Post);

                                    err = this.AddError(new TzWarningItem(TzCommandError.SLIB_6250, row_invoice, null));

                                    if (err != TzCommandError.EOK) return err;
                                    break;
                                }
                                else if (i1 == tbl_post.Rows.Count - 1)
                                {
                                    err = this.AddError(new TzErrorItem(TzCommandError.SLIB_6251, row_invoice));
                                    if (err != TzCommandError.EOK) return err;
                                }
                            }
                        }
                    }
                }
            }
            // Closed-year and date-range rules apply only to Insert and Update, and are skipped
            // for new clients and client verify.
            if (coincidenceAction == TzCoincidenceAction.Insert ||
               coincidenceAction == TzCoincidenceAction.Update)
            {
                if (!parent.IsNewClient && !parent.isClientVerify)
                {
                    // Closed year: a local import continues only if the row is not read-only, the
                    // BookClosedFY change access holds and allowBookClosedFY is set. A remote
                    // import is always refused.
                    if (y.row[TzFiscalYearFilter.FY29_CloseYear].BooleanValue)
                    {
                        if (parent.IsLocal)
                        {
                            if (row_Transaction[TzTransactionFrnFilter.FRN_tr14_IsReadOnly].BooleanValue || !TZ_CI.SAR.Access(TzAccessArea.BookClosedFY, TzAccessMethod.Change) || !allowBookClosedFY)
                            {
                                return TzCommandError.SLIB_1507;
                            }
                        }
                        else
                        {
                            return TzCommandError.SLIB_1507;
                        }
                    }

                    // On update, the stored row's own year is checked too, so a row cannot be
                    // moved out of a closed year. FirstOrDefault is used here, so a stored date
                    // outside every range skips this check.
                    if (coincidenceAction == TzCoincidenceAction.Update &&
                        row_updateTransaction != null)
                    {
                        DateTime transactionDocDate = row_updateTransaction[TzTransactionFilter.tr07_DocDate].DateValue;
                        FY trY = allFiscalYears.FirstOrDefault(f => (transactionDocDate >= f.dateBegin && transactionDocDate < f.dateEnd));
                        if (trY != null && trY.row[TzFiscalYearFilter.FY29_CloseYear].BooleanValue)
                        {
                            if (parent.IsLocal)
                            {
                                if (row_Transaction[TzTransactionFrnFilter.FRN_tr14_IsReadOnly].BooleanValue || !TZ_CI.SAR.Access(TzAccessArea.BookClosedFY, TzAccessMethod.Change) || !allowBookClosedFY)
                                {
                                    return TzCommandError.SLIB_1507;
                                }
                            }
                            else
                            {
                                return TzCommandError.SLIB_1507;
                            }
                        }
                    }
                    //Date valid?
                    if (docDate < y.docDateBegin || docDate >= y.docDateEnd)
                    {
                        // docDate must lie from docDateBegin up to, but not including, docDateEnd.
                        // Outside that range a local import continues only for a non-read-only row
                        // with BookClosedFY change access, and a remote import fails with
                        // SLIB_6018.
                        if (parent.IsLocal)
                        {
                            if (row_Transaction[TzTransactionFrnFilter.FRN_tr14_IsReadOnly].BooleanValue) return TzCommandError.SLIB_6018;
                            if (!TZ_CI.SAR.Access(TzAccessArea.BookClosedFY, TzAccessMethod.Change)) return TzCommandError.SLIB_6018;
                        }
                        else
                        {
                            return TzCommandError.SLIB_6018;
                        }
                    }
                }

                // Numbering runs for live rows that are inserted, or whose number differs from a
                // positive closed doc number.
                if (!row_Transaction[TzTransactionFilter.tr11_IsDeleted].BooleanValue)
                {
                    if (coincidenceAction == TzCoincidenceAction.Insert ||
                        (row_Transaction[TzTransactionFrnFilter.FRN_tr01_Closed_DocNum].IntValue > 0 && int_DocNum != row_Transaction[TzTransactionFrnFilter.FRN_tr01_Closed_DocNum].IntValue)
                       )
                    {
                        // int.MaxValue is treated as no number, the same as -1.
                        if (int_DocNum == int.MaxValue) int_DocNum = -1;

                        //find auf der aktuellen liste
                        if (int_DocNum > 0)
                        {
                            // A number outside the current array selects another array of the same
                            // year. The loop stops at the first array starting above the number
                            // and keeps the one before it. With arrays starting at 1, 1000 and
                            // 5000, the number 1200 picks the array starting at 1000.
                            if (int_DocNum > docNumbers.StopNum || int_DocNum < docNumbers.StartNum)
                            {
                                //sonst neue Zahlenkreis suchen
                                List<TzTransactionNumberArray> numArrays = fyNumbers[y.ID];
                                for (int i = 0; i < numArrays.Count; i++)
                                {
                                    TzTransactionNumberArray ntxArr = numArrays[i];
                                    if (ntxArr.StartNum > int_DocNum) break;
                                    docNumbers = ntxArr;
                                }
                            }
                        }

                        // The number is valid only if it is positive and docNumbers.Contains
                        // accepts it.
                        bool valNum = int_DocNum > 0 && docNumbers.Contains(int_DocNum);

                        // A local closed row with a valid number is not written. Instead a "Num"
                        // table in TZ_CI.ds_out receives CurrNum, the row's number and the value
                        // of docNumbers.Add, which is lowered to the closed doc number on an
                        // update when that is smaller. The method then returns SLIB_6047.
                        if (parent.IsLocal && isClosed && valNum)
                        {
                            int newNum = docNumbers.Add(int_DocNum);

                            int closedDocNumber = row_Transaction[TzTransactionFrnFilter.FRN_tr01_Closed_DocNum].IntValue;
                            if (closedDocNumber > 0 && coincidenceAction == TzCoincidenceAction.Update && closedDocNumber < newNum)
                            {
                                newNum = closedDocNumber;
                            }

                            DataTable tbl_error = TZ_CI.ds_out.Tables.Add("Num");
                            tbl_error.Columns.Add("currNum", typeof(int));
                            tbl_error.Columns.Add("docNum", typeof(int));
                            tbl_error.Columns.Add("docNumNew", typeof(int));
                            DataRow row_error = tbl_error.NewRow();
                            row_error["currNum"] = docNumbers.CurrNum;
                            row_error["docNum"] = int_DocNum;
                            row_error["docNumNew"] = newNum;
                            tbl_error.Rows.Add(row_error);
                            return TzCommandError.SLIB_6047;
                        }

                        // A row without a number, or with a valid one, advances CurrNum after
                        // success, and the incoming number is stored as the closed doc number. A
                        // row without a number takes CurrNum. A local invalid number advances
                        // CurrNum only if it lies within StartNum..StopNum.
                        if (addDocNum || valNum)
                        {
                            updateCurrNum = true;
                            row_Transaction[TzTransactionFrnFilter.FRN_tr01_Closed_DocNum].Value = int_DocNum;
                            if (addDocNum)
                            {
                                int_DocNum = docNumbers.CurrNum;
                            }
                        }
                        else if (parent.IsLocal)
                        {
                            updateCurrNum = int_DocNum >= docNumbers.StartNum && int_DocNum <= docNumbers.StopNum;
                        }
                        else if (int_DocNum == -1)
                        {
                            updateCurrNum = true;
                            int_DocNum = docNumbers.CurrNum;
                        }

                        // The stored doc number is the value docNumbers.Add returns for the chosen
                        // number.
                        row_Transaction[TzTransactionFilter.tr05_DocNum].Value = docNumbers.Add(int_DocNum);

                        // Remote rows with a valid number get warning SLIB_6036.
                        if (valNum && !parent.IsLocal)//if posting with then use next document-number in the TZ und show warning
                        {
                            AddError(transactionErrors, new TzWarningItem(TzCommandError.SLIB_6036, (row_Transaction)));
                        }
                    }
                }
            }

            #region [import]

            bool importFailed = false;
            try
            {
                // Every return inside this try passes through finally. A non-EOK err rolls back to
                // transactionPoint, and EOK commits it together with balanceManager.
                parent.SavePoint(transactionPoint);

                // Cleared before the writes, so the Commit in finally applies the balance changes
                // gathered by this import.
                balanceManager.Clear();

                switch (coincidenceAction)
                {
                    case TzCoincidenceAction.Insert:
                        {
                            // An insert keeps the incoming GUID when no stored transaction has it.
                            // Otherwise the GUID chosen earlier is used, for example a fresh one
                            // after OP_INSERT.
                            if (transactionGuid != Guid.Empty)
                            {
                                this.dbm.Table = TzTable.Transaction;
                                this.dbm.Criteria.Add(TzTransactionFilter.GUID, TzSQLOperator.Equal, transactionGuid);
                                int cnt;
                                err = this.dbm.dbCount(out cnt);
                                if (err != TzCommandError.EOK) return err;

                                if (cnt == 0) newTransactionGuid = transactionGuid;
                            }

                            // Postings are written before the transaction row, under the same
                            // target GUID.
                            err = ImportPostings(row_Transaction, newTransactionGuid, tbl_post);
                            if (err != TzCommandError.EOK) return err;

                            // A new TzDataRow built from the incoming row is inserted under the
                            // target GUID. row_Transaction itself receives that GUID only after
                            // the type-specific step succeeds.
                            this.dbm.DataRow = new TzDataRow(row_Transaction, false);
                            this.dbm.DataRow.Guid = newTransactionGuid;
                            err = this.dbm.dbInsertWithID();
                            if (err != TzCommandError.EOK) return err;

                            // Local vouchers and composites need Add access: on CompiledPostings
                            // when DocNumKindFID is 3, on Voucher otherwise. Invoices and payments
                            // go to their own importers, and payment errors are ignored in remote
                            // mode. Any other type fails with SLIB_6020.
                            switch (ttype)
                            {
                                case TzTransactionType.Voucher:
                                case TzTransactionType.Composite:
                                    if (parent.IsLocal)
                                    {
                                        if (row_Transaction[TzTransactionFrnFilter.FRN_tr09_DocNumKindFID].IntValue == 3)
                                        {
                                            if (!TZ_CI.Access(TzAccessArea.CompiledPostings, TzAccessMethod.Add))
                                            {
                                                return TzCommandError.SON_312;
                                            }
                                        }
                                        else
                                        {
                                            if (!TZ_CI.Access(TzAccessArea.Voucher, TzAccessMethod.Add))
                                            {
                                                return TzCommandError.SON_312;
                                            }
                                        }
                                    }
                                    break;
                                case TzTransactionType.Invoice:
                                    // The last argument is true unless a local import found a
                                    // stored invoice with this GUID.
                                    err = ImportInvoiceTransaction(row_Transaction, row_invoice, tbl_post, newTransactionGuid, !addInvoice);
                                    if (err != TzCommandError.EOK) return err;
                                    break;
                                case TzTransactionType.Payment:
                                    err = ImportPaymentTransaction(row_Transaction, newTransactionGuid, true, tbl_post);
                                    if (err != TzCommandError.EOK)
                                    {
                                        if (parent.IsLocal) { return err; } else { err = TzCommandError.EOK; }
                                    }
                                    break;
                                default: return TzCommandError.SLIB_6020;
                            }

                            row_Transaction.Guid = newTransactionGuid;
                            break;
                        }
                    case TzCoincidenceAction.Update:
                        {
                            // Every path that chooses Update also sets row_updateTransaction, so
                            // its GUID is the target here.
                            newTransactionGuid = row_updateTransaction.Guid;

                            // A deleted copy of the stored row is created first, except for client
                            // verify, mandalink, an already deleted stored row, or an equal
                            // first-modify date. The last case means the same entry sent again
                            // produces no copy.
                            if (!parent.isClientVerify && !isMandalinkActive &&
                                !row_updateTransaction[TzTransactionFilter.tr11_IsDeleted].BooleanValue &&
                                row_updateTransaction[TzTransactionFilter.tr08_FirstModifyDate].DateTimeValue != row_Transaction[TzTransactionFilter.tr08_FirstModifyDate].DateTimeValue)
                            {
                                err = this.CreateDeletedCopyTransaction(row_updateTransaction.Guid);
                                if (err != TzCommandError.EOK) return err;
                            }
                            // The stored postings of the matched row are removed, and then the
                            // collected postings are written under the same GUID.
                            err = DeletePostings(row_updateTransaction, true);
                            if (err != TzCommandError.EOK) return err;

                            err = ImportPostings(row_Transaction, newTransactionGuid, tbl_post);
                            if (err != TzCommandError.EOK) return err;

                            switch (ttype)
                            {
                                case TzTransactionType.Voucher:
                                case TzTransactionType.Composite:
                                    if (parent.IsLocal)
                                    {

                                        if (row_Transaction[TzTransactionFrnFilter.FRN_tr09_DocNumKindFID].IntValue == 3)
                                        {
                                            if (!TZ_CI.Access(TzAccessArea.CompiledPostings, TzAccessMethod.Change))
                                            {
                                                return TzCommandError.SON_312;
                                            }
                                        }
                                        else
                                        {
                                            if (!TZ_CI.Access(TzAccessArea.Voucher, TzAccessMethod.Change))
                                            {
                                                return TzCommandError.SON_312;
                                            }
                                        }
                                    }
                                    break;
                                case TzTransactionType.Invoice:
                                    err = ImportInvoiceTransaction(row_Transaction, row_invoice, tbl_post, newTransactionGuid, false);
                                    if (err != TzCommandError.EOK) return err;
                                    break;
                                case TzTransactionType.Payment:
                                    err = ImportPaymentTransaction(row_Transaction, newTransactionGuid, false, tbl_post);
                                    if (err != TzCommandError.EOK)
                                    {
                                        if (parent.IsLocal) { return err; } else { err = TzCommandError.EOK; }
                                    }
                                    break;
                                default: return TzCommandError.SLIB_6020;
                            }
                            // Locally, outside client verify, vouchers, composites and invoices go
                            // through CheckTransactionLink after the postings and type data are
                            // written.
                            if (!parent.isClientVerify)
                            {
                                TzTransactionType trtp = (TzTransactionType)row_Transaction[TzTransactionFilter.tr02_TrType].IntValue;
                                if (parent.IsLocal)
                                {
                                    if (trtp == TzTransactionType.Voucher ||
                                        trtp == TzTransactionType.Composite ||
                                        trtp == TzTransactionType.Invoice)
                                    {
                                        err = this.CheckTransactionLink(newTransactionGuid);
                                        if (err != TzCommandError.EOK) return err;
                                    }
                                }
                            }

                            // The XOR removes GUID from the all-columns filter, so every other
                            // column of the row is updated on the stored record with the target
                            // GUID.
                            dbm.DataRow = row_Transaction;
                            dbm.UpdFlt = dbm.UpdFlt.All ^ TzTransactionFilter.GUID;
                            this.dbm.Criteria.Add(TzTransactionFilter.GUID, TzSQLOperator.Equal, newTransactionGuid);
                            err = dbm.dbUpdate();
                            if (err != TzCommandError.EOK) return err;
                            break;
                        }
                    // No postings or transaction row are written in this branch. Only invoices
                    // pass through ImportInvoiceTransaction, and vouchers, composites and payments
                    // do nothing here.
                    case TzCoincidenceAction.UpdatePostings:
                        {
                            switch (ttype)
                            {
                                case TzTransactionType.Voucher:
                                    break;
                                case TzTransactionType.Composite:
                                    break;
                                case TzTransactionType.Payment:
                                    break;
                                case TzTransactionType.Invoice:
                                    err = ImportInvoiceTransaction(row_Transaction, row_invoice, tbl_post, newTransactionGuid, false);
                                    if (err != TzCommandError.EOK) return err;
                                    break;
                                default: return TzCommandError.SLIB_6020;
                            }
                            break;
                        }
                }
                if (err == TzCommandError.EOK)
                {
                    // The number actually stored is re-read, and when numbering advanced the
                    // counter, CurrNum becomes that number plus one. For example, stored 1205
                    // gives CurrNum 1206.
                    int_DocNum = row_Transaction[TzTransactionFilter.tr05_DocNum].IntValue;
                    if (updateCurrNum) docNumbers.CurrNum = int_DocNum + 1;

                    //Delete transaction from list to support mandalink
                    if (isMandalinkActive && row_updateTransaction != null)
                    {
                        if (mandalinkTransactionIDs.Contains(newTransactionGuid))
                        {
                            mandalinkTransactionIDs.Remove(newTransactionGuid);
                        }
                    }

                    // Records the mapping from the incoming GUID to the stored GUID in
                    // hashTransactions.
                    err = AddElement(transactionErrors, this.hashTransactions, transactionGuid, newTransactionGuid);

                    bool countChange = false;
                    switch (coincidenceAction)
                    {
                        case TzCoincidenceAction.Insert:
                            this.transactionNewCount++;
                            countChange = true;
                            break;
                        case TzCoincidenceAction.Update:
                            this.transactionChangedCount++;
                            countChange = true;
                            break;
                    }

                    // After an insert or update, the booking texts of this transaction's
                    // non-subaccount postings, limited to transaction types 3 and 4, are
                    // regenerated from text templates. Each posting whose text changed is written
                    // back.
                    if (parent.replaceBookingText && countChange)
                    {
                        dbm.Table = TzTable.Posting;
                        dbm.SelFlt = dbm.SelFlt.Empty
                                    | TzPostingFilter.GUID
                                    | TzPostingFilter.PO01_TransactionFID
                                    | TzPostingFilter.PO16_BookingContent
                                    | TzPostingFilter.PO21_PostingNumber
                                    | TzPostingFilter.PO02_ChartAccountGUID;
                        dbm.FrnFlt = dbm.FrnFlt.Empty
                                    | TzPostingFrnFilter.FrnPartyNum
                                    | TzPostingFrnFilter.FrnPartyShortName
                                    | TzPostingFrnFilter.FrnPartyName
                                    | TzPostingFrnFilter.FrnInvoiceNum
                                    | TzPostingFrnFilter.FrnInvoiceText
                                    | TzPostingFrnFilter.FRN_BL13_FreeInvoiceNr
                                    | TzPostingFrnFilter.FrnCurrencyCode
                                    | TzPostingFrnFilter.FrnTotalAmount
                                    | TzPostingFrnFilter.FrnPersonRole_FID
                                    | TzPostingFrnFilter.FrnDocNum
                                    | TzPostingFrnFilter.FrnDocType
                                    | TzPostingFrnFilter.TransactionType
                                    | TzPostingFrnFilter.FrnClearingInvoiceFID;

                        dbm.Criteria.Add(TzPostingFilter.PO01_TransactionFID, TzSQLOperator.Equal, newTransactionGuid);

                        dbm.Criteria.Add(TzPostingFrnFilter.TransactionType, TzSQLOperator.EqualAny, new int[] { 3, 4 });
                        dbm.Criteria.Add(TzPostingFrnFilter.ACFLAG_IS_SUBACCOUNT, TzSQLOperator.Equal, false);

                        dbm.Order.Add(TzPostingFrnFilter.FrnDocNum);
                        dbm.Order.Add(TzPostingFilter.PO21_PostingNumber);

                        DataTable tbl_Postings = null;
                        err = dbm.dbSelect(out tbl_Postings);
                        if (err != TzCommandError.EOK) return err;

                        if (tbl_Postings.Rows.Count > 0)
                        {
                            // anzSubs counts distinct non-empty chart account GUIDs. For example,
                            // postings on A, A, B and an empty GUID give 2, and that count is put
                            // into the template data as postingNumber.
                            int anzSubs = 0;
                            HashSet<Guid> subIDs = new HashSet<Guid>();
                            foreach (DataRow dr in tbl_Postings.Rows)
                            {
                                TzDataRow row = new TzDataRow(dr);
                                Guid transactionID = row[TzPostingFilter.PO01_TransactionFID].GuidValue;
                                Guid accountID = row[TzPostingFilter.PO02_ChartAccountGUID].GuidValue;

                                if (accountID != Guid.Empty && !subIDs.Contains(accountID))
                                {
                                    anzSubs++;
                                    subIDs.Add(accountID);
                                }
                            }
                            // dtJoker is cleared, and one detached row is refilled for each
                            // posting to serve as the data source for the templates.
                            dtJoker.Rows.Clear();
                            DataRow newRow = dtJoker.NewRow();
                            foreach (DataRow dr in tbl_Postings.Rows)
                            {
                                TzDataRow row = new TzDataRow(dr);

                                TzTransactionType trans_type = (TzTransactionType)row[TzPostingFrnFilter.TransactionType].IntValue;
                                TzJokerType jokerTypePosting = TzJokerType.None;
                                Type jokerClass = null;
                                // Invoices with FrnClearingInvoiceFID -1 use invoice templates;
                                // other invoices use clearing-reference templates. Payments pick
                                // by doc type. Any other type keeps None and a null class.
                                if (trans_type == TzTransactionType.Invoice)
                                {
                                    int iftNs = row[TzPostingFrnFilter.FrnClearingInvoiceFID].IntValue;
                                    jokerTypePosting = (iftNs == -1) ? TzJokerType.Invoice : TzJokerType.ClearingReference;
                                    jokerClass = (iftNs == -1) ? typeof(TzInvoiceJokers) : typeof(TzPrePaymentJokers);
                                }
                                else if (trans_type == TzTransactionType.Payment)
                                {
                                    TzPaymentTransactionType pType = (TzPaymentTransactionType)row[TzPostingFrnFilter.FrnDocType].IntValue;
                                    if (pType == TzPaymentTransactionType.Standard)
                                    {
                                        jokerTypePosting = TzJokerType.Payment;
                                        jokerClass = typeof(TzPaymentJokers);
                                    }
                                    else if (pType == TzPaymentTransactionType.ESR)
                                    {
                                        jokerTypePosting = TzJokerType.Esr;
                                        jokerClass = typeof(TzESRJokers);
                                    }
                                    else if (pType == TzPaymentTransactionType.BVR)
                                    {
                                        jokerTypePosting = TzJokerType.PaymentRun;
                                        jokerClass = typeof(TzPaymentRunJokers);
                                    }
                                }

                                string booking = row[TzPostingFilter.PO16_BookingContent].StringTrimValue;
                                int postIndex = row[TzPostingFilter.PO21_PostingNumber].IntValue;

                                newRow["partyNum"] = row[TzPostingFrnFilter.FrnPartyNum].IntValue; ;
                                newRow["partyShortName"] = row[TzPostingFrnFilter.FrnPartyShortName].StringTrimValue; ;
                                newRow["partyName"] = row[TzPostingFrnFilter.FrnPartyName].StringTrimValue; ;
                                newRow["invoiceNum"] = row[TzPostingFrnFilter.FrnInvoiceNum].IntValue; ;
                                newRow["invoiceText"] = row[TzPostingFrnFilter.FrnInvoiceText].StringTrimValue;
                                newRow["freeInvoiceNum"] = row[TzPostingFrnFilter.FRN_BL13_FreeInvoiceNr].StringTrimValue;
                                newRow["currencyCode"] = row[TzPostingFrnFilter.FrnCurrencyCode].StringTrimValue;
                                newRow["totalAmount"] = row[TzPostingFrnFilter.FrnTotalAmount].DecimalValue;
                                newRow["personRoleFID"] = row[TzPostingFrnFilter.FrnPersonRole_FID].IntValue;
                                newRow["docNum"] = row[TzPostingFrnFilter.FrnDocNum].IntValue;
                                newRow["postingNumber"] = anzSubs;

                                //HANDLE BOOKING TEXTS FOR PERSON ROLE FOR COMPUND JOURNALS AND INVOICES
                                DataTable textData = null;
                                // dictJokers caches the template table for each joker type across
                                // calls. The first use of a type loads it through
                                // OnDefaultText.GetTextByType.
                                if (dictJokers.ContainsKey(jokerTypePosting))
                                {
                                    textData = dictJokers[jokerTypePosting];
                                }
                                else
                                {
                                    err = OnDefaultText.GetTextByType(parent.TZ_CI, jokerTypePosting, ref textData, parent.clientID);
                                    if (err != TzCommandError.EOK) return (err);
                                    dictJokers.Add(jokerTypePosting, textData);
                                }

                                string format = string.Empty;
                                // The posting numbered 1 uses the template with textIndex 1, and
                                // every other posting uses textIndex 2.
                                DataRow[] row_Salutation = textData.Select(string.Format("textIndex = {0}", ((postIndex == 1) ? 1 : 2)));
                                if (row_Salutation.Length > 0) format = row_Salutation[0]["text"].ToString();

                                // An empty template leaves the booking text as it is. A parsed
                                // text is written only when it differs from the stored content.
                                if (!string.IsNullOrEmpty(format))
                                {
                                    string parsedText = TzJokerManager.GetString(format, jokerClass, newRow);
                                    if (parsedText != booking)
                                    {
                                        dbm.Table = TzTable.Posting;
                                        dbm.UpdFlt = dbm.UpdFlt.Empty
                                                                | TzPostingFilter.PO16_BookingContent;
                                        dbm.Criteria.Add(TzPostingFilter.GUID, TzSQLOperator.Equal, row.Guid);
                                        dbm.DataRow[TzPostingFilter.PO16_BookingContent].Value = parsedText;
                                        err = dbm.dbUpdate();
                                        if (err != TzCommandError.EOK) return err;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception marks the import as failed, so finally rolls back, and is then
                // rethrown.
                importFailed = true;
                throw;
            }
            finally
            {
                // Commit requires both an EOK err and no exception. Otherwise everything since the
                // save point is rolled back.
                if (err == TzCommandError.EOK && !importFailed)
                {
                    parent.CommitPoint(transactionPoint);
                    this.balanceManager.Commit();
                }
                else
                {
                    parent.RollbackPoint(transactionPoint);
                }

                // These are set on every exit that reaches finally, failures included. A failed
                // insert still leaves isLastInsert true.
                lastTransactionID = newTransactionGuid;
                isLastInsert = coincidenceAction == TzCoincidenceAction.Insert;
            }

            #endregion[import]

            return err;
        }
    }
}
