/*
 * Imports and exports the user account table when client data is transferred. Import first scans
 * the incoming table for known logins and the highest user ID, or clears it when user data is
 * excluded. For a new client it then adds active auto-assign accounts that are not yet present,
 * numbers them above that ID and runs the base import. ImportRow maps a row whose login already
 * exists in the database to that account and sends every other row through OnImportRow.
 * OnImportRow resolves the user group, writes the row, reads it back and registers the account
 * with the server helper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalraRex.MasterDB;
using IxtaVik;

namespace JalraRex
{
    internal class TzUserAccountManager : TzTableManager
    {
        #region TzTableManager Members

        internal override TzTable TableEnum
        {
            get { return TzTable.UserAccount; }
        }

        internal override TzCommandError Import()
        {
            TzCommandError Result = 0;

            List<TzDataRow> allAutoInserts = new List<TzDataRow>();
            bool withUsers = parent.withUserData;

            // Logins are compared case-insensitively, so "Admin" and "admin" count as one. maxID
            // is the base for numbering the auto-inserted rows.
            HashSet<string> dbUserLogins = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            int maxID = 0;

            if (dt != null)
            {
                if (withUsers)
                {
                    foreach (DataRow dRow in dt.Rows)
                    {
                        string login = (string)dRow["login"];
                        if (!dbUserLogins.Contains(login))
                            dbUserLogins.Add(login);

                        int id = (int)dRow["userID"];
                        if (id > maxID)
                            maxID = id;
                    }
                }
                else
                    dt.Rows.Clear();
            }

            if (parent.IsNewClient)
            {
                TzNetClient server = TZ_CI;

                // The connected login is marked as present so it is not auto-inserted, unless it
                // is the system login.
                if (!TZ_CI.IsSysLogin && !dbUserLogins.Contains(TZ_CI.Login))
                    dbUserLogins.Add(TZ_CI.Login);

                allAutoInserts.AddRange(server.sqlHelper.UserAccounts.FindAll((x) => x.isAutoAssign && !x.isInactive && !dbUserLogins.Contains(x.login)).Select((u) => u.Row).ToArray());
            }
            if (allAutoInserts.Count > 0)
            {
                // Set to true so that base.Import also runs when user data was excluded but
                // auto-assign accounts were found.
                withUsers = true;
                TzDataTable dat1 = TzDataTable.FromList(allAutoInserts);

                // If the highest incoming userID is 7, two auto rows get IDs 8 and 9 and do not
                // collide with imported rows.
                foreach (var u in dat1.Rows)
                    u.ID = ++maxID;

                // The rows are merged into the existing incoming table, or added as a new table
                // when nothing was sent.
                if (dt != null)
                {
                    foreach (var dRow in dat1.Rows)
                        dRow.ExportToDataRow(dt, dat1.TableInfo.FilterPrimary);
                }
                else
                    DS_IN.Tables.Add(dat1.Export());
            }

            if (withUsers)
            {
                Result = base.Import();
                return Result;
            }

            return Result;
        }

        public override TzCommandError ImportRow(TzDataRow row, bool allowErrors)
        {
            TzCommandError Result = 0;

            TzNetClient server = TZ_CI;
            string newLogin = row[TzUserAccountFilter.Login].StringTrimValue;
            string dbID = server.sqlHelper.DBID;

            UserAccount v_userAccount = server.sqlHelper.FindUser(newLogin, dbID);

            // A userID of -1 counts as not found.
            if (v_userAccount != null && v_userAccount.userID != -1)
            {
                // The import ID is mapped to the existing account instead of inserting a
                // duplicate.
                Result = OnUseRow((int)row.ID, v_userAccount.userID);
                return Result;
            }

            Result = OnImportRow(row);
            return Result;
        }

        internal override TzCommandError OnImportRow(TzDataRow row)
        {
            TzCommandError Result = 0;
            TzNetClient server = TZ_CI;
            string userLogin = row[TzUserAccountFilter.Login].StringTrimValue;
            UserAccount v_userAccount = server.sqlHelper.FindUser(userLogin);
            string dataBaseID = server.sqlHelper.DBID;
            string refImportUserGroupName = "Guest";

            // For a new account the group name comes from the imported UserGroup row, with "Guest"
            // as the fallback. The password hash is built from a random GUID and a fresh salt, and
            // the GUID is not kept.
            if (v_userAccount == null)
            {
                TzDataRow userGroupRow = parent.FindRow(TzTable.UserGroup, row[TzUserAccountFilter.UserGroupFID].IntValue);
                if (userGroupRow != null)
                    refImportUserGroupName = userGroupRow[TzUserGroupFilter.Name].StringTrimValue;

                byte[] salt = TzUtils.generateSalt();
                row[TzUserAccountFilter.PasswordHash].Value = TzUtils.getHashSHA256(Guid.NewGuid().ToString("N"), salt);
                row[TzUserAccountFilter.Salt].Value = salt;
                // PasswordChangeRequired/PasswordChangeDate: Spalten eines anderen Schemas, das Benutzerkonto hier hat sie nicht
            }
            else
            {
                // For a known account the row takes the stored values, and its own import ID is
                // saved and restored around row.Import.
                refImportUserGroupName = v_userAccount.userGroupName;
                int id = row.ID;
                row.Import(v_userAccount.Row);
                row.ID = id;

                if (row[TzUserAccountFilter.LanguageFID].IntValue == -1)
                    row[TzUserAccountFilter.LanguageFID].Value = TzTypesSettings.ProductLanguageFID;
            }

            // A missing group is created, and any error from that stops the row.
            UserGroup v_userGroup = server.sqlHelper.FindUserGroup(refImportUserGroupName, dataBaseID);
            if (v_userGroup == null)
            {
                Result = server.sqlHelper.GetUserGroupOrCreate(refImportUserGroupName, dataBaseID, out v_userGroup);
                if (Result != 0)
                    return Result;

                row[TzUserAccountFilter.UserGroupFID].Value = v_userGroup.userGroupID;
            }
            else
                row[TzUserAccountFilter.UserGroupFID].Value = v_userGroup.userGroupID;

            // The resolved group name is stored with the row alongside the group ID.
            row[TzUserAccountFrnFilter.RefImportUserGroupName].Value = refImportUserGroupName;

            Result = base.OnImportRow(row);
            if (Result != 0)
                return Result;

            // Jetzt noch einmal aus der Datenbank lesen (wegen Inserted Auto Values)

            dbm.DataRow = row;
            dbm.AutoSetDBID = true;

            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.All;
            dbm.Criteria.Add(TzUserAccountFilter.ID, TzSQLOperator.EqualTo, (int)dbID, true);

            TzDataTable dbDataTab;
            Result = dbm.dbSelect(out dbDataTab);
            if (Result != 0)
                return Result;

            // The first row of the result is treated as the stored account.
            TzDataRow dbRow = dbDataTab.Rows[0];

            // Only accounts that were not found by login are registered through UserService.
            if (v_userAccount == null)
            {
                v_userAccount = new UserAccount(dbRow);

                Result = server.sqlHelper.UserService.NewUser(v_userAccount);
                if (Result != 0)
                    return Result;
            }

            // Runs for new and existing accounts alike, using the database ID of the row that was
            // read back.
            server.sqlHelper.UseUser(v_userAccount, dataBaseID, dbRow.ID, false); // refresh

            return Result;
        }

        internal override TzCommandError Export()
        {
            TzCommandError Result = 0;

            // Without user data nothing is added to DS_OUT and NoError is returned.
            if (parent.withUserData)
            {
                TzDataTable tbl = null;

                dbm.Table = TableEnum;
                dbm.SelFlt = dbm.SelFlt.All;

                Result = dbm.dbSelect(out tbl);
                if (Result != TzCommandError.NoError)
                    return Result;

                // The export filter is the primary filter combined with ^ on the PasswordHash and
                // Salt columns.
                TzFilter filter = new TzFilter(tbl.TableInfo.FilterPrimary) ^ TzUserAccountFilter.PasswordHash ^ TzUserAccountFilter.Salt;

                DS_OUT.Tables.Add(tbl.Export(filter));
            }
            return Result;
        }
        #endregion TzTableManager Members
    }
}
