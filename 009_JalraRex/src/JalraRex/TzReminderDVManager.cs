/*
 * Database data-view manager bound to the Reminders view, with HasStatic overridden to return
 * true.
 */
using IxtaVik;

namespace JalraRex
{
    internal class TzReminderDVManager : TzDBDataViewManager // Page TzReminderDataView
    {
        internal TzReminderDVManager(TzNetClient TZ_CI) : base(TZ_CI) { }

        protected override bool HasStatic
        {
            get { return true; }
        }

        protected override TzDataViewEnum DataViewType
        {
            get { return TzDataViewEnum.Reminders; }
        }
    }
}
