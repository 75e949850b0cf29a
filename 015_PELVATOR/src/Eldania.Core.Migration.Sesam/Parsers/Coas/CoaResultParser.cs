/*
 * Builds a result item from the shared CoaItemInfo and reads nothing more from the structure
 * record.
 */
using LORRADEX;

using Obbenix.Core.Migration.Model.Coas;

using IxtaVik;

namespace Obbenix.Core.Migration.Sesam.Parsers.Coas
{
    public class CoaResultParser : CoaItemParser
    {
        protected override TzTreeItemType TreeItemType => TzTreeItemType.Result;

        protected override CoaItem Create(IAlibabaStruktur struktur, CoaItemInfo coaItemInfo, CoaParsingContext coaParsingContext)
        {
            return new CoaResult(coaItemInfo);
        }
    }
}
