using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography.X509Certificates;
using IxtaVik;

namespace JalraRex
{
  /// <summary>
  /// Acount manager Object
  /// </summary>
  internal class TzAccountManager : TzTableManager
  {
    #region Internal Prop

    internal override TzTable TableEnum => TzTable.Account;

    #endregion

    #region Internal Methods

    internal override void Init()
    {
      base.Init();

      hash_COATreeView_Account = new Hashtable();

      updFilter = updFilter ^ TzAccountFilter.CurrentBalance ^ TzAccountFilter.CurrentBalanceFC;
    }

    internal override TzCommandError PreImport()
    {
      TzCommandError e = base.PreImport();
      if (e != TzCommandError.OK) { return e; }

      TzBaseManager tm;

      tm = parent.GetManager(TzTable.Currency);
      if (tm != null)
      {
        TzCurrencyManager cm = (TzCurrencyManager)tm;
        hash_Account_ProfitCurrency = cm.ProfitAccounts;
        hash_Account_LossCurrency = cm.LossAccounts;
      }

      tm = parent.GetManager(TzTable.VATRate);
      if (tm != null)
      {
        TzVATRateManager vm = (TzVATRateManager)tm;
        hash_Account_VATRate = vm.Accounts;
      }

      tm = parent.GetManager(TzTable.BankAccount);
      if (tm != null)
      {
        TzBankAccountManager bm = (TzBankAccountManager)tm;
        hash_Account_BankAccount = bm.Accounts;
      }

      tm = parent.GetManager(TzTable.COATreeView);
      if (tm != null)
      {
        TzCOATreeViewManager cm = (TzCOATreeViewManager)tm;
        hash_Account_COATreeView = cm.Accounts;
        AccCoaTreeViewIDs = cm.AccCoaTreeViewIDs;
      }

      tm = parent.GetManager(TzTable.FiscalYear);
      if (tm != null)
      {
        TzFiscalYearManager fm = (TzFiscalYearManager)tm;
        fm.GetData(ref dt_FiscalYears);
        hash_Account_FiscalYear = fm.Accounts;
      }

      if (hash_Account_BankAccount == null ||
          hash_Account_ProfitCurrency == null ||
          hash_Account_LossCurrency == null ||
          hash_Account_VATRate == null ||
          hash_Account_COATreeView == null ||
          dt_FiscalYears == null ||
          hash_Account_FiscalYear == null ||
          AccCoaTreeViewIDs == null) { return TzCommandError.Import_CouldNotHookToRelatedTable; }

      return e;


    }

    internal override TzCommandError Export()
    {
      TzCommandError e = base.Export();
      if (e != TzCommandError.OK) return e;

      if (parent.ExportKind == TzExportKind.OutcomingMovements) //move balances
      {

        DataTable exp=parent.DS_OUT.Tables["Account"];
        exp.PrimaryKey = new DataColumn[] { exp.Columns[pKey.Name] };

        int sourceFiscalYearID = -1;
        TzDBManager dbm = new TzDBManager(TZ_CI);
        dbm.Table = TzTable.FiscalYear;
        dbm.SelFlt = dbm.SelFlt.Empty |
            TzFiscalYearFilter.FiscalYearID |
            TzFiscalYearFilter.StartDate;
        dbm.Criteria.Add(TzFiscalYearFilter.ClientFID, TzSQLOperator.Equal, parent.clientID);
        dbm.Order.Add(TzFiscalYearFilter.StartDate);
        e = dbm.dbSelect(out TzDataTable dtFY);
        if (e != TzCommandError.OK) return e;


        foreach (TzDataRow row in dtFY) // compute prev fiscalYearID of Export
        {
          if (row.ID == parent.fiscalYearID)
          {
            break;
          }
          sourceFiscalYearID = row.ID;
        }

        dbm.Table = TzTable.Balance;
        dbm.SelFlt = dbm.SelFlt.All;
        dbm.Criteria.Add(TzBalanceFrnFilter.AccountTypeID, TzSQLOperator.In, new object[] { TzAccountTypeEnum.Active, TzAccountTypeEnum.Passive });
        dbm.Criteria.Add(TzBalanceFilter.FiscalYearFID, TzSQLOperator.Equal, sourceFiscalYearID);
        e = dbm.dbSelect(out TzDataTable dtSourceBalance);
        if (e != TzCommandError.OK) return e;

        dbm.Table = TzTable.Balance;
        dbm.SelFlt = dbm.SelFlt.All;
        dbm.Criteria.Add(TzBalanceFrnFilter.AccountTypeID, TzSQLOperator.In, new object[] { TzAccountTypeEnum.Active, TzAccountTypeEnum.Passive });
        dbm.Criteria.Add(TzBalanceFilter.FiscalYearFID, TzSQLOperator.Equal, parent.fiscalYearID);
        e = dbm.dbSelect(out DataTable dtTargetBalance);
        if (e != TzCommandError.OK) return e;

        dtTargetBalance.PrimaryKey = new DataColumn[] { dtTargetBalance.Columns["accountFID"] };

        foreach (TzDataRow row in dtSourceBalance.Rows)
        {
          var foundRows = exp.Select(string.Format("accountID = {0}", row[TzBalanceFilter.AccountFID].IntValue));
          var foundRowsTaget = dtTargetBalance.Select(string.Format("accountFID = {0}", row[TzBalanceFilter.AccountFID].IntValue));

          decimal resultCFDebit = (decimal)foundRowsTaget[0]["resultCFDebitAmount"];
          decimal resultCFCredit = (decimal)foundRowsTaget[0]["resultCFCreditAmount"];

          decimal deltaBalance = row[TzBalanceFilter.TrnDebitAmount].DecimalValue + resultCFDebit - (row[TzBalanceFilter.TrnCreditAmount].DecimalValue + resultCFCredit);
          decimal deltaBalanceFC = row[TzBalanceFilter.TrnDebitAmountFC].DecimalValue + resultCFDebit - (row[TzBalanceFilter.TrnCreditAmountFC].DecimalValue + resultCFCredit);

          decimal previusStartBalance = foundRows[0].Field<decimal>("startingBalance");
          decimal previusStartBalanceFC = foundRows[0].Field<decimal>("startingBalanceFC");

          decimal closingBalance = (foundRows[0].Field<TzAccountTypeEnum>("accTypeFID") == TzAccountTypeEnum.Active ? deltaBalance : -deltaBalance) + previusStartBalance;
          decimal closingBalanceFC = (foundRows[0].Field<TzAccountTypeEnum>("accTypeFID") == TzAccountTypeEnum.Active ? deltaBalanceFC : -deltaBalanceFC) + previusStartBalanceFC;



          foundRows[0]["startingBalance"] = closingBalance;
          foundRows[0]["startingBalanceFC"] = closingBalanceFC;
        }



      }

      return TzCommandError.OK;
    }


