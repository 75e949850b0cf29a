/*
 * Wraps server commands and in-memory lookup caches for one client manager. Each command method
 * builds a TzQuery for a TzCommand, puts input DataTables into its DS and passes it to
 * ProcessQuery. Only when Result is OK does it import the returned rows into domain objects and
 * update the matching list and dictionary, such as payTermList/hashPayTerms, hashVATs or
 * hashCountries. Find methods fill an empty dictionary through its Load method on first use and
 * then look up by key; the ID variants turn a miss into -1. Account and chart-of-accounts lookups
 * go through accCache and ctvCache, keyed by a client key and a balance key. Exceptions in command
 * methods go to OnExceptionCatched and become INTERNAL_API_EXCEPTION.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;

using IxtaVik;
using DradaVel;
using DradaVel.DataCache;
using DradaVel.DataCache.ObbenixCache;

namespace PelvaTor
{
	public partial class TzClientManager : TzBaseClientManager, DradaVel.IClientQueryManager, IQueryManager
	{
        #region SAPI-3.0

		#region Methods
		#region 1.PayTerm ------------------------------------
		/// <summary>
		/// Sends a pay term with its details to be saved. On success, it replaces the passed
		/// object's contents with what the server returns and then syncs the code-keyed cache.
		/// </summary>
		public TzCommandError SavePayTerm(PayTerm payterm)
		{
			TzCommandError rval = TzCommandError.OK;
            try
            {
                using (TzQuery q = new TzQuery(TzCommand.PayTermSave))
                {
                    DataTable ptbl;
                    ptbl = payterm.ExportToDataTable();
                    q.DS.Tables.Add(ptbl);

                    // Details go in a second table, so header and detail rows travel in one
                    // request.
                    TzDataTable ptdtbl = new TzDataTable(TzTable.PayTermDetail);

                    foreach (PayTermDetail ptd in payterm.Details)
                    {
                        // Each detail is stamped with the header's current ID before export, which
                        // links the detail rows to this pay term in the request.
                        ptd[TzPayTermDetailFilter.payTermFID].Value = payterm.ID;
                        ptdtbl.Rows.Add(ptd);
                    }
                    q.DS.Tables.Add(ptdtbl.Export());                    

                    using (TzQuery rq = ProcessQuery(q))
                    {
                        // On anything but OK, the object and cache stay untouched and that code is
                        // returned.
                        rval = rq.Result;
                        if (rval == TzCommandError.OK)
                        {
                            ptbl = rq.DS.Tables["PayTerm"];
                            // Reset comes before Import, so values from the server replace
                            // whatever the caller had set. Row 0 of the returned "PayTerm" table
                            // is expected to exist on success.
                            payterm.Reset();
                            payterm.Import(ptbl.Rows[0], false);
                            // Returned detail rows are imported as new PayTermDetail objects and
                            // appended to payterm.Details.
                            foreach (DataRow ptdRow in rq.DS.Tables["PayTermDetail"].Rows)
                            {
                                PayTermDetail ptd = new PayTermDetail();
                                ptd.Import(ptdRow, false);
                                payterm.Details.Add(ptd);
                            }

                            // The cache is keyed by Code. An existing entry is updated in place
                            // with Import when Equals reports a difference, so code holding the
                            // cached instance sees the saved values; in that case the passed
                            // object itself is not put in the cache. A new code adds the passed
                            // object to both payTermList and hashPayTerms.
                            if (hashPayTerms.ContainsKey(payterm.Code))
                            {
                                PayTerm cached = hashPayTerms[payterm.Code];
                                if (!payterm.Equals(cached))
                                {
                                    cached.Import(payterm);
                                }
                            }
                            else
                            {
                                payTermList.Add(payterm);
                                hashPayTerms.Add(payterm.Code, payterm);
                            }
                        }
                    }
                }
                return rval;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.SavePayTerm", e);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
		}

		/// <summary>
		/// Asks the server to delete the pay term. On success, it drops the cache entry and resets
		/// the passed object.
		/// </summary>
		public TzCommandError DeletePayTerm(PayTerm payterm)
		{
			TzCommandError rval = TzCommandError.OK;
            try
            {
                using (TzQuery q = new TzQuery(TzCommand.PayTermDelete))
                {
                    // The export is limited by a filter built from EmptyFilter and payTermID; the
                    // ID identifies the record to delete.
                    DataTable tbl = payterm.ExportToDataTable(TzFilter.EmptyFilter | TzPayTermFilter.payTermID);
                    q.DS.Tables.Add(tbl);

                    using (TzQuery rq = ProcessQuery(q))
                    {
                        rval = rq.Result;
                        if (rval == TzCommandError.OK)
                        {
                            // The cache lookup reads payterm.Code, which happens before the Reset
                            // below. The list entry removed is the cached instance, which need not
                            // be the object passed in.
                            if (hashPayTerms.ContainsKey(payterm.Code))
                            {
                                PayTerm cached = hashPayTerms[payterm.Code];
                                if (payTermList.Contains(cached))
                                {
                                    payTermList.Remove(cached);
                                }
                                hashPayTerms.Remove(payterm.Code);
                            }
                            // Reset happens only on OK, so a failed delete leaves the object as it
                            // was.
                            payterm.Reset();
                        }
                    }
                }
                return rval;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.DeletePayTerm", e);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }
		#endregion

		#region 2.PayType ------------------------------------
		/// <summary>
		/// Reloads all pay types. The list and dictionary are cleared only after an OK reply, so a
		/// failed request keeps the old contents. An exception thrown while rebuilding is reported
		/// after the collections have been partly refilled.
		/// </summary>
		public TzCommandError LoadPayTypes()
		{
			TzCommandError rval = TzCommandError.OK;
            try
            {
                using (TzQuery q = new TzQuery(this, TzCommand.PayTypesLoad))
                {
                    using (TzQuery rq = ProcessQuery(q))
                    {
                        rval = rq.Result;
                        if (rval == TzCommandError.OK)
                        {
                            DataTable tbl = rq.DS.Tables["PayType"];
                            payTypeList.Clear();
                            hashPayTypes.Clear();
                            foreach (DataRow row in tbl.Rows)
                            {
                                PayType item = new PayType();
                                item.Import(row, false);
                                payTypeList.Add(item);
                                // Pay types are keyed by Name, which is the key FindPayType
                                // expects.
                                hashPayTypes.Add(item.Name, item);
                            }
                        }
                    }
                }
                return rval;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.LoadPayTypes", e);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }
		#endregion

		#region 3.VAT-------------------------------------
		/// <summary>
		/// Sent without a period table. FindVATByDate sends the same command with a VATPeriod table
		/// to get another period's codes.
		/// </summary>
		public TzCommandError LoadVATCodes()
		{
			TzCommandError rval = TzCommandError.OK;
            try
            {
                using (TzQuery q = new TzQuery(this, TzCommand.VATLoadAll))
                {
                    using (TzQuery rq = ProcessQuery(q))
                    {
                        rval = rq.Result;
                        if (rval == TzCommandError.OK)
                        {
                            DataTable tbl = rq.DS.Tables["VAT"];
                            vatList.Clear();
                            hashVATs.Clear();
                            foreach (DataRow row in tbl.Rows)
                            {
                                VAT item = new VAT();
                                item.Import(row, false);
                                vatList.Add(item);
                                // Keyed by Code, which is the key used by FindVAT and by the
                                // cached path of FindVATByDate.
                                hashVATs.Add(item.Code, item);
                            }
                        }
                    }
                }
                return rval;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.LoadVATCodes", e);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
		}
		#endregion

		#region 5.Parties ------------------------------------
		/// <summary>
		/// -1 selects the manager's own client. Any other ID is mapped to a GUID through
		/// dictIdClients and then matched in Clients by GUID; no match throws an Exception naming
		/// the ID.
		/// </summary>
		public Client FindClient(int clientID)
		{
            if (clientID == -1)
            {
                return client;
            }

			Guid clientGUID = dictIdClients[clientID].GUID;
            Client found = Clients.Find(c => c.GUID == clientGUID);
            if (found == null)
            {
                throw new Exception("Unknown client: " + clientID.ToString());
            }
            return found;
        }

        /// <summary>
        /// Guid.Empty selects the manager's own client; any other GUID that is not present in
        /// Clients throws.
        /// </summary>
        public Client FindClient(Guid clientGUID)
		{
            if (clientGUID == Guid.Empty)
            {
                return client;
            }
            Client found = Clients.Find(c => c.GUID == clientGUID);
			if (found == null)
			{
				throw new Exception("Unknown client: " + clientGUID);
			}
			return found;
        }

        /// <summary>
        /// Unlike the FindClient overloads, this one does not throw on a miss. It returns null with
        /// an error text in msg; a hit leaves msg as "OK".
        /// </summary>
        public Client FindClientByName(string clientName, out string msg)
		{
            msg = "OK";
			// A null name, or one equal to ClientName under ordinal case-insensitive comparison,
			// returns the manager's own client without searching Clients.
			if ((clientName == null) || (StringComparer.OrdinalIgnoreCase.Compare(ClientName, clientName) == 0))
			{
				return client;
			}

            // Takes the first client whose Name matches ignoring case, so a later client with the
            // same name is never returned.
            Client found = Clients.Find(c => StringComparer.OrdinalIgnoreCase.Compare(c.Name, clientName) == 0);
			if (found == null)
			{
				msg = "#error: Please enter valid Client";
			}
			return found;
		}
		#endregion

		/// <summary>
		/// Looks up an account in the period held by lastAccountKey when it is set; otherwise it
		/// uses the current client's fiscal year.
		/// </summary>
		public Account FindAccount(string accountCode)
		{
			
			// The local client shadows the field, so this.client is written out wherever the
			// manager's own client is meant. The local is resolved through FindClient and only its
			// FiscalYear is read.
			Client client = FindClient(this.client.ID);
			Account rval = null;
			
			if (lastAccountKey == null)
			{
				rval = FindAccount(accountCode, client.FiscalYear.DateFrom,
					client.FiscalYear.DateUntil, this.client.ID);
			}
			else
			{
				rval = FindAccount(accountCode, lastAccountKey.dateFrom,
					lastAccountKey.dateUntil, this.client.ID);
			}
			return rval;

		}

        /// <summary>
        /// clientFID -1 means the manager's own client. Tries accCache first; on a miss it loads
        /// the accounts for these keys with LoadAccountsCore and queries once more, returning null
        /// if the code is still not found.
        /// </summary>
        public Account FindAccount(string accountCode, DateTime dateFrom, DateTime dateUntil, 
            int clientFID = -1)
		{
            ClientKey clientKey = new ClientKey(clientFID == -1 ? this.client.ID : clientFID);
            
            // The balance key combines the period with the default COA load flags, and the mirrors
            // flag is passed negated. FindCOAItems builds its key from the same dates and flags.
            BalanceKey balanceKey = new BalanceKey(dateFrom, dateUntil,
				defLoadCOAMonthsBalance, defLoadCOAPlainBalance,
				!defLoadCOAMirrorsBalance);
            
            Account rval =(accCache.FindFilterData<Account>(new AccountCodeFilter(accountCode), 
                clientKey, balanceKey) as Account[]).FirstOrDefault();

			// A cache hit needs no server round trip.
			if (rval != null) return rval;

			// A miss is not remembered, so a code absent from the data triggers this load on every
			// call.
			this.LoadAccountsCore(clientKey, balanceKey);
			Account[] accs = accCache.FindFilterData<Account>(new AccountCodeFilter(accountCode),
                clientKey, balanceKey) as Account[];
            return accs.FirstOrDefault();
		}

        /// <summary>
        /// Returns the first matching chart-of-accounts item, or null when none matches.
        /// </summary>
        public COATreeView FindCOAItem(string coaCode, DateTime dateFrom, DateTime dateUntil,
            int clientFID = -1)
        {
            COATreeView[] items = FindCOAItems(coaCode, dateFrom, dateUntil, clientFID);
            return items.FirstOrDefault();
        }

        public COATreeView[] FindCOAItems(string coaCode, DateTime dateFrom, DateTime dateUntil,
            int clientFID = -1)
        {
            // Any ID of zero or below means the manager's own client, a wider rule than
            // FindAccount's check for -1.
            if (clientFID <= 0)
            {
                clientFID = client.ID;
            }

            IKey clientKey = new ClientKey(clientFID);

            IKey balanceKey = new BalanceKey(dateFrom, dateUntil, defLoadCOAMonthsBalance,
                defLoadCOAPlainBalance, !defLoadCOAMirrorsBalance);
                        
            // The tree is loaded only when the cache holds nothing for these keys. Once it is
            // loaded, an unmatched code does not cause a reload, unlike FindAccount.
            if (ctvCache.GetData(clientKey, balanceKey) == null)
            {
                LoadCOATreeByDates(dateFrom, dateUntil, clientFID);
            }

            // Filters the cached rows on the "code" column for coaCode.
            COATreeView[] views = ctvCache.FindFilterData<COATreeView>(new DataRowFilter("code",
                coaCode, false), clientKey, balanceKey);

            return views;
        }

        /// <summary>
        /// Returns -1 when no account has this code in the period that FindAccount(string) picks.
        /// </summary>
        public int FindAccountID(string accountCode)
		{
			Account acc = FindAccount(accountCode);
			if (acc != null)
			{
				return acc.ID;
			}
			return -1;
		}

		#region 10.CostCenters -------------------------------
		/// <summary>
		/// Loads the cost centers on first use, when the dictionary is empty, then looks up by code
		/// and returns null on a miss. If LoadCostCenters brings no entries, the dictionary stays
		/// empty and the next call loads again.
		/// </summary>
		public CostCenter FindCostCenter(string ccCode)
		{
			if (hashCostCenters.Count == 0) LoadCostCenters();

			if (hashCostCenters.ContainsKey(ccCode))
			{
				return hashCostCenters[ccCode];
			}
			return null;
		}

		/// <summary>
		/// -1 stands for no cost center with this code.
		/// </summary>
		public int FindCostCenterID(string ccCode)
		{
			CostCenter cc = FindCostCenter(ccCode);
			if (cc != null)
			{
				return cc.ID;
			}
			return -1;
		}
		#endregion 

		#region 12.Currencies --------------------------------
		/// <summary>
		/// Same lazy load-then-look-up pattern as FindCostCenter, keyed by the ISO code string.
		/// </summary>
		public Currency FindCurrency(string isoCode)
		{
			if (hashCurrencies.Count == 0) LoadCurrencies();

			if (hashCurrencies.ContainsKey(isoCode))
			{
				return hashCurrencies[isoCode];
			}
			return null;
		}

		/// <summary>
		/// Returns -1 for an unknown ISO code.
		/// </summary>
		public int FindCurrencyID(string isoCode)
		{
			Currency cc = FindCurrency(isoCode);
			if (cc != null)
			{
				return cc.ID;
			}
			return -1;
		}
		#endregion

		#region 13.Countries ---------------------------------
		/// <summary>
		/// Same pattern keyed by country code. SaveCountry and DeleteCountry keep this dictionary
		/// in step with the server.
		/// </summary>
		public Country FindCountry(string countryCode)
		{
			if (hashCountries.Count == 0) LoadCountries();

			if (hashCountries.ContainsKey(countryCode))
			{
				return hashCountries[countryCode];
			}
			return null;
		}

		public int FindCountryID(string countryCode)
		{
			Country cc = FindCountry(countryCode);
			if (cc != null)
			{
				return cc.ID;
			}
			return -1;
		}

		/// <summary>
		/// Saves one country. On success, it overwrites the passed object with the server's row and
		/// syncs hashCountries by Code, the way SavePayTerm syncs pay terms.
		/// </summary>
		public TzCommandError SaveCountry(Country country)
		{
			TzCommandError rval = TzCommandError.OK;
            try
            {
                using (TzQuery q = new TzQuery(TzCommand.SetCountry))
                {
                    DataTable tbl = country.ExportToDataTable();
                    q.DS.Tables.Add(tbl);

                    using (TzQuery rq = ProcessQuery(q))
                    {
                        rval = rq.Result;
                        if (rval == TzCommandError.OK)
                        {
                            tbl = rq.DS.Tables["Country"];
                            // Reset then Import, so only values from row 0 of the returned
                            // "Country" table remain.
                            country.Reset();
                            country.Import(tbl.Rows[0], false);

                            // The lookup uses the code after saving. If Code was changed before
                            // the save, the object is added under the new code and any entry under
                            // the old code stays in both collections.
                            if (hashCountries.ContainsKey(country.Code))
                            {
                                Country cached = hashCountries[country.Code];
                                if (!country.Equals(cached))
                                {
                                    cached.Import(country);
                                }
                            }
                            else
                            {
                                countryList.Add(country);
                                hashCountries.Add(country.Code, country);
                            }
                        }
                    }
                }
                return rval;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.SaveCountry", e);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
		}

		/// <summary>
		/// Deletes by ID. On success, it removes the Code-keyed cache entry and resets the object;
		/// a failed delete changes nothing locally.
		/// </summary>
		public TzCommandError DeleteCountry(Country country)
		{
			TzCommandError rval = TzCommandError.OK;
            try
            {
                using (TzQuery q = new TzQuery(TzCommand.DeleteCountry))
                {
                    // The export is limited by a filter built from EmptyFilter and CountryID.
                    DataTable tbl = country.ExportToDataTable(TzFilter.EmptyFilter | TzCountryFilter.CountryID);
                    q.DS.Tables.Add(tbl);

                    using (TzQuery rq = ProcessQuery(q))
                    {
                        rval = rq.Result;
                        if (rval == TzCommandError.OK)
                        {
                            if (hashCountries.ContainsKey(country.Code))
                            {
                                Country cached = hashCountries[country.Code];
                                // Removes the cached instance, which may be a different object
                                // from the one passed in.
                                if (countryList.Contains(cached))
                                {
                                    countryList.Remove(cached);
                                }
                                hashCountries.Remove(country.Code);
                            }
                            country.Reset();
                        }
                    }
                }
                return rval;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.DeleteCountry", e);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
		}
		#endregion

		#region 21.Partners ----------------------------------
		/// <summary>
		/// Partners are looked up by the exact name string given, and are loaded on first use.
		/// </summary>
		public Partner FindPartner(string partnerName)
		{
			if (hashPartners.Count == 0) LoadPartners();

			if (hashPartners.ContainsKey(partnerName))
			{
				return hashPartners[partnerName];
			}
			return null;
		}

		/// <summary>
		/// Returns -1 when no partner has this name.
		/// </summary>
		public int FindPartnerID(string partnerName)
		{
			Partner cc = FindPartner(partnerName);
			if (cc != null)
			{
				return cc.ID;
			}
			return -1;
		}
		#endregion

		#region 22.Interest-List -----------------------------
		/// <summary>
		/// Interests are looked up by name and lazily loaded like the other lists.
		/// </summary>
		public Interest FindInterest(string interestName)
		{
			if (hashInterests.Count == 0) LoadInterests();

			if (hashInterests.ContainsKey(interestName))
			{
				return hashInterests[interestName];
			}
			return null;
		}

		public int FindInterestID(string interestName)
		{
			Interest cc = FindInterest(interestName);
			if (cc != null)
			{
				return cc.ID;
			}
			return -1;
		}
		#endregion

		#region 23.Depreciation-List -------------------------
		/// <summary>
		/// Same lazy lookup for depreciations by name.
		/// </summary>
		public Depreciation FindDepreciation(string depreciationName)
		{
			if (hashDepreciation.Count == 0) LoadDepreciations();

			if (hashDepreciation.ContainsKey(depreciationName))
			{
				return hashDepreciation[depreciationName];
			}
			return null;
		}

		public int FindDepreciationID(string depreciationName)
		{
			Depreciation cc = FindDepreciation(depreciationName);
			if (cc != null)
			{
				return cc.ID;
			}
			return -1;
		}
		#endregion

		#region 24.Languages ---------------------------------
		/// <summary>
		/// Languages are looked up by code, loaded on first use.
		/// </summary>
		public Language FindLanguage(string languageCode)
		{
			if (hashLanguages.Count == 0) LoadLanguages();

			if (hashLanguages.ContainsKey(languageCode))
			{
				return hashLanguages[languageCode];
			}
			return null;
		}

		public int FindLanguageID(string languageCode)
		{
			Language cc = FindLanguage(languageCode);
			if (cc != null)
			{
				return cc.ID;
			}
			return -1;
		}
		#endregion 

		#region 25.Banks--------------------------------------
		/// <summary>
		/// Banks are looked up by code, loaded on first use.
		/// </summary>
		public Bank FindBank(string bankCode)
		{
			if (hashBanks.Count == 0) LoadBanks();

			if (hashBanks.ContainsKey(bankCode))
			{
				return hashBanks[bankCode];
			}
			return null;
		}

		public int FindBankID(string bankCode)
		{
			Bank found = FindBank(bankCode);
			if (found != null)
			{
				return found.ID;
			}
			return -1;
		}
		#endregion

		#region 34.BankAccountList----------------------------
		/// <summary>
		/// Bank accounts are looked up by name, loaded on first use.
		/// </summary>
		public BankAccount FindBankAccount(string bankAccountName)
		{
			if (hashBankAccounts.Count == 0) LoadBankAccounts();

			if (hashBankAccounts.ContainsKey(bankAccountName))
			{
				return hashBankAccounts[bankAccountName];
			}
			return null;
		}

		public int FindBankAccountID(string bankAccountName)
		{
			BankAccount found = FindBankAccount(bankAccountName);
			if (found != null)
			{
				return found.ID;
			}
			return -1;
		}
		#endregion

		#region 35.NumRange-----------------------------------
		/// <summary>
		/// Lazy load, then a single ContainsKey lookup; returns null when the code is unknown.
		/// </summary>
		public NumRange FindNumRange(string numRangeCode)
		{
			if (hashNumRanges.Count == 0) LoadNumRanges();
            return hashNumRanges.ContainsKey(numRangeCode) ? hashNumRanges[numRangeCode] : null;
        }

        /// <summary>
        /// Returns -1 when FindNumRange returns null.
        /// </summary>
        public int FindNumRangeID(string numRangeCode)
		{
			NumRange found = FindNumRange(numRangeCode);
			return (found == null) ? -1 : found.ID;
		}
		#endregion

		#region VAT-------------------------------------------
		/// <summary>
		/// Reads VAT codes from the cache, which LoadVATCodes fills on first use.
		/// </summary>
		public VAT FindVAT(string vatCode)
		{
			if (hashVATs.Count == 0) LoadVATCodes();

			if (hashVATs.ContainsKey(vatCode))
			{
				return hashVATs[vatCode];
			}
			return null;
		}

		/// <summary>
		/// Returns -1 for an unknown VAT code.
		/// </summary>
		public int FindVATID(string vatCode)
		{
			VAT found = FindVAT(vatCode);
			if (found != null)
			{
				return found.ID;
			}
			return -1;
		}

		/// <summary>
		/// MWST-Code, wie er am Buchungsdatum gilt: liegt das Datum in der aktuellen MWST-Periode, aus dem Cache,
		/// sonst mit den Sätzen der MWST-Periode, in die das Datum fällt (die letzte, die vor oder an ihm beginnt)
		/// </summary>
		public VAT FindVATByDate(string vatCode, DateTime transactionDate)
		{
			// Picks the period with the latest DateFrom on or before transactionDate. For example,
			// with periods starting on days 1, 100 and 200 of a year, a transaction on day 150
			// gives the day-100 period. If two periods start on the same day, the first in
			// VatPeriods is kept because the comparison is strict.
			VATPeriod found = null;
			foreach (VATPeriod period in client.VatPeriods)
			{
				if (period.DateFrom <= transactionDate && (found == null || period.DateFrom > found.DateFrom))
				{
					found = period;
				}
			}
			// The period is compared with vatPeriod by ID. A date before every period also takes
			// this cached path.
			if (found == null || found.ID == vatPeriod.ID)
			{
				return FindVAT(vatCode);
			}

            try
            {
                // Same command as LoadVATCodes, but with the chosen period's table added to the
                // request.
                using (TzQuery q = new TzQuery(this, TzCommand.VATLoadAll))
                {
                    q.DS.Tables.Add(found.ExportToDataTable());

                    using (TzQuery rq = ProcessQuery(q))
                    {
                        if (rq.Result != TzCommandError.OK) return null;

                        // The reply is scanned, not cached, so each call for another period is a
                        // fresh request. The code match here is ordinal and ignores case, and the
                        // first matching row wins. Returns null when none matches or the reply is
                        // not OK.
                        foreach (DataRow row in rq.DS.Tables["VAT"].Rows)
                        {
                            VAT item = new VAT();
                            item.Import(row, false);
                            if (string.Equals(item.Code, vatCode, StringComparison.OrdinalIgnoreCase)) return item;
                        }
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                // Exceptions are reported and give null rather than an error code.
                OnExceptionCatched("TzClientManager.FindVATByDate", e);
                return null;
            }
		}
		#endregion

        #region PayType---------------------------------------
        /// <summary>
        /// Pay types are looked up by Name, loaded with LoadPayTypes on first use.
        /// </summary>
        public PayType FindPayType(string payTypeName)
		{
			if (hashPayTypes.Count == 0) LoadPayTypes();

			if (hashPayTypes.ContainsKey(payTypeName))
			{
				return hashPayTypes[payTypeName];
			}
			return null;
		}

		public int FindPayTypeID(string payTypeName)
		{
			PayType found = FindPayType(payTypeName);
			if (found != null)
			{
				return found.ID;
			}
			return -1;
		}
		#endregion

		#region PayTerm---------------------------------------
		/// <summary>
		/// Pay terms are looked up by Code via LoadPayTerms. SavePayTerm adds to the same
		/// dictionary, so a save before any load makes it non-empty and LoadPayTerms is then not
		/// called here.
		/// </summary>
		public PayTerm FindPayTerm(string payTermCode)
		{
			if (hashPayTerms.Count == 0) LoadPayTerms();

			if (hashPayTerms.ContainsKey(payTermCode))
			{
				return hashPayTerms[payTermCode];
			}
			return null;
		}

		public int FindPayTermID(string payTermCode)
		{
			PayTerm found = FindPayTerm(payTermCode);
			if (found != null)
			{
				return found.ID;
			}
			return -1;
		}
		#endregion

        #region 41.Fill VATPosting
        /// <summary>
        /// Fills a performanced vat posting with the specified VAT Definition.
        /// </summary>
        /// <param name="posting"></param>
        /// <param name="vat"></param>
        /// <returns>true if success, false if something is invalid</returns>
        public bool FillVATPosting(Posting posting, VAT vat)
		{
            // Either argument null returns false without touching the posting.
            if (posting == null || vat == null) return false;
            
            // Copies the ID, account, rate, quote and inclusive flag; the amounts are left to
            // FillVATPostingAmount.
            posting.VatFID = vat.ID;
			posting.VatAccountFID = vat.AccountFID;
			posting.VatPercent = vat.Rate;
			posting.VatQuote = vat.Quote;
			posting.IsInclusive = vat.IsInclusive;

			return true;
		}

		/// <summary>
		/// Fills a performanced vat posting with the specified VAT Definition.
		/// </summary>
		/// <param name="posting"></param>
		/// <param name="vatCode"></param>
		/// <returns>true if success, false if something is invalid</returns>
		public bool FillVATPostingByCode(Posting posting, string vatCode)
		{
			// An unknown code makes FindVAT return null, so this returns false.
			return FillVATPosting(posting, FindVAT(vatCode));
		}
        #endregion

        #region 41.Fill VATPosting Amount
        /// <summary>
        /// Fills a performanced vat posting with the specified
        /// vat definition and calculates the related amounts.
        /// </summary>
        /// <param name="vat"></param>
        /// <param name="grossAmount"></param>
        /// <param name="grossFCAmount"></param>
        public void FillVATPostingAmount(Posting posting, VAT vat, decimal grossAmount, decimal grossFCAmount, bool? isInclusive = null)
		{
            // Initial Values - No VAT
			posting.Amount = grossAmount;
			// posting is dereferenced without a null check, so it must not be null here; vat may
			// be null.
			posting.FcAmount = grossFCAmount;
			// With no VAT definition, the posting keeps the gross amounts and zero VAT.
			posting.VatAmount = 0m;
			posting.VatFcAmount = 0m;
            
			// If Definition VAT exists
			if (vat != null)
			{
                // The return value is not needed, since vat is non-null here and posting was
                // already dereferenced.
                FillVATPosting(posting, vat);

                // A non-null isInclusive overrides the flag copied from the VAT definition, and
                // the calculation below uses this overridden flag.
                if (isInclusive != null)
                {
                    posting.IsInclusive = isInclusive.Value;
                }
            
                // When the client uses the simplified VAT method, the VAT fields are set but the
                // amounts stay gross and the VAT amounts stay zero.
                if (!Client.VatSimplefied)
				{
					
					// vatAmount starts at the gross amount and is passed by ref; whatever
					// CalcVATAmount leaves in it becomes posting.Amount.
					decimal vatAmount = grossAmount;
					decimal vatFcAmount = grossFCAmount;
					decimal vatPosAmount = 0m;
					decimal vatPosFcAmount = 0m;

					//IsVATSwissRounded bestimmt die VAT auf 5 Rappen gerundet wird
                    //wird mittels jeder Position wird auf 5 Rappen gerundet oder erst am Ende auf gruppiert
					vatPosAmount = TzFormat.CalcVATAmount(grossAmount, vat.Rate, vat.Quote, posting.IsInclusive, Client.IsVATSwissRounded, ref vatAmount, ref vatPosAmount);
					vatPosFcAmount = TzFormat.CalcVATAmount(grossFCAmount, vat.Rate, vat.Quote, posting.IsInclusive, Client.IsVATSwissRounded, ref vatFcAmount, ref vatPosFcAmount);
					
					// All four amounts are written only after both calculations have finished.
					posting.Amount      = vatAmount;
					posting.FcAmount    = vatFcAmount;
					posting.VatAmount   = vatPosAmount;
					posting.VatFcAmount = vatPosFcAmount;					
				}
			}
		}
        #endregion

        #region AccountBalance
        /// <summary>
        /// Returns account balance for the specified account.
        /// </summary>
        /// <param name="account">Account to accend the balance</param>
        /// <param name="balance">Local balance</param>
        /// <param name="balanceFC">FC balance</param>
        /// <returns></returns>
        public TzCommandError GetAccountBalance(Account account, out decimal balance, out decimal balanceFC)
		{
			// Asks for the balance at the end of this.FiscalYear.
			return GetAccountBalanceByDate(account, this.FiscalYear.DateUntil, out balance, out balanceFC);
		}

        /// <summary>
        /// Returns the account balance for the current account on a specific date.
        /// </summary>
        /// <param name="account">Account</param>
        /// <param name="date">Date to accend the balance</param>
        /// <param name="balance">Account balance in local currency</param>
        /// <param name="balanceFC">Account balance in FC</param>
        /// <returns> returns command error state</returns>
        public TzCommandError GetAccountBalanceByDate(Account account, DateTime date, out decimal balance, out decimal balanceFC)
        {
            // The outputs start at zero and keep that value when the reply is not OK or an
            // exception occurs.
            balance = 0.00M;
            balanceFC = 0.00M;

            try
            {
                int accountFID = -1;
                // A null account is sent as accountID -1.
                if (account != null)
                {
                    accountFID = account.ID;
                }

                using (TzQuery q = new TzQuery(TzCommand.AccountBalance))
                {
                    // The request is one "Account" table with a single row holding accountID and
                    // date.
                    DataTable tbl = new DataTable("Account");
                    tbl.Columns.Add("accountID", typeof(int));
                    tbl.Columns.Add("date", typeof(DateTime));

                    DataRow r = tbl.NewRow();
                    r["accountID"] = accountFID;
                    r["date"] = date;
                    tbl.Rows.Add(r);
                    q.DS.Tables.Add(tbl);

                    using (TzQuery rq = ProcessQuery(q))
                    {
                        if (rq.Result == TzCommandError.OK)
                        {
                            tbl = rq.DS.Tables["Account"];
                            // Reads row 0 of the returned "Account" table. The unboxing casts need
                            // decimal columns, and both outputs are set only on OK.
                            balance = (decimal)tbl.Rows[0]["balance"];
                            balanceFC = (decimal)tbl.Rows[0]["balanceFC"];
                        }
                        // The server result is returned as is, whether OK or not.
                        return rq.Result;
                    }
                }
            }
            catch(Exception e)
            {
                OnExceptionCatched("TzClientManager.GetAccountBalanceByDate", e);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

		/// <summary>
		/// Returns the account balance for the specified account.
		/// </summary>
		/// <param name="code">Account Code</param>
		/// <param name="balance">Account balance in local currency</param>
		/// <param name="balanceFC">Account balance in FC</param>
		/// <returns> returns command error state</returns>
		public TzCommandError GetAccountBalanceByCode(string code, out decimal balance, out decimal balanceFC)
		{
			// FindAccount(code) picks its own period for the lookup, while the balance is asked
			// for at this.FiscalYear.DateUntil. An unknown code reaches the server as accountID
			// -1.
			return GetAccountBalanceByDate(FindAccount(code), this.FiscalYear.DateUntil, out balance, out balanceFC);
		}

		/// <summary>
		/// Returns the account balance for the specified account on a specific date.
		/// </summary>
		/// <param name="code">Account Code</param>
		/// <param name="date">Date to accend the balance</param>
		/// <param name="balance">Account balance in local currency</param>
		/// <param name="balanceFC">Account balance in FC</param>
		/// <returns> returns command error state</returns>
		public TzCommandError GetAccountBalanceByCodeAndDate(string code, DateTime date, out decimal balance, out decimal balanceFC)
		{
			// Same as GetAccountBalanceByCode, but with a caller-chosen date.
			return GetAccountBalanceByDate(FindAccount(code), date, out balance, out balanceFC);
        }
        #endregion
        #endregion
        #endregion

        #region Party-List

        #region Methods
        /// <summary>
		/// Load all Parties as a PartyList
		/// </summary>
		/// <returns> returns command error state</returns>
		public TzCommandError LoadParties()
		{
			// Reloads partyList from the returned "Party" table. The list is cleared only on an OK
			// reply, and parties have no dictionary.
			TzCommandError rval = TzCommandError.OK;
            try
            {
                using (TzQuery q = new TzQuery(this, TzCommand.LoadParties))
                {
                    using (TzQuery rq = ProcessQuery(q))
                    {
                        rval = rq.Result;
                        if (rval == TzCommandError.OK)
                        {
                            DataTable ptbl;
                            ptbl = rq.DS.Tables["Party"];
                            partyList.Clear();
                            foreach (DataRow row in ptbl.Rows)
                            {
                                Party p = new Party();
                                p.Import(row, false);
                                partyList.Add(p);
                            }
                        }
                    }
                }
                return rval;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.LoadParties", e);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
		}
		#endregion Methods
		#endregion Party-List

		#region Party
		#region Methods
		/// <summary>
		/// Loads the party with the ID of the given party into that party buffer
		/// </summary>
		/// <param name="party">Party buffer to load</param>
		/// <returns> returns command error state</returns>
		public TzCommandError LoadParty(Party party)
		{            
            TzCommandError rval = TzCommandError.OK;
            // inputParty refers to the same object as party; both names are used below for that
            // one buffer.
            Party inputParty = party;
            try
            {
                using (TzQuery q = new TzQuery(this, TzCommand.LoadParty))
                {
                    // The request carries a "Party" table with the partyID and a "Settings" table
                    // with withAdditionalData set to false.
                    DataTable ptbl = q.DS.Tables.Add("Party");
                    ptbl.Columns.Add("partyID", typeof(int));

                    DataRow ptblRow = ptbl.NewRow();
                    ptblRow["partyID"] = party.ID;
                    ptbl.Rows.Add(ptblRow);

                    DataTable stbl = q.DS.Tables.Add("Settings");
                    stbl.Columns.Add("withAdditionalData", typeof(bool));

                    ptblRow = stbl.NewRow();
                    ptblRow["withAdditionalData"] = false;
                    stbl.Rows.Add(ptblRow);

                    using (TzQuery rq = ProcessQuery(q))
                    {
                        rval = rq.Result;
                        if (rval == TzCommandError.OK)
                        {
                            DataTable pTable = rq.DS.Tables["Party"];
                            DataTable ppTable = rq.DS.Tables["PartyPerson"];
                            DataTable dTable = rq.DS.Tables["Debtor"];
                            DataTable dpTable = rq.DS.Tables["DebtorPerson"];
                            DataTable cTable = rq.DS.Tables["Creditor"];
                            DataTable cpTable = rq.DS.Tables["CreditorPerson"];
                            DataTable pmTable = rq.DS.Tables["PayMethod"];

                            // Reset runs on OK even when no row comes back, so a missing party
                            // leaves the buffer empty.
                            inputParty.Reset();
                            if (pTable.Rows.Count > 0)
                            {
                                inputParty.Import(pTable.Rows[0], false);
                                // The person comes from row 0 of "PartyPerson", which must be
                                // present whenever a party row is.
                                inputParty.Person.Import(ppTable.Rows[0], false);
                                // With a debtor, the debtor and debtor person are imported.
                                // Without one, the debtor is reset and its partyFID and its
                                // person's PartyFID are set to this party's ID.
                                if (inputParty.IsHaveDebtor)
                                {
                                    inputParty.Debtor.Import(dTable.Rows[0], false);
                                    inputParty.Debtor.Person.Import(dpTable.Rows[0], false);
                                }
                                else
                                {
                                    inputParty.Debtor.Reset();
                                    inputParty.Debtor[TzDebtorFilter.partyFID].Value = inputParty.ID;
                                    inputParty.Debtor.Person.PartyFID = inputParty.ID;
                                }

                                // Creditor handling mirrors the debtor case above, using the
                                // creditor tables and TzCreditorFilter.partyFID.
                                if (inputParty.IsHaveCreditor)
                                {
                                    inputParty.Creditor.Import(cTable.Rows[0], false);
                                    inputParty.Creditor.Person.Import(cpTable.Rows[0], false);
                                }
                                else
                                {
                                    inputParty.Creditor.Reset();
                                    inputParty.Creditor[TzCreditorFilter.partyFID].Value = inputParty.ID;
                                    inputParty.Creditor.Person.PartyFID = inputParty.ID;
                                }
                                // Pay methods are routed by PersonRole into the debtor's or
                                // creditor's PayMethods; a pay method with any other role is not
                                // added anywhere.
                                foreach (DataRow row in pmTable.Rows)
                                {
                                    PayMethod pm = new PayMethod();
                                    pm.Import(row, false);
                                    switch (pm.PersonRole)
                                    {
                                        case TzPersonRole.DebtorPerson:
                                            party.Debtor.PayMethods.Add(pm);
                                            break;
                                        case TzPersonRole.CreditorPerson:
                                            party.Creditor.PayMethods.Add(pm);
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
                return rval;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.LoadParty", e);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
		/// Save a Party with his current Buffer to database
		/// </summary>
		/// <param name="party">The party</param>
		/// <returns> returns command error state</returns>
		public TzCommandError SaveParty(Party party)
		{
			TzCommandError rval = TzCommandError.OK;
            try
            {
                // Sends two tables, one from party and one from party.Person. On OK, the reply is
                // applied to the same object through FillPartyData.
                using (TzQuery q = new TzQuery(this, TzCommand.SaveParty))
                {
                    DataTable ptbl;
                    ptbl = party.ExportToDataTable();
                    q.DS.Tables.Add(ptbl);
                    ptbl = party.Person.ExportToDataTable();
                    q.DS.Tables.Add(ptbl);

                    using (TzQuery rq = ProcessQuery(q))
                    {
                        rval = rq.Result;
                        if (rval == TzCommandError.OK)
                        {
                            FillPartyData(party, rq.DS);
                        }
                    }
                }
                return rval;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.SaveParty", e);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
		}

        /// <summary>
		/// Delete a party from buffer, and also from database.
		/// </summary>
		/// <param name="party">The party</param>
		/// <returns> returns command error state</returns>
		public TzCommandError DeleteParty(Party party)
		{
			TzCommandError rval = TzCommandError.OK;
            Party inputParty = party;
            try
            {
                using (TzQuery q = new TzQuery(this, TzCommand.DeleteParty))
                {
                    // The request table holds just the partyID column.
                    DataTable ptbl = q.DS.Tables.Add("Party");
                    ptbl.Columns.Add("partyID", typeof(int));
                    DataRow ptblRow = ptbl.NewRow();
                    ptblRow["partyID"] = party.ID;
                    ptbl.Rows.Add(ptblRow);

                    using (TzQuery rq = ProcessQuery(q))
                    {
                        rval = rq.Result;
                        if (rval == TzCommandError.OK)
                        {
                            // Only the passed object is reset; partyList is not changed here.
                            inputParty.Reset();
                        }
                    }
                }
                return rval;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.DeleteParty", e);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
		}

        /// <summary>
		/// Find a party by number and return party buffer on success
		/// </summary>
		/// <param name="partyNum">Party Number</param>
		/// <param name="party">output: party buffer</param>
		/// <returns> returns command error state</returns>
		public TzCommandError FindParty(int partyNum, out Party party)
		{
			TzCommandError rval = TzCommandError.OK;
            try
            {
                // The out value is a fresh Party before the request, so a non-OK reply returns an
                // unfilled object rather than null; only an exception sets it to null.
                party = new Party();
                using (TzQuery q = new TzQuery(this, TzCommand.FindParty))
                {
                    DataTable ptbl = q.DS.Tables.Add("Party");
                    // The lookup key is partyNum.
                    ptbl.Columns.Add("partyNum", typeof(int));

                    DataRow ptblRow = ptbl.NewRow();
                    ptblRow["partyNum"] = partyNum;
                    ptbl.Rows.Add(ptblRow);

                    using (TzQuery rq = ProcessQuery(q))
                    {
                        rval = rq.Result;
                        if (rval == TzCommandError.OK)
                        {
                            FillPartyData(party, rq.DS);
                        }
                    }
                }
                return rval;
            }
            catch (Exception e)
            {
                party = null;
                OnExceptionCatched("TzClientManager.FindParty", e);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
		}

		/// <summary>
		/// Sucht die Partei über ihre UID (Unternehmens-Identifikationsnummer, CMD_PARTY_FIND mit uid).
		/// </summary>
		/// <param name="uid">UID der Partei (ohne Präfix und Prüfzeichen)</param>
		/// <param name="party">Ergebnis: die gefundene Partei</param>
		/// <param name="withEvents">false: die Antwort löst keine Client-Ereignisse aus</param>
		public TzCommandError FindPartyByUID(int uid, out Party party, bool withEvents = true)
		{
			TzCommandError rval = TzCommandError.OK;
			try
			{
				// Uses the same FindParty command as FindParty, but the request table carries a
				// uid column instead of partyNum. Out-value handling is the same: an unfilled
				// Party on a non-OK reply, null on an exception.
				party = new Party();
				using (TzQuery q = new TzQuery(this, TzCommand.FindParty))
				{
					DataTable ptbl = q.DS.Tables.Add("Party");
					ptbl.Columns.Add("uid", typeof(int));

					DataRow ptblRow = ptbl.NewRow();
					ptblRow["uid"] = uid;
					ptbl.Rows.Add(ptblRow);

					// withEvents is handed to ProcessQuery, unlike the other queries here, which
					// use the one-argument call.
					using (TzQuery rq = ProcessQuery(q, withEvents))
					{
						rval = rq.Result;
						if (rval == TzCommandError.OK)
						{
							FillPartyData(party, rq.DS);
						}
					}
				}
				return rval;
			}
			catch (Exception e)
			{
				party = null;
				OnExceptionCatched("TzClientManager.FindPartyByUID", e);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// Find a party by free party number and return party buffer on success
		/// </summary>
		/// <param name="freePartyNum">Free party number</param>
		/// <param name="party">output: party buffer</param>
		/// <returns> returns command error state</returns>
		public TzCommandError FindFreeParty(string freePartyNum, out Party party)
		{
			TzCommandError rval = TzCommandError.OK;
            try
            {
                // The out value behaves as in FindParty: a fresh Party on a non-OK reply, null on
                // an exception.
                party = new Party();
                using (TzQuery q = new TzQuery(this, TzCommand.FindFreeParty))
                {
                    DataTable ptbl = q.DS.Tables.Add("Party");
                    ptbl.Columns.Add("freePartyNum", typeof(string));

                    DataRow ptblRow = ptbl.NewRow();
                    ptblRow["freePartyNum"] = freePartyNum;
                    ptbl.Rows.Add(ptblRow);

                    using (TzQuery rq = ProcessQuery(q))
                    {
                        rval = rq.Result;
                        if (rval == TzCommandError.OK)
                        {
                            // Unlike FindParty, this fills the buffer inline from the reply tables
                            // instead of calling FillPartyData.
                            DataTable pTable = rq.DS.Tables["Party"];
                            DataTable ppTable = rq.DS.Tables["PartyPerson"];
                            DataTable dTable = rq.DS.Tables["Debtor"];
                            DataTable dpTable = rq.DS.Tables["DebtorPerson"];
                            DataTable cTable = rq.DS.Tables["Creditor"];
                            DataTable cpTable = rq.DS.Tables["CreditorPerson"];
                            DataTable pmTable = rq.DS.Tables["PayMethod"];

                            // Reset runs on OK even when no party row matches, which gives an
                            // empty buffer.
                            party.Reset();
                            if (pTable.Rows.Count > 0)
                            {
                                party.Import(pTable.Rows[0], false);
                                party.Person.Import(ppTable.Rows[0], false);
                                // An absent debtor or creditor is left as Reset made it, without
                                // the partyFID linking that LoadParty does.
                                if (party.IsHaveDebtor)
                                {
                                    party.Debtor.Import(dTable.Rows[0], false);
                                    party.Debtor.Person.Import(dpTable.Rows[0], false);
                                }
                                if (party.IsHaveCreditor)
                                {
                                    party.Creditor.Import(cTable.Rows[0], false);
                                    party.Creditor.Person.Import(cpTable.Rows[0], false);
                                }
                                // Pay methods are routed by PersonRole as in LoadParty, and other
                                // roles are dropped.
                                foreach (DataRow row in pmTable.Rows)
                                {
                                    PayMethod pm = new PayMethod();
                                    pm.Import(row, false);
                                    switch (pm.PersonRole)
                                    {
                                        case TzPersonRole.DebtorPerson:
                                            party.Debtor.PayMethods.Add(pm);
                                            break;
                                        case TzPersonRole.CreditorPerson:
                                            party.Creditor.PayMethods.Add(pm);
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
                return rval;
            }
            catch (Exception e)
            {
                party = null;
                OnExceptionCatched("TzClientManager.FindFreeParty", e);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
		}		
        #endregion Methods
        #endregion Party
    }		
}
