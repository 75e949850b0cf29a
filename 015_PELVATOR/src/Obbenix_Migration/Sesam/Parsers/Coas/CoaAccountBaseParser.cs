/*
 * Base for tree items that wrap an account. It fetches the account for the item's code, using the
 * account parser as the factory, and copies the account's names and balance flag onto the item
 * info before the subclass builds the item.
 */
using LORRADEX;
using Obbenix.Core.Migration.Model.Coas;
using IxtaVik;
namespace Obbenix.Core.Migration.Sesam.Parsers.Coas
{
    public abstract class CoaAccountBaseParser : CoaItemParser
    {
        protected override CoaItem Create(IAlibabaStruktur struktur, CoaItemInfo coaItemInfo, CoaParsingContext coaParsingContext)
        {
            var account = coaParsingContext.AccountsByCode.GetOrAdd(coaItemInfo.Code, () => coaParsingContext.AccountParser.Parse(coaItemInfo.Code, coaParsingContext));
            coaItemInfo.Name = account.Name;
            coaItemInfo.Name2 = account.Name2;
            coaItemInfo.Name2usage = account.Name2usage;
            coaItemInfo.NoAccBalance = account.NoAccBalance;
            return Create(coaItemInfo, account);
        }

        protected abstract CoaItem Create(CoaItemInfo coaItemInfo, Model.Coas.Account account);
    }
}
