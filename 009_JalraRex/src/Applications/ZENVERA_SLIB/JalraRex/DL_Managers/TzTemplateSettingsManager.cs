/*
 * Imports template settings, whose Settings column holds a serialized TzImportSettings object.
 * OnCheckRow rebuilds that object from the row, copies the row's Guid and format name into it, and
 * sets its import client. That is empty for rows with client -1, which also get the current user,
 * and otherwise the current client's name, with the row moved to the current client. The object is
 * then saved back into the row. OnImportRow gives both row and settings a new Guid before the base
 * import.
 */
using System;
using TelbeNix;
using IxtaVik;

namespace JalraRex
{
    internal class TzTemplateSettingsManager : TzTableManager
    {
        #region TzTableManager Members

        internal override TzTable TableEnum
        {
            get { return TzTable.TemplateSettings; }
        }

        internal override bool InsertOriginalID
        {
            get
            {
                return true;
            }
        }

        internal override void Init()
        {
            base.Init();
            isRemoveDuplicatedRows = true;
            // The user is not set by the base class; OnCheckRow sets it only for rows with client
            // -1.
            isSetUserFID = false;
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            TzImportSettings importData = new TzImportSettings();
            importData.FillData(row);
            importData.GUID = row.Guid;
            importData.Name = row[TzTemplateSettingsFilter.FormatName].StringTrimValue;

            // Client -1 marks settings without a client: the import client is cleared and the row
            // gets the importing user.
            if (row[TzTemplateSettingsFilter.ClientFID].IntValue == -1)
            {
                importData.ImportClient = "";
                row[TzTemplateSettingsFilter.UserFID].Value = parent.userID;
            }
            else
            {
                dbm.Table = TzTable.Client;
                dbm.SelFlt = dbm.SelFlt.Empty | TzClientFilter.Name;
                dbm.Criteria.Add(TzClientFilter.ID, TzSQLOperator.EqualTo, parent.clientID, true);
                TzDataTable tbl = null;
                TzCommandError err = dbm.dbSelect(out tbl);
                if (err != TzCommandError.NoError)
                    return err;

                // If the select returns no row or more than one, ImportClient keeps the value
                // FillData loaded.
                if (tbl.Rows.Count == 1)
                    importData.ImportClient = tbl.Rows[0][TzClientFilter.Name].StringTrimValue;

                row[TzTemplateSettingsFilter.ClientFID].Value = parent.clientID;
            }

            row[TzTemplateSettingsFilter.Settings].Value = importData.Save();
            return base.OnCheckRow(row);
        }

        internal override TzCommandError OnImportRow(TzDataRow row)
        {
            TzImportSettings importData = new TzImportSettings();
            importData.FillData(row);
            // The same new Guid goes into the row and the saved settings, so both keep the same
            // id.
            row.Guid = importData.GUID = Guid.NewGuid();
            row[TzTemplateSettingsFilter.Settings].Value = importData.Save();
            return base.OnImportRow(row);
        }

        #endregion TzTableManager Members
    }
}
