/*
 * Imports and exports a client's fiscal years. PreImport validates the incoming rows, sorts them
 * by start date and checks that they form an unbroken chain; for a NEW import with no rows it
 * builds a default calendar year instead. Import then either inserts every row for a new client,
 * or, for an existing client, updates stored years with identical date ranges and appends years
 * that start the day after the latest stored one. Each year inserted for an existing client also
 * gets one balance row per account, with some values carried forward from the previous year.
 * Touched years are reloaded with their accounts and handed to the client cache in EndImport, so
 * PreImport must run before Import and Import before EndImport.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;
using JalraRex;

namespace JalraRex
{
    class TzFiscalYearManager : TzTableManager
    {
        /// <summary>
        /// IDs of fiscal years inserted or updated during this import. It is a set, so a year
        /// touched more than once is reloaded only once by the refresh query at the end of Import.
        /// </summary>
        private HashSet<int> toRefreshIDs = new HashSet<int>();
        /// <summary>
        /// Incoming rows ordered by start date. PreImport builds it and Import consumes it, so it
        /// is null until PreImport has run.
        /// </summary>
        private TzDataTable dt_FiscalYears_Sorted;
        private string fyDateFrom_name;
        private string fyDateUntil_name;
        /// <summary>
        /// End date of the latest stored year. Import reads it from the database, and OnImportRow
        /// moves it forward after each insert. For example, if the stored year ends 2023-12-31,
        /// only a row starting 2024-01-01 qualifies; once that row is inserted ending 2024-12-31,
        /// the next row must start 2025-01-01.
        /// </summary>
        private DateTime dt_LastDate;

        /// <summary>
        /// Result of the refresh query in Import. It stays null when no year was touched, and
        /// EndImport then skips the cache refresh.
        /// </summary>
        private TzDataTable refreshTable = null;

        private TzImportHashtable hash_Account;
        /// <summary>
        /// Maps a row ID to its EntryNumber and is filled by OnCheckRow. Dictionary.Add throws on a
        /// duplicate key, so the same row ID cannot be checked twice in one import.
        /// </summary>
        private Dictionary<int, int> dict_DefNumRanges;

        internal override TzTable TableEnum
        {
            get { return TzTable.FiscalYears; }
        }

        internal TzImportHashtable Accounts
        {
            get { return this.hash_Account; }
        }

        internal Dictionary<int, int> DefNumberRanges
        {
            get { return this.dict_DefNumRanges; }
        }

        /// <summary>
        /// Both maps are recreated here, so entries from an earlier import do not carry over. The
        /// base initialisation runs first.
        /// </summary>
        internal override void Init()
        {
            base.Init();

            this.hash_Account = new TzImportHashtable();
            this.dict_DefNumRanges = new Dictionary<int, int>();
        }

        /// <summary>
        /// Stops early and returns the base result if the base pre-import fails, before anything is
        /// built.
        /// </summary>
        internal override TzCommandError PreImport()
        {
            /* Perform for import of one or more rows
            */
            TzCommandError o_state = TzCommandError.OK;
            o_state = base.PreImport();

            if (o_state != TzCommandError.OK) return o_state;

            this.fyDateFrom_name = TzAttributProvider.GetShortName(TzFiscalYearFilter.DefDateFrom);
            this.fyDateUntil_name = TzAttributProvider.GetShortName(TzFiscalYearFilter.DefDateUntil);

            TzAttributProvider.GetShortName(TzFiscalYearFilter.MinTransDate);
            TzAttributProvider.GetShortName(TzFiscalYearFilter.MaxTransDate);

            this.dt_FiscalYears_Sorted = new TzDataTable(TzTable.FiscalYears);

            if(dt != null && dt.Rows.Count > 0)
            { 
                // Sorting on the "dateFrom" column lets the chain check below compare each row
                // only with its neighbour. CurrentRows leaves deleted rows out of the view.
                DataView dv = new DataView(dt, "", "dateFrom ASC", DataViewRowState.CurrentRows);

                foreach (DataRowView dr in dv)
                {
                    TzDataRow newRow = new TzDataRow(dr.Row);
                    // Four checks per row: the defined range must not be reversed, the transaction
                    // range must not be reversed, and the transaction range must lie within the
                    // defined range. The first failing row stops the method with its error code.
                    if (newRow[TzFiscalYearFilter.DefDateFrom].DateValue > newRow[TzFiscalYearFilter.DefDateUntil].DateValue)
                    {
                        return TzCommandError.INVALID_FISCALYEAR_DEFDATE;
                    }
                    if (newRow[TzFiscalYearFilter.MinTransDate].DateValue > newRow[TzFiscalYearFilter.MaxTransDate].DateValue)
                    {
                        return TzCommandError.INVALID_FISCALYEAR_DEFDATE;
                    }
                    if (newRow[TzFiscalYearFilter.MinTransDate].DateValue < newRow[TzFiscalYearFilter.DefDateFrom].DateValue)
                    {
                        return TzCommandError.INVALID_FISCALYEAR_TRANSDATE;
                    }
                    if (newRow[TzFiscalYearFilter.MaxTransDate].DateValue > newRow[TzFiscalYearFilter.DefDateUntil].DateValue)
                    {
                        return TzCommandError.INVALID_FISCALYEAR_TRANSDATE;
                    }

                    this.dt_FiscalYears_Sorted.Rows.Add(newRow);
                }
                dv.Dispose();
                dv = null;

                // Each row must start exactly one day after the previous row ends. For example,
                // 2023-01-01..2023-12-31 followed by 2024-01-01 passes, while a following start of
                // 2024-02-01 (a gap) or 2023-12-01 (an overlap) returns INVALID_FISCALYEAR_CHAIN.
                // With a single row the loop does not run.
                for (int i = 1; i < this.dt_FiscalYears_Sorted.Rows.Count; i++)
                {
                    TzDataRow row = this.dt_FiscalYears_Sorted.Rows[i - 1];

                    if (this.dt_FiscalYears_Sorted.Rows[i][TzFiscalYearFilter.DefDateFrom].DateValue
                        != row[TzFiscalYearFilter.DefDateUntil].DateValue.AddDays(1))
                    {
                        return TzCommandError.INVALID_FISCALYEAR_CHAIN;
                    }
                }
            }
            else if(parent.ImportKind == TzImportKind.NEW)
            {
                TzDataRow row = new TzDataRow(this.TableEnum);

                // This local dt holds the current time; it is not the input table tested in the if
                // condition above.
                DateTime dt = DateTime.Now;

                row[TzFiscalYearFilter.DefDateFrom].Value = new DateTime(dt.Year, 1, 1);
                row[TzFiscalYearFilter.DefDateUntil].Value = new DateTime(dt.Year, 12, 31);
                row[TzFiscalYearFilter.MinTransDate].Value = new DateTime(dt.Year, 1, 1);
                row[TzFiscalYearFilter.MaxTransDate].Value = new DateTime(dt.Year, 12, 31);
                row[TzFiscalYearFilter.Locked].Value = false;
                row[TzFiscalYearFilter.Name].Value = dt.Year.ToString();

                this.dt_FiscalYears_Sorted.Rows.Add(row);
            }

            return o_state;
        }

        internal override TzCommandError Import()
        {
            TzCommandError o_state = TzCommandError.OK;
            this.fyDateFrom_name = TzAttributProvider.GetShortName(TzFiscalYearFilter.DefDateFrom);
            this.fyDateUntil_name = TzAttributProvider.GetShortName(TzFiscalYearFilter.DefDateUntil);

            // For a new client every sorted row is inserted, with no comparison against stored
            // years. The first failure stops the loop.
            if (parent.IsNewClient)
            {
                foreach (TzDataRow row in this.dt_FiscalYears_Sorted.Rows)
                {
                    o_state = this.ImportRow(row, false);

                    if (o_state != TzCommandError.OK) return o_state;
                }
            }
            else
            {
                // Reads the client's stored years newest first, so the first result row is the
                // latest year; its end date becomes dt_LastDate.
                dbm.Table = this.TableEnum;
                dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.DefDateUntil;
                dbm.Criteria.Add(TzFiscalYearFilter.ClientFID, TzSQLOperator.EQU, parent.clientID);
                dbm.Order.Add(TzFiscalYearFilter.DefDateFrom, SortOrder.Descending);

                TzDataTable dtLast = null;
                o_state = dbm.dbSelect(out dtLast);

                if (o_state != TzCommandError.OK) return o_state;

                this.dt_LastDate = dtLast.Rows[0][TzFiscalYearFilter.DefDateUntil].DateValue;

                foreach (TzDataRow row in this.dt_FiscalYears_Sorted)
                {
                    DateTime dateFrom = row[TzFiscalYearFilter.DefDateFrom].DateValue;
                    DateTime dateUntil = row[TzFiscalYearFilter.DefDateUntil].DateValue;

                    dbm.Table = this.TableEnum;
                    dbm.SelFlt = dbm.SelFlt.All;
                    dbm.Order.Add(TzFiscalYearFilter.DefDateFrom);

                    // Looks for a stored year whose start and end dates are both equal to this
                    // row's dates.
                    dbm.Criteria.Add(TzFiscalYearFilter.ClientFID, TzSQLOperator.EQU, parent.clientID);
                    dbm.Criteria.Add(TzFiscalYearFilter.DefDateFrom, TzSQLOperator.EQU, dateFrom);
                    dbm.Criteria.Add(TzFiscalYearFilter.DefDateUntil, TzSQLOperator.EQU, dateUntil);

                    TzDataTable existingRows = null;
                    o_state = dbm.dbSelect(out existingRows);

                    if (o_state != TzCommandError.OK) return o_state;

                    if (existingRows.Rows.Count > 0)
                    {
                        // die Prüfung des Mandanten (Self | Datafile, hier derselbe Wert wie ADD) überschreibt ihre eigenen Geschäftsjahre
                        if (parent.ImportKind == TzImportKind.ADD && !parent.isClientVerify || parent.IsLocal)
                        {
                            return TzCommandError.INCONSISTENT_FISCALYEAR;
                        }

                        // Checking first records the row's EntryNumber in DefNumberRanges, and
                        // only then is the stored year updated under its database ID.
                        o_state = this.OnCheckRow(row); if (o_state != TzCommandError.OK) return o_state;

                        o_state = this.OnUpdateRow(existingRows.Rows[0].ID, row); if (o_state != TzCommandError.OK) return o_state;
                    }
                    else if (row[TzFiscalYearFilter.DefDateFrom].DateValue == dt_LastDate.AddDays(1))
                    {
                        o_state = this.ImportRow(row, false); if (o_state != TzCommandError.OK) return o_state;
                    }
                    else
                    {
                        return TzCommandError.INVALID_FISCALYEAR_CHAIN;
                    }
                }
            }

            // Reloads every touched year together with its accounts (the WithAccounts foreign
            // filter), selecting by the collected IDs. The result is kept for EndImport.
            if (this.toRefreshIDs.Count > 0)
            {
                int[] refreshIDs = this.toRefreshIDs.ToArray();

                dbm.Table = this.TableEnum;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.FrnFlt = dbm.FrnFlt.Empty | TzFiscalYearFrnFilter.WithAccounts;

                dbm.Criteria.Add(TzFiscalYearFilter.Entry_ID, TzSQLOperator.IIN, refreshIDs);

                o_state = dbm.dbSelect(out this.refreshTable);

                return o_state;
            }

            return o_state;
        }

        internal override TzCommandError PostImport()
        {
            // The parent recomputes its fiscal-year dates first; the base post-import runs only if
            // that succeeds.
            TzCommandError o_state = this.parent.GetFYDates();

            if (o_state != TzCommandError.OK) return o_state;

            return base.PostImport();
        }

        internal override void EndImport()
        {
            base.EndImport();

            if(this.refreshTable != null)
            {
                // The null-conditional call skips the refresh when the cache holds no data for
                // this client.
                TZ_CI.sqlHelper.ClientCache.GetData(this.parent.clientGUID)?.RefreshFiscalYears(this.refreshTable);
            }
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            this.dict_DefNumRanges.Add(row.ID, row[TzFiscalYearFilter.EntryNumber].IntValue);

            return base.OnCheckRow(row);
        }

        /// <summary>
        /// Inserts one fiscal year, then, for an existing client, creates its balance rows. It also
        /// flags that global data must be sent.
        /// </summary>
        internal override TzCommandError OnImportRow(TzDataRow row)
        {
            TzCommandError o_state = TzCommandError.OK;

            TzDataTable dtNewRow = null;

            this.parent.isSendGlobalDataNeeded = true;

            int o_id = row.ID;
            // OtherClientFYid (Geschäftsjahr eines anderen Mandanten, dessen Konten übernommen werden) ist eine Spalte
            // eines anderen Schemas: hier gibt es sie nicht
            int otherClntFyId = -1;

            // Each date column is written back from its own DateValue, so the inserted values are
            // DateTime values.
            row[TzFiscalYearFilter.DefDateFrom].Value = row[TzFiscalYearFilter.DefDateFrom].DateValue;
            row[TzFiscalYearFilter.DefDateUntil].Value = row[TzFiscalYearFilter.DefDateUntil].DateValue;

            row[TzFiscalYearFilter.MinTransDate].Value = row[TzFiscalYearFilter.MinTransDate].DateValue;
            row[TzFiscalYearFilter.MaxTransDate].Value = row[TzFiscalYearFilter.MaxTransDate].DateValue;

            // The year is always bound to the current client, and its EntryNumber is reset to -1,
            // whatever the source row held. Only Entry_ID is requested back from the insert.
            row[TzFiscalYearFilter.ClientFID].Value = parent.clientID;
            row[TzFiscalYearFilter.EntryNumber].Value = -1;

            dbm.DataRow = row;
            dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.Entry_ID;

            o_state = this.dbm.dbInsert(out dtNewRow);

            if (o_state != TzCommandError.OK) return o_state;

            this.insertedRow = dtNewRow.Rows[0];

            int n_id = insertedRow.ID;
			
			// Records the mapping from the source ID to the new database ID. parent.fiscalYearID
			// then holds the most recently inserted year, which after a multi-row import is the
			// last one.
			o_state = this.AddElement(o_id, n_id);

            if (o_state != TzCommandError.OK) return o_state;

            parent.fiscalYearID = n_id;

            // Balance rows are created only for an existing client; a new client's inserts stop
            // after the fiscal-year row.
            if (!this.parent.IsNewClient)
            {
                //  Konten des Mandanten einlesen
                dbm.Table = TzTable.Account;
                dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.Entry_ID | TzAccountFilter.CumulationType;
                dbm.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.EQU, parent.clientID);

                TzDataTable dtAccount = null;
                o_state = dbm.dbSelect(out dtAccount);
                if (o_state != TzCommandError.OK) return o_state;

                DataTable dtInsertedBalance = null;
                DataTable dtPrevFiscalYear = null;

                //  vorheriges Geschäftsjahr suchen
                dbm.Table = TzTable.FiscalYears;
                dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.Entry_ID;
                dbm.Criteria.Add(TzFiscalYearFilter.ClientFID, TzSQLOperator.EQU, parent.clientID);
                // The previous year is the stored year with the latest MinTransDate before the new
                // year's start. The descending order makes it row 0, which is read through the
                // "fiscalYearID" column below.
                dbm.Criteria.Add(TzFiscalYearFilter.MinTransDate, TzSQLOperator.LSS, row[TzFiscalYearFilter.DefDateFrom].DateValue);
                dbm.Order.Add(TzFiscalYearFilter.MinTransDate, SortOrder.Descending);

                o_state = dbm.dbSelect(out dtPrevFiscalYear);
                if (o_state != TzCommandError.OK) return o_state;

                DataTable dtPrevBalance = null;
                if (dtPrevFiscalYear.Rows.Count > 0)
                {
                    //  Kontostände des vorherigen Geschäftsjahres einlesen
                    dbm.Table = TzTable.Balance;
                    dbm.SelFlt = dbm.SelFlt.Empty |
                                 TzBalanceFilter.AccountFID |
                                 TzBalanceFilter.AmountDebit |
                                 TzBalanceFilter.AmountDebitFC |
                                 TzBalanceFilter.AmountCredit |
                                 TzBalanceFilter.AmountCreditFC |
                                 TzBalanceFilter.ResultCFDebitAmount |
                                 TzBalanceFilter.ResultCFCreditAmount |
                                 TzBalanceFilter.NumDebit |
                                 TzBalanceFilter.NumCredit;
                    dbm.Criteria.Add(TzBalanceFilter.FiscalYearFID, TzSQLOperator.EQU, dtPrevFiscalYear.Rows[0]["fiscalYearID"]);
                    dbm.Order.Add(TzBalanceFilter.AccountFID);

                    o_state = dbm.dbSelect(out dtPrevBalance);
                    if (o_state != TzCommandError.OK) return o_state;
                }

                //  Kontostände anlegen
                foreach (TzDataRow dr_Acc in dtAccount.Rows)
                {
                    dbm.Table = TzTable.Balance;
                    dbm.DataRow[TzBalanceFilter.AccountFID].Value = dr_Acc.ID;
                    dbm.DataRow[TzBalanceFilter.FiscalYearFID].Value = n_id;

                    if (dr_Acc[TzAccountFilter.CumulationType].IntValue == 1 || dr_Acc[TzAccountFilter.CumulationType].IntValue == 2)
                    {
                        if (dtPrevBalance != null)
                        {
                            // The filter string is built from the numeric account ID, and only the
                            // first matching row is used.
                            DataRow[] drSelected = dtPrevBalance.Select("accountFID = " + dr_Acc.ID.ToString());
                            if (drSelected.Length > 0)
                            {
                                dbm.DataRow[TzBalanceFilter.AmountDebit].Value = (decimal)drSelected[0]["amountDebit"];
                                dbm.DataRow[TzBalanceFilter.AmountDebitFC].Value = (decimal)drSelected[0]["amountDebitFC"];
                                dbm.DataRow[TzBalanceFilter.AmountCredit].Value = (decimal)drSelected[0]["amountCredit"];
                                dbm.DataRow[TzBalanceFilter.AmountCreditFC].Value = (decimal)drSelected[0]["amountCreditFC"];
                                dbm.DataRow[TzBalanceFilter.NumCredit].Value = (int)drSelected[0]["numCredit"];
                                dbm.DataRow[TzBalanceFilter.NumDebit].Value = (int)drSelected[0]["numDebit"];
                                dbm.DataRow[TzBalanceFilter.ResultCFDebitAmount].Value = (decimal)drSelected[0]["resultCFDebitAmount"];
                                dbm.DataRow[TzBalanceFilter.ResultCFCreditAmount].Value = (decimal)drSelected[0]["resultCFCreditAmount"];
                            }
                        }
                    }

                    o_state = dbm.dbInsert(out dtInsertedBalance);
                    if (o_state != TzCommandError.OK) return o_state;
                }
            }
            
			// Advances the chain end so that Import accepts the next row only if it starts the day
			// after this one ends.
			dt_LastDate = row[TzFiscalYearFilter.DefDateUntil].DateValue;

            if (otherClntFyId != -1)
            {
                this.hash_Account.Add(otherClntFyId, n_id);
            }

            // Queues the new year for the refresh query at the end of Import.
            this.toRefreshIDs.Add(this.insertedRow.ID);

            return o_state;
        }

        /// <summary>
        /// Before the base update, the result account for this year is set with -1; the ID is
        /// queued for refresh only if both steps succeed. dbID is cast to int, so it must hold a
        /// boxed int.
        /// </summary>
        internal override TzCommandError OnUpdateRow(object dbID, TzDataRow row)
        {
            this.parent.isSendGlobalDataNeeded = true;

            // OtherClientFYid: Spalte eines anderen Schemas (siehe OnImportRow)
            int originalFyId = -1;

            if (originalFyId != -1)
            {
                this.hash_Account.Add(originalFyId, (int)dbID);
            }
			
			TzCommandError o_state = TzResultManager.SetResultAccount(dbm.DBInfo, (int)dbID, -1);

            if (o_state != TzCommandError.OK)
            {
                return o_state;
            }

            o_state = base.OnUpdateRow(dbID, row);

            if (o_state != TzCommandError.OK) return o_state;

            this.toRefreshIDs.Add((int)dbID);

            return o_state;
        }

        /// <summary>
        /// With no client (clientID -1) no database read happens: a single row with ID 1 for the
        /// current calendar year is added straight to the output set. Otherwise the base export
        /// runs.
        /// </summary>
        internal override TzCommandError Export()
        {
            if (parent.clientID == -1)
            {
                DateTime start = new DateTime(DateTime.Now.Year, 1, 1);
                DateTime end = new DateTime(DateTime.Now.Year, 12, 31);

                TzDataRow row = new TzDataRow(this.TableEnum);

                row[TzFiscalYearFilter.Entry_ID].Value = 1;
                row[TzFiscalYearFilter.Name].Value = start.Year.ToString();
                row[TzFiscalYearFilter.DefDateFrom].Value = start;
                row[TzFiscalYearFilter.DefDateUntil].Value = end;
                row[TzFiscalYearFilter.MinTransDate].Value = start;
                row[TzFiscalYearFilter.MaxTransDate].Value = end;
                row[TzFiscalYearFilter.Locked].Value = false;

                DS_OUT.Tables.Add(row.ExportPrimaryToDataTable());

                return TzCommandError.OK;
            }
            else
            {
                return base.Export();
            }
        }

        /// <summary>
        /// ACCOUNTS_CHART limits the export to the current fiscal year, and MANDALINK_DOC_LIST to
        /// years starting on or after the document date. Other kinds filter by the listed IDs only
        /// when some are given; with an empty list no fiscal-year criterion is added here. The base
        /// criteria are added in every case.
        /// </summary>
        internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
        {
            if (parent.ExportKind == TzExportKind.ACCOUNTS_CHART)
            {
                criteria.Add(TzFiscalYearFilter.Entry_ID, TzSQLOperator.EQU, parent.fiscalYearID);
            }
            else if (parent.ExportKind == TzExportKind.MANDALINK_DOC_LIST)
            {
                criteria.Add(TzFiscalYearFilter.DefDateFrom
                    , TzSQLOperator.GEQ, parent.mandalinkDocDate);
            }
            else
            {
                if (this.parent.exportDataFilter.FiscalYear_IDs.Count > 0)
                {
                    criteria.Add(TzFiscalYearFilter.Entry_ID, TzSQLOperator.IIN
                        , this.parent.exportDataFilter.FiscalYear_IDs);
                }
            }

            return base.PrepareExportCriteria(criteria);
        }

        /// <summary>
        /// License checking during import follows the parent's checkLicense flag.
        /// </summary>
        internal override bool OnGetImportCheckLicense()
        {
            return this.parent.checkLicense;
        }
    }
}
