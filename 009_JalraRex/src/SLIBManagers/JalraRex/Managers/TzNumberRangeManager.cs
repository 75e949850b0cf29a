/*
 * Manages number ranges, which belong to fiscal years. Import first runs the base import, then
 * gives every fiscal year without a range a default one. It then writes each year's default-range
 * link, using the source pairs from the fiscal year manager translated to new ids. Years left
 * without a link fall back to their range with the lowest current value. OnCheckRow translates
 * fiscal-year ids and keeps the current value at or below the maximum, and ErrorProcessing fills
 * in the fiscal-year reference on failed rows.
 */
using System;
using System.Data;
using System.Collections.Generic;

using IxtaVik;

namespace JalraRex
{
  internal class TzNumRangeManager : TzTableManager
  {
    internal override TzTable TableEnum
    {
      get { return TzTable.tzNumberRange; }
    }

    internal override void Init()
    {
      base.Init();
      isRemoveDuplicatedRows = true; // to avoid error due to duplicated rows
    }

    /// <summary>
    /// The base import runs first so that imported ranges already exist before defaults and links
    /// are derived from them.
    /// </summary>
    internal override TzCommandError Import()
    {
      TzCommandError e = base.Import();
      if (e != TzCommandError.ok)
        return e;

      TzFiscalYearManager fym = (TzFiscalYearManager)parent.GetManager(TzTable.tzFiscalYear);
      DataTable dataTable = null;
      // The fiscal-year rows read here are reused by the fallback pass below.
      fym.GetData(ref dataTable);

      foreach (DataRow row in dataTable.Rows)
      {
        TzDataRow fyRow = new TzDataRow(row);
        int fiscalYearID = fyRow.ID;
        dbm.Table = TableEnum;
        dbm.SelFlt = dbm.SelFlt.All;
        dbm.Criteria.Add(TzNumRangeFilter.FiscalYear_ID, TzSQLOperator.tzEqual, fiscalYearID, check: true);
        int cnt = 0;
        if ((e = dbm.dbCount(out cnt)) != 0)
          return e;

        // Only fiscal years with no range get the default row, whose current and maximum values
        // are both 1.
        if (cnt == 0)
        {
          var newNumber = new TzDataRow(TableEnum);
          newNumber[TzNumRangeFilter.Prefix].Value = "Doc#";
          newNumber[TzNumRangeFilter.Description].Value = "Document Number";
          newNumber[TzNumRangeFilter.CurrNumValue].Value = 1;
          newNumber[TzNumRangeFilter.MaxNumValue].Value = 1;
          newNumber[TzNumRangeFilter.FiscalYear_ID].Value = fiscalYearID;
          // Any error from importing the generated row stops the whole import.
          if ((e = OnImportRow(newNumber)) != 0)
            return e;
        }
      }

      // Pairs map a source fiscal-year id to a source range id; a pair is skipped when either id
      // cannot be translated by FindID.
      var dict = fym.DefNumberRanges;
      var usedFYs = new List<int>();
      foreach (int fyID in dict.Keys)
      {
        int newFYID = -1;
        if (parent.FindID(TzTable.tzFiscalYear, fyID, ref newFYID))
        {
          int nrID = dict[fyID];
          int newNrID = -1;
          if (parent.FindID(TableEnum, nrID, ref newNrID))
          {
            // Recording the new year id keeps the fallback pass from overwriting the link set
            // here.
            usedFYs.Add(newFYID);

            dbm.Table = TzTable.tzFiscalYear;
            dbm.DataRow[TzFiscalYearFilter.DefNRID_ID].Value = newNrID;
            dbm.UpdFlt = dbm.UpdFlt.Empty | TzFiscalYearFilter.DefNRID_ID;
            dbm.Criteria.Add(TzFiscalYearFilter.ID, TzSQLOperator.tzEqual, newFYID, check: true);
            if ((e = dbm.dbUpdate()) != 0)
              return e;
          }
        }
      }

      foreach (DataRow row in dataTable.Rows)
      {
        TzDataRow fyRow = new TzDataRow(row);
        int fiscalYearID = fyRow.ID;
        if (!usedFYs.Contains(fiscalYearID))
        {
          // Minus one marks a year with no default range; this value comes from the rows read
          // before the updates above.
          if (fyRow[TzFiscalYearFilter.DefNRID_ID].IntValue == -1)
          {
            dbm.Table = TableEnum;
            dbm.SelFlt = dbm.SelFlt.Empty | TzNumRangeFilter.ID;
            dbm.Criteria.Add(TzNumRangeFilter.FiscalYear_ID, TzSQLOperator.tzEqual, fiscalYearID, check: true);
            // Ordering by current value makes Rows[0] the range with the lowest current value. The
            // first loop created a range for any year that had none.
            dbm.Order.Add(TzNumRangeFilter.CurrNumValue);
            TzDataTable dt = null;
            if ((e = dbm.dbSelect(out dt)) != 0)
              return e;

            int defNRID = dt.Rows[0].ID;
            // The fiscal-year row itself is written back, with only the default-range column in
            // the update filter.
            dbm.DataRow = fyRow;
            dbm.DataRow[TzFiscalYearFilter.DefNRID_ID].Value = defNRID;
            dbm.UpdFlt = dbm.UpdFlt.Empty | TzFiscalYearFilter.DefNRID_ID;
            dbm.Criteria.Add(TzFiscalYearFilter.ID, TzSQLOperator.tzEqual, fiscalYearID, check: true);
            if ((e = dbm.dbUpdate()) != 0)
              return e;
          }
        }
      }
      return e;
    }

