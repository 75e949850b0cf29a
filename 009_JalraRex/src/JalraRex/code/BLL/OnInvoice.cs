/*
 * Looks up invoices in one of two ways and returns them to the client together with their
 * documents. The first way matches the sender's free invoice number and a person role, and it
 * checks read access for that role. The second way matches a single invoice ID, unless the request
 * holds an "InvoiceFilter" table. Both ways pass the matched rows to GetInvoiceData, which loads
 * each invoice's document through OnAT.GetTransactionData and appends the result tables to TZ_CI's
 * output. The payment postings from GetInvoicePaymentPostings are added only on request, so the
 * order of the AddOutTable calls sets the order of the response tables.
 */
using System;
using System.Collections.Generic;
using IxtaVik;
using System.Data;
using System.Linq;

namespace JalraRex
{
    /// <summary>
    /// Eine Rechnung mit Beleg, Buchungen und Zahlungsbuchungen lesen: über ihre ID (CMD_INVOICE_GET, 024
    /// TzClientManager.LoadInvoice/LoadInvoiceByPosting; mit der Tabelle "InvoiceFilter" die Liste des BizBus
    /// InvoiceQueryMsgHandler) und über die Rechnungsnummer des Absenders (CMD_INVOICE_FIND_FREE, 024 FindFreeInvoice(s)).
    /// In dieses Schema gebracht: die Nummer des Absenders ist freeInvoiceNum, nicht gelöschte Rechnungen (isDeleted),
    /// die Zahlungsbuchungen sind die Buchungen anderer Belege mit invoiceFID der Rechnung. Mit der Rolle als Kriterium
    /// prüft TzDBManager die Lizenz der Debitoren/Kreditoren (die Demo-Lizenz verbirgt die Rechnungen); dbm: der
    /// Datenzugriff auf die Rechnungen, ohne Angabe einer mit Lizenzprüfung wie im Befehl.
    /// </summary>
    internal partial class OnInvoice : SQLTransaction
    {
		/// <summary>
		/// Expects exactly one Invoice input row with freeInvoiceNum and PersonRoleID, and may also
		/// carry withPaymentPostings, partyFID and allowMultiple columns. It returns NoInvoiceFound
		/// when nothing matches.
		/// </summary>
		internal static TzCommandError bllFindFreeInvoice(TzNetClient TZ_CI, TzDBManager dbm = null)
		{
			TzCommandError err;
			dbm = dbm ?? new TzDBManager(TZ_CI);

			err = TzDataManager.CheckInputValues(TZ_CI, TzTable.Invoice, 1, TzFilter.EmptyFilter |
				TzInvoiceFilter.freeInvoiceNum | TzInvoiceFilter.PersonRoleID);

			if (err != TzCommandError.NoError) return err;

			var dtLazy = TZ_CI.GetDataTableIn(TzTable.Invoice);
			TzDataRow dr = new TzDataRow(dtLazy.Rows[0]);
			TzPersonRole personRole = (TzPersonRole)dr[TzInvoiceFilter.PersonRoleID].IntValue;

			// The flag comes from the result of the optional-column check. The cell is not read
			// directly here.
			var withPaymentPostings = CheckOnOptionalInputValues(TZ_CI.ds_in, "Invoice", 1, "withPaymentPostings", "System.Boolean") == TzCommandError.NoError;
			// -1 means no party was given, and then the PersonID criterion below is skipped. Any
			// supplied value narrows the search to that party.
			var partyFID = TZ_CI.ds_in.Tables["Invoice"].Columns.Contains("partyFID") ? (int)TZ_CI.ds_in.Tables["Invoice"].Rows[0]["partyFID"] : -1;
            
            var accessArea = TZ_CI.Access(TzAccessArea.INVOICE, TzAccessMethod.READ);
            var accessAreaBookingNewModel = TZ_CI.Access(TzAccessArea.BOOKING_NEW_MODEL, TzAccessMethod.READ);

            // PAYER needs read access to BOOKING_NEW_MODEL and CUSTOMER needs read access to
            // INVOICE. ALL needs either one, so a client with only INVOICE read still passes. Any
            // other role reaches the query without an access check.
            switch (personRole)
            {
                case TzPersonRole.PAYER:
                    if (!accessAreaBookingNewModel)
                        return TzCommandError.NoRecordForAccess;
                    break;
                case TzPersonRole.CUSTOMER:
                    if (!accessArea)
                        return TzCommandError.NoRecordForAccess;
                    break;
                case TzPersonRole.ALL:
                    if (!accessAreaBookingNewModel && !accessArea)
                        return TzCommandError.NoRecordForAccess;
                    break;
            }           

            dbm.Table = TzTable.Invoice;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty | invoiceOutFrnFilter;
			dbm.Criteria.Add(TzInvoiceFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
			// The number is trimmed before the equality match, so a padded input such as " 123 "
			// matches the invoice "123".
			dbm.Criteria.Add(TzInvoiceFilter.freeInvoiceNum, TzSQLOperator.Equal, dr[TzInvoiceFilter.freeInvoiceNum].StringTrimValue, true);
			dbm.Criteria.Add(TzInvoiceFilter.PersonRoleID, TzSQLOperator.Equal, (int)personRole, true);
			dbm.Criteria.Add(TzInvoiceFilter.isDeleted, TzSQLOperator.Equal, false, true);
			if (partyFID != -1)
				dbm.Criteria.Add(TzInvoiceFilter.PersonID, TzSQLOperator.Equal, partyFID, true); //only if a partyFID is set

			// The fiscal year parameter has to be set before dbSelect, because the query runs in
			// that call.
			dbm.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);
			err = dbm.dbSelect(out dtLazy);

			if (err != TzCommandError.NoError) return err;

			if (dtLazy.Rows.Count == 0)
			{
				return TzCommandError.NoInvoiceFound;
			}

			// If two rows match and allowMultiple is absent or false, the call fails with
			// MultipleInvoicesFound. If allowMultiple is true, both rows go on to GetInvoiceData.
			if (!(TZ_CI.ds_in.Tables["Invoice"].Columns.Contains("allowMultiple") && (bool)TZ_CI.ds_in.Tables["Invoice"].Rows[0]["allowMultiple"]) && dtLazy.Rows.Count > 1)
			{
				return TzCommandError.MultipleInvoicesFound;
			}

			return GetInvoiceData(TZ_CI, dtLazy, withPaymentPostings);
		}

