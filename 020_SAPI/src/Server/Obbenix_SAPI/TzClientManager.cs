using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;
using DradaVel;
using DradaVel.DataCache;

namespace PelvaTor
{
  /// <summary>
  /// TzClientManager represents the session object of client to server communication
  /// </summary>
  public partial class TzClientManager : TzBaseClientManager, IClientQueryManager, IQueryManager
  {
    #region Banks

    /// <summary>
    /// Load the Banks
    /// </summary>
    /// <returns></returns>
    public TzCommandError LoadBanks()
    {
      TzCommandError result = TzCommandError.NoError;
      try
      {
        // Create query
        using (TzQuery query = new TzQuery(this, TzCommand.LoadBanks))
        {
          using (var res_query = ProcessQuery(query))
          {
            result = res_query.Result;
            if (result == TzCommandError.NoError)
            {
              DataTable accounts = res_query.DS.Tables["Bank"];
              bankList.Clear();
              hashBanks.Clear();

              foreach (DataRow dRow in accounts.Rows)
              {
                Bank bank = new Bank();
                bank.Import(dRow, false);
                bankList.Add(bank);
                hashBanks.Add(bank.Code, bank);
              }
            }
          }
        }
        return result;
      }
      catch (Exception e)
      {
        OnExceptionCatched("TzClientManager.LoadBanks", e);
        return TzCommandError.ClientApplicationError;
      }
    }

    /// <summary>
    /// Load the budget process definition
    /// </summary>
    /// <returns></returns>
    public TzCommandError LoadBudgets()
    {
      var result = TzCommandError.NoError;
      try
      {
        // Create query
        using (var query = new TzQuery(this, TzCommand.LoadBudgets))
        {
          using (var res_query = ProcessQuery(query))
          {
            result = res_query.Result;
            if (result == TzCommandError.NoError)
            {
              var budgets = res_query.DS.Tables["Budget"];
              budgetList.Clear();

              foreach (DataRow dRow in budgets.Rows)
              {
                var budget = new Budget();
                budget.Import(dRow, false);
                budgetList.Add(budget);
              }
            }
          }
        }
        return result;
      }
      catch (Exception ex)
      {
        OnExceptionCatched("TzClientManager.LoadBudgets", ex);
        return TzCommandError.ClientApplicationError;
      }
    }
    #endregion

    #region Bank Accounts
    /// <summary>
    /// Load the Bank Accounts
    /// </summary>
    /// <returns></returns>
    public TzCommandError LoadBankAccounts()
    {
      TzCommandError result = TzCommandError.NoError;
      try
      {
        // Create query
        using (TzQuery query = new TzQuery(this, TzCommand.LoadBankAccounts))
        {
          using (var res_query = ProcessQuery(query))
          {
            result = res_query.Result;
            if (result == TzCommandError.NoError)
            {
              DataTable accounts = res_query.DS.Tables["BankAccount"];
              bankAccountList.Clear();
              hashBankAccounts.Clear();

              foreach (DataRow dRow in accounts.Rows)
              {
                BankAccount bankAccount = new BankAccount();
                bankAccount.Import(dRow, false);
                bankAccountList.Add(bankAccount);
                hashBankAccounts.Add(bankAccount.Name, bankAccount);
              }
            }
          }
        }
        return result;
      }
      catch (Exception e)
      {
        OnExceptionCatched("TzClientManager.LoadBankAccounts", e);
        return TzCommandError.ClientApplicationError;
      }
    }

