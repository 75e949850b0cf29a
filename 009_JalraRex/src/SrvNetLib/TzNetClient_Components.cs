/*
 * Archives a fiscal year together with every earlier year of the client. It first checks that a
 * later year exists and that no transaction of these years is linked to one outside them. It then
 * exports the years' data into a zipped XML file and removes the archived amounts from the balance
 * rows of the remaining years. The archived amounts go into the starting balances of the asset and
 * liability accounts. Finally it deletes the years' transactions with their dependent rows, the
 * invoices without remaining postings, and the years themselves. All database work runs through
 * one TzDBManager whose Table, filters and criteria are set again for each statement.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Geschäftsjahre archivieren (CMD_FISCALYEAR_ARCHIVE, 015 Seite Geschäftsjahre ▸ Archive, TzClient.ArchiveFiscalYear:
	/// Tabelle FiscalYear mit dem letzten der Jahre, die gehen). Archive an dieses Schema angepasst: es führt Salden je Jahr
	/// (Balance, bei Bilanzkonten aufgelaufen, der vorgetragene Erfolg in resultCF* des Folgejahres) statt Monats- und
	/// Tagessalden, keine Merker falscher Buchungssalden und kein Archivjahr der Rechnungen. Das Jahr und alle früheren
	/// gehen, ein späteres muss bleiben; ein Beleg, der mit einem Beleg nach dem Archiv verknüpft ist, hält es auf
	/// (Fehlerprotokoll). Die Daten der Jahre gehen vorher als Datei an den Client (Anhang "archive", XML gezippt), der
	/// Anfangsbestand der Bilanzkonten übernimmt den Stand am Beginn des ersten bleibenden Jahres, dessen Saldozeilen und
	/// die der späteren verlieren das Archivierte. Belege der Jahre gehen mit ihren Buchungen und Verknüpfungen, Rechnungen
	/// bis zum Ende des Archivs ohne verbleibende Buchung mit ihren Salden und Mahnungen.
	/// </summary>
	public partial class TzNetClient: INetClient
	{
		#region local commands
		/// <summary>
		/// Returns eNoError on success; every failing step returns its own error code at once, and
		/// a blocking transaction link also produces an error protocol output table.
		/// </summary>
		internal TzCommandError Archive()
		{
			TzCommandError result;

			#region check on input values
			// The input must provide a FiscalYear table with an Int32 column fiscalYearID; a
			// failed check is returned unchanged.
			result = CheckOnInputValues(TZ_CI.ds_in, "FiscalYear",
				1, new object[] { "fiscalYearID", "System.Int32" });
			if(result != TzCommandError.eNoError)
				return result;
			#endregion

			int fiscalYearID = (int)TZ_CI.ds_in.Tables["FiscalYear"].Rows[0]["fiscalYearID"];
			TzDBManager dbFY = new TzDBManager(TZ_CI);
			TzDataTable dataFY = null;

			dbFY.Table = TzTable.FiscalYear;
			// Only the date range of the chosen year is read, and the client criterion means an ID
			// of another client finds no row and yields eObbenix_ArchFiscalYear.
			dbFY.SelFlt = dbFY.SelFlt.Empty | TzFiscalYearFilter.dateFrom | TzFiscalYearFilter.dateUntil;
			dbFY.Criteria.Add(TzFiscalYearFilter.fiscalYearID, TzSQLOperator.Equal, fiscalYearID);
			dbFY.Criteria.Add(TzFiscalYearFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);

			result = dbFY.dbSelect(out dataFY);
			if(result != TzCommandError.eNoError)
				return result;

			if(dataFY.Rows.Count == 0)
				return TzCommandError.eObbenix_ArchFiscalYear;

			TzDataTable dataNextFY = null;
			dbFY.Table = TzTable.FiscalYear;
			dbFY.SelFlt = dbFY.SelFlt.Empty | TzFiscalYearFilter.fiscalYearID | TzFiscalYearFilter.dateFrom;
			// Every year starting after the chosen year's end remains; sorting by dateFrom puts
			// the year directly after the archive first, and without any such year the command
			// stops with eObbenix_ArchInvalidArchiveRange.
			dbFY.Criteria.Add(TzFiscalYearFilter.dateFrom, TzSQLOperator.GreaterThan, dataFY.Rows[0][TzFiscalYearFilter.dateUntil].DateValue);
			dbFY.Criteria.Add(TzFiscalYearFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbFY.Order.Add(TzFiscalYearFilter.dateFrom, SortOrder.Ascending);

			result = dbFY.dbSelect(out dataNextFY);
			if(result != TzCommandError.eNoError)
				return result;
			if(dataNextFY.Rows.Count == 0)
				return TzCommandError.eObbenix_ArchInvalidArchiveRange;

			string fileName = null;
			string textFileName = null;
			TzDataTable dataYear = null;
			dbFY.Table = TzTable.FiscalYear;
			dbFY.SelFlt = dbFY.SelFlt.Empty | TzFiscalYearFilter.fiscalYearID | TzFiscalYearFilter.dateFrom | TzFiscalYearFilter.dateUntil | TzFiscalYearFilter.name;
			// The chosen year and every year starting no later than it, oldest first, form the set
			// that is archived.
			dbFY.Criteria.Add(TzFiscalYearFilter.dateFrom, TzSQLOperator.LessOrEqual, dataFY.Rows[0][TzFiscalYearFilter.dateFrom].DateValue);
			dbFY.Criteria.Add(TzFiscalYearFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbFY.Order.Add(TzFiscalYearFilter.dateFrom, SortOrder.Ascending);

			result = dbFY.dbSelect(out dataYear);
			if(result != TzCommandError.eNoError)
				return result;
			// With the ascending order the last row is the chosen year, so tdate is the archive's
			// end and ftdate the start of its oldest year.
			int dyCount = dataYear.Rows.Count - 1;
			DateTime tdate = dataYear.Rows[dyCount][TzFiscalYearFilter.dateUntil].DateValue;
			DateTime ftdate = dataYear.Rows[0][TzFiscalYearFilter.dateFrom].DateValue;
			// The base file name joins the client name built from its code with both bounds
			// formatted as ddMMyyyy.
			textFileName = string.Format("{0}-{1}-{2}", TzUtils.CreateClientXMLName(sqlHelper.ClientCache[ClientGUID][TzClientFilter.code].StringTrimValue, ClientName),
				ftdate.ToString("ddMMyyyy"), tdate.ToString("ddMMyyyy"));

			System.Collections.Generic.List<int> deleteFiscalYearIDs = new System.Collections.Generic.List<int>(dataYear.Rows.Count);
			foreach(TzDataRow dr in dataYear.Rows)
				deleteFiscalYearIDs.Add(dr.ID);

			// die Belege der Jahre; einer, der mit einem Beleg nach dem Archiv verknüpft ist, hält es auf
			TzDataTable archiveTransactions = null;
			dbFY.Table = TzTable.Transaction;
			dbFY.SelFlt = dbFY.SelFlt.Empty | TzTransactionFilter.transactionID | TzTransactionFilter.docNum | TzTransactionFilter.docDate;
			dbFY.Criteria.Add(TzTransactionFilter.fiscalYearFID, TzSQLOperator.In, deleteFiscalYearIDs);
			result = dbFY.dbSelect(out archiveTransactions);
			if(result != TzCommandError.eNoError)
				return result;
			// This Guid list drives the link check and the later deletions; it is empty when the
			// years hold no transaction, which skips both.
			List<Guid> transactionIDs = archiveTransactions.Rows.Cast<TzDataRow>().Select(dr => dr.Guid).ToList();

			TzErrorProtocol ep = new TzErrorProtocol(TzTable.Transaction);
			if(transactionIDs.Count > 0)
			{
				TzDataTable links = null;
				dbFY.Table = TzTable.TransactionLink;
				dbFY.SelFlt = dbFY.SelFlt.All;
				dbFY.Criteria.Add(TzTransactionLinkFilter.originTransactionFID, TzSQLOperator.In, transactionIDs);
				// Or joins the two In conditions, so a link is found when either end lies in the
				// archive.
				dbFY.Criteria.GroupOperator(TzSQLGroupOperator.Or);
				dbFY.Criteria.Add(TzTransactionLinkFilter.linkedTransactionFID, TzSQLOperator.In, transactionIDs);
				result = dbFY.dbSelect(out links);
				if(result != TzCommandError.eNoError)
					return result;
				System.Collections.Generic.HashSet<Guid> epUniqueTransactions = new System.Collections.Generic.HashSet<Guid>();
				foreach(TzDataRow link in links.Rows)
				{
					Guid origin = link[TzTransactionLinkFilter.originTransactionFID].GuidValue;
					Guid linked = link[TzTransactionLinkFilter.linkedTransactionFID].GuidValue;
					// Links with both ends archived are deleted with the transactions and do not
					// block.
					if(transactionIDs.Contains(origin) && transactionIDs.Contains(linked))
						continue;
					// Here exactly one end is archived; that transaction is reported, and the
					// HashSet keeps a transaction with several outside links to one protocol
					// entry.
					Guid inArchive = transactionIDs.Contains(origin) ? origin : linked;
					if(epUniqueTransactions.Add(inArchive))
						ep.Add(new TzErrorItem(TzCommandError.eObbenix_ArchPostingTransactionLinkOverYears,
							archiveTransactions.Rows.Cast<TzDataRow>().First(dr => dr.Guid == inArchive)));
				}
			}
			// The check runs before the export and before any change, so a blocked archive writes
			// nothing and returns the protocol as an output table.
			if(ep.Count > 0)
			{
				this.AddOutTable(ep.ToDataTable());
				result = TzCommandError.eObbenix_ArchPostingsError;
				return result;
			}

			using(DataSet ds = TzTypesSettings.CreateDS(false))
			{
				TelbeNix.TzExportSettings es = new TelbeNix.TzExportSettings();
				// The export covers fiscal-year data up to the archive's end date, without system
				// data and without validation.
				es.ExportKind = TzExportKind.tzexkDataFiscalYear;
				es.SystemDataState = System.Windows.Forms.CheckState.Unchecked;
				es.MandalinkDocDate = tdate;
				es.MandalinkModifyDate = DateTime.MinValue;

				TzDataManager dm = new TzDataManager(this);
				dm.withValidation = false;
				dm.clientID = this.ClientID;
				result = dm.Export(es, ds);
				if(result != TzCommandError.eNoError)
					return result;

				// The client in the exported copy is renamed with the archive range.
				if(ds.Tables.Contains("Client") && ds.Tables["Client"].Rows.Count > 0)
					ds.Tables["Client"].Rows[0]["name"] = string.Format("{0}-{1}-{2}", ClientName,
						ftdate.ToString("ddMMyyyy"), tdate.ToString("ddMMyyyy"));
				//Write To File
				fileName = TzTypesSettings.GetTempFileFullPath(textFileName + ".xml");
				// The schema is written with the data so the XML can be read back into a DataSet
				// with its column types.
				ds.WriteXml(fileName, XmlWriteMode.WriteSchema);

				string zipFileName = TzTypesSettings.GetTempFileFullPath(textFileName + ".zip");
				string[] zipFileNames = new string[] { fileName };
				// After zipping, the XML is deleted and fileName points to the zip that is
				// attached at the end.
				TzUtils.ZipAll(0, zipFileNames, zipFileName);

				TzUtils.DeleteFiles(zipFileNames);
				fileName = zipFileName;
			}

			// Salden der Bilanzkonten im letzten archivierten und den bleibenden Jahren
			List<int> nextFiscalYearIDs = dataNextFY.Rows.Cast<TzDataRow>().Select(dr => dr.ID).ToList();
			DataTable dataBalanz = null;
			dbFY.Table = TzTable.Balance;
			dbFY.SelFlt = dbFY.SelFlt.All;
			// Balance rows of the chosen year and all remaining years are loaded; the earlier
			// archived years need none, since accumulated rows of the chosen year already hold
			// their totals.
			dbFY.Criteria.Add(TzBalanceFilter.fiscalYearFID, TzSQLOperator.In, new List<int>(nextFiscalYearIDs) { fiscalYearID });
			result = dbFY.dbSelect(out dataBalanz);
			if(result != TzCommandError.eNoError)
				return result;

			TzDataTable dataAccount = null;
			dbFY.Table = TzTable.Account;
			dbFY.SelFlt = dbFY.SelFlt.Empty | TzAccountFilter.accountID | TzAccountFilter.accTypeFID |
							TzAccountFilter.startingBalance | TzAccountFilter.startingBalanceFC;
			dbFY.Criteria.Add(TzAccountFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			// Only asset and liability accounts are adjusted, because their starting balance must
			// carry the archived amounts forward.
			dbFY.Criteria.Add(TzAccountFilter.accTypeFID, TzSQLOperator.In, new System.Collections.Generic.List<int> { (int)TzAccountTypeEnum.Assets, (int)TzAccountTypeEnum.Liabilities });
			result = dbFY.dbSelect(out dataAccount);
			if(result != TzCommandError.eNoError)
				return result;

			// Both helpers read 0 for a missing row or a DBNull cell, so an account without a row
			// in the chosen or first remaining year subtracts nothing.
			Func<DataRow, string, decimal> amount = (row, column) => row == null || row[column] == DBNull.Value ? 0m : Convert.ToDecimal(row[column]);
			Func<DataRow, string, int> number = (row, column) => row == null || row[column] == DBNull.Value ? 0 : Convert.ToInt32(row[column]);
			foreach(TzDataRow dr in dataAccount.Rows)
			{
				DataRow archived = dataBalanz.Select(string.Format("accountFID = {0} AND fiscalYearFID = {1}", dr.ID, fiscalYearID)).FirstOrDefault();
				// Because of the ascending sort, nextFiscalYearIDs[0] is the year right after the
				// archive, and its resultCF amounts are the result carried into it.
				DataRow first = dataBalanz.Select(string.Format("accountFID = {0} AND fiscalYearFID = {1}", dr.ID, nextFiscalYearIDs[0])).FirstOrDefault();

				decimal amountCredit = amount(archived, "amountCredit");
				decimal amountDebit = amount(archived, "amountDebit");
				decimal amountCreditFC = amount(archived, "amountCreditFC");
				decimal amountDebitFC = amount(archived, "amountDebitFC");
				decimal resultCFCreditAmount = amount(first, "resultCFCreditAmount");
				decimal resultCFDebitAmount = amount(first, "resultCFDebitAmount");
				int numCredit = number(archived, "numCredit");
				int numDebit = number(archived, "numDebit");
				decimal startingBalance = dr[TzAccountFilter.startingBalance].DecimalValue;
				decimal startingBalanceFC = dr[TzAccountFilter.startingBalanceFC].DecimalValue;

				// Every remaining year's row of the account loses the chosen year's totals; for
				// example, amountDebit 900 in a later row and 500 in the archived row leaves 400.
				foreach(DataRow dri in dataBalanz.Select(string.Format("accountFID = {0} AND fiscalYearFID <> {1}", dr.ID, fiscalYearID)))
				{
					dri["amountCredit"] = amount(dri, "amountCredit") - amountCredit;
					dri["amountDebit"] = amount(dri, "amountDebit") - amountDebit;
					dri["amountCreditFC"] = amount(dri, "amountCreditFC") - amountCreditFC;
					dri["amountDebitFC"] = amount(dri, "amountDebitFC") - amountDebitFC;
					//-----------------------------------------
					dri["resultCFCreditAmount"] = amount(dri, "resultCFCreditAmount") - resultCFCreditAmount;
					dri["resultCFDebitAmount"] = amount(dri, "resultCFDebitAmount") - resultCFDebitAmount;
					//-----------------------------------------
					dri["numCredit"] = number(dri, "numCredit") - numCredit;
					dri["numDebit"] = number(dri, "numDebit") - numDebit;

					dbFY.Table = TzTable.Balance;
					// The adjusted DataRow is written back by its balanceID, and only the eight
					// recalculated columns are updated.
					dbFY.DataRow = new TzDataRow(TzTable.Balance, dri);
					dbFY.UpdFlt = dbFY.UpdFlt.Empty | TzBalanceFilter.amountCredit | TzBalanceFilter.amountDebit |
							TzBalanceFilter.amountCreditFC | TzBalanceFilter.amountDebitFC |
							TzBalanceFilter.resultCFCreditAmount | TzBalanceFilter.resultCFDebitAmount |
							TzBalanceFilter.numCredit | TzBalanceFilter.numDebit;
					dbFY.Criteria.Add(TzBalanceFilter.balanceID, TzSQLOperator.Equal, dbFY.DataRow.ID);
					result = dbFY.dbUpdate();
					if(result != TzCommandError.eNoError)
						return result;
				}

				int factor = 1;
				// Assets grow with debit and liabilities with credit, so the sign is reversed for
				// liabilities.
				if(dr[TzAccountFilter.accTypeFID].IntValue != (int)TzAccountTypeEnum.Assets)
					factor = -1;

				// Example: an asset with startingBalance 100, amountDebit 500, amountCredit 200
				// and no carried result gives 100 + (500 - 200) = 400. A liability with
				// startingBalance 100, amountCredit 500 and amountDebit 200 gives 100 - (200 -
				// 500) = 400.
				decimal cfb = startingBalance + factor * (amountDebit - amountCredit + resultCFDebitAmount - resultCFCreditAmount);
				decimal cfbFC = startingBalanceFC + factor * (amountDebitFC - amountCreditFC + resultCFDebitAmount - resultCFCreditAmount);

				dbFY.Table = TzTable.Account;
				// A fresh row carrying only the two starting balances is written to the account by
				// accountID.
				dbFY.DataRow = new TzDataRow(TzTable.Account);
				dbFY.UpdFlt = dbFY.UpdFlt.Empty | TzAccountFilter.startingBalance | TzAccountFilter.startingBalanceFC;
				dbFY.DataRow[TzAccountFilter.startingBalance].Value = cfb;
				dbFY.DataRow[TzAccountFilter.startingBalanceFC].Value = cfbFC;
				dbFY.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.Equal, dr.ID);
				result = dbFY.dbUpdate();
				if(result != TzCommandError.eNoError)
					return result;
			}

			// die Belege der Jahre mit ihren Buchungen, Verknüpfungen und Rechnungssalden
			if(transactionIDs.Count > 0)
			{
				// Dependent rows are deleted first and the Transaction rows last, and links are
				// removed by both their origin and their linked end.
				foreach(var (table, column) in new (TzTable, Enum)[] {
					(TzTable.Posting, TzPostingFilter.transactionFID),
					(TzTable.TransactionLink, TzTransactionLinkFilter.originTransactionFID),
					(TzTable.TransactionLink, TzTransactionLinkFilter.linkedTransactionFID),
					(TzTable.InvoiceBalance, TzInvoiceBalanceFilter.transactionFID),
					(TzTable.BankLink, TzBankLinkFilter.transactionFID),
					(TzTable.ReportTransaction, TzReportTransactionFilter.transactionFID),
					(TzTable.RecurrentTransactionLink, TzRecurrentTransactionLinkFilter.transactionFID),
					(TzTable.Transaction, TzTransactionFilter.transactionID) })
				{
					dbFY.Table = table;
					dbFY.Criteria.Add(column, TzSQLOperator.In, transactionIDs);
					result = dbFY.dbDelete();
					if(result != TzCommandError.eNoError)
						return result;
				}
			}
			// Invoice balances booked to the archived years are removed even when no archived
			// transaction refers to them.
			dbFY.Table = TzTable.InvoiceBalance;
			dbFY.Criteria.Add(TzInvoiceBalanceFilter.fiscalYearFID, TzSQLOperator.In, deleteFiscalYearIDs);
			result = dbFY.dbDelete();
			if(result != TzCommandError.eNoError)
				return result;

			//delete Invoices: bis zum Ende des Archivs, ohne verbleibende Buchung
			DataTable archiveInvoices = null;
			dbFY.Table = TzTable.Invoice;
			dbFY.SelFlt = dbFY.SelFlt.Empty | TzInvoiceFilter.invoiceID;
			dbFY.Criteria.Add(TzInvoiceFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			// The candidates are all client invoices dated up to the archive's end; an invoice
			// still referenced by a posting that survived the deletion above is kept.
			dbFY.Criteria.Add(TzInvoiceFilter.invoiceDate, TzSQLOperator.LessOrEqual, tdate);
			result = dbFY.dbSelect(out archiveInvoices);
			if(result != TzCommandError.eNoError)
				return result;

			foreach(DataRow dr in archiveInvoices.Rows)
			{
				Guid invoiceID = (Guid)dr["invoiceID"];
				dbFY.Table = TzTable.Posting;
				dbFY.Criteria.Add(TzPostingFilter.invoiceFID, TzSQLOperator.Equal, invoiceID);
				int postings;
				result = dbFY.dbCount(out postings);
				if(result != TzCommandError.eNoError)
					return result;
				if(postings > 0)
					continue;

				// Invoice balances and reminder details of the invoice are deleted before the
				// invoice row itself.
				dbFY.Table = TzTable.InvoiceBalance;
				dbFY.Criteria.Add(TzInvoiceBalanceFilter.invoiceFID, TzSQLOperator.Equal, invoiceID);
				result = dbFY.dbDelete();
				if(result != TzCommandError.eNoError)
					return result;

				dbFY.Table = TzTable.ReminderDetail;
				dbFY.Criteria.Add(TzReminderDetailFilter.invoiceFID, TzSQLOperator.Equal, invoiceID);
				result = dbFY.dbDelete();
				if(result != TzCommandError.eNoError)
					return result;

				dbFY.Table = TzTable.Invoice;
				dbFY.Criteria.Add(TzInvoiceFilter.invoiceID, TzSQLOperator.Equal, invoiceID);
				result = dbFY.dbDelete();
				if(result != TzCommandError.eNoError)
					return result;
			}

			// The fiscal year rows go last, after all data selected by their IDs.
			result = DeleteFiscalYear(deleteFiscalYearIDs);
			if(result != TzCommandError.eNoError)
				return result;

			// If the session's current year was archived, it switches to the last row of
			// dataNextFY, the latest remaining year.
			if(deleteFiscalYearIDs.Contains(TZ_CI.FiscalYearID))
			{
				result = SetGlobalFiscalYear(dataNextFY.Rows[dataNextFY.Rows.Count - 1].ID, DateTime.MinValue);
				if(result != TzCommandError.eNoError)
					return result;
			}

			// The zip reaches the caller as the attachment named archive.
			TzQueryAttachment qa = new TzQueryAttachment("archive", fileName, false);
			qa.removable = true;
			sendQuery.Attachments.Add(qa);

			// Every session of the same client is sent SendGlobalClients with this session as the
			// argument.
			foreach(INetClient nc in Server.FindClientsByClientGUID(ClientGUID))
				nc.SendGlobalClients(this);

			// Every failure returned earlier, so result is eNoError here.
			return result;
		}
		#endregion
	}
}
