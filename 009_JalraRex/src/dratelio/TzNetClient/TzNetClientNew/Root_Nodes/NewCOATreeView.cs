/*
 * Inserts a new COA tree view row and links it into the chain of rows joined by CoaTreeViewIdDst.
 * Before inserting, it checks the caller's full access for the row's item type and confirms that
 * the referenced Coa and AccountArea rows exist for the current ClientID. A single TzDBManager is
 * reused for every select and update, with its Table, filters, criteria and DataRow set before
 * each call. CreateCOATreeViewElement performs the insert and returns the new key in a
 * coaTreeViewID column. Follow-up updates then repoint the neighbouring row at that key, and the
 * outcome is reported through the ref row and a TzCommandError.
 */
using System.Data;

namespace JalraRex
{
    public partial class TzNetClient
    {
        #region NEW_COA_TREE_VIEW

        /// <summary>
        /// Places the row in dr according to intCoaTreeViewID_Dst: -1 appends at the top-level
        /// slot, otherwise the new row is placed relative to that destination row. boolInsertOrNext
        /// only matters when the destination is a supplier item. On success dr is updated with the
        /// new row's key.
        /// </summary>
        internal IxtaVik.TzCommandError bllNewCOATreeView(ref IxtaVik.TzDataRow dr, int intCoaTreeViewID_Dst, bool boolInsertOrNext)
        {
            // ADD NEW COA TREE VIEW ELEMENT TO THE TREE

            IxtaVik.TzCommandError intDBError = (IxtaVik.TzCommandError)IxtaVik.TzCommandError.TzSUCCESSFUL;

            // The item type is read from the incoming row, not from the destination, so the
            // permission checked is the one for the kind of element being created.
            IxtaVik.TzTreeItemType oType = (IxtaVik.TzTreeItemType)
                dr[IxtaVik.TzCOATreeViewFilter.TreeItemType].IntValue;
            switch (oType)
            {
                // Only these seven item types are checked. Any other type skips the access test.
                // Every failed check returns the same CoaModulNotAccess code.
                case IxtaVik.TzTreeItemType.dbCoa: { if (!Access(IxtaVik.TzAccessArea.PartnerDataChartOfAccounts, IxtaVik.TzAccessMethod.Full)) return IxtaVik.TzCommandError.CoaModulNotAccess; } break;
                case IxtaVik.TzTreeItemType.dbCustomer: { if (!Access(IxtaVik.TzAccessArea.PartnerDataCustomerGroups, IxtaVik.TzAccessMethod.Full)) return IxtaVik.TzCommandError.CoaModulNotAccess; } break;
                case IxtaVik.TzTreeItemType.dbPLFolder: { if (!Access(IxtaVik.TzAccessArea.PartnerDataPLFolders, IxtaVik.TzAccessMethod.Full)) return IxtaVik.TzCommandError.CoaModulNotAccess; } break;
                case IxtaVik.TzTreeItemType.dbSupplier: { if (!Access(IxtaVik.TzAccessArea.PartnerDataSupplierGroups, IxtaVik.TzAccessMethod.Full)) return IxtaVik.TzCommandError.CoaModulNotAccess; } break;
                case IxtaVik.TzTreeItemType.dbBalanceFolder: { if (!Access(IxtaVik.TzAccessArea.PartnerDataBalanceFolders, IxtaVik.TzAccessMethod.Full)) return IxtaVik.TzCommandError.CoaModulNotAccess; } break;
                case IxtaVik.TzTreeItemType.dbTendor: { if (!Access(IxtaVik.TzAccessArea.PartnerDataTendorGroups, IxtaVik.TzAccessMethod.Full)) return IxtaVik.TzCommandError.CoaModulNotAccess; } break;
                case IxtaVik.TzTreeItemType.dbProject: { if (!Access(IxtaVik.TzAccessArea.PartnerDataProjectGroups, IxtaVik.TzAccessMethod.Full)) return IxtaVik.TzCommandError.CoaModulNotAccess; } break;
            }

            #region get foreign key by source id
            int intForeignKeyResult = -1;

            // The ID is set to -1 before any query runs, so an error return from here on leaves dr
            // without a key from a previous call.
            dr[IxtaVik.TzCOATreeViewFilter.ID].Value = -1;

            IxtaVik.TzDataTable dt_coa_dst = null;
            DataTable dt_out_new_coaTreeViewID = null;
            IxtaVik.TzDBManager Disp = new IxtaVik.TzDBManager(this);

            // These two values from the incoming row serve as criteria in every later query,
            // keeping all lookups and updates within one tree type and one AccountArea.
            int intCOATreeViewType = dr[IxtaVik.TzCOATreeViewFilter.COATreeViewType].IntValue;
            int intFrnID = dr[IxtaVik.TzCOATreeViewFilter.FrnID].IntValue;
            int intAffectedRows = 0;

            Disp.Table = IxtaVik.TzTable.Coa;
            Disp.SelFlt = Disp.SelFlt.Empty | IxtaVik.TzCOAFilter.ID;
            Disp.Criteria.Add(IxtaVik.TzCOAFilter.ClientID, IxtaVik.TzSQLOperator.Equal,
                ClientID, true);
            Disp.Criteria.Add(IxtaVik.TzCOAFilter.ID,
                IxtaVik.TzSQLOperator.Equal, intCOATreeViewType, true);
            DataTable dt_treeView_frn = null;
            intDBError = Disp.dbSelect(out dt_treeView_frn);
            if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
            {
                return intDBError;
            }
            // An empty result is reported as its own error code, separate from a database failure,
            // so callers can tell a missing Coa row from a failed query.
            if (dt_treeView_frn.Rows.Count == 0) return IxtaVik.TzCommandError.PtErrorCoaTreeView;

            Disp.Table = IxtaVik.TzTable.AccountArea;
            Disp.SelFlt = Disp.SelFlt.Empty | IxtaVik.TzAccountAreaFilter.ID;
            Disp.Criteria.Add(IxtaVik.TzAccountAreaFilter.ClientID, IxtaVik.TzSQLOperator.Equal,
                ClientID, true);
            Disp.Criteria.Add(IxtaVik.TzAccountAreaFilter.ID,
                IxtaVik.TzSQLOperator.Equal, intFrnID, true);
            DataTable dt_treeView_frn_ex = null;
            intDBError = Disp.dbSelect(out dt_treeView_frn_ex);
            if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
            {
                return intDBError;
            }
            // The AccountArea must exist for this client before anything is written, so a bad
            // FrnID stops the method before any insert.
            if (dt_treeView_frn_ex.Rows.Count == 0) return IxtaVik.TzCommandError.COATreeViewFrnRowNotExist;
            #endregion

            #region insert and update COATreeView
            // With no destination, the new row takes the top-level slot, where both
            // CoaTreeViewIdDst and Coa_TreeViewID are 0.
            if (intCoaTreeViewID_Dst == -1)
            {
                // The select finds the row that currently holds that slot. It must run before the
                // insert; otherwise the new row, which also gets 0 and 0, could match as well.
                Disp.Table = IxtaVik.TzTable.CoaTreeView;
                Disp.SelFlt = Disp.SelFlt.All;
                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.COATreeViewType,
                    IxtaVik.TzSQLOperator.Equal, intCOATreeViewType, true);
                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.FrnID,
                    IxtaVik.TzSQLOperator.Equal, intFrnID, true);
                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst,
                    IxtaVik.TzSQLOperator.Equal, 0, true);
                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID,
                    IxtaVik.TzSQLOperator.Equal, 0, true);

                IxtaVik.TzDataTable dt_oldParent = null;
                intDBError = Disp.dbSelect(out dt_oldParent);
                if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
                {
                    return intDBError;
                }

                // Both link fields are zeroed so the new row becomes the end of the top-level
                // chain.
                dr[IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst].Value = 0;
                dr[IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID].Value = 0;
                intDBError = CreateCOATreeViewElement(dr, ref dt_out_new_coaTreeViewID);
                if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
                {
                    return intDBError;
                }

                intForeignKeyResult = (int)dt_out_new_coaTreeViewID.Rows[0]["coaTreeViewID"];

                // If a previous holder existed, it is repointed at the new row. Example: row 4 had
                // Dst 0, and new row 10 is inserted with Dst 0, so row 4 is set to Dst 10, giving
                // 4 → 10 → 0.
                if (dt_oldParent.Rows.Count != 0)
                {
                    // dr becomes the update source, and UpdFlt limits the write to
                    // CoaTreeViewIdDst, so only the old row's link changes.
                    dr[IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst].Value = intForeignKeyResult;
                    Disp.DataRow = dr;
                    Disp.SelFlt = Disp.SelFlt.All;
                    Disp.UpdFlt = Disp.UpdFlt.Empty | IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst;
                    Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.ID, IxtaVik.TzSQLOperator.Equal,
                        dt_oldParent.Rows[0].ID, true);
                    intAffectedRows = 0;
                    intDBError = Disp.dbUpdate(out intAffectedRows);
                    if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
                    {
                        return intDBError;
                    }
                }
            }
            else
            {
                IxtaVik.TzDataTable dt_new_parent = null;
                // This test repeats the outer condition and is always true inside this branch.
                if (intCoaTreeViewID_Dst != -1)
                {
                    Disp.Table = IxtaVik.TzTable.CoaTreeView;
                    Disp.SelFlt = Disp.SelFlt.All;
                    Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.COATreeViewType,
                        IxtaVik.TzSQLOperator.Equal, intCOATreeViewType, true);
                    Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.FrnID,
                        IxtaVik.TzSQLOperator.Equal, intFrnID, true);
                    Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.ID, IxtaVik.TzSQLOperator.Equal,
                        intCoaTreeViewID_Dst, true);

                    intDBError = Disp.dbSelect(out dt_new_parent);
                    if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
                    {
                        return intDBError;
                    }
                }

                // Rows[0] assumes the destination lookup returned a row. A supplier destination is
                // handled differently only when boolInsertOrNext is set.
                if ((IxtaVik.TzTreeItemType)dt_new_parent.Rows[0][IxtaVik.TzCOATreeViewFilter.TreeItemType].IntValue ==
                    IxtaVik.TzTreeItemType.dbSupplier)
                {
                    if (boolInsertOrNext)
                    {
                        // Looks for the row whose Coa_TreeViewID is the destination and whose
                        // CoaTreeViewIdDst is 0, meaning the current end of the chain under that
                        // destination.
                        Disp.Table = IxtaVik.TzTable.CoaTreeView;
                        Disp.SelFlt = Disp.SelFlt.All;
                        Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.COATreeViewType,
                            IxtaVik.TzSQLOperator.Equal, intCOATreeViewType, true);
                        Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.FrnID,
                            IxtaVik.TzSQLOperator.Equal, intFrnID, true);
                        Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID,
                            IxtaVik.TzSQLOperator.Equal, intCoaTreeViewID_Dst, true);
                        Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst,
                            IxtaVik.TzSQLOperator.Equal, 0, true);

                        intDBError = Disp.dbSelect(out dt_coa_dst);
                        if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
                        {
                            return intDBError;
                        }

                        // The new row is attached under the destination (Coa_TreeViewID =
                        // destination id) as the new chain end (Dst 0).
                        dr[IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst].Value = 0;
                        dr[IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID].Value = intCoaTreeViewID_Dst;
                        intDBError = CreateCOATreeViewElement(dr, ref dt_out_new_coaTreeViewID);
                        if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
                        {
                            return intDBError;
                        }

                        intForeignKeyResult = (int)dt_out_new_coaTreeViewID.Rows[0]["coaTreeViewID"];

                        // The former chain end, if any, is pointed at the new row, using the same
                        // repointing step as the top-level case.
                        if (dt_coa_dst.Rows.Count != 0)
                        {
                            dr[IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst].Value = intForeignKeyResult;
                            Disp.DataRow = dr;
                            Disp.SelFlt = Disp.SelFlt.All;
                            Disp.UpdFlt = Disp.UpdFlt.Empty | IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst;
                            Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.ID,
                                IxtaVik.TzSQLOperator.Equal, dt_coa_dst.Rows[0].ID, true);
                            intAffectedRows = 0;
                            intDBError = Disp.dbUpdate(out intAffectedRows);
                            if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
                            {
                                return intDBError;
                            }
                        }

                        // This path returns early with only the new ID written to dr. The Import
                        // at the end of the method is not reached, so the other fields of dr keep
                        // the caller's values.
                        dr[IxtaVik.TzCOATreeViewFilter.ID].Value = intForeignKeyResult;
                        return intDBError;
                    }
                }

                // In the general case the new row points at the destination and takes the
                // destination's Coa_TreeViewID, so both rows share the same value there.
                dr[IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst].Value = intCoaTreeViewID_Dst;
                dr[IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID].Value =
                    dt_new_parent.Rows[0][IxtaVik.TzCOATreeViewFilter.Coa_TreeViewID].IntValue;

                // Inserting before the repoint is required, because the update needs the new key
                // both as the value to write and to exclude the new row itself.
                intDBError = CreateCOATreeViewElement(dr, ref dt_out_new_coaTreeViewID);
                if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
                {
                    return intDBError;
                }

                intForeignKeyResult = (int)dt_out_new_coaTreeViewID.Rows[0]["coaTreeViewID"];


                // Every other row in this tree type and FrnID that pointed at the destination is
                // redirected to the new row. Example: row 9 had Dst 7, new row 12 is inserted with
                // Dst 7, and row 9 becomes Dst 12, giving 9 → 12 → 7.
                Disp.Table = IxtaVik.TzTable.CoaTreeView;
                Disp.UpdFlt = Disp.UpdFlt.Empty | IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst;
                // Writes the new key into whatever row Disp.DataRow currently holds, because
                // UpdFlt names CoaTreeViewIdDst as the only column written from it.
                Disp.DataRow[IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst].Value = intForeignKeyResult;
                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.COATreeViewType, IxtaVik.TzSQLOperator.Equal,
                    intCOATreeViewType, true);
                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.FrnID, IxtaVik.TzSQLOperator.Equal,
                    intFrnID, true);
                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.CoaTreeViewIdDst,
                    IxtaVik.TzSQLOperator.Equal, intCoaTreeViewID_Dst, true);
                // Without this exclusion, the new row, which also has Dst equal to the
                // destination, would be updated to point at itself.
                Disp.Criteria.Add(IxtaVik.TzCOATreeViewFilter.ID, IxtaVik.TzSQLOperator.NotEqual,
                    intForeignKeyResult, true);

                intAffectedRows = 0;
                intDBError = Disp.dbUpdate(out intAffectedRows);
                if (intDBError != IxtaVik.TzCommandError.TzSUCCESSFUL)
                {
                    return intDBError;
                }
            }
            #endregion

            // Copies the first row returned by CreateCOATreeViewElement into the caller's row.
            // Both non-supplier paths end here.
            dr.Import(dt_out_new_coaTreeViewID.Rows[0], false);

            return intDBError;
        }

        #endregion
    }
}