    /// <summary>
    /// Save the given BankAccount
    /// </summary>
    /// <returns></returns>
    public TzCommandError SaveBankAccount(BankAccount bankAccount)
    {
      TzCommandError result = TzCommandError.NoError;

      try
      {
        // Create query
        using (TzQuery query = new TzQuery(this, TzCommand.SaveBankAccount))
        {
          // Export the bankAccount to Query
          var dt = bankAccount.ExportToDataTable();
          query.DS.Tables.Add(dt);

          using (var res_query = ProcessQuery(query))
          {
            result = res_query.Result;

            if (result == TzCommandError.NoError)
            {
              dt = res_query.DS.Tables["BankAccount"];

              // Import again to get Full data rows
              bankAccount.Reset();
              bankAccount.Import(dt.Rows[0], false);

              if (hashBankAccounts.ContainsKey(bankAccount.Name)) // an update occured
              {
                BankAccount ba = hashBankAccounts[bankAccount.Name];
                if (!Equals(bankAccount, ba))
                  ba.Import(bankAccount);
              }
              else // an insert occured
              {
                bankAccountList.Add(bankAccount);
                hashBankAccounts.Add(bankAccount.Name, bankAccount);
              }
            }
          }
        }
        return result;
      }
      catch (Exception e)
      {
        OnExceptionCatched("TzClientManager.SaveBankAccount", e);
        return TzCommandError.ClientApplicationError;
      }
    }
    /// <summary>
    /// Delete the given bank account
    /// </summary>
    /// <param name="bankAccount"></param>
    /// <returns></returns>
    public TzCommandError DeleteBankAccount(BankAccount bankAccount)
    {

      TzCommandError result = TzCommandError.NoError;
      try
      {
        // Create query
        using (TzQuery query = new TzQuery(this, TzCommand.DeleteBankAccount))
        {
          // Export the bankAccount to Query
          DataTable bankAccountQuery = bankAccount.ExportToDataTable(TzFilter.EmptyFilter | TzBankAccountFilter.ID);
          query.DS.Tables.Add(bankAccountQuery);

          using (var res_query = ProcessQuery(query))
          {
            result = res_query.Result;

            if (result == TzCommandError.NoError)
            {
              if (hashBankAccounts.ContainsKey(bankAccount.Name)) // remove from the cache
              {
                BankAccount ba = hashBankAccounts[bankAccount.Name];
                if (bankAccountList.Contains(ba))
                  bankAccountList.Remove(ba);
                hashBankAccounts.Remove(bankAccount.Name);
              }

              bankAccount.Reset();
            }
          }
        }
        return result;
      }
      catch (Exception e)
      {
        OnExceptionCatched("TzClientManager.DeleteBankAccount", e);
        return TzCommandError.ClientApplicationError;
      }
    }
    /// <summary>
    /// Save the given Bank
    /// </summary>
    /// <returns></returns>
    public TzCommandError SaveBank(Bank bank)
    {
      TzCommandError result = TzCommandError.NoError;

      try
      {
        // Create query
        using (TzQuery query = new TzQuery(this, TzCommand.SaveBank))
        {
          // Export the bank to Query
          DataTable dt = bank.ExportToDataTable();
          query.DS.Tables.Add(dt);

          using (var res_query = ProcessQuery(query))
          {
            result = res_query.Result;

            if (result == TzCommandError.NoError)
            {
              dt = res_query.DS.Tables["Bank"];

              // Import again to get Full data rows
              bank.Reset();
              bank.Import(dt.Rows[0], false);

              if (hashBanks.ContainsKey(bank.Code)) // an update occured
              {
                Bank b = hashBanks[bank.Code];
                if (!Equals(bank, b))
                  b.Import(bank);
              }
              else // an insert occured
              {
                bankList.Add(bank);
                hashBanks.Add(bank.Code, bank);
              }
            }
          }
        }
        return result;
      }
      catch (Exception e)
      {
        OnExceptionCatched("TzClientManager.SaveBank", e);
        return TzCommandError.ClientApplicationError;
      }
    }
    /// <summary>
    /// Delete the given bank
    /// </summary>
    /// <param name="bank"></param>
    /// <returns></returns>
    public TzCommandError DeleteBank(Bank bank)
    {
      TzCommandError result = TzCommandError.NoError;
      try
      {
        // Create query
        using (TzQuery query = new TzQuery(this, TzCommand.DeleteBank))
        {
          // Export the bank to Query
          DataTable bankQuery = bank.ExportToDataTable(TzFilter.EmptyFilter | TzBankFilter.ID);
          query.DS.Tables.Add(bankQuery);

          using (var res_query = ProcessQuery(query))
          {
            result = res_query.Result;

            if (result == TzCommandError.NoError)
            {
              if (hashBanks.ContainsKey(bank.Code)) // remove from the cache
              {
                Bank b = hashBanks[bank.Code];
                if (bankList.Contains(b))
                  bankList.Remove(b);
                hashBanks.Remove(bank.Code);
              }

              bank.Reset();
            }
          }
        }
        return result;
      }
      catch (Exception e)
      {
        OnExceptionCatched("TzClientManager.DeleteBank", e);
        return TzCommandError.ClientApplicationError;
      }
    }
    #endregion

