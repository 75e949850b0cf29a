/*
 * Moves one row of the CoaTreeView table within its tree. Rows sharing a COATreeViewType and FrnID
 * are linked: Coa_TreeViewID holds the parent row's ID (0 at the top level), and CoaTreeViewIdDst
 * holds the ID of the next sibling, with 0 marking the last one. The method reads a source ID, a
 * destination ID and an action flag from the first row of ds_in, and first splices the source out
 * of its current chain. It then relinks the source in front of the destination, as the last child
 * of a supplier destination, or as the last top-level row. All reads and writes go through one
 * TzDBManager whose table, filters, values and criteria are set again before each call, and the
 * rewritten source row is added to ds_out.
 */
using System;
using System.Data;

namespace JalraRex
{
    public partial class TzNetClient
    {
        #region MOVE_COA_TREE_VIEW

        /// <summary>
        /// Returns TzSUCCESSFUL once the source row has been rewritten, RtNoDataFound for a source
        /// of -1, the first error any select or update reports, or PtErrorCoaTreeView when a
        /// consistency check fails in debug mode.
        /// </summary>
        internal IxtaVik.TzCommandError bllMoveCOATreeView()
        {
            IxtaVik.TzCommandError intDBError = IxtaVik.TzCommandError.PtErrorCoaTreeView;

            // A destination of -1 sends the source to the end of the top level; any other value
            // names the row the source is placed against.
            int intCOATreeViewIDSrc = Convert.ToInt32(ds_in.Tables["COATreeView"].Rows[0]["coaTreeViewID_Src"]);
            int intCOATreeViewIDDst = Convert.ToInt32(ds_in.Tables["COATreeView"].Rows[0]["coaTreeViewID_Dst"]);
            // The flag is read only when the destination is a supplier row: true makes the source
            // that supplier's last child, false places it in front of the supplier like any other
            // destination.
            bool boolAction = (bool)ds_in.Tables["COATreeView"].Rows[0]["action"];

            DataTable dt_out_newDstParent = null;
            IxtaVik.TzDataTable dt_selectOldDstParent = null;

            int intAffectedRows = 0;

            // Checked before any database access, so a source of -1 leaves every row untouched.
            if (intCOATreeViewIDSrc == -1) return IxtaVik.TzCommandError.RtNoDataFound;

            #region get ids
            // Reading the source row gives its tree type, FrnID and current successor, and every
            // later query filters on the type and FrnID to stay within the same set of chains.
            IxtaVik.TzDBManager Disp = new IxtaVik.TzDBManager(this);

            Disp.Table = IxtaVik.TzTable.CoaTreeView;
            Disp.SelFlt = Disp.SelFlt.Empty | IxtaVik.TzCOATreeViewFilter.ID | IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID |
                IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst | IxtaVik.TzCOATreeViewFilter.TreeItemType |
                IxtaVik.TzCOATreeViewFilter.COATreeViewType | IxtaVik.TzCOATreeViewFilter.FrnID;

            Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.ID, IxtaVik.TzSQLOperator.Equal,
                intCOATreeViewIDSrc, true);
            Disp.Criteria.Add(IxtaVik.TzCOATreeViewFrnFilter.ClientID, IxtaVik.TzSQLOperator.Equal,
                ClientID, true);

            IxtaVik.TzDataTable dt_selectResult = null;
            intDBError = Disp.dbSelect(out dt_selectResult);
            if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
            {
                return intDBError;
            }

            int intCOATreeViewType = dt_selectResult.Rows[0][IxtaVik.TzCOATreeViewFilter.COATreeViewType].IntValue;
            int intFrnID = dt_selectResult.Rows[0][IxtaVik.TzCOATreeViewFilter.FrnID].IntValue;
            int intOldCOATreeViewIdDst = dt_selectResult.Rows[0][IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst].IntValue;
            int intIntOldDstParent = 0;
            #endregion