    internal override TzCommandError Import()
    {
      TzCommandError e = TzCommandError.OK;
      TzDataTable dtTmp;

      if (parent.IsNewClient)
      {
        e = base.Import();
        if (e != TzCommandError.OK) { return e; }

      }
      else if (parent.isClientVerify)
      {
        if (listToFix.Count > 0)
        {
          foreach (TzDataRow row in listToFix)
          {
            e = ImportRow(row, false);
            if (e != TzCommandError.OK) { return e; }

            AddError(new TzWarningItem(TzCommandError.Import_CreatingNewBalance, row));
          }
        }

        e = base.Import();
        if (e != TzCommandError.OK) { return e; }

      }
      else
      {
        if (dt != null)
        {

          foreach (DataRow r in dt.Rows)
          {

            TzDataRow row = new TzDataRow(r);
            int newAccID = row.ID;
            int COATFID = row[TzAccountFilter.COATreeViewFID].IntValue;
            int destCOATFID = -1;
            if (!parent.FindID(TzTable.COATreeView, COATFID, ref destCOATFID))
            {
              e = AddError(new TzErrorItem(TzCommandError.Import_Element_NotFound, row));
              if (e != TzCommandError.OK) { return e; }

              continue;
            }

            dbm.Table = TzTable.Account;
            dbm.SelFlt = dbm.SelFlt.Empty |
                TzAccountFilter.AccountFID;
            dbm.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.Equal, parent.clientID);
            dbm.Criteria.Add(TzAccountFilter.COATreeViewFID, TzSQLOperator.Equal, destCOATFID);

            e = dbm.dbSelect(out dtTmp);
            if (e != TzCommandError.OK) { return e; }

            if (dtTmp.Rows.Count == 0)
            {
              e = OnCheckRow(row);
              if (e != TzCommandError.OK)
              {
                e = AddError(new TzErrorItem(e,row));
                return e;
              }
              e = OnImportRow(row);
              if (e != TzCommandError.OK) { return e; }
            }
            else
            {
              e = AddElement(newAccID, dtTmp.Rows[0].ID);
              if (e != TzCommandError.OK) { return e; }
            }
          }//End FOR
        }
      }

      dtTmp = null;

      if (AccCoaTreeViewIDs.Count > 0)
      {
        ArrayList aList = new ArrayList();
        foreach (int key in AccCoaTreeViewIDs)
        {
          Object ftmp = hash_COATreeView_Account[key];
          if (ftmp == null)
          {
            aList.Add(key);
            continue;
          }

          int fid = (int)ftmp;
          dbm.Table = TzTable.COATreeView;
          dbm.DataRow[TzCOATreeViewFilter.AccountFID].Value = fid;
          dbm.UpdFlt = dbm.UpdFlt.Empty |
              TzCOATreeViewFilter.AccountFID;
          dbm.Criteria.Add(TzCOATreeViewFilter.COATreeViewFID, TzSQLOperator.Equal, key);
          e = dbm.dbUpdate();
          if (e != TzCommandError.OK) { return e; }

        }
        if (aList.Count > 0)
        {
          dbm.Table = TzTable.COATreeView;
          dbm.Criteria.Add(TzCOATreeViewFilter.COATreeViewFID, TzSQLOperator.In, aList);
          e = dbm.dbDelete();
          if (e != TzCommandError.OK) { return e; }

          TzCOATreeViewManager cm = (TzCOATreeViewManager)parent.GetManager(TzTable.COATreeView);
          foreach (int i in aList)
          {
            TzDataRow atr = (TzDataRow)cm.COATreeViews[i];
            AddError(new TzErrorItem(TzCommandError.Import_COATreeView_NotFound, atr));
          }
          e = cm.CheckTreeBuilding();
          if (e != TzCommandError.OK) { return e; }
        }
      }

