/*
 * Handlers on the client that each read one input row from ds_in, run queries and writes through a
 * TzDBManager and publish their results with AddOutTable. One part links counters into a
 * chart-of-accounts tree: it checks both items, rejects links that would form a loop, writes the
 * link and returns the counter's balance. The other part reads, saves, deletes and evaluates
 * financial report trees and their view rows. Every step returns a TzCommandError, and any
 * non-zero value stops the handler and goes straight back to the caller. Within a method one
 * TzDBManager instance is reused, with its Table and filters set again before each query.
 */
using System;
using System.Web;
using System.Timers;
using System.Runtime;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Net.WebSockets;
using System.Xml.XPath;
using System.ServiceModel;
using System.Linq;
using Newtonsoft.Json;
using MFaaP.MFWSClient;
using InfoShareService;
using DocuWare.Platform.ServerClient;
using DocuWare.Platform.ServerClient.QueryDialogs;
using JalraRex.BIZBUS.TZMessaging;
using BizBusMessagingAPI;
using AutoMapper;
using FluentValidation;
using MediatR;

using static IxtaVik.TzConstants;

using IxtaVik;
using IxtaVik.Assert;
using IxtaVik.Facility;
using JalraRex.SessionAction;
using JalraRex.SessionAction.Command;
using DradeRia;
using TzBLL = IxtaVik.TypeConverters.TzBLL;
using static IxtaVik.TypeConverters.Custom;
using static JalraRex.BIZBUS.TzVerifyShipping;
using static IxtaVik.TzErrors;

using OBBENIX.FacilityClasses;
using OBBENIX.CommonClasses;


namespace JalraRex
{
    public partial class TzNetClient : INetClient, IDisposable, IQueryManager, IDBInfo, IObbenixInstanceQueryManager, IDBQueryManager, IDBInfoProvider, IErrorManager
    {
        #region ' SESSION / DATABASE '
        #endregion
        #region ' CRM '
        #endregion
        #region ' CALC '

        #region ' COUNTER '

