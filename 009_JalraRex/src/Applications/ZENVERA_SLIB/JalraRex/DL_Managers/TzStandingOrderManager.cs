/*
 * Handles standing orders with the base import, export and row checks, changing only bulk insert
 * to on.
 */
using TelbeNix;
using IxtaVik;

namespace JalraRex
{
    internal class TzStandingOrderManager : TzTableManager
    {
        #region TzDataLink Members

        internal override TzTable TableEnum
        {
            get { return TzTable.StandingOrder; }
        }

        internal override void Init()
        {
            base.Init();
            bulkInsert = true;
        }

        #endregion TzDataLink Members
    }
}