      if (hash_Account_COATreeView.Count > 0)
      {
        dtTmp = null;

        foreach (int key in hash_Account_COATreeView.Keys)
        {
          int AccountFID = -1;
          Object ftmp = hashIDs[key];
          if (ftmp != null)
          {
            AccountFID = (int)ftmp;
          }
          int[] ar = (int[])hash_Account_COATreeView[key];
          foreach (int childFID in ar)
          {
            if (AccountFID == -1)
            {
              dbm.Table = TzTable.COATreeView;
              dbm.SelFlt = dbm.SelFlt.All;
              dbm.Criteria.Add(TzCOATreeViewFilter.COATreeViewFID, TzSQLOperator.Equal, childFID);
              e = dbm.dbSelect(out dtTmp);
              if (e != TzCommandError.OK) { return e; }

              TzErrorItem ei = new TzErrorItem(TzCommandError.Import_COATreeView_NotFound, dtTmp.Rows[0]);
              e = AddError(ei);
              if (e != TzCommandError.OK) { return e; }
              continue;
            }

            dbm.Table = TzTable.COATreeView;
            dbm.DataRow[TzCOATreeViewFilter.AccountFID].Value = AccountFID;
            dbm.Criteria.Add(TzCOATreeViewFilter.COATreeViewFID, TzSQLOperator.Equal, childFID);
            dbm.UpdFlt = dbm.UpdFlt.Empty |
              TzCOATreeViewFilter.AccountFID;
            e = dbm.dbUpdate();
            if (e != TzCommandError.OK) { return e; }

          }
          if (AccountFID == -1)
          {
            e = TzCommandError.Import_COATreeView_NotFound;
            return e;
          }
        }
      }

      if (hash_Account_BankAccount.Count > 0)
      {
        dtTmp = null;

        foreach (int key in hash_Account_BankAccount.Keys)
        {
          int AccountFID = -1;
          Object ftmp = hashIDs[key];
          if (ftmp != null)
          {
            AccountFID = (int)ftmp;
          }
          int[] ar = (int[])hash_Account_BankAccount[key];
          foreach (int childFID in ar)
          {
            if (AccountFID == -1)
            {
              dbm.Table = TzTable.BankAccount;
              dbm.SelFlt = dbm.SelFlt.All;
              dbm.Criteria.Add(TzBankAccountFilter.BankAccountFID, TzSQLOperator.Equal, childFID);
              e = dbm.dbSelect(out dtTmp);
              if (e != TzCommandError.OK) { return e; }

              TzErrorItem ei = new TzErrorItem(TzCommandError.Import_BankAccount_NotFound, dtTmp.Rows[0]);
              e = AddError(ei);
              if (e != TzCommandError.OK) { return e; }
              continue;
            }

            dbm.Table = TzTable.BankAccount;
            dbm.DataRow[TzBankAccountFilter.AccountFID].Value = AccountFID;
            dbm.Criteria.Add(TzBankAccountFilter.BankAccountFID, TzSQLOperator.Equal, childFID);
            dbm.UpdFlt = dbm.UpdFlt.Empty |
              TzBankAccountFilter.AccountFID;
            e = dbm.dbUpdate();
            if (e != TzCommandError.OK) { return e; }

          }
        }
      }

      if (hash_Account_ProfitCurrency.Count > 0)
      {
        dtTmp = null;

        foreach (int key in hash_Account_ProfitCurrency.Keys)
        {
          int AccountFID = -1;
          Object ftmp = hashIDs[key];
          if (ftmp != null)
          {
            AccountFID = (int)ftmp;
          }
          int[] ar = (int[])hash_Account_ProfitCurrency[key];
          foreach (int childFID in ar)
          {
            if (AccountFID == -1)
            {
              dbm.Table = TzTable.Currency;
              dbm.SelFlt = dbm.SelFlt.All;
              dbm.Criteria.Add(TzCurrencyFilter.CurrencyFID, TzSQLOperator.Equal, childFID);
              e = dbm.dbSelect(out dtTmp);
              if (e != TzCommandError.OK) { return e; }

              TzErrorItem ei = new TzErrorItem(TzCommandError.Import_Currency_NotFound, dtTmp.Rows[0]);
              e = AddError(ei);
              if (e != TzCommandError.OK) { return e; }
              continue;
            }

            dbm.Table = TzTable.Currency;
            dbm.DataRow[TzCurrencyFilter.ProfitAccountFID].Value = AccountFID;
            dbm.Criteria.Add(TzCurrencyFilter.CurrencyFID, TzSQLOperator.Equal, childFID);
            dbm.UpdFlt = dbm.UpdFlt.Empty |
              TzCurrencyFilter.ProfitAccountFID;
            e = dbm.dbUpdate();
            if (e != TzCommandError.OK) { return e; }

          }
        }
      }

      if (hash_Account_LossCurrency.Count > 0)
      {
        dtTmp = null;

        foreach (int key in hash_Account_LossCurrency.Keys)
        {
          int AccountFID = -1;
          Object ftmp = hashIDs[key];
          if (ftmp != null)
          {
            AccountFID = (int)ftmp;
          }
          int[] ar = (int[])hash_Account_LossCurrency[key];
          foreach (int childFID in ar)
          {
            if (AccountFID == -1)
            {
              dbm.Table = TzTable.Currency;
              dbm.SelFlt = dbm.SelFlt.All;
              dbm.Criteria.Add(TzCurrencyFilter.CurrencyFID, TzSQLOperator.Equal, childFID);
              e = dbm.dbSelect(out dtTmp);
              if (e != TzCommandError.OK) { return e; }

              TzErrorItem ei = new TzErrorItem(TzCommandError.Import_Currency_NotFound, dtTmp.Rows[0]);
              e = AddError(ei);
              if (e != TzCommandError.OK) { return e; }
              continue;
            }

            dbm.Table = TzTable.Currency;
            dbm.DataRow[TzCurrencyFilter.LossAccountFID].Value = AccountFID;
            dbm.Criteria.Add(TzCurrencyFilter.CurrencyFID, TzSQLOperator.Equal, childFID);
            dbm.UpdFlt = dbm.UpdFlt.Empty |
              TzCurrencyFilter.LossAccountFID;
            e = dbm.dbUpdate();
            if (e != TzCommandError.OK) { return e; }

          }
        }
      }

