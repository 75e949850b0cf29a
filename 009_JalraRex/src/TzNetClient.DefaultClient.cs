using System;
using System.Collections.Generic;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Standardmandant und Nachbar-Geschäftsjahre der Sitzung, aus src/TzNetClient.cs hierher geteilt: die
    /// übrige Datei (ApplyUserClient) ist für ein anderes Schema geschrieben (Folder, ClientAttribute, OrderGroup).
    /// </summary>
    public partial class TzNetClient
    {
        public TzCommandError SetDefaultClient(ref Guid defClientGUID, string userLogin = null)
        {
            TzCommandError err = TzCommandError.NoError;
            if (string.IsNullOrEmpty(userLogin))
                userLogin = this.Login;
            MasterDB.UserAccount user = sqlHelper.UserService.GetUser(userLogin, false, true);
            if (user == null)
                return TzCommandError.UserClientCannotInitialize;
            var userClients = sqlHelper.UserClientCache.FindUserClients(userLogin, Guid.Empty).OrderByDescending(x => x[TzUserClientFilter.ClientLogOnTime].DateTimeValue).ToList();
            if (userClients.Count == 0)
            {
                // ohne Zuordnung bleibt das Konto in einer Datenbank ohne Mandanten: dort gibt es keine Zuordnung (AssignClients
                // legt es den Benutzern an), und mit ihm findet InitSQL die Datenbank, in der der Benutzer den ersten Mandanten anlegt
                var dbUsers = sqlHelper.GetDBUsersByLogin(userLogin, true);
                var allUsers = dbUsers.Where(u => sqlHelper.ClientCache.Clients.Any(c => TzIxtaVikHelper.EqualNoCase(c[TzClientFrnFilter.dbID].StringTrimValue, u.dbID))).ToList();
                foreach (var userAccount in allUsers)
                {
                    err = DeleteUserAccount(userAccount, false);
                    if (err != TzCommandError.NoError)
                        return err;
                }
                user = sqlHelper.DeleteUser(userLogin, null, allUsers, allUsers.Count == dbUsers.Count);
                user.currClientGUID = Guid.Empty;
            }
            else
            {
                if (sqlHelper.UserClientCache.FindUserClient(userLogin, defClientGUID) == null)
                    defClientGUID = Guid.Empty;
                if (!string.IsNullOrEmpty(sqlHelper.DBID))
                {
                    var userAccount = sqlHelper.FindUser(userLogin, sqlHelper.DBID);
                    var ucDBIDCls = sqlHelper.UserClientCache.FindUserClients(userLogin, Guid.Empty, sqlHelper.DBID).ToList();
                    if (userAccount != null && ucDBIDCls.Count == 0)
                    {
                        err = DeleteUserAccount(userAccount, true);
                        if (err != TzCommandError.NoError)
                            return err;
                    }
                }
                if (defClientGUID == Guid.Empty)
                    defClientGUID = userClients[0][TzUserClientFrnFilter.FKClientGUID].GuidValue;
                if (this.UserName == user.name)
                    user.currClientGUID = defClientGUID;
            }
            sqlHelper.UserService.ProcessCacheData(user, false, true);
            return err;
        }

        internal TzCommandError SetPreviousFiscalYear()
        {
            this.PreviousFiscalYearID = -1;
            this.PrePreviousFiscalYearID = -1;
            this.NextFiscalYearID = -1;
            if (this.ClientGUID == Guid.Empty)
                return TzCommandError.NoError;
            List<TzDataRow> fiscalYearList = this.sqlHelper.ClientCache.GetData(this.ClientGUID).FiscalYears;
            int cnt = fiscalYearList.Count;
            if (cnt == 0)
            {
                return TzCommandError.CannotInitializeFiscalYear;
            }
            for (int i = 0; i < cnt; i++)
            {
                if (fiscalYearList[i].ID == this.FiscalYearID)
                {
                    if (i > 0)
                    {
                        PreviousFiscalYearID = fiscalYearList[i - 1].ID;
                        if (i > 1)
                            this.PrePreviousFiscalYearID = fiscalYearList[i - 2].ID;
                        else
                            this.PrePreviousFiscalYearID = PreviousFiscalYearID;
                    }
                    else
                    {
                        PreviousFiscalYearID = FiscalYearID;
                        PrePreviousFiscalYearID = FiscalYearID;
                    }
                    if (i + 1 >= cnt)
                        break;
                    NextFiscalYearID = fiscalYearList[i + 1].ID;
                    break;
                }
            }
            return TzCommandError.NoError;
        }
    }
}