    #region NumRange
    /// <summary>
    /// Loads Number ranges using cache update
    /// </summary>
    /// <returns></returns>
    public TzCommandError LoadNumRanges()
    {
      TzCommandError result = LoadNumRanges(out List<NumRange> numRangeList);

      // update cache
      lock (numRangeCache)
      {
        numRangeCache.Clear();
        numRangeCache.AddRange(numRangeList);
      }

      return result;
    }

    /// <summary>
    /// Load the Number  ranges definitions
    /// </summary>
    /// <returns></returns>
    public TzCommandError LoadNumRanges(out List<NumRange> numRangeList)
    {
      numRangeList = new List<NumRange>();

      TzCommandError result = TzCommandError.NoError;
      try
      {
        // Create query
        using (TzQuery query = new TzQuery(this, TzCommand.LoadNumRanges))
        {
          using (var res_query = ProcessQuery(query))
          {
            result = res_query.Result;

            if (result == TzCommandError.NoError)
            {
              DataTable numRanges = res_query.DS.Tables["NumRange"];

              foreach (DataRow dRow in numRanges.Rows)
              {
                var numRange = new NumRange();
                numRange.Import(dRow, false);
                numRangeList.Add(numRange);
              }
            }
          }
        }
        return result;
      }
      catch (Exception e)
      {
        OnExceptionCatched("TzClientManager.LoadNumRanges", e);
        return TzCommandError.ClientApplicationError;
      }
    }
    #endregion