        /// <summary>
        /// Links counterFID below the tree item coaTreeViewFID, or removes that link, depending on
        /// state. Both items must be in the same chart and accounting area. The parent must not be
        /// an account or contra account, and a group parent must not already sit below the counter.
        /// The link is then deleted, inserted or updated. Finally the counter's balance is returned
        /// in a copy of the input table.
        /// </summary>
        internal TzCommandError bllSetCOACounter()
        {
            #region ' Check InputValues '
            // The check gets the table name, an expected row count of 1 and three column/type
            // pairs; its non-zero result is returned unchanged.
            TzCommandError error = TzNetDispatcher.CheckOnInputValues(ds_in, "CounterDetail", 1,
                "coaTreeViewFID", typeof(int), "counterFID", typeof(int), "state", typeof(int));
            if (error != 0) { return error; }

            DataRow row = ds_in.Tables["CounterDetail"].Rows[0];
            if (row == null) { return error; }
            DataColumnCollection cols = row.Table.Columns;
            // If any of the three columns is missing, the whole body is skipped and the method
            // returns the zero result of the input check.
            if (cols.Contains("counterFID") && cols.Contains("coaTreeViewFID") && cols.Contains("state"))
            {
                int counterFID = (int)row["counterFID"];
                int coaTreeViewFID = (int)row["coaTreeViewFID"];
                // Convert.ToByte accepts any numeric cell type, so the state column need not be
                // stored as a byte.
                TzTreeItemState state = (TzTreeItemState)Convert.ToByte(row["state"]);

                #region ' Check InputValues '
                // -1 marks a missing item. A counter that names itself as parent would link to
                // itself.
                if (counterFID == -1 || coaTreeViewFID == -1) return TzCommandError.DataUnavailable;
                if (counterFID == coaTreeViewFID) return TzCommandError.COA_SelfParent;
                #endregion

                DataTable dt;
                TzDBManager dataMan = new TzDBManager(this, TzTable.COATreeView);

                dataMan.Table = TzTable.COATreeView;
                dataMan.SelFlt |= TzCOATreeViewFilter.COAFID | TzCOATreeViewFilter.AccAreaFID | TzCOATreeViewFilter.Type;
                // The first lookup reads the counter's own chart and accounting area, so they can
                // be compared with those of the intended parent.
                dataMan.Criteria.Add(TzCOATreeViewFilter.ItemFID, TzSQLOperator.Is, counterFID);
                error = dataMan.dbSelect(out dt);
                if (error != 0) return error;
                if (dt.Rows.Count == 0) return TzCommandError.DataUnavailable;
                int coaFID = (int)dt.Rows[0]["coaFID"];
                int accAreaFID = (int)dt.Rows[0]["accAreaFID"];

                dataMan.Table = TzTable.COATreeView;
                dataMan.SelFlt |= TzCOATreeViewFilter.COAFID | TzCOATreeViewFilter.AccAreaFID | TzCOATreeViewFilter.Type;
                dataMan.Criteria.Add(TzCOATreeViewFilter.ItemFID, TzSQLOperator.Is, coaTreeViewFID);
                error = dataMan.dbSelect(out dt);
                if (error != 0) return error;
                if (dt.Rows.Count == 0) return TzCommandError.DataUnavailable;
                int coaFID2 = (int)dt.Rows[0]["coaFID"];
                int accAreaFID2 = (int)dt.Rows[0]["accAreaFID"];
                TzTreeItemType type2 = (TzTreeItemType)(byte)dt.Rows[0]["type"];

                #region ' Check InputValues '
                // Linking across charts or accounting areas is rejected. Only groups may act as
                // parents, so account and contra-account rows end the call here.
                if (coaFID != coaFID2 || accAreaFID != accAreaFID2) return TzCommandError.OneOrMoreInputValuesAreIncorrect;
                if (type2 == TzTreeItemType.COAAccount || type2 == TzTreeItemType.COAContraAccount)
                    return TzCommandError.COA_ParentIsNoGroup;
                #endregion

                #region ' Counter cannot be child of coaTreeViewFID if type == group '
                // Walks the group links upward, one level per query, starting from the intended
                // parent. Example: to put counter 5 under group 9 while CounterDetail holds 9
                // under 12 and 12 under 5, the first pass yields 12 and the second yields 5, which
                // equals counterFID, so COA_ParentAsChildIsNotPossible is returned.
                if (type2 == TzTreeItemType.COAGroup)
                {
                    List<int> ItemFIDList = new List<int>();
                    ItemFIDList.Add(coaTreeViewFID);
                    bool hasParentGroups = true;
                    while ((ItemFIDList.Count != 0) & hasParentGroups)
                    {
                        dataMan.Table = TzTable.CounterDetail;
                        dataMan.SelFlt |= TzCounterDetailFilter.coaTreeViewFID;
                        // The In criterion queries the whole current level at once; the following
                        // criterion keeps only rows whose type is a group.
                        dataMan.Criteria.Add(TzCounterDetailFilter.counterFID, TzSQLOperator.In, ItemFIDList);
                        dataMan.Criteria.Add(TzCounterDetailFrnFilter.Type, TzSQLOperator.Is, (byte)TzTreeItemType.COAGroup);
                        DataTable dtCouDet;
                        error = dataMan.dbSelect(out dtCouDet);
                        if (error != 0) return error;

                        // The loop goes on only when this pass found at least one parent that is
                        // not already in the new list. A pass with no rows ends the walk.
                        hasParentGroups = false;
                        ItemFIDList.Clear();
                        foreach (DataRow item in dtCouDet.Rows)
                        {
                            int newcoaTreeViewFID = (int)item["coaTreeViewFID"];
                            if (newcoaTreeViewFID == counterFID)
                                // Parent ist schon Child
                                return TzCommandError.COA_ParentAsChildIsNotPossible;
                            if (ItemFIDList.Contains(newcoaTreeViewFID)) continue;

                            ItemFIDList.Add(newcoaTreeViewFID);
                            hasParentGroups = true;
                        }
                    }
                }
                #endregion

                // Looks for an existing link between exactly this counter and this parent, so the
                // later write can choose between update and insert.
                dataMan.Table = TzTable.CounterDetail;
                dataMan.SelFlt |= TzCounterDetailFilter.counterDetID;
                dataMan.Criteria.Add(TzCounterDetailFilter.counterFID, TzSQLOperator.Is, counterFID);
                dataMan.Criteria.Add(TzCounterDetailFilter.coaTreeViewFID, TzSQLOperator.Is, coaTreeViewFID);
                error = dataMan.dbSelect(out dt);
                if (error != 0) return error;
                // counterDetID stays -1 unless exactly one matching row exists, and -1 is what
                // sends the upsert below down the insert path.
                int counterDetID = dt.Rows.Count == 1 ? (int)dt.Rows[0]["counterDetID"] : -1;

                bool typeIsNegative = false;
                // Reset clears the previous query settings, so the delete matches on counterDetID
                // alone.
                if (state == TzTreeItemState.Delete)
                {
                    dataMan.Reset();
                    dataMan.Criteria.Add(TzCounterDetailFilter.counterDetID, TzSQLOperator.Is, counterDetID);
                    error = dataMan.dbDelete();
                    if (error != 0) return error;
                }
                else
                {
                    // typeIsNegative starts false, so every state other than NegativeType stores a
                    // positive link.
                    if (state == TzTreeItemState.NegativeType) typeIsNegative = true;
                    if (state == TzTreeItemState.PositiveType) typeIsNegative = false;

                    //Try update, if no counter exists insert !
                    dataMan.Reset();
                    // The row is filled for both paths. An insert writes all four values, while an
                    // update restricts UpdFlt to typeIsNegative, so only the sign of an existing
                    // link changes.
                    dataMan.DataRow[TzCounterDetailFilter.counterDetID].Value = counterDetID;
                    dataMan.DataRow[TzCounterDetailFilter.counterFID].Value = counterFID;
                    dataMan.DataRow[TzCounterDetailFilter.coaTreeViewFID].Value = coaTreeViewFID;
                    dataMan.DataRow[TzCounterDetailFilter.typeIsNegative].Value = typeIsNegative;

                    if (counterDetID == -1)
                    {
                        error = dataMan.dbInsert();
                        if (error != 0) return error;
                    }
                    else
                    {
                        dataMan.UpdFlt |= TzCounterDetailFilter.typeIsNegative;
                        dataMan.Criteria.Add(TzCounterDetailFilter.counterDetID, TzSQLOperator.Is, counterDetID);
                        error = dataMan.dbUpdate();
                        if (error != 0) return error;
                    }
                }

                // SetRootItem runs after the link change is written, and the Balance it leaves on
                // the manager is the value returned to the caller.
                COAItemManager coaItemMan = new COAItemManager(this);
                error = coaItemMan.SetRootItem(counterFID);
                if (error != 0) return error;

                // The output is the input CounterDetail table copied, with a decimal balance
                // column added and filled on its first row only.
                var dtOut = ds_in.Tables["CounterDetail"].Copy();
                dtOut.Columns.Add("balance", typeof(decimal));
                dtOut.Rows[0]["balance"] = coaItemMan.Balance;

                AddOutTable(dtOut);
            }
            #endregion

            return error;
        }

