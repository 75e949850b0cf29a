/*
 * Checks and copies transaction and invoice records through the shared dbm helper, which each
 * method sets up with Table, SelFlt and Criteria before calling dbSelect or an insert.
 * CheckTransactionLink reports whether a transaction takes part in a link, reading the link table
 * when parent.IsLocal and the cached ID lists otherwise. The two CreateDeletedCopy methods insert
 * copies flagged as deleted under the ID held in cloneDeletedTransactionFID, and the invoice
 * variant can go on to copy the transaction, so both copies share that ID.
 * ImportInvoiceTransaction rejects mismatched deletion flags, aligns invoice amounts with a
 * currency posting, passes the row to ImportInvoice and then deletes the source row.
 */
using System;
using System.Data;
using IxtaVik;



namespace JalraRex
{
    internal partial class TzTransactionManager : TzBaseManager
    {
        /// <summary>
        /// Returns TransactionLink when the ID is an origin, IsLinkedTransaction when it is the
        /// linked side, and NoError when neither applies; a failed select is returned unchanged.
        /// </summary>
        private TzCommandError CheckTransactionLink(Guid transactionId)
        {
            TzCommandError error = TzCommandError.NoError;

            if (parent.IsLocal)
            {
                this.dbm.Table = (Enum)TzTable.TzTransactionLink;
                this.dbm.SelFlt = this.dbm.SelFlt.All;
                // The group brackets the OR, so one query finds rows where the ID sits on either
                // side of a link.
                this.dbm.Criteria.BeginGroup();
                this.dbm.Criteria.Add((Enum)TzTransactionLinkFilter.TzOriginTransaction, TzSQLOperator.TzEqual, (object)transactionId, true);
                this.dbm.Criteria.GroupOperator(TzSQLGroupOperator.TzOr);
                this.dbm.Criteria.Add((Enum)TzTransactionLinkFilter.TzLinkedTransaction, TzSQLOperator.TzEqual, (object)transactionId, true);
                this.dbm.Criteria.EndGroup();

                error = this.dbm.dbSelect(out TzDataTable dataTable);
                if (error != TzCommandError.NoError)
                {
                    return error;
                }

                // The first matching row decides the result, and within a row the origin column is
                // tested before the linked column.
                foreach (TzDataRow dataRow in dataTable.Rows)
                {
                    if (dataRow[TzTransactionLinkFilter.TzOriginTransaction].GuidValue == transactionId)
                    {
                        error = TzCommandError.TransactionLink;
                        return error;
                    }
                    else if (dataRow[TzTransactionLinkFilter.TzLinkedTransaction].GuidValue == transactionId)
                    {
                        error = TzCommandError.IsLinkedTransaction;
                        return error;
                    }
                }
            }
            else
            {
                // Here the linked list is tested before the origin list, so an ID found in both
                // lists yields IsLinkedTransaction.
                if (this.linkedTransactionIDs.Contains(transactionId))
                {
                    error = TzCommandError.IsLinkedTransaction;
                }
                else if (this.originTransactionIDs.Contains(transactionId))
                {
                    error = TzCommandError.TransactionLink;
                }

                return error;
            }

            return error;
        }
        /// <summary>
        /// Reads the transaction and all its postings, then inserts a deleted copy of the header
        /// and repoints each posting at that copy.
        /// </summary>
        private TzCommandError CreateDeletedCopyTransaction(Guid transactionId)
        {
            this.dbm.Table = (Enum)TzTable.TzTransaction;
            this.dbm.SelFlt = this.dbm.SelFlt.All;
            this.dbm.Criteria.Add((Enum)TzTransactionFilter.TzID, TzSQLOperator.TzEqual, (object)transactionId, true);

            TzCommandError error = this.dbm.dbSelect(out TzDataTable transactionTable);
            if (error != TzCommandError.NoError)
            {
                return error;
            }

            this.dbm.Table = (Enum)TzTable.TzPosting;
            this.dbm.SelFlt = this.dbm.SelFlt.All;
            this.dbm.Criteria.Add((Enum)TzPostingFilter.TzRel_Transaction, TzSQLOperator.TzEqual, (object)transactionId, true);
            error = this.dbm.dbSelect(out TzDataTable postingTable);
            if (error != TzCommandError.NoError)
            {
                return error;
            }

            // Assumes the ID select returned at least one row.
            TzDataRow transactionRow = transactionTable.Rows[0];
            // A new ID is generated only while the field is empty; later calls reuse it, so an
            // invoice copy followed by a transaction copy share one ID.
            if (this.cloneDeletedTransactionFID == Guid.Empty)
            {
                this.cloneDeletedTransactionFID = Guid.NewGuid();
            }

            transactionRow.Guid = this.cloneDeletedTransactionFID;
            transactionRow[TzTransactionFilter.TzIsDeleted].Value = (object)true;

            this.dbm.DataRow = transactionRow;
            // The header is inserted with dbInsertWithID after its Guid was replaced, whereas the
            // postings below go through dbInsert.
            error = this.dbm.dbInsertWithID();
            if (error != TzCommandError.NoError)
            {
                return error;
            }

            foreach (TzDataRow postingRow in postingTable.Rows)
            {
                // Each posting now points to the copy; if an insert fails the loop stops and
                // postings already inserted stay in place.
                postingRow[TzPostingFilter.TzRel_Transaction].Value = (object)this.cloneDeletedTransactionFID;
                this.dbm.DataRow = postingRow;
                error = this.dbm.dbInsert();
                if (error != TzCommandError.NoError)
                {
                    return error;
                }
            }
            return error;
        }
        /// <summary>
        /// When withTransaction is true, the transaction whose ID equals invoiceId is copied as
        /// well, under the same clone ID.
        /// </summary>
        private TzCommandError CreateDeletedCopyInvoice(Guid invoiceId, bool withTransaction = false)
        {
            this.dbm.Table = (Enum)TzTable.TzInvoice;
            this.dbm.SelFlt = this.dbm.SelFlt.All;
            this.dbm.Criteria.Add((Enum)TzInvoiceFilter.TzID, TzSQLOperator.TzEqual, (object)invoiceId, true);

            TzCommandError error = this.dbm.dbSelect(out TzDataTable invoiceTable);
            if (error != TzCommandError.NoError)
            {
                return error;
            }

            TzDataRow invoiceRow = invoiceTable.Rows[0];
            if (this.cloneDeletedTransactionFID == Guid.Empty)
            {
                this.cloneDeletedTransactionFID = Guid.NewGuid();
            }

            invoiceRow.Guid = this.cloneDeletedTransactionFID;
            invoiceRow[TzInvoiceFilter.TzIsDeleted].Value = (object)true;

            this.dbm.DataRow = invoiceRow;
            error = this.dbm.dbInsertWithID();
            if (error != TzCommandError.NoError)
            {
                return error;
            }
            if (withTransaction)
            {
                error = this.CreateDeletedCopyTransaction(invoiceId);
                return error;
            }
            return error;
        }
        /// <summary>
        /// Validates one invoice against its transaction, syncs its amounts from a currency
        /// posting, imports it and removes the source row; errors and warnings go to invoiceErrors.
        /// </summary>
        private TzCommandError ImportInvoiceTransaction(TzDataRow row_Transaction, TzDataRow row_Invoice, TzDataTable dt_CurrPostings, Guid transactionID_New, bool isNew)
        {
            TzCommandError error = TzCommandError.NoError;
            Guid guid = row_Transaction.Guid;
            // The underlying row is captured here because Tag is cleared before the delete further
            // down.
            DataRow oRow_Invoice = row_Invoice.Tag as DataRow;

            // Deletion flags on transaction and invoice must agree; either mismatch records an
            // error and returns at once.
            if ((!row_Transaction[TzTransactionFilter.TzIsDeleted].BooleanValue) && row_Invoice[TzInvoiceFilter.TzIsDeleted].BooleanValue)
            {
                return AddError(this.invoiceErrors, new TzErrorItem(TzCommandError.InvoiceIsDeleted, row_Invoice));
            }
            if (row_Transaction[TzTransactionFilter.TzIsDeleted].BooleanValue && (!row_Invoice[TzInvoiceFilter.TzIsDeleted].BooleanValue))
            {
                return AddError(this.invoiceErrors, new TzErrorItem(TzCommandError.TransactionIsDeleted, row_Invoice));
            }

            TzPersonRole personRole = (TzPersonRole)row_Invoice[TzInvoiceFilter.TzPersonRole].IntValue;
            // Rounding to 2 decimals for amounts and 6 for the percent keeps the comparisons below
            // from flagging tiny differences, e.g. 100.004 becomes 100.00.
            row_Invoice[TzInvoiceFilter.TzAmountNet].Value = Decimal.Round(row_Invoice[TzInvoiceFilter.TzAmountNet].DecimalValue, 2);
            row_Invoice[TzInvoiceFilter.TzAmountVAT].Value = Decimal.Round(row_Invoice[TzInvoiceFilter.TzAmountVAT].DecimalValue, 2);
            row_Invoice[TzInvoiceFilter.TzVATPercent].Value = Decimal.Round(row_Invoice[TzInvoiceFilter.TzVATPercent].DecimalValue, 6);
            bool isModified_Currency = false;
            bool isModified_Amount = false;
            // With fewer than two postings the amounts keep their rounded values and no warning is
            // raised.
            if (dt_CurrPostings.Rows.Count > 1)	// Don't change, when not found.
            {
                // An edit indicator of -1 selects the first posting; any other value selects the
                // second.
                var idxPosting = row_Invoice[TzInvoiceFilter.TzIndicatorEdit].IntValue == -1 ? 0 : 1;
                TzDataRow currPosting = dt_CurrPostings.Rows[idxPosting];
                isModified_Currency = currPosting[TzPostingFrnFilter.TzIsLocal].BooleanValue;

                bool isMainPosting = currPosting[TzPostingFilter.TzIsMainPosting].BooleanValue;
                Decimal amount = currPosting[TzPostingFilter.TzAmountFrn].DecimalValue;
                Decimal amountNet = currPosting[TzPostingFilter.TzAmountNetFrn].DecimalValue;
                Decimal vatPercent = currPosting[TzPostingFilter.VATPercent].DecimalValue;
                // The sign is +1 for a debitor's main posting or a creditor's side posting,
                // otherwise -1; e.g. a creditor's main posting of 119 with net 100 gives -119 and
                // -100, so VAT is -19.
                int sign = ((isMainPosting && personRole == TzPersonRole.TzDebitor) || ((!isMainPosting) && personRole == TzPersonRole.TzCreditor)) ? 1 : -1;

                amount = amount * sign;
                amountNet = amountNet * sign;


                isModified_Amount = false;
                if (row_Invoice[TzInvoiceFilter.TzAmountNet].DecimalValue != amountNet)
                {
                    row_Invoice[TzInvoiceFilter.TzAmountNet].Value = amountNet;
                    isModified_Amount = true;
                }
                if (row_Invoice[TzInvoiceFilter.TzAmountVAT].DecimalValue != amount - amountNet)
                {
                    Decimal amountVAT = row_Invoice[TzInvoiceFilter.TzAmountVAT].DecimalValue;
                    row_Invoice[TzInvoiceFilter.TzAmountVAT].Value = amount - amountNet;
                    // A VAT change counts as a modification only if the old VAT was non-zero and
                    // the posting carries VAT (gross differs from net).
                    if (amountVAT != 0 && amountNet != amount)
                    {
                        isModified_Amount = true;
                    }
                }
                if (row_Invoice[TzInvoiceFilter.TzVATPercent].DecimalValue != vatPercent)
                {
                    row_Invoice[TzInvoiceFilter.TzVATPercent].Value = vatPercent;
                    isModified_Amount = true;
                }
            }

            // A failed import is recorded but does not stop the steps below, so the source row is
            // still deleted.
            error = this.ImportInvoice(row_Invoice, row_Transaction, dt_CurrPostings, transactionID_New, isNew);
            if (error != TzCommandError.NoError)
            {
                AddError(this.invoiceErrors, new TzErrorItem(error, row_Invoice));
            }

            row_Invoice.Tag = null;
            // The source DataRow is deleted whatever ImportInvoice returned.
            oRow_Invoice.Delete();

            if (!parent.IsLocal)
            {
                // Warnings are added only when not local, and a currency change takes precedence
                // over an amount change.
                if (isModified_Currency == true)
                {
                    AddError(invoiceErrors, new TzWarningItem(TzCommandError.TransactionIsModified_Currency, row_Invoice, null));
                }
                else if (isModified_Amount == true)
                {
                    AddError(invoiceErrors, new TzWarningItem(TzCommandError.TransactionIsModified_Amount, row_Invoice, null));
                }
            }
            // Returns the ImportInvoice result, even though warnings may have been added.
            return error;
        }
    }
}
