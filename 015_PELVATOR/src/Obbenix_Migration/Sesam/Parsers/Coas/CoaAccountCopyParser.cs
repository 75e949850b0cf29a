/*
 * Builds account-copy tree items. The base class resolves the account, and this subclass only
 * wraps it in a CoaAccountCopy.
 */
using IxtaVik;
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Sesam.Parsers.Coas
{
    public class CoaAccountCopyParser : CoaAccountBaseParser
    {
        protected override TzTreeItemType TreeItemType => TzTreeItemType.AccCopy;

        protected override CoaItem Create(CoaItemInfo coaItemInfo, Model.Coas.Account account)
        {
            return new CoaAccountCopy(coaItemInfo, account);
        }

    }
}
