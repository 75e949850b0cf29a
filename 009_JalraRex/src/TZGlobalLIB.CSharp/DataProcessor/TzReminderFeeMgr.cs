/*
 * Registers the ReminderFee table manager, adding only bulk insert on top of the base
 * initialization.
 */
using IxtaVik;

namespace JalraRex
{
    internal class TzReminderFeeManager : TzTableManager
    {

        internal override TzTable TableEnum
        {
            get { return TzTable.ReminderFee; }
        }
        internal override void Init()
        {
            base.Init();
            bulkInsert = true;
        }
    }
}
