/*
 * Sends debtor, creditor, transaction and invoice commands through TzQuery objects and copies the
 * returned tables back into the caller's objects. Most methods follow the same steps. They build a
 * command query for one TzCommand, attach DataTables holding the data or filter, and pass the
 * query to ProcessQuery. When the result is OK they reset the local object and re-import it from
 * the named result tables. Most methods catch exceptions, report them through OnExceptionCatched
 * and return INTERNAL_API_EXCEPTION instead of throwing. Saving transactions and invoices can also
 * clear the balance cache, apply fiscal-year defaults and refresh number ranges, and the bulk
 * loads replace the shared transactionList and invoiceList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DradaVel;
using IxtaVik;

namespace PelvaTor
{
	public partial class TzClientManager:
		TzBaseClientManager,
		DradaVel.IClientQueryManager
	{
        #region methods

        /// <summary>
        /// Sends the debtor as three tables (debtor row, its Person row and one row per pay
        /// method). On an OK result it replaces the debtor's state with what the server returned,
        /// so server-assigned values end up in the caller's object.
        /// </summary>
        public TzCommandError SaveDebtor(DradaVel.Debtor debtor)
		{
			// Stays OK unless the server reports otherwise; every non-OK server result is returned
			// unchanged.
			TzCommandError lastError = TzCommandError.OK;
			try
			{
				using (TzQuery commandQuery = new TzQuery(this,TzCommand.MD_BP_Debtor_SAVE))
				{
					DataTable table = debtor.ExportToDataTable();
					commandQuery.DS.Tables.Add(table);
					DataTable person = debtor.Person.ExportToDataTable();
					commandQuery.DS.Tables.Add(person);
					// A throwaway PayMethod only supplies the empty table schema, and each of the
					// debtor's pay methods appends one row. A debtor with no pay methods still
					// sends the table, empty.
					DataTable paymethodTable = new DradaVel.PayMethod().CreateTableSchema(null);
					foreach (DradaVel.PayMethod payMethod in debtor.PayMethods)
					{
						payMethod.ExportToDataRow(paymethodTable,null);
					}
					commandQuery.DS.Tables.Add(paymethodTable);
					using (TzQuery resultQuery = ProcessQuery(commandQuery))
					{
						lastError = resultQuery.Result;
						if (lastError == TzCommandError.OK)
						{
							// Result tables are looked up by name. If one is absent, the lookup
							// yields null and the next Rows access throws, which the catch turns
							// into INTERNAL_API_EXCEPTION.
							table = resultQuery.DS.Tables["Debtor"];
							person = resultQuery.DS.Tables["Person"];
							paymethodTable = resultQuery.DS.Tables["PayMethod"];

							// Reset runs before any Import, so the returned rows are read into a
							// reset object and the returned pay methods are added to it.
							debtor.Reset();
							// Only the first Debtor and Person rows are used. An empty result
							// table throws here and ends in the catch below.
							debtor.Import(table.Rows[0]);
							debtor.Person.Import(person.Rows[0]);
							foreach (DataRow paymethod in paymethodTable.Rows)
							{
								DradaVel.PayMethod payMethod = new DradaVel.PayMethod();
								payMethod.Import(paymethod);
								debtor.PayMethods.Add(payMethod);
							}
						}
					}
				}
				return lastError;
			}
			catch(System.Exception ex)
			{
				// The exception is reported with the method name and swallowed, so the caller sees
				// only the INTERNAL_API_EXCEPTION code.
				OnExceptionCatched("TzClientManager.SaveDebtor", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// Deletes by key only: a single-row "Debtor" table with partyFID is all that is sent. The
		/// local debtor is reset only after the server confirms.
		/// </summary>
		public TzCommandError DeleteDebtor(DradaVel.Debtor debtor)
		{
			TzCommandError lastError = TzCommandError.OK;
			try
			{
				using (TzQuery commandQuery = new TzQuery(this,TzCommand.MD_BP_Debtor_DELETE))
				{
					// Tables.Add(name) creates the table and attaches it to the command's DataSet
					// in one step.
					DataTable table = commandQuery.DS.Tables.Add("Debtor");
					table.Columns.Add("partyFID", typeof(Int32));

					DataRow row = table.NewRow();
					row["partyFID"] = debtor.PartyFID;
					table.Rows.Add(row);
					using (TzQuery resultQuery = ProcessQuery(commandQuery))
					{
						lastError = resultQuery.Result;
						if (lastError == TzCommandError.OK)
						{
							debtor.Reset();
						}
					}
				}
				return lastError;
			}
			catch(System.Exception ex)
			{
				OnExceptionCatched("TzClientManager.DeleteDebtor", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		
		/// <summary>
		/// Same flow as SaveDebtor, with the entity table read back under the name "Creditor"
		/// together with Person and PayMethod.
		/// </summary>
		public TzCommandError SaveCreditor(DradaVel.Creditor creditor)
		{
			TzCommandError lastError = TzCommandError.OK;
			try
			{
				using (TzQuery commandQuery = new TzQuery(this,TzCommand.MD_BP_Creditor_SAVE))
				{
					DataTable table = creditor.ExportToDataTable();
					commandQuery.DS.Tables.Add(table);
					DataTable person = creditor.Person.ExportToDataTable();
					commandQuery.DS.Tables.Add(person);
					DataTable paymethodTable = new DradaVel.PayMethod().CreateTableSchema(null);
					foreach (DradaVel.PayMethod payMethod in creditor.PayMethods)
					{
						payMethod.ExportToDataRow(paymethodTable,null);
					}
					commandQuery.DS.Tables.Add(paymethodTable);
					using (TzQuery resultQuery = ProcessQuery(commandQuery))
					{
						lastError = resultQuery.Result;
						if (lastError == TzCommandError.OK)
						{
							table = resultQuery.DS.Tables["Creditor"];
							person = resultQuery.DS.Tables["Person"];
							paymethodTable = resultQuery.DS.Tables["PayMethod"];
							creditor.Reset();
							creditor.Import(table.Rows[0]);
							creditor.Person.Import(person.Rows[0]);
							foreach (DataRow paymethod in paymethodTable.Rows)
							{
								DradaVel.PayMethod payMethod = new DradaVel.PayMethod();
								payMethod.Import(paymethod);
								creditor.PayMethods.Add(payMethod);
							}
						}
					}
				}
				return lastError;
			}
			catch(System.Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveCreditor", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// Same flow as DeleteDebtor, sending the creditor's partyFID in a "Creditor" table.
		/// </summary>
		public TzCommandError DeleteCreditor(DradaVel.Creditor creditor)
		{
			TzCommandError lastError = TzCommandError.OK;
			try
			{
				using (TzQuery commandQuery = new TzQuery(this,TzCommand.MD_BP_Creditor_DELETE))
				{
					DataTable table = commandQuery.DS.Tables.Add("Creditor");
					table.Columns.Add("partyFID", typeof(Int32));

					DataRow row = table.NewRow();
					row["partyFID"] = creditor.PartyFID;
					table.Rows.Add(row);
					using (TzQuery resultQuery = ProcessQuery(commandQuery))
					{
						lastError = resultQuery.Result;
						if (lastError == TzCommandError.OK)
						{
							creditor.Reset();
						}
					}
				}
				return lastError;
			}
			catch(System.Exception ex)
			{
				OnExceptionCatched("TzClientManager.DeleteCreditor", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}


		/// <summary>
		/// Loads every transaction with no filter table and rebuilds transactionList. It then
		/// attaches each returned posting to its transaction through a lookup keyed by the
		/// transaction's Guid.
		/// </summary>
		public TzCommandError LoadTransactions()
		{
			TzCommandError lastError = TzCommandError.OK;
			try
			{
				using (TzQuery commandQuery = new TzQuery(this,TzCommand.MD_TRX_Transaction_LOAD))
				{
					using (TzQuery resultQuery = ProcessQuery(commandQuery))
					{
						lastError = resultQuery.Result;
						if (lastError == TzCommandError.OK)
						{
							DataTable transactionTable = resultQuery.DS.Tables["Transaction"];
							DataTable postingTable = resultQuery.DS.Tables["Posting"];
							// The dictionary exists only for this call to match postings to
							// transactions. A duplicate Guid in the result makes Add throw, which
							// ends in the catch.
							Dictionary<Guid,Transaction> transactionDictionary = new Dictionary<Guid,Transaction>();
							// The list is cleared only after an OK result, so a failed command
							// keeps the old contents. An exception during the loop leaves it
							// partly filled.
							transactionList.Clear();
							foreach (DataRow row in transactionTable.Rows)
							{
								Transaction transaction = new Transaction();
								transaction.Import(row);
								transactionList.Add(transaction);
								transactionDictionary.Add(transaction.Guid, transaction);
							}
							// The Posting table may be missing, in which case the transactions are
							// kept without postings. The Transaction table is not checked this
							// way.
							if (postingTable != null)
							{
								foreach (DataRow row in postingTable.Rows)
								{
									Posting posting = new Posting();
									posting.Import(row);
									// A posting whose TransactionFID matches no loaded transaction
									// makes the indexer throw KeyNotFoundException, caught below.
									transactionDictionary[posting.TransactionFID].Postings.Add(posting);
								}
							}
						}
					}
				}
				return lastError;
			}
			catch(System.Exception ex)
			{
				OnExceptionCatched("TzClientManager.LoadTransactions", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// Fills the given transaction in place from the server. The filter carries its ID and the
		/// type Standard, and the postings are rebuilt from the returned Posting table.
		/// </summary>
		public TzCommandError LoadTransaction(Transaction transaction)
		{
			TzCommandError lastError = TzCommandError.OK;
			try
			{
				using (TzQuery commandQuery = new TzQuery(this,TzCommand.MD_TRX_Transaction_SELECT))
				{
					DataTable filterTable = new DataTable("Transaction");
					filterTable.Columns.Add("transactionID", typeof(Guid));
					filterTable.Columns.Add("transactionTypeFID", typeof(Int32));

					DataRow filterRow = filterTable.NewRow();
					filterRow["transactionID"] = transaction.ID;
					// The same two-column filter layout is used by LoadInvoice with the type
					// Invoice, so the type field decides which kind of record is matched.
					filterRow["transactionTypeFID"] = (int)TzTransactionType.Standard;
					filterTable.Rows.Add(filterRow);
					commandQuery.DS.Tables.Add(filterTable);
					using (TzQuery queryResult = ProcessQuery(commandQuery))
					{
						lastError = queryResult.Result;
						if (lastError == TzCommandError.OK)
						{
							filterTable = queryResult.DS.Tables["Transaction"];
							DataTable postingTable = queryResult.DS.Tables["Posting"];
							transaction.Reset();
							transaction.Import(filterTable.Rows[0]);
							// Here the Posting table must be present; if it is null, the loop
							// throws and the catch returns INTERNAL_API_EXCEPTION.
							foreach (DataRow postingRow in postingTable.Rows)
							{
								Posting posting = new Posting();
								posting.Import(postingRow);
								transaction.Postings.Add(posting);
							}
						}
					}
				}
				return lastError;
			}
			catch(System.Exception ex)
			{
				OnExceptionCatched("TzClientManager.LoadTransaction", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// Builds an empty Transaction carrying only the posting's TransactionFID and hands it to
		/// the caller before loading. The out value is therefore never null, even when the load
		/// fails and the object stays unfilled.
		/// </summary>
		public TzCommandError LoadTransactionByPosting(IPosting posting, out ITransaction transaction)
		{
			Transaction t = new Transaction();
			t.ID = posting.TransactionFID;
			transaction = t;
			return LoadTransaction(t);
		}

		/// <summary>
		/// Sends the transaction header and all postings, then replaces the transaction with the
		/// server's version. That version includes fiscal-year defaults and refreshed number
		/// ranges.
		/// </summary>
		public TzCommandError SaveTransaction(Transaction transaction)
		{
			TzCommandError lastError = TzCommandError.OK;
			try
			{
				using (TzQuery commandQuery = new TzQuery(this,TzCommand.MD_TRX_Transaction_SAVE))
				{
					DataTable transactionTable = transaction.ExportToDataTable();
					commandQuery.DS.Tables.Add(transactionTable);
					DataTable postingTable = new Posting().CreateTableSchema(null);
					// Postings are renumbered only when there is at least one and the first has
					// index 0. For example, indexes 0,0,0 become 1,2,3, while 5,6,7 are sent
					// unchanged. Only the first posting is checked.
					bool updatePostingIndex = transaction.Postings.Count > 0 && transaction.Postings[0].PostingIndex == 0;
					int currentPostingIndex = 0;
					foreach (Posting p in transaction.Postings)
					{
						if (updatePostingIndex)
						{
							p.PostingIndex = ++currentPostingIndex;
						}
						// Every posting is linked to the header by setting TransactionFID before
						// export. This changes the caller's postings even if the save later fails.
						p.TransactionFID = transaction.ID;
						p.ExportToDataRow(postingTable, null);
					}
					commandQuery.DS.Tables.Add(postingTable);
					using (TzQuery queryResult = ProcessQuery(commandQuery))
					{
						lastError = queryResult.Result;
						if (lastError == TzCommandError.OK)
						{
							// The balance cache is cleared only after a successful save and only
							// when AutoResetBalanceCache is set.
							if (AutoResetBalanceCache)
							{
								ResetBalancesCache();
							}

							// Defaults are applied to the result DataSet before the import below,
							// so the imported rows are read after that processing.
							FillDefaultsFromUserFiscalYear(queryResult.DS);
							transactionTable = queryResult.DS.Tables["Transaction"];
							postingTable = queryResult.DS.Tables["Posting"];
							transaction.Reset();
							transaction.Import(transactionTable.Rows[0]);
							foreach (DataRow postingRow in postingTable.Rows)
							{
								Posting posting = new Posting();
								posting.Import(postingRow);
								transaction.Postings.Add(posting);
							}
							// Runs after the import and receives the whole result query rather
							// than a single table.
							RefreshNumRange(queryResult);
						}
					}
				}
				return lastError;
			}
			catch(System.Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveTransaction", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// Wraps the single transaction in a list so that the list overload both deletes it and
		/// resets it on success.
		/// </summary>
		public TzCommandError DeleteTransaction(Transaction transaction)
		{
			DataRowList<Transaction> transactions = new DataRowList<Transaction>();
			transactions.Add(transaction);
			return DeleteTransactions(transactions);
		}

		/// <summary>
		/// Deletes the given IDs with one command. A Settings table always goes along with
		/// withWarning set to true, and the balance cache is reset after an OK result when
		/// AutoResetBalanceCache is set.
		/// </summary>
		public TzCommandError DeleteTransactions(List<Guid> transactionIDs, DataTable dt_Settings)
		{
			TzCommandError lastError = TzCommandError.OK;
			
			try
			{
				using (TzQuery commandQuery = new TzQuery(this,TzCommand.MD_TRX_Transaction_DELETE))
				{
					DataTable filterTable = new DataTable("Transaction");
					filterTable.Columns.Add("transactionID", typeof(Guid));
					foreach (Guid id in transactionIDs)
					{
						DataRow filterRow = filterTable.NewRow();
						filterRow["transactionID"] = id;
						filterTable.Rows.Add(filterRow);
					}
					commandQuery.DS.Tables.Add(filterTable);
					// A null settings argument is replaced by a one-row Settings table. A
					// caller-supplied table must already have at least one row, because Rows[0] is
					// written below.
					if (dt_Settings == null)
					{
						dt_Settings = new DataTable("Settings");
						DataRow eRow = dt_Settings.NewRow();
						dt_Settings.Rows.Add(eRow);
					}
					// The caller's table is attached to this command's DataSet and gains a
					// withWarning column if it lacks one, so the caller's table is changed.
					commandQuery.DS.Tables.Add(dt_Settings);
					if (!dt_Settings.Columns.Contains("withWarning"))
					{
						dt_Settings.Columns.Add("withWarning", typeof(System.Boolean));
					}
					// The loop repeats only while doCallAgain is true, and the flag is reset to
					// false at the start of each pass.
					Boolean doCallAgain = false;
					Boolean doWarn = true;
					dt_Settings.Rows[0]["withWarning"] = doWarn;
					do
					{
						doCallAgain = false;
						// Uses the two-argument ProcessQuery with false, unlike the other calls
						// here.
						using (TzQuery queryResult = ProcessQuery(commandQuery,false))
						{
							lastError = queryResult.Result;
							if (lastError == TzCommandError.OK)
							{
								if (AutoResetBalanceCache)
								{
									ResetBalancesCache();
								}
							}
						}
					}
					while (doCallAgain);
				}
				return lastError;
			}
			catch(System.Exception ex)
			{
				OnExceptionCatched("TzClientManager.DeleteTransactions", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// Collects the IDs of the given transactions and forwards them to the ID overload. Each
		/// transaction object is reset only when the whole delete returns OK.
		/// </summary>
		public TzCommandError DeleteTransactions(DataRowList<Transaction> transactions, Boolean? deleteLinkedDocuments = null)
		{
			List<Guid> ids = new List<Guid>();

			foreach (Transaction t in transactions)
			{
				ids.Add(t.ID);
			}

			DataTable dtSettings = null;
			// Without a deleteLinkedDocuments value no Settings table is built here, and the ID
			// overload creates its default one-row table instead.
			if (deleteLinkedDocuments != null)
			{
				dtSettings = new DataTable("Settings");
				dtSettings.Columns.Add("delLinkedDoc", typeof(Boolean));
				// One row holding only delLinkedDoc; the ID overload later adds withWarning to
				// this same row.
				dtSettings.Rows.Add(new object[] { deleteLinkedDocuments });
			}

			TzCommandError lastError = DeleteTransactions(ids, dtSettings);

			if (lastError == TzCommandError.OK)
			{
				foreach (Transaction t in transactions)
				{
					t.Reset();
				}
			}
			return lastError;
		}

		/// <summary>
		/// Sends the recurrent transaction IDs in one table and returns the server result directly.
		/// There is no try/catch, so exceptions reach the caller, and an empty list sends an empty
		/// table.
		/// </summary>
		public TzCommandError DeleteRecurrentTransactions(List<Guid> recurrentTransactionFIDs)
		{
			using (TzQuery commandQuery = new TzQuery(this,TzCommand.MD_RTRX_RECURRENTTRANSACTION_DELETE))
			{
				DataTable table = commandQuery.DS.Tables.Add("RecurrentTransaction");
				table.Columns.Add("recurrentTransactionID", typeof(Guid));
				foreach (Guid id in recurrentTransactionFIDs)
				{
					DataRow row = table.NewRow();
					row["recurrentTransactionID"] = id;
					table.Rows.Add(row);
				}
				using (TzQuery resultQuery = ProcessQuery(commandQuery))
				{
					return resultQuery.Result;
				}
			}
		}

		/// <summary>
		/// Looks up a transaction by its document number. The out value is a new Transaction on any
		/// returned code, filled only on OK, and it is set to null only when an exception occurs.
		/// </summary>
		public TzCommandError FindTransaction(Int32 docNum, out Transaction transaction)
		{
			TzCommandError lastError = TzCommandError.OK;
			try
			{
				transaction = new Transaction();
				using (TzQuery commandQuery = new TzQuery(this,TzCommand.MD_TRX_Transaction_FIND))
				{
					DataTable table = new DataTable("Transaction");
					table.Columns.Add("docNum", typeof(Int32));

					DataRow row = table.NewRow();
					row["docNum"] = docNum;
					table.Rows.Add(row);
					commandQuery.DS.Tables.Add(table);
					using (TzQuery queryResult = ProcessQuery(commandQuery))
					{
						lastError = queryResult.Result;
						if (lastError == TzCommandError.OK)
						{
							table = queryResult.DS.Tables["Transaction"];
							DataTable postingTable = queryResult.DS.Tables["Posting"];
							transaction.Reset();
							transaction.Import(table.Rows[0]);
							foreach (DataRow postingRow in postingTable.Rows)
							{
								Posting posting = new Posting();
								posting.Import(postingRow);
								transaction.Postings.Add(posting);
							}
						}
					}
				}
				return lastError;
			}
			catch(System.Exception ex)
			{
				transaction = null;
				OnExceptionCatched("TzClientManager.FindTransaction", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		
		/// <summary>
		/// Replaces invoiceList with every invoice the server returns. Only invoice rows are
		/// imported, with no transactions or postings.
		/// </summary>
		public TzCommandError LoadInvoices()
		{
			TzCommandError lastError = TzCommandError.OK;
			try
			{
				using (TzQuery commandQuery = new TzQuery(this,TzCommand.MD_TRX_Invoice_LOAD))
				{
					using (TzQuery resultQuery = ProcessQuery(commandQuery))
					{
						lastError = resultQuery.Result;
						if (lastError == TzCommandError.OK)
						{
							DataTable invoiceTable = resultQuery.DS.Tables["Invoice"];
							invoiceList.Clear();
							foreach (DataRow row in invoiceTable.Rows)
							{
								Invoice invoice = new Invoice();
								invoice.Import(row);
								invoiceList.Add(invoice);
							}
						}
					}
				}
				return lastError;
			}
			catch(System.Exception ex)
			{
				OnExceptionCatched("TzClientManager.LoadInvoices", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		
		/// <summary>
		/// Loads invoices through an "InvoiceFilter" row. Passing true for debtorOrCreditor selects
		/// the debtor role, and false selects the creditor role. Passing false for onlyOpen sends
		/// the INVALID open status.
		/// </summary>
		public TzCommandError LoadInvoicesBy(bool debtorOrCreditor, bool onlyOpen, DateTime? dateFrom = null, DateTime? dateUntil = null, DateTime? valueDate = null)
		{
			TzCommandError lastError = TzCommandError.OK;
			try
			{
				using (TzQuery commandQuery = new TzQuery(this,TzCommand.MD_TRX_Invoice_FILTERLOAD))
				{
					DataTable filterTable = commandQuery.DS.Tables.Add("InvoiceFilter");
					filterTable.Columns.Add("openStatus", typeof(Int32));
					filterTable.Columns.Add("personRoleFID", typeof(int));
					// Each date column exists only when its argument is non-null. A
					// DateTime.MinValue argument still adds the column but leaves its value
					// DBNull, because the value is set only below.
					if (dateFrom != null)
						filterTable.Columns.Add("dateFrom", typeof(DateTime));
					if (dateUntil != null)
						filterTable.Columns.Add("dateUntil", typeof(DateTime));
					if (valueDate != null)
						filterTable.Columns.Add("DiscDate", typeof(DateTime));

					filterTable.Rows.Add(filterTable.NewRow());
					if (onlyOpen)
						filterTable.Rows[0]["openStatus"] = (int)TzInvoiceOpenStatus.OPEN;
					else
						filterTable.Rows[0]["openStatus"] = (int)TzInvoiceOpenStatus.INVALID;

					if (debtorOrCreditor)
						filterTable.Rows[0]["personRoleFID"] = (int)TzPersonRole.Debtor;
					else
						filterTable.Rows[0]["personRoleFID"] = (int)TzPersonRole.Creditor;
					
					// Dates are cut to midnight with .Date, so a time of 14:30 is dropped. The
					// valueDate argument is sent in the DiscDate column.
					if (dateFrom != null && (DateTime)dateFrom != DateTime.MinValue)
						filterTable.Rows[0]["dateFrom"] = ((DateTime)dateFrom).Date;
					if (dateUntil != null && (DateTime)dateUntil != DateTime.MinValue)
						filterTable.Rows[0]["dateUntil"] = ((DateTime)dateUntil).Date;
					if (valueDate != null && (DateTime)valueDate != DateTime.MinValue)
						filterTable.Rows[0]["DiscDate"] = ((DateTime)valueDate).Date;

					using (TzQuery resultQuery = ProcessQuery(commandQuery))
					{
						lastError = resultQuery.Result;
						if (lastError == TzCommandError.OK)
						{
							DataTable invoiceTable = resultQuery.DS.Tables["Invoice"];
							// As in LoadInvoices, the list is replaced only after an OK result.
							invoiceList.Clear();
							foreach (DataRow row in invoiceTable.Rows)
							{
								Invoice invoice = new Invoice();
								invoice.Import(row);
								invoiceList.Add(invoice);
							}
						}
					}
				}
				return lastError;
			}
			catch(System.Exception ex)
			{
				// Exceptions from this method are reported under the name LoadInvoicesByValueDate.
				OnExceptionCatched("TzClientManager.LoadInvoicesByValueDate", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// Builds two filter tables, a Transaction row with the invoice ID and type Invoice, and an
		/// Invoice row with the role and withPaymentPostings set to true. OnLoadInvoice then sends
		/// the query and fills the invoice.
		/// </summary>
		public TzCommandError LoadInvoice(Invoice invoice)
		{
			TzCommandError lastError = TzCommandError.OK;
			try
			{
				using (TzQuery commandQuery = new TzQuery(this,TzCommand.MD_TRX_Invoice_LOADSINGLE))
				{
					DataTable filterInvoiceTransactionTable = new DataTable("Transaction");
					filterInvoiceTransactionTable.Columns.Add("transactionID", typeof(Guid));
					filterInvoiceTransactionTable.Columns.Add("transactionTypeFID", typeof(Int32));

					DataRow filterInvoiceTransactionRow = filterInvoiceTransactionTable.NewRow();
					filterInvoiceTransactionRow["transactionID"] = invoice.ID;
					filterInvoiceTransactionRow["transactionTypeFID"] = (int)TzTransactionType.Invoice;
					filterInvoiceTransactionTable.Rows.Add(filterInvoiceTransactionRow);
					commandQuery.DS.Tables.Add(filterInvoiceTransactionTable);

					DataTable filterInvoiceTable = commandQuery.DS.Tables.Add("Invoice");
					filterInvoiceTable.Columns.Add("personRoleFID", typeof(Int32)); // default roleFID, if no Posting exists
					filterInvoiceTable.Columns.Add("withPaymentPostings", typeof(Boolean));
					DataRow filterInvoiceRow = filterInvoiceTable.NewRow();
					filterInvoiceRow["personRoleFID"] = (int)invoice.PersonRoleFID;
					filterInvoiceRow["withPaymentPostings"] = true;
					filterInvoiceTable.Rows.Add(filterInvoiceRow);
					// The result of OnLoadInvoice becomes this method's return value; the query is
					// disposed after it returns.
					lastError = OnLoadInvoice(invoice, commandQuery);
				}
				return lastError;
			}
			catch(System.Exception ex)
			{
				OnExceptionCatched("TzClientManager.LoadInvoice", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}


		/// <summary>
		/// Creates an Invoice holding only the posting's InvoiceFID and exposes it through the out
		/// parameter before loading, so the caller always gets an object, filled only on success.
		/// </summary>
		public TzCommandError LoadInvoiceByPosting(IPosting posting, out IInvoice invoice)
		{
			Invoice i = new Invoice();
			i.ID = posting.InvoiceFID;

			invoice = i;
			return LoadInvoice(i);
		}

		/// <summary>
		/// Sends the invoice row, its transaction row and, if present, its postings. On OK it
		/// rebuilds the invoice, its transaction and postings from the result tables.
		/// </summary>
		public TzCommandError SaveInvoice(DradaVel.Invoice invoice)
		{
			TzCommandError lastError = TzCommandError.OK;
			try
			{
				using (TzQuery commandQuery = new TzQuery(this,TzCommand.MD_TRX_Invoice_SAVE))
				{
					// The duplication-check flag is set on the invoice itself before export, so
					// the exported invoice row carries it.
					invoice[TzInvoiceFrnFilter.checkDuplication].Value = true;
					DataTable invoiceTable = invoice.ExportToDataTable();
					commandQuery.DS.Tables.Add(invoiceTable);
					DataTable transactionTable = invoice.Transaction.ExportToDataTable();
					commandQuery.DS.Tables.Add(transactionTable);
					// When the invoice has no postings, no Posting table is added to the request.
					DataTable postingTable = null;
					
					invoice.Transaction.ID = invoice.ID; // invoice.Transaction.Posting.ExportToDataRow support missing InvoiceFID
					if (invoice.Transaction.Postings.Count > 0)
					{
						postingTable = new Posting().CreateTableSchema(null);
						int currentPostingIndex = 0;
						foreach (Posting p in invoice.Transaction.Postings)
						{
							p.InvoiceFID = invoice.ID;
							// Unlike SaveTransaction, postings are always renumbered from 1,
							// whatever indexes they had. Each posting is also tied to the invoice
							// through InvoiceFID.
							p.PostingIndex = ++currentPostingIndex;
							p.ExportToDataRow(postingTable, null);
						}
						commandQuery.DS.Tables.Add(postingTable);
					}
					using (TzQuery resultQuery = ProcessQuery(commandQuery))
					{
						lastError = resultQuery.Result;
						if (lastError == TzCommandError.OK)
						{
							if (AutoResetBalanceCache)
							{
								ResetBalancesCache();
							}

							FillDefaultsFromUserFiscalYear(resultQuery.DS);
							invoice.Reset();
							invoiceTable = resultQuery.DS.Tables["Invoice"];
							transactionTable = resultQuery.DS.Tables["Transaction"];
							postingTable = resultQuery.DS.Tables["Posting"];
							invoice.Import(invoiceTable.Rows[0]);
							// The transaction and its postings are imported only when exactly one
							// transaction row comes back. In that case the Posting table must
							// exist, or the loop throws.
							if (transactionTable.Rows.Count == 1)
							{
								invoice.Transaction.Import(transactionTable.Rows[0]);
								foreach (DataRow postingRow in postingTable.Rows)
								{
									Posting posting = new Posting();
									posting.Import(postingRow);
									invoice.Transaction.Postings.Add(posting);
								}
							}
							
							RefreshNumRange(resultQuery);
						}
					}
				}
				return lastError;
			}
			catch(System.Exception ex)
			{
				OnExceptionCatched("TzClientManager.SaveInvoice", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}
		
		/// <summary>
		/// Sends the raw QR-bill text and lets the server create the invoice from it. The out
		/// invoice stays null unless the result is OK, and is otherwise filled like in SaveInvoice.
		/// </summary>
		public TzCommandError SaveQrBillInvoice(string qrbill, out Invoice invoice)
		{
			invoice = null;
			TzCommandError lastError = TzCommandError.OK;
			
			try
			{
				using (TzQuery commandQuery = new TzQuery(this,TzCommand.MD_TRX_Invoice_SAVE_QRBILL))
				{
					DataTable indexTable = new DataTable("QrBill");
					indexTable.Columns.Add("content", typeof(string));
					// Rows.Add with a single value fills the one content column of the new row.
					indexTable.Rows.Add(qrbill);
					commandQuery.DS.Tables.Add(indexTable);
	
					using (TzQuery resultQuery = ProcessQuery(commandQuery))
					{
						lastError = resultQuery.Result;
						if (lastError == TzCommandError.OK)
						{
							invoice = new Invoice();
							
							if (AutoResetBalanceCache)
							{
								ResetBalancesCache();
							}
	
							FillDefaultsFromUserFiscalYear(resultQuery.DS);
							invoice.Reset();
							DataTable invoiceTable = resultQuery.DS.Tables["Invoice"];
							DataTable transactionTable = resultQuery.DS.Tables["Transaction"];
							DataTable postingTable = resultQuery.DS.Tables["Posting"];
							invoice.Import(invoiceTable.Rows[0]);
							if (transactionTable.Rows.Count == 1)
							{
								invoice.Transaction.Import(transactionTable.Rows[0]);
								foreach (DataRow postingRow in postingTable.Rows)
								{
									Posting posting = new Posting();
									posting.Import(postingRow);
									invoice.Transaction.Postings.Add(posting);
								}
							}
							
							RefreshNumRange(resultQuery);
						}
					}
				}
				
				return lastError;
			}
			catch(System.Exception ex)
			{
				// Exceptions here are reported under the name SaveInvoice.
				OnExceptionCatched("TzClientManager.SaveInvoice", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// Wraps the invoice in a one-element list so the list overload deletes it and resets it on
		/// success.
		/// </summary>
		public TzCommandError DeleteInvoice(Invoice invoice)
		{
			DataRowList<Invoice> invoices = new DataRowList<Invoice>();
			invoices.Add(invoice);
			return DeleteInvoices(invoices);
		}

		/// <summary>
		/// Same command shape as DeleteTransactions(List&lt;Guid&gt;, DataTable), with invoice IDs
		/// in an "Invoice" table. The same rules apply to a supplied Settings table, which needs at
		/// least one row and gains withWarning.
		/// </summary>
		public TzCommandError DeleteInvoices(List<Guid> invoiceIDs, DataTable dt_Settings)
		{
			TzCommandError lastError = TzCommandError.OK;
			try
			{
				using (TzQuery commandQuery = new TzQuery(this,TzCommand.MD_TRX_Invoice_DELETE))
				{
					DataTable filterTable = new DataTable("Invoice");
					filterTable.Columns.Add("invoiceID", typeof(Guid));
					foreach (Guid id in invoiceIDs)
					{
						DataRow filterRow = filterTable.NewRow();
						filterRow["invoiceID"] = id;
						filterTable.Rows.Add(filterRow);
					}
					commandQuery.DS.Tables.Add(filterTable);
					if (dt_Settings == null)
					{
						dt_Settings = new DataTable("Settings");
						DataRow eRow = dt_Settings.NewRow();
						dt_Settings.Rows.Add(eRow);
					}
					commandQuery.DS.Tables.Add(dt_Settings);
					if (!dt_Settings.Columns.Contains("withWarning"))
					{
						dt_Settings.Columns.Add("withWarning", typeof(System.Boolean));
					}
					Boolean doCallAgain = false;
					Boolean doWarn = true;
					dt_Settings.Rows[0]["withWarning"] = doWarn;
					do
					{
						doCallAgain = false;
						using (TzQuery queryResult = ProcessQuery(commandQuery,false))
						{
							lastError = queryResult.Result;
							if (lastError == TzCommandError.OK)
							{
								if (AutoResetBalanceCache)
								{
									ResetBalancesCache();
								}
							}
						}
					}
					while (doCallAgain);
				}
				
				return lastError;
			}
			catch(System.Exception ex)
			{
				OnExceptionCatched("TzClientManager.DeleteInvoices", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// Always passes null settings, so only the default one-row Settings table with withWarning
		/// is sent. The invoices are reset only when the result is OK.
		/// </summary>
		public TzCommandError DeleteInvoices(DataRowList<Invoice> invoices)
		{
			List<Guid> ids = new List<Guid>();

			foreach (Invoice t in invoices)
			{
				ids.Add(t.ID);
			}

			TzCommandError lastError = DeleteInvoices(ids, null);

			if (lastError == TzCommandError.OK)
			{
				foreach (Invoice t in invoices)
				{
					t.Reset();
				}
			}
			return lastError;
		}

		/// <summary>
		/// Looks up an invoice by number for the chosen role, true meaning debtor. The out value is
		/// a new Invoice filled by OnLoadInvoice, and it is null only after an exception.
		/// </summary>
		public TzCommandError FindInvoice(Int32 invoiceNum, bool debtorOrCreditor, out Invoice invoice)
		{
			TzCommandError lastError = TzCommandError.OK;
			try
			{
				invoice = new Invoice();
				using (TzQuery commandQuery = new TzQuery(this,TzCommand.MD_TRX_Invoice_SELECT))
				{
					DataTable filterInvoiceTable = commandQuery.DS.Tables.Add("Invoice");
					filterInvoiceTable.Columns.Add("invoiceNum", typeof(Int32));
					filterInvoiceTable.Columns.Add("personRoleFID", typeof(Int32)); // default roleFID, if no Posting exists
					filterInvoiceTable.Columns.Add("withPaymentPostings", typeof(Boolean));

					DataRow filterInvoiceRow = filterInvoiceTable.NewRow();
					filterInvoiceRow["invoiceNum"] = invoiceNum;
					// Here the enum value itself is stored rather than an int cast; the column is
					// typed Int32.
					filterInvoiceRow["personRoleFID"] = (TzPersonRole)(debtorOrCreditor ? TzPersonRole.Debtor : TzPersonRole.Creditor);
					filterInvoiceRow["withPaymentPostings"] = true;
					filterInvoiceTable.Rows.Add(filterInvoiceRow);
					
					lastError = OnLoadInvoice(invoice, commandQuery);
				}
				return lastError;
			}
			catch(System.Exception ex)
			{
				invoice = null;
				OnExceptionCatched("TzClientManager.FindInvoice", ex);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// Delegates to the list search with false as the fourth argument and returns its first
		/// element. An OK result with an empty list makes invoices[0] throw, and there is no catch
		/// in this method.
		/// </summary>
		public TzCommandError FindFreeInvoice(string freeInvoiceNum, int partyFID, bool debtorOrCreditor, out Invoice invoice)
		{
			invoice = null;

			TzCommandError error = FindFreeInvoices(partyFID, freeInvoiceNum, debtorOrCreditor, false, out IList<Invoice> invoices);
			if (error != TzCommandError.OK)
			{
				return error;
			}
			invoice = invoices[0];
			return TzCommandError.OK;
		}

		public TzCommandError FindFreeInvoice(string freeInvoiceNum, bool debtorOrCreditor, out Invoice invoice)
		{
			invoice = null;
			
			// Same as the overload above but passes -1 as partyFID.
			TzCommandError error = FindFreeInvoices(-1, freeInvoiceNum, debtorOrCreditor, false, out IList<Invoice> invoices);
			if (error != TzCommandError.OK)
			{
				return error;
			}

			invoice = invoices[0];

			return TzCommandError.OK;
		}

		/// <summary>
		/// Public list variant with the first two parameters swapped, passing true as the fourth
		/// argument to the shared search.
		/// </summary>
		public TzCommandError FindFreeInvoices(string freeInvoiceNum, int partyFID, bool debtorOrCreditor, out IList<Invoice> invoices)
		{
			return FindFreeInvoices(partyFID, freeInvoiceNum, debtorOrCreditor, true, out invoices);
		}
		#endregion
	}
}