    #region Pay Terms
    /// <summary>
    /// Load the PayTerms
    /// </summary>
    /// <returns></returns>
    public TzCommandError LoadPayTerms()
    {
      TzCommandError result = TzCommandError.NoError;
      try
      {
        var payTermDetailIDFilterName = TzAttributProvider.GetShortName(TzPayTermDetailFilter.PayTermFID); // "PayTermFID"

        // Create query
        using (TzQuery query = new TzQuery(this, TzCommand.LoadPayTerms))
        {
          using (var res_query = ProcessQuery(query))
          {
            result = res_query.Result;
            if (result == TzCommandError.NoError)
            {
              DataTable payTerms = res_query.DS.Tables["PayTerm"];
              DataTable payTermDetails = res_query.DS.Tables["PayTermDetail"];

              payTermList.Clear();
              hashPayTerms.Clear();

              foreach (DataRow drPayTerm in payTerms.Rows)
              {
                PayTerm payTerm = new PayTerm();
                payTerm.Import(drPayTerm, false);
                payTermList.Add(payTerm);
                hashPayTerms.Add(payTerm.Code, payTerm);

                // add the related payterm details
                foreach (DataRow drPayTermDetail in payTermDetails.Select(payTermDetailIDFilterName + " = " + payTerm.ID, ""))
                {
                  PayTermDetail payTermDetail = new PayTermDetail();
                  payTermDetail.Import(drPayTermDetail, false);
                  payTerm.Details.Add(payTermDetail);
                }
              }
            }
          }
        }
        return result;
      }
      catch (Exception e)
      {
        OnExceptionCatched("TzClientManager.LoadPayTerms", e);
        return TzCommandError.ClientApplicationError;
      }
    }
    /// <summary>
    /// Save the given PayTerm
    /// </summary>
    /// <returns></returns>
    public TzCommandError SavePayTerm(PayTerm payterm)
    {
      TzCommandError result = TzCommandError.NoError;

      try
      {
        // Create query
        using (TzQuery query = new TzQuery(TzCommand.SavePayTerm))
        {
          // Export the payterm and details to Query
          DataTable dt = payterm.ExportToDataTable();
          query.DS.Tables.Add(dt);

          TzDataTable payTermDetails = new TzDataTable(TzTable.PayTermDetail);
          foreach (PayTermDetail payTermDetail in payterm.Details)
          {
            payTermDetail[TzPayTermDetailFilter.PayTermFID].Value = payterm.ID;
            payTermDetails.Rows.Add(payTermDetail);
          }
          query.DS.Tables.Add(payTermDetails.Export());

          using (var res_query = ProcessQuery(query))
          {
            result = res_query.Result;
            if (result == TzCommandError.NoError)
            {
              dt = res_query.DS.Tables["PayTerm"];

              // Import again to get Full data rows
              payterm.Reset();
              payterm.Import(dt.Rows[0], false);
              foreach (DataRow drPayTermDetail in res_query.DS.Tables["PayTermDetail"].Rows)
              {
                PayTermDetail payTermDetail = new PayTermDetail();
                payTermDetail.Import(drPayTermDetail, false);
                payterm.Details.Add(payTermDetail);
              }

              if (hashPayTerms.ContainsKey(payterm.Code))  // an update occured
              {
                PayTerm pay = hashPayTerms[payterm.Code];
                if (!Equals(payterm, pay))
                  pay.Import(payterm);
              }
              else // an insert occured
              {
                payTermList.Add(payterm);
                hashPayTerms.Add(payterm.Code, payterm);
              }
            }
          }
        }
        return result;
      }
      catch (Exception e)
      {
        OnExceptionCatched("TzClientManager.SavePayTerm", e);
        return TzCommandError.ClientApplicationError;
      }
    }
    /// <summary>
    /// Delete the given payterm
    /// </summary>
    /// <param name="payterm"></param>
    /// <returns></returns>
    public TzCommandError DeletePayTerm(PayTerm payterm)
    {
      TzCommandError result = TzCommandError.NoError;
      try
      {
        // Create query
        using (TzQuery query = new TzQuery(TzCommand.DeletePayTerm))
        {
          // Export the payterm to Query
          DataTable payTermQuery = payterm.ExportToDataTable(TzFilter.EmptyFilter | TzPayTermFilter.ID);
          query.DS.Tables.Add(payTermQuery);

          using (var res_query = ProcessQuery(query))
          {
            result = res_query.Result;
            if (result == TzCommandError.NoError)
            {
              if (hashPayTerms.ContainsKey(payterm.Code)) // remove from the cache
              {
                PayTerm pt = hashPayTerms[payterm.Code];
                if (payTermList.Contains(pt))
                  payTermList.Remove(pt);
                hashPayTerms.Remove(payterm.Code);
              }

              payterm.Reset();
            }
          }
        }
        return result;
      }
      catch (Exception e)
      {
        OnExceptionCatched("TzClientManager.DeletePayTerm", e);
        return TzCommandError.ClientApplicationError;
      }
    }

    #endregion

    #region PayTypes
    /// <summary>
    /// Load all the PayTypes from the Server
    /// </summary>
    public TzCommandError LoadPayTypes()
    {
      TzCommandError result = TzCommandError.NoError;
      try
      {
        // Create query
        using (TzQuery query = new TzQuery(this, TzCommand.LoadPayTypes))
        {
          using (var res_query = ProcessQuery(query))
          {
            result = res_query.Result;
            if (result == TzCommandError.NoError)
            {
              DataTable payTypes = res_query.DS.Tables["PayType"];
              payTypeList.Clear();
              hashPayTypes.Clear();
              foreach (DataRow dr in payTypes.Rows)
              {
                PayType payType = new PayType();
                payType.Import(dr, false);
                payTypeList.Add(payType);
                hashPayTypes.Add(payType.Name, payType);
              }
            }
          }
        }
        return result;
      }
      catch (Exception e)
      {
        OnExceptionCatched("TzClientManager.LoadPayTypes", e);
        return TzCommandError.ClientApplicationError;
      }
    }
    #endregion

    #region VAT

    /// <summary>
    /// Load all the VAT codes from the Server
    /// </summary>
    /// <returns></returns>
    public TzCommandError LoadVATCodes()
    {
      GetVatCodesByDate(VatPeriod.DateFrom, out TzCommandError err);
      return err;
    }

    /// <summary>
    /// Load the VAT codes
    /// </summary>
    /// <param name="vatList"></param>
    /// <returns></returns>
    public TzCommandError LoadVATCodes(out List<VAT> vatList)
    {
      var vatSource = GetVatCodesByDate(VatPeriod.DateFrom, out TzCommandError err);
      vatList = vatSource.ToList();
      return err;
    }

