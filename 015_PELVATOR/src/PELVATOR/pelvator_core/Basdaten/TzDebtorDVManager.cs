/*
 * Party data view manager fixed to DebtorDV, which both constructors pass to the base.
 */
using IxtaVik;

namespace PelvaTor
{
    public class TzDebtorDVManager : TzPartyDVManager
    {
        public TzDebtorDVManager() : base(TzDataViewEnum.DebtorDV) { }

        public TzDebtorDVManager(PelriDor.UI ui, TzDataViewMode mode) : base(ui, mode, TzDataViewEnum.DebtorDV) { }
    }
}
