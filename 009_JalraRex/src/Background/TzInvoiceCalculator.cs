/*
 * Finds invoices whose stored totals disagree with their first posting to the invoice's own
 * account, and rewrites their total, foreign-currency total and exchange rate from that posting.
 * It also finds invoices that have postings whose Opposite1X matches their own transaction, then
 * re-imports them with their postings and transactions. GetTables loads invoices and postings for
 * the current client inside the period from SQLTransaction.GetDates, and GetResultInvoices
 * compares the two tables. Each public Select method returns its candidates without writing
 * anything, while each Update method runs the same selection again and then writes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Principal;

using IxtaVik;
using ZenveRa;

namespace JalraRex
{
	static class TzInvoiceCalculator
	{
		/// <summary>
		/// Returns a clone of the invoice table plus the three new* columns; if GetTables fails,
		/// dtResultInvoice is left as the caller passed it, because it is only assigned after
		/// success.
		/// </summary>
		public static TzCommandError SelectRecalculatedAmounts(TzNetClient TZ_CI, TzPersonRole personRole,
			ref DataTable dtResultInvoice)

		/* Select all the Invoices for which the accounting entries were not in balance due to an error in the
		 * recording of exchange rates on the account side, 
		 * so we can calculate the correct amounts
		 * Column need to be:
		 *	invoice.invoiceID
		 *	invoice.clientID
		 *	invoice.personFID
		 *	invoice.personRole
		 *	invoice.reference 
		 *	invoice.date   
		 *	invoice.description   
		 *	invoice.memoFID 
		 *	invoice.numberOfMemoLines 
		 *	invoice.currencyFID 
		 *	invoice.exchangeRate
		 *	invoice.totalAmount 
		 *	invoice.totalAmountFC 
		 *	invoice.balanceTolerance
		 *	invoice.reversing
		 *	invoice.periodRuleFID 
		 *	invoice.archived 
		 *	invoice.archiveApprovedByFID 
		 *	invoice.resultTransactionFID 
		 *	invoice.origInvoiceSerialNo 
		 *	invoice.hash 
		 *	invoice.salespersonFID
		 *	invoice.managerFID 
		 *	masterData.personName 
		 *	newTotalAmount
		 *	newTotalAmountFC
		 *	newExchangeRate
		 */
		{
			TzCommandError errorCode;

			DataTable dtInvoice;
			DataTable dtPosting;

			errorCode = GetTables(TZ_CI, personRole, out dtInvoice, out dtPosting);

			if (errorCode != TzCommandError.None)
				return errorCode;

			dtResultInvoice = GetResultInvoices(dtInvoice, dtPosting);

			return TzCommandError.None;
		}

		/// <summary>
		/// Through GetInvoicesWithDuplicatePosting, dtResultInvoice is set to null before any
		/// query, so it stays null if the date lookup or the posting select fails.
		/// </summary>
		public static TzCommandError SelectInvoicesWithDuplicatePostings(TzNetClient TZ_CI, ref DataTable dtResultInvoice)
		{
			return GetInvoicesWithDuplicatePosting(TZ_CI, out dtResultInvoice);
		}
		/// <summary>
		/// Runs the candidate selection again itself instead of taking a list from the caller, so
		/// what is imported reflects the database at the time of the call.
		/// </summary>
		public static TzCommandError UpdateInvoicesWithDuplicatePostings(TzNetClient TZ_CI)
		{ 
			DataTable dtResultInvoice;

			TzCommandError errorCode = GetInvoicesWithDuplicatePosting(TZ_CI, out dtResultInvoice);


			if (errorCode != TzCommandError.None)
				return errorCode;


			DataTable dtTransaction;
			DataTable dtPosting;

			TzDBManager dbManager = new TzDBManager(TZ_CI, false);

			//Selecting Transaction
			dbManager.Table = TzTable.CTransaction;
			dbManager.SelFlt = dbManager.SelFlt.All;
			// The invoice IDs from the result table are used as the TransactionID values to match.
			dbManager.Criteria.Add(TzTransactionFilter.TransactionID, TzSQLOperator.In, SQLTransaction.TableColumnToArray(dtResultInvoice, TzInvoiceFilter.InvoiceID));

			errorCode = dbManager.dbSelect(out dtTransaction);

			if (errorCode != TzCommandError.None)
				return errorCode;

			//Selecting Posting
			dbManager.Table = TzTable.CPosting;
			dbManager.SelFlt = dbManager.SelFlt.All;
			// Postings are chosen by invoiceFID using the same ID list, so only postings belonging
			// to the candidate invoices are imported.
			dbManager.Criteria.Add(TzPostingFilter.InvoiceFID, TzSQLOperator.In, SQLTransaction.TableColumnToArray(dtResultInvoice, TzInvoiceFilter.InvoiceID));

			errorCode = dbManager.dbSelect(out dtPosting);

			if (errorCode != TzCommandError.None)
				return errorCode;

			// A DataTable can belong to only one DataSet, so these three tables must not already
			// be held by another DataSet when they are added here.
			using (DataSet ds = new DataSet())
			{
				ds.Tables.Add(dtResultInvoice);
				ds.Tables.Add(dtPosting);
				ds.Tables.Add(dtTransaction);

				TzDataManager dataManager = new TzDataManager(TZ_CI, true);
				errorCode = dataManager.Import(TzImportKind.ImportMergeOver, TzFilter.EmptyFilter | TzTable.CTransaction, ds, false);

				if (errorCode != TzCommandError.None)
					return errorCode;

			}

			return TzCommandError.None;
		}

		/// <summary>
		/// dtInvoiceIn is only used as a list of allowed invoiceIDs; the written amounts come from
		/// a fresh recalculation, so any values the caller changed in its own table are ignored.
		/// </summary>
		public static TzCommandError UpdateRecalculatedAmounts(TzNetClient TZ_CI, TzPersonRole personRole, DataTable dtInvoiceIn)
		{
			TzCommandError errorCode;

			DataTable dtInvoice;
			DataTable dtPosting;

			errorCode = GetTables(TZ_CI, personRole, out dtInvoice, out dtPosting);

			if (errorCode != TzCommandError.None)
				return errorCode;

			DataTable dtRecalc = GetResultInvoices(dtInvoice, dtPosting);


			// Decrementing i after RemoveAt makes the loop check the row that slid into the freed
			// slot; for example, after row 2 of 5 is removed, the old row 3 is checked next at
			// index 2.
			for (int i = 0; i < dtRecalc.Rows.Count; i++)
			{
				DataRow[] rows = dtInvoiceIn.Select($"invoiceID = '{dtRecalc.Rows[i]["invoiceID"]}'");
				if (rows.Length == 0)
					dtRecalc.Rows.RemoveAt(i--); //Delete that row
			}

			TzDBManager dbManager = new TzDBManager(TZ_CI, false);
			// The same manager is reused for every invoice; the table, values and update filter
			// are set again on each pass.
			foreach (DataRow rRow in dtRecalc.Rows)
			{
				dbManager.Table = TzTable.CInvoice;

				dbManager.DataRow[TzInvoiceFilter.TotalAmount].Value = rRow["newTotalAmount"];
				dbManager.DataRow[TzInvoiceFilter.TotalAmountFC].Value = rRow["newTotalAmountFC"];
				dbManager.DataRow[TzInvoiceFilter.ExchangeRate].Value = rRow["newExchangeRate"];

				// The update filter limits the write to the three recalculated columns, so the
				// rest of the invoice row is untouched.
				dbManager.UpdFlt = dbManager.UpdFlt.Empty
					| TzInvoiceFilter.TotalAmount
					| TzInvoiceFilter.TotalAmountFC
					| TzInvoiceFilter.ExchangeRate;


				dbManager.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.Is, (Guid)rRow["invoiceID"]);

				// The loop stops at the first failed update and returns that error.
				errorCode = dbManager.dbUpdate();

				if (errorCode != TzCommandError.None)
					return errorCode;

			}

			return TzCommandError.None;
		}

		/// <summary>
		/// Both out tables are null if the date lookup fails; if only the posting select fails,
		/// dtInvoice is already filled.
		/// </summary>
		private static TzCommandError GetTables(TzNetClient TZ_CI, TzPersonRole personRole, out DataTable dtInvoice, out DataTable dtPosting)
		{
			dtInvoice = null;
			dtPosting = null;

			TzDBManager dbManager = new TzDBManager(TZ_CI, false);


			// Both dates must be assigned before they can be passed by ref; GetDates then replaces
			// them with the period bounds.
			DateTime start = DateTime.Now;
			DateTime stop = DateTime.Now;

			TzCommandError errorCode = SQLTransaction.GetDates(TZ_CI, ref start, ref stop);
			if (errorCode != TzCommandError.None)
				return errorCode;

			//Selecting Invoice
			dbManager.Table = TzTable.CInvoice;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty 
				| TzInvoiceFrnFilter.accountFID 
				| TzInvoiceFrnFilter.currFlgSymbol 
				| TzInvoiceFrnFilter.statusName 
				| TzInvoiceFrnFilter.PersonisCompany 
				| TzInvoiceFrnFilter.personNO;

			dbManager.Criteria.Add(TzInvoiceFilter.ClientID, TzSQLOperator.Is, TZ_CI.ClientID);
			// With TzPersonRole.None there is no role criterion, so customer and supplier invoices
			// are both loaded.
			if (personRole != TzPersonRole.None)
				dbManager.Criteria.Add(TzInvoiceFilter.PersonRole, TzSQLOperator.Is, (int)personRole);

			// Only the date part of each bound is used, and both bounds are inclusive.
			dbManager.Criteria.Add(TzInvoiceFilter.Date, TzSQLOperator.Ge, start.Date);
			dbManager.Criteria.Add(TzInvoiceFilter.Date, TzSQLOperator.Le, stop.Date );

			// This select statement is for getting invoices where there are wrongly calculated exchange rate entries
			// on the account side. So we want to exclude reversed invoices because banalce was already off in the original entry.
			dbManager.Criteria.Add(TzInvoiceFilter.Reversing, TzSQLOperator.Is, false);

			errorCode = dbManager.dbSelect(out dtInvoice);

			if (errorCode != TzCommandError.None)
				return errorCode;

			//Selecting Posting
			dbManager.Table = TzTable.CPosting;
			dbManager.SelFlt = dbManager.SelFlt.All;

			// The posting select uses the same client, role and date window as the invoice select,
			// limited to ledger value 3 and excluding opening-balance postings.
			dbManager.Criteria.Add(TzPostingFrnFilter.ClientID, TzSQLOperator.Is, TZ_CI.ClientID);

			dbManager.Criteria.Add(TzPostingFrnFilter.Ledger, TzSQLOperator.Is, 3);

			if (personRole != TzPersonRole.None)
				dbManager.Criteria.Add(TzPostingFrnFilter.personRole, TzSQLOperator.Is, (int)personRole);

			dbManager.Criteria.Add(TzPostingFrnFilter.Date, TzSQLOperator.Ge, start.Date);
			dbManager.Criteria.Add(TzPostingFrnFilter.Date, TzSQLOperator.Le, stop.Date);


			dbManager.Criteria.Add(TzPostingFrnFilter.OpeningBalance, TzSQLOperator.Is, false);
			errorCode = dbManager.dbSelect(out dtPosting);

			if (errorCode != TzCommandError.None)
				return errorCode;


			return TzCommandError.None;

		}

		/// <summary>
		/// For each invoice, takes the first posting in postingIndex order that has the invoice's
		/// ID and accountFID, and keeps only invoices whose rounded totals differ from that
		/// posting.
		/// </summary>
		private static DataTable GetResultInvoices(DataTable dtInvoice, DataTable dtPosting)
		{
			DataTable result = dtInvoice.Clone();

			result.Columns.Add("newTotalAmount", typeof(Decimal));
			result.Columns.Add("newTotalAmountFC", typeof(Decimal));
			result.Columns.Add("newExchangeRate", typeof(Decimal));

			foreach (DataRow rInvoice in dtInvoice.Rows)
			{
				TzDataRow dR = new TzDataRow(rInvoice);

				// accountFID is inserted without quotes, so the filter compares it as a value
				// rather than as a string literal.
				DataRow[] postings = dtPosting.Select("invoiceFID = '" + dR.PKey.GuidValue.ToString() +
					"' AND accountFID = " + dR[TzInvoiceFrnFilter.accountFID].StringTrimValue, "postingIndex");

				// No postings to the bankaccount for this invoice
				if (postings.Length == 0)
					continue;

				TzDataRow pR = new TzDataRow(postings[0]);

				// Amounts are rounded to 2 decimals and the rate to 6 decimals; Decimal.Round uses
				// banker's rounding, so 2.345 becomes 2.34.
				decimal newTotalAmount = Decimal.Round(pR[TzPostingFilter.DocAmounttoBA].DecimalValue, 2);
				decimal newTotalAmountFC = Decimal.Round(pR[TzPostingFilter.DocAmount].DecimalValue, 2);
				decimal newExchangeRate = Decimal.Round(pR[TzPostingFilter.DocExchangeRate].DecimalValue, 6);

				// Determine correct signs
				if ((dR[TzInvoiceFilter.PersonRole].IntValue == (int)TzPersonRole.Customer
					&& pR[TzPostingFilter.Credit].BooleanValue)
					|| (dR[TzInvoiceFilter.PersonRole].IntValue == (int)TzPersonRole.Supplier
					&& !pR[TzPostingFilter.Credit].BooleanValue))

				{
					newTotalAmount = -newTotalAmount;
					newTotalAmountFC = -newTotalAmountFC;
				}

				// The stored totals are rounded before comparing, so a stored 100.001 against a
				// new 100.00 counts as equal and the invoice is skipped.
				if (newTotalAmount != Decimal.Round(dR[TzInvoiceFilter.TotalAmount].DecimalValue, 2)
					|| newTotalAmountFC != Decimal.Round(dR[TzInvoiceFilter.TotalAmountFC].DecimalValue, 2))
				{

					// If the foreign currency amount is zero then something is wrong in the read
					if (newTotalAmount != 0 && newTotalAmountFC == 0)
						continue;

					// ImportRow copies the invoice into the cloned schema; the added columns start
					// empty and are filled through the last row.
					result.ImportRow(rInvoice);

					result.Rows[result.Rows.Count - 1]["newTotalAmount"] = newTotalAmount;
					result.Rows[result.Rows.Count - 1]["newTotalAmountFC"] = newTotalAmountFC;
					result.Rows[result.Rows.Count - 1]["newExchangeRate"] = newExchangeRate;
				}


			}

			return result;
		}

		/// <summary>
		/// Collects the distinct invoiceFIDs of postings in the date window with ledger value 3,
		/// PostingType other than 1, not opening balance, and Opposite1X compared against
		/// TransactionFID, then loads those invoices with the same foreign columns that GetTables
		/// uses.
		/// </summary>
		private static TzCommandError GetInvoicesWithDuplicatePosting( TzNetClient TZ_CI, out DataTable dtInvoice)
		{
			
			TzCommandError errorCode;
			TzDBManager dbManager = new TzDBManager(TZ_CI, false);
			dtInvoice = null;

			DateTime start = DateTime.Now;
			DateTime stop = DateTime.Now;

			errorCode = SQLTransaction.GetDates(TZ_CI, ref start, ref stop);
			if (errorCode != TzCommandError.None)
				return errorCode;

			//Selecting Posting
			dbManager.Table = TzTable.CPosting;
			dbManager.SelFlt = dbManager.SelFlt.All;

			dbManager.Criteria.Add(TzPostingFrnFilter.ClientID, TzSQLOperator.Is, TZ_CI.ClientID);

			dbManager.Criteria.Add(TzPostingFrnFilter.Ledger, TzSQLOperator.Is, 3);

			dbManager.Criteria.Add(TzPostingFrnFilter.Date, TzSQLOperator.Ge, start.Date);
			dbManager.Criteria.Add(TzPostingFrnFilter.Date, TzSQLOperator.Le, stop.Date);

			dbManager.Criteria.Add(TzPostingFilter.PostingType, TzSQLOperator.IsNot, 1);
			dbManager.Criteria.Add(TzPostingFrnFilter.Opposite1X, TzSQLOperator.Is, TzPostingFilter.TransactionFID);
			dbManager.Criteria.Add(TzPostingFrnFilter.OpeningBalance, TzSQLOperator.Is, false);
			DataTable dtPosting;
			errorCode = dbManager.dbSelect(out dtPosting);

			if (errorCode != TzCommandError.None)
				return errorCode;

			// Duplicates are removed with a linear Contains check, keeping each invoice ID in the
			// order it is first seen.
			List<Guid> list = new List<Guid>();
			foreach (DataRow rPost in dtPosting.Rows)
				if (!list.Contains((Guid)rPost["invoiceFID"]))
					list.Add((Guid)rPost["invoiceFID"]);

			//Selecting Invoice
			dbManager.Table = TzTable.CInvoice;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty
				| TzInvoiceFrnFilter.accountFID
				| TzInvoiceFrnFilter.currFlgSymbol
				| TzInvoiceFrnFilter.statusName
				| TzInvoiceFrnFilter.PersonisCompany
				| TzInvoiceFrnFilter.personNO;

			dbManager.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.In, list);

			errorCode = dbManager.dbSelect(out dtInvoice);

			if (errorCode != TzCommandError.None)
				return errorCode;

			return TzCommandError.None;
		}
	}
}