        #endregion
        #region ' FRTREE '

        /// <summary>
        /// Returns the report trees of one client, ordered by Position. The client defaults to the
        /// session's ClientID and is replaced by an optional clientFID input value when the
        /// optional check reports All.
        /// </summary>
        internal TzCommandError bllGetFRTree()
        {
            // Optional Values 
            int clientFID = ClientID;
            // The optional value is read from the table named "FrTree" in ds_in.
            if (TzDataManager.CheckOptionalInputValues(this, TzTable.FRTree, 1, new TzFilter(typeof(TzFRTreeFilter)).Empty | TzFRTreeFilter.ClientFID) == TzCommandError.All)
                clientFID = (int)ds_in.Tables["FrTree"].Rows[0]["clientFID"];
            
            TzDBManager dataMan = new TzDBManager(this) { Table = TzTable.FRTree };
            dataMan.SelFlt = dataMan.SelFlt.All;
            dataMan.Criteria.Add(TzFRTreeFilter.ClientFID, TzSQLOperator.Is, clientFID);
            dataMan.Order.Add(TzFRTreeFilter.Position);
            TzCommandError error = dataMan.dbSelect(out DataTable dt);
            if (error != 0) return error;

            AddOutTable(dt);
            return TzCommandError.All;
        }

        /// <summary>
        /// Returns two tables in this order: every report tree of the session client ordered by
        /// Position, then every tree view row of that client.
        /// </summary>
        internal TzCommandError bllGetFRTrees()
        {
            TzDBManager dataMan = new TzDBManager(this);

            dataMan.Table = TzTable.FRTree;
            dataMan.SelFlt = dataMan.SelFlt.All;
            dataMan.Criteria.Add(TzFRTreeFilter.ClientFID, TzSQLOperator.Is, ClientID);
            dataMan.Order.Add(TzFRTreeFilter.Position);

            TzCommandError error = dataMan.dbSelect(out DataTable dt);
            if (error != 0) return error;


            dataMan.Table = TzTable.FRTreeView;
            dataMan.SelFlt = dataMan.SelFlt.All;
            // Only the foreign columns Expression2 and Amount are joined into the view rows.
            dataMan.FrnFlt = dataMan.FrnFlt.Empty | TzFRTreeViewFrnFilter.Expression2 | TzFRTreeViewFrnFilter.Amount;
            dataMan.Criteria.Add(TzFRTreeViewFrnFilter.ClientFID, TzSQLOperator.Is, ClientID);
            
            DataTable dtFRTreeView = null;
            error = dataMan.dbSelect(out dtFRTreeView);
            if (error != 0) return error;

            AddOutTable(dt);
            AddOutTable(dtFRTreeView);

            return TzCommandError.All;
        }


