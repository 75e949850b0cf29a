using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Benutzerkonten und Benutzergruppen des Servers (Agent: Seite "Users", CLib UserListControl), geschrieben nach
    /// bllGetUserList/GetUserGroups aus JalraRex/Classes/TzNetClient.cs (nicht im Build: Spalten eines anderen Schemas)
    /// für die Tabellen UserAccount und UserGroup der Stammdatenbank (014 Obbenix.sql).
    /// </summary>
    public partial class TzNetClient
    {
        #region UserList

        /// <summary>
        /// CMD_USERS_GET: Tabellen "UserAccount" (ohne Passwort-Hash, Salt und Konfiguration) und "UserGroup"
        /// </summary>
        internal TzCommandError bllGetUserList()
        {
            // Gruppen zuerst: ihre Nummern in der Antwort nach dem Gruppennamen
            Dictionary<string, int> l_groupIDs;
            TzDataTable tableGroups = GetUserGroupsTable(out l_groupIDs);

            TzDataTable table = new TzDataTable(TzTable.UserAccount);
            int l_userID = 0;
            foreach (var item in sqlHelper.UserAccounts.OrderBy(x => x.login).ToList())
            {
                // Kopie: die Zeilen des Caches bleiben unverändert
                TzDataRow row = (TzDataRow)item.Row.Clone();

                // Die Stammdatenbank verknüpft Benutzer und Gruppe über den Gruppennamen (userID und userGroupFID
                // sind dort NotMapped): die Antwort trägt die Nummern, über die UserListControl die Gruppe findet
                l_userID++;
                if (item.userID <= 0)
                    row[TzUserAccountFilter.userID].Value = l_userID;
                int l_groupID;
                if (item.userGroupFID <= 0 && item.userGroupName != null && l_groupIDs.TryGetValue(item.userGroupName, out l_groupID))
                    row[TzUserAccountFilter.userGroupFID].Value = l_groupID;

                table.Rows.Add(row);
            }

            TzFilter flt = TzFilter.EmptyFilter
                | TzUserAccountFilter.userID
                | TzUserAccountFilter.userGroupFID
                | TzUserAccountFrnFilter.userGroupName
                | TzUserAccountFilter.currLocLanguageFID
                | TzUserAccountFilter.name
                | TzUserAccountFilter.login
                | TzUserAccountFilter.sspi
                | TzUserAccountFilter.useGroupLicense
                | TzUserAccountFilter.isMobileUser
                | TzUserAccountFilter.isInactive
                | TzUserAccountFilter.isAutoAssign
                | TzUserAccountFilter.licenseName
                | TzUserAccountFilter.isAPIUser;
            AddOutTable(table.Export(flt));

            AddOutTable(ExportUserGroups(tableGroups));
            return TzCommandError.NONE;
        }

        /// <summary>
        /// CMD_USERS_GROUPS_GET: Tabelle "UserGroup" mit den Beschreibungen der Systemgruppen
        /// </summary>
        internal TzCommandError GetUserGroups()
        {
            Dictionary<string, int> l_groupIDs;
            AddOutTable(ExportUserGroups(GetUserGroupsTable(out l_groupIDs)));
            return TzCommandError.NONE;
        }

        /// <summary>
        /// Die Gruppen nach Namen; groupIDs: Nummer jeder Gruppe in der Antwort nach ihrem Namen
        /// </summary>
        private TzDataTable GetUserGroupsTable(out Dictionary<string, int> groupIDs)
        {
            groupIDs = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            TzDataTable table = new TzDataTable(TzTable.UserGroup);
            int l_groupID = 0;
            foreach (var item in sqlHelper.UserGroups.OrderBy(x => x.name).ToList())
            {
                TzDataRow row = (TzDataRow)item.Row.Clone();
                l_groupID++;
                if (item.userGroupID <= 0)
                    row.ID = l_groupID;
                groupIDs[item.name] = row.ID;

                if (item.isSystem)
                {
                    if (item.name.EqualNoCase("Administrator"))
                        row[TzUserGroupFilter.description].Value = TzLocalization.CreateText(534200, "System Account. Noneditable. Full access to database");
                    else if (item.name.EqualNoCase("Power User"))
                        row[TzUserGroupFilter.description].Value = TzLocalization.CreateText(534201, "System Account. Limited access to database. Full access to database but deletion of data");
                    else if (item.name.EqualNoCase("Guest"))
                        row[TzUserGroupFilter.description].Value = TzLocalization.CreateText(534202, "System Account. Limited access to database. User can only view data");
                }
                table.Rows.Add(row);
            }
            return table;
        }

        private static DataTable ExportUserGroups(TzDataTable table)
        {
            return table.Export(TzFilter.EmptyFilter
                | TzUserGroupFilter.userGroupID
                | TzUserGroupFilter.name
                | TzUserGroupFilter.isSystem
                | TzUserGroupFilter.description);
        }

        #endregion
    }
}
