/*
 * Finds currencies by code, builds the list with a chart parser, and checks whether a code is the
 * default currency.
 */
namespace Obbenix.Core.Migration.Sesam.Parsers
{
    using System.Collections.Generic;

    using Model;

    public interface ICurrencyParser : ISesamDataParser
    {
        Currency GetByCode( string code );

        IEnumerable<Currency> GetModel( ICoaParser coaParser );

        bool IsDefaultCurrency( string currencyCode );
    }
}