            #region update negative destination id
            // Splices the source out of its sibling chain: the row whose CoaTreeViewIdDst names
            // the source takes over the source's own successor. Example: with siblings 5→7→9,
            // moving 7 rewrites row 5 to point at 9. If the source was first in its chain, no row
            // matches and nothing changes.
            Disp.Table = IxtaVik.TzTable.CoaTreeView;
            Disp.UpdFlt = Disp.UpdFlt.Empty | IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst;
            Disp.DataRow[IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst].Value = intOldCOATreeViewIdDst;

            Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst, IxtaVik.TzSQLOperator.Equal,
                intCOATreeViewIDSrc, true);
            Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.COATreeViewType, IxtaVik.TzSQLOperator.Equal,
                intCOATreeViewType, true);
            Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.FrnID, IxtaVik.TzSQLOperator.Equal,
                intFrnID, true);

            intAffectedRows = 0;
            intDBError = Disp.dbUpdate(out intAffectedRows);
            if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
            {
                return intDBError;
            }

            // Outside debug mode the move continues even if several rows named the source as
            // successor.
            if (intAffectedRows > 1) // Integrierte Fehlerfallüberprüfung
            {
                if (IxtaVik.TzTypesSettings.isDebugMode)
                {
                    SendMessage("DEBUG: COATreeView error.");
                    return IxtaVik.TzCommandError.PtErrorCoaTreeView;
                }
            }

            #endregion

            if (intCOATreeViewIDDst != -1)
            {
                Disp.Table = IxtaVik.TzTable.CoaTreeView;
                Disp.SelFlt = Disp.SelFlt.Empty | IxtaVik.TzCOATreeViewFilter.ID | IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID |
                    IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst | IxtaVik.TzCOATreeViewFilter.TreeItemType;

                // Only the destination's ID, parent, successor and item type are read; its parent
                // becomes the source's new parent unless the supplier branch makes the destination
                // itself the parent.
                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.ID, IxtaVik.TzSQLOperator.Equal,
                    intCOATreeViewIDDst, true);
                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFrnFilter.ClientID, IxtaVik.TzSQLOperator.Equal,
                    ClientID, true);

                IxtaVik.TzDataTable dt_selectNewDstParent = null;
                intDBError = Disp.dbSelect(out dt_selectNewDstParent);
                if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
                {
                    return intDBError;
                }


                if ((IxtaVik.TzTreeItemType)dt_selectNewDstParent.Rows[0][IxtaVik.TzCOATreeViewFilter.TreeItemType].IntValue ==
                    IxtaVik.TzTreeItemType.dbSupplier)
                {
                    if (boolAction)
                    {
                        // With the flag set, the source becomes a child of the supplier, so the
                        // destination's own ID is the new parent.
                        intIntOldDstParent =dt_selectNewDstParent.Rows[0].ID;
                        Disp.Table = IxtaVik.TzTable.CoaTreeView;

                        Disp.SelFlt = Disp.SelFlt.All;
                        // Looks for the supplier's current last child: same type and FrnID, parent
                        // equal to the destination, successor 0. The source is excluded because
                        // its row still holds its old successor and could otherwise match.
                        Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.COATreeViewType, IxtaVik.TzSQLOperator.Equal,
                            intCOATreeViewType, true);
                        Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.FrnID, IxtaVik.TzSQLOperator.Equal,
                            intFrnID, true);
                        Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID, IxtaVik.TzSQLOperator.Equal,
                            intCOATreeViewIDDst, true);
                        Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.ID, IxtaVik.TzSQLOperator.NotEqual,
                            intCOATreeViewIDSrc, true);
                        Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst, IxtaVik.TzSQLOperator.Equal,
                            0, true);

                        intDBError = Disp.dbSelect(out dt_selectOldDstParent);
                        if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
                        {
                            return intDBError;
                        }

                        // An empty result means the supplier has no other children, so no
                        // predecessor is linked and the source becomes its only child.
                        if (dt_selectOldDstParent.Rows.Count != 0)
                        {
                            if (dt_selectOldDstParent.Rows.Count > 1) // Integrierte Fehlerfallüberprüfung
                            {
                                if (IxtaVik.TzTypesSettings.isDebugMode)
                                {
                                    SendMessage("DEBUG: COATreeView error.");
                                    return IxtaVik.TzCommandError.PtErrorCoaTreeView;
                                }
                            }
                            Disp.Table = IxtaVik.TzTable.CoaTreeView;
                            // The former last child now names the source as its successor.
                            Disp.DataRow[IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst].Value =
                                intCOATreeViewIDSrc;
                            Disp.UpdFlt = Disp.UpdFlt.Empty |
                                IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst;

                            Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.ID, IxtaVik.TzSQLOperator.Equal,
                                dt_selectOldDstParent.Rows[0].ID, true);

                            intAffectedRows = 0;
                            intDBError = Disp.dbUpdate(out intAffectedRows);
                            if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
                            {
                                return intDBError;
                            }
                        }

                        // The source gets successor 0 and the supplier as parent, making it the
                        // new last child. Example: supplier 40 with children 41→42, moving 7 with
                        // the flag set gives 41→42→7, and row 7's Coa_TreeViewID becomes 40.
                        Disp.Table = IxtaVik.TzTable.CoaTreeView;
                        Disp.DataRow[IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst].Value = 0;
                        Disp.DataRow[IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID].Value = intIntOldDstParent;

                        Disp.SelFlt = Disp.SelFlt.All;
                        Disp.UpdFlt = Disp.UpdFlt.Empty | IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst |
                             IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID;
                        Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.ID, IxtaVik.TzSQLOperator.Equal,
                            intCOATreeViewIDSrc, true);

                        // This overload of dbUpdate hands back the rewritten source row as a
                        // table, which is the method's output.
                        intDBError = Disp.dbUpdate(out dt_out_newDstParent);
                        if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
                        {
                            return intDBError;
                        }
                        // This branch adds its result and returns here, so the shared output step
                        // at the end is not reached for it.
                        ds_out.Tables.Add(dt_out_newDstParent);
                        return intDBError;
                    }
                    else
                    {
                        // With the flag cleared, a supplier destination is treated like any other
                        // row, and the source takes the supplier's parent.
                        intIntOldDstParent = dt_selectNewDstParent.Rows[0][IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID].IntValue;
                    }
                }
                else
                {
                    // The source will become the destination's sibling, so it takes the
                    // destination's parent.
                    intIntOldDstParent = dt_selectNewDstParent.Rows[0][IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID].IntValue;
                }

                // Inserts the source in front of the destination: the row that named the
                // destination as successor now names the source, and its parent is written with
                // the destination's parent. If the destination is first in its chain, no row
                // matches and the source becomes the first sibling.
                Disp.Table = IxtaVik.TzTable.CoaTreeView;
                Disp.UpdFlt = Disp.UpdFlt.Empty | IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst |
                    IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID;
                Disp.DataRow[IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst].Value = intCOATreeViewIDSrc;
                Disp.DataRow[IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID].Value = intIntOldDstParent;
                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst, IxtaVik.TzSQLOperator.Equal,
                    dt_selectNewDstParent.Rows[0].ID, true);
                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.COATreeViewType, IxtaVik.TzSQLOperator.Equal,
                    intCOATreeViewType, true);
                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.FrnID, IxtaVik.TzSQLOperator.Equal,
                    intFrnID, true);

                intAffectedRows = 0;
                intDBError = Disp.dbUpdate(out intAffectedRows);
                if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
                {
                    return intDBError;
                }

                // As with the splice above, more than one matching row stops the move only in
                // debug mode.
                if (intAffectedRows > 1) // Integrierte Fehlerfallüberprüfung
                {
                    if (IxtaVik.TzTypesSettings.isDebugMode)
                    {
                        SendMessage("DEBUG: COATreeView error.");
                        return IxtaVik.TzCommandError.PtErrorCoaTreeView;
                    }
                }

                // The source now names the destination as its successor and takes the
                // destination's parent. Example: with siblings 5→9 and row 7 elsewhere, moving 7
                // to destination 9 turns row 5 into 5→7 and writes 7→9.
                Disp.Table = IxtaVik.TzTable.CoaTreeView;
                Disp.DataRow[IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst].Value = intCOATreeViewIDDst;
                Disp.DataRow[IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID].Value =
                    dt_selectNewDstParent.Rows[0][IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID].IntValue;
                Disp.SelFlt = Disp.SelFlt.All;
                Disp.UpdFlt = Disp.UpdFlt.Empty | IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst |
                    IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID;

                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.ID, IxtaVik.TzSQLOperator.Equal,
                    intCOATreeViewIDSrc, true);
                // The returned table holds the rewritten source row and is added to ds_out after
                // the branches join.
                intDBError = Disp.dbUpdate(out dt_out_newDstParent);
                if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
                {
                    return intDBError;
                }
            }
            else
            {
                // With no destination, the source goes to the end of the top level. The query
                // looks for the top-level row (parent 0) of the same type and FrnID whose
                // successor is 0, excluding the source for the same reason as in the supplier
                // branch.
                Disp.Table = IxtaVik.TzTable.CoaTreeView;
                Disp.SelFlt = Disp.SelFlt.Empty | IxtaVik.TzCOATreeViewFilter.ID | IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID |
                    IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst | IxtaVik.TzCOATreeViewFilter.TreeItemType;

                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.COATreeViewType, IxtaVik.TzSQLOperator.Equal,
                    intCOATreeViewType, true);
                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.FrnID, IxtaVik.TzSQLOperator.Equal,
                    intFrnID, true);
                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID, IxtaVik.TzSQLOperator.Equal,
                    0, true);
                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.ID, IxtaVik.TzSQLOperator.NotEqual,
                    intCOATreeViewIDSrc, true);
                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst, IxtaVik.TzSQLOperator.Equal,
                    0, true);

                intDBError = Disp.dbSelect(out dt_selectOldDstParent);
                if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
                {
                    return intDBError;
                }

                // No match means the top level holds no other row of this type and FrnID, so only
                // the source row is rewritten.
                if (dt_selectOldDstParent.Rows.Count != 0)
                {
                    if (dt_selectOldDstParent.Rows.Count > 1) // Integrierte Fehlerfallüberprüfung
                    {
                        if (System.Diagnostics.Debugger.IsAttached)
                            System.Diagnostics.Debugger.Break(); // this should never happen

                        if (IxtaVik.TzTypesSettings.isDebugMode)
                        {
                            SendMessage("DEBUG: COATreeView error.");
                            return IxtaVik.TzCommandError.PtErrorCoaTreeView;
                        }
                    }
                    Disp.Table = IxtaVik.TzTable.CoaTreeView;
                    // The former last top-level row now points to the source.
                    Disp.DataRow[IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst].Value = intCOATreeViewIDSrc;
                    Disp.UpdFlt = Disp.UpdFlt.Empty |
                        IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst;

                    Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.ID, IxtaVik.TzSQLOperator.Equal,
                        dt_selectOldDstParent.Rows[0].ID, true);

                    intAffectedRows = 0;
                    intDBError = Disp.dbUpdate(out intAffectedRows);
                    if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
                    {
                        return intDBError;
                    }
                }

                // Clearing both successor and parent makes the source the last row at the top
                // level.
                Disp.Table = IxtaVik.TzTable.CoaTreeView;
                Disp.DataRow[IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst].Value = 0;
                Disp.DataRow[IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID].Value = 0;
                Disp.SelFlt = Disp.SelFlt.All;
                Disp.UpdFlt = Disp.UpdFlt.Empty | IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst |
                     IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID;
                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.ID, IxtaVik.TzSQLOperator.Equal,
                    intCOATreeViewIDSrc, true);

                intDBError = Disp.dbUpdate(out dt_out_newDstParent);
                if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
                {
                    return intDBError;
                }
            }
            // Both the insert-in-front path and the top-level path arrive here with intDBError
            // equal to TzSUCCESSFUL, so success is reported together with the rewritten source
            // row.
            ds_out.Tables.Add(dt_out_newDstParent);
            return intDBError;
        }

        #endregion MOVE_COA_TREE_VIEW
    }
}
