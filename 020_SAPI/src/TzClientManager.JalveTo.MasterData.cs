/*
 * Loads and saves reference data for the client manager: accounts per client and balance period,
 * cost centers and projects, currencies with daily rates, countries, interests, partners,
 * depreciations, languages, banks, budgets, bank accounts, number ranges and pay terms. The
 * methods that build queries follow one pattern. They create a TzQuery for a TzCommand, attach
 * request DataTables to query.DS and run ProcessQuery, and they act on the reply only when
 * result.Result is NoError. Load methods rebuild a shared list field and, for most types, a lookup
 * field keyed by Code, Name or IsoCode. Save methods import the server's returned row back into
 * the caller's object and reconcile it with that lookup. Accounts instead go through accCache,
 * keyed by client and balance period, and are fetched from the server only on a cache miss.
 */
namespace JalveTo
{
    using System;
    using System.Collections.Generic;
    using System.Resources;
    using System.Windows.Forms;
    using DradaVel;
    using DradaVel.DataCache;
    using IxtaVik;

    public partial class TzClientManager : TzBaseClientManager, IClientQueryManager, IQueryManager
    {
        /// <summary>
        /// Returns a fresh list of the accounts held in accCache for one client and its fiscal-year
        /// period, filling the cache first through LoadAccountsCore when that client and period
        /// pair has no entry yet.
        /// </summary>
        public DataRowList<Account> GetAccounts(int clientFID = -1)
        {
            // A clientFID of -1 selects the currently open client (client.ID); any other value is
            // used as the client ID as given.
            ObbenixCache.ClientKey key = new ObbenixCache.ClientKey(clientFID == -1 ? client.ID : clientFID);
            Client foundClient = FindClient(key.clientID);
            // The found client's own fiscal year is the default period; the manager's fiscalYear
            // field replaces it below when the found client is the open one.
            IFiscalYear clientFiscalYear = foundClient.FiscalYear;
            // Clients are compared by GUID rather than by reference, so a separately loaded Client
            // object for the open client still picks up the manager's current fiscalYear.
            if (foundClient.GUID == client.GUID)
            {
                clientFiscalYear = fiscalYear;
            }
            // The balance key combines the period dates with the three default load flags, the
            // mirrors flag negated. LoadAccountsByDates builds its key the same way, so both
            // methods hit the same cache entry for the same client and dates.
            ObbenixCache.BalanceKey balanceKey = new ObbenixCache.BalanceKey(clientFiscalYear.DateFrom, clientFiscalYear.DateUntil, defLoadCOAMonthsBalance, defLoadCOAPlainBalance, !defLoadCOAMirrorsBalance);
            // The TzCommandError returned by LoadAccountsCore is not inspected here; the list
            // below is built from whatever FindData then returns for the key pair.
            if (accCache.GetData(key, balanceKey) == null)
            {
                LoadAccountsCore(key, balanceKey);
            }
            // A new DataRowList is built on each call, so adding to or removing from the returned
            // list leaves the cache's own collection unchanged, though the Account objects
            // themselves are the cached ones.
            DataRowList<Account> list = new DataRowList<Account>();
            Account[] collection = accCache.FindData<Account>(key, balanceKey);
            list.AddRange(collection);
            return list;
        }

        /// <summary>
        /// Makes sure accounts for the given client and date range are in accCache, loading them
        /// only on a miss; a hit returns NoError without any server call.
        /// </summary>
        public TzCommandError LoadAccountsByDates(DateTime dateFrom, DateTime dateUntil, int clientFID = -1)
        {
            ObbenixCache.ClientKey key = new ObbenixCache.ClientKey(clientFID == -1 ? client.ID : clientFID);
            ObbenixCache.BalanceKey balanceKey = new ObbenixCache.BalanceKey(dateFrom, dateUntil, defLoadCOAMonthsBalance, defLoadCOAPlainBalance, !defLoadCOAMirrorsBalance);
            // lastAccountKey is recorded before the cache check, so it reflects the most recent
            // request even when no load happens.
            lastAccountKey = balanceKey;
            if (accCache.GetData(key, balanceKey) == null)
            {
                // On a miss the result of LoadAccountsCore becomes this method's result, so server
                // errors reach the caller here, unlike in GetAccounts.
                return LoadAccountsCore(key, balanceKey);
            }
            return TzCommandError.NoError;
        }