      if (hash_Account_VATRate.Count > 0)
      {
        dtTmp = null;

        foreach (int key in hash_Account_VATRate.Keys)
        {
          int AccountFID = -1;
          Object ftmp = hashIDs[key];
          if (ftmp != null)
          {
            AccountFID = (int)ftmp;
          }
          int[] ar = (int[])hash_Account_VATRate[key];
          foreach (int childFID in ar)
          {
            if (AccountFID == -1)
            {
              dbm.Table = TzTable.VATRate;
              dbm.SelFlt = dbm.SelFlt.All;
              dbm.FrnFlt = dbm.FrnFlt.Empty |
                TzVATRateFrnFilter.VATLongName;
              dbm.Criteria.Add(TzVATRateFilter.VATRateFID, TzSQLOperator.Equal, childFID);
              e = dbm.dbSelect(out dtTmp);
              if (e != TzCommandError.OK) { return e; }

              TzErrorItem ei = new TzErrorItem(TzCommandError.Import_VATRate_NotFound, dtTmp.Rows[0]);
              e = AddError(ei);
              if (e != TzCommandError.OK) { return e; }
              continue;
            }

            dbm.Table = TzTable.VATRate;
            dbm.DataRow[TzVATRateFilter.AccountFID].Value = AccountFID;
            dbm.Criteria.Add(TzVATRateFilter.VATRateFID, TzSQLOperator.Equal, childFID);
            dbm.UpdFlt = dbm.UpdFlt.Empty |
              TzVATRateFilter.AccountFID;
            e = dbm.dbUpdate();
            if (e != TzCommandError.OK) { return e; }

          }
        }
      }

      if (hash_Account_FiscalYear.Count > 0)
      {
        dtTmp = null;

        foreach (int key in hash_Account_FiscalYear.Keys)
        {
          int AccountFID = -1;
          Object ftmp = hashIDs[key];
          if (ftmp != null)
          {
            AccountFID = (int)ftmp;
          }
          if (parent.IsNewClient || parent.isClientVerify)
          {
            if (AccountFID == -1 && TzTypesSettings.isDebugMode)
            {
              dbm.Table = TzTable.Account;
              dbm.SelFlt = dbm.SelFlt.Empty |
                TzAccountFilter.AccountFID;
              dbm.Criteria.Add(TzAccountFrnFilter.BusinessID, TzSQLOperator.Equal, "2900");
              dbm.Criteria.Add(TzAccountFilter.AccountTypeID, TzSQLOperator.Equal, 2);

              dbm.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.Equal, parent.clientID);
              e = dbm.dbSelect(out dtTmp);
              if (e != TzCommandError.OK) { return e; }

              if (dtTmp.Rows.Count == 1)
              {
                AccountFID = dtTmp.Rows[0].ID;
              }

            }
          }

          int[] childFIDs = (int[])hash_Account_FiscalYear[key];
          foreach (int childFID in childFIDs)
          {
            if (AccountFID == -1)
            {
              dbm.Table = TzTable.FiscalYear;
              dbm.SelFlt = dbm.SelFlt.All;
              dbm.Criteria.Add(TzFiscalYearFilter.FiscalYearID, TzSQLOperator.Equal, childFID);
              e = dbm.dbSelect(out dtTmp);
              if (e != TzCommandError.OK) { return e; }
              TzErrorItem ei = new TzWarningItem(TzCommandError.Import_FiscalYear_NotFound, dtTmp.Rows[0]);
              e = AddError(ei);
              if (e != TzCommandError.OK) { return e; }
              continue;
            }
            e = TzResultManager.SetResultAccount(dbm.DBInfo, childFID, AccountFID);
            if (e != TzCommandError.OK) { return e; }
          }
        }
      }

