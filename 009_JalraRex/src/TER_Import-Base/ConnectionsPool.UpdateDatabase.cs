using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Aktualisierung einer Datenbank auf TzServer.DBVersion (CheckDatabase, TRUNK/JALRAREX/Server/TzNetClient.cs): je Version
    /// ein Upgrade-Skript (TzServer.GetScriptFiles, Ressourcen JalraRex.Resources.SQLScripts.&lt;Version&gt;.sql), danach der
    /// Schritt dieser Version im Code und die Version in DBInfo. Aus ConnectionsPool.cs daneben hierher verschoben, mit dem Schritt
    /// zu 10.1.5.1060 (an dieses Schema angepasst: Zahlungswege je Partei und Rolle); die Schritte der älteren Versionen bleiben
    /// dort: ihre Skripte sind nicht hier, ihr Code braucht Rechte und Spalten eines anderen Schemas.
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError UpdateDatabase(DradeRen db)
        {
            try
            {
                bool bAlreadyConnected = sqlHelper != null;
                CreateSqlHelper();
                err = sqlHelper.InitSQL(db, null, true, null, bAlreadyConnected);
                if(err != TzCommandError.None)
                    return err;

                foreach (TzScriptFile file in TzServer.GetScriptFiles(db.dbVersion))
                {
                    string sVersion = file.Version.ToString();

                    TzServer.LogMessage(null, "Update DB " + db.ID + " Execute sql script: " + sVersion);

                    bool skipT = !file.SqlScript.Contains(@"%NOTRAN%");
                    err = sqlHelper.InitSQL(db, null, true, null, bAlreadyConnected, false, skipT, null, true, true);
                    if (err != TzCommandError.None)
                        return err;

                    TzDBManager dbm = new TzDBManager(this, false);
                    dbm.AutoResetCheckLicense = false;
                    dbm.CheckLicense = false;

                    foreach (string sSQL in Regex.Split(file.SqlScript, @"^\s*GO\s*$", RegexOptions.Multiline))
                    {
                        string s = sSQL.Trim();
                        if (s.Length == 0 || String.IsNullOrEmpty(s))
                            continue;

                        s = s.Replace("%DBNAME%", db.Database);
                        dbm.Reset();
                        dbm.CommandText = s;
                        err = dbm.dbExec();
                        if (err != TzCommandError.None)
                            return err;
                    }

                    switch (sVersion)
                    {
                        case "10.1.5.1060":
                            {
                                dbm.Table = TzTable.IsDefault;
                                dbm.SelFlt = TzFilter.EmptyFilter
                                           | TzIsDefaultFilter.defaultDebitPaytype
                                           | TzIsDefaultFilter.defaultCreditPaytype
                                           | TzIsDefaultFilter.clientFID;

                                err = dbm.dbSelect(out TzDataTable party);
                                if (err != TzCommandError.None)
                                    return err;

                                foreach (TzDataRow partyRow in party.Rows)
                                {
                                    bool isDebitPaySupported = PaymentTypeHelper.IsPaymethodSupported((TzPaymentType)partyRow[TzIsDefaultFilter.defaultDebitPaytype].IntValue);
                                    bool isCrediPaySupported = PaymentTypeHelper.IsPaymethodSupported((TzPaymentType)partyRow[TzIsDefaultFilter.defaultCreditPaytype].IntValue);

                                    if (!isDebitPaySupported || !isCrediPaySupported)
                                    {
                                        if (!isDebitPaySupported)
                                            partyRow[TzIsDefaultFilter.defaultDebitPaytype].Value = PartyHelper.DefDebitPaytype;
                                        if (!isCrediPaySupported)
                                            partyRow[TzIsDefaultFilter.defaultCreditPaytype].Value = PartyHelper.DefCreditPaytype;

                                        dbm.DataRow = partyRow;
                                        dbm.UpdFlt = TzFilter.EmptyFilter | TzIsDefaultFilter.defaultDebitPaytype | TzIsDefaultFilter.defaultCreditPaytype;
                                        dbm.Criteria.Add(TzIsDefaultFilter.clientFID, TzSQLOperator.EQUAL, partyRow[TzIsDefaultFilter.clientFID].IntValue);

                                        err = dbm.dbUpdate();
                                        if (err != TzCommandError.None)
                                            return err;
                                    }
                                }

                                dbm.Table = TzTable.PayMethod;
                                dbm.SelFlt = dbm.SelFlt.All;
                                dbm.FrnFlt = TzFilter.EmptyFilter
                                           | TzPayMethodFrnFilter.isDefault;

                                err = dbm.dbSelect(out TzDataTable paymethodTable);
                                if (err != TzCommandError.None)
                                    return err;


                                var groupedPaymenthods = new Dictionary<string, List<TzDataRow>>();
                                foreach (TzDataRow payMethod in paymethodTable.Rows)
                                {
                                    string groupKey = $"{payMethod[TzPayMethodFilter.personRole].IntValue}_{payMethod[TzPayMethodFilter.partyFID].IntValue}";

                                    if (!groupedPaymenthods.TryGetValue(groupKey, out var group))
                                    {
                                        group = new List<TzDataRow>();
                                        groupedPaymenthods.Add(groupKey, group);
                                    }

                                    group.Add(payMethod);
                                }

                                foreach (var groupedPayMethods in groupedPaymenthods.Values)
                                {
                                    err = PartyHelper.CheckAndFixPaymethodDefaults(dbm, groupedPayMethods, out _);
                                    if (err != TzCommandError.None)
                                        return err;
                                }

                                break;
                            }
                        default:
                            break;
                    }

                    if (err != TzCommandError.None)
                        return err;


                    /* UPDATE VERSION INFO */
                    dbm.Table = TzTable.DBInfo;
                    dbm.DataRow[TzDBInfoFilter.DBVersion_val].Value = file.Version.ToString();

                    dbm.UpdFlt = TzFilter.EmptyFilter | TzDBInfoFilter.DBVersion_val;

                    err = dbm.dbUpdate();
                    if (err != TzCommandError.None)
                        return err;

                    db.dbVersion = file.Version;

                    using (TzQuery qry = CreateQuery(TzCommand.SQLSERVERUSAGE))
                    {
                        qry.QueryType = TzQueryType.TABLE;
                        DataTable tbl = qry.DS.Tables.Add("Info");
                        tbl.Columns.Add("script", typeof(string));
                        DataRow row = tbl.NewRow();
                        row["script"] = file.Version.ToString();
                        tbl.Rows.Add(row);

                        SendQuery(qry);
                    }

                    err = sqlHelper.DoneSQL(err, true);
                    if (err != TzCommandError.None)
                        return err;
                }

                err = sqlHelper.InitSQL(db, null, true, null, bAlreadyConnected, false, true, null, true, true); //resume transaction for the rest till end of method
                if (err != TzCommandError.None)
                    return err;
            }
            catch (Exception e)
            {
                e = e.GetBaseException();

                TzServer.LogMessage(null, "Update DB " + db.ID + " Exception: " + e.Message);

                if (err == TzCommandError.None)
                    err = TzCommandError.SQLERequestFailed;

                throw;
            }

            return err;
        }
    }
}
