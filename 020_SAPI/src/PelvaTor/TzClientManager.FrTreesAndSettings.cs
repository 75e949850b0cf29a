/*
 * Implements the Fr tree, formula, custom-setting and document operations of TzClientManager as
 * requests to the server. Each method builds a TzQuery for one command, puts its parameters into a
 * small DataTable in query.DS, sends it through ProcessQuery, Query or QueryAsync, and reads named
 * tables or attachments from the reply. Fr trees and Fr data are cached. frCache holds tree-view
 * rows per client, and frDataCache holds the COATreeView table per client and date range. The
 * formula methods load a missing cache entry on demand, then run TzScriptManagerPolish with a
 * MethodsProvider_FCR built on the cached table. Document uploads zip the local file into a
 * temporary attachment, and downloads unzip the returned attachment into a temporary file.
 */
namespace PelvaTor
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Threading.Tasks;
    using DradaVel;
    using DradaVel.DataCache;
    using IxtaVik;

    public partial class TzClientManager : TzBaseClientManager, IClientQueryManager, IQueryManager
    {
        /// <summary>
        /// Fetches the tree-view rows of one client and stores them in frCache under that client's
        /// key. Server error codes are returned as they are. The client id must be present in
        /// dictIdClients. Any exception raised on the way is passed to OnExceptionCatched and
        /// returned as FATAL_ERROR.
        /// </summary>
        private TzCommandError LoadFrTree(int clientFID = -1)
        {
            TzCommandError eResult = TzCommandError.None;
            try
            {
                // A zero or negative id, including the -1 default, selects the current client.
                // Callers can therefore omit the argument.
                if (clientFID <= 0)
                {
                    clientFID = client.ID;
                }

                using (TzQuery query = new TzQuery(this, (TzCommand)6709))
                {
                    // The request parameters travel as a one-row table named FrTreeView that holds
                    // the client id and the client GUID.
                    DataTable dtable = query.DS.Tables.Add("FrTreeView");
                    dtable.Columns.Add("clientFID", typeof(int));
                    dtable.Columns.Add("clientGUID", typeof(Guid));
                    dtable.Rows.Add(dtable.NewRow());
                    dtable.Rows[0]["clientFID"] = clientFID;
                    dtable.Rows[0]["clientGUID"] = this.dictIdClients[clientFID].GUID;
                    using (TzQuery recordset = base.ProcessQuery(query))
                    {
                        eResult = recordset.Result;
                        // On a server error the method returns before the cache is touched, so any
                        // entry already held for this client is kept.
                        if (eResult != TzCommandError.None)
                        {
                            return eResult;
                        }

                        TzDataTable NativeTable = new TzDataTable(recordset.DS.Tables["FrTreeView"]);
                        
                        // The client's cache entry is reset before any row is added. Each returned
                        // row is then stored under the client key, with a key built from the row
                        // itself.
                        ObbenixCache.ClientKey clientKey = new ObbenixCache.ClientKey(clientFID);
                        frCache.ResetCache(clientKey);
                        foreach (TzDataRow DataRow in NativeTable.Rows)
                        {
                            frCache.AddData(DataRow, clientKey, new ObbenixCache.TzDataRowKey(DataRow));
                        }
                    }
                }

                return eResult;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.LoadFrTree", e);
                return TzCommandError.FATAL_ERROR;
            }
        }

        /// <summary>
        /// Loads every Fr tree with its node hierarchy into frTreeList. The request carries no
        /// parameters. The reply has a FrTree table with one row per tree and a flat FrTreeView
        /// table whose rows name their tree in frTreeFID. The view rows are grouped per tree, and
        /// each group is turned into a node hierarchy.
        /// </summary>
        public TzCommandError LoadFrTrees()
        {
            TzCommandError eResult = TzCommandError.None;
            try
            {

                using (TzQuery query = new TzQuery(this, (TzCommand)6710))
                {
                    #region load fr trees
                    using (TzQuery recordset = base.ProcessQuery(query))
                    {
                        eResult = recordset.Result;
                        if (eResult != TzCommandError.None)
                        {
                            return eResult;
                        }

                        TzDataTable NativeTable = new TzDataTable(recordset.DS.Tables["FrTree"]);

                        DataTable viewDataTable = recordset.DS.Tables["FrTreeView"];
                        // Maps a tree id to a table holding only that tree's view rows. For
                        // example, view rows with frTreeFID 3, 5, 3 give two tables: the table for
                        // 3 has two rows and the table for 5 has one.
                        Dictionary<int, DataTable> dictIdDataTable = new Dictionary<int, DataTable>();
                        foreach (DataRow viewDataRow in viewDataTable.Rows)
                        {
                            DataTable NativeViewTable = null;
                            if (!dictIdDataTable.TryGetValue((int)viewDataRow["frTreeFID"], out NativeViewTable))
                            {
                                // Clone copies only the schema. ImportRow then adds a copy of each
                                // row, with its values, to the per-tree table, and the reply table
                                // is left as it was.
                                NativeViewTable = viewDataTable.Clone();
                                dictIdDataTable.Add((int)viewDataRow["frTreeFID"], NativeViewTable);
                            }
                            NativeViewTable.ImportRow(viewDataRow);
                        }

                        // The list is cleared only after the server has answered without error, so
                        // a failed request keeps the previous trees. An exception during the
                        // rebuild leaves the list partly filled.
                        this.frTreeList.Clear();
                        foreach (TzDataRow dataRow in NativeTable.Rows)
                        {
                            FrTree frTree = new FrTree();
                            frTree.Import(dataRow);
                            this.frTreeList.Add(frTree);
                            // A tree with no view rows is still added to the list, with no nodes.
                            if (dictIdDataTable.ContainsKey(frTree.ID))
                            {
                                // The tree's flat rows are loaded into a TzDBTree, and its node
                                // hierarchy is then copied into the FrTree's Nodes list.
                                TzDBTree tzTree = new TzDBTree(new TzFRTreeViewDataRow());
                                tzTree.Load(dictIdDataTable[frTree.ID]);
                                this.LoadFrTreeNodes(frTree.Nodes as DataRowList<FrTreeView>, tzTree.Nodes);
                            }
                        }
                    }
                    #endregion
                }

                return eResult;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.LoadFrTree", e);
                return TzCommandError.FATAL_ERROR;
            }
        }

        /// <summary>
        /// Recursively converts TzDBTree nodes into FrTreeView objects and appends them to nodes in
        /// the same sibling order. Each child list is filled before its parent is added, so a node
        /// joins its parent's list only after its whole subtree is built.
        /// </summary>
        private void LoadFrTreeNodes(DataRowList<FrTreeView> nodes, TzDBTreeNodes treeNodes)
        {
            foreach (TzDBTreeNode subTreeNode in treeNodes)
            {
                FrTreeView frTreeView = new FrTreeView();
                frTreeView.Import(subTreeNode.DataRow);
                // Leaf nodes skip the recursive call, so the depth of the recursion equals the
                // depth of the tree.
                if (subTreeNode.Nodes.Count > 0)
                {
                    this.LoadFrTreeNodes(frTreeView.Nodes as DataRowList<FrTreeView>, subTreeNode.Nodes);
                }
                nodes.Add(frTreeView);
            }
        }

        /// <summary>
        /// Fetches the COATreeView data of one client for one date range. The whole table is stored
        /// in frDataCache as a single item under the client and date keys. A zero or negative id
        /// selects the current client. Server errors are returned before the cache changes, and
        /// exceptions become FATAL_ERROR.
        /// </summary>
        private TzCommandError LoadFrTreeData(DateTime dateFrom, DateTime dateUntil, int clientFID = -1)
        {
            TzCommandError eResult = TzCommandError.None;
            try
            {
                if (clientFID <= 0)
                {
                    clientFID = client.ID;
                }

                using (TzQuery query = new TzQuery(this, (TzCommand)6708))
                {
                    // The parameters are one row of a table named FrTree: client id, client GUID
                    // and both range bounds.
                    DataTable frTreeTable = query.DS.Tables.Add("FrTree");
                    frTreeTable.Columns.Add("clientID", typeof(int));
                    frTreeTable.Columns.Add("clientGUID", typeof(Guid));
                    frTreeTable.Columns.Add("dateFrom", typeof(DateTime));
                    frTreeTable.Columns.Add("dateUntil", typeof(DateTime));
                    frTreeTable.Rows.Add(frTreeTable.NewRow());

                    frTreeTable.Rows[0]["clientID"] = clientFID;
                    frTreeTable.Rows[0]["clientGUID"] = this.dictIdClients[clientFID].GUID;
                    frTreeTable.Rows[0]["dateFrom"] = dateFrom;
                    frTreeTable.Rows[0]["dateUntil"] = dateUntil;

                    using (TzQuery recordset = base.ProcessQuery(query))
                    {
                        eResult = recordset.Result;
                        if (eResult != TzCommandError.None)
                        {
                            return eResult;
                        }

                        DataTable COATreeView = recordset.DS.Tables["COATreeView"];

                        ObbenixCache.ClientKey clientKey = new ObbenixCache.ClientKey(clientFID);
                        // The dates key holds both bounds, so each range is cached on its own. For
                        // example, Jan 1 to Mar 31 and Jan 1 to Jun 30 for the same client are two
                        // separate entries.
                        ObbenixCache.DatesKey datesKey = new ObbenixCache.DatesKey(dateFrom, dateUntil);

                        #region save to cache
                        // The entry for this client and range is reset first, then the table is
                        // added with a key built from the table.
                        this.frDataCache.ResetCache(clientKey, datesKey);
                        this.frDataCache.AddData(COATreeView,
                            clientKey,
                            datesKey,
                            new ObbenixCache.DataTableKey(COATreeView)
                            );
                        #endregion

                    }
                }

                return eResult;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.LoadFrTreeData", e);
                return TzCommandError.FATAL_ERROR;
            }
        }

        /// <summary>
        /// Evaluates the formula stored on one Fr tree row for a client and date range. It first
        /// makes sure frCache holds the client's trees, then that frDataCache holds the data for
        /// the range. It loads either one only when GetData returns null. It then looks up the
        /// single row matching treeName and name and executes that row's Formula text. value stays
        /// 0 and message stays empty on every early return.
        /// </summary>
        public TzCommandError GetFrValueByNameDatesAndClient(string treeName, string name, DateTime dateFrom, DateTime dateUntil, out decimal value, out string message, int clientFID = -1)
        {
            value = 0;
            message = String.Empty;

            try
            {
                if (clientFID <= 0)
                {
                    clientFID = client.ID;
                }

                ObbenixCache.ClientKey clientKey = new ObbenixCache.ClientKey(clientFID);
                ObbenixCache.DatesKey datesKey = new ObbenixCache.DatesKey(dateFrom, dateUntil);

                // The tree cache is checked first because the filter further down searches
                // frCache. Loading data alone would leave that search with nothing to match.
                if (this.frCache.GetData(clientKey) == null)
                {
                    TzCommandError eFrResult = this.LoadFrTree(clientFID);
                    if (eFrResult != TzCommandError.None)
                    {
                        return eFrResult;
                    }
                }
                if (this.frDataCache.GetData(clientKey, datesKey) == null)
                    {
                        TzCommandError eFrDataResult = this.LoadFrTreeData(dateFrom, dateUntil, clientFID);
                        if (eFrDataResult != TzCommandError.None)
                        {
                            return eFrDataResult;
                        }
                    }

                    object[] trees = frCache.FindFilterData(new ObbenixCache.FRFilter(treeName, name), clientKey);
                    // No matching row gives FR_NOT_FOUND. More than one match gives
                    // FORMULA_FILTER_ERROR, so the pair of names must identify exactly one row.
                    if (trees.Length == 0)
                    {
                        return TzCommandError.FR_NOT_FOUND;
                    }
                    if (trees.Length > 1)
                    {
                        return TzCommandError.FORMULA_FILTER_ERROR;
                    }

                    TzScriptManagerPolish ZPolish = new TzScriptManagerPolish();
                    // The COATreeView table cached for this client and range is read back by its
                    // BaseKey and handed to MethodsProvider_FCR. This is the data the formula's
                    // methods work on.
                    ZPolish.MethodsProvider = new MethodsProvider_FCR(this.frDataCache.GetData(clientKey, datesKey, new ObbenixCache.BaseKey("COATreeView")) as DataTable);

                    // The Formula column of the matched row is read as trimmed text. Execute
                    // returns the number and fills message.
                    value = ZPolish.Execute(((TzDataRow)trees[0])[TzFRTreeViewFrnFilter.Formula].StringTrimValue, out message);
                
                // The returned code is None whatever Execute put into message, so callers read
                // message to learn how the evaluation went.
                return TzCommandError.None;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.GetFrValueByNameDatesAndClient", e);
                return TzCommandError.FATAL_ERROR;
            }
        }

        /// <summary>
        /// Evaluates a formula given by the caller against the COATreeView data of a client and
        /// date range. Only frDataCache is needed, so the Fr trees are never loaded here. Missing
        /// data is fetched first through LoadFrTreeData, and its error code is returned if the
        /// fetch fails. A zero or negative client id selects the current client.
        /// </summary>
        public TzCommandError CalcFormulaDatesAndClient(string formula, DateTime dateFrom, DateTime dateUntil, out decimal value, out string message, int clientFID = -1)
        {
            value = 0;
            message = String.Empty;

            try
            {
                if (clientFID <= 0)
                {
                    clientFID = client.ID;
                }

                ObbenixCache.ClientKey clientKey = new ObbenixCache.ClientKey(clientFID);
                ObbenixCache.DatesKey datesKey = new ObbenixCache.DatesKey(dateFrom, dateUntil);

                if (this.frDataCache.GetData(clientKey, datesKey) == null)
                {
                    TzCommandError eFrDataResult = this.LoadFrTreeData(dateFrom, dateUntil, clientFID);
                    if (eFrDataResult != TzCommandError.None)
                    {
                        return eFrDataResult;
                    }
                }

                TzScriptManagerPolish ZPolish = new TzScriptManagerPolish();
                ZPolish.MethodsProvider = new MethodsProvider_FCR(this.frDataCache.GetData(clientKey, datesKey, 
                    new ObbenixCache.BaseKey("COATreeView")) as DataTable);
                value = ZPolish.Execute(formula, out message);

                return TzCommandError.None;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.CalcFormulaDatesAndClient", e);
                return TzCommandError.FATAL_ERROR;
            }
        }

        /// <summary>
        /// Passes a formula through the Convert step of TzScriptManagerPolish, using the current
        /// client and the current fiscal year's range. Convert is called instead of Execute, so no
        /// value is produced. message carries what Convert reports. Missing data for that range is
        /// loaded first, as in CalcFormulaDatesAndClient.
        /// </summary>
        public TzCommandError CheckFormula(string formula, out string message)
        {
            message = String.Empty;

            try
            {
                ObbenixCache.ClientKey clientKey = new ObbenixCache.ClientKey(Client.ID);
                // The key is built from the fiscal year bounds. A CalcFormulaDatesAndClient call
                // for the same client and the same two dates therefore finds and reuses this cache
                // entry.
                ObbenixCache.DatesKey datesKey = new ObbenixCache.DatesKey(FiscalYear.DateFrom, FiscalYear.DateUntil);

                if (this.frDataCache.GetData(clientKey, datesKey) == null)
                {
                    TzCommandError eFrDataResult = this.LoadFrTreeData(FiscalYear.DateFrom, FiscalYear.DateUntil, Client.ID);
                    if (eFrDataResult != TzCommandError.None)
                    {
                        return eFrDataResult;
                    }
                }

                TzScriptManagerPolish ZPolish = new TzScriptManagerPolish();
                ZPolish.MethodsProvider = new MethodsProvider_FCR(this.frDataCache.GetData(clientKey, datesKey,
                    new ObbenixCache.BaseKey("COATreeView")) as DataTable);
                ZPolish.Convert(formula, out message);

                return TzCommandError.None;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.CalcFormulaDatesAndClient", e);
                return TzCommandError.FATAL_ERROR;
            }
        }

        /// <summary>
        /// Copies defaults from the first row of the UserFiscalYear table. If the table is missing
        /// or has no rows, defaults stay unchanged. Rows after the first are ignored.
        /// </summary>
        private void FillDefaultsFromUserFiscalYear(DataSet ds)
        {
            DataTable userFiscalYear = ds.Tables["UserFiscalYear"];
            if (userFiscalYear != null && userFiscalYear.Rows.Count > 0)
            {
                TzDataRow tzClientStartupConfigDataRow = new TzDataRow(userFiscalYear.Rows[0]);
                defaults.FillFromUserFiscalYear(tzClientStartupConfigDataRow);
            }
        }

        // settings storage at server
        public TzCommandError GetCustomClientSettings(string settingsName, out string value)
        {
            // value is set before the try block, so it is an empty string whenever the method
            // fails.
            value = string.Empty;
            try
            {
                TzCommandError eResult = TzCommandError.None;
                using (TzQuery query = new TzQuery(this, (TzCommand)818))
                {
                    #region build query

                    // The request is a one-row ClientConfig table holding only the setting's name.
                    DataTable dataTable = query.DS.Tables.Add("ClientConfig");
                    dataTable.Columns.Add("settingsName", typeof(string));

                    DataRow drRow = dataTable.NewRow();
                    drRow["settingsName"] = settingsName;            
                    dataTable.Rows.Add(drRow);

                    #endregion

                    using (TzQuery recordset = base.ProcessQuery(query))
                    {
                        eResult = recordset.Result;
                        if (eResult == TzCommandError.None)
                        {
                                // Only the first reply row is read. A reply with no rows makes
                                // Rows[0] throw, which ends as FATAL_ERROR. A DBNull value becomes
                                // an empty string through ToString.
                                value = recordset.DS.Tables["ClientConfig"].Rows[0]["value"].ToString();
                        }
                    }
                }
                return eResult;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.GetCustomClientSettings", e);
                return TzCommandError.FATAL_ERROR;
            }
        }

        /// <summary>
        /// Lists the names of the custom settings stored on the server. The request sends no
        /// parameter table. One name is taken from the settingsName column of each reply row. On
        /// any failure names stays an empty array.
        /// </summary>
        public TzCommandError GetCustomClientSettingsNames(out string[] names)
        {
            names = new string[0];
            try
            {
                TzCommandError eResult = TzCommandError.None;
                using (TzQuery query = new TzQuery(this, (TzCommand)819))
                {
                    using (TzQuery recordset = base.ProcessQuery(query))
                    {
                        eResult = recordset.Result;
                        if (eResult == TzCommandError.None)
                        {
                            List<string> Names = new List<string>();
                            foreach (DataRow drRow in recordset.DS.Tables["ClientConfig"].Rows)
                            {
                                Names.Add(drRow["settingsName"].ToString());
                            }
                            names = Names.ToArray();
                        }
                    }
                }
                return eResult;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.GetCustomClientSettingsNames", e);
                return TzCommandError.FATAL_ERROR;
            }
        }

        /// <summary>
        /// Stores a setting's name and value as one ClientConfig row and returns the server's
        /// result code. Nothing is read from the reply.
        /// </summary>
        public TzCommandError SaveCustomClientSettings(string settingsName, string value)
        {
            try
            {
                TzCommandError eResult = TzCommandError.None;
                using (TzQuery query = new TzQuery(this, (TzCommand)820))
                {
                    #region build query

                    DataTable dataTable = query.DS.Tables.Add("ClientConfig");
                    dataTable.Columns.Add("settingsName", typeof(string));
                    dataTable.Columns.Add("value", typeof(string));

                    DataRow drRow = dataTable.NewRow();
                    drRow["settingsName"] = settingsName;
                    drRow["value"] = value;
                    dataTable.Rows.Add(drRow);

                    #endregion

                    using (TzQuery recordset = base.ProcessQuery(query))
                    {
                        eResult = recordset.Result;
                    }
                }
                return eResult;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.SaveCustomClientSettings", e);
                return TzCommandError.FATAL_ERROR;
            }
        }

        /// <summary>
        /// Removes a stored setting by name. This method sends through this.Query and returns its
        /// code directly, without opening the reply itself.
        /// </summary>
        public TzCommandError DeleteCustomClientSettings(string settingsName)
        {
            try
            {
                using (TzQuery query = new TzQuery(this, (TzCommand)822))
                {
                    DataTable dataTable = query.DS.Tables.Add("ClientConfig");
                    dataTable.Columns.Add("settingsName", typeof(string));

                    DataRow drRow0 = dataTable.NewRow();
                    drRow0["settingsName"] = settingsName;
                    dataTable.Rows.Add(drRow0);

                    return this.Query(query);
                }
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.SaveCustomClientSettings", e);
                return TzCommandError.FATAL_ERROR;
            }
        }

        /// <summary>
        /// Links a bank transaction to an entry and returns true only when the server answers None.
        /// There is no try block, so exceptions reach the code that awaits the task.
        /// </summary>
        public async Task<bool> LinkBankTransaction(string entryID, Guid transactionFID)
        {
            using (TzQuery query = new TzQuery(this, TzCommand.AccountingBankReconciliationLinkTransaction))
            {
                DataTable dataTable = query.DS.Tables.Add("BankLink");
                dataTable.Columns.Add("transactionFID", typeof(Guid));
                dataTable.Columns.Add("entryID", typeof(string));

                // The values are added by position and must follow the column order:
                // transactionFID first, then entryID.
                dataTable.Rows.Add(new object[] { transactionFID, entryID});

                var r = await QueryAsync(query);
                return r == TzCommandError.None;
            }
        }

        /// <summary>
        /// Sends a local file to the server as the document of a transaction and an invoice, with
        /// withReplace set to true in the request. On success doc is filled only when the reply's
        /// Document table has exactly one row. Otherwise doc stays null while None is still
        /// returned.
        /// </summary>
        public TzCommandError LinkDocument(Guid transactionID, Guid invoiceID, string fileName, out Document doc)
        {
            doc = null;
            try
            {

                bool withReplace = true;
                using (TzQuery query = new TzQuery(this, (TzCommand)7152))
                {
                    DataTable dataTable = new DataTable("Transaction");
                    dataTable.Columns.Add("transactionID", typeof(Guid));
                    dataTable.Columns.Add("invoiceID", typeof(Guid));
                    dataTable.Columns.Add("withReplace", typeof(bool));

                    DataRow drRow = dataTable.NewRow();
                    dataTable.Rows.Add(drRow);

                    drRow["transactionID"] = transactionID;
                    drRow["invoiceID"] = invoiceID;
                    drRow["withReplace"] = withReplace;
                    query.DS.Tables.Add(dataTable);

                    string fullZipPath;

                    // Each call zips into a fresh temporary file. The zip is attached under the
                    // name documentFile, which is the same attachment name the download methods
                    // read.
                    fullZipPath = TzTypesSettings.GetTempFileName();
                    TzUtils.ZipFile(EnumFilesToZipRule.OnlyFile, fileName, fullZipPath);

                    TzQueryAttachment tqa = new TzQueryAttachment("documentFile", fullZipPath, false);
                    tqa.removable = true;

                    query.Attachments.Add(tqa);

                    withReplace = false;

                    using (TzQuery recordset = ProcessQuery(query))
                    {
                        if (recordset.Result != TzCommandError.None)
                        {
                            return recordset.Result;
                        }
                        dataTable = recordset.DS.Tables["Document"];
                        if (dataTable != null && dataTable.Rows.Count == 1)
                        {
                            DataRow documentDr = dataTable.Rows[0];
                            fileName = documentDr["fileName"].ToString();
                            DateTime modifyDate = (DateTime)documentDr["modifyDate"];
                            // The fileSettings column becomes Document.Id.
                            // DownloadDocument(Document) and DeleteDocument(Document) later send
                            // this value back to the server as fileSettings.
                            string id = (string)documentDr["fileSettings"];

                            doc = new Document() { FileName = fileName, ModifyDate = modifyDate, Id = id };
                        }
                        return TzCommandError.None;
                    }
                }
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.LoadFrTree", e);
                return TzCommandError.FATAL_ERROR;
            }
        }

        /// <summary>
        /// Uploads a local file as a transaction document and returns the Document the server
        /// records for it. As in LinkDocument, doc is set only when exactly one reply row comes
        /// back. A missing table or any other row count leaves doc null while None is returned.
        /// </summary>
        public TzCommandError UploadTransactionDocument(string fileName, out Document doc)
        {
            doc = null;
            try
            {

                using (TzQuery query = new TzQuery(this, TzCommand.AccountingUploadTransactionDocument))
                {
                    DataTable dataTable = new DataTable("Transaction");
                    dataTable.Columns.Add("fileName", typeof(string));

                    DataRow drRow = dataTable.NewRow();
                    dataTable.Rows.Add(drRow);

                    // Only the bare name is sent, and the full path is used only for zipping. For
                    // example, C:\in\a.pdf is sent as a.pdf.
                    drRow["fileName"] = Path.GetFileName(fileName);
                    query.DS.Tables.Add(dataTable);

                    string fullZipPath = TzTypesSettings.GetTempFileName();
                    TzUtils.ZipFile(EnumFilesToZipRule.OnlyFile, fileName, fullZipPath);

                    TzQueryAttachment tqa = new TzQueryAttachment("documentFile", fullZipPath, false);
                    tqa.removable = true;

                    query.Attachments.Add(tqa);

                    using (TzQuery recordset = ProcessQuery(query))
                    {
                        if (recordset.Result != TzCommandError.None)
                        {
                            return recordset.Result;
                        }
                        // The answer comes back in a table named Transaction, the same name the
                        // request used.
                        dataTable = recordset.DS.Tables["Transaction"];
                        if (dataTable != null && dataTable.Rows.Count == 1)
                        {
                            DataRow documentDr = dataTable.Rows[0];
                            fileName = documentDr["fileName"].ToString();
                            DateTime modifyDate = (DateTime)documentDr["modifyDate"];
                            string id = (string)documentDr["fileSettings"];

                            doc = new Document() { FileName = fileName, ModifyDate = modifyDate, Id = id };
                        }
                        return TzCommandError.None;
                    }
                }
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.LoadFrTree", e);
                return TzCommandError.FATAL_ERROR;
            }
        }

        /// <summary>
        /// Lists transaction documents for the current client and fiscal year, optionally only
        /// those not linked yet. Each Transaction reply row becomes one Document. If a row cannot
        /// be read, for example because modifyDate is not a DateTime, the exception ends as
        /// FATAL_ERROR. documents then keeps the entries added before that row.
        /// </summary>
        public TzCommandError GetTransactionDocuments(bool onlyNotLinked, out IList<Document> documents)
        {
            documents = new List<Document>();
            try
            {
                TzCommandError eResult = TzCommandError.None;
                using (TzQuery query = new TzQuery(this, TzCommand.AccountingGetTransactionDocuments))
                {
                    #region build query

                    DataTable dataTable = query.DS.Tables.Add("Settings");
                    dataTable.Columns.Add("onlyNotLinked", typeof(bool));
                    dataTable.Columns.Add("clientName", typeof(string));
                    dataTable.Columns.Add("fiscalYearName", typeof(string));
                    dataTable.Columns.Add("fileSettings", typeof(string));
                    dataTable.Columns.Add("showAll", typeof(bool));

                    DataRow drRow = dataTable.NewRow();
                    dataTable.Rows.Add(drRow);

                    drRow["clientName"] = Client.Name;
                    // showAll is always sent as false and fileSettings as empty. Only
                    // onlyNotLinked and the current client and fiscal year names vary between
                    // calls.
                    drRow["showAll"] = false;
                    drRow["fileSettings"] = string.Empty;
                    drRow["onlyNotLinked"] = onlyNotLinked;
                    drRow["fiscalYearName"] = FiscalYear.Name;

                    #endregion

                    using (TzQuery recordset = base.ProcessQuery(query))
                    {
                        eResult = recordset.Result;
                        if (eResult == TzCommandError.None)
                        {
                            foreach(DataRow dataRow in recordset.DS.Tables["Transaction"].Rows) 
                            {
                                string fileName = dataRow["fileName"].ToString();
                                DateTime modifyDate = (DateTime)dataRow["modifyDate"];
                                string id = (string)dataRow["fileSettings"];

                                Document document = new Document() { FileName = fileName, ModifyDate = modifyDate, Id = id };
                                documents.Add(document);
                            }                            
                        }
                    }
                }
                return eResult;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.LoadFrTree", e);
                return TzCommandError.FATAL_ERROR;
            }
        }

        /// <summary>
        /// Uploads a local file as an invoice document for the given person role, sending the role
        /// as its integer value. Unlike the transaction upload, the first reply row is read without
        /// a count check. A missing Invoice table or an empty one throws and is returned as
        /// FATAL_ERROR.
        /// </summary>
        public TzCommandError UploadInvoiceDocument(TzPersonRole personRole, string fileName, out Document doc)
        {
            doc = null;
            try
            {

                using (TzQuery query = new TzQuery(this, (TzCommand)7170))
                {
                    DataTable dataTable = new DataTable("Invoice");
                    dataTable.Columns.Add("personRoleFID", typeof(int));
                    dataTable.Columns.Add("fileName", typeof(string));

                    DataRow drRow = dataTable.NewRow();
                    dataTable.Rows.Add(drRow);

                    drRow["personRoleFID"] = (int)personRole;
                    drRow["fileName"] = Path.GetFileName(fileName);
                    query.DS.Tables.Add(dataTable);

                    string fullZipPath = TzTypesSettings.GetTempFileName();
                    TzUtils.ZipFile(EnumFilesToZipRule.OnlyFile, fileName, fullZipPath);

                    TzQueryAttachment tqa = new TzQueryAttachment("documentFile", fullZipPath, false);
                    tqa.removable = true;

                    query.Attachments.Add(tqa);

                    using (TzQuery recordset = ProcessQuery(query))
                    {
                        if (recordset.Result != TzCommandError.None)
                        {
                            return recordset.Result;
                        }
                        dataTable = recordset.DS.Tables["Invoice"];
                        DataRow documentDr = dataTable.Rows[0];
                        fileName = documentDr["fileName"].ToString();
                        DateTime modifyDate = (DateTime)documentDr["modifyDate"];
                        string id = (string)documentDr["fileSettings"];

                        doc = new Document() { FileName = fileName, ModifyDate = modifyDate, Id = id };
                        return TzCommandError.None;
                    }
                }
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.LoadFrTree", e);
                return TzCommandError.FATAL_ERROR;
            }
        }

        /// <summary>
        /// Lists invoice documents of one person role for the current client, optionally only those
        /// not linked yet. Unlike GetTransactionDocuments, the request carries no fiscal year name.
        /// Each Invoice reply row becomes one Document, read in the same way.
        /// </summary>
        public TzCommandError GetInvoiceDocuments(TzPersonRole personRole, bool onlyNotLinked, out IList<Document> documents)
        {
            documents = new List<Document>();
            try
            {
                TzCommandError eResult = TzCommandError.None;
                using (TzQuery query = new TzQuery(this, TzCommand.AccountingGetInvoicesDocuments))
                {
                    #region build query

                    DataTable dataTable = query.DS.Tables.Add("Settings");
                    dataTable.Columns.Add("personRole", typeof(int));
                    dataTable.Columns.Add("onlyNotLinked", typeof(bool));
                    dataTable.Columns.Add("clientName", typeof(string));
                    dataTable.Columns.Add("fileSettings", typeof(string));
                    dataTable.Columns.Add("showAll", typeof(bool));

                    DataRow drRow = dataTable.NewRow();
                    dataTable.Rows.Add(drRow);

                    drRow["clientName"] = Client.Name;
                    drRow["showAll"] = false;
                    drRow["fileSettings"] = string.Empty;
                    drRow["personRole"] = (int)personRole;
                    drRow["onlyNotLinked"] = onlyNotLinked;

                    #endregion

                    using (TzQuery recordset = base.ProcessQuery(query))
                    {
                        eResult = recordset.Result;
                        if (eResult == TzCommandError.None)
                        {
                            foreach (DataRow dataRow in recordset.DS.Tables["Invoice"].Rows)
                            {
                                string fileName = dataRow["fileName"].ToString();
                                DateTime modifyDate = (DateTime)dataRow["modifyDate"];
                                string id = (string)dataRow["fileSettings"];

                                Document document = new Document() { FileName = fileName, ModifyDate = modifyDate, Id = id };
                                documents.Add(document);
                            }
                        }
                    }
                }
                return eResult;
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.LoadFrTree", e);
                return TzCommandError.FATAL_ERROR;
            }
        }

        /// <summary>
        /// Asks the server to delete the document of a transaction and returns its result code. The
        /// same Guid fills both the transactionID and invoiceID columns. There is no try block, so
        /// exceptions reach the caller.
        /// </summary>
        public TzCommandError DeleteDocument(Guid transactionID)
        {
            using (TzQuery query = new TzQuery(this, TzCommand.AccountingDeleteInvoiceDocument))
            {
                DataTable dataTable = new DataTable("Transaction");
                dataTable.Columns.Add("transactionID", typeof(Guid));
                dataTable.Columns.Add("invoiceID", typeof(Guid));

                DataRow drRow = dataTable.NewRow();
                dataTable.Rows.Add(drRow);

                drRow["transactionID"] = transactionID;
                drRow["invoiceID"] = transactionID;
                query.DS.Tables.Add(dataTable);

                using (TzQuery recordset = ProcessQuery(query))
                {
                    return recordset.Result;
                }
            }
        }

        /// <summary>
        /// Downloads the document of a transaction and unzips it into a new temporary file, whose
        /// path is returned in fileName. The same Guid fills both id columns. There is no try
        /// block, so exceptions reach the caller. On a server error fileName stays null.
        /// </summary>
        public TzCommandError DownloadDocument(Guid transactionID, out string fileName)
        {
            fileName = null;
            using (TzQuery query = new TzQuery(this, TzCommand.AccountingDownloadDocument))
            {
                DataTable dataTable = new DataTable("Transaction");
                dataTable.Columns.Add("transactionID", typeof(Guid));
                dataTable.Columns.Add("invoiceID", typeof(Guid));

                DataRow drRow = dataTable.NewRow();
                dataTable.Rows.Add(drRow);

                drRow["transactionID"] = transactionID;
                drRow["invoiceID"] = transactionID;
                query.DS.Tables.Add(dataTable);

                using (TzQuery recordset = ProcessQuery(query))
                {
                    if (recordset.Result != TzCommandError.None)
                    {
                        return recordset.Result;
                    }
                    TzQueryAttachment attachment = recordset.Attachments["documentFile"];

                    // The target name is a new GUID plus the extension of the archive's first root
                    // entry. For example, a first entry named scan.pdf gives a temporary file
                    // named after a fresh GUID with .pdf at the end.
                    var fileNames = TzUtils.GetRootEntryNames(attachment.filePath);

                    string tempFolder = TzTypesSettings.GetTempFileFullPath(Guid.NewGuid().ToString() + Path.GetExtension(fileNames[0]), true);

                    fileName = TzUtils.UnZipFile(attachment.filePath, tempFolder, true);
                    // The received attachment is removed once its content has been unzipped.
                    attachment.Remove();
                    return TzCommandError.None;
                }
            }
        }

        /// <summary>
        /// Downloads a document identified by Document.Id, the fileSettings value returned by the
        /// upload and list methods, together with the current client name. The attachment is
        /// unzipped into a temporary file named after a new GUID with the first root entry's
        /// extension, and its path is returned. Exceptions end as FATAL_ERROR, and fileName stays
        /// null on every failure.
        /// </summary>
        public TzCommandError DownloadDocument(Document document, out string fileName)
        {
            fileName = null;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.AccountingDownloadDocumentFile))
                {
                    DataTable dataTable = new DataTable("FileSettings");
                    dataTable.Columns.Add("fileSettings", typeof(string));
                    dataTable.Columns.Add("clientName", typeof(string));

                    DataRow drRow = dataTable.NewRow();
                    dataTable.Rows.Add(drRow);

                    drRow["fileSettings"] = document.Id;
                    drRow["clientName"] = Client.Name;
                    query.DS.Tables.Add(dataTable);

                    using (TzQuery recordset = ProcessQuery(query))
                    {
                        if (recordset.Result != TzCommandError.None)
                        {
                            return recordset.Result;
                        }
                        TzQueryAttachment attachment = recordset.Attachments["documentFile"];

                        var fileNames = TzUtils.GetRootEntryNames(attachment.filePath);

                        string tempFolder = TzTypesSettings.GetTempFileFullPath(Guid.NewGuid().ToString() + Path.GetExtension(fileNames[0]), true);

                        fileName = TzUtils.UnZipFile(attachment.filePath, tempFolder, true);
                        attachment.Remove();
                        return TzCommandError.None;
                    }
                }
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.DownloadDocument", e);
                return TzCommandError.FATAL_ERROR;
            }
        }

        /// <summary>
        /// Deletes the converted document identified by Document.Id for the current client and
        /// returns the server's result code. Exceptions end as FATAL_ERROR.
        /// </summary>
        public TzCommandError DeleteDocument(Document document)
        {

            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.AccountingDeleteInvoiceConvertedDocument))
                {
                    DataTable dataTable = new DataTable("FileSettings");
                    dataTable.Columns.Add("fileSettings", typeof(string));
                    dataTable.Columns.Add("clientName", typeof(string));

                    DataRow drRow = dataTable.NewRow();
                    dataTable.Rows.Add(drRow);

                    drRow["fileSettings"] = document.Id;
                    drRow["clientName"] = Client.Name;
                    query.DS.Tables.Add(dataTable);

                    using (TzQuery recordset = ProcessQuery(query))
                    {
                        return recordset.Result;
                    }
                }
            }
            catch (Exception e)
            {
                OnExceptionCatched("TzClientManager.DownloadDocument", e);
                return TzCommandError.FATAL_ERROR;
            }
        }
    }
}
