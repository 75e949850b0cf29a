using System.Collections.Generic;
using System.Data;

using IxtaVik;

namespace JalraRex
{
  /// <summary>
  /// Zahlungsverbindungen (PayMethod) beim Import (Sage-Migration, XML-Sicherung) für dieses Schema: eine
  /// Zahlungsverbindung gehört zur Partei (partyFID) und ist die ihres Debitors oder Kreditors (personRole). Die Fassung
  /// in client/Codebase/MainManagers/Log/TzPayMethodManager.cs ist die eines anderen Schemas (Inhaber ist dort eine
  /// Person, die Zahlungsarten sind Ein-/Ausgangszahlungen mit Lastschrift-Aufträgen).
  /// </summary>
  internal class TzPayMethodManager : TzTableManager
  {
    private Dictionary<int, string> payTypeNames;

    internal override TzTable TableEnum
    {
      get { return TzTable.PayMethod; }
    }

    internal override void Init()
    {
      base.Init();
      period = 5000;
      isRemoveDuplicatedRows = true;
    }

    /// <summary>
    /// Prüft eine Zeile: Partei, Bank, Konto und Bankkonto zeigen auf Zeilen der Importdaten und bekommen die IDs des
    /// Mandanten; ohne Konto das Vorgabekonto der Debitoren bzw. Kreditoren, ohne Bankkonto das Vorgabe-Bankkonto.
    /// </summary>
    internal override TzCommandError OnCheckRow(TzDataRow row)
    {
      TzPersonRole personRole = (TzPersonRole)row[TzPayMethodFilter.personRole].IntValue;
      if (personRole != TzPersonRole.Debtor && personRole != TzPersonRole.Creditor)
        return TzCommandError.HolderPersonRoleNotApplicable;

      int partyID = -1;
      if (!parent.FindID(TzTable.Party, row[TzPayMethodFilter.partyFID].IntValue, ref partyID))
        return TzCommandError.PartyNotFindMasterTable;
      row[TzPayMethodFilter.partyFID].Value = partyID;

      int bankNo = row[TzPayMethodFilter.bankFID].IntValue;
      if (bankNo != -1)
      {
        int bankID = -1;
        if (!parent.FindID(TzTable.Bank, bankNo, ref bankID))
          return TzCommandError.BankNotFound;
        row[TzPayMethodFilter.bankFID].Value = bankID;
      }

      int accountNo = row[TzPayMethodFilter.accountFID].IntValue;
      if (accountNo == -1)
      {
        int accountFID = personRole == TzPersonRole.Debtor ? parent.defDebtorAccountFID : parent.defCreditorAccountFID;
        if (accountFID == -1)
          return personRole == TzPersonRole.Debtor ? TzCommandError.NoDefaultDebtorBookAccountFound : TzCommandError.NoDefaultCreditorBookAccountFound;
        row[TzPayMethodFilter.accountFID].Value = accountFID;
      }
      else
      {
        int accountID = -1;
        if (!parent.FindID(TzTable.Account, accountNo, ref accountID))
          return TzCommandError.BookAccountNotFound;
        row[TzPayMethodFilter.accountFID].Value = accountID;
      }

      int bankAccountNo = row[TzPayMethodFilter.bankAccountFID].IntValue;
      if (bankAccountNo != -1)
      {
        int bankAccountID = -1;
        if (!parent.FindID(TzTable.BankAccount, bankAccountNo, ref bankAccountID))
          return TzCommandError.BankAccountNotFound;
        row[TzPayMethodFilter.bankAccountFID].Value = bankAccountID;
      }
      else
        row[TzPayMethodFilter.bankAccountFID].Value = parent.defBankAccountFID;

      return base.OnCheckRow(row);
    }

    /// <summary>
    /// Ohne Zahlungsart die Vorgabe der Rolle; ohne Namen heisst die Zahlungsverbindung nach Zahlungsart und Währung des
    /// Kontos.
    /// </summary>
    internal override TzCommandError OnImportRow(TzDataRow row)
    {
      if (row[TzPayMethodFilter.payTypeFID].IntValue <= 0)
        row[TzPayMethodFilter.payTypeFID].Value = (TzPersonRole)row[TzPayMethodFilter.personRole].IntValue == TzPersonRole.Debtor
          ? parent.defDebitPaymentTypeFID : parent.defCreditPaymentTypeFID;

      if (row[TzPayMethodFilter.name].StringTrimValue.Length == 0)
      {
        string name;
        TzCommandError e = CreateName(row[TzPayMethodFilter.payTypeFID].IntValue, row[TzPayMethodFilter.accountFID].IntValue, out name);
        if (e != TzCommandError.OK)
          return e;
        row[TzPayMethodFilter.name].Value = name;
      }
      return base.OnImportRow(row);
    }

    /// <summary>Name einer Zahlungsverbindung: Name der Zahlungsart und Währung des Kontos ("Bar-CHF")</summary>
    private TzCommandError CreateName(int payTypeFID, int accountFID, out string name)
    {
      name = null;
      TzCommandError e;
      if (payTypeNames == null)
      {
        payTypeNames = new Dictionary<int, string>();
        dbm.Table = TzTable.PayType;
        dbm.SelFlt = dbm.SelFlt.Empty | TzPayTypeFilter.payTypeID | TzPayTypeFilter.name;
        DataTable payTypes;
        if ((e = dbm.dbSelect(out payTypes)) != TzCommandError.OK)
          return e;
        foreach (DataRow payType in payTypes.Rows)
          payTypeNames[(int)payType[0]] = ((string)payType[1]).Trim();
      }

      dbm.Table = TzTable.Account;
      dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.accountID;
      dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.CurrencyCode;
      dbm.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.Equal, accountFID, true);
      TzDataTable account;
      if ((e = dbm.dbSelect(out account)) != TzCommandError.OK)
        return e;

      string payTypeName;
      name = (payTypeNames.TryGetValue(payTypeFID, out payTypeName) ? payTypeName : "PayType") + "-"
        + (account.Rows.Count > 0 ? account.Rows[0][TzAccountFrnFilter.CurrencyCode].StringTrimValue : "Acc");
      return TzCommandError.OK;
    }
  }
}
