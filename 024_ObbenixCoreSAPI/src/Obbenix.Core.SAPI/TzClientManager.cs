/*
 * Fetches a client's reference data from the server and keeps it in the manager's in-memory lists,
 * lookups and account cache. Each method wraps one TzCommand in a TzQuery, adds any request tables
 * to its DataSet and sends it with ProcessQuery. When the reply's Result is OK, the method
 * rebuilds or patches the matching list and keyed dictionary from the reply tables. Save and
 * delete methods also update the object the caller passed in. An exception goes to
 * OnExceptionCatched and becomes INTERNAL_API_EXCEPTION, so callers get error codes rather than
 * exceptions. Accounts work differently: they live in accCache, keyed by client and balance
 * settings, rather than in a list-and-dictionary pair.
 */
namespace PelvaTor {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using DradaVel;
    using DradaVel.DataCache;
    using ObbenixCache = DradaVel.DataCache.ObbenixCache;
    using IxtaVik;

    public partial class TzClientManager : TzBaseClientManager, DradaVel.IClientQueryManager {
        /// <summary>
        /// Fills the caller's list with the chart of accounts for a client. It loads from the
        /// server only on a cache miss or when refresh is true. The returned code is the load's
        /// result, or OK when the cache already held the data. The list is cleared and refilled
        /// from accCache even when the load fails.
        /// </summary>
        public TzCommandError GetAccounts(DataRowList<Account> list, int clientFID = -1, bool refresh = false) {
            TzCommandError err = TzCommandError.OK;
            // A clientFID of -1 means the manager's current client; any other value is looked up
            // as given.
            ObbenixCache.ClientKey clientKey = new ObbenixCache.ClientKey(clientFID == -1 ? this.client.ID : clientFID);
            Client client = this.FindClient(clientKey.clientID);
            IFiscalYear fy = client.FiscalYear;
            // For the current client, the manager's own fiscalYear field takes precedence over the
            // one stored on the Client object. Clients are matched by GUID, not by object
            // reference.
            if (client.GUID == this.client.GUID) {
                fy = this.fiscalYear;
            }
            // The mirrors flag is passed negated. LoadAccountsByDates builds its key the same way,
            // so both methods address the same cache entries for equal dates.
            ObbenixCache.BalanceKey balanceKey = new ObbenixCache.BalanceKey(fy.DateFrom, fy.DateUntil, this.defLoadCOAMonthsBalance, this.defLoadCOAPlainBalance, !this.defLoadCOAMirrorsBalance);
            // With refresh set, the load runs even on a cache hit.
            if (this.accCache.GetData(clientKey, balanceKey) == null || refresh) {
                err = this.LoadAccountsCore(clientKey, balanceKey);
            }
            Account[] list1 = this.accCache.FindData<Account>(clientKey, balanceKey);
            // The caller's list is replaced, not merged. Anything it held before is dropped.
            list.Clear();
            list.AddRange(list1);
            return err;
        }

        /// <summary>
        /// Loads accounts for an explicit date range into accCache. Unlike GetAccounts, there is no
        /// refresh option: an existing entry for the same key is left as is and OK is returned.
        /// </summary>
        public TzCommandError LoadAccountsByDates(DateTime dateFrom, DateTime dateUntil, int clientFID = -1) {
            var clientKey = new ObbenixCache.ClientKey(clientFID == -1 ? this.client.ID : clientFID);
            var balanceKey = new ObbenixCache.BalanceKey(dateFrom, dateUntil, this.defLoadCOAMonthsBalance, this.defLoadCOAPlainBalance, !this.defLoadCOAMirrorsBalance);
            // The key is recorded before the cache check. lastAccountKey therefore reflects the
            // most recent request, whether it hit the cache, loaded, or failed.
            lastAccountKey = balanceKey;
            if (this.accCache.GetData(clientKey, balanceKey) == null) {
                return this.LoadAccountsCore(clientKey, balanceKey);
            }
            return TzCommandError.OK;
        }

        /// <summary>
        /// Loads accounts for the client's stored fiscal year. It forwards client.ID, the value
        /// FindClient resolved, rather than the raw argument.
        /// </summary>
        public TzCommandError LoadAccounts(int clientFID = -1) {
            Client client = this.FindClient(clientFID);
            return this.LoadAccountsByDates(client.FiscalYear.DateFrom, client.FiscalYear.DateUntil, client.ID);
        }

