/*
 * Creates a new client database from the current client, a template client, supplied XML or just a
 * bare Client row. bllNewClient reads its input from ds_in and first saves the open client's
 * settings. It then builds a dump DataSet and rewrites the Client, FiscalYear, Period, numbering,
 * account, network and VAT rows to fit the new fiscal period. Last, it imports that set into the
 * chosen server instance through ImportClient. NewDatabase finds a free database name on a server,
 * creates the database, registers it in the instance settings, activates it and opens SQL on it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using TelbeNix;
using IxtaVik;

namespace JalraRex
{
    #region TzNetClient

    /// <summary>
    ///  TzNetClient : client side object
    /// </summary>
    public partial class TzNetClient : INetClient, IDisposable, IQueryManager, IDBInfo, IObbenixInstanceQueryManager, IDBQueryManager, IDBInfoProvider, IErrorManager
    {
        /// <summary>
        /// Returns ceNo_Errors on success or the first error code met. A NewClient row in ds_in
        /// selects the template path, with code, name, period, clone flag, XML and target instance.
        /// Without such a row, the Client table of ds_in is copied as is.
        /// </summary>
        internal TzCommandError bllNewClient()
        {
            DataSet ds_from = this.ds_in;
            DataTable TZ_OneClient;
            TzCommandError err;
            TzDataTable newClientTable = new TzDataTable(TzTable.NewClient, ds_from);

            // These defaults hold only when no NewClient row exists: an empty template GUID, the
            // current calendar year as the period, and no clone or XML data.
            Guid tmplGuid = Guid.Empty;
            int tmplFiscalYearID = -1;
            String clientCode = "";
            String clientName = "New Client";
            DateTime fiscalPeriodFrom = new DateTime(DateTime.Now.Year, 1, 1);
            DateTime fiscalPeriodTo = new DateTime(DateTime.Now.Year, 12, 31);
            // The fiscal year name is one year, or "N/N+1" when the period crosses a year
            // boundary, so a period over two years is named with both years.
            String fiscalYearName = fiscalPeriodFrom.Year != fiscalPeriodTo.Year ? fiscalPeriodFrom.Year + "/" + fiscalPeriodTo.Year : fiscalPeriodFrom.Year.ToString();
            Boolean clone = false;
            String dataXML = null;
            String instance = null;

            if (newClientTable.Rows.Count > 0)
            {
                // генерація копії з шаблону 
                err = TzDataManager.CheckInputValues(this, TzTable.NewClient, 1, TzFilter.EmptyFilter | TzTemplateClientFilter.clientCode | TzTemplateClientFilter.clientName | TzTemplateClientFilter.tmplGUID
                    | TzTemplateClientFilter.fiscalPeriodFrom | TzTemplateClientFilter.fiscalPeriodTo | TzTemplateClientFilter.clone | TzTemplateClientFilter.dataXML | TzTemplateClientFilter.instance);
                if (err != TzCommandError.ceNo_Errors)
                    return err;

                TzDataRow row = newClientTable.Rows[0];
                tmplGuid = row[TzTemplateClientFilter.tmplGUID].GuidValue;
                // The template's fiscal year ID is set only by the clone branch, which looks up
                // the latest fiscal year of the template client.
                tmplFiscalYearID = -1;
                clientCode = row[TzTemplateClientFilter.clientCode].StringTrimValue;
                clientName = row[TzTemplateClientFilter.clientName].StringTrimValue;
                fiscalPeriodFrom = row[TzTemplateClientFilter.fiscalPeriodFrom].DateValue;
                fiscalPeriodTo = row[TzTemplateClientFilter.fiscalPeriodTo].DateValue;
                fiscalYearName = fiscalPeriodFrom.Year != fiscalPeriodTo.Year ? fiscalPeriodFrom.Year + "/" + fiscalPeriodTo.Year : fiscalPeriodFrom.Year.ToString();
                clone = row[TzTemplateClientFilter.clone].BooleanValue;
                dataXML = row[TzTemplateClientFilter.dataXML].StringValue;
                instance = row[TzTemplateClientFilter.instance].StringValue;

                // підготовка таблиці для запросу 
                TzDataRow row1 = new TzDataRow(TzTable.Client);
                row1[TzClientFilter.clientCode].Value = clientCode;
                row1[TzClientFilter.clientName].Value = clientName;
                TZ_OneClient = row1.ExportToDataTable();
            }
            else
            {
                // Here ds_in must hold exactly one Client row with code and name, and that table
                // is copied whole.
                err = TzDataManager.CheckInputValues(this, TzTable.Client, 1, TzFilter.EmptyFilter | TzClientFilter.clientCode | TzClientFilter.clientName);
                if (err != TzCommandError.ceNo_Errors)
                    return err;

                // клонування клієнта
                TZ_OneClient = ds_from.Tables["Client"].Copy();
            }
            // With no client open, cloning is refused and the data comes from XML or from the bare
            // Client row.
            if (this.ClientGUID == Guid.Empty)
                clone = false; // будь-які спроби клонування відхиляються при закритому клієнтові 
            else
            {
                // A session is opened on the open client so that its settings are saved and its
                // temporary view table is dropped before any export reads from it. DoneSQL closes
                // the session again.
                err = sqlHelper.InitSQL(null, null, true, true, false, false, true, null, true, false, null, false, null, true);
                if (err != TzCommandError.ceNo_Errors)
                    return err;

                // збереження внутрішніх налаштувань клієнта
                err = SaveClientConfig();
                if (err != TzCommandError.ceNo_Errors)
                    return err;

                // знищення таблиці тимчасового перегляду
                err = sqlHelper.DBM.dbCheckAndDeleteTable(TzDBDataViewManager.GetTempTableName(this));
                if (err != TzCommandError.ceNo_Errors)
                    return err;

                err = sqlHelper.DoneSQL(err, false);
                if (err != TzCommandError.ceNo_Errors)
                    return err;
            }
            // The flag passed to CreateDS is the inverse of clone. The DataSet is disposed when
            // this block ends, which is after ImportClient has run.
            using (DataSet newClientDataSet = TzTypesSettings.CreateDS(!clone))
            {
                var exportSettings = new TzExportSettings();

                exportSettings.ExportKind = TzExportKind.Dump;

                exportSettings.SystemDataState = IxtaVik.Shared.CheckState.Checked;
                // This list of tables is the export filter for the clone branch, the set kept from
                // XML and the import filter, so a table left out of it is not carried into the new
                // client.
                exportSettings.TableFilter = TzFilter.EmptyFilter | TzTable.CurClass | TzTable.CurClosing | TzTable.Client | TzTable.FiscalYear | TzTable.Period | TzTable.NetEnvironment | TzTable.SysCompany
                    | TzTable.TurnOver | TzTable.Account | TzTable.Department | TzTable.AccountStatement | TzTable.VATPeriod | TzTable.NumRange
                    | TzTable.User | TzTable.UserGroup | TzTable.VATGroup | TzTable.VATGroupDetail | TzTable.VATPeriodGroup | TzTable.VATPeriodFRN
                    | TzTable.SumCode | TzTable.Classifier | TzTable.ClassifierDetail | TzTable.CurRateList | TzTable.CurrencyExchRate
                    | TzTable.BankAccount | TzTable.ProductGroup | TzTable.Book | TzTable.Dim | TzTable.DimActValues
                    | TzTable.SysTAccount | TzTable.DimStructure | TzTable.DimDependance | TzTable.AccDimDependant
                    | TzTable.VoucherClass | TzTable.UserGroupsUsers | TzTable.Language | TzTable.Trans | TzTable.ExtendedSysCompany
                    | TzTable.JournalType | TzTable.EANCode | TzTable.EANWarehouse | TzTable.InvWarehouse | TzTable.CustomRate;
                Boolean done = false;
                TzImportSettings import_settings;

                if (clone)
                {
                    // ЗАПРОСИТИ ПЕРЕЛІК ФІСКАЛЬНИХ ПЕРІОДІВ З ІДЕНТИФІКАТОРАМИ ЦІЛЬОВОЇ БД 
                    int targetClientID = -1;
                    // If no template GUID is given, the source is the current database and
                    // targetClientID stays -1. If one is given, FindDB returns that client's
                    // database and its client ID.
                    DradeRen targetDB = sqlHelper.DB;
                    if (tmplGuid != Guid.Empty)
                        targetDB = sqlHelper.FindDB(tmplGuid, out targetClientID);
                    err = sqlHelper.InitSQL(targetDB, null, true, false, false, false, true, null, true, true, null, false, null, true);
                    if (err != TzCommandError.ceNo_Errors)
                        return err;

                    var dbm = sqlHelper.DBM;
                    dbm.Table = TzTable.FiscalYear;
                    // Only fiscal year IDs of the source client are read, newest fromDate first.
                    // Row 0 is then the latest fiscal year. If none is found, tmplFiscalYearID
                    // stays -1.
                    dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.ID;
                    dbm.Criteria.Add(TzFiscalYearFilter.clientID, TzSQLOperator.EQUAL, targetClientID, true);
                    dbm.Order.Add(TzFiscalYearFilter.fromDate, SortOrder.Desc);
                    TzDataTable fyTable = null;
                    err = dbm.dbSelect(out fyTable);
                    if (err != TzCommandError.ceNo_Errors)
                        return err;
                    if (fyTable.Rows.Count > 0)
                        tmplFiscalYearID = fyTable.Rows[0].ID;

                    // The export runs without validation and for the source client and fiscal year
                    // found above. Its error is passed into DoneSQL, so the session is closed
                    // either way and the first error is returned.
                    err = new TzDataManager(this, false) { withValidation = false, clientID = targetClientID, fiscalYearID = tmplFiscalYearID }.Export(exportSettings, newClientDataSet);
                    err = sqlHelper.DoneSQL(err, false);
                    if (err != TzCommandError.ceNo_Errors)
                        return err;
                    done = true;
                }
                else if (!String.IsNullOrEmpty(dataXML))
                {
                    // The XML is read into the prepared DataSet.
                    using (StringReader file = new StringReader(dataXML))
                        TzXmlReader.ReadXml(newClientDataSet, file);
                    // XOR keeps the bits set in only one of the two filters, so a table in the
                    // full list but outside the export filter is removed from the loaded set.
                    foreach (TzTable tbl in (TzTableProvider.Instance.AllTableFilter ^ exportSettings.TableFilter))
                    {
                        TzTableInfo info = TzTableProvider.Instance[tbl];
                        if (newClientDataSet.Tables.Contains(info.TableName))
                            newClientDataSet.Tables.Remove(info.TableName);
                    }
                    done = true;
                }
                else
                {
                    // On the plain path no rows are rewritten: the Client table of the DataSet is
                    // swapped for the one built above and the set goes straight to import.
                    done = false;
                    newClientDataSet.Tables.Remove("Client");
                    if (TZ_OneClient != null)
                        newClientDataSet.Tables.Add(TZ_OneClient);
                }

                if (done)
                {
                    // завантаження в БД
                    DataTable table = null;
                    string table_name = TzTableProvider.Instance.GetTableName(TzTable.Client);
                    table = newClientDataSet.Tables[table_name];
                    // The first Client row serves as the pattern. Its identity fields are set to
                    // the new code and name, while paths, registration, credentials, dates and
                    // version are reset. It is then written back as the only row.
                    var new_row = new TzDataRow(table.Rows[0]);
                    new_row[TzClientFilter.clientCode].Value = clientCode;
                    new_row[TzClientFilter.clientName].Value = clientName;
                    new_row[TzClientFilter.serverPath].Value = String.Empty;
                    new_row[TzClientFilter.dataPath].Value = String.Empty;
                    new_row[TzClientFilter.regClientCode].Value = String.Empty;
                    // The chained assignment clears both userName and password.
                    new_row[TzClientFilter.userName].Value = new_row[TzClientFilter.password].Value = String.Empty;
                    new_row[TzClientFilter.registered].Value = TzDataColumn.SqlMinDateTime;
                    new_row[TzClientFilter.modified].Value = TzDataColumn.SqlMinDateTime;
                    new_row[TzClientFilter.stateDate].Value = DateTime.Now;
                    new_row[TzClientFilter.version].Value = TzVersion.MinVersion.ToString();
                    new_row[TzClientFilter.fiscalClosed].Value = false;
                    new_row[TzClientFilter.appVersion].Value = TzUtils.GetFileVersion();
                    new_row[TzClientFilter.lastUsageDate].Value = DateTime.Now;
                    // замінити запис
                    table.Clear();
                    new_row.ExportToDataRow(table);

                    table_name = TzTableProvider.Instance.GetTableName(TzTable.FiscalYear);
                    table = newClientDataSet.Tables[table_name];
                    // Row 0 of FiscalYear is the one kept. It gets the new name and dates, an open
                    // state and no previous year, which is -1.
                    var fy_row = new TzDataRow(table.Rows[0]);
                    fy_row[TzFiscalYearFilter.fiscalYear].Value = fiscalYearName;
                    fy_row[TzFiscalYearFilter.fromDate].Value = fiscalPeriodFrom.Date;
                    fy_row[TzFiscalYearFilter.toDate].Value = fiscalPeriodTo.Date;
                    fy_row[TzFiscalYearFilter.fVATBeginDate].Value = fiscalPeriodFrom.Date;
                    fy_row[TzFiscalYearFilter.fVATEndDate].Value = fiscalPeriodTo.Date;
                    fy_row[TzFiscalYearFilter.fClosed].Value = false;
                    fy_row[TzFiscalYearFilter.F_PrevFiscalYear_Id].Value = -1;
                    // видалити всі поля крім першого (шаблонного) рядка
                    var fiscal_year_ids = new HashSet<int>();
                    // The IDs of every fiscal year row after the first are collected before Clear,
                    // so numbering ranges tied to the dropped years can be left out below.
                    for (int i = 1; i < table.Rows.Count; i++)
                        fiscal_year_ids.Add((int)table.Rows[i]["fiscalYearID"]);
                    // замінити запис
                    table.Clear();
                    fy_row.ExportToDataRow(table);

                    table_name = TzTableProvider.Instance.GetTableName(TzTable.Period);
                    table = newClientDataSet.Tables[table_name];
                    // відкоригувати дати у періодах
                    DataRow[] row_list = table.Select("", "dateFrom ASC"); // чомусь це не вказано у прикладі https://docs.microsoft.com/ru-ru/dotnet/api/system.data.datatable.select?view=dotnet-plat-ext-5.0#System_Data_DataTable_Select_System_String_System_String_ === "Визначає порядок, у якому повертаються рядки у масиві"
                    var newTable = new TzDataTable(TzTable.Period);
                    for (int i = 0; i < row_list.Length; i++)
                    {
                        TzDataRow row = new TzDataRow(row_list[i]);
                        newTable.Rows.Add(row);
                        if (i > 0)
                        {
                            // Each earlier period ends one day before the current one starts. For
                            // example, periods starting on day 1 of months A and B give the first
                            // one an end on the last day of month A, which leaves no gaps or
                            // overlaps.
                            TzDataCell dt_cell = newTable.Rows[i - 1][TzVATPeriodFrnFilter.dateTo];
                            dt_cell.Value = row[TzVATPeriodFilter.dateFrom].DateValue.AddDays(-1);
                        }
                    }
                    // видалити нові рядки і усунути перетинання
                    var removedKeys = new HashSet<int>();
                    table.Clear();
                    foreach (TzDataRow row in newTable.Rows)
                    {
                        DateTime dateFrom = row[TzVATPeriodFilter.dateFrom].DateValue;
                        DateTime dateTo = row[TzVATPeriodFrnFilter.dateTo].DateValue;
                        // A period is kept if it overlaps the new fiscal range: the range starts
                        // inside it, covers it, or ends inside it. Every other period's ID goes
                        // into removedKeys for the VAT cleanup below.
                        if ((fiscalPeriodFrom >= dateFrom && fiscalPeriodFrom <= dateTo)
                            || (fiscalPeriodFrom <= dateFrom && fiscalPeriodTo >= dateTo)
                            || (fiscalPeriodTo >= dateFrom && fiscalPeriodTo <= dateTo))
                        {
                            // змістити дату першого періода
                            if (table.Rows.Count == 0 && fiscalPeriodFrom < dateFrom)
                                row[TzVATPeriodFilter.dateFrom].Value = fiscalPeriodFrom;
                            // замінити запис
                            row.ExportToDataRow(table);
                        }
                        else
                            removedKeys.Add(row.ID);
                    }
                    // нуль рядків - то змістити дату першого періода
                    if (table.Rows.Count == 0 && newTable.Rows.Count > 0)
                    {
                        TzDataRow row = newTable.Rows[0];
                        row[TzVATPeriodFilter.dateFrom].Value = fiscalPeriodFrom;
                        row.ExportToDataRow(table);
                    }


                    table_name = TzTableProvider.Instance.GetTableName(TzTable.NumRange);
                    DataTable prev_num_ranges = newClientDataSet.Tables[table_name];
                    {
                        var new_num_ranges = new TzDataTable(prev_num_ranges);
                        prev_num_ranges.Clear();
                        // видалити рядки з видалених фіскальних періодів
                        foreach (TzDataRow row in new_num_ranges)
                        {
                            // Ranges of fiscal years dropped above are skipped. Each kept range
                            // restarts its counter at its valueFrom.
                            if (!fiscal_year_ids.Contains(row[TzNumRangeFilter.F_FiscalYear_Id].IntValue))
                            {
                                // поточне значення таке саме як значення "від"
                                row[TzNumRangeFilter.nextValue].Value = row[TzNumRangeFilter.valueFrom].Value;
                                row.ExportToDataRow(prev_num_ranges);
                            }
                        }


                        table_name = TzTableProvider.Instance.GetTableName(TzTable.Account);
                        table = newClientDataSet.Tables[table_name];
                        // на клоні видалити кількості
                        if (table != null)
                        {
                            // The Account rows are copied, the table is cleared, and each row is
                            // written back with both quantity fields set to zero.
                            var new_table = new TzDataTable(table);
                            table.Clear();
                            foreach (TzDataRow row in new_table.Rows)
                            {
                                row[TzAccountFilter.F_AQuantity_Id].Value = 0;
                                row[TzAccountFilter.F_PQuantity_Id].Value = 0;
                                row.ExportToDataRow(table);
                            }
                        }

                        table_name = TzTableProvider.Instance.GetTableName(TzTable.NetEnvironment);
                        table = newClientDataSet.Tables[table_name];
                        if (table != null)
                        {
                            // вибрати рядок поточного користувача
                            DataRow[] rows = table.Select("userFID = " + TZ_CI.UserID);
                            table.Clear();
                            if (rows.Length != 0)
                                table.ImportRow(rows[0]);
                        }
                    }

                    var vatPeriodGroupIds = new HashSet<int>();
                    table_name = TzTableProvider.Instance.GetTableName(TzTable.VATPeriodGroup);
                    DataTable prev_vat_period_groups = newClientDataSet.Tables[table_name];
                    // This step runs only if some periods were removed. The VAT period groups that
                    // point to those periods are dropped and their own IDs are collected.
                    if (prev_vat_period_groups != null && removedKeys.Count > 0)
                    {
                        var new_vat_period_groups = new TzDataTable(prev_vat_period_groups);
                        prev_vat_period_groups.Clear();
                        foreach (TzDataRow row in new_vat_period_groups)
                        {
                            if (removedKeys.Contains(row[TzVATPeriodGroupFilter.F_VATPeriodFRN_Id].IntValue))
                                vatPeriodGroupIds.Add(row.ID);
                            else
                                row.ExportToDataRow(prev_vat_period_groups);
                        }
                    }

                    table_name = TzTableProvider.Instance.GetTableName(TzTable.VATGroupDetail);
                    DataTable prev_vat_group_details = newClientDataSet.Tables[table_name];
                    // The VAT group details of the dropped period groups are removed in turn, so
                    // no detail points to a missing group.
                    if (prev_vat_group_details != null && vatPeriodGroupIds.Count > 0)
                    {
                        var new_vat_group_details = new TzDataTable(prev_vat_group_details);
                        prev_vat_group_details.Clear();
                        foreach (TzDataRow row in new_vat_group_details)
                        {
                            if (!vatPeriodGroupIds.Contains(row[TzVATGroupDetailFilter.F_VATPeriodGroup_Id].IntValue))
                                row.ExportToDataRow(prev_vat_group_details);
                        }
                    }
                }

                // The import uses the same table list as the export. Its dump mode runs with no
                // confirmation and goes on past errors.
                import_settings = new TzImportSettings();
                import_settings.TableFilter = exportSettings.TableFilter;
                import_settings.ImportKind = TzImportKind.Dump;
                import_settings.withConfirmation = false;
                import_settings.ignoreErrors = true;
                // The target comes from the database cache by instance. Failing that, it is made
                // from the instance ID and takes its credentials from the cached server entry.
                DradeRen connDB = sqlHelper.dbCache[instance];
                if (connDB == null)
                {
                    connDB = DradeRen.FromID(instance, false);
                    connDB.GetCredentialsFrom(sqlHelper.serverCache[connDB.Instance]);
                }
                err = ImportClient(newClientDataSet, connDB, import_settings);
                return err;
            }
        }
        /// <summary>
        /// Returns ceNeedMoreRQInfo for a missing login, a failed connect or create, or an
        /// exception; otherwise it returns the result of ActivateDB or InitSQL. The new client's
        /// name and code come from the first Client row of ds.
        /// </summary>
        TzCommandError NewDatabase(TzSQLHelper sqlHelper, DataSet ds, List<string> logins, DradeRen db)
        {
            string err_msg = null;
            // Outside the system login a login name is needed; it is logged and reported before
            // any server work starts.
            if (!IsSysLogin && string.IsNullOrEmpty(Login))
            {
                err = TzCommandError.ceNeedMoreRQInfo;
                err_msg = "Unknown db login. NewDatabase login name required";
                AddErrorMessage(err_msg, null, null);
                TzServer.LogMessage("TzNetClient.NewDatabase", err_msg, TzMessageStatus.msgError);
                return err;
            }

            TzDataRow new_client_row = new TzDataRow(ds.Tables["Client"].Rows[0]);
            string client_db = TzTypesSettings.CreateDbName(
                new_client_row[TzClientFilter.clientName].StringTrimValue, new_client_row[TzClientFilter.clientCode].StringTrimValue);

            List<SqlDatabase> dbs;
            HashSet<string> dbNames;
            // generate new database name, if it doesn't set explicitly
            if (string.IsNullOrEmpty(db.Database))
                db.Database = client_db;
            else
                client_db = db.Database;
            try
            {
                using (var manager = new TzSQLManager())
                {
                    err_msg = manager.Connect(db.Instance, db.SSPI, db.Login, db.Password);
                    if (err_msg != null)
                    {
                        err = TzCommandError.ceNeedMoreRQInfo;
                        return err;
                    }
                    dbs = manager.ListDatabases();
                    // Names are compared without regard to case, so a base of "Base" with "base"
                    // taken on the server counts as used.
                    dbNames = new HashSet<string>(dbs.Select(x => x.Name), StringComparer.OrdinalIgnoreCase);
                    // Index 0 tries the base name, then "#1", "#2" and so on. The first name with
                    // no entry in the instance settings and not on the server is taken, for
                    // example "Base#1" when "Base" exists.
                    for (var index = 0; index < int.MaxValue; index++)
                    {
                        db.Database = string.Format("{0}{1}", client_db, index > 0 ? $"#{index}" : "");
                        if (InstanceSettings.DBSettings[db.ID] == null && !dbNames.Contains(db.Database))
                            break;
                    }
                    var oldDB = sqlHelper.DB;
                    string path_mdf = null;
                    string path_log = null;
                    // If the current database is on this server, the new data and log files are
                    // put in its primary file folder. Otherwise both paths stay null, and the
                    // second argument tells CreateDradeRen that no path is given.
                    if (oldDB != null && dbNames.Contains(oldDB.Database))
                    {
                        var db_stats = dbs.Find(x => x.Name.EqualNoCase(oldDB.Database));
                        var db_path = db_stats.PrimaryFilePath;
                        if (!string.IsNullOrEmpty(db_path))
                        {
                            path_mdf = Path.Combine(db_path, db.Database + ".mdf");
                            path_log = Path.Combine(db_path, db.Database + "_log.mdf");
                        }
                    }
                    err_msg = manager.CreateDradeRen(db.Database, path_mdf == null, true, path_mdf, path_log, false, false);
                    if (err_msg != null)
                    {
                        err = TzCommandError.ceNeedMoreRQInfo;
                        return err;
                    }
                    // The new database is marked as no longer new, cached, added to the instance
                    // settings, and those settings are saved.
                    db.isNew = false;
                    sqlHelper.dbCache.Add(db);
                    manager.Disconnect();
                    InstanceSettings.DBSettings.AddDB(db);
                    ServiceLocator.SettingsProvider.SaveInstanceSettings(InstanceSettings, OnServerSettingsChanged);
                }
            }
            catch (Exception exc)
            {
                err = TzCommandError.ceNeedMoreRQInfo;
                err_msg = exc.Message;
                TzServer.LogMessage("TzNetClient.NewDatabase", err_msg, TzMessageStatus.msgError);
                return err;
            }
            finally
            {
                // The finally block reports every failure message, from connect, from create or
                // from an exception, after any return inside the try.
                if (err_msg != null)
                    AddErrorMessage(err_msg, null, null);
            }

            // The new database is only activated and opened once it exists and is registered. The
            // InitSQL call passes the given logins and asks for login setup only outside the
            // system login.
            err = ActivateDB(db, false, false, false, ds, true);
            if (err != TzCommandError.ceNo_Errors)
                return err;

            err = sqlHelper.InitSQL(db, null, !IsSysLogin, null, false, false, true, null, true, true, null, true, logins, true);
            return err;
        }
    }
    #endregion

}