      if (parent.isUpdateDefaults)
      {
        // First check integrity
        if (parent.defFeeAccountFID != -1)
        {
          int fID = -1;
          parent.FindID(TzTable.Account, parent.defFeeAccountFID, ref fID, true);
          parent.defFeeAccountFID = fID;
        }
        if (parent.defDebtorAccountFID != -1)
        {
          int fID = -1;
          parent.FindID(TzTable.Account, parent.defDebtorAccountFID, ref fID, true);
          parent.defDebtorAccountFID = fID;
        }
        if (parent.defCreditorAccountFID != -1)
        {
          int fID = -1;
          parent.FindID(TzTable.Account, parent.defCreditorAccountFID, ref fID, true);
          parent.defCreditorAccountFID = fID;
        }
        if (parent.defDebtorDiscountAccountFID != -1)
        {
          int fID = -1;
          parent.FindID(TzTable.Account, parent.defDebtorDiscountAccountFID, ref fID, true);
          parent.defDebtorDiscountAccountFID = fID;
        }
        if (parent.defCreditorDiscountAccountFID != -1)
        {
          int fID = -1;
          parent.FindID(TzTable.Account, parent.defCreditorDiscountAccountFID, ref fID, true);
          parent.defCreditorDiscountAccountFID = fID;
        }
        if (parent.defDebtorWriteOffAccountFID != -1)
        {
          int fID = -1;
          parent.FindID(TzTable.Account, parent.defDebtorWriteOffAccountFID, ref fID, true);
          parent.defDebtorWriteOffAccountFID = fID;
        }
        if (parent.defCreditorWriteOffAccountFID != -1)
        {
          int fID = -1;
          parent.FindID(TzTable.Account, parent.defCreditorWriteOffAccountFID, ref fID, true);
          parent.defCreditorWriteOffAccountFID = fID;
        }
        if (parent.defRoundDifferenceAccountFID != -1)
        {
          int fID = -1;
          parent.FindID(TzTable.Account, parent.defRoundDifferenceAccountFID, ref fID, true);
          parent.defRoundDifferenceAccountFID = fID;
        }
        if (parent.defShippingAccountFID != -1)
        {
          int fID = -1;
          parent.FindID(TzTable.Account, parent.defShippingAccountFID, ref fID, true);
          parent.defShippingAccountFID = fID;
        }
        if (parent.defChargeAccountFID != -1)
        {
          int fID = -1;
          parent.FindID(TzTable.Account, parent.defChargeAccountFID, ref fID, true);
          parent.defChargeAccountFID = fID;
        }
        if (parent.defDiscountAccountFID != -1)
        {
          int fID = -1;
          parent.FindID(TzTable.Account, parent.defDiscountAccountFID, ref fID, true);
          parent.defDiscountAccountFID = fID;
        }
        if (parent.defAccrualAccountFID != -1)
        {
          int fID = -1;
          parent.FindID(TzTable.Account, parent.defAccrualAccountFID, ref fID, true);
          parent.defAccrualAccountFID = fID;
        }
        if (parent.defDeferralAccountFID != -1)
        {
          int fID = -1;
          parent.FindID(TzTable.Account, parent.defDeferralAccountFID, ref fID, true);
          parent.defDeferralAccountFID = fID;
        }
        if (parent.defCashAccountFID != -1)
        {
          int fID = -1;
          parent.FindID(TzTable.Account, parent.defCashAccountFID, ref fID, true);
          parent.defCashAccountFID = fID;
        }
        if (parent.defCostAccountFID != -1)
        {
          int fID = -1;
          parent.FindID(TzTable.Account, parent.defCostAccountFID, ref fID, true);
          parent.defCostAccountFID = fID;
        }
        if (parent.defRevenueAccountFID != -1)
        {
          int fID = -1;
          parent.FindID(TzTable.Account, parent.defRevenueAccountFID, ref fID, true);
          parent.defRevenueAccountFID = fID;
        }

        var acc = parent.FindRow(TzTable.Account, TzAccountFilter.AccountFID, parent.defAccrualAccountFID);
        var def = parent.FindRow(TzTable.Account, TzAccountFilter.AccountFID, parent.defDeferralAccountFID);

        if ((object)acc == null)
        {
          parent.defAccrualAccountFID = -1;
        }
        else
        {
          if (acc[TzAccountFilter.AccountTypeID].IntValue != (int)TzAccountTypeEnum.Active)
          {
            if ((object)def != null && def[TzAccountFilter.AccountTypeID].IntValue == (int)TzAccountTypeEnum.Active)
            {
              parent.defAccrualAccountFID = def.ID;
            }
            else
            {
              parent.defAccrualAccountFID = -1;
            }
          }
        }

        if ((object)def == null)
        {
          parent.defDeferralAccountFID = -1;
        }
        else
        {
          if (def[TzAccountFilter.AccountTypeID].IntValue != (int)TzAccountTypeEnum.Passive)
          {
            if ((object)acc != null && acc[TzAccountFilter.AccountTypeID].IntValue == (int)TzAccountTypeEnum.Passive)
            {
              parent.defDeferralAccountFID = acc.ID;
            }
            else
            {
              parent.defDeferralAccountFID = -1;
            }
          }
        }


        // Then update
        dbm.Table = TzTable.IsDefault;
        dbm.DataRow[TzIsDefaultFilter.FeeAccountFID].Value = parent.defFeeAccountFID;
        dbm.DataRow[TzIsDefaultFilter.DebtorAccountFID].Value = parent.defDebtorAccountFID;
        dbm.DataRow[TzIsDefaultFilter.CreditorAccountFID].Value = parent.defCreditorAccountFID;
        dbm.DataRow[TzIsDefaultFilter.DebtorDiscountAccountFID].Value = parent.defDebtorDiscountAccountFID;
        dbm.DataRow[TzIsDefaultFilter.CreditorDiscountAccountFID].Value = parent.defCreditorDiscountAccountFID;
        dbm.DataRow[TzIsDefaultFilter.DebtorWriteOffAccountFID].Value = parent.defDebtorWriteOffAccountFID;
        dbm.DataRow[TzIsDefaultFilter.CreditorWriteOffAccountFID].Value = parent.defCreditorWriteOffAccountFID;
        dbm.DataRow[TzIsDefaultFilter.AccrualAccountFID].Value = parent.defAccrualAccountFID;
        dbm.DataRow[TzIsDefaultFilter.DeferralAccountFID].Value = parent.defDeferralAccountFID;
        dbm.DataRow[TzIsDefaultFilter.RoundDifferenceAccountFID].Value = parent.defRoundDifferenceAccountFID;
        dbm.DataRow[TzIsDefaultFilter.ShippingAccountFID].Value = parent.defShippingAccountFID;
        dbm.DataRow[TzIsDefaultFilter.ChargeAccountFID].Value = parent.defChargeAccountFID;
        dbm.DataRow[TzIsDefaultFilter.DiscountAccountFID].Value = parent.defDiscountAccountFID;
        dbm.DataRow[TzIsDefaultFilter.CashAccountFID].Value = parent.defCashAccountFID;
        dbm.DataRow[TzIsDefaultFilter.CostAccountFID].Value = parent.defCostAccountFID;
        dbm.DataRow[TzIsDefaultFilter.RevenueAccountFID].Value = parent.defRevenueAccountFID;
        dbm.UpdFlt = dbm.UpdFlt.Empty |
          TzIsDefaultFilter.FeeAccountFID |
          TzIsDefaultFilter.DebtorAccountFID |
          TzIsDefaultFilter.CreditorAccountFID |
          TzIsDefaultFilter.DebtorDiscountAccountFID |
          TzIsDefaultFilter.CreditorDiscountAccountFID |
          TzIsDefaultFilter.DebtorWriteOffAccountFID |
          TzIsDefaultFilter.CreditorWriteOffAccountFID |
          TzIsDefaultFilter.AccrualAccountFID |
          TzIsDefaultFilter.DeferralAccountFID |
          TzIsDefaultFilter.RoundDifferenceAccountFID |
          TzIsDefaultFilter.ShippingAccountFID |
          TzIsDefaultFilter.ChargeAccountFID |
          TzIsDefaultFilter.DiscountAccountFID |
          TzIsDefaultFilter.CashAccountFID |
          TzIsDefaultFilter.CostAccountFID |
          TzIsDefaultFilter.RevenueAccountFID;
        dbm.Criteria.Add(TzIsDefaultFilter.ClientFID, TzSQLOperator.Equal, parent.clientID);
        e = dbm.dbUpdate();
        if (e != TzCommandError.OK) { return e; }
      }