    private TzCommandError LoadVATCodesCore(out List<VAT> vatList)
    {
      vatList = new List<VAT>();

      TzCommandError result = TzCommandError.NoError;

      try
      {
        // Create query
        using (TzQuery query = new TzQuery(this, TzCommand.LoadVATCodes))
        {
          using (var res_query = ProcessQuery(query))
          {
            result = res_query.Result;

            if (result != TzCommandError.NoError)
              return result;

            DataTable vats = res_query.DS.Tables["VAT"];

            foreach (DataRow dRow in vats.Rows)
            {
              VAT vat = new VAT();
              vat.Import(dRow, false);
              vatList.Add(vat);
            }
          }
        }

        return result;
      }
      catch (Exception e)
      {
        OnExceptionCatched("TzClientManager.LoadVATCodesCore", e);
        return TzCommandError.ClientApplicationError;
      }
    }

    #endregion
    #region Find methods

    /// <summary>
    /// Return the client identification
    /// </summary>
    /// <param name="clientID"></param>
    /// <returns></returns>
    public Client FindClient(int clientID)
    {
      if (clientID == -1) // current client
        return client;

      // Find the appropriate Client in the current collection
      Guid guid = this.dictIdClients[clientID].GUID;
      var cl = this.Clients.Find(c => c.GUID == guid);
      if (cl == null)
      {
        throw new Exception("Unknown client: " + clientID);
      }

      return cl;
    }

    /// <summary>
    /// Find client by GUID
    /// </summary>
    /// <param name="clientGUID"></param>
    /// <returns></returns>
    public Client FindClient(Guid clientGUID)
    {
      if (clientGUID == Guid.Empty) // current client
        return client;
      var cl = this.Clients.Find(c => c.GUID == clientGUID);
      if (cl == null)
      {
        throw new Exception("Unknown client: " + clientGUID);
      }
      return cl;
    }

    /// <summary>
    /// Find the client based on the name
    /// </summary>
    /// <param name="clientName"></param>
    public Client FindClientByName(string clientName, out string msg)
    {
      msg = "OK";
      if (clientName == null || StringComparer.OrdinalIgnoreCase.Compare(ClientName, clientName) == 0)
        return client;

      // Find the appropriate Client in the current collection
      var cl = Clients.Find(c => StringComparer.OrdinalIgnoreCase.Compare(c.Name, clientName) == 0);
      if (cl == null)
        msg = "#error: Please enter valid Client";
      return cl;
    }
    /// <summary>
    /// Find the account in cache or in the list
    /// </summary>
    /// <param name="accountCode"></param>
    /// <returns></returns>
    public Account FindAccount(string accountCode)
    {
      Client cl = FindClient(client.ID);
      if (lastAccountKey == null)
        return FindAccount(accountCode, cl.FiscalYear.DateFrom, cl.FiscalYear.DateUntil, client.ID);
      else
        return FindAccount(accountCode, lastAccountKey.dateFrom, lastAccountKey.dateUntil, client.ID);
    }

    /// <summary>
    /// Find the account in cache or in server
    /// </summary>
    /// <param name="accountCode"></param>
    /// <param name="dateFrom"></param>
    /// <param name="dateUntil"></param>
    /// <param name="clientFID"></param>
    /// <returns></returns>
    public Account FindAccount(string accountCode, DateTime dateFrom, DateTime dateUntil, int clientFID = -1)
    {
      var ck = new ObbenixCache.ClientKey(clientFID == -1 ? client.ID : clientFID);
      var bk = new ObbenixCache.BalanceKey(dateFrom, dateUntil, defLoadCOAMonthsBalance, defLoadCOAPlainBalance, !defLoadCOAMirrorsBalance);
      lock (accCache)
      {
        var acc = accCache.FindFilterData<Account>(new ObbenixCache.AccountCodeFilter(accountCode), ck, bk).FirstOrDefault();
        if (acc != null)
        {
          return acc;
        }

        LoadAccountsCore(ck, bk);
      }
      return accCache.FindFilterData<Account>(new ObbenixCache.AccountCodeFilter(accountCode), ck, bk).FirstOrDefault();
    }

