/*
 * Three chart-of-accounts node kinds that all wrap an Account and differ only in the tree item
 * type they report: a plain account, a copy and a mirror.
 */
using IxtaVik;
using System;

namespace Obbenix.Core.Migration.Model.Coas
{
    public class CoaAccount : CoaItem
    {
        public CoaAccount(CoaItemInfo itemInfo, Account account)
            : base(itemInfo)
        {
            Account = account;
        }

        public override TzTreeItemType Type => TzTreeItemType.Account;
        public Account Account { get; }
    }

    public class CoaAccountCopy : CoaAccount
    {
        public CoaAccountCopy(CoaItemInfo itemInfo, Account account)
            : base(itemInfo, account)
        {
        }

        /// <summary>
        /// The subclasses inherit the Account reference, so code that handles CoaAccount also
        /// receives copies and mirrors unless it checks Type.
        /// </summary>
        public override TzTreeItemType Type => TzTreeItemType.AccountCopy;
    }

    public class CoaAccountMirror : CoaAccount
    {
        public CoaAccountMirror(CoaItemInfo itemInfo, Account account)
            : base(itemInfo, account)
        {
        }

        public override TzTreeItemType Type => TzTreeItemType.AccountMirror;
    }
}
