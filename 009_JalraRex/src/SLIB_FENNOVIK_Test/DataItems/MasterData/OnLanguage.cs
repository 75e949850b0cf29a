/*
 * Lists, saves and deletes the language master data of a client, using the same handler pattern as
 * the interest handlers. bllGet builds a client-filtered query and lets the Language data view
 * fill and run it. bllSave validates the first input row, imports it and returns it. bllDelete
 * validates that the input carries IDs, removes those rows and returns a copy of them. Each step's
 * TzCommandError is checked, and the first non-OK one ends the handler with no output.
 */
using System.Data;
using IxtaVik;

namespace JalraRex
{
    internal class OnMDLanguage : SQLTransaction
    {
        /// <summary>
        /// Bereitstellung aller Sprachen eines Kunden
        /// </summary>
        /// <param name="TZ_CI">TZ_CI Kommunikationsstruktur</param>
        /// <returns></returns>
        internal static TzCommandError bllGet(TzNetClient TZ_CI)
        {
            TzCommandError tzErr = TzCommandError.OK;

            TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.Language);
            // Limits the language list to rows whose fid_Client equals the caller's ClientID.
            dbm.Criteria.Add(TzLanguageFilter.fid_Client, TzSQLOperator.EQUAL, TZ_CI.ClientID);

            TzDBDataViewManager dv = null;
            tzErr = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.Language, ref dv);
            if (tzErr != TzCommandError.OK)
                return tzErr;

            // The data view adds its own setup to dbm after the client criterion is set, and
            // FillDBTable then runs it.
            dv.FillDBManager(dbm, true);

            DataTable dt = null;
            tzErr = dv.FillDBTable(dbm, ref dt);
            if (tzErr != TzCommandError.OK)
                return tzErr;

            TZ_CI.AddOutTable(dt);

            return tzErr;
        }

        /// <summary>
        /// Speichern eines einzelnen Datensatzes
        /// </summary>
        /// <param name="TZ_CI">TZ_CI Kommunikationsstruktur</param>
        /// <returns></returns>
        internal static TzCommandError bllSave(TzNetClient TZ_CI)
        {
            TzCommandError tzErr = TzCommandError.OK;
            TzDataManager dm = new TzDataManager(TZ_CI, true);

            //Felder prüfen
            TzTable table = TzTable.Language;

            // The XOR removes fid_Client from the full Language field set, so the client reference
            // is not part of this check.
            tzErr = TzDataManager.CheckInputValues(TZ_CI, table, 1, new TzFilter(typeof(TzLanguageFilter)).All ^ TzLanguageFilter.fid_Client);
            if (tzErr != TzCommandError.OK)
                return tzErr;

            // Just the first row of the Language input table is imported.
            TzDataRow tzRow = new TzDataRow(TZ_CI.GetDataTableIn(table).Rows[0]);

            //Datensatz importieren
            tzErr = dm.ImportLocalRow(tzRow);
            if (tzErr != TzCommandError.OK)
                return tzErr;

            // The saved row is returned through the three-argument AddOutTable overload, unlike
            // the Interest and InterestRate saves.
            TZ_CI.AddOutTable(tzRow.ExportToDataTable(), null, true);

            return tzErr;
        }

        /// <summary>
        /// Löschen eines einzelnen Datensatzes
        /// </summary>
        /// <param name="TZ_CI">TZ_CI Kommunikationsstruktur</param>
        /// <returns></returns>
        internal static TzCommandError bllDelete(TzNetClient TZ_CI)
        {
            TzCommandError tzErr = TzCommandError.OK;

            //Felder prüfen
            TzTable table = TzTable.Language;
            var tableName = TzTableProvider.Instance.GetTableName(table);

            tzErr = TzDataManager.CheckInputValues(TZ_CI, table, -1, TzFilter.EmptyFilter | TzLanguageFilter.ID);
            if (tzErr != TzCommandError.OK)
                return tzErr;

            DataTable tableIn = TZ_CI.GetDataTableIn(table);

            TzRemover remover = new TzRemover(tableIn);
            // TzRemover works on the validated input rows and reports through TZ_CI.ds_out.
            tzErr = remover.Remove(TZ_CI, TZ_CI.ds_out);

            if (tzErr != TzCommandError.OK)
                return tzErr;

            // A copy of the removed input rows is sent back as confirmation.
            TZ_CI.AddOutTable(tableIn.Copy(), null, true);

            return tzErr;
        }
    }
}
