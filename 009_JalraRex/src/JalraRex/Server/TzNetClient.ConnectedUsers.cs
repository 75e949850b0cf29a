using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Liste der Benutzer mit ihren Verbindungen, Meldung an gewählte Verbindungen, Trennen (Agent und CLib: verbundene Benutzer)
    /// </summary>
    public partial class TzNetClient
    {
        //------------------------------------------------------------------------------------------------------------------------------------------
        internal TzCommandError bllGetObbenixUsers()
        {
            TzCommandError error = TzCommandError.NONE;

            // получим список клиентов и обновим список пользоателей

            var userList = sqlHelper.UserAccounts.OrderBy(x => x.login).ToList();
            
            TzDataTable outTable = new TzDataTable(TzTable.UserAccount);

            for (int i = 0; i < userList.Count; i++)
            {
                var user = userList[i];
                var row = user.Row;
                var users = Server.FindAllClientsByUserID(user.login);
                if (users.Count == 0)
                {
                    row[TzUserAccountFrnFilter.netInfo].Value = string.Empty;
                    row[TzUserAccountFrnFilter.isLogined].Value = false;
                    row[TzUserAccountFrnFilter.loginTime].Value = row[TzUserAccountFilter.date].DateTimeValue;
                    row[TzUserAccountFrnFilter.netClientFID].Value = Guid.Empty;
                    outTable.Rows.Add(user.Row);
                }
                else
                {
                    foreach (TzNetClient usr in users)
                    {
                        row = (TzDataRow)row.Clone();
                        row[TzUserAccountFrnFilter.netInfo].Value = usr.NetInfo;
                        row[TzUserAccountFrnFilter.appID].Value = usr.AppID;
                        row[TzUserAccountFrnFilter.isLogined].Value = usr.IsLogined;
                        row[TzUserAccountFrnFilter.loginTime].Value = usr.LoginTime;
                        row[TzUserAccountFrnFilter.netClientFID].Value = usr.ID;
                        row[TzUserAccountFrnFilter.ssl_CertThumbprint].Value = usr.CertThumbprint;

                        row[TzUserAccountFrnFilter.Cmd].Value = usr.Cmd;
                        row[TzUserAccountFrnFilter.PrevCmd].Value = usr.PrevCmd;

                        outTable.Rows.Add(row);
                        foreach (TzNetClient c_usr in usr.ChildNetClients)
                        {
                            row = (TzDataRow)row.Clone();
                            row[TzUserAccountFrnFilter.netInfo].Value = c_usr.NetInfo;
                            row[TzUserAccountFrnFilter.appID].Value = c_usr.AppID;
                            row[TzUserAccountFrnFilter.isLogined].Value = c_usr.IsLogined;
                            row[TzUserAccountFrnFilter.loginTime].Value = c_usr.LoginTime;
                            row[TzUserAccountFrnFilter.netClientFID].Value = c_usr.ID;
                            row[TzUserAccountFrnFilter.ssl_CertThumbprint].Value = c_usr.CertThumbprint;

                            row[TzUserAccountFrnFilter.Cmd].Value = usr.Cmd;
                            row[TzUserAccountFrnFilter.PrevCmd].Value = usr.PrevCmd;

                            outTable.Rows.Add(row);
                        }
                    }
                }
            }
            
            var sysClients = Server.GetSysClients(true);
            
            foreach (TzNetClient c_usr in sysClients)
            {
                TzDataRow row = new TzDataRow(TzTable.UserAccount);
                row[TzUserAccountFilter.user_login].Value = c_usr.UserName;
                row[TzUserAccountFilter.user_NAME].Value = c_usr.UserName;
                row[TzUserAccountFilter.userIsActive].Value = false;
                row[TzUserAccountFilter.date].Value = c_usr.LoginTime;
                row[TzUserAccountFrnFilter.netInfo].Value = c_usr.NetInfo;
                row[TzUserAccountFrnFilter.sysConn].Value = true;
                row[TzUserAccountFrnFilter.isLogined].Value = c_usr.IsLogined;
                row[TzUserAccountFrnFilter.loginTime].Value = c_usr.LoginTime;
                row[TzUserAccountFrnFilter.netClientFID].Value = c_usr.ID;
                row[TzUserAccountFrnFilter.ssl_CertThumbprint].Value = c_usr.CertThumbprint;

                row[TzUserAccountFrnFilter.Cmd].Value = c_usr.Cmd;
                row[TzUserAccountFrnFilter.PrevCmd].Value = c_usr.PrevCmd;

                outTable.Rows.Add(row);
                foreach (TzNetClient ccc_usr in c_usr.ChildNetClients)
                {
                    row = (TzDataRow)row.Clone();
                    row[TzUserAccountFrnFilter.netInfo].Value = ccc_usr.NetInfo;
                    row[TzUserAccountFrnFilter.appID].Value = ccc_usr.AppID;
                    row[TzUserAccountFrnFilter.isLogined].Value = ccc_usr.IsLogined;
                    row[TzUserAccountFrnFilter.loginTime].Value = ccc_usr.LoginTime;
                    row[TzUserAccountFrnFilter.netClientFID].Value = ccc_usr.ID;
                    row[TzUserAccountFrnFilter.ssl_CertThumbprint].Value = ccc_usr.CertThumbprint;

                    row[TzUserAccountFrnFilter.Cmd].Value = c_usr.Cmd;
                    row[TzUserAccountFrnFilter.PrevCmd].Value = c_usr.PrevCmd;

                    outTable.Rows.Add(row);
                }
            }

            TzFilter outTableMask = TzFilter.EmptyFilter |
                                            TzUserAccountFilter.user_login |
                                            TzUserAccountFilter.user_NAME |
                                            TzUserAccountFilter.userIsActive |
                                            TzUserAccountFilter.date |
                                            // isAdmin/isactive des älteren Schemas: die Tabelle UserAccount hat sie nicht
                                            TzUserAccountFrnFilter.netInfo |
                                            TzUserAccountFrnFilter.sysConn |
                                            TzUserAccountFrnFilter.appID |
                                            TzUserAccountFrnFilter.isLogined |
                                            TzUserAccountFrnFilter.loginTime |
                                            TzUserAccountFrnFilter.Cmd |
                                            TzUserAccountFrnFilter.PrevCmd |
                                            TzUserAccountFrnFilter.netClientFID |
                                            TzUserAccountFrnFilter.ssl_CertThumbprint;

            AddOutTable(outTable.Export(outTableMask));

            return error;
        }
        //------------------------------------------------------------------------------------------------------------------------------------------
        internal TzCommandError bllSendMessageToUsers()
        {
            TzCommandError error = TzCommandError.NONE;

            DataTable table = ds_in.Tables["Message"];
            string message = (string)table.Rows[0]["text"];

            table = ds_in.Tables["User"];
            foreach (DataRow row in table.Rows)
            {
                string userId = string.Empty;
                Guid netClientId = Guid.Empty;

                if (row.IsNull("netClientFID"))
                {
                    userId = (string)row["login"];
                    foreach (var usr in Server.FindAllClientsByUserID(userId))
                        usr.SendMessage(message);
                }
                else
                {
                    netClientId = (Guid)row["netClientFID"];
                    INetClient usr = Server.GetNetClient(netClientId);
                    if (usr != null)
                        usr.SendMessage(message);
                }
            }
            return error;
        }
        //------------------------------------------------------------------------------------------------------------------------------------------
        internal TzCommandError bllKickUsers()
        {
            TzCommandError error = TzCommandError.NONE;

            var users = ds_in.Tables["User"];
            var clientsForKick = new List<INetClient>();

            foreach (DataRow row in users.Rows)
            {
                string userId = string.Empty;
                Guid netClientId = row.IsNull("netClientFID") ? Guid.Empty : (Guid)row["netClientFID"];
                if (netClientId == Guid.Empty)
                {
                    userId = (string)row["login"];
                    foreach (var usr in Server.FindAllClientsByUserID(userId))
                        clientsForKick.Add(usr);
                }
                else
                {
                    INetClient usr = Server.GetNetClient(netClientId);
                    if (usr != null)
                        clientsForKick.Add(usr);
                }
            }

            QueueMethod(
                (e, x) =>
                {
                    if (e != TzCommandError.NONE) return;
                    try
                    {
                        foreach (INetClient usr in (List<INetClient>)x)
                            usr.DropUser(null, false);
                    }
                    catch (ThreadAbortException) { }
                    catch (Exception exc) { TzServer.LogException("bllKickUsers", exc, false); }
                }
                , clientsForKick);

            return error;
        }
    }
}
