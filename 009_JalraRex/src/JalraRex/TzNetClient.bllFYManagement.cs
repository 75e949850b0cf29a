/*
 * Validates and saves edits to one fiscal year, and deletes a run of fiscal years at the end, for
 * the current client. Each step returns the first TzCommandError that is not None. Saving checks
 * the closing order, the date-edit rules, budgets and invoices, and the result account, then
 * updates the row, refreshes the client cache and notifies connected clients. Deleting loads the
 * requested years and requires them to be contiguous, with no later year and at least one earlier
 * one. It then deletes them newest first and makes the preceding year the global one. Each method
 * reuses a single TzDBManager, changing Table, filters and criteria between queries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;
using JalraRex.SqlQueries.Results;
using JalraRex.SqlQueries.TransactionCommon;

namespace JalraRex
{
    public partial class TzNetClient : INetClient
    {
        internal TzCommandError bllSaveFY()
        {
            TzCommandError tErr = TzCommandError.None;
            DataSet ds_in = this.ds_in;
            DataSet ds_out = this.ds_out;

            // Rejects the request before any row is read unless the FiscalYear input table carries
            // the listed columns with the listed types.
            if ((tErr = CheckOnInputValues(ds_in, "FiscalYear", /* Nutné zadat správně všechny sloupce */ 1,
                new object[] {  "fiscalYearID", "System.Int32",
                                "name", "System.String", 24, 1,
                                "dateFrom", "System.DateTime",
                                "dateUntil", "System.DateTime",
                                "docdateFrom", "System.DateTime",
                                "docdateUntil", "System.DateTime",
                                "closedFlag", "System.Boolean",
                                "resultAccountFID", "System.Int32" })) != TzCommandError.None)
                return tErr;

            // Only the first input row is used; any further rows are ignored.
            TzDataRow tNewFYRow = new TzDataRow(ds_in.Tables["FiscalYear"].Rows[0]);
            int FYID = tNewFYRow.PKey.IntValue;
            string FYName = tNewFYRow[TzFiscalYearFilter.FYName].StringTrimValue;
            // Times are stripped with .Date, so every later comparison works on whole days.
            DateTime dtNewBudgetArchDateFrom = tNewFYRow[TzFiscalYearFilter.DateFrom].DateTimeValue.Date;
            DateTime dtNewBudgetArchDateUntil = tNewFYRow[TzFiscalYearFilter.DateUntil].DateTimeValue.Date;
            DateTime dtNewDocumentArchDateFrom = tNewFYRow[TzFiscalYearFilter.DocDateFrom].DateTimeValue.Date;
            DateTime dtNewDocumentArchDateUntil = tNewFYRow[TzFiscalYearFilter.DocDateUntil].DateTimeValue.Date;
            bool blClosedFlag = tNewFYRow[TzFiscalYearFilter.ClosedFlag].BooleanValue;
            int iResultAccountFID = tNewFYRow[TzFiscalYearFilter.ResultAccount].IntValue;

            TzDBManager Manager = new TzDBManager(this, TzTable.FiscalYear);

            DataTable tFY = null;
            Manager.Reset();
            Manager.SelFlt = Manager.SelFlt.All;
            Manager.Criteria.Add(TzFiscalYearFilter.FiscalYearID, TzSQLOperator.Equal, FYID);
            Manager.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.Equal, ClientID);
            // The stored row is looked up by both ID and ClientID, so an ID belonging to another
            // client is treated as not found.
            if ((tErr = Manager.dbSelect(out tFY)) != TzCommandError.None)
                return tErr;
            if (tFY.Rows.Count == 0)
                return TzCommandError.TableIsEmpty;

            DataTable tFiscalYears = null;
            TzDataRow tCurrentFY = new TzDataRow(tFY.Rows[0]);
            // Closing a year is refused while any earlier year (smaller dateFrom) is still open.
            // For example, closing 2024 while 2023 is open returns FYExistsOutOfActual.
            if (blClosedFlag && !tCurrentFY[TzFiscalYearFilter.ClosedFlag].BooleanValue)
            {
                Manager.Reset();
                Manager.SelFlt = Manager.SelFlt.Empty | TzFiscalYearFilter.ClosedFlag;
                Manager.Criteria.Add(TzFiscalYearFilter.DateFrom, TzSQLOperator.LessThan, tCurrentFY[TzFiscalYearFilter.DateFrom].DateTimeValue);
                Manager.Criteria.Add(TzFiscalYearFilter.ClosedFlag, TzSQLOperator.Equal, false);
                Manager.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.Equal, ClientID);
                if ((tErr = Manager.dbSelect(out tFiscalYears)) != TzCommandError.None)
                    return tErr;
                if (tFiscalYears != null && tFiscalYears.Rows.Count > 0)
                    return TzCommandError.FYExistsOutOfActual;
            }
            else if (!blClosedFlag && tCurrentFY[TzFiscalYearFilter.ClosedFlag].BooleanValue)
            {
                Manager.Reset();
                Manager.SelFlt = Manager.SelFlt.Empty | TzFiscalYearFilter.ClosedFlag;
                Manager.Criteria.Add(TzFiscalYearFilter.DateFrom, TzSQLOperator.GreaterThan, tCurrentFY[TzFiscalYearFilter.DateFrom].DateTimeValue);
                Manager.Criteria.Add(TzFiscalYearFilter.ClosedFlag, TzSQLOperator.Equal, true);
                Manager.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.Equal, ClientID);
                if ((tErr = Manager.dbSelect(out tFiscalYears)) != TzCommandError.None)
                    return tErr;
                if (tFiscalYears != null && tFiscalYears.Rows.Count > 0)
                    return TzCommandError.FYExistsMoreAhead;
            }

            tFiscalYears = null;
            Manager.Reset();
            Manager.SelFlt = Manager.SelFlt.All;
            Manager.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.Equal, ClientID);
            // Ordering by dateFrom makes row 0 the client's first year and the last row its latest
            // year; the checks at 95 and 97 rely on this.
            Manager.Order.Add(TzFiscalYearFilter.DateFrom);
            if ((tErr = Manager.dbSelect(out tFiscalYears)) != TzCommandError.None)
                return tErr;

            int iCountBudget = 0;
            Manager.Table = TzTable.Budget;
            Manager.Criteria.Add(TzBudgetFilter.FiscalYearID, TzSQLOperator.Equal, FYID);
            if ((tErr = Manager.dbCount(out iCountBudget)) != TzCommandError.None)
                return tErr;

            if (tFiscalYears.Rows.Count == 0)
                return TzCommandError.TableIsEmpty;
            // The dateFrom of a year that is not the first may not change. The new date is
            // compared with the stored dateFrom.
            if (FYID != (int)tFiscalYears.Rows[0]["fiscalYearID"] && dtNewBudgetArchDateFrom != (DateTime)tFY.Rows[0]["dateFrom"])
                return TzCommandError.NotAllowModifyDateFromNotFirstFY;
            // Likewise, the dateUntil of a year that is not the last may not change.
            if ((int)tFiscalYears.Rows[tFiscalYears.Rows.Count - 1]["fiscalYearID"] != FYID && dtNewBudgetArchDateUntil != (DateTime)tFY.Rows[0]["dateUntil"])
                return TzCommandError.NotAllowModifyDateUntilNotLastFY;
            // Any change to the budget range is refused once budgets exist for this year
            // (iCountBudget from 90).
            if (dtNewBudgetArchDateUntil != (DateTime)tFY.Rows[0]["dateUntil"] || dtNewBudgetArchDateFrom != (DateTime)tFY.Rows[0]["dateFrom"])
            {
                if (iCountBudget > 0)
                    return TzCommandError.NotAllowModifyFYBudgetExists;
            }

            // When dateFrom moves earlier, invoices dated strictly between the new and old start
            // are counted. For example, moving the start from 2024-01-01 to 2023-12-01 blocks the
            // save if any invoice falls inside that gap.
            if (tCurrentFY[TzFiscalYearFilter.DateFrom].DateValue > dtNewBudgetArchDateFrom)
            {
                int iCountSaldo = 0;

                Manager.Table = TzTable.BuhInvoice;
                Manager.Criteria.Add(TzInvoiceFilter.Date_, TzSQLOperator.LessThan, tCurrentFY[TzFiscalYearFilter.DateFrom].DateValue);
                Manager.Criteria.Add(TzInvoiceFilter.Date_, TzSQLOperator.GreaterThan, dtNewBudgetArchDateFrom);
                Manager.Criteria.Add(TzInvoiceFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
                if ((tErr = Manager.dbCount(out iCountSaldo)) != TzCommandError.None)
                    return tErr;
                if (iCountSaldo > 0)
                    return TzCommandError.NotAllowModifyFYInvoiceExistsBeforeDateFrom;
            }

            // The document range is clamped into the budget range. For example, budget
            // 2024-01-01..2024-12-31 with document 2023-12-15..2025-01-10 becomes
            // 2024-01-01..2024-12-31.
            if (dtNewBudgetArchDateFrom > dtNewDocumentArchDateFrom)
                dtNewDocumentArchDateFrom = dtNewBudgetArchDateFrom;
            if (dtNewBudgetArchDateUntil < dtNewDocumentArchDateUntil)
                dtNewDocumentArchDateUntil = dtNewBudgetArchDateUntil;

            DataTable tRanges = null;
            // Fetches the date span of transactions already booked in this year. When both ends
            // are present, the new budget range must still cover it.
            if ((tErr = Transaction.dbSelectExistingDateRange(this, ref tRanges, FYID)) != TzCommandError.None)
                return tErr;
            if (!tRanges.Rows[0].IsNull("dateFrom") && !tRanges.Rows[0].IsNull("dateUntil"))
            {
                if (dtNewBudgetArchDateFrom > (DateTime)tRanges.Rows[0]["dateFrom"] || dtNewBudgetArchDateUntil < (DateTime)tRanges.Rows[0]["dateUntil"])
                    return TzCommandError.DateRangeFYError;
            }

            // The ordering checks run after clamping, so a clamped document range is validated as
            // it will be stored.
            if (dtNewBudgetArchDateFrom > dtNewBudgetArchDateUntil)
                return TzCommandError.DateFromBMoreThanDateUntilError;
            if (dtNewDocumentArchDateFrom > dtNewDocumentArchDateUntil)
                return TzCommandError.DateFromBMoreThanDateUntilError;

            // A value of -1 skips the account check. The account must exist and its Active field
            // must equal 2.
            if (iResultAccountFID != -1)
            {
                Manager.Table = TzTable.Accounts;
                Manager.SelFlt = Manager.SelFlt.Empty | TzAccountFilter.Active;
                Manager.Criteria.Add(TzAccountFilter.AccountID, TzSQLOperator.Equal, iResultAccountFID);
                TzDataTable tResultAccount;
                if ((tErr = Manager.dbSelect(out tResultAccount)) != TzCommandError.None)
                    return tErr;
                if (tResultAccount.Rows.Count == 0 || tResultAccount.Rows[0][TzAccountFilter.Active].IntValue != 2)
                    return TzCommandError.ResultAccountUnavailable;
            }

            // Writes the normalised dates and the audit fields back into the input row, which
            // becomes the update source.
            tNewFYRow[TzFiscalYearFilter.DateFrom].Value = dtNewBudgetArchDateFrom;
            tNewFYRow[TzFiscalYearFilter.DateUntil].Value = dtNewBudgetArchDateUntil;
            tNewFYRow[TzFiscalYearFilter.DocDateFrom].Value = dtNewDocumentArchDateFrom;
            tNewFYRow[TzFiscalYearFilter.DocDateUntil].Value = dtNewDocumentArchDateUntil;
            tNewFYRow[TzFiscalYearFilter.UpdatedDate].Value = DateTime.Now;
            tNewFYRow[TzFiscalYearFilter.UpdatedUserID].Value = UserID;
            
            TzDataTable tResult;
            Manager.DataRow = tNewFYRow;
            Manager.SelFlt = Manager.SelFlt.All;
            Manager.FrnFlt = Manager.FrnFlt.Empty | TzFiscalYearFrnFilter.ClientID | TzFiscalYearFrnFilter.UpdatedUserID;
            // resultAccountFID is not in the update set; it is stored separately by
            // SetResultAccount after the update succeeds.
            Manager.UpdFlt = Manager.UpdFlt.Empty | TzFiscalYearFilter.FYName | TzFiscalYearFilter.DateFrom | TzFiscalYearFilter.DateUntil |
                                                    TzFiscalYearFilter.DocDateFrom | TzFiscalYearFilter.DocDateUntil | TzFiscalYearFilter.ClosedFlag | TzFiscalYearFilter.UpdatedDate | TzFiscalYearFilter.UpdatedUserID;
            // Criteria scope the update to this ID and client.
            Manager.Criteria.Add(TzFiscalYearFilter.FiscalYearID, TzSQLOperator.Equal, FYID);
            Manager.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.Equal, ClientID);
            if ((tErr = Manager.dbUpdate(out tResult)) != TzCommandError.None)
                return tErr;

            if ((tErr = TzResultManager.SetResultAccount(Manager.DBInfo, FYID, iResultAccountFID)) != TzCommandError.None)
                return tErr;

            // The updated row is returned to the caller, pushed into the cached fiscal-year list
            // for this client GUID, and broadcast to every connected client with the same GUID.
            AddOutTable(tResult);
            sqlHelper.ClientCache.GetData(ClientGUID).RefreshFiscalYears(tResult);
            foreach (INetClient Client in Server.FindClientsByClientGUID(ClientGUID))
                Client.SendGlobalClients(this);
            return tErr;
        }

        internal TzCommandError bllDeleteFY()
        {
            TzCommandError tErr = TzCommandError.None;
            DataSet ds_in = this.ds_in;
            DataSet ds_out = this.ds_out;
            string tbl = "FiscalYear";

            // Only the fiscalYearID column is required; an empty table is then caught at 189,
            // which reports that at least one row is expected.
            if ((tErr = CheckOnInputValues(ds_in, tbl, -1, new object[] { "fiscalYearID", typeof(int).ToString() })) != TzCommandError.None)
                return tErr;

            TzDataTable tFYDel = new TzDataTable(TzTable.FiscalYear, ds_in);
            if (tFYDel.Rows.Count == 0)
                return ErrorHelper.InvalidInputRowsCount(tFYDel.Export(), 1);

            TzDBManager Manager = new TzDBManager(this);
            List<TzDataRow> tFiscalYears = new List<TzDataRow>();
            // Each requested year is loaded from the database, scoped to the client. The first ID
            // that is not found aborts with TableRowsNotFound before anything is deleted.
            foreach (TzDataRow tRow in tFYDel.Rows)
            {
                Manager.Table = TzTable.FiscalYear;
                Manager.SelFlt = Manager.SelFlt.All;
                Manager.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.Equal, ClientID);
                Manager.Criteria.Add(TzFiscalYearFilter.FiscalYearID, TzSQLOperator.Equal, tRow.ID);
                TzDataTable tFYdb;
                if ((tErr = Manager.dbSelect(out tFYdb)) != TzCommandError.None)
                    return tErr;
                if (tFYdb.Rows.Count == 0)
                    return TzCommandError.TableRowsNotFound;
                else
                    tFiscalYears.Add(tFYdb.Rows[0]);
            }

            tFiscalYears.Sort(new FYSorter());

            // After sorting, index 0 is taken as the earliest year. dtBudgetDateUntil holds the
            // day after the current run's end, so the next year must start exactly there.
            DateTime dtBudgetDateFrom = tFiscalYears[0][TzFiscalYearFilter.DateFrom].DateValue;
            DateTime dtBudgetDateUntil = tFiscalYears[0][TzFiscalYearFilter.DateUntil].DateValue.AddDays(1);
            for (int i = 1; i < tFiscalYears.Count; i++)
            {
                TzDataRow row = tFiscalYears[i];
                // Enforces contiguity. For example, 2023-01-01..2023-12-31 followed by
                // 2024-01-01..2024-12-31 passes, but a next year starting on 2024-02-01 returns
                // NotAllowNewFYDeleteDateFromInterruption.
                if (row[TzFiscalYearFilter.DateFrom].DateValue != dtBudgetDateUntil)
                    return TzCommandError.NotAllowNewFYDeleteDateFromInterruption;
                dtBudgetDateUntil = row[TzFiscalYearFilter.DateUntil].DateValue.AddDays(1);
            }

            Manager.Table = TzTable.FiscalYear;
            Manager.SelFlt = Manager.SelFlt.All;
            Manager.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.Equal, ClientID);
            // dtBudgetDateUntil is now the day after the last selected year ends. Any year
            // starting on or after it means the selection is not at the end of the timeline, which
            // returns NewFYError.
            Manager.Criteria.Add(TzFiscalYearFilter.DateFrom, TzSQLOperator.GreaterThanOrEqual, dtBudgetDateUntil);
            TzDataTable tResult;
            if ((tErr = Manager.dbSelect(out tResult)) != TzCommandError.None)
                return tErr;
            if (tResult.Rows.Count > 0)
                return TzCommandError.NewFYError;

            DateTime dtFirstFYDateFrom = tFiscalYears[0][TzFiscalYearFilter.DateFrom].DateValue;
            Manager.Table = TzTable.FiscalYear;
            Manager.SelFlt = Manager.SelFlt.All;
            Manager.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.Equal, ClientID);
            // A year before the first selected one must exist, or OldFYError is returned. Sorting
            // descending puts the nearest preceding year in row 0.
            Manager.Criteria.Add(TzFiscalYearFilter.DateFrom, TzSQLOperator.LessThan, dtFirstFYDateFrom);
            Manager.Order.Add(TzFiscalYearFilter.DateFrom, SortOrder.Descending);
            tResult = null;
            if ((tErr = Manager.dbSelect(out tResult)) != TzCommandError.None)
                return tErr;
            if (tResult.Rows.Count == 0)
                return TzCommandError.OldFYError;

            // The nearest preceding year becomes the global fiscal year once the deletion is done.
            int iReturnFY = tResult.Rows[0].ID;

            List<int> tFYsID = new List<int>(); // Z důvodu rizika vodopádu je nutné řadit od nejnovějšího FY
            // Walks the sorted list backwards so IDs are passed latest first.
            for (int i = tFiscalYears.Count - 1; i >= 0; i--)
                tFYsID.Add(tFiscalYears[i][TzFiscalYearFilter.FiscalYearID].IntValue);

            if ((tErr = DeleteFiscalYear(tFYsID)) != TzCommandError.None)
                return tErr;

            // Switches the global fiscal year to the surviving preceding year. Then every
            // connected client with the same GUID is notified, as after a save.
            if ((tErr = SetGlobalFiscalYear(iReturnFY, DateTime.MinValue)) != TzCommandError.None)
                return tErr;

            foreach (INetClient Client in Server.FindClientsByClientGUID(ClientGUID))
                Client.SendGlobalClients(this);
            return tErr;
        }
    }
}
