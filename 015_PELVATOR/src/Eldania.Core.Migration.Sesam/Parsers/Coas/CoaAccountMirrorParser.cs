/*
 * Handles tree items of type AccountMirror, turning the item info and the account passed in by
 * CoaAccountBaseParser into a CoaAccountMirror.
 */
using Obbenix.Core.Migration.Model.Coas;

using IxtaVik;

namespace Obbenix.Core.Migration.Sesam.Parsers.Coas
{
    public class CoaAccountMirrorParser : CoaAccountBaseParser
    {
        protected override TzTreeItemType TreeItemType => TzTreeItemType.AccountMirror;

        protected override CoaItem Create(CoaItemInfo coaItemInfo, Account account)
        {
            return new CoaAccountMirror(coaItemInfo, account);
        }
    }
}
