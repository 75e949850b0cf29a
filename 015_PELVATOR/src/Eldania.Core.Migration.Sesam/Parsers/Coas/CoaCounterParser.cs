/*
 * Handles tree items of type Counter by building a CoaCounter from the item info, with null passed
 * as its second constructor argument, so no further data is read here.
 */
using LORRADEX;

using Obbenix.Core.Migration.Model.Coas;

using IxtaVik;

namespace Obbenix.Core.Migration.Sesam.Parsers.Coas
{
    public class CoaCounterParser : CoaItemParser
    {
        protected override TzTreeItemType TreeItemType => TzTreeItemType.Counter;

        protected override CoaItem Create(IAlibabaStruktur struktur, CoaItemInfo coaItemInfo, CoaParsingContext coaParsingContext)
        {
            return new CoaCounter(coaItemInfo, null);
        }
    }
}
