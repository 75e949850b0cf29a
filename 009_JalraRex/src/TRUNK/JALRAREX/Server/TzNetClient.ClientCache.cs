using System;
using System.Collections.Generic;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Version, Mandanten, Geschäftsjahre und MWST-Perioden einer Datenbank in den Cache des Servers, aus CheckDatabase
    /// (TzNetClient.cs daneben) hierher geteilt: jene Methode braucht noch UpdateDatabase, UpdateReports, DBBackup und ist
    /// nicht im Build; TzServer lädt damit beim Start jede Datenbank der Instanz.
    /// </summary>
    public partial class TzNetClient
    {
        #region SQL database administration

        internal TzCommandError InitClientCache(DradeRen db)
        {
            TzCommandError err;

            db = InstanceSettings.DBSettings.GetDB(db.ID);
            if (db == null)
            {
                err = TzCommandError.DB_NOT_FOUND;
                return (err);
            }

            err = sqlHelper.InitSQL(db, null, true, true, false, false, true, null, false);
            if (err != 0)
            {
                return (err);
            }

            try
            {
                TzDBManager dbm2 = sqlHelper.DBM;

                err = GetDBAndReportVersions(dbm2, out db.dbVersion, out db.reportVersion);
                if (err != 0)
                {
                    return (err);
                }
                TzServer.LogMessage(null, string.Format("{0} DB: {1} - dbVersion={2}, reportVersion={3}", IDString, db, db.dbVersion, db.reportVersion));

                if (db.dbVersion.CompareTo(TzServer.DBVersion) > 0)
                {
                    // DB version too new

                    err = TzCommandError.DB_VERSION_TOO_NEW;
                    return (err);
                }

                // geprüft; eine ältere Datenbank braucht die Aktualisierung (UpdateDatabase in CheckDatabase, noch nicht im
                // Build): bis dahin lehnt InitSQL die Befehle auf ihr ab
                db.isUpdateNeeded = TzServer.DBVersion.CompareTo(db.dbVersion) > 0;

                List<Guid> clientsGuid = new List<Guid>();

                if ((err = ClientHelper.SelectClientsForCache(this, db, out var clients)) != TzCommandError.SUCCESS)
                {
                    return (err);
                }

                // Проверим клиентов

                foreach (var dr_client in clients)
                {
                    TzFilter clientUpdFilter = TzFilter.EmptyFilter;

                    string name = dr_client[TzClientFilter.ClientTitle].StringTrimValue;

                    Guid guid = dr_client[TzClientFilter.ClientCacheGUID].GuidValue;

                    lock (TzSQLHelper.syncListClients)
                    {
                        // Проверим GUID клиента

                        if (guid == Guid.Empty || sqlHelper.ClientCache[guid] != null)
                        {
                            // Случай Дублирования клиентов. Создадим уникальный GUID

                            clientUpdFilter |= TzClientFilter.ClientCacheGUID;
                            dr_client[TzClientFilter.ClientCacheGUID].Value = guid = Guid.NewGuid();
                            TzServer.LogMessage(null, IDString + " " + string.Format("Change client '{0}' GUID", dr_client[TzClientFilter.ClientTitle].StringTrimValue));
                        }

                        string trimname = sqlHelper.ClientCache.CheckName(name);

                        if (!name.EqualNoCase(trimname))
                        {
                            // Rename client name
                            clientUpdFilter |= TzClientFilter.ClientTitle;
                            dr_client[TzClientFilter.ClientTitle].Value = trimname;
                            TzServer.LogMessage(null, IDString + " " + string.Format("Rename client name '{0}' to '{1}'", name, trimname));
                            Server.SendToSysClients(TzLocalization.CreateText(260097, "Client with same name allready exists. Client name '{0}' renamed to '{1}'", name, trimname));
                        }

                        if (clientUpdFilter.Count > 0)
                        {
                            dbm2.DataRow = dr_client;
                            dbm2.UpdFlt = clientUpdFilter;
                            dbm2.Criteria.Add(TzClientFilter.ClientID, TzSQLOperator.EQUAL, dr_client.ID, true);

                            if ((err = dbm2.dbUpdate()) != 0)
                            {
                                return (err);
                            }
                        }

                        if (sqlHelper.ClientCache.Add(dr_client))
                        {
                            clientsGuid.Add(guid);
                        }
                    }
                }

                // Read fiscal years

                dbm2.Table = TzTable.FISCAL_YEAR;
                dbm2.SelFlt = dbm2.SelFlt.All;
                dbm2.FrnFlt = dbm2.FrnFlt.Empty | TzFiscalYearFrnFilter.FISCAL_YEAR_FLT;
                dbm2.Order.Add(TzFiscalYearFilter.FISCAL_YEAR_NAME);
                dbm2.Order.Add(TzFiscalYearFilter.FISCAL_YEAR_PERIOD_TYPE);
                if ((err = dbm2.dbSelect(out TzDataTable dtm_fisyear)) != 0)
                {
                    return (err);
                }
                sqlHelper.ClientCache.AddFiscalYears(db.ID, dtm_fisyear);

                // Read VAT periods

                dbm2.Table = TzTable.VAT_PERIOD;
                dbm2.SelFlt = dbm2.SelFlt.All;
                dbm2.FrnFlt = dbm2.FrnFlt.All;

                dbm2.Order.Add(TzVATPeriodFilter.VAT_PERIOD_YEAR);
                dbm2.Order.Add(TzVATPeriodFilter.VAT_PERIOD_NO);
                if ((err = dbm2.dbSelect(out TzDataTable dtm_vatperiod)) != 0)
                {
                    return (err);
                }
                sqlHelper.ClientCache.AddVATPeriods(db.ID, dtm_vatperiod);
            }
            finally
            {
                sqlHelper.DoneSQL(err);
            }

            return (err);
        }

        #endregion
    }
}
