/*
 * Imports party rows for the current client. PreImport loads the client's existing address numbers
 * into numArray, OnImportRow records each new row's address number through that same array, and
 * PostImport writes the highest number as the client's current party number and remaps the default
 * debtor party to its imported ID. OnCheckRow maps country and language numbers to their new IDs,
 * with -1 taking the parent's defaults. OnImportRow and OnUpdateRow rebuild the SearchMat text
 * from Nam1.
 */
using System.Data;

using IxtaVik;
using Obbenix.Core.Common.Helpers;

namespace JalraRex
{
  /// <summary>
  /// Party manager.
  /// </summary>
  internal class TzPartyManager : TzTableManager
  {
    /// <summary>
    /// Address numbers of the client, filled in PreImport and extended by OnImportRow. It is null
    /// until PreImport runs, so OnImportRow and PostImport depend on that call order.
    /// </summary>
    private TzNumberArray numArray;

    internal override TzTable TableEnum
    {
      get { return TzTable.tzParty; }
    }

    /// <summary>
    /// Initialization of the manager.
    /// </summary>
    internal override void Init()
    {
      // Set before base.Init runs, so it is already in place while the base initialization
      // executes.
      withStatistics = true;

      base.Init();
      // Assigned after base.Init, so this value replaces anything the base set.
      period = 5000;
    }

    /// <summary>
    /// Works before importing the table. Loads all address numbers of the client.
    /// </summary>
    /// <returns></returns>
    internal override TzCommandError PreImport()
    {
      TzCommandError e = base.PreImport();
      if (e != TzCommandError.ok)
        return e;

      numArray = new TzNumberArray();

      dbm.Table = this.TableEnum;
      dbm.SelFlt = dbm.SelFlt.Empty | TzPartyFilter.AddressNo;
      dbm.Criteria.Add(enumClientFID, TzSQLOperator.tzEqual, parent.clientID, true);
      DataTable dataTable = null;

      e = dbm.dbSelect(out dataTable);
      if (e != TzCommandError.ok)
        return e;

      foreach (DataRow row in dataTable.Rows)
      {
        // AddressNo is the only selected column, so index 0 holds it.
        int n = (int)row[0];
        numArray.Add(n);
      }

      return e;
    }

    /// <summary>
    /// Work after importing the table. Sets the current party number.
    /// </summary>
    /// <returns></returns>
    internal override TzCommandError PostImport()
    {
      TzCommandError e = TzCommandError.ok;

      //
      // Current party number
      //
      {
        // MaxNum covers both the preloaded numbers and those added during this import.
        parent.currPartyNum = numArray.MaxNum;
        // Current Party#
        dbm.Table = TzTable.tzDefaultValue;
        dbm.DataRow[TzIsDefaultFilter.CurrentPartyNo].Value = parent.currPartyNum;
        dbm.UpdFlt = dbm.UpdFlt.Empty | TzIsDefaultFilter.CurrentPartyNo;
        dbm.Criteria.Add(TzIsDefaultFilter.clientFID, TzSQLOperator.tzEqual, parent.clientID, true);
        if ((e = dbm.dbUpdate()) != 0)
          return e;
      }
    
      TzIsDefaultManager dvm = parent.GetManager(TzTable.tzDefaultValue) as TzIsDefaultManager;

      // A value of -1 means no default debtor party is set.
      if (dvm.DefDebtorPartyFID != -1)
      {
        int newPartyID = -1;
        // The stored default debtor is a source ID, and FindID maps it to the ID the party
        // received in this import.
        if (parent.FindID(TzTable.tzParty, dvm.DefDebtorPartyFID, ref newPartyID))
        {
          // Default Debitor
          dbm.Table = TzTable.tzDefaultValue;
          dbm.DataRow[TzIsDefaultFilter.debitorIdentifierFID].Value = newPartyID;
          dbm.UpdFlt = dbm.UpdFlt.Empty | TzIsDefaultFilter.debitorIdentifierFID;
          dbm.Criteria.Add(TzIsDefaultFilter.clientFID, TzSQLOperator.tzEqual, parent.clientID, true);
          if ((e = dbm.dbUpdate()) != 0)
            return e;
        }
        else
        {
          // The missing mapping is only recorded as a warning, and PostImport continues unless
          // AddError returns an error.
          e = AddError(new TzWarningItem(TzCommandError.warn_partymanager_foreign_to_default_party, new TzDataRow(TzTable.tzDefaultValue), null));
          if (e != TzCommandError.ok)
            return e;
        }
      }

      return base.PostImport();
    }

