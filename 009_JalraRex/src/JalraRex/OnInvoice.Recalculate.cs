using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Rechnungsbeträge neu berechnen (015 Menü Recalculate ▸ "Recalculate invoice amounts", nur im Debug-Modus):
	/// CMD_INVOICE_SELECT_FOR_RECALCULATION liefert die Rechnungen, deren Betrag nicht zur Buchung auf ihrem Konto passt,
	/// mit newTotalAmount/newTotalAmountFC/newExchangeRate; CMD_INVOICE_RECALCULATE_AMOUNTS schreibt sie für die gewählten
	/// (Tabelle "Invoice" mit invoiceID). SelectRecalculationInvoices/RecalculateInvoiceAmounts aus
	/// Common/JalraRex/TzOnInvoice.CreateFromQrBill.cs, die Rechnung aus Background/TzInvoiceCalculator.cs, in dieses Schema
	/// gebracht: die Buchung in Hauswährung amount (DocAmounttoBA), in Fremdwährung fcAmount (DocAmount), Haben ist
	/// nicht isDebit; Storno-Rechnungen (Reversing), Hauptbuch (Ledger) und Eröffnungsbuchungen (OpeningBalance) kennt
	/// dieses Schema nicht. Das Konto der Rechnung ist das ihrer Zahlungsart (accountFID).
	/// "Recalculate invoice postings" (015 GetConvertPayablesInvoicesParams, dann InvoiceRecalculateText):
	/// CMD_INVOICE_SELECT_FOR_DUPLICATE_RECALCULATION liefert die Rechnungen (beider Rollen) mit doppelten Buchungen,
	/// CMD_INVOICE_RECALCULATE_DUPLICATE_AMOUNTS schreibt deren Belege über den Import neu (Select-/
	/// RecalculateDuplicate... ebenda, die Rechnung aus TzInvoiceCalculator.cs). Das andere Schema erkannte die Doppelten am
	/// Hauptbuch und an der Gegenbuchung im eigenen Beleg (Ledger, Opposite1X); hier hat eine Rechnung eine Hauptbuchung
	/// (Buchungsart Invoice), jede weitere im Zeitraum ist doppelt: sie bleibt im Beleg (Soll gleich Haben), verliert
	/// aber Rechnung und Art, der Import schreibt den Beleg und führt die Salden nach.
	/// </summary>
	internal partial class OnInvoice
	{
		internal static TzCommandError SelectRecalculationInvoices(TzNetClient TZ_CI)
		{
			DataTable invoices = null;
			TzCommandError result = TzInvoiceCalculator.SelectRecalculatedAmounts(TZ_CI, TzPersonRole.role_Customer, ref invoices);
			if (result != TzCommandError.errNone)
				return result;

			TZ_CI.AddOutTable(invoices);
			return TzCommandError.errNone;
		}

		internal static TzCommandError RecalculateInvoiceAmounts(TzNetClient TZ_CI)
		{
			// check input values
			TzCommandError result = CheckOnInputValues(TZ_CI.ds_in, "Invoice", -1, "invoiceID", "System.Guid");
			if (result != TzCommandError.errNone)
				return result;
			DataTable newInv = TZ_CI.ds_in.Tables["Invoice"];
			result = TzInvoiceCalculator.UpdateRecalculatedAmounts(TZ_CI, TzPersonRole.role_Customer, newInv);
			if (result != TzCommandError.errNone)
				return result;

			return TzCommandError.errNone;
		}

		internal static TzCommandError SelectDuplicateRecalculationInvoices(TzNetClient TZ_CI)
		{
			TzCommandError result = TzCommandError.errNone;
			DataTable invoices = null;
			result = TzInvoiceCalculator.SelectInvoicesWithDuplicatePostings(TZ_CI, ref invoices);
			if (result != TzCommandError.errNone)
				return result;
			TZ_CI.AddOutTable(invoices);
			return TzCommandError.errNone;
		}

		internal static TzCommandError RecalculateDuplicateInvoiceAmounts(TzNetClient TZ_CI)
		{
			return TzInvoiceCalculator.UpdateInvoicesWithDuplicatePostings(TZ_CI);
		}
	}

	static class TzInvoiceCalculator
	{
		public static TzCommandError SelectInvoicesWithDuplicatePostings(TzNetClient TZ_CI, ref DataTable dtResultInvoice)
		{
			DataTable dtPosting;
			return GetInvoicesWithDuplicatePosting(TZ_CI, out dtResultInvoice, out dtPosting);
		}

		public static TzCommandError UpdateInvoicesWithDuplicatePostings(TzNetClient TZ_CI)
		{
			DataTable dtResultInvoice;
			DataTable dtDuplicates;

			TzCommandError errorCode = GetInvoicesWithDuplicatePosting(TZ_CI, out dtResultInvoice, out dtDuplicates);
			if (errorCode != TzCommandError.None || dtDuplicates.Rows.Count == 0)
				return errorCode;

			DataTable dtTransaction;
			DataTable dtPosting;
			List<Guid> transactionIDs = new List<Guid>();
			foreach (DataRow rPost in dtDuplicates.Rows)
				if (!transactionIDs.Contains((Guid)rPost["transactionFID"]))
					transactionIDs.Add((Guid)rPost["transactionFID"]);

			TzDBManager dbManager = new TzDBManager(TZ_CI, false);

			//Selecting Transaction
			dbManager.Table = TzTable.CTransaction;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.Criteria.Add(TzTransactionFilter.TransactionID, TzSQLOperator.In, transactionIDs);

			errorCode = dbManager.dbSelect(out dtTransaction);

			if (errorCode != TzCommandError.None)
				return errorCode;

			//Selecting Posting: alle Buchungen der Belege
			dbManager.Table = TzTable.CPosting;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.Criteria.Add(TzPostingFilter.TransactionFID, TzSQLOperator.In, transactionIDs);

			errorCode = dbManager.dbSelect(out dtPosting);

			if (errorCode != TzCommandError.None)
				return errorCode;

			foreach (DataRow rDuplicate in dtDuplicates.Rows)
				foreach (DataRow rPost in dtPosting.Select($"postingID = '{rDuplicate["postingID"]}'"))
				{
					rPost["invoiceFID"] = DBNull.Value;
					rPost["postingTypeFID"] = (int)TzPostingType.None;
				}

			using (DataSet ds = new DataSet())
			{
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
		/// Die Rechnungen mit mehr als einer Hauptbuchung (Buchungsart Invoice) im Zeitraum der Sitzung und diese weiteren
		/// Buchungen (dtDuplicates), die Rechnungen mit den Spalten der Liste wie bei der Neuberechnung der Beträge
		/// </summary>
		private static TzCommandError GetInvoicesWithDuplicatePosting(TzNetClient TZ_CI, out DataTable dtInvoice, out DataTable dtDuplicates)
		{
			TzCommandError errorCode;
			TzDBManager dbManager = new TzDBManager(TZ_CI, false);
			dtInvoice = null;
			dtDuplicates = null;

			DateTime start = DateTime.Now;
			DateTime stop = DateTime.Now;

			errorCode = SQLTransaction.GetDates(TZ_CI, ref start, ref stop);
			if (errorCode != TzCommandError.None)
				return errorCode;

			//Selecting Posting
			dbManager.Table = TzTable.CPosting;
			dbManager.SelFlt = dbManager.SelFlt.All;

			dbManager.Criteria.Add(TzPostingFrnFilter.ClientID, TzSQLOperator.Is, TZ_CI.ClientID);
			dbManager.Criteria.Add(TzPostingFrnFilter.Date, TzSQLOperator.Ge, start.Date);
			dbManager.Criteria.Add(TzPostingFrnFilter.Date, TzSQLOperator.Le, stop.Date);
			dbManager.Criteria.Add(TzPostingFilter.PostingType, TzSQLOperator.Is, (int)TzPostingType.Invoice);
			dbManager.Order.Add(TzPostingFrnFilter.Date);
			dbManager.Order.Add(TzPostingFilter.PostingIndex);
			DataTable dtPosting;
			errorCode = dbManager.dbSelect(out dtPosting);

			if (errorCode != TzCommandError.None)
				return errorCode;

			dtDuplicates = dtPosting.Clone();
			List<Guid> list = new List<Guid>();
			HashSet<Guid> first = new HashSet<Guid>();
			foreach (DataRow rPost in dtPosting.Rows)
			{
				if (rPost["invoiceFID"] == DBNull.Value)
					continue;
				Guid invoiceID = (Guid)rPost["invoiceFID"];
				if (first.Add(invoiceID))
					continue;
				dtDuplicates.ImportRow(rPost);
				if (!list.Contains(invoiceID))
					list.Add(invoiceID);
			}

			//Selecting Invoice
			dbManager.Table = TzTable.CInvoice;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty
				| TzInvoiceFrnFilter.accountFID
				| TzInvoiceFrnFilter.currencyCode
				| TzInvoiceFrnFilter.partyShortName
				| TzInvoiceFrnFilter.personNO;

			dbManager.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.In, list);

			errorCode = dbManager.dbSelect(out dtInvoice);

			if (errorCode != TzCommandError.None)
				return errorCode;

			return TzCommandError.None;
		}

		public static TzCommandError SelectRecalculatedAmounts(TzNetClient TZ_CI, TzPersonRole personRole,
			ref DataTable dtResultInvoice)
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

		public static TzCommandError UpdateRecalculatedAmounts(TzNetClient TZ_CI, TzPersonRole personRole, DataTable dtInvoiceIn)
		{
			TzCommandError errorCode;

			DataTable dtInvoice;
			DataTable dtPosting;

			errorCode = GetTables(TZ_CI, personRole, out dtInvoice, out dtPosting);

			if (errorCode != TzCommandError.None)
				return errorCode;

			DataTable dtRecalc = GetResultInvoices(dtInvoice, dtPosting);


			for (int i = 0; i < dtRecalc.Rows.Count; i++)
			{
				DataRow[] rows = dtInvoiceIn.Select($"invoiceID = '{dtRecalc.Rows[i]["invoiceID"]}'");
				if (rows.Length == 0)
					dtRecalc.Rows.RemoveAt(i--); //Delete that row
			}

			TzDBManager dbManager = new TzDBManager(TZ_CI, false);
			foreach (DataRow rRow in dtRecalc.Rows)
			{
				dbManager.Table = TzTable.CInvoice;

				dbManager.DataRow[TzInvoiceFilter.TotalAmount].Value = rRow["newTotalAmount"];
				dbManager.DataRow[TzInvoiceFilter.TotalAmountFC].Value = rRow["newTotalAmountFC"];
				dbManager.DataRow[TzInvoiceFilter.ExchangeRate].Value = rRow["newExchangeRate"];

				dbManager.UpdFlt = dbManager.UpdFlt.Empty
					| TzInvoiceFilter.TotalAmount
					| TzInvoiceFilter.TotalAmountFC
					| TzInvoiceFilter.ExchangeRate;


				dbManager.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.Is, (Guid)rRow["invoiceID"]);

				errorCode = dbManager.dbUpdate();

				if (errorCode != TzCommandError.None)
					return errorCode;

			}

			return TzCommandError.None;
		}

		private static TzCommandError GetTables(TzNetClient TZ_CI, TzPersonRole personRole, out DataTable dtInvoice, out DataTable dtPosting)
		{
			dtInvoice = null;
			dtPosting = null;

			TzDBManager dbManager = new TzDBManager(TZ_CI, false);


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
				| TzInvoiceFrnFilter.currencyCode 
				| TzInvoiceFrnFilter.partyShortName 
				| TzInvoiceFrnFilter.personNO;

			dbManager.Criteria.Add(TzInvoiceFilter.ClientID, TzSQLOperator.Is, TZ_CI.ClientID);
			if (personRole != TzPersonRole.None)
				dbManager.Criteria.Add(TzInvoiceFilter.PersonRole, TzSQLOperator.Is, (int)personRole);

			dbManager.Criteria.Add(TzInvoiceFilter.Date, TzSQLOperator.Ge, start.Date);
			dbManager.Criteria.Add(TzInvoiceFilter.Date, TzSQLOperator.Le, stop.Date );

			errorCode = dbManager.dbSelect(out dtInvoice);

			if (errorCode != TzCommandError.None)
				return errorCode;

			//Selecting Posting
			dbManager.Table = TzTable.CPosting;
			dbManager.SelFlt = dbManager.SelFlt.All;

			dbManager.Criteria.Add(TzPostingFrnFilter.ClientID, TzSQLOperator.Is, TZ_CI.ClientID);

			if (personRole != TzPersonRole.None)
				dbManager.Criteria.Add(TzPostingFrnFilter.personRole, TzSQLOperator.Is, (int)personRole);

			dbManager.Criteria.Add(TzPostingFrnFilter.Date, TzSQLOperator.Ge, start.Date);
			dbManager.Criteria.Add(TzPostingFrnFilter.Date, TzSQLOperator.Le, stop.Date);

			errorCode = dbManager.dbSelect(out dtPosting);

			if (errorCode != TzCommandError.None)
				return errorCode;


			return TzCommandError.None;

		}

		private static DataTable GetResultInvoices(DataTable dtInvoice, DataTable dtPosting)
		{
			DataTable result = dtInvoice.Clone();

			result.Columns.Add("newTotalAmount", typeof(Decimal));
			result.Columns.Add("newTotalAmountFC", typeof(Decimal));
			result.Columns.Add("newExchangeRate", typeof(Decimal));

			foreach (DataRow rInvoice in dtInvoice.Rows)
			{
				TzDataRow dR = new TzDataRow(rInvoice);

				DataRow[] postings = dtPosting.Select("invoiceFID = '" + dR.PKey.GuidValue.ToString() +
					"' AND accountFID = " + dR[TzInvoiceFrnFilter.accountFID].StringTrimValue, "postingIndex");

				// No postings to the bankaccount for this invoice
				if (postings.Length == 0)
					continue;

				TzDataRow pR = new TzDataRow(postings[0]);

				decimal newTotalAmount = Decimal.Round(pR[TzPostingFilter.amount].DecimalValue, 2);
				decimal newTotalAmountFC = Decimal.Round(pR[TzPostingFilter.fcAmount].DecimalValue, 2);
				decimal newExchangeRate = Decimal.Round(pR[TzPostingFilter.DocExchangeRate].DecimalValue, 6);

				// Determine correct signs
				if ((dR[TzInvoiceFilter.PersonRole].IntValue == (int)TzPersonRole.Customer
					&& !pR[TzPostingFilter.isDebit].BooleanValue)
					|| (dR[TzInvoiceFilter.PersonRole].IntValue == (int)TzPersonRole.Supplier
					&& pR[TzPostingFilter.isDebit].BooleanValue))

				{
					newTotalAmount = -newTotalAmount;
					newTotalAmountFC = -newTotalAmountFC;
				}

				if (newTotalAmount != Decimal.Round(dR[TzInvoiceFilter.TotalAmount].DecimalValue, 2)
					|| newTotalAmountFC != Decimal.Round(dR[TzInvoiceFilter.TotalAmountFC].DecimalValue, 2))
				{

					// If the foreign currency amount is zero then something is wrong in the read
					if (newTotalAmount != 0 && newTotalAmountFC == 0)
						continue;

					result.ImportRow(rInvoice);

					result.Rows[result.Rows.Count - 1]["newTotalAmount"] = newTotalAmount;
					result.Rows[result.Rows.Count - 1]["newTotalAmountFC"] = newTotalAmountFC;
					result.Rows[result.Rows.Count - 1]["newExchangeRate"] = newExchangeRate;
				}


			}

			return result;
		}
	}
}
