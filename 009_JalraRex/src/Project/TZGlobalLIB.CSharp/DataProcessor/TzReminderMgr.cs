/*
 * Manages the Reminder table with bulk insert on. OnCheckRow resolves two foreign keys in turn,
 * ReminderTemplateFID then PartyFID, replacing each with the key FindID returns and failing on the
 * first one that is not found. ErrorProcessing adds the party's code and name to failing rows.
 */
using System;
using IxtaVik;

namespace JalraRex
{
    internal class TzReminderManager : TzTableManager
    {

        internal override TzTable TableEnum
        {
            get { return TzTable.Reminder; }
        }

        internal override void Init()
        {
            base.Init();
            bulkInsert = true;
        }

        #region Process data
        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            int rmndrTemplateFID = row[TzReminderFilter.ReminderTemplateFID].IntValue;
            int maxPkey = -1;
            if (parent.FindID(TzTable.ReminderTemplate, rmndrTemplateFID, ref maxPkey))
                row[TzReminderFilter.ReminderTemplateFID].Value = maxPkey;
            else
                return TzCommandError.ReminderNotFindMasterReminderTemplateTable;

            int partyFID = row[TzReminderFilter.PartyFID].IntValue;
            // Reset before the second lookup so the party check starts from the same -1 as the
            // template check.
            maxPkey = -1;
            if (parent.FindID(TzTable.Party, partyFID, ref maxPkey))
                row[TzReminderFilter.PartyFID].Value = maxPkey;
            else
                return TzCommandError.ReminderNotFindMasterPartyTable;


            return base.OnCheckRow(row);
        }

        /// <summary>
        /// For any non-OK error, selects the party by the row's PartyFID within the client. Only a
        /// single matching row fills PartyCode and PartyName, and only where they still have
        /// default values. The error passed in reaches the base unchanged either way.
        /// </summary>
        internal override TzCommandError ErrorProcessing(TzDataRow row, TzCommandError error)
        {
            if (TzCommandError.OK != error)
            {
                TzDataTable partySourceTable = null;
                dbm.Table = (Enum)TzTable.Party;
                dbm.SelFlt = dbm.SelFlt.Empty | TzPartyFilter.Code | TzPartyFilter.Name | TzPartyFilter.ISO2 | TzPartyFilter.ISO3;
                dbm.Criteria.Add(TzPartyFilter.ID, TzSQLOperator.Equal, row[TzReminderFilter.PartyFID].IntValue, true);
                dbm.Criteria.Add(TzPartyFilter.ClientFID, TzSQLOperator.Equal, parent.clientID, true);

                if ((TzCommandError.OK == dbm.dbSelect(out partySourceTable)) && (partySourceTable.Rows.Count == 1))
                {
                    if (row[TzReminderFrnFilter.PartyCode].IsDefValue)
                        row[TzReminderFrnFilter.PartyCode].Value = partySourceTable.Rows[0][TzPartyFilter.Code].Value;

                    if (row[TzReminderFrnFilter.PartyName].IsDefValue)
                        row[TzReminderFrnFilter.PartyName].Value = partySourceTable.Rows[0][TzPartyFilter.Name].Value;
                }
            }
            return base.ErrorProcessing(row, error);
        }
        #endregion
    }
}