      if (parent.IsNewClient || parent.isClientVerify)
      {
        dbm.Table = TzTable.Currency;
        dbm.SelFlt = dbm.SelFlt.All;
        dbm.Criteria.Add(TzCurrencyFilter.ClientFID, TzSQLOperator.Equal, parent.clientID);
        dbm.Criteria.Add(TzCurrencyFrnFilter.IsActive, TzSQLOperator.Equal, true);
        dbm.Criteria.BeginGroup();
        dbm.Criteria.Add(TzCurrencyFilter.ProfitAccountFID, TzSQLOperator.Equal, -1);
        dbm.Criteria.GroupOperator(TzSQLGroupOperator.OR);
        dbm.Criteria.Add(TzCurrencyFilter.LossAccountFID, TzSQLOperator.Equal, -1);
        dbm.Criteria.EndGroup();
        dbm.Criteria.GroupOperator(TzSQLGroupOperator.AND);
        dbm.Criteria.Add(TzCurrencyFilter.CurrencyFID, TzSQLOperator.NotEqual, parent.defCurrencyFID);
        e = dbm.dbSelect(out dtTmp);
        if (e != TzCommandError.OK) { return e; }

        if (dtTmp.Rows.Count > 0)
        {
          foreach (TzDataRow row in dtTmp.Rows)
          {
            AddError(new TzWarningItem(TzCommandError.Import_Account_NotSet, row));
          }
        }

        dbm.Table = TzTable.COATreeView;
        dbm.SelFlt = dbm.SelFlt.All;
        dbm.FrnFlt = dbm.FrnFlt.Empty |
          TzCOATreeViewFrnFilter.AccountTypeID |
          TzCOATreeViewFrnFilter.IsGroup;
        dbm.Criteria.Add(TzCOATreeViewFrnFilter.ClientFID, TzSQLOperator.Equal, parent.clientID);
        dbm.Criteria.GroupOperator(TzSQLGroupOperator.AND);
        dbm.Criteria.BeginGroup();
        dbm.Criteria.BeginGroup();
        dbm.Criteria.Add(TzCOATreeViewFrnFilter.IsGroup, TzSQLOperator.Equal, 0);
        dbm.Criteria.Add(TzCOATreeViewFrnFilter.AccountTypeID, TzSQLOperator.In, new int[] { (int)TzAccountTypeEnum.Active, (int)TzAccountTypeEnum.Passive });
        dbm.Criteria.EndGroup();
        dbm.Criteria.GroupOperator(TzSQLGroupOperator.OR);
        dbm.Criteria.BeginGroup();
        dbm.Criteria.Add(TzCOATreeViewFrnFilter.IsGroup, TzSQLOperator.Equal, 1);
        dbm.Criteria.Add(TzCOATreeViewFrnFilter.AccountTypeID, TzSQLOperator.In, new int[] { (int)TzAccountTypeEnum.Revenue, (int)TzAccountTypeEnum.Costs });
        dbm.Criteria.EndGroup();
        dbm.Criteria.EndGroup();
        e = dbm.dbSelect(out dtTmp);
        if (e != TzCommandError.OK) { return e; }

        if (dtTmp.Rows.Count > 0)
        {
          foreach (TzDataRow row in dtTmp.Rows)
          {
            e = AddError(new TzWarningItem(TzCommandError.Import_Account_NotLinked, row));
            if (e != TzCommandError.OK) { return e; }

          }
        }

      }