		// die Felder der Rechnung, die 024 (DradaVel.Invoice) liest (wie CMD_INVOICES_LOAD)
		static readonly TzFilter invoiceOutFrnFilter = TzFilter.EmptyFilter | TzInvoiceFrnFilter.partyNum | TzInvoiceFrnFilter.partyName |
			TzInvoiceFrnFilter.partyShortName | TzInvoiceFrnFilter.currencyCode | TzInvoiceFrnFilter.accountCode | TzInvoiceFrnFilter.payTermCode |
			TzInvoiceFrnFilter.bankAccountFID | TzInvoiceFrnFilter.balance | TzInvoiceFrnFilter.balanceFC | TzInvoiceFrnFilter.currentReminder;

		/// <summary>Die Rechnungen (Tabelle Invoice), ihre Belege mit Buchungen und auf Wunsch die Zahlungsbuchungen in die Antwort</summary>
		internal static TzCommandError GetInvoiceData(TzNetClient TZ_CI, DataTable dtLazy, bool withPaymentPostings)
		{
			TzCommandError err;
			// The set removes duplicate IDs for the payment posting query. transPar gets one
			// request per row as it stands.
			HashSet<Guid> invoiceIDs = new HashSet<Guid>();
			IList<TzDataRow> transPar = new List<TzDataRow>();
			foreach (var row in dtLazy.Rows.Cast<DataRow>())
			{
				// The invoice ID is used as the Guid of its document with the Invoice type, so the
				// document is loaded under the same ID as the invoice.
				TzDataRow transRow = new TzDataRow(TzTable.Transaction);
				var invoiceID = (Guid)row["invoiceID"];
				invoiceIDs.Add(invoiceID);
				transRow.Guid = invoiceID;
				transRow[TzTransactionFilter.transactionTypeFID].Value = (int)TzTransactionType.Invoice;
				transPar.Add(transRow);
			}

			err = OnAT.GetTransactionData(TZ_CI, transPar, out DataTable dtTrans, out DataTable dtTrcm);

			if (err != TzCommandError.NoError) return err;

			// Renaming the table gives the output the same "Invoice" table name whichever caller
			// built it, including the table exported in bllGetInvoice.
			dtLazy.TableName = "Invoice";
			TZ_CI.AddOutTable(dtLazy);

			// If no transaction table came back, the posting table is left out as well. The two
			// tables are added together or not at all.
			if (dtTrans != null)
			{
				TZ_CI.AddOutTable(dtTrans);
				TZ_CI.AddOutTable(dtTrcm);
			}

			if (withPaymentPostings)
			{
				// Only the unique IDs are passed, so each invoice's payments are queried once.
				err = GetInvoicePaymentPostings(TZ_CI, invoiceIDs.ToArray(), out DataTable dtPayPos);
				if (err != TzCommandError.NoError) return err;
				TZ_CI.AddOutTable(dtPayPos);
			}

			// When this line is reached, err holds the last successful result.
			return err;
		}

