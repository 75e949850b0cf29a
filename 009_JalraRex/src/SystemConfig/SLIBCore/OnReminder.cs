/*
 * Reads, saves and deletes payment reminders for the session's client, and maintains the
 * per-language reminder message texts. SaveReminder first calls PrepareReminder, which validates
 * the input and loads the selected invoices. PrepareReminder then repeatedly calls
 * SeparateInvoiceList to split those invoices into one group per party and currency, and calls
 * GetReminderLevel to give each group a starting level. SaveReminder then merges each group into
 * any reminder already stored for that party, currency and date, caps the levels against the fee
 * ladder and the debtor's stop level, and writes one detail row per invoice. DeleteReminder
 * refuses to remove reminders that would leave a lower-level reminder for the same invoices.
 * CopyMessage copies the message texts into other clients' databases, matching rows by language
 * key and fee day order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Library for getting, saving and deleting of reminders
	/// </summary>
	internal partial class OnReminder : SQLTransaction
	{
		#region Get

		/// <summary>
		/// Get List of reminders
		/// </summary>
		/// <param name="ds_in">Input DataSet</param>
		/// <param name="ds_out">Output DataSet</param>
		/// <param name="TZ_CI">Client interface</param>
		/// <returns>Error code</returns>
		internal static TzCommandError GetList(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI)
		{
			// Starts as UnknownError and is overwritten by the view-manager lookup below.
			TzCommandError err = TzCommandError.UnknownError;
			TzDBDataViewManager dvm = null;

			// Fetches the data view manager for the Reminder view. Its column setup is applied to
			// DBM below before the table is read.
			err = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.Reminder, ref dvm);
			if (err != TzCommandError.NoError)
				return err;

			// Limits the list to reminders of the session's client.
			TzDBManager DBM = new TzDBManager(TZ_CI, TzTable.Reminder);
			DBM.Criteria.Add(TzReminderFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);

			DataTable query = null;
			// The view manager configures the columns of DBM first, and FillDBTable then runs the
			// query into query.
			dvm.FillDBManager(DBM, true);
			err = dvm.FillDBTable(DBM, ref query);
			if (err != TzCommandError.NoError)
				return err;

			// The result reaches the caller as an output table of the client interface; ds_out is
			// not written here.
			TZ_CI.AddOutTable(query, null, true);

			return TzCommandError.NoError;
		}

		/// <summary>
		/// Sorts out the invoices, they need to have the same party and the same currency
		/// </summary>
		/// <param name="dtNewInvCollection">New table containing invoices, which pass the criteria</param>
		/// <param name="dtInvoices">Old table, which is gonna contain only invoices, which don't pass through the creteria</param>
		/// <param name="intPartyFID">party FID for collection container</param>
		/// <param name="intCurrencyFID">currency FID for collection container</param>
		private static void SeparateInvoiceList(ref DataTable dtNewInvCollection, ref DataTable dtInvoices, ref int intPartyFID, ref int intCurrencyFID)
		{
			// Clone copies only the schema, so rows that don't match the first invoice can be
			// collected into an empty table with the same columns.
			DataTable dtFilteredInvoices = dtInvoices.Clone();
			// Precondition: dtInvoices has at least one row. The first row's party and currency
			// become the key of this group and are handed back through the ref parameters.
			intPartyFID = (int)dtInvoices.Rows[0]["partyFID"];
			intCurrencyFID = (int)dtInvoices.Rows[0]["currencyFID"];
			// Because the first row always matches its own key, every call moves at least one row
			// out of dtInvoices. Example: rows (P1,EUR), (P2,EUR), (P1,CHF), (P1,EUR) put rows 1
			// and 4 in the group and leave rows 2 and 3.
			foreach (DataRow dtrInvoice in dtInvoices.Rows)
			{
				if (intPartyFID == (int)dtrInvoice["partyFID"]
					&& intCurrencyFID == (int)dtrInvoice["currencyFID"])
				{
					dtNewInvCollection.ImportRow(dtrInvoice);
				}
				else
				{
					dtFilteredInvoices.ImportRow(dtrInvoice);
				}
			}

			// Replaces the caller's table through the ref parameter, so the caller's loop sees
			// only the rows still to be grouped.
			dtInvoices = dtFilteredInvoices;
		}

		#region SaveReminder

		/// <summary>
		/// Prepare to Save the reminder, separating reminders to multiple reminders, due to different Currencies and Parties
		/// </summary>
		/// <param name="ds_in">ds_in of TzNetClient</param>
		/// <param name="ds_out">ds_out of TzNetClient</param>
		/// <param name="TZ_CI">TzNetClient</param>
		/// <param name="separatedReminders">Dictionary of separated reminders with the reminder in dictionary key</param>
		/// <returns>error code</returns>
		private static TzCommandError PrepareReminder(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI, out Dictionary<DataRow, DataTable> separatedReminders)
		{
			// Assigned first so the out parameter holds an empty dictionary even when validation
			// fails below.
			separatedReminders = new Dictionary<DataRow, DataTable>();

			// The Reminder table is checked for one row, because later code reads its fields from
			// Rows[0].
			TzCommandError err = CheckOnInputValues(
				ds_in,
				"Reminder", 1,
				"reminderID", "System.Guid",
				"isPrinted", "System.Boolean",
				"reminderDate", "System.DateTime",
				"valueDate", "System.DateTime",
				"consideredDate", "System.DateTime");

			if (err != TzCommandError.NoError)
				return err;

			// ReminderDetail only supplies the invoice IDs that select the invoices.
			err = CheckOnInputValues(
				ds_in,
				"ReminderDetail", -1,
				"invoiceFID", "System.Guid");

			if (err != TzCommandError.NoError)
				return err;

			DataTable dtReminder = ds_in.Tables["Reminder"];
			DataTable dtReminderDetail = ds_in.Tables["ReminderDetail"];
			DataTable dtInvoices = null;

			// Loads the selected invoices with their number, amount, party, balance and currency.
			// The FiscalYearDB parameter ties the balance to the session's fiscal year.
			TzDBManager DBM = new TzDBManager(TZ_CI, TzTable.FinI);
			// Saldo (berechnet) und Währung sind im Schema der Installation Felder der erweiterten Rechnung, die Partei eine Spalte
			DBM.SelFlt = DBM.SelFlt.Empty | TzInvoiceFilter.Num | TzInvoiceFilter.ID | TzInvoiceFilter.OriginalAmount | TzInvoiceFilter.PartyFID;
			DBM.FrnFlt = DBM.FrnFlt.Empty | TzInvoiceFrnFilter.balance | TzInvoiceFrnFilter.CurrencyFID;
			// Only invoices named in ReminderDetail are selected. IDs that match no invoice are
			// silently dropped here.
			DBM.Criteria.Add(TzInvoiceFilter.ID, TzSQLOperator.InList, SQLTransaction.TableColumnToArray(dtReminderDetail, "invoiceFID"));
			DBM.SetParam(TzFieldParam.FiscalYearDB, TZ_CI.FiscalYearID);
			err = DBM.dbSelect(out dtInvoices);

			if (err != TzCommandError.NoError)
				return err;

			// If none of the requested invoices exist, nothing can be grouped, so an input
			// row-count error is returned.
			if (dtInvoices.Rows.Count == 0)
				return ErrorHelper.InvalidInputRowsCount(dtInvoices, 1);

			// A non-empty reminderID means an existing reminder is being edited. It and its detail
			// rows are deleted, and the save then rebuilds them as new.
			if ((Guid)dtReminder.Rows[0]["reminderID"] != Guid.Empty)
			{
				DBM.Table = TzTable.Reminder;
				DBM.Criteria.Add(TzReminderFilter.ReminderID, TzSQLOperator.Equal, (Guid)dtReminder.Rows[0]["reminderID"]);
				// The criteria are added to the same DBM that ran the invoice select, so the
				// delete runs on the Reminder table keyed by this ID.
				err = DBM.dbDelete();
				if (err != TzCommandError.NoError)
					return err;

				DBM.Table = TzTable.ReminderDetail;
				DBM.Criteria.Add(TzReminderDetailFilter.ReminderFID, TzSQLOperator.Equal, (Guid)dtReminder.Rows[0]["reminderID"]);
				err = DBM.dbDelete();
				if (err != TzCommandError.NoError)
					return err;

				// Indicate, it's a new reminder now
				dtReminder.Rows[0]["reminderID"] = Guid.Empty;
			}

			// An empty Reminder table serves only as a row factory for the dictionary keys. Its
			// rows are never added to the table.
			DataTable dtEmptyReminder = new TzDataTable(TzTable.Reminder).Export();
			// Renamed so the rows match the ReminderDetail column name and the "invoiceFID"
			// lookups in GetReminderLevel and SaveReminder.
			dtInvoices.Columns["invoiceID"].ColumnName = "invoiceFID";

			// Each pass takes one party/currency group out of dtInvoices. The loop ends because
			// SeparateInvoiceList always removes at least the first row.
			while (dtInvoices.Rows.Count > 0)
			{
				int reminderLevel = 0;

				int intPartyFID = -1;
				int intCurrencyFID = -1;
				// It will separate the Invoices having the same party and currency in different data table containers and will
				// put all invoices having other party or different currency back into the dtInvoices data table
				dtReminderDetail = dtInvoices.Clone();
				// The group's party and currency come back through the ref parameters and are
				// stored on the new reminder row below.
				SeparateInvoiceList(ref dtReminderDetail, ref dtInvoices, ref intPartyFID, ref intCurrencyFID);

				#region set reminder level
				// The summed balance of the group must be positive after rounding to cents.
				// Example: balances 10.004 and -10.00 sum to 0.004, which rounds to 0.00, so the
				// whole save fails with OpenAmountCannotBeNull.
				decimal reminderTotalAmount = 0;
				foreach (DataRow row in dtReminderDetail.Rows)
				{
					reminderTotalAmount += (decimal)row["balance"];
				}

				if (Math.Round(reminderTotalAmount, 2) <= 0.00M)
				{
					return TzCommandError.OpenAmountCannotBeNull;
				}

				DateTime dateReminder = (DateTime)TZ_CI.ds_in.Tables["Reminder"].Rows[0]["reminderDate"];
				// Returns the highest level any invoice of the group already has at the reminder
				// date, and also fills a per-invoice reminderLevel column that SaveReminder reads
				// later.
				err = GetReminderLevel(TZ_CI, dtReminderDetail, dateReminder, out reminderLevel);
				if (err != TzCommandError.NoError)
				{
					return err;
				}

				// We need to increment reminder level for new reminder in any case
				reminderLevel++;

				#endregion

				// create new Reminder and add it to the Dictionary
				DataRow reminderRow = dtEmptyReminder.NewRow();
				// The key row carries party, currency and the group level to SaveReminder.
				// Example: stored invoice levels 0 and 2 give a group level of 3.
				reminderRow["partyFID"] = intPartyFID;
				reminderRow["currencyFID"] = intCurrencyFID;
				reminderRow["reminderLevel"] = reminderLevel;
				// The key is a fresh DataRow, so every group gets its own entry even when two
				// groups share party and currency.
				separatedReminders.Add(reminderRow, dtReminderDetail);
			}


			return TzCommandError.NoError;
		}

		/// <summary>
		/// This will get reminder level for specified date for the list of invoices
		/// </summary>
		/// <param name="TZ_CI">Obbenix Net Client in order to interact with database</param>
		/// <param name="dtInvoices">Table which contains Invoices</param>
		/// <param name="dateReminder">The date for which the calculation will be done</param>
		/// <param name="reminderLevel">Will contain the new reminder level</param>
		/// <returns>error code</returns>
		private static TzCommandError GetReminderLevel(TzNetClient TZ_CI, DataTable dtInvoices, DateTime dateReminder, out int reminderLevel)
		{
			TzCommandError err = TzCommandError.NoError;
			reminderLevel = 0;
			DataTable dtReminderLevels = null;

			// get reminder levels for invoices
			err = SqlQueries.InvoiceReminder.dbGetInvoiceLevelByDate(TZ_CI, TableColumnToArray(dtInvoices, "invoiceFID"), dateReminder.Date, ref dtReminderLevels);
			if (err != TzCommandError.NoError)
			{
				return err;
			}

			// calculate reminder level for reminder
			foreach (DataRow row in dtReminderLevels.Rows)
			{
				// The group level is the maximum over all returned rows. It stays 0 when the query
				// returns none.
				int currentReminderLevel = (int)row["reminderLevel"];
				// Example: returned levels 1, 3 and 2 leave reminderLevel at 3.
				reminderLevel = reminderLevel < currentReminderLevel ? currentReminderLevel : reminderLevel;
			}

			// add new column for saving reminder level for invoice
			if (!dtInvoices.Columns.Contains("reminderLevel"))
			{
				// The column is added only once, so a table that already has it keeps its values
				// for rows that are skipped below.
				dtInvoices.Columns.Add("reminderLevel", typeof(int));
			}

			// set reminder level for invoices
			foreach (DataRow invoice in dtInvoices.Rows)
			{
				// Finds this invoice's stored level among the query results by matching the
				// invoice ID as a quoted string.
				DataRow[] dataRow = dtReminderLevels.Select(string.Format("invoiceFID = '{0}'", invoice["invoiceFID"]));
				// Only invoices with a non-negative balance get a level. Rows with a negative
				// balance keep whatever the column already held, which is DBNull for a freshly
				// added column.
				if ((decimal)invoice["balance"] >= 0)
				{
					if (dataRow.Length > 0)
						invoice["reminderLevel"] = dataRow[0]["reminderLevel"];
					else
						invoice["reminderLevel"] = 0;
				}
			}
			return err;
		}

		/// <summary>
		/// Save reminder
		/// </summary>
		/// <param name="ds_in">Input DataSet</param>
		/// <param name="ds_out">Output DataSet</param>
		/// <param name="TZ_CI">Client interface</param>
		/// <returns>Error code</returns>
		internal static TzCommandError SaveReminder(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI)
		{
			Dictionary<DataRow, DataTable> separatedReminders;
			// All validation, grouping and the removal of an edited reminder happen here before
			// anything new is written.
			TzCommandError err = PrepareReminder(ds_in, ds_out, TZ_CI, out separatedReminders);
			if (err != TzCommandError.NoError)
				return err;

			// Collects "invoice already in a reminder" findings. They do not stop the save and are
			// reported together at the end.
			TzErrorProtocol errProt = new TzErrorProtocol(TzTable.ReminderDetail);

			// Each key is one party/currency group. Its value holds the invoice rows, including
			// their reminderLevel column.
			foreach (DataRow reminderRow in separatedReminders.Keys)
			{
				// get all references after prepare function called
				int PartyFID = (int)reminderRow["partyFID"];
				int CurrencyFID = (int)reminderRow["currencyFID"];
				int ReminderLevel = (int)reminderRow["reminderLevel"];
				DataTable container = separatedReminders[reminderRow];

				// Dates and the printed flag are shared by all groups and come from the single
				// input Reminder row. The .Date calls drop the time part.
				DataTable dtReminder = ds_in.Tables["Reminder"];
				Guid guidReminderID = Guid.Empty;

				bool isPrinted = (bool)dtReminder.Rows[0]["isPrinted"];
				DateTime ReminderDate = ((DateTime)dtReminder.Rows[0]["reminderDate"]).Date;
				DateTime ValueDate = ((DateTime)dtReminder.Rows[0]["valueDate"]).Date;
				DateTime ConsideredDate = ((DateTime)dtReminder.Rows[0]["consideredDate"]).Date;

				// look for an existing reminder of the same party, currency and date
				DataTable dtTMP = null;
				// A stored reminder for the same party, currency and reminder date is reused
				// rather than a second one being created.
				TzDBManager dbm = new TzDBManager(TZ_CI, false);
				dbm.Table = TzTable.Reminder;
				dbm.SelFlt = dbm.SelFlt.All;
				dbm.Criteria.Add(TzReminderFilter.PartyFID, TzSQLOperator.Equal, PartyFID);
				dbm.Criteria.Add(TzReminderFilter.CurrencyFID, TzSQLOperator.Equal, CurrencyFID);
				dbm.Criteria.Add(TzReminderFilter.ReminderDate, TzSQLOperator.Equal, ReminderDate);
				err = dbm.dbSelect(out dtTMP);
				if (err != TzCommandError.NoError)
					return err;

				bool isNewReminder = true;

				HashSet<Guid> newInvoices = new HashSet<Guid>();
				// When a match exists, its level can only grow: Math.Max keeps the higher of the
				// stored and the calculated level.
				if (dtTMP.Rows.Count > 0)
				{
					int oldLevel = (int)dtTMP.Rows[0]["reminderLevel"];

					ReminderLevel = Math.Max(ReminderLevel, oldLevel);

					isNewReminder = false;
					guidReminderID = (Guid)dtTMP.Rows[0]["reminderID"];

					DataTable dtReminderDetails = null;
					dbm.Table = TzTable.ReminderDetail;
					dbm.SelFlt = dbm.SelFlt.All;
					dbm.Criteria.Add(TzReminderDetailFilter.ReminderFID, TzSQLOperator.Equal, guidReminderID);
					err = dbm.dbSelect(out dtReminderDetails);
					if (err != TzCommandError.NoError)
						return err;

					// Invoices already on the stored reminder but not in the new group are added
					// to the container, so the rebuilt reminder keeps them.
					foreach (DataRow row in dtReminderDetails.Rows)
					{
						bool found = false;
						foreach (DataRow r in container.Rows)
						{
							if ((Guid)row["invoiceFID"] == (Guid)r["invoiceFID"])
							{
								found = true;
								break;
							}
						}

						// These carried-over invoices are recorded in newInvoices. Their level is
						// then taken as stored instead of being recalculated below.
						if (!found)
						{
							container.ImportRow(row);
							newInvoices.Add((Guid)row["invoiceFID"]);
						}

					}

					// All old detail rows of the reused reminder are deleted, because every
					// invoice in the container is inserted again below.
					dbm.Reset();
					dbm.Table = TzTable.ReminderDetail;
					dbm.Criteria.Add(TzReminderDetailFilter.ReminderFID, TzSQLOperator.Equal, guidReminderID);
					err = dbm.dbDelete();
					if (err != TzCommandError.NoError)
						return err;
				}

				// A new reminder gets a fresh ID here. A reused one keeps the ID of the stored
				// row.
				if (isNewReminder)
					guidReminderID = Guid.NewGuid();

				// Creating a reminder needs Insert rights and changing one needs Update rights.
				// The check comes after the detail rows of a reused reminder have already been
				// deleted.
				if ((isNewReminder && !TZ_CI.Access(TzAccessMethod.Insert)) || (!isNewReminder && !TZ_CI.Access(TzAccessMethod.Update)))
					return TzCommandError.AccessLimitation;

				DataTable dtReminderFees = null;

				// The client's fee ladder is sorted by day order descending, so row 0 holds the
				// highest configured level and the row count is the number of levels.
				dbm.Table = TzTable.ReminderFee;
				dbm.SelFlt = dbm.SelFlt.All;
				dbm.Criteria.Add(TzReminderFeeFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
				dbm.Order.Add(TzReminderFeeFilter.DayOrder, SortOrder.Descending);
				err = dbm.dbSelect(out dtReminderFees);
				if (err != TzCommandError.NoError)
					return err;

				// The debtor's reminder stop level is read from the party's record. Rows[0]
				// assumes the party has one.
				TzDataTable dtDebtorSettings = null;
				dbm.Table = TzTable.CustSupp;
				dbm.SelFlt = dbm.SelFlt.Empty | TzDebtorFilter.ReminderStopLevel;
				dbm.Criteria.Add(TzDebtorFilter.PartyID, TzSQLOperator.Equal, PartyFID);
				err = dbm.dbSelect(out dtDebtorSettings);
				if (err != TzCommandError.NoError)
					return err;

				int debtorStopLevel = dtDebtorSettings.Rows[0][TzDebtorFilter.ReminderStopLevel].IntValue;
				// The stop level only caps when it lies between 1 and the number of fees. Example:
				// with 3 fees and stop level 2, a level of 3 becomes 2. A stop level of 0 or 5
				// changes nothing.
				if (debtorStopLevel > 0 && debtorStopLevel <= dtReminderFees.Rows.Count && ReminderLevel > debtorStopLevel)
				{
					// if debtor level is between 1 and available fees and calculated reminder
					// level is higher, then we need to set debtor level to reminder level
					ReminderLevel = debtorStopLevel;
				}

				// A level above the highest fee day order, or any level when no fees exist,
				// becomes one past the fee count. Example: fees 3, 2, 1 and level 5 give level 4.
				// With no fees the level is 1.
				if (dtReminderFees.Rows.Count <= 0 || (int)dtReminderFees.Rows[0]["dayorder"] < ReminderLevel)
				{
					ReminderLevel = dtReminderFees.Rows.Count + 1;
				}

				// Each invoice of the group gets one new detail row pointing at this reminder,
				// with its own level.
				foreach (DataRow rowInvoice in container.Rows)
				{
					TzDataTable dtReminderDetail = null;
					dbm.Table = TzTable.ReminderDetail;
					dbm.SelFlt = dbm.SelFlt.All;
					// Rechnung und Mahnung sind hier Spalten der Position (invoiceFID, reminderFID); einen Mahnstopp je Position
					// (Dunningstop, eines anderen Schemas) gibt es nicht: der Mahnstopp steht bei der Rechnung (noReminders)
					dbm.FrnFlt = dbm.FrnFlt.Empty;
					dbm.Criteria.Add(TzReminderDetailFilter.InvoiceFID, TzSQLOperator.Equal, (Guid)rowInvoice["invoiceFID"]);
					// At this point any stored detail row for the invoice belongs to another
					// reminder, since this reminder's rows were deleted. Such a hit is logged but
					// the invoice is still inserted.
					err = dbm.dbSelect(out dtReminderDetail);
					if (err != TzCommandError.NoError)
						return err;

					if (dtReminderDetail.Rows.Count > 0)
						errProt.Add(new TzErrorItem(TzCommandError.InvoiceIsInUseByReminder, dtReminderDetail.Rows[0]));

					TzDataTable dtInvoice = null;
					dbm.Table = TzTable.FinI;
					dbm.SelFlt = dbm.SelFlt.All;
					dbm.FrnFlt = dbm.FrnFlt.Empty | TzInvoiceFrnFilter.DebitRmndDate | TzInvoiceFrnFilter.balance;
					// der Saldo rechnet bis ins Geschäftsjahr der Sitzung, wie in PrepareReminder
					dbm.SetParam(TzFieldParam.FiscalYearDB, TZ_CI.FiscalYearID);
					dbm.Criteria.Add(TzInvoiceFilter.ID, TzSQLOperator.Equal, (Guid)rowInvoice["invoiceFID"]);
					// Reloads the invoice for its balance and due date, with the balance computed
					// for the session's fiscal year.
					err = dbm.dbSelect(out dtInvoice);
					if (err != TzCommandError.NoError)
						return err;

					// The detail row starts as a copy of the container row, so its reminderLevel
					// comes from GetReminderLevel or, for carried-over invoices, from the stored
					// detail.
					TzDataRow dtrReminderDetail = new TzDataRow(TzTable.ReminderDetail);
					dtrReminderDetail.Import(rowInvoice, false);
					int invoiceReminderLevel = dtrReminderDetail[TzReminderDetailFilter.ReminderLevel].IntValue;

					// Invoices carried over from the stored reminder keep their level unchanged.
					// All others are recalculated against ValueDate.
					if (!newInvoices.Contains(dtrReminderDetail[TzReminderDetailFilter.InvoiceFID].GuidValue))
					{
						// A fully paid invoice drops back to level 0.
						if (dtInvoice.Rows[0][TzInvoiceFrnFilter.balance].DecimalValue == 0)
						{
							invoiceReminderLevel = 0;
						}
						else if (invoiceReminderLevel == 0)
						{
							DateTime tmpDateTime = dtInvoice.Rows[0][TzInvoiceFilter.DueDate].DateValue;
							// An invoice at level 0 rises to 1 only once ValueDate is past the due
							// date. Example: due on the 10th, value date the 11th gives 11 <= 11,
							// so the level becomes 1. A value date of the 10th keeps it at 0.
							if (tmpDateTime.AddDays(1) <= ValueDate)
							{
								invoiceReminderLevel = invoiceReminderLevel + 1;
							}
						}
						else
						{
							// For an invoice already reminded, finds its latest reminder date on
							// or before ValueDate.
							TzDataTable dtRemMaxDates = null;
							dbm.Table = TzTable.ReminderDetail;
							dbm.FrnFlt = dbm.FrnFlt.Empty | TzReminderDetailFrnFilter.ReminderDate;
							dbm.Criteria.Add(TzReminderDetailFilter.InvoiceFID, TzSQLOperator.Equal, (Guid)rowInvoice["invoiceFID"]);
							dbm.Criteria.Add(TzReminderDetailFrnFilter.ReminderDate, TzSQLOperator.LessThanEqual, ValueDate);
							dbm.Order.Add(TzReminderDetailFrnFilter.ReminderDate, SortOrder.Descending);
							err = dbm.dbSelect(out dtRemMaxDates);
							if (err != TzCommandError.NoError)
								return err;

							// With no earlier reminder the date stays MinValue, so the day check
							// below passes for any realistic ValueDate.
							DateTime ReminderMaxDate = DateTime.MinValue;
							if (dtRemMaxDates.Rows.Count > 0)
								ReminderMaxDate = dtRemMaxDates.Rows[0][TzReminderDetailFrnFilter.ReminderDate].DateValue;

							// Uses the waiting days of the fee for the next level. If no fee has
							// that day order, the level stays the same.
							DataRow[] fees = dtReminderFees.Select("dayorder = " + (invoiceReminderLevel + 1));
							// Example: last reminded on the 1st and the next fee needs 10 days,
							// giving the 11th. A value date of the 12th raises the level by one,
							// while the 11th does not because the test is strict.
							if (fees.Length > 0 && ReminderMaxDate.AddDays((int)fees[0]["days"]) < ValueDate)
							{
								invoiceReminderLevel = invoiceReminderLevel + 1;
							}
						}

						// The same stop-level cap and fee-ladder limit as for the reminder level
						// are applied to each invoice.
						if (debtorStopLevel > 0 && debtorStopLevel <= dtReminderFees.Rows.Count && invoiceReminderLevel > debtorStopLevel)
							invoiceReminderLevel = debtorStopLevel;

						if (dtReminderFees.Rows.Count <= 0 || (int)dtReminderFees.Rows[0]["dayorder"] < invoiceReminderLevel)
						{
							invoiceReminderLevel = dtReminderFees.Rows.Count + 1;
						}
					}

					DataTable tmp = null;
					// The detail is bound to the reminder ID before the reminder row itself is
					// written below.
					dtrReminderDetail[TzReminderDetailFilter.ReminderFID].Value = guidReminderID;
					dtrReminderDetail[TzReminderDetailFilter.ReminderLevel].Value = invoiceReminderLevel;
					dbm.DataRow = dtrReminderDetail;
					dbm.SelFlt = dbm.SelFlt.Empty;
					// A failed insert returns at once. Rows already written for earlier invoices
					// and groups stay written.
					err = dbm.dbInsert(out tmp);
					if (err != TzCommandError.NoError)
						return err;
				}

				// The header row is built from scratch with the final capped level, the shared
				// dates, and the recording time and user of this save.
				TzDataRow dtrReminder = new TzDataRow(TzTable.Reminder);
				dtrReminder[TzReminderFilter.ReminderID].Value = guidReminderID;
				dtrReminder[TzReminderFilter.ReminderLevel].Value = ReminderLevel;
				dtrReminder[TzReminderFilter.ReminderDate].Value = ReminderDate;
				dtrReminder[TzReminderFilter.ValueDate].Value = ValueDate;
				dtrReminder[TzReminderFilter.ConsideredDate].Value = ConsideredDate;
				dtrReminder[TzReminderFilter.PartyFID].Value = PartyFID;
				dtrReminder[TzReminderFilter.CurrencyFID].Value = CurrencyFID;
				dtrReminder[TzReminderFilter.IsPrinted].Value = isPrinted;
				dtrReminder[TzReminderFilter.RecordingDate].Value = System.DateTime.Now;
				dtrReminder[TzReminderFilter.UserFID].Value = TZ_CI.UserID;
				dbm.DataRow = dtrReminder;
				// New reminders are inserted with the ID set above. Reused ones are updated by ID.
				if (isNewReminder)
				{
					err = dbm.dbInsertWithID(out dtTMP);
				}
				else
				{
					// XOR takes the ID column out of the full update set, so every other column is
					// overwritten while the key stays as it is.
					dbm.UpdFlt = dbm.UpdFlt.All ^ TzReminderFilter.ReminderID;
					dbm.Criteria.Add(TzReminderFilter.ReminderID, TzSQLOperator.Equal, guidReminderID);
					err = dbm.dbUpdate(out dtTMP);
				}

				if (err != TzCommandError.NoError)
					return err;
			}


			// Even when every group was saved, any invoice found in another reminder turns the
			// result into InvoiceIsInUseByReminder, and the findings are returned as an output
			// table.
			if (errProt.Count > 0)
			{
				TZ_CI.AddOutTable(errProt.ToDataTable(), null, true);
				return TzCommandError.InvoiceIsInUseByReminder;
			}
			else return TzCommandError.NoError;
		}
		#endregion

		/// <summary>
		/// Delete reminder
		/// </summary>
		/// <param name="ds_in">Input DataSet</param>
		/// <param name="ds_out">Output DataSet</param>
		/// <param name="TZ_CI">Client interface</param>
		/// <returns>Error code</returns>
		internal static TzCommandError DeleteReminder(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI)
		{
			// Accepts any number of reminder IDs. All of them are checked before any is removed.
			TzCommandError err = CheckOnInputValues(
				ds_in,
				"Reminder", -1,
				"reminderID", "System.Guid");

			if (err != TzCommandError.NoError)
				return err;

			DataTable dtReminder = ds_in.Tables["Reminder"];
			// The same ID list later excludes the reminders being deleted from the conflict
			// search.
			IList guids = TableColumnToArray(dtReminder, TzReminderFilter.ReminderID);

			TzDBManager DBM = new TzDBManager(TZ_CI, false);
			TzDataTable dtOldReminder = null;
			DBM.Table = TzTable.Reminder;
			// Loads the reminders to delete with the level, party and currency that the conflict
			// test needs, highest level first.
			DBM.SelFlt = DBM.SelFlt.Empty | TzReminderFilter.ReminderID | TzReminderFilter.ReminderLevel | TzReminderFilter.PartyFID | TzReminderFilter.CurrencyFID;
			DBM.Criteria.Add(TzReminderFilter.ReminderID, TzSQLOperator.InList, guids);
			DBM.Order.Add(TzReminderFilter.ReminderLevel, SortOrder.Descending);
			err = DBM.dbSelect(out dtOldReminder);
			if (err != TzCommandError.NoError)
				return err;

			// A reminder may not be deleted while a lower-level reminder of the same party and
			// currency, one that is not also being deleted, still covers one of its invoices.
			foreach (TzDataRow dr in dtOldReminder.Rows)
			{
				DataTable dtLowerReminder = null;
				DBM.Table = TzTable.Reminder;
				DBM.SelFlt = DBM.SelFlt.Empty | TzReminderFilter.ReminderID;
				// Example: deleting only the level 2 reminder while a level 1 reminder of that
				// party and currency stays finds the level 1 reminder here.
				DBM.Criteria.Add(TzReminderFilter.ReminderLevel, TzSQLOperator.LessThan, dr[TzReminderFilter.ReminderLevel].Value);
				DBM.Criteria.Add(TzReminderFilter.PartyFID, TzSQLOperator.Equal, dr[TzReminderFilter.PartyFID].Value);
				DBM.Criteria.Add(TzReminderFilter.CurrencyFID, TzSQLOperator.Equal, dr[TzReminderFilter.CurrencyFID].Value);
				DBM.Criteria.Add(TzReminderFilter.ReminderID, TzSQLOperator.NotInList, guids);
				err = DBM.dbSelect(out dtLowerReminder);
				if (err != TzCommandError.NoError)
					return err;

				// Only when lower reminders exist are this reminder's invoices loaded and compared
				// with theirs.
				if (dtLowerReminder.Rows.Count > 0)
				{
					DataTable dtInvoices = null;
					DBM.Table = TzTable.ReminderDetail;
					DBM.SelFlt = DBM.SelFlt.Empty | TzReminderDetailFilter.InvoiceFID;
					DBM.Criteria.Add(TzReminderDetailFilter.ReminderFID, TzSQLOperator.Equal, dr.Guid);
					err = DBM.dbSelect(out dtInvoices);
					if (err != TzCommandError.NoError)
						return err;

					// Counts detail rows that put any of this reminder's invoices on one of the
					// lower reminders.
					int intCount = 0;
					DBM.Table = TzTable.ReminderDetail;
					DBM.SelFlt = DBM.SelFlt.Empty | TzReminderDetailFilter.ReminderFID;
					DBM.Criteria.Add(TzReminderDetailFilter.ReminderFID, TzSQLOperator.InList, TableColumnToArray(dtLowerReminder, TzReminderFilter.ReminderID));
					DBM.Criteria.Add(TzReminderDetailFilter.InvoiceFID, TzSQLOperator.InList, TableColumnToArray(dtInvoices, TzReminderDetailFilter.InvoiceFID));
					err = DBM.dbCount(out intCount);
					if (err != TzCommandError.NoError)
						return err;

					// The first conflict aborts the whole delete before the remover runs, so no
					// reminder is removed.
					if (intCount > 0)
					{
						return TzCommandError.ReminderLevelConflict;
					}
				}
			}

			// Removal is handed to TzRemover, which works from the input table and reports to the
			// client's output DataSet.
			TzRemover remover = new TzRemover(dtReminder);
			err = remover.Remove(TZ_CI, TZ_CI.ds_out);
			if (err != TzCommandError.NoError)
				return err;

			// A copy of the input table is added, because a DataTable can belong to only one
			// DataSet.
			ds_out.Tables.Add(dtReminder.Copy());

			return TzCommandError.NoError;
		}

		/// <summary>
		/// Marks every reminder listed in the input Reminder table as printed in one update that
		/// writes only the isPrinted column.
		/// </summary>
		internal static TzCommandError SetIsPrinted(TzNetClient TZ_CI)
		{
			TzCommandError err = CheckOnInputValues(
				TZ_CI.ds_in,
				"Reminder", -1,
				"reminderID", "System.Guid");

			if (err != TzCommandError.NoError)
				return err;

			TzDBManager DBM = new TzDBManager(TZ_CI, false) { Table = TzTable.Reminder };
			// Only isPrinted is in the update set, so other columns of the DataRow are not
			// written.
			DBM.UpdFlt = DBM.UpdFlt.Empty | TzReminderFilter.IsPrinted;
			DBM.DataRow[TzReminderFilter.IsPrinted].Value = true;
			// The IN-list of reminder IDs is the only criterion. IDs that match no reminder have
			// no effect.
			DBM.Criteria.Add(TzReminderFilter.ReminderID, TzSQLOperator.InList, TableColumnToArray(TZ_CI.ds_in.Tables["Reminder"], "reminderID"));
			return DBM.dbUpdate();
		}

		#endregion

		#region Message handling

		/// <summary>
		/// Saves the channged reminder messages to the given client
		/// </summary>
		/// <param name="TZ_CI"></param>
		/// <returns></returns>
		internal static TzCommandError SaveMessage(TzNetClient TZ_CI)
		{
			// Editing message texts is guarded by Update rights on the Trigger access area, not on
			// the reminder area.
			if (!TZ_CI.Access(TzAccessArea.Trigger, TzAccessMethod.Update))
			{
				return TzCommandError.AccessLimitation;
			}

			// Each message row is keyed by language and fee. The four text fields are given a
			// length limit of -1, while the title check below gives its fields a limit of 64.
			TzCommandError err = CheckOnInputValues(
				TZ_CI.ds_in,
				"ReminderMessage", -1,
				"languageFID", "System.Int32",
				"reminderFeeFID", "System.Int32",
				"header", "System.String", -1,
				"body", "System.String", -1,
				"footer", "System.String", -1,
				"salutation", "System.String", -1);

			if (err != TzCommandError.NoError)
				return err;

			err = CheckOnInputValues(
				TZ_CI.ds_in,
				"ReminderMessageTitle", -1,
				"languageFID", "System.Int32",
				"invoiceNum", "System.String", 64,
				"invoiceDate", "System.String", 64,
				"dueDate", "System.String", 64,
				"text", "System.String", 64,
				"currency", "System.String", 64,
				"totalAmount", "System.String", 64,
				"balance", "System.String", 64,
				"currentReminderLevel", "System.String", 64,
				"totalLine", "System.String", 64,
				"customerNum", "System.String", 64,
				"invoiceFreeNum", "System.String", 64,
				"paymentConsUntil", "System.String", 64,
				"reminderFee", "System.String", 64);

			if (err != TzCommandError.NoError)
				return err;

			TzDBManager DBM = new TzDBManager(TZ_CI, false);

			DataTable dtReminderMessage = TZ_CI.ds_in.Tables["ReminderMessage"];
			DataTable dtReminderMessageTitle = TZ_CI.ds_in.Tables["ReminderMessageTitle"];

			// The IsDefault table is optional. When it is present and valid, its single row
			// updates the two report-layout flags in the client's settings, and otherwise this
			// step is skipped.
			if (CheckOnOptionalInputValues(
				TZ_CI.ds_in,
				"IsDefault", 1,
				"inclAddressInReport", "System.Boolean",
				"isLeftPosition", "System.Boolean") == TzCommandError.NoError)
			{
				DataTable dtDefaults = TZ_CI.ds_in.Tables["IsDefault"];

				DBM.Reset();
				DBM.Table = TzTable.ClientSetting;
				DBM.DataRow = new TzDataRow(dtDefaults.Rows[0]);
				DBM.SelFlt = DBM.SelFlt.Empty | TzIsDefaultFilter.InclAddressInReminder | TzIsDefaultFilter.LeftPositionInReminder;
				DBM.UpdFlt = DBM.UpdFlt.Empty | TzIsDefaultFilter.InclAddressInReminder | TzIsDefaultFilter.LeftPositionInReminder;
				DBM.Criteria.Add(TzIsDefaultFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
				err = DBM.dbUpdate(out dtDefaults);
				if (err != TzCommandError.NoError) return err;
			}


			// Each input row is upserted by language and fee. A row whose four texts are all blank
			// deletes the stored message instead of saving it.
			foreach (DataRow row in dtReminderMessage.Rows)
			{
				TzDataRow dtRowNew = new TzDataRow(TzTable.ReminderMessage);
				dtRowNew.Import(row, false);

				DataTable dtMessages = null;
				DBM.Reset();
				DBM.Table = TzTable.ReminderMessage;
				// This select only tests whether a message already exists for this language and
				// fee pair.
				DBM.SelFlt = DBM.SelFlt.Empty | TzReminderMessageFilter.LanguageFID;
				DBM.Criteria.Add(TzReminderMessageFilter.LanguageFID, TzSQLOperator.Equal, dtRowNew[TzReminderMessageFilter.LanguageFID].IntValue);
				DBM.Criteria.Add(TzReminderMessageFilter.ReminderFeeFID, TzSQLOperator.Equal, dtRowNew[TzReminderMessageFilter.ReminderFeeFID].IntValue);
				err = DBM.dbSelect(out dtMessages);
				if (err != TzCommandError.NoError)
					return err;

				DBM.Reset();
				DBM.DataRow = dtRowNew;
				DBM.SelFlt = DBM.SelFlt.All;
				// A missing row with all texts blank writes nothing, and err then still holds the
				// select's NoError.
				if (dtMessages.Rows.Count == 0)
				{
					if (!(dtRowNew[TzReminderMessageFilter.Header].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageFilter.Body].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageFilter.Footer].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageFilter.Salutation].StringTrimValue == String.Empty))
					{
						err = DBM.dbInsert(out dtMessages);
					}
				}
				else if (!(dtRowNew[TzReminderMessageFilter.Header].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageFilter.Body].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageFilter.Footer].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageFilter.Salutation].StringTrimValue == String.Empty))
				{
					// The key columns and the ID are taken out of the update set, so only the
					// texts are overwritten on the matched row.
					DBM.UpdFlt = DBM.UpdFlt.All ^
						TzReminderMessageFilter.LanguageFID ^
						TzReminderMessageFilter.ReminderFeeFID ^
						TzReminderMessageFilter.ID;

					DBM.Criteria.Add(TzReminderMessageFilter.LanguageFID, TzSQLOperator.Equal, dtRowNew[TzReminderMessageFilter.LanguageFID].IntValue);
					DBM.Criteria.Add(TzReminderMessageFilter.ReminderFeeFID, TzSQLOperator.Equal, dtRowNew[TzReminderMessageFilter.ReminderFeeFID].IntValue);
					err = DBM.dbUpdate(out dtMessages);
				}
				else
				{
					// All texts blank on an existing row removes that message for the language and
					// fee.
					DBM.Criteria.Add(TzReminderMessageFilter.LanguageFID, TzSQLOperator.Equal, dtRowNew[TzReminderMessageFilter.LanguageFID].IntValue);
					DBM.Criteria.Add(TzReminderMessageFilter.ReminderFeeFID, TzSQLOperator.Equal, dtRowNew[TzReminderMessageFilter.ReminderFeeFID].IntValue);
					err = DBM.dbDelete();
				}

				if (err != TzCommandError.NoError)
					return err;
			}

			// insert reminder titles
			foreach (DataRow row in dtReminderMessageTitle.Rows)
			{
				// Titles are keyed by language alone. Otherwise they follow the same insert,
				// update or delete rule across all thirteen caption fields.
				TzDataRow dtRowNew = new TzDataRow(TzTable.ReminderMessageTitle);
				dtRowNew.Import(row, false);

				DataTable dtMessages = null;
				DBM.Reset();
				DBM.Table = TzTable.ReminderMessageTitle;
				DBM.SelFlt = DBM.SelFlt.Empty | TzReminderMessageTitleFilter.LanguageFID;
				DBM.Criteria.Add(TzReminderMessageTitleFilter.LanguageFID, TzSQLOperator.Equal, dtRowNew[TzReminderMessageTitleFilter.LanguageFID].IntValue);
				err = DBM.dbSelect(out dtMessages);
				if (err != TzCommandError.NoError)
					return err;

				DBM.Reset();
				DBM.DataRow = dtRowNew;
				DBM.SelFlt = DBM.SelFlt.All;
				// Unlike messages, title changes also check Insert or Update rights on the default
				// area. The Update check covers the delete case too.
				if (dtMessages.Rows.Count == 0)
				{
					if (!(dtRowNew[TzReminderMessageTitleFilter.InvoiceNum].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.InvoiceDate].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.DueDate].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.Text].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.Currency].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.TotalAmount].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.Balance].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.CurrentReminderLevel].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.TotalLine].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.CustomerNum].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.InvoiceFreeNum].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.PaymentConsUntil].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.ReminderFee].StringTrimValue == String.Empty))
					{
						// The insert check only runs when something will actually be inserted, so
						// an all-blank new title needs no Insert rights.
						if (!TZ_CI.Access(TzAccessMethod.Insert))
						{
							return TzCommandError.AccessLimitation;
						}
						err = DBM.dbInsert(out dtMessages);
					}
				}
				else
				{
					if (!TZ_CI.Access(TzAccessMethod.Update))
					{
						return TzCommandError.AccessLimitation;
					}

					if (!(dtRowNew[TzReminderMessageTitleFilter.InvoiceNum].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.InvoiceDate].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.DueDate].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.Text].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.Currency].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.TotalAmount].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.Balance].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.CurrentReminderLevel].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.TotalLine].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.CustomerNum].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.InvoiceFreeNum].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.PaymentConsUntil].StringTrimValue == String.Empty &&
						dtRowNew[TzReminderMessageTitleFilter.ReminderFee].StringTrimValue == String.Empty))
					{
						// Every column except language and ID is overwritten on the language's
						// stored title row.
						DBM.UpdFlt = DBM.UpdFlt.All ^
							TzReminderMessageTitleFilter.LanguageFID ^
							TzReminderMessageTitleFilter.ID;

						DBM.Criteria.Add(TzReminderMessageTitleFilter.LanguageFID, TzSQLOperator.Equal, dtRowNew[TzReminderMessageTitleFilter.LanguageFID].IntValue);
						err = DBM.dbUpdate(out dtMessages);
					}
					else
					{
						DBM.Criteria.Add(TzReminderMessageTitleFilter.LanguageFID, TzSQLOperator.Equal, dtRowNew[TzReminderMessageTitleFilter.LanguageFID].IntValue);
						err = DBM.dbDelete();
					}
				}

				if (err != TzCommandError.NoError)
					return err;
			}

			// Copies of the input tables are returned so the originals stay in ds_in.
			TZ_CI.AddOutTable(dtReminderMessage.Copy(), null, true);
			TZ_CI.AddOutTable(dtReminderMessageTitle.Copy(), null, true);

			return TzCommandError.NoError;
		}


		/// <summary>
		/// Copies the current client's reminder messages and titles into each client listed in the
		/// input, replacing texts for matching languages and fee levels.
		/// </summary>
		internal static TzCommandError CopyMessage(TzNetClient TZ_CI)
		{
			if (!TZ_CI.Access(TzAccessArea.Trigger, TzAccessMethod.Update))
			{
				return TzCommandError.AccessLimitation;
			}

			// The Client table lists the target clients by GUID.
			TzCommandError err = CheckOnInputValues(
				TZ_CI.ds_in,
				"Client", -1,
				"GUID", "System.Guid");

			if (err != TzCommandError.NoError)
				return err;

			TzDataTable dtSrcClients = new TzDataTable(TZ_CI.ds_in.Tables["Client"]);
			TzDBManager DBM = new TzDBManager(TZ_CI, false);

			// Source rows are read with the language key and fee day order, which identify the
			// same language and fee in another client whose numeric IDs differ.
			DataTable dtReminderMessage = null;
			DBM.Table = TzTable.ReminderMessage;
			DBM.SelFlt = DBM.SelFlt.All;
			DBM.FrnFlt = DBM.FrnFlt.Empty |
				TzReminderMessageFrnFilter.ReminderFeeDayOrder |
				TzReminderMessageFrnFilter.LanguageKey;
			DBM.Criteria.Add(TzReminderMessageFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			err = DBM.dbSelect(out dtReminderMessage);
			if (err != TzCommandError.NoError)
				return err;

			DataTable dtReminderMessageTitle = null;
			DBM.Table = TzTable.ReminderMessageTitle;
			DBM.SelFlt = DBM.SelFlt.All;
			DBM.FrnFlt = DBM.FrnFlt.Empty | TzReminderMessageTitleFrnFilter.LanguageKey;
			DBM.Criteria.Add(TzReminderMessageTitleFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			err = DBM.dbSelect(out dtReminderMessageTitle);
			if (err != TzCommandError.NoError)
				return err;

			// Each target client is switched to in turn. The source tables were read before the
			// first switch, so every target gets the same source texts.
			foreach (TzDataRow clientRow in dtSrcClients.Rows)
			{
				Guid clientGuid = clientRow[TzClientFilter.ClientID].GuidValue;
				// After the switch, work goes through the helper's DBM for that client's database,
				// replacing the local manager.
				err = TZ_CI.sqlHelper.SetClientDB(clientGuid);
				if (err != TzCommandError.NoError)
					return err;

				DBM = TZ_CI.sqlHelper.DBM;
				// The numeric client ID limits the language and fee lookups to the target client.
				int clientID = TZ_CI.sqlHelper.ClientCache.FindClient(clientGuid).ID;

				foreach (DataRow rmRow in dtReminderMessage.Rows)
				{
					TzDataRow tdrRemMessage = new TzDataRow(rmRow);

					TzDataTable dtLanguage = null;
					DBM.Table = TzTable.Language;
					DBM.SelFlt = DBM.SelFlt.Empty | TzLanguageFilter.LanguageID;
					DBM.Criteria.Add(TzLanguageFilter.ClientFID, TzSQLOperator.Equal, clientID);
					// Matches the target language by trimmed language key.
					DBM.Criteria.Add(TzLanguageFilter.LanguageKey, TzSQLOperator.Equal, tdrRemMessage[TzReminderMessageFrnFilter.LanguageKey].StringTrimValue);
					err = DBM.dbSelect(out dtLanguage);
					if (err != TzCommandError.NoError)
						return err;

					// Messages whose language or fee level has no match in the target are skipped
					// without an error.
					if (dtLanguage.Rows.Count != 0)
					{
						TzDataTable dtReminderFee = null;
						DBM.Table = TzTable.ReminderFee;
						DBM.SelFlt = DBM.SelFlt.Empty | TzReminderFeeFilter.ID;
						DBM.Criteria.Add(TzReminderFeeFilter.ClientFID, TzSQLOperator.Equal, clientID);
						// Matches the target fee by day order, so the message lands on the same
						// level in the fee ladder.
						DBM.Criteria.Add(TzReminderFeeFilter.DayOrder, TzSQLOperator.Equal, tdrRemMessage[TzReminderMessageFrnFilter.ReminderFeeDayOrder].IntValue);
						err = DBM.dbSelect(out dtReminderFee);
						if (err != TzCommandError.NoError)
							return err;

						if (dtReminderFee.Rows.Count != 0)
						{
							DBM.Table = TzTable.ReminderMessage;
							DBM.Criteria.Add(TzReminderMessageFilter.LanguageFID, TzSQLOperator.Equal, dtLanguage.Rows[0].ID);
							DBM.Criteria.Add(TzReminderMessageFilter.ReminderFeeFID, TzSQLOperator.Equal, dtReminderFee.Rows[0].ID);
							// Any existing message for that language and fee is deleted first, so
							// the insert replaces it rather than adding a second row.
							err = DBM.dbDelete();
							if (err != TzCommandError.NoError)
								return err;

							DBM.Table = TzTable.ReminderMessage;
							DBM.DataRow = tdrRemMessage;
							// The copied row keeps its texts but gets the target client's language
							// and fee IDs.
							DBM.DataRow[TzReminderMessageFilter.LanguageFID].Value = dtLanguage.Rows[0].ID;
							DBM.DataRow[TzReminderMessageFilter.ReminderFeeFID].Value = dtReminderFee.Rows[0].ID;
							err = DBM.dbInsert();
							if (err != TzCommandError.NoError)
								return err;
						}
					}
				}

				// do the same for title message
				foreach (DataRow rmRow in dtReminderMessageTitle.Rows)
				{
					// Titles need only a language match, since they have no fee key. Otherwise
					// they are replaced by the same delete-then-insert.
					TzDataRow tdrRemMessage = new TzDataRow(rmRow);

					TzDataTable dtLanguage = null;
					DBM.Table = TzTable.Language;
					DBM.SelFlt = DBM.SelFlt.Empty | TzLanguageFilter.LanguageID;
					DBM.Criteria.Add(TzLanguageFilter.ClientFID, TzSQLOperator.Equal, clientID);
					DBM.Criteria.Add(TzLanguageFilter.LanguageKey, TzSQLOperator.Equal, tdrRemMessage[TzReminderMessageTitleFrnFilter.LanguageKey].StringTrimValue);
					err = DBM.dbSelect(out dtLanguage);
					if (err != TzCommandError.NoError)
						return err;

					if (dtLanguage.Rows.Count != 0)
					{
						DBM.Table = TzTable.ReminderMessageTitle;
						DBM.Criteria.Add(TzReminderMessageTitleFilter.LanguageFID, TzSQLOperator.Equal, dtLanguage.Rows[0].ID);
						err = DBM.dbDelete();
						if (err != TzCommandError.NoError)
							return err;

						DBM.Table = TzTable.ReminderMessageTitle;
						DBM.DataRow = tdrRemMessage;
						DBM.DataRow[TzReminderMessageTitleFilter.LanguageFID].Value = dtLanguage.Rows[0].ID;
						err = DBM.dbInsert();
						if (err != TzCommandError.NoError)
							return err;
					}
				}
			}

			// Reaching here means every copy succeeded. The first failure returns at once, leaving
			// earlier clients already updated.
			return TzCommandError.NoError;
		}

		#endregion

	}
}