    public COATreeView FindCOAItem(string coaCode, DateTime dateFrom, DateTime dateUntil, int clientFID = -1)
    {
      var firstItem = FindCOAItems(coaCode, dateFrom, dateUntil, clientFID).FirstOrDefault();
      return firstItem;
    }

    public COATreeView[] FindCOAItems(string coaCode, DateTime dateFrom, DateTime dateUntil, int clientFID = -1)
    {
      if (clientFID <= 0)
        clientFID = client.ID;

      IKey ck = new ObbenixCache.ClientKey(clientFID);
      IKey bk = new ObbenixCache.BalanceKey(dateFrom, dateUntil, defLoadCOAMonthsBalance, defLoadCOAPlainBalance, !defLoadCOAMirrorsBalance);
      if (ctvCache.GetData(ck, bk) == null)
      {
        LoadCOATreeByDates(dateFrom, dateUntil, clientFID);
      }

      var ca = ctvCache.FindFilterData<COATreeView>(new ObbenixCache.DataRowFilter("code", coaCode, false), ck, bk).Where(x => x.CoaFID == coaList[0].ID).ToArray();
      return ca;
    }

    /// <summary>
    /// Find the account id in cache or in server
    /// </summary>
    /// <param name="accountCode"></param>
    /// <returns></returns>
    public int FindAccountID(string accountCode)
    {
      var acc = FindAccount(accountCode);
      if (acc != null)
        return acc.ID;
      return -1;
    }

    /// <summary>
    /// Find the cost center in cache or in server
    /// </summary>
    /// <param name="ccCode"></param>
    /// <returns></returns>
    public CostCenter FindCostCenter(string ccCode)
    {
      lock (costCenterCache)
      {
        if (costCenterCache.Count == 0)
          LoadCostCenters();
        return costCenterCache.SingleOrDefault(cc => cc.Code.EqualNoCase(ccCode, false));
      }
    }

    /// <summary>
    /// Find the id of a cost-center in cache or on server. If not found, -1 is returned.
    /// </summary>
    /// <param name="ccCode"></param>
    /// <returns></returns>
    public int FindCostCenterID(string ccCode)
    {
      var cc = FindCostCenter(ccCode);
      if (cc != null)
        return cc.ID;
      return -1;
    }

    /// <summary>
    /// Find the currency in cache or in server
    /// </summary>
    /// <param name="isoCode"></param>
    /// <returns></returns>
    public Currency FindCurrency(string isoCode)
    {
      lock (currencyCache)
      {
        if (currencyCache.Count == 0)
          LoadCurrencies();
        return currencyCache.SingleOrDefault(c => c.IsoCode.EqualNoCase(isoCode, false));
      }
    }

    /// <summary>
    /// Find the id of a currency in cache or on server. If not found, -1 is returned.
    /// </summary>
    /// <param name="isoCode"></param>
    /// <returns></returns>
    public int FindCurrencyID(string isoCode)
    {
      var curr = FindCurrency(isoCode);
      if (curr != null)
        return curr.ID;
      return -1;
    }

    /// <summary>
    /// Find the Country in cache or in server
    /// </summary>
    /// <param name="countryCode"></param>
    /// <returns></returns>
    public Country FindCountry(string countryCode)
    {
      if (hashCountries.Count == 0)
        LoadCountries();

      if (hashCountries.ContainsKey(countryCode))
        return hashCountries[countryCode];
      return null;
    }

    /// <summary>
    /// Find the id of a country in cache or on server. If not found, -1 is returned.
    /// </summary>
    /// <param name="countryCode"></param>
    /// <returns></returns>
    public int FindCountryID(string countryCode)
    {
      var country = FindCountry(countryCode);
      if (country != null)
        return country.ID;
      return -1;
    }

    /// <summary>
    /// Find the Partner in cache or in server
    /// </summary>
    /// <param name="partnerName"></param>
    /// <returns></returns>
    public Partner FindPartner(string partnerName)
    {
      if (hashPartners.Count == 0)
        LoadPartners();

      if (hashPartners.ContainsKey(partnerName))
        return hashPartners[partnerName];
      return null;
    }

