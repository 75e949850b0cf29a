/*
 * Server-side commands of the client object: exporting a client, storing a single default value,
 * collecting the data an export filter dialog needs, and checking whether archive features are in
 * use. Each command reads its input from ds_in, runs one or more TzDBManager selects, updates or
 * counts, and returns a TzCommandError. Output reaches ds_out through AddOutTable, by editing
 * exported tables in place, or by adding a table directly. The commands stop at the first non-OK
 * error, so output queued after a failing step is never added. SetDefaultCurrency is reached from
 * bllSetDefault when the default transaction currency changes.
 */
namespace JalraRex
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Linq;
  using Microsoft.Extensions.DependencyInjection;
  using TelbeNix;
  using DradeRia.Shared.Helpers;
  using JalraRex.MasterDB;
  using JalraRex.Utils.Helpers;
  using IxtaVik;
  using IxtaVik.Shared;
  using IxtaVik.Shared.Helpers;
  using ObbenixUtils = IxtaVik.TzUtils;

  //----------------------------------------------------------------------------
  public partial class TzNetClient : INetClient
  {
    //--------------------------------------------------------------------------
    // S E R V E R  S T U F F
    //--------------------------------------------------------------------------
    private static TzCommandError GenerateActivationError(TzNetClient TZ_CI, TzCommandError error
      , ActivationErrorMetadata errorMetadata)
    {
      // Only the two overflow errors get a protocol entry; any other error is passed back
      // unchanged.
      if (error == TzCommandError.OverflowInfo || error == TzCommandError.ClientsDBOverflow)
      {
        // Without metadata, an overflow error is still returned, but no protocol table is
        // produced.
        if (errorMetadata != null)
        {
          // The localized item type becomes the single data value of the error row, so the caller
          // sees which kind of item overflowed.
          string itemType = TzLocalization.GetEnumText(errorMetadata.ItemType);
          var errorProtocolTable = new TzErrorProtocol(TzTable.ErrorProtocol);
          errorProtocolTable.Add(new TzErrorItem(error, new TzGenericErrorDataRow(itemType)));
          // The protocol goes into the output of the client object passed in, not into a new
          // result.
          TZ_CI.AddOutTable(errorProtocolTable.ToDataTable());
        }
      }
      return error;
    }

    //--------------------------------------------------------------------------
    // bllDeleteClient: nach JalraRex/Server/TzNetClient.ClientDelete.cs verschoben (im Build)

    //--------------------------------------------------------------------------
    internal TzCommandError bllImportPrepare()
    {
      // Import preparation only delegates to GetDBStoragesAndClients and passes its result code
      // through.
      return GetDBStoragesAndClients();
    }

    //--------------------------------------------------------------------------
    // bllImportClient: nach JalraRex/Server/TzNetClient.ImportClient.cs verschoben (im Build)

    //--------------------------------------------------------------------------
    internal TzCommandError bllExportClient()
    {
      TzCommandError errRet = TzCommandError.OK;

      DataSet
        ds_in = this.ds_in,
        ds_out = this.ds_out;

      // The client configuration is saved only when a client is selected, meaning its GUID is not
      // empty. A failed save stops the export before anything is exported.
      if (ClientGUID != Guid.Empty)
      {
        errRet = SaveClientConfig();
        if (errRet != TzCommandError.OK)
          return errRet;
      }

      TzExportSettings exportSettings = new TzExportSettings();
      // Settings are read from the input only when it holds exactly one row. Otherwise the
      // defaults of a new TzExportSettings apply.
      DataTable settingsTable = ds_in.Tables["ExportSettings"];
      if (settingsTable != null && settingsTable.Rows.Count == 1)
      {
        TzConfigManager.Deserialize(exportSettings, settingsTable);
      }

      // ExportClient fills ds_out, and the UserClient table edited below comes from this step.
      errRet = ExportClient(ds_out, exportSettings);
      if (errRet != TzCommandError.OK)
        return errRet;

      // When documents are exported, the document export result is returned at once, so the
      // UserClient rows keep their exported flags.
      if (exportSettings.IsExportDocs)
      {
        errRet = OnTransactionFileManager.ExportDocuments(this, ClientName);
        return errRet;
      }
      else
      {
        // Without document export, both archive-related flags are cleared on every exported
        // UserClient row. A missing or empty table is skipped.
        DataTable userClients = ds_out.Tables["UserClient"];
        if (userClients != null && userClients.Rows.Count > 0)
        {
          foreach (DataRow dr in userClients.Rows)
          {
            dr["useTordaVo"] = false;
            dr["useEInvoice"] = false;
          }
        }
      }

      return errRet;
    }

    //--------------------------------------------------------------------------
    internal TzCommandError bllSetDefault()
    {
      DataSet
        ds_in = this.ds_in,
        ds_out = this.ds_out;
      string
        tName = TzTableProvider.Instance.GetTableName(TzTable.Set);
      bool
        isInt = true,
        isDecimal = true,
        isDateTime = true;
      TzCommandError
        errRet;
      // defEnum and defTable must both be Int32 before anything else is checked; any failure here
      // ends the command.
      if ((errRet = CheckOnInputValues(ds_in, tName, 1, "defEnum", "System.Int32", "defTable", "System.Int32")) != TzCommandError.OK)
        return errRet;

      // The type of defValue is probed in the order Int32, Decimal, DateTime, String. Each failed
      // probe clears its flag. For example, a decimal value fails the Int32 check (isInt becomes
      // false) and passes the Decimal check (isDecimal stays true). Later flags stay true, but the
      // if/else chains below read only the first true flag.
      if ((errRet = CheckOnInputValues(ds_in, tName, 1, "defValue", "System.Int32")) != TzCommandError.OK)
      {
        isInt = false;
        if ((errRet = CheckOnInputValues(ds_in, tName, 1, "defValue", "System.Decimal")) != TzCommandError.OK)
        {
          isDecimal = false;
          if ((errRet = CheckOnInputValues(ds_in, tName, 1, "defValue", "System.DateTime")) != TzCommandError.OK)
          {
            isDateTime = false;
            errRet = CheckOnInputValues(ds_in, tName, 1, "defValue", "System.String", 64);
          }
        }
        // The error from the last probe tried is returned only if no type matched.
        if (errRet != TzCommandError.OK)
          return errRet;
      }

      DataTable
        dtSet = ds_in.Tables[tName];

      // defTable selects which table is updated, and defEnum selects the column within it.
      TzTable
        relTable = (TzTable)Enum.ToObject(typeof(TzTable), dtSet.Rows[0]["defTable"]);

      int
        relEnum = (int)dtSet.Rows[0]["defEnum"],
        relValue = -1;

      decimal
        relDecValue = 0;

      DateTime
        relDateTime = DateTime.MinValue;

      string
        relStringValue = string.Empty;

      // Exactly one rel variable receives the input. The others keep their initial values: -1, 0,
      // DateTime.MinValue and an empty string.
      if (isInt)
      {
        relValue = (int)dtSet.Rows[0]["defValue"];
      }
      else if (isDecimal)
      {
        relDecValue = (decimal)dtSet.Rows[0]["defValue"];
      }
      else if (isDateTime)
      {
        relDateTime = (DateTime)dtSet.Rows[0]["defValue"];
      }
      else
      {
        relStringValue = (string)dtSet.Rows[0]["defValue"];
      }

      DataTable
        results = null;
      TzDBManager
        dbm = new TzDBManager(this);
      switch (relTable)
      {
        // The fiscal year row is located by FiscalYearID. Only Year or MainFYear is written,
        // always from relValue, which is still -1 when defValue was not an Int32.
        case TzTable.FiscalYears:
          dbm.Table = TzTable.FiscalYears;
          dbm.SelFlt = dbm.SelFlt.Empty
            | TzFiscalYearFilter.MainFYear
            | TzFiscalYearFilter.Year;
          dbm.Criteria.Add(TzFiscalYearFilter.FYGUID, TzSQLOperator.EqualTo, FiscalYearID);
          switch ((TzFiscalYearFilter)relEnum)
          {
            case TzFiscalYearFilter.Year:
              dbm.UpdFlt = dbm.UpdFlt.Empty | TzFiscalYearFilter.Year;
              dbm.DataRow[TzFiscalYearFilter.Year].Value = relValue;
              break;
            case TzFiscalYearFilter.MainFYear:
              dbm.UpdFlt = dbm.UpdFlt.Empty | TzFiscalYearFilter.MainFYear;
              dbm.DataRow[TzFiscalYearFilter.MainFYear].Value = relValue;
              break;
          }
          errRet = dbm.dbUpdate(out results);
          if (errRet != TzCommandError.OK)
            return errRet;
          break;

        case TzTable.Set:
          // A currency default first goes through SetDefaultCurrency, which switches currencies.
          // The new value is stored only after that succeeds.
          if (relEnum.Equals((int)TzIsDefaultFilter.TransCurrency))
          {
            errRet = SetDefaultCurrency(ClientID, relValue);
            if (errRet != TzCommandError.OK)
              return errRet;
          }
          // Default payment types that PaymentTypeHelper does not support are rejected before any
          // update.
          if (relEnum.Equals((int)TzIsDefaultFilter.PayType) || relEnum.Equals((int)TzIsDefaultFilter.IncomingPayType))
          {
            if (!PaymentTypeHelper.IsPaymethodSupported((TzPaymentType)relValue))
            {
              return TzCommandError.NotSupportedPaymentMethodOnClientDefaultSet;
            }
          }
          // The value is written to the column named by relEnum, using the type detected above.
          dbm.Table = relTable;
          if (isInt)
          {
            dbm.DataRow[(TzIsDefaultFilter)relEnum].Value = relValue;
          }
          else if (isDecimal)
          {
            dbm.DataRow[(TzIsDefaultFilter)relEnum].Value = relDecValue;
          }
          else if (isDateTime)
          {
            dbm.DataRow[(TzIsDefaultFilter)relEnum].Value = relDateTime;
          }
          else
          {
            dbm.DataRow[(TzIsDefaultFilter)relEnum].Value = relStringValue;
          }

          dbm.SelFlt = dbm.SelFlt.Empty | (TzIsDefaultFilter)relEnum;

          // (re)using of first filter after query
          dbm.UpdFlt = dbm.UpdFlt.Empty | (TzIsDefaultFilter)relEnum;

          // The Set row is located by comparing the FYGUID column with ClientID.
          dbm.Criteria.Add(TzIsDefaultFilter.FYGUID, TzSQLOperator.EqualTo, ClientID);

          errRet = dbm.dbUpdate(out results);
          if (errRet != TzCommandError.OK)
            return errRet;

          break;

      }//switch
      // For a defTable other than FiscalYears or Set, no query runs, errRet is OK and results
      // stays null.
      if (errRet != TzCommandError.OK)
        return errRet;

      // set result
      AddOutTable(results);

      return errRet;
    }

    //--------------------------------------------------------------------------
    internal TzCommandError bllGetExportFilters()
    {

      // err is a member shared with the rest of the object, not a local variable.
      err = TzCommandError.OK;

      DataSet
        ds_in = this.ds_in,
        ds_out = this.ds_out;

      // One TzDBManager is reused for every query below, with Table, SelFlt and Order set again
      // before each select.
      TzDBManager
        dbm = new TzDBManager(this, TzTable.Coa);
      DataTable
        dtCOA,
        dtFiscalYear,
        dtClientVat,
        dtPeriodsAndYears;
      TzDataTable
        dtUFiscalYear;

      // get client coa information
      dbm.SelFlt = dbm.SelFlt.Empty | TzCOAFilter.COAGUID | TzCOAFilter.Description;
      dbm.Criteria.Add(TzCOAFilter.FYGUID, TzSQLOperator.EqualTo, ClientID);

      dtCOA = null;
      err = dbm.dbSelect(out dtCOA);
      if (err != TzCommandError.OK)
        return err;

      // coa tree view
      DataTable
        dtCoaTreeView = new DataTable("CoaTreeView");
      dtCoaTreeView.Columns.Add("id", typeof(int));
      dtCoaTreeView.Columns.Add("name", typeof(string));
      // The tree view lists only TzTreeItemType values that have a translation; untranslated
      // values are left out.
      foreach (TzTreeItemType keyEnum in new TzFilter(typeof(TzTreeItemType)).All)
      {
        bool
          retTranslated;
        string
          itemName = TzLocalization.GetEnumText(keyEnum, out retTranslated);
        if (retTranslated)
        {
          var
            drTree = dtCoaTreeView.NewRow();
          drTree["id"] = (int)keyEnum;
          drTree["name"] = itemName;
          dtCoaTreeView.Rows.Add(drTree);
        }
      }

      //Select mandaattribute
      dbm.Table = TzTable.MandaAttribute;
      dbm.SelFlt = dbm.SelFlt.Empty | TzAccountAreaFilter.AccountGUID | TzAccountAreaFilter.Description;
      dbm.Criteria.Add(TzAccountAreaFilter.FYGUID, TzSQLOperator.EqualTo, ClientID);

      dtClientVat = null;
      err = dbm.dbSelect(out dtClientVat);
      if (err != TzCommandError.OK)
        return err;

      /**********************************************************************/
      /*** P E R I O D S  &  Y E A R S
      /**********************************************************************
        year fiscal menus are based on this query
      /**********************************************************************/
      dbm.Table = TzTable.FiscalYears;
      dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.FYGUID | TzFiscalYearFilter.Year;
      dbm.Criteria.Add(TzFiscalYearFilter.FYGUID, TzSQLOperator.EqualTo, ClientID);
      // Years are sorted descending, so row 0 holds the newest year.
      dbm.Order.Add(TzFiscalYearFilter.Year, SortOrder.Descending);

      dtFiscalYear = null;
      err = dbm.dbSelect(out dtFiscalYear);
      if (err != TzCommandError.OK)
        return err;

      dbm.Table = TzTable.FiscalYears;
      // A second select on the same table returns only the period bounds, in the same descending
      // order.
      dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.PerDateFrom | TzFiscalYearFilter.PerDateTo;
      dbm.Criteria.Add(TzFiscalYearFilter.FYGUID, TzSQLOperator.EqualTo, ClientID);
      dbm.Order.Add(TzFiscalYearFilter.Year, SortOrder.Descending);

      dtUFiscalYear = null;
      err = dbm.dbSelect(out dtUFiscalYear);
      if (err != TzCommandError.OK)
        return err;

      // This step assumes at least one fiscal year row exists for the client. With three years
      // sorted newest first, iLastPer is 2, the oldest year.
      int
        iLastPer = dtUFiscalYear.Rows.Count - 1;
      // The range runs from the first period start of the oldest year to the last period end of
      // the newest year.
      DateTime
        dtPerDatFrom = dtUFiscalYear.Rows[iLastPer][TzFiscalYearFilter.PerDateFrom].DateTimeValue,
        dtPerDatTo = dtUFiscalYear.Rows[0][TzFiscalYearFilter.PerDateTo].DateTimeValue;

      // The single-row FiscalYearInfo table carries this overall document date range.
      dtPeriodsAndYears = new DataTable("FiscalYearInfo");
      dtPeriodsAndYears.Columns.Add("docdateFrom", typeof(DateTime));
      dtPeriodsAndYears.Columns.Add("docdateUntil", typeof(DateTime));

      DataRow dr = dtPeriodsAndYears.NewRow();
      dr["docdateFrom"] = dtPerDatFrom;
      dr["docdateUntil"] = dtPerDatTo;
      dtPeriodsAndYears.Rows.Add(dr);

      dbm.Table = TzTable.MandaLink;
      // All MandaLink columns are selected for the client's user links.
      dbm.SelFlt = dbm.SelFlt.All;
      dbm.Criteria.Add(TzMandaLinkFilter.FYGUID, TzSQLOperator.EqualTo, ClientID);
      var userLinks = default(DataTable);
      err = dbm.dbSelect(out userLinks);
      if (err != TzCommandError.OK)
      {
        // On failure, the jump skips every AddOutTable call, so none of the tables gathered above
        // is returned.
        goto Exit;
      }

      // set output table
      AddOutTable(dtCOA);
      // The output tables are added in a fixed order: COA, tree view, VAT attributes, fiscal
      // years, date range, user links.
      AddOutTable(dtCoaTreeView);
      AddOutTable(dtClientVat);
      AddOutTable(dtFiscalYear);
      AddOutTable(dtPeriodsAndYears);
      AddOutTable(userLinks);

    Exit:
      return err;
    }// TzCommandError bllGetExportFilters

    // bllVerifyClient, bllCloneClient: nach JalraRex/Server/TzNetClient.ClientDelete.cs verschoben (im Build)

    // bllSetClientPass: nach JalraRex/Server/TzNetClient.ClientPass.cs verschoben (im Build)

    internal TzCommandError bllCheckClientsArchive()
    {
      // The input must contain a Client table with a clientID column.
      TzCommandError error = TzDataManager.CheckInputValues(this, "Client", -1, "clientID");
      if (error != TzCommandError.OK)
      {
        return error;
      }
      var clients = ds_in.Tables["Client"];
      TzDBManager dbm = new TzDBManager(this) { Table = TzTable.UserClient };
      dbm.SelFlt = dbm.SelFlt.Empty | TzUserClientFilter.ClientID;
      // The count covers UserClient rows whose ClientID is among the input clients and that use
      // e-invoicing or TordaVo. The group brackets the OR so it binds before the AND.
      dbm.Criteria.Add(TzUserClientFilter.ClientID, TzSQLOperator.In, TableColumnToArray(clients, TzClientFilter.ClientGUID));
      dbm.Criteria.GroupOperator(TzSQLGroupOperator.And);
      dbm.Criteria.BeginGroup();
      dbm.Criteria.Add(TzUserClientFilter.UseEInvoice, TzSQLOperator.EqualTo, true);
      dbm.Criteria.GroupOperator(TzSQLGroupOperator.Or);
      dbm.Criteria.Add(TzUserClientFilter.UseTordaVo, TzSQLOperator.EqualTo, true);
      dbm.Criteria.EndGroup();
      int count = 0;
      error = dbm.dbCount(out count);
      if (error != TzCommandError.OK)
      {
        return error;
      }
      // The result is a Settings table with a single boolean row, true when any matching row
      // exists.
      DataTable dtbIsArchiveUsed = ds_out.Tables.Add("Settings");
      dtbIsArchiveUsed.Columns.Add("isArchiveUsed", typeof(bool));
      dtbIsArchiveUsed.Rows.Add(count > 0);
      return error;
    }

    internal TzCommandError SetDefaultCurrency(int clientFID, int intCurrencyFID)
    {
      var toRet = TzCommandError.OK;

      // The currently stored default transaction currency of the client is read first.
      var udm = new TzDBManager(this) { Table = TzTable.Set };
      udm.SelFlt = udm.UpdFlt.Empty | TzIsDefaultFilter.TransCurrency;
      udm.Criteria.Add(TzIsDefaultFilter.FYGUID, TzSQLOperator.EqualTo, clientFID);

      TzDataTable results = null;
      toRet = udm.dbSelect(out results);
      if (toRet != TzCommandError.OK)
        return toRet;

      // Assumes the client has a Set row. SwitchCurrencies receives the old currency ID followed
      // by the new one.
      return SwitchCurrencies(clientFID, results.Rows[0][TzIsDefaultFilter.TransCurrency].IntValue, intCurrencyFID);
    }
  }
}
