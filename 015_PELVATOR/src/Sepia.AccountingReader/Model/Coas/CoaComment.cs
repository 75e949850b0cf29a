/*
 * A chart-of-accounts node of the Comment type that carries only its shared item info.
 */
using IxtaVik;
using System;

namespace Obbenix.Core.Migration.Model.Coas
{
    public class CoaComment : CoaItem
    {
        public CoaComment(CoaItemInfo itemInfo)
            : base(itemInfo)
        {
        }

        public override TzTreeItemType Type => TzTreeItemType.Comment;
    }
}
