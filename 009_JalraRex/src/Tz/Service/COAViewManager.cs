/*
 * Keeps the COAView rows of a client in step with its COA rows. On import, each incoming row has
 * its COA_ID translated through parent.FindID to the id that COA row has in this database, and
 * rows whose COA cannot be found are rejected. After import, every COA of the current client that
 * still has no view gets one default view, named by CreateViewName and stored through OnImportRow.
 * When no client is selected, export writes a single template row instead of reading the database.
 */
using IxtaVik;

namespace JalraRex
{
    class TzCOAViewManager : TzTableManager
    {
        #region Properties

        internal override TzTable TableEnum
        {
            get
            {
                return TzTable.COAView;
            }
        }

        #endregion Properties

        #region Methods
        internal override void Init()
        {
            base.Init();
            // Set after base.Init so the base defaults cannot overwrite it; view rows are then
            // written as a bulk insert.
            bulkInsert = true;

        }
        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            // The incoming COA_ID is a key from the source data, not from this database, and coaID
            // stays -1 unless FindID fills it.
            int coa = row[TzCOAViewFilter.COA_ID].IntValue;
            int coaID = -1;

            if (parent.FindID(TzTable.COA, coa, ref coaID))
            {
                row[TzCOAViewFilter.COA_ID].Value = coaID;
            }
            else
            {
                // A view that points at an unknown COA stops the check here, so base.OnCheckRow is
                // never run for that row.
                return TzCommandError.VerifyError_COAWVNotExsit;
            }

            return base.OnCheckRow(row);
        }

        internal override TzCommandError PostImport()
        {
            TzCommandError err = TzCommandError.None;

            dbm.Table = TzTable.COA;
            dbm.SelFlt = dbm.SelFlt.Empty | TzCOAFilter.ID;
            dbm.Criteria.Add(TzCOAFilter.ClientId, TzSQLOperator.Equal, parent.clientID);

            TzDataTable dt = null;
            err = dbm.dbSelect(out dt);
            if (err != TzCommandError.None)
            {
                return err;
            }

            foreach (TzDataRow row in dt.Rows)
            {
                dbm.Table = TzTable.COAView;
                dbm.Criteria.Add(TzCOAViewFilter.COA_ID, TzSQLOperator.Equal, row.ID);

                int rowsCount = 0;
                err = dbm.dbCount(out rowsCount);
                if (err != TzCommandError.None)
                {
                    return err;
                }

                // Only a COA with no view at all gets a default view; a COA that already has one
                // or more views is left alone.
                if (rowsCount == 0)
                {
                    TzDataRow coaWV = new TzDataRow(TzTable.COAView);
                    coaWV[TzCOAViewFilter.COA_ID].Value = row.ID;
                    coaWV[TzCOAViewFilter.ViewName].Value = CreateViewName();

                    err = OnImportRow(coaWV);
                    if (err != TzCommandError.None)
                    {
                        return err;
                    }
                }
            }

            return base.PostImport();
        }

        internal override TzCommandError Export()
        {
            if (parent.clientID == -1)
            {
                TzDataRow row = new TzDataRow(TableEnum);
                // ID 1 and COA_ID 1 match the template COA row with ID 1 that TzCOAManager.Export
                // writes in the same no-client case.
                row[TzCOAViewFilter.ID].Value = 1;
                row[TzCOAViewFilter.COA_ID].Value = 1;
                row[TzCOAViewFilter.ViewName].Value = CreateViewName();

                DS_OUT.Tables.Add(row.ExportPrimaryToDataTable());
                return TzCommandError.None;
            }
            else
            {
                return base.Export();
            }
        }

        private string CreateViewName()
        {
            // Falls back to the fixed text "View" when the localized text is null or empty.
            string locName = TzLocalization.GetLocalization(531810).Text;
            if (string.IsNullOrEmpty(locName))
            {
                locName = "View";
            }

            return locName;
        }
        #endregion Methods
    }
}
