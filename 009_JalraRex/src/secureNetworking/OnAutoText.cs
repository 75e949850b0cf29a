/*
 * Serves auto text requests for a networked client: listing the current client's auto texts,
 * saving one row, copying them into other clients' databases, and deleting rows. Each method reads
 * its input from the client object's incoming data set. It adds results to the output with
 * AddOutTable and returns TzCommandError.None, or the first error it meets. Save, CopyTo and
 * Delete first require Set access to the SecureNetworking area, while GetList has no access check.
 * Validation, selection, import and removal are handed to the manager classes.
 */
using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Handles the auto texts of a client.
	/// </summary>
	internal class OnAutoText : SQLTransaction
	{
        #region methods

        /// <summary>
        /// Selects every column of the auto texts whose ClientID equals the caller's ClientID. If
        /// the select fails, nothing is added to the output and the error is returned.
        /// </summary>
        internal static TzCommandError GetList(TzNetClient TZ_CI)
		{						
            #region get list of AutoTexts for the client

            TzCommandError tzcError;

            TzDBManager tzdbm = new TzDBManager(TZ_CI);
            tzdbm.Table = TzTable.AutoTexts;
            tzdbm.SelFlt = tzdbm.SelFlt.All;
            tzdbm.Criteria.Add(TzAutoTextFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
            
            DataTable dtAutoTextList;
            tzcError = tzdbm.dbSelect(out dtAutoTextList);
            if (tzcError != TzCommandError.None) return tzcError;
            #endregion

            #region return data

            TZ_CI.AddOutTable(dtAutoTextList);

            return tzcError;
            #endregion
        }

        /// <summary>
        /// Writes one incoming auto text row through a local data manager and echoes it back.
        /// </summary>
        internal static TzCommandError Save(TzNetClient TZ_CI)
        {
            #region security check

            if (!TZ_CI.Access(TzAccessArea.SecureNetworking, TzAccessMethod.Set))
                return TzCommandError.ANAccessDenied;

            #endregion

            #region local variables

            TzDataManager l_dataManager = new TzDataManager(TZ_CI, true);
            TzTable l_tzTable = TzTable.AutoTexts;
            TzCommandError tzcError;

            #endregion

            // evaluate query arguments & returns list of DataTables or TzCommandError

            tzcError = TzDataManager.CheckInputValues(TZ_CI, l_tzTable, 1,
                new TzFilter(typeof(TzAutoTextFilter)).All ^ TzAutoTextFilter.ClientID);

            // The checked field set is every auto text field except ClientID, because the XOR
            // clears that flag from the full set.
            if (tzcError != TzCommandError.None)
                return tzcError;


            DataTable dtocAnalyseMethod = TZ_CI.GetDataTableIn(l_tzTable);
            // Only the first incoming row is imported; any further rows are ignored.
            TzDataRow tzdrAutoText = new TzDataRow(dtocAnalyseMethod.Rows[0]);

            // Import local

            tzcError = l_dataManager.ImportLocalRow(tzdrAutoText);
            if (tzcError != TzCommandError.None)
                return tzcError;

            // The imported row goes back to the caller as a one-row table.
            TZ_CI.AddOutTable(tzdrAutoText.ExportToDataTable());

            return tzcError;
        }

        /// <summary>
        /// Copies the current client's auto texts into each client whose GUID is listed in the
        /// incoming "Client" table.
        /// </summary>
        internal static TzCommandError CopyTo(TzNetClient TZ_CI)
        {
            #region security check

            if (!TZ_CI.Access(TzAccessArea.SecureNetworking, TzAccessMethod.Set))
                return TzCommandError.ANAccessDenied;

            #endregion

            #region local variables
            #endregion

            // check query arguments
            TzCommandError tzcError = CheckOnInputValues(TZ_CI.ds_in,
                "Client", -1, "GUID", "System.Guid");
            if (tzcError != TzCommandError.None)
                return tzcError;

            #region get AutoTexts of current client

            TzDBManager tzdbm = new TzDBManager(TZ_CI);
            tzdbm.Table = TzTable.AutoTexts;
            tzdbm.SelFlt = tzdbm.SelFlt.All;
            tzdbm.Criteria.Add(TzAutoTextFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
            DataTable dtAutoText;
            tzcError = tzdbm.dbSelect(out dtAutoText);
            // The source rows are read once, before the loop switches the database connection to
            // other clients.
            if (tzcError != TzCommandError.None)
                return tzcError;

            #endregion

            #region cycle through clients


            TzDataTable tzdtTZClient = new TzDataTable(TZ_CI.ds_in.Tables["Client"]);

            // Each iteration clears ds_out, points the SQL helper at the target client's database
            // and imports the source rows. The first failure returns at once, so clients already
            // handled keep their copies.
            foreach (TzDataRow dr in tzdtTZClient.Rows)
            {
                // clean dataset for messages
                TZ_CI.ds_out.Tables.Clear();

                // set client database connection string
                tzcError = TZ_CI.sqlHelper.SetClientDB(dr[TzClientFilter.GUID].GuidValue);
                if (tzcError != TzCommandError.None)
                    return tzcError;

                TzDataManager l_dataManager = new TzDataManager(TZ_CI, false);
                using (DataSet dsInput = new DataSet())
                {
                    // A fresh copy is added each time because a DataTable can belong to only one
                    // DataSet, and dsInput is new for every client.
                    dsInput.Tables.Add(dtAutoText.Copy());
                    // Rows are imported under the target client's GUID, not the source client's.
                    l_dataManager.defaultClientGUID = dr[TzClientFilter.GUID].GuidValue;

                    tzcError = l_dataManager.Import(TzImportKind.ClientSpecific, TzFilter.EmptyFilter | TzTable.AutoTexts, dsInput, false);

                    if (tzcError != TzCommandError.None)
                        return tzcError;
                }
            }

            #endregion

            // With an empty Client table, the loop never runs and no database is touched.
            return TzCommandError.None;
        }

        /// <summary>
        /// Removes the auto texts named by autoTextID in the incoming table.
        /// </summary>
        internal static TzCommandError Delete(TzNetClient TZ_CI)
        {
            #region security check

            if (!TZ_CI.Access(TzAccessArea.SecureNetworking, TzAccessMethod.Set))
                return TzCommandError.ANAccessDenied;

            #endregion

            #region local variables

            TzTable l_tzTable = TzTable.AutoTexts;

            TzCommandError tzcError;

            #endregion

            // evaluate query arguments & returns list of DataTables or TzCommandError

            tzcError = TzDataManager.CheckInputValues(TZ_CI, l_tzTable, -1,
                TzFilter.EmptyFilter | TzAutoTextFilter.autoTextID);

            if (tzcError != TzCommandError.None)
                return tzcError;

            DataTable dtAutoText = TZ_CI.GetDataTableIn(l_tzTable);

            TzRemover delMethod = new TzRemover(dtAutoText);

            // Database delete

            tzcError = delMethod.Remove(TZ_CI, TZ_CI.ds_out);

            if (tzcError != TzCommandError.None)
                return tzcError;

            // return guid of deleted record

            TZ_CI.AddOutTable(dtAutoText.Copy());

            // On success the output holds a copy of the incoming table, so the caller sees which
            // IDs were deleted.
            return tzcError;
        }

        #endregion
    }
}
