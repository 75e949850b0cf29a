/*
 * Data view manager for DV_SALE_VALUE in normal mode without a UI, whose query is a bare
 * CMD_EXTRACT command.
 */
using IxtaVik;

namespace PelvaTor
{
    public class TzValuationDVManager : TzDataViewManager
    {
        public TzValuationDVManager()
            : base(null, TzDataViewEnum.DV_SALE_VALUE, TzDataViewMode.DVM_Normal, TzDVStateEnum.VST_None, false, true, false, null)
        {
        }

        public override TzQuery GetQuery()
        {
            TzQuery query = new TzQuery(TzCommand.CMD_EXTRACT);

            return query;
        }
    }
}
