using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
  /// <summary>
  /// Mobile Geräte der Lizenz (015 TzFormMobileUsers), aus JalraRex/TZ/TZSLib/TzNetClient.cs hierher geteilt: die Geräte der
  /// Lizenz mit dem Benutzer, der sie verwendet, und die Benutzerkonten; ein Gerät über den Lizenzdienst abmelden.
  /// Die übrige Datei ist noch nicht im Build.
  /// </summary>
  public partial class TzNetClient
  {
        internal TzCommandError RemoveMobileDevice()
        {
            TzCommandError err;
            String login = String.Empty;
            String computername = String.Empty;
            String installationcode = String.Empty;

            if ((err = CheckOnInputValues(ds_in, "LicenseInfo", 1, "login", typeof(string), -1)) != 0)
            {
                if ((err = CheckOnInputValues(ds_in, "LicenseInfo", 1, "computername", typeof(string), -1, "installationcode", typeof(string), -1)) != 0)
                    return err;

                computername = (String)(ds_in.Tables["LicenseInfo"].Rows[0]["computername"]).ToString().Trim();
                installationcode = (String)(ds_in.Tables["LicenseInfo"].Rows[0]["installationcode"]).ToString().Trim();
            }
            else
            {
                login = (string)ds_in.Tables["LicenseInfo"].Rows[0]["login"];
            }

            MasterDB.UserAccount user = null;
            TzDBManager manager = new TzDBManager(this);
            if (!String.IsNullOrEmpty(login))
            {
                user = sqlHelper.FindUser(login);
                if (user == null) return TzCommandError.ecATLAS_INVALID_PARAMETERS;

                if (user.computerName == String.Empty || user.installCode == String.Empty)
                    return TzCommandError.ecATLAS_CANNOT_DETACH_INVALID_DEVICE;

                computername = user.computerName;
                installationcode = user.installCode;
            }
            else
            {
                user = sqlHelper.UserAccounts.SingleOrDefault(u => string.CompareOrdinal(u.computerName,computername ) == 0 && 
                                                                   string.CompareOrdinal( u.installCode,installationcode )== 0);
            }

            if (TzLicenseServer.LicenseInstance.Init(TzLicenseServer.ApplicationSecurityPassword) != 0)
            {
                return TzCommandError.ecATLAS_CANNOT_REGISTER_DEVICE;
            }
            if (TzLicenseServer.LicenseInstance.RemoveMobilityDevice(computername, installationcode) != 0)
            {
                return TzCommandError.ecATLAS_CANNOT_REGISTER_DEVICE;
            }
            else
            {
                if (user != null)
                {
                    user.computerName = String.Empty;
                    user.installCode = String.Empty;
                    user.isMobileUser = false;
                    sqlHelper.UserService.SaveUser(user);
                }
            }

            return err;
        }

        internal TzCommandError GetMobileUsers()
        {
            DataTable mobileUsers = TzLicenseServer.LicenseInstance.GetMobileClientsList();
            mobileUsers.Columns.Add("login", typeof(string));
            foreach (DataRow dr in mobileUsers.Rows)
            {
                List<MasterDB.UserAccount> users = sqlHelper.UserAccounts.Where(u => string.CompareOrdinal(u.computerName,dr["computername"].ToString() ) == 0 && 
                                                                                     string.CompareOrdinal( u.installCode,dr["installationcode"].ToString() )== 0).ToList();

                if (users.Count > 0)
                {
                    dr["login"] = users[0].login;
                }
                else
                {
                    dr["login"] = String.Empty;
                }
            }

            var mobUsers = new TzDataTable(TzTable.tzUsers);
            foreach (var u in sqlHelper.UserAccounts)
            {
                u.userID = 0;
                mobUsers.Rows.Add(u.Row);
            }

            var mobileUsersFilter = mobUsers.TableInfo.FilterPrimary.All
                | mobUsers.TableInfo.FilterSecondary.All
                | TzUserAccountFilter.login
                | TzUserAccountFilter.isMobileUser;

            // confirmCode, isConfirmed, magic hat dieses Schema nicht
            mobileUsersFilter ^= TzFilter.EmptyFilter
                | TzUserAccountFilter.country;

            AddOutTable(mobUsers.Export(mobileUsersFilter));
            
            AddOutTable(mobileUsers);

            return TzCommandError.ecNone;
        }
  }
}
