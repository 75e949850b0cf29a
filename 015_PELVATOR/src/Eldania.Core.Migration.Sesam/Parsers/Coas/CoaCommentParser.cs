/*
 * Handles tree items of type Comment by building a CoaComment that carries only the item info,
 * with no account or other data attached.
 */
using LORRADEX;

using Obbenix.Core.Migration.Model.Coas;

using IxtaVik;

namespace Obbenix.Core.Migration.Sesam.Parsers.Coas
{
    public class CoaCommentParser : CoaItemParser
    {
        protected override TzTreeItemType TreeItemType => TzTreeItemType.Comment;

        protected override CoaItem Create(IAlibabaStruktur struktur, CoaItemInfo coaItemInfo, CoaParsingContext coaParsingContext)
        {
            return new CoaComment(coaItemInfo);
        }
    }
}