        /// <summary>
        /// Loads accounts for a client's whole fiscal year. The local variable client hides the
        /// field of the same name for the rest of the method.
        /// </summary>
        public TzCommandError LoadAccounts(int clientFID = -1)
        {
            // clientFID is handed to FindClient unchanged, including -1; unlike GetAccounts, this
            // method does not translate -1 to client.ID itself.
            Client client = FindClient(clientFID);
            // The resolved client.ID is passed on, so LoadAccountsByDates never sees -1 from this
            // path.
            return LoadAccountsByDates(client.FiscalYear.DateFrom, client.FiscalYear.DateUntil, client.ID);
        }

        /// <summary>
        /// Looks a client up by name and loads the accounts for its fiscal year, returning
        /// WrongClient when the lookup fails.
        /// </summary>
        public TzCommandError LoadAccountsByClient(string clientName)
        {
            string msg = "";
            Client client = FindClientByName(clientName, out msg);
            // Success is signalled only by the exact message "OK"; any other text, including an
            // empty one, is treated as a failed lookup before client is touched.
            if (msg != "OK")
            {
                return TzCommandError.WrongClient;
            }
            return LoadAccountsByDates(client.FiscalYear.DateFrom, client.FiscalYear.DateUntil, client.ID);
        }

        /// <summary>
        /// Creates an account on the server under the account with code parentCode. On success the
        /// caller's Account and its COATreeView are overwritten with the rows the server sends
        /// back.
        /// </summary>
        public TzCommandError NewAccount(Account account, string parentCode)
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                // The tree node's Code and Name are copied from the account before export, so the
                // two tables sent to the server carry the same code and name.
                account.COATreeView.Code = account.Code;
                account.COATreeView.Name = account.Name;
                using (TzQuery query = new TzQuery(this, TzCommand.UpcAccount))
                {
                    // The request carries three tables in this order: the account row, its
                    // tree-view row, and a one-row Settings table holding parentCode.
                    query.DS.Tables.Add(account.ExportToDataTable());
                    query.DS.Tables.Add(((COATreeView)account.COATreeView).ExportToDataTable());
                    System.Data.DataTable dataTable = new System.Data.DataTable("Settings");
                    dataTable.Columns.Add("parentCode", typeof(string));
                    System.Data.DataRow row = dataTable.NewRow();
                    row["parentCode"] = parentCode;
                    dataTable.Rows.Add(row);
                    query.DS.Tables.Add(dataTable);
                    // Disposing result and query through the nested using blocks releases both
                    // DataSets even when Import throws; that exception then reaches the catch
                    // below.
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            System.Data.DataTable table2 = result.DS.Tables["Account"];
                            // Only the first returned row of each table is imported. An empty
                            // Account or CoaTreeView table throws here, and the catch below turns
                            // that into FrameworkException.
                            account.Import(table2.Rows[0]);
                            System.Data.DataTable table3 = result.DS.Tables["CoaTreeView"];
                            ((COATreeView)account.COATreeView).Import(table3.Rows[0]);
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception)
            {
                // Any exception, from export, transport or import, is reported under this method's
                // name and mapped to FrameworkException instead of being rethrown.
                OnExceptionCatched("TzClientManager.NewAccount", exception);
                return TzCommandError.FrameworkException;
            }
        }

