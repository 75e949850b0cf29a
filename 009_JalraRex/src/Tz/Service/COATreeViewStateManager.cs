/*
 * Keeps tree-view expansion state rows in line with the current client's chart-of-accounts views,
 * and checks state rows as they are imported. Import runs the base import, then walks the client's
 * COAView rows and their tree views, adding an expanded state row where none exists or keeping one
 * state row and deleting the rest. It ends by deleting mismatched state rows. OnCheckRow rewrites
 * a row's two view references through parent.FindID. Every query goes through the inherited dbm
 * object, whose Table and filters are set before each call.
 */
using IxtaVik;

namespace JalraRex
{
    class TzCOATreeViewStateManager : TzTableManager
    {
        #region Properties

        internal override TzTable TableEnum
        {
            get
            {

                return TzTable.COATreeViewState;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The first error from the base import, a select, OnImportRow or a delete ends the method;
        /// otherwise the final delete's result is returned.
        /// </summary>
        internal override TzCommandError Import()
        {
            TzCommandError err = base.Import();
            if (err != TzCommandError.None)
            {
                return err;
            }

            dbm.Table = TzTable.COAView;
            // ID becomes vID, the COA view referenced by each state row handled below, and COA_ID
            // picks the matching tree views.
            dbm.SelFlt = dbm.SelFlt.Empty | TzCOAViewFilter.ID | TzCOAViewFilter.COA_ID;
            dbm.Criteria.Add(TzCOAViewFrnFilter.ClientId, TzSQLOperator.Equal, parent.clientID);

            TzDataTable dt = null;
            err = dbm.dbSelect(out dt);
            if (err != TzCommandError.None)
            {
                return err;
            }

            foreach (TzDataRow row in dt.Rows)
            {
                int vID = row.ID;
                int coaID = row[TzCOAViewFilter.COA_ID].IntValue;

                dbm.Table = TzTable.COATreeView;
                dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewFilter.ID;
                dbm.FrnFlt = dbm.FrnFlt.Empty | TzCOATreeViewFrnFilter.HasNodeStateDifferences;
                // Rows with HasNodeStateDifferences equal to 1 are excluded, so the loop below
                // sees only 0 and other values; vID is passed as the SubId parameter.
                dbm.Criteria.Add(TzCOATreeViewFilter.ViewClassID, TzSQLOperator.Equal, 2);
                dbm.Criteria.Add(TzCOATreeViewFilter.COA_ID, TzSQLOperator.Equal, coaID);
                dbm.Criteria.Add(TzCOATreeViewFrnFilter.ClientId, TzSQLOperator.Equal, parent.clientID);
                dbm.Criteria.Add(TzCOATreeViewFrnFilter.HasNodeStateDifferences, TzSQLOperator.NotEqual, 1);
                dbm.SetParam(TzFieldParam.SubId, vID);

                TzDataTable dtCOAViews = null;
                err = dbm.dbSelect(out dtCOAViews);
                if (err != TzCommandError.None)
                {
                    return err;
                }

                foreach (TzDataRow rw in dtCOAViews.Rows)
                {
                    int hasNodeState = rw[TzCOATreeViewFrnFilter.HasNodeStateDifferences].IntValue;
                    int viewID = rw.ID;

                    // A value of 0 creates a state row for the pair (viewID, vID), expanded by
                    // default, and sends it through OnImportRow.
                    if (hasNodeState == 0)
                    {
                        TzDataRow addNewCOATreeViewStateRow = new TzDataRow(TzTable.COATreeViewState);
                        addNewCOATreeViewStateRow[TzCOATreeViewStateFilter.ViewID].Value = viewID;
                        addNewCOATreeViewStateRow[TzCOATreeViewStateFilter.COA_ViewID].Value = vID;
                        addNewCOATreeViewStateRow[TzCOATreeViewStateFilter.IsExpanded].Value = true;

                        err = OnImportRow(addNewCOATreeViewStateRow);
                        if (err != TzCommandError.None)
                        {
                            return err;
                        }
                    }
                    else
                    {
                        // The select finds state rows for this pair, and the delete removes all
                        // but the first returned, e.g. rows 5, 9, 12 leave only 5 if 5 came first.
                        dbm.Table = TzTable.COATreeViewState;
                        dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewStateFilter.ID;
                        dbm.Criteria.Add(TzCOATreeViewStateFilter.ViewID, TzSQLOperator.Equal,
                          viewID);
                        dbm.Criteria.Add(TzCOATreeViewStateFilter.COA_ViewID, TzSQLOperator.Equal,
                          vID);

                        TzDataTable dtCOATreeViewState = null;
                        err = dbm.dbSelect(out dtCOATreeViewState);
                        if (err != TzCommandError.None)
                        {
                            return err;
                        }

                        dbm.Table = TzTable.COATreeViewState;
                        dbm.Criteria.Add(TzCOATreeViewStateFilter.ViewID, TzSQLOperator.Equal,
                          viewID);
                        dbm.Criteria.Add(TzCOATreeViewStateFilter.COA_ViewID, TzSQLOperator.Equal,
                          vID);
                        dbm.Criteria.Add(TzCOATreeViewStateFilter.ID, TzSQLOperator.NotEqual,
                          dtCOATreeViewState.Rows[0].ID);

                        err = dbm.dbDelete();
                        if (err != TzCommandError.None)
                        {
                            return err;
                        }
                    }
                }
            }

            // Compares two columns rather than a constant, removing state rows whose tree view's
            // COA_ViewID differs from the COAView ID.
            dbm.Table = TzTable.COATreeViewState;
            dbm.Criteria.Add(TzCOATreeViewStateFrnFilter.COATreeView_COA_ViewID,
              TzSQLOperator.NotEqual, TzCOATreeViewStateFrnFilter.COAView_ID);

            err = dbm.dbDelete();

            return err;
        }

        /// <summary>
        /// Maps COA_ViewID through FindID, then ViewID, writing each found value back into the row.
        /// A failed first lookup skips the second; if both succeed, the base result stands.
        /// </summary>
        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            TzCommandError err = base.OnCheckRow(row);

            int cWV = row[TzCOATreeViewStateFilter.COA_ViewID].IntValue;
            int cwv = -1;
            if (parent.FindID(TzTable.COAView, cWV, ref cwv))
            {
                row[TzCOATreeViewStateFilter.COA_ViewID].Value = cwv;

                int vteId = row[TzCOATreeViewStateFilter.ViewID].IntValue;
                int vId = -1;
                if (parent.FindID(TzTable.COATreeView, vteId, ref vId))
                {
                    row[TzCOATreeViewStateFilter.ViewID].Value = vId;
                }
                else
                {
                    err = TzCommandError.VerifyError_COATVSNotViewID;
                }
            }
            else
            {
                err = TzCommandError.VerifyError_COATVSNotExistViewId;
            }

            // Verify on import
            if (err != TzCommandError.None && parent.IsNewClient)
            {
                // For a new client the error becomes a warning and the row is ignored.
                AddError(new TzWarningItem(err, row));
                err = TzCommandError.Ignore;
                return err; // ignore all others
            }

            return err;
        }
        #endregion Methods
    }
}
