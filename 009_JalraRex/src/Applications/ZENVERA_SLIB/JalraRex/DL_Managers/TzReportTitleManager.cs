/*
 * Imports report titles with duplicate rows removed and bulk insert on, remapping each title's
 * field id to the id that field has in the target database; a title whose field has no mapping
 * fails with WrongReportTitleFID.
 */
using TelbeNix;
using IxtaVik;

namespace JalraRex
{
    internal class TzReportTitleManager : TzTableManager
    {
        #region TzTableManager Members

        internal override TzTable TableEnum
        {
            get { return TzTable.ReportTitle; }
        }
        
        internal override void Init()
        {
            base.Init();
            isRemoveDuplicatedRows = true;
            bulkInsert = true;
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            int fID = row[TzReportTitleFilter.FieldFID].IntValue;
            int dbID = -1;

            // dbID is only written to the row when FindID finds a mapping.
            if (parent.FindID(TzTable.Field, fID, ref dbID))
                row[TzReportTitleFilter.FieldFID].Value = dbID;
            else
                return TzCommandError.WrongReportTitleFID;

            return base.OnCheckRow(row);
        }

        #endregion TzTableManager Members
    }
}