    /// <summary>
    /// Find the id of a partner in cache or on server. If not found, -1 is returned.
    /// </summary>
    /// <param name="partnerName"></param>
    /// <returns></returns>
    public int FindPartnerID(string partnerName)
    {
      var partner = FindPartner(partnerName);
      if (partner != null)
        return partner.ID;
      return -1;
    }

    /// <summary>
    /// Find the Interest in cache or in server
    /// </summary>
    /// <param name="interestName"></param>
    /// <returns></returns>
    public Interest FindInterest(string interestName)
    {
      if (hashInterests.Count == 0)
        LoadInterests();

      if (hashInterests.ContainsKey(interestName))
        return hashInterests[interestName];
      return null;
    }

    /// <summary>
    /// Find the id of a Interest in cache or on server. If not found, -1 is returned.
    /// </summary>
    /// <param name="interestName"></param>
    /// <returns></returns>
    public int FindInterestID(string interestName)
    {
      var interest = FindInterest(interestName);
      if (interest != null)
        return interest.ID;
      return -1;
    }

    /// <summary>
    /// Find the Depreciation in cache or in server
    /// </summary>
    /// <param name="depreciationName"></param>
    /// <returns></returns>
    public Depreciation FindDepreciation(string depreciationName)
    {
      if (hashDepreciation.Count == 0)
        LoadDepreciations();

      if (hashDepreciation.ContainsKey(depreciationName))
        return hashDepreciation[depreciationName];
      return null;
    }

    /// <summary>
    /// Find the id of a Depreciation in cache or on server. If not found, -1 is returned.
    /// </summary>
    /// <param name="depreciationName"></param>
    /// <returns></returns>
    public int FindDepreciationID(string depreciationName)
    {
      var interest = FindDepreciation(depreciationName);
      if (interest != null)
        return interest.ID;
      return -1;
    }
    /// <summary>
    ///Find the Language in cache or in server
    /// </summary>
    /// <param name="languageCode"></param>
    /// <returns></returns>
    public Language FindLanguage(string languageCode)
    {
      if (hashLanguages.Count == 0)
        LoadLanguages();
      if (hashLanguages.ContainsKey(languageCode))
        return hashLanguages[languageCode];
      return null;
    }
    /// <summary>
    /// Find the id of a Language in cache or on server. If not found, -1 is returned.
    /// </summary>
    /// <param name="languageCode"></param>
    /// <returns></returns>
    public int FindLanguageID(string languageCode)
    {
      var language = FindLanguage(languageCode);
      if (language != null)
        return language.ID;
      return -1;
    }
    /// <summary>
    /// Find the Bank in cache or in server
    /// </summary>
    /// <param name="bankCode"></param>
    /// <returns></returns>
    public Bank FindBank(string bankCode)
    {
      if (hashBanks.Count == 0)
        LoadBanks();
      if (hashBanks.ContainsKey(bankCode))
        return hashBanks[bankCode];
      return null;
    }

    /// <summary>
    /// Find the id of a Bank in cache or on server. If not found, -1 is returned.
    /// </summary>
    /// <param name="bankCode"></param>
    /// <returns></returns>
    public int FindBankID(string bankCode)
    {
      var bank = FindBank(bankCode);
      if (bank != null)
        return bank.ID;
      return -1;
    }
    /// <summary>
    /// Find the Bank Account in cache or in server
    /// </summary>
    /// <param name="bankAccountName"></param>
    /// <returns></returns>
    public BankAccount FindBankAccount(string bankAccountName)
    {
      if (hashBankAccounts.Count == 0)
        LoadBankAccounts();
      if (hashBankAccounts.ContainsKey(bankAccountName))
        return hashBankAccounts[bankAccountName];
      return null;
    }

    /// <summary>
    /// Find the id of a Bank Account in cache or on server. If not found, -1 is returned.
    /// </summary>
    /// <param name="bankAccountName"></param>
    /// <returns></returns>
    public int FindBankAccountID(string bankAccountName)
    {
      var bankAccount = FindBankAccount(bankAccountName);
      if (bankAccount != null)
        return bankAccount.ID;
      return -1;
    }