        // bllGetFRTreeViewNodata steht im Build in TzNetClient.COA.FRTreeView.cs (dorthin verschoben)


        internal TzCommandError bllSaveFRTree()
        {
            #region ' Check Input Values '
            // Saves one report tree and then renumbers the positions of its siblings. Every FRTree
            // column except ClientFID must be supplied, because ClientFID is always set from the
            // session. An ID of -1 inserts a new tree; any other ID updates all columns but the
            // ID.
            TzCommandError error = TzDataManager.CheckInputValues(this, TzTable.FRTree, 1, new TzFilter(typeof(TzFRTreeFilter)).All ^ TzFRTreeFilter.ClientFID);
            if (error != 0) return error;
            #endregion

            TzDataTable dtPosOut = null;
            TzDataRow row = new TzDataRow(GetDataTableIn(TzTable.FRTree).Rows[0]);

            TzDBManager dataMan = new TzDBManager(this);
            row[TzFRTreeFilter.ClientFID].Value = ClientID;
            dataMan.DataRow = row;
            dataMan.SelFlt = dataMan.SelFlt.All;
            if (row.ID != -1)
            {
                dataMan.UpdFlt = dataMan.UpdFlt.All ^ TzFRTreeFilter.ID;
                dataMan.Criteria.Add(TzFRTreeFilter.ID, TzSQLOperator.Is, row.ID);
                error = dataMan.dbUpdate(out dtPosOut);
                if (error != 0) return error;
            }
            else
            {
                error = dataMan.dbInsert(out dtPosOut);
                if (error != 0) return error;
            }

            // Siblings are the other trees of the same client with the same PositiveType, read in
            // Position order without the saved row.
            TzDataTable dtOut = null;
            dataMan.Table = TzTable.FRTree;
            dataMan.SelFlt = dataMan.SelFlt.Empty | TzFRTreeFilter.ID | TzFRTreeFilter.Position;
            dataMan.Criteria.Add(TzFRTreeFilter.ClientFID, TzSQLOperator.Is, ClientID);
            dataMan.Criteria.Add(TzFRTreeFilter.PositiveType, TzSQLOperator.Is, row[TzFRTreeFilter.PositiveType].Value);
            dataMan.Criteria.Add(TzFRTreeFilter.ID, TzSQLOperator.Isnt, row.ID);
            dataMan.Order.Add(TzFRTreeFilter.Position);
            error = dataMan.dbSelect(out dtOut);
            if (error != 0) return error;

            // The requested position is clamped to the range 0 to the sibling count. With 3
            // siblings, a request of 7 becomes 3 and a request of -2 becomes 0.
            if (row[TzFRTreeFilter.Position].IntValue < 0)
                row[TzFRTreeFilter.Position].Value = 0;
            if (row[TzFRTreeFilter.Position].IntValue > dtOut.Rows.Count)
                row[TzFRTreeFilter.Position].Value = dtOut.Rows.Count;

            // The saved row is placed at its position, and every row whose stored Position differs
            // from its index is rewritten. Example: siblings A, B and C at 0, 1 and 2 plus the
            // saved row at 1 give A, saved, B, C, so B becomes 2 and C becomes 3.
            dtOut.Rows.Insert(row[TzFRTreeFilter.Position].IntValue, row);
            for (int i = 0; i < dtOut.Rows.Count; i++)
            {
                if (dtOut.Rows[i][TzFRTreeFilter.Position].IntValue != i)
                {
                    dataMan.Table = TzTable.FRTree;
                    // UpdFlt is narrowed to Position before each update, so the renumbering
                    // changes no other column.
                    dataMan.UpdFlt = dataMan.UpdFlt.Empty | TzFRTreeFilter.Position;
                    dataMan.DataRow[TzFRTreeFilter.Position].Value = i;
                    dataMan.Criteria.Add(TzFRTreeFilter.ID, TzSQLOperator.Is, dtOut.Rows[i].ID);
                    error = dataMan.dbUpdate();
                    if (error != 0) return error;
                }
            }

            // Only the table returned by the insert or update goes out; the renumbered sibling
            // list is not returned.
            AddOutTable(dtPosOut);

            return TzCommandError.All;
        }

