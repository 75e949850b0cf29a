/*
 * Keeps partner participation percentages in the 0 to 100 range and caps the sum of one client's
 * partner participations at 100. OnCheckRow clamps a single row's value, while OnUpdateRow and
 * OnImportRow sum the participation already stored for the same source client and compare it with
 * the incoming row. On a local run a breach rejects the row with an error; otherwise a warning is
 * recorded and the row's value is reduced before the base handler continues.
 */
using System;
using System.Data;

using IxtaVik;

namespace JalraRex
{
  internal class TzPartnerManager : TzTableManager
  {
    internal override TzTable TableEnum
    {
      get { return TzTable.tzPartner; }
    }

    /// <summary>
    /// Initialization of the manager.
    /// </summary>
    internal override void Init()
    {
      base.Init();
      isRemoveDuplicatedRows = true; // to avoid error due to duplicated rows
      bulkInsert = true;
    }

    /// <summary>
    /// Clamps the single value before any totals are checked: on a non-local run 120 becomes 100
    /// and -5 becomes 0, each with a warning, while a local run returns an error instead.
    /// </summary>
    internal override TzCommandError OnCheckRow(TzDataRow row)
    {
      // participation
      if (row[TzPartnerFilter.participation].DecimalValue > 100)
      {
        if (parent.IsLocal)
          return TzCommandError.err_partnermanager_too_large_partner_participation;
        else
          AddError(new TzWarningItem(TzCommandError.warn_partnermanager_too_large_partner_participation, row, null));
        row[TzPartnerFilter.participation].Value = 100;
      }

      // participation
      if (row[TzPartnerFilter.participation].DecimalValue < 0)
      {
        if (parent.IsLocal)
          return TzCommandError.err_partnermanager_too_large_partner_participation;
        else
          AddError(new TzWarningItem(TzCommandError.warn_partnermanager_too_large_partner_participation, row, null));
        row[TzPartnerFilter.participation].Value = 0;
      }

      return base.OnCheckRow(row);
    }

    internal override TzCommandError OnUpdateRow(object dbID, TzDataRow row)
    {
      DataTable dataTable = null;

      dbm.Table = TzTable.tzPartner;
      dbm.SelFlt = dbm.SelFlt.Empty | TzPartnerFilter.participation;
      dbm.Criteria.Add(TzPartnerFilter.source_client_fid, TzSQLOperator.tzEqual, parent.clientID, true);
      // Excluding the row being updated stops its old stored value from counting alongside its new
      // value.
      dbm.Criteria.Add(TzPartnerFilter.ID, TzSQLOperator.tzNotEqual, dbID, true);

      TzCommandError error = dbm.dbSum(out dataTable);
      if (error != TzCommandError.ok)
        return error;

      decimal participation = 0;
      // A sum over no matching rows comes back as DBNull, so the existing total stays 0 in that
      // case.
      if (!Convert.IsDBNull(dataTable.Rows[0]["participation"]))
        participation = (decimal)dataTable.Rows[0]["participation"];

      if (participation + row[TzPartnerFilter.participation].DecimalValue > 100)
      {
        if (parent.IsLocal)
          return TzCommandError.err_partnermanager_bad_total_partner_participation;
        else
          AddError(new TzWarningItem(TzCommandError.warn_partnermanager_bad_total_partner_participation, row, null));
        // Worked example: other partners total 70 and the row asks for 50, giving 120, which is
        // over 100, so the row is cut to 30.
        row[TzPartnerFilter.participation].Value = 100 - participation;
      }
      return base.OnUpdateRow(dbID, row);
    }

    internal override TzCommandError OnImportRow(TzDataRow row)
    {
      DataTable dataTable = null;

      dbm.Table = TzTable.tzPartner;
      dbm.SelFlt = dbm.SelFlt.Empty | TzPartnerFilter.participation;
      // Unlike the update path, no row is excluded, so every stored partner row of the client
      // counts toward the total.
      dbm.Criteria.Add(TzPartnerFilter.source_client_fid, TzSQLOperator.tzEqual, parent.clientID, true);

      TzCommandError error = dbm.dbSum(out dataTable);
      if (error != TzCommandError.ok)
        return error;

      decimal participation = 0;
      if (!Convert.IsDBNull(dataTable.Rows[0]["participation"]))
        participation = (decimal)dataTable.Rows[0]["participation"];

      if (participation + row[TzPartnerFilter.participation].DecimalValue > 100)
      {
        if (parent.IsLocal)
          return TzCommandError.err_partnermanager_bad_total_partner_participation;
        else
          AddError(new TzWarningItem(TzCommandError.warn_partnermanager_bad_total_partner_participation, row, null));
        row[TzPartnerFilter.participation].Value = 100 - participation;
      }
      return base.OnImportRow(row);
    }

  }

}
