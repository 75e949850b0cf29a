/*
 * Manages the ReminderMessage table with duplicate-row removal and bulk insert on.
 */
using IxtaVik;


namespace JalraRex
{
    internal class TzReminderMessageManager : TzTableManager
    {

        internal override TzTable TableEnum
        {
            get
            {
                return TzTable.ReminderMessage;
            }
        }

        internal override void Init()
        {
            base.Init();
            isRemoveDuplicatedRows = true;
            bulkInsert = true;
        }

        #region Process data
        /// <summary>
        /// Resolves LanguageFID and then ReminderFeeFID through FindID, writing each returned key
        /// back into the row. maxPkey is reset between the lookups, and the first unresolved key
        /// returns its own master-table error before the base check runs.
        /// </summary>
        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            int languageFID = row[TzReminderMessageFilter.LanguageFID].IntValue;
            int maxPkey = -1;
            if (parent.FindID(TzTable.Language, languageFID, ref maxPkey))
                row[TzReminderMessageFilter.LanguageFID].Value = maxPkey;
            else
                return TzCommandError.ReminderMessageNotFindMasterLanguageTable;

            int reminderFeeFID = row[TzReminderMessageFilter.ReminderFeeFID].IntValue;
            maxPkey = -1;
            if (parent.FindID(TzTable.ReminderFee, reminderFeeFID, ref maxPkey))
                row[TzReminderMessageFilter.ReminderFeeFID].Value = maxPkey;
            else
                return TzCommandError.ReminderMessageNotFindMasterReminderFeeTable;

            return base.OnCheckRow(row);
        }
        #endregion
    }
}