        // aus OnInvoice.Helpers.cs hierher verschoben: die Buchungen anderer Belege auf die Rechnungen
        internal static TzCommandError GetInvoicePaymentPostings(TzNetClient TZ_CI, Guid[] invoiceIds, out DataTable dt_PaymentPosting)
        {
            TzCommandError error = TzCommandError.OK;

            TzDBManager m_db = new TzDBManager(TZ_CI);
            m_db.Table = TzTable.Posting;
            m_db.SelFlt = m_db.SelFlt.All;
            m_db.FrnFlt = m_db.FrnFlt.Empty | TzPostingFrnFilter.accountCode | TzPostingFrnFilter.docDate;

            // A single ID uses an equality match and several IDs use IN, so the same query gets a
            // simpler condition for the common one-invoice case.
            if (invoiceIds.Length == 1)
            {
                m_db.Criteria.Add(TzPostingFilter.invoiceFID, TzSQLOperator.Equal, invoiceIds[0]);
            }
            else
            {
                m_db.Criteria.Add(TzPostingFilter.invoiceFID, TzSQLOperator.In, invoiceIds);
            }

            // Keeps only postings whose transactionFID differs from their invoiceFID. The postings
            // of the invoice's own document drop out, and postings of other documents that refer
            // to the invoice remain.
            m_db.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.NotEqual, TzPostingFilter.invoiceFID);
            // Sorting by document date puts the payments in chronological order.
            m_db.Order.Add(TzPostingFrnFilter.docDate);

            error = m_db.dbSelect(out dt_PaymentPosting);
            if (error != TzCommandError.OK) { return error; }

            // The output table is named "PaymentPosting" whatever name dbSelect gave it.
            dt_PaymentPosting.TableName = "PaymentPosting";
            return error;
        }

        /// <summary>
        /// Without an "InvoiceFilter" table, it needs one Transaction row with a TransactionID and
        /// one Invoice row. That path runs no INVOICE or BOOKING_NEW_MODEL access check.
        /// </summary>
        internal static TzCommandError bllGetInvoice(TzNetClient TZ_CI, TzDBManager dbm = null)
		{
			// die Rechnungen eines Zeitraums mit ihren Buchungen (Tabelle "InvoiceFilter" des BizBus InvoiceQueryMsgHandler), wie CMD_INVOICE_LIST_GET
			if (TZ_CI.ds_in.Tables.Contains("InvoiceFilter"))
				return bllGetInvoicesForPaymentRun(TZ_CI);

			TzCommandError err = TzCommandError.NoError;
			dbm = dbm ?? new TzDBManager(TZ_CI);
			var ds_in = TZ_CI.ds_in;
			var ds_out = TZ_CI.ds_out;
			err = TzDataManager.CheckInputValues(TZ_CI, TzTable.Transaction, 1, TzFilter.EmptyFilter | TzTransactionFilter.TransactionID);

			if (err != TzCommandError.NoError) return err;

			// The empty filter requires the Invoice row to exist but asks for no particular column
			// in it.
			err = TzDataManager.CheckInputValues(TZ_CI, TzTable.Invoice, 1, TzFilter.EmptyFilter);

			if (err != TzCommandError.NoError) return err;

			TzDataRow dr1 = new TzDataRow(TZ_CI.GetDataTableIn(TzTable.Transaction).Rows[0]);
			Guid transactionID = dr1.Guid;

			var withPaymentPostings = CheckOnOptionalInputValues(TZ_CI.ds_in, "Invoice", 1, "withPaymentPostings", "System.Boolean") == TzCommandError.NoError;

			TzDataRow drIn = new TzDataRow(TZ_CI.GetDataTableIn(TzTable.Invoice).Rows[0]);

			TzDataTable dtOut = null;

			// With Guid.Empty no query runs, dtOut stays null, and the call ends with
			// NoInvoiceFound.
			if (transactionID != Guid.Empty)
			{
				TzPersonRole personRole = (TzPersonRole)drIn[TzInvoiceFilter.PersonRoleID].IntValue;
				dbm.Table = TzTable.Invoice;
				dbm.SelFlt = dbm.SelFlt.All;
				dbm.FrnFlt = dbm.FrnFlt.Empty | invoiceOutFrnFilter;

				// The role narrows the query only for CUSTOMER or PAYER. Any other role, such as
				// ALL, finds the invoice whatever its role.
				if (personRole == TzPersonRole.CUSTOMER || personRole == TzPersonRole.PAYER)
				{
					dbm.Criteria.Add(TzInvoiceFilter.PersonRoleID, TzSQLOperator.Equal, (int)personRole, true);
				}

				dbm.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.Equal, transactionID, true);
				dbm.Criteria.Add(TzInvoiceFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
				dbm.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);
				err = dbm.dbSelect(out dtOut);
				if (err != TzCommandError.NoError) return err;
			}

			// ohne ID (eine neue Rechnung) gibt es hier nichts zu lesen: die Maske einer neuen Rechnung liefert CMD_TRANSACTION_GET
			if (dtOut == null || dtOut.Rows.Count != 1)
			{
				return TzCommandError.NoInvoiceFound;
			}

			// Export turns the TzDataTable into the plain DataTable that GetInvoiceData takes.
			err = GetInvoiceData(TZ_CI, dtOut.Export(), withPaymentPostings);

			if (err != TzCommandError.NoError) return err;

			// Once the invoice data has been added, the method returns the result of
			// OnAT.AnalizeDefNumRange instead of NoError.
			return OnAT.AnalizeDefNumRange(TZ_CI);
        }
	}
}
