/*
 * Database data-view manager bound to the Valuation view, with AlwaysWithSchema overridden to
 * return true.
 */
using IxtaVik;

namespace JalraRex
{
    internal class TzValuationDVManager : TzDBDataViewManager // Page TzValuationsDataView
    {
        internal TzValuationDVManager(TzNetClient TZ_CI) : base(TZ_CI) { }

        protected override TzDataViewEnum DataViewType
        {
            get { return TzDataViewEnum.Valuation; }
        }

        protected override bool AlwaysWithSchema
        {
            get { return true; }
        }
    }
}
