/*
 * Finds a country by code and lists all countries as the model.
 */
namespace Obbenix.Core.Migration.Sesam.Parsers
{
    using System.Collections.Generic;

    using Model;

    public interface ICountryParser : ISesamDataParser
    {
        Country GetByCode( string code );
        IEnumerable<Country> GetModel();
    }
}
