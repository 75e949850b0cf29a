/*
 * Looks up parsed bank accounts by name or by chart Account and lists all of them; Parse comes
 * from ISesamDataParser.
 */
using Obbenix.Core.Migration.Model;

namespace Obbenix.Core.Migration.Sesam.Parsers
{
    using System.Collections.Generic;

    using Model.Coas;

    public interface IBankAccountParser : ISesamDataParser
    {
        BankAccount Get( string name );
        BankAccount Get(Account account);

        IEnumerable<BankAccount> GetBankAccounts();
    }
}