    /// <summary>
    /// Without a client id (-1), export emits one default range for fiscal year 1 instead of
    /// reading stored rows.
    /// </summary>
    internal override TzCommandError Export()
    {
      if (parent.clientID == -1)
      {
        var newNumber = new TzDataRow(TableEnum);
        newNumber[TzNumRangeFilter.Prefix].Value = "Doc#";
        newNumber[TzNumRangeFilter.Description].Value = "Document Number";
        newNumber[TzNumRangeFilter.CurrNumValue].Value = 1;
        newNumber[TzNumRangeFilter.MaxNumValue].Value = 1;
        newNumber[TzNumRangeFilter.FiscalYear_ID].Value = 1;
        DS_OUT.Tables.Add(newNumber.ExportPrimaryToDataTable());
        return TzCommandError.ok;
      }
      return base.Export();
    }

    internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
    {
      // At most one filter is added, checked in order: a fiscal-year export keeps the current
      // year. A MandaLink export keeps ranges ending on or after the document date. Otherwise a
      // non-empty list of fiscal-year ids is used, and with an empty list no filter is added.
      if (parent.ExportKind == TzExportKind.tzExportFiscalYear)
      {
        criteria.Add(TzNumRangeFilter.FiscalYear_ID, TzSQLOperator.tzEqual, parent.fiscalYearID, true);
      }
      else if (parent.ExportKind == TzExportKind.tzMandaLink)
      {
        criteria.Add(TzNumRangeFrnFilter.rgn_end_date, TzSQLOperator.tzLargerEqual, parent.mandalinkDocDate, true);
      }
      else if (parent.exportDataFilter.FiscalYear_IDs.Count > 0)
      {
        criteria.Add(TzNumRangeFilter.FiscalYear_ID, TzSQLOperator.tzIn, parent.exportDataFilter.FiscalYear_IDs, true);
      }
      return base.PrepareExportCriteria(criteria);
    }


    internal override TzCommandError OnCheckRow(TzDataRow row)
    {
      TzCommandError result = TzCommandError.ok;
      // FiscalYearID
      int fiscalYearID = row[TzNumRangeFilter.FiscalYear_ID].IntValue;
      int newFYID = -1;
      // Rewrites the source fiscal-year id to its new id; a year that cannot be found rejects the
      // row.
      if (parent.FindID(TzTable.tzFiscalYear, fiscalYearID, ref newFYID))
        row[TzNumRangeFilter.FiscalYear_ID].Value = newFYID;
      else
        return TzCommandError.err_numrangemanager_finding_foreign_id;

      // CurrNumValue => local: reject

      if (row[TzNumRangeFilter.CurrNumValue].IntValue > row[TzNumRangeFilter.MaxNumValue].IntValue)
      {
        if (parent.IsLocal)
          return TzCommandError.err_numrangemanager_invalid_curr_num_value;
        else
          result = AddError(new TzWarningItem(TzCommandError.warn_numrangemanager_invalid_curr_num_value, row, null));
        // A nonzero result from AddError stops the row here.
        if (result != 0)
          return result;

        // Worked example: with current 12 and maximum 10, the maximum is raised to 12 so the
        // current value no longer exceeds it.
        row[TzNumRangeFilter.MaxNumValue].Value = row[TzNumRangeFilter.CurrNumValue].Value;
      }
      return base.OnCheckRow(row);
    }

    internal override TzCommandError OnUpdateRow(object dbID, TzDataRow row)
    {
      // On runs that are neither client verification nor local, whether the counter columns are in
      // the update filter depends on whether the incoming row holds default values for them.
      if (!parent.isClientVerify && !parent.IsLocal)
      {
        // CurrNumValue
        if (row[TzNumRangeFilter.CurrNumValue].IsDefValue)
          updFilter ^= TzNumRangeFilter.CurrNumValue;
        else
          updFilter |= TzNumRangeFilter.CurrNumValue;

        // MaxNumValue
        if (row[TzNumRangeFilter.MaxNumValue].IsDefValue)
          updFilter ^= TzNumRangeFilter.MaxNumValue;
        else
          updFilter |= TzNumRangeFilter.MaxNumValue;
      }
      return base.OnUpdateRow(dbID, row);
    }

    internal override TzCommandError ErrorProcessing(TzDataRow row, TzCommandError error)
    {
      // On an error, the fiscal year's Ref is looked up by id for this client. It is copied into
      // the row only when exactly one match exists and the row's reference is still default. A
      // failed lookup leaves the row unchanged, and the original error is passed on.
      if (error != 0)
      {
        TzDataTable dataTable = null;
        dbm.Table = TzTable.tzFiscalYear;
        dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.Ref;
        dbm.Criteria.Add(TzFiscalYearFilter.ID, TzSQLOperator.tzEqual, row[TzNumRangeFilter.FiscalYear_ID].IntValue, check: true);
        dbm.Criteria.Add(TzFiscalYearFilter.SourceClientFID, TzSQLOperator.tzEqual, parent.clientID, check: true);
        if (dbm.dbSelect(out dataTable) == 0)
        {
          if (dataTable.Rows.Count == 1 && row[TzNumRangeFrnFilter.FiscalYear_Ref].IsDefValue)
          {
            row[TzNumRangeFrnFilter.FiscalYear_Ref].Value = dataTable.Rows[0][TzFiscalYearFilter.Ref].Value;
          }
        }
      }
      return base.ErrorProcessing(row, error);
    }

  }
}
