/*
 * Imports accounts from the incoming data into a client's primary chart of accounts, and on export
 * adds each account's number and title from its chart node. During import, OnCheckRow checks and
 * rewrites each source row. Import then reuses an account whose number the chart already has, or
 * calls OnImportRow, which creates the node, the account, one balance row per fiscal year and the
 * opening balance. ImportResultNodes inserts the import's result nodes in ID order between the
 * accounts. Afterwards Import writes destination account IDs into currency, VAT-rate and
 * fiscal-year records gathered by other managers, then optionally remaps client defaults and
 * reports what stays unlinked. PreImport must run first, and the shared dbm query object is
 * reconfigured before every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
  /// <summary>
  /// Acount manager Object
  /// </summary>
  /// <remarks>
  /// An dieses Schema angepasst (Import in den Mandanten, CMD_CLIENT_IMPORT): der Kontenplan-Baum ist hier eine Liste je
  /// Gruppe (groupID = Gruppe, parentID = Vorgänger, wie 024 TzClientManagerCORE ihn liest); einen Tabellenmanager des
  /// Baums (TzCOATreeViewManager) und der Bankkonten (TzBankAccountManager) gibt es in diesem Build nicht. Darum legt
  /// OnImportRow zu jedem neuen Konto seinen Knoten selbst an, wie bllNewAccount (CMD_ACCOUNT_NEW): Knoten am Ende der
  /// obersten Ebene des Hauptkontenplans, Konto, eine Saldozeile je Geschäftsjahr, Anfangssaldo, Verweis des Knotens auf
  /// das Konto. Nummer und Bezeichnung kommen aus den Spalten code/name der Zeile (TAF) oder aus dem Knoten, auf den
  /// coaTreeViewFID in der Tabelle COATreeView der Importdaten zeigt (Abacus). Ein Konto, dessen Nummer der Mandant schon
  /// hat, wird nicht neu angelegt: seine ID gilt für die Zeile (Buchungen, Währungen, MWST-Sätze zeigen dann darauf).
  /// Die Teile des anderen Schemas (Spalten BusinessID/InfoText/CurrentBalance/BankAccountFID, Baumstufen TreeLevel/
  /// AccountGrpFID, Export der Saldovorträge mit TzExportKind.OutcomingMovements) stehen nicht mehr hier.
  /// </remarks>
  internal class TzAccountManager : TzTableManager
  {
    #region Internal Prop

    /// <summary>
    /// Identifies this manager's table; Import passes it to CheckDataTable when validating the
    /// input table.
    /// </summary>
    internal override TzTable TableEnum => TzTable.Account;

    #endregion

    #region Internal Methods

    internal override void Init()
    {
      // base.Init runs first, so updFilter already exists when the starting-balance bits are
      // flipped below; the XOR toggles them, so a second application would put them back.
      base.Init();

      // A new table on each Init, so node-to-account entries from one import do not leak into the
      // next.
      hash_COATreeView_Account = new Hashtable();

      // der Anfangssaldo wird über die Saldozeilen gesetzt (TzResultManager.SetStartingBalance), nicht mit der Zeile
      updFilter = updFilter ^ TzAccountFilter.startingBalance ^ TzAccountFilter.startingBalanceFC;
    }

    /// <summary>
    /// Hooks the related managers' maps and the fiscal-year table before any row is imported;
    /// Import later iterates these fields directly, so any missing one ends the import here.
    /// </summary>
    internal override TzCommandError PreImport()
    {
      TzCommandError e = base.PreImport();
      // A failure from the base class is returned as is, before any related manager is touched.
      if (e != TzCommandError.OK) { return e; }

      TzBaseManager tm;

      // GetManager yields null when this import has no manager for the table; the field then stays
      // null and the combined check below rejects it.
      tm = parent.GetManager(TzTable.Currency);
      if (tm != null)
      {
        TzCurrencyManager cm = (TzCurrencyManager)tm;
        // Both maps are keyed by source account ID and list the currency records whose profit or
        // loss account it is; Import rewrites those records once the account's destination ID is
        // known.
        hash_Account_ProfitCurrency = cm.ProfitAccounts;
        hash_Account_LossCurrency = cm.LossAccounts;
      }

      tm = parent.GetManager(TzTable.VATRate);
      if (tm != null)
      {
        TzVATRateManager vm = (TzVATRateManager)tm;
        // Same shape: source account ID to the VAT-rate records that point to that account.
        hash_Account_VATRate = vm.Accounts;
      }

      tm = parent.GetManager(TzTable.FiscalYear);
      if (tm != null)
      {
        TzFiscalYearManager fm = (TzFiscalYearManager)tm;
        // Fills the fiscal-year table by ref; OnImportRow creates one balance row per row of this
        // table for each new account.
        fm.GetData(ref dt_FiscalYears);
        hash_Account_FiscalYear = fm.Accounts;
      }

      // One null is enough to fail, even if the other related managers were found.
      if (hash_Account_ProfitCurrency == null ||
          hash_Account_LossCurrency == null ||
          hash_Account_VATRate == null ||
          dt_FiscalYears == null ||
          hash_Account_FiscalYear == null) { return TzCommandError.Import_CouldNotHookToRelatedTable; }

      // die Knoten des Kontenplans aus den Importdaten (Abacus liefert sie; ohne Tabellenmanager des Baums werden sie
      // nur gelesen, um Nummer und Bezeichnung der Konten zu finden)
      dt_COATreeView = DS_IN.Tables[TzTableProvider.Instance[TzTable.COATreeView].TableName];

      return e;
    }

    /// <summary>
    /// Runs in three phases: the rows, then the foreign-key rewrites in related tables, then client
    /// defaults and warnings. The first non-OK code from a query, or from AddError, is returned at
    /// once; AddError's result decides whether a row error only gets recorded or stops everything.
    /// </summary>
    internal override TzCommandError Import()
    {
      TzCommandError e = TzCommandError.OK;
      TzDataTable dtTmp;

      // With no account table in the input, the row loop is skipped, but the rewrite phases still
      // run on the maps hooked in PreImport.
      if (dt != null)
      {
        e = CheckDataTable(dt, TableEnum);
        if (e != TzCommandError.OK) { return e; }

        foreach (DataRow r in dt.Rows)
        {
          TzDataRow row = new TzDataRow(r);
          row.Tag = r;
          // The source ID is taken before the row is changed; it is the key OnUseRow maps to an
          // existing account.
          int sourceAccID = row.ID;

          // A rejected row is recorded and skipped, and the loop continues, unless AddError itself
          // returns non-OK.
          e = OnCheckRow(row);
          if (e != TzCommandError.OK)
          {
            e = AddError(new TzErrorItem(e, row));
            if (e != TzCommandError.OK) { return e; }
            continue;
          }

          // Ergebnis-Elemente, die in der Datei vor dem Konto stehen
          e = ImportResultNodes(row[TzAccountFilter.COATreeViewFID].IntValue);
          // Passing this account's node ID as the bound first inserts the result nodes with lower
          // source IDs. For example, result node 40 is appended before the node of an account at
          // 55, which keeps the file's order in the chart.
          if (e != TzCommandError.OK) { return e; }

          // gibt es das Konto (die Nummer) im Hauptkontenplan des Mandanten schon?
          dbm.Table = TzTable.COATreeView;
          // Looks for an account node with the same trimmed number in the primary chart;
          // OnCheckRow has already called GetClientDefaults, so primaryCoaID is set.
          dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewFilter.ID | TzCOATreeViewFilter.AccountFID;
          dbm.Criteria.Add(TzCOATreeViewFilter.COAID, TzSQLOperator.Equal, primaryCoaID);
          dbm.Criteria.Add(TzCOATreeViewFilter.Code, TzSQLOperator.Equal, row[TzAccountFrnFilter.code].StringTrimValue);
          dbm.Criteria.Add(TzCOATreeViewFilter.Type, TzSQLOperator.Equal, (int)TzTreeItemType.Account);
          e = dbm.dbSelect(out dtTmp);
          if (e != TzCommandError.OK) { return e; }

          // Reuse happens only when the matching node already points to an account (AccountFID >
          // 0); if several nodes share the number, the first returned row decides.
          if (dtTmp.Rows.Count > 0 && dtTmp.Rows[0][TzCOATreeViewFilter.AccountFID].IntValue > 0)
          {
            // Maps the source account to the existing one, so later references to it resolve
            // there; no node, account or balance row is created.
            e = OnUseRow(sourceAccID, dtTmp.Rows[0][TzCOATreeViewFilter.AccountFID].IntValue);
            if (e != TzCommandError.OK) { return e; }
            continue;
          }

          // ein Kontoknoten mit dieser Nummer ohne Konto bekommt das neue Konto, statt dass ein zweiter Knoten entsteht
          nodeToLink = dtTmp.Rows.Count > 0 ? dtTmp.Rows[0].ID : -1;
          // nodeToLink hands the matched node to OnImportRow through a field; -1 tells it to
          // append a new node.
          e = OnImportRow(row);
          // Reset right away, so no later row links to this node.
          nodeToLink = -1;
          if (e != TzCommandError.OK)
          {
            // Failures from OnImportRow are recorded against the source row, and the loop moves to
            // the next row unless AddError stops it.
            e = AddError(new TzErrorItem(e, row));
            if (e != TzCommandError.OK) { return e; }
          }
        }//End FOR

        // int.MaxValue as the bound appends every remaining result node after the last account;
        // writtenResultNodes keeps the ones already handled from being added again.
        e = ImportResultNodes(int.MaxValue);
        if (e != TzCommandError.OK) { return e; }
      }

      dtTmp = null;

      // For each source account listed as some currencies' profit account, writes its destination
      // ID into those currency records.
      if (hash_Account_ProfitCurrency.Count > 0)
      {
        dtTmp = null;

        foreach (int key in hash_Account_ProfitCurrency.Keys)
        {
          int AccountFID = -1;
          // hashIDs maps source to destination account IDs; a source ID with no entry leaves
          // AccountFID at -1.
          Object ftmp = hashIDs[key];
          if (ftmp != null)
          {
            AccountFID = (int)ftmp;
          }
          List<int> ar = hash_Account_ProfitCurrency[key];
          foreach (int childFID in ar)
          {
            if (AccountFID == -1)
            {
              // Without a destination account, the currency record is read only to attach it to an
              // Import_Currency_NotFound error item, and its update is skipped.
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

            // UpdFlt limits the write to ProfitAccountFID, and the criteria limit it to this one
            // currency record.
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

      // Same pass for loss accounts, writing LossAccountFID instead.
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
          List<int> ar = hash_Account_LossCurrency[key];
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

      // Same pattern for VAT rates; the foreign filter adds the long VAT name to the record that
      // goes into the error item.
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
          List<int> ar = hash_Account_VATRate[key];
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

      // Sets each fiscal year's result account; here a missing destination is only a
      // TzWarningItem, unlike currencies and VAT rates.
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
          // Only for a new or verified client in debug mode does an unmapped result account fall
          // back to the client's account with the fixed code and type below, and only if exactly
          // one account matches.
          if (parent.IsNewClient || parent.isClientVerify)
          {
            if (AccountFID == -1 && TzTypesSettings.isDebugMode)
            {
              dbm.Table = TzTable.Account;
              dbm.SelFlt = dbm.SelFlt.Empty |
                TzAccountFilter.AccountFID;
              dbm.Criteria.Add(TzAccountFrnFilter.code, TzSQLOperator.Equal, "2900");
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

          List<int> childFIDs = hash_Account_FiscalYear[key];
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
            // Writes AccountFID as the result account of fiscal year childFID through
            // TzResultManager, using the same connection info as dbm.
            e = TzResultManager.SetResultAccount(dbm.DBInfo, childFID, AccountFID);
            if (e != TzCommandError.OK) { return e; }
          }
        }
      }

      // Each default account held on parent as a source ID is replaced with whatever FindID leaves
      // in fID, which starts at -1; defaults already at -1 stay unset.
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

        // After remapping, the accrual default must be an Active account and the deferral default
        // a Passive one. A wrong-typed default takes the other one's account if that account has
        // the needed type; otherwise it is cleared to -1.
        var acc = parent.FindRow(TzTable.Account, TzAccountFilter.AccountFID, parent.defAccrualAccountFID);
        var def = parent.FindRow(TzTable.Account, TzAccountFilter.AccountFID, parent.defDeferralAccountFID);

        // Casting to object compares references, so any overloaded == on the row type is bypassed.
        if ((object)acc == null)
        {
          parent.defAccrualAccountFID = -1;
        }
        else
        {
          // Example: accrual is account 12 (Passive) and deferral is account 15 (Active). Accrual
          // becomes 15 here; the deferral check then sees that row 15 is not Passive while acc
          // (row 12) is, so deferral becomes 12, and the two are swapped.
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
        // All sixteen default columns are written in one update of the client's IsDefault row,
        // including those left at -1.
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


      // For a new or verified client, reports as warnings the client's currencies, other than the
      // default currency, that still lack a profit or loss account.
      if (parent.IsNewClient || parent.isClientVerify)
      {
        dbm.Table = TzTable.Currency;
        dbm.SelFlt = dbm.SelFlt.All;
        dbm.Criteria.Add(TzCurrencyFilter.ClientFID, TzSQLOperator.Equal, parent.clientID);
        // The group forms ClientFID = client AND (ProfitAccountFID = -1 OR LossAccountFID = -1)
        // AND CurrencyFID <> default currency.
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

        // Kontoknoten des Kontenplans ohne Konto
        dbm.Table = TzTable.COATreeView;
        // Account nodes of the primary chart with no account (AccountFID <= 0) are each reported
        // as not linked.
        dbm.SelFlt = dbm.SelFlt.All;
        dbm.Criteria.Add(TzCOATreeViewFilter.COAID, TzSQLOperator.Equal, primaryCoaID);
        dbm.Criteria.Add(TzCOATreeViewFilter.Type, TzSQLOperator.Equal, (int)TzTreeItemType.Account);
        dbm.Criteria.Add(TzCOATreeViewFilter.AccountFID, TzSQLOperator.LessEqual, 0);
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

      // Reaching this point, e carries the last step's result, which is OK when nothing failed.
      return e;
    }

    /// <summary>
    /// Checks and rewrites one source row in place before import. It covers the account type,
    /// number and title, currency, VAT code, cost center and foreign-currency opening balance.
    /// Returns the first error code it finds, else the base check's result on the rewritten row.
    /// </summary>
    internal override TzCommandError OnCheckRow(TzDataRow row)
    {

      TzCommandError r = TzCommandError.OK;

      // Only the four types Active, Passive, Revenue and Costs pass; any other integer is rejected
      // as an invalid column value.
      TzAccountTypeEnum accountType = (TzAccountTypeEnum)row[TzAccountFilter.AccountTypeID].IntValue;
      if (accountType != TzAccountTypeEnum.Active &&
          accountType != TzAccountTypeEnum.Passive &&
          accountType != TzAccountTypeEnum.Revenue &&
          accountType != TzAccountTypeEnum.Costs)
      {
        return TzCommandError.Import_ColumnValue_Is_Invalid;
      }

      // Nummer und Bezeichnung: aus der Zeile oder aus ihrem Knoten in den Importdaten
      int COATreeViewID = row[TzAccountFilter.COATreeViewFID].IntValue;
      // -1 means the row names no node; GetCOATreeView also returns null when the ID is not found
      // exactly once.
      TzDataRow dr = COATreeViewID == -1 ? null : GetCOATreeView(COATreeViewID);
      if ((object)dr != null)
      {
        // Values in the row win, and the node only fills blanks: a row with a number but no name
        // takes just the node's title.
        if (row[TzAccountFrnFilter.code].StringTrimValue.Length == 0)
          row[TzAccountFrnFilter.code].Value = dr[TzCOATreeViewFilter.Code].StringTrimValue;
        if (row[TzAccountFrnFilter.name].StringTrimValue.Length == 0)
          row[TzAccountFrnFilter.name].Value = dr[TzCOATreeViewFilter.Title].StringTrimValue;
      }
      // A number is required, since Import matches existing accounts by it and OnImportRow writes
      // it to the new node; a missing title falls back to the number.
      if (row[TzAccountFrnFilter.code].StringTrimValue.Length == 0)
      {
        return TzCommandError.Import_Element_NotFound;
      }
      if (row[TzAccountFrnFilter.name].StringTrimValue.Length == 0)
      {
        row[TzAccountFrnFilter.name].Value = row[TzAccountFrnFilter.code].StringTrimValue;
      }

      // Loads the primary chart, the areas and the client currency on the first call; later calls
      // return at once.
      r = GetClientDefaults();
      if (r != TzCommandError.OK) { return r; }

      int currencyFID = row[TzAccountFilter.CurrencyFID].IntValue;
      // A given source currency must map to a destination currency or the row fails; a row without
      // one (-1) gets the client's currency.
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
        row[TzAccountFilter.CurrencyFID].Value = clientCurrencyFID;


      // VAT codes are looked up in the VATCode table; an unmapped one is only a warning when
      // importing an entire client and fails the row otherwise.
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
        // Written in both cases; when the code was not found, the row takes what FindID left in
        // destVATRateFID, which starts at -1.
        row[TzAccountFilter.VATRateFID].Value = destVATRateFID;
      }

      int costCenterFID = row[TzAccountFilter.costCenterFID].IntValue;
      if (costCenterFID != -1)
      {
        int destCostCenterFID = -1;
        // FindID's return value is ignored here, so an unmapped cost center never fails the row.
        parent.FindID(TzTable.CostCenter, costCenterFID, ref destCostCenterFID);
        row[TzAccountFilter.costCenterFID].Value = destCostCenterFID;
      }

      // The foreign-currency opening balance copies the base balance when the account is in the
      // default currency or no foreign amount was given. For example, a balance of 500 with an FC
      // of 0 becomes an FC of 500.
      if (parent.defCurrencyFID == row[TzAccountFilter.CurrencyFID].IntValue || row[TzAccountFilter.startingBalanceFC].DecimalValue == 0)
      {
        row[TzAccountFilter.startingBalanceFC].Value = row[TzAccountFilter.startingBalance].Value;
      }

      // The base check runs last, so it sees the mapped IDs and filled-in values.
      return base.OnCheckRow(row);
    }

    /// <summary>
    /// Creates one new account. It appends a node (unless nodeToLink names one), inserts the
    /// account through base.OnImportRow and links the node back to it. It then adds a balance row
    /// per fiscal year, sets the opening balance and records the source node's new account.
    /// </summary>
    internal override TzCommandError OnImportRow(TzDataRow row)
    {
      // Read before anything else; it is applied at the end through SetStartingBalance, once the
      // balance rows exist.
      decimal startBalance = row[TzAccountFilter.startingBalance].DecimalValue;

      // Update mode is rejected for every account row.
      if (parent.dvAction == TzImporterActionEnum.Update)
      {
        AddError(new TzErrorItem(TzCommandError.Import_UpdateNotSupported, row));
        return TzCommandError.Import_UpdateNotSupported;
      }

      // The source node ID is kept here, because the column is overwritten with the destination
      // node below.
      int COATreeViewID = row[TzAccountFilter.COATreeViewFID].IntValue;
      string accCode = row[TzAccountFrnFilter.code].StringTrimValue;
      TzAccountTypeEnum accType = (TzAccountTypeEnum)row[TzAccountFilter.AccountTypeID].IntValue;

      TzCommandError r = TzCommandError.OK;
      int destCoaID = nodeToLink;
      if (destCoaID <= 0)
      {
        // Active and Passive accounts go to the balance-sheet area, Revenue and Costs to the
        // nominal area.
        bool isBalance = accType == TzAccountTypeEnum.Active || accType == TzAccountTypeEnum.Passive;
        TzDataRow coaRow = new TzDataRow(TzTable.COATreeView);
        coaRow[TzCOATreeViewFilter.Type].Value = (int)TzTreeItemType.Account;
        coaRow[TzCOATreeViewFilter.AccountingAreaID].Value = isBalance ? balanceAreaID : nominalAreaID;
        coaRow[TzCOATreeViewFilter.Code].Value = accCode;
        coaRow[TzCOATreeViewFilter.Title].Value = row[TzAccountFrnFilter.name].StringTrimValue;
        r = AppendNode(coaRow);
        if (r != TzCommandError.OK) { return r; }
        // The new node's ID is read back from coaRow after AppendNode's insert.
        destCoaID = coaRow.ID;
      }

      // das Konto
      row[TzAccountFilter.COATreeViewFID].Value = destCoaID;
      // The account row now points to the destination node, not the source one.
      r = base.OnImportRow(row);
      if (r != TzCommandError.OK) { return r; }

      // The new account's ID is taken from dbID after the base insert.
      int destID = (int)this.dbID;

      dbm.Table = TzTable.COATreeView;
      // Points the node at the new account; until this update, the node counts as unlinked in the
      // check at the end of Import.
      dbm.DataRow[TzCOATreeViewFilter.AccountFID].Value = destID;
      dbm.UpdFlt = dbm.UpdFlt.Empty | TzCOATreeViewFilter.AccountFID;
      dbm.Criteria.Add(TzCOATreeViewFilter.ID, TzSQLOperator.Equal, destCoaID);
      r = dbm.dbUpdate();
      if (r != TzCommandError.OK) { return r; }

      // eine Saldozeile je Geschäftsjahr des Mandanten und der Anfangssaldo
      foreach (DataRow r1 in dt_FiscalYears.Rows)
      {
        TzDataRow fyRow = new TzDataRow(r1);
        // One balance row per fiscal year from PreImport's table: three fiscal years give three
        // rows for the account.
        dbm.Table = TzTable.Balance;
        dbm.DataRow[TzBalanceFilter.AccountFID].Value = destID;
        dbm.DataRow[TzBalanceFilter.FiscalYearFID].Value = fyRow.ID;
        r = dbm.dbInsert();
        if (r != TzCommandError.OK) { return r; }

      }
      r = TzResultManager.SetStartingBalance(dbm.DBInfo, destID, startBalance, parent.clientID);
      if (r != TzCommandError.OK) { return r; }

      // Records the source node's new account; if several rows share one node, the first account
      // wins.
      if (COATreeViewID != -1 && !hash_COATreeView_Account.ContainsKey(COATreeViewID))
      {
        hash_COATreeView_Account.Add(COATreeViewID, destID);
      }

      return r;
    }
    /// <summary>
    /// Nummer und Bezeichnung eines Kontos stehen an seinem Knoten, dessen Tabelle dieser Export nicht mitgibt: jede Zeile
    /// bekommt sie (code, name), wie OnCheckRow sie beim Import aus der Zeile liest
    /// </summary>
    protected override DataTable OnAfterExport(DataTable dt)
    {
      // A null or empty table, or one that already has the code column, is returned unchanged, so
      // a second pass adds no duplicate columns.
      dt = base.OnAfterExport(dt);
      string code = TzAttributProvider.GetShortName(TzAccountFrnFilter.code), name = TzAttributProvider.GetShortName(TzAccountFrnFilter.name);
      if (dt == null || dt.Rows.Count == 0 || dt.Columns.Contains(code))
        return dt;
      dt.Columns.Add(code, typeof(string));
      dt.Columns.Add(name, typeof(string));
      // One node query per exported row; when the query fails or finds nothing, code and name stay
      // DBNull.
      foreach (DataRow row in dt.Rows)
      {
        TzDataTable nodes;
        dbm.Table = TzTable.COATreeView;
        dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewFilter.Code | TzCOATreeViewFilter.Title;
        dbm.Criteria.Add(TzCOATreeViewFilter.ID, TzSQLOperator.Equal, row[TzAttributProvider.GetShortName(TzAccountFilter.COATreeViewFID)]);
        if (dbm.dbSelect(out nodes) == TzCommandError.OK && nodes.Rows.Count > 0)
        {
          row[code] = nodes.Rows[0][TzCOATreeViewFilter.Code].StringTrimValue;
          row[name] = nodes.Rows[0][TzCOATreeViewFilter.Title].StringTrimValue;
        }
      }
      return dt;
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Legt den Knoten am Ende der obersten Ebene des Hauptkontenplans an: hinter das Element, dem keines folgt.
    /// </summary>
    private TzCommandError AppendNode(TzDataRow coaRow)
    {
      // Reads every top-level node (groupID 0) of the primary chart; each node's parentID names
      // its predecessor, so the last node is the one no sibling names.
      dbm.Table = TzTable.COATreeView;
      dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewFilter.ID | TzCOATreeViewFilter.parentID;
      dbm.Criteria.Add(TzCOATreeViewFilter.COAID, TzSQLOperator.Equal, primaryCoaID);
      dbm.Criteria.Add(TzCOATreeViewFilter.groupID, TzSQLOperator.Equal, 0);
      TzDataTable siblingsDT = null;
      TzCommandError r = dbm.dbSelect(out siblingsDT);
      if (r != TzCommandError.OK) { return r; }
      // Example: nodes 5, 7 and 9 with parentIDs 0, 5 and 7 give predecessors {0, 5, 7}, so 9 is
      // last and the new node gets parentID 9. With no siblings, lastID stays 0.
      var predecessors = new HashSet<int>();
      foreach (TzDataRow sibling in siblingsDT.Rows)
      {
        predecessors.Add(sibling[TzCOATreeViewFilter.parentID].IntValue);
      }
      int lastID = 0;
      foreach (TzDataRow sibling in siblingsDT.Rows)
      {
        if (!predecessors.Contains(sibling.ID))
        {
          lastID = sibling.ID;
          // Stops at the first node not named as a predecessor, so if several qualify, the row
          // order of the query decides.
          break;
        }
      }

      coaRow[TzCOATreeViewFilter.COAID].Value = primaryCoaID;
      coaRow[TzCOATreeViewFilter.groupID].Value = 0;
      coaRow[TzCOATreeViewFilter.parentID].Value = lastID;
      coaRow[TzCOATreeViewFilter.userFID].Value = parent.userID;
      // Stamped with the importing user and the local time.
      coaRow[TzCOATreeViewFilter.modifyDate].Value = DateTime.Now;
      dbm.Table = TzTable.COATreeView;
      // Replaces dbm's shared DataRow with coaRow and clears the select and foreign filters before
      // the insert.
      dbm.DataRow = coaRow;
      dbm.SelFlt = dbm.SelFlt.Empty;
      dbm.FrnFlt = dbm.FrnFlt.Empty;
      return dbm.dbInsert();
    }

    /// <summary>
    /// Die Ergebnis-Elemente der Importdaten, die in der Datei vor dem Knoten beforeID stehen (Abacus: das Konto, das der
    /// Benutzer als Ergebnis gewählt hat, TzAbacusCSVParser); sie haben kein Konto und kommen wie die Kontoknoten ans Ende
    /// der obersten Ebene, in den Kontobereich der Bilanz (gewählt wird unter den Passivkonten). Ein Ergebnis-Element mit
    /// dieser Nummer, das der Mandant schon hat, wird nicht neu angelegt.
    /// </summary>
    private TzCommandError ImportResultNodes(int beforeID)
    {
      // Without the import's node table or its ID column, there are no result nodes to add.
      if (dt_COATreeView == null || !dt_COATreeView.Columns.Contains(coaTreeViewID_name)) { return TzCommandError.OK; }
      TzCommandError r = GetClientDefaults();
      if (r != TzCommandError.OK) { return r; }

      // The filter reads like "type = Result AND id < 55", sorted by ID, so the result nodes ahead
      // of the bound come in ascending order.
      foreach (DataRow found in dt_COATreeView.Select(TzAttributProvider.GetShortName(TzCOATreeViewFilter.type) + " = " + (int)TzTreeItemType.Result +
          " AND " + coaTreeViewID_name + " < " + beforeID, coaTreeViewID_name))
      {
        TzDataRow node = new TzDataRow(found);
        // HashSet.Add is false for an ID seen before, so each source node is handled once even
        // though every call rescans from the lowest ID.
        if (!writtenResultNodes.Add(node.ID)) { continue; }

        dbm.Table = TzTable.COATreeView;
        dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewFilter.ID;
        dbm.Criteria.Add(TzCOATreeViewFilter.COAID, TzSQLOperator.Equal, primaryCoaID);
        dbm.Criteria.Add(TzCOATreeViewFilter.Code, TzSQLOperator.Equal, node[TzCOATreeViewFilter.Code].StringTrimValue);
        dbm.Criteria.Add(TzCOATreeViewFilter.Type, TzSQLOperator.Equal, (int)TzTreeItemType.Result);
        TzDataTable existing = null;
        r = dbm.dbSelect(out existing);
        if (r != TzCommandError.OK) { return r; }
        // A result node with this number already in the primary chart is left as it is and not
        // updated.
        if (existing.Rows.Count > 0) { continue; }

        TzDataRow coaRow = new TzDataRow(TzTable.COATreeView);
        coaRow[TzCOATreeViewFilter.Type].Value = (int)TzTreeItemType.Result;
        // Result nodes always go to the balance-sheet area.
        coaRow[TzCOATreeViewFilter.AccountingAreaID].Value = balanceAreaID;
        coaRow[TzCOATreeViewFilter.Code].Value = node[TzCOATreeViewFilter.Code].StringTrimValue;
        coaRow[TzCOATreeViewFilter.Title].Value = node[TzCOATreeViewFilter.Title].StringTrimValue;
        r = AppendNode(coaRow);
        if (r != TzCommandError.OK) { return r; }
      }
      return TzCommandError.OK;
    }

    /// <summary>
    /// Returns the import node whose ID equals coaTreeViewFID, or null when the table is missing or
    /// empty or the match is not unique.
    /// </summary>
    private TzDataRow GetCOATreeView(int coaTreeViewFID)
    {
      if (dt_COATreeView != null && dt_COATreeView.Rows.Count > 0 && dt_COATreeView.Columns.Contains(coaTreeViewID_name))
      {
        DataRow[] foundRows;
        // CurrentRows leaves out rows deleted from the DataTable.
        foundRows = dt_COATreeView.Select(coaTreeViewID_name + " = " + coaTreeViewFID.ToString(),
            "", DataViewRowState.CurrentRows);
        if (foundRows != null && foundRows.Length == 1)
        {
          return new TzDataRow(foundRows[0]);
        }
      }

      return null;
    }

    /// <summary>
    /// Liest einmal je Import den Hauptkontenplan, die Kontobereiche (Bilanz und Erfolgsrechnung) und die Leitwährung
    /// des Mandanten, in den die Konten kommen.
    /// </summary>
    private TzCommandError GetClientDefaults()
    {
      // primaryCoaID is the cache flag; it is set last, so a failure partway leaves it at -1 and
      // the next call tries again.
      if (primaryCoaID != -1) { return TzCommandError.OK; }

      dbm.Table = TzTable.COA;
      dbm.SelFlt = dbm.SelFlt.Empty | TzCOAFilter.ID;
      dbm.Criteria.Add(TzCOAFilter.IsPrimary, TzSQLOperator.Equal, true);
      dbm.Criteria.Add(TzCOAFilter.ClientID, TzSQLOperator.Equal, parent.clientID);
      TzDataTable coaDT = null;
      TzCommandError r = dbm.dbSelect(out coaDT);
      if (r != TzCommandError.OK) { return r; }
      // A client with no primary chart cannot take accounts, so every caller fails with this code.
      if (coaDT.Rows.Count == 0) { return TzCommandError.TZ_PRIMARY_COA_DOESNT_EXIST; }

      dbm.Table = TzTable.AccountArea;
      dbm.SelFlt = dbm.SelFlt.Empty | TzAccountAreaFilter.ID | TzAccountAreaFilter.balanceOrNominal;
      dbm.Criteria.Add(TzAccountAreaFilter.ClientID, TzSQLOperator.Equal, parent.clientID);
      TzDataTable areaDT = null;
      r = dbm.dbSelect(out areaDT);
      if (r != TzCommandError.OK) { return r; }
      if (areaDT.Rows.Count == 0) { return TzCommandError.TZ_MAIN_ACCOUNTING_AREA_DOESNT_EXIST; }
      // The first area with balanceOrNominal true becomes the balance area and the first false one
      // the nominal area.
      foreach (TzDataRow area in areaDT.Rows)
      {
        if (area[TzAccountAreaFilter.balanceOrNominal].BooleanValue)
        {
          if (balanceAreaID == -1) balanceAreaID = area.ID;
        }
        else if (nominalAreaID == -1) nominalAreaID = area.ID;
      }
      // A missing kind falls back to the first area: a client with a single balance area uses it
      // for both kinds.
      if (balanceAreaID == -1) balanceAreaID = areaDT.Rows[0].ID;
      if (nominalAreaID == -1) nominalAreaID = areaDT.Rows[0].ID;

      // Parent's default currency is preferred; only if it is -1 is the client record read, and
      // with no client row the value stays -1.
      clientCurrencyFID = parent.defCurrencyFID;
      if (clientCurrencyFID == -1)
      {
        dbm.Table = TzTable.Client;
        dbm.SelFlt = dbm.SelFlt.Empty | TzClientFilter.clientID;
        dbm.FrnFlt = dbm.FrnFlt.Empty | TzClientFrnFilter.defCurrencyFID;
        dbm.Criteria.Add(TzClientFilter.clientID, TzSQLOperator.Equal, parent.clientID);
        TzDataTable clientDT = null;
        r = dbm.dbSelect(out clientDT);
        if (r != TzCommandError.OK) { return r; }
        if (clientDT.Rows.Count > 0)
        {
          clientCurrencyFID = clientDT.Rows[0][TzClientFrnFilter.defCurrencyFID].IntValue;
        }
      }

      primaryCoaID = coaDT.Rows[0].ID;
      return TzCommandError.OK;
    }

    #endregion

    #region Private Data
    /// <summary>
    /// Column name of the node ID in the import's node table, used in the DataTable.Select filters.
    /// </summary>
    private readonly string coaTreeViewID_name = TzAttributProvider.GetShortName(TzCOATreeViewFilter.COATreeViewFID);
    /// <summary>
    /// Fiscal years filled by PreImport; OnImportRow iterates it for balance rows.
    /// </summary>
    private DataTable dt_FiscalYears;
    /// <summary>
    /// The import's node table, or null when the input has none.
    /// </summary>
    private DataTable dt_COATreeView;

    /// <summary>
    /// Source account ID to the IDs of related records that need its destination ID, hooked from
    /// other managers in PreImport.
    /// </summary>
    private TzImportHashtable hash_Account_ProfitCurrency;
    private TzImportHashtable hash_Account_LossCurrency;
    private TzImportHashtable hash_Account_VATRate;
    private TzImportHashtable hash_Account_FiscalYear;

    /// <summary>
    /// Source node ID to new account ID, filled by OnImportRow.
    /// </summary>
    private Hashtable hash_COATreeView_Account;
    /// <summary>
    /// Source result-node IDs already handled by ImportResultNodes.
    /// </summary>
    private readonly HashSet<int> writtenResultNodes = new HashSet<int>();

    /// <summary>
    /// -1 until GetClientDefaults succeeds; the area IDs and client currency are filled by the same
    /// call.
    /// </summary>
    private int primaryCoaID = -1;
    private int balanceAreaID = -1;
    private int nominalAreaID = -1;
    private int clientCurrencyFID = -1;
    /// <summary>
    /// A node chosen by Import for OnImportRow to link to; -1 outside that call.
    /// </summary>
    private int nodeToLink = -1;
    #endregion
  }
}
