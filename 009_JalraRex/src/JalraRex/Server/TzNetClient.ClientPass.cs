using System;
using System.Data;
using IxtaVik;
using ObbenixUtils = IxtaVik.TzUtils;

namespace JalraRex
{
    /// <summary>
    /// Passwort eines Mandanten setzen oder entfernen (CMD_SET_CLIENT_PASS, 015 TzFormClientDetail, Seite Sicherheit:
    /// Set Password und das Häkchen); bllSetClientPass aus JalraRex/Services/sqlhelper/client/TzNetClient.cs hierher
    /// verschoben und an dieses Schema angepasst (Spalten passKey, userFID, modifyDate der Tabelle Client in der Datenbank
    /// des Mandanten). VerifyClientPass, das beim Entfernen eines Passworts aufgerufen wurde, steht in keinem Teil.
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllSetClientPass()
        {
            TzCommandError cmdError = TzDataManager.CheckInputValues(this, "Client", 1, "clientGUID", "passKey");

            if (cmdError != TzCommandError.OK)
            {
                return cmdError;
            }

            DataTable dtbClient = ds_in.Tables["Client"];
            Guid clientGUID = (Guid)dtbClient.Rows[0]["clientGUID"];
            string passKey = dtbClient.Rows[0]["passKey"] as string;
            if (!string.IsNullOrEmpty(passKey))
            {
                passKey = ObbenixUtils.EncodePassKey(passKey);
            }

            var findUserClient = IsSysLogin ? null : sqlHelper.FindUserClient(Login, clientGUID);
            if (findUserClient == null && !IsSysLogin)
            {
                return TzCommandError.ClientNotFound;
            }

            var foundClientRow = sqlHelper.ClientCache.FindClient(clientGUID);
            int clientID;
            DradeRen db = sqlHelper.FindDB(clientGUID, out clientID);
            if (foundClientRow == null || db == null)
            {
                return TzCommandError.ClientNotFound;
            }

            cmdError = sqlHelper.InitSQL(db);

            if (cmdError != TzCommandError.OK)
            {
                return cmdError;
            }

            TzDBManager dbMgr = new TzDBManager(this, false);
            dbMgr.Table = TzTable.Client;
            dbMgr.DataRow[TzClientFilter.ClientLogin].Value = UserID;
            dbMgr.DataRow[TzClientFilter.modifyDate].Value = DateTime.Now;
            dbMgr.DataRow[TzClientFilter.PassKey].Value = passKey;
            dbMgr.UpdFlt = dbMgr.UpdFlt.Empty | TzClientFilter.ClientLogin | TzClientFilter.modifyDate | TzClientFilter.PassKey;
            dbMgr.Criteria.Add(TzClientFilter.ClientGUID, TzSQLOperator.EqualTo, clientGUID);
            cmdError = dbMgr.dbUpdate();

            if (cmdError != TzCommandError.OK)
            {
                return cmdError;
            }

            foundClientRow[TzClientFilter.ClientLogin].Value = dbMgr.DataRow[TzClientFilter.ClientLogin].Value;
            foundClientRow[TzClientFilter.modifyDate].Value = dbMgr.DataRow[TzClientFilter.modifyDate].Value;
            foundClientRow[TzClientFilter.PassKey].Value = dbMgr.DataRow[TzClientFilter.PassKey].Value;
            return cmdError;
        }
    }
}
