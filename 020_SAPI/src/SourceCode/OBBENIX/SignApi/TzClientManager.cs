/*
 * Switches the active client, fiscal year and VAT period on the server and keeps local lists,
 * dictionaries and caches of accounts, cost centers, currencies, countries, interests, partners,
 * depreciations and languages in step with it. Each operation builds a TzQuery whose DataSet
 * carries named input tables, sends it through ProcessQuery, and imports the reply's named tables
 * into model objects only when the reply's Result is NoError. Switching the fiscal year rewrites
 * the client's fiscal year and VAT period IDs, reloads number ranges and clears the balance
 * caches, so account data read afterwards comes fresh from the server. The account cache is only
 * read or filled while its lock is held. Methods that build and send a query themselves wrap the
 * work in a try block that reports exceptions through OnExceptionCatched and returns SystemError
 * instead of throwing.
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
        /// <summary>
        /// Builds the SetGlobalClient request as a one-row "Current" table holding the client's ID,
        /// GUID and name. The GUID cell is filled only when client.GUID is not Guid.Empty, and
        /// stays DBNull otherwise. When originalID is -1 the client's own GUID is sent. For any
        /// other value the GUID is taken from the dictIdClients entry stored under client.ID, and
        /// the dictionary indexer throws if that ID is absent.
        /// </summary>
        protected virtual TzQuery SetGlobalClientQuery(Client client, string clientPassword)
        {
            TzQuery query = new TzQuery(this, TzCommand.SetGlobalClient);
            var dtCurrent = query.DS.Tables.Add("Current");
            dtCurrent.Columns.Add("currClientFID", typeof(int));
            dtCurrent.Columns.Add("currClientGUID", typeof(Guid));
            dtCurrent.Columns.Add("currClientName", typeof(string));

            var rCurrent = dtCurrent.NewRow();
            rCurrent["currClientFID"] = client.ID;
            if (client.GUID != Guid.Empty)
            {
                if (client.originalID == -1)
                {
                    rCurrent["currClientGUID"] = client.GUID;
                }
                else
                {
                    rCurrent["currClientGUID"] = dictIdClients[client.ID].GUID;
                }
            }
            rCurrent["currClientName"] = client.Name;

            // The password column is created only for a non-blank password, so a request without a
            // password has no such column at all rather than an empty value.
            if (!string.IsNullOrWhiteSpace(clientPassword))
            {
                dtCurrent.Columns.Add("currClientPassword", typeof(string));
                rCurrent["currClientPassword"] = clientPassword;
            }
            dtCurrent.Rows.Add(rCurrent);
            return query;
        }
        /// <summary>
        /// Passes a successful reply to OnLoadGlobalClientsProcessing so that the new client state
        /// is applied locally. The reply's Result is returned whether or not it succeeded.
        /// </summary>
        protected virtual TzCommandError SetGlobalClientResult(TzQuery readQuery)
        {
            TzCommandError result = readQuery.Result;
            if (result == TzCommandError.NoError)
            {
                OnLoadGlobalClientsProcessing(readQuery);
            }
            return readQuery.Result;
        }

        /// <summary>
        /// Finds a client by name, comparing ordinally and ignoring case, so "acme" matches "ACME"
        /// but not "acmé". A null or empty name returns ClientNotExists without contacting the
        /// server. When the name is already the current client's name, NoError is returned without
        /// a request. Otherwise the first match in Clients is switched to through SetGlobalClient.
        /// </summary>
        public TzCommandError SetGlobalClientByName(string clientName)
        {
            if (String.IsNullOrEmpty(clientName))
            {
                return TzCommandError.ClientNotExists;
            }
            if (StringComparer.OrdinalIgnoreCase.Compare(this.Client.Name, clientName) == 0)
            {
                return TzCommandError.NoError;
            }
            foreach (Client client in this.Clients)
            {
                if (StringComparer.OrdinalIgnoreCase.Compare(client.Name, clientName) == 0)
                {
                    // A listed entry whose name matched may still carry the current client's ID
                    // even though the current client's own Name differed. In that case no switch
                    // is sent.
                    if (client.ID == this.Client.ID)
                    {
                        return TzCommandError.NoError;
                    }
                    return SetGlobalClient(client);
                }
            }
            return TzCommandError.ClientNotExists;
        }

        /// <summary>
        /// Works the same way as SetGlobalClientByName, but keyed on Code and without the
        /// empty-input guard. StringComparer treats two nulls as equal, so a null code matches a
        /// client whose Code is also null. A non-matching code returns ClientNotExists.
        /// </summary>
        public TzCommandError SetGlobalClientByCode(string clientCode)
        {
            if (StringComparer.OrdinalIgnoreCase.Compare(this.Client.Code, clientCode) == 0)
            {
                return TzCommandError.NoError;
            }
            foreach (Client client in this.Clients)
            {
                if (StringComparer.OrdinalIgnoreCase.Compare(client.Code, clientCode) == 0)
                {
                    if (client.ID == this.Client.ID)
                    {
                        return TzCommandError.NoError;
                    }
                    return SetGlobalClient(client);
                }
            }
            return TzCommandError.ClientNotExists;
        }

        /// <summary>
        /// Builds the request, sends it, and lets SetGlobalFiscalYearResult apply the reply. Both
        /// queries are disposed by their using blocks. A failure anywhere, including inside the
        /// result handler, becomes SystemError.
        /// </summary>
        public virtual TzCommandError SetGlobalFiscalYear(FiscalYear fiscalYear)
        {
            try
            {
                using (TzQuery setFiscalYQ = this.SetGlobalFiscalYearQuery(fiscalYear))
                {
                    using (TzQuery readQ = this.ProcessQuery(setFiscalYQ))
                    {
                        return this.SetGlobalFiscalYearResult(readQ);
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SetGlobalFiscalYear", ex);
                return TzCommandError.SystemError;
            }
        }

        /// <summary>
        /// The object array fills the row positionally, so its order must follow the column order:
        /// the ID first, then DateFrom.
        /// </summary>
        protected virtual TzQuery SetGlobalFiscalYearQuery(FiscalYear fiscalYear)
        {
            TzQuery query = new TzQuery(this, TzCommand.SetGlobalFiscalYear);
            var dtCurrent = query.DS.Tables.Add("Current");
            dtCurrent.Columns.Add("currFiscalYearFID", typeof(int));
            dtCurrent.Columns.Add("currFiscalYearDateFrom", typeof(DateTime));

            dtCurrent.Rows.Add(new object[] { fiscalYear.ID, fiscalYear.DateFrom });
            return query;
        }
        /// <summary>
        /// On success, defaults are first filled from the reply's DataSet. The new fiscal year and
        /// VAT period IDs are then copied into the client's fields. The reply's "Current" row must
        /// hold both IDs as ints; a DBNull value fails the cast and ends in SystemError through the
        /// caller's catch.
        /// </summary>
        protected virtual TzCommandError SetGlobalFiscalYearResult(TzQuery readQuery)
        {
            var result = readQuery.Result;
            if (result != TzCommandError.NoError)
            {
            }
            else
            {
                FillDefaultsFromUserFiscalYear(readQuery.DS);

                DataTable tableCurr = readQuery.DS.Tables["Current"];
                DataTable tableNumRanges = readQuery.DS.Tables["NumRange"];
                int fId = (int)tableCurr.Rows[0]["currFiscalYearFID"];
                int vId = (int)tableCurr.Rows[0]["currVatPeriodFID"];

                client[TzClientFrnFilter.FiscalYearFID].Value = fId;
                client[TzClientFrnFilter.VATPeriodFID].Value = vId;

                // The DataTableCollection indexer returns null for an absent table. A reply
                // without a "NumRange" table therefore leaves the existing number ranges
                // untouched, while a reply with an empty table clears them.
                if (tableNumRanges != null)
                {
                    this.NumRanges.Clear();
                    foreach (DataRow r in tableNumRanges.Rows)
                    {
                        NumRange numRange = new DradaVel.NumRange();
                        numRange.Import(r, false);
                        this.NumRanges.Add(numRange);
                    }
                }
                // Balances cached under the previous year are dropped so that the next GetAccounts
                // call reloads them from the server.
                ResetBalancesCache();
            }
            return result;
        }

        /// <summary>
        /// Follows the same query, process and result pipeline as SetGlobalFiscalYear, with its own
        /// exception tag.
        /// </summary>
        public virtual TzCommandError SetGlobalVATPeriod(VATPeriod vatPeriod)
        {
            try
            {
                using (TzQuery setVatPQ = this.SetGlobalVATPeriodQuery(vatPeriod))
                {
                    using (TzQuery readQ = this.ProcessQuery(setVatPQ))
                    {
                        return this.SetGlobalVATPeriodResult(readQ);
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SetGlobalVATPeriod", ex);
                return TzCommandError.SystemError;
            }
        }

        /// <summary>
        /// Request row layout is positional, as in SetGlobalFiscalYearQuery: the VAT period ID
        /// first, then its DateFrom.
        /// </summary>
        protected virtual TzQuery SetGlobalVATPeriodQuery(VATPeriod vatPeriod)
        {
            TzQuery query = new TzQuery(this, TzCommand.SetGlobalVATPeriod);
            var dtCurrent = query.DS.Tables.Add("Current");
            dtCurrent.Columns.Add("currVatPeriodFID", typeof(int));
            dtCurrent.Columns.Add("currVatPeriodDateFrom", typeof(DateTime));

            dtCurrent.Rows.Add(new object[] { vatPeriod.ID, vatPeriod.DateFrom });
            return query;
        }
        /// <summary>
        /// On success, only the VAT period ID is updated; the fiscal year ID and the balance caches
        /// are left as they are.
        /// </summary>
        protected virtual TzCommandError SetGlobalVATPeriodResult(TzQuery readQuery)
        {
            var result = readQuery.Result;
            if (result != TzCommandError.NoError)
            {
            }
            else
            {
                DataTable tableCurr = readQuery.DS.Tables["Current"];
                int vId = (int)tableCurr.Rows[0]["currVatPeriodFID"];

                client[TzClientFrnFilter.VATPeriodFID].Value = vId;

                // Copy detaches the table from the reply DataSet, which the caller's using block
                // disposes. The reply must contain a "Vat" table, otherwise the call on a null
                // table ends in SystemError.
                VatPeriod.TableVAT = readQuery.DS.Tables["Vat"].Copy();
            }
            return result;
        }

        /// <summary>
        /// Clears the account, cost-center amount, ctv, fr and fr data caches. Only the account
        /// cache reset takes its lock, which is the same lock GetAccounts and LoadAccountsByDates
        /// hold, so that reset cannot interleave with a check-and-fill there.
        /// </summary>
        public void ResetBalancesCache()
        {
            // acc cache
            lock (accCache)
            {
                this.accCache.ResetCache();
            }

            // cc cache
            this.ccAmountCache.ResetCache();

            // ctv cache
            this.ctvCache.ResetCache();

            // fr cache
            this.frCache.ResetCache();

            // fr data cache
            this.frDataCache.ResetCache();
        }

        /// <summary>
        /// Fills the caller's list with the accounts for a client. A clientFID of -1 stands for the
        /// current client. The server is asked only when the cache has no entry for the keys or
        /// when refresh is true; otherwise NoError is returned and the cached accounts are used.
        /// </summary>
        public TzCommandError GetAccounts(DataRowList<Account> list, int clientFID = -1, bool refresh = false)
        {
            TzCommandError result = TzCommandError.NoError;

            // cache keys
            ObbenixCache.ClientKey cK = new ObbenixCache.ClientKey(clientFID == -1 ? client.ID : clientFID);

            // The balance range is taken from the resolved client's own fiscal year, so accounts
            // for another client use that client's dates.
            IFiscalYear tempFY = this.FindClient(cK.clientID).FiscalYear;
            // The key combines the date range with the three load flags, the mirrors flag negated.
            // The same client with a different range or flag setting gets its own cache entry, so
            // changing defLoadCOAMonthsBalance leads to a reload on the next call.
            ObbenixCache.BalanceKey bK = new ObbenixCache.BalanceKey(tempFY.DateFrom, tempFY.DateUntil, this.defLoadCOAMonthsBalance, this.defLoadCOAPlainBalance, !this.defLoadCOAMirrorsBalance);

            // accounts
            lock (accCache)
            {
                // Check, load and read all happen under one lock, so two callers cannot both load
                // the same missing entry. The caller's list is cleared and refilled after
                // LoadAccountsCore even when the load reported an error.
                if (accCache.GetData(cK, bK) == null || refresh)
                {
                    // get from server
                    result = this.LoadAccountsCore(cK, bK);
                }
                Account[] resData = accCache.FindData<Account>(cK, bK);

                // prepare result
                list.Clear();
                list.AddRange(resData);
            }
            return result;
        }

        /// <summary>
        /// Loads accounts for an explicit date range into the cache but returns no list. It has no
        /// refresh flag, so existing data for the key is kept and NoError is returned.
        /// </summary>
        public TzCommandError LoadAccountsByDates(DateTime dateFrom, DateTime dateUntil, int clientFID = -1)
        {
            // cache keys
            ObbenixCache.ClientKey cK = new ObbenixCache.ClientKey(clientFID == -1 ? client.ID : clientFID);
            ObbenixCache.BalanceKey bK = new ObbenixCache.BalanceKey(dateFrom, dateUntil, this.defLoadCOAMonthsBalance, this.defLoadCOAPlainBalance, !this.defLoadCOAMirrorsBalance);

            // The key is recorded before any load and is kept even when the load then fails.
            this.lastAccountKey = bK;

            // accounts
            lock (accCache)
            {
                if (accCache.GetData(cK, bK) == null)
                {
                    return this.LoadAccountsCore(cK, bK);
                }
            }
            return TzCommandError.NoError;
        }

        /// <summary>
        /// Passes clientFID to FindClient unchanged and loads that client's accounts for its fiscal
        /// year range.
        /// </summary>
        public TzCommandError LoadAccounts(int clientFID = -1)
        {
            var client = this.FindClient(clientFID);
            return this.LoadAccountsByDates(client.FiscalYear.DateFrom, client.FiscalYear.DateUntil, client.ID);
        }
        /// <summary>
        /// FindClientByName reports its outcome through the search string, and any value other than
        /// "OK" is treated as an unknown client.
        /// </summary>
        public TzCommandError LoadAccountsByClient(string clientName)
        {
            string search;
            var client = this.FindClientByName(clientName, out search);
            if (search != "OK")
            {
                return TzCommandError.ClientNotExists;
            }

            return this.LoadAccountsByDates(client.FiscalYear.DateFrom, client.FiscalYear.DateUntil, client.ID);
        }

        // Account
        public TzCommandError NewAccount(Account account, string parentCode)
        {
            // Before export, Code and Name are copied onto the tree-view entry so that both tables
            // sent agree. The request carries the Account table, the COATreeView table and a
            // one-row Settings table with parentCode. On success, row 0 of the reply's "Account"
            // and "CoaTreeView" tables is imported back into the same objects, picking up the
            // values the server returned. COATreeView must be the DradaVel type, otherwise the
            // cast fails and the method returns SystemError.
            var result = TzCommandError.NoError;
            try
            {
                account.COATreeView.Code = account.Code;
                account.COATreeView.Name = account.Name;

                using (TzQuery readCOAQ = new TzQuery(this, TzCommand.NewCoa))
                {
                    readCOAQ.DS.Tables.Add(account.ExportToDataTable());
                    readCOAQ.DS.Tables.Add(((DradaVel.COATreeView)account.COATreeView).ExportToDataTable());

                    var settings = new DataTable("Settings");
                    settings.Columns.Add("parentCode", typeof(string));
                    var rSettings = settings.NewRow();
                    rSettings["parentCode"] = parentCode;
                    settings.Rows.Add(rSettings);
                    readCOAQ.DS.Tables.Add(settings);

                    using (TzQuery readQuery = this.ProcessQuery(readCOAQ))
                    {
                        result = readQuery.Result;
                        if (result == TzCommandError.NoError)
                        {
                            DataTable tableAccounts = readQuery.DS.Tables["Account"];
                            account.Import(tableAccounts.Rows[0], false);

                            DataTable tableCOATreeView = readQuery.DS.Tables["CoaTreeView"];
                            ((DradaVel.COATreeView)account.COATreeView).Import(tableCOATreeView.Rows[0], false);
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.NewAccount", ex);
                return TzCommandError.SystemError;
            }
        }

        // Account
        public TzCommandError SetAccountStartingBalance(Account account, Decimal startingBalance, Decimal startingBalanceFC)
        {
            // Sends a one-row "Account" table holding the account ID and both starting balances.
            // The reply's tables are not read. After success, the four balance values are taken
            // from the account that FindAccount returns for account.Code.
            var result = TzCommandError.NoError;
            try
            {
                account.COATreeView.Code = account.Code;
                account.COATreeView.Name = account.Name;

                using (TzQuery startBalQ = new TzQuery(this, TzCommand.SetAccountStartingBalance))
                {
                    var dtSB = startBalQ.DS.Tables.Add("Account");
                    dtSB.Columns.Add("accountID", typeof(int));
                    dtSB.Columns.Add("startingBalance", typeof(Decimal));
                    dtSB.Columns.Add("startingBalanceFC", typeof(Decimal));

                    var rSB = dtSB.NewRow();
                    rSB["accountID"] = account.ID;
                    rSB["startingBalance"] = startingBalance;
                    rSB["startingBalanceFC"] = startingBalanceFC;
                    dtSB.Rows.Add(rSB);

                    using (TzQuery readQuery = this.ProcessQuery(startBalQ))
                    {
                        result = readQuery.Result;

                        if (result == TzCommandError.NoError)
                        {
                            var modAccBI = FindAccount(account.Code);

                            // copy values from local cache
                            account.Balance = modAccBI.Balance;
                            account.BalanceFC = modAccBI.BalanceFC;
                            account.StartingBalance = modAccBI.StartingBalance;
                            account.StartingBalanceFC = modAccBI.StartingBalanceFC;
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SetAccountStartingBalance", ex);
                return TzCommandError.SystemError;
            }
        }


        /// <summary>
        /// Replaces the cost center cache whatever the result. After a server error the out list is
        /// empty, so the cache ends up empty too.
        /// </summary>
        public TzCommandError LoadCostCenters()
        {
            List<CostCenter> costCenterList;

            TzCommandError result = LoadCostCenters(out costCenterList);

            lock (costCenterCache)
            {
                costCenterCache.Clear();
                costCenterCache.AddRange(costCenterList);
            }

            return result;
        }

        /// <summary>
        /// Loads cost centers into a fresh list. Non-project centers are arranged into a group and
        /// parent tree, and project centers are appended after that tree.
        /// </summary>
        public TzCommandError LoadCostCenters(out List<CostCenter> costCenterList)
        {
            costCenterList = new List<CostCenter>();

            TzCommandError result = TzCommandError.NoError;
            try
            {
                using (TzQuery readQ = new TzQuery(this, TzCommand.GetCostCenters))
                {
                    using (TzQuery readQuery = this.ProcessQuery(readQ))
                    {
                        result = readQuery.Result;
                        if (result == TzCommandError.NoError)
                        {
                            var tableCostCenters = new TzDataTable(TzTable.CostCenters, readQuery.DS);
                            var tableCostCenterMethods = new TzDataTable(TzTable.CostCenterMethod, readQuery.DS);

                            var hashCostCenter = new Dictionary<int, CostCenter>();
                            var projectCC = new List<CostCenter>();

                            // ADD CostCenter and their child CostCenterMethods
                            foreach (TzDataRow r in tableCostCenters.Rows)
                            {
                                CostCenter newCostCenter = new CostCenter();
                                newCostCenter.Import(r);

                                // IDs must be unique. A repeated ID makes Dictionary.Add throw,
                                // and the whole load then returns SystemError.
                                hashCostCenter.Add(newCostCenter.ID, newCostCenter);

                                if (newCostCenter.IsProject)
                                {
                                    projectCC.Add(newCostCenter);
                                }
                                else
                                {
                                    costCenterList.Add(newCostCenter);
                                }

                                // Every method row is scanned once for each cost center, matching
                                // on CostCenterFID, so the work grows with centers times methods.
                                foreach (TzDataRow r2 in tableCostCenterMethods.Rows)
                                {
                                    if (r2[TzCostCenterMethodFilter.CostCenterFID].IntValue == newCostCenter.ID)
                                    {
                                        CostCenterMethod newMethod = new CostCenterMethod();
                                        newMethod.Import(r2);
                                        newCostCenter.Methods.Add(newMethod);
                                    }
                                }
                            }
                            // End ADD CostCenter

                            // CostCenterID to CostCenter[]
                            foreach (var cc in costCenterList)
                            {
                                // Only expandable centers get an Items list. The tree builder's
                                // add step calls parentItem.Items.Add, so a center must have this
                                // list before it can receive children.
                                if (cc[TzCostCenterFilter.Expandable].BooleanValue)
                                {
                                    cc.Items = new DataRowList<CostCenter>();
                                }

                                int groupID = cc[TzCostCenterFilter.GroupFID].IntValue;
                                // The dictionary also holds project centers, so a group or parent
                                // ID may resolve to a project even though projects stay out of the
                                // tree.
                                if (hashCostCenter.ContainsKey(groupID))
                                {
                                    cc.Group = hashCostCenter[groupID];
                                }

                                int parentID = cc[TzCostCenterFilter.ParentFID].IntValue;
                                if (hashCostCenter.ContainsKey(parentID))
                                {
                                    cc.Parent = hashCostCenter[parentID];
                                }
                            }

                            // CostCenterGroup to CostCenterGroup.Items[]
                            List<CostCenter> ccList = costCenterList;

                            // The tree is described by six delegates: the source list, the ID, the
                            // expandable flag, the group ID, the parent ID, and the step that adds
                            // a child to its parent's Items. ccList refers to the same list object
                            // as costCenterList.
                            var costCenterTree = new TreeBuilder<CostCenter>(
                                () => ccList,
                                item => item.ID,
                                item => item[TzCostCenterFilter.Expandable].BooleanValue,

                                item => item[TzCostCenterFilter.GroupFID].IntValue,
                                item => item[TzCostCenterFilter.ParentFID].IntValue,

                                (parentItem, item) => parentItem.Items.Add(item)
                                );

                            List<CostCenter> resCC = null;

                            // Build's result is stored in resCC before costCenterList is cleared.
                            // If Build throws, the error is reported, the flat list is kept, and
                            // the method still returns the server's Result rather than
                            // SystemError.
                            try
                            {
                                // Set GroupFID, ParentFID and Items list on each CostCenter
                                resCC = costCenterTree.Build();
                                costCenterList.Clear();
                                costCenterList.AddRange(resCC);
                            }
                            catch (Exception ex)
                            {
                                OnExceptionCatched("TzClientManager.LoadCostCenters", ex);
                            }
                            // End CostCenter.Items

                            // End CostCenterGroup

                            costCenterList.AddRange(projectCC);
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadCostCenters", ex);
                return TzCommandError.SystemError;
            }
        }

        // CostCenter
        public TzCommandError SaveCostCenter(CostCenter costCenter)
        {
            // The command depends on IsProject: projects use SetCostCenter and other centers use
            // SetCostCenterGroup. When methods are present, IsMethod is set to true and the
            // methods are sent as their own table ahead of the cost center table. This method
            // never sets IsMethod to false.
            TzCommandError result = TzCommandError.NoError;
            try
            {
                using (TzQuery readQ = new TzQuery(this, costCenter.IsProject ? TzCommand.SetCostCenter : TzCommand.SetCostCenterGroup))
                {
                    if (costCenter.Methods != null && costCenter.Methods.Count > 0)
                    {
                        costCenter.IsMethod = true;

                        // add methods to query DS
                        // add method from CostCenter to CostCenterMethod's TzDataTable
                        var tableCostCenterMethod = new TzDataTable(TzTable.CostCenterMethod);
                        foreach (var m in costCenter.Methods)
                        {
                            tableCostCenterMethod.Rows.Add(m);
                        }

                        // set dataTable name to DS
                        // and add CostCenterMethods' DataTable to query dataset
                        readQ.DS.Tables.Add(tableCostCenterMethod.Export());
                    }

                    // add cc to query DS
                    readQ.DS.Tables.Add(costCenter.ExportToDataTable());

                    using (var readQuery = this.ProcessQuery(readQ))
                    {
                        result = readQuery.Result;
                        if (result == TzCommandError.NoError)
                        {
                            // refresh from DS
                            // get tables that contain costCenter row and costCenterMethod rows
                            var tableCostCenters = new TzDataTable(TzTable.CostCenters, readQuery.DS);
                            var tableCostCenterMethods = new TzDataTable(TzTable.CostCenterMethod, readQuery.DS);

                            // refresh costCenter object, reset and import data from DS
                            costCenter.Reset();
                            // The object is reset and refilled from row 0 of the reply, so values
                            // the server assigned replace the ones sent.
                            costCenter.Import(tableCostCenters.Rows[0]);

                            // The cache is matched by Code. ToDictionary throws if two cached
                            // centers share a Code, and the method then returns SystemError. An
                            // existing entry is updated in place, so references held elsewhere see
                            // the new values; a new code is added.
                            lock (costCenterCache)
                            {
                                // update cost center cache
                                var dictCode = costCenterCache.ToDictionary(i => i.Code, i => i);
                                if (dictCode.ContainsKey(costCenter.Code))
                                {
                                    var existingCC = dictCode[costCenter.Code];
                                    if (!costCenter.Equals(existingCC))
                                    {
                                        existingCC.Import(costCenter);
                                    }
                                }
                                else
                                {
                                    costCenterCache.Add(costCenter);
                                    dictCode.Add(costCenter.Code, costCenter);
                                }
                            }

                            // import CostCenter's methods from DS
                            foreach (TzDataRow r in tableCostCenterMethods.Rows)
                            {
                                var ccm = new CostCenterMethod();
                                ccm.Import(r);
                                costCenter.Methods.Add(ccm);
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveCostCenter", ex);
                return TzCommandError.SystemError;
            }
        }

        public TzCommandError LoadCurrencies()
        {
            List<Currency> currencyList;

            TzCommandError result = LoadCurrencies(out currencyList);

            lock (currencyCache)
            {
                currencyCache.Clear();
                currencyCache.AddRange(currencyList);
            }

            return result;
        }
        /// <summary>
        /// Loads all currencies together with their daily rates into a fresh out list.
        /// </summary>
        public TzCommandError LoadCurrencies(out List<Currency> currencyList)
        {
            currencyList = new List<Currency>();

            TzCommandError result = TzCommandError.NoError;
            try
            {
                using (TzQuery readQ = new TzQuery(this, TzCommand.GetCurrencies))
                {
                    // The Settings table always requests daily rates, so the reply is expected to
                    // include a "CurrencyRate" table.
                    var dummy = new DataTable("Settings");
                    dummy.Columns.Add("withDailyRates", typeof(Boolean));
                    var dummyRow = dummy.NewRow();
                    dummyRow["withDailyRates"] = true;
                    dummy.Rows.Add(dummyRow);
                    readQ.DS.Tables.Add(dummy);

                    using (TzQuery readQuery = this.ProcessQuery(readQ))
                    {
                        result = readQuery.Result;
                        if (result == TzCommandError.NoError)
                        {
                            DataTable tableCurrs = readQuery.DS.Tables["Currency"];
                            DataTable tableRates = readQuery.DS.Tables["CurrencyRate"];
                            foreach (DataRow r in tableCurrs.Rows)
                            {
                                DradaVel.Currency cRes = new DradaVel.Currency();
                                cRes.Import(r, false);
                                currencyList.Add(cRes);

                                // Rates are picked with a DataTable filter expression built from
                                // the ID. For a currency with ID 7 the expression is "currencyFID
                                // = 7", and each matching row becomes one entry in DailyRates.
                                DataRow[] rates = tableRates.Select("currencyFID = " + cRes.ID);
                                for (int i = 0; i < rates.Length; i++)
                                {
                                    DataRow curRateRow = rates[i];
                                    DradaVel.CurrencyRate curRate = new DradaVel.CurrencyRate();
                                    curRate.Import(curRateRow, false);
                                    cRes.DailyRates.Add(curRate);
                                }
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadCurrencies", ex);
                return TzCommandError.SystemError;
            }
        }

        // Country
        public TzCommandError LoadCountries()
        {
            // On success, countryList and hashCountries are cleared and refilled from the
            // "Country" table, keyed by Code. A repeated Code throws after the clear, leaving both
            // partly filled, and the method returns SystemError. After a server error both
            // collections stay as they were.
            TzCommandError result = TzCommandError.NoError;
            try
            {
                using (TzQuery readQ = new TzQuery(this, TzCommand.GetCountries))
                {
                    using (TzQuery readQuery = this.ProcessQuery(readQ))
                    {
                        result = readQuery.Result;
                        if (result == TzCommandError.NoError)
                        {
                            DataTable tableCountries = readQuery.DS.Tables["Country"];
                            this.countryList.Clear();
                            this.hashCountries.Clear();

                            foreach (DataRow r in tableCountries.Rows)
                            {
                                DradaVel.Country countryRes = new DradaVel.Country();
                                countryRes.Import(r, false);
                                this.countryList.Add(countryRes);
                                this.hashCountries.Add(countryRes.Code, countryRes);
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadCountries", ex);
                return TzCommandError.SystemError;
            }
        }

        /// <summary>
        /// Sends the country and, on success, resets it and imports row 0 of the reply. The cache
        /// is then matched by Code: a cached instance that differs is updated in place, and an
        /// unknown code is added to both the list and the dictionary.
        /// </summary>
        public TzCommandError SaveCountry(DradaVel.Country country)
        {
            TzCommandError result = TzCommandError.NoError;
            try
            {
                using (TzQuery readQ = new TzQuery(TzCommand.SetCountry))
                {
                    DataTable tableCountry = country.ExportToDataTable();
                    readQ.DS.Tables.Add(tableCountry);

                    using (TzQuery readQuery = this.ProcessQuery(readQ))
                    {
                        result = readQuery.Result;
                        if (result == TzCommandError.NoError)
                        {
                            tableCountry = readQuery.DS.Tables["Country"];
                            country.Reset();
                            country.Import(tableCountry.Rows[0], false);

                            if (this.hashCountries.ContainsKey(country.Code))
                            {
                                DradaVel.Country modCountry = this.hashCountries[country.Code];
                                if (!country.Equals(modCountry))
                                {
                                    modCountry.Import(country);
                                }
                            }
                            else
                            {
                                this.countryList.Add(country);
                                this.hashCountries.Add(country.Code, country);   
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveCountry", ex);
                return TzCommandError.SystemError;
            }
        }
        /// <summary>
        /// On success, the cached instance found under the country's Code is removed from both
        /// collections, and the argument is reset. When the code is not cached, only the reset
        /// happens.
        /// </summary>
        public TzCommandError DeleteCountry(DradaVel.Country country)
        {
            TzCommandError result = TzCommandError.NoError;
            try
            {
                using (TzQuery readQ = new TzQuery(TzCommand.DeleteCountry))
                {
                    // The export is narrowed by a filter built from EmptyFilter and CountryID,
                    // unlike SaveCountry, which exports without a filter argument.
                    DataTable tableCountry = country.ExportToDataTable(TzFilter.EmptyFilter | TzCountryFilter.CountryID);
                    readQ.DS.Tables.Add(tableCountry);

                    using (TzQuery readQuery = this.ProcessQuery(readQ))
                    {
                        result = readQuery.Result;
                        if (result == TzCommandError.NoError)
                        {
                            if (this.hashCountries.ContainsKey(country.Code))
                            {
                                DradaVel.Country modCountry = this.hashCountries[country.Code];
                                if (this.countryList.Contains(modCountry))
                                {
                                    this.countryList.Remove(modCountry);
                                }
                                this.hashCountries.Remove(country.Code);
                            }
                            country.Reset();
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.DeleteCountry", ex);
                return TzCommandError.SystemError;
            }
        }

        /// <summary>
        /// On success, interestList and hashInterests are rebuilt from the "Interest" table, keyed
        /// by Name. A repeated name throws after the clear, and the method returns SystemError.
        /// </summary>
        public TzCommandError LoadInterests()
        {
            TzCommandError result = TzCommandError.NoError;
            try
            {
                using (TzQuery readQ = new TzQuery(this, TzCommand.GetInterests))
                {
                    using (TzQuery readQuery = this.ProcessQuery(readQ))
                    {
                        result = readQuery.Result;
                        if (result == TzCommandError.NoError)
                        {
                            DataTable tableInterests = readQuery.DS.Tables["Interest"];
                            this.interestList.Clear();
                            this.hashInterests.Clear();

                            foreach (DataRow r in tableInterests.Rows)
                            {
                                DradaVel.Interest interestRes = new DradaVel.Interest();
                                interestRes.Import(r, false);
                                this.interestList.Add(interestRes);
                                this.hashInterests.Add(interestRes.Name, interestRes);
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadInterests", ex);
                return TzCommandError.SystemError;
            }
        }

        /// <summary>
        /// On success, partnerList and hashPartners are rebuilt from the "Partner" table, keyed by
        /// Name, so two partners with the same name make the load fail with SystemError.
        /// </summary>
        public TzCommandError LoadPartners()
        {
            TzCommandError result = TzCommandError.NoError;
            try
            {
                using (TzQuery readQ = new TzQuery(this, TzCommand.GetPartners))
                {
                    using (TzQuery readQuery = this.ProcessQuery(readQ))
                    {
                        result = readQuery.Result;
                        if (result == TzCommandError.NoError)
                        {
                            DataTable tablePrt = readQuery.DS.Tables["Partner"];
                            this.partnerList.Clear();
                            this.hashPartners.Clear();

                            foreach (DataRow r in tablePrt.Rows)
                            {
                                DradaVel.Partner partnerRes = new DradaVel.Partner();
                                partnerRes.Import(r, false);
                                this.partnerList.Add(partnerRes);
                                this.hashPartners.Add(partnerRes.Name, partnerRes);
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadPartners", ex);
                return TzCommandError.SystemError;
            }
        }

        /// <summary>
        /// On success, depreciationList and hashDepreciation are rebuilt from the "Depreciation"
        /// table, keyed by Name. A repeated name ends the load with SystemError.
        /// </summary>
        public TzCommandError LoadDepreciations()
        {
            TzCommandError result = TzCommandError.NoError;
            try
            {
                using (TzQuery readQ = new TzQuery(this, TzCommand.GetDepreciations))
                {
                    using (TzQuery readQuery = this.ProcessQuery(readQ))
                    {
                        result = readQuery.Result;
                        if (result == TzCommandError.NoError)
                        {
                            DataTable tableDepr = readQuery.DS.Tables["Depreciation"];
                            this.depreciationList.Clear();
                            this.hashDepreciation.Clear();

                            foreach (DataRow r in tableDepr.Rows)
                            {
                                DradaVel.Depreciation deprRes = new DradaVel.Depreciation();
                                deprRes.Import(r, false);
                                this.depreciationList.Add(deprRes);
                                this.hashDepreciation.Add(deprRes.Name, deprRes);
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadDepreciations", ex);
                return TzCommandError.SystemError;
            }
        }

        /// <summary>
        /// On success, languageList and hashLanguages are rebuilt from the "Language" table, keyed
        /// by Code. A repeated code throws after the clear, and the method returns SystemError.
        /// </summary>
        public TzCommandError LoadLanguages()
        {
            TzCommandError result = TzCommandError.NoError;
            try
            {
                using (TzQuery readQ = new TzQuery(this, TzCommand.GetLanguages))
                {
                    using (TzQuery readQuery = this.ProcessQuery(readQ))
                    {
                        result = readQuery.Result;
                        if (result == TzCommandError.NoError)
                        {
                            DataTable tableLanguages = readQuery.DS.Tables["Language"];
                            this.languageList.Clear();
                            this.hashLanguages.Clear();

                            foreach (DataRow r in tableLanguages.Rows)
                            {
                                DradaVel.Language languageRes = new DradaVel.Language();
                                languageRes.Import(r, false);
                                this.languageList.Add(languageRes);
                                this.hashLanguages.Add(languageRes.Code, languageRes);
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadLanguages", ex);
                return TzCommandError.SystemError;
            }
        }
    }
}
