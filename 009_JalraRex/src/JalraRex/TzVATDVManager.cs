/*
 * Checks an imported VAT data set against the VAT setup of the client database named by clientGuid
 * before the inherited import check runs. It reads the imported VAT period by ID, switches the
 * connection to the target client database, and reads that client's latest VAT period. The
 * imported period may not start before that latest period. The method then finds the period just
 * before the imported one in the same fiscal year and compares its VAT groups with the groups of
 * the target's latest period. When the target has no VAT period, or all checks pass, the
 * connection is set to the imported period's client and the base check runs.
 */
using System;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    internal partial class TzVATDVManager : TzDBDataViewManager // Page TzVATDataView
    {
        protected override TzCommandError OnCheckImportedDS(TzNetClient TZ_CI, DataSet ds, Guid clientGuid) {

            // Only the ID of the first row of the data set's VATPeriod table is used; the variable
            // is then overwritten by the database row with that ID.
            TzDataTable ImportedTable = new TzDataTable(ds.Tables["VATPeriod"]);

            // Get imported VAT Period dateFrom
            TzDBManager dbm = new TzDBManager(TZ_CI, false);

            dbm.Table = TzTable.VATPeriod;
            dbm.SelFlt = TzVATPeriodFilter.All;
            dbm.FrnFlt |= TzVATPeriodFrnFilter.Client;
            dbm.Criteria.Add(TzVATPeriodFilter.ID, TzSQLOperator.Equal, ImportedTable.Rows[0].ID, true);

            TzCommandError err = dbm.dbSelect(out ImportedTable);
            if (err != TzCommandError.SUCCEEDED)
                return err;

            // Kept so the connection can be switched back to this client before the base check.
            Guid ImportedClientGuid = ImportedTable.Rows[0][TzVATPeriodFrnFilter.Client].GuidValue;

            // Replace database conexion in order to query actual database periods
            err = TZ_CI.sqlHelper.SetClientDB(clientGuid);
            if (err != TzCommandError.SUCCEEDED)
                return err;

            TzDBManager dbmNew = new TzDBManager(TZ_CI, false);

            TzDataTable NewTable;

            // Get actual VAT Period (Last one)
            dbmNew.Table = TzTable.VATPeriod;
            // Top 1 with FromDate descending returns only the target client's most recent VAT
            // period.
            dbmNew.TopValue = 1;
            dbmNew.SelFlt = TzVATPeriodFilter.All;
            dbmNew.Criteria.Add(TzVATPeriodFrnFilter.Client, TzSQLOperator.Equal, clientGuid, true);
            dbmNew.Order.Add(TzVATPeriodFilter.FromDate, SortOrder.DESC);
            err = dbmNew.dbSelect(out NewTable);
            if (err != TzCommandError.SUCCEEDED)
                return err;

            // A target with no VAT period has nothing to compare against, so the group comparison
            // is skipped.
            if (NewTable.Rows.Count == 0)
            {
                err = TZ_CI.sqlHelper.SetClientDB(ImportedClientGuid);
                if (err != TzCommandError.SUCCEEDED)
                    return err;

                return base.OnCheckImportedDS(TZ_CI, ds, clientGuid);
            }

            // But not older than imported one
            if (ImportedTable.Rows[0][TzVATPeriodFilter.FromDate].DateValue < NewTable.Rows[0][TzVATPeriodFilter.FromDate].DateValue)
                return TzCommandError.D_INVALID_VATPERIOD;


            // Current VATPeriod is the FY's FROM DATE VATPeriod
            TzDataTable CurrentVATPeriodTable;
            // Newest first with top 1 picks the single closest period in the imported period's
            // fiscal year that starts before it.
            dbm.Table = TzTable.VATPeriod;
            dbm.TopValue = 1;
            dbm.SelFlt = TzVATPeriodFilter.All;
            dbm.Criteria.Add(TzVATPeriodFilter.FiscalYear, TzSQLOperator.Equal, ImportedTable.Rows[0][TzVATPeriodFilter.FiscalYear].IntValue, true);
            dbm.Criteria.Add(TzVATPeriodFilter.FromDate, TzSQLOperator.Less, ImportedTable.Rows[0][TzVATPeriodFilter.FromDate].DateValue, true);
            dbm.Order.Add(TzVATPeriodFilter.FromDate, SortOrder.DESC);

            err = dbm.dbSelect(out CurrentVATPeriodTable);
            if (err != TzCommandError.SUCCEEDED)
                return err;

            // Without such a period there are no groups to compare, and the import is rejected.
            if (CurrentVATPeriodTable.Rows.Count == 0)
                return TzCommandError.D_COULDNT_FIND_VATPERIOD;

            // Compare existing VAT groups
            TzDataTable ImportedVATGroups;
            dbm.Table = TzTable.VATView;
            dbm.SelFlt = TzVATFilter.All;
            // Both group queries use the same foreign fields and the same Code ordering, so rows
            // line up by position in the loop below.
            dbm.FrnFlt = TzVATFrnFilter.VATMixPercentage | TzVATFrnFilter.VATPercentage | TzVATFrnFilter.VATCorrectionPercentage | TzVATFrnFilter.VATAccount;
            dbm.Criteria.Add(TzVATFrnFilter.VATPeriod, TzSQLOperator.Equal, CurrentVATPeriodTable.Rows[0].ID, true);
            dbm.Order.Add(TzVATFilter.Code);
            err = dbm.dbSelect(out ImportedVATGroups);
            if (err != TzCommandError.SUCCEEDED)
                return err;

            TzDataTable NewVATGroups;
            dbmNew.Table = TzTable.VATView;
            dbmNew.SelFlt = TzVATFilter.All;
            dbmNew.FrnFlt = TzVATFrnFilter.VATMixPercentage | TzVATFrnFilter.VATPercentage | TzVATFrnFilter.VATCorrectionPercentage | TzVATFrnFilter.VATAccount;
            dbmNew.Criteria.Add(TzVATFrnFilter.VATPeriod, TzSQLOperator.Equal, NewTable.Rows[0].ID, true);
            dbmNew.Order.Add(TzVATFilter.Code);
            err = dbmNew.dbSelect(out NewVATGroups);
            if (err != TzCommandError.SUCCEEDED)
                return err;

            // Any difference in group count fails, including a target that has more groups than
            // the import.
            if (NewVATGroups.Rows.Count != ImportedVATGroups.Rows.Count) 
                return TzCommandError.D_MISSING_VAT;

            // Rows are paired by index. A difference in code, account, debit flag, either
            // percentage or the mix flag fails the whole import.
            for (int i = 0; i < NewVATGroups.Rows.Count; i++)
            {
                TzDataRow NewRow = NewVATGroups.Rows[i];
                TzDataRow ImportedRow = ImportedVATGroups.Rows[i];
                if (NewRow[TzVATFilter.Code].StringTrimValue != ImportedRow[TzVATFilter.Code].StringTrimValue ||
                    NewRow[TzVATFrnFilter.VATAccount].StringTrimValue != ImportedRow[TzVATFrnFilter.VATAccount].StringTrimValue||
                    NewRow[TzVATFilter.AccountDebit].BooleanValue != ImportedRow[TzVATFilter.AccountDebit].BooleanValue||
                    NewRow[TzVATFrnFilter.VATPercentage].DecimalValue != ImportedRow[TzVATFrnFilter.VATPercentage].DecimalValue ||
                    NewRow[TzVATFrnFilter.VATCorrectionPercentage].DecimalValue != ImportedRow[TzVATFrnFilter.VATCorrectionPercentage].DecimalValue ||
                    NewRow[TzVATFrnFilter.VATMixPercentage].BooleanValue != ImportedRow[TzVATFrnFilter.VATMixPercentage].BooleanValue
                    ) {

                    return TzCommandError.D_MISSING_VAT;

                }
            }

            // Points the connection back at the imported period's client before the base check, as
            // the empty-target path above does.
            err = TZ_CI.sqlHelper.SetClientDB(ImportedClientGuid);
            if (err != TzCommandError.SUCCEEDED)
                return err;

            return base.OnCheckImportedDS(TZ_CI, ds, clientGuid);
        }
    }
}
