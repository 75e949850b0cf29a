/*
 * Manages the ReminderMessageTitle table with duplicate-row removal and bulk insert on. Each row's
 * LanguageFID must resolve through FindID to a Language key, which replaces it; otherwise the row
 * fails before the base check runs.
 */
using IxtaVik;

namespace JalraRex
{
    internal class TzReminderMessageTitleManager : TzTableManager
    {
        internal override TzTable TableEnum
        {
            get { return TzTable.ReminderMessageTitle; }
        }

        internal override void Init()
        {
            base.Init();
            isRemoveDuplicatedRows = true;
            bulkInsert = true;
        }

        #region Process data
        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            int languageFID = row[TzReminderMessageTitleFilter.LanguageFID].IntValue;
            int maxPkey = -1;
            if (parent.FindID(TzTable.Language, languageFID, ref maxPkey))
                row[TzReminderMessageTitleFilter.LanguageFID].Value = maxPkey;
            else
                return TzCommandError.ReminderMessageTitleNotFindMasterLanguageTable;

            return base.OnCheckRow(row);
        }
        #endregion

    }
}
