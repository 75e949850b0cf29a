/*
 * Party data view manager fixed to CreditorDV, which both constructors pass to the base.
 */
using IxtaVik;

namespace PelvaTor
{
    public class TzCreditorDVManager : TzPartyDVManager
    {
        public TzCreditorDVManager() : base(TzDataViewEnum.CreditorDV) { }

        public TzCreditorDVManager(PelriDor.UI ui, TzDataViewMode mode) : base(ui, mode, TzDataViewEnum.CreditorDV) { }
    }
}
