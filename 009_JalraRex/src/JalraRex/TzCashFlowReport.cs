/*
 * Adds cash-flow handling to the shared financial-report base. It selects the Cash_Flow tree type,
 * adds ten title on/off switches with defaults to the filter, and, after the base class has loaded
 * the tree rows, marks each row with its parent group's values, its depth and two group counters.
 * The row pass keeps a stack of open group rows and reads values already written to earlier rows.
 * It therefore needs the rows to arrive in tree order, with every group row after its own parent.
 */
using System;
using System.Collections.Generic;
using System.Data;

using TzDBIntf = IxtaVik.IDBInfo;
using TzDBMngr = IxtaVik.TzDBManager;
using TzFilterManager = IxtaVik;
using TzNetIntf = IxtaVik.INetClient;
using TzMng = IxtaVik;
using TzReportTypes = IxtaVik;
using TzRWUtil = IxtaVik;
using TzSQLUtil = IxtaVik;
using SQLTransaction = IxtaVik;
using Rwt = System.Runtime.Serialization.Formatters;
using TzTable = IxtaVik.TzTable;
using TzReportType = IxtaVik.TzReportType;
using TzCommandError = IxtaVik.TzCommandError;
using TzFRTreeType = IxtaVik.TzFRTreeType;


namespace JalraRex
{
    /// <summary>
    /// APrintAgent: Cash Flow Report osztaly.
    /// </summary>
    internal class TzCashFlowReport : TzFRBaseReport
    {
        // report tipus meghatarozasa
        internal override TzReportType Type
        {
            get
            {
                return TzReportType.r_001_191;
            }
        }

        /// <summary>
        /// Tells the base class which financial-report tree to load for this report.
        /// </summary>
        protected override TzFRTreeType FRTreeType
        {
            get
            {
                return TzFRTreeType.Cash_Flow;
            }
        }

        /// <summary>
        /// The base filter must succeed first, because its error is passed back unchanged and the
        /// new columns are added to the filter table it created.
        /// </summary>
        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError result = base.CreateFilter(TZ_CI);
            if (result != TzCommandError.iOK)
            {
                return result;
            }

            m_reportFilter.Columns.Add("titleBefore1", typeof(bool));
            m_reportFilter.Columns.Add("titleBefore2", typeof(bool));
            m_reportFilter.Columns.Add("titleBefore3", typeof(bool));
            m_reportFilter.Columns.Add("titleBefore4", typeof(bool));
            m_reportFilter.Columns.Add("titleBefore5", typeof(bool));
            m_reportFilter.Columns.Add("titleAfter1", typeof(bool));
            m_reportFilter.Columns.Add("titleAfter2", typeof(bool));
            m_reportFilter.Columns.Add("titleAfter3", typeof(bool));
            m_reportFilter.Columns.Add("titleAfter4", typeof(bool));
            m_reportFilter.Columns.Add("titleAfter5", typeof(bool));

            // By default only the first title line is printed before the body, and all five title
            // lines are printed after it.
            FilterRow["titleBefore1"] = true;
            FilterRow["titleBefore2"] = false;
            FilterRow["titleBefore3"] = false;
            FilterRow["titleBefore4"] = false;
            FilterRow["titleBefore5"] = false;
            FilterRow["titleAfter1"] = true;
            FilterRow["titleAfter2"] = true;
            FilterRow["titleAfter3"] = true;
            FilterRow["titleAfter4"] = true;
            FilterRow["titleAfter5"] = true;

            return TzCommandError.iOK;
        }

        /// <summary>
        /// The base call fills m_dataMember with the tree rows, including itemType, parentItemFID,
        /// frTreeViewID, name and the amount columns copied below. Only then are the derived
        /// columns added and filled, in one pass over the rows.
        /// </summary>
        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError result = base.GetDataMember(TZ_CI);
            if (result != TzCommandError.iOK)
                return result;

            m_dataMember.Columns.Add("parentIsFound", typeof(bool));
            m_dataMember.Columns.Add("parentIncrease", typeof(string));
            m_dataMember.Columns.Add("parentDecrease", typeof(string));
            m_dataMember.Columns.Add("parentTotal", typeof(string));
            m_dataMember.Columns.Add("groupLevel", typeof(int));
            m_dataMember.Columns.Add("parentName", typeof(string));
            m_dataMember.Columns.Add("parentDescription", typeof(string));
            m_dataMember.Columns.Add("ParentParentName", typeof(string));
            m_dataMember.Columns.Add("mainGroup", typeof(int));
            m_dataMember.Columns.Add("subGroup", typeof(int));

            // Stack of group rows (itemType 0) from the root down to the most recent open group.
            // The top of the stack is the parent of the row being processed.
            List<DataRow> parentsList = new List<DataRow>();
            
            // Name of the current root group, copied to every row beneath it.
            string groupName = string.Empty;
            // Counts root groups, so the first root gets 1. subGroup is reset to 1 at each root
            // and goes up each time the walk climbs back out of a nested group.
            int mainGroup = 0;
            int subGroup = 0;

            foreach (DataRow row in m_dataMember.Rows)
            {
                // The parent is taken before this row is pushed, so a group row is never its own
                // parent.
                DataRow parent = null;
                if (parentsList.Count > 0)
                {
                    parent = parentsList[parentsList.Count - 1];
                }

                // Only group rows can become parents. Other rows take the stack top as their
                // parent without checking parentItemFID.
                if ((int)(row["itemType"]) == 0)
                {
                    // Trace: root A, its child group B, then D with parent A. A: the stack is
                    // empty, so A is pushed and becomes root 1 with subGroup 1. B: it matches A
                    // and is pushed at level 1. D: it does not match B, the stack holds 2 rows, so
                    // subGroup becomes 2; B is popped, A matches, and D is pushed at level 1.
                    if (parent == null || (int)(row["parentItemFID"]) == (int)(parent["frTreeViewID"]))
                    {
                        parentsList.Add(row);
                    }
                    else
                    {
                        // parent != null
                        if(parentsList.Count > 1) 
                           subGroup++;
                                               
                        // Pops until the row's parent is found. If nothing matches, the stack
                        // empties, parent ends as null, and the row starts a new root group below.
                        while (parent != null && (int)(row["parentItemFID"]) != (int)(parent["frTreeViewID"]))
                        {
                            parentsList.Remove(parent);
                            if(parentsList.Count > 0)
                                parent = parentsList[parentsList.Count - 1];
                            else
                                parent = null;
                        }
                        parentsList.Add(row);
                    }
                }

                // The parent row was handled earlier, so its groupLevel is already set when it is
                // read here.
                if (parent != null)
                {
                    row["parentIsFound"] = parent["isFound"];
                    row["parentIncrease"] = parent["increase"];
                    row["parentDecrease"] = parent["decrease"];
                    row["parentTotal"] = parent["total"];
                    row["parentName"] = parent["name"];
                    row["parentDescription"] = parent["description"];
                    row["groupLevel"] = (int)parent["groupLevel"] + 1;
                }
                else
                {
                    // This branch covers a root group or any row found while the stack is empty.
                    row["groupLevel"] = 0;
                    mainGroup++;
                    subGroup = 1;
                    groupName = (string)row["name"];
                }
                // Written on every row, so every row under a root carries that root's name and
                // counters.
                row["parentParentName"] = groupName;
                row["mainGroup"] = mainGroup;
                row["subGroup"] = subGroup;

            }
            return TzCommandError.iOK;
        }
    }

}
