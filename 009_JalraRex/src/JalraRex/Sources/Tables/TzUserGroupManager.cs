/*
 * Imports and exports user groups, but only when the parent run includes user data, and matches
 * incoming rows to master user groups by their trimmed abbreviation. ImportRow first looks for a
 * group already linked to the current database ID and reuses it if one is found. Otherwise
 * OnImportRow either seeds the row or merges the master group's values into it, lets the base
 * class write it, and reselects it. It then registers a new master group when none existed and
 * links the group to this database ID and row.
 */
using JalraRex.MasterDB;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    class TzUserGroupManager : TzTableManager
    {
        internal override TzTable TableEnum
        {
            get { return TzTable.UserGroup; }
        }

        /// <summary>
        /// After the base setup, the update filter is reduced to the abbreviation column alone.
        /// </summary>
        internal override void Init()
        {
            base.Init();

            // IsActive ist eine Spalte eines anderen Schemas
            updFilter = updFilter.Empty
                | TzUserGroupFilter.Abbreviation;
        }

        /// <summary>
        /// Returns TZ_OK without importing anything when the parent run carries no user data.
        /// </summary>
        internal override TzCommandError Import()
        {
            TzCommandError retError = TzCommandError.TZ_OK;

            if (!parent.withUserData)
                return retError;

            retError = base.Import();

            return retError;
        }

        /// <summary>
        /// The lookup here uses both the abbreviation and the current database ID, so only a group
        /// already linked to this database is reused and the rest of the import is skipped.
        /// </summary>
        public override TzCommandError ImportRow(TzDataRow row, bool allowErrors)
        {
            TzCommandError retError = TzCommandError.TZ_OK;

            string abbreviation = row[TzUserGroupFilter.Abbreviation].StringTrimValue;
            string fremdID = TZ_CI.sqlHelper.DBID;
            
            MasterDB.UserGroup existingUserGroup = TZ_CI.sqlHelper.FindUserGroup(abbreviation, fremdID);

            // A userGroupID of -1 counts as not linked, so that group falls through to a full
            // import.
            if (existingUserGroup != null && existingUserGroup.userGroupID != -1)
            {
                retError = OnUseRow(row.ID, existingUserGroup.userGroupID);
                return retError;
            }

            retError = OnImportRow(row);
            return retError;
        }

        internal override TzCommandError OnImportRow(TzDataRow row)
        {
            string abbreviation = row[TzUserGroupFilter.Abbreviation].StringTrimValue;
            string fremdID = TZ_CI.sqlHelper.DBID;

            // This lookup uses the abbreviation alone, so a master group that exists but is not
            // yet linked to this database ID is found here, and its values are merged into the
            // incoming row.
            MasterDB.UserGroup existingUserGroup = TZ_CI.sqlHelper.FindUserGroup(abbreviation);
            if (existingUserGroup == null)
            {
                if (parent.IsLocal)
                    row[TzUserGroupFilter.SAR].Value = TZ_CI.SAR.ToString();

                // IsActive/ExpireDate: Spalten eines anderen Schemas, die Gruppe hat sie hier nicht
                row[TzUserGroupFrnFilter.FremdID].Value = fremdID;
            }
            else
            {
                // The master group's values are copied into the incoming row, but the row keeps
                // its own ID so the base write targets the right record.
                int dbID = row.ID;
                row.Import(existingUserGroup.Row);
                row.ID = dbID;
            }

            TzCommandError retError = base.OnImportRow(row); // handles insert and update
            if (retError != TzCommandError.TZ_OK)
                return retError;

            // reselect to get timestamp
            dbm.DataRow = row;
            // Reselects every column of the written row so that newRow reflects what was stored,
            // including the timestamp.
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzUserGroupFilter.UserGroupID, TzSQLOperator.Equal, (int)dbID);
            TzDataTable dt = null;
            retError = dbm.dbSelect(out dt);
            if (retError != TzCommandError.TZ_OK)
                return retError;

            TzDataRow newRow = dt.Rows[0];
            newRow[TzUserGroupFrnFilter.FremdID].Value = fremdID;

            // A master group is created from the reselected row only when no group with this
            // abbreviation existed, and a failure stops before linking.
            if (existingUserGroup == null)
            {
                existingUserGroup = new UserGroup(newRow);
                retError = TZ_CI.sqlHelper.UserGroupService.NewUserGroup(existingUserGroup);
                if (retError != TzCommandError.TZ_OK)
                    return retError;
            }
            
            // Links the master group to this database ID and the local row ID; the value returned
            // is the last result, which is TZ_OK at this point.
            TZ_CI.sqlHelper.UseUserGroup(existingUserGroup, fremdID, newRow.ID);

            return retError;
        }

        /// <summary>
        /// Like Import, this returns TZ_OK and does nothing when user data is not part of the run.
        /// </summary>
        internal override TzCommandError Export()
        {
            TzCommandError retError = TzCommandError.TZ_OK;

            if (parent.withUserData)
            {
                retError = base.Export();
                return retError;
            }
            else
                return retError;
        }
    }
}