        internal TzCommandError bllDeleteFRTree()
        {
            #region ' Check InputValues '
            TzCommandError error = TzDataManager.CheckInputValues(this, TzTable.FRTree, 1, new TzFilter(typeof(TzFRTreeFilter)).Empty | TzFRTreeFilter.ID);
            if (error != 0) return error;
            #endregion

            // TzRemover deletes the rows of the input FRTree table and writes its output into
            // ds_out. FixFRTree runs only after the removal succeeded.
            TzRemover remover = new TzRemover(GetDataTableIn(TzTable.FRTree));
            error = remover.Remove(this, ds_out);
            if (error != 0) return error;

            error = FixFRTree();
            if (error != 0) return error;

            return TzCommandError.All;
        }

        /// <summary>
        /// Returns, for one report tree given by FRTreeFID, the monthly account balances of the
        /// date range from GetDates, followed by all of the tree's view rows with their foreign
        /// columns.
        /// </summary>
        internal TzCommandError bllGetFRTreeView()
        {
            #region ' Check InputValues '
            TzCommandError error = TzDataManager.CheckInputValues(this, TzTable.FRTreeView, 1, new TzFilter(typeof(TzFRTreeViewFilter)).Empty | TzFRTreeViewFilter.FRTreeFID);
            if (error != 0) return error;
            #endregion

            TzDataRow row = new TzDataRow(GetDataTableIn(TzTable.FRTreeView).Rows[0]);
            TzDBManager dataMan = new TzDBManager(this);
            dataMan.Table = TzTable.FRTree;
            dataMan.SelFlt = dataMan.SelFlt.Empty | TzFRTreeFilter.PositiveType;
            dataMan.Criteria.Add(TzFRTreeFilter.ID, TzSQLOperator.Is, row[TzFRTreeViewFilter.FRTreeFID].IntValue);
            TzDataTable dtTypeOut;
            error = dataMan.dbSelect(out dtTypeOut);
            if (error != 0) return error;
            // An unknown tree ID ends the call with DataUnavailable before any view rows are read.
            if (dtTypeOut.Rows.Count == 0) return TzCommandError.DataUnavailable;

            dataMan.Table = TzTable.FRTreeView;
            dataMan.SelFlt = dataMan.SelFlt.All;
            dataMan.FrnFlt = dataMan.FrnFlt.All;
            dataMan.Criteria.Add(TzFRTreeViewFilter.FRTreeFID, TzSQLOperator.Is, row[TzFRTreeViewFilter.FRTreeFID].IntValue);
            TzDataTable dtViewOut;
            error = dataMan.dbSelect(out dtViewOut);
            if (error != 0) return error;


            // DateTime.Now is only the starting value; GetDates receives both dates by ref and
            // sets the range that is used.
            DateTime first_Date = DateTime.Now;
            DateTime last_Date = DateTime.Now;
            error = GetDates(ref first_Date, ref last_Date);
            if (error != 0) return error;

            DataTable dt_Bal;
            // The balances are read for TZ_CI.ClientID, not for the ClientID property used by the
            // other handlers.
            error = GetMonthlyAccountBalances(TZ_CI.ClientID, first_Date, last_Date, false, out dt_Bal);
            if (error != 0) return error;


            // A PositiveType of 1 selects the FRECL data view; any other value keeps FRECA. A
            // failure while getting that view manager aborts the call.
            TzDataViewEnum type = TzDataViewEnum.FRECA;
            if (dtTypeOut.Rows[0][TzFRTreeFilter.PositiveType].IntValue == 1)
                type = TzDataViewEnum.FRECL;

            TzDBDataViewManager dataViewMan = null;
            error = TzDBDataViewManager.GetInstance(this, type, ref dataViewMan);
            if (error != 0) return error;


            AddOutTable(dt_Bal);
            AddOutTable(dtViewOut);

            return TzCommandError.All;
        }

