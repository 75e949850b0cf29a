/*
 * Handles tree items of type Account, turning the item info and the account passed in by
 * CoaAccountBaseParser into a CoaAccount.
 */
using Obbenix.Core.Migration.Model.Coas;

using IxtaVik;

namespace Obbenix.Core.Migration.Sesam.Parsers.Coas
{
    public class CoaAccountParser : CoaAccountBaseParser
    {
        protected override TzTreeItemType TreeItemType => TzTreeItemType.Account;

        protected override CoaItem Create(CoaItemInfo coaItemInfo, Account account)
        {
            return new CoaAccount(coaItemInfo, account);
        }
    }
}