    /// <summary>
    /// Checks a row before import.
    /// </summary>
    /// <param name="row"></param>
    /// <returns></returns>
    internal override TzCommandError OnCheckRow(TzDataRow row)
    {
      // Party UID
      if (row[TzPartyFilter.UID].IntValue < 0 || ((row[TzPartyFilter.UID].IntValue != 0) && !IxtaVik.PartyHelper.IsValidUID(row[TzPartyFilter.UID].StringTrimValue)))
      {
        // Locally an invalid UID rejects the row. Otherwise a warning is recorded and the UID is
        // reset to its default. For example, UID 0 passes, while -5 fails.
        if (parent.IsLocal)
          return TzCommandError.err_import_invalid_party_uid;
        else
          AddError(new TzWarningItem(TzCommandError.err_import_invalid_party_uid, row, null));
        row[TzPartyFilter.UID].Value = row[TzPartyFilter.UID].DefValue;
      }

      // CountryID
      int countryID = row[TzPartyFilter.CountryNo].IntValue;
      int newCountryID = -1;
      // -1 takes the parent's default country. Any other number must map to an imported country,
      // or the row fails.
      if (countryID == -1)
        row[TzPartyFilter.CountryNo].Value = parent.defCountryFID;
      else if (parent.FindID(TzTable.tzCountry, countryID, ref newCountryID))
        row[TzPartyFilter.CountryNo].Value = newCountryID;
      else
        return TzCommandError.err_partymanager_finding_country;

      // LanguageID
      int langugageID = row[TzPartyFilter.LanguageNo].IntValue;
      int newLanguageID = -1;
      // Same rule as for the country: -1 takes the default language, and an unmapped number fails
      // the row.
      if (langugageID == -1)
        row[TzPartyFilter.LanguageNo].Value = parent.defLanguageFID;
      else if (parent.FindID(TzTable.tzLanguage, langugageID, ref newLanguageID))
        row[TzPartyFilter.LanguageNo].Value = newLanguageID;
      else
        return TzCommandError.err_partymanager_finding_language;

      return base.OnCheckRow(row);
    }
    
    internal override TzCommandError OnImportRow(TzDataRow row)
    {
      int addressNo = row[TzPartyFilter.AddressNo].IntValue;

      // A missing address number (-1) takes parent.AddressNum and then advances it, so AddressNum
      // 100 gives 100 and leaves 101. If AddressNum is 0 or less, the -1 goes unchanged to
      // numArray.Add.
      if ((addressNo == -1) && (parent.AddressNum > 0))
      {
        addressNo = parent.AddressNum++;
      }
      // The value returned by numArray.Add is what gets stored in the row, which is not
      // necessarily addressNo itself.
      row[TzPartyFilter.AddressNo].Value = numArray.Add(addressNo);
      row[TzPartyFilter.SearchMat].Value = InvoiceHelper.GetNormalizedString(row[TzPartyFilter.Nam1].StringTrimValue);
      return base.OnImportRow(row);
    }

    internal override TzCommandError OnUpdateRow(object dbID, TzDataRow row)
    {
      // In local mode AddressNo is added to the update filter.
      if (parent.IsLocal)
        updFilter |= TzPartyFilter.AddressNo;
      else
        updFilter ^= TzPartyFilter.AddressNo;

      // A delete action is refused for parties, and this happens after the update filter has
      // already been changed.
      if (parent.dvAction == TzImporterActionEnum.Delete)
      {
        return TzCommandError.err_import_modify_party;
      }
      row[TzPartyFilter.SearchMat].Value = InvoiceHelper.GetNormalizedString(row[TzPartyFilter.Nam1].StringTrimValue);

      return base.OnUpdateRow(dbID, row);
    }

  }
}
