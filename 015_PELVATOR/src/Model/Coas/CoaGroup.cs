/*
 * A chart-of-accounts node of type Group that holds child items. A null child list becomes an
 * empty list, so CoaItems is never null after construction.
 */
using IxtaVik;
using System;
using System.Collections.Generic;

namespace Obbenix.Core.Migration.Model.Coas
{
    public class CoaGroup : CoaItem
    {
        public CoaGroup(CoaItemInfo itemInfo, List<CoaItem> coaItems = null)
            : base(itemInfo)
        {
            CoaItems = coaItems ?? new List<CoaItem>();
        }

        public override TzTreeItemType Type => TzTreeItemType.Group;

        public List<CoaItem> CoaItems { get; }
    }
}
