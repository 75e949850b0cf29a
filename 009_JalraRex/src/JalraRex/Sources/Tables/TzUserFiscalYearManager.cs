/*
 * Moves per-user fiscal year rows between a source and a destination client during import and
 * export. Incoming rows pass through OnCheckRow, which rewrites each foreign key from a source ID
 * to the matching destination ID through parent.FindID. Number range keys that cannot be matched
 * fall back to the fiscal year's default range, which GetDefNumRangeFID reads once per fiscal year
 * and caches. For a new client, Import builds the rows itself from the destination fiscal years,
 * and adds rows for client-friend users. Every query reuses the shared dbm object, so its table,
 * filters and criteria are set just before each dbSelect, dbCount, dbInsert or dbDelete.
 */
using System.Collections.Generic;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Table manager for the UserFiscalYear table; it overrides the check, import and export hooks
    /// of TzTableManager.
    /// </summary>
    class TzUserFiscalYearManager : TzTableManager
    {
        internal override TzTable TableEnum
        {
            get { return TzTable.UserFiscalYear; }
        }

        internal override void Init()
        {
            base.Init();

            // The flag is reset after base.Init runs, so each new Init starts with it cleared.
            isSetUserFID = false;
        }

        /// <summary>
        /// Cache from a fiscal year FID to that year's DefDocumentNumberFID. It is filled only by
        /// GetDefNumRangeFID, and Init does not clear it, so entries last as long as this manager
        /// instance.
        /// </summary>
        Dictionary<int, int> dictNumRanges = new Dictionary<int, int>();
        /// <summary>
        /// Returns the cached default range when there is one; otherwise it reads the fiscal year
        /// row and caches its value. For example, the first call for year 7 queries the FiscalYear
        /// table and stores the result, and a second call for 7 returns from the dictionary without
        /// a query. On any error the out value stays -1.
        /// </summary>
        TzCommandError GetDefNumRangeFID(int fiscalYearFID, out int defDocumentNumberFID)
        {
            TzCommandError retError = TzCommandError.TZ_OK;

            defDocumentNumberFID = -1; // initialize not found

            if (dictNumRanges.ContainsKey(fiscalYearFID))
            {
                defDocumentNumberFID = dictNumRanges[fiscalYearFID];
                return retError;
            }

            dbm.Table = TzTable.FiscalYear;
            // Selects only the DefDocumentNumberFID column, starting from an empty column filter.
            dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.DefDocumentNumberFID;

            dbm.Criteria.Add(TzFiscalYearFilter.FiscalYearID, TzSQLOperator.Equal, fiscalYearFID);

            TzDataTable tableNumRange = null;
            retError = dbm.dbSelect(out tableNumRange);
            if (retError != TzCommandError.TZ_OK)
                return retError;

            // Zero or several matching fiscal years both count as a wrong key. Nothing is cached
            // in that case, so a later call for the same year queries again.
            if (tableNumRange.Rows.Count != 1)
            {
                return TzCommandError.MCMD_SLIB_WRONGKEY;
            }

            defDocumentNumberFID = tableNumRange.Rows[0][TzFiscalYearFilter.DefDocumentNumberFID].IntValue;
            // The ContainsKey check above means this Add never hits a duplicate key.
            dictNumRanges.Add(fiscalYearFID, defDocumentNumberFID);

            return retError;
        }

        /// <summary>
        /// Resolves the row's foreign keys in a fixed order: first the fiscal year, then the user,
        /// then the default range, then the nine range columns. The default lookup needs the
        /// already mapped fiscal year FID. Each column is read as a source ID and overwritten in
        /// place with the destination FID. The row then goes to base.OnCheckRow.
        /// </summary>
        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            System.Diagnostics.Debug.Assert(parent != null);

            int fiscalYearID = row[TzUserFiscalYearFilter.FiscalYearFID].IntValue;
            int fiscalYearFID = -1;
            TzCommandError retError = TzCommandError.TZ_OK;
            // An unknown fiscal year stops the check with WRONGKEY, before any other column has
            // been rewritten.
            if (parent.FindID(TzTable.FiscalYear, fiscalYearID, ref fiscalYearFID))
            {
                row[TzUserFiscalYearFilter.FiscalYearFID].Value = fiscalYearFID;
            }
            else
            {
                return TzCommandError.MCMD_SLIB_WRONGKEY;
            }

            int userID = row[TzUserFiscalYearFilter.UserFID].IntValue;
            int userFID = -1;
            if (parent.FindID(TzTable.UserAccount, userID, ref userFID))
            {
                row[TzUserFiscalYearFilter.UserFID].Value = userFID;
            }
            else
            {
                // During a client verify, a user missing at the destination does not fail the
                // whole run. The destination row with this row's ID is deleted, a USERNOTEXISTS
                // warning is recorded, and TZ_NEXT is returned without calling base.OnCheckRow.
                // Outside a verify, the missing user is returned as an error.
                if (parent.isClientVerify)
                {
                    // a client verify with new users (not existing at destination client) means, that client export

                    //delete row and send warning
                    dbm.Table = TzTable.UserFiscalYear;
                    dbm.Criteria.Add(TzUserFiscalYearFilter.UserFiscalYearID, TzSQLOperator.Equal, row.ID);
                    retError = dbm.dbDelete();
                    if (retError != TzCommandError.TZ_OK)
                        return retError;

                    retError = AddError(new TzWarningItem(TzCommandError.MCMD_SLIB_USERNOTEXISTS, row));

                    if (retError != TzCommandError.TZ_OK)
                        return retError;

                    return TzCommandError.TZ_NEXT;
                }
                else
                    return TzCommandError.MCMD_SLIB_USERNOTEXISTS;
            }

            // Fetched here, after both keys have resolved, because the lookup uses the mapped
            // fiscalYearFID and not the source ID.
            int defDocumentNumberFID = -1;
            retError = GetDefNumRangeFID(fiscalYearFID, out defDocumentNumberFID);
            if (retError != TzCommandError.TZ_OK)
                return retError;

            // The same pattern is used for all nine range columns: a source range found at the
            // destination is mapped, and any other value is replaced by the default. For example,
            // with source range 12 unknown and default 40, OutDocumentNumberFID becomes 40.
            int orgDocumentNumberFID = -1;
            int orgDocumentNumberID = row[TzUserFiscalYearFilter.OutDocumentNumberFID].IntValue;
            if (parent.FindID(TzTable.NumberRange, orgDocumentNumberID, ref orgDocumentNumberFID))
            {
                row[TzUserFiscalYearFilter.OutDocumentNumberFID].Value = orgDocumentNumberFID;
            }
            else
            {
                row[TzUserFiscalYearFilter.OutDocumentNumberFID].Value = defDocumentNumberFID;
            }

            orgDocumentNumberID = row[TzUserFiscalYearFilter.InDocumentNumberFID].IntValue;
            orgDocumentNumberFID = -1;
            if (parent.FindID(TzTable.NumberRange, orgDocumentNumberID, ref orgDocumentNumberFID))
            {
                row[TzUserFiscalYearFilter.InDocumentNumberFID].Value = orgDocumentNumberFID;
            }
            else
            {
                row[TzUserFiscalYearFilter.InDocumentNumberFID].Value = defDocumentNumberFID;
            }

            orgDocumentNumberID = row[TzUserFiscalYearFilter.ExpenseDocumentNumberFID].IntValue;
            orgDocumentNumberFID = -1;
            if (parent.FindID(TzTable.NumberRange, orgDocumentNumberID, ref orgDocumentNumberFID))
            {
                row[TzUserFiscalYearFilter.ExpenseDocumentNumberFID].Value = orgDocumentNumberFID;
            }
            else
            {
                row[TzUserFiscalYearFilter.ExpenseDocumentNumberFID].Value = defDocumentNumberFID;
            }

            orgDocumentNumberID = row[TzUserFiscalYearFilter.TravelExpenseDocumentNumberFID].IntValue;
            orgDocumentNumberFID = -1;
            if (parent.FindID(TzTable.NumberRange, orgDocumentNumberID, ref orgDocumentNumberFID))
            {
                row[TzUserFiscalYearFilter.TravelExpenseDocumentNumberFID].Value = orgDocumentNumberFID;
            }
            else
            {
                row[TzUserFiscalYearFilter.TravelExpenseDocumentNumberFID].Value = defDocumentNumberFID;
            }

            orgDocumentNumberID = row[TzUserFiscalYearFilter.PayOutDocumentNumberFID].IntValue;
            orgDocumentNumberFID = -1;
            if (parent.FindID(TzTable.NumberRange, orgDocumentNumberID, ref orgDocumentNumberFID))
            {
                row[TzUserFiscalYearFilter.PayOutDocumentNumberFID].Value = orgDocumentNumberFID;
            }
            else
            {
                row[TzUserFiscalYearFilter.PayOutDocumentNumberFID].Value = defDocumentNumberFID;
            }

            orgDocumentNumberID = row[TzUserFiscalYearFilter.PayInDocumentNumberFID].IntValue;
            orgDocumentNumberFID = -1;
            if (parent.FindID(TzTable.NumberRange, orgDocumentNumberID, ref orgDocumentNumberFID))
            {
                row[TzUserFiscalYearFilter.PayInDocumentNumberFID].Value = orgDocumentNumberFID;
            }
            else
            {
                row[TzUserFiscalYearFilter.PayInDocumentNumberFID].Value = defDocumentNumberFID;
            }

            orgDocumentNumberID = row[TzUserFiscalYearFilter.BankInDocumentNumberFID].IntValue;
            orgDocumentNumberFID = -1;
            if (parent.FindID(TzTable.NumberRange, orgDocumentNumberID, ref orgDocumentNumberFID))
            {
                row[TzUserFiscalYearFilter.BankInDocumentNumberFID].Value = orgDocumentNumberFID;
            }
            else
            {
                row[TzUserFiscalYearFilter.BankInDocumentNumberFID].Value = defDocumentNumberFID;
            }

            orgDocumentNumberID = row[TzUserFiscalYearFilter.BankOutDocumentNumberFID].IntValue;
            orgDocumentNumberFID = -1;
            if (parent.FindID(TzTable.NumberRange, orgDocumentNumberID, ref orgDocumentNumberFID))
            {
                row[TzUserFiscalYearFilter.BankOutDocumentNumberFID].Value = orgDocumentNumberFID;
            }
            else
            {
                row[TzUserFiscalYearFilter.BankOutDocumentNumberFID].Value = defDocumentNumberFID;
            }

            // ExpencePostingDescriptionFID is also looked up in the NumberRange table, and it
            // falls back to the same default.
            orgDocumentNumberID = row[TzUserFiscalYearFilter.ExpencePostingDescriptionFID].IntValue;
            orgDocumentNumberFID = -1;
            if (parent.FindID(TzTable.NumberRange, orgDocumentNumberID, ref orgDocumentNumberFID))
            {
                row[TzUserFiscalYearFilter.ExpencePostingDescriptionFID].Value = orgDocumentNumberFID;
            }
            else
            {
                row[TzUserFiscalYearFilter.ExpencePostingDescriptionFID].Value = defDocumentNumberFID;
            }

            return base.OnCheckRow(row);
        }

        /// <summary>
        /// Without user data, the loaded rows are dropped first. A new client then gets generated
        /// rows; any other client uses the plain base import.
        /// </summary>
        internal override TzCommandError Import()
        {
            System.Diagnostics.Debug.Assert(parent != null);

            TzCommandError retError = TzCommandError.TZ_OK;

            // Emptying dt here means that, for a new client with a set userID, the check below
            // sees no rows and generates them instead of importing.
            if (dt != null && !parent.withUserData)
            {
                dt.Rows.Clear();
            }

            if (parent.IsNewClient)
            {
                // create new FiscalYearData for every FiscalYear of this client

                //get FiscalYears of this client
                TzDataTable dataTableFFiscalYears = null;
                dbm.Table = TzTable.FiscalYear;
                // Rows are ordered by YearOf, so the generated rows for each user follow the year
                // order.
                dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.FiscalYearID | TzFiscalYearFilter.DefDocumentNumberFID;
                dbm.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.Equal, parent.clientID);
                dbm.Order.Add(TzFiscalYearFilter.YearOf);
                retError = dbm.dbSelect(out dataTableFFiscalYears);

                if (retError != TzCommandError.TZ_OK)
                    return retError;

                // take all users if underlying userID is not set because of CopyClientData
                if (parent.userID == -1)
                {
                    TzDataTable dataTableAllUsers = null;
                    dbm.Table = TzTable.UserAccount;
                    dbm.SelFlt = dbm.SelFlt.Empty | TzUserAccountFilter.UserAccountID | TzUserAccountFilter.UserAccountFID;
                    dbm.Criteria.Add(TzUserAccountFilter.IsPerson, TzSQLOperator.Equal, false);
                    retError = dbm.dbSelect(out dataTableAllUsers);
                    if (retError != TzCommandError.TZ_OK)
                        return retError;

                    foreach (var drowUser in dataTableAllUsers.Rows)
                    {
                        foreach (var drowFYear in dataTableFFiscalYears.Rows)
                        {
                            // Despite the variable's name, this holds the year's default range,
                            // and all nine range columns get it. The FiscalYearFID column gets the
                            // year's row ID instead.
                            int fiscalYearFID = drowFYear[TzFiscalYearFilter.DefDocumentNumberFID].IntValue;

                            TzDataRow newUFYRow = new TzDataRow(TzTable.UserFiscalYear);
                            newUFYRow[TzUserFiscalYearFilter.FiscalYearFID].Value = drowFYear.ID;
                            newUFYRow[TzUserFiscalYearFilter.UserFID].Value = drowUser.ID;
                            newUFYRow[TzUserFiscalYearFilter.InDocumentNumberFID].Value = fiscalYearFID;
                            newUFYRow[TzUserFiscalYearFilter.OutDocumentNumberFID].Value = fiscalYearFID;
                            newUFYRow[TzUserFiscalYearFilter.ExpenseDocumentNumberFID].Value = fiscalYearFID;
                            newUFYRow[TzUserFiscalYearFilter.TravelExpenseDocumentNumberFID].Value = fiscalYearFID;
                            newUFYRow[TzUserFiscalYearFilter.PayOutDocumentNumberFID].Value = fiscalYearFID;
                            newUFYRow[TzUserFiscalYearFilter.PayInDocumentNumberFID].Value = fiscalYearFID;
                            newUFYRow[TzUserFiscalYearFilter.BankInDocumentNumberFID].Value = fiscalYearFID;
                            newUFYRow[TzUserFiscalYearFilter.BankOutDocumentNumberFID].Value = fiscalYearFID;
                            newUFYRow[TzUserFiscalYearFilter.ExpencePostingDescriptionFID].Value = fiscalYearFID;

                            // Generated rows go through OnImportRow, and the first non-OK result
                            // ends the whole import.
                            retError = OnImportRow(newUFYRow);
                            if (retError != TzCommandError.TZ_OK)
                                return retError;
                        }
                    }
                }
                // if userID is underlying
                else if (dt == null || dt.Rows.Count == 0)
                {
                    foreach (var drowFYear in dataTableFFiscalYears.Rows)
                    {
                        int fiscalYearFID = drowFYear[TzFiscalYearFilter.DefDocumentNumberFID].IntValue;

                        TzDataRow newUFYRow = new TzDataRow(TzTable.UserFiscalYear);
                        newUFYRow[TzUserFiscalYearFilter.FiscalYearFID].Value = drowFYear.ID;
                        newUFYRow[TzUserFiscalYearFilter.UserFID].Value = parent.userID;
                        newUFYRow[TzUserFiscalYearFilter.InDocumentNumberFID].Value = fiscalYearFID;
                        newUFYRow[TzUserFiscalYearFilter.OutDocumentNumberFID].Value = fiscalYearFID;
                        newUFYRow[TzUserFiscalYearFilter.ExpenseDocumentNumberFID].Value = fiscalYearFID;
                        newUFYRow[TzUserFiscalYearFilter.TravelExpenseDocumentNumberFID].Value = fiscalYearFID;
                        newUFYRow[TzUserFiscalYearFilter.PayOutDocumentNumberFID].Value = fiscalYearFID;
                        newUFYRow[TzUserFiscalYearFilter.PayInDocumentNumberFID].Value = fiscalYearFID;
                        newUFYRow[TzUserFiscalYearFilter.BankInDocumentNumberFID].Value = fiscalYearFID;
                        newUFYRow[TzUserFiscalYearFilter.BankOutDocumentNumberFID].Value = fiscalYearFID;
                        newUFYRow[TzUserFiscalYearFilter.ExpencePostingDescriptionFID].Value = fiscalYearFID;

                        retError = OnImportRow(newUFYRow);
                        if (retError != TzCommandError.TZ_OK)
                            return retError;
                    }
                }
                else
                {
                    // Loaded rows exist, so they are imported as given, each one passing through
                    // OnCheckRow.
                    retError = base.Import();
                    if (retError != TzCommandError.TZ_OK)
                        return retError;
                }

                // create entry for each FY for every assigned Client_Friend (must be done after preceding import because tableUFY is used by ClientFriend method)
                TzDataTable dsetClientFriends = null;
                // Reads every UserClientFriend row for this client's GUID, with all columns and
                // foreign columns, so each friend's user ID is available below.
                dbm.Table = TzTable.UserClientFriend;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.FrnFlt = dbm.FrnFlt.All;
                dbm.Criteria.Add(TzUserClientFrnFilter.ClientGUID, TzSQLOperator.Equal, parent.clientGUID);
                retError = dbm.dbSelect(out dsetClientFriends);
                if (retError != TzCommandError.TZ_OK)
                    return retError;

                foreach (var drowClntFrnd in dsetClientFriends.Rows)
                {
                    dbm.Table = TzTable.UserFiscalYear;
                    dbm.SelFlt = dbm.SelFlt.Empty | TzUserFiscalYearFilter.UserFID;
                    // Counts the friend user's existing UserFiscalYear rows in this client. The
                    // client is matched through the foreign ClientFID column, so the count
                    // includes rows written by the import above.
                    dbm.Criteria.Add(TzUserFiscalYearFilter.UserFID, TzSQLOperator.Equal, drowClntFrnd[TzUserClientFilter.UserClientID].IntValue);
                    dbm.Criteria.Add(TzUserFiscalYearFrnFilter.ClientFID, TzSQLOperator.Equal, parent.clientID);
                    int UserClnCount = 0;
                    retError = dbm.dbCount(out UserClnCount);
                    if (retError != TzCommandError.TZ_OK)
                        return retError;

                    // Years are added only for a friend with no rows at all. A friend with rows
                    // for some years gets no rows for the years that are missing.
                    if (UserClnCount == 0)
                    {
                        foreach (var row in dataTableFFiscalYears.Rows)
                        {
                            int fiscalYearFID = row[TzFiscalYearFilter.DefDocumentNumberFID].IntValue;

                            dbm.Table = TzTable.UserFiscalYear;
                            // Friend rows are written straight to the table through dbm.DataRow
                            // and dbInsert. They do not go through OnImportRow.
                            dbm.DataRow[TzUserFiscalYearFilter.FiscalYearFID].Value = row.ID;
                            dbm.DataRow[TzUserFiscalYearFilter.UserFID].Value = drowClntFrnd[TzUserClientFilter.UserClientID].IntValue;
                            dbm.DataRow[TzUserFiscalYearFilter.InDocumentNumberFID].Value = fiscalYearFID;
                            dbm.DataRow[TzUserFiscalYearFilter.OutDocumentNumberFID].Value = fiscalYearFID;
                            dbm.DataRow[TzUserFiscalYearFilter.ExpenseDocumentNumberFID].Value = fiscalYearFID;
                            dbm.DataRow[TzUserFiscalYearFilter.TravelExpenseDocumentNumberFID].Value = fiscalYearFID;
                            dbm.DataRow[TzUserFiscalYearFilter.PayOutDocumentNumberFID].Value = fiscalYearFID;
                            dbm.DataRow[TzUserFiscalYearFilter.PayInDocumentNumberFID].Value = fiscalYearFID;
                            dbm.DataRow[TzUserFiscalYearFilter.BankInDocumentNumberFID].Value = fiscalYearFID;
                            dbm.DataRow[TzUserFiscalYearFilter.BankOutDocumentNumberFID].Value = fiscalYearFID;
                            dbm.DataRow[TzUserFiscalYearFilter.ExpencePostingDescriptionFID].Value = fiscalYearFID;

                            retError = dbm.dbInsert();
                            if (retError != TzCommandError.TZ_OK)
                                return retError;
                        }
                    }
                }
            }
            else
            {
                // For an existing client, the base import handles the loaded rows, which may
                // already have been emptied above.
                retError = base.Import();
                return retError;
            }

            return retError;
        }

        /// <summary>
        /// User fiscal year rows are exported only when user data is included; otherwise this
        /// returns TZ_OK without exporting anything.
        /// </summary>
        internal override TzCommandError Export()
        {
            TzCommandError retError = TzCommandError.TZ_OK;

            if (parent.withUserData)
            {
                retError = base.Export();
                return retError;
            }
            else
                return retError;
        }


        internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
        {
            // Narrows the export by kind before the base criteria are added: Normal exports the
            // single fiscal year in parent.fiscalYearID. MandaLink exports years whose end date is
            // on or after mandalinkDocDate, matched through a foreign column.
            switch (parent.ExportKind)
            {
                case TzExportKind.Normal:
                    criteria.Add(TzUserFiscalYearFilter.FiscalYearFID, TzSQLOperator.Equal, parent.fiscalYearID);
                    break;

                case TzExportKind.MandaLink:
                    criteria.Add(TzUserFiscalYearFrnFilter.FiscalYearDateEndFID, TzSQLOperator.GreaterOrEqual, parent.mandalinkDocDate);
                    break;

                default:
                    // An empty selection adds no criterion, so rows for every fiscal year are
                    // exported.
                    if (parent.exportDataFilter.FiscalYear_IDs.Count > 0)
                        criteria.Add(TzUserFiscalYearFilter.FiscalYearFID, TzSQLOperator.In, parent.exportDataFilter.FiscalYear_IDs);    // add export filter selection (customer choose)
                    break;
            }

            return base.PrepareExportCriteria(criteria);
        }
    }
}
