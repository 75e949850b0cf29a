/*
 * Imports formula item rows with bulk insert on. Each row's tree view reference is translated from
 * its imported ID to the matching database ID before the base row check runs.
 */
using IxtaVik;
using System.Data.SqlClient;

namespace JalraRex
{
    class TzFRFormulaItemManager : TzTableManager
    {
        internal override TzTable TableEnum
        {
            get { return TzTable.FRFormulaItem; }
        }

        internal override void Init()
        {
            base.Init();

            this.bulkInsert = true;
        }
        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            int impFrFID = row[TzFRFormulaItemFilter.FRTreeViewFID].IntValue;
            int dbFrFID = -1;
            // FindID fills dbFrFID only on success. A row whose tree view was not imported is
            // rejected with a formula-specific error, and the base check is skipped.
            if (this.parent.FindID(TzTable.FRTreeView, impFrFID, ref dbFrFID))
            {
                row[TzFRFormulaItemFilter.FRTreeViewFID].Value = dbFrFID;
            }
            else
            {
                return TzCommandError.RefFRTreeViewNotFoundForFormula;
            }
            return base.OnCheckRow(row);

        }
    }
}