    /// <summary>
    /// Find the Number range in cache or load from server
    /// </summary>
    /// <param name="numRangeCode"></param>
    /// <returns></returns>
    public NumRange FindNumRange(string numRangeCode)
    {
      lock (numRangeCache)
      {
        if (numRangeCache.Count == 0)
          LoadNumRanges();
        return numRangeCache.SingleOrDefault(n => n.Code.EqualNoCase(numRangeCode, false));
      }
    }

    /// <summary>
    /// Find the id of a Number range in cache or on server. If not found, -1 is returned.
    /// </summary>
    /// <param name="numRangeCode"></param>
    /// <returns></returns>
    public int FindNumRangeID(string numRangeCode)
    {
      var curr = FindNumRange(numRangeCode);
      if (curr != null)
        return curr.ID;
      return -1;
    }

    /// <summary>
    /// Find the VAT in cache or in server
    /// </summary>
    /// <param name="vatCode"></param>
    /// <returns></returns>
    public VAT FindVAT(string vatCode)
    {
      return FindVATByDate(vatCode, VatPeriod.DateFrom);
    }

    /// <summary>
    /// Find the id of a VAT in cache or on server. If not found, -1 is returned.
    /// </summary>
    /// <param name="vatCode"></param>
    /// <returns></returns>
    public int FindVATID(string vatCode)
    {
      var vat = FindVAT(vatCode);
      if (vat != null)
        return vat.ID;
      return -1;
    }

    public VAT FindVATByDate(string vatCode, DateTime transactionDate)
    {
      var vat = GetVatCodesByDate(transactionDate, out TzCommandError err);
      return vat.FirstOrDefault(x => x.Code == vatCode);
    }

    /// <summary>
    /// Find the PayType in Cache or in Server
    /// </summary>
    /// <param name="payTypeName"></param>
    /// <returns></returns>
    public PayType FindPayType(string payTypeName)
    {
      if (hashPayTypes.Count == 0)
        LoadPayTypes();
      if (hashPayTypes.ContainsKey(payTypeName))
        return hashPayTypes[payTypeName];
      return null;
    }
    /// <summary>
    /// Find the id of a Pay Type in cache or on server. If not found, -1 is returned.
    /// </summary>
    /// <param name="payTypeName"></param>
    /// <returns></returns>
    public int FindPayTypeID(string payTypeName)
    {
      var payType = FindPayType(payTypeName);
      if (payType != null)
        return payType.ID;
      return -1;
    }

    /// <summary>
    /// Find the PayTerm in Cache or in Server
    /// </summary>
    /// <param name="payTermCode"></param>
    /// <returns></returns>
    public PayTerm FindPayTerm(string payTermCode)
    {
      if (hashPayTerms.Count == 0)
        LoadPayTerms();
      if (hashPayTerms.ContainsKey(payTermCode))
        return hashPayTerms[payTermCode];
      return null;
    }
    /// <summary>
    /// Find the id of a PayTerm in cache or on server. If not found, -1 is returned.
    /// </summary>
    /// <param name="payTermCode"></param>
    /// <returns></returns>
    public int FindPayTermID(string payTermCode)
    {
      var payTerm = FindPayTerm(payTermCode);
      if (payTerm != null)
        return payTerm.ID;
      return -1;
    }
    #endregion

    /// <summary>
    /// Fill the Posting with the VAT, Account and Percent
    /// </summary>
    /// <param name="posting"></param>
    /// <param name="vat"></param>
    /// <returns></returns>
    public bool FillVATPosting(Posting posting, VAT vat)
    {
      if (posting == null || vat == null)
        return false;
      posting.VatFID = vat.ID;
      posting.VatAccountFID = vat.AccountFID;
      posting.VatPercent = vat.Rate;
      posting.VatQuote = vat.Quote;
      posting.IsInclusive = vat.IsInclusive;
      return true;
    }

    /// <summary>
    /// Fill the Posting with the VAT, Account and Percent
    /// </summary>
    /// <param name="posting"></param>
    /// <param name="vatCode"></param>
    /// <returns></returns>
    public bool FillVATPostingByCode(Posting posting, string vatCode)
    {
      var vat = FindVAT(vatCode);
      return FillVATPosting(posting, vat);
    }
  }
}