        /// <summary>
        /// Sends a new starting balance in local and foreign currency for one account, then
        /// refreshes four balance fields on the caller's object from the account that FindAccount
        /// returns for its code.
        /// </summary>
        public TzCommandError SetAccountStartingBalance(Account account, decimal startingBalance, decimal startingBalanceFC)
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                // As in NewAccount, the tree node's code and name are aligned with the account,
                // although only the Account table below is sent.
                account.COATreeView.Code = account.Code;
                account.COATreeView.Name = account.Name;
                using (TzQuery query = new TzQuery(this, TzCommand.UpdAccountStBalance))
                {
                    // The request table is built ad hoc with just accountID and both starting
                    // balances, rather than through ExportToDataTable, so no other account field
                    // goes to the server.
                    System.Data.DataTable table = query.DS.Tables.Add("Account");
                    table.Columns.Add("accountID", typeof(int));
                    table.Columns.Add("startingBalance", typeof(decimal));
                    table.Columns.Add("startingBalanceFC", typeof(decimal));
                    System.Data.DataRow row = table.NewRow();
                    row["accountID"] = account.ID;
                    row["startingBalance"] = startingBalance;
                    row["startingBalanceFC"] = startingBalanceFC;
                    table.Rows.Add(row);
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            // The refreshed values come from FindAccount by code, not from the
                            // server reply; Balance and BalanceFC are copied as well, since a
                            // changed starting balance can move the running balance.
                            Account account2 = FindAccount(account.Code);
                            account.Balance = account2.Balance;
                            account.BalanceFC = account2.BalanceFC;
                            account.StartingBalance = account2.StartingBalance;
                            account.StartingBalanceFC = account2.StartingBalanceFC;
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception)
            {
                OnExceptionCatched("TzClientManager.SetAccountStartingBalance", exception);
                return TzCommandError.FrameworkException;
            }
        }

        /// <summary>
        /// Reloads all cost centers and projects in one LoadDimensions round trip. Projects are
        /// kept as a flat tail, while non-project cost centers are linked by group and parent and
        /// arranged by TreeBuilder.
        /// </summary>
        public TzCommandError LoadCostCenters()
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.LoadDimensions))
                {
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            // The reply holds two tables: cost center rows and method rows. Each
                            // method row names its owning cost center through CostCenterFID.
                            TzDataTable table = new TzDataTable(TzTable.CostCenter, result.DS);
                            TzDataTable table2 = new TzDataTable(TzTable.CostCenterMethod, result.DS);
                            // The shared list and lookup are cleared only after a successful
                            // reply, so a server error keeps the previous contents. An exception
                            // in the steps below leaves them partly filled.
                            costCenterList.Clear();
                            hashCostCenters.Clear();
                            // dictionary indexes every row, projects included, by ID, so group and
                            // parent links can point at any imported row. A duplicate ID makes Add
                            // throw, and the outer catch turns that into FrameworkException.
                            Dictionary<int, CostCenter> dictionary = new Dictionary<int, CostCenter>();
                            List<CostCenter> list = new List<CostCenter>();
                            foreach (TzDataRow row in table.Rows)
                            {
                                CostCenter item = new CostCenter();
                                item.Import(row);
                                // hashCostCenters is keyed by Code and covers projects too;
                                // SaveCostCenter later reconciles saved rows against it by that
                                // code.
                                hashCostCenters.Add(item.Code, item);
                                dictionary.Add(item.ID, item);
                                // Projects are held back in list and appended after the tree is
                                // built, so they never take part in group or parent linking.
                                if (item.IsProject)
                                {
                                    list.Add(item);
                                }
                                else
                                {
                                    costCenterList.Add(item);
                                }
                                // Every method row is scanned for every cost center row: 50 cost
                                // centers and 200 methods give 10,000 comparisons. Rows whose
                                // CostCenterFID matches no cost center are ignored.
                                foreach (TzDataRow row2 in table2.Rows)
                                {
                                    if (row2[TzCostCenterMethodFilter.CostCenterFID].IntValue == item.ID)
                                    {
                                        CostCenterMethod method = new CostCenterMethod();
                                        method.Import(row2);
                                        item.Methods.Add(method);
                                    }
                                }
                            }
                            // Only non-project cost centers get Items and link resolution;
                            // projects keep whatever Import gave them.
                            foreach (CostCenter costCenter in costCenterList)
                            {
                                // Items is created only for rows flagged IsGroup, so only those
                                // can take children through the Add delegate passed to
                                // TreeBuilder.
                                if (costCenter[TzCostCenterFilter.IsGroup].BooleanValue)
                                {
                                    costCenter.Items = new DataRowList<CostCenter>();
                                }
                                // A GroupID or ParentID that is not in dictionary, for example 0
                                // when a row has no group, leaves Group or Parent unset.
                                int key = costCenter[TzCostCenterFilter.GroupID].IntValue;
                                if (dictionary.ContainsKey(key))
                                {
                                    costCenter.Group = dictionary[key];
                                }
                                int key2 = costCenter[TzCostCenterFilter.ParentID].IntValue;
                                if (dictionary.ContainsKey(key2))
                                {
                                    costCenter.Parent = dictionary[key2];
                                }
                            }
                            // TreeBuilder gets the flat list, an ID selector, the IsGroup flag,
                            // GroupID and ParentID selectors, and a delegate that appends child y
                            // to x.Items. That Items list exists only for rows flagged IsGroup
                            // above.
                            TreeBuilder<CostCenter> treeBuilder = new TreeBuilder<CostCenter>(() => costCenterList, (CostCenter x) => x.ID, (CostCenter x) => x[TzCostCenterFilter.IsGroup].BooleanValue, (CostCenter x) => x[TzCostCenterFilter.GroupID].IntValue, (CostCenter x) => x[TzCostCenterFilter.ParentID].IntValue, delegate (CostCenter x, CostCenter y)
                            {
                                x.Items.Add(y);
                            });
                            // costCenterList is replaced by the built tree only when Build
                            // returns. If Build throws, the flat list stays in place and the
                            // method still reports the server's result.
                            List<CostCenter> list2 = null;
                            try
                            {
                                list2 = treeBuilder.Build();
                                costCenterList.Clear();
                                costCenterList.AddRange(list2);
                            }
                            catch (Exception exception)
                            {
                                // This inner catch only logs. commandError stays as the server
                                // returned it, so callers see NoError even though the tree was not
                                // built.
                                OnExceptionCatched("TzClientManager.LoadCostCenters", exception);
                            }
                            // Projects are appended in every case, after the built tree or after
                            // the flat list if Build failed.
                            costCenterList.AddRange(list);
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception2)
            {
                OnExceptionCatched("TzClientManager.LoadCostCenters", exception2);
                return TzCommandError.FrameworkException;
            }
        }

        /// <summary>
        /// Inserts or updates one cost center, or a project when IsProject is set, together with
        /// its methods, then merges the server's copy into the shared cache.
        /// </summary>
        public TzCommandError SaveCostCenter(CostCenter costCenter)
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                // IsProject chooses between the cost-center and project commands; all other steps
                // are the same for both.
                using (TzQuery query = new TzQuery(this, (!costCenter.IsProject) ? TzCommand.UpcCostCenter : TzCommand.UpcProject))
                {
                    // IsMethod is set only when at least one method is attached, and it is set
                    // before ExportToDataTable, so the exported row carries the flag.
                    if (costCenter.Methods != null && costCenter.Methods.Count > 0)
                    {
                        costCenter.IsMethod = true;
                        TzDataTable table = new TzDataTable(TzTable.CostCenterMethod);
                        foreach (CostCenterMethod method in costCenter.Methods)
                        {
                            table.Rows.Add(method);
                        }
                        query.DS.Tables.Add(table.Export());
                    }
                    // The cost center table is added after the optional method table.
                    query.DS.Tables.Add(costCenter.ExportToDataTable());
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            TzDataTable tzDataTable = new TzDataTable(TzTable.CostCenter, result.DS);
                            TzDataTable tzDataTable2 = new TzDataTable(TzTable.CostCenterMethod, result.DS);
                            // Reset runs before Import so that no value from before the save
                            // survives on the caller's object; the object then holds exactly the
                            // first returned row.
                            costCenter.Reset();
                            costCenter.Import(tzDataTable.Rows[0]);
                            // Reconciliation goes by the code returned by the server. An existing
                            // cached instance is updated in place, so references held by the tree
                            // and lists stay valid. An unknown code is treated as a new entry.
                            if (hashCostCenters.ContainsKey(costCenter.Code))
                            {
                                CostCenter costCenter2 = hashCostCenters[costCenter.Code];
                                if (!costCenter.Equals(costCenter2))
                                {
                                    costCenter2.Import(costCenter);
                                }
                            }
                            else
                            {
                                // A new entry is appended at the end of costCenterList, outside
                                // the group tree that LoadCostCenters built, until the next
                                // reload.
                                costCenterList.Add(costCenter);
                                hashCostCenters.Add(costCenter.Code, costCenter);
                            }
                            // Returned method rows are added to the caller's object, which may be
                            // a different instance from the one cached under the same code.
                            foreach (TzDataRow row in tzDataTable2.Rows)
                            {
                                CostCenterMethod item = new CostCenterMethod();
                                item.Import(row);
                                costCenter.Methods.Add(item);
                            }
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception)
            {
                OnExceptionCatched("TzClientManager.SaveCostCenter", exception);
                return TzCommandError.FrameworkException;
            }
        }

        /// <summary>
        /// Reloads all currencies, each with its daily rates, into currencyList and hashCurrencies,
        /// which is keyed by IsoCode.
        /// </summary>
        public TzCommandError LoadCurrencies()
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.SelCurrencies))
                {
                    // The one-row Settings table sets withDailyRates to true, which is why the
                    // reply is read for a CurrencyRate table as well as Currency rows.
                    System.Data.DataTable dataTable = new System.Data.DataTable("Settings");
                    dataTable.Columns.Add("withDailyRates", typeof(bool));
                    System.Data.DataRow row = dataTable.NewRow();
                    row["withDailyRates"] = true;
                    dataTable.Rows.Add(row);
                    query.DS.Tables.Add(dataTable);
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            System.Data.DataTable table = result.DS.Tables["Currency"];
                            System.Data.DataTable table2 = result.DS.Tables["CurrencyRate"];
                            // Both collections are cleared only after a successful reply; a server
                            // error leaves the previous currencies in place.
                            currencyList.Clear();
                            hashCurrencies.Clear();
                            foreach (System.Data.DataRow dataRow in table.Rows)
                            {
                                Currency currency = new Currency();
                                currency.Import(dataRow);
                                currencyList.Add(currency);
                                hashCurrencies.Add(currency.IsoCode, currency);
                                // The filter expression is built per currency, for example
                                // "currencyFID = 7" for ID 7, so each currency receives only its
                                // own rate rows, in the table's order.
                                foreach (System.Data.DataRow dr in table2.Select("currencyFID = " + currency.ID))
                                {
                                    CurrencyRate item = new CurrencyRate();
                                    item.Import(dr);
                                    currency.DailyRates.Add(item);
                                }
                            }
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception)
            {
                OnExceptionCatched("TzClientManager.LoadCurrencies", exception);
                return TzCommandError.FrameworkException;
            }
        }

        /// <summary>
        /// Reloads all countries into countryList and into hashCountries, keyed by Code, clearing
        /// both only after a successful reply.
        /// </summary>
        public TzCommandError LoadCountries()
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.SelCountries))
                {
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            // A reply without a Country table makes table null, and the loop
                            // throws, which ends in FrameworkException after both collections have
                            // already been cleared.
                            System.Data.DataTable table = result.DS.Tables["Country"];
                            countryList.Clear();
                            hashCountries.Clear();
                            foreach (System.Data.DataRow dataRow in table.Rows)
                            {
                                Country country = new Country();
                                country.Import(dataRow);
                                countryList.Add(country);
                                hashCountries.Add(country.Code, country);
                            }
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception)
            {
                OnExceptionCatched("TzClientManager.LoadCountries", exception);
                return TzCommandError.FrameworkException;
            }
        }

        /// <summary>
        /// Reloads all interest definitions into interestList and into hashInterests, keyed by
        /// Name, clearing both only after a successful reply.
        /// </summary>
        public TzCommandError LoadInterests()
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.SelInterests))
                {
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            System.Data.DataTable table = result.DS.Tables["Interest"];
                            interestList.Clear();
                            hashInterests.Clear();
                            foreach (System.Data.DataRow dataRow in table.Rows)
                            {
                                Interest interest = new Interest();
                                interest.Import(dataRow);
                                interestList.Add(interest);
                                hashInterests.Add(interest.Name, interest);
                            }
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception)
            {
                OnExceptionCatched("TzClientManager.LoadInterests", exception);
                return TzCommandError.FrameworkException;
            }
        }

        /// <summary>
        /// Reloads all partners into partnerList and into hashPartners, keyed by Name, clearing
        /// both only after a successful reply.
        /// </summary>
        public TzCommandError LoadPartners()
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.SelPartners))
                {
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            System.Data.DataTable table = result.DS.Tables["Partner"];
                            partnerList.Clear();
                            hashPartners.Clear();
                            foreach (System.Data.DataRow dataRow in table.Rows)
                            {
                                Partner partner = new Partner();
                                partner.Import(dataRow);
                                partnerList.Add(partner);
                                hashPartners.Add(partner.Name, partner);
                            }
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception)
            {
                OnExceptionCatched("TzClientManager.LoadPartners", exception);
                return TzCommandError.FrameworkException;
            }
        }

        /// <summary>
        /// Reloads all depreciation definitions into depreciationList and into hashDepreciation,
        /// keyed by Name, clearing both only after a successful reply.
        /// </summary>
        public TzCommandError LoadDepreciations()
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.SelDepreciations))
                {
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            System.Data.DataTable table = result.DS.Tables["Depreciation"];
                            depreciationList.Clear();
                            hashDepreciation.Clear();
                            foreach (System.Data.DataRow dataRow in table.Rows)
                            {
                                Depreciation depreciation = new Depreciation();
                                depreciation.Import(dataRow);
                                depreciationList.Add(depreciation);
                                hashDepreciation.Add(depreciation.Name, depreciation);
                            }
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception)
            {
                OnExceptionCatched("TzClientManager.LoadDepreciations", exception);
                return TzCommandError.FrameworkException;
            }
        }

        /// <summary>
        /// Reloads all languages into languageList and into hashLanguages, keyed by Code, clearing
        /// both only after a successful reply.
        /// </summary>
        public TzCommandError LoadLanguages()
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.SelLanguages))
                {
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            System.Data.DataTable table = result.DS.Tables["Language"];
                            languageList.Clear();
                            hashLanguages.Clear();
                            foreach (System.Data.DataRow dataRow in table.Rows)
                            {
                                Language language = new Language();
                                language.Import(dataRow);
                                languageList.Add(language);
                                hashLanguages.Add(language.Code, language);
                            }
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception)
            {
                OnExceptionCatched("TzClientManager.LoadLanguages", exception);
                return TzCommandError.FrameworkException;
            }
        }

        /// <summary>
        /// Reloads all banks into bankList and into hashBanks, keyed by Code; SaveBank and
        /// DeleteBank later reconcile against these two collections.
        /// </summary>
        public TzCommandError LoadBanks()
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.SelBanks))
                {
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            System.Data.DataTable table = result.DS.Tables["Bank"];
                            bankList.Clear();
                            hashBanks.Clear();
                            foreach (System.Data.DataRow dataRow in table.Rows)
                            {
                                Bank bank = new Bank();
                                bank.Import(dataRow);
                                bankList.Add(bank);
                                hashBanks.Add(bank.Code, bank);
                            }
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception)
            {
                OnExceptionCatched("TzClientManager.LoadBanks", exception);
                return TzCommandError.FrameworkException;
            }
        }

        /// <summary>
        /// Reloads all budgets into budgetList. Unlike the other loaders, it keeps no lookup by
        /// code or name.
        /// </summary>
        public TzCommandError LoadBudgets()
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.LoadBudgets))
                {
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            System.Data.DataTable table = result.DS.Tables["Budget"];
                            budgetList.Clear();
                            foreach (System.Data.DataRow dataRow in table.Rows)
                            {
                                Budget budget = new Budget();
                                budget.Import(dataRow);
                                budgetList.Add(budget);
                            }
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception)
            {
                OnExceptionCatched("TzClientManager.LoadBudgets", exception);
                return TzCommandError.FrameworkException;
            }
        }

        /// <summary>
        /// Reloads all bank accounts into bankAccountList and into hashBankAccounts, keyed by Name,
        /// which SaveBankAccount and DeleteBankAccount use to find cached entries.
        /// </summary>
        public TzCommandError LoadBankAccounts()
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.SelBankAccounts))
                {
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            System.Data.DataTable table = result.DS.Tables["BankAccount"];
                            bankAccountList.Clear();
                            hashBankAccounts.Clear();
                            foreach (System.Data.DataRow dataRow in table.Rows)
                            {
                                BankAccount bankAccount = new BankAccount();
                                bankAccount.Import(dataRow);
                                bankAccountList.Add(bankAccount);
                                hashBankAccounts.Add(bankAccount.Name, bankAccount);
                            }
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception)
            {
                OnExceptionCatched("TzClientManager.LoadBankAccounts", exception);
                return TzCommandError.FrameworkException;
            }
        }

        /// <summary>
        /// Inserts or updates one bank account, then refreshes the caller's object from the reply
        /// and merges it into the cache by Name.
        /// </summary>
        public TzCommandError SaveBankAccount(BankAccount bankAccount)
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.UpcBankAccount))
                {
                    System.Data.DataTable table = bankAccount.ExportToDataTable();
                    query.DS.Tables.Add(table);
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            // The same table variable is reused for the reply; only its first
                            // BankAccount row is imported, after Reset clears the caller's object.
                            table = result.DS.Tables["BankAccount"];
                            bankAccount.Reset();
                            bankAccount.Import(table.Rows[0]);
                            // Matching is by the name returned by the server. An entry cached
                            // under an earlier name is not touched, and the account is added again
                            // under the new name.
                            if (hashBankAccounts.ContainsKey(bankAccount.Name))
                            {
                                BankAccount bankAccount2 = hashBankAccounts[bankAccount.Name];
                                if (!bankAccount.Equals(bankAccount2))
                                {
                                    bankAccount2.Import(bankAccount);
                                }
                            }
                            else
                            {
                                bankAccountList.Add(bankAccount);
                                hashBankAccounts.Add(bankAccount.Name, bankAccount);
                            }
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception)
            {
                OnExceptionCatched("TzClientManager.SaveBankAccount", exception);
                return TzCommandError.FrameworkException;
            }
        }

        /// <summary>
        /// Deletes one bank account on the server, then drops the cached entry with the same Name
        /// and resets the caller's object.
        /// </summary>
        public TzCommandError DeleteBankAccount(BankAccount bankAccount)
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.DelBankAccount))
                {
                    // The filter limits the exported row to BankAccountID, so only the identifier
                    // is sent with the delete command.
                    System.Data.DataTable table = bankAccount.ExportToDataTable(TzFilter.EmptyFilter | TzBankAccountFilter.BankAccountID);
                    query.DS.Tables.Add(table);
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            // The cached instance is found by the caller's Name and removed from
                            // both collections; the caller's object may be a different instance
                            // from the cached one.
                            if (hashBankAccounts.ContainsKey(bankAccount.Name))
                            {
                                BankAccount item = hashBankAccounts[bankAccount.Name];
                                if (bankAccountList.Contains(item))
                                {
                                    bankAccountList.Remove(item);
                                }
                                hashBankAccounts.Remove(bankAccount.Name);
                            }
                            // Reset runs only after a successful delete, so after an error the
                            // caller's object keeps its values and can be retried.
                            bankAccount.Reset();
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception)
            {
                OnExceptionCatched("TzClientManager.DeleteBankAccount", exception);
                return TzCommandError.FrameworkException;
            }
        }

        /// <summary>
        /// Inserts or updates one bank, imports the first returned Bank row into the caller's
        /// object after Reset, and merges it into bankList and hashBanks by Code.
        /// </summary>
        public TzCommandError SaveBank(Bank bank)
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.UpcBank))
                {
                    System.Data.DataTable table = bank.ExportToDataTable();
                    query.DS.Tables.Add(table);
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            table = result.DS.Tables["Bank"];
                            bank.Reset();
                            bank.Import(table.Rows[0]);
                            // An existing cached bank with this code is updated in place when it
                            // differs; an unknown code adds the caller's object itself to both
                            // collections.
                            if (hashBanks.ContainsKey(bank.Code))
                            {
                                Bank bank2 = hashBanks[bank.Code];
                                if (!bank.Equals(bank2))
                                {
                                    bank2.Import(bank);
                                }
                            }
                            else
                            {
                                bankList.Add(bank);
                                hashBanks.Add(bank.Code, bank);
                            }
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception)
            {
                OnExceptionCatched("TzClientManager.SaveBank", exception);
                return TzCommandError.FrameworkException;
            }
        }

        /// <summary>
        /// Deletes one bank by BankID only, then removes the cached entry with the same Code from
        /// both collections and resets the caller's object.
        /// </summary>
        public TzCommandError DeleteBank(Bank bank)
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.DelBank))
                {
                    System.Data.DataTable table = bank.ExportToDataTable(TzFilter.EmptyFilter | TzBankFilter.BankID);
                    query.DS.Tables.Add(table);
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            if (hashBanks.ContainsKey(bank.Code))
                            {
                                Bank item = hashBanks[bank.Code];
                                if (bankList.Contains(item))
                                {
                                    bankList.Remove(item);
                                }
                                hashBanks.Remove(bank.Code);
                            }
                            bank.Reset();
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception)
            {
                OnExceptionCatched("TzClientManager.DeleteBank", exception);
                return TzCommandError.FrameworkException;
            }
        }

        /// <summary>
        /// Reloads all number ranges into numRangeList and into hashNumRanges, keyed by Code,
        /// clearing both only after a successful reply.
        /// </summary>
        public TzCommandError LoadNumRanges()
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.SelNumRanges))
                {
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            System.Data.DataTable table = result.DS.Tables["NumRange"];
                            numRangeList.Clear();
                            hashNumRanges.Clear();
                            foreach (System.Data.DataRow dataRow in table.Rows)
                            {
                                NumRange numRange = new NumRange();
                                numRange.Import(dataRow);
                                numRangeList.Add(numRange);
                                hashNumRanges.Add(numRange.Code, numRange);
                            }
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception)
            {
                OnExceptionCatched("TzClientManager.LoadNumRanges", exception);
                return TzCommandError.FrameworkException;
            }
        }

        /// <summary>
        /// Reloads all pay terms with their detail rows into payTermList and into hashPayTerms,
        /// keyed by Code, in a single SelPayTerms round trip.
        /// </summary>
        public TzCommandError LoadPayTerms()
        {
            TzCommandError commandError = TzCommandError.NoError;
            try
            {
                // The column name used in the detail filter comes from TzAttributProvider for
                // PayTermFID rather than from a literal, so the filter uses the same short name as
                // the returned PayTermDetail table.
                string shortName = TzAttributProvider.GetShortName(TzPayTermDetailFilter.PayTermFID);
                using (TzQuery query = new TzQuery(this, TzCommand.SelPayTerms))
                {
                    using (TzQuery result = ProcessQuery(query))
                    {
                        commandError = result.Result;
                        if (commandError == TzCommandError.NoError)
                        {
                            System.Data.DataTable table = result.DS.Tables["PayTerm"];
                            System.Data.DataTable table2 = result.DS.Tables["PayTermDetail"];
                            payTermList.Clear();
                            hashPayTerms.Clear();
                            foreach (System.Data.DataRow dataRow in table.Rows)
                            {
                                PayTerm payTerm = new PayTerm();
                                payTerm.Import(dataRow);
                                payTermList.Add(payTerm);
                                hashPayTerms.Add(payTerm.Code, payTerm);
                                // For a pay term with ID 3 the filter reads "<short name> = 3";
                                // the empty sort string keeps the detail rows in table order.
                                foreach (System.Data.DataRow dr in table2.Select(shortName + " = " + payTerm.ID, ""))
                                {
                                    PayTermDetail item = new PayTermDetail();
                                    item.Import(dr);
                                    payTerm.Details.Add(item);
                                }
                            }
                        }
                    }
                }
                return commandError;
            }
            catch (Exception exception)
            {
                OnExceptionCatched("TzClientManager.LoadPayTerms", exception);
                return TzCommandError.FrameworkException;
            }
        }
    }
}
