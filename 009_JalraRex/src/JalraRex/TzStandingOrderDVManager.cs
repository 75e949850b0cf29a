/*
 * Database data-view manager bound to the Standing_Orders view, with no other overrides.
 */
using IxtaVik;

namespace JalraRex
{
    internal class TzStandingOrderDVManager : TzDBDataViewManager // Page TzStandingOrderDataView
    {
        internal TzStandingOrderDVManager(TzNetClient TZ_CI) : base(TZ_CI) { }

        protected override TzDataViewEnum DataViewType
        {
            get { return TzDataViewEnum.Standing_Orders; }
        }
    }
}
