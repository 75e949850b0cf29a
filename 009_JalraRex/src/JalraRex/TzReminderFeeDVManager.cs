/*
 * Database data-view manager bound to the Reminder_Fees view, with no other overrides.
 */
using IxtaVik;

namespace JalraRex
{
    internal class TzReminderFeeDVManager : TzDBDataViewManager // Page TzReminderFeeDataView
    {
        internal TzReminderFeeDVManager(TzNetClient TZ_CI) : base(TZ_CI) { }

        protected override TzDataViewEnum DataViewType
        {
            get { return TzDataViewEnum.Reminder_Fees; }
        }
    }
}