        /// <summary>
        /// Returns one tree view row by ID together with its formula items and group items. For a
        /// row that is not a holding, the result and amount are first computed from the holding
        /// rows below it.
        /// </summary>
        internal TzCommandError bllGetFRFormula()
        {
            #region ' Check InputValues '
            TzCommandError error = TzDataManager.CheckInputValues(this, TzTable.FRTreeView, 1, new TzFilter(typeof(TzFRTreeViewFilter)).Empty | TzFRTreeViewFilter.ID);
            if (error != 0) return error;
            #endregion

            TzDataRow row = new TzDataRow(GetDataTableIn(TzTable.FRTreeView).Rows[0]);

            TzDataTable dtViewOut = null;
            TzDBManager dataMan = new TzDBManager(this);
            dataMan.Table = TzTable.FRTreeView;
            dataMan.SelFlt = dataMan.SelFlt.All;
            dataMan.FrnFlt = dataMan.FrnFlt.All;
            dataMan.Criteria.Add(TzFRTreeViewFilter.ID, TzSQLOperator.Is, row.PKey.IntValue);
            error = dataMan.dbSelect(out dtViewOut);
            if (error != 0) return error;
            // A missing view row ends the call, because every later step reads dtViewOut.Rows[0].
            if (dtViewOut.Rows.Count == 0) return TzCommandError.DataUnavailable;


            dataMan.Table = TzTable.FRFormulaItem;
            dataMan.SelFlt = dataMan.SelFlt.All;
            dataMan.Criteria.Add(TzFRFormulaItemFilter.FrTreeViewFID, TzSQLOperator.Is, row.PKey.IntValue);
            DataTable FormulaItemDT;
            error = dataMan.dbSelect(out FormulaItemDT);
            if (error != 0) return error;

            dataMan.Table = TzTable.FRGroupItem;
            dataMan.SelFlt = dataMan.SelFlt.All;
            dataMan.Criteria.Add(TzFRGroupItemFilter.FrTreeViewFID, TzSQLOperator.Is, row.PKey.IntValue);
            DataTable GroupItemDT;
            error = dataMan.dbSelect(out GroupItemDT);
            if (error != 0) return error;


            // Only non-holding rows are evaluated. All view rows of the same tree are loaded into
            // a TzDBTree, so GetSubIDList can give the IDs below the selected row.
            if (dtViewOut.Rows[0][TzFRTreeViewFilter.IsHolding].IntValue == 0)
            {
                dataMan.Table = TzTable.FRTreeView;
                dataMan.SelFlt = dataMan.SelFlt.All;
                dataMan.FrnFlt = dataMan.FrnFlt.All;
                dataMan.Criteria.Add(TzFRTreeViewFilter.FRTreeFID, TzSQLOperator.Is, dtViewOut.Rows[0][TzFRTreeViewFilter.FRTreeFID].IntValue);
                TzDataTable dtViewOut2;
                error = dataMan.dbSelect(out dtViewOut2);
                if (error != 0) return error;

                TzDBTree baumMan = new TzDBTree(new TzFRTreeViewDataRow());
                baumMan.Load(dtViewOut2);
                List<int> subIDs = baumMan.GetSubIDList(dtViewOut.Rows[0].ID);

                DataTable dt_Bal;
                DateTime first_Date2 = DateTime.Now;
                DateTime last_Date2 = DateTime.Now;
                error = GetDates(ref first_Date2, ref last_Date2);
                if (error != 0) return error;

                error = GetMonthlyAccountBalances(TZ_CI.ClientID, first_Date2, last_Date2, false, out dt_Bal);
                if (error != 0) return error;

                // The Polish-notation script parser gets its functions from a provider built on
                // the monthly balances of the GetDates range.
                TzScriptManagerPolish parser = new TzScriptManagerPolish();
                parser.MethodsProvider = new MethodsProvider_FCR(dt_Bal);

                foreach (TzDataRow row2 in dtViewOut2.Rows)
                {
                    // Only holding rows inside the selected subtree are evaluated. A null result
                    // is stored as 0, and when error2 is not empty the row's Result keeps its old
                    // value.
                    if (row2[TzFRTreeViewFilter.IsHolding].IntValue == 1 && subIDs.Contains(row2.ID))
                    {
                        string error2;
                        object value = parser.Execute(row2[TzFRTreeViewFrnFilter.Expression2].StringTrimValue, out error2);
                        if (error2 == string.Empty)
                            row2[TzFRTreeViewFrnFilter.Result].Value = (value == null) ? 0M : Convert.ToDecimal(value);
                    }
                }


                // The tree is built again from dtViewOut2 after the results were written, and the
                // selected node supplies Result and Amount. If FindNode returns null, the output
                // row keeps its selected values.
                baumMan = new TzDBTree(new TzFRTreeViewDataRow());
                baumMan.Load(dtViewOut2);
                TzDBTreeNode viewnode = baumMan.FindNode(dtViewOut.Rows[0].ID, baumMan.Nodes);
                if (viewnode != null)
                {
                    dtViewOut.Rows[0][TzFRTreeViewFrnFilter.Result].Value = viewnode.DataRow[TzFRTreeViewFrnFilter.Result].Value;
                    dtViewOut.Rows[0][TzFRTreeViewFrnFilter.Amount].Value = viewnode.DataRow[TzFRTreeViewFrnFilter.Amount].Value;
                }
            }

            // The three tables go out in this order: view row, formula items, group items.
            AddOutTable(dtViewOut);
            AddOutTable(FormulaItemDT);
            AddOutTable(GroupItemDT);

            return TzCommandError.All;
        }

        #endregion
        #region ' COACOUNTER '
        #endregion
        #endregion
    }
}
