/*
 * Finds a payment term by code, with a flag for the debtor side, and lists all terms.
 */
namespace Obbenix.Core.Migration.Sesam.Parsers
{
    using System.Collections.Generic;

    using Model;

    public interface IPayTermParser : ISesamDataParser
    {
        PayTerm GetByCode( string code, bool forDebtor );
        IEnumerable<PayTerm> GetModel();
    }
}
