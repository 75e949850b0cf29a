/*
 * Handles client commands for chart-of-accounts views, cost centers, cost center method links (a
 * master cost center linked to a child with a percentage) and counter details. Each method follows
 * the same path: it validates the incoming table with CheckInputValues or CheckOnInputValues,
 * reads its key fields, runs one or more queries, returns the first result other than NoError, and
 * on success puts a result table into the output set through AddOutTable or ds_out. Within a
 * method a single TzDBManager is reused, with Table, the select, foreign and update filters and
 * Criteria set before each database call. The input set ds_in and output set ds_out are the state
 * shared by all of these methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Schema;
using System.ServiceModel.Security.Tokens;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Client Business Library implementations
    /// </summary>
    public partial class TzNetClient : INetClient, IDisposable, IQueryManager, IDBInfo, IObbenixInstanceQueryManager, IDBQueryManager, IDBInfoProvider, IErrorManager
    {
        // AddItem, IsEmpty, GetIdString, GetValue, SumDecValue (HRM2-Export): nach PellaRexService/PellaRexService/Platform/TzNetClient.cs verschoben (im Build)
        /// <summary>
        /// Save a COA View
        /// </summary>
        /// <returns>errorResult</returns>
        internal TzCommandError bllSaveCoaView()
        {
            TzCommandError errorResult = TzCommandError.NoError;
            // The incoming COAView table is checked with the count argument 1 and the ID, work
            // group and template fields; any error is passed straight back before a row is read.
            errorResult = TzDataManager.CheckInputValues(this, TzTable.COAView, 1,
                TzFilter.EmptyFilter | TzCOAViewFilter.ID | TzCOAViewFilter.WorkGroupFID | TzCOAViewFilter.IsTemplate);

            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            TzDataRow r = new TzDataRow(GetDataTableIn(TzTable.COAView).Rows[0]);

            // The required right depends on whether the row is new: New for an insert and Edit for
            // an existing view. A missing right returns NoRight before anything is written.
            if (r.IsNew)
            {
                if (!Access(TzAccessMethod.New))
                {
                    return TzCommandError.NoRight;
                }
            }
            else
            {
                if (!Access(TzAccessMethod.Edit))
                {
                    return TzCommandError.NoRight;
                }
            }

            TzDataManager Manager = new TzDataManager(this);
            // ImportLocalRow writes the row; only when it succeeds is the row exported as the
            // output table.
            errorResult = Manager.ImportLocalRow(r);

            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            // The export runs after the import, so the output shows the row as it stands after
            // ImportLocalRow.
            AddOutTable(r.ExportToDataTable());

            return errorResult;
        }

        /// <summary>
        /// Delete a COA View
        /// </summary>
        /// <returns>errorResult</returns>
        internal TzCommandError bllDeleteCoaView()
        {
            TzCommandError errorResult = TzCommandError.NoError;
            TzDBManager Manager = new TzDBManager(this, false);

            errorResult = TzDataManager.CheckInputValues(this, TzTable.COAView, 1, TzFilter.EmptyFilter | TzCOAViewFilter.ID);
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            TzDataRow r = new TzDataRow(GetDataTableIn(TzTable.COAView).Rows[0]);

            // This first query loads the view by primary key only to learn which work group it
            // belongs to.
            Manager.Table = TzTable.COAView;
            Manager.SelFlt = Manager.SelFlt.Empty | TzCOAViewFilter.WorkGroupFID;
            Manager.Criteria.Add(r.PKeyEnum, TzSQLOperator.Equal, r.PKey.IntValue);
            TzDataTable DataTable;
            errorResult = Manager.dbSelect(out DataTable);

            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            // Any row count other than one returns DoppeltUnique, so a view ID that matches
            // nothing gets this error too.
            if (DataTable.Rows.Count != 1)
            {
                return TzCommandError.DoppeltUnique;
            }

            int WorkgroupFID = DataTable.Rows[0][TzCOAViewFilter.WorkGroupFID].IntValue;
            Manager.Table = TzTable.COAView;
            Manager.SelFlt = Manager.SelFlt.Empty | TzCOAViewFilter.ID;
            // Counts the views in the same work group, including the one being deleted.
            Manager.Criteria.Add(TzCOAViewFilter.WorkGroupFID, TzSQLOperator.Equal, WorkgroupFID);
            int WorkgroupCount;
            errorResult = Manager.dbCount(out WorkgroupCount);

            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }
            
            // A work group must keep at least one view. Example: a work group with two views gives
            // a count of 2 and the delete goes ahead; with one view the count is 1 and LastCOAView
            // is returned.
            if (WorkgroupCount <= 1)
            {
                return TzCommandError.LastCOAView;
            }

            Manager.Table = TzTable.COAView;
            Manager.Criteria.Add(r.PKeyEnum, TzSQLOperator.Equal, r.PKey.IntValue);

            // The view row is deleted first, then the tree view state rows that point to it
            // through COAViewFID.
            errorResult = Manager.dbDelete();

            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            Manager.Table = TzTable.COATreeViewState;
            Manager.Criteria.Add(TzCOATreeViewStateFilter.COAViewFID, TzSQLOperator.Equal, r.PKey.IntValue);

            errorResult = Manager.dbDelete();

            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            // The output echoes the input row, so the caller gets back the ID that was deleted.
            AddOutTable(r.ExportToDataTable());
            return errorResult;
        }

        // GetCostCenterList (CMD_CC_TREEITEM_GET): nach slib/bll/Client/CTZNetClient.CostCenter.cs verschoben

        /// <summary>
        /// Method to retrive a cost center.
        /// </summary>
        internal TzCommandError GetCostCenter()
        {
            TzCommandError errorResult = TzCommandError.NoError;
            // Requires a CostCenter input table with one row holding an int costCenterID; the cast
            // below depends on that type check.
            errorResult = CheckOnInputValues(ds_in, "CostCenter", 1, new object[] { "costCenterID", typeof(int).ToString() });
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            DataTable dtCostCenter = ds_in.Tables["CostCenter"];
            int costCenterID = (int)dtCostCenter.Rows[0]["costCenterID"];

            // The query runs on CostCenterMethod, not CostCenter: it returns every method link in
            // which the given cost center is the master, with the master and child cost center
            // data joined in through the foreign filter.
            TzDBManager Manager = new TzDBManager(this, false) { Table = TzTable.CostCenterMethod };

            Manager.SelFlt = Manager.SelFlt.All;
            Manager.FrnFlt = Manager.FrnFlt.Empty | TzCostCenterMethodFrnFilter.MasterCostCenter | TzCostCenterMethodFrnFilter.ChildCostCenter;
            Manager.Criteria.Add(TzCostCenterMethodFilter.MasterCostCenterFID, TzSQLOperator.Equal, costCenterID);
            // dtCostCenter is reused as the out variable, so from here it holds the query result,
            // not the input table.
            errorResult = Manager.dbSelect(out dtCostCenter);
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            ds_out.Tables.Add(dtCostCenter);
            return TzCommandError.NoError;
        }

        /// <summary>
        /// Method to delete a cost center.
        /// </summary>
        internal TzCommandError DeleteCostCenter()
        {
            TzCommandError errorResult = TzCommandError.NoError;
            // Unlike the other methods this passes -1 as the count argument, and the whole input
            // table is handed to TzRemover.
            errorResult = CheckOnInputValues(ds_in, "CostCenter", -1, new object[] { "costCenterID", typeof(int).ToString() });
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            DataTable dtCostCenter = ds_in.Tables["CostCenter"];


            TzRemover Remover = new TzRemover(dtCostCenter);
            // Remove gets the client and the output set; its error, if any, is returned before the
            // echo table is added.
            errorResult = Remover.Remove(this, ds_out);

            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            // A copy is added because the input table already belongs to ds_in, and a DataTable
            // can be in only one DataSet at a time.
            ds_out.Tables.Add(dtCostCenter.Copy());

            return TzCommandError.NoError;
        }


        /// <summary>
        /// Method to save a cost method
        /// </summary>
        internal TzCommandError SaveCostCenterMethod()
        {
            TzCommandError errorResult = TzCommandError.NoError;
            errorResult = CheckOnInputValues(ds_in, "CostCenterMethod", 1, new object[] { "costCenterMethodID", typeof(int).ToString() });
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            DataTable dtCostCenter = ds_in.Tables["CostCenterMethod"];
            // The working row carries only the primary key at first; the other fields are filled
            // in on the update or insert path chosen below.
            var row = new TzDataRow(TzTable.CostCenterMethod)
            {
                PKey = { Value = (int)dtCostCenter.Rows[0]["costCenterMethodID"] }
            };


            TzDBManager Manager = new TzDBManager(this, false);
            // An ID of -1 means a new link is inserted; any other ID updates the percentage of an
            // existing link.
            if (row.PKey.IntValue != -1)
            {
                // The update path also requires a decimal percentage in the same input row.
                errorResult = CheckOnInputValues(ds_in, "CostCenterMethod", 1, new[] { "percentage", typeof(decimal).ToString() });
                if (errorResult != TzCommandError.NoError)
                {
                    return errorResult;
                }
                row[TzCostCenterMethodFilter.Percentage].Value = (decimal)dtCostCenter.Rows[0]["percentage"];

                Manager.Table = TzTable.CostCenterMethod;
                Manager.SelFlt = Manager.SelFlt.Empty | TzCostCenterMethodFilter.MasterCostCenterFID | TzCostCenterMethodFilter.ChildCostCenterFID;
                Manager.Criteria.Add(TzCostCenterMethodFilter.CostCenterMethodID, TzSQLOperator.Equal, row.PKey.IntValue);

                // Reads the stored master and child IDs of the link and copies them into the row,
                // so the update writes the same pair back. Rows[0] assumes the ID exists.
                errorResult = Manager.dbSelect(out dtCostCenter);
                if (errorResult != TzCommandError.NoError)
                {
                    return errorResult;
                }

                row[TzCostCenterMethodFilter.ChildCostCenterFID].Value = (int)dtCostCenter.Rows[0]["costCenterChildFID"];
                row[TzCostCenterMethodFilter.MasterCostCenterFID].Value = (int)dtCostCenter.Rows[0]["costCenterMasterFID"];


                Manager.Table = TzTable.CostCenterMethod;
                Manager.SelFlt = Manager.SelFlt.Empty | TzCostCenterMethodFilter.CostCenterMethodID | TzCostCenterMethodFilter.Percentage;
                // Loads every link with the same master so their percentages can be summed.
                Manager.Criteria.Add(TzCostCenterMethodFilter.MasterCostCenterFID, TzSQLOperator.Equal, row[TzCostCenterMethodFilter.MasterCostCenterFID].IntValue);

                errorResult = Manager.dbSelect(out dtCostCenter);
                if (errorResult != TzCommandError.NoError)
                {
                    return errorResult;
                }

                decimal percentageSum = 0;

                // The edited link's stored percentage is replaced by the new value in the loaded
                // rows before summing. Example: links of 40 and 30 where the 30 is changed to 70
                // give 40 + 70 = 110, which exceeds 100 and is rejected; a total of exactly 100
                // passes.
                foreach (var dr in dtCostCenter.Rows.OfType<DataRow>())
                {
                    if ((int)dr["costCenterMethodID"] == row.PKey.IntValue)
                    {
                        dr["percentage"] = row[TzCostCenterMethodFilter.Percentage].DecimalValue;
                    }
                    percentageSum = percentageSum + (decimal)dr["percentage"];
                }

                if (percentageSum > 100)
                {
                    return TzCommandError.CostMethodPercentageExceeded;
                }

                // The update writes master, child and percentage by ID, and dbUpdate returns the
                // selected columns with the joined master and child data, which become the output.
                Manager.Table = TzTable.CostCenterMethod;
                Manager.DataRow = row;
                Manager.SelFlt = Manager.SelFlt.Empty | TzCostCenterMethodFilter.CostCenterMethodID | TzCostCenterMethodFilter.Percentage;
                Manager.FrnFlt = Manager.FrnFlt.Empty | TzCostCenterMethodFrnFilter.ChildCostCenter | TzCostCenterMethodFrnFilter.MasterCostCenter;
                Manager.UpdFlt = Manager.UpdFlt.Empty | TzCostCenterMethodFilter.MasterCostCenterFID | TzCostCenterMethodFilter.ChildCostCenterFID | TzCostCenterMethodFilter.Percentage;
                Manager.Criteria.Add(TzCostCenterMethodFilter.CostCenterMethodID, TzSQLOperator.Equal, row.PKey.IntValue);

                errorResult = Manager.dbUpdate(out dtCostCenter);
                if (errorResult != TzCommandError.NoError)
                {
                    return errorResult;
                }
            }
            else
            {
                // The insert path needs both cost center IDs from the input row instead of a
                // percentage.
                errorResult = CheckOnInputValues(ds_in, "CostCenterMethod", 1, new[] { "costCenterMasterFID", typeof(int).ToString(), "costCenterChildFID", typeof(int).ToString() });
                if (errorResult != TzCommandError.NoError)
                {
                    return errorResult;
                }

                row[TzCostCenterMethodFilter.ChildCostCenterFID].Value = (int)dtCostCenter.Rows[0]["costCenterChildFID"];
                row[TzCostCenterMethodFilter.MasterCostCenterFID].Value = (int)dtCostCenter.Rows[0]["costCenterMasterFID"];

                // A cost center cannot be linked to itself; equal master and child IDs return
                // TooMuchCostCenterSelected.
                if (row[TzCostCenterMethodFilter.ChildCostCenterFID].IntValue == row[TzCostCenterMethodFilter.MasterCostCenterFID].IntValue)
                {
                    return TzCommandError.TooMuchCostCenterSelected;
                }


                DataTable dtTemp = null;

                // Loads the intended child with its method flag. If the child is itself flagged
                // isMethod, CostMethodIsMethod is returned. Rows[0] assumes the child exists.
                Manager.Table = TzTable.CostCenter;
                Manager.FrnFlt = Manager.FrnFlt.Empty | TzCostCenterFrnFilter.Method;
                Manager.Criteria.Add(TzCostCenterFilter.CostCenterID, TzSQLOperator.Equal, row[TzCostCenterMethodFilter.ChildCostCenterFID].IntValue);

                errorResult = Manager.dbSelect(out dtTemp);
                if (errorResult != TzCommandError.NoError)
                {
                    return errorResult;
                }

                if (Convert.ToBoolean(dtTemp.Rows[0]["isMethod"]))
                {
                    return TzCommandError.CostMethodIsMethod;
                }

                Manager.Table = TzTable.CostCenterMethod;
                Manager.SelFlt = Manager.SelFlt.Empty | TzCostCenterMethodFilter.CostCenterMethodID;
                // If the intended master already appears as a child in some link,
                // CostMethodCirculate is returned. Example: with A as master of B, inserting B as
                // master of C is refused because B is already a child.
                Manager.Criteria.Add(TzCostCenterMethodFilter.ChildCostCenterFID, TzSQLOperator.Equal, row[TzCostCenterMethodFilter.MasterCostCenterFID].IntValue);

                errorResult = Manager.dbSelect(out dtCostCenter);
                if (errorResult != TzCommandError.NoError)
                {
                    return errorResult;
                }

                if (dtCostCenter != null && dtCostCenter.Rows.Count > 0)
                {
                    return TzCommandError.CostMethodCirculate;
                }
                Manager.Table = TzTable.CostCenterMethod;
                Manager.SelFlt = Manager.SelFlt.Empty | TzCostCenterMethodFilter.CostCenterMethodID;
                // Both criteria together look for the same master and child pair; an existing pair
                // returns CostMethodExist, so each pair is stored once.
                Manager.Criteria.Add(TzCostCenterMethodFilter.ChildCostCenterFID, TzSQLOperator.Equal, row[TzCostCenterMethodFilter.ChildCostCenterFID].IntValue);
                Manager.Criteria.Add(TzCostCenterMethodFilter.MasterCostCenterFID, TzSQLOperator.Equal, row[TzCostCenterMethodFilter.MasterCostCenterFID].IntValue);

                errorResult = Manager.dbSelect(out dtCostCenter);
                if (errorResult != TzCommandError.NoError)
                {
                    return errorResult;
                }

                if (dtCostCenter != null && dtCostCenter.Rows.Count > 0)
                {
                    return TzCommandError.CostMethodExist;
                }

                // The insert uses the row with both IDs set, and the selected columns plus joined
                // cost center data come back as the output table.
                Manager.Table = TzTable.CostCenterMethod;
                Manager.DataRow = row;
                Manager.SelFlt = Manager.SelFlt.Empty | TzCostCenterMethodFilter.CostCenterMethodID | TzCostCenterMethodFilter.Percentage;
                Manager.FrnFlt = Manager.FrnFlt.Empty | TzCostCenterMethodFrnFilter.ChildCostCenter | TzCostCenterMethodFrnFilter.MasterCostCenter;

                errorResult = Manager.dbInsert(out dtCostCenter);
                if (errorResult != TzCommandError.NoError)
                {
                    return errorResult;
                }
            }

            // dtCostCenter holds the result of the last write, either the update or the insert,
            // depending on the path taken.
            ds_out.Tables.Add(dtCostCenter);
            return TzCommandError.NoError;
        }

        /// <summary>
        /// Method to delete a cost center method
        /// </summary>
        internal TzCommandError DeleteCostCenterMethod()
        {
            TzCommandError errorResult = TzCommandError.NoError;
            // Requires one CostCenterMethod input row with an int costCenterMethodID.
            errorResult = CheckOnInputValues(ds_in, "CostCenterMethod", 1, new object[] { "costCenterMethodID", typeof(int).ToString() });
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }


            DataTable dtCostCenter = ds_in.Tables["CostCenterMethod"];
            int costCenterMethodID = (int)dtCostCenter.Rows[0]["costCenterMethodID"];

            // The delete uses only the method ID; no lookup runs first, so the outcome for an
            // unknown ID is whatever dbDelete reports.
            TzDBManager Manager = new TzDBManager(this, false)
            {
                Table = TzTable.CostCenterMethod,
                Criteria = { { TzCostCenterMethodFilter.CostCenterMethodID, TzSQLOperator.Equal, costCenterMethodID } }
            };

            errorResult = Manager.dbDelete();

            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            // As with cost centers, a copy of the input table is echoed because the original still
            // belongs to ds_in.
            ds_out.Tables.Add(dtCostCenter.Copy());

            return TzCommandError.NoError;
        }

        // GetCostCenterTable (drei Formen): nach slib/bll/Client/CTZNetClient.CostCenter.cs verschoben

        /// <summary>
        /// Method to retrieve chilld CostCenter by CostCenter group.
        /// </summary>
        /// <param name="costCenterID">the CostCenter</param>
        /// <returns>a list of childs</returns>
        internal TzCommandError GetCostCenterGroupItems(int costCenterID, out List<int> childCostCenters)
        {
            // Wraps the list overload with a one-element list and returns the child list stored
            // under the requested ID.
            var ids = new List<int>();
            ids.Add(costCenterID);
            // childCostCenters is set to an empty list first, so a caller gets an empty list, not
            // null, when the lookup returns an error.
            childCostCenters = new List<int>();
            Dictionary<int, List<int>> values;

            var error = GetCostCenterGroupItems(ids, out values);
            if (error != TzCommandError.NoError)
            {
                return error;
            }

            // The dictionary indexer expects the list overload to have added an entry for
            // costCenterID; without one it throws KeyNotFoundException.
            childCostCenters = values[costCenterID];

            return TzCommandError.NoError;
        }

        // GetCostCenterGroupItems(List<int>, ...) und GetChilds: nach TzNetClient.CostCenterGroups.cs verschoben

        #region COACounter


        internal TzCommandError bllGetCOACounter()
        {
            

            TzCommandError errorResult = TzCommandError.NoError;
            // Requires one CounterDetail input row with an int counterFID.
            errorResult = CheckOnInputValues(ds_in, "CounterDetail", 1, new object[] { "counterFID", typeof(int).ToString() });
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            var counterFid = (int)ds_in.Tables["CounterDetail"].Rows[0]["counterFID"];

            // Selects all columns of every CounterDetail row that belongs to the given counter;
            // the table is passed to the constructor instead of being set afterwards.
            TzDBManager Manager = new TzDBManager(this, TzTable.CounterDetail);
            Manager.SelFlt = Manager.SelFlt.All;
            Manager.Criteria.Add(TzCounterDetailFilter.CounterFID, TzSQLOperator.Equal, counterFid);

            DataTable dtCounter = null;

            errorResult = Manager.dbSelect(out dtCounter);
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            // The result table is added to the output even when it holds no rows, and errorResult
            // is NoError at this point.
            AddOutTable(dtCounter);

            return errorResult;
        }
        #endregion
    }
}
