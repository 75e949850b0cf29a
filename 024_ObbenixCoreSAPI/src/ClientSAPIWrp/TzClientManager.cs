using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using DradaVel;
using IxtaVik.DataView;
using DradaVel.DataCache;
using ObbenixCache = DradaVel.DataCache.ObbenixCache;
using IxtaVik;

namespace PelvaTor
{
    public partial class TzClientManager : TzBaseClientManager, DradaVel.IClientQueryManager
    {
        /// <summary>
        /// Delete account area with all ranges.
        /// </summary>
        /// <param name="accountArea"></param>
        /// <returns>TzCommandError</returns>
        public TzCommandError DeleteAccountArea(IAccountArea accountArea)
        {
            TzCommandError err = TzCommandError.OK;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.DELETE_ACCOUNT_AREA))
                {
                    // The "as" cast yields null for any other IAccountArea implementation. The
                    // call then throws, and the result is INTERNAL_API_EXCEPTION.
                    var dt = (accountArea as AccountArea).ExportToDataTable();
                    query.DS.Tables.Add(dt);
                    // Process Answer
                    using (TzQuery answer = ProcessQuery(query))
                    {
                        // The balances cache is reset whatever the answer result is. It is skipped
                        // only if ProcessQuery itself throws.
                        err = answer.Result;
                        ResetBalancesCache();
                    }
                }
                return err;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.DeleteAccountArea", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Saves new COAView to DB 
        /// </summary>
        /// <param name="coaView"></param>
        /// <returns></returns>
        public TzCommandError SaveCOAView(ICOAView coaView)
        {

            TzCommandError err = TzCommandError.OK;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.SAVE_COA_VIEW))
                {
                    // Only the COAView implementation is accepted. Any other ICOAView ends in
                    // INTERNAL_API_EXCEPTION.
                    var dt = (coaView as COAView).ExportToDataTable();

                    query.DS.Tables.Add(dt);
                    // Process Answer
                    using (TzQuery answer = ProcessQuery(query))
                    {
                        err = answer.Result;
                        ResetBalancesCache();
                    }
                }
                return err;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveCOAView", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        public TzCommandError DeleteCOAView(ICOAView coaView)
        {

            TzCommandError err = TzCommandError.OK;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.DELETE_COA_VIEW))
                {
                    // Only the COAView implementation is accepted. Any other ICOAView ends in
                    // INTERNAL_API_EXCEPTION.
                    var dt = (coaView as COAView).ExportToDataTable();

                    query.DS.Tables.Add(dt);
                    // Process Answer
                    using (TzQuery answer = ProcessQuery(query))
                    {
                        err = answer.Result;
                        ResetBalancesCache();
                    }
                }
                return err;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.DeleteCOAView", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        public TzCommandError SetRepLanguage(RepLanguage repLanguage)
        {

            TzCommandError quErr = TzCommandError.OK;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.SET_REP_LANGUAGE))
                {
                    DataTable dt = query.DS.Tables.Add("Global");
                    dt.Columns.Add("currRepLanguageFID", typeof(int));
                
                    DataRow dr;
                    dr = dt.NewRow();
                    dr["currRepLanguageFID"] = repLanguage.ID;
                    dt.Rows.Add(dr);

                    using (TzQuery ans = ProcessQuery(query))
                    {
                        quErr = ans.Result;
                        // The local report language is updated only after the server accepts the
                        // change, so both sides stay in step on failure.
                        if (quErr == TzCommandError.OK)
                        {
                            this.repLanguage.Import(repLanguage);
                        }
                    }
                }

                return quErr;


            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.SetRepLanguage", e);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        [ComVisible(false)]
        public TzCommandError GetDataView<TDataView, TClass>(DataViewManager<TDataView, TClass> dataViewManager, out IList<TClass> list)
            where TDataView : TzDataView, new()
            where TClass : new()
        {
            int _0;
            // No paging and no top mode: the whole list is returned and the item count is
            // discarded.
            return GetDataView(dataViewManager, 0, 0, 0, out list, out _0);
        }

        /// <summary>
        /// GetVirtualDataView for virtual data view TzCOAViewVirtual
        /// </summary>
        /// <param name="dataViewManager">DataViewManager object of data view</param>
        /// <param name="topValue">0 - for get orginal COA, or 1 - for top of COA</param>
        /// <param name="startIndex">start index  for query</param>
        /// <param name="itemsCount">Request Items Count, it helps to make shift in cash</param>
        /// <param name="list"> Out parameter list, send data to user</param>
        /// <param name="totalItems"> Out parameters length of result array</param>
        /// <returns>TzCommandError</returns>
        public TzCommandError GetVirtualDataView<TDataView, TClass>(VirtualDataViewManager<TDataView, TClass> dataViewManager, int topValue,  int startIndex, int itemsCount, out IList<TClass> list, out int totalItems)
            where TDataView : TzDataView, new()
            where TClass : new()
        {
            // This passes straight through. Server-side paging applies only when the manager's
            // type strictly derives from VirtualDataViewManager.
            return GetDataView(dataViewManager, topValue, startIndex, itemsCount, out list, out totalItems);
        }

        /// <summary>
        /// GetVirtualDataView for virtual data view TzCOAViewVirtual in top mode
        /// </summary>
        /// <param name="dataViewManager">DataViewManager object of data view</param>
        /// <param name="topValue">1 - for top of COA</param>
        /// <param name="list">Out parameter list, send data to user</param>
        /// <returns></returns>
        public TzCommandError GetVirtualDataViewTop<TDataView, TClass>(DataViewManager<TDataView, TClass> dataViewManager, int topValue, out IList<TClass> list)
            where TDataView : TzDataView, new()
            where TClass : new()
        {
            int _0;
            // startIndex and itemsCount are zero, so this returns the whole top-mode result
            // without paging.
            return GetDataView(dataViewManager, topValue, 0, 0, out list, out _0);
        }

        /// <summary>
        /// Get/Load CCAmounts from cache or DB if it was not saved yet.
        /// </summary>
        /// <param name="clientName"></param>
        /// <param name="ccCode"></param>
        /// <param name="dateFrom"></param>
        /// <param name="dateUntil"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public CCDataAmount GetCCAmounts(string clientName, string code, string ccCode, DateTime dateFrom, DateTime dateUntil, out string msg)
        {
            msg = "OK";
            // "OK" is the success sentinel. Any other message from FindClientByName is passed back
            // to the caller unchanged with a null result.
            var client = FindClientByName(clientName, out msg);
            if (msg != "OK")
                return null;

            // A start earlier than the first entry of FiscalYears is replaced by the start of
            // client.FiscalYear. First() throws on an empty FiscalYears, and this method has no
            // catch, so that exception reaches the caller.
            dateFrom  = dateFrom  < client.FiscalYears.First().DateFrom ? client.FiscalYear.DateFrom  : dateFrom;
            // The end is compared with the same first fiscal-year start. If it is earlier, it is
            // replaced by the end of client.FiscalYear.
            dateUntil = dateUntil < client.FiscalYears.First().DateFrom ? client.FiscalYear.DateUntil : dateUntil;
            // A range whose end precedes its start collapses to the single day dateFrom, so the
            // cache key always has dateUntil at or after dateFrom.
            dateUntil = dateUntil < dateFrom ? dateFrom : dateUntil;
            
            var clientKey   = new ObbenixCache.ClientKey(client.ID);
            var codeKey     = new ObbenixCache.CodeKey(ccCode);
            var balKey      = new ObbenixCache.BalKey(dateFrom, dateUntil);
            // The load is keyed by client, CC code and dates only. The second lookup below then
            // narrows the result by code. A missing code is therefore reported as invalid input,
            // not as a load failure.
            if (ccAmountCache.GetData(clientKey, codeKey, balKey) == null)
            {
                var retErr = LoadCCAmounts(clientKey, codeKey, balKey);
                if (retErr != TzCommandError.OK)
                { msg = GetErrorMessage(retErr); return null; }
            }
            
            var data = ccAmountCache.GetData(clientKey, codeKey, balKey, new ObbenixCache.CodeKey(code));
            if (data == null)
            { msg = "#error: Please enter valid Code and CC Code"; return null; }

            return data as CCDataAmount;
        }


        /// <summary>
        /// Get or Load data view by manager 
        /// </summary>
        /// <param name="dataViewManager">DataViewManager object</param>
        /// <param name="topValue">integer value that represents if data view is Top (topValue != 0)</param>
        /// <param name="startIndex">start index for query</param>
        /// <param name="itemsCount">Request Items Count, it helps to make shift in cash</param>
        /// <param name="list">Out parametr list, send data to user</param>
        /// <param name="totalItems">Out paramets, returns rows count of table</param>
        /// <returns></returns>
        public TzCommandError GetDataView<TDataView, TClass>(DataViewManager<TDataView, TClass> dataViewManager, int topValue, int startIndex, int itemsCount, out IList<TClass> list, out int totalItems)
             where TDataView : TzDataView, new()
             where TClass : new()
        {
            totalItems = 0;
            list = new List<TClass>();
            try
            {
                using (TzQuery query = new TzQuery(this, dataViewManager.Command))
                {
                    TDataView dataView = dataViewManager.GetDataView();

                    dataView.IgnoreIncomingRowItemCount = true;
                    dataView.WithSchema = false;
                    dataView.Action = TzDVActionEnum.NONE;

                    // A topValue of zero asks for plain partial data. Any non-zero value switches
                    // to virtual (top) mode.
                    dataView.State = topValue == 0 ? TzDataViewState.PartialData : TzDataViewState.VirtualData;
                    dataView.TopValue = topValue;
                    // The requested window is split into halves. BufferSize is half of itemsCount,
                    // rounded down by integer division, and StartIndex moves forward by that half.
                    // For example, startIndex 100 with itemsCount 50 gives BufferSize 25 and
                    // StartIndex 125. An itemsCount of 51 also gives a BufferSize of 25.
                    dataView.BufferSize = itemsCount / 2;
                    dataView.StartIndex = startIndex + dataView.BufferSize;
                    // An itemsCount of zero means a non-virtual request for the whole result, and
                    // no client-side paging is done below. Any positive count turns virtual mode
                    // on.
                    if (itemsCount == 0)
                    {
                        dataView.VirtualModeOn = false;
                        dataView.IsNotVirtualrequest = true;
                    }
                    else
                    {
                        dataView.VirtualModeOn = true;
                        dataView.IsNotVirtualrequest = false;
                    }

                    dataView.PrepareDataSet(query.DS);
                    
                    using (TzQuery answer = ProcessQuery(query))
                    {
                        // The out values were set before the try, so on a failed answer the caller
                        // still gets an empty list (not null) and a totalItems of 0.
                        if (answer.Result != TzCommandError.OK)
                            return answer.Result;

                        list = dataViewManager.MapData(answer.DS.Tables[dataView.TableName]);
                        totalItems = list.Count;

                        // Only managers whose type strictly derives from VirtualDataViewManager
                        // are paged by the server. All others get the full mapped list, which is
                        // paged here with Skip/Take. totalItems was set before this line, so it
                        // keeps the unpaged count. IsSubclassOf is false for the exact
                        // VirtualDataViewManager type itself, so such an instance is paged here
                        // too.
                        if (itemsCount > 0 && !dataViewManager.GetType().IsSubclassOf(typeof(VirtualDataViewManager<TDataView, TClass>)))
                        {
                            list = list.Skip(startIndex).Take(itemsCount).ToList();
                        }

                        dataView.FillData(answer.DS, true);

                        // total item value for virtual data view is not correct
                        // if we ignore top item value 
                        // so for virtual mode by default we set it to dataView.RowsCount
                        if (dataViewManager.GetType().IsSubclassOf(typeof(VirtualDataViewManager<TDataView, TClass>)))
                        {
                            totalItems = dataView.RowsCount;
                        }
                    }

                    
                }
                return TzCommandError.OK;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.GetDataView", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Loads <see cref="FrTree">FrTree</see> for the specified client from the database
        /// and re-fills the cache.
        /// </summary>
        /// <param name="clientFID">If skipped or not positive used current clientFID</param>
        /// <returns></returns>
        private TzCommandError LoadFrTree(int clientFID = -1)
        {
            TzCommandError err = TzCommandError.OK;
            try
            {
                // Zero or a negative value means the current client.
                if (clientFID <= 0)
                    clientFID = client.ID;
                using (TzQuery query = new TzQuery(this, TzCommand.GENERATE_FR_TREE_VIEW))
                {
                    DataTable dataTable = query.DS.Tables.Add("FrTreeView");

                    dataTable.Columns.Add("clientFID", typeof(int));
                    dataTable.Columns.Add("clientGUID", typeof(Guid));
                    dataTable.Rows.Add(dataTable.NewRow());
                    dataTable.Rows[0]["clientFID"] = clientFID;
                    // clientFID must be a key of dictIdClients. Otherwise the indexer throws and
                    // the method returns INTERNAL_API_EXCEPTION before any query is sent.
                    dataTable.Rows[0]["clientGUID"] = dictIdClients[clientFID].GUID;
                    // Process Answer
                    using (TzQuery answer = ProcessQuery(query))
                    {
                        err = answer.Result;
                        if (err != TzCommandError.OK)
                        {
                            return err;
                        }

                        TzDataTable resultTables = new TzDataTable(answer.DS.Tables["FrTreeView"]);
                        ObbenixCache.ClientKey clientKey = new ObbenixCache.ClientKey(clientFID);
                        // Existing rows for this client are dropped before refilling, so rows
                        // removed on the server do not survive in the cache.
                        frCache.ResetCache(clientKey);

                        foreach (TzDataRow fRow in resultTables.Rows)
                        {
                            frCache.AddData(fRow, clientKey, new ObbenixCache.TzDataRowKey(fRow));
                        }
                    }
                }
                return err;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadFrTree", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Load FRTrees for current client from the database and fill <see cref="FrTree">FrTrees</see>.
        /// </summary>
        /// <returns></returns>
        public TzCommandError LoadFrTrees()
        {
            TzCommandError err = TzCommandError.OK;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.GET_FR_TREES))
                {
                    // Process Answer
                    using (TzQuery answer = ProcessQuery(query))
                    {
                        err = answer.Result;
                        if (err != TzCommandError.OK)
                        {
                            return err;
                        }

                        TzDataTable treeTable = new TzDataTable(answer.DS.Tables["FrTree"]);
                        DataTable nodesTable = answer.DS.Tables["FrTreeView"];

                        // hashing rows by frTreeFID.
                        Dictionary<int, DataTable> nodesTablesDict = new Dictionary<int, DataTable>();
                        // Node rows are grouped per frTreeFID into tables with the same schema.
                        // Clone copies only the columns, and ImportRow copies each row, so
                        // nodesTable itself is left unchanged. A DBNull frTreeFID makes the cast
                        // throw.
                        foreach (DataRow dataRow in nodesTable.Rows)
                        {
                            DataTable currentTable = null;
                            if (!nodesTablesDict.TryGetValue((int)dataRow["frTreeFID"], out currentTable))
                            {
                                currentTable = nodesTable.Clone();
                                nodesTablesDict.Add((int)dataRow["frTreeFID"], currentTable);
                            }
                            currentTable.ImportRow(dataRow);
                        }

                        // The list is cleared only after a successful answer and after grouping. A
                        // failed query or a grouping exception leaves the previous trees in place.
                        frTreeList.Clear();
                        foreach (TzDataRow dataRow in treeTable.Rows)
                        {
                            FrTree frTree = new FrTree();
                            frTree.Import(dataRow);
                            frTreeList.Add(frTree);

                            // A tree with no node rows is still added to the list, with empty
                            // Nodes.
                            if (nodesTablesDict.ContainsKey(frTree.ID))
                            {
                                TzDBTree tree = new TzDBTree(new TzFRTreeViewDataRow());
                                tree.Load(nodesTablesDict[frTree.ID]);
                                LoadFrTreeNodes(frTree.Nodes as DataRowList<FrTreeView>, tree.Nodes);
                            }
                        }
                    }
                }
                return err;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadFrTree", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        private void LoadFrTreeNodes(DataRowList<FrTreeView> nodes, TzDBTreeNodes treeNodes)
        {
            foreach (TzDBTreeNode item in treeNodes)
            {
                FrTreeView view = new FrTreeView();
                view.Import(item.DataRow);
                // Recursion is depth-first. Each view's children are filled before the view is
                // appended to its parent list.
                if (item.Nodes.Count > 0)
                {
                    LoadFrTreeNodes(view.Nodes as DataRowList<FrTreeView>, item.Nodes);
                }
                nodes.Add(view);
            }
        }

        /// <summary>
        /// Loads <see cref="FrTreeView">FrTreeView</see> data for the specified client and date
        /// from the database and re-fills the cache.
        /// </summary>
        /// <param name="dateFrom"></param>
        /// <param name="dateUntil"></param>
        /// <param name="clientFID">If skipped or not positive used current clientFID</param>
        /// <returns></returns>
        private TzCommandError LoadFrTreeData(DateTime dateFrom, DateTime dateUntil, int clientFID = -1)
        {
            TzCommandError err = TzCommandError.OK;
            try
            {
                if (clientFID <= 0)
                    clientFID = client.ID;
                using (TzQuery query = new TzQuery(this, TzCommand.GENERATE_COA_TREE_VIEW))
                {
                    DataTable dataTable = query.DS.Tables.Add("FrTree");

                    dataTable.Columns.Add("clientID", typeof(int));
                    dataTable.Columns.Add("clientGUID", typeof(Guid));
                    dataTable.Columns.Add("dateFrom", typeof(DateTime));
                    dataTable.Columns.Add("dateUntil", typeof(DateTime));
                    dataTable.Rows.Add(dataTable.NewRow());
                    dataTable.Rows[0]["clientID"] = clientFID;
                    // The same dictIdClients rule applies here: an unknown clientFID throws before
                    // the query is sent.
                    dataTable.Rows[0]["clientGUID"] = dictIdClients[clientFID].GUID;
                    dataTable.Rows[0]["dateFrom"] = dateFrom;
                    dataTable.Rows[0]["dateUntil"] = dateUntil;
                    // Process Answer
                    using (TzQuery answer = ProcessQuery(query))
                    {
                        err = answer.Result;
                        if (err != TzCommandError.OK)
                        {
                            return err;
                        }

                        // The request table is named "FrTree", but the reply is read from
                        // "COATreeView". Readers fetch it with BaseKey("COATreeView").
                        DataTable coaTable = answer.DS.Tables["COATreeView"];
                        ObbenixCache.ClientKey clientKey = new ObbenixCache.ClientKey(clientFID);
                        ObbenixCache.DatesKey datesKey = new ObbenixCache.DatesKey(dateFrom, dateUntil);
                        // Only the entry for this client and date range is reset. Other date
                        // ranges cached for the same client are kept.
                        frDataCache.ResetCache(clientKey, datesKey);
                        frDataCache.AddData(coaTable, clientKey, datesKey, new ObbenixCache.DataTableKey(coaTable));
                    }
                }
                return err;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadFrTreeData", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Gets value of a specified financial report from the database,
        /// for the specified dates and client.
        /// </summary>
        /// <param name="treeName">
        /// Financial report name. If empty all trees will be scanned.
        /// </param>
        /// <param name="name">
        /// Row name in financial report.
        /// </param>
        /// <param name="dateFrom"></param>
        /// <param name="dateUntil"></param>
        /// <param name="value"></param>
        /// <param name="message"></param>
        /// <param name="clientFID">If skipped or not positive used current clientFID</param>
        /// <returns>
        /// <para>TzCommandError.OK - value and message are valid</para>
        /// <para>TzCommandError.INVALID_INPUT_PARAMETR - value and message are not valid, row or<br />
        /// tree with specified name was not found</para>
        /// <para>TzCommandError.FCR_FOUND_MORE_ONE - value and message are not valid, multiple rows<br />
        /// with same name were found</para>
        /// </returns>
        public TzCommandError GetFrValueByNameDatesAndClient(string treeName, string name, DateTime dateFrom, DateTime dateUntil, out decimal value, out string message, int clientFID = -1)
        {
            value = new decimal();
            message = string.Empty;

            try
            {
                if (clientFID <= 0)
                    clientFID = client.ID;

                // cache frNames (client)
                TzCommandError err;
                ObbenixCache.ClientKey clientKey = new ObbenixCache.ClientKey(clientFID);
                ObbenixCache.DatesKey datesKey = new ObbenixCache.DatesKey(dateFrom, dateUntil);
                // The tree cache is keyed by client only and the data cache by client plus dates.
                // Each is loaded only on a miss, so cached entries are reused until a later load
                // resets them.
                if (frCache.GetData(clientKey) == null)
                {
                    err = LoadFrTree(clientFID);
                    if (err != TzCommandError.OK)
                        return err;
                }

                // cache data (client + date)
                if (frDataCache.GetData(clientKey, datesKey) == null)
                {
                    err = LoadFrTreeData(dateFrom, dateUntil, clientFID);
                    if (err != TzCommandError.OK)
                        return err;
                }

                // The lookup must match exactly one row. No match is reported as invalid input and
                // several matches as FCR_FOUND_MORE_ONE, and in both cases value stays zero.
                object[] fRows = frCache.FindFilterData(new ObbenixCache.FRFilter(treeName, name), clientKey);
                if (fRows.Length == 0)
                    return TzCommandError.INVALID_INPUT_PARAMETR;

                if (fRows.Length > 1)
                    return TzCommandError.FCR_FOUND_MORE_ONE;

                TzScriptManagerPolish manager = new TzScriptManagerPolish();
                // fill
                manager.MethodsProvider = new MethodsProvider_FCR(frDataCache.GetData(clientKey, datesKey, new BaseKey("COATreeView")) as DataTable);
                // calculate
                value = manager.Execute((fRows[0] as TzDataRow)[TzFRTreeViewFrnFilter.formulaString].StringTrimValue, out message);
                return TzCommandError.OK;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.GetFrValueByNameDatesAndClient", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Processes all FRN and MA formulas in the specified text string
        /// and returns calculated value, using for reference data from
        /// the specified client and dates.
        /// </summary>
        /// <param name="formula">String contaning the FRN or MA formulas.</param>
        /// <param name="dateFrom"></param>
        /// <param name="dateUntil"></param>
        /// <param name="value"></param>
        /// <param name="message"></param>
        /// <param name="clientFID">If skipped or not positive used current clientFID</param>
        /// <returns>
        /// <para>TzCommandError.OK - value and message are valid</para>
        /// <para>TzCommandError.ERR_SCRIPTMANAGER - value and message are not valid, exception inside<br />
        /// formula executer, see the returns message for more details</para>
        /// </returns>
        public TzCommandError CalcFormulaDatesAndClient(string formula, DateTime dateFrom, DateTime dateUntil, out decimal value, out string message, int clientFID = -1)
        {
            value = new decimal();
            message = string.Empty;

            try
            {
                if (clientFID <= 0)
                    clientFID = client.ID;

                TzCommandError err;
                // cache data (client + date)
                ObbenixCache.ClientKey clientKey = new ObbenixCache.ClientKey(clientFID);
                ObbenixCache.DatesKey datesKey = new ObbenixCache.DatesKey(dateFrom, dateUntil);
                // Only the client-plus-dates data cache is needed, because the formula is given
                // directly and no tree row has to be looked up.
                if (frDataCache.GetData(clientKey, datesKey) == null)
                {
                    err = LoadFrTreeData(dateFrom, dateUntil, clientFID);
                    if (err != TzCommandError.OK)
                        return err;
                }

                TzScriptManagerPolish manager = new TzScriptManagerPolish();
                // fill
                manager.MethodsProvider = new MethodsProvider_FCR(frDataCache.GetData(clientKey, datesKey, new BaseKey("COATreeView")) as DataTable);
                // calculate
                value = manager.Execute(formula, out message);
                return TzCommandError.OK;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.CalcFormulaDatesAndClient", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Analyzes all FRN and MA formulas in the specified text string
        /// and returns any errors which occur.
        /// </summary>
        /// <param name="formula">String contaning the FRN or MA formulas.</param>
        /// <param name="message"></param>
        /// <returns>
        /// <para>TzCommandError.OK - the given formula has no errors in the FRN and MA parts</para>
        /// <para>TzCommandError.ERR_SCRIPTMANAGER - exception inside<br />
        /// formula executer, see the returns message for more details</para>
        /// </returns>
        public TzCommandError CheckFormula(string formula, out string message)
        {
            message = string.Empty;

            try
            {
                // Reference data always comes from the current client and fiscal year. Only the
                // syntax of the formula matters here, and no value is produced.
                ObbenixCache.ClientKey clientKey = new ObbenixCache.ClientKey(Client.ID);
                ObbenixCache.DatesKey datesKey = new ObbenixCache.DatesKey(fiscalYear.DateFrom, fiscalYear.DateUntil);
                TzCommandError err;
                if (frDataCache.GetData(clientKey, datesKey) == null)
                {
                    err = LoadFrTreeData(fiscalYear.DateFrom, fiscalYear.DateUntil, Client.ID);
                    if (err != TzCommandError.OK)
                        return err;
                }

                TzScriptManagerPolish manager = new TzScriptManagerPolish();
                manager.MethodsProvider = new MethodsProvider_FCR(frDataCache.GetData(clientKey, datesKey, new BaseKey("COATreeView")) as DataTable);
                // Problems found in the formula are reported through message. The return value is
                // OK once Convert returns without throwing.
                manager.Convert(formula, out message);
                return TzCommandError.OK;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.CalcFormulaDatesAndClient", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        private void FillDefaultsFromUserFiscalYear(DataSet ds)
        {
            // User FiscalYear may be not specified for the specific client.
            if (ds.Tables["UserFiscalYear"] != null && ds.Tables["UserFiscalYear"].Rows.Count > 0)
            {
                TzDataRow answerdr = new TzDataRow(ds.Tables["UserFiscalYear"].Rows[0]);
                defaults.FillFromUserFiscalYear(answerdr);
            }
        }

        /// <summary>
        /// Loads the custom settings for the specified client settings name
        /// </summary>
        /// <param name="settingsName">
        /// The name of the client settings entry whose value you want to obtain
        /// </param>
        /// <param name="value">
        /// The value of the client settings entry with the specified name
        /// </param>
        /// <returns>
        /// <para>TzCommandError.OK - Operation completed successfully</para>
        /// <para>Error codes - If the value was not read or custom settings<br />
        /// entry with the given name does not exist</para>
        /// </returns>
        public TzCommandError GetCustomClientSettings(string settingsName, out string value)
        {
            value = string.Empty;
            try
            {
                TzCommandError err = TzCommandError.OK;

                using (TzQuery query = new TzQuery(this, TzCommand.READ_CLIENT_CUSTOM_SETTINGS))
                {
                    DataTable dt = query.DS.Tables.Add("ClientConfig");

                    dt.Columns.Add("settingsName", typeof(string));

                    DataRow dr;
                    dr = dt.NewRow();
                    dr["settingsName"] = settingsName;
                    dt.Rows.Add(dr);

                    using (TzQuery answer = ProcessQuery(query))
                    {
                        err = answer.Result;
                        if (err == TzCommandError.OK)
                        {
                            // Only the first row is read. An OK answer with no rows throws, which
                            // leaves value empty and returns INTERNAL_API_EXCEPTION. A DBNull
                            // value becomes an empty string through ToString.
                            value = answer.DS.Tables["ClientConfig"].Rows[0]["value"].ToString();
                        }
                    }
                }

                return err;

            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.GetCustomClientSettings", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Gets names of all client settings entries (including their default entries) of current clientFid 
        /// </summary>
        /// <param name="names">Output array with entries names</param>
        /// <returns>TzCommandError.OK if operation completed successfully</returns>
        public TzCommandError GetCustomClientSettingsNames(out string[] names)
        {
            // Failures leave an empty array, never null.
            names = new string[0];
            try
            {
                TzCommandError err = TzCommandError.OK;
                using (TzQuery query = new TzQuery(this, TzCommand.READ_CLIENT_CUSTOM_SETTINGS_NAMES))
                {
                    using (TzQuery answer = ProcessQuery(query))
                    {
                        err = answer.Result;
                        if (err == TzCommandError.OK)
                        {
                            List<string> namesList = new List<string>();
                            foreach (DataRow dataRow in answer.DS.Tables["ClientConfig"].Rows)
                            {
                                namesList.Add(dataRow["settingsName"].ToString());
                            }
                            names = namesList.ToArray();
                        }

                    }
                }

                return err;

            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.GetCustomClientSettingsNames", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Saves custom settings (description info for client settings default entries)
        /// </summary>
        /// <param name="settingsName">Name of custom setting</param>
        /// <param name="value">Value of custom setting</param>
        /// <returns>TzCommandError.OK if operation completed successfully </returns>
        public TzCommandError SaveCustomClientSettings(string settingsName, string value)
        {
            try
            {
                TzCommandError err = TzCommandError.OK;
                using (TzQuery query = new TzQuery(this, TzCommand.SAVE_CLIENT_CUSTOM_SETTINGS))
                {
                    DataTable dt = query.DS.Tables.Add("ClientConfig");

                    dt.Columns.Add("settingsName", typeof(string));
                    dt.Columns.Add("value", typeof(string));

                    DataRow dr;
                    dr = dt.NewRow();
                    dr["settingsName"] = settingsName;
                    dr["value"] = value;
                    dt.Rows.Add(dr);

                    using (TzQuery answer = ProcessQuery(query))
                    {
                        err = answer.Result;
                    }
                }

                return err;

            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveCustomClientSettings", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }


        /// <summary>
        /// Deletes custom settings (description info for client settings default entries)
        /// </summary>
        /// <param name="settingsName">Name of custom settings to delete </param>
        /// <returns>TzCommandError.OK if operation completed successfully</returns>
        public TzCommandError DeleteCustomClientSettings(string settingsName)
        {
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.CLIENT_DELETE_SETTINGS))
                {
                    DataTable dt = query.DS.Tables.Add("ClientConfig");

                    dt.Columns.Add("settingsName", typeof(string));

                    DataRow dr;
                    dr = dt.NewRow();
                    dr["settingsName"] = settingsName;
                    dt.Rows.Add(dr);

                    // The result of Query is returned as is. There is no separate answer object to
                    // dispose here.
                    return Query(query);
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveCustomClientSettings", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Unlike the other members here there is no catch, so exceptions from building or sending
        /// the query reach the awaiting caller.
        /// </summary>
        public async Task<bool> LinkBankTransaction(string entryID, Guid transactionFID)
        {
            using (TzQuery query = new TzQuery(this, TzCommand.MANUAL_BANK_LINKING_REQUEST))
            {
                DataTable dt = query.DS.Tables.Add("BankLink");
                dt.Columns.Add("transactionFID", typeof(Guid));
                dt.Columns.Add("entryID", typeof(string));
                // The values are positional and must follow the order in which the columns were
                // added above.
                dt.Rows.Add(transactionFID, entryID);
                var result = await QueryAsync(query);
                return result == TzCommandError.OK;
            }
        }

        public TzCommandError LinkDocument(Guid transactionID, Guid invoiceID, string fileName, out Document doc)
        {
            doc = null;
            try
            {
                Boolean replaceInvoiceIdByGuid = true;
                using (TzQuery query = new TzQuery(this, TzCommand.GENERATE_DYNAMIC_BATCH_TRANSACTION_INVOICE_LINKING))
                {
                    DataTable transactionTable = new DataTable("Transaction");
                    transactionTable.Columns.Add("transactionID", typeof(Guid));
                    transactionTable.Columns.Add("invoiceID", typeof(Guid));
                    transactionTable.Columns.Add("withReplace", typeof(Boolean));
                    DataRow transactionRow = transactionTable.NewRow();
                    transactionTable.Rows.Add(transactionRow);
                    transactionRow["transactionID"] = transactionID;
                    transactionRow["invoiceID"] = invoiceID;
                    transactionRow["withReplace"] = replaceInvoiceIdByGuid;
                    query.DS.Tables.Add(transactionTable);
                    string tempFileName = TzTypesSettings.GetTempFileName(false);
                    // The file is compressed into a temporary file and sent as the "documentFile"
                    // attachment, not as table data.
                    TzUtils.ZipFile(1, fileName, tempFileName);
                    TzQueryAttachment attach = new TzQueryAttachment("documentFile", tempFileName, false, 0);
                    attach.removable = true;
                    query.Attachments.Add(attach);
                    replaceInvoiceIdByGuid = false;

                    // Process Answer
                    using (TzQuery answer = ProcessQuery(query))
                    {
                        if (answer.Result != TzCommandError.OK)
                        {
                            return answer.Result;
                        }

                        transactionTable = answer.DS.Tables["Document"];
                        // doc is filled only when exactly one Document row returns. Otherwise the
                        // method still reports OK with a null doc.
                        if (transactionTable != null && transactionTable.Rows.Count == 1)
                        {
                            DataRow r = transactionTable.Rows[0];
                            fileName = r["fileName"].ToString();
                            // These casts throw on DBNull, which turns a partial reply into
                            // INTERNAL_API_EXCEPTION.
                            DateTime modifyDate = (DateTime)r["modifyDate"];
                            string fileSettings = (string)r["fileSettings"];
                            doc = new Document { FileName = fileName, ModifyDate = modifyDate, Id = fileSettings };
                        }

                        return TzCommandError.OK;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadFrTree", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        public TzCommandError UploadTransactionDocument(string fileName, out Document doc)
        {
            doc = null;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.UPLOAD_TRANSACTION_DOCUMENT))
                {
                    DataTable transactionTable = new DataTable("Transaction");
                    transactionTable.Columns.Add("fileName", typeof(string));
                    DataRow transactionRow = transactionTable.NewRow();
                    transactionTable.Rows.Add(transactionRow);
                    // Specify just the file name, without directories. It is unimportant information inside the database.
                    transactionRow["fileName"] = Path.GetFileName(fileName);
                    query.DS.Tables.Add(transactionTable);
                    string tempFileName = TzTypesSettings.GetTempFileName(false);
                    TzUtils.ZipFile(1, fileName, tempFileName);
                    TzQueryAttachment attach = new TzQueryAttachment("documentFile", tempFileName, false, 0);
                    attach.removable = true;
                    query.Attachments.Add(attach);

                    // Process Answer
                    using (TzQuery answer = ProcessQuery(query))
                    {
                        if (answer.Result != TzCommandError.OK)
                        {
                            return answer.Result;
                        }

                        transactionTable = answer.DS.Tables["Transaction"];
                        // doc is filled only when exactly one Transaction row returns. Otherwise
                        // the result is OK with a null doc.
                        if (transactionTable != null && transactionTable.Rows.Count == 1)
                        {
                            DataRow r = transactionTable.Rows[0];
                            fileName = r["fileName"].ToString();
                            // These casts throw on DBNull, which turns a partial reply into
                            // INTERNAL_API_EXCEPTION.
                            DateTime modifyDate = (DateTime)r["modifyDate"];
                            string fileSettings = (string)r["fileSettings"];
                            doc = new Document { FileName = fileName, ModifyDate = modifyDate, Id = fileSettings };
                        }

                        return TzCommandError.OK;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadFrTree", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }
    }
}
