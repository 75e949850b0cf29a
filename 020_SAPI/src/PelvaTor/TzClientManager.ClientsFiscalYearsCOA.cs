/*
 * Sends client, fiscal-year, chart-of-accounts and report-language changes to the server and
 * copies the server's answer back into the objects held in memory. Most commands follow one
 * pattern: fill the TzQuery's DataSet with exported rows or a small one-row parameter table, run
 * it through ProcessQuery, and act only when the result is TzCommandError.None. They then
 * re-import the returned rows and update the shared state: clientList, the ID and GUID
 * dictionaries, the current client's FiscalYears, NumRanges, repLanguage and the balances cache.
 * Every command method except GetCCAmounts turns any exception into OnExceptionCatched plus
 * ProgramError. GetCCAmounts instead reads cost-center amounts through ccAmountCache and reports
 * problems in a message string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DradaVel;
using DradaVel.DataCache;
using IxtaVik;

namespace PelvaTor
{
    public partial class TzClientManager : TzBaseClientManager, IClientQueryManager, IQueryManager
    {
        #region global

        /// <summary>
        /// Name of the one-row parameter table that SetRepLanguage sends to carry the chosen report
        /// language ID.
        /// </summary>
        const string globalTableName = @"Global";

        #endregion global
        #region Search

        /// <summary>
        /// Name of the one-row parameter table that GetAccountPostings sends with the account, the
        /// date range and the flags.
        /// </summary>
        const string searchTableName = @"Search";

        #endregion Search
        #region IsDefault

        /// <summary>
        /// Name of the one-row parameter table that SetDefaultNumRange sends to say which record
        /// becomes the default.
        /// </summary>
        const string isDefaultTableName = @"IsDefault";

        #endregion IsDefault
        #region FiscalYearWizardSettings

        /// <summary>
        /// Name of the one-row options table that NewFiscalYear sends next to the fiscal year row.
        /// </summary>
        const string fiscalYearWizardSettingsTableName = @"FiscalYearWizardSettings";

        #endregion FiscalYearWizardSettings

        #region IClientQueryManager Members

        /// <summary>
        /// Marks one number range as the default on the server, then mirrors that choice in the
        /// local NumRanges so callers don't have to reload them.
        /// </summary>
        public TzCommandError SetDefaultNumRange(INumRange numRange)
        {
            var result = TzCommandError.None;

            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.SetDefaultFlagForNumRange))
                {
                    // The table holds a single row of three ints: the default kind, the table it
                    // refers to, and the chosen record ID.
                    var isDefaultTable = query.DS.Tables.Add(isDefaultTableName);
                    isDefaultTable.Columns.Add("defEnum", typeof(int));
                    isDefaultTable.Columns.Add("defTable", typeof(int));
                    isDefaultTable.Columns.Add("defValue", typeof(int));
                    DataRow dr = isDefaultTable.NewRow();
                    // The enum is cast to int so the value matches the int column type.
                    dr["defEnum"] = (int)TzDefaultEnum.AccountingTran;
                    dr["defTable"] = TzTable.NumRange;
                    dr["defValue"] = numRange.ID;
                    isDefaultTable.Rows.Add(dr);

                    using (var qr = ProcessQuery(query))
                    {
                        result = qr.Result;
                        if (result == TzCommandError.None)
                        {
                            // The match is by ID, not by reference. A passed-in range that is a
                            // different object with the same ID still makes the cached copy the
                            // default, and every other cached range gets false.
                            foreach (var numr in NumRanges)
                            {
                                numr[TzNumRangeFrnFilter.IsDefault].Value = (numr.ID == numRange.ID);
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                // The query is already disposed by its using block. Any result gathered so far is
                // dropped and ProgramError is returned.
                OnExceptionCatched("TzClientManager.SetDefaultNumRange", e);
                return TzCommandError.ProgramError;
            }
        }


        /// <summary>
        /// Creates a client on the server and registers the server's version of it locally. It is
        /// added to clientList and indexed by ID, and also by GUID when virtual IDs are on.
        /// </summary>
        public TzCommandError NewClient(IClient client)
        {
            var result = TzCommandError.None;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.NewClient))
                {
                    // If the argument is not a Client, clt is null and the next line throws. The
                    // catch block turns that into ProgramError.
                    Client clt = client as Client;

                    // Only the primary fields plus the fiscal year, settings and Dms parts are
                    // exported for the new client.
                    DataTable dataTable = clt.ExportToDataTable(TzFilter.EmptyFilter | clt.TableInfo.FilterPrimary
                                                                | TzClientFrnFilter.FiscalYear
                                                                | TzClientFrnFilter.Settings
                                                                | TzClientFrnFilter.Dms);
                    query.DS.Tables.Add(dataTable);

                    using (var qr = ProcessQuery(query))
                    {
                        result = qr.Result;

                        if (result == TzCommandError.None)
                        {
                            // The reply is read from the table named like the client's table. Its
                            // first row is imported, so server-assigned values such as the ID
                            // overwrite the local ones.
                            dataTable = qr.DS.Tables[clt.TableName];
                            DataRow row = dataTable.Rows[0];
                            clt.Import(row);
                            clientList.Add(clt);

                            // With virtual IDs the server ID is kept in originalID and the client
                            // gets the next local counter value. For example, if lastVirtClientID
                            // is 5, the client becomes ID 6 and the counter is left at 6.
                            if (_isVirtualID)
                            {
                                clt.originalID = clt.ID;
                                clt.ID = ++lastVirtClientID;
                                dictGuidClients.Add(clt.GUID, clt);
                            }
                            // Dictionary.Add throws on a key that already exists. That exception
                            // lands in the catch and returns ProgramError, even though the server
                            // call and the clientList.Add have already happened.
                            dictIdClients.Add(clt.ID, clt);
                        }
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.NewClient", e);
                return TzCommandError.ProgramError;
            }
        }

        /// <summary>
        /// Saves a client and refreshes the cached client with the same GUID from the server's
        /// reply, keeping the caller's local ID when virtual IDs are used.
        /// </summary>
        public TzCommandError SaveClient(IClient client)
        {
            var result = TzCommandError.None;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.SaveClient))
                {
                    Client clt = client as Client;

                    // The local ID is captured before Import, because Import overwrites it with
                    // the server's ID. It is restored further down in virtual-ID mode.
                    int id = clt.ID;
                    // A client without a GUID but with a positive ID takes its GUID from
                    // dictIdClients. If that ID is not in the dictionary, the lookup throws and
                    // the call returns ProgramError.
                    if ((clt.GUID == Guid.Empty) && clt.ID > 0)
                    {
                        clt.GUID = this.dictIdClients[clt.ID].GUID;
                    }
                    DataTable dataTable = clt.ExportToFullDataTable();
                    // An extra boolean column is appended to the exported row and set to true
                    // before sending.
                    dataTable.Columns.Add("ignoreDmsSettings", typeof(bool));
                    dataTable.Rows[0]["ignoreDmsSettings"] = true;
                    query.DS.Tables.Add(dataTable);

                    using (var qr = ProcessQuery(query))
                    {
                        result = qr.Result;

                        if (result == TzCommandError.None)
                        {
                            dataTable = qr.DS.Tables[clt.TableName];
                            DataRow row = dataTable.Rows[0];
                            clt.Import(row);

                            // Example: a client with local ID 6 whose server reply carries 42 ends
                            // with originalID 42 and ID 6 again.
                            if (_isVirtualID)
                            {
                                clt.originalID = clt.ID;
                                clt.ID = id;
                            }

                            // FindClient looks up the instance registered under the GUID. If one
                            // is found, the saved values are copied into it, so other holders of
                            // that instance see the update.
                            Client currClt = FindClient(clt.GUID);
                            if (currClt != null) currClt.Import(clt);
                        }
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.SaveClient", e);
                return TzCommandError.ProgramError;
            }
        }

        /// <summary>
        /// Sends a delete for a client. On success it sets the passed object's ID to -1 and drops
        /// it from clientList.
        /// </summary>
        public TzCommandError DeleteClient(IClient client)
        {
            var result = TzCommandError.None;

            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.DeleteClient))
                {
                    Client clt = client as Client;

                    // The Deleted flag is set on the local object before the server call, so it
                    // stays true even when the server rejects the delete.
                    clt[TzClientFrnFilter.Deleted].Value = true;
                    // Only GUID, ID and the Deleted flag are exported; nothing else of the client
                    // is sent.
                    DataTable dataTable = clt.ExportToDataTable(
                                           TzFilter.EmptyFilter 
                                           | TzClientFilter.GUID
                                           | TzClientFilter.ID
                                           | TzClientFrnFilter.Deleted);
                    query.DS.Tables.Add(dataTable);

                    using (var qr = ProcessQuery(query))
                    {
                        result = qr.Result;

                        if (result == TzCommandError.None)
                        // reset client ID and remove from clientList
                        {
                            // Only clientList is changed here; dictIdClients and dictGuidClients
                            // keep their entries.
                            clt.ID = -1;
                            clientList.Remove(clt);
                        }
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.DeleteClient", e);
                return TzCommandError.ProgramError;
            }
        }

        /// <summary>
        /// Reloads the client's fiscal years from the server, replacing the whole list.
        /// </summary>
        public TzCommandError LoadFiscalYears(IClient client)
        {
            var result = TzCommandError.None;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.LoadFiscalYears))
                {
                    DataTable dataTable = (client as Client).ExportToDataTable();
                    query.DS.Tables.Add(dataTable);

                    using (var qr = ProcessQuery(query))
                    {
                        result = qr.Result;

                        if (result == TzCommandError.None)
                        {
                            // The list is cleared only after a successful reply, so on any error
                            // the old entries stay. An empty FiscalYear table leaves the list
                            // empty.
                            client.FiscalYears.Clear();
                            dataTable = qr.DS.Tables["FiscalYear"];
                            foreach (DataRow row in dataTable.Rows)
                            {
                                FiscalYear fy = new FiscalYear();
                                fy.Import(row);
                                client.FiscalYears.Add(fy);
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.LoadFiscalYears", e);
                return TzCommandError.ProgramError;
            }
        }

        /// <summary>
        /// Creates a fiscal year, sending the wizard options that control whether number ranges are
        /// copied or reset and how budgets are carried over.
        /// </summary>
        public TzCommandError NewFiscalYear(IFiscalYear fy, bool isCopyNumRanges, bool isResetNumRanges, CopyBudgetType copyBudgetType)
        {
            var result = TzCommandError.None;

            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.NewFiscalYear))
                {
                    FiscalYear _fy = fy as FiscalYear;
                    DataTable dataTable = _fy.ExportToDataTable(); 
                    query.DS.Tables.Add(dataTable);

                    DataTable settings = query.DS.Tables.Add(fiscalYearWizardSettingsTableName);
                    settings.Columns.Add("copyNumRange", typeof(bool));
                    settings.Columns.Add("resetNumRange", typeof(bool));
                    settings.Columns.Add("copyBudgetKind", typeof(int));
                    settings.Columns.Add("copyBudget", typeof(bool));
                    var row = settings.NewRow();
                    row["copyNumRange"] = isCopyNumRanges;
                    row["resetNumRange"] = isResetNumRanges;
                    row["copyBudgetKind"] = (int)copyBudgetType;
                    // copyBudget is derived from the budget type: NotCopy gives false, and any
                    // other value gives true with its int code in copyBudgetKind.
                    row["copyBudget"] = copyBudgetType != CopyBudgetType.NotCopy;
                    settings.Rows.Add(row);                    

                    using (var qr = ProcessQuery(query))
                    {
                        result = qr.Result;

                        if (result == TzCommandError.None)
                        {
                            dataTable = qr.DS.Tables[_fy.TableName];
                            DataRow dr = dataTable.Rows[0];
                            _fy.Import(dr);
                            // The new year is added to the manager's current client member, not to
                            // a client passed in, and no check for an existing entry with the same
                            // ID is made.
                            client.FiscalYears.Add(_fy);
                        }
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.NewFiscalYear", e);
                return TzCommandError.ProgramError;
            }
        }

        /// <summary>
        /// Saves a fiscal year, or creates it when it has no positive ID, and then merges the
        /// server's version into the current client's FiscalYears.
        /// </summary>
        public TzCommandError SaveFiscalYear(IFiscalYear fy)
        {
            var result = TzCommandError.None;

            try
            {
                // The cast happens before the using block, so a wrong argument type throws on
                // _fy.ID and is caught as ProgramError.
                FiscalYear _fy = fy as FiscalYear;
                // The command depends on the ID: 7 gives SaveFiscalYear, while 0 or -1 gives
                // NewFiscalYear. The new path sends no wizard settings table, unlike
                // NewFiscalYear.
                using (TzQuery query = new TzQuery(this, _fy.ID > 0 ? TzCommand.SaveFiscalYear : TzCommand.NewFiscalYear))
                {
                    DataTable dataTable = _fy.ExportToDataTable();
                    query.DS.Tables.Add(dataTable);

                    using (var qr = ProcessQuery(query))
                    {
                        result = qr.Result;

                        if (result == TzCommandError.None)
                        {
                            dataTable = qr.DS.Tables[_fy.TableName];
                            DataRow dr = dataTable.Rows[0];
                            _fy.Import(dr);
                            // The match uses the ID imported from the server, so a freshly created
                            // year is found only if an entry with its new ID already exists.
                            // Otherwise it is appended.
                            var fiscalYear = client.FiscalYears.Cast<FiscalYear>()
                                            .FirstOrDefault(f => f.ID == _fy.ID);
                            if (fiscalYear == null)
                                client.FiscalYears.Add(_fy);
                            else 
                                fiscalYear.Import(_fy);
                        }
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.SaveFiscalYear", e);
                return TzCommandError.ProgramError;
            }
        }

        /// <summary>
        /// Deletes a fiscal year on the server by ID and, on success, removes the first local entry
        /// with that ID; nothing happens locally if none matches.
        /// </summary>
        public TzCommandError DeleteFiscalYear(IFiscalYear fy)
        {
            var result = TzCommandError.None;

            try
            {                
                using (TzQuery query = new TzQuery(this, TzCommand.DeleteFiscalYear))
                {
                    FiscalYear _fy = fy as FiscalYear;
                    // Only the ID column is exported, since that is all the delete needs.
                    DataTable dataTable = _fy.ExportToDataTable(TzFilter.EmptyFilter | TzFiscalYearFilter.ID);
                    query.DS.Tables.Add(dataTable);

                    using (var qr = ProcessQuery(query))
                    {
                        result = qr.Result;

                        if (result == TzCommandError.None) 
                        {
                            var fiscalYear = client.FiscalYears.Cast<FiscalYear>()
                                   .FirstOrDefault(f => f.ID == _fy.ID);
                            if (fiscalYear != null) 
                                client.FiscalYears.Remove(fiscalYear);
                        }
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.DeleteFiscalYear", e);
                return TzCommandError.ProgramError;
            }
        }

        /// <summary>
        /// Convenience overload that leaves out contra postings.
        /// </summary>
        public TzCommandError GetAccountPostings(int accountID, DateTime dateFrom, DateTime dateUntil,
                                                  out IData AccountPostings)
        {
            return GetAccountPostings(accountID, dateFrom, dateUntil, false, out AccountPostings);
        }

        /// <summary>
        /// Loads the postings of one account in a date range into BalancePosting objects. When
        /// selectContraPostings is set, each posting also gets the other postings of its
        /// transaction.
        /// </summary>
        public TzCommandError GetAccountPostings(int accountID, DateTime dateFrom, DateTime dateUntil, 
                                                  bool selectContraPostings, out IData AccountPostings)
        {
            var result = TzCommandError.None;
            // The out list is created before the try, so callers always get a list. On an error it
            // is empty, or holds the postings added before the failure.
            AccountPostings = new DataRowList<BalancePosting>();

            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.GetAccountPostings))
                {
                    var searchTable = query.DS.Tables.Add(searchTableName);
                    searchTable.Columns.Add("accountID", typeof(int));
                    searchTable.Columns.Add("dateFrom", typeof(DateTime));
                    searchTable.Columns.Add("dateUntil", typeof(DateTime));
                    searchTable.Columns.Add("setDefault", typeof(bool));
                    searchTable.Columns.Add("selectContraPostings", typeof(bool));

                    var row = searchTable.NewRow();
                    row["accountID"] = accountID;
                    row["dateFrom"] = dateFrom;
                    row["dateUntil"] = dateUntil;
                    // setDefault is always sent as false from here.
                    row["setDefault"] = false;
                    row["selectContraPostings"] = selectContraPostings;
                    searchTable.Rows.Add(row);

                    using (var qr = ProcessQuery(query))
                    {
                        result = qr.Result;

                        if (result == TzCommandError.None)
                        {
                            // Contra rows are grouped by transaction GUID. For example, three rows
                            // sharing one transactionFID become one list of three under that key.
                            var contraPst = new Dictionary<Guid, IList<DataRow>>();
                            if (selectContraPostings)
                            {
                                foreach (DataRow dr in qr.DS.Tables["ContraPostings"].Rows)
                                {
                                    // The unboxing cast throws if transactionFID is DBNull. The
                                    // exception is caught below and the call returns ProgramError.
                                    var guid = (Guid)dr["transactionFID"];
                                    IList<DataRow> list;
                                    if (!contraPst.TryGetValue(guid, out list))
                                    {
                                        list = new List<DataRow>();
                                        contraPst[guid] = list;
                                    }
                                    list.Add(dr);
                                }
                            }

                            foreach (DataRow dr in qr.DS.Tables["Posting"].Rows)
                            {
                                var posting = GetBalancePosting(dr);
                                IList<DataRow> value;
                                if (selectContraPostings)
                                {
                                    if (contraPst.TryGetValue(posting.TransactionFID, out value))
                                    {

                                        // The posting itself is removed from its transaction's
                                        // rows by PostingIndex. Example: a transaction with
                                        // indices 1, 2 and 3 gives posting 2 the contra postings 1
                                        // and 3. A posting whose transaction has no contra rows
                                        // keeps its default ContraPostings.
                                        posting.ContraPostings = value.Select(r => GetBalancePosting(r)).Where(p => p.PostingIndex != posting.PostingIndex).ToArray();
                                    }
                                }

                                AccountPostings.Add(posting);
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.GetAccountPostings", e);
                return TzCommandError.ProgramError;
            }
        }

        /// <summary>
        /// Maps one posting row to a BalancePosting, replacing DBNull with fixed defaults: -1 for
        /// ints, an empty string, DateTime.MinValue, 0 for decimals and false for flags. A missing
        /// column or a value of another type throws to the caller's catch.
        /// </summary>
        private BalancePosting GetBalancePosting(DataRow dr)
        {
            return new BalancePosting()
            {
                TransactionFID = dr.IsNull("TransactionFID") ? Guid.Empty : (Guid)dr["TransactionFID"],
                DocNum = dr.IsNull("docNum") ? -1 : (int)dr["docNum"],
                DocType = dr.IsNull("docType") ? string.Empty : (string)dr["docType"],
                DocDate = dr.IsNull("docDate") ? DateTime.MinValue : (DateTime)dr["docDate"],
                Text = dr.IsNull("text") ? string.Empty : (string)dr["text"],
                ContraAccountCode = dr.IsNull("contraAccount") ? string.Empty : (string)dr["contraAccount"],
                AccountCode = dr.IsNull("accountCode") ? string.Empty : (string)dr["accountCode"],
                DebitAmount = dr.IsNull("debitAmount") ? 0 : (decimal)dr["debitAmount"],
                CreditAmount = dr.IsNull("creditAmount") ? 0 : (decimal)dr["creditAmount"],
                VatAmount = dr.IsNull("vatAmount") ? 0 : (decimal)dr["vatAmount"],
                VatCode = dr.IsNull("vatCode") ? string.Empty : (string)dr["vatCode"],
                VatPercent = dr.IsNull("vatPercent") ? 0 : (decimal)dr["vatPercent"],
                Balance = dr.IsNull("balance") ? 0 : (decimal)dr["balance"],
                CurrencyCode = dr.IsNull("currencyCode") ? string.Empty : (string)dr["currencyCode"],
                FcAmount = dr.IsNull("fcAmount") ? 0 : (decimal)dr["fcAmount"],
                ExchangeRate = dr.IsNull("exchangeRate") ? 0 : (decimal)dr["exchangeRate"],
                DebitFcAmount = dr.IsNull("debitFcAmount") ? 0 : (decimal)dr["debitFcAmount"],
                CreditFcAmount = dr.IsNull("creditFcAmount") ? 0 : (decimal)dr["creditFcAmount"],
                BalanceFC = dr.IsNull("balanceFC") ? 0 : (decimal)dr["balanceFC"],
                PartyNum = dr.IsNull("partyNum") ? -1 : (int)dr["partyNum"],
                PartyName = dr.IsNull("partyName") ? string.Empty : (string)dr["partyName"],
                InvoiceNum = dr.IsNull("invoiceNum") ? -1 : (int)dr["invoiceNum"],
                FreeInvoiceNum = dr.IsNull("freeInvoiceNum") ? string.Empty : (string)dr["freeInvoiceNum"],
                CostCenterCode = dr.IsNull("costCenterCode") ? string.Empty : (string)dr["costCenterCode"],
                UserName = dr.IsNull("userName") ? string.Empty : (string)dr["userName"],
                ModifyDate = dr.IsNull("modifyDate") ? DateTime.MinValue : (DateTime)dr["modifyDate"],
                IsCFPosting = !dr.IsNull("isCFPosting") && (bool)dr["isCFPosting"],
                VatFID = dr.IsNull("vatFID") ? -1 : (int)dr["vatFID"],
                CurrencyFID = dr.IsNull("currencyFID") ? -1 : (int)dr["currencyFID"],
                PostingTypeFID = dr.IsNull("postingTypeFID") ? -1 : (int)dr["postingTypeFID"],
                HasAnyDocument = !dr.IsNull("hasAnyDocument") && (bool)dr["hasAnyDocument"],
                PostingIndex = dr.IsNull("postingIndex") ? -1 : (int)dr["postingIndex"],
                IsInCostCenterTransaction = !dr.IsNull("isInCostCenterTransaction") && (bool)dr["isInCostCenterTransaction"]
            };
        }

        /// <summary>
        /// Saves a chart-of-accounts tree node with its partner, liquidity, depreciation and
        /// interest assignments, and optionally its account. It re-imports the results and clears
        /// the balances cache on success.
        /// </summary>
        public TzCommandError SaveCOATreeView(ICOATreeView coaTreeView)
        {
            var result = TzCommandError.None;

            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.SaveCOATreeView))
                {

                    DataTable dataTable = (coaTreeView as COATreeView).ExportToDataTable();
                    // These three columns are assumed to exist in the exported table; writing to a
                    // missing column throws and returns ProgramError.
                    dataTable.Rows[0]["coaTreeViewID_Src"] = coaTreeView.ID;
                    dataTable.Rows[0]["coaTreeViewID_Dst"] = coaTreeView.ParentID;
                    // action is true when the node's parent is its group. For example, ParentID 10
                    // with GroupID 10 sends true, and ParentID 12 with GroupID 10 sends false.
                    dataTable.Rows[0]["action"] = coaTreeView.ParentID == coaTreeView.GroupID;
                    query.DS.Tables.Add(dataTable);

                    // The assignment IDs travel in their own one-row table rather than in the
                    // node's row.
                    var assignmentTable = new DataTable("Assignment");
                    assignmentTable.Columns.Add("capitalPartnerFID", typeof(int));
                    assignmentTable.Columns.Add("privatePartnerFID", typeof(int));
                    assignmentTable.Columns.Add("liquidityGroupFID", typeof(int));
                    assignmentTable.Columns.Add("depreciationFID", typeof(int));
                    assignmentTable.Columns.Add("interestFID", typeof(int));
                    DataRow row = assignmentTable.NewRow();
                    row["capitalPartnerFID"] = coaTreeView.CapitalPartnerFID;
                    row["privatePartnerFID"] = coaTreeView.PrivatePartnerFID;
                    row["liquidityGroupFID"] = coaTreeView.LiquidityGroupFID;
                    row["depreciationFID"] = coaTreeView.DepreciationFID;
                    row["interestFID"] = coaTreeView.InterestFID;
                    assignmentTable.Rows.Add(row);
                    query.DS.Tables.Add(assignmentTable);

                    // The account table is sent only when the node carries an account. Without it
                    // the server receives just the node and its assignments.
                    if (coaTreeView.Account != null)
                    {
                        var account = (coaTreeView.Account as Account).ExportToDataTable();
                        query.DS.Tables.Add(account);
                    }

                    using (var qr = ProcessQuery(query))
                    {
                        result = qr.Result;

                        if (result == TzCommandError.None)
                        {
                            (coaTreeView as COATreeView).Import(qr.DS.Tables["COATreeView"].Rows[0]);

                            // The account is re-imported only if the reply contains an Account
                            // table, and the import goes into the node's existing Account object.
                            var accTbl = qr.DS.Tables["Account"];
                            if (accTbl != null)
                            {
                                (coaTreeView.Account as Account).Import(accTbl.Rows[0]);
                            }

                            // Balances are cleared because the tree structure they were computed
                            // from has changed.
                            ResetBalancesCache();
                        }
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.SaveCOATreeView", e);
                return TzCommandError.ProgramError;
            }
        }

        /// <summary>
        /// Deletes a tree node and clears the balances cache, but only when the server reports
        /// success.
        /// </summary>
        public TzCommandError DeleteCOATreeView(ICOATreeView coaTreeView)
        {
            var result = TzCommandError.None;

            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.DeleteCOATreeView))
                {
                    DataTable dataTable = (coaTreeView as COATreeView).ExportToDataTable();
                    query.DS.Tables.Add(dataTable);

                    using (var qr = ProcessQuery(query))
                    {
                        result = qr.Result;

                        if (result == TzCommandError.None)
                        {
                            ResetBalancesCache();
                        }
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.DeleteCOATreeView", e);
                return TzCommandError.ProgramError;
            }
        }

        /// <summary>
        /// Saves a chart of accounts and then clears the balances cache.
        /// </summary>
        public TzCommandError SaveCOA(ICOA coa)
        {
            var result = TzCommandError.None;

            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.SaveCOA))
                {
                    DataTable dataTable = (coa as COA).ExportToDataTable();
                    query.DS.Tables.Add(dataTable);

                    using (var qr = ProcessQuery(query))
                    {
                        result = qr.Result;
                        // Unlike the tree-view methods, the cache is reset whatever the result. A
                        // failed save still forces balances to be reloaded.
                        ResetBalancesCache();
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.SaveCOA", e);
                return TzCommandError.ProgramError;
            }
        }

        /// <summary>
        /// Deletes a chart of accounts and clears the balances cache regardless of the outcome.
        /// </summary>
        public TzCommandError DeleteCOA(ICOA coa)
        {
            var result = TzCommandError.None;

            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.DeleteCOA))
                {
                    DataTable dataTable = (coa as COA).ExportToDataTable();
                    query.DS.Tables.Add(dataTable);

                    using (var qr = ProcessQuery(query))
                    {
                        result = qr.Result;
                        ResetBalancesCache();
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.DeleteCOA", e);
                return TzCommandError.ProgramError;
            }
        }

        /// <summary>
        /// Saves an account area and clears the balances cache regardless of the server result.
        /// </summary>
        public TzCommandError SaveAccountArea(IAccountArea accountArea)
        {
            var result = TzCommandError.None;

            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.SaveAccountArea))
                {
                    DataTable dataTable = (accountArea as AccountArea).ExportToDataTable();
                    query.DS.Tables.Add(dataTable);

                    using (var qr = ProcessQuery(query))
                    {
                        result = qr.Result;
                        ResetBalancesCache();
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.SaveAccountArea", e);
                return TzCommandError.ProgramError;
            }
        }

        /// <summary>
        /// Deletes an account area and clears the balances cache regardless of the server result.
        /// </summary>
        public TzCommandError DeleteAccountArea(IAccountArea accountArea)
        {
            var result = TzCommandError.None;

            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.DeleteAccountArea))
                {
                    DataTable dataTable = (accountArea as AccountArea).ExportToDataTable();
                    query.DS.Tables.Add(dataTable);

                    using (var qr = ProcessQuery(query))
                    {
                        result = qr.Result;
                        ResetBalancesCache();
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.DeleteAccountArea", e);
                return TzCommandError.ProgramError;
            }
        }

        /// <summary>
        /// Saves a chart-of-accounts view and clears the balances cache regardless of the server
        /// result.
        /// </summary>
        public TzCommandError SaveCOAView(ICOAView coaView)
        {
            var result = TzCommandError.None;

            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.SaveCOAView))
                {
                    DataTable dataTable = (coaView as COAView).ExportToDataTable();
                    query.DS.Tables.Add(dataTable);

                    using (var qr = ProcessQuery(query))
                    {
                        result = qr.Result;
                        ResetBalancesCache();
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.SaveCOAView", e);
                return TzCommandError.ProgramError;
            }
        }

        /// <summary>
        /// Deletes a chart-of-accounts view and clears the balances cache regardless of the server
        /// result.
        /// </summary>
        public TzCommandError DeleteCOAView(ICOAView coaView)
        {
            var result = TzCommandError.None;

            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.DeleteCOAView))
                {
                    DataTable dataTable = (coaView as COAView).ExportToDataTable();
                    query.DS.Tables.Add(dataTable);

                    using (var qr = ProcessQuery(query))
                    {
                        result = qr.Result;
                        ResetBalancesCache();
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.DeleteCOAView", e);
                return TzCommandError.ProgramError;
            }
        }

        /// <summary>
        /// Sets the current report language on the server and, on success, copies the chosen
        /// language into the manager's own repLanguage instance.
        /// </summary>
        public TzCommandError SetRepLanguage(RepLanguage repLanguage)
        {
            var result = TzCommandError.None;

            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.SetRepLanguage))
                {
                    var globalTable = query.DS.Tables.Add(globalTableName);
                    globalTable.Columns.Add("currRepLanguageFID", typeof(int));
                    DataRow dr = globalTable.NewRow();
                    dr["currRepLanguageFID"] = repLanguage.ID;
                    globalTable.Rows.Add(dr);

                    using (var qr = ProcessQuery(query))
                    {
                        result = qr.Result;

                        if (result == TzCommandError.None)
                        {
                            // The this qualifier tells the field apart from the parameter of the
                            // same name. The field keeps its identity and only receives the new
                            // values.
                            this.repLanguage.Import(repLanguage);
                        }
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.SetRepLanguage", e);
                return TzCommandError.ProgramError;
            }
        }

        /// <summary>
        /// Returns the cost-center amount for one code, one cost-center code and a date range,
        /// loading it into ccAmountCache on a miss. Problems are reported through msg with a null
        /// result rather than through TzCommandError.
        /// </summary>
        public CCDataAmount GetCCAmounts(string clientName, string code, string ccCode, DateTime dateFrom, DateTime dateUntil, out string msg)
        {
            // "OK" is the success marker in msg; every failure path replaces it with an error
            // text.
            msg = "OK";

            var clt = FindClientByName(clientName, out msg);
            // FindClientByName signals failure only through msg, so any text other than "OK" stops
            // here.
            if (msg != "OK") return null;

            if (string.IsNullOrWhiteSpace(code) || string.IsNullOrWhiteSpace(ccCode))
            {
                msg = "#error: Please enter valid Code and CC Code";
                return null;
            }

            // The dates are clamped against the first fiscal year's start. A dateFrom before it
            // becomes the current year's start, and a dateUntil before it becomes the current
            // year's end. This method has no try block, so an empty FiscalYears list throws to the
            // caller.
            if (dateFrom < clt.FiscalYears[0].DateFrom) dateFrom = clt.FiscalYear.DateFrom;
            if (dateUntil < clt.FiscalYears[0].DateFrom) dateUntil = clt.FiscalYear.DateUntil;
            // An inverted range collapses to a single day, with dateUntil set to dateFrom.
            if (dateUntil < dateFrom) dateUntil = dateFrom;

            // The cache is keyed by client ID, cost-center code and date range. One load fills
            // every amount code for that combination, which the second lookup then reads by code.
            var clientKey = new ObbenixCache.ClientKey(clt.ID);
            var ccKey = new ObbenixCache.CodeKey(ccCode);
            var dateKey = new ObbenixCache.BalKey(dateFrom, dateUntil);
            // A null at this level means the combination was never loaded, so LoadCCAmounts is
            // called to fill the cache before the code-level lookup.
            var data = ccAmountCache.GetData(clientKey, ccKey, dateKey);
            if (data == null)
            {
                TzCommandError result = LoadCCAmounts(clientKey, ccKey, dateKey);
                if (result != TzCommandError.None)
                {
                    msg = GetErrorMessage(result);
                    return null;
                }
            }

            // A null here means the code is not among the loaded amounts. The same message as for
            // blank codes is returned.
            var amnt = ccAmountCache.GetData(clientKey, ccKey, dateKey, new ObbenixCache.CodeKey(code));
            if (amnt == null)
            {
                msg = "#error: Please enter valid Code and CC Code";
                return null;
            }

            // If the cached item is of another type, the result is null while msg still reads
            // "OK".
            return amnt as CCDataAmount;
        }

        #endregion


    }
}