        /// <summary>
        /// Resolves the client by name. FindClientByName reports through msg, and any value other
        /// than "OK" yields INVALID_INPUT_PARAMETR without the client being read.
        /// </summary>
        public TzCommandError LoadAccountsByClient(string clientName) {
            string msg;
            Client client = this.FindClientByName(clientName, out msg);
            // The client is only dereferenced when msg is "OK", because the conditional evaluates
            // just one branch.
            return msg != "OK" ? TzCommandError.INVALID_INPUT_PARAMETR : this.LoadAccountsByDates(client.FiscalYear.DateFrom, client.FiscalYear.DateUntil, client.ID);
        }

        /// <summary>
        /// Creates an account on the server under parentCode. The request carries three tables: the
        /// account, its chart tree node, and a one-row Settings table. On OK the first reply row of
        /// "Account" and of "CoaTreeView" is imported back into the same objects. accCache is not
        /// touched, so cached account lists see the new account only after a reload.
        /// </summary>
        public TzCommandError NewAccount(Account account, string parentCode) {
            TzCommandError err = TzCommandError.OK;
            try {
                // Code and Name are copied into the tree node before either export, so both
                // request tables carry matching values.
                account.COATreeView.Code = account.Code;
                account.COATreeView.Name = account.Name;
                using (TzQuery q = new TzQuery(this, TzCommand.CMD_ACCOUNT_NEW)) {
                    q.DS.Tables.Add(account.ExportToDataTable());
                    // The cast uses 'as'. If COATreeView is some other type, the result is null
                    // and the call throws; the outer catch turns that into INTERNAL_API_EXCEPTION.
                    q.DS.Tables.Add((account.COATreeView as COATreeView).ExportToDataTable());
                    // The parent code travels as a single-column, single-row "Settings" table, not
                    // as a field of the account table.
                    var dt = new DataTable("Settings");
                    dt.Columns.Add("parentCode", typeof(string));
                    var dr = dt.NewRow();
                    dr["parentCode"] = parentCode;
                    dt.Rows.Add(dr);
                    q.DS.Tables.Add(dt);
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            DataTable dt1 = r.DS.Tables["Account"];
                            // Rows[0] requires at least one reply row. An empty table throws, and
                            // the outer catch reports INTERNAL_API_EXCEPTION even though the
                            // server answered OK.
                            account.Import(dt1.Rows[0], false);
                            DataTable dt2 = r.DS.Tables["CoaTreeView"];
                            (account.COATreeView as COATreeView).Import(dt2.Rows[0], false);
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.NewAccount", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Sends a one-row "Account" table holding only the account ID and the two starting
        /// amounts. After an OK reply, the account's balances are refreshed from the manager's own
        /// lookup, not from the reply DataSet.
        /// </summary>
        public TzCommandError SetAccountStartingBalance(Account account, decimal startingBalance, decimal startingBalanceFC) {
            TzCommandError err = TzCommandError.OK;
            try {
                account.COATreeView.Code = account.Code;
                account.COATreeView.Name = account.Name;
                using (TzQuery q = new TzQuery(this, TzCommand.CMD_ACCOUNT_STARTING_BALANCE)) {
                    // Tables.Add(string) creates the named table and adds it in one step, so the
                    // columns added next belong to the table already in the request.
                    DataTable dt = q.DS.Tables.Add("Account");
                    dt.Columns.Add("accountID", typeof(int));
                    dt.Columns.Add("startingBalance", typeof(decimal));
                    dt.Columns.Add("startingBalanceFC", typeof(decimal));
                    var dr = dt.NewRow();
                    dr["accountID"] = account.ID;
                    dr["startingBalance"] = startingBalance;
                    dr["startingBalanceFC"] = startingBalanceFC;
                    dt.Rows.Add(dr);
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            // FindAccount looks the account up by Code. The four balance fields
                            // are copied from that result onto the caller's object. If the lookup
                            // yields null, the copy throws and the method returns
                            // INTERNAL_API_EXCEPTION.
                            var a = this.FindAccount(account.Code);
                            account.Balance = a.Balance;
                            account.BalanceFC = a.BalanceFC;
                            account.StartingBalance = a.StartingBalance;
                            account.StartingBalanceFC = a.StartingBalanceFC;
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.SetAccountStartingBalance", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Rebuilds costCenterList and hashCostCenters from one reply that carries cost centers and
        /// their methods. Non-project items are linked to their group and parent and then nested by
        /// TreeBuilder; projects are kept flat and appended last. If TreeBuilder fails, the error
        /// is logged, the flat non-project list stays in place, and err still reports the server's
        /// result.
        /// </summary>
        public TzCommandError LoadCostCenters() {
            TzCommandError err = TzCommandError.OK;
            try {
                using (TzQuery q = new TzQuery(this, TzCommand.CMD_CC_TREEITEM_GET)) {
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            var ccTable = new TzDataTable(TzTable.CostCenter, r.DS);
                            var ccmTable = new TzDataTable(TzTable.CostCenterMethod, r.DS);
                            // The caches are cleared only after an OK reply. A failed request
                            // leaves the previous contents intact.
                            this.costCenterList.Clear();
                            this.hashCostCenters.Clear();
                            // hashInt indexes every row by ID, projects included, so Group and
                            // Parent lookups below can find any row from this reply.
                            var hashInt = new Dictionary<Int32, CostCenter>();
                            var projects = new List<CostCenter>();
                            foreach (TzDataRow row in ccTable.Rows) {
                                CostCenter item = new CostCenter();
                                item.Import(row);
                                // Dictionary.Add throws on a duplicate Code or ID. That aborts the
                                // whole load into the outer catch with the caches already cleared
                                // and only partly refilled.
                                this.hashCostCenters.Add(item.Code, item);
                                hashInt.Add(item.ID, item);
                                if (item.IsProject) {
                                    projects.Add(item);
                                } else {
                                    this.costCenterList.Add(item);
                                }

                                // Every method row is scanned for every cost center. The cost
                                // grows with centers × methods, and a method row attaches to each
                                // center whose ID matches costCenterMasterFID.
                                foreach (TzDataRow rowm in ccmTable.Rows) {
                                    if (rowm[TzCostCenterMethodFilter.costCenterMasterFID].IntValue == item.ID) {
                                        var m = new CostCenterMethod();
                                        m.Import(rowm);
                                        item.Methods.Add(m);
                                    }
                                }
                            }

                            // Only non-project items reach this loop, because projects were kept
                            // out of costCenterList.
                            foreach (CostCenter item in this.costCenterList) {
                                // Only group rows get an Items list. The add-child delegate passed
                                // to TreeBuilder writes into x.Items, so it depends on this list
                                // existing.
                                if (item[TzCostCenterFilter.isGroup].BooleanValue) {
                                    item.Items = new DataRowList<CostCenter>();
                                }
                                Int32 groupID = item[TzCostCenterFilter.groupFID].IntValue;
                                // A groupFID with no matching ID, such as 0, leaves Group as it
                                // was. Example: groupFID 12 with a row of ID 12 links to that row.
                                if (hashInt.ContainsKey(groupID)) {
                                    item.Group = hashInt[groupID];
                                }
                                Int32 parentID = item[TzCostCenterFilter.parentFID].IntValue;
                                if (hashInt.ContainsKey(parentID)) {
                                    item.Parent = hashInt[parentID];
                                }
                            }

                            // The source delegate reads costCenterList when Build runs, not when
                            // the builder is constructed.
                            var treeBuilder = new TreeBuilder<CostCenter>(
                                () => {
                                    return this.costCenterList;
                                },
                                x => x.ID,
                                x => x[TzCostCenterFilter.isGroup].BooleanValue,
                                x => x[TzCostCenterFilter.groupFID].IntValue,
                                x => x[TzCostCenterFilter.parentFID].IntValue,
                                (x, y) => {
                                    x.Items.Add(y);
                                });
                            List<CostCenter> ccList = null;
                            try {
                                ccList = treeBuilder.Build();
                                // The list is cleared only after Build returns. Clearing first
                                // would hand the builder an empty source. On an exception the flat
                                // list survives.
                                this.costCenterList.Clear();
                                this.costCenterList.AddRange(ccList);
                            } catch (Exception EX) {
                                this.OnExceptionCatched("TzClientManager.LoadCostCenters", EX);
                            }
                            // Projects are appended outside the inner try, so they are present
                            // whether or not tree building succeeded.
                            this.costCenterList.AddRange(projects);
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.LoadCostCenters", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Saves a cost center or a project; the command is chosen by IsProject. The object is then
        /// rebuilt from the first reply row and merged into the cache by Code. Method rows from the
        /// reply are appended to the passed object's Methods.
        /// </summary>
        public TzCommandError SaveCostCenter(CostCenter costCenter) {
            TzCommandError err = TzCommandError.OK;
            try {
                using (TzQuery q = new TzQuery(this, costCenter.IsProject ? TzCommand.CMD_PROJECT_SET : TzCommand.CMD_CC_TREEITEM_SAVE)) {
                    // Methods may be null. In that case, and when the list is empty, no method
                    // table is sent and IsMethod is not changed.
                    if (costCenter.Methods != null && costCenter.Methods.Count > 0) {
                        // IsMethod is set before ExportToDataTable runs below, so the exported
                        // cost-center row is produced after the flag changes.
                        costCenter.IsMethod = true;
                        TzDataTable dt = new TzDataTable(TzTable.CostCenterMethod);
                        foreach (CostCenterMethod m in costCenter.Methods) {
                            dt.Rows.Add(m);
                        }
                        q.DS.Tables.Add(dt.Export());
                    }
                    q.DS.Tables.Add(costCenter.ExportToDataTable());
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            var ccTable = new TzDataTable(TzTable.CostCenter, r.DS);
                            var ccmTable = new TzDataTable(TzTable.CostCenterMethod, r.DS);
                            // Reset followed by Import rebuilds the object from the server's first
                            // returned row, replacing what the caller had set.
                            costCenter.Reset();
                            costCenter.Import(ccTable.Rows[0]);
                            // The lookup uses the code as returned by the server, read after the
                            // import above.
                            if (this.hashCostCenters.ContainsKey(costCenter.Code)) {
                                CostCenter item = this.hashCostCenters[costCenter.Code];
                                // An existing cached instance keeps its identity: its fields are
                                // overwritten from the saved object, so references held by
                                // costCenterList stay valid. No import happens when the two
                                // already compare equal.
                                if (!costCenter.Equals(item)) {
                                    item.Import(costCenter);
                                }
                            } else {
                                // A new cost center is appended to the top level of
                                // costCenterList. It is not placed into any group's Items.
                                this.costCenterList.Add(costCenter);
                                this.hashCostCenters.Add(costCenter.Code, costCenter);
                            }
                            foreach (TzDataRow rowm in ccmTable.Rows) {
                                var m = new CostCenterMethod();
                                m.Import(rowm);
                                costCenter.Methods.Add(m);
                            }
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.SaveCostCenter", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Loads currencies with their daily rates. The Settings row sets withDailyRates to true,
        /// and the reply must contain both "Currency" and "CurrencyRate" tables. Each currency gets
        /// the rate rows whose currencyFID equals its ID.
        /// </summary>
        public TzCommandError LoadCurrencies() {
            TzCommandError err = TzCommandError.OK;
            try {
                using (TzQuery q = new TzQuery(this, TzCommand.CMD_CURRENCY_GET)) {
                    var dt = new DataTable("Settings");
                    dt.Columns.Add("withDailyRates", typeof(bool));
                    var dr = dt.NewRow();
                    dr["withDailyRates"] = true;
                    dt.Rows.Add(dr);
                    q.DS.Tables.Add(dt);
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            DataTable dt1 = r.DS.Tables["Currency"]; DataTable dt2 = r.DS.Tables["CurrencyRate"];
                            this.currencyList.Clear();
                            // hashCurrencies is keyed by IsoCode. A duplicate code makes Add
                            // throw, and the load ends as INTERNAL_API_EXCEPTION with the caches
                            // partly filled.
                            this.hashCurrencies.Clear();
                            foreach (DataRow row in dt1.Rows) {
                                var cur = new Currency();
                                cur.Import(row, false);
                                this.currencyList.Add(cur);
                                this.hashCurrencies.Add(cur.IsoCode, cur);
                                // The filter is built per currency with DataTable.Select syntax.
                                // Example: ID 7 gives "currencyFID = 7".
                                foreach (DataRow rowr in dt2.Select("currencyFID = " + cur.ID)) {
                                    var cr = new CurrencyRate();
                                    cr.Import(rowr, false);
                                    cur.DailyRates.Add(cr);
                                }
                            }
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.LoadCurrencies", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Rebuilds countryList and hashCountries from the "Country" reply table, keyed by Code.
        /// The old contents are cleared only after an OK reply.
        /// </summary>
        public TzCommandError LoadCountries() {
            TzCommandError err = TzCommandError.OK;
            try {
                using (TzQuery q = new TzQuery(this, TzCommand.CMD_COUNTRY_GET)) {
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            DataTable dt1 = r.DS.Tables["Country"];
                            this.countryList.Clear();
                            this.hashCountries.Clear();
                            foreach (DataRow row in dt1.Rows) {
                                var cou = new Country();
                                cou.Import(row, false);
                                this.countryList.Add(cou);
                                // A duplicate Code throws here, leaving the caches partly filled.
                                this.hashCountries.Add(cou.Code, cou);
                            }
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.LoadCountries", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Rebuilds the interest list and lookup from the "Interest" table. Entries are keyed by
        /// Name, so two rows with the same name make the load fail.
        /// </summary>
        public TzCommandError LoadInterests() {
            TzCommandError err = TzCommandError.OK;
            try {
                using (TzQuery q = new TzQuery(this, TzCommand.CMD_INTEREST_GET)) {
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            DataTable dt1 = r.DS.Tables["Interest"];
                            this.interestList.Clear();
                            this.hashInterests.Clear();
                            foreach (DataRow row in dt1.Rows) {
                                var i = new Interest();
                                i.Import(row, false);
                                this.interestList.Add(i);
                                this.hashInterests.Add(i.Name, i);
                            }
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.LoadInterests", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Rebuilds the partner list and lookup from the "Partner" table, keyed by Name. A
        /// duplicate name throws inside the loop and is reported as INTERNAL_API_EXCEPTION.
        /// </summary>
        public TzCommandError LoadPartners() {
            TzCommandError err = TzCommandError.OK;
            try {
                using (TzQuery q = new TzQuery(this, TzCommand.CMD_PARTNER_GET)) {
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            DataTable dt1 = r.DS.Tables["Partner"];
                            this.partnerList.Clear();
                            this.hashPartners.Clear();
                            foreach (DataRow row in dt1.Rows) {
                                var p = new Partner();
                                p.Import(row, false);
                                this.partnerList.Add(p);
                                this.hashPartners.Add(p.Name, p);
                            }
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.LoadPartners", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Rebuilds the depreciation list and lookup from the "Depreciation" table, keyed by Name.
        /// The existing entries survive a non-OK reply.
        /// </summary>
        public TzCommandError LoadDepreciations() {
            TzCommandError err = TzCommandError.OK;
            try {
                using (TzQuery q = new TzQuery(this, TzCommand.CMD_DEPRECIATION_GET)) {
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            DataTable dt1 = r.DS.Tables["Depreciation"];
                            this.depreciationList.Clear();
                            this.hashDepreciation.Clear();
                            foreach (DataRow row in dt1.Rows) {
                                var d = new Depreciation();
                                d.Import(row, false);
                                this.depreciationList.Add(d);
                                this.hashDepreciation.Add(d.Name, d);
                            }
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.LoadDepreciations", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Rebuilds the language list and lookup from the "Language" table, keyed by Code.
        /// </summary>
        public TzCommandError LoadLanguages() {
            TzCommandError err = TzCommandError.OK;
            try {
                using (TzQuery q = new TzQuery(this, TzCommand.CMD_LANGUAGE_GET)) {
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            DataTable dt1 = r.DS.Tables["Language"];
                            this.languageList.Clear();
                            this.hashLanguages.Clear();
                            foreach (DataRow row in dt1.Rows) {
                                var l = new Language();
                                l.Import(row, false);
                                this.languageList.Add(l);
                                this.hashLanguages.Add(l.Code, l);
                            }
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.LoadLanguages", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Rebuilds the bank list and lookup from the "Bank" table, keyed by Code. SaveBank and
        /// DeleteBank rely on the same key.
        /// </summary>
        public TzCommandError LoadBanks() {
            TzCommandError err = TzCommandError.OK;
            try {
                using (TzQuery q = new TzQuery(this, TzCommand.CMD_BANK_GET)) {
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            DataTable dt1 = r.DS.Tables["Bank"];
                            this.bankList.Clear();
                            this.hashBanks.Clear();
                            foreach (DataRow row in dt1.Rows) {
                                var b = new Bank();
                                b.Import(row, false);
                                this.bankList.Add(b);
                                this.hashBanks.Add(b.Code, b);
                            }
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.LoadBanks", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Rebuilds only budgetList from the "Budget" table. There is no keyed lookup, so duplicate
        /// rows are kept as separate entries.
        /// </summary>
        public TzCommandError LoadBudgets() {
            TzCommandError err = TzCommandError.OK;
            try {
                using (TzQuery q = new TzQuery(this, TzCommand.CMD_BUDGET_GET)) {
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            DataTable dt1 = r.DS.Tables["Budget"];
                            this.budgetList.Clear();
                            foreach (DataRow row in dt1.Rows) {
                                var b = new Budget();
                                b.Import(row, false);
                                this.budgetList.Add(b);
                            }
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.LoadBudgets", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Rebuilds the bank account list and lookup from the "BankAccount" table, keyed by Name.
        /// SaveBankAccount and DeleteBankAccount use the same key.
        /// </summary>
        public TzCommandError LoadBankAccounts() {
            TzCommandError err = TzCommandError.OK;
            try {
                using (TzQuery q = new TzQuery(this, TzCommand.CMD_BANKACCOUNT_GET)) {
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            DataTable dt1 = r.DS.Tables["BankAccount"];
                            this.bankAccountList.Clear();
                            this.hashBankAccounts.Clear();
                            foreach (DataRow row in dt1.Rows) {
                                var ba = new BankAccount();
                                ba.Import(row, false);
                                this.bankAccountList.Add(ba);
                                this.hashBankAccounts.Add(ba.Name, ba);
                            }
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.LoadBankAccounts", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Saves a bank account and reloads it from the first row of the reply's "BankAccount"
        /// table. The saved object is then merged into the cache by Name: an existing entry is
        /// updated in place, otherwise the object itself is added.
        /// </summary>
        public TzCommandError SaveBankAccount(BankAccount bankAccount) {
            TzCommandError err = TzCommandError.OK;
            try {
                using (TzQuery q = new TzQuery(this, TzCommand.CMD_BANKACCOUNT_SAVE)) {
                    DataTable dt = bankAccount.ExportToDataTable();
                    q.DS.Tables.Add(dt);
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            dt = r.DS.Tables["BankAccount"];
                            bankAccount.Reset();
                            bankAccount.Import(dt.Rows[0], false);
                            // The name used here is the one returned by the server after the
                            // import, not the one the caller sent.
                            if (this.hashBankAccounts.ContainsKey(bankAccount.Name)) {
                                BankAccount item = this.hashBankAccounts[bankAccount.Name];
                                // When the cached instance differs, it takes the saved values, so
                                // existing references to it see the update.
                                if (!bankAccount.Equals(item)) {
                                    item.Import(bankAccount);
                                }
                            } else {
                                this.bankAccountList.Add(bankAccount);
                                this.hashBankAccounts.Add(bankAccount.Name, bankAccount);
                            }
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.SaveBankAccount", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Deletes a bank account on the server. After an OK reply it drops the cached entry found
        /// by Name and resets the caller's object. A non-OK reply changes nothing locally.
        /// </summary>
        public TzCommandError DeleteBankAccount(BankAccount bankAccount) {
            TzCommandError err = TzCommandError.OK;
            try {
                using (TzQuery q = new TzQuery(this, TzCommand.CMD_BANKACCOUNT_DEL)) {
                    // The filter limits the exported table to the bankAccountID column, so only
                    // the identifier is sent.
                    DataTable dt = bankAccount.ExportToDataTable(TzFilter.EmptyFilter | TzBankAccountFilter.bankAccountID);
                    q.DS.Tables.Add(dt);
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            if (this.hashBankAccounts.ContainsKey(bankAccount.Name)) {
                                // The list removal targets the cached instance found by name,
                                // which may be a different object from the argument.
                                BankAccount item = this.hashBankAccounts[bankAccount.Name];
                                if (this.bankAccountList.Contains(item)) {
                                    this.bankAccountList.Remove(item);
                                }
                                this.hashBankAccounts.Remove(bankAccount.Name);
                            }
                            // Reset runs after an OK reply even when no cached entry matched the
                            // name.
                            bankAccount.Reset();
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.DeleteBankAccount", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Saves a bank and reloads it from the first row of the reply's "Bank" table. The result
        /// is merged into the cache by Code: an existing entry is updated in place, otherwise the
        /// passed object is added to both the list and the lookup.
        /// </summary>
        public TzCommandError SaveBank(Bank bank) {
            TzCommandError err = TzCommandError.OK;
            try {
                using (TzQuery q = new TzQuery(this, TzCommand.CMD_BANK_SAVE)) {
                    DataTable dt = bank.ExportToDataTable();
                    q.DS.Tables.Add(dt);
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            dt = r.DS.Tables["Bank"];
                            bank.Reset();
                            bank.Import(dt.Rows[0], false);
                            if (this.hashBanks.ContainsKey(bank.Code)) {
                                Bank item = this.hashBanks[bank.Code];
                                if (!bank.Equals(item)) {
                                    item.Import(bank);
                                }
                            } else {
                                this.bankList.Add(bank);
                                this.hashBanks.Add(bank.Code, bank);
                            }
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.SaveBank", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Deletes a bank by sending only its bankID. After an OK reply the cached instance found
        /// by Code is removed from the list and the lookup, and the passed object is reset.
        /// </summary>
        public TzCommandError DeleteBank(Bank bank) {
            TzCommandError err = TzCommandError.OK;
            try {
                using (TzQuery q = new TzQuery(this, TzCommand.CMD_BANK_DEL)) {
                    DataTable dt = bank.ExportToDataTable(TzFilter.EmptyFilter | TzBankFilter.bankID);
                    q.DS.Tables.Add(dt);
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            if (this.hashBanks.ContainsKey(bank.Code)) {
                                Bank item = this.hashBanks[bank.Code];
                                if (this.bankList.Contains(item)) {
                                    this.bankList.Remove(item);
                                }
                                this.hashBanks.Remove(bank.Code);
                            }
                            bank.Reset();
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.DeleteBank", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Rebuilds the number range list and lookup from the "NumRange" table, keyed by Code. A
        /// duplicate code throws during the loop.
        /// </summary>
        public TzCommandError LoadNumRanges() {
            TzCommandError err = TzCommandError.OK;
            try {
                using (TzQuery q = new TzQuery(this, TzCommand.CMD_NUMRANGE_GET)) {
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            DataTable dt1 = r.DS.Tables["NumRange"];
                            this.numRangeList.Clear();
                            this.hashNumRanges.Clear();
                            foreach (DataRow row in dt1.Rows) {
                                var c = new NumRange();
                                c.Import(row, false);
                                this.numRangeList.Add(c);
                                this.hashNumRanges.Add(c.Code, c);
                            }
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.LoadNumRanges", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Loads payment terms from the "PayTerm" table and attaches each term's detail rows from
        /// "PayTermDetail". Terms are keyed by Code.
        /// </summary>
        public TzCommandError LoadPayTerms() {
            TzCommandError err = TzCommandError.OK;
            try {
                // The detail column name is taken from the attribute provider's short name rather
                // than written literally, so the Select filter matches the reply's column naming.
                // It is computed once, before the request.
                var filter = TzAttributProvider.GetShortName(TzPayTermDetailFilter.payTermFID);
                using (TzQuery q = new TzQuery(this, TzCommand.CMD_PAYTERM_GET)) {
                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;
                        if (err == TzCommandError.OK) {
                            DataTable dt1 = r.DS.Tables["PayTerm"]; DataTable dt2 = r.DS.Tables["PayTermDetail"];
                            this.payTermList.Clear();
                            this.hashPayTerms.Clear();
                            foreach (DataRow row in dt1.Rows) {
                                var pt = new PayTerm();
                                pt.Import(row, false);
                                this.payTermList.Add(pt);
                                this.hashPayTerms.Add(pt.Code, pt);
                                // Example: with pt.ID 3 the filter is "<short name> = 3". The
                                // empty sort string keeps Select's default row order.
                                foreach (DataRow rowtd in dt2.Select(filter + " = " + pt.ID, "")) {
                                    var ptd = new PayTermDetail();
                                    ptd.Import(rowtd, false);
                                    pt.Details.Add(ptd);
                                }
                            }
                        }
                    }
                }
                return err;
            } catch (Exception ex) {
                this.OnExceptionCatched("TzClientManager.LoadPayTerms", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }
    }
}