      dbm.Table = TzTable.Account;
      dbm.SelFlt = dbm.SelFlt.Empty |
            TzAccountFilter.AccountFID;
      dbm.FrnFlt = dbm.FrnFlt.Empty |
          TzAccountFrnFilter.BusinessID |
          TzAccountFrnFilter.InfoText;
      dbm.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.Equal, parent.clientID);
      dbm.Criteria.BeginGroup();
      dbm.Criteria.Add(TzAccountFrnFilter.COATreeViewIsStillMissing, TzSQLOperator.Equal, false);
      dbm.Criteria.GroupOperator(TzSQLGroupOperator.OR);
      dbm.Criteria.Add(TzAccountFrnFilter.ParentAccountFID, TzSQLOperator.NotEqual, 1);
      dbm.Criteria.EndGroup();
      e = dbm.dbSelect(out dtTmp);
      if (e != TzCommandError.OK) { return e; }

      if (dtTmp.Rows.Count > 0)
      {
        foreach (TzDataRow row in dtTmp.Rows)
        {
          int accountFID = row.ID;
          string businessID = row[TzAccountFrnFilter.BusinessID].StringValue;
          if (parent.isClientVerify || parent.IsNewClient)
          {
            dbm.Table = TzTable.COATreeView;
            dbm.SelFlt = dbm.SelFlt.Empty |
              TzCOATreeViewFilter.AccountFID;
            dbm.Criteria.Add(TzCOATreeViewFilter.AccountGrpFID, TzSQLOperator.Equal, 1);
            dbm.Criteria.Add(TzCOATreeViewFrnFilter.ClientFID, TzSQLOperator.Equal, parent.clientID);
            dbm.Criteria.Add(TzCOATreeViewFrnFilter.ShowsIsLocked, TzSQLOperator.Equal, true);
            dbm.Criteria.Add(TzCOATreeViewFilter.TreeLevel, TzSQLOperator.Equal, businessID);
            e = dbm.dbSelect(out TzDataTable dtFnd);
            if (e != TzCommandError.OK) { return e; }

            if (dtFnd.Rows.Count == 0)
            {
              e = AddError(new TzErrorItem(TzCommandError.Import_Account_Corrupted, row));
              if (e != TzCommandError.OK) { return e; }
              continue;
            }
            else
            {
              e = AddError(new TzWarningItem(TzCommandError.Import_Account_Nolonger_Corrupted, row));
              if (e != TzCommandError.OK) { return e; }
            }

            // Vymaz Account
            dbm.Table = TzTable.Account;
            dbm.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.Equal, parent.clientID);
            dbm.Criteria.Add(TzAccountFilter.AccountFID, TzSQLOperator.Equal, accountFID);
            e = dbm.dbDelete();
            if (e != TzCommandError.OK) { return e; }

            // Vymaz Balance

            dbm.Table = TzTable.Balance;
            dbm.Criteria.Add(TzBalanceFrnFilter.ClientFID, TzSQLOperator.Equal, parent.clientID);
            dbm.Criteria.Add(TzBalanceFilter.AccountFID, TzSQLOperator.Equal, accountFID);
            e = dbm.dbDelete();
            if (e != TzCommandError.OK) { return e; }



            int coatfid = dtFnd.Rows[0][TzCOATreeViewFilter.AccountFID].IntValue;
            List<object> keysToUpdate = new List<object>();
            foreach (object key in IDs.Keys)
            {
              if (IDs[key].Equals(accountFID))
              {
                keysToUpdate.Add(key);
              }
            }
            foreach (object key in keysToUpdate)
            {
              IDs[key] = coatfid;
            }
          }
          else
          {
            e = AddError(new TzErrorItem(TzCommandError.Import_Account_Corrupted, row));
            if (e != TzCommandError.OK) { return e; }
          }
        }
      }


      return e;

    }

    internal override TzCommandError OnCheckRow(TzDataRow row)
    {

      TzCommandError r = TzCommandError.OK;

      TzAccountTypeEnum accountType = (TzAccountTypeEnum)row[TzAccountFilter.AccountTypeID].IntValue;
      if (accountType != TzAccountTypeEnum.Active &&
          accountType != TzAccountTypeEnum.Passive &&
          accountType != TzAccountTypeEnum.Revenue &&
          accountType != TzAccountTypeEnum.Costs)
      {
        r = TzCommandError.Import_ColumnValue_Is_Invalid;
        AddError(new TzErrorItem(r, row));
        return r;
      }

      int COATreeViewID = row[TzAccountFilter.COATreeViewFID].IntValue;
      int COATreeViewFID = -1;
      if (parent.FindID(TzTable.COATreeView, COATreeViewID, ref COATreeViewFID))
      {
        row[TzAccountFilter.COATreeViewFID].Value = COATreeViewFID;
        TzDataRow dr = parent.FindRow(TzTable.COATreeView,TzCOATreeViewFilter.COATreeViewFID, COATreeViewFID);
        if ((object)dr== null) { dr= GetCOATreeView(COATreeViewID);}
        if ((object)dr != null) {

          row[TzAccountFrnFilter.BusinessID].Value = dr[TzCOATreeViewFilter.TreeLevel].Value;

          row[TzAccountFrnFilter.InfoText].Value= dr[TzCOATreeViewFilter.InfoText].Value;

          if (dr[TzCOATreeViewFilter.AccountGrpFID].IntValue != 1) // 1 is equivalent for ACCOUNT
            {
              r = TzCommandError.Import_Element_NotFound;
              AddError(new TzErrorItem(r, row));
              return r;
            }
          } 
       }
       else { return TzCommandError.Import_Element_NotFound; }
      

      int currencyFID = row[TzAccountFilter.CurrencyFID].IntValue;
      if (currencyFID != -1)
      {
        int destCurrencyFID = -1;
        if (parent.FindID(TzTable.Currency, currencyFID, ref destCurrencyFID))
        {
          row[TzAccountFilter.CurrencyFID].Value = destCurrencyFID;
        }
        else
        {
          return TzCommandError.Import_Currency_NotMapped;
        }
      }
      else
        row[TzAccountFilter.CurrencyFID].Value = parent.defCurrencyFID;


      int vatRateFID = row[TzAccountFilter.VATRateFID].IntValue;
      if (vatRateFID != -1)
      {
        int destVATRateFID = -1;
        if (!parent.FindID(TzTable.VATCode, vatRateFID, ref destVATRateFID))
        {
          if (parent.ImportKind == TzImportKind.EntireClient)
          {
            r = AddError(new TzWarningItem(TzCommandError.Import_VATCode_NotFound, row));
            if (r != TzCommandError.OK) { return r; }
          }
          else
          {
            return TzCommandError.Import_VATCode_NotFound;
          }
        }
        row[TzAccountFilter.VATRateFID].Value = destVATRateFID;
      }


      int bankAccountFID = row[TzAccountFilter.BankAccountFID].IntValue;
      if (bankAccountFID != -1)
      {
        int destBankAccountFID = -1;
        if (!parent.FindID(TzTable.ClientBankAccount, bankAccountFID, ref destBankAccountFID))
        {
          if (parent.IsLocal)
          {
            return TzCommandError.Import_ClientBankAccount_NotFound;
          }
          AddError(new TzWarningItem(TzCommandError.Import_ClientBankAccount_NotFound, row));
        }
        row[TzAccountFilter.BankAccountFID].Value = destBankAccountFID;
      }

      if (parent.defCurrencyFID == row[TzAccountFilter.CurrencyFID].IntValue)
      {
        row[TzAccountFilter.CurrentBalanceFC].Value = row[TzAccountFilter.CurrentBalance].Value;
      }
      else
        if (row[TzAccountFilter.CurrentBalanceFC].DecimalValue == 0)
      {
        row[TzAccountFilter.CurrentBalanceFC].Value = row[TzAccountFilter.CurrentBalance].Value;
      }

      return base.OnCheckRow(row);
    }

    internal override TzCommandError OnImportRow(TzDataRow row)
    {
      decimal startBalance = row[TzAccountFilter.CurrentBalance].DecimalValue;

      


      if (parent.dvAction == TzImporterActionEnum.Update)
      {
        AddError(new TzErrorItem(TzCommandError.Import_UpdateNotSupported, row));
        return TzCommandError.Import_UpdateNotSupported;
      }
      TzCommandError r = base.OnImportRow(row);
      if (r != TzCommandError.OK) { return r; }

      int sourceID = (int)this.sourceID;
      int destID = (int)this.dbID;
      int COATreeViewID = row[TzAccountFilter.COATreeViewFID].IntValue;

      DataTable dtName = null;

      foreach (DataRow r1 in dt_FiscalYears.Rows)
      {
        TzDataRow fyRow = new TzDataRow(r1);
        dbm.Table = TzTable.Balance;
        dbm.DataRow[TzBalanceFilter.AccountFID].Value = destID;
        dbm.DataRow[TzBalanceFilter.FiscalYearFID].Value = fyRow.ID;
        r = dbm.dbInsert(out dtName);
        if (r != TzCommandError.OK) { return r; }

      }
      TzResultManager.SetStartingBalance(dbm.DBInfo, destID, startBalance);
      if (r != TzCommandError.OK) { return r; }


      try
      {
        hash_COATreeView_Account.Add(COATreeViewID, destID);
      }
      catch
      {
        return TzCommandError.Import_NameCheck_AlreadyUsedName;
      }


      return r;
    }
    #endregion




    #region Private Methods
    private TzDataRow GetCOATreeView(int coaTreeViewFID)
    {
      TzCOATreeViewManager cm = (TzCOATreeViewManager)parent.GetManager(TzTable.COATreeView);
      if (cm.dt != null && cm.dt.Rows.Count > 0)
      {
        DataRow[] foundRows;
        foundRows = cm.dt.Select(coaTreeViewID_name + " = " + coaTreeViewFID.ToString(),
            "", DataViewRowState.CurrentRows);
        if (foundRows != null && foundRows.Length == 1)
        {
          return new TzDataRow(foundRows[0]);
        }
      }

      return null;
    }


    #endregion




    #region Private Data
    private readonly string coaTreeViewID_name = TzAttributProvider.GetShortName(TzCOATreeViewFilter.COATreeViewFID);
    private DataTable dt_FiscalYears;

    private TzImportHashtable hash_Account_BankAccount;
    private TzImportHashtable hash_Account_ProfitCurrency;
    private TzImportHashtable hash_Account_LossCurrency;
    private TzImportHashtable hash_Account_VATRate;
    private TzImportHashtable hash_Account_COATreeView;
    private TzImportHashtable hash_Account_FiscalYear;

    private Hashtable hash_COATreeView_Account;

    private ArrayList AccCoaTreeViewIDs;
    #endregion



    #region Internal Data

    internal List<TzDataRow> listToFix = new List<TzDataRow>();

    #endregion
  }
}
