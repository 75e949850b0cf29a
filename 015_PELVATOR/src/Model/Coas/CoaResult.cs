/*
 * A chart-of-accounts node that reports the Result tree type and carries only its shared item
 * info.
 */
using IxtaVik;
using System;

namespace Obbenix.Core.Migration.Model.Coas
{
    public class CoaResult : CoaItem
    {
        public CoaResult(CoaItemInfo itemInfo)
            : base(itemInfo)
        {
        }

        public override TzTreeItemType Type => TzTreeItemType.Result;
    }
}
