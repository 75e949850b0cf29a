/*
 * Moves a client between currencies, imports a client DataSet into a database and exports the
 * current client into a DataSet, returning IxtaVik.TzCommandError codes throughout.
 * SwitchCurrencies reuses one TzDBManager for a chain of selects and updates, and returns at the
 * first step that is not OK. ImportClient first decides whether the target database really is new,
 * prepares or creates it for backups, then hands the DataSet to a TzDataManager. It rolls back a
 * database it created itself when any later step fails. ExportClient configures a TzDataManager
 * from the export settings and lets it fill the DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace JalraRex
{
    /// <summary>
    /// Предоставляет интерефейс к глобальному ключу к серверу.
    /// </summary>
    public partial class TzNetClient : IxtaVik.INetClient
    {
        /// <summary>
        /// When the previous and new ids are equal, nothing is read or written and OK is returned.
        /// Otherwise, in order: the new currency's row is loaded and must be unique, the change is
        /// checked, accounts are moved to the new currency, every currency of the client is
        /// rescaled against the new one, and the default currency in CommonData is switched.
        /// </summary>
        internal IxtaVik.TzCommandError SwitchCurrencies(int clientFID, int intPrevCurrencyFID, int intCurrencyFID)
        {
            IxtaVik.TzCommandError result = IxtaVik.TzCommandError.OK;
            if (intPrevCurrencyFID != intCurrencyFID)
            {
                IxtaVik.TzDBManager manager = new IxtaVik.TzDBManager(this, false);
                IxtaVik.TzDataTable dt = null;
                manager.Table = IxtaVik.TzTable.Currency;
                manager.SelFlt = IxtaVik.TzFilter.Empty | IxtaVik.TzCurrencyFilter.BaseCySymbol | IxtaVik.TzCurrencyFilter.BaseCyDigitsAfterDecPoint | IxtaVik.TzCurrencyFilter.cySymbol | IxtaVik.TzCurrencyFilter.cyDigitsAfterDecPoint;
                manager.Criteria.Add(IxtaVik.TzCurrencyFilter.CurrencyFID, IxtaVik.TzSQLOperator.Equal, intCurrencyFID, true);
                result = manager.dbSelect(out dt);
                if (result != IxtaVik.TzCommandError.OK)
                {
                    return result;
                }
                // Zero rows or more than one row for the id both count as "not found".
                if (dt.Rows.Count != 1)
                {
                    return AddErrorMessage(string.Format("Currency not found. intCurrencyFID='{0}'", intCurrencyFID));
                }
                // The check runs only after the currency row has been confirmed, and before any
                // table is written.
                result = CheckCanChangeCurrency(manager, clientFID);
                if (result != IxtaVik.TzCommandError.OK)
                {
                    return result;
                }
                // Repoints every account whose currency is the previous one; the manager is
                // switched from the Currency table to Account for this update.
                manager.Table = IxtaVik.TzTable.Account;
                manager.UpdFlt = IxtaVik.TzFilter.Empty | IxtaVik.TzAccountFilter.CyFID;
                manager.DataRow[IxtaVik.TzAccountFilter.CyFID].Value = intCurrencyFID;
                manager.Criteria.Add(IxtaVik.TzAccountFilter.CyFID, IxtaVik.TzSQLOperator.Equal, intPrevCurrencyFID, true);
                result = manager.dbUpdate();
                if (result != IxtaVik.TzCommandError.OK)
                {
                    return result;
                }
                // The factors are read from the row loaded at the start; the Account update above
                // does not change them.
                decimal newBaseCySymbol = dt.Rows[0][IxtaVik.TzCurrencyFilter.BaseCySymbol].DecimalValue;
                decimal newBaseCyDigits = dt.Rows[0][IxtaVik.TzCurrencyFilter.BaseCyDigitsAfterDecPoint].DecimalValue;
                int newCySymbol = dt.Rows[0][IxtaVik.TzCurrencyFilter.cySymbol].IntValue;
                int newCyDigits = dt.Rows[0][IxtaVik.TzCurrencyFilter.cyDigitsAfterDecPoint].IntValue;
                // A non-positive factor is replaced by 1, so the divisions below never divide by
                // zero and leave values unscaled in that case.
                newBaseCySymbol = (newBaseCySymbol <= decimal.Zero) ? decimal.One : newBaseCySymbol;
                newBaseCyDigits = (newBaseCyDigits <= decimal.Zero) ? decimal.One : newBaseCyDigits;
                IxtaVik.TzDataTable dtCurrencies = null;
                manager.Table = IxtaVik.TzTable.Currency;
                // CurrencyFID is added to the selection here because each row's key is needed
                // below to target its own update.
                manager.SelFlt = IxtaVik.TzFilter.Empty | IxtaVik.TzCurrencyFilter.CurrencyFID | IxtaVik.TzCurrencyFilter.BaseCySymbol | IxtaVik.TzCurrencyFilter.BaseCyDigitsAfterDecPoint | IxtaVik.TzCurrencyFilter.cySymbol | IxtaVik.TzCurrencyFilter.cyDigitsAfterDecPoint;
                manager.Criteria.Add(IxtaVik.TzCurrencyFilter.ClientFID, IxtaVik.TzSQLOperator.Equal, clientFID, true);
                result = manager.dbSelect(out dtCurrencies);
                if (result != IxtaVik.TzCommandError.OK)
                {
                    return result;
                }
                // Each currency's two base factors are divided by the new currency's factors,
                // making the new currency the unit. For example, a new factor of 2.5 turns a
                // stored 5 into 2, and the new currency's own row, if listed and positive, becomes
                // 1.
                foreach (IxtaVik.TzDataRow currencyRow in dtCurrencies.Rows)
                {
                    manager.Table = IxtaVik.TzTable.Currency;
                    manager.UpdFlt = IxtaVik.TzFilter.Empty | IxtaVik.TzCurrencyFilter.BaseCySymbol | IxtaVik.TzCurrencyFilter.BaseCyDigitsAfterDecPoint | IxtaVik.TzCurrencyFilter.cySymbol | IxtaVik.TzCurrencyFilter.cyDigitsAfterDecPoint;
                    manager.DataRow[IxtaVik.TzCurrencyFilter.BaseCySymbol].Value = currencyRow[IxtaVik.TzCurrencyFilter.BaseCySymbol].DecimalValue / newBaseCySymbol;
                    manager.DataRow[IxtaVik.TzCurrencyFilter.BaseCyDigitsAfterDecPoint].Value = currencyRow[IxtaVik.TzCurrencyFilter.BaseCyDigitsAfterDecPoint].DecimalValue / newBaseCyDigits;
                    // The previous currency takes over the new currency's cySymbol and
                    // cyDigitsAfterDecPoint values. The new currency gets -1 in both, and all
                    // other rows keep their own values.
                    if (currencyRow.PKey.IntValue == intPrevCurrencyFID)
                    {
                        manager.DataRow[IxtaVik.TzCurrencyFilter.cySymbol].Value = newCySymbol;
                        manager.DataRow[IxtaVik.TzCurrencyFilter.cyDigitsAfterDecPoint].Value = newCyDigits;
                    }
                    else if (currencyRow.PKey.IntValue == intCurrencyFID)
                    {
                        manager.DataRow[IxtaVik.TzCurrencyFilter.cySymbol].Value = -1;
                        manager.DataRow[IxtaVik.TzCurrencyFilter.cyDigitsAfterDecPoint].Value = -1;
                    }
                    else
                    {
                        manager.DataRow[IxtaVik.TzCurrencyFilter.cySymbol].Value = currencyRow[IxtaVik.TzCurrencyFilter.cySymbol].Value;
                        manager.DataRow[IxtaVik.TzCurrencyFilter.cyDigitsAfterDecPoint].Value = currencyRow[IxtaVik.TzCurrencyFilter.cyDigitsAfterDecPoint].Value;
                    }
                    // The key criterion limits each update to the row being processed.
                    manager.Criteria.Add(IxtaVik.TzCurrencyFilter.CurrencyFID, IxtaVik.TzSQLOperator.Equal, currencyRow.PKey.IntValue, true);
                    result = manager.dbUpdate();
                    if (result != IxtaVik.TzCommandError.OK)
                    {
                        return result;
                    }
                }
                // The default-currency entry changes only where it still points at the previous
                // currency.
                manager.Table = IxtaVik.TzTable.CommonData;
                manager.DataRow[IxtaVik.TzIsDefaultFilter.iisDefaultCyFID].Value = intCurrencyFID;
                manager.UpdFlt = IxtaVik.TzFilter.Empty | IxtaVik.TzIsDefaultFilter.iisDefaultCyFID;
                manager.Criteria.Add(IxtaVik.TzIsDefaultFilter.iisDefaultCyFID, IxtaVik.TzSQLOperator.Equal, intPrevCurrencyFID, true);
                result = manager.dbUpdate();
                if (result != IxtaVik.TzCommandError.OK)
                {
                    return result;
                }
            }
            return IxtaVik.TzCommandError.OK;
        }


        /// <summary>
        /// Импортирует клиента в указанную базу данных
        /// </summary>
        /// <param name="ds">загружаемые данные</param>
        /// <param name="db">база данных, в которую загружается клиент</param>
        /// <param name="settings">модифицирует поведение при импорте клиента</param>
        /// <param name="logins">логины для администраторов при создании новой базы</param>
        /// <returns>код ошибки</returns>
        internal IxtaVik.TzCommandError ImportClient(DataSet ds, IxtaVik.DradeRen db, TelbeNix.TzImportSettings settings, List<string> logins = null)
        {
            // A null db throws before anything is touched; ds and settings are used without a null
            // check.
            if (db == null) throw new ArgumentNullException("db");
            IxtaVik.DradeRen dbNewDB = null;
            try
            {
                // With no logins given, the current login is the only administrator, unless it is
                // the sys login; then the list stays empty.
                if (logins == null)
                {
                    logins = new List<string>();
                    if (!IsSysLogin)
                    {
                        logins.Add(Login);
                    }
                }

                // A db that claims to exist is checked against the server's database list. If its
                // name is missing there, ignoring case, it is treated as new from here on.
                if (!db.IsNew)
                {     // Уточним не создана ли новая база
                    // sys - исключение, т.к. пользователь с таким именем может быть администратором другой базы
                    string serverInfo;
                    string error = null;
                    bool? logsTableExists;
                    List<string> dbs = new List<string>();

                    err = GetSqlDatabases(db, dbs, true, out serverInfo, out _, out logsTableExists, out error);
                    if (err != IxtaVik.TzCommandError.OK)
                    {
                        return err;
                    }

                    var dbsHashSet = new HashSet<string>(dbs, StringComparer.OrdinalIgnoreCase);
                    db.isNew = !dbsHashSet.Contains(db.Database);
                }

                // Only backups prepare the database here; other kinds import into a db as it is.
                if (settings.ImportKind == IxtaVik.TzImportKind.Backup)
                { // Бэкап
                    if (db.IsNew)
                    { // Создаем базу для бэкапа
                        var conn = sqlHelper.DB;
                        // The db is recorded before NewDatabase runs. Any failure from this point,
                        // including NewDatabase itself, makes the finally block delete it again.
                        dbNewDB = db;

                        err = NewDatabase(sqlHelper, ds, logins, db);
                        if (err != IxtaVik.TzCommandError.OK)
                        {
                            return err;
                        }
                        // A freshly created database is filled without confirmation prompts, and
                        // errors are ignored.
                        settings.withConfirmation = false;
                        settings.ignoreErrors = true;

                    }
                    else
                    {
                        // An existing database unknown to the instance settings is registered and
                        // activated. If activation fails, the registration is removed again, and
                        // the settings are saved only after activation succeeds.
                        var dbInfo = InstanceSettings.DBSettings[db.ID];
                        if (dbInfo == null)
                        { //Если инфо об этой базе ранее не было на сервере то содадим его
                            InstanceSettings.DBSettings.AddDB(db, true);
                            err = ActivateDB(db, true, false, false, null, true);
                            if (err != IxtaVik.TzCommandError.OK)
                            {
                                InstanceSettings.DBSettings.RemoveDB(db);
                                return err;
                            }
                            ServiceLocator.SettingsProvider.SaveInstanceSettings(InstanceSettings, OnServerSettingsChanged);
                        }
                        // The connection is initialised with the management option and the
                        // administrator logins.
                        err = sqlHelper.InitSQL(db, useManagement: true, login: logins); //Инициализируем соеденение
                        if (err != IxtaVik.TzCommandError.OK)
                        {
                            return err;
                        }
                    }
                }
                TzDataManager manager = new TzDataManager(this);
                // Backup, Backup1 and Common always import with the default table filter.
                // Accounting keeps the filter the caller put in settings.
                switch (settings.ImportKind)
                {
                    case IxtaVik.TzImportKind.Backup:
                        {
                            settings.TableFilter = IxtaVik.TzFilter.DefTableFilter;
                            break;
                        }
                    case IxtaVik.TzImportKind.Backup1:
                        {
                            settings.TableFilter = IxtaVik.TzFilter.DefTableFilter;
                            break;
                        }
                    case IxtaVik.TzImportKind.Common:
                        {
                            settings.TableFilter = IxtaVik.TzFilter.DefTableFilter;
                            break;
                        }
                    case IxtaVik.TzImportKind.Accounting:
                        {
                            break;
                        }
                }

                manager.isClientMigration = settings.isMigration;
                manager.isBackupRestore = settings.isRestore;
                manager.ignoreErrors = settings.ignoreErrors;
                // Confirmation is requested only if settings ask for it and the sys login is not
                // being used.
                manager.withConfirmation = !TZ_CI.IsSysLogin && settings.withConfirmation;
                manager.templateClientGuid = settings.TemplateClientGuid;
                manager.isGLImport = settings.IsGLImport;
                manager.systemDataState = settings.SystemDataState;
                manager.withUserData = settings.WithUserData;
                manager.docHandlingKind = settings.DocHandlingKind;
                manager.updateNumRangeFID = settings.UpdateNumRangeFID;
                manager.replaceBookingText = settings.ReplaceBookingText;
                manager.VATSimplified = settings.VATSimplified;
                /* Если используем свои начальные номера для данных клиента, */
                /* то заполняем параметры */
                if (settings.UseCustomStartNumbers)
                {
                    manager.AddressNum = settings.AddressNum;
                    manager.ReceivablesNum = settings.ReceivablesNum;
                    manager.PayablesNum = settings.PayablesNum;
                }

                // IsAutoSetContraAccount is replaced by the import's setting only for the duration
                // of Import, and restored in finally even if Import throws.
                bool settingsFlag = IsAutoSetContraAccount;
                try
                {
                    IsAutoSetContraAccount = settings.IsAutoSetContraAccount;
                    err = manager.Import(settings.ImportKind, settings.TableFilter, ds);
                    if (err != IxtaVik.TzCommandError.OK)
                    {
                        return err;
                    }
                }
                finally
                {
                    IsAutoSetContraAccount = settingsFlag;
                }

                // Runs only after a successful import, to refresh the stored database information.
                GetDBInfo(ref db, true, false, true); //update DB GUID                
            }
            catch (Exception e)
            {
                err = IxtaVik.TzCommandError.UnknownError;
                TzServer.LogException("TzNetClient.ImportClient", e);
            }
            finally
            {
                // Cleanup applies only to a database created in this call. The SQL session is
                // closed first, then the database is deleted. A failed delete is only logged, and
                // the original error code is still returned.
                if (err != IxtaVik.TzCommandError.OK && dbNewDB != null)
                {
                    sqlHelper.DoneSQL(err, false);
                    String info;
                    if (DBDelete(dbNewDB, true, out info) != IxtaVik.TzCommandError.OK)
                    {
                        info = string.Format("Delete db '{0}' failed. Message: {1}", dbNewDB, info);
                        TzServer.LogMessage("TzNetClient.NewDatabase", info);
                    }
                }
            }
            return err;
        }


        /// <summary>
        /// Экспортирует текущего клиента
        /// </summary>
        /// <param name="dsExport">Данные, которые будут экспортированы</param>
        /// <returns>Код ошибки</returns>
        internal IxtaVik.TzCommandError ExportClient(DataSet dsExport, TelbeNix.TzExportSettings settings)
        {
            IxtaVik.TzDBManager t_DBMgr = new IxtaVik.TzDBManager(this, false);
            IxtaVik.TzCommandError t_Err = IxtaVik.TzCommandError.OK;

            IxtaVik.TzDataRow t_Client = sqlHelper.ClientCache[ClientGUID];

            // A client missing from the cache does not stop the export: the null-conditional
            // access leaves empty code and name in the log line.
            TzServer.LogMessage("ExportClient", "Code: '" + t_Client?[IxtaVik.TzClientFilter.cliCode].StringTrimValue +
                "', Name: '" + t_Client?[IxtaVik.TzClientFilter.cliName].StringTrimValue + "'");

            TzDataManager t_DataMgr = new TzDataManager(this);
            // Validation stays off for every kind except Accounting.
            t_DataMgr.withValidation = false;
            t_DataMgr.isClientMigration = settings.isMigration;
            t_DataMgr.isBackupRestore = settings.isRestore;

            // Backup, Backup1 and Common export with the default table filter, overwriting any
            // filter in settings. Accounting keeps the caller's filter and turns validation on.
            switch (settings.ExportKind)
            {
                case IxtaVik.TzExportKind.Backup:
                    {
                        settings.TableFilter = IxtaVik.TzFilter.DefTableFilter;
                        break;
                    }
                case IxtaVik.TzExportKind.Backup1:
                    {
                        settings.TableFilter = IxtaVik.TzFilter.DefTableFilter;
                        break;
                    }
                case IxtaVik.TzExportKind.Common:
                    {
                        settings.TableFilter = IxtaVik.TzFilter.DefTableFilter;
                        break;
                    }
                case IxtaVik.TzExportKind.Accounting:
                    {
                        t_DataMgr.withValidation = true;
                        break;
                    }
            }

            // The client id is set just before Export, after all other manager options.
            t_DataMgr.clientID = ClientID;

            t_Err = t_DataMgr.Export(settings, dsExport);


            return t_Err;
        }

        // SafeReplaceClient: nach JalraRex/Server/TzNetClient.XmlBackup.cs verschoben



    }
}
