/*
 * Imports group item rows with bulk insert on. Each row's tree view reference is rewritten from
 * its imported ID to the database ID.
 */
using IxtaVik;
using JalraRex;


namespace JalraRex
{
    class TzFRGroupItemManager : TzTableManager
    {
        internal override TzTable TableEnum
        {
            get { return TzTable.FRGroupItem; }
        }

        internal override void Init()
        {
            base.Init();

            this.bulkInsert = true;
        }
        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            int impFrFID = row[TzFRGroupItemFilter.FRTreeViewFID].IntValue;
            int dbFrFID = -1;
            // If the lookup fails, the row stops here with RefFRTreeViewNotFound and never reaches
            // the base check.
            if (this.parent.FindID(TzTable.FRTreeView, impFrFID, ref dbFrFID))
            {
                row[TzFRGroupItemFilter.FRTreeViewFID].Value = dbFrFID;
            }
            else
            {
                return TzCommandError.RefFRTreeViewNotFound;
            }
            return base.OnCheckRow(row);

        }
    }
}
