/*
 * Upgrades one database by running the SQL upgrade scripts that TzServer.GetScriptFiles returns
 * for its current version, one script at a time, and for certain script versions rewriting
 * existing rows in code after that script's SQL has run. For each script, UpdateDatabase opens a
 * session through sqlHelper, splits the script into batches on GO lines and executes them with a
 * single TzDBManager. It then runs the data step chosen by the version switch, stamps the new
 * version into DBInfo, reports the script with a SQLSERVERUSAGE query and closes the session with
 * DoneSQL. The first failing step returns its error code, so later batches and scripts do not run.
 * Exceptions are logged and rethrown, and a final InitSQL reopens the session for the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using System.Text.RegularExpressions;
using TelbeNix;
using IxtaVik;
using IxtaVik.Shared.Helpers;

namespace JalraRex
{
    public partial class TzNetClient : INetClient
    {
        /// <summary>
        /// Returns TzCommandError.None when every script, data step and version stamp succeeds,
        /// otherwise the first error met. err is not declared here but is a member of the class, so
        /// its value outlives the call and the catch block can read the last value assigned before
        /// an exception.
        /// </summary>
        internal TzCommandError UpdateDatabase(DradeRen db)
        {
            try
            {
                // Captured before CreateSqlHelper runs, so the flag records whether a helper
                // existed when this method was entered. The same value is passed to every InitSQL
                // call below.
                bool bAlreadyConnected = sqlHelper != null;
                CreateSqlHelper();
                // This first InitSQL uses the short argument list and only gates the rest of the
                // method. If it fails, no script file is read at all.
                err = sqlHelper.InitSQL(db, null, true, null, bAlreadyConnected);
                if(err != TzCommandError.None)
                    return err;

                // foreach evaluates GetScriptFiles once with the version held on entry. Raising
                // db.dbVersion at the end of each iteration therefore does not change which files
                // this loop visits.
                foreach (TzScriptFile file in TzServer.GetScriptFiles(db.dbVersion))
                {
                    string sVersion = file.Version.ToString();

                    TzServer.LogMessage(null, "Update DB " + db.ID + " Execute sql script: " + sVersion);

                    // Only the presence of the %NOTRAN% marker is tested. When the script does not
                    // contain it, skipT is true and is passed in the seventh InitSQL argument
                    // position. The script text is otherwise sent unchanged, apart from the
                    // %DBNAME% substitution below.
                    bool skipT = !file.SqlScript.Contains(@"%NOTRAN%");
                    // This per-script session is opened with the longer argument list and is
                    // paired with the DoneSQL call at the bottom of the loop body. Each script
                    // therefore gets its own InitSQL and DoneSQL bracket.
                    err = sqlHelper.InitSQL(db, null, true, null, bAlreadyConnected, false, skipT, null, true, true);
                    if (err != TzCommandError.None)
                        return err;

                    // A new manager is created for each script. It is shared by the SQL batches,
                    // the version's data step and the DBInfo stamp, so every use sets its own
                    // Table, filters and criteria on it before executing.
                    TzDBManager dbm = new TzDBManager(this, false);
                    // Both license switches are turned off on this manager before any batch or
                    // data step uses it.
                    dbm.AutoResetCheckLicense = false;
                    dbm.CheckLicense = false;

                    HashSet<string> insertedExtraSoftwareReleasesForThisScript = new HashSet<string>();
                    //in table UserAccount before version 9.0.100.0 passwords were encrypted with RSA, now with changed hashed passwords there is no need to store RSA keys
                    List<object[]> userIdPasswordSaltUpdates = new List<object[]>();
                    if (!insertedExtraSoftwareReleasesForThisScript.Contains(sVersion)
                        && sVersion == "9.0.100.0")
                    {
                        insertedExtraSoftwareReleasesForThisScript.Add(sVersion);

                        DataTable tbl = null;
                        dbm.Table = TzTable.UserAccount;
                        // rsa is read as a string and password as a byte array. A DBNull in rsa,
                        // login or password makes the casts below throw InvalidCastException,
                        // which reaches the catch block and is rethrown.
                        string query = "SELECT userID, login, password, rsa FROM [UserAccount]";
                        dbm.Reset();

                        // Reset runs before this raw query so that state left on the manager does
                        // not leak into it.
                        err = dbm.dbExecToDataTable(query, out tbl, "UserAccount");
                        if (err != TzCommandError.None)
                            return err;

                        foreach (DataRow row in tbl.Rows)
                        {
                            string sRSA = (string)row["rsa"];
                            string login = (string)row["login"];
                            // Each stored password is decrypted with the RSA key string kept in
                            // the same row. The plaintext exists only in memory, long enough to be
                            // hashed.
                            string pswd = TzUtils.RSADecryptString((byte[])row["password"], sRSA);
                            // A new salt is taken from TzUtils.generateSalt for each user. It is
                            // stored alongside the hash, because the hash cannot be checked
                            // without it.
                            byte[] salt = TzUtils.generateSalt();
                            // The hash input is the lower-cased login followed directly by the
                            // plaintext password. For example, login "Admin" with password "pw"
                            // hashes the text "adminpw" together with the salt.
                            string changedHash = TzUtils.getHashSHA256(login.ToLower() + pswd, salt);
                            userIdPasswordSaltUpdates.Add(new object[] { row["userID"], changedHash, salt });
                        }
                    }

                    // With Multiline, ^ and $ match at line boundaries, so only a line holding GO
                    // alone (surrounding whitespace allowed) splits batches. The match is
                    // case-sensitive, so "go" on its own line stays inside a batch. For example,
                    // "CREATE TABLE A(x int)\nGO\nINSERT A VALUES(1)" yields two batches.
                    foreach (string sSQL in Regex.Split(file.SqlScript, @"^\s*GO\s*$", RegexOptions.Multiline))
                    {
                        // Trimming removes the whitespace and newlines left around each split
                        // point. Text that is empty after trimming, such as the remainder after a
                        // final GO, is skipped instead of being executed.
                        string s = sSQL.Trim();
                        if (s.Length == 0 || String.IsNullOrEmpty(s))
                            continue;

                        // %DBNAME% is replaced by the target database name in every batch, so
                        // scripts can name the database without hard-coding it.
                        s = s.Replace("%DBNAME%", db.Database);
                        // Reset clears whatever the previous batch or step left on the shared
                        // manager before the new CommandText is set.
                        dbm.Reset();
                        dbm.CommandText = s;
                        // The first failing batch ends the whole update. The rest of this script,
                        // its data step and its version stamp are skipped, and so are all later
                        // scripts.
                        err = dbm.dbExec();
                        if (err != TzCommandError.None)
                            return err;
                    }

                    // Only the versions listed here have a data step in code, and each step runs
                    // right after its own script's SQL. The textual order of the cases does not
                    // matter, since a case runs only when the current file's version string
                    // matches it. Unlisted versions and the two empty cases fall through to the
                    // stamp.
                    switch (sVersion)
                    {
                        case "2.7.205.1": break;
                        case "6.100.5.0":
                            {
                                TzDataTable tblCOAGridColumn = null;
                                // Every COAGridColumn row is loaded with all columns before any
                                // update is issued.
                                dbm.Table = TzTable.COAGridColumn;
                                dbm.SelFlt = dbm.SelFlt.All;
                                err = dbm.dbSelect(out tblCOAGridColumn);
                                if (err != TzCommandError.None)
                                    return err;

                                foreach (TzDataRow coagridColumn in tblCOAGridColumn.Rows)
                                {
                                    // Each row is passed through OnAT.CheckCOAGridColumnJoker, and
                                    // the returned row becomes the update source.
                                    dbm.DataRow = OnAT.CheckCOAGridColumnJoker(coagridColumn);
                                    // Only the gridCOARowName_val and valueJoker columns are
                                    // written. Each update is restricted to a single row by its
                                    // COAGridColumnID.
                                    dbm.UpdFlt = TzFilter.EmptyFilter | TzCOAGridColumnFilter.gridCOARowName_val | TzCOAGridColumnFilter.valueJoker;
                                    dbm.Criteria.Add(TzCOAGridColumnFilter.COAGridColumnID, TzSQLOperator.EQUAL, coagridColumn.ID);

                                    err = dbm.dbUpdate();
                                    if (err != TzCommandError.None)
                                        return err;
                                }

                                break;
                            }
                        case "2.7.209.0":
                            {
                                // SetDefaultSAR is another member of this class. Its error code is
                                // propagated like any database error.
                                err = SetDefaultSAR();
                                if (err != TzCommandError.None)
                                    return err;

                                break;
                            }
                        case "2.8.402.0":
                            {
                                // All TemplateSettings rows are loaded first, because the delete
                                // below removes them from the table. Until they are re-inserted,
                                // the in-memory table is the only copy.
                                dbm.Table = TzTable.TemplateSettings;
                                dbm.SelFlt = dbm.SelFlt.All;

                                TzDataTable tblTemplates = null;
                                err = dbm.dbSelect(out tblTemplates);
                                if (err != TzCommandError.None)
                                    return err;

                                dbm.Table = TzTable.TemplateSettings;
                                // No criteria are added in this case before dbDelete.
                                err = dbm.dbDelete();
                                if (err != TzCommandError.None)
                                    return err;

                                foreach (TzDataRow templates in tblTemplates.Rows)
                                {
                                    // Each template's stored XML is deserialized into a
                                    // TzTemplateSettings object so that its Name can be copied
                                    // into the templateName column.
                                    string configXML = templates[(int)TzTemplateSettingsFilter.settingsXML].StringTrimValue;

                                    // add Value for field "sName"
                                    TzTemplateSettings settings = new TzTemplateSettings();
                                    TzConfigManager.Deserialize(settings, configXML);
                                    templates[(int)TzTemplateSettingsFilter.templateName].Value = settings.Name;

                                    dbm.DataRow = templates;
                                    // dbInsertWithID re-inserts each row, carrying the values it
                                    // held when it was read plus the newly filled templateName.
                                    err = dbm.dbInsertWithID();
                                    if (err != TzCommandError.None)
                                        return err;
                                }

                                break;
                            }
                        case "3.0.10.0":
                            {
                                // No criteria are added, so the update is not limited to
                                // particular UserClient rows and covers the table as a whole.
                                dbm.Table = TzTable.UserClient;
                                dbm.UpdFlt = TzFilter.EmptyFilter | TzUserClientFilter.lastLogin;
                                // SqlDateTime.MinValue.Value is the smallest value the SQL Server
                                // datetime type accepts. It is written as the lastLogin of every
                                // row the update reaches.
                                dbm.DataRow[TzUserClientFilter.lastLogin].Value = SqlDateTime.MinValue.Value;

                                err = dbm.dbUpdate();
                                if (err != TzCommandError.None)
                                    return err;

                                break;
                            }
                        case "4.0.104.1":
                            {
                                // Both subqueries sort the client's fiscal years by dateFrom
                                // descending and take the top row, so they pick dateFrom and
                                // dateUntil from the latest-starting fiscal year. A client with no
                                // fiscal year yields NULL in both columns.
                                string sSql = @"  SELECT *, (SELECT TOP 1 dateFrom FROM FiscalYear WHERE FiscalYear.clientFID = RecurrentTransaction.clientFID ORDER BY dateFrom DESC) as fyDateFrom ,
                                                            (SELECT TOP 1 dateUntil FROM FiscalYear WHERE FiscalYear.clientFID = RecurrentTransaction.clientFID ORDER BY dateFrom DESC) as fyDateUntil  
                                                            FROM RecurrentTransaction";

                                DataTable tbl = null;
                                dbm.Reset();
                                // This is a raw query run into a plain DataTable. Reset is called
                                // first so that the filters left by the batches do not apply to
                                // it.
                                err = dbm.dbExecToDataTable(sSql, out tbl, "RecurrentTransaction");
                                if (err != TzCommandError.None)
                                    return err;


                                foreach (DataRow row in tbl.Rows)
                                {
                                    // The DateTime casts throw when fyDateFrom or fyDateUntil is
                                    // NULL, that is, for a recurrent transaction whose client has
                                    // no fiscal year. The exception goes to the catch block.
                                    TzDateTimeJockerManager jockerManager = new TzDateTimeJockerManager((DateTime)row["fyDateFrom"], (DateTime)row["fyDateUntil"]);

                                    // Each of the three date columns is read as text and resolved
                                    // by the manager against that fiscal year's range. The result
                                    // arrives through the out parameter.
                                    jockerManager.GetDate(row["beginDate"].ToString(), out DateTime newDate1);
                                    jockerManager.GetDate(row["endDate"].ToString(), out DateTime newDate2);
                                    jockerManager.GetDate(row["valueDate"].ToString(), out DateTime newDate3);

                                    dbm.Table = TzTable.RecurrentTransaction;
                                    dbm.UpdFlt = TzFilter.EmptyFilter
                                               | TzRecurrentTransactionFilter.beginDate_val
                                               | TzRecurrentTransactionFilter.endDate_val
                                               | TzRecurrentTransactionFilter.valueDate_val;
                                    dbm.DataRow[TzRecurrentTransactionFilter.beginDate_val].Value = newDate1;
                                    dbm.DataRow[TzRecurrentTransactionFilter.endDate_val].Value = newDate2;
                                    dbm.DataRow[TzRecurrentTransactionFilter.valueDate_val].Value = newDate3;
                                    // Each update touches only the three date columns, and only
                                    // the row with this recurrentTransactionID.
                                    dbm.Criteria.Add(TzRecurrentTransactionFilter.recurrentTransactionID, TzSQLOperator.EQUAL, (Guid)row["recurrentTransactionID"]);
                                    err = dbm.dbUpdate();
                                    if (err != TzCommandError.None)
                                        return err;
                                }

                                break;
                            }
                        case "4.0.107.0":
                            {
                                dbm.Table = TzTable.UserGroup;
                                dbm.SelFlt = TzFilter.EmptyFilter | TzUserGroupFilter.SAR_val;
                                // Only the user group whose ID is 3 is read, and only its SAR_val
                                // column.
                                dbm.Criteria.Add(TzUserGroupFilter.userGroupID, TzSQLOperator.EQUAL, 3);
                                TzDataTable tbl = null;
                                err = dbm.dbSelect(out tbl);
                                if (err != TzCommandError.None)
                                    return err;

                                // Rows[0] assumes that group exists. If the select returns no row,
                                // the index throws and the catch block rethrows.
                                SaR sar = new SaR(tbl.Rows[0][TzUserGroupFilter.SAR_val].StringValue);

                                // The rights string is parsed into a SaR object, both accrual
                                // entry areas are set to denied, and the object is serialized back
                                // with SarToString.
                                sar[TzAccessArea.entryAccrual].access = TzAccessMethod.denied;
                                sar[TzAccessArea.entryAccrualReversal].access = TzAccessMethod.denied;

                                tbl.Rows[0][TzUserGroupFilter.SAR_val].Value = sar.SarToString();

                                dbm.DataRow = tbl.Rows[0];
                                dbm.UpdFlt = TzFilter.EmptyFilter | TzUserGroupFilter.SAR_val;
                                // The same ID criterion is added again for the update, so only
                                // group 3's SAR_val column is rewritten.
                                dbm.Criteria.Add(TzUserGroupFilter.userGroupID, TzSQLOperator.EQUAL, 3);
                                err = dbm.dbUpdate();
                                if (err != TzCommandError.None)
                                    return err;

                                break;
                            }
                        case "4.2.19.0":
                            {
                                dbm.Table = TzTable.TemplateSettings;
                                dbm.SelFlt = dbm.SelFlt.All;
                                // Only templates whose templateType is 0 are read in this case.
                                dbm.Criteria.Add(TzTemplateSettingsFilter.templateType, TzSQLOperator.EQUAL, 0);

                                TzDataTable tblTemplates = null;
                                err = dbm.dbSelect(out tblTemplates);
                                if (err != TzCommandError.None)
                                    return err;


                                // When no template matches, the case ends here without any update.
                                if (tblTemplates.Rows.Count <= 0)
                                    break;

                                foreach (TzDataRow templates in tblTemplates.Rows)
                                {
                                    TzImportSettings importSettings = new TzImportSettings();
                                    importSettings.FillData(templates);
                                    // Each template's settings are rebuilt from its row with
                                    // FillData, IsRenameFileToBAK is switched off, and the
                                    // settings are serialized back into settingsXML.
                                    importSettings.IsRenameFileToBAK = false;

                                    templates[(int)TzTemplateSettingsFilter.settingsXML].Value = TzConfigManager.Serialize(importSettings);
                                    dbm.DataRow = templates;
                                    dbm.UpdFlt = TzFilter.EmptyFilter | TzTemplateSettingsFilter.settingsXML;
                                    // The update is keyed on the template's own Guid, so each
                                    // template rewrites only its own XML.
                                    dbm.Criteria.Add(TzTemplateSettingsFilter.templateSettingsID, TzSQLOperator.EQUAL, templates.Guid);

                                    err = dbm.dbUpdate();
                                    if (err != TzCommandError.None)
                                        return err;
                                }

                                break;
                            }
                        case "5.0.0.0":
                            {
                                dbm.Table = TzTable.UserClient;
                                // Only the ID and the user/client key columns are read. lastLogin
                                // is not selected, but the sort below still uses it.
                                dbm.SelFlt = TzFilter.EmptyFilter
                                           | TzUserClientFilter.userClientID
                                           | TzUserClientFilter.userFID
                                           | TzUserClientFilter.clientFID;
                                // The sort puts each user and client pair together, newest
                                // lastLogin first, with ties broken by the lower userClientID. The
                                // first row seen for a pair is therefore the one that is kept.
                                dbm.Order.Add(TzUserClientFilter.userFID);
                                dbm.Order.Add(TzUserClientFilter.clientFID);
                                dbm.Order.Add(TzUserClientFilter.lastLogin, SortOrder.DESCENDING);
                                dbm.Order.Add(TzUserClientFilter.userClientID);

                                TzDataTable tbl = null;
                                err = dbm.dbSelect(out tbl);
                                if (err != TzCommandError.None)
                                    return err;

                                // Maps the key "userID+clientID" to the first row seen for that
                                // pair. The later rows for the same pair are the ones collected
                                // for deletion.
                                var firstUserClients = new Dictionary<string, TzDataRow>();
                                var duplicateIDs = new List<int>();
                                foreach (TzDataRow userClient in tbl.Rows)
                                {
                                    int userID = userClient[TzUserClientFilter.userFID].IntValue;
                                    int clientID = userClient[TzUserClientFilter.clientFID].IntValue;
                                    // For example, user 7 with client 2 gives the key "7+2".
                                    string key = userID.ToString() + "+" + clientID.ToString();

                                    // For example, rows 10 and 11 both for "7+2", with row 10
                                    // logged in more recently, keep 10 and mark 11 for deletion.
                                    if (firstUserClients.ContainsKey(key))
                                    {
                                        if (!duplicateIDs.Contains(userClient.ID))
                                            duplicateIDs.Add(userClient.ID);
                                    }
                                    else
                                        firstUserClients.Add(key, userClient);
                                }

                                // The delete runs only when at least one duplicate was found.
                                // EQUAL_OR matches any ID in the list, so one statement removes
                                // them all.
                                if (duplicateIDs.Count > 0)
                                {
                                    dbm.Table = TzTable.UserClient;
                                    dbm.Criteria.Add(TzUserClientFilter.userClientID, TzSQLOperator.EQUAL_OR, duplicateIDs);

                                    err = dbm.dbDelete();
                                    if (err != TzCommandError.None)
                                        return err;
                                }

                                // After the duplicates are removed, default rights are applied
                                // through SetDefaultSAR.
                                err = SetDefaultSAR();
                                if (err != TzCommandError.None)
                                    return err;

                                break;
                            }
                        case "5.1.110.0":
                            {
                                // The cost center methods are loaded once into an in-memory
                                // DataTable. The per-posting lookups below query this table
                                // instead of the database.
                                DataTable tblCostCenterMethods = null;
                                dbm.Table = TzTable.CostCenterMethod;
                                dbm.SelFlt = TzFilter.EmptyFilter
                                           | TzCostCenterMethodFilter.costCenterChildFID
                                           | TzCostCenterMethodFilter.costCenterMasterFID
                                           | TzCostCenterMethodFilter.percentage;
                                dbm.dbSelect(out tblCostCenterMethods);
                                if (err != TzCommandError.None)
                                    return err;

                                DataTable tblPostings = null;
                                dbm.Table = TzTable.Posting;
                                dbm.SelFlt = dbm.SelFlt.All;
                                // FrnFlt brings the transaction's transactionTypeFID into each
                                // posting row, and this value is tested when a new transaction
                                // starts.
                                dbm.FrnFlt = TzFilter.EmptyFilter | TzPostingFrnFilter.transactionTypeFID;
                                // Only postings that carry a cost center, meaning costCenterFID is
                                // not -1, are loaded. Sorting by transaction and then ordinal
                                // groups each transaction's postings together in their original
                                // order.
                                dbm.Criteria.Add(TzPostingFilter.costCenterFID, TzSQLOperator.NOT_EQUAL, -1);
                                dbm.Order.Add(TzPostingFilter.pstgCreateTransactionFID);
                                dbm.Order.Add(TzPostingFilter.ordinalNumber);
                                err = dbm.dbSelect(out tblPostings, TzPostingFilter.pstgCreateTransactionFID);
                                if (err != TzCommandError.None)
                                    return err;

                                // ordinal is the next ordinal number to assign within the current
                                // transaction. splitCount counts the split rows inserted for it.
                                // currentTransaction starts empty, so the first posting always
                                // counts as a change of transaction.
                                int ordinal = 1;
                                Guid currentTransaction = Guid.Empty;
                                int splitCount = 0;
                                foreach (DataRow postingRow in tblPostings.Rows)
                                {
                                    TzDataRow posting = new TzDataRow(postingRow);
                                    // The block below runs on the first loaded posting of each
                                    // transaction.
                                    if (posting[TzPostingFilter.pstgCreateTransactionFID].GuidValue != currentTransaction)
                                    {
                                        // This uses the transaction type of the posting that
                                        // starts the new group, while splitCount and ordinal still
                                        // hold the totals from the rows inserted since the
                                        // previous change.
                                        if (posting[TzPostingFrnFilter.transactionTypeFID].IntValue == 1)
                                        {
                                            // ordinal - 1 is the number of rows inserted for that
                                            // group, and subtracting splitCount leaves the number
                                            // of original postings. For example, two postings each
                                            // split once give ordinal 5 and splitCount 2, so the
                                            // first test holds.
                                            if (splitCount > 1 || ordinal - 1 - splitCount > 2)
                                            {
                                                // The Transaction row updated is the one identified
                                                // by the current posting's pstgCreateTransactionFID.
                                                // Its transactionTypeFID becomes Collective.
                                                dbm.Table = TzTable.Transaction;
                                                dbm.DataRow[TzTransactionFilter.transactionTypeFID].Value = TzTransactionType.Collective;
                                                dbm.UpdFlt = TzFilter.EmptyFilter | TzTransactionFilter.transactionTypeFID;
                                                dbm.Criteria.Add(TzTransactionFilter.transactionID, TzSQLOperator.EQUAL, posting[TzPostingFilter.pstgCreateTransactionFID].GuidValue);

                                                err = dbm.dbUpdate();
                                                if (err != TzCommandError.None)
                                                    return err;
                                            }
                                        }

                                        // The counters restart for the new transaction, so the
                                        // first re-inserted posting receives ordinal 1.
                                        splitCount = 0;
                                        ordinal = 1;
                                        currentTransaction = posting[TzPostingFilter.pstgCreateTransactionFID].GuidValue;

                                        dbm.Table = TzTable.Posting;
                                        // Every posting of the new transaction is deleted before
                                        // the loaded rows are re-inserted one by one below.
                                        dbm.Criteria.Add(TzPostingFilter.pstgCreateTransactionFID, TzSQLOperator.EQUAL, currentTransaction);
                                        err = dbm.dbDelete();
                                        if (err != TzCommandError.None)
                                            return err;
                                    }

                                    // The original cost center is saved before the posting is
                                    // rewritten, because it selects the split methods applied
                                    // further down.
                                    int costCenterID = posting[TzPostingFilter.costCenterFID].IntValue;
                                    // Each posting is re-inserted with the next ordinal and with
                                    // no cost center. Its splits follow it with the ordinals after
                                    // it.
                                    posting[TzPostingFilter.ordinalNumber].Value = ordinal++;
                                    posting[TzPostingFilter.costCenterFID].Value = -1;

                                    dbm.Table = TzTable.Posting;
                                    dbm.DataRow = posting;
                                    err = dbm.dbInsert();
                                    if (err != TzCommandError.None)
                                        return err;

                                    // Postings loaded here all have a cost center, but the check
                                    // still guards the split step.
                                    if (costCenterID != -1)
                                    {
                                        // DataTable.Select filters the in-memory methods whose
                                        // master is this cost center. costCenterID is an int, so
                                        // the formatted expression is a plain numeric comparison.
                                        DataRow[] methodRows = tblCostCenterMethods.Select(string.Format("costCenterMasterFID = {0}", costCenterID));
                                        // When a cost center has no method rows, a temporary row
                                        // assigns 100 percent to the cost center itself. It is
                                        // created with NewRow but never added to the table, so no
                                        // method row is written.
                                        if (methodRows.Length == 0)
                                        {
                                            DataRow defaultMethod = tblCostCenterMethods.NewRow();
                                            defaultMethod["costCenterMasterFID"] = costCenterID;
                                            defaultMethod["costCenterChildFID"] = costCenterID;
                                            defaultMethod["percentage"] = 100;
                                            methodRows = new DataRow[] { defaultMethod };
                                        }

                                        // Each method row produces one split posting. For example,
                                        // an amount of 200 with methods of 60% to center 5 and 40%
                                        // to center 6 gives the posting ordinal 1, then splits of
                                        // 120 with ordinal 2 and 80 with ordinal 3.
                                        foreach (DataRow methodRow in methodRows)
                                        {
                                            splitCount++;
                                            TzDataRow method = new TzDataRow(methodRow);
                                            // Each split is built from the loaded posting row and
                                            // then overwritten with its own cost center, type,
                                            // ordinal and amounts.
                                            TzDataRow split = new TzDataRow(postingRow);
                                            split[TzPostingFilter.costCenterFID].Value = method[TzCostCenterMethodFilter.costCenterChildFID].Value;
                                            // Split rows are given postingType 8.
                                            split[TzPostingFilter.postingType].Value = 8;
                                            split[TzPostingFilter.ordinalNumber].Value = ordinal++;

                                            decimal percentage = method[TzCostCenterMethodFilter.percentage].DecimalValue;
                                            // Both the amount and the foreign-currency amount are
                                            // scaled by the method's percentage divided by 100.
                                            // They are computed in decimal, so 33.33 percent of
                                            // 100 gives 33.3300 with no binary rounding.
                                            decimal amount = posting[TzPostingFilter.amount].DecimalValue * percentage / 100m;
                                            decimal amountFC = posting[TzPostingFilter.amountFC].DecimalValue * percentage / 100m;

                                            // The split carries no VAT code, rate or VAT amounts.
                                            // Only the amount and amountFC are distributed to the
                                            // child cost centers.
                                            split[TzPostingFilter.vatCodeFID].Value = -1;
                                            split[TzPostingFilter.vatType].Value = 0;
                                            split[TzPostingFilter.vatRate].Value = 0;
                                            split[TzPostingFilter.amount].Value = amount;
                                            split[TzPostingFilter.amountFC].Value = amountFC;
                                            split[TzPostingFilter.vatAmount].Value = 0m;
                                            split[TzPostingFilter.vatAmountFC].Value = 0m;

                                            dbm.Table = TzTable.Posting;
                                            dbm.DataRow = split;
                                            err = dbm.dbInsert();
                                            if (err != TzCommandError.None)
                                                return err;
                                        }
                                    }
                                }

                                break;
                            }
                        case "7.5.2.0":
                            {
                                TzDataTable tblTemplates = null;
                                dbm.Table = TzTable.TemplateSettings;
                                dbm.SelFlt = dbm.SelFlt.All;
                                err = dbm.dbSelect(out tblTemplates);
                                if (err != TzCommandError.None)
                                    return err;

                                // All templates are deleted after being loaded. Each one is then
                                // re-inserted in a new form under a fresh Guid.
                                dbm.Table = TzTable.TemplateSettings;
                                err = dbm.dbDelete();
                                if (err != TzCommandError.None)
                                    return err;

                                TzDataTable tblUsers = null;
                                dbm.Table = TzTable.UserAccount;
                                dbm.SelFlt = TzFilter.EmptyFilter | TzUserAccountFilter.userID;
                                err = dbm.dbSelect(out tblUsers);
                                if (err != TzCommandError.None)
                                    return err;

                                // This list of user IDs is used when a per-user template has
                                // userFID -1. If there are no users, such templates produce no
                                // copies.
                                List<int> allUserIDs = new List<int>();
                                foreach (TzDataRow user in tblUsers.Rows)
                                    allUserIDs.Add(user.ID);

                                // The switch on template type has only Import and Export cases, so
                                // a template of any other type is not re-inserted after the
                                // delete.
                                foreach (TzDataRow template in tblTemplates.Rows)
                                {
                                    TzTemplateSettingsType templateType = (TzTemplateSettingsType)template[TzTemplateSettingsFilter.templateType].IntValue;
                                    switch (templateType)
                                    {
                                        case TzTemplateSettingsType.Import:
                                            {
                                                TzImportSettings importSettings = new TzImportSettings();
                                                importSettings.FillData(template);
                                                importSettings.Name = template[TzTemplateSettingsFilter.templateName].StringTrimValue;

                                                // Import templates of any kind other than
                                                // Transactions become one template shared by all
                                                // users (userFID -1) and bound to a client.
                                                if (importSettings.ImportKind != TzImportKind.Transactions)
                                                {
                                                    string clientName = string.Empty;
                                                    int clientID = -1;
                                                    // The client is looked up by the name stored in
                                                    // ImportClient. If the name is empty or matches no
                                                    // client, clientID stays -1 and the stored client
                                                    // name becomes empty.
                                                    if (!string.IsNullOrEmpty(importSettings.ImportClient))
                                                    {
                                                        TzDataTable tblClient = null;
                                                        dbm.Table = TzTable.Client;
                                                        dbm.SelFlt = TzFilter.EmptyFilter | TzClientFilter.clientID | TzClientFilter.clientName;
                                                        dbm.Criteria.Add(TzClientFilter.clientName, TzSQLOperator.EQUAL, importSettings.ImportClient);
                                                        err = dbm.dbSelect(out tblClient);
                                                        if (err != TzCommandError.None)
                                                            return err;

                                                        // When the name matches more than one client, the
                                                        // first row returned is used.
                                                        if (tblClient.Rows.Count > 0)
                                                        {
                                                            clientID = tblClient.Rows[0].ID;
                                                            clientName = tblClient.Rows[0][TzClientFilter.clientName].StringTrimValue;
                                                        }
                                                    }

                                                    dbm.Table = TzTable.TemplateSettings;
                                                    dbm.DataRow = template;
                                                    importSettings.ImportClient = clientName;
                                                    // Both the row and the settings receive the same new
                                                    // Guid before Save, so the serialized XML and the
                                                    // row key agree.
                                                    template.Guid = importSettings.GUID = Guid.NewGuid();
                                                    template[TzTemplateSettingsFilter.settingsXML].Value = importSettings.Save();
                                                    // userFID -1 marks the template as shared by all
                                                    // users, and clientFID ties it to the client found
                                                    // above.
                                                    template[TzTemplateSettingsFilter.userFID].Value = -1;
                                                    template[TzTemplateSettingsFilter.clientFID].Value = clientID;
                                                    err = dbm.dbInsertWithID();
                                                    if (err != TzCommandError.None)
                                                        return err;
                                                }
                                                else
                                                {
                                                    // Transactions imports are stored per user with no
                                                    // client, so the client name is cleared before the
                                                    // settings are saved.
                                                    importSettings.ImportClient = string.Empty;

                                                    List<int> userIDs = null;
                                                    // userFID -1 expands into one copy for every user.
                                                    // Any other value keeps a single copy for that user.
                                                    if (template[TzTemplateSettingsFilter.userFID].IntValue == -1)
                                                        userIDs = allUserIDs;
                                                    else
                                                    {
                                                        userIDs = new List<int>();
                                                        userIDs.Add(template[TzTemplateSettingsFilter.userFID].IntValue);
                                                    }

                                                    // The same template row is reused for each insert.
                                                    // Its Guid, XML and userFID are overwritten before
                                                    // every dbInsertWithID, so each copy is a separate
                                                    // row.
                                                    foreach (int userID in userIDs)
                                                    {
                                                        dbm.Table = TzTable.TemplateSettings;
                                                        dbm.DataRow = template;
                                                        // Each copy needs its own Guid, written both into
                                                        // the settings and into the row, because the row is
                                                        // inserted repeatedly.
                                                        template.Guid = importSettings.GUID = Guid.NewGuid();
                                                        template[TzTemplateSettingsFilter.settingsXML].Value = importSettings.Save();
                                                        template[TzTemplateSettingsFilter.userFID].Value = userID;
                                                        template[TzTemplateSettingsFilter.clientFID].Value = -1;
                                                        err = dbm.dbInsertWithID();
                                                        if (err != TzCommandError.None)
                                                            return err;
                                                    }
                                                }

                                                break;
                                            }
                                        case TzTemplateSettingsType.Export:
                                            {
                                                TzExportSettings exportSettings = new TzExportSettings();
                                                exportSettings.FillData(template);
                                                exportSettings.Name = template[TzTemplateSettingsFilter.templateName].StringTrimValue;

                                                // Export templates are expanded per user in the same
                                                // way as Transactions imports: userFID -1 produces
                                                // one copy for each user.
                                                List<int> userIDs = null;
                                                if (template[TzTemplateSettingsFilter.userFID].IntValue == -1)
                                                    userIDs = allUserIDs;
                                                else
                                                {
                                                    userIDs = new List<int>();
                                                    userIDs.Add(template[TzTemplateSettingsFilter.userFID].IntValue);
                                                }

                                                // Every copy receives a new Guid and clientFID -1,
                                                // and its XML is saved again with that Guid.
                                                foreach (int userID in userIDs)
                                                {
                                                    dbm.Table = TzTable.TemplateSettings;
                                                    dbm.DataRow = template;
                                                    template.Guid = exportSettings.GUID = Guid.NewGuid();
                                                    template[TzTemplateSettingsFilter.settingsXML].Value = exportSettings.Save();
                                                    template[TzTemplateSettingsFilter.userFID].Value = userID;
                                                    template[TzTemplateSettingsFilter.clientFID].Value = -1;
                                                    err = dbm.dbInsertWithID();
                                                    if (err != TzCommandError.None)
                                                        return err;
                                                }

                                                break;
                                            }
                                    }
                                }

                                break;
                            }
                        case "7.5.120.171": break;
                        case "7.6.106.102":
                            {
                                // The SaR objects returned by GetSAR are each changed in memory
                                // and written back with SetSAR.
                                err = GetSAR(0, out List<SaR> sars);
                                if (err != TzCommandError.None)
                                    return err;

                                foreach (var sar in sars)
                                {
                                    // Group names are compared exactly and case-sensitively. Only
                                    // a group named "Administrator" gets SetAdminRights, and its
                                    // other settings in this case are skipped.
                                    if (sar.UserGroupName == "Administrator")
                                        sar.SetAdminRights();
                                    else
                                    {
                                        // For simple items, any access other than denied becomes
                                        // full. For example, read becomes full while denied stays
                                        // denied. Items that are not simple are left unchanged.
                                        foreach (TzSarInfo msRgt in sar.Items)
                                        {
                                            if (msRgt.IsSimple)
                                                msRgt.access = msRgt.access == TzAccessMethod.denied ? TzAccessMethod.denied : TzAccessMethod.full;
                                        }

                                        foreach (TzSarInfo msRgt in sar.ReportItems)
                                        {
                                            if (msRgt.IsSimple)
                                                msRgt.access = msRgt.access == TzAccessMethod.denied ? TzAccessMethod.denied : TzAccessMethod.full;
                                        }

                                        // On top of the general rules, these two named groups lose
                                        // both invoice import areas.
                                        if (sar.UserGroupName == "Power User" || sar.UserGroupName == "Guest")
                                        {
                                            sar[TzAccessArea.importPurchaseInvoices].access = TzAccessMethod.denied;
                                            sar[TzAccessArea.importSalesInvoices].access = TzAccessMethod.denied;
                                        }

                                        // These five areas get fixed values in every group except
                                        // Administrator, whatever they held before.
                                        sar[TzAccessArea.VIEW_DATABASELIST].access = TzAccessMethod.denied;
                                        sar[TzAccessArea.VIEW_DBTYPEUPGRADE].access = TzAccessMethod.read;
                                        sar[TzAccessArea.VIEW_DBINFODB].access = TzAccessMethod.denied;
                                        sar[TzAccessArea.entryDirect].access = TzAccessMethod.denied;
                                        sar[TzAccessArea.VIEW_LOG].access = TzAccessMethod.denied;
                                    }

                                    // Each group is saved as soon as it is changed, and a failure
                                    // stops before the remaining groups are saved.
                                    err = SetSAR(sar);
                                    if (err != TzCommandError.None)
                                        return err;
                                }

                                break;
                            }
                        case "7.6.106.210":
                            {
                                TzDataTable tblUserClient = null;
                                dbm.Table = TzTable.UserClient;
                                // Only the clientFID column is read, for user-client rows where
                                // extractType or importType is true. GroupOperator(OR) joins the
                                // two criteria.
                                dbm.SelFlt = TzFilter.EmptyFilter | TzUserClientFilter.clientFID;
                                dbm.Criteria.Add(TzUserClientFilter.extractType, TzSQLOperator.EQUAL, true);
                                dbm.Criteria.GroupOperator(TzSQLGroupOperator.OR);
                                dbm.Criteria.Add(TzUserClientFilter.importType, TzSQLOperator.EQUAL, true);

                                // The distinct select returns each client once, even when several
                                // of its users match.
                                err = dbm.dbSelectDistinct(out tblUserClient);
                                if (err != TzCommandError.None)
                                    return err;

                                // One file-system DMS configuration is built in memory. It has a
                                // single profile whose payables settings carry a localized name.
                                DMSManager dmsManager = new DMSManager(string.Empty);

                                dmsManager.Activate(DMSType.FILE_SYSTEM, null);
                                DMSProviderItem dmsProvider = dmsManager.Providers[0];
                                dmsProvider.AddProfile();
                                dmsProvider.Settings.DMSProfilesSettings[0].PayablesSettings = dmsProvider.Settings.DMSProfilesSettings[0].CreatePayablesSettings();
                                // The second argument is the text used for the localized name.
                                dmsProvider.Settings.DMSProfilesSettings[0].PayablesSettings.Name = TzLocalization.CreateText(312009, "Payables Storage");

                                String settingsDMS = dmsManager.GetDMSManagerSettings();

                                // The same settings string is stored for every client found above,
                                // through OnTransactionFileManager.SetClientSettings.
                                foreach (TzDataRow row in tblUserClient.Rows)
                                {
                                    err = OnTransactionFileManager.SetClientSettings(TZ_CI, row[(int)TzUserClientFilter.clientFID].IntValue, settingsDMS);
                                    if (err != TzCommandError.None)
                                        return err;
                                }

                                break;
                            }
                        case "9.0.100.0":
                            {
                                foreach (object[] userIdPasswordSaltUpdate in userIdPasswordSaltUpdates)
                                {
                                    dbm.Table = TzTable.UserAccount;
                                    // Only the password and salt columns are written, for the
                                    // single user picked by userID.
                                    dbm.UpdFlt = TzFilter.EmptyFilter | TzUserAccountFilter.password | TzUserAccountFilter.salt;
                                    dbm.Criteria.Add(TzUserAccountFilter.userID, TzSQLOperator.EQUAL, userIdPasswordSaltUpdate[0]);
                                    dbm.DataRow[TzUserAccountFilter.password].Value = userIdPasswordSaltUpdate[1];
                                    dbm.DataRow[TzUserAccountFilter.salt].Value = userIdPasswordSaltUpdate[2];

                                    err = dbm.dbUpdate(out int updateCount);
                                    if (err != TzCommandError.None)
                                        return err;

                                    // Each update must change exactly one row. Zero rows, or more
                                    // than one, returns UnknownError and stops the upgrade.
                                    if (updateCount != 1)
                                        return TzCommandError.UnknownError;
                                }

                                break;
                            }
                        case "9.0.870.0":
                            {
                                dbm.Table = TzTable.UserClient;

                                // Besides the keys, logo, fiscal year and VAT period are read
                                // because the kept row may take its values from them.
                                dbm.SelFlt = TzFilter.EmptyFilter
                                           | TzUserClientFilter.userClientID
                                           | TzUserClientFilter.userFID
                                           | TzUserClientFilter.clientFID
                                           | TzUserClientFilter.logo
                                           | TzUserClientFilter.fiscalYearFID
                                           | TzUserClientFilter.VATPeriodFID;
                                // With userClientID descending inside each client and user, the
                                // first row of every group is the one with the highest ID, and
                                // that row is kept.
                                dbm.AddOrder(TzUserClientFilter.clientFID);
                                dbm.AddOrder(TzUserClientFilter.userFID);
                                dbm.AddOrder(TzUserClientFilter.userClientID, SortOrder.DESCENDING);

                                err = dbm.dbSelect(out TzDataTable tblUserClient);
                                if (err != TzCommandError.None)
                                    return err;

                                /* Patching userClient */
                                {
                                    // Groups the rows under the key "clientID:userID". For
                                    // example, client 2 with user 7 gives "2:7". The rows inside
                                    // each group keep the select's order.
                                    var groupedUserClients = new Dictionary<string, List<TzDataRow>>();

                                    foreach (TzDataRow userClient in tblUserClient.Rows)
                                    {
                                        var groupKey = userClient[(int)TzUserClientFilter.clientFID].IntValue + ":" + userClient[(int)TzUserClientFilter.userFID].IntValue;

                                        List<TzDataRow> userClients = null;
                                        if (groupedUserClients.ContainsKey(groupKey))
                                            userClients = groupedUserClients[groupKey];
                                        else
                                        {
                                            userClients = new List<TzDataRow>();
                                            groupedUserClients.Add(groupKey, userClients);
                                        }

                                        userClients.Add(userClient);
                                    }

                                    // Only groups with more than one row are changed. A client and
                                    // user pair with a single row is left as it is.
                                    foreach (var group in groupedUserClients.Values.ToList().Where(l => l.Count > 1))
                                    {
                                        var firstUserClient = group[0];
                                        // add collects the columns that must be written back to
                                        // the kept row. Its Count decides whether any update is
                                        // issued.
                                        var add = TzFilter.EmptyFilter;

                                        // 1. add all fiscalYear in list
                                        dbm.Table = TzTable.FiscalYear;
                                        // The client's fiscal year IDs are read in descending
                                        // order and collected in a set, and are used to check the
                                        // kept row's fiscalYearFID.
                                        dbm.SelFlt = TzFilter.EmptyFilter | TzFiscalYearFilter.fiscalYearID;
                                        dbm.Criteria.Add(TzFiscalYearFilter.clientFID, TzSQLOperator.EQUAL, firstUserClient[(int)TzUserClientFilter.clientFID].IntValue);
                                        dbm.AddOrder(TzFiscalYearFilter.fiscalYearID, SortOrder.DESCENDING);

                                        err = dbm.dbSelect(out TzDataTable tblFY);
                                        if (err != TzCommandError.None)
                                            return err;

                                        var hashSetFY = new HashSet<int>();
                                        foreach (TzDataRow fY in tblFY)
                                        {
                                            hashSetFY.Add(fY.ID);
                                        }

                                        // 2. add all VAT periods in list
                                        dbm.Table = TzTable.VATPeriod;
                                        // The client's VAT period IDs are read ordered by
                                        // uStartDat descending, and are used to check the kept
                                        // row's VATPeriodFID.
                                        dbm.SelFlt = TzFilter.EmptyFilter | TzVATPeriodFilter.VATPeriodID;
                                        dbm.Criteria.Add(TzVATPeriodFilter.clientFID, TzSQLOperator.EQUAL, firstUserClient[(int)TzUserClientFilter.clientFID].IntValue);
                                        dbm.AddOrder(TzVATPeriodFilter.uStartDat, SortOrder.DESCENDING);

                                        err = dbm.dbSelect(out TzDataTable tblVAT);
                                        if (err != TzCommandError.None)
                                            return err;

                                        var hashSetVatPeriod = new HashSet<int>();
                                        foreach (TzDataRow VATPeriod in tblVAT)
                                        {
                                            hashSetVatPeriod.Add(VATPeriod.ID);
                                        }

                                        var invalid = new List<int>();
                                        var bPathforUserClientFound = false;

                                        // When the client has fiscal years and the kept row points
                                        // to none of them, the row gets the first element of the
                                        // set's array. The column is then marked for update.
                                        if (hashSetFY.Count > 0 && !hashSetFY.Contains(firstUserClient[(int)TzUserClientFilter.fiscalYearFID].IntValue))
                                        {
                                            add |= TzUserClientFilter.fiscalYearFID;
                                            firstUserClient[(int)TzUserClientFilter.fiscalYearFID].Value = hashSetFY.ToArray()[0];
                                        }

                                        // The same rule applies to the VAT period. A client with
                                        // no VAT periods leaves the stored value untouched.
                                        if (hashSetVatPeriod.Count > 0 && !hashSetVatPeriod.Contains(firstUserClient[(int)TzUserClientFilter.VATPeriodFID].IntValue))
                                        {
                                            add |= TzUserClientFilter.VATPeriodFID;
                                            firstUserClient[(int)TzUserClientFilter.VATPeriodFID].Value = hashSetVatPeriod.ToArray()[0];
                                        }

                                        // The group includes the kept row itself, so its ID is
                                        // collected as well and is removed again below.
                                        foreach (TzDataRow userClient in group)
                                        {
                                            var logo = userClient[(int)TzUserClientFilter.logo].BytesValue;
                                            // A logo is copied into the kept row only when the
                                            // kept row has none or an empty one. Once one is
                                            // copied, later rows are not checked.
                                            if (bPathforUserClientFound == false && logo != null)
                                            {
                                                if (firstUserClient[(int)TzUserClientFilter.logo].BytesValue == null || firstUserClient[(int)TzUserClientFilter.logo].BytesValue.Length == 0)
                                                {
                                                    bPathforUserClientFound = true;
                                                    firstUserClient[(int)TzUserClientFilter.logo].Value = logo;
                                                }
                                            }
                                            
                                            invalid.Add(userClient.ID);
                                        }

                                        if (bPathforUserClientFound)
                                            add |= TzUserClientFilter.logo;
                                        // The kept row was the first row visited, so dropping the
                                        // first ID leaves only the rows to delete. For example,
                                        // for a group of IDs 42, 17 and 9, IDs 17 and 9 are
                                        // deleted.
                                        invalid.RemoveAt(0);

                                        // 3. remove other
                                        dbm.Table = TzTable.UserClient;
                                        // EQUAL_OR matches any ID in the list, so one delete
                                        // removes every other row of the group.
                                        dbm.Criteria.Add(TzUserClientFilter.userClientID, TzSQLOperator.EQUAL_OR, invalid);

                                        err = dbm.dbDelete();
                                        if (err != TzCommandError.None)
                                            return err;

                                        // The kept row is updated only when a fiscal year, VAT
                                        // period or logo was changed, and then only in those
                                        // columns.
                                        if (add.Count > 0)
                                        {
                                            dbm.DataRow = firstUserClient;
                                            dbm.UpdFlt = add;
                                            dbm.Criteria.Add(TzUserClientFilter.userClientID, TzSQLOperator.EQUAL, firstUserClient.ID);

                                            err = dbm.dbUpdate(out int updCount);
                                            if (err != TzCommandError.None)
                                                return err;

                                            // A zero update count means the kept row no longer
                                            // exists. This is logged and returned as
                                            // RecordNotFound.
                                            if (updCount == 0)
                                            {
                                                TzServer.LogMessage(null, "UserClient for update not found");
                                                return TzCommandError.RecordNotFound;
                                            }
                                        }
                                    }
                                }

                                break;
                            }
                        case "9.6.1.1":
                            {
                                dbm.Table = TzTable.ReportBody;
                                dbm.SelFlt = TzFilter.EmptyFilter
                                           | TzReportBodyFilter.reportBodyID
                                           | TzReportBodyFilter.zipBytes;

                                err = dbm.dbSelect(out TzDataTable tbRbZip);
                                if (err != TzCommandError.None)
                                    return err;

                                foreach (TzDataRow data in tbRbZip.Rows)
                                {
                                    dbm.Table = TzTable.ReportBody;
                                    dbm.UpdFlt = TzFilter.EmptyFilter | TzReportBodyFilter.zipBytesDigest;
                                    // The digest of each report body's zipBytes is calculated in
                                    // memory by TzReportHashCalculator.CalcHash and written into
                                    // zipBytesDigest for that reportBodyID only.
                                    dbm.DataRow[(int)TzReportBodyFilter.zipBytesDigest].Value = TzReportHashCalculator.CalcHash(data[(int)TzReportBodyFilter.zipBytes].BytesValue);
                                    dbm.Criteria.Add(TzReportBodyFilter.reportBodyID, TzSQLOperator.EQUAL, data[(int)TzReportBodyFilter.reportBodyID].IntValue);

                                    err = dbm.dbUpdate();
                                    if (err != TzCommandError.None)
                                        return err;
                                }
                                break;
                            }
                        case "9.3.1000.4590":
                            {
                                // This name is compared exactly with each group's UserGroupName to
                                // decide who receives the transaction and entry rights.
                                const string power_user = "Power User";

                                err = GetSAR(0, out List<SaR> sars);
                                if (err != TzCommandError.None)
                                    return err;

                                foreach (var sar in sars)
                                {
                                    if (sar.UserGroupName == "Administrator")
                                        sar.SetAdminRights();
                                    else
                                    {
                                        // These eight areas become full for simple items, or
                                        // readWriteDelete for the others, in the "Power User"
                                        // group. They become denied in every other group except
                                        // Administrator.
                                        TzAccessArea[] powerUserAreas = new TzAccessArea[]
                                        {
                                            TzAccessArea.addTransaction,
                                            TzAccessArea.editTransaction,
                                            TzAccessArea.deleteTransaction,
                                            TzAccessArea.entryCollective,
                                            TzAccessArea.entryDirect,
                                            TzAccessArea.entryPayment,
                                            TzAccessArea.entryOpenItem,
                                            TzAccessArea.entryForeignCurrency
                                        };

                                        foreach (TzAccessArea area in powerUserAreas)
                                        {
                                            TzSarInfo info = sar[area];
                                            // IsSimple decides which grant level applies, because
                                            // simple items are given full access and the others
                                            // readWriteDelete.
                                            if (info.IsSimple)
                                                info.access = sar.UserGroupName == power_user ? TzAccessMethod.full : TzAccessMethod.denied;
                                            else
                                                info.access = sar.UserGroupName == power_user ? TzAccessMethod.readWriteDelete : TzAccessMethod.denied;
                                        }

                                        // Every group except Administrator receives full or
                                        // readWriteDelete on these two view areas.
                                        TzAccessArea[] allUserAreas = new TzAccessArea[]
                                        {
                                            TzAccessArea.viewTransaction,
                                            TzAccessArea.viewOpenItem
                                        };

                                        foreach (TzAccessArea area in allUserAreas)
                                        {
                                            TzSarInfo info = sar[area];
                                            if (info.IsSimple)
                                                info.access = TzAccessMethod.full;
                                            else
                                                info.access = TzAccessMethod.readWriteDelete;
                                        }
                                    }

                                    // The group is written back whether it was changed as
                                    // Administrator or as another group.
                                    err = SetSAR(sar);
                                    if (err != TzCommandError.None)
                                        return err;
                                }

                                break;
                            }
                        case "9.3.1000.4730":
                            {
                                err = GetSAR(0, out List<SaR> sars);
                                if (err != TzCommandError.None)
                                    return err;

                                foreach (var sar in sars)
                                {
                                    // Administrator gets SetAdminRights. For other groups, any
                                    // CREATE_STORNO access other than denied becomes full.
                                    if (sar.UserGroupName == "Administrator")
                                        sar.SetAdminRights();
                                    else
                                        sar[TzAccessArea.CREATE_STORNO].access = sar[TzAccessArea.CREATE_STORNO].access == TzAccessMethod.denied ? TzAccessMethod.denied : TzAccessMethod.full;

                                    err = SetSAR(sar);
                                    if (err != TzCommandError.None)
                                        return err;
                                }

                                break;
                            }
                        case "10.0.1001.1060":
                            {
                                err = GetSAR(0, out List<SaR> sars);
                                if (err != TzCommandError.None)
                                    return err;

                                foreach (var sar in sars)
                                {
                                    // BankReconciliationView is denied for every group except
                                    // Administrator, which is reset to admin rights instead.
                                    if (sar.UserGroupName == "Administrator")
                                        sar.SetAdminRights();
                                    else
                                        sar[TzAccessArea.BankReconciliationView].access = TzAccessMethod.denied;

                                    err = SetSAR(sar);
                                    if (err != TzCommandError.None)
                                        return err;
                                }

                                break;
                            }
                        case "10.0.2000.3":
                            {
                                {
                                    // Selects PaymentRun rows for which no Payment row has a
                                    // paymentID equal to the run's ID. dbFill loads them into a
                                    // table shaped as PaymentRun.
                                    dbm.CommandText = $"SELECT * FROM PaymentRun WHERE NOT EXISTS(SELECT * FROM Payment WHERE paymentID = paymentRunID)";
                                    dbm.dbFill(TzTable.PaymentRun, out TzDataTable missPaymentRuns);
                                    foreach (TzDataRow payRun in missPaymentRuns.Rows)
                                    {
                                        dbm.Table = TzTable.Transaction;
                                        dbm.SelFlt = dbm.SelFlt.All;
                                        dbm.Criteria.Add(TzTransactionFilter.transactionID, TzSQLOperator.EQUAL, payRun.Guid);

                                        // The transaction is read by the payment run's own Guid,
                                        // so a run shares its ID with its transaction.
                                        err = dbm.dbSelect(out TzDataTable transaction);
                                        if (err != TzCommandError.None)
                                            return err;

                                        dbm.Table = TzTable.Posting;
                                        dbm.SelFlt = dbm.SelFlt.All;
                                        dbm.Criteria.Add(TzPostingFilter.pstgCreateTransactionFID, TzSQLOperator.EQUAL, payRun.Guid);

                                        err = dbm.dbSelect(out DataTable postings);
                                        if (err != TzCommandError.None)
                                            return err;

                                        // Rows[0] throws when no transaction has that Guid.
                                        // Otherwise OnAT.ExtractPaymetFromTransaction builds the
                                        // payment from the transaction and its postings.
                                        err = OnAT.ExtractPaymetFromTransaction(dbm, transaction.Rows[0], postings.Select(), out TzDataRow winPayment, out TzDataRow payRunInfo);
                                        if (err != TzCommandError.None)
                                            return err;

                                        // When the extraction yields no payment, the run is
                                        // skipped and nothing is inserted.
                                        if (winPayment != null)
                                        {
                                            dbm.DataRow = winPayment;

                                            err = dbm.dbInsertWithID();
                                            if (err != TzCommandError.None)
                                                return err;
                                        }
                                    }
                                }

                                break;
                            }
                        case "10.1.0.0":
                            {
                                {
                                    // Selects transactions with transactionTypeFID 4 that are not
                                    // marked deleted and that have no Payment row with their ID.
                                    // Brackets are needed because Transaction is a reserved word
                                    // in T-SQL.
                                    dbm.CommandText = $"SELECT * FROM [Transaction] WHERE transactionTypeFID = 4 AND isDeleted = 0 AND NOT EXISTS(SELECT * FROM Payment WHERE paymentID = transactionID)";
                                    dbm.dbFill(TzTable.Transaction, out TzDataTable missTransactionsPayments);
                                    foreach (TzDataRow paymentTransaction in missTransactionsPayments.Rows)
                                    {
                                        dbm.Table = TzTable.Posting;
                                        dbm.SelFlt = dbm.SelFlt.All;
                                        dbm.Criteria.Add(TzPostingFilter.pstgCreateTransactionFID, TzSQLOperator.EQUAL, paymentTransaction.Guid);

                                        err = dbm.dbSelect(out DataTable postings);
                                        if (err != TzCommandError.None)
                                            return err;

                                        // Both a payment row and a payment run row may be produced
                                        // from each transaction and its postings. Each is written
                                        // only when it is not null.
                                        err = OnAT.ExtractPaymetFromTransaction(dbm, paymentTransaction, postings.Select(), out TzDataRow winPayment, out TzDataRow payRun);
                                        if (err != TzCommandError.None)
                                            return err;

                                        if (winPayment != null)
                                        {
                                            dbm.DataRow = winPayment;

                                            err = dbm.dbInsertWithID();
                                            if (err != TzCommandError.None)
                                                return err;
                                        }

                                        // The run row is inserted or updated depending on whether
                                        // a PaymentRun with the transaction's Guid already exists.
                                        // That existence is checked with dbCount.
                                        if (payRun != null)
                                        {
                                            dbm.Table = TzTable.PaymentRun;
                                            dbm.Criteria.Add(TzPaymentRunFilter.paymentRunID, TzSQLOperator.EQUAL, paymentTransaction.Guid);

                                            err = dbm.dbCount(out int count);
                                            if (err != TzCommandError.None)
                                                return err;

                                            // The extracted run becomes the data row for whichever
                                            // of the insert or the update follows.
                                            dbm.DataRow = payRun;
                                            if (count == 0)
                                            {
                                                err = dbm.dbInsertWithID();
                                                if (err != TzCommandError.None)
                                                    return err;
                                            }
                                            else
                                            {
                                                // XOR against All clears only the paymentID flag,
                                                // because All has every flag set. The update
                                                // therefore writes every other column and leaves the
                                                // key unchanged.
                                                dbm.UpdFlt = dbm.UpdFlt.All ^ TzPaymentFilter.paymentID;
                                                dbm.Criteria.Add(TzPaymentFilter.paymentID, TzSQLOperator.EQUAL, paymentTransaction.Guid);

                                                err = dbm.dbUpdate();
                                                if (err != TzCommandError.None)
                                                    return err;
                                            }
                                        }
                                    }
                                }

                                break;
                            }
                        // case "10.1.5.1060": nach ConnectionsPool.UpdateDatabase.cs verschoben (im Build, mit dem Gerüst dieser Methode)

                        default:
                            break;
                    }

                    // The version stamp below is written only when err is None after the data
                    // step.
                    if (err != TzCommandError.None)
                        return err;


                    /* UPDATE VERSION INFO */
                    dbm.Table = TzTable.DBInfo;
                    // The script's version is written into DBInfo only after its batches and data
                    // step have succeeded. A failed script therefore leaves the previous version
                    // recorded.
                    dbm.DataRow[(int)TzDBInfoFilter.DBVersion_val].Value = file.Version.ToString();

                    // No criteria are added, so this update is not limited to a particular DBInfo
                    // row.
                    dbm.UpdFlt = TzFilter.EmptyFilter | TzDBInfoFilter.DBVersion_val;

                    err = dbm.dbUpdate();
                    if (err != TzCommandError.None)
                        return err;

                    // The in-memory version follows the stamped one. The script list was already
                    // fetched, so this does not change which scripts this call runs.
                    db.dbVersion = file.Version;

                    // The using block disposes the query after it is sent, whether SendQuery
                    // succeeds or throws.
                    using (TzQuery qry = CreateQuery(TzCommand.SQLSERVERUSAGE))
                    {
                        qry.QueryType = TzQueryType.TABLE;
                        // The query carries a one-row, one-column table named "Info" that holds
                        // the version of the script just applied.
                        DataTable tbl = qry.DS.Tables.Add("Info");
                        tbl.Columns.Add("script", typeof(string));
                        DataRow row = tbl.NewRow();
                        row["script"] = file.Version.ToString();
                        tbl.Rows.Add(row);

                        SendQuery(qry);
                    }

                    // The session opened for this script is closed here, with err still None. The
                    // next script opens its own session.
                    err = sqlHelper.DoneSQL(err, true);
                    if (err != TzCommandError.None)
                        return err;
                }

                // This runs after the last script. It also runs when GetScriptFiles returned
                // nothing, right after the opening InitSQL.
                err = sqlHelper.InitSQL(db, null, true, null, bAlreadyConnected, false, true, null, true, true); //resume transaction for the rest till end of method
                if (err != TzCommandError.None)
                    return err;
            }
            catch (Exception e)
            {
                // GetBaseException is used only for the logged message. The bare throw below
                // rethrows the original exception, not this reassigned one.
                e = e.GetBaseException();

                TzServer.LogMessage(null, "Update DB " + db.ID + " Exception: " + e.Message);

                // err is set to SQLERequestFailed only when no error was recorded before the
                // exception. Because err is a class member, code that reads it later still sees a
                // failure.
                if (err == TzCommandError.None)
                    err = TzCommandError.SQLERequestFailed;

                // Rethrowing keeps the original stack trace, so the caller receives the exception
                // and not an error code.
                throw;
            }

            // On the normal path this is always None, because every failing step has already
            // returned its own code.
            return err;
        }

    }
}
