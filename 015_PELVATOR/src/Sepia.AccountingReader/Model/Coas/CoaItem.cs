/*
 * Base for chart-of-accounts nodes: each subclass fixes the tree item Type, and all of them share
 * one CoaItemInfo.
 */
using IxtaVik;
using System;

namespace Obbenix.Core.Migration.Model.Coas
{
    public abstract class CoaItem
    {
        public abstract TzTreeItemType Type { get; }

        public CoaItem(CoaItemInfo itemInfo)
        {
            ItemInfo = itemInfo;
        }

        public CoaItemInfo ItemInfo { get; }
    }
}
